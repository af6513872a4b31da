/*
 * Encodes a string as a Codabar symbol, then measures and draws it. Setting Value wraps the text
 * in the start and stop characters, with an optional check character before the stop, and turns
 * each character into seven bar and space elements plus a gap in barCodePattern. CalcBarCodeSize
 * fixes the element width, quiet zones and height in millimetres, first calling CalcBarWidth when
 * an overall width is set. GetScaleSize gives the same width rounded to whole pixels. Draw repeats
 * the measurement in the drawing unit, paints the bars and caption, and stores the drawn size
 * again; every one of these reads the pattern Value leaves behind.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// Class for "Codabar" barcode.
    /// </summary>
    internal class Codabar : BarCodeBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="barCodeProp">BarCodeProperties</param>
        public Codabar(BarCodeProperties barCodeProp)
            : base(barCodeProp)
        {
        }
        /// <summary>
        /// string to be output to barcode
        /// </summary>
        public String Value
        {
            get
            {
                return barCodeString;
            }
            set
            {
                // Errors are reported through errorNo, not thrown. It is reset here and set to
                // Value for any unknown character, or for any exception such as a null value.
                errorNo = ErrorNo.NoError;
                try
                {
                    // Two extra places for start and stop, plus one for a check character; "123"
                    // with a check character needs 6.
                    length = value.Length;
                    length += 2;
                    if (barCodeProp.CheckCharMode)
                        length++;
                    int i;
                    char[] chars = new char[length];

                    chars[0] = barCodeProp.StartChar;
                    value.CopyTo(0, chars, 1, value.Length);
                    if (barCodeProp.CheckCharMode)
                        chars[length - 2] = this.SetCheckChar(value);
                    chars[length - 1] = barCodeProp.StopChar;
                    //StartChar + value + CheckChar + StopChar
                    barCodeString = new string(chars, 0, length);
                    // Each character is looked up in charValue, which ends at the '\0' entry;
                    // reaching that entry means the character cannot be encoded. The error is
                    // recorded, but encoding goes on.
                    foreach (char ch in barCodeString)
                    {
                        i = 0;
                        while ((charValue[i].ch != 0) && (charValue[i].ch != ch))
                            i++;
                        if (charValue[i].ch == 0)
                        {
                            errorNo = ErrorNo.Value;
                        }
                    }
                    int pos, j;
                    pos = j = 0;
                    // Each character takes eight entries, seven elements and a gap, and the array
                    // holds them all. patternSize stops one short, though, so the gap after the
                    // stop character is never counted or drawn. Example: length 5 gives an array
                    // of 40 and a patternSize of 39.
                    patternSize = (length * 8) - 1;
                    barCodePattern = new byte[patternSize + 1];
                    foreach (char ch in barCodeString)
                    {
                        i = 0;
                        while ((charValue[i].ch != 0) && (charValue[i].ch != ch))
                            i++;
                        // An unknown character stops at the '\0' entry, whose value 20 selects the
                        // last barCode row, so the pattern is still filled.
                        i = charValue[i].val;

                        byte b = 0x01;
                        // Bit j of dat marks element j as wide. Even j are bars and odd j are
                        // spaces, so each character starts and ends with a bar.
                        for (j = 0; j < 7; j++)
                        {
                            if ((j & 1) == 0)
                            {
                                if ((barCode[i].dat & b) != 0)
                                {
                                    barCodePattern[pos++] = (byte)ElementType.WideBar;
                                }
                                else
                                {
                                    barCodePattern[pos++] = (byte)ElementType.Bar;
                                }
                            }
                            else
                            {
                                if ((barCode[i].dat & b) != 0)
                                {
                                    barCodePattern[pos++] = (byte)ElementType.WideSpace;
                                }
                                else
                                {
                                    barCodePattern[pos++] = (byte)ElementType.Space;
                                }
                            }
                            b <<= 1;
                        }
                        barCodePattern[pos++] = (byte)ElementType.Gap;
                    }
                }
                catch
                {
                    errorNo = ErrorNo.Value;
                }
                // The properties get the encoded string even after an error; if the exception came
                // before barCodeString was set, the previous string stays.
                barCodeProp.InternalValue = barCodeString;
            }
        }
        private char SetCheckChar(string sourceString)
        {
            // The check pattern picks the routine; Modulus16 is also used for any pattern not
            // listed.
            switch (barCodeProp.CheckPattern)
            {
                case CheckPattern.Modulus10Weight2:
                    checkChar = Tools.Modulus10Weight2(sourceString);
                    break;
                case CheckPattern.Modulus10Weight3:
                    checkChar = Tools.Modulus10Weight3(sourceString);
                    break;
                case CheckPattern.Modulus11:
                    checkChar = Tools.Modulus11(sourceString);
                    break;
                case CheckPattern.Modulus11Weight:
                    checkChar = this.Modulus11Weight(sourceString);
                    break;
                case CheckPattern.SevenCheckDR:
                    checkChar = Tools.SevenCheckDR(sourceString);
                    break;
                case CheckPattern.Runes:
                    checkChar = Tools.Runes(sourceString);
                    break;
                case CheckPattern.Modulus16:
                default:
                    checkChar = this.Modulus16(sourceString);
                    break;
            }
            return checkChar;
        }
        private char Modulus11Weight(string sourceString)
        {
            // Only digits count, weighted from the right: the last digit takes w1[11], the one
            // before takes w1[10], and so on. Example "123": 3×2 + 2×6 + 1×3 = 21, and 21 mod 11 =
            // 10, so the check is 11 - 10 = '1'.
            int[] w1 = { 6, 3, 5, 9, 10, 7, 8, 4, 5, 3, 6, 2 };
            int[] w2 = { 5, 8, 6, 2, 10, 4, 3, 7, 6, 8, 5, 9 };

            int len = sourceString.Length;

            // The length test counts every character, digit or not, so at most 12 digits reach the
            // loops and 11 - i never goes below zero.
            if (len > 12)					// 12桁を超えるならModulus16
            {
                return this.Modulus16(sourceString);
            }


            char checkChar;
            int n, i;
            int code = 0;

            char[] chData = new char[len + 1];

            n = 0;
            foreach (char ch in sourceString)
            {
                if ((ch >= '0') && (ch <= '9'))
                    chData[n++] = ch;
            }
            chData[n] = '\0';
            if (chData[0] == '\0')         // 数字が含まれていないならば'0'
                return '0';

            len = n;

            i = 0;
            while (len-- > 0)				// 数字だけのデータを処理
            {
                code += (chData[len] - '0') * w1[11 - i];
                i++;
            }
            code %= 11;
            // A remainder of 1 would make 11 - code equal 10, so the sum is redone with w2;
            // remainders 2 to 10 give '9' down to '1'.
            switch (code)
            {
                case 0:
                    checkChar = '0';
                    break;
                case 1:
                    code = 0;
                    len = n;
                    i = 0;
                    while (len-- > 0)			//数字だけのデータを処理
                    {
                        code += (chData[len] - '0') * w2[11 - i];
                        i++;
                    }
                    code %= 11;
                    if (code == 0)
                        checkChar = '0';
                    else
                        checkChar = (char)((11 - code) + '0');
                    break;
                default:
                    checkChar = (char)((11 - code) + '0');
                    break;
            }
            return checkChar;
        }

        private char Modulus16(string sourceString)
        {
            int i, j;
            int len = sourceString.Length;
            int code = 0;

            // The values of the text, the start character and the stop character are summed, and
            // the check value lifts the total to a multiple of 16. Example: start 'A' (16), "123"
            // (6) and stop 'B' (17) make 39; 39 mod 16 is 7, so the check value is 9, the
            // character '9'.
            for (j = 0; j < len; j++)
            {
                if (j != len)
                {
                    i = 0;
                    while (charValue[i].ch != 0 && charValue[i].ch != sourceString[j])
                        i++;
                    code += charValue[i].val;
                }
            }

            i = 0;
            while (charValue[i].ch != 0 && charValue[i].ch != barCodeProp.StartChar)
                i++;
            code += charValue[i].val;

            i = 0;
            while (charValue[i].ch != 0 && charValue[i].ch != barCodeProp.StopChar)
                i++;
            code += charValue[i].val;

            code %= 16;
            if (code != 0)
                code = 16 - code;

            // The reverse lookup returns the first character with that value, so value 11 gives
            // '$' and not the backslash that shares it.
            i = 0;
            while (charValue[i].ch != 0 && charValue[i].val != code)
                i++;

            return charValue[i].ch;
        }
        /// <summary>
        /// Element initialized with the Bar width calculated.
        /// </summary>
        protected internal override void CalcBarWidth()
        {
            double dpiX = barCodeProp.DpiX;
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
                dpiX = barCodeProp.DpiY;

            // InternalBarWidth is the requested total width in millimetres, shared out below in
            // narrow-element units.
            double w = barCodeProp.InternalBarWidth;

            double element = 0;
            int nWide = 0;
            int nGap = 0;
            for (int i = 0; i < patternSize; i++)
            {
                if (barCodePattern[i] == (byte)ElementType.WideBar || barCodePattern[i] == (byte)ElementType.WideSpace)
                    nWide++;
                if (barCodePattern[i] == (byte)ElementType.Gap)
                    nGap++;
            }
            // Each element counts as one unit, and each wide one adds BarRatio - 1 more; gaps are
            // left out here. With CharGap at zero, each gap between characters counts as one more
            // unit; otherwise their fixed width comes off the total.
            double cnt = patternSize - nGap + (nWide * (barCodeProp.BarRatio - 1));
            if (barCodeProp.CharGap == 0d)
                cnt += barCodeString.Length - 1;
            else
                w -= barCodeProp.InternalCharGap * (barCodeString.Length - 1);
            // With Quiet at zero this matches CalcBarCodeSize's quiet zone of max(2.54 mm, 10
            // elements) per side. If a trial width, with 2.54 mm per side set aside, is under
            // 0.254 mm, those 5.08 mm are kept aside; otherwise 20 units are added. Example: 50 mm
            // over 100 units gives a trial of 0.449, so the element is 50 / 120 = 0.417 mm and
            // each quiet zone is 4.17 mm.
            if (barCodeProp.Quiet == 0)
            {
                element = (w - 5.08) / cnt;

                if (element < 0.254)    // 10 dot 以下の場合クワイエットゾーンを外す
                {
                    w -= 5.08;
                }
                if (element >= 0.254)
                {
                    cnt += 20;
                }
            }
            else
                w -= barCodeProp.InternalQuiet * 2d;

            element = w / cnt;
            // If nothing is left for the elements, the width falls back to 0.191 mm. Otherwise the
            // element is kept to at least one pixel: at the symbol's resolution in pixel units, or
            // at 96 dpi in any other unit.
            if (element <= 0)
                element = 0.191;
            else if (barCodeProp.Unit == Unit.Pixel)
            {
                if (ConvertUnits.InternalConvertUnit(Unit.Millimeter, Unit.Pixel, element, dpiX) < 1.0f)
                    element = ConvertUnits.InternalConvertUnit(Unit.Pixel, Unit.Millimeter, 1, dpiX);
            }
            else
            {
                if (ConvertUnits.InternalConvertUnit(Unit.Millimeter, Unit.Pixel, element, 96f) < 1.0f)
                    element = ConvertUnits.InternalConvertUnit(Unit.Pixel, Unit.Millimeter, 1, 96f);
            }

            // The result is stored as Element, converted to the unit the properties use.
            barCodeProp.Element = ConvertUnits.ConvertUnit(Unit.Millimeter, barCodeProp.Unit, element, dpiX);
        }


        /// <summary>
        /// Gets the size details available
        /// </summary>
        /// <returns>BarCodeSizeF</returns>
        protected internal override BarCodeSizeD GetScaleSize()
        {

            double dpiX = barCodeProp.DpiX;
            double dpiY = barCodeProp.DpiY;
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
            {
                dpiX = barCodeProp.DpiY;
                dpiY = barCodeProp.DpiX;
            }

            // Everything here is in whole pixels: element, gap and quiet zone are truncated. The
            // default quiet zone is the larger of 0.1 inch and ten elements, matching
            // CalcBarCodeSize.
            int w = (int)ConvertUnits.InternalConvertUnit(Unit.Millimeter, Unit.Pixel, barCodeProp.InternalElement, dpiX);
            int gap = ((barCodeProp.InternalCharGap) == 0d) ? w : (int)ConvertUnits.InternalConvertUnit(Unit.Millimeter, Unit.Pixel, barCodeProp.InternalCharGap, dpiX);
            int qz = ((barCodeProp.InternalQuiet) == 0d) ? (int)(Math.Max((2.54 * dpiX) / 25.4, w * 10)) : (int)ConvertUnits.InternalConvertUnit(Unit.Millimeter, Unit.Pixel, barCodeProp.InternalQuiet, dpiX);
            int nWide = 0;
            int nGap = 0;
            for (int i = 0; i < patternSize; i++)
            {
                if (barCodePattern[i] == (byte)ElementType.WideBar || barCodePattern[i] == (byte)ElementType.WideSpace)
                    nWide++;
                if (barCodePattern[i] == (byte)ElementType.Gap)
                    nGap++;
            }

            // Narrow units times w, plus two quiet zones, plus each gap at its own width; the
            // total goes back to millimetres with the pixel rounding included.
            double symbolWidth = ((patternSize - nGap) + (nWide * (barCodeProp.BarRatio - 1))) * w + qz * 2 + (gap * nGap);

            double sw = symbolWidth * 25.4 / dpiX;
            double sh;

            //size(ウインドウサイズ)を決める場合
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
            {
                sh = barCodeSize.Width;
            }
            else
            {
                sh = barCodeSize.Height;
            }
            // 角度により戻す
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
            {
                double temp = sw;
                sw = sh;
                sh = temp;
            }

            return new BarCodeSizeD(sw, sh);
        }
        /// <summary>
        /// Computes the Barcode size
        /// </summary>
        /// <returns>true if the barcode is computed</returns>
        protected internal override bool CalcBarCodeSize()
        {
            // Same placeholder as the base when there is no pattern and no earlier size.
            if(this.patternSize == 0 && this.barCodeSize.Width == 0)
            {
                this.barCodeSize = new BarCodeSizeD(ConvertUnits.InternalConvertUnit(Unit.Pixel, Unit.Millimeter, 200, barCodeProp.DpiX),
                    ConvertUnits.InternalConvertUnit(Unit.Pixel, Unit.Millimeter, 100, barCodeProp.DpiY));
                return false;
            }
            if (barCodeProp.BarWidth != 0)
            {
                this.CalcBarWidth();
            }

            int i;
            int nWide, nGap;
            nWide = nGap = 0;
            for (i = 0; i < patternSize; i++)
            {
                if (barCodePattern[i] == (byte)ElementType.WideBar || barCodePattern[i] == (byte)ElementType.WideSpace)
                    nWide++;
                if (barCodePattern[i] == (byte)ElementType.Gap)
                    nGap++;
            }

            double dpiX = barCodeProp.DpiX;
            double dpiY = barCodeProp.DpiY;
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
            {
                dpiX = barCodeProp.DpiY;
                dpiY = barCodeProp.DpiX;
            }

            // In pixel units a positive Element is used as converted from whole pixels; otherwise
            // InternalElement in millimetres is used, so w is in millimetres either way.
            double w = ConvertUnits.InternalConvertUnit(barCodeProp.Unit, Unit.Pixel, barCodeProp.Element, dpiX);
            if (barCodeProp.Unit != Unit.Pixel || w <= 0)
                w = barCodeProp.InternalElement;
            else
                w = ConvertUnits.InternalConvertUnit(Unit.Pixel, Unit.Millimeter, w, dpiX);

            // A zero CharGap makes each gap between characters one element wide; a zero Quiet
            // gives max(2.54 mm, 10 elements) per side.
            double gap = (barCodeProp.CharGap == 0d) ? (w) : barCodeProp.InternalCharGap;
            double qz = (barCodeProp.Quiet == 0d) ? (Math.Max(2.54, w * 10)) : barCodeProp.InternalQuiet;
            // A caption height is clamped to at least 0.352778 mm, which is one point. Zero or
            // negative means auto, which is 8 units high. The font is rebuilt to the chosen
            // height, and the later size sums read it back.
            double autoCharHeight = CalcCharHeight(w * 8, dpiY);

            double symbolWidth = ((patternSize - nGap) + (nWide * (barCodeProp.BarRatio - 1))) * w + qz * 2 + (gap * nGap);
            // Without an explicit bar height the bars are 15% of the symbol width, but at least 5
            // mm: a 37 mm symbol gets 5.55 mm, a 20 mm one gets 5 mm.
            double height = barCodeProp.BarHeight != 0d ? barCodeProp.InternalBarHeight : (Math.Max(5d, symbolWidth * 0.15));

            if (barCodeProp.ShowMessage)
            {
                height += autoCharHeight;
            }

            //size(ウインドウサイズ)を決める場合
            // This is stored swapped for rotation, and GetScaleSize and Draw read it back that
            // way.
            return StoreSize(symbolWidth, height);
        }

        /// <summary>
        /// Draws the barcode
        /// </summary>
        /// <param name="g">Graph to draw</param>
        /// <param name="display">True, if to be displayed</param>
        internal override void Draw(BarCodeGraphics g, bool display)
        {
            int i;
            // The caller's transform is saved before base.Draw replaces it, and is restored at the
            // end together with the page unit.
            System.Drawing.Drawing2D.Matrix transform = g.Transform;
            base.Draw(g, display);

            int top = 0;
            double dpiX, dpiY;
            SizeUnit(out dpiX, out dpiY);
            Unit unit = Unit.Pixel;
            System.Drawing.GraphicsUnit savePageUnit = g.PageUnit;

            g.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            if (display || barCodeProp.Unit != Unit.Pixel)
            {
                g.PageUnit = GraphicsUnit.Millimeter;
                dpiX = g.DpiX;
                dpiY = g.DpiY;
                unit = Unit.Millimeter;
            }
            int nWide = 0, nGap = 0;
            for (i = 0; i < patternSize; i++)
            {
                if (barCodePattern[i] == (byte)ElementType.WideBar || barCodePattern[i] == (byte)ElementType.WideSpace)
                    nWide++;
                if (barCodePattern[i] == (byte)ElementType.Gap)
                    nGap++;
            }
            // The caption height is kept as a whole number of pixels at dpiY and passed to
            // DrawString, which treats it as a pixel font size.
            int charHeight = (int)ConvertUnits.InternalConvertUnit(Unit.Millimeter, Unit.Pixel, this.charHeight, dpiY);
            // 文字サイズの算出(文字のサイズは180度回転して計算する)
            double size = ConvertUnits.ConvertFromFontSize(barCodeProp.Font);
            double charSize = barCodeProp.Font.Size * size;
            double autoCharHeight = ConvertUnits.ConvertGraphicsUnit(GraphicsUnit.Point, unit, charSize, dpiY);
            // 1 文字の幅 (行の高さの 5/8)
            double charWidth = (autoCharHeight / 8d) * 5;
            if (!barCodeProp.ShowMessage)
                autoCharHeight = 0;

            // The element and gap are worked out again in the drawing unit, at least one pixel in
            // pixel units, so the drawn width can differ from the computed one.
            double w = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeProp.InternalElement, dpiX);
            if (unit == Unit.Pixel && (int)w == 0)
                w = 1;
            double gap = (barCodeProp.CharGap == 0d) ? (w) : ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeProp.InternalCharGap, dpiX);
            if (unit == Unit.Pixel && (int)gap == 0)
                gap = 1;
            double qz = (barCodeProp.Quiet == 0d) ? (Math.Max(ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, 2.54, dpiX), w * 10)) : ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeProp.InternalQuiet, dpiX);
            double symbolWidth = (((patternSize - nGap) + (nWide * (barCodeProp.BarRatio - 1))) * w + qz * 2 + (gap * nGap));
            double barHeight;
            if (barCodeProp.BarHeight != 0d)
                barHeight = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeProp.InternalBarHeight, dpiY);
            else
                barHeight = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, Math.Max(5d, ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, symbolWidth, dpiX) * 0.15), dpiY);

            double width = ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, symbolWidth, dpiX);
            double height = ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, barHeight + autoCharHeight, dpiY);
            g.FillRectangle(barCodeProp.BackColorBrush, 0, 0,
                    (float)ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, width, dpiX),
                    (float)ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, height, dpiY));

            // The measured size is stored again, so after drawing, barCodeSize shows the drawing
            // unit's rounding.
            StoreSize(width, height);

            //display wide
            double offset = 0d;
            top = 0;
            for (i = 0; i < patternSize; i++)
            {
                // A plain Space draws nothing and adds nothing to offset, because i*w already
                // moves past it.
                switch ((ElementType)barCodePattern[i])
                {
                    case ElementType.Bar:
                        // Each element's x is its index times w, plus offset, the extra width from
                        // earlier wide elements and gaps, plus the left quiet zone.
                        this.FillRectangle(g, i * w + offset + qz, top, w, barHeight, unit, dpiX, dpiY);
                        break;
                    case ElementType.WideSpace:
                        offset += (w * barCodeProp.BarRatio - w);
                        break;
                    // A wide bar is BarRatio elements wide and shifts everything after it by the
                    // extra width, just as a wide space does.
                    case ElementType.WideBar:
                        this.FillRectangle(g, i * w + offset + qz, top, w * barCodeProp.BarRatio, barHeight, unit, dpiX, dpiY);
                        offset += (w * barCodeProp.BarRatio - w);
                        break;
                    case ElementType.Gap:
                        // A gap takes up its own width instead of w, so only the difference is added.
                        offset += gap - w;
                        break;
                }
            }

            if (barCodeProp.ShowMessage)
            {
                int len = barCodeString.Length;
                // The caption spreads the characters evenly over the bar area, without the quiet
                // zones: pitch is that width divided by the number of characters, and each
                // character is centred in its pitch using the estimated width. Example: a 30 mm
                // area with 5 characters gives 6 mm pitches.
                double space = ((patternSize - nGap) + (nWide * (barCodeProp.BarRatio - 1))) * w + (gap * nGap);
                double pitch = (space / len);
                offset = qz + ((pitch - charWidth) / 2d);
                // The text starts directly below the bars.
                double y = barHeight;
                for (i = 0; i < len; i++)
                {
                    string charString = barCodeString.Substring(i, 1);
                    this.DrawString(g, offset, y, charString, 1, unit, dpiX, dpiY, charHeight);
                    offset += pitch;
                }
            }

            this.DrawDemoString(g, 0, 0, display);

            g.PageUnit = savePageUnit;
            g.Transform = transform;
            transform.Dispose();
        }

        /**
         * バーコードの条件定義
         */
        private struct BitData
        {
            /// <summary>
            /// Seven wide flags, one per element; dat packs bN into bit N-1, which the Value setter
            /// tests lowest bit first.
            /// </summary>
            public byte b1, b2, b3, b4, b5, b6, b7;
            public byte dat;
            public BitData(byte b1, byte b2, byte b3, byte b4, byte b5, byte b6, byte b7)
            {
                this.b1 = b1;
                this.b2 = b2;
                this.b3 = b3;
                this.b4 = b4;
                this.b5 = b5;
                this.b6 = b6;
                this.b7 = b7;
                dat = (byte)(((b1 & 0x00FF) << 0) | ((b2 & 0x00FF) << 1) |
                    ((b3 & 0x00FF) << 2) | ((b4 & 0x00FF) << 3) | ((b5 & 0x00FF) << 4) |
                    ((b6 & 0x00FF) << 5) | ((b7 & 0x00FF) << 6));
            }
        }
        /// <summary>
        /// Rows are indexed by CharValue.val, and the last row is reached by characters not found
        /// in charValue.
        /// </summary>
        private static BitData[] barCode = {
                new BitData(0,0,0,0,0,1,1),
                new BitData(0,0,0,0,1,1,0),
                new BitData(0,0,0,1,0,0,1),
                new BitData(1,1,0,0,0,0,0),
                new BitData(0,0,1,0,0,1,0),
                new BitData(1,0,0,0,0,1,0),
                new BitData(0,1,0,0,0,0,1),
                new BitData(0,1,0,0,1,0,0),
                new BitData(0,1,1,0,0,0,0),
                new BitData(1,0,0,1,0,0,0),
                new BitData(0,0,0,1,1,0,0),
                new BitData(0,0,1,1,0,0,0),
                new BitData(1,0,0,0,1,0,1),
                new BitData(1,0,1,0,0,0,1),
                new BitData(1,0,1,0,1,0,0),
                new BitData(0,0,1,0,1,0,1),
                new BitData(0,0,1,1,0,1,0),
                new BitData(0,1,0,1,0,0,1),
                new BitData(0,0,0,1,0,1,1),
                new BitData(0,0,0,1,1,1,0),
                new BitData(0,0,0,0,0,0,0)
        };

        private struct CharValue
        {
            public CharValue(char ch, int val)
            {
                this.ch = ch;
                this.val = val;
            }
            public char ch;
            public int val;
        }
        /// <summary>
        /// Lookups stop at the first match or at the '\0' entry, whose value 20 serves both as the
        /// last barCode index and as the unknown-character mark. Several characters share a value,
        /// so upper and lower case letters, and some alternative letters, encode alike.
        /// </summary>
        private static CharValue[] charValue = {
                new CharValue('0',0) , new CharValue('1',1),
                new CharValue('2',2) , new CharValue('3',3),
                new CharValue('4',4) , new CharValue('5',5),
                new CharValue('6',6) , new CharValue('7',7),
                new CharValue('8',8) , new CharValue('9',9),
                new CharValue('-',10), new CharValue('$',11),
                new CharValue('\\',11), new CharValue(':',12),
                new CharValue('/',13), new CharValue('.',14),
                new CharValue('+',15), new CharValue('a',16),
                new CharValue('t',16), new CharValue('A',16),
                new CharValue('T',16), new CharValue('b',17),
                new CharValue('n',17), new CharValue('B',17),
                new CharValue('N',17), new CharValue('c',18),
                new CharValue('*',18), new CharValue('C',18),
                new CharValue('d',19), new CharValue('e',19),
                new CharValue('D',19), new CharValue('E',19),
                new CharValue('\0',20)
        };
    }
}
