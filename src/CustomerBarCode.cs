using System;
using System.Drawing;
namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// Class for the Japan Post "customer barcode" (郵便カスタマバーコード).
    /// </summary>
    internal class CustomerBarCode : BarCodeBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="barCodeProp">BarCodeProperties</param>
        public CustomerBarCode(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }

        /// <summary>
        /// Japan Post allows 8 to 11.5 points. The Point as set is the size, not snapped to the
        /// JAN module (Metrics rounds to whole dots in pixel units).
        /// </summary>
        /// <param name="zoom">Zoom value</param>
        /// <param name="isZoom">True, if zoom</param>
        protected internal override void CalcZoom(int zoom, bool isZoom)
        {
            if (barCodeProp.Point < 8 || barCodeProp.Point > 11.5)
                errorNo = ErrorNo.Point;
        }

        /// <summary>
        /// string to be output to barcode: digits, '-' and A-Z
        /// </summary>
        public String Value
        {
            get
            {
                return barCodeString;
            }
            set
            {
                if (value == null)
                {
                    errorNo = ErrorNo.Value;
                    return;
                }
                // Character values: 0-9 digits, 10 '-', 11-18 CC1-CC8. A letter is a control
                // code (A-J CC1, K-T CC2, U-Z CC3) and a digit.
                System.Collections.Generic.List<int> chars = new System.Collections.Generic.List<int>();
                foreach (char ch in value)
                {
                    if (ch >= '0' && ch <= '9')
                        chars.Add(ch - '0');
                    else if (ch == '-')
                        chars.Add(10);
                    else if (ch >= 'A' && ch <= 'Z')
                    {
                        chars.Add(11 + (ch - 'A') / 10);
                        chars.Add((ch - 'A') % 10);
                    }
                    else
                    {
                        errorNo = ErrorNo.Value;
                        return;
                    }
                }
                // exactly 20 data characters: padded with CC4, or cut
                while (chars.Count < 20)
                    chars.Add(14);
                chars.RemoveRange(20, chars.Count - 20);
                int sum = 0;
                foreach (int c in chars)
                    sum += c;
                chars.Add((19 - sum % 19) % 19);

                // start 13, data, check digit, stop 31: one bar kind (1-4) per entry
                barCodeString = value;
                System.Text.StringBuilder bars = new System.Text.StringBuilder("13");
                foreach (int c in chars)
                    bars.Append(patterns[c]);
                bars.Append("31");
                patternSize = bars.Length;
                barCodePattern = new byte[patternSize];
                for (int i = 0; i < patternSize; i++)
                    barCodePattern[i] = (byte)(bars[i] - '0');
                barCodeProp.InternalValue = bars.ToString();
            }
        }

        /// <summary>
        /// Bar pitch, bar width and a quarter of the long bar (bars of 1.2, 0.6 and 1.2 mm at
        /// 10 points, scaled by Point / 10) and the 2 mm quiet zone across and down, in the given
        /// unit; in pixels whole dots.
        /// </summary>
        private void Metrics(Unit unit, double dpiX, double dpiY, out double pitch, out double bar, out double quarter, out double quietX, out double quietY)
        {
            double scale = barCodeProp.Point / 10d;
            pitch = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, 1.2 * scale, dpiX);
            bar = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, 0.6 * scale, dpiX);
            quarter = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, 1.2 * scale, dpiY);
            quietX = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, 2, dpiX);
            quietY = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, 2, dpiY);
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
            Unit unit = SizeUnit(out dpiX, out dpiY);
            double pitch, bar, quarter, quietX, quietY;
            Metrics(unit, dpiX, dpiY, out pitch, out bar, out quarter, out quietX, out quietY);
            double sw = ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, (patternSize - 1) * pitch + bar + quietX * 2, dpiX);
            double sh = ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, quarter * 3 + quietY * 2, dpiY);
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
        /// Draws the bars on the background DrawSymbol has filled
        /// </summary>
        /// <param name="g">Graph to draw</param>
        /// <param name="unit">unit of the drawing</param>
        /// <param name="dpiX">horizontal resolution of the drawing</param>
        /// <param name="dpiY">vertical resolution of the drawing</param>
        protected override void DrawElements(BarCodeGraphics g, Unit unit, double dpiX, double dpiY)
        {
            double pitch, bar, quarter, quietX, quietY;
            Metrics(unit, dpiX, dpiY, out pitch, out bar, out quarter, out quietX, out quietY);
            for (int i = 0; i < patternSize; i++)
            {
                // 1 long bar, 2 upper semi-long, 3 lower semi-long, 4 timing: top and bottom in
                // quarters of the long bar
                int kind = barCodePattern[i];
                int top = (kind == 1 || kind == 2) ? 0 : 1;
                int bottom = (kind == 1 || kind == 3) ? 3 : 2;
                this.FillRectangle(g, quietX + i * pitch, quietY + top * quarter, bar, (bottom - top) * quarter, unit, dpiX, dpiY);
            }
        }

        /// <summary>
        /// Bar kinds of the character values 0-9, '-' (10) and CC1-CC8 (11-18)
        /// </summary>
        private static readonly string[] patterns = {
                "144", "114", "132", "312", "123", "141", "321", "213", "231", "411",
                "414", "324", "342", "234", "432", "243", "423", "441", "111"
        };
    }
}
