/*
 * Static helpers for barcode check characters and input tests. Each check routine keeps only the
 * digits 0-9 of its input and returns '0' when there are none. From the remaining digits it
 * derives one digit character; the byte tests return 1 or 0 for fixed ranges.
 */
namespace JalvoRia.VBReport.BarCode
{
	internal class Tools
	{
		public static int _ismbblead(uint c)
		{
			if ((c >= 0x81 && c <= 0x9f) || (c >= 0xe0 && c <= 0xfc))
				return 1;
			return 0;
		}


		public static int _ismbbtrail(uint c)
		{
			if ((c >= 0x40 && c <= 0x7e) || (c >= 0x80 && c <= 0xfc))
				return 1;
			return 0;
		}


		public static int isdigit(int c)
		{
			if (c >= '0' && c <= '9')
				return 1;
			return 0;
		}


		/// <summary>
		/// True when every character is a digit 0-9.
		/// </summary>
		public static bool IsDigits(string s)
		{
			foreach (char c in s)
			{
				if (isdigit(c) == 0)
					return false;
			}
			return true;
		}


		public static int abs(int n)
		{
			if (n < 0)
				return -n;
			return n;
		}


		public static char Modulus10Weight2(string sourceString)
		{
			return Modulus10Weight(sourceString, 2);
		}


		public static char Modulus10Weight3(string sourceString)
		{
			return Modulus10Weight(sourceString, 3);
		}


		/// <summary>
		/// With fewer than six characters or digits this falls back to weight-3 modulus 10.
		/// Otherwise only the first six digits count, weighted 7 down to 2: "123456" gives 77,
		/// remainder 0, so '1'. Remainder 1 gives '0', and any other remainder r gives 11 - r.
		/// </summary>
		public static char Modulus11(string sourceString)
		{
			var i = sourceString.Length;
			if (i < 6)
				return Modulus10Weight(sourceString, 3);

			var szNum = new char[i + 1];
			var t = 0;
			foreach (char c in sourceString)
			{
				if (c >= '0' && c <= '9')
					szNum[t++] = c;
			}
			szNum[t] = '\0';

			if (szNum[0] == 0)
				return '0';

			var retChar = '0';
			var nSum = 0;
			i = t;
			if (i < 6)
				return Modulus10Weight(sourceString, 3);
			for (var a = 0; a < 6; a++)
				nSum += (szNum[a] - '0') * (7 - a);

			nSum %= 11;

			if (nSum == 0)
				retChar = '1';
			else if (nSum == 1)
				retChar = '0';
			else
				retChar = (char)(11 - nSum + '0');

			return retChar;
		}


		public static char SevenCheckDR(string sourceString)
		{
			var szNum = new char[sourceString.Length + 1];
			int t = 0;
			foreach (char c in sourceString)
			{
				if (c >= '0' && c <= '9')
					szNum[t++] =c;
			}
			szNum[t] = '\0';

			if (szNum[0] == 0)
				return '0';

			// The remainder of the digit string divided by 7; for example, "100" gives '2'.
			return (char)(GetDecimalMod(new string(szNum, 0, t), 7) + '0');
		}


		/// <summary>
		/// Luhn-style check over the digits alone; non-digits are skipped.
		/// </summary>
		public static char Runes(string sourceString)
		{
			int i, iEvenSum, iOddSum, iTemp;
			char retChar;

			i = sourceString.Length;

			var szNum = new char[i + 1];
			iEvenSum = 0;
			iOddSum = 0;
			iTemp = 0;
			var t = 0;
			foreach (char c in sourceString)
			{
				if (c >= '0' && c <= '9')
					szNum[t++] = c;
			}
			szNum[t] = '\0';

			if (szNum[0] == 0)
				return '0';

			i = t;
			t = 0;
			foreach (char c in szNum)
			{
				// Positions are counted from the rightmost digit. Odd positions are doubled and
				// the digits of the product summed, so 7 gives 14, then 5.
				if ((i % 2) != 0)
				{
					iTemp = (szNum[t++] - '0') * 2;
					if (iTemp >= 10)
						iTemp = 1 + iTemp - 10;

					iOddSum += iTemp;
				}
				else
					iEvenSum += szNum[t++] - '0';

				i--;
				if (i <= 0)
					break;
			}

			retChar = (char)(10 - (iOddSum + iEvenSum) % 10);
			if (retChar == 10)
				return '0';

			return (char)(retChar + '0');
		}


		private static char Modulus10Weight(string sourceString, int weight)
		{
			int i, iEvenSum, iOddSum;
			char retChar;

			i = sourceString.Length;

			var szNum = new char[i + 1];
			iEvenSum = 0;
			iOddSum = 0;
			var t = 0;
			foreach (char c in sourceString)
			{
				if (c >= '0' && c <= '9')
					szNum[t++] = c;
			}
			szNum[t] = '\0';

			if (szNum[0] == 0)
				return '0';

			i = t;
			t = 0;
			foreach (char c in szNum)
			{
				// Odd positions from the right take the weight. For "123" with weight 3, (3+1)*3+2
				// = 14, and 10-4 = 6 gives '6'.
				if ((i % 2) != 0)
					iOddSum += szNum[t++] - '0';
				else
					iEvenSum += szNum[t++] - '0';

				i--;
				if (i <= 0)
					break;
			}

			retChar = (char)(10 - (iOddSum * weight + iEvenSum) % 10);
			if (retChar == 10)
				return '0';

			return (char)(retChar + '0');
		}


		private static int GetDecimalMod(string sourceString, int mod)
		{
			if (mod < 1 || mod > 9)
				return -1;

			int i, m;
			i = sourceString.Length;
			if (i <= 0)
				return -1;

			m = sourceString[0] - '0';
			// Reduces after every digit, as in long division, so long strings never overflow int.
			// It returns -1 for an empty string or a mod outside 1 to 9.
			for (int t = 1; t < i; t++)
			{
				m %= mod;
				m = (m * 10) + sourceString[t] - '0';
			}
			m %= mod;

			return m;
		}
	}
}
