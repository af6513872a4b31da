/*
 * Checks PDF417 by decoding with ZXing and by reading the drawn modules row by row against fixed
 * patterns. Covers text, digits and bytes, fixed columns and rows, the truncated form, reader
 * initialisation, error-correction level and the size and empty errors. Modules also asserts the
 * image size from Element, PDFRatio and a two-module quiet zone.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Text;
using Xunit;
using ZXing;

namespace JalvoRia.VBReport.BarCode.Tests
{
    public class PDF417Tests
    {
        private static string ReadBack(BarCode bc)
        {
            using (var image = bc.GetBarCodeImage(ImageFormat.Png))
            {
                Assert.NotNull(image);
                return Reader.Read(image, BarcodeFormat.PDF_417).Text;
            }
        }

        [Theory]
        [InlineData("Hello, World! a1b2 #$%&'()*+,-./:;<=>?@[\\]^_`{|}~ END")]
        [InlineData("12345678901234567890123456789012345678901234567890123")]
        [InlineData("éèabcdüxyzäö q")]
        [InlineData("PRICE 5.00 ($);\u001dSMITH")]
        public void TextDigitsAndBytesReadBack(string value)
        {
            // BinaryValue replaces the "x" given to Make. ISO-8859-1 makes é, ü and the other
            // accented letters single bytes, which decode back to the same characters.
            var bc = Reader.Make(BarCodeType.PDF417, "x");
            bc.BinaryValue = Encoding.GetEncoding("iso-8859-1").GetBytes(value);
            Assert.Equal(value, ReadBack(bc));
        }

        [Fact]
        public void SetColumnsAndRowsGiveTheKnownSymbol()
        {
            var bc = Reader.Make(BarCodeType.PDF417, "HELLO");
            // Each row has 2 × 17 + 69 modules: 17 per data column, plus the start, the two row
            // indicators and the 18-module stop.
            bc.PDFColumn = 2;
            bc.PDFRow = 6;
            bc.PDFLevel = 2;
            Assert.Equal(new[] {
                "1111111101010100011110101011110000111101010011110001011011100110000011110101011110000111111101000101001",
                "1111111101010100011110101000010000101100101111110001111011000001101011111101010111000111111101000101001",
                "1111111101010100011101010111111000101101100111100001011100000100011010101000011110000111111101000101001",
                "1111111101010100010101111001111000111010001001110001001111011111011010101111001111000111111101000101001",
                "1111111101010100011010111000001000100101111110011101011011111010000011101011100110000111111101000101001",
                "1111111101010100011110101111010000100011110110110001111010001111010011110101111101100111111101000101001" },
                Modules(bc, 2 * 17 + 69, 6));
            Assert.Equal("HELLO", ReadBack(bc));
        }

        [Fact]
        public void TruncatedSymbolDropsTheRightIndicatorAndStop()
        {
            var bc = Reader.Make(BarCodeType.PDF417, "HELLO");
            bc.PDFModel = PDFModel.Truncated;
            bc.PDFColumn = 3;
            bc.PDFRow = 4;
            bc.PDFLevel = 2;
            // In the truncated form a row is the start and left row indicator, 17 modules each,
            // then the data columns and a single stop bar.
            Assert.Equal(new[] {
                "11111111010101000111101010111100001111010100111100010110111001100000100100000100001001",
                "11111111010101000111110101000110001111011000001101010100001111100110110110000011110101",
                "11111111010101000101010011110000001111101001111011011001111110011010101100010000111001",
                "11111111010101000101011110011110001011000111100111010011100011100010110100001001100001" },
                Modules(bc, 3 * 17 + 35, 4));
            Assert.Equal("HELLO", ReadBack(bc));
        }

        [Fact]
        public void InitialSymbolPutsReaderInitialisationFirst()
        {
            var bc = Reader.Make(BarCodeType.PDF417, "HELLO");
            bc.PDFInitialSymbol = true;
            bc.GetScaleSize(Unit.Pixel);
            // InternalValue lists codewords separated by spaces. Skip(1) passes the length
            // descriptor, so 921 must come before the three codewords of HELLO.
            Assert.Equal("921 214 341 449", string.Join(" ", bc.InternalValue.Split(' ').Skip(1).Take(4)));
        }

        [Theory]
        [InlineData(0, 3)]
        [InlineData(3, 10)]
        public void LevelSetsTheErrorCorrectionCount(int level, int rows)
        {
            // "HELLO" is the length descriptor and three data codewords; level L adds 2^(L+1)
            var bc = Reader.Make(BarCodeType.PDF417, "HELLO");
            bc.PDFColumn = 2;
            bc.PDFLevel = level;
            // Level 0 gives 4 + 2 = 6 codewords in two columns, so 3 rows. Level 3 gives 4 + 16 =
            // 20 codewords, so 10 rows.
            Assert.Equal(rows, Modules(bc, 2 * 17 + 69, rows).Length);
        }

        [Fact]
        public void ErrorsOfTheSizeAndData()
        {
            // 100 letters cannot fit one column of three rows. With both set back to 0, the size
            // is left to the component, and 1900 letters exceed any symbol. An empty BinaryValue
            // is then reported as an empty source.
            var bc = Reader.Make(BarCodeType.PDF417, new string('a', 100));
            bc.PDFColumn = 1;
            bc.PDFRow = 3;
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.PDFSymbolOver, bc.ErrorNo);
            bc.PDFRow = 0;
            bc.PDFColumn = 0;
            bc.Value = new string('a', 1900);
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.PDFSourceIsLarge, bc.ErrorNo);
            bc.BinaryValue = new byte[0];
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.PDFSourceIsEmpty, bc.ErrorNo);
        }

        /// <summary>
        /// The module rows of the drawn symbol (Element pixels wide, PDFRatio modules high,
        /// 2-module quiet zone)
        /// </summary>
        private static string[] Modules(BarCode bc, int width, int rows)
        {
            // Element is used as a whole number of pixels. The quiet zone adds 2 × Element pixels
            // on every side, so each cell is sampled at its centre, offset by that margin.
            int w = (int)bc.Element;
            double h = w * bc.PDFRatio;
            using (var image = (Bitmap)bc.GetBarCodeImage(ImageFormat.Png))
            {
                Assert.Equal((width + 4) * w, image.Width);
                Assert.InRange(image.Height, rows * h + 4 * w - 1, rows * h + 4 * w + 1);
                return Enumerable.Range(0, rows).Select(r => new string(Enumerable.Range(0, width)
                    .Select(x => image.GetPixel(2 * w + x * w + w / 2, (int)(2 * w + r * h + h / 2)).GetBrightness() < 0.5 ? '1' : '0').ToArray())).ToArray();
            }
        }
    }
}
