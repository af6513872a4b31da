namespace JalvoRia.VBReport.BarCode
{
    internal class _QRCode : BarCodeBase
    {
        public _QRCode(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }
        public byte[] Value { get; set; }
    }
}
