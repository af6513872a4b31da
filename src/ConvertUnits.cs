/*
 * Converts lengths between pixels, millimetres, inches and points, and also from the GDI+ Display
 * and Document units. Every conversion passes through one private helper per source unit, which
 * scales by 25.4 mm, 72 pt or the given resolution per inch. Converting into pixels usually rounds
 * to a whole number by adding 0.51 and truncating. The InternalConvertUnit overloads can skip that
 * rounding for millimetre and point sources. An unknown or matching target unit returns the value
 * unchanged. A separate helper derives a line-spacing factor from a font's family metrics.
 */
using System.Drawing;

namespace JalvoRia.VBReport.BarCode
{
	/// <summary>
	/// グラフィックリソースの単位を変換する手段を提供
	/// </summary>
	internal class ConvertUnits
	{
		/// <summary>
		/// ピクセルを変換
		/// </summary>
		/// <param name="sourceResolution"></param>
		/// <param name="destinationResolution"></param>
		/// <param name="value"></param>
		public double ConvertPixel(double sourceResolution, double destinationResolution, double value)
		{
			// Goes through millimetres to rescale pixels between resolutions, and the second step
			// rounds. For example, 100 px at 96 DPI is 26.4583 mm, which is 312.5 px at 300 DPI,
			// and adding 0.51 then truncating gives 313.
			value = ConvertUnit(Unit.Pixel, Unit.Millimeter, value, sourceResolution);
			return ConvertUnit(Unit.Millimeter, Unit.Pixel, value, destinationResolution);
		}
		
		/// <summary>
		/// GraphicsUnitをUnitに変換
		/// </summary>
		/// <param name="sourceUnit"></param>
		/// <param name="destinationUnit"></param>
		/// <param name="value"></param>
		/// <param name="resolution"></param>
		public static double ConvertGraphicsUnit(GraphicsUnit sourceUnit, JalvoRia.VBReport.BarCode.Unit destinationUnit, double value, double resolution)
		{
			// Display is taken as 1/75 inch. GraphicsUnit values not listed, such as World,
			// return the value unchanged.
			switch (sourceUnit)
			{
				// These four cases share the helpers used by ConvertUnit, so a Millimeter, Inch or
				// Point source converted to Pixel is rounded to a whole number.
				case GraphicsUnit.Pixel: // ピクセル
					return ConvertFromPixel(destinationUnit, value, resolution);
				case GraphicsUnit.Millimeter: // ミリメータ
					return ConvertFromMillimeter(destinationUnit, value, resolution);
				case GraphicsUnit.Inch: // インチ
					return ConvertFromInch(destinationUnit, value, resolution);
				case GraphicsUnit.Point: // ポイント
					return ConvertFromPoint(destinationUnit, value, resolution);
				case GraphicsUnit.Display:
					return ConvertFromDisplay(destinationUnit, value, resolution);
				case GraphicsUnit.Document: // ドキュメント単位（1/300インチ）
					return ConvertFromDocument(destinationUnit,	value, resolution);
				default:
					return value;
			}
		}

		/// <summary>
		/// 単位を変換
		/// </summary>
		/// <param name="sourceUnit"></param>
		/// <param name="destinationUnit"></param>
		/// <param name="value"></param>
		/// <param name="resolution"></param>
		public static double ConvertUnit(JalvoRia.VBReport.BarCode.Unit sourceUnit, JalvoRia.VBReport.BarCode.Unit destinationUnit, double value, double resolution)
		{
			// When source and target are the same unit, the helper's default case returns the
			// value unchanged. A target of Pixel from a millimetre, inch or point source is always
			// rounded here.
			switch (sourceUnit)
			{
				case Unit.Pixel: // ピクセル
					return ConvertFromPixel(destinationUnit, value,	resolution);
				case Unit.Millimeter: // ミリメータ
					return ConvertFromMillimeter(destinationUnit, value, resolution);
				case Unit.Inch: // インチ
					return ConvertFromInch(destinationUnit, value, resolution);
				case Unit.Point: // ポイント
					return ConvertFromPoint(destinationUnit, value, resolution);
				default:
					return value;
			}
		}

