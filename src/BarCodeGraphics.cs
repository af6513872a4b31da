/*
 * Wraps either a GDI+ Graphics or an SvgGraphics so that barcode drawing code can issue the same
 * calls to either output. Each drawing call, property setter and getter switches on graphicsMode
 * and forwards to the matching target. The emf and Graphics modes both go to the GDI+ object, and
 * SVG goes to the SVG object. In any other mode, drawing and setting do nothing, and getters
 * return fixed fallbacks. The mode is fixed by the constructor or by the write-only GraphicsMode
 * property, and SetGraphics can swap a target later without changing the mode.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace JalvoRia.VBReport.BarCode
{
	public class BarCodeGraphics
	{
		/// <summary>
		/// Each call uses only the field selected by graphicsMode, so the other field may stay
		/// null.
		/// </summary>
		private Graphics		graphics;
		private SvgGraphics		svgGraphics;

		private GraphicsMode	graphicsMode;

		public BarCodeGraphics(Graphics g)
		{
			SetGraphics(g);
			graphicsMode = GraphicsMode.Graphics;
		}
		public BarCodeGraphics(SvgGraphics g)
		{
			SetGraphics(g);
			graphicsMode = GraphicsMode.SVG;
		}
		/// <summary>
		/// Stores both targets and sets the mode through the property. The target that gm selects
		/// must be non-null before any drawing call, or the forwarded call dereferences null.
		/// </summary>
		public BarCodeGraphics(Graphics g, SvgGraphics sg, GraphicsMode gm)
		{
			SetGraphics(g);
			SetGraphics(sg);
			this.GraphicsMode = gm;
		}

		/// <summary>
		/// Replaces the target without touching the mode, so the new object is used only while the
		/// mode already routes calls to it.
		/// </summary>
		public void SetGraphics(Graphics g) 
		{
			graphics	= g;
		}
		public void SetGraphics(SvgGraphics g) 
		{
			svgGraphics	= g;
		}

		/// <summary>
		/// The property is write-only, so callers that need the current mode must track it
		/// themselves.
		/// </summary>
		public GraphicsMode GraphicsMode {
			set
			{
				graphicsMode	= value;
			}
		}
		public void FillRectangle(Brush brush, RectangleF rc)
		{
			switch (graphicsMode)
			{
				case GraphicsMode.emf:
				case GraphicsMode.Graphics:
					graphics.FillRectangle(brush, rc);
					break;
				case GraphicsMode.SVG:
					svgGraphics.FillRectangle(brush, rc);
					break;
				default:
					break;
			}
		}

		public void FillRectangle(Brush brush, float x, float y, float width, float height)
		{
			switch (graphicsMode)
			{
				case GraphicsMode.emf:
				case GraphicsMode.Graphics:
					graphics.FillRectangle(brush, x, y, width, height);
					break;
				case GraphicsMode.SVG:
					svgGraphics.FillRectangle(brush, x, y, width, height);
					break;
				default:
					break;
			}
		}

		public TextRenderingHint TextRenderingHint
		{
			set
			{
				switch (graphicsMode)
				{
					case GraphicsMode.emf:
					case GraphicsMode.Graphics:
						graphics.TextRenderingHint	= value;
						break;
					case GraphicsMode.SVG:
						svgGraphics.TextRenderingHint	= value;
						break;
					default:
						break;
				}
			}
		}

		public Matrix Transform
		{
			// In an unlisted mode this returns null, so code that saves and later restores the
			// transform gets null back.
			get
			{
				switch (graphicsMode)
				{
					case GraphicsMode.emf:
					case GraphicsMode.Graphics:
						return graphics.Transform;
					case GraphicsMode.SVG:
						return svgGraphics.Transform;
					default:
						break;
				}
				return null;
			}
			set
			{
				switch (graphicsMode)
				{
					case GraphicsMode.emf:
					case GraphicsMode.Graphics:
						graphics.Transform	= value;
						break;
					case GraphicsMode.SVG:
						svgGraphics.Transform	= value;
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Only SvgGraphics receives the angle. In Graphics and emf modes the value is discarded.
		/// </summary>
		public float Angle
		{
			set
			{
				switch (graphicsMode)
				{
					case GraphicsMode.SVG:
						svgGraphics.Angle	= value;
						break;
					default:
						break;
				}
			}
		}

		public GraphicsUnit PageUnit
		{
			// Falls back to Pixel in unlisted modes, matching the 96 DPI fallback below.
			get
			{
				switch (graphicsMode)
				{
					case GraphicsMode.emf:
					case GraphicsMode.Graphics:
						return graphics.PageUnit;
					case GraphicsMode.SVG:
						return svgGraphics.PageUnit;
					default:
						return GraphicsUnit.Pixel;
				}
			}
			set
			{
				switch (graphicsMode)
				{
					case GraphicsMode.emf:
					case GraphicsMode.Graphics:
						graphics.PageUnit	= value;
						break;
					case GraphicsMode.SVG:
						svgGraphics.PageUnit	= value;
						break;
					default:
						break;
				}
			}
		}

		public double DpiX
		{
			// The GDI+ and SVG resolutions are widened to double. Any other mode reports 96.
			get
			{
				switch (graphicsMode)
				{
					case GraphicsMode.emf:
					case GraphicsMode.Graphics:
						return graphics.DpiX;
					case GraphicsMode.SVG:
						return svgGraphics.DpiX;
					default:
						return 96;
				}
			}
		}
		public double DpiY
		{
			get
			{
				switch (graphicsMode)
				{
					case GraphicsMode.emf:
					case GraphicsMode.Graphics:
						return graphics.DpiY;
					case GraphicsMode.SVG:
						return svgGraphics.DpiY;
					default:
						return 96;
				}
			}
		}

		public void DrawString(string s, Font font, Brush brush, PointF pt)
		{
			switch (graphicsMode)
			{
				case GraphicsMode.emf:
				case GraphicsMode.Graphics:
					graphics.DrawString(s, font, brush, pt);
					break;
				case GraphicsMode.SVG:
					svgGraphics.DrawString(s, font, brush, pt);
					break;
				default:
					break;
			}
		}
	}
}
