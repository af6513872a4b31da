/*
 * Tests exercise the BarCode class through its settings, its scale size and its rendered images,
 * with ZXing decoding one image back to text. A setting that fails validation is expected to keep
 * its previous value, set ErrorNo and ErrorMessage, and raise the Error event, while a later valid
 * setting clears both. With an out-of-range Zoom or an unknown character, GetBarCodeImage returns
 * null. Check characters are verified through InternalValue, which wraps the value in 'a' start
 * and stop characters with the check character before the stop.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Xunit;
using ZXing;

namespace JalvoRia.VBReport.BarCode.Tests
{
    public class BarCodeTests
    {
        [Fact]
        public void CodabarImageReadsBackWithItsCheckCharacter()
        {
            // The rendered image is decoded as Codabar, and the expected text holds the check
            // character but not the start and stop characters.
            var bc = Reader.Make(BarCodeType.Codabar, "123456");
            // Modulus16 over a,1..6,a: 16+21+16 = 53, 53 % 16 = 5, so the check value is 11 ('$').
            Assert.Equal("123456$", Reader.ReadText(bc, BarcodeFormat.CODABAR));
            Assert.Equal(ErrorNo.OK, bc.ErrorNo);
        }

        [Fact]
        public void BadSettingKeepsTheOldValueAndRaisesError()
        {
            var bc = new BarCode();
            ErrorNo raised = ErrorNo.OK;
            bc.Error += (s, e) => raised = e.ErrorNo;
            // Zero is rejected, so DpiX stays at its default of 96, and both ErrorNo and the event
            // report DpiX.
            bc.DpiX = 0;
            Assert.Equal(96d, bc.DpiX);
            Assert.Equal(ErrorNo.DpiX, bc.ErrorNo);
            Assert.Equal(ErrorNo.DpiX, raised);
            Assert.False(string.IsNullOrEmpty(bc.ErrorMessage));
            // A valid value resets ErrorNo to OK and ErrorMessage to an empty string.
            bc.DpiX = 300;
            Assert.Equal(ErrorNo.OK, bc.ErrorNo);
            Assert.Equal("", bc.ErrorMessage);
        }

        [Fact]
        public void EmfImageIsAMetafileWithTheScaleSizeFrame()
        {
            var bc = Reader.Make(BarCodeType.Codabar, "123456");
            var size = bc.GetScaleSize(Unit.Pixel);
            using (var image = bc.GetBarCodeImage(ImageFormat.Emf))
            {
                var metafile = Assert.IsType<System.Drawing.Imaging.Metafile>(image);
                var bounds = metafile.GetMetafileHeader().Bounds;
                // A tolerance of two either way allows for rounding between the computed size and
                // the metafile frame.
                Assert.InRange(bounds.Width, size.Width - 2, size.Width + 2);
                Assert.InRange(bounds.Height, size.Height - 2, size.Height + 2);
            }
        }

        [Fact]
        public void ScaleSizeConvertsBetweenUnits()
        {
            var bc = Reader.Make(BarCodeType.Codabar, "123456");
            var px = bc.GetScaleSize(Unit.Pixel);
            var mm = bc.GetScaleSize(Unit.Millimeter);
            Assert.True(mm.Width > 10);
            // Pixels should equal millimetres times 300 / 25.4, which holds when rendering at 300
            // dpi; for example, 20 mm gives about 236.2 px.
            Assert.InRange(px.Width, mm.Width * 300 / 25.4 - 1, mm.Width * 300 / 25.4 + 1);
            using (var image = bc.GetBarCodeImage(ImageFormat.Png))
            {
                // The PNG width may be up to two pixels narrower or one pixel wider than the
                // computed pixel size.
                Assert.InRange(image.Width, px.Width - 2, px.Width + 1);
            }
        }
    
        /// <summary>
        /// Each row gives a pattern, a Codabar value and the check character expected between the
        /// value and the stop character; the hyphenated rows expect '4' under both Modulus10Weight2
        /// and Runes.
        /// </summary>
        [Theory]
        [InlineData(CheckPattern.Modulus16, "123456", '$')]
        [InlineData(CheckPattern.Modulus10Weight2, "12", '5')]
        [InlineData(CheckPattern.Modulus10Weight3, "12", '3')]
        [InlineData(CheckPattern.Modulus11, "123456", '1')]
        [InlineData(CheckPattern.Modulus11Weight, "123", '1')]
        [InlineData(CheckPattern.Modulus11Weight, "6", '1')]
        [InlineData(CheckPattern.SevenCheckDR, "100", '2')]
        [InlineData(CheckPattern.Runes, "7992739871", '3')]
        [InlineData(CheckPattern.Modulus10Weight2, "12-34", '4')]
        [InlineData(CheckPattern.Runes, "12-34", '4')]
        public void CodabarCheckPatternsGiveKnownCheckCharacters(CheckPattern pattern, string value, char check)
        {
            var bc = new BarCode { Type = BarCodeType.Codabar, CheckPattern = pattern, Value = value };
            // The call is made only for its effect, and InternalValue is read after it.
            bc.GetScaleSize(Unit.Pixel);
            Assert.Equal("a" + value + check + "a", bc.InternalValue);
        }

        [Fact]
        public void OutOfRangeSettingsReportTheirOwnErrors()
        {
            var bc = Reader.Make(BarCodeType.JAN13, "490123456789");
            ErrorNo raised = ErrorNo.OK;
            bc.Error += (s, e) => raised = e.ErrorNo;
            // A zoom of 10 is out of range, so no image is produced and the Zoom error is raised.
            bc.Zoom = 10;
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.Zoom, bc.ErrorNo);
            Assert.Equal(ErrorNo.Zoom, raised);
            // 7 is not a defined Rotate value.
            bc.Rotate = (Rotate)7;
            Assert.Equal(ErrorNo.Rotate, bc.ErrorNo);
            bc = Reader.Make(BarCodeType.Codabar, "123456");
            bc.Unit = Unit.Pixel;
            bc.Element = 3;
            // Half a pixel is rejected, so the earlier element width of 3 is kept.
            bc.Element = 0.5;
            Assert.Equal(ErrorNo.Element, bc.ErrorNo);
            Assert.Equal(3d, bc.Element);
        }

        [Fact]
        public void CodabarRejectsAnUnknownCharacter()
        {
            // 'X' is not a Codabar character, so image creation fails with the Value error.
            var bc = new BarCode { Type = BarCodeType.Codabar, Value = "12X4" };
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.Value, bc.ErrorNo);
        }
    }
}
