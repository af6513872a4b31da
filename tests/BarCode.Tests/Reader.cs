/*
 * Shared helpers used by every test class. Make builds a component at 300 dpi both ways with its
 * type and value set. Read decodes an image with ZXing, limited to one format, with TryHarder on
 * and optional GS1 handling. ReadText chains GetBarCodeImage and Read, and fails the test when
 * either returns null.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using Xunit;
using ZXing;

namespace JalvoRia.VBReport.BarCode.Tests
{
    /// <summary>
    /// Builds a component from property settings and reads its bitmap back with ZXing.Net.
    /// </summary>
    internal static class Reader
    {
        public static BarCode Make(BarCodeType type, string value)
        {
            // Both DPIs start at 300, so pixel sizes in the tests are at 300 dpi unless a test
            // changes them.
            var bc = new BarCode { Type = type, DpiX = 300, DpiY = 300 };
            bc.Value = value;
            return bc;
        }

        public static Result Read(Image image, BarcodeFormat format, bool gs1 = false)
        {
            var reader = new BarcodeReader();
            reader.Options.PossibleFormats = new List<BarcodeFormat> { format };
            reader.Options.TryHarder = true;
            reader.Options.AssumeGS1 = gs1;
            // The cast requires a Bitmap, which GetBarCodeImage returns in these tests.
            return reader.Decode((Bitmap)image);
        }

        public static string ReadText(BarCode bc, BarcodeFormat format)
        {
            using (var image = bc.GetBarCodeImage(ImageFormat.Png))
            {
                Assert.NotNull(image);
                var result = Read(image, format);
                Assert.NotNull(result);
                return result.Text;
            }
        }
    }
}
