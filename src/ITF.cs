namespace JalvoRia.VBReport.BarCode
{
    internal class ITF : BarCodeBase
    {
        public ITF(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }
        public bool IsFree { get; set; }
        public string Value { get; set; }
    }
}
