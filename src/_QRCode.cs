using System;
using System.Collections.Generic;
using System.Drawing;
namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// Class for "QR Code" Model 1 (versions 1-14) and Model 2 (versions 1-40), with structured
    /// append.
    /// </summary>
    internal class _QRCode : BarCodeBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="barCodeProp">BarCodeProperties</param>
        public _QRCode(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }

        private byte[] source;
        private bool model1;

        /// <summary>
        /// segment modes, in the order of their indicators 0001, 0010, 0100, 1000
        /// </summary>
        private const int NUMERIC = 0, ALNUM = 1, BYTE = 2, KANJI = 3;

        private const string alnumChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ $%*+-./:";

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
                model1 = barCodeProp.QRModel == QRModel.Model1;
                if (value == null || value.Length == 0)
                {
                    errorNo = ErrorNo.QRSourceIsEmpty;
                    return;
                }
                // data bytes 0-255, and ECI designators as -(number + 1)
                List<int> items = Unescape(value);
                if (errorNo != ErrorNo.NoError)
                    return;
                if (!items.Exists(item => item >= 0))
                {
                    errorNo = ErrorNo.QRSourceIsEmpty;
                    return;
                }
                if (model1 && items.Exists(item => item < 0))
                {
                    errorNo = ErrorNo.QRECIAssin;
                    return;
                }
                int version = (int)barCodeProp.QRVersion;
                int maxVersion = model1 ? 14 : 40;
                int[] header = null;
                if (barCodeProp.QRConnect != QRConnect.NotConnect)
                {
                    if (model1)
                    {
                        errorNo = ErrorNo.QRConnectAct;
                        return;
                    }
                    if (barCodeProp.QRConnect == QRConnect.Connect && version == 0)
                    {
                        errorNo = ErrorNo.QRConnectMode;
                        return;
                    }
                    // Connect uses the set version; ConnectAuto the smallest one that needs at
                    // most 16 symbols.
                    List<int> ends;
                    for (version = Math.Max(version, 1); ; version++)
                    {
                        ends = Split(items, version);
                        if (ends != null && ends.Count <= 16)
                            break;
                        if (barCodeProp.QRConnect == QRConnect.Connect || version == maxVersion)
                        {
                            errorNo = (ends == null) ? ErrorNo.QRSourceIsLarge : ErrorNo.QRTooManySymbol;
                            return;
                        }
                    }
                    int number = barCodeProp.QRSymbolNumber;
                    if (number >= ends.Count)
                    {
                        errorNo = ErrorNo.QRConnectPos;
                        return;
                    }
                    int parity = 0;
                    foreach (int item in items)
                        parity ^= (item >= 0) ? item : 0;
                    header = new int[] { number, ends.Count - 1, parity };
                    int start = (number == 0) ? 0 : ends[number - 1];
                    items = items.GetRange(start, ends[number] - start);
                }
                else if (version == 0)
                {
                    for (version = 1; Write(items, version, null) > Capacity(version); version++)
                    {
                        if (version == maxVersion)
                        {
                            errorNo = ErrorNo.QRSourceIsLarge;
                            return;
                        }
                    }
                }
                else if (Write(items, version, null) > Capacity(version))
                {
                    errorNo = ErrorNo.QRSourceIsLarge;
                    return;
                }
                barCodeProp.InternalQRVersion = (QRVersion)version;
                MakeSymbol(version, Codewords(items, version, header));
            }
        }

        /// <summary>
        /// Applies QREscapeCode: the code and six digits is an ECI designator, the code twice is
        /// the code itself, and anything else after it is an error.
        /// </summary>
        private List<int> Unescape(byte[] data)
        {
            List<int> items = new List<int>();
            byte escape = barCodeProp.QREscapeCode;
            for (int i = 0; i < data.Length; i++)
            {
                if (escape == 0 || data[i] != escape)
                {
                    items.Add(data[i]);
                }
                else if (i + 1 < data.Length && data[i + 1] == escape)
                {
                    items.Add(escape);
                    i++;
                }
                else
                {
                    int eci = 0;
                    for (int j = 1; j <= 6; j++)
                    {
                        if (i + j >= data.Length || Tools.isdigit(data[i + j]) == 0)
                        {
                            errorNo = ErrorNo.QREscSeq;
                            return items;
                        }
                        eci = eci * 10 + data[i + j] - '0';
                    }
                    items.Add(-(eci + 1));
                    i += 6;
                }
            }
            return items;
        }

        /// <summary>
        /// Ends of the structured append symbols at the given version, or null when the data
        /// cannot be split; a Kanji pair is never split.
        /// </summary>
        private List<int> Split(List<int> items, int version)
        {
            List<int> ends = new List<int>();
            int capacity = Capacity(version);
            for (int start = 0; start < items.Count; )
            {
                // the longest run that fits beside the 20-bit header
                int low = start, high = items.Count;
                while (low < high)
                {
                    int mid = (low + high + 1) / 2;
                    // a cut inside a Kanji pair is tried with the whole pair, so that the bit
                    // count grows with mid and the largest mid that fits is never inside a pair
                    int end = (mid < items.Count && IsKanjiTrail(items, start, mid)) ? mid + 1 : mid;
                    if (20 + Write(items.GetRange(start, end - start), version, null) <= capacity)
                        low = mid;
                    else
                        high = mid - 1;
                }
                if (low == start)
                    return null;
                ends.Add(low);
                start = low;
                if (ends.Count > 16)
                    break;
            }
            return ends;
        }

        /// <summary>
        /// True when items[end] is the second byte of a Kanji pair that begins at or after start
        /// </summary>
        private static bool IsKanjiTrail(List<int> items, int start, int end)
        {
            for (int i = start; i < end; i++)
            {
                if (IsKanji(items, i))
                {
                    if (i + 1 == end)
                        return true;
                    i++;
                }
            }
            return false;
        }

        /// <summary>
        /// A Shift_JIS double-byte character in 0x8140-0x9FFC or 0xE040-0xEBBF
        /// </summary>
        private static bool IsKanji(List<int> items, int i)
        {
            if (i + 1 >= items.Count || items[i] < 0 || items[i + 1] < 0)
                return false;
            if (Tools._ismbblead((uint)items[i]) == 0 || Tools._ismbbtrail((uint)items[i + 1]) == 0)
                return false;
            int c = (items[i] << 8) | items[i + 1];
            return (c >= 0x8140 && c <= 0x9FFC) || (c >= 0xE040 && c <= 0xEBBF);
        }

        /// <summary>
        /// Character count bits of a mode: Model 2 versions 1-9, 10-26 and 27-40 (Model 1 as
        /// versions 1-9 and 10-14).
        /// </summary>
        private static int CountBits(int mode, int version)
        {
            int group = (version <= 9) ? 0 : (version <= 26 ? 1 : 2);
            return countBits[mode, group];
        }

        private static readonly int[,] countBits = { { 10, 12, 14 }, { 9, 11, 13 }, { 8, 16, 16 }, { 8, 10, 12 } };

        /// <summary>
        /// Splits the items into segments (mode, start, end) so that the bit stream is short:
        /// the cheapest mode path in sixths of a bit, each change of mode paying a header.
        /// ECI designators stand as segments of their own (mode -1).
        /// </summary>
        private static List<int[]> Segments(List<int> items, int version)
        {
            List<int[]> segments = new List<int[]>();
            int n = items.Count;
            // cost[i, m]: items[0..i) with the last segment in mode m; from[i, m]: previous mode
            int[,] cost = new int[n + 1, 4];
            int[,] from = new int[n + 1, 4];
            int[,] step = new int[n + 1, 4];
            int[] charCost = { 20, 33, 48, 78 };
            for (int i = 0; i <= n; i++)
                for (int m = 0; m < 4; m++)
                    cost[i, m] = (i == 0) ? 0 : int.MaxValue / 2;
            for (int i = 0; i < n; i++)
            {
                for (int prev = 0; prev < 4; prev++)
                {
                    if (cost[i, prev] >= int.MaxValue / 2)
                        continue;
                    if (items[i] < 0)
                    {
                        // an ECI designator ends the segment; the next one starts anew
                        Relax(cost, from, step, i + 1, prev, cost[i, prev], -1, 1);
                        continue;
                    }
                    for (int m = 0; m < 4; m++)
                    {
                        int length;
                        if (m == NUMERIC)
                            length = (Tools.isdigit(items[i]) != 0) ? 1 : 0;
                        else if (m == ALNUM)
                            length = (items[i] < 128 && alnumChars.IndexOf((char)items[i]) >= 0) ? 1 : 0;
                        else if (m == BYTE)
                            length = 1;
                        else
                            length = IsKanji(items, i) ? 2 : 0;
                        if (length == 0)
                            continue;
                        bool newSegment = (i == 0 || prev != m || items[i - 1] < 0);
                        int c = cost[i, prev] + charCost[m] + (newSegment ? (4 + CountBits(m, version)) * 6 : 0);
                        Relax(cost, from, step, i + length, m, c, prev, length);
                    }
                }
            }
            int mode = 0;
            for (int m = 1; m < 4; m++)
            {
                if (cost[n, m] < cost[n, mode])
                    mode = m;
            }
            // walk back, then merge runs of one mode into segments
            List<int[]> steps = new List<int[]>();
            for (int i = n; i > 0; )
            {
                int length = step[i, mode];
                int prev = from[i, mode];
                steps.Insert(0, new int[] { (items[i - length] < 0) ? -1 : mode, i - length, i });
                i -= length;
                if (prev >= 0)
                    mode = prev;
            }
            foreach (int[] s in steps)
            {
                int[] last = (segments.Count > 0) ? segments[segments.Count - 1] : null;
                if (last != null && s[0] >= 0 && last[0] == s[0] && last[2] == s[1])
                    last[2] = s[2];
                else
                    segments.Add(s);
            }
            return segments;
        }

        private static void Relax(int[,] cost, int[,] from, int[,] step, int i, int m, int c, int prev, int length)
        {
            if (c < cost[i, m])
            {
                cost[i, m] = c;
                from[i, m] = prev;
                step[i, m] = length;
            }
        }

        /// <summary>
        /// Writes the segments of the items to bits (when not null) and returns their length in
        /// bits (without terminator and padding)
        /// </summary>
        private int Write(List<int> items, int version, List<bool> bits)
        {
            int total = 0;
            foreach (int[] segment in Segments(items, version))
            {
                if (segment[0] < 0)
                {
                    // ECI: 0111 and the designator in 8, 16 or 24 bits
                    int eci = -items[segment[1]] - 1;
                    total += Put(bits, 0x7, 4);
                    if (eci < 128)
                        total += Put(bits, eci, 8);
                    else if (eci < 16384)
                        total += Put(bits, 0x8000 | eci, 16);
                    else
                        total += Put(bits, 0xC00000 | eci, 24);
                    continue;
                }
                int mode = segment[0];
                int count = CountBits(mode, version);
                int perChar = (mode == KANJI) ? 2 : 1;
                int maxChars = ((1 << count) - 1) * perChar;
                // a segment longer than its count field allows goes in several
                for (int start = segment[1]; start < segment[2]; start += maxChars)
                {
                    int end = Math.Min(segment[2], start + maxChars);
                    total += Put(bits, 1 << mode, 4);
                    total += Put(bits, (end - start) / perChar, count);
                    for (int i = start; i < end; )
                    {
                        int n = (mode == NUMERIC) ? Math.Min(3, end - i) : (mode == ALNUM ? Math.Min(2, end - i) : perChar);
                        int v = 0;
                        for (int j = 0; j < n; j++)
                            v = (mode == NUMERIC) ? v * 10 + items[i + j] - '0' : (mode == ALNUM ? v * 45 + alnumChars.IndexOf((char)items[i + j]) : (v << 8) | items[i + j]);
                        if (mode == NUMERIC)
                            total += Put(bits, v, n * 3 + 1);
                        else if (mode == ALNUM)
                            total += Put(bits, v, n * 5 + 1);
                        else if (mode == BYTE)
                            total += Put(bits, v, 8);
                        else
                        {
                            v -= (v <= 0x9FFC) ? 0x8140 : 0xC140;
                            total += Put(bits, (v >> 8) * 0xC0 + (v & 0xFF), 13);
                        }
                        i += n;
                    }
                }
            }
            return total;
        }

        private static int Put(List<bool> bits, int value, int length)
        {
            if (bits != null)
            {
                for (int i = length - 1; i >= 0; i--)
                    bits.Add(((value >> i) & 1) != 0);
            }
            return length;
        }

        /// <summary>
        /// Bits the data codewords hold (Model 1 spends 4 leading zero bits)
        /// </summary>
        private int Capacity(int version)
        {
            return DataCodewords(version) * 8 - (model1 ? 4 : 0);
        }

        private int Level
        {
            get { return (int)barCodeProp.QRLevel; }
        }

        /// <summary>
        /// Model 2: error correction codewords per block and block count by level and version
        /// </summary>
        private static readonly int[,] eccPerBlock = {
            { 0, 7, 10, 15, 20, 26, 18, 20, 24, 30, 18, 20, 24, 26, 30, 22, 24, 28, 30, 28, 28, 28, 28, 30, 30, 26, 28, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 },
            { 0, 10, 16, 26, 18, 24, 16, 18, 22, 22, 26, 30, 22, 22, 24, 24, 28, 28, 26, 26, 26, 26, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28, 28 },
            { 0, 13, 22, 18, 26, 18, 24, 18, 22, 20, 24, 28, 26, 24, 20, 30, 24, 28, 28, 26, 30, 28, 30, 30, 30, 30, 28, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 },
            { 0, 17, 28, 22, 16, 22, 28, 26, 26, 24, 28, 24, 28, 22, 24, 24, 30, 28, 28, 26, 28, 30, 24, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 }
        };

        private static readonly int[,] blockCount = {
            { 0, 1, 1, 1, 1, 1, 2, 2, 2, 2, 4, 4, 4, 4, 4, 6, 6, 6, 6, 7, 8, 8, 9, 9, 10, 12, 12, 12, 13, 14, 15, 16, 17, 18, 19, 19, 20, 21, 22, 24, 25 },
            { 0, 1, 1, 1, 2, 2, 4, 4, 4, 5, 5, 5, 8, 9, 9, 10, 10, 11, 13, 14, 16, 17, 17, 18, 20, 21, 23, 25, 26, 28, 29, 31, 33, 35, 37, 38, 40, 43, 45, 47, 49 },
            { 0, 1, 1, 2, 2, 4, 4, 6, 6, 8, 8, 8, 10, 12, 16, 12, 17, 16, 18, 21, 20, 23, 23, 25, 27, 29, 34, 34, 35, 38, 40, 43, 45, 48, 51, 53, 56, 59, 62, 65, 68 },
            { 0, 1, 1, 2, 4, 4, 4, 5, 6, 8, 8, 11, 11, 16, 16, 18, 16, 19, 21, 25, 25, 25, 34, 30, 32, 35, 37, 40, 42, 45, 48, 51, 54, 57, 60, 63, 66, 70, 74, 77, 81 }
        };

        /// <summary>
        /// Model 1 (versions 1-14, levels L, M, Q, H): blocks, error correction and data
        /// codewords per block
        /// </summary>
        private static readonly int[,] model1Blocks = {
            { 1, 7, 19, 1, 10, 16, 1, 13, 13, 1, 17, 9 }, { 1, 10, 36, 1, 16, 30, 1, 22, 24, 1, 30, 16 },
            { 1, 15, 57, 1, 28, 44, 1, 36, 36, 1, 48, 24 }, { 1, 20, 80, 1, 40, 60, 1, 50, 50, 1, 66, 34 },
            { 1, 26, 108, 1, 52, 82, 1, 66, 68, 2, 44, 23 }, { 1, 34, 136, 2, 32, 53, 2, 42, 43, 2, 56, 29 },
            { 1, 42, 170, 2, 40, 66, 2, 52, 54, 3, 46, 24 }, { 2, 24, 104, 2, 48, 80, 2, 64, 64, 3, 56, 29 },
            { 2, 30, 123, 2, 60, 93, 3, 50, 52, 3, 68, 34 }, { 2, 34, 145, 2, 68, 111, 3, 58, 61, 4, 58, 31 },
            { 2, 40, 168, 4, 40, 64, 4, 52, 52, 5, 54, 29 }, { 2, 46, 192, 4, 46, 73, 4, 58, 61, 5, 62, 33 },
            { 3, 36, 144, 4, 52, 83, 4, 66, 69, 6, 58, 32 }, { 3, 40, 163, 4, 60, 92, 5, 60, 62, 6, 66, 35 }
        };

        /// <summary>
        /// All codewords of a Model 2 symbol (the data modules over 8)
        /// </summary>
        private static int TotalCodewords(int version)
        {
            int modules = (16 * version + 128) * version + 64;
            if (version >= 2)
            {
                int align = version / 7 + 2;
                modules -= (25 * align - 10) * align - 55;
                if (version >= 7)
                    modules -= 36;
            }
            return modules / 8;
        }

        private int DataCodewords(int version)
        {
            if (model1)
                return model1Blocks[version - 1, Level * 3] * model1Blocks[version - 1, Level * 3 + 2];
            return TotalCodewords(version) - eccPerBlock[Level, version] * blockCount[Level, version];
        }

        /// <summary>
        /// The final codeword sequence: the bit stream (with the structured append header),
        /// terminator, padding, split into blocks with their Reed-Solomon codewords. Model 2
        /// interleaves the blocks; Model 1 puts them one after another.
        /// </summary>
        private List<byte> Codewords(List<int> items, int version, int[] header)
        {
            List<bool> bits = new List<bool>();
            int capacity = DataCodewords(version) * 8;
            if (model1)
                Put(bits, 0, 4);
            if (header != null)
            {
                Put(bits, 0x3, 4);
                Put(bits, header[0], 4);
                Put(bits, header[1], 4);
                Put(bits, header[2], 8);
            }
            Write(items, version, bits);
            Put(bits, 0, Math.Min(4, capacity - bits.Count));
            Put(bits, 0, (8 - bits.Count % 8) % 8);
            List<byte> data = new List<byte>();
            for (int i = 0; i < bits.Count; i += 8)
            {
                int b = 0;
                for (int j = 0; j < 8; j++)
                    b = (b << 1) | (bits[i + j] ? 1 : 0);
                data.Add((byte)b);
            }
            for (int pad = 0; data.Count < capacity / 8; pad ^= 1)
                data.Add((byte)(pad == 0 ? 0xEC : 0x11));

            int blocks, ecc, total;
            if (model1)
            {
                blocks = model1Blocks[version - 1, Level * 3];
                ecc = model1Blocks[version - 1, Level * 3 + 1];
                total = blocks * (ecc + model1Blocks[version - 1, Level * 3 + 2]);
            }
            else
            {
                blocks = blockCount[Level, version];
                ecc = eccPerBlock[Level, version];
                total = TotalCodewords(version);
            }
            // Model 2: the last blocks take one data codeword more
            int shortBlocks = model1 ? blocks : blocks - total % blocks;
            int shortData = total / blocks - ecc;
            List<byte[]> dataBlocks = new List<byte[]>();
            List<byte[]> eccBlocks = new List<byte[]>();
            byte[] divisor = Divisor(ecc);
            for (int i = 0, k = 0; i < blocks; i++)
            {
                int length = shortData + (i < shortBlocks ? 0 : 1);
                byte[] block = data.GetRange(k, length).ToArray();
                k += length;
                dataBlocks.Add(block);
                eccBlocks.Add(Remainder(block, divisor));
            }
            List<byte> result = new List<byte>();
            if (model1)
            {
                dataBlocks.ForEach(b => result.AddRange(b));
                eccBlocks.ForEach(b => result.AddRange(b));
                return result;
            }
            for (int i = 0; i <= shortData; i++)
            {
                foreach (byte[] b in dataBlocks)
                {
                    if (i < b.Length)
                        result.Add(b[i]);
                }
            }
            for (int i = 0; i < ecc; i++)
                eccBlocks.ForEach(b => result.Add(b[i]));
            return result;
        }

        /// <summary>
        /// Multiplication in GF(256) modulo x^8 + x^4 + x^3 + x^2 + 1
        /// </summary>
        private static int Multiply(int x, int y)
        {
            int z = 0;
            for (int i = 7; i >= 0; i--)
            {
                z = (z << 1) ^ ((z >> 7) * 0x11D);
                z ^= ((y >> i) & 1) * x;
            }
            return z;
        }

        /// <summary>
        /// Generator polynomial of the given degree (roots 2^0 .. 2^(degree-1)), highest term
        /// first, its leading 1 left out
        /// </summary>
        private static byte[] Divisor(int degree)
        {
            byte[] result = new byte[degree];
            result[degree - 1] = 1;
            int root = 1;
            for (int i = 0; i < degree; i++)
            {
                for (int j = 0; j < degree; j++)
                {
                    result[j] = (byte)Multiply(result[j], root);
                    if (j + 1 < degree)
                        result[j] ^= result[j + 1];
                }
                root = Multiply(root, 0x02);
            }
            return result;
        }

        private static byte[] Remainder(byte[] data, byte[] divisor)
        {
            byte[] result = new byte[divisor.Length];
            foreach (byte b in data)
            {
                int factor = b ^ result[0];
                Array.Copy(result, 1, result, 0, result.Length - 1);
                result[result.Length - 1] = 0;
                for (int i = 0; i < result.Length; i++)
                    result[i] ^= (byte)Multiply(divisor[i], factor);
            }
            return result;
        }

        private int size;
        private bool[,] modules;
        private bool[,] isFunction;

        private void SetFunction(int x, int y, bool dark)
        {
            modules[y, x] = dark;
            isFunction[y, x] = true;
        }

        /// <summary>
        /// Lays out the symbol: function patterns, codewords, the mask with the lowest penalty
        /// (or the one set) and the format information.
        /// </summary>
        private void MakeSymbol(int version, List<byte> codewords)
        {
            size = 17 + version * 4;
            modules = new bool[size, size];
            isFunction = new bool[size, size];
            for (int i = 0; i < size; i++)
            {
                SetFunction(6, i, i % 2 == 0);
                SetFunction(i, 6, i % 2 == 0);
            }
            Finder(3, 3);
            Finder(size - 4, 3);
            Finder(3, size - 4);
            Format(0);
            if (model1)
            {
                // extension patterns on the right and bottom edges, and the bottom-right corner
                for (int k = 1; k <= version / 2; k++)
                {
                    int a = size - 1 - 8 * k;
                    for (int i = a - 3; i <= a; i++)
                    {
                        SetFunction(size - 1, i, true);
                        SetFunction(size - 2, i, false);
                        SetFunction(i, size - 1, true);
                        SetFunction(i, size - 2, false);
                    }
                }
                SetFunction(size - 1, size - 1, true);
                SetFunction(size - 2, size - 1, false);
                SetFunction(size - 1, size - 2, false);
                SetFunction(size - 2, size - 2, false);
                PlaceModel1(version, codewords);
            }
            else
            {
                Alignment(version);
                if (version >= 7)
                {
                    int rem = version;
                    for (int i = 0; i < 12; i++)
                        rem = (rem << 1) ^ ((rem >> 11) * 0x1F25);
                    int bits = version << 12 | rem;
                    for (int i = 0; i < 18; i++)
                    {
                        bool bit = ((bits >> i) & 1) != 0;
                        SetFunction(size - 11 + i % 3, i / 3, bit);
                        SetFunction(i / 3, size - 11 + i % 3, bit);
                    }
                }
                PlaceModel2(codewords);
            }

            int mask = (int)barCodeProp.QRMask - 1;
            if (mask < 0)
            {
                int best = int.MaxValue;
                for (int m = 0; m < 8; m++)
                {
                    ApplyMask(m);
                    Format(m);
                    int penalty = Penalty();
                    if (penalty < best)
                    {
                        best = penalty;
                        mask = m;
                    }
                    ApplyMask(m);
                }
            }
            ApplyMask(mask);
            Format(mask);

            matrixPatternSize.Width = matrixPatternSize.Height = size;
            patternSize = size * size;
            barCodePattern = new byte[patternSize];
            for (int y = 0; y < size; y++)
                for (int x = 0; x < size; x++)
                    barCodePattern[y * size + x] = (byte)(modules[y, x] ? 1 : 0);
        }

        /// <summary>
        /// Finder pattern with its separator around the centre (x, y)
        /// </summary>
        private void Finder(int x, int y)
        {
            for (int dy = -4; dy <= 4; dy++)
            {
                for (int dx = -4; dx <= 4; dx++)
                {
                    int distance = Math.Max(Math.Abs(dx), Math.Abs(dy));
                    if (x + dx >= 0 && x + dx < size && y + dy >= 0 && y + dy < size)
                        SetFunction(x + dx, y + dy, distance != 2 && distance != 4);
                }
            }
        }

        /// <summary>
        /// Model 2 alignment patterns, at every pair of centre positions clear of the finders
        /// </summary>
        private void Alignment(int version)
        {
            if (version == 1)
                return;
            int count = version / 7 + 2;
            int step = (version == 32) ? 26 : (version * 4 + count * 2 + 1) / (count * 2 - 2) * 2;
            int[] positions = new int[count];
            positions[0] = 6;
            for (int i = count - 1, pos = size - 7; i >= 1; i--, pos -= step)
                positions[i] = pos;
            for (int i = 0; i < count; i++)
            {
                for (int j = 0; j < count; j++)
                {
                    if ((i == 0 && j == 0) || (i == 0 && j == count - 1) || (i == count - 1 && j == 0))
                        continue;
                    for (int dy = -2; dy <= 2; dy++)
                        for (int dx = -2; dx <= 2; dx++)
                            SetFunction(positions[i] + dx, positions[j] + dy, Math.Max(Math.Abs(dx), Math.Abs(dy)) != 1);
                }
            }
        }

        /// <summary>
        /// Format information (level and mask, BCH(15,5), masked with 0x5412, Model 1 0x2825) in
        /// both copies, and the dark module
        /// </summary>
        private void Format(int mask)
        {
            int data = formatLevel[Level] << 3 | mask;
            int rem = data;
            for (int i = 0; i < 10; i++)
                rem = (rem << 1) ^ ((rem >> 9) * 0x537);
            int bits = (data << 10 | rem) ^ (model1 ? 0x2825 : 0x5412);
            for (int i = 0; i <= 5; i++)
                SetFunction(8, i, ((bits >> i) & 1) != 0);
            SetFunction(8, 7, ((bits >> 6) & 1) != 0);
            SetFunction(8, 8, ((bits >> 7) & 1) != 0);
            SetFunction(7, 8, ((bits >> 8) & 1) != 0);
            for (int i = 9; i < 15; i++)
                SetFunction(14 - i, 8, ((bits >> i) & 1) != 0);
            for (int i = 0; i < 8; i++)
                SetFunction(size - 1 - i, 8, ((bits >> i) & 1) != 0);
            for (int i = 8; i < 15; i++)
                SetFunction(8, size - 15 + i, ((bits >> i) & 1) != 0);
            SetFunction(8, size - 8, true);
        }

        /// <summary>
        /// level bits of L, M, Q, H
        /// </summary>
        private static readonly int[] formatLevel = { 1, 0, 3, 2 };

        /// <summary>
        /// Model 2: codeword bits up and down the two-module columns from the right
        /// </summary>
        private void PlaceModel2(List<byte> codewords)
        {
            int i = 0;
            for (int right = size - 1; right >= 1; right -= 2)
            {
                if (right == 6)
                    right = 5;
                for (int vert = 0; vert < size; vert++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        int x = right - j;
                        int y = (((right + 1) & 2) == 0) ? size - 1 - vert : vert;
                        if (!isFunction[y, x] && i < codewords.Count * 8)
                        {
                            modules[y, x] = ((codewords[i >> 3] >> (7 - (i & 7))) & 1) != 0;
                            i++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Model 1: codewords in 2x4 (vertical) and 4x2 (horizontal) slots, each band from the
        /// bottom up: right outer band, right inner band, the horizontal bands leftwards, then
        /// the left bands. Codeword 0 leaves its high nibble to the corner pattern.
        /// </summary>
        private void PlaceModel1(int version, List<byte> codewords)
        {
            List<int[]> slots = new List<int[]>();
            for (int i = 0; i <= version + 1; i++)
            {
                if (i % 2 != 0 || i < 2 || i > version)
                    slots.Add(new int[] { size - 1, size - 1 - 4 * i, 2 });
            }
            for (int i = 0; i <= version + 1; i++)
                slots.Add(new int[] { size - 3, size - 1 - 4 * i, 2 });
            int rows = (size - 1) / 2;
            for (int g = 0; g <= version; g++)
            {
                for (int i = 0; i < rows; i++)
                {
                    if ((g == 0 && i >= rows - 4) || (g % 2 == 1 && g < version && i == 0))
                        continue;
                    slots.Add(new int[] { size - 5 - 4 * g, (i < rows - 3) ? size - 1 - 2 * i : size - 2 - 2 * i, 4 });
                }
            }
            foreach (int x in new int[] { 8, 5, 3, 1 })
            {
                for (int i = 0; i < version; i++)
                    slots.Add(new int[] { x, size - 9 - 4 * i, 2 });
            }
            for (int k = 0; k < slots.Count; k++)
            {
                int c = (k < codewords.Count) ? codewords[k] : 0;
                int[] slot = slots[k];
                for (int b = (k == 0) ? 4 : 0; b < 8; b++)
                    modules[slot[1] - b / slot[2], slot[0] - b % slot[2]] = ((c >> (7 - b)) & 1) != 0;
            }
        }

        /// <summary>
        /// Inverts the data modules where the mask condition holds (applying it twice undoes it)
        /// </summary>
        private void ApplyMask(int mask)
        {
            for (int y = 0; y < size; y++)
            {
                for (int x = 0; x < size; x++)
                {
                    bool invert;
                    switch (mask)
                    {
                        case 0: invert = (x + y) % 2 == 0; break;
                        case 1: invert = y % 2 == 0; break;
                        case 2: invert = x % 3 == 0; break;
                        case 3: invert = (x + y) % 3 == 0; break;
                        case 4: invert = (x / 3 + y / 2) % 2 == 0; break;
                        case 5: invert = x * y % 2 + x * y % 3 == 0; break;
                        case 6: invert = (x * y % 2 + x * y % 3) % 2 == 0; break;
                        default: invert = ((x + y) % 2 + x * y % 3) % 2 == 0; break;
                    }
                    if (invert && !isFunction[y, x])
                        modules[y, x] = !modules[y, x];
                }
            }
        }

        /// <summary>
        /// Penalty of the four rules: runs of five or more, 2x2 blocks, finder-like patterns,
        /// and the balance of dark modules
        /// </summary>
        private int Penalty()
        {
            int penalty = 0;
            int dark = 0;
            for (int pass = 0; pass < 2; pass++)
            {
                for (int a = 0; a < size; a++)
                {
                    int run = 0;
                    int pattern = 0;
                    for (int b = 0; b < size; b++)
                    {
                        bool m = (pass == 0) ? modules[a, b] : modules[b, a];
                        bool previous = b > 0 && ((pass == 0) ? modules[a, b - 1] : modules[b - 1, a]);
                        run = (b > 0 && m == previous) ? run + 1 : 1;
                        if (run == 5)
                            penalty += 3;
                        else if (run > 5)
                            penalty++;
                        pattern = ((pattern << 1) | (m ? 1 : 0)) & 0x7FF;
                        if (b >= 10 && (pattern == 0x5D0 || pattern == 0x05D))
                            penalty += 40;
                        if (pass == 0)
                        {
                            dark += m ? 1 : 0;
                            if (a > 0 && b > 0 && m == modules[a - 1, b] && m == previous && m == modules[a - 1, b - 1])
                                penalty += 3;
                        }
                    }
                }
            }
            int total = size * size;
            return penalty + Math.Abs(dark * 20 - total * 10) / total * 10;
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
        /// Computes the Barcode size: Element is the module, the quiet zone 4 modules unless set
        /// </summary>
        /// <returns>true if the barcode is computed</returns>
        protected internal override bool CalcBarCodeSize()
        {
            if (patternSize == 0)
                return base.CalcBarCodeSize();
            return CalcMatrixSize(1, 4);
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
            DrawMatrix(g, unit, dpiX, dpiY, 1, 4);
        }
    }
}
