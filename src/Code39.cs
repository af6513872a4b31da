namespace JalvoRia.VBReport.BarCode
{
    internal class Code39 : BarCodeBase
    {
        public Code39(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }
        public string Value { get; set; }
    }
}
