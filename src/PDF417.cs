using System;
using System.Collections.Generic;
using System.Drawing;
namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// Class for "PDF417" barcode (full and truncated).
    /// </summary>
    internal class PDF417 : BarCodeBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="barCodeProp">BarCodeProperties</param>
        public PDF417(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }

        private byte[] source;

        /// <summary>
        /// text compaction sub-modes
        /// </summary>
        private const int ALPHA = 0, LOWER = 1, MIXED = 2, PUNCT = 3;

        /// <summary>
        /// Mixed values 0-25 and Punctuation values 0-28 (space and the latches are handled apart)
        /// </summary>
        private const string mixedChars = "0123456789&\r\t,:#-.$/+%*=^";
        private const string punctChars = ";<>@[\\]_`~!\r\t,:\n-.$/\"|*()?{}'";

        /// <summary>
        /// bytes to be output to barcode
        /// </summary>
        public byte[] Value
        {
            get
            {
                return source;
            }
            set
            {
                errorNo = ErrorNo.NoError;
                source = value;
                if (value == null || value.Length == 0)
                {
                    errorNo = ErrorNo.PDFSourceIsEmpty;
                    return;
                }
                List<int> data = new List<int>();
                if (barCodeProp.PDFInitialSymbol)
                    data.Add(921);
                Compact(value, data);

                int k = 2 << barCodeProp.PDFLevel;
                int needed = 1 + data.Count + k;
                int columns = barCodeProp.PDFColumn;
                int rows = barCodeProp.PDFRow;
                if (needed > 928)
                {
                    errorNo = ErrorNo.PDFSourceIsLarge;
                    return;
                }
                if (columns == 0 && rows == 0)
                {
                    // the column count whose symbol is nearest three times as wide as high
                    double best = double.MaxValue;
                    for (int c = 1; c <= 30; c++)
                    {
                        int r = Math.Max(3, (needed + c - 1) / c);
                        double aspect = (17 * c + 69) / (r * barCodeProp.PDFRatio);
                        if (r <= 90 && r * c <= 928 && Math.Abs(aspect - 3) < best)
                        {
                            best = Math.Abs(aspect - 3);
                            columns = c;
                        }
                    }
                    if (columns == 0)
                    {
                        errorNo = ErrorNo.PDFSourceIsLarge;
                        return;
                    }
                }
                if (rows == 0)
                    rows = Math.Max(3, (needed + columns - 1) / columns);
                else if (columns == 0)
                    columns = (needed + rows - 1) / rows;
                if (columns > 30 || rows > 90 || rows * columns < needed || rows * columns > 928)
                {
                    errorNo = ErrorNo.PDFSymbolOver;
                    return;
                }

                // symbol length descriptor, data, pads, error correction
                data.Insert(0, rows * columns - k);
                while (data.Count < rows * columns - k)
                    data.Add(900);
                data.AddRange(ErrorCorrection(data, k));
                MakeMatrix(data, rows, columns);
                barCodeProp.InternalValue = string.Join(" ", data);
            }
        }

        /// <summary>
        /// Text compaction for text runs, numeric compaction for 13 digits or more, byte
        /// compaction for the rest (913 for a single byte within text).
        /// </summary>
        private static void Compact(byte[] value, List<int> data)
        {
            bool text = true;
            int submode = ALPHA;
            for (int p = 0; p < value.Length; )
            {
                int digits = Count(value, p, b => b >= '0' && b <= '9');
                if (digits >= 13)
                {
                    data.Add(902);
                    Numeric(value, p, digits, data);
                    text = false;
                    p += digits;
                    continue;
                }
                int textCount = TextCount(value, p);
                if (textCount >= 5 || (textCount > 0 && p + textCount == value.Length))
                {
                    if (!text)
                    {
                        data.Add(900);
                        submode = ALPHA;
                        text = true;
                    }
                    submode = Text(value, p, textCount, submode, data);
                    p += textCount;
                    continue;
                }
                // bytes up to the next run of text or digits worth switching for
                int end = p + Math.Max(1, textCount);
                while (end < value.Length && TextCount(value, end) < 5 && Count(value, end, b => b >= '0' && b <= '9') < 13)
                    end++;
                if (end - p == 1 && text)
                {
                    data.Add(913);
                    data.Add(value[p]);
                }
                else
                {
                    Bytes(value, p, end - p, data);
                    text = false;
                }
                p = end;
            }
        }

        private static int Count(byte[] value, int p, Predicate<byte> match)
        {
            int n = 0;
            while (p + n < value.Length && match(value[p + n]))
                n++;
            return n;
        }

        /// <summary>
        /// Text characters (HT, LF, CR, 32-126) from p, up to a run of 13 digits
        /// </summary>
        private static int TextCount(byte[] value, int p)
        {
            int n = 0;
            while (p + n < value.Length)
            {
                byte b = value[p + n];
                if (!(b == 9 || b == 10 || b == 13 || (b >= 32 && b <= 126)) || Count(value, p + n, c => c >= '0' && c <= '9') >= 13)
                    break;
                n++;
            }
            return n;
        }

        /// <summary>
        /// Text compaction: sub-mode values with latches and shifts, two values a codeword
        /// </summary>
        /// <returns>the sub-mode at the end</returns>
        private static int Text(byte[] value, int start, int count, int submode, List<int> data)
        {
            List<int> v = new List<int>();
            for (int i = start; i < start + count; )
            {
                char ch = (char)value[i];
                bool upper = ch == ' ' || (ch >= 'A' && ch <= 'Z');
                bool lower = ch == ' ' || (ch >= 'a' && ch <= 'z');
                bool mixed = ch == ' ' || mixedChars.IndexOf(ch) >= 0;
                int punct = punctChars.IndexOf(ch);
                switch (submode)
                {
                    case ALPHA:
                    case LOWER:
                        if (submode == ALPHA ? upper : lower)
                        {
                            v.Add(ch == ' ' ? 26 : ch - (submode == ALPHA ? 'A' : 'a'));
                            i++;
                        }
                        else if (submode == LOWER && upper)
                        {
                            v.Add(27);
                            v.Add(ch - 'A');
                            i++;
                        }
                        else if (submode == ALPHA && lower)
                        {
                            v.Add(27);
                            submode = LOWER;
                        }
                        else if (mixed)
                        {
                            v.Add(28);
                            submode = MIXED;
                        }
                        else
                        {
                            v.Add(29);
                            v.Add(punct);
                            i++;
                        }
                        break;
                    case MIXED:
                        if (mixed)
                        {
                            v.Add(ch == ' ' ? 26 : mixedChars.IndexOf(ch));
                            i++;
                        }
                        else if (upper || lower)
                        {
                            v.Add(upper ? 28 : 27);
                            submode = upper ? ALPHA : LOWER;
                        }
                        else if (i + 1 < start + count && punctChars.IndexOf((char)value[i + 1]) >= 0)
                        {
                            v.Add(25);
                            submode = PUNCT;
                        }
                        else
                        {
                            v.Add(29);
                            v.Add(punct);
                            i++;
                        }
                        break;
                    default:
                        if (punct >= 0)
                        {
                            v.Add(punct);
                            i++;
                        }
                        else
                        {
                            v.Add(29);
                            submode = ALPHA;
                        }
                        break;
                }
            }
            // An odd count is padded with 29, which in punctuation latches to alpha
            if (v.Count % 2 != 0)
            {
                v.Add(29);
                if (submode == PUNCT)
                    submode = ALPHA;
            }
            for (int i = 0; i < v.Count; i += 2)
                data.Add(v[i] * 30 + v[i + 1]);
            return submode;
        }

        /// <summary>
        /// Numeric compaction: groups of 44 digits, "1" and the digits in base 900
        /// </summary>
        private static void Numeric(byte[] value, int start, int count, List<int> data)
        {
            for (int g = start; g < start + count; g += 44)
            {
                List<int> number = new List<int> { 1 };
                for (int i = g; i < Math.Min(g + 44, start + count); i++)
                    number.Add(value[i] - '0');
                List<int> group = new List<int>();
                while (number.Count > 0)
                {
                    // long division of the decimal digits by 900
                    int rem = 0;
                    List<int> quotient = new List<int>();
                    foreach (int d in number)
                    {
                        rem = rem * 10 + d;
                        if (quotient.Count > 0 || rem / 900 > 0)
                            quotient.Add(rem / 900);
                        rem %= 900;
                    }
                    group.Insert(0, rem);
                    number = quotient;
                }
                data.AddRange(group);
            }
        }

        /// <summary>
        /// Byte compaction: 924 when the count is a multiple of 6, else 901; 6 bytes as 5
        /// codewords in base 900, the rest one codeword a byte
        /// </summary>
        private static void Bytes(byte[] value, int start, int count, List<int> data)
        {
            data.Add(count % 6 == 0 ? 924 : 901);
            int i = start;
            for (; i + 6 <= start + count; i += 6)
            {
                long n = 0;
                for (int j = 0; j < 6; j++)
                    n = (n << 8) | value[i + j];
                int[] group = new int[5];
                for (int j = 4; j >= 0; j--)
                {
                    group[j] = (int)(n % 900);
                    n /= 900;
                }
                data.AddRange(group);
            }
            for (; i < start + count; i++)
                data.Add(value[i]);
        }

        /// <summary>
        /// Reed-Solomon over GF(929): the negated remainder of data(x)·x^k by
        /// (x - 3)(x - 3^2)…(x - 3^k), highest degree first
        /// </summary>
        private static int[] ErrorCorrection(List<int> data, int k)
        {
            int[] g = new int[k + 1];
            g[0] = 1;
            int root = 1;
            for (int i = 1; i <= k; i++)
            {
                root = root * 3 % 929;
                for (int j = i; j >= 1; j--)
                    g[j] = (g[j] + 929 - root * g[j - 1] % 929) % 929;
            }
            int[] r = new int[k];
            foreach (int d in data)
            {
                int factor = (d + r[0]) % 929;
                for (int j = 0; j < k; j++)
                    r[j] = ((j + 1 < k ? r[j + 1] : 0) + 929 - factor * g[j + 1] % 929) % 929;
            }
            for (int j = 0; j < k; j++)
                r[j] = (929 - r[j]) % 929;
            return r;
        }

        /// <summary>
        /// Rows of start, left row indicator, data codewords, right row indicator and stop (the
        /// truncated symbol ends after the data with a one-module bar); row r uses cluster
        /// 3 (r mod 3).
        /// </summary>
        private void MakeMatrix(List<int> codewords, int rows, int columns)
        {
            bool truncated = barCodeProp.PDFModel == PDFModel.Truncated;
            int width = 17 * columns + (truncated ? 35 : 69);
            matrixPatternSize.Width = width;
            matrixPatternSize.Height = rows;
            patternSize = width * rows;
            barCodePattern = new byte[patternSize];
            int level = barCodeProp.PDFLevel;
            for (int r = 0; r < rows; r++)
            {
                int cluster = r % 3;
                int b = 30 * (r / 3);
                int[] indicator = { b + (rows - 1) / 3, b + 3 * level + (rows - 1) % 3, b + columns - 1 };
                int pos = r * width;
                pos = Put(pos, 0x1FEA8, 17);
                pos = Put(pos, table[cluster][indicator[cluster]], 17);
                for (int c = 0; c < columns; c++)
                    pos = Put(pos, table[cluster][codewords[r * columns + c]], 17);
                if (truncated)
                {
                    Put(pos, 1, 1);
                    continue;
                }
                pos = Put(pos, table[cluster][indicator[(cluster + 2) % 3]], 17);
                Put(pos, 0x3FA29, 18);
            }
        }

        private int Put(int pos, int bits, int count)
        {
            for (int i = count - 1; i >= 0; i--)
                barCodePattern[pos++] = (byte)((bits >> i) & 1);
            return pos;
        }

        /// <summary>
        /// Bar patterns of the codewords 0-928 in clusters 0, 3 and 6 (17 modules, leftmost in
        /// bit 16), from the embedded PDF417Codewords.txt
        /// </summary>
        private static readonly int[][] table = LoadTable();

        private static int[][] LoadTable()
        {
            List<int[]> clusters = new List<int[]>();
            using (System.IO.Stream stream = typeof(PDF417).Assembly.GetManifestResourceStream("JalvoRia.VBReport.BarCode.PDF417Codewords.txt"))
            using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Length > 0 && line[0] != '#')
                        clusters.Add(Array.ConvertAll(line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), s => Convert.ToInt32(s, 16)));
                }
            }
            return clusters.ToArray();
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
        /// Computes the Barcode size: Element is the module width, a row PDFRatio modules high,
        /// the quiet zone 2 modules unless set
        /// </summary>
        /// <returns>true if the barcode is computed</returns>
        protected internal override bool CalcBarCodeSize()
        {
            if (patternSize == 0)
                return base.CalcBarCodeSize();
            return CalcMatrixSize(barCodeProp.PDFRatio, 2);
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
        /// Draws the modules on the background DrawSymbol has filled
        /// </summary>
        /// <param name="g">Graph to draw</param>
        /// <param name="unit">unit of the drawing</param>
        /// <param name="dpiX">horizontal resolution of the drawing</param>
        /// <param name="dpiY">vertical resolution of the drawing</param>
        protected override void DrawElements(BarCodeGraphics g, Unit unit, double dpiX, double dpiY)
        {
            DrawMatrix(g, unit, dpiX, dpiY, barCodeProp.PDFRatio, 2);
        }
    }
}
