namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// Class for "UPC-A" barcode: 12 digits encoded like EAN-13 with a leading 0.
    /// </summary>
    internal class UPCA : JANCode
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="barCodeProp">BarCodeProperties</param>
        public UPCA(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
            length = 12;
        }

        /// <summary>
        /// Quiet zones of 9 modules; the first and last digit are long bars and are printed
        /// outside the symbol.
        /// </summary>
        protected override void MakePattern()
        {
            MakeEANPattern(9, barCodeString, 0, 9, true);
            captionModules = new int[] { 1, 19, 26, 33, 40, 47, 59, 66, 73, 80, 87, 105 };
        }
    }
}
