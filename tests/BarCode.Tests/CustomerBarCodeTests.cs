/*
 * Checks the customer bar code. ReadBars turns the drawn bitmap back into a string of bar kinds 1
 * to 4, which is compared with the expected sequence and with InternalValue. Other tests cover the
 * errors for a bad character and for an out-of-range Point. Make fixes Point at 10 so that
 * millimetre widths can be predicted.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using Xunit;

namespace JalvoRia.VBReport.BarCode.Tests
{
    public class CustomerBarCodeTests
    {
        private static BarCode Make(string value)
        {
            var bc = Reader.Make(BarCodeType.CustomerBarCode, value);
            bc.Point = 10;
            return bc;
        }

        [Fact]
        public void ZipAndAddressNumberGiveTheBarSequence()
        {
            var bc = Make("1060032-3-2-503");
            // After the opening 13 come fifteen three-bar characters, one per character of the
            // value, hyphens included. Five 432s then fill the data out to twenty characters,
            // followed by one further character, 231, and the closing 31: 67 bars in all.
            string expected = "13" + "114" + "144" + "321" + "144" + "144" + "312" + "132" + "414" + "312" + "414" + "132" + "414" + "141" + "144" + "312"
                + "432432432432432" + "231" + "31";
            using (var image = (Bitmap)bc.GetBarCodeImage(ImageFormat.Png))
            {
                Assert.Equal(ErrorNo.OK, bc.ErrorNo);
                Assert.Equal(expected, ReadBars(image));
            }
            // 66 pitches of 1.2 mm, a 0.6 mm bar and two 2 mm quiet zones (83.8 mm), in whole dots
            Assert.InRange(bc.GetScaleSize(Unit.Millimeter).Width, 82.5, 84.1);
            Assert.Equal(expected, bc.InternalValue);
        }

        [Fact]
        public void LetterIsAControlCodeAndADigit()
        {
            var bc = Make("1-A");
            // The returned size is not used; the call is made so that InternalValue is filled for
            // the checks.
            bc.GetScaleSize(Unit.Pixel);
            // The letter A takes two of the twenty slots, 324 and then 144. The filler 432
            // follows, and the total length stays 67.
            Assert.StartsWith("13" + "114" + "414" + "324" + "144" + "432", bc.InternalValue);
            Assert.Equal(67, bc.InternalValue.Length);
        }

        [Fact]
        public void InvalidCharacterAndPointOutOfRangeAreErrors()
        {
            // Lower case a is not an accepted character.
            var bc = Make("106-a");
            Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
            Assert.Equal(ErrorNo.Value, bc.ErrorNo);
            bc = Make("1060032");
            // Point 7 and Point 12 are both rejected, while 11.5 below is accepted, so the upper
            // limit lies between 11.5 and 12.
            foreach (double point in new[] { 7d, 12d })
            {
                bc.Point = point;
                Assert.Null(bc.GetBarCodeImage(ImageFormat.Png));
                Assert.Equal(ErrorNo.Point, bc.ErrorNo);
            }
            bc.Point = 11.5;
            Assert.NotNull(bc.GetBarCodeImage(ImageFormat.Png));
            // Zoom sets the Point as Zoom / 10, fraction kept.
            bc.Point = 8.5;
            double width = bc.GetScaleSize(Unit.Millimeter).Width;
            bc.Zoom = 85;
            Assert.Equal(width, bc.GetScaleSize(Unit.Millimeter).Width);
        }

        /// <summary>
        /// Bar kinds read from the image's dark columns: dark in the top, middle and bottom thirds.
        /// </summary>
        private static string ReadBars(Bitmap image)
        {
            // The first pass finds the topmost and bottommost dark rows anywhere in the image;
            // these bound the tallest bars.
            int top = -1, bottom = -1;
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                    if (Dark(image, x, y)) { if (top < 0) top = y; bottom = y; }
            int h = bottom - top + 1;
            var bars = new StringBuilder();
            int mid = top + h / 2;
            for (int x = 0; x < image.Width; x++)
            {
                // Only the first column of each dark run on the middle row counts, so a bar
                // several pixels wide is read once. Every bar kind is dark at mid height.
                if (!Dark(image, x, mid) || (x > 0 && Dark(image, x - 1, mid)))
                    continue;
                // Samples are taken a sixth of the height in from each end. Dark at both gives 1,
                // top only gives 2, bottom only gives 3, and neither gives 4.
                bool up = Dark(image, x, top + h / 6), down = Dark(image, x, bottom - h / 6);
                bars.Append(up && down ? '1' : up ? '2' : down ? '3' : '4');
            }
            return bars.ToString();
        }

        private static bool Dark(Bitmap image, int x, int y)
        {
            return image.GetPixel(x, y).GetBrightness() < 0.5;
        }
    }
}
