namespace JalvoRia.VBReport.BarCode
{
    internal class CustomerBarCode : BarCodeBase
    {
        public CustomerBarCode(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }
        public string Value { get; set; }
    }
}
