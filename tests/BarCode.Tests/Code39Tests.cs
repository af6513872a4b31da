/*
 * Checks Code 39: the modulo-43 check character appended to the decoded text, the * start and stop
 * seen only in InternalValue, ErrorNo.Value for lower case, and the exact width that CharGap adds
 * between characters.
 */
using System.Drawing.Imaging;
using Xunit;
using ZXing;

namespace JalvoRia.VBReport.BarCode.Tests
{
    public class Code39Tests
    {
        [Fact]
        public void Code39ReadsBackWithItsCheckCharacter()
        {
            var bc = Reader.Make(BarCodeType.Code39, "CODE-39");
            // C12 + O24 + D13 + E14 + -36 + 3 + 9 = 111, 111 % 43 = 25: 'P'
            Assert.Equal("CODE-39P", Reader.ReadText(bc, BarcodeFormat.CODE_39));
            // InternalValue keeps the start and stop asterisks, which the decoder strips from its
            // text.
            Assert.Equal("*CODE-39P*", bc.InternalValue);
        }

        [Fact]
        public void LowerCaseIsAnError()
        {
            var bc = Reader.Make(BarCodeType.Code39, "Code");
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.Value, bc.ErrorNo);
        }

        [Fact]
        public void CharGapWidensTheSymbol()
        {
            var bc = Reader.Make(BarCodeType.Code39, "CODE-39");
            // This width uses the default gap of one narrow element and is the baseline for the
            // CharGap comparison.
            double width = bc.GetScaleSize(Unit.Pixel).Width;
            bc.CharGap = 10;
            // nine gaps between ten characters, each 10 pixels instead of one narrow element
            Assert.Equal(width + 9 * (10 - bc.Element), bc.GetScaleSize(Unit.Pixel).Width, 0);
            Assert.Equal("CODE-39P", Reader.ReadText(bc, BarcodeFormat.CODE_39));
        }
    }
}
