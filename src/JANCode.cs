namespace JalvoRia.VBReport.BarCode
{
    internal class JANCode : BarCodeBase
    {
        public JANCode(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }
        public string Value { get; set; }
    }
}
