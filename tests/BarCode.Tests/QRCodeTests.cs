/*
 * Checks QR Code by decoding with ZXing and by sampling module centres from the image. Covers the
 * smallest version choice, Shift_JIS kanji, the escape byte with ECI, a fixed version and mask,
 * structured append, every error the settings raise, and a Model 1 symbol matched module for
 * module. Reader.Make leaves the model at Model 1, as the last test relies on, so the decoding
 * helpers set Model 2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using Xunit;
using ZXing;

namespace JalvoRia.VBReport.BarCode.Tests
{
    public class QRCodeTests
    {
        private static BarCode Model2(string value)
        {
            var bc = Reader.Make(BarCodeType.QRCode, value);
            bc.QRModel = QRModel.Model2;
            return bc;
        }

        private static Result Read(BarCode bc)
        {
            using (var image = bc.GetBarCodeImage(ImageFormat.Png))
            {
                Assert.NotNull(image);
                return Reader.Read(image, BarcodeFormat.QR_CODE);
            }
        }

        /// <summary>
        /// 34 digits and 20 alphanumeric characters each fit version 1. The 41-character mixed
        /// string needs version 3.
        /// </summary>
        [Theory]
        [InlineData("0123456789012345678901234567890123", QRVersion.Version1)]
        [InlineData("HELLO WORLD $%*+-./:", QRVersion.Version1)]
        [InlineData("Hello, world! 1234567890 ABCDEFGHIJKLMNOP", QRVersion.Version3)]
        public void Model2TextReadsBackInTheSmallestVersion(string value, QRVersion version)
        {
            var bc = Model2(value);
            Assert.Equal(value, Read(bc).Text);
            Assert.Equal(version, bc.InternalQRVersion);
        }

        [Fact]
        public void ShiftJisKanjiReadsBack()
        {
            var bc = Model2("x");
            // These four bytes are the Shift_JIS form of the expected kanji.
            bc.BinaryValue = new byte[] { 0x8A, 0xBF, 0x8E, 0x9A };
            Assert.Equal("漢字", Read(bc).Text);
        }

        [Fact]
        public void EscapeCodeGivesEciAndLiteral()
        {
            var bc = Model2("x");
            bc.QREscapeCode = (byte)'\\';
            // With \ as the escape byte, a doubled \ gives one literal backslash. A \ followed by
            // six digits selects ECI 000026, under which the UTF-8 bytes after it decode as é漢.
            bc.BinaryValue = Encoding.ASCII.GetBytes("a\\\\\\000026").Concat(Encoding.UTF8.GetBytes("é漢")).ToArray();
            Assert.Equal("a\\é漢", Read(bc).Text);
        }

        [Fact]
        public void FixedVersionAndMaskAreUsed()
        {
            var bc = Model2("abc");
            bc.QRVersion = QRVersion.Version5;
            bc.QRMask = QRMask.Mask3;
            Assert.Equal("abc", Read(bc).Text);
            // Version 5 is 17 + 4 × 5 = 37 modules a side.
            bool[,] m = Modules(bc, 37);
            // format information, first copy: bits 14..9 along row 8
            int bits = 0;
            for (int x = 0; x <= 5; x++)
                bits = (bits << 1) | (m[8, x] ? 1 : 0);
            // The six bits read are moved to bit positions 14 to 9 and XORed with the constant.
            // Bits 12 to 10 then give the mask number, which must be 3.
            Assert.Equal(3, ((bits << 9) ^ 0x5412) >> 10 & 7);
        }

        [Fact]
        public void ConnectSplitsIntoSymbolsThatJoin()
        {
            string data = "abcdefghijklmnopqrstuvwxyz0123";
            var texts = new List<string>();
            var parities = new HashSet<int>();
            for (int n = 0; n < 3; n++)
            {
                var bc = Model2(data);
                // Version 1 is too small for the 30 characters, so Connect splits them into three
                // symbols, and each component instance draws symbol n. The sequence value n << 4 |
                // 2 gives position n of three.
                bc.QRVersion = QRVersion.Version1;
                bc.QRConnect = QRConnect.Connect;
                bc.QRSymbolNumber = n;
                var result = Read(bc);
                Assert.Equal(n << 4 | 2, (int)result.ResultMetadata[ResultMetadataType.STRUCTURED_APPEND_SEQUENCE]);
                parities.Add((int)result.ResultMetadata[ResultMetadataType.STRUCTURED_APPEND_PARITY]);
                texts.Add(result.Text);
            }
            Assert.Equal(data, string.Concat(texts));
            // The parity is the XOR of every data character and must be the same in all three
            // symbols, so the set holds one value.
            Assert.Equal(data.Aggregate(0, (p, c) => p ^ c), parities.Single());
        }

        [Fact]
        public void ConnectFillsASymbolWithWholeKanjiPairs()
        {
            // 20 + 4 + 8 + 7 x 13 = 123 bits fit the 128 of version 2-H
            var bc = Model2("x");
            bc.QRVersion = QRVersion.Version2;
            bc.QRLevel = QRLevel.LevelH;
            bc.QRConnect = QRConnect.Connect;
            bc.BinaryValue = Enumerable.Repeat(new byte[] { 0x8A, 0xBF }, 7).SelectMany(pair => pair).ToArray();
            var result = Read(bc);
            // Sequence 0 means position 0 of one symbol, so all seven kanji fit a single symbol.
            Assert.Equal(0, (int)result.ResultMetadata[ResultMetadataType.STRUCTURED_APPEND_SEQUENCE]);
            Assert.Equal(new string('漢', 7), result.Text);
        }

        [Fact]
        public void ErrorsOfTheQRSettings()
        {
            // An empty byte array is an empty source.
            Assert.Equal(ErrorNo.QRSourceIsEmpty, Error(bc => bc.BinaryValue = new byte[0]));
            // Fifteen lower-case letters overflow a fixed version 1.
            Assert.Equal(ErrorNo.QRSourceIsLarge, Error(bc => { bc.QRVersion = QRVersion.Version1; bc.Value = new string('a', 15); }));
            // A single escape before an ordinary letter is not a valid sequence.
            Assert.Equal(ErrorNo.QREscSeq, Error(bc => { bc.QREscapeCode = (byte)'\\'; bc.Value = "a\\b"; }));
            // ECI is refused in Model 1.
            Assert.Equal(ErrorNo.QRECIAssin, Error(bc => { bc.QRModel = QRModel.Model1; bc.QREscapeCode = (byte)'\\'; bc.Value = "\\000026a"; }));
            Assert.Equal(ErrorNo.QRConnectAct, Error(bc => { bc.QRModel = QRModel.Model1; bc.QRConnect = QRConnect.ConnectAuto; }));
            // Connect alone on these settings gives QRConnectMode, while the passing connect tests
            // also fix QRVersion.
            Assert.Equal(ErrorNo.QRConnectMode, Error(bc => bc.QRConnect = QRConnect.Connect));
            // At version 1, 300 letters need more symbols than Connect may make.
            Assert.Equal(ErrorNo.QRTooManySymbol, Error(bc => { bc.QRVersion = QRVersion.Version1; bc.QRConnect = QRConnect.Connect; bc.Value = new string('a', 300); }));
            Assert.Equal(ErrorNo.QRConnectPos, Error(bc => { bc.QRConnect = QRConnect.ConnectAuto; bc.QRSymbolNumber = 1; }));
            // An ECI sequence with no data after it still counts as an empty source.
            Assert.Equal(ErrorNo.QRSourceIsEmpty, Error(bc => { bc.QREscapeCode = 92; bc.Value = "\\000026"; }));
        }

        private static ErrorNo Error(Action<BarCode> set)
        {
            // Every case starts from the same Model 2 "abc" component, so each lambda only needs
            // the settings it changes. It must lead to a null image.
            var bc = Model2("abc");
            set(bc);
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            return bc.ErrorNo;
        }

        [Fact]
        public void Model1SymbolMatchesItsKnownLayout()
        {
            // The trailing space is part of the data.
            var bc = Reader.Make(BarCodeType.QRCode, "QR Code Model 1 ");
            bc.QRVersion = QRVersion.Version2;
            bc.QRMask = QRMask.Mask5;
            // Version 2 is 25 modules a side.
            bool[,] m = Modules(bc, 25);
            // V2-M, mask 5, one byte segment: finders, format information (Model 1 mask 0x2825),
            // extension patterns and data, module for module
            string[] expected = {
                "#######.#######...#######", "#.....#..#.##.###.#.....#", "#.###.#....###.#..#.###.#",
                "#.###.#.###.###.#.#.###.#", "#.###.#.##..#...#.#.###.#", "#.....#.#..#..###.#.....#",
                "#######.#.#.#.#.#.#######", "........#..#.#...........", ".####.#.#.#.##.#.#####..#",
                "...#.#..##..#.##..##.#.##", "##.##.##....#.#.#..#..#.#", ".##.#...###..#...###..###",
                "#....##...#...####..#.#.#", ".##.##....#.#..##.##.##.#", ".###..##.#.##.#.#..#.#..#",
                "#......#....#.#.##.#..#.#", "###...####..#..#...#....#", "........#..#.....####...#",
                "#######..#...#.####.#####", "#.....#..#..##....#...###", "#.###.#.#...####.....#..#",
                "#.###.#.#.##..#.#####...#", "#.###.#.####..##...#.#.##", "#.....#.##..#.....##.#...",
                "#######...########..#.#.#" };
            for (int y = 0; y < 25; y++)
                Assert.Equal(expected[y], new string(Enumerable.Range(0, 25).Select(x => m[y, x] ? '#' : '.').ToArray()));
        }

        /// <summary>
        /// The modules of the drawn symbol (Element pixels each, 4-module quiet zone)
        /// </summary>
        private static bool[,] Modules(BarCode bc, int size)
        {
            // The quiet zone is four modules on each side, so the image is (size + 8) × Element
            // pixels wide. Module centres are sampled inside that margin.
            int w = (int)bc.Element;
            using (var image = (Bitmap)bc.GetBarCodeImage(ImageFormat.Png))
            {
                Assert.Equal((size + 8) * w, image.Width);
                var m = new bool[size, size];
                for (int y = 0; y < size; y++)
                    for (int x = 0; x < size; x++)
                        m[y, x] = image.GetPixel(4 * w + x * w + w / 2, 4 * w + y * w + w / 2).GetBrightness() < 0.5;
                return m;
            }
        }
    }
}