		/// <summary>
		/// Passes true for reCalc, so the results match ConvertUnit exactly.
		/// </summary>
		public static double InternalConvertUnit(Unit	sourceUnit, Unit destinationUnit, double value, double resolution) 
		{
			switch (sourceUnit)
			{
				case Unit.Pixel: // ピクセル
					return ConvertFromPixel(destinationUnit, value, resolution);
				case Unit.Millimeter: // ミリメータ
					return ConvertFromMillimeter(destinationUnit, value, resolution, true);
				case Unit.Inch: // インチ
					return ConvertFromInch(destinationUnit, value, resolution);
				case Unit.Point: // ポイント
					return ConvertFromPoint(destinationUnit, value, resolution, true);
				default:
					return value;
			}
		}
		/// <summary>
		/// With reCalc false, millimetre and point sources keep fractional pixels: 10 mm at 300 DPI
		/// gives 118.11 instead of 118. An inch source still rounds, because ConvertFromInch has no
		/// reCalc option.
		/// </summary>
		public static double InternalConvertUnit(Unit	sourceUnit, Unit destinationUnit, double value, double resolution, bool reCalc) 
		{
			switch (sourceUnit)
			{
				case Unit.Pixel: // ピクセル
					return ConvertFromPixel(destinationUnit, value, resolution);
				case Unit.Millimeter: // ミリメータ
					return ConvertFromMillimeter(destinationUnit, value, resolution, reCalc);
				case Unit.Inch: // インチ
					return ConvertFromInch(destinationUnit, value, resolution);
				case Unit.Point: // ポイント
					return ConvertFromPoint(destinationUnit, value, resolution, reCalc);
				default:
					return value;
			}
		}

		/// <summary>
		/// Fontオブジェクトで指定された文字サイズから改行位置を導出する長さ設定用
		/// </summary>
		/// <param name="sourceFont"></param>
		public static double ConvertFromFontSize(Font sourceFont)
		{
			// Builds a separate family from the font's name to read its design metrics, and
			// disposes it right after to release the handle.
			FontFamily fnt = new FontFamily(sourceFont.Name);
			double em	= fnt.GetEmHeight(sourceFont.Style);
			double sp	= fnt.GetLineSpacing(sourceFont.Style);
			fnt.Dispose();
			// Line spacing divided by em height, both in design units, gives a factor that,
			// multiplied by the em size, yields the line height in the same unit. For example,
			// 2355 over 2048 is about 1.15.
			return sp / em;
		}

