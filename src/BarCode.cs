/*
 * Turns the bar code settings held in one shared BarCodeProperties object into a drawn symbol,
 * returned either as a GDI+ Bitmap or as an enhanced metafile. Every public property reads or
 * writes that shared object, and most setters then pass its ErrorNo to SetError. SetError stores
 * the code and raises the Error event for anything other than OK. Each output method first calls
 * CreateBarCode, which picks a symbol class by Type, hands it the current Value (or bytes, for QR
 * Code and PDF417) and computes its size. A private Draw overload then casts the symbol back by
 * the same Type and paints it through a BarCodeGraphics wrapper. Sizes are read from the shared
 * properties as millimetres and converted to pixels or another unit, using a resolution chosen by
 * the Unit setting.
 */
using System;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// 1 次元バーコード、2 次元バーコードを生成するコントロールです。
    /// </summary>
    [ToolboxBitmap(typeof(BarCode), "BarCode.bmp")]
    public class BarCode : System.ComponentModel.Component
    {

        #region DLL インポート

        /// <summary>
        /// DC を取得
        /// </summary>
        [DllImport("User32.dll")]
        private static extern IntPtr GetDC(IntPtr hWnd);

        /// <summary>
        /// DC を解放
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        #endregion

        #region フィールド

        /// <summary>
        /// エラー番号格納域
        /// </summary>
        private ErrorNo errorNo;

        /// <summary>
        /// バーコードデータ設定状況
        /// </summary>
        private bool isBinaryValue;

        /// <summary>
        /// コンポーネントのコンテナ
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region パブリックフィールド

        /// <summary>
        /// バーコードの作成に必要なパラメタを格納するメンバです。
        /// </summary>
        private BarCodeProperties barCodeProp = new BarCodeProperties();

        /// <summary>
        /// エラーメッセージを格納するメンバです。
        /// </summary>
        private string errorMessage = "";

        /// <summary>
        /// バーの色を格納するメンバです。
        /// </summary>
        private Color barColor = Color.Black;

        /// <summary>
        /// バーコードシンボルの背景色を格納するメンバです。
        /// </summary>
        private Color backColor = Color.White;

        /// <summary>
        /// 格納される拡張 メタファイル (EMF) レコードのタイプを格納するメンバです。
        /// </summary>
        private EmfType emfType = EmfType.EmfPlusDual;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BarCode()
        {
            // Only the inner component container is built here, so every bar code setting starts
            // as whatever a freshly constructed BarCodeProperties holds.
            InitializeComponent();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="container">コンテナ</param>
        public BarCode(System.ComponentModel.IContainer container)
        {
            // Adding the component to the caller's container lets that container dispose it along
            // with its other members. This happens before InitializeComponent, so the registration
            // does not depend on the inner container existing yet.
            container.Add(this);
            InitializeComponent();
        }

        #endregion

        #region イベント

        /// <summary>
        /// エラーが発生したときに発生するイベントです。
        /// </summary>
        public event BarCodeErrorEventHandler Error;

        /// <summary>
        /// エラーのときに発生するイベント
        /// </summary>
        /// <param name="e">エラー情報</param>
        protected virtual void OnError(BarCodeErrorEventArgs e)
        {
            // The null check means SetError can report an error when no handler is attached,
            // without raising anything.
            if (Error != null)
            {
                // Handlers run synchronously inside whichever setter or CreateBarCode call found
                // the error, so they see the component before that call has returned.
                Error(this, e);
            }
        }

        #endregion

        #region 公開プロパティ

        #region バーコード

        /// <summary>
        /// バーコードデータを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("バーコード"),
        System.ComponentModel.Description("バーコードデータを設定、取得します。(文字列)"),
        System.ComponentModel.DefaultValue("1234567890")]
        public string Value
        {
            get
            {
                return barCodeProp.Value;
            }
            set
            {
                // The shared properties object receives the text first. Its ErrorNo is then copied
                // into this component, and if that code is not OK the Error event fires before the
                // setter returns.
                barCodeProp.Value = value;
                SetError(barCodeProp.ErrorNo);
                // Clearing the flag makes QR Code and PDF417 encode this text again instead of
                // bytes from an earlier BinaryValue. Whichever of Value and BinaryValue was
                // assigned last decides the input for those two types.
                isBinaryValue = false;
            }
        }

        /// <summary>
        /// 内部バーコードデータを取得します。
        /// </summary>
        public string InternalValue
        {
            get
            {
                // Read-only here. This class never assigns it, so its content comes entirely from
                // the shared properties object.
                return barCodeProp.InternalValue;
            }
        }

        /// <summary>
        /// バーコードデータを設定します。 (バイナリ値)
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public byte[] BinaryValue
        {
            set
            {
                // In CreateBarCode only QR Code and PDF417 read BinaryValue; every other type
                // keeps encoding the text in Value.
                barCodeProp.BinaryValue = value;
                SetError(barCodeProp.ErrorNo);
                // With the flag set, those two types take the bytes as they are and skip the
                // text-encoding step in CreateBarCode.
                isBinaryValue = true;
            }
        }

        #endregion

        #region 属性

        /// <summary>
        /// バーコードの種類を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("バーコードの種類を設定、取得します。"),
        System.ComponentModel.DefaultValue(BarCodeType.JAN13)]
        public BarCodeType Type
        {
            get
            {
                return barCodeProp.Type;
            }
            set
            {
                // Type selects which symbol class CreateBarCode builds and which cast the private
                // Draw and GetScaleSize apply. All three switches therefore have to list the same
                // types.
                barCodeProp.Type = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// バーコードの種類を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("バーコードの種類を設定、取得します。"),
        System.ComponentModel.DefaultValue(BarCodeType.JAN13)]
        public BarCodeType _Type
        {
            get
            {
                return barCodeProp.Type;
            }
            set
            {
                // Reads and writes the same shared Type as the Type property, so the two always
                // report the same value and setting either changes both.
                barCodeProp.Type = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// バーコードの生成単位を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("バーコードの生成単位を設定、取得します。"),
        System.ComponentModel.DefaultValue(Unit.Pixel)]
        public JalvoRia.VBReport.BarCode.Unit Unit
        {
            get
            {
                return barCodeProp.Unit;
            }
            set
            {
                // Unit also picks the output resolution. For any unit other than Pixel, GetBitmap
                // and GetMetafile draw at 96 dpi and ignore DpiX and DpiY, and GetScaleSize reads
                // BarCodeSize directly.
                barCodeProp.Unit = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// バーコードの生成単位を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("バーコードの生成単位を設定、取得します。"),
        System.ComponentModel.DefaultValue(Unit.Pixel)]
        public JalvoRia.VBReport.BarCode.Unit _Unit
        {
            get
            {
                return barCodeProp.Unit;
            }
            set
            {
                // Shares storage with the Unit property, in the same way _Type shares it with
                // Type.
                barCodeProp.Unit = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// 倍率を設定、取得します。(JAN、UPC、ITF)
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("倍率を設定、取得します。(JAN、UPC、ITF)"),
        System.ComponentModel.DefaultValue(100)]
        public int Zoom
        {
            get
            {
                return barCodeProp.Zoom;
            }
            set
            {
                // No SetError call follows, so whatever the properties object records about this
                // value is not copied to ErrorNo here and raises no Error event. CreateBarCode
                // calls CalcZoom only for JAN, UPC, ITF and customer bar codes, so Zoom does not
                // reach the other types there.
                barCodeProp.Zoom = value;
            }
        }

        /// <summary>
        /// ポイントを設定、取得します。(郵便カスタマバーコード)
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("ポイントを設定、取得します。(郵便カスタマバーコード)"),
        System.ComponentModel.DefaultValue(10d)]
        public Double Point
        {
            get
            {
                return barCodeProp.Point;
            }
            set
            {
                // Like Zoom, this setter skips SetError, so ErrorNo keeps the code it held before.
                barCodeProp.Point = value;
            }
        }

        /// <summary>
        /// バーコードの回転を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("バーコードの回転を設定、取得します。"),
        System.ComponentModel.DefaultValue(Rotate.Rotate0)]
        public Rotate Rotate
        {
            get
            {
                return barCodeProp.Rotate;
            }
            set
            {
                // Rotation is only stored on the shared properties object; this class applies no
                // rotation itself when it builds or draws.
                barCodeProp.Rotate = value;
                SetError(barCodeProp.ErrorNo);
            }
        }


        /// <summary>
        /// X 軸方向の解像度を設定、取得します。(ピクセル単位)
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("X 軸方向の解像度を設定、取得します。(ピクセル単位)"),
        System.ComponentModel.DefaultValue(96d)]
        public Double DpiX
        {
            get
            {
                return barCodeProp.DpiX;
            }
            set
            {
                // GetBitmap and GetMetafile use DpiX only when Unit is Pixel. The final unit
                // conversion in the public GetScaleSize reads it in every case.
                barCodeProp.DpiX = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// Y 軸方向の解像度を設定、取得します。(ピクセル単位)
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("Y 軸方向の解像度を設定、取得します。(ピクセル単位)"),
        System.ComponentModel.DefaultValue(96d)]
        public Double DpiY
        {
            get
            {
                return barCodeProp.DpiY;
            }
            set
            {
                // Follows the same rule as DpiX, for the vertical direction.
                barCodeProp.DpiY = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// 黒バーの太さの比率を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("黒バーの太さの比率を設定、取得します。"),
        System.ComponentModel.DefaultValue(100)]
        public int BlackRatio
        {
            get
            {
                return barCodeProp.BlackRatio;
            }
            set
            {
                // Stored and checked through SetError; nothing in this class reads it back except
                // the getter.
                barCodeProp.BlackRatio = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// バーコードの高さを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("バーコードの高さを設定、取得します。"),
        System.ComponentModel.DefaultValue(0d)]
        public Double BarHeight
        {
            get
            {
                return barCodeProp.BarHeight;
            }
            set
            {
                // Only stored here. The symbol classes built in CreateBarCode receive this same
                // properties object.
                barCodeProp.BarHeight = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// バーコードの幅を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("バーコードの幅を設定、取得します。"),
        System.ComponentModel.DefaultValue(0d)]
        public Double BarWidth
        {
            get
            {
                return barCodeProp.BarWidth;
            }
            set
            {
                // Checked like BarHeight. A code other than OK reaches ErrorNo and the Error event
                // immediately, not only when an image is requested.
                barCodeProp.BarWidth = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// 自動でチェックキャラクタを付加するかを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("自動でチェックキャラクタを付加するかを設定、取得します。"),
        System.ComponentModel.DefaultValue(true)]
        public bool CheckCharMode
        {
            get
            {
                return barCodeProp.CheckCharMode;
            }
            set
            {
                // Stored without SetError, so this setter never changes ErrorNo.
                barCodeProp.CheckCharMode = value;
            }
        }

        /// <summary>
        /// バーコードシンボルにデータを表示するかを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("表示"),
        System.ComponentModel.Description("バーコードシンボルにデータを表示するかを設定、取得します。"),
        System.ComponentModel.DefaultValue(true)]
        public bool ShowMessage
        {
            get
            {
                return barCodeProp.ShowMessage;
            }
            set
            {
                // Stored without any error check. GetBitmap and GetMetafile pass false as Draw's
                // display flag regardless of this setting.
                barCodeProp.ShowMessage = value;
            }
        }

        /// <summary>
        /// バーコードメッセージの表示横位置を設定、取得します。(GS1Fixed)
        /// </summary>
        [System.ComponentModel.Category("表示"),
        System.ComponentModel.Description("バーコードメッセージの表示横位置を設定、取得します。(GS1Fixed)"),
        System.ComponentModel.DefaultValue(MessageAlign.Center)]
        public MessageAlign MessageAlign
        {
            get
            {
                return barCodeProp.MessageAlign;
            }
            set
            {
                // Stored without an error check, like the other display options in this group.
                barCodeProp.MessageAlign = value;
            }
        }

        /// <summary>
        /// ガードバーの均等化を設定、取得します。(JAN、UPC)
        /// </summary>
        [System.ComponentModel.Category("表示"),
        System.ComponentModel.Description("ガードバーの均等化を設定、取得します。(JAN、UPC)"),
        System.ComponentModel.DefaultValue(false)]
        public bool FlatHeight
        {
            get
            {
                return barCodeProp.FlatHeight;
            }
            set
            {
                // Stored only. No SetError call follows, so ErrorNo is left unchanged.
                barCodeProp.FlatHeight = value;
            }
        }

        /// <summary>
        /// ベアラバーを表示するかを設定、取得します。(ITF)
        /// </summary>
        [System.ComponentModel.Category("表示"),
        System.ComponentModel.Description("ベアラバーを表示するかを設定、取得します。(ITF)"),
        System.ComponentModel.DefaultValue(true)]
        public bool ShowBearer
        {
            get
            {
                return barCodeProp.ShowBearer;
            }
            set
            {
                // Stored only, without an error check.
                barCodeProp.ShowBearer = value;
            }
        }

        /// <summary>
        /// 最小エレメント値を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("最小エレメント値を設定、取得します。"),
        System.ComponentModel.DefaultValue(0.508)]
        public Double Element
        {
            get
            {
                return barCodeProp.Element;
            }
            set
            {
                // Checked through SetError, so a code the properties object sets for this value is
                // reported at once through ErrorNo and the Error event.
                barCodeProp.Element = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// 余白のサイズを設定、取得します。(Codabar、Code39、Code128、GS1-128(旧称：UCC/EAN-128)、QRCode、PDF417、公共料金代理収納 GS1-128)
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("余白のサイズを設定、取得します。(Codabar、Code39、Code128、GS1-128(旧称：UCC/EAN-128)、QRCode、PDF417、公共料金代理収納 GS1-128)"),
        System.ComponentModel.DefaultValue(0d)]
        public Double Quiet
        {
            get
            {
                return barCodeProp.Quiet;
            }
            set
            {
                // Checked through SetError in the same way as Element.
                barCodeProp.Quiet = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// 太バーのエレメント率を設定、取得します。(Codabar、Code39)
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("太バーのエレメント率を設定、取得します。(Codabar、Code39)"),
        System.ComponentModel.DefaultValue(2d)]
        public Double BarRatio
        {
            get
            {
                return barCodeProp.BarRatio;
            }
            set
            {
                // Checked through SetError in the same way as Element.
                barCodeProp.BarRatio = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// キャラクタ間のギャップを設定、取得します。(Codabar、Code39)
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("キャラクタ間のギャップを設定、取得します。(Codabar、Code39)"),
        System.ComponentModel.DefaultValue(0d)]
        public Double CharGap
        {
            get
            {
                return barCodeProp.CharGap;
            }
            set
            {
                // Checked through SetError in the same way as Element.
                barCodeProp.CharGap = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// バーコードキャラクタのフォントサイズを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("バーコードキャラクタのフォントサイズを設定、取得します。"),
        System.ComponentModel.DefaultValue(0d)]
        public Double CharSize
        {
            get
            {
                return barCodeProp.CharSize;
            }
            set
            {
                // Checked through SetError in the same way as Element.
                barCodeProp.CharSize = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// スタートキャラクタを設定、取得します。(Codabar)
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("スタートキャラクタを設定、取得します。(Codabar)"),
        System.ComponentModel.DefaultValue('a')]
        public char StartChar
        {
            get
            {
                return barCodeProp.StartChar;
            }
            set
            {
                // Stored without SetError, so this setter never changes ErrorNo. The same holds
                // for StopChar.
                barCodeProp.StartChar = value;
            }
        }

        /// <summary>
        /// ストップキャラクタを設定、取得します。(Codabar)
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("ストップキャラクタを設定、取得します。(Codabar)"),
        System.ComponentModel.DefaultValue('a')]
        public char StopChar
        {
            get
            {
                return barCodeProp.StopChar;
            }
            set
            {
                barCodeProp.StopChar = value;
            }
        }

        /// <summary>
        /// チェックデジットの計算方法を設定、取得します。(Codabar)
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("チェックデジットの計算方法を設定、取得します。(Codabar)"),
        System.ComponentModel.DefaultValue(CheckPattern.Modulus16)]
        public CheckPattern CheckPattern
        {
            get
            {
                return barCodeProp.CheckPattern;
            }
            set
            {
                // Checked through SetError immediately, unlike StartChar and StopChar.
                barCodeProp.CheckPattern = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// スタートコードセットを設定、取得します。(Code128、GS1-128(旧称：UCC/EAN-128))
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("スタートコードセットを設定、取得します。(Code128、GS1-128(旧称：UCC/EAN-128))"),
        System.ComponentModel.DefaultValue(Codeset.Auto)]
        public Codeset Codeset
        {
            get
            {
                return barCodeProp.Codeset;
            }
            set
            {
                // Checked through SetError immediately.
                barCodeProp.Codeset = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// 黒バーのドット補正値を設定、取得します。(Code128、GS1-128(旧称：UCC/EAN-128)、公共料金代理収納 GS1-128)
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("黒バーのドット補正値を設定、取得します。(Code128、GS1-128(旧称：UCC/EAN-128)、公共料金代理収納 GS1-128)"),
        System.ComponentModel.DefaultValue(0)]
        public int BlackBarRevision
        {
            get
            {
                return barCodeProp.BlackBarRevision;
            }
            set
            {
                // Stored without an error check; WhiteBarRevision below behaves the same way.
                barCodeProp.BlackBarRevision = value;
            }
        }

        /// <summary>
        /// 白バーのドット補正値を設定、取得します。(Code128、GS1-128(旧称：UCC/EAN-128)、公共料金代理収納 GS1-128)
        /// </summary>
        [System.ComponentModel.Category("サイズ"),
        System.ComponentModel.Description("白バーのドット補正値を設定、取得します。(Code128、GS1-128(旧称：UCC/EAN-128)、公共料金代理収納 GS1-128)"),
        System.ComponentModel.DefaultValue(0)]
        public int WhiteBarRevision
        {
            get
            {
                return barCodeProp.WhiteBarRevision;
            }
            set
            {
                barCodeProp.WhiteBarRevision = value;
            }
        }

        /// <summary>
        /// QR コードのモデルを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("QR コード"),
        System.ComponentModel.Description("QR コードのモデルを設定、取得します。"),
        System.ComponentModel.DefaultValue(QRModel.Model1)]
        public QRModel QRModel
        {
            get
            {
                return barCodeProp.QRModel;
            }
            set
            {
                // This and the other QR Code settings that call SetError report a code other than
                // OK at assignment time. The QR-specific codes in ErrorMessage cover such
                // failures.
                barCodeProp.QRModel = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// QR コードの型番を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("QR コード"),
        System.ComponentModel.Description("QR コードの型番を設定、取得します。"),
        System.ComponentModel.DefaultValue(QRVersion.VersionAuto)]
        public QRVersion QRVersion
        {
            get
            {
                return barCodeProp.QRVersion;
            }
            set
            {
                // Checked through SetError, like QRModel.
                barCodeProp.QRVersion = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// QR コードの内部型番を取得します。
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public QRVersion InternalQRVersion
        {
            get
            {
                // A read-only view of the version the properties object holds internally, separate
                // from the QRVersion setting. Nothing in this class writes it.
                return barCodeProp.InternalQRVersion;
            }
        }

        /// <summary>
        /// QR コードの誤り訂正レベルを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("QR コード"),
        System.ComponentModel.Description("QR コードの誤り訂正レベルを設定、取得します。"),
        System.ComponentModel.DefaultValue(QRLevel.LevelM)]
        public QRLevel QRLevel
        {
            get
            {
                return barCodeProp.QRLevel;
            }
            set
            {
                // Checked through SetError, like QRModel.
                barCodeProp.QRLevel = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// QR コードのマスクパターンを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("QR コード"),
        System.ComponentModel.Description("QR コードのマスクパターンを設定、取得します。"),
        System.ComponentModel.DefaultValue(QRMask.MaskAuto)]
        public QRMask QRMask
        {
            get
            {
                return barCodeProp.QRMask;
            }
            set
            {
                // Checked through SetError, like QRModel.
                barCodeProp.QRMask = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// 連結 QR コードを作成するかを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("QR コード"),
        System.ComponentModel.Description("連結 QR コードを作成するかを設定、取得します。"),
        System.ComponentModel.DefaultValue(QRConnect.NotConnect)]
        public QRConnect QRConnect
        {
            get
            {
                return barCodeProp.QRConnect;
            }
            set
            {
                // Checked through SetError, like QRModel.
                barCodeProp.QRConnect = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// 連結 QR コードで出力するシンボル番号を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("QR コード"),
        System.ComponentModel.Description("連結 QR コードで出力するシンボル番号を設定、取得します。"),
        System.ComponentModel.DefaultValue(0)]
        public int QRSymbolNumber
        {
            get
            {
                return barCodeProp.QRSymbolNumber;
            }
            set
            {
                // Checked through SetError, like QRModel.
                barCodeProp.QRSymbolNumber = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// QR コードのエスケープコードを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("QR コード"),
        System.ComponentModel.Description("QR コードのエスケープコードを設定、取得します。"),
        System.ComponentModel.DefaultValue(0)]
        public byte QREscapeCode
        {
            get
            {
                return barCodeProp.QREscapeCode;
            }
            set
            {
                // Stored without SetError, so ErrorNo is left unchanged.
                barCodeProp.QREscapeCode = value;
            }
        }

        /// <summary>
        /// PDF417 シンボルを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("PDF417"),
        System.ComponentModel.Description("PDF417 シンボルを設定、取得します。"),
        System.ComponentModel.DefaultValue(PDFModel.Default)]
        public PDFModel PDFModel
        {
            get
            {
                return barCodeProp.PDFModel;
            }
            set
            {
                // This and the other PDF417 settings that call SetError report a code other than
                // OK at assignment time.
                barCodeProp.PDFModel = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// PDF417 の列数を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("PDF417"),
        System.ComponentModel.Description("PDF417 の列数を設定、取得します。"),
        System.ComponentModel.DefaultValue(0)]
        public int PDFColumn
        {
            get
            {
                return barCodeProp.PDFColumn;
            }
            set
            {
                // Checked through SetError, like PDFModel.
                barCodeProp.PDFColumn = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// PDF417 の行数を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("PDF417"),
        System.ComponentModel.Description("PDF417 の行数を設定、取得します。"),
        System.ComponentModel.DefaultValue(0)]
        public int PDFRow
        {
            get
            {
                return barCodeProp.PDFRow;
            }
            set
            {
                // Checked through SetError, like PDFModel.
                barCodeProp.PDFRow = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// PDF417 のエラー訂正レベルを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("PDF417"),
        System.ComponentModel.Description("PDF417 のエラー訂正レベルを設定、取得します。"),
        System.ComponentModel.DefaultValue(0)]
        public int PDFLevel
        {
            get
            {
                return barCodeProp.PDFLevel;
            }
            set
            {
                // Checked through SetError, like PDFModel.
                barCodeProp.PDFLevel = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// PDF417 の初期化シンボルを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("PDF417"),
        System.ComponentModel.Description("PDF417 の初期化シンボルを設定、取得します。"),
        System.ComponentModel.DefaultValue(false)]
        public bool PDFInitialSymbol
        {
            get
            {
                return barCodeProp.PDFInitialSymbol;
            }
            set
            {
                // Stored without an error check.
                barCodeProp.PDFInitialSymbol = value;
            }
        }

        /// <summary>
        /// PDF417 の 1 モジュールの高さを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("PDF417"),
        System.ComponentModel.Description("PDF417 の 1 モジュールの高さを設定、取得します。"),
        System.ComponentModel.DefaultValue(7.5)]
        public Double PDFRatio
        {
            get
            {
                return barCodeProp.PDFRatio;
            }
            set
            {
                // Checked through SetError, like PDFModel.
                barCodeProp.PDFRatio = value;
                SetError(barCodeProp.ErrorNo);
            }
        }

        /// <summary>
        /// エラー番号を取得します。
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ErrorNo ErrorNo
        {
            // Holds the last code passed to SetError, which is either the result of the latest
            // setter that calls it or a failure found by CreateBarCode. CreateBarCode never resets
            // it to OK, so a symbol error stays until a setter that calls SetError copies a new
            // code.
            get { return errorNo; }
        }

        /// <summary>
        /// エラーメッセージを取得します。
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string ErrorMessage
        {
            get
            {
                // Each listed code maps to a resource string from the Properties.Windows.Resources
                // class. The result is written to the errorMessage field, so that field is
                // refreshed only when this getter runs.
                switch (this.errorNo)
                {
                    case ErrorNo.Type:
                        this.errorMessage = Properties.Windows.Resources.Type;
                        break;
                    case ErrorNo.Unit:
                        this.errorMessage = Properties.Windows.Resources.Unit;
                        break;
                    case ErrorNo.Zoom:
                        this.errorMessage = Properties.Windows.Resources.Zoom;
                        break;
                    case ErrorNo.Point:
                        this.errorMessage = Properties.Windows.Resources.Point;
                        break;
                    case ErrorNo.Rotate:
                        this.errorMessage = Properties.Windows.Resources.Rotate;
                        break;
                    case ErrorNo.DpiX:
                        this.errorMessage = Properties.Windows.Resources.DpiX;
                        break;
                    case ErrorNo.DpiY:
                        this.errorMessage = Properties.Windows.Resources.DpiY;
                        break;
                    case ErrorNo.BlackRatio:
                        this.errorMessage = Properties.Windows.Resources.BlackRatio;
                        break;
                    case ErrorNo.BarHeight:
                        this.errorMessage = Properties.Windows.Resources.BarHeight;
                        break;
                    case ErrorNo.BarWidth:
                        this.errorMessage = Properties.Windows.Resources.BarWidth;
                        break;
                    case ErrorNo.Element:
                        this.errorMessage = Properties.Windows.Resources.Element;
                        break;
                    case ErrorNo.Quiet:
                        this.errorMessage = Properties.Windows.Resources.Quiet;
                        break;
                    case ErrorNo.BarRatio:
                        this.errorMessage = Properties.Windows.Resources.BarRatio;
                        break;
                    case ErrorNo.CharGap:
                        this.errorMessage = Properties.Windows.Resources.CharGap;
                        break;
                    case ErrorNo.CharSize:
                        this.errorMessage = Properties.Windows.Resources.CharSize;
                        break;
                    case ErrorNo.CheckPattern:
                        this.errorMessage = Properties.Windows.Resources.CheckPattern;
                        break;
                    case ErrorNo.CodeSet:
                        this.errorMessage = Properties.Windows.Resources.Codeset;
                        break;
                    case ErrorNo.Value:
                        this.errorMessage = Properties.Windows.Resources.Value;
                        break;
                    case ErrorNo.CheckDigit:
                        this.errorMessage = Properties.Windows.Resources.CheckDigit;
                        break;
                    case ErrorNo.QRModel:
                        this.errorMessage = Properties.Windows.Resources.QRModel;
                        break;
                    case ErrorNo.QRVersion:
                        this.errorMessage = Properties.Windows.Resources.QRVersion;
                        break;
                    case ErrorNo.QRLevel:
                        this.errorMessage = Properties.Windows.Resources.QRLevel;
                        break;
                    case ErrorNo.QRConnectAct:
                        this.errorMessage = Properties.Windows.Resources.QRConnectAct;
                        break;
                    case ErrorNo.QRConnect:
                        this.errorMessage = Properties.Windows.Resources.QRConnect;
                        break;
                    case ErrorNo.QRSourceIsEmpty:
                        this.errorMessage = Properties.Windows.Resources.QRSourceIsEmpty;
                        break;
                    case ErrorNo.QRSourceIsLarge:
                        this.errorMessage = Properties.Windows.Resources.QRSourceIsLarge;
                        break;
                    case ErrorNo.QRConnectPos:
                        this.errorMessage = Properties.Windows.Resources.QRConnectPos;
                        break;
                    case ErrorNo.QREscSeq:
                        this.errorMessage = Properties.Windows.Resources.QREscSeq;
                        break;
                    case ErrorNo.QRECIAssin:
                        this.errorMessage = Properties.Windows.Resources.QRECIAssin;
                        break;
                    case ErrorNo.QRKanji:
                        this.errorMessage = Properties.Windows.Resources.QRKanji;
                        break;
                    case ErrorNo.QRNumChar:
                        this.errorMessage = Properties.Windows.Resources.QRNumChar;
                        break;
                    case ErrorNo.QRAnkChar:
                        this.errorMessage = Properties.Windows.Resources.QRAnkChar;
                        break;
                    case ErrorNo.QRByteChar:
                        this.errorMessage = Properties.Windows.Resources.QRByteChar;
                        break;
                    case ErrorNo.QRKanjiChar:
                        this.errorMessage = Properties.Windows.Resources.QRKanjiChar;
                        break;
                    case ErrorNo.QRSymbolOver:
                        this.errorMessage = Properties.Windows.Resources.QRSymbolOver;
                        break;
                    case ErrorNo.QRConnectMode:
                        this.errorMessage = Properties.Windows.Resources.QRConnectMode;
                        break;
                    case ErrorNo.QRTooManySymbol:
                        this.errorMessage = Properties.Windows.Resources.QRTooManySymbol;
                        break;
                    case ErrorNo.QRMask:
                        this.errorMessage = Properties.Windows.Resources.QRMask;
                        break;
                    case ErrorNo.PDFModel:
                        this.errorMessage = Properties.Windows.Resources.PDFModel;
                        break;
                    case ErrorNo.PDFColumn:
                        this.errorMessage = Properties.Windows.Resources.PDFColumn;
                        break;
                    case ErrorNo.PDFRow:
                        this.errorMessage = Properties.Windows.Resources.PDFRow;
                        break;
                    case ErrorNo.PDFLevel:
                        this.errorMessage = Properties.Windows.Resources.PDFLevel;
                        break;
                    case ErrorNo.PDFAspectRatio:
                        this.errorMessage = Properties.Windows.Resources.PDFAspectRatio;
                        break;
                    case ErrorNo.PDFSourceIsEmpty:
                        this.errorMessage = Properties.Windows.Resources.PDFSourceIsEmpty;
                        break;
                    case ErrorNo.PDFSourceIsLarge:
                        this.errorMessage = Properties.Windows.Resources.PDFSourceIsLarge;
                        break;
                    case ErrorNo.PDFGLIValue:
                        this.errorMessage = Properties.Windows.Resources.PDFGLIValue;
                        break;
                    case ErrorNo.PDFNumChar:
                        this.errorMessage = Properties.Windows.Resources.PDFNumChar;
                        break;
                    case ErrorNo.PDFTextChar:
                        this.errorMessage = Properties.Windows.Resources.PDFTextChar;
                        break;
                    case ErrorNo.PDFByteChar:
                        this.errorMessage = Properties.Windows.Resources.PDFByteChar;
                        break;
                    case ErrorNo.PDFSymbolOver:
                        this.errorMessage = Properties.Windows.Resources.PDFSymbolOver;
                        break;
                    // Covers ErrorNo.OK and any code not listed above, all of which give an empty
                    // message.
                    default:
                        this.errorMessage = "";
                        break;
                }
                return errorMessage;
            }
        }

        /// <summary>
        /// バーの色を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("バーの色を設定、取得します。"),
        System.ComponentModel.DefaultValue(typeof(Color), "Black")]
        public Color BarColor
        {
            get
            {
                return barColor;
            }
            set
            {
                // The local field serves the getter, while the copy on the shared properties
                // object is the one the symbol classes receive.
                barColor = value;
                barCodeProp.BarColor = barColor;
            }
        }

        /// <summary>
        /// バーコードシンボルの背景色を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("バーコードシンボルの背景色を設定、取得します。"),
        System.ComponentModel.DefaultValue(typeof(Color), "White")]
        public Color BackColor
        {
            get
            {
                return backColor;
            }
            set
            {
                // Stored both locally for the getter and on the shared properties object.
                // GetBitmap and GetMetafile clear with the shared copy.
                backColor = value;
                barCodeProp.BackColor = value;
            }
        }

        /// <summary>
        /// バーコードメッセージのフォント名、フォントスタイルを設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("バーコードメッセージのフォント名、フォントスタイルを設定、取得します。")]
        public Font Font
        {
            get
            {
                // Returns a clone, so a caller that changes or disposes the returned Font does not
                // touch the one held by the properties object. Every read creates a new Font
                // object.
                return (Font)barCodeProp.Font.Clone();
            }
            set
            {
                barCodeProp.Font = value;
            }
        }

        /// <summary>
        /// バーコードキャラクタのテキストレンダリングの品質を設定、取得します。
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("バーコードキャラクタのテキストレンダリングの品質を設定、取得します。"),
        System.ComponentModel.DefaultValue(System.Drawing.Text.TextRenderingHint.SystemDefault)]
        public System.Drawing.Text.TextRenderingHint TextRenderingHint
        {
            get
            {
                return barCodeProp.TextRenderingHint;
            }
            set
            {
                barCodeProp.TextRenderingHint = value;
            }
        }

        /// <summary>
        /// 拡張メタファイル(EMF)に格納されるレコードの品質を設定します。
        /// </summary>
        [System.ComponentModel.Category("属性"),
        System.ComponentModel.Description("拡張メタファイル(EMF)に格納されるレコードの品質を設定します。"),
        System.ComponentModel.DefaultValue(EmfType.EmfPlusDual)]
        public EmfType EmfType
        {
            get
            {
                return this.emfType;
            }
            set
            {
                // Read only by GetMetafile when it constructs the Metafile; bitmap output ignores
                // it.
                this.emfType = value;
            }
        }
        #endregion

        #endregion

        #region パブリックメソッド

        /// <summary>
        /// バーコードイメージを GDI+ のイメージとして取得します。解像度はプロパティで指定した DpiX、Dpi Y の解像度になります。
        /// </summary>
        /// <param name="format">戻り値で取得する GDI+ イメージのイメージ フォーマット</param>
        /// <returns>バーコードイメージ</returns>
        public System.Drawing.Image GetBarCodeImage(System.Drawing.Imaging.ImageFormat format)
        {
            // Passes false for resolution. The pixel count still follows DpiX and DpiY when Unit
            // is Pixel, but the Bitmap's stored resolution is left as GDI+ sets it.
            return GetBarCodeImage(format, false);
        }

        /// <summary>
        /// バーコードイメージを GDI+ のイメージとして取得します。
        /// </summary>
        /// <param name="format">戻り値で取得する GDI+ イメージのイメージ フォーマット</param>
        /// <param name="resolution">解像度に Bitmap.SetResolution(DpiX、DpiY) を適用します。(True=適用する、False=適用しない)</param>
        /// <returns>バーコードイメージ</returns>
        public System.Drawing.Image GetBarCodeImage(System.Drawing.Imaging.ImageFormat format, bool resolution)
        {
            // イメージ作成
            if (format == ImageFormat.Emf)
            {
                // Only Emf selects a metafile. Every other format, such as Png or Jpeg, yields the
                // same in-memory Bitmap, and format is not used otherwise, so the caller chooses
                // the file format when saving.
                return GetMetafile();
            }
            else
            {
                // Returns null rather than throwing when the symbol reports an error. ErrorNo and
                // the Error event say why.
                return GetBitmap(resolution);
            }
        }

        /// <summary>
        /// バーコードのサイズを取得します。
        /// </summary>
        /// <param name="unit">取得するサイズの単位</param>
        /// <returns>バーコードのサイズ</returns>
        public BarCodeSizeD GetScaleSize(Unit unit)
        {
            // Builds the symbol first, so the size is taken after CreateBarCode has run
            // CalcBarCodeSize with the current settings.
            BarCodeSizeD size = new BarCodeSizeD();

            // シンボル データ作成
            BarCodeBase barCode = CreateBarCode();

            // For units other than Pixel, BarCodeSize on the shared properties is used as it
            // stands. For Pixel, the private GetScaleSize decides, and for Codabar, Code39,
            // Code128, QR Code and PDF417 it asks the symbol itself.
            if (barCodeProp.Unit != Unit.Pixel)
            {
                // 指定した単位の大きさを取得する
                size.Width = barCodeProp.BarCodeSize.Width;
                size.Height = barCodeProp.BarCodeSize.Height;
            }
            else
            {
                size = GetScaleSize(barCode);
            }

            // Both branches yield millimetres, so Millimeter needs no conversion. Any other unit
            // is converted with DpiX and DpiY, which are read here even when Unit is not Pixel.
            if (unit != Unit.Millimeter)
            {
                size.Width = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, size.Width, barCodeProp.DpiX);
                size.Height = ConvertUnits.ConvertUnit(Unit.Millimeter, unit, size.Height, barCodeProp.DpiY);
            }

            // 戻り値
            return size;
        }

        /// <summary>
        /// シンボルを作成し、バーコードのサイズを指定した単位で取得します。
        /// </summary>
        /// <returns>バーコードのサイズ</returns>
        internal BarCodeSizeD GetBarCodeSize(Unit unit, Double dpiX, Double dpiY)
        {
            // シンボル データ作成
            BarCodeBase barCode = CreateBarCode();

            // Unlike GetScaleSize, this always reads BarCodeSize and converts it with the caller's
            // resolutions instead of DpiX and DpiY. The returned symbol is built only so that its
            // size step runs.
            return new BarCodeSizeD(ConvertUnits.ConvertUnit(Unit.Millimeter, unit, barCodeProp.BarCodeSize.Width, dpiX), ConvertUnits.ConvertUnit(Unit.Millimeter, unit, barCodeProp.BarCodeSize.Height, dpiY));
        }

        /// <summary>
        /// 作成済みのバーコードのサイズを指定した単位で取得します。
        /// </summary>
        /// <returns>バーコードのサイズ</returns>
        internal BarCodeSizeD GetBarCodeSize2(Unit unit, Double dpiX, Double dpiY)
        {
            // Skips CreateBarCode and reads BarCodeSize as it stands, so it depends on an earlier
            // build with the current settings. Without one, the size can belong to older settings.
            return new BarCodeSizeD(ConvertUnits.ConvertUnit(Unit.Millimeter, unit, barCodeProp.BarCodeSize.Width, dpiX), ConvertUnits.ConvertUnit(Unit.Millimeter, unit, barCodeProp.BarCodeSize.Height, dpiY));
        }

        #region シンボル作成

        /// <summary>
        /// シンボルを作成
        /// </summary>
        /// <returns>基底クラス</returns>
        private BarCodeBase CreateBarCode()
        {
            // Stays null for a Type with no case below, and that null is what the caller receives.
            BarCodeBase barCode = null;

            // Every case follows one order: construct the symbol on the shared barCodeProp, apply
            // Zoom where that type uses it, assign the data, report a failure through SetError,
            // then compute the size. The size step runs even after the data was rejected.
            switch (barCodeProp.Type)
            {
                case BarCodeType.JAN13:
                case BarCodeType.JAN8:
                    {
                        // JAN13 and JAN8 share one class, and only Length tells them apart: 13 for
                        // JAN13, 8 for JAN8.
                        JANCode jan = new JANCode(barCodeProp);

                        // 長さ
                        jan.Length = (barCodeProp.Type == BarCodeType.JAN13) ? 13 : 8;

                        // 倍率計算
                        jan.CalcZoom(barCodeProp.Zoom, true);

                        // バーコードデータ
                        jan.Value = barCodeProp.Value;

                        // Only failures reach SetError here, so a successful build never clears an
                        // earlier error held in ErrorNo, and a failure raises the Error event on
                        // every build.
                        if (jan.ErrorNo != ErrorNo.OK)
                        {
                            // エラー
                            SetError(jan.ErrorNo);
                        }

                        // バーコードサイズ計算
                        jan.CalcBarCodeSize();

                        barCode = jan;
                        break;
                    }
                case BarCodeType.UPCA:
                    {
                        // UPC-A and UPC-E each have their own class and, unlike JAN, set no
                        // Length.
                        UPCA upca = new UPCA(barCodeProp);

                        // 倍率計算
                        upca.CalcZoom(barCodeProp.Zoom, true);

                        // バーコードデータ
                        upca.Value = barCodeProp.Value;

                        if (upca.ErrorNo != ErrorNo.OK)
                        {
                            // エラー
                            SetError(upca.ErrorNo);
                        }

                        // バーコードサイズ計算
                        upca.CalcBarCodeSize();

                        barCode = upca;
                        break;
                    }
                case BarCodeType.UPCE:
                    {
                        UPCE upce = new UPCE(barCodeProp);

                        // 倍率計算
                        upce.CalcZoom(barCodeProp.Zoom, true);

                        // バーコードデータ
                        upce.Value = barCodeProp.Value;

                        if (upce.ErrorNo != ErrorNo.OK)
                        {
                            // エラー
                            SetError(upce.ErrorNo);
                        }


                        // バーコードサイズ計算
                        upce.CalcBarCodeSize();

                        barCode = upce;
                        break;
                    }
                case BarCodeType.ITF6:
                case BarCodeType.ITF14:
                case BarCodeType.ITF16:
                case BarCodeType.ITF:
                    {
                        // All four ITF types share one class. They differ only in Length and in
                        // whether IsFree is set.
                        ITF itf = new ITF(barCodeProp);

                        // 倍率計算
                        itf.CalcZoom(barCodeProp.Zoom, true);

                        // IsFree starts false, and only the plain ITF branch sets it to true.
                        itf.IsFree = false;

                        // 長さ
                        if (barCodeProp.Type == BarCodeType.ITF6)
                        {
                            itf.Length = 6;
                        }
                        else if (barCodeProp.Type == BarCodeType.ITF14)
                        {
                            itf.Length = 14;
                        }
                        else if (barCodeProp.Type == BarCodeType.ITF16)
                        {
                            itf.Length = 16;
                        }
                        else
                        {
                            // Plain ITF takes its length from the data: Value "12345678" gives
                            // Length 8 and IsFree true. ITF14, by contrast, forces Length 14
                            // whatever Value holds.
                            itf.Length = barCodeProp.Value.Length;
                            itf.IsFree = true;
                        }

                        // バーコードデータ
                        itf.Value = barCodeProp.Value;

                        if (itf.ErrorNo != ErrorNo.OK)
                        {
                            // エラー
                            SetError(itf.ErrorNo);
                        }

                        // バーコードサイズ計算
                        itf.CalcBarCodeSize();

                        barCode = itf;
                        break;
                    }
                case BarCodeType.Codabar:
                    {
                        // CalcZoom is not called for Codabar, Code39, Code128, QR Code or PDF417,
                        // so Zoom has no effect on those types at this point.
                        Codabar codabar = new Codabar(barCodeProp);

                        // バーコードデータ
                        codabar.Value = barCodeProp.Value;

                        if (codabar.ErrorNo != ErrorNo.OK)
                        {
                            // エラー
                            SetError(codabar.ErrorNo);
                        }

                        // バーコードサイズ計算
                        codabar.CalcBarCodeSize();

                        barCode = codabar;
                        break;
                    }
                case BarCodeType.Code39:
                    {
                        Code39 code39 = new Code39(barCodeProp);

                        // バーコードデータ
                        code39.Value = barCodeProp.Value;

                        if (code39.ErrorNo != ErrorNo.OK)
                        {
                            // エラー
                            SetError(code39.ErrorNo);
                        }

                        // バーコードサイズ計算
                        code39.CalcBarCodeSize();

                        barCode = code39;
                        break;
                    }
                case BarCodeType.Code128:
                case BarCodeType.GS1:
                case BarCodeType.GS1Fixed:
                    {
                        // Code128, GS1 and GS1Fixed share one class and differ only in the prefix
                        // handling below.
                        Code128 code128 = new Code128(barCodeProp);

                        // バーコードデータ
                        string value = barCodeProp.Value;

                        // GS1-128(旧称：UCC/EAN-128) なら FNC1 ツールを自動追加する
                        if (barCodeProp.Type != BarCodeType.Code128 && (value.Length == 0 || value[0] != '~'))
                        {
                            // For GS1 and GS1Fixed, data that does not start with '~' gets the
                            // ~FNC1 prefix. "0104912345678904" becomes "~FNC10104912345678904",
                            // and empty data becomes "~FNC1". Data that already starts with '~' is
                            // passed on unchanged, leaving its leading code to the caller.
                            value = "~FNC1" + value;
                        }

                        // Plain Code128 reaches here with Value exactly as the caller set it.
                        code128.Value = value;

                        if (code128.ErrorNo != ErrorNo.OK)
                        {
                            // エラー
                            SetError(code128.ErrorNo);
                        }

                        // バーコードサイズ計算
                        code128.CalcBarCodeSize();

                        barCode = code128;
                        break;
                    }
                case BarCodeType.CustomerBarCode:
                    {
                        // The customer bar code applies Zoom before its data, like JAN, UPC and
                        // ITF.
                        CustomerBarCode customerBarCode = new CustomerBarCode(barCodeProp);

                        // 倍率計算
                        customerBarCode.CalcZoom(barCodeProp.Zoom, true);

                        // バーコードデータ
                        customerBarCode.Value = barCodeProp.Value;

                        if (customerBarCode.ErrorNo != ErrorNo.OK)
                        {
                            // エラー
                            SetError(customerBarCode.ErrorNo);
                        }

                        // バーコードサイズ計算
                        customerBarCode.CalcBarCodeSize();

                        barCode = customerBarCode;
                        break;
                    }
                case BarCodeType.QRCode:
                    {
                        // QR Code and PDF417 take their data as bytes rather than text, so Value
                        // is converted here.
                        _QRCode qrcode = new _QRCode(barCodeProp);

                        // バーコードデータ
                        if (isBinaryValue == true)
                        {
                            // Raw bytes are used only when BinaryValue was set after the last
                            // Value assignment.
                            qrcode.Value = barCodeProp.BinaryValue;
                        }
                        else
                        {
                            // Text is turned into bytes with Encoding.Default, whose code page
                            // depends on the system and runtime, so the same Value can produce
                            // different bytes on different machines.
                            qrcode.Value = Encoding.Default.GetBytes(barCodeProp.Value);
                        }

                        if (qrcode.ErrorNo != ErrorNo.OK)
                        {
                            // エラー
                            SetError(qrcode.ErrorNo);
                        }

                        // バーコードサイズ計算
                        qrcode.CalcBarCodeSize();

                        barCode = qrcode;
                        break;
                    }
                case BarCodeType.PDF417:
                    {
                        PDF417 pdf417 = new PDF417(barCodeProp);

                        // バーコードデータ
                        if (isBinaryValue == true)
                        {
                            // Same choice as for QR Code: raw bytes if BinaryValue was set last.
                            pdf417.Value = barCodeProp.BinaryValue;
                        }
                        else
                        {
                            // Same Encoding.Default conversion as for QR Code, with the same
                            // dependence on the system's code page.
                            pdf417.Value = Encoding.Default.GetBytes(barCodeProp.Value);
                        }

                        if (pdf417.ErrorNo != ErrorNo.OK)
                        {
                            // エラー
                            SetError(pdf417.ErrorNo);
                        }

                        // バーコードサイズ計算
                        pdf417.CalcBarCodeSize();

                        barCode = pdf417;
                        break;
                    }
            }
            // The symbol is returned even when it reported an error; callers check its ErrorNo
            // before drawing.
            return barCode;
        }

        /// <summary>
        /// バーコードのサイズを取得
        /// </summary>
        /// <param name="barCode">基底クラス</param>
        /// <returns>バーコードの大きさ</returns>
        private BarCodeSizeD GetScaleSize(BarCodeBase barCode)
        {
            // Has to list the same types as CreateBarCode, because each cast assumes the symbol
            // was built for the current Type. JAN, UPC, ITF and customer bar codes use the
            // computed BarCodeSize, while the other five ask the symbol.
            switch (barCodeProp.Type)
            {
                case BarCodeType.JAN13:
                case BarCodeType.JAN8:
                    {
                        return barCodeProp.BarCodeSize;
                    }
                case BarCodeType.UPCA:
                    {
                        return barCodeProp.BarCodeSize;
                    }
                case BarCodeType.UPCE:
                    {
                        return barCodeProp.BarCodeSize;
                    }
                case BarCodeType.ITF6:
                case BarCodeType.ITF14:
                case BarCodeType.ITF16:
                case BarCodeType.ITF:
                    {
                        return barCodeProp.BarCodeSize;
                    }
                case BarCodeType.Codabar:
                    {
                        return ((Codabar)barCode).GetScaleSize();
                    }
                case BarCodeType.Code39:
                    {
                        return ((Code39)barCode).GetScaleSize();
                    }
                case BarCodeType.Code128:
                case BarCodeType.GS1:
                case BarCodeType.GS1Fixed:
                    {
                        return ((Code128)barCode).GetScaleSize();
                    }
                case BarCodeType.CustomerBarCode:
                    {
                        return barCodeProp.BarCodeSize;
                    }
                case BarCodeType.QRCode:
                    {
                        return ((_QRCode)barCode).GetScaleSize();
                    }
                case BarCodeType.PDF417:
                    {
                        return ((PDF417)barCode).GetScaleSize();
                    }
                default:
                    {
                        // A type with no case gives a zero size instead of a value.
                        return new BarCodeSizeD(0, 0);
                    }
            }
        }

        /// <summary>
        /// バーコード描画
        /// </summary>
        /// <param name="g">描画域</param>
        /// <param name="display">文字印刷</param>
        internal void Draw(BarCodeGraphics g, bool display)
        {
            // Builds a fresh symbol on every call, so drawing always reflects the current settings
            // and any build error is reported again through SetError.
            BarCodeBase barCode = this.CreateBarCode();
            Draw(g, barCode, display);
        }

        /// <summary>
        /// バーコード描画
        /// </summary>
        /// <param name="g">描画域</param>
        /// <param name="barCode">シンボル作成クラス</param>
        /// <param name="display">文字印刷</param>
        private void Draw(BarCodeGraphics g, BarCodeBase barCode, bool display)
        {
            // Type must not change between building and drawing, since each cast expects the class
            // CreateBarCode chose for that Type. A type with no case draws nothing.
            switch (barCodeProp.Type)
            {
                case BarCodeType.JAN13:
                case BarCodeType.JAN8:
                    {
                        ((JANCode)barCode).Draw(g, display);
                        break;
                    }
                case BarCodeType.UPCA:
                    {
                        ((UPCA)barCode).Draw(g, display);
                        break;
                    }
                case BarCodeType.UPCE:
                    {
                        ((UPCE)barCode).Draw(g, display);
                        break;
                    }
                case BarCodeType.ITF6:
                case BarCodeType.ITF14:
                case BarCodeType.ITF16:
                case BarCodeType.ITF:
                    {
                        ((ITF)barCode).Draw(g, display);
                        break;
                    }
                case BarCodeType.Codabar:
                    {
                        ((Codabar)barCode).Draw(g, display);
                        break;
                    }
                case BarCodeType.Code39:
                    {
                        ((Code39)barCode).Draw(g, display);
                        break;
                    }
                case BarCodeType.Code128:
                case BarCodeType.GS1:
                case BarCodeType.GS1Fixed:
                    {
                        ((Code128)barCode).Draw(g, display);
                        break;
                    }
                case BarCodeType.CustomerBarCode:
                    {
                        ((CustomerBarCode)barCode).Draw(g, display);
                        break;
                    }
                case BarCodeType.QRCode:
                    {
                        ((_QRCode)barCode).Draw(g, display);
                        break;
                    }
                case BarCodeType.PDF417:
                    {
                        ((PDF417)barCode).Draw(g, display);
                        break;
                    }
            }
        }

        #endregion

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// エラー番号変更
        /// </summary>
        /// <param name="errorNo">エラー番号</param>
        private void SetError(ErrorNo errorNo)
        {
            // Stores every code, including OK, so a setter that calls this with OK clears the
            // previous error.
            this.errorNo = errorNo;

            // Only codes other than OK raise Error, so clearing an error happens silently.
            if (errorNo != ErrorNo.OK)
            {
                BarCodeErrorEventArgs e = new BarCodeErrorEventArgs(errorNo);
                OnError(e);
            }
        }

        #region ファイル出力

        /// <summary>
        /// バーコードイメージを GDI+ のイメージとして取得します。
        /// </summary>
        /// <returns>Bitmap</returns>
        private Bitmap GetBitmap()
        {
            // Keeps the Bitmap's default resolution, like the public overload without a resolution
            // flag.
            return GetBitmap(false);
        }

        /// <summary>
        /// バーコードイメージを GDI+ のイメージとして取得します。
        /// </summary>
        /// <param name="resolution">解像度に Bitmap.SetResolution(DpiX、DpiY) を適用します。(True=適用する、False=適用しない)</param>
        /// <returns>Bitmap</returns>
        private Bitmap GetBitmap(bool resolution)
        {
            Double dpiX;
            // Both resolutions are assigned on every path below before they are used.
            Double dpiY = 0;

            // シンボル データ作成
            BarCodeBase barCode = CreateBarCode();

            // A failed symbol yields null before any Bitmap or Graphics is allocated.
            if (barCode.ErrorNo != ErrorNo.OK)
            {
                // エラー
                return null;
            }

            // 解像度
            if (barCodeProp.Unit != Unit.Pixel)
            {
                // Units other than Pixel draw at a fixed 96 dpi and ignore DpiX and DpiY. Only
                // with Pixel do those settings change the pixel count.
                dpiX = dpiY = 96;
            }
            else
            {
                dpiX = barCodeProp.DpiX;
                dpiY = barCodeProp.DpiY;
            }

            // BarCodeSize is treated as millimetres and converted at the chosen resolution. The
            // int casts below drop any fraction, so 95.9 becomes 95 pixels, and a size below one
            // pixel becomes 0, for which the Bitmap constructor throws ArgumentException.
            Double xs = ConvertUnits.ConvertUnit(Unit.Millimeter, Unit.Pixel, barCodeProp.BarCodeSize.Width, dpiX);
            Double ys = ConvertUnits.ConvertUnit(Unit.Millimeter, Unit.Pixel, barCodeProp.BarCodeSize.Height, dpiY);

            // Bitmap インスタンス生成
            Bitmap bitmap = new Bitmap((int)xs, (int)ys);

            // Graphics インスタンス生成
            Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);

            // 背景色クリア
            graphics.Clear(barCodeProp.BackColor);
            // Clear has already set every pixel to BackColor; the rectangle then paints the whole
            // area again with the shared BackColorBrush.
            graphics.FillRectangle(barCodeProp.BackColorBrush, 0f, 0f, (float)xs, (float)ys);

            // バーコード作成
            BarCodeGraphics bg = new BarCodeGraphics(graphics, null, GraphicsMode.Graphics);

            // Image output passes false as the display flag, whatever ShowMessage holds.
            Draw(bg, barCode, false);

            // Disposing the Graphics ends drawing on the bitmap. The caller then owns the Bitmap
            // and is responsible for disposing it.
            graphics.Dispose();

            // The resolution is stamped only for Pixel units, where DpiX and DpiY sized the image.
            // For other units the Bitmap keeps its default resolution even when resolution is
            // true.
            if (resolution && barCodeProp.Unit == Unit.Pixel)
            {
                // BMP の解像度設定
                bitmap.SetResolution((float)dpiX, (float)dpiY);
            }

            return bitmap;
        }

        /// <summary>
        /// バーコードイメージを GDI+ のイメージとして取得します。
        /// </summary>
        /// <returns>Metafile</returns>
        private Metafile GetMetafile()
        {
            // イメージ クラスへのポインタを生成
            IntPtr ptr = GetDC(IntPtr.Zero);

            // Both resolutions are overwritten below before use; the zeros never reach a
            // conversion.
            Double dpiX = 0;
            Double dpiY = 0;

            // シンボル データ作成
            BarCodeBase barCode = CreateBarCode();

            // The screen DC was taken before the symbol was built, so this early exit has to
            // release it too.
            if (barCode.ErrorNo != ErrorNo.OK)
            {
                // エラー
                ReleaseDC(IntPtr.Zero, ptr);
                // Same null result as GetBitmap when the symbol reports an error.
                return null;
            }

            // 解像度
            if (barCodeProp.Unit != Unit.Pixel)
            {
                // Same 96 dpi rule as GetBitmap for units other than Pixel.
                dpiX = dpiY = 96;
            }
            else
            {
                dpiX = barCodeProp.DpiX;
                dpiY = barCodeProp.DpiY;
            }

            // The frame rectangle is in pixels at the chosen resolution, matching
            // MetafileFrameUnit.Pixel in the constructor below. It is kept as float, so no
            // fraction is dropped here.
            RectangleF rect = new RectangleF(0.0F, 0.0F,
                (float)ConvertUnits.ConvertUnit(Unit.Millimeter, Unit.Pixel, barCodeProp.BarCodeSize.Width, dpiX),
                (float)ConvertUnits.ConvertUnit(Unit.Millimeter, Unit.Pixel, barCodeProp.BarCodeSize.Height, dpiY)
                );

            // Metafile インスタンス生成
            Metafile metafile = new Metafile(ptr, rect, MetafileFrameUnit.Pixel, emfType);
            // The screen DC is needed only as the reference device while the Metafile is created,
            // so it is released as soon as construction is done.
            ReleaseDC(IntPtr.Zero, ptr);

            // Graphics インスタンス生成
            Graphics graphics = System.Drawing.Graphics.FromImage(metafile);

            // 背景色クリア
            graphics.Clear(barCodeProp.BackColor);

            // バーコード作成
            BarCodeGraphics bg = new BarCodeGraphics(graphics, null, GraphicsMode.emf);

            // The emf graphics mode tells BarCodeGraphics it is recording into a metafile rather
            // than drawing on a bitmap.
            Draw(bg, barCode, false);

            // Disposing the Graphics completes the recording. The Metafile is only usable as a
            // finished image after this.
            graphics.Dispose();

            // The caller owns the returned Metafile and is responsible for disposing it.
            return metafile;
        }
        #endregion

        #endregion

        #region コンポーネント

        /// <summary>
        /// 使用中のリソースを解放します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを解放する場合は true</param>
        protected override void Dispose(bool disposing)
        {
            // Only the container built in InitializeComponent is disposed here. Images returned
            // earlier belong to their callers.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base Component handles removal from its site and raises the Disposed event.
            base.Dispose(disposing);
        }

        /// <summary>
        /// コンポーネントの初期化
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
