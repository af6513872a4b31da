/*
 * Records drawing calls as SVG elements. FillRectangle and DrawString each append one rect or text
 * element to a buffer, and ToString wraps that buffer in an svg root. The root's size is taken
 * from the furthest transformed point seen so far. Every coordinate passes through DeviceMatrix,
 * which combines the current Transform with a millimetre-to-pixel scale, so PageUnit, Transform
 * and Angle must be set before the calls they should affect.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Globalization;
using System.Text;

namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// バーコードを SVG 文書として描画する描画域です。座標は PageUnit と解像度 (DpiX、DpiY) で
    /// ピクセルに換算し、Transform を適用して出力します。
    /// </summary>
    public class SvgGraphics
    {
        /// <summary>
        /// Elements accumulate in call order and the buffer is never cleared, so repeated ToString
        /// calls include everything drawn so far.
        /// </summary>
        private readonly StringBuilder body = new StringBuilder();
        private Matrix transform = new Matrix();
        private float angle;
        /// <summary>
        /// right and bottom start at 0 and only grow, giving the document's pixel extent.
        /// </summary>
        private double right;
        private double bottom;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dpiX">X 軸方向の解像度</param>
        /// <param name="dpiY">Y 軸方向の解像度</param>
        public SvgGraphics(double dpiX, double dpiY)
        {
            DpiX = dpiX;
            DpiY = dpiY;
            PageUnit = GraphicsUnit.Pixel;
        }

        /// <summary>
        /// X 軸方向の解像度を取得します。
        /// </summary>
        public double DpiX { get; private set; }

        /// <summary>
        /// Y 軸方向の解像度を取得します。
        /// </summary>
        public double DpiY { get; private set; }

        /// <summary>
        /// 座標の単位 (Pixel または Millimeter) を設定、取得します。
        /// </summary>
        public GraphicsUnit PageUnit { get; set; }

        /// <summary>
        /// 文字のレンダリング品質を設定します。(SVG では文字の描画に影響しません)
        /// </summary>
        public TextRenderingHint TextRenderingHint { get; set; }

        /// <summary>
        /// 以降の描画に適用する変換行列を設定、取得します。
        /// </summary>
        public Matrix Transform
        {
            // Cloning in both directions keeps a private copy, so later changes to a matrix the
            // caller holds do not alter drawing here.
            get { return transform.Clone(); }
            set { transform = value.Clone(); }
        }

        /// <summary>
        /// DrawString の文字の回転角度を設定します。
        /// </summary>
        public float Angle
        {
            set { angle = value; }
        }

        /// <summary>
        /// 四角形を塗りつぶします。
        /// </summary>
        public void FillRectangle(Brush brush, RectangleF rect)
        {
            FillRectangle(brush, rect.X, rect.Y, rect.Width, rect.Height);
        }

        /// <summary>
        /// 四角形を塗りつぶします。
        /// </summary>
        public void FillRectangle(Brush brush, float x, float y, float width, float height)
        {
            Matrix m = DeviceMatrix();
            // Only these two opposite corners feed the extent.
            PointF[] corners = { new PointF(x, y), new PointF(x + width, y + height) };
            m.TransformPoints(corners);
            foreach (PointF p in corners)
            {
                right = Math.Max(right, p.X);
                bottom = Math.Max(bottom, p.Y);
            }
            float[] e = m.Elements;
            // The rect keeps its page-unit geometry and carries the whole device matrix in its
            // transform attribute; InvariantCulture writes decimals with '.' in every locale.
            body.AppendFormat(CultureInfo.InvariantCulture,
                "<rect x=\"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" fill=\"{4}\" transform=\"matrix({5} {6} {7} {8} {9} {10})\"/>\n",
                x, y, width, height, ColorOf(brush), e[0], e[1], e[2], e[3], e[4], e[5]);
        }

        /// <summary>
        /// 文字列を描画します。point は文字列の左上の位置です。
        /// </summary>
        public void DrawString(string s, Font font, Brush brush, PointF point)
        {
            PointF[] p = { point };
            // Only the anchor is transformed, so the text is rotated by Angle rather than by the
            // matrix, and its size is points × DpiY / 72, e.g. 9 pt at 96 dpi gives 12.
            DeviceMatrix().TransformPoints(p);
            body.AppendFormat(CultureInfo.InvariantCulture,
                "<text x=\"0\" y=\"0\" font-family=\"{0}\" font-size=\"{1}\" fill=\"{2}\" dominant-baseline=\"hanging\" transform=\"translate({3} {4}) rotate({5})\">{6}</text>\n",
                font.Name, font.SizeInPoints * DpiY / 72, ColorOf(brush), p[0].X, p[0].Y, angle, System.Security.SecurityElement.Escape(s));
        }

        /// <summary>
        /// 描画した内容を SVG 文書として返します。大きさは描画した範囲 (ピクセル) です。
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture,
                "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}\" height=\"{1}\">\n{2}</svg>\n", right, bottom, body);
        }

        /// <summary>
        /// 変換行列に単位の換算を加えた、ピクセルへの変換行列
        /// </summary>
        private Matrix DeviceMatrix()
        {
            Matrix m = transform.Clone();
            if (PageUnit == GraphicsUnit.Millimeter)
            {
                // Append applies the scale after the transform; at 300 dpi one millimetre becomes
                // 300 / 25.4 ≈ 11.81 pixels.
                m.Scale((float)(DpiX / 25.4), (float)(DpiY / 25.4), MatrixOrder.Append);
            }
            return m;
        }

        private static string ColorOf(Brush brush)
        {
            // Non-solid brushes fall back to black, and alpha is dropped, e.g. Color.Red gives
            // #FF0000.
            Color c = brush is SolidBrush ? ((SolidBrush)brush).Color : Color.Black;
            return string.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B);
        }
    }
}
