using System;
namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// Class for "Code39" barcode. Its elements, gaps, caption and sizing follow Codabar's.
    /// </summary>
    internal class Code39 : Codabar
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="barCodeProp">BarCodeProperties</param>
        public Code39(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }

        /// <summary>
        /// string to be output to barcode
        /// </summary>
        public new String Value
        {
            get
            {
                return barCodeString;
            }
            set
            {
                errorNo = ErrorNo.NoError;
                if (value == null)
                {
                    errorNo = ErrorNo.Value;
                    return;
                }
                // The check character is the sum of the character values modulus 43.
                int sum = 0;
                foreach (char ch in value)
                {
                    int v = characters.IndexOf(ch);
                    if (v < 0 || ch == '*')
                    {
                        errorNo = ErrorNo.Value;
                        return;
                    }
                    sum += v;
                }
                //"*" + value + CheckChar + "*"
                barCodeString = "*" + value + (barCodeProp.CheckCharMode ? characters[sum % 43].ToString() : "") + "*";
                length = barCodeString.Length;

                // Each character takes 9 elements plus one gap; the final gap is left out of
                // patternSize, as in Codabar.
                patternSize = (length * 10) - 1;
                barCodePattern = new byte[patternSize + 1];
                int pos = 0;
                foreach (char ch in barCodeString)
                {
                    int wide = patterns[characters.IndexOf(ch)];
                    for (int j = 8; j >= 0; j--)
                    {
                        bool isWide = ((wide >> j) & 1) != 0;
                        if ((j & 1) == 0)
                            barCodePattern[pos++] = (byte)(isWide ? ElementType.WideBar : ElementType.Bar);
                        else
                            barCodePattern[pos++] = (byte)(isWide ? ElementType.WideSpace : ElementType.Space);
                    }
                    barCodePattern[pos++] = (byte)ElementType.Gap;
                }
                barCodeProp.InternalValue = barCodeString;
            }
        }

        /// <summary>
        /// Characters in value order 0-42; '*' is the start/stop character
        /// </summary>
        private const string characters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%*";

        /// <summary>
        /// Wide flags of the 9 elements (bar first, in bit 8) of each character
        /// </summary>
        private static readonly int[] patterns = {
                0x034, 0x121, 0x061, 0x160, 0x031, 0x130, 0x070, 0x025, 0x124, 0x064,
                0x109, 0x049, 0x148, 0x019, 0x118, 0x058, 0x00D, 0x10C, 0x04C, 0x01C,
                0x103, 0x043, 0x142, 0x013, 0x112, 0x052, 0x007, 0x106, 0x046, 0x016,
                0x181, 0x0C1, 0x1C0, 0x091, 0x190, 0x0D0, 0x085, 0x184, 0x0C4, 0x0A8,
                0x0A2, 0x08A, 0x02A, 0x094
        };
    }
}