		/// <summary>
		/// 指定ユニットの値への変換（ピクセル）
		/// </summary>
		/// <param name="unit"></param>
		/// <param name="value"></param>
		/// <param name="resolution"></param>
		private static double ConvertFromPixel(Unit unit, double value, double resolution)
		{
			// Resolution is in dots per inch, and these results are never rounded. For example, 96
			// px at 96 DPI is 1 inch, 25.4 mm or 72 pt.
			switch (unit)
			{
				case Unit.Millimeter:
					return value * 25.4	/ resolution;
				case Unit.Inch: 
					return value / resolution;
				case Unit.Point:
					return value * 72 / resolution;
				default:
					return value;
			}
		}
		/// <summary>
		/// 指定ユニットの値への変換（ミリメータ）
		/// </summary>
		/// <param name="unit"></param>
		/// <param name="value"></param>
		/// <param name="resolution"></param>
		private static double ConvertFromMillimeter(Unit unit, double value,	double resolution)
		{
			switch (unit)
			{
				case Unit.Pixel:
					// Adding 0.51 and then truncating rounds a positive value up once its fraction
					// reaches 0.49. For example, 2.49 becomes 3, but 2.48 becomes 2.
					return (int)(value * resolution / 25.4	+ 0.51);
				case Unit.Inch:
					return value / 25.4;
				case Unit.Point:
					return value * 72 / 25.4;
				default:
					return value;
			}
		}
		private static double ConvertFromMillimeter(Unit unit, double value, double resolution,	bool reCalc)
		{
			switch (unit)
			{
				case Unit.Pixel:
					// reCalc chooses between a whole-pixel result and an exact fractional one.
					if (reCalc)
						return (int)(value * resolution / 25.4 + 0.51);
					else
						return value * resolution / 25.4;
				case Unit.Inch:
					return value / 25.4;
				case Unit.Point:
					return value * 72 / 25.4;
				default:
					return value;
			}
		}
		/// <summary>
		/// 指定ユニットの値への変換（インチ）
		/// </summary>
		/// <param name="unit"></param>
		/// <param name="value"></param>
		/// <param name="resolution"></param>
		private static double ConvertFromInch(Unit unit, double value, double resolution)
		{
			switch (unit)
			{
				case Unit.Pixel:
					// For example, 0.5 inch at 96 DPI is 48 plus 0.51, which truncates to 48.
					return (int)(value * resolution	+ 0.51);
				case Unit.Millimeter:
					return value * 25.4;
				case Unit.Point:
					return value * 72;
				default:
					return value;
			}
		}

		/// <summary>
		/// 指定ユニットの値への変換（ポイント）
		/// </summary>
		/// <param name="unit"></param>
		/// <param name="value"></param>
		/// <param name="resolution"></param>
		private static double ConvertFromPoint(Unit unit, double value, double resolution)
		{
			switch (unit)
			{
				case Unit.Pixel:
					// For example, 10 pt at 96 DPI is 13.33 plus 0.51, which truncates to 13.
					return (int)(value * resolution / 72 + 0.51);
				case Unit.Millimeter:
					return value * 25.4 / 72;
				case Unit.Inch:
					return value / 72;
				default:
					return value;
			}
		}
		private static double ConvertFromPoint(Unit unit, double value, double resolution, bool reCalc)
		{
			switch (unit)
			{
				case Unit.Pixel:
					// Without recalculation the exact value is kept, so 10 pt at 96 DPI stays
					// 13.33.
					if (reCalc)
						return (int)(value * resolution / 72 + 0.51);
					else
						return value * resolution / 72;
				case Unit.Millimeter:
					return value * 25.4 / 72;
				case Unit.Inch:
					return value / 72;
				default:
					return value;
			}
		}

		/// <summary>
		/// 指定ユニットの値への変換（ディスプレイ単位）
		/// </summary>
		/// <param name="unit"></param>
		/// <param name="value"></param>
		/// <param name="resolution"></param>
		private static double ConvertFromDisplay(Unit unit,	double value, double resolution)
		{
			switch (unit)
			{
				case Unit.Pixel:
					// For example, 75 Display units at 96 DPI is one inch, which gives 96 pixels
					// after rounding.
					return (int)(value * resolution / 75 + 0.51);
				case Unit.Millimeter:
					return value * 25.4 / 75;
				case Unit.Inch:
					return value / 75;
				case Unit.Point:
					return value * 72 / 75;
				default:
					return value;
			}
		}

		/// <summary>
		/// 指定ユニットの値への変換（ドキュメント単位）
		/// </summary>
		/// <param name="unit"></param>
		/// <param name="value"></param>
		/// <param name="resolution"></param>
		private static double ConvertFromDocument(Unit unit, double value, double resolution)
		{
			switch (unit)
			{
				case Unit.Pixel:
					// For example, 300 Document units at 96 DPI is one inch, which gives 96 pixels
					// after rounding.
					return (int)(value * resolution / 300 + 0.51);
				case Unit.Millimeter:
					return value * 25.4 / 300;
				case Unit.Inch:
					return value / 300;
				case Unit.Point:
					return value * 72 / 300;
				default:
					return value;
			}
		}
	}
}
