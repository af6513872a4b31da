namespace JalvoRia.VBReport.BarCode
{
    internal class PDF417 : BarCodeBase
    {
        public PDF417(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }
        public byte[] Value { get; set; }
    }
}
