/*
 * Builds Code 128 and GS1 symbols at 300 dpi and checks them in three ways: by decoding the PNG
 * with ZXing, by comparing pixel widths from GetScaleSize, and by the ErrorNo left after
 * GetBarCodeImage returns null. Several tests change one property on the same instance and then
 * measure again. The change in width or error is therefore due to that one setting.
 */
using System.Drawing.Imaging;
using Xunit;
using ZXing;

namespace JalvoRia.VBReport.BarCode.Tests
{
    public class Code128Tests
    {
        [Fact]
        public void Code128AutoReadsBack()
        {
            var bc = Reader.Make(BarCodeType.Code128, "Abc-123456");
            Assert.Equal("Abc-123456", Reader.ReadText(bc, BarcodeFormat.CODE_128));
        }

        [Fact]
        public void FixedStartSetBCostsOneChangeForDigits()
        {
            var bc = Reader.Make(BarCodeType.Code128, "12345678");
            // The width under automatic codeset choice is taken first as the baseline. Forcing set
            // B must then add exactly one symbol, Element pixels per module, compared after
            // rounding to whole pixels.
            double auto = bc.GetScaleSize(Unit.Pixel).Width;
            bc.Codeset = Codeset.B;
            // B starts the symbol and changes to C for the digit pairs: one 11-module symbol more
            Assert.Equal(auto + 11 * bc.Element, bc.GetScaleSize(Unit.Pixel).Width, 0);
            Assert.Equal("12345678", Reader.ReadText(bc, BarcodeFormat.CODE_128));
        }

        /// <summary>
        /// Each fixed start set gets data it cannot hold alone: C gets an odd digit count, then
        /// letters and a tab; A gets lower case. The symbol still has to decode, so the encoder
        /// must switch sets. ~FNC3 is written as a function code and has no character in the
        /// decoded text, so the expected text drops it.
        /// </summary>
        [Theory]
        [InlineData(Codeset.C, "12345")]
        [InlineData(Codeset.C, "AB12\t")]
        [InlineData(Codeset.A, "ab~FNC3~x")]
        public void FixedStartSetReachesOtherCharacters(Codeset codeset, string value)
        {
            var bc = Reader.Make(BarCodeType.Code128, value);
            bc.Codeset = codeset;
            Assert.Equal(value.Replace("~FNC3", ""), Reader.ReadText(bc, BarcodeFormat.CODE_128));
        }

        [Fact]
        public void NonAsciiIsAnError()
        {
            // é is outside ASCII, so no image is produced and ErrorNo is set to Value.
            var bc = Reader.Make(BarCodeType.Code128, "é");
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.Value, bc.ErrorNo);
        }

        [Fact]
        public void Gs1ReadsBackWithItsFnc1()
        {
            var bc = Reader.Make(BarCodeType.GS1, "0104912345678904~FNC110AB");
            using (var image = bc.GetBarCodeImage(ImageFormat.Png))
            {
                Assert.Equal("]C10104912345678904\u001d10AB", Reader.Read(image, BarcodeFormat.CODE_128, true).Text);
            }
            // the caption leaves the FNC1 codes out
            Assert.Equal("010491234567890410AB", bc.InternalValue);
        }

        [Fact]
        public void Gs1FixedReadsBackAndChecksItsCheckDigit()
        {
            // With CheckCharMode on, the component appends the check digit 8 to these digits.
            // Turning the mode off makes the last digit count as the check, so a trailing 0 gives
            // CheckDigit. Changing the leading 91 to 92 fails with Value instead, so the leading
            // digits are validated too.
            string data = "91" + "912345" + "012345678901234567890" + "0" + "261231" + "0" + "012345";
            var bc = Reader.Make(BarCodeType.GS1Fixed, data);
            string all = data + "8";
            Assert.Equal(all, Reader.ReadText(bc, BarcodeFormat.CODE_128));
            bc.CheckCharMode = false;
            bc.Value = data + "0";
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.CheckDigit, bc.ErrorNo);
            bc.Value = "92" + all.Substring(2);
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.Value, bc.ErrorNo);
        }

        [Fact]
        public void BarWidthSetsTheModuleFromTheTotalWidth()
        {
            var bc = Reader.Make(BarCodeType.Code128, "Abc-123456");
            // BarWidth asks for a total width, and the module is derived from it. The measured
            // width only has to land between 1300 and 1500 pixels, not on 1500 exactly.
            bc.BarWidth = 1500;
            Assert.InRange(bc.GetScaleSize(Unit.Pixel).Width, 1300, 1500);
            Assert.Equal("Abc-123456", Reader.ReadText(bc, BarcodeFormat.CODE_128));
        }

        [Fact]
        public void BlackBarRevisionWidensEveryBar()
        {
            var bc = Reader.Make(BarCodeType.Code128, "Abc-123456");
            double width = bc.GetScaleSize(Unit.Pixel).Width;
            bc.BlackBarRevision = 1;
            // start, ten data and code-change symbols at most, check: three bars each, stop four
            double wider = bc.GetScaleSize(Unit.Pixel).Width;
            // Each bar grows by one pixel, so the growth is three per widened symbol plus four for
            // the stop. Growth over 20 means 3k + 4 > 20, that is, at least six three-bar symbols
            // were widened.
            Assert.True(wider > width + 20 && (wider - width - 4) % 3 == 0, wider + " vs " + width);
            Assert.Equal("Abc-123456", Reader.ReadText(bc, BarcodeFormat.CODE_128));
        }
    }
}
