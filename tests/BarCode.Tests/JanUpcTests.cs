/*
 * Checks JAN-13, JAN-8, UPC-A and UPC-E. The appended check digit must appear in both the decoded
 * text and InternalValue. Also covers rejecting a wrong check digit when CheckCharMode is off,
 * ErrorNo.Value for a bad value, and how FlatHeight changes guard bar length, measured as dark
 * pixels in a single column.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Xunit;
using ZXing;

namespace JalvoRia.VBReport.BarCode.Tests
{
    public class JanUpcTests
    {
        /// <summary>
        /// The two UPC-E cases differ in their first digit, 0 and 1; a leading 2 is rejected below.
        /// </summary>
        [Theory]
        [InlineData(BarCodeType.JAN13, "490123456789", BarcodeFormat.EAN_13, "4901234567894")]
        [InlineData(BarCodeType.JAN8, "4901234", BarcodeFormat.EAN_8, "49012347")]
        [InlineData(BarCodeType.UPCA, "03600029145", BarcodeFormat.UPC_A, "036000291452")]
        [InlineData(BarCodeType.UPCE, "0123456", BarcodeFormat.UPC_E, "01234565")]
        [InlineData(BarCodeType.UPCE, "1123453", BarcodeFormat.UPC_E, "11234538")]
        public void ImageReadsBackWithItsCheckDigit(BarCodeType type, string value, BarcodeFormat format, string expected)
        {
            var bc = Reader.Make(type, value);
            Assert.Equal(expected, Reader.ReadText(bc, format));
            Assert.Equal(expected, bc.InternalValue);
        }

        [Fact]
        public void WrongCheckDigitWithoutCheckCharModeGivesNoImage()
        {
            // With CheckCharMode off, the last digit is verified rather than computed, so 0 fails
            // where 4 passes.
            var bc = Reader.Make(BarCodeType.JAN13, "4901234567890");
            bc.CheckCharMode = false;
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.CheckDigit, bc.ErrorNo);
            bc.Value = "4901234567894";
            Assert.Equal("4901234567894", Reader.ReadText(bc, BarcodeFormat.EAN_13));
        }

        [Theory]
        [InlineData(BarCodeType.JAN13, "49012345678A")]
        [InlineData(BarCodeType.JAN8, "49012345")]
        [InlineData(BarCodeType.UPCE, "2123456")]
        public void BadValueGivesErrorValue(BarCodeType type, string value)
        {
            var bc = Reader.Make(type, value);
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.Value, bc.ErrorNo);
        }

        [Fact]
        public void FlatHeightShortensTheGuardBars()
        {
            var bc = Reader.Make(BarCodeType.JAN13, "490123456789");
            // The first column must be dark over more rows than the second, so its bar reaches
            // lower than a data bar.
            int guard = DarkRows(bc, 11 * 3 + 1);
            Assert.True(guard > DarkRows(bc, 11 * 3 + 4 * 3 + 1), "guard bars reach below the data bars");
            bc.FlatHeight = true;
            Assert.True(DarkRows(bc, 11 * 3 + 1) < guard);
        }

        /// <summary>
        /// Draws a new image and counts dark pixels in column x, which is the length of the bar
        /// there.
        /// </summary>
        private static int DarkRows(BarCode bc, int x)
        {
            using (var image = (Bitmap)bc.GetBarCodeImage(ImageFormat.Png))
            {
                int n = 0;
                for (int y = 0; y < image.Height; y++)
                    if (image.GetPixel(x, y).GetBrightness() < 0.5) n++;
                return n;
            }
        }
    }
}
