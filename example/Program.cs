/*
 * Builds one barcode from command-line settings and writes it as a PNG or EMF image. Each
 * Property=Value argument is matched by name to a BarCode property, converted from invariant text
 * and assigned, and ErrorNo is checked after every assignment. Afterwards the final error state
 * and the size in millimetres are printed. Exit code 2 means a usage or setting problem, 1 a
 * barcode error and 0 success.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using JalvoRia.VBReport.BarCode;

/// <summary>
/// Writes one barcode image: Example.exe OUT.png|OUT.emf [Property=Value ...]
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: Example.exe OUT.png|OUT.emf [Property=Value ...]");
            return 2;
        }
        var barCode = new BarCode();
        for (int i = 1; i < args.Length; i++)
        {
            int eq = args[i].IndexOf('=');
            // eq > 0 also rejects an argument with nothing before '='. Both that and an unknown
            // name give a null property.
            PropertyDescriptor property = eq > 0 ? TypeDescriptor.GetProperties(barCode)[args[i].Substring(0, eq)] : null;
            if (property == null)
            {
                Console.Error.WriteLine("unknown setting: " + args[i]);
                return 2;
            }
            // Invariant conversion means numbers use '.' as the decimal point whatever the
            // machine's culture.
            property.SetValue(barCode, property.Converter.ConvertFromInvariantString(args[i].Substring(eq + 1)));
            if (barCode.ErrorNo != ErrorNo.OK)
            {
                return Fail(barCode);
            }
        }
        // Any extension other than .emf, compared case-insensitively, yields PNG.
        bool emf = args[0].EndsWith(".emf", StringComparison.OrdinalIgnoreCase);
        using (Image image = barCode.GetBarCodeImage(emf ? ImageFormat.Emf : ImageFormat.Png))
        {
            if (image == null)
            {
                return Fail(barCode);
            }
            try
            {
                image.Save(args[0], emf ? ImageFormat.Emf : ImageFormat.Png);
            }
            catch (Exception e) when (emf)
            {
                // libgdiplus records a metafile but cannot save one.
                var frame = ((Metafile)image).GetMetafileHeader().Bounds;
                // A failed EMF save is only reported, so the run still prints the size and exits
                // 0.
                Console.WriteLine("EMF not saved ({0}); frame {1} x {2} px", e.Message, frame.Width, frame.Height);
            }
        }
        BarCodeSizeD size = barCode.GetScaleSize(JalvoRia.VBReport.BarCode.Unit.Millimeter);
        Console.WriteLine("ErrorNo: {0}", barCode.ErrorNo);
        Console.WriteLine("ErrorMessage: {0}", barCode.ErrorMessage);
        Console.WriteLine("Size: {0:0.###} x {1:0.###} mm", size.Width, size.Height);
        return 0;
    }

    private static int Fail(BarCode barCode)
    {
        Console.Error.WriteLine("error {0}: {1}", barCode.ErrorNo, barCode.ErrorMessage);
        return 1;
    }
}
