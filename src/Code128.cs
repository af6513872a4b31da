using System;
using System.Collections.Generic;
using System.Drawing;
namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// Class for "Code128" barcode, also GS1-128 and the utility-payment GS1-128 (GS1Fixed).
    /// </summary>
    internal class Code128 : BarCodeBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="barCodeProp">BarCodeProperties</param>
        public Code128(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }

        /// <summary>
        /// function characters among the data characters 0-127
        /// </summary>
        private const int FNC1 = -1, FNC2 = -2, FNC3 = -3, FNC4 = -4;

        /// <summary>
        /// code sets
        /// </summary>
        private const int SET_A = 0, SET_B = 1, SET_C = 2;

        /// <summary>
        /// string to be output to barcode; "~FNC1" to "~FNC4" are the function characters
        /// </summary>
        public String Value
        {
            get
            {
                return barCodeString;
            }
            set
            {
                errorNo = ErrorNo.NoError;
                if (value == null)
                {
                    errorNo = ErrorNo.Value;
                    return;
                }
                // Data characters, and the caption without the tilde codes
                List<int> data = new List<int>();
                System.Text.StringBuilder caption = new System.Text.StringBuilder();
                for (int i = 0; i < value.Length; i++)
                {
                    int fnc = (value[i] == '~' && i + 5 <= value.Length && value.Substring(i + 1, 3) == "FNC") ? "1234".IndexOf(value[i + 4]) + 1 : 0;
                    if (fnc > 0)
                    {
                        data.Add(-fnc);
                        i += 4;
                    }
                    else if (value[i] > 127)
                    {
                        errorNo = ErrorNo.Value;
                        return;
                    }
                    else
                    {
                        data.Add(value[i]);
                        caption.Append(value[i]);
                    }
                }
                int startSet = (int)barCodeProp.Codeset - 1;
                if (barCodeProp.Type == BarCodeType.GS1Fixed)
                {
                    // "91" + company code 6 + free field 21 + reissue 1 + due date 6 + stamp 1 +
                    // amount 6 + check digit, after FNC1, all in code set C
                    string digits = caption.ToString();
                    int dataLength = barCodeProp.CheckCharMode ? 43 : 44;
                    if (data.Count != digits.Length + 1 || data[0] != FNC1 || digits.Length != dataLength || !digits.StartsWith("91") || !Tools.IsDigits(digits))
                    {
                        errorNo = ErrorNo.Value;
                        return;
                    }
                    char check = Tools.Modulus10Weight3(digits.Substring(0, 43));
                    if (!barCodeProp.CheckCharMode && digits[43] != check)
                    {
                        errorNo = ErrorNo.CheckDigit;
                        return;
                    }
                    if (barCodeProp.CheckCharMode)
                    {
                        data.Add(check);
                        caption.Append(check);
                    }
                    startSet = SET_C;
                }
                barCodeString = caption.ToString();
                MakePattern(Encode(data, startSet));
                barCodeProp.InternalValue = barCodeString;
            }
        }

        /// <summary>
        /// Symbol values with the fewest symbols: start, data with code-change and shift
        /// symbols, check symbol (modulus 103) and stop.
        /// </summary>
        /// <param name="data">data characters</param>
        /// <param name="startSet">fixed start code set, or -1 for the best one</param>
        private static List<int> Encode(List<int> data, int startSet)
        {
            int n = data.Count;
            // cost[i, s]: symbols for data[i..] in code set s; how[i, s]: 0 = in s, 1 = shift,
            // 2 + t = change to t
            int[,] cost = new int[n + 1, 3];
            int[,] how = new int[n + 1, 3];
            for (int i = n - 1; i >= 0; i--)
            {
                for (int s = 0; s < 3; s++)
                {
                    cost[i, s] = int.MaxValue / 2;
                    Consider(cost, how, i, s, InSet(data, i, s, cost), 0);
                    if (s != SET_C && CanEncode(data[i], 1 - s))
                        Consider(cost, how, i, s, 2 + cost[i + 1, s], 1);
                }
                for (int s = 0; s < 3; s++)
                {
                    for (int t = 0; t < 3; t++)
                    {
                        if (t != s)
                            Consider(cost, how, i, s, 1 + InSet(data, i, t, cost), 2 + t);
                    }
                }
            }
            int set = startSet;
            if (set < 0)
            {
                // The cheapest start never begins with a change, which another start saves.
                set = SET_B;
                for (int s = 0; s < 3; s++)
                {
                    if (cost[0, s] < cost[0, set])
                        set = s;
                }
            }
            List<int> symbols = new List<int>();
            symbols.Add(103 + set);
            for (int i = 0; i < n; )
            {
                int h = how[i, set];
                if (h >= 2)
                {
                    set = h - 2;
                    symbols.Add(set == SET_A ? 101 : (set == SET_B ? 100 : 99));
                }
                if (h == 1)
                {
                    symbols.Add(98);
                    symbols.Add(Symbol(data[i], 1 - set));
                    i++;
                }
                else if (set == SET_C && data[i] != FNC1)
                {
                    symbols.Add((data[i] - '0') * 10 + (data[i + 1] - '0'));
                    i += 2;
                }
                else
                {
                    symbols.Add(Symbol(data[i], set));
                    i++;
                }
            }
            int sum = symbols[0];
            for (int i = 1; i < symbols.Count; i++)
                sum += i * symbols[i];
            symbols.Add(sum % 103);
            symbols.Add(106);
            return symbols;
        }

        private static void Consider(int[,] cost, int[,] how, int i, int s, int c, int h)
        {
            if (c < cost[i, s])
            {
                cost[i, s] = c;
                how[i, s] = h;
            }
        }

        /// <summary>
        /// Symbols for data[i..] when data[i] is encoded in code set s itself
        /// </summary>
        private static int InSet(List<int> data, int i, int s, int[,] cost)
        {
            if (s == SET_C)
            {
                if (data[i] == FNC1)
                    return 1 + cost[i + 1, s];
                if (i + 1 < data.Count && data[i] >= '0' && data[i] <= '9' && data[i + 1] >= '0' && data[i + 1] <= '9')
                    return 1 + cost[i + 2, s];
                return int.MaxValue / 2;
            }
            return CanEncode(data[i], s) ? 1 + cost[i + 1, s] : int.MaxValue / 2;
        }

        /// <summary>
        /// Code set A holds 0-95, B 32-127; both hold the function characters
        /// </summary>
        private static bool CanEncode(int c, int set)
        {
            return c < 0 || (set == SET_A ? c <= 95 : c >= 32);
        }

        /// <summary>
        /// Symbol value of a character in code set A or B
        /// </summary>
        private static int Symbol(int c, int set)
        {
            switch (c)
            {
                case FNC1:
                    return 102;
                case FNC2:
                    return 97;
                case FNC3:
                    return 96;
                case FNC4:
                    return set == SET_A ? 101 : 100;
                default:
                    return c < 32 ? c + 64 : c - 32;
            }
        }

        /// <summary>
        /// The element widths in modules, bar first: 6 per symbol, 7 for the stop symbol.
        /// </summary>
        private void MakePattern(List<int> symbols)
        {
            System.Text.StringBuilder widths = new System.Text.StringBuilder();
            foreach (int symbol in symbols)
                widths.Append(patterns[symbol]);
            patternSize = widths.Length;
            barCodePattern = new byte[patternSize];
            for (int i = 0; i < patternSize; i++)
                barCodePattern[i] = (byte)(widths[i] - '0');
        }

        /// <summary>
        /// Module width, quiet zone and symbol width in the given unit. In Pixel units they are
        /// whole dots, and BlackBarRevision and WhiteBarRevision are added to every bar and space.
        /// </summary>
        private double SymbolWidth(Unit unit, double dpi, out double w, out double qz)
        {
            w = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeProp.InternalElement, dpi);
            if (unit == Unit.Pixel && (int)w == 0)
                w = 1;
            qz = (barCodeProp.Quiet == 0d) ? Math.Max(ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, 2.54, dpi), w * 10)
                : ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeProp.InternalQuiet, dpi);
            double width = qz * 2;
            for (int i = 0; i < patternSize; i++)
            {
                width += barCodePattern[i] * w;
                if (unit == Unit.Pixel)
                    width += ((i & 1) == 0) ? barCodeProp.BlackBarRevision : barCodeProp.WhiteBarRevision;
            }
            return width;
        }

        /// <summary>
        /// Element initialized with the Bar width calculated: the requested total width less the
        /// quiet zones (10 modules each when Quiet is 0) divided by the module count.
        /// </summary>
        protected internal override void CalcBarWidth()
        {
            double dpiX, dpiY;
            SizeUnit(out dpiX, out dpiY);
            double w = barCodeProp.InternalBarWidth;
            double cnt = 0;
            for (int i = 0; i < patternSize; i++)
                cnt += barCodePattern[i];
            if (barCodeProp.Quiet == 0)
                cnt += 20;
            else
                w -= barCodeProp.InternalQuiet * 2d;
            double element = w / cnt;
            if (element <= 0 || ConvertUnits.InternalConvertUnit(Unit.Millimeter, Unit.Pixel, element, barCodeProp.Unit == Unit.Pixel ? dpiX : 96) < 1.0)
                element = ConvertUnits.InternalConvertUnit(Unit.Pixel, Unit.Millimeter, 1, barCodeProp.Unit == Unit.Pixel ? dpiX : 96);
            barCodeProp.Element = ConvertUnits.ConvertUnit(Unit.Millimeter, barCodeProp.Unit, element, dpiX);
        }

        /// <summary>
        /// Gets the size details available
        /// </summary>
        /// <returns>BarCodeSizeF</returns>
        protected internal override BarCodeSizeD GetScaleSize()
        {
            return barCodeSize;
        }

        /// <summary>
        /// Computes the Barcode size
        /// </summary>
        /// <returns>true if the barcode is computed</returns>
        protected internal override bool CalcBarCodeSize()
        {
            if (patternSize == 0)
                return base.CalcBarCodeSize();
            if (barCodeProp.BarWidth != 0)
                this.CalcBarWidth();

            double dpiX, dpiY;
            Unit unit = SizeUnit(out dpiX, out dpiY);
            double w, qz;
            double sw = ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, SymbolWidth(unit, dpiX, out w, out qz), dpiX);
            w = ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, w, dpiX);
            // The caption is 8 modules high by default, GS1Fixed's in two lines; the bars are 15%
            // of the width high but never below 5 mm.
            double autoCharHeight = CalcCharHeight(w * 8, dpiY);
            double sh = barCodeProp.BarHeight != 0d ? barCodeProp.InternalBarHeight : Math.Max(5d, sw * 0.15);
            if (barCodeProp.ShowMessage)
                sh += autoCharHeight * (barCodeProp.Type == BarCodeType.GS1Fixed ? 2 : 1);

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
        /// Draws the bars and the caption on the background DrawSymbol has filled
        /// </summary>
        /// <param name="g">Graph to draw</param>
        /// <param name="unit">unit of the drawing</param>
        /// <param name="dpiX">horizontal resolution of the drawing</param>
        /// <param name="dpiY">vertical resolution of the drawing</param>
        protected override void DrawElements(BarCodeGraphics g, Unit unit, double dpiX, double dpiY)
        {
            double w, qz;
            double width = SymbolWidth(unit, dpiX, out w, out qz);
            double barHeight = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeProp.BarHeight != 0d ? barCodeProp.InternalBarHeight
                : Math.Max(5d, ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, width, dpiX) * 0.15), dpiY);

            double x = qz;
            for (int i = 0; i < patternSize; i++)
            {
                double ew = barCodePattern[i] * w;
                if (unit == Unit.Pixel)
                    ew += ((i & 1) == 0) ? barCodeProp.BlackBarRevision : barCodeProp.WhiteBarRevision;
                if ((i & 1) == 0)
                    this.FillRectangle(g, x, 0, ew, barHeight, unit, dpiX, dpiY);
                x += ew;
            }

            if (barCodeProp.ShowMessage)
            {
                double charHeight = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, this.charHeight, dpiY);
                int fontSize = (int)ConvertUnits.InternalConvertUnit(Unit.Millimeter, Unit.Pixel, this.charHeight, dpiY);
                string[] lines = { barCodeString };
                if (barCodeProp.Type == BarCodeType.GS1Fixed)
                {
                    string s = barCodeString;
                    lines = new string[] { "(91)" + s.Substring(2, 6) + "-" + s.Substring(8, 21),
                        s.Substring(29, 1) + "-" + s.Substring(30, 6) + "-" + s.Substring(36, 1) + "-" + s.Substring(37, 6) + "-" + s.Substring(43, 1) };
                }
                double y = barHeight;
                foreach (string line in lines)
                {
                    // A character is taken as about half as wide as it is high.
                    double textWidth = line.Length * charHeight * 0.55;
                    double sx = (width - textWidth) / 2;
                    if (barCodeProp.Type == BarCodeType.GS1Fixed && barCodeProp.MessageAlign == MessageAlign.Left)
                        sx = qz;
                    else if (barCodeProp.Type == BarCodeType.GS1Fixed && barCodeProp.MessageAlign == MessageAlign.Right)
                        sx = width - qz - textWidth;
                    this.DrawString(g, sx, y, line, line.Length, unit, dpiX, dpiY, fontSize);
                    y += charHeight * ConvertUnits.ConvertFromFontSize(barCodeProp.Font);
                }
            }
        }

        /// <summary>
        /// Element widths of the symbols 0-105 and the stop symbol 106
        /// </summary>
        private static readonly string[] patterns = {
                "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
                "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
                "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
                "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
                "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
                "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
                "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
                "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
                "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
                "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
                "114131", "311141", "411131", "211412", "211214", "211232", "2331112"
        };
    }
}
