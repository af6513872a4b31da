namespace JalvoRia.VBReport.BarCode
{
    internal class UPCA : BarCodeBase
    {
        public UPCA(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }
        public string Value { get; set; }
    }
}
