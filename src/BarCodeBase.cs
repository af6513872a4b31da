/*
 * Shared base for the barcode symbols. It keeps the properties object, the element pattern and the
 * computed size, and gives subclasses the helpers for sizing, transforms and drawing. A subclass
 * fills barCodePattern and patternSize, or matrixPatternSize for two-dimensional codes.
 * CalcBarCodeSize or CalcMatrixSize then works the size out in millimetres and stores it through
 * StoreSize, which also copies it to the properties. Drawing starts with SetTransform, which
 * rotates and places the symbol; then DrawSymbol with an overridden DrawElements, or a subclass's
 * own Draw, paints through FillRectangle and DrawString. Stored sizes swap width and height for 90
 * and 270 degree rotation.
 */
using System;
using System.Drawing;
namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// Holds the state that a subclass fills before any sizing or drawing call: the pattern, its
    /// length, the stored size and the last error.
    /// </summary>
    internal class BarCodeBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="barCodeProp">BarCodeProperty</param>
        public BarCodeBase(BarCodeProperties barCodeProp)
        {
            this.barCodeProp = barCodeProp;
            // The default caption height is 2.4 mm at 100% zoom and scales linearly, so zoom 150
            // gives 3.6 mm; CalcCharHeight replaces it when the size is computed.
            this.charHeight = 2.4d * barCodeProp.Zoom / 100d;
        }
        /// <summary>
        /// Gets/Sets the barcode string length
        /// </summary>
        public int Length
        {
            get { return length; }
            set { this.length = value; }
        }

        /// <summary>
        /// Gets the error number
        /// </summary>
        public ErrorNo ErrorNo
        {
            get { return errorNo; }
        }
        #region コンストラクタ
        /// <summary>
        /// プロパティの初期化
        /// </summary>
        protected BarCodeProperties barCodeProp;
        /// <summary>
        /// バーコードの各領域の設定
        /// </summary>
        protected BarCodeSizeD barCodeSize = new BarCodeSizeD();
        /// <summary>
        /// バーコードの縞模様のパターンを格納する変数
        /// </summary>
        protected byte[] barCodePattern;
        /// <summary>
        /// 文字列の長さを保存する変数
        /// </summary>
        protected int length;
        /// <summary>
        /// 縞模様のパターン数を保存する変数
        /// </summary>
        protected int patternSize;
        /// <summary>
        /// バーコードのチェック文字を保存する変数
        /// </summary>
        protected char checkChar;
        /// <summary>
        /// バーコードの文字の高さを設定する変数
        /// </summary>
        protected double charHeight = 0;
        /// <summary>
        /// バーコードでエラーが発生した際、エラー番号を格納する変数
        /// </summary>
        protected ErrorNo errorNo;
        /// <summary>
        /// Matrix コード(QR/DataMatrix)で使用するパターン配列
        /// 生成後Matrix展開されるまでの間保持する
        /// </summary>
        protected BarCodeSize matrixPatternSize;

        protected BarCodeGraphics barCodeGraphics;

        protected const Byte ELEMENT_SPACE = 0;						// スペースパターン
        protected const Byte ELEMENT_BAR = 1;						// バーパターン
        protected const Byte ELEMENT_LONGBAR = 2;					// ロングバーパターン
        protected const Byte ELEMENT_WIDESPACE = 3;					// ワイドスペースパターン
        protected const Byte ELEMENT_WIDEBAR = 4;					// ワイドバーパターン
        protected const Byte ELEMENT_GAP = 5;						// ギャップパターン
        protected const int ERROR_INVALIDRANGE = -1;				// レンジエラー
        protected const int ERROR_NOERROR = 0;						// エラーなし
        protected const int ERROR_TYPE = 101;						// バーコードタイプエラー
        protected const int ERROR_CHECKPATTERN = 116;				// チェックパターンエラー
        protected const int ERROR_CODESET = 117;					// コードセットエラー
        protected const int ERROR_SETVALUE = 118;					// 値設定エラー
        protected const int ERROR_CHECKDIGIT = 119;					// チェックディジットエラー

        #endregion

        #region プライベート変数

        /// <summary>
        /// バーコードで表現測定の文字列を格納する変数
        /// </summary>
        protected String barCodeString = "";
        protected String internalString = "";
        #endregion

        #region パブリック
        /// <summary>
        /// バー幅を計算する
        /// </summary>
        protected internal virtual void CalcBarWidth()
        {
        }

        /// <summary>
        /// 比率を計算する
        /// </summary>
        /// <param name="zoom">Zoom value</param>
        /// <param name="isZoom">True, if zoom</param>
        protected internal virtual void CalcZoom(int zoom, Boolean isZoom)
        {
            // 拡大縮小率
            barCodeProp.Zoom = zoom;

            // 標準サイズは 0.33mm
            const double BARWIDTH = 0.33;
            // An out-of-range zoom records an error, ZoomRange or MultiscaleRange depending on
            // isZoom, and the stored zoom is clamped; the error is only recorded and sizing
            // continues with the clamped value.
            if (zoom < 50 || zoom > 200)
            {
                if (isZoom)
                    errorNo = ErrorNo.ZoomRange;
                else
                    errorNo = ErrorNo.MultiscaleRange;
                if (zoom < 50)
                    barCodeProp.Zoom = 50;
                // Inside this block zoom is either below 50 or above 200, so this test is true
                // only for values above 200.
                if (zoom > 120)
                    barCodeProp.Zoom = 200;
            }

            // In pixel units the bar width is snapped to a whole number of dots, at least one, and
            // the zoom is worked back from the snapped width. Example at 96 dpi and zoom 100: 0.33
            // mm is 1.25 dots, truncated to 1 dot of 0.2646 mm, so the zoom becomes (int)(80.18 +
            // 0.9) = 81.
            if (barCodeProp.Unit == Unit.Pixel)
            {
                double xPitch = barCodeProp.DpiX;
                // For a quarter turn the bar widths run along the device's Y axis, so the Y
                // resolution sets the dot size.
                if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
                    xPitch = barCodeProp.DpiY;
                double barWidth = BARWIDTH * barCodeProp.Zoom / 100d;				// バー幅を求める
                int nDot = (int)(barWidth / (25.4 / xPitch));						// 標準サイズのバー幅をドットに変換
                if (nDot == 0)
                    nDot++;

                barWidth = nDot * (25.4 / xPitch);							// ドットを標準サイズのバー幅に戻す
                // Adding 0.9 before truncating rounds up any fraction of 0.1 or more.
                barCodeProp.Zoom = (int)(100d * barWidth / BARWIDTH + 0.9);			// 拡大率換算
            }

            // Point is the zoom divided by ten, so a zoom of 81 gives 8.1.
            barCodeProp.Point = barCodeProp.Zoom / 10d;                                  // バーの太さを1～20に換算
        }
        /// <summary>
        /// 1ドットが実寸法で何ｍｍになるか計算する
        /// </summary>
        /// <returns>BarCodeSizeF</returns>
        protected internal virtual BarCodeSizeD GetScaleSize()
        {
            // The width is the number of dots per module times patternSize, converted back to
            // millimetres at DpiX; Convert.ToInt32 rounds to the nearest whole number, with halves
            // going to even. The height comes from the stored size, which StoreSize has already
            // swapped for rotation. So for 90 and 270 degrees it is read from Width, and the pair
            // is swapped back to match barCodeSize.
            double w = System.Convert.ToInt32(0.33 * barCodeProp.Zoom / 100 * barCodeProp.DpiX / 25.4) * (double)patternSize * 25.4 / barCodeProp.DpiX;
            double h;

            // sizeを決める場合
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
            {
                h = barCodeSize.Width;
            }
            else
            {
                h = barCodeSize.Height;
            }
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
            {
                double temp = w;
                w = h;
                h = temp;
            }
            return new BarCodeSizeD(w, h);

        }
        /// <summary>
        /// バーコードのサイズを計算する
        /// </summary>
        /// <returns>true:計算できた</returns>
        protected internal virtual Boolean CalcBarCodeSize()
        {
            // With no pattern and no earlier size there is nothing to measure. A 200 by 100 pixel
            // placeholder, converted to millimetres, goes into barCodeSize only, without
            // StoreSize, and false tells the caller no real size was computed.
            if (patternSize == 0 && barCodeSize.Width == 0)
            {
                this.barCodeSize = new BarCodeSizeD(ConvertUnits.InternalConvertUnit(Unit.Pixel, Unit.Millimeter, 200, barCodeProp.DpiX),
                    ConvertUnits.InternalConvertUnit(Unit.Pixel, Unit.Millimeter, 100, barCodeProp.DpiY));
                return false;
            }
            // When an overall bar width is requested, the subclass derives the element width
            // before the size sums; the base CalcBarWidth does nothing.
            if (barCodeProp.BarWidth != 0)
            {
                CalcBarWidth();
            }
            double dpiX = barCodeProp.DpiX;
            double dpiY = barCodeProp.DpiY;
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
            {
                dpiX = barCodeProp.DpiY;
                dpiY = barCodeProp.DpiX;
            }

            // The caption height uses the symbol's Y resolution, swapped for rotation, because the
            // text sits under the bars.
            double autoCharHeight = CalcCharHeight(2.4d * barCodeProp.Zoom / 100d, dpiY);

            double horz = 0.33 * barCodeProp.Zoom / 100d;
            // Module width and default bar height scale with zoom. At zoom 100 a 95-module pattern
            // is 95 × 0.33 = 31.35 mm wide and, without an explicit height, 22.86 mm tall. Showing
            // the message adds the caption line plus a 0.3 mm gap.
            double height = barCodeProp.BarHeight != 0d ? barCodeProp.InternalBarHeight : (22.86 * barCodeProp.Zoom / 100d);
            if (barCodeProp.ShowMessage)
            {
                height += autoCharHeight + 0.3 * barCodeProp.Zoom / 100d;
            }
            double width = patternSize * horz;
            return StoreSize(width, height);
        }
        /// <summary>
        /// 文字の高さ (CharSize、未指定なら既定値) を決めてフォントを作り直し、文字の行の高さを求める。
        /// </summary>
        /// <param name="defaultHeight">CharSize が 0 のときの文字の高さ (mm)</param>
        /// <param name="dpiY">縦方向の解像度</param>
        /// <returns>文字の行の高さ (mm)</returns>
        protected double CalcCharHeight(double defaultHeight, double dpiY)
        {
            double charHeight = barCodeProp.InternalCharSize;
            // A positive size below 0.352778 mm (one point) is raised to one point; zero or less
            // falls back to defaultHeight.
            if (charHeight > 0d && charHeight < 0.352778)
                charHeight = 0.352778;
            this.charHeight = (charHeight > 0) ? charHeight : defaultHeight;
            // The font is replaced by one of the same name and style at the chosen height, so
            // later measuring and drawing read the new size.
            barCodeProp.Font = new Font(barCodeProp.Font.Name,
                (float)ConvertUnits.InternalConvertUnit(Unit.Millimeter, Unit.Point,
                this.charHeight, dpiY), barCodeProp.Font.Style);

            // 文字サイズの算出(文字のサイズは180度回転して計算する)
            double charSize = ConvertUnits.InternalConvertUnit(Unit.Point, Unit.Millimeter,
                barCodeProp.Font.Size, dpiY);
            // The returned line height is the font size converted back to millimetres times the
            // ConvertFromFontSize factor, so it can differ from this.charHeight.
            double size = ConvertUnits.ConvertFromFontSize(barCodeProp.Font);
            return charSize * size;
        }
        /// <summary>
        /// バーコードを描く。
        /// </summary>
        /// <param name="g">コンテキスト</param>
        /// <param name="display">表示モード</param>
        internal virtual void Draw(BarCodeGraphics g, Boolean display)
        {
            // The base only sets the transform; subclasses draw on top of it or go through
            // DrawSymbol.
            SetTransform(g, display);
        }

        /// <summary>
        /// 回転と印刷位置の変換行列を設定する。
        /// </summary>
        /// <param name="g">コンテキスト</param>
        /// <param name="display">表示モード</param>
        protected void SetTransform(BarCodeGraphics g, Boolean display)
        {
            double dpiX = barCodeProp.DpiX;
            double dpiY = barCodeProp.DpiY;
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
            {
                dpiX = barCodeProp.DpiY;
                dpiY = barCodeProp.DpiX;
            }
            Unit unit = Unit.Pixel;
            // Screen display and any non-pixel unit draw in millimetres at the device's
            // resolution. Only pixel output that is not displayed keeps pixel coordinates, and in
            // that case PageUnit is left to the caller.
            if (display || Unit.Pixel != barCodeProp.Unit)
            {
                g.PageUnit = GraphicsUnit.Millimeter;
                dpiX = g.DpiX;
                dpiY = g.DpiY;
                unit = Unit.Millimeter;
            }


            System.Drawing.Drawing2D.Matrix myMatrix = new System.Drawing.Drawing2D.Matrix();
            float angle = 0;
            double width = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeSize.Width, dpiX);
            double height = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeSize.Height, dpiY);
            double horz = 0;
            double vert = 0;
            double printX = ConvertUnits.InternalConvertUnit(barCodeProp.Unit, unit, barCodeProp.PrintPositionX, dpiX);
            double printY = ConvertUnits.InternalConvertUnit(barCodeProp.Unit, unit, barCodeProp.PrintPositionY, dpiY);
            switch (barCodeProp.Rotate)
            {
                case Rotate.Rotate90:
                    // For quarter turns, width and height here are the unrotated drawing
                    // dimensions. Rotating about their centre leaves the box offset by half their
                    // difference, which horz and vert undo. Example: a 40 by 10 box turned 90
                    // degrees about (20, 5) spans x 15..25 and y -15..25, and a shift of (-15, 15)
                    // brings it to 0..10 by 0..40.
                    angle = RotateValue90;
                    width = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeSize.Height, dpiX);
                    height = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeSize.Width, dpiY);
                    horz = height - width;
                    vert = width - height;
                    break;
                case Rotate.Rotate180:
                    angle = RotateValue180;
                    break;
                case Rotate.Rotate270:
                    angle = RotateValue270;
                    width = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeSize.Height, dpiX);
                    height = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeSize.Width, dpiY);
                    horz = height - width;
                    vert = width - height;
                    break;
                default:
                    break;
            }
            // Both steps are appended, so rotation comes first and then the move by the centring
            // offset and the print position in page coordinates.
            myMatrix.RotateAt(angle, new System.Drawing.PointF((float)(width / 2), (float)(height / 2)), System.Drawing.Drawing2D.MatrixOrder.Append);
            myMatrix.Translate((float)(horz / 2 + printX), (float)(vert / 2 + printY), System.Drawing.Drawing2D.MatrixOrder.Append);
            g.Transform = myMatrix;
            myMatrix.Dispose();
            g.Angle = angle;
        }
        #endregion

        #region プライベート

        protected void FillRectangle(BarCodeGraphics g, double x, double y, double width, double height, Unit unit, double dpiX, double dpiY)
        {
            // 1ドットバーコード以外はワイドバー・ワイドスペースを補正
            Boolean blackRatioEnable = true;
            switch (barCodeProp.Type)
            {
                case BarCodeType.QUAD:
                case BarCodeType.QR:
                case BarCodeType.DataMatrix:
                case BarCodeType.CodeOneDMatrix:
                case BarCodeType.PortableDataFile417:
                    blackRatioEnable = false;
                    break;
                default:
                    break;
            }
            if (blackRatioEnable && unit == Unit.Millimeter && barCodeProp.BlackRatio != 100)
            {
                // 指定BLACK RATIO
                double sub = width * (barCodeProp.BlackRatio - 100) / 100;
                x -= sub / 2;
                width += sub;
            }

            RectangleF rect = new RectangleF((float)x, (float)y, (float)width, (float)height);
            g.FillRectangle(barCodeProp.BarColorBrush, rect);
        }

        protected void DrawString(BarCodeGraphics g, double sx, double sy, String s, int len, Unit unit, double dpiX, double dpiY, double fontSize)
        {
            PointF point = new PointF((float)sx, (float)sy);
            // fontSize is taken as pixels and converted to points at the device's Y resolution;
            // the temporary font is disposed after drawing.
            Font font = new Font(barCodeProp.Font.Name, (float)ConvertUnits.InternalConvertUnit(Unit.Pixel, Unit.Point, fontSize, g.DpiY), barCodeProp.Font.Style);
            g.TextRenderingHint = this.barCodeProp.TextRenderingHint;
            g.DrawString(s, font, barCodeProp.BarColorBrush, point);
            font.Dispose();
        }

        protected void DrawDemoString(BarCodeGraphics g, double sx, double sy, Boolean display)
        {
        }

        /// <summary>
        /// シンボルを描く。変換行列を設定し、描画の単位を決め (画面表示とピクセル以外の単位は
        /// ミリメートル、それ以外はピクセル)、シンボル全体 (回転前) を背景色で塗って DrawElements で
        /// 描いたあと、元の単位と変換行列に戻す。
        /// </summary>
        /// <param name="g">描画域</param>
        /// <param name="display">表示モード</param>
        protected void DrawSymbol(BarCodeGraphics g, Boolean display)
        {
            // The caller's transform and page unit are saved here and restored at the end, so
            // drawing one symbol leaves no rotation behind.
            System.Drawing.Drawing2D.Matrix transform = g.Transform;
            GraphicsUnit savePageUnit = g.PageUnit;
            SetTransform(g, display);

            double dpiX, dpiY;
            // SizeUnit is used only for the resolutions, swapped for rotation; in millimetre
            // drawing they are replaced by the device's.
            SizeUnit(out dpiX, out dpiY);
            Unit unit = Unit.Pixel;
            g.PageUnit = GraphicsUnit.Pixel;
            if (display || barCodeProp.Unit != Unit.Pixel)
            {
                g.PageUnit = GraphicsUnit.Millimeter;
                dpiX = g.DpiX;
                dpiY = g.DpiY;
                unit = Unit.Millimeter;
            }
            double width = barCodeSize.Width;
            double height = barCodeSize.Height;
            // The background covers the unrotated symbol, because the transform already handles
            // rotation and barCodeSize is stored swapped.
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
            {
                width = barCodeSize.Height;
                height = barCodeSize.Width;
            }
            g.FillRectangle(barCodeProp.BackColorBrush, 0, 0,
                (float)ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, width, dpiX, false),
                (float)ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, height, dpiY, false));
            DrawElements(g, unit, dpiX, dpiY);

            this.DrawDemoString(g, 0, 0, display);

            g.PageUnit = savePageUnit;
            g.Transform = transform;
            transform.Dispose();
        }

        /// <summary>
        /// シンボルの要素を描く。DrawSymbol が描画の単位と解像度を渡す。
        /// </summary>
        /// <param name="g">描画域</param>
        /// <param name="unit">描画の単位</param>
        /// <param name="dpiX">描画の X 方向の解像度</param>
        /// <param name="dpiY">描画の Y 方向の解像度</param>
        protected virtual void DrawElements(BarCodeGraphics g, Unit unit, double dpiX, double dpiY)
        {
        }

        /// <summary>
        /// サイズ計算の単位 (ピクセル単位では整数ドットで数えるためピクセル、それ以外はミリメートル) と、
        /// 90、270 度の回転では入れ替えた解像度
        /// </summary>
        /// <param name="dpiX">シンボルの横方向の解像度</param>
        /// <param name="dpiY">シンボルの縦方向の解像度</param>
        /// <returns>サイズ計算の単位</returns>
        protected Unit SizeUnit(out double dpiX, out double dpiY)
        {
            dpiX = barCodeProp.DpiX;
            dpiY = barCodeProp.DpiY;
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
            {
                dpiX = barCodeProp.DpiY;
                dpiY = barCodeProp.DpiX;
            }
            return (barCodeProp.Unit == Unit.Pixel) ? Unit.Pixel : Unit.Millimeter;
        }

        /// <summary>
        /// サイズ (mm) を保存する。90、270 度の回転では幅と高さを入れ替える。
        /// </summary>
        /// <returns>true:計算できた</returns>
        protected Boolean StoreSize(double sw, double sh)
        {
            // At 90 or 270 degrees a 40 by 10 symbol is stored as 10 by 40; both this object and
            // the properties get the new size.
            if (barCodeProp.Rotate == Rotate.Rotate90 || barCodeProp.Rotate == Rotate.Rotate270)
            {
                double temp = sw;
                sw = sh;
                sh = temp;
            }
            this.barCodeSize = new BarCodeSizeD(sw, sh);
            barCodeProp.BarCodeSize = this.barCodeSize;
            return true;
        }

        /// <summary>
        /// マトリックス (2 次元) コードの 1 モジュールの幅と余白 (ピクセル単位では整数ドット)
        /// </summary>
        /// <param name="unit">単位</param>
        /// <param name="dpi">解像度</param>
        /// <param name="defaultQuiet">Quiet が 0 のときの余白 (モジュール数)</param>
        /// <param name="qz">余白</param>
        /// <returns>モジュールの幅</returns>
        protected double MatrixModule(Unit unit, double dpi, double defaultQuiet, out double qz)
        {
            // InternalElement is the module width in millimetres; in pixel units a width under one
            // dot is raised to one.
            double w = ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeProp.InternalElement, dpi);
            if (unit == Unit.Pixel && (int)w == 0)
                w = 1;
            // With Quiet at zero the quiet zone is defaultQuiet modules wide; otherwise
            // InternalQuiet is converted to the same unit.
            qz = (barCodeProp.Quiet == 0d) ? w * defaultQuiet : ConvertUnits.InternalConvertUnit(Unit.Millimeter, unit, barCodeProp.InternalQuiet, dpi);
            return w;
        }

        /// <summary>
        /// マトリックスコード (barCodePattern に matrixPatternSize の行順で 1 モジュール 1 バイト) のサイズを計算する
        /// </summary>
        /// <param name="ratio">モジュールの高さと幅の比</param>
        /// <param name="defaultQuiet">Quiet が 0 のときの余白 (モジュール数)</param>
        /// <returns>true:計算できた</returns>
        protected Boolean CalcMatrixSize(double ratio, double defaultQuiet)
        {
            double dpiX, dpiY;
            Unit unit = SizeUnit(out dpiX, out dpiY);
            double qz, qzY;
            // Width and height are measured at their own axis resolutions, and ratio stretches the
            // module height. Example: 21 by 21 modules of 0.5 mm, ratio 1, defaultQuiet 4, Quiet 0
            // give a 2 mm quiet zone and 21 × 0.5 + 4 = 14.5 mm on each side.
            double w = MatrixModule(unit, dpiX, defaultQuiet, out qz);
            double h = MatrixModule(unit, dpiY, defaultQuiet, out qzY) * ratio;
            double sw = ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, matrixPatternSize.Width * w + qz * 2, dpiX);
            double sh = ConvertUnits.InternalConvertUnit(unit, Unit.Millimeter, matrixPatternSize.Height * h + qzY * 2, dpiY);
            return StoreSize(sw, sh);
        }

        /// <summary>
        /// マトリックスコードのモジュールを描く。各行の続く黒モジュールをまとめて塗る。
        /// </summary>
        /// <param name="g">描画域</param>
        /// <param name="unit">描画の単位</param>
        /// <param name="dpiX">描画の X 方向の解像度</param>
        /// <param name="dpiY">描画の Y 方向の解像度</param>
        /// <param name="ratio">モジュールの高さと幅の比</param>
        /// <param name="defaultQuiet">Quiet が 0 のときの余白 (モジュール数)</param>
        protected void DrawMatrix(BarCodeGraphics g, Unit unit, double dpiX, double dpiY, double ratio, double defaultQuiet)
        {
            double qz, qzY;
            double w = MatrixModule(unit, dpiX, defaultQuiet, out qz);
            double h = MatrixModule(unit, dpiY, defaultQuiet, out qzY) * ratio;
            // barCodePattern is read row by row, matrixPatternSize.Width bytes per row, and any
            // nonzero byte is a dark module. Each horizontal run becomes one rectangle: a row
            // 1,1,0,1 gives one rectangle two modules wide at column 0 and one a module wide at
            // column 3, both shifted by the quiet zone.
            for (int y = 0; y < matrixPatternSize.Height; y++)
            {
                int x = 0;
                while (x < matrixPatternSize.Width)
                {
                    int start = x;
                    while (x < matrixPatternSize.Width && barCodePattern[y * matrixPatternSize.Width + x] != 0)
                        x++;
                    if (x > start)
                        this.FillRectangle(g, qz + start * w, qzY + y * h, (x - start) * w, h, unit, dpiX, dpiY);
                    else
                        x++;
                }
            }
        }

        /// <summary>
        /// モジュール単位のパターン (Space、Bar、LongBar) を、続くバーをまとめて描く。
        /// </summary>
        /// <param name="g">描画域</param>
        /// <param name="w">モジュール幅</param>
        /// <param name="barHeight">バーの高さ</param>
        /// <param name="longBarHeight">ロングバーの高さ</param>
        protected void DrawModules(BarCodeGraphics g, double w, double barHeight, double longBarHeight, Unit unit, double dpiX, double dpiY)
        {
            // Runs of equal elements are merged, so a Bar next to a LongBar still makes two
            // rectangles. Example: Bar, Bar, Space, LongBar gives a 2w rectangle at 0 with
            // barHeight and a w rectangle at 3w with longBarHeight.
            int i = 0;
            while (i < patternSize)
            {
                byte element = barCodePattern[i];
                int start = i;
                while (i < patternSize && barCodePattern[i] == element)
                    i++;
                if (element != (byte)ElementType.Space)
                {
                    double height = (element == (byte)ElementType.LongBar) ? longBarHeight : barHeight;
                    this.FillRectangle(g, start * w, 0, (i - start) * w, height, unit, dpiX, dpiY);
                }
            }
        }
        #endregion
        protected const int RotateValue90 = 90;
        protected const int RotateValue180 = 180;
        protected const int RotateValue270 = 270;
    }

}
