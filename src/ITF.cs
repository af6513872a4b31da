using System;
using System.Drawing;
namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// Class for "ITF (Interleaved 2 of 5)" barcode: ITF6, ITF14, ITF16 and free length.
    /// </summary>
    internal class ITF : BarCodeBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="barCodeProp">BarCodeProperties</param>
        public ITF(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }

        /// <summary>
        /// Gets/Sets free-length mode (any even count of digits)
        /// </summary>
        public bool IsFree
        {
            get { return isFree; }
            set { isFree = value; }
        }

        private bool isFree;

        /// <summary>
        /// string to be output to barcode (every digit, check digit included)
        /// </summary>
        public String Value
        {
            get
            {
                return barCodeString;
            }
            set
            {
                if (value == null || value.Length == 0 || !Tools.IsDigits(value))
                {
                    errorNo = ErrorNo.Value;
                    return;
                }
                string digits;
                if (isFree)
                {
                    digits = barCodeProp.CheckCharMode ? value + Tools.Modulus10Weight3(value) : value;
                }
                else if (barCodeProp.CheckCharMode)
                {
                    if (value.Length != length - 1)
                    {
                        errorNo = ErrorNo.Value;
                        return;
                    }
                    digits = value + Tools.Modulus10Weight3(value);
                }
                else
                {
                    if (value.Length != length)
                    {
                        errorNo = ErrorNo.Value;
                        return;
                    }
                    if (Tools.Modulus10Weight3(value.Substring(0, length - 1)) != value[length - 1])
                    {
                        errorNo = ErrorNo.CheckDigit;
                        return;
                    }
                    digits = value;
                }
                // Digits are interleaved in pairs, so their count must be even.
                if (digits.Length % 2 != 0)
                {
                    errorNo = ErrorNo.Value;
                    return;
                }
                barCodeString = digits;

                // start 1010, pairs (first digit in the bars, second in the spaces), stop W N N
                patternSize = 4 + digits.Length * 5 + 3;
                barCodePattern = new byte[patternSize];
                int pos = 0;
                for (int i = 0; i < 4; i++)
                    barCodePattern[pos++] = (byte)(((i & 1) == 0) ? ElementType.Bar : ElementType.Space);
                for (int i = 0; i < digits.Length; i += 2)
                {
                    int bars = twoOfFive[digits[i] - '0'];
                    int spaces = twoOfFive[digits[i + 1] - '0'];
                    for (int j = 4; j >= 0; j--)
                    {
                        barCodePattern[pos++] = (byte)((((bars >> j) & 1) != 0) ? ElementType.WideBar : ElementType.Bar);
                        barCodePattern[pos++] = (byte)((((spaces >> j) & 1) != 0) ? ElementType.WideSpace : ElementType.Space);
                    }
                }
                barCodePattern[pos++] = (byte)ElementType.WideBar;
                barCodePattern[pos++] = (byte)ElementType.Space;
                barCodePattern[pos++] = (byte)ElementType.Bar;
                barCodeProp.InternalValue = barCodeString;
            }
        }

        /// <summary>
        /// Narrow and wide element widths in the given unit: 1.016 mm scaled by zoom, wide 2.5
        /// times narrow; in pixels both are whole dots, narrow at least one.
        /// </summary>
        private void ElementWidths(Unit unit, double dpi, out double narrow, out double wide)
        {
            narrow = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, 1.016 * barCodeProp.Zoom / 100d, dpi);
            wide = narrow * 2.5;
            if (unit == Unit.Pixel)
            {
                narrow = Math.Max(1, narrow);
                wide = (int)(narrow * 2.5 + 0.5);
            }
        }

        /// <summary>
        /// Symbol width in the given unit: elements plus quiet zones of 10 narrow elements
        /// </summary>
        private double SymbolWidth(double narrow, double wide)
        {
            double width = 20 * narrow;
            for (int i = 0; i < patternSize; i++)
            {
                byte element = barCodePattern[i];
                width += (element == (byte)ElementType.WideBar || element == (byte)ElementType.WideSpace) ? wide : narrow;
            }
            return width;
        }

        /// <summary>
        /// Computes the Barcode size
        /// </summary>
        /// <returns>true if the barcode is computed</returns>
        protected internal override bool CalcBarCodeSize()
        {
            if (patternSize == 0)
                return base.CalcBarCodeSize();

            double dpiX, dpiY;
            // In Pixel units the widths are whole dots, so the size is taken from them.
            Unit unit = SizeUnit(out dpiX, out dpiY);
            double narrow, wide;
            ElementWidths(unit, dpiX, out narrow, out wide);
            double sw = ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, SymbolWidth(narrow, wide), dpiX);

            double autoCharHeight = CalcCharHeight(2.4d * barCodeProp.Zoom / 100d, dpiY);
            double sh = barCodeProp.BarHeight != 0d ? barCodeProp.InternalBarHeight : (32d * barCodeProp.Zoom / 100d);
            // bearer bars above and below, each as thick as two wide bars
            if (barCodeProp.ShowBearer)
                sh += 4 * ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, wide, dpiX);
            if (barCodeProp.ShowMessage)
                sh += autoCharHeight + 0.3 * barCodeProp.Zoom / 100d;

            return StoreSize(sw, sh);
        }

        /// <summary>
        /// Draws the barcode
        /// </summary>
        /// <param name="g">Graph to draw</param>
        /// <param name="display">True, if to be displayed</param>
        internal override void Draw(BarCodeGraphics g, bool display)
        {
            DrawSymbol(g, display);
        }

        /// <summary>
        /// Draws the bars, bearer bars and the digits on the background DrawSymbol has filled
        /// </summary>
        /// <param name="g">Graph to draw</param>
        /// <param name="unit">unit of the drawing</param>
        /// <param name="dpiX">horizontal resolution of the drawing</param>
        /// <param name="dpiY">vertical resolution of the drawing</param>
        protected override void DrawElements(BarCodeGraphics g, Unit unit, double dpiX, double dpiY)
        {
            double narrow, wide;
            ElementWidths(unit, dpiX, out narrow, out wide);
            double width = SymbolWidth(narrow, wide);
            double barHeight = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit,
                barCodeProp.BarHeight != 0d ? barCodeProp.InternalBarHeight : (32d * barCodeProp.Zoom / 100d), dpiY);
            double bearer = barCodeProp.ShowBearer ? ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit,
                ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, wide * 2, dpiX), dpiY) : 0;
            if (barCodeProp.ShowBearer)
            {
                this.FillRectangle(g, 0, 0, width, bearer, unit, dpiX, dpiY);
                this.FillRectangle(g, 0, bearer + barHeight, width, bearer, unit, dpiX, dpiY);
            }

            double x = narrow * 10;
            for (int i = 0; i < patternSize; i++)
            {
                byte element = barCodePattern[i];
                double w = (element == (byte)ElementType.WideBar || element == (byte)ElementType.WideSpace) ? wide : narrow;
                if (element == (byte)ElementType.Bar || element == (byte)ElementType.WideBar)
                    this.FillRectangle(g, x, bearer, w, barHeight, unit, dpiX, dpiY);
                x += w;
            }

            if (barCodeProp.ShowMessage)
            {
                // The digits are centred under the symbol; a digit is about half as wide as high.
                double charHeight = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, this.charHeight, dpiY);
                int fontSize = (int)ConvertUnits.InternalConvertUnit(Unit.Millimeter, Unit.Pixel, this.charHeight, dpiY);
                double sx = (width - barCodeString.Length * charHeight * 0.55) / 2;
                this.DrawString(g, sx, bearer * 2 + barHeight, barCodeString, barCodeString.Length, unit, dpiX, dpiY, fontSize);
            }
        }

        /// <summary>
        /// Wide flags of the five elements of the digits 0-9, first element in bit 4
        /// </summary>
        private static readonly int[] twoOfFive = { 0x06, 0x11, 0x09, 0x18, 0x05, 0x14, 0x0C, 0x03, 0x12, 0x0A };
    }
}
