using System;
using System.Drawing;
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
            double width = double.Parse(Regex.Match(svg, "<svg [^>]*width=\"([0-9.]+)\"").Groups[1].Value, CultureInfo.InvariantCulture);
            Assert.InRange(width, bc.GetScaleSize(Unit.Pixel).Width - 1, bc.GetScaleSize(Unit.Pixel).Width + 1);
        }

        [Fact]
        public void SvgRotate90RotatesTheTransformAndTheText()
        {
            var bc = Reader.Make(BarCodeType.Codabar, "123456");
            bc.Rotate = Rotate.Rotate90;
            string svg = DrawSvg(bc);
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
            using (var bitmap = new Bitmap((int)size.Width + 20, (int)size.Height + 20))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                bc.Draw(new BarCodeGraphics(g), false);
                Assert.Equal("123456$", Reader.Read(bitmap, BarcodeFormat.CODABAR).Text);
            }
        }
    }
}
