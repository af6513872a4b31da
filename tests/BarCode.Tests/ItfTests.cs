/*
 * Checks the ITF types: the appended check digit of ITF14, the even digit count free ITF needs,
 * the length and check digit rules of ITF6, and the extra height of bearer bars.
 */
using System.Drawing.Imaging;
using Xunit;
using ZXing;

namespace JalvoRia.VBReport.BarCode.Tests
{
    public class ItfTests
    {
        [Fact]
        public void Itf14ReadsBackWithItsCheckDigit()
        {
            var bc = Reader.Make(BarCodeType.ITF14, "1234567890123");
            // Thirteen digits plus the appended check 1 make the fourteen ITF14 digits.
            Assert.Equal("12345678901231", Reader.ReadText(bc, BarcodeFormat.ITF));
        }

        [Fact]
        public void FreeItfWithAnOddDigitCountIsAnError()
        {
            // 1234 plus an appended check digit makes five digits, an odd count, so the value is
            // refused. With the check off, six digits encode as given.
            var bc = Reader.Make(BarCodeType.ITF, "1234");
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.Value, bc.ErrorNo);
            bc.CheckCharMode = false;
            bc.Value = "123456";
            Assert.Equal("123456", Reader.ReadText(bc, BarcodeFormat.ITF));
        }

        [Fact]
        public void WrongLengthAndWrongCheckDigitAreErrors()
        {
            // With the check appended, three digits are the wrong length. With CheckCharMode off,
            // the last of six digits must be the right check, and 0 is not that digit for 12345.
            var bc = Reader.Make(BarCodeType.ITF6, "123");
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.Value, bc.ErrorNo);
            bc.CheckCharMode = false;
            bc.Value = "123450";
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.CheckDigit, bc.ErrorNo);
        }

        [Fact]
        public void ShowBearerAddsToTheHeight()
        {
            var bc = Reader.Make(BarCodeType.ITF14, "1234567890123");
            double with = bc.GetScaleSize(Unit.Millimeter).Height;
            bc.ShowBearer = false;
            // Bearer bars add more than 1 mm to the height.
            Assert.True(bc.GetScaleSize(Unit.Millimeter).Height < with - 1);
        }
    }
}
