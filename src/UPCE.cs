namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// Class for "UPC-E" barcode: number system 0 or 1, six digits and the check digit of the
    /// expanded UPC-A, which with the number system selects the parity of the six digits.
    /// </summary>
    internal class UPCE : JANCode
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="barCodeProp">BarCodeProperties</param>
        public UPCE(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
            length = 8;
        }

        /// <summary>
        /// Digits only, and the number system is 0 or 1
        /// </summary>
        protected override bool IsValid(string value)
        {
            return base.IsValid(value) && (value[0] == '0' || value[0] == '1');
        }

        /// <summary>
        /// The check digit of the UPC-A the seven digits expand to
        /// </summary>
        protected override char CheckDigit(string data)
        {
            string upca;
            switch (data[6])
            {
                case '0':
                case '1':
                case '2':
                    upca = data.Substring(0, 3) + data[6] + "0000" + data.Substring(3, 3);
                    break;
                case '3':
                    upca = data.Substring(0, 4) + "00000" + data.Substring(4, 2);
                    break;
                case '4':
                    upca = data.Substring(0, 5) + "00000" + data[5];
                    break;
                default:
                    upca = data.Substring(0, 6) + "0000" + data[6];
                    break;
            }
            return Tools.Modulus10Weight3(upca);
        }

        /// <summary>
        /// Quiet 9, guard 101, six digits in set A or B, guard 010101, quiet 7
        /// </summary>
        protected override void MakePattern()
        {
            patternSize = 9 + 3 + 42 + 6 + 7;
            barCodePattern = new byte[patternSize];
            int parity = parityE[barCodeString[7] - '0'] ^ (barCodeString[0] == '1' ? 0x3F : 0);
            int pos = Put(9, 0x05, 3, ElementType.LongBar);
            for (int i = 0; i < 6; i++)
            {
                int d = barCodeString[i + 1] - '0';
                pos = Put(pos, (((parity >> (5 - i)) & 1) != 0) ? setB[d] : setA[d], 7, ElementType.Bar);
            }
            Put(pos, 0x15, 6, ElementType.LongBar);
            captionModules = new int[] { 1, 12, 19, 26, 33, 40, 47, 60 };
        }

        /// <summary>
        /// Set B flags of the six digits for number system 0, by check digit
        /// </summary>
        private static readonly int[] parityE = { 0x38, 0x34, 0x32, 0x31, 0x2C, 0x26, 0x23, 0x2A, 0x29, 0x25 };
    }
}
