using System;
using System.Drawing;
namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// Class for "JAN (EAN-13, EAN-8)" barcode. UPCA and UPCE build on it.
    /// </summary>
    internal class JANCode : BarCodeBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="barCodeProp">BarCodeProperties</param>
        public JANCode(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }

        /// <summary>
        /// Left module of each printed digit's 7-module slot, one per digit of barCodeString
        /// </summary>
        protected int[] captionModules;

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
                // With CheckCharMode the value holds every digit but the check digit, which is
                // appended; otherwise it carries the check digit, and a wrong one is an error.
                int dataLength = length - 1;
                if (value == null || value.Length != (barCodeProp.CheckCharMode ? dataLength : length) || !IsValid(value))
                {
                    errorNo = ErrorNo.Value;
                    return;
                }
                char check = this.CheckDigit(value.Substring(0, dataLength));
                if (!barCodeProp.CheckCharMode && value[dataLength] != check)
                {
                    errorNo = ErrorNo.CheckDigit;
                    return;
                }
                barCodeString = value.Substring(0, dataLength) + check;
                this.MakePattern();
                barCodeProp.InternalValue = barCodeString;
            }
        }

        /// <summary>
        /// Only digits are allowed
        /// </summary>
        protected virtual bool IsValid(string value)
        {
            return Tools.IsDigits(value);
        }

        /// <summary>
        /// Modulus 10 weight 3 over the data digits
        /// </summary>
        protected virtual char CheckDigit(string data)
        {
            return Tools.Modulus10Weight3(data);
        }

        /// <summary>
        /// EAN-13: the first digit selects the parity of the left six; EAN-8: 4 + 4 digits.
        /// </summary>
        protected virtual void MakePattern()
        {
            if (length == 13)
            {
                MakeEANPattern(11, barCodeString.Substring(1), parity13[barCodeString[0] - '0'], 7, false);
                captionModules = new int[] { 3, 14, 21, 28, 35, 42, 49, 61, 68, 75, 82, 89, 96 };
            }
            else
            {
                MakeEANPattern(7, barCodeString, 0, 7, false);
                captionModules = new int[] { 10, 17, 24, 31, 43, 50, 57, 64 };
            }
        }

        /// <summary>
        /// Builds quiet zone, guard 101, left half (set A, or set B where parity has the bit),
        /// centre 01010, right half (set C), guard 101, quiet zone: one entry per module.
        /// </summary>
        /// <param name="leftQuiet">left quiet zone in modules</param>
        /// <param name="digits">the digits drawn as bars</param>
        /// <param name="parity">set B flags of the left half, first digit in the highest bit</param>
        /// <param name="rightQuiet">right quiet zone in modules</param>
        /// <param name="longEnds">the first and last digit are long bars (UPC-A)</param>
        protected void MakeEANPattern(int leftQuiet, string digits, int parity, int rightQuiet, bool longEnds)
        {
            int half = digits.Length / 2;
            patternSize = leftQuiet + 3 + 7 * half + 5 + 7 * half + 3 + rightQuiet;
            barCodePattern = new byte[patternSize];
            int pos = Put(leftQuiet, 0x05, 3, ElementType.LongBar);
            for (int i = 0; i < half; i++)
            {
                int d = digits[i] - '0';
                int code = (((parity >> (half - 1 - i)) & 1) != 0) ? setB[d] : setA[d];
                pos = Put(pos, code, 7, (longEnds && i == 0) ? ElementType.LongBar : ElementType.Bar);
            }
            pos = Put(pos, 0x0A, 5, ElementType.LongBar);
            for (int i = half; i < digits.Length; i++)
            {
                pos = Put(pos, ~setA[digits[i] - '0'] & 0x7F, 7, (longEnds && i == digits.Length - 1) ? ElementType.LongBar : ElementType.Bar);
            }
            Put(pos, 0x05, 3, ElementType.LongBar);
        }

        /// <summary>
        /// Writes count modules from bits, highest bit first: a set bit is a bar of the given kind.
        /// </summary>
        /// <returns>the next module position</returns>
        protected int Put(int pos, int bits, int count, ElementType bar)
        {
            for (int i = count - 1; i >= 0; i--)
            {
                barCodePattern[pos++] = (byte)(((bits >> i) & 1) != 0 ? bar : ElementType.Space);
            }
            return pos;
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
        /// Draws the bars and the digits on the background DrawSymbol has filled
        /// </summary>
        /// <param name="g">Graph to draw</param>
        /// <param name="unit">unit of the drawing</param>
        /// <param name="dpiX">horizontal resolution of the drawing</param>
        /// <param name="dpiY">vertical resolution of the drawing</param>
        protected override void DrawElements(BarCodeGraphics g, Unit unit, double dpiX, double dpiY)
        {
            // The standard module is 0.33 mm scaled by zoom (CalcZoom has snapped it to whole dots
            // in Pixel units); in pixels it is never narrower than one dot.
            double w = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, 0.33 * barCodeProp.Zoom / 100d, dpiX);
            if (unit == Unit.Pixel && (int)w == 0)
                w = 1;
            double barHeight = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit,
                barCodeProp.BarHeight != 0d ? barCodeProp.InternalBarHeight : (22.86 * barCodeProp.Zoom / 100d), dpiY);
            double charHeight = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, this.charHeight, dpiY);
            // Guard bars run down into the caption by half its height unless FlatHeight is set.
            double longBarHeight = (barCodeProp.ShowMessage && !barCodeProp.FlatHeight) ? barHeight + charHeight / 2 : barHeight;
            DrawModules(g, w, barHeight, longBarHeight, unit, dpiX, dpiY);

            if (barCodeProp.ShowMessage)
            {
                int fontSize = (int)ConvertUnits.InternalConvertUnit(Unit.Millimeter, Unit.Pixel, this.charHeight, dpiY);
                for (int i = 0; i < barCodeString.Length; i++)
                {
                    // Each digit is centred under its 7-module slot; a digit is about half as wide
                    // as it is high.
                    double x = (captionModules[i] + 3.5) * w - charHeight / 4;
                    this.DrawString(g, x, barHeight, barCodeString.Substring(i, 1), 1, unit, dpiX, dpiY, fontSize);
                }
            }
        }

        /// <summary>
        /// Set A (odd parity) module patterns of the digits 0-9, leftmost module in bit 6.
        /// Set C is its complement and set B set C reversed.
        /// </summary>
        protected static readonly int[] setA = { 0x0D, 0x19, 0x13, 0x3D, 0x23, 0x31, 0x2F, 0x3B, 0x37, 0x0B };

        /// <summary>
        /// Set B (even parity) module patterns of the digits 0-9
        /// </summary>
        protected static readonly int[] setB = { 0x27, 0x33, 0x1B, 0x21, 0x1D, 0x39, 0x05, 0x11, 0x09, 0x17 };

        /// <summary>
        /// Set B flags of EAN-13's left six digits for each first digit
        /// </summary>
        private static readonly int[] parity13 = { 0x00, 0x0B, 0x0D, 0x0E, 0x13, 0x19, 0x1C, 0x15, 0x16, 0x1A };
    }
}
