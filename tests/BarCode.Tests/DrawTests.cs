/*
 * Checks drawing through BarCodeGraphics, into SvgGraphics for SVG text and into a caller's GDI+
 * Graphics. Also covers how DpiX, DpiY, Rotate and BlackRatio change the output. SVG is checked by
 * counting and parsing elements, bitmaps by decoding them with ZXing or scanning a pixel row.
 * ImageOfScaleSize ties the drawn image size to GetScaleSize within a pixel each way.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using ZXing;

namespace JalvoRia.VBReport.BarCode.Tests
{
    public class DrawTests
    {
        private static string DrawSvg(BarCode bc)
        {
            // The SVG is built with the component's own DpiX and DpiY, so its width can be
            // compared with GetScaleSize in pixels.
            var svg = new SvgGraphics(bc.DpiX, bc.DpiY);
            bc.Draw(new BarCodeGraphics(svg), false);
            return svg.ToString();
        }

        [Fact]
        public void SvgHasOneRectPerBarAndTheBackground()
        {
            var bc = Reader.Make(BarCodeType.Codabar, "123456");
            bc.ShowMessage = false;
            string svg = DrawSvg(bc);
            // Nine characters (start, six digits, check, stop) of four bars each.
            Assert.Equal(9 * 4 + 1, Regex.Matches(svg, "<rect ").Count);
            // The regex reads the width attribute of the svg element. It accepts digits and a dot
            // only, so the value is parsed with the invariant culture.
            double width = double.Parse(Regex.Match(svg, "<svg [^>]*width=\"([0-9.]+)\"").Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.InRange(width, bc.GetScaleSize(Unit.Pixel).Width - 1, bc.GetScaleSize(Unit.Pixel).Width + 1);
        }

        [Fact]
        public void SvgRotate90RotatesTheTransformAndTheText()
        {
            var bc = Reader.Make(BarCodeType.Codabar, "123456");
            bc.Rotate = Rotate.Rotate90;
            string svg = DrawSvg(bc);
            // The first two matrix numbers are the cosine and sine of the rotation: about 0 and 1
            // for 90 degrees.
            var m = Regex.Match(svg, "matrix\\(([^ ]+) ([^ ]+) ");
            Assert.InRange(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), -1e-3, 1e-3);
            Assert.InRange(double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture), 0.999, 1.001);
            Assert.Contains("rotate(90)", svg);
        }

        [Fact]
        public void GdiDrawOntoACallersBitmapReadsBack()
        {
            var bc = Reader.Make(BarCodeType.Codabar, "123456");
            var size = bc.GetScaleSize(Unit.Pixel);
            // The bitmap has 20 spare pixels each way. It is cleared to white so the decoder finds
            // a light background around the bars.
            using (var bitmap = new Bitmap((int)size.Width + 20, (int)size.Height + 20))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                bc.Draw(new BarCodeGraphics(g), false);
                // The decoded text ends in $, the check character the component adds after the six
                // digits.
                Assert.Equal("123456$", Reader.Read(bitmap, BarcodeFormat.CODABAR).Text);
            }
        }

        [Fact]
        public void DpiYHalfOfDpiXKeepsThePhysicalSizeAndReadsBack()
        {
            // Halving DpiY for a linear code must leave the millimetre width unchanged to three
            // decimals, and the shorter image must still decode.
            var bc = Reader.Make(BarCodeType.Code128, "ABC123");
            var mm = bc.GetScaleSize(Unit.Millimeter);
            bc.DpiY = 150;
            using (var image = ImageOfScaleSize(bc))
                Assert.Equal("ABC123", Reader.Read(image, BarcodeFormat.CODE_128).Text);
            Assert.Equal(mm.Width, bc.GetScaleSize(Unit.Millimeter).Width, 3);

            bc = Reader.Make(BarCodeType.QRCode, "HELLO");
            bc.QRModel = QRModel.Model2;
            bc.DpiY = 150;
            // Element is in horizontal pixels. At 150 vertical dpi a module stays square in
            // millimetres, which the equal width and height in millimetres confirm.
            bc.Element = 6;
            mm = bc.GetScaleSize(Unit.Millimeter);
            Assert.Equal(mm.Width, mm.Height, 3);
            // 6 x 3 pixel modules; doubled vertically to 300 x 300 dpi for the reader
            using (var image = ImageOfScaleSize(bc))
            using (var square = new Bitmap(image.Width, image.Height * 2))
            {
                // Each output row y copies source row y / 2, so every source row appears twice.
                for (int y = 0; y < square.Height; y++)
                    for (int x = 0; x < square.Width; x++)
                        square.SetPixel(x, y, image.GetPixel(x, y / 2));
                Assert.Equal("HELLO", Reader.Read(square, BarcodeFormat.QR_CODE).Text);
            }
        }

        [Fact]
        public void RotatedWithDpiXTwiceDpiYReadsBack()
        {
            // After a 90-degree turn the bars run across the image. ImageOfScaleSize therefore
            // also checks that GetScaleSize reports the rotated size under unequal DPIs.
            var bc = Reader.Make(BarCodeType.JAN13, "490123456789");
            bc.DpiX = 600;
            bc.Rotate = Rotate.Rotate90;
            using (var image = ImageOfScaleSize(bc))
                Assert.Equal("4901234567894", Reader.Read(image, BarcodeFormat.EAN_13).Text);
        }

        private static Bitmap ImageOfScaleSize(BarCode bc)
        {
            var px = bc.GetScaleSize(Unit.Pixel);
            var image = (Bitmap)bc.GetBarCodeImage(ImageFormat.Png);
            Assert.InRange(image.Width, px.Width - 1, px.Width + 1);
            Assert.InRange(image.Height, px.Height - 1, px.Height + 1);
            return image;
        }

        [Fact]
        public void BlackRatioWidensABarAboutItsCentre()
        {
            // No caption or bearer bars are drawn, so the first dark run on the middle row is the
            // first bar itself.
            var bc = new BarCode { Unit = Unit.Millimeter, Zoom = 200, Type = BarCodeType.ITF6, ShowMessage = false, ShowBearer = false, Value = "12345" };
            int left, right, wideLeft, wideRight;
            FirstBar(bc, out left, out right);
            bc.BlackRatio = 150;
            FirstBar(bc, out wideLeft, out wideRight);
            // BlackRatio 150 makes the bar 1.5 times as wide, within a pixel. The sum of its
            // edges, twice its centre, also stays within a pixel, so the bar widens equally on
            // both sides.
            Assert.InRange(wideRight - wideLeft, (right - left) * 1.5 - 1, (right - left) * 1.5 + 1);
            Assert.InRange(wideLeft + wideRight, left + right - 1, left + right + 1);
        }

        private static void FirstBar(BarCode bc, out int left, out int right)
        {
            using (var image = (Bitmap)bc.GetBarCodeImage(ImageFormat.Png))
            {
                // The scan walks the middle row from the left. Left becomes the first dark pixel
                // and right the first light pixel after it, so right − left is the bar width.
                int y = image.Height / 2;
                left = 0;
                while (image.GetPixel(left, y).GetBrightness() >= 0.5)
                    left++;
                right = left;
                while (image.GetPixel(right, y).GetBrightness() < 0.5)
                    right++;
            }
        }
    }
}
