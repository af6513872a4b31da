namespace JalvoRia.VBReport.BarCode
{
    internal class UPCE : BarCodeBase
    {
        public UPCE(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }
        public string Value { get; set; }
    }
}
