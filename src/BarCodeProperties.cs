/*
 * Holds the settings for drawing one barcode and checks most assignments. A refused value leaves
 * the field as it was and records a code in ErrorNo, which each checking setter first resets to
 * NoError. Lengths such as Element and BarHeight are stored in the current Unit. The Internal*
 * properties turn them into millimetres with the dpi of the axis they lie on after rotation.
 * Changing Unit, DpiX or DpiY, or turning between upright and sideways, re-expresses the stored
 * lengths so that their millimetre size is kept. The object owns a font and two brushes, which are
 * replaced on assignment and released by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;


namespace JalvoRia.VBReport.BarCode
{
	internal class BarCodeProperties
	{
		/// <summary>
		/// Holds the private copy made by the BinaryValue setter; the getter hands out this array
		/// itself, so a caller that changes it changes the stored value.
		/// </summary>
		private byte[] byteValue;

		private Unit unit;
		private double point;
		private double point2;
		private Rotate rotate;

		/// <summary>
		/// Zoom and point are kept in step, with point being zoom divided by 10, so the default 80
		/// gives 8.
		/// </summary>
		private int zoom = 80;
		private double dpiX = 96;
		private double dpiY = 96;

		private int blackRatio = 100;
		private double barHeight;
		private double barWidth;
		private bool showMessage = true;
		private bool checkCharMode = true;
		private MessageAlign messageAlign = MessageAlign.Center;
		private bool flatHeight;
		private bool showBearer = true;
		/// <summary>
		/// The unit and dpi conversions skip any of these length fields that is zero, so a zero
		/// stays zero.
		/// </summary>
		private double element;
		private double quiet;
		private double barRatio = 2;
		private double charGap;
		private double charSize;
		private char startChar = 'a';
		private char stopChar = 'a';
		private string stringValue = "1234567890";
		private string internalValue = "1234567890";
		private BarCodeType barCodeType;

		private CheckPattern checkPattern;
		private Codeset codeSet;
		private int blackBarRevision;
		private int whiteBarRevision;

		private PDFModel pdfModel;
		private int pdfColumn;
		private int pdfRow;
		private int pdfLevel;
		private bool pdfInitialSymbol;
		private double pdfRatio = 7.5;

		private QRModel qrModel = QRModel.Model1;

		private QRVersion qrVersion;
		private QRVersion internalQRVersion;
		private QRLevel qrLevel = QRLevel.LevelM;
		private QRMask qrMask;
		private QRConnect qrConnect;
		private int qrSymbolNumber;
		private byte qrEscapeCode;

		/// <summary>
		/// Result of the most recent setter that checks its input; setters without checks leave it
		/// unchanged.
		/// </summary>
		private ErrorNo errorNo;

		private BarCodeSizeD barCodeSize;

		private double printPosX;
		private double printPosY;
		private Color barColor = Color.Black;
		private Color backColor = Color.White;
		private SolidBrush brBarColor;
		private SolidBrush brBackColor;
		private Font font;
		private TextRenderingHint textRenderingHint;


		public BarCodeProperties()
		{
			point = zoom / 10.0;

			// Set straight into the field in the field's initial unit, with no conversion or range
			// check.
			element = 2;

			// The size is 2.4 mm scaled by zoom (1.92 mm at the default 80), converted to points
			// at dpiY and truncated to whole points. Later Zoom changes do not resize this font.
			font = new Font("ＭＳ ゴシック", (int)ConvertUnits.ConvertUnit(Unit.Millimeter, Unit.Point, 2.4 * zoom / 100, dpiY));

			brBarColor = new SolidBrush(barColor);
			brBackColor = new SolidBrush(backColor);
		}


		public string Value
		{
			get
			{
				return stringValue;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				// Null or empty text is refused with ErrorNo.Value, and the previous text stays.
				if (string.IsNullOrEmpty(value))
				{
					errorNo = ErrorNo.Value;
					return;
				}

				stringValue = value;
			}
		}


		public string InternalValue
		{
			get
			{
				return internalValue;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (string.IsNullOrEmpty(value))
				{
					errorNo = ErrorNo.Value;
					return;
				}

				internalValue = value;
			}
		}


		public byte[] BinaryValue
		{
			get
			{
				return byteValue;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value == null || value.Length == 0)
				{
					errorNo = ErrorNo.Value;
					return;
				}

				// Copies the input so that later changes to the caller's array do not reach the
				// stored value.
				byteValue = new byte[value.Length];
				value.CopyTo(byteValue, 0);
			}
		}


		public BarCodeType Type
		{
			get
			{
				return barCodeType;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < BarCodeType.JAN13 || value > BarCodeType.PDF417)
				{
					errorNo = ErrorNo.Type;
					return;
				}

				barCodeType = value;
			}
		}


		/// <summary>
		/// Same as Type except that the accepted range ends at GS1Fixed instead of PDF417.
		/// </summary>
		public BarCodeType _Type
		{
			get
			{
				return barCodeType;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < BarCodeType.JAN13 || value > BarCodeType.GS1Fixed)
				{
					errorNo = ErrorNo.Type;
					return;
				}

				barCodeType = value;
			}
		}


		public Unit Unit
		{
			get
			{
				return unit;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < Unit.Pixel || value > Unit.Point)
				{
					errorNo = ErrorNo.Unit;
					return;
				}

				// Horizontal lengths use the dpi of the axis they run along: dpiX when upright,
				// dpiY when turned 90 or 270.
				var dpi = dpiX;
				if (rotate == Rotate.Rotate90 || rotate == Rotate.Rotate270)
					dpi = dpiY;

				// Each nonzero length is converted from the old unit, still held in the unit
				// field, to the new one.
				if (element != 0)
					element = ConvertUnits.ConvertUnit(unit, value, Element, dpi);
				if (charGap != 0)
					charGap = ConvertUnits.ConvertUnit(unit, value, CharGap, dpi);
				if (quiet != 0)
					quiet = ConvertUnits.ConvertUnit(unit, value, Quiet, dpi);
				if (barWidth != 0)
					barWidth = ConvertUnits.ConvertUnit(unit, value, BarWidth, dpi);

				// Bar height and character size run across the bars, so the axes are the other way
				// round.
				dpi = dpiY;
				if (rotate == Rotate.Rotate90 || rotate == Rotate.Rotate270)
					dpi = dpiX;

				if (barHeight != 0)
					barHeight = ConvertUnits.ConvertUnit(unit, value, BarHeight, dpi);
				if (charSize != 0)
					charSize = ConvertUnits.ConvertUnit(unit, value, CharSize, dpi);

				// The unit is assigned before the values go back through the public setters. In
				// Pixel each value is then truncated to a whole number, for example 7.56 becomes
				// 7, and range-checked. ErrorNo ends up holding the CharSize setter's result.
				unit = value;
				Element = element;
				CharGap = charGap;
				Quiet = quiet;
				BarWidth = barWidth;
				BarHeight = barHeight;
				CharSize = charSize;
			}
		}

		/// <summary>
		/// Performs the same conversion as Unit, step for step.
		/// </summary>
		public Unit _Unit
		{
			get
			{
				return unit;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < Unit.Pixel || value > Unit.Point)
				{
					errorNo = ErrorNo.Unit;
					return;
				}

				var dpi = dpiX;
				if (rotate == Rotate.Rotate90 || rotate == Rotate.Rotate270)
					dpi = dpiY;

				if (element != 0)
					element = ConvertUnits.ConvertUnit(unit, value, Element, dpi);
				if (charGap != 0)
					charGap = ConvertUnits.ConvertUnit(unit, value, CharGap, dpi);
				if (quiet != 0)
					quiet = ConvertUnits.ConvertUnit(unit, value, Quiet, dpi);
				if (barWidth != 0)
					barWidth = ConvertUnits.ConvertUnit(unit, value, BarWidth, dpi);

				dpi = dpiY;
				if (rotate == Rotate.Rotate90 || rotate == Rotate.Rotate270)
					dpi = dpiX;

				if (barHeight != 0)
					barHeight = ConvertUnits.ConvertUnit(unit, value, BarHeight, dpi);
				if (charSize != 0)
					charSize = ConvertUnits.ConvertUnit(unit, value, CharSize, dpi);

				unit = value;
				Element = element;
				CharGap = charGap;
				Quiet = quiet;
				BarWidth = barWidth;
				BarHeight = barHeight;
				CharSize = charSize;
			}
		}


		public int Zoom
		{
			get
			{
				return zoom;
			}

			set
			{
				zoom = value;
				point = zoom / 10.0;
			}
		}


		public double Point
		{
			get
			{
				return point;
			}

			// Zoom is truncated from point times ten. For example, 8.25 gives 82 while Point keeps
			// 8.25, so the two can stop matching exactly.
			set
			{
				point = value;
				zoom = (int)(point * 10);
			}
		}


		public double Point2
		{
			get
			{
				return point2;
			}
			set
			{
				point2 = value;
			}
		}


		public Rotate Rotate
		{
			get
			{
				return rotate;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < Rotate.Rotate0 || value > Rotate.Rotate270)
				{
					errorNo = ErrorNo.Rotate;
					return;
				}

				// When the axes swap, the DpiX and DpiY setters carry each size over to the other
				// axis' dpi, so that its physical size stays the same.
				if ((rotate == Rotate.Rotate90 || rotate == Rotate.Rotate270) != (value == Rotate.Rotate90 || value == Rotate.Rotate270))
				{
					// rotate still holds the old orientation here, so both setters assign lengths
					// to axes as before the turn, and each reads the old dpi of its own axis.
					double x = dpiX, y = dpiY;
					DpiX = y;
					DpiY = x;
					// The setters stored the swapped values, so both fields are put back; dpiX and
					// dpiY keep describing the output device, and only the lengths change.
					dpiX = x;
					dpiY = y;
				}

				// Assigned last so that the conversions above still see the old orientation.
				rotate = value;
			}
		}


		public double DpiX
		{
			get
			{
				return dpiX;
			}

			// Accepts values above 0 up to 32767. When upright the X axis carries the horizontal
			// lengths; when turned 90 or 270 it carries bar height and character size. Each
			// nonzero length is taken in millimetres at the old dpiX and re-expressed at the new
			// value.
			set
			{
				errorNo = ErrorNo.NoError;

				if (value <= 0 || value > 32767)
				{
					errorNo = ErrorNo.DpiX;
					return;
				}

				if (rotate == Rotate.Rotate0 || rotate == Rotate.Rotate180)
				{
					if (element != 0)
					{
						Element = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalElement, value);
					}
					if (charGap != 0)
					{
						CharGap = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalCharGap, value);
					}
					if (quiet != 0)
					{
						Quiet = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalQuiet, value);
					}
					if (barWidth != 0)
					{
						BarWidth = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalBarWidth, value);
					}
				}
				else
				{
					if (barHeight != 0)
					{
						BarHeight = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalBarHeight, value);
					}
					if (charSize != 0)
					{
						CharSize = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalCharSize, value);
					}
				}

				// Assigned last because the Internal* getters above must still read the old dpiX.
				dpiX = value;
			}
		}


		public double DpiY
		{
			get
			{
				return dpiY;
			}

			// Mirror of DpiX: when upright the Y axis carries bar height and character size, and
			// when sideways it carries the horizontal lengths.
			set
			{
				errorNo = ErrorNo.NoError;

				if (value <= 0 || value > 32767)
				{
					errorNo = ErrorNo.DpiY;
					return;
				}

				if (rotate == Rotate.Rotate0 || rotate == Rotate.Rotate180)
				{
					if (barHeight != 0)
					{
						BarHeight = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalBarHeight, value);
					}
					if (charSize != 0)
					{
						CharSize = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalCharSize, value);
					}
				}
				else
				{
					if (element != 0)
					{
						Element = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalElement, value);
					}
					if (charGap != 0)
					{
						CharGap = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalCharGap, value);
					}
					if (quiet != 0)
					{
						Quiet = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalQuiet, value);
					}
					if (barWidth != 0)
					{
						BarWidth = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, InternalBarWidth, value);
					}
				}

				dpiY = value;
			}
		}


		public int BlackRatio
		{
			get
			{
				return blackRatio;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < 50 || value > 150)
				{
					errorNo = ErrorNo.BlackRatio;
					return;
				}

				blackRatio = value;
			}
		}


		public double BarHeight
		{
			get
			{
				return barHeight;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				// The range is checked before Pixel truncation, so 0.5 in Pixel passes and is
				// stored as 0. Zero itself is allowed.
				if (value < 0 || value > 32767)
				{
					errorNo = ErrorNo.BarHeight;
					return;
				}

				barHeight = (unit == Unit.Pixel) ? (int)value : value;
			}
		}


		/// <summary>
		/// Bar height runs across the bars, so this uses dpiY when upright and dpiX when turned 90
		/// or 270.
		/// </summary>
		internal double InternalBarHeight
		{
			get
			{
				var dpi = dpiY;
				if (rotate == Rotate.Rotate90 || rotate == Rotate.Rotate270)
					dpi = dpiX;

				return ConvertUnits.ConvertUnit(unit, Unit.Millimeter, barHeight, dpi);
			}
		}


		public double BarWidth
		{
			get
			{
				return barWidth;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < 0 || value > 32767)
				{
					errorNo = ErrorNo.BarWidth;
					return;
				}

				barWidth = (unit == Unit.Pixel) ? (int)value : value;
			}
		}


		/// <summary>
		/// Returns bar width in millimetres, using the dpi of the horizontal axis after rotation.
		/// </summary>
		internal double InternalBarWidth
		{
			get
			{
				var dpi = dpiX;
				if (rotate == Rotate.Rotate90 || rotate == Rotate.Rotate270)
					dpi = dpiY;

				return ConvertUnits.ConvertUnit(unit, Unit.Millimeter, barWidth, dpi);
			}
		}


		public bool CheckCharMode
		{
			get
			{
				return checkCharMode;
			}

			set
			{
				checkCharMode = value;
			}
		}


		public bool ShowMessage
		{
			get
			{
				return showMessage;
			}

			set
			{
				showMessage = value;
			}
		}


		public MessageAlign MessageAlign
		{
			get
			{
				return messageAlign;
			}

			set
			{
				messageAlign = value;
			}
		}


		public bool FlatHeight
		{
			get
			{
				return flatHeight;
			}

			set
			{
				flatHeight = value;
			}
		}


		public bool ShowBearer
		{
			get
			{
				return showBearer;
			}

			set
			{
				showBearer = value;
			}
		}


		public double Element
		{
			get
			{
				return element;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				// Unlike the other lengths, truncation comes before the check, so in Pixel 0.9
				// becomes 0 and is refused. Zero is therefore never stored through this setter.
				if (unit == Unit.Pixel)
					value = (int)value;
				if (value <= 0 || value > 32767)
				{
					errorNo = ErrorNo.Element;
					return;
				}

				element = value;
			}
		}


		/// <summary>
		/// Millimetre size of the narrow element, measured along dpiX when upright or dpiY when
		/// sideways; BarRatio compares it with 0.508.
		/// </summary>
		internal double InternalElement
		{
			get
			{
				var dpi = dpiX;
				if (rotate == Rotate.Rotate90 || rotate == Rotate.Rotate270)
					dpi = dpiY;

				return ConvertUnits.ConvertUnit(unit, Unit.Millimeter, element, dpi);
			}
		}


		public double Quiet
		{
			get
			{
				return quiet;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < 0 || value > 32767)
				{
					errorNo = ErrorNo.Quiet;
					return;
				}

				quiet = (unit == Unit.Pixel) ? (int)value : value;
			}
		}


		internal double InternalQuiet
		{
			get
			{
				var dpi = dpiX;
				if (rotate == Rotate.Rotate90 || rotate == Rotate.Rotate270)
					dpi = dpiY;

				return ConvertUnits.ConvertUnit(unit, Unit.Millimeter, quiet, dpi);
			}
		}


		public double BarRatio
		{
			get
			{
				return barRatio;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < 2 || value > 3)
				{
					errorNo = ErrorNo.BarRatio;
					return;
				}

				// Ratios below 2.2 are raised to 2.2 while the element is under 0.508 mm. For
				// example, 2.0 with a 0.4 mm element is stored as 2.2, but with 0.6 mm it stays
				// 2.0. The test runs only here, so later Element, Unit or dpi changes do not
				// revisit the ratio.
				if (value < 2.2 && InternalElement < 0.508)
				{
					barRatio = 2.2;
					return;
				}

				barRatio = value;
			}
		}


		public double CharGap
		{
			get
			{
				return charGap;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < 0 || value > 32767)
				{
					errorNo = ErrorNo.CharGap;
					return;
				}

				charGap = (unit == Unit.Pixel) ? (int)value : value;
			}
		}


		internal double InternalCharGap
		{
			get
			{
				var dpi = dpiX;
				if (rotate == Rotate.Rotate90 || rotate == Rotate.Rotate270)
					dpi = dpiY;

				return ConvertUnits.ConvertUnit(unit, Unit.Millimeter, charGap, dpi);
			}
		}


		public double CharSize
		{
			get
			{
				return charSize;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < 0 || value > 32767)
				{
					errorNo = ErrorNo.CharSize;
					return;
				}

				charSize = (unit == Unit.Pixel) ? (int)value : value;
			}
		}


		internal double InternalCharSize
		{
			get
			{
				var dpi = dpiY;
				if (rotate == Rotate.Rotate90 || rotate == Rotate.Rotate270)
					dpi = dpiX;

				return ConvertUnits.ConvertUnit(unit, Unit.Millimeter, charSize, dpi);
			}
		}


		public char StartChar
		{
			get
			{
				return startChar;
			}

			set
			{
				// Any character outside the twelve listed is replaced by 'a' without touching
				// ErrorNo, so an invalid value goes unreported.
				startChar = 'a';
				if (value == 'a' || value == 'b' || value == 'c' || value == 'd' ||
					value == 'A' || value == 'B' || value == 'C' || value == 'D' ||
					value == 't' || value == 'n' || value == '*' || value == 'e')
				{
					startChar = value;
				}
			}
		}


		public char StopChar
		{
			get
			{
				return stopChar;
			}

			set
			{
				// Same fallback to 'a' as StartChar.
				stopChar = 'a';
				if (value == 'a' || value == 'b' || value == 'c' || value == 'd' ||
					value == 'A' || value == 'B' || value == 'C' || value == 'D' ||
					value == 't' || value == 'n' || value == '*' || value == 'e')
				{
					stopChar = value;
				}
			}
		}


		public CheckPattern CheckPattern
		{
			get
			{
				return checkPattern;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < CheckPattern.Modulus16 || value > CheckPattern.Runes)
				{
					errorNo = ErrorNo.CheckPattern;
					return;
				}

				checkPattern = value;
			}
		}


		public Codeset Codeset
		{
			get
			{
				return codeSet;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < Codeset.Auto || value > Codeset.C)
				{
					errorNo = ErrorNo.CodeSet;
					return;
				}

				codeSet = value;
			}
		}


		public int BlackBarRevision
		{
			get
			{
				return blackBarRevision;
			}

			set
			{
				blackBarRevision = value;
			}
		}


		public int WhiteBarRevision
		{
			get
			{
				return whiteBarRevision;
			}

			set
			{
				whiteBarRevision = value;
			}
		}


		public QRModel QRModel
		{
			get
			{
				return qrModel;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < QRModel.Model1 || value > QRModel.Model2)
				{
					errorNo = ErrorNo.QRModel;
					return;
				}

				// Model1 allows versions only up to Version14. Because Model1 is the default,
				// QRModel must be switched to Model2 before a higher QRVersion is accepted.
				if (value == QRModel.Model1 && qrVersion > QRVersion.Version14)
				{
					errorNo = ErrorNo.QRModel;
					return;
				}
				qrModel = value;
			}
		}


		public QRVersion QRVersion
		{
			get
			{
				return qrVersion;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < QRVersion.VersionAuto || value > QRVersion.Version40)
				{
					errorNo = ErrorNo.QRVersion;
					return;
				}

				// Mirror of the check in QRModel, so each of the two setters rejects a combination
				// the other has already allowed.
				if (qrModel == QRModel.Model1 && value > QRVersion.Version14)
				{
					errorNo = ErrorNo.QRVersion;
					return;
				}

				qrVersion = value;
			}
		}


		public QRVersion InternalQRVersion
		{
			get
			{
				return internalQRVersion;
			}

			// Stored without any check and kept apart from QRVersion.
			set
			{
				internalQRVersion = value;
			}
		}


		public QRLevel QRLevel
		{
			get
			{
				return qrLevel;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < QRLevel.LevelL || value > QRLevel.LevelH)
				{
					errorNo = ErrorNo.QRLevel;
					return;
				}

				qrLevel = value;
			}
		}


		public QRMask QRMask
		{
			get
			{
				return qrMask;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < QRMask.MaskAuto || value > QRMask.Mask7)
				{
					errorNo = ErrorNo.QRMask;
					return;
				}

				qrMask = value;
			}
		}


		public QRConnect QRConnect
		{
			get
			{
				return qrConnect;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < QRConnect.NotConnect || value > QRConnect.ConnectAuto)
				{
					errorNo = ErrorNo.QRConnect;
					return;
				}

				qrConnect = value;
			}
		}


		public int QRSymbolNumber
		{
			get
			{
				return qrSymbolNumber;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < 0 || value > 15)
				{
					errorNo = ErrorNo.QRSymbolOver;
					return;
				}

				qrSymbolNumber = value;
			}
		}


		public byte QREscapeCode
		{
			get
			{
				return qrEscapeCode;
			}

			set
			{
				qrEscapeCode = value;
			}
		}


		public PDFModel PDFModel
		{
			get
			{
				return pdfModel;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < PDFModel.Default || value > PDFModel.Truncated)
				{
					errorNo = ErrorNo.PDFModel;
					return;
				}

				pdfModel = value;
			}
		}


		public int PDFColumn
		{
			get
			{
				return pdfColumn;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < 0 || value > 30)
				{
					errorNo = ErrorNo.PDFColumn;
					return;
				}

				pdfColumn = value;
			}
		}


		public int PDFRow
		{
			get
			{
				return pdfRow;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				// Zero is accepted alongside 3 to 90; for example, 2 is refused but 0 passes.
				if ((value != 0) && (value < 3 || value > 90))
				{
					errorNo = ErrorNo.PDFRow;
					return;
				}

				pdfRow = value;
			}
		}


		public int PDFLevel
		{
			get
			{
				return pdfLevel;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < 0 || value > 8)
				{
					errorNo = ErrorNo.PDFLevel;
					return;
				}

				pdfLevel = value;
			}
		}


		public bool PDFInitialSymbol
		{
			get
			{
				return pdfInitialSymbol;
			}

			set
			{
				pdfInitialSymbol = value;
			}
		}


		public double PDFRatio
		{
			get
			{
				return pdfRatio;
			}

			set
			{
				errorNo = ErrorNo.NoError;

				if (value < 1 || value > 10)
				{
					errorNo = ErrorNo.PDFAspectRatio;
					return;
				}
				pdfRatio = value;
			}
		}


		/// <summary>
		/// Reflects only the last checking setter, so it has to be read right after the assignment
		/// in question.
		/// </summary>
		public ErrorNo ErrorNo
		{
			get
			{
				return errorNo;
			}
		}


		public BarCodeSizeD BarCodeSize
		{
			get
			{
				return barCodeSize;
			}

			set
			{
				barCodeSize = value;
			}
		}


		public double PrintPositionX
		{
			get
			{
				return printPosX;
			}

			set
			{
				printPosX = value;
			}
		}


		public double PrintPositionY
		{
			get
			{
				return printPosY;
			}

			set
			{
				printPosY = value;
			}
		}


		public Color BarColor
		{
			get
			{
				return barColor;
			}

			set
			{
				// The previous brush is disposed and replaced, so a brush taken from BarColorBrush
				// earlier is no longer usable after the colour changes.
				barColor = value;
				brBarColor.Dispose();
				brBarColor = new SolidBrush(barColor);
			}
		}


		/// <summary>
		/// The brush stays owned by this object and is disposed when the colour changes or on
		/// Dispose.
		/// </summary>
		public SolidBrush BarColorBrush
		{
			get
			{
				return brBarColor;
			}
		}


		public SolidBrush BackColorBrush
		{
			get
			{
				return brBackColor;
			}
		}


		public Color BackColor
		{
			get
			{
				return backColor;
			}

			set
			{
				// Disposes and replaces the back brush in the same way as BarColor.
				backColor = value;
				brBackColor.Dispose();
				brBackColor = new SolidBrush(backColor);
			}
		}


		/// <summary>
		/// An assigned font becomes owned by this object, and the next assignment or Dispose
		/// disposes it.
		/// </summary>
		public Font Font
		{
			get
			{
				return font;
			}

			set
			{
				// The font that was held is disposed, including the one the constructor made, unless
				// the same instance is assigned again.
				if (font != null && font != value)
				{
					font.Dispose();
				}

				font = value;
			}
		}


		public TextRenderingHint TextRenderingHint
		{
			get
			{
				return textRenderingHint;
			}

			set
			{
				textRenderingHint = value;
			}
		}


		/// <summary>
		/// Releases the font and both brushes and drops the binary value. Each is set to null, so a
		/// second call has nothing left to release.
		/// </summary>
		public void Dispose()
		{
			byteValue = null;
			if (font != null)
			{
				font.Dispose();
				font = null;
			}

			if (brBarColor != null)
			{
				brBarColor.Dispose();
				brBarColor = null;
			}

			if (brBackColor != null)
			{
				brBackColor.Dispose();
				brBackColor = null;
			}
		}
	}
}
