namespace JalvoRia.VBReport.BarCode
{
    /// <summary>
    /// バーコードの種類を表します。
    /// </summary>
    public enum BarCodeType
    {
        JAN13, JAN8, UPCA, UPCE, ITF6, ITF14, ITF16, ITF, Codabar, Code39, Code128, GS1, GS1Fixed, CustomerBarCode, QRCode, PDF417,
        /// <summary>QRCode の別名です。</summary>
        QR = QRCode,
        /// <summary>PDF417 の別名です。</summary>
        PortableDataFile417 = PDF417,
        QUAD = 16, DataMatrix, CodeOneDMatrix
    }

    /// <summary>
    /// バーコードの生成単位を表します。
    /// </summary>
    public enum Unit
    {
        Pixel, Millimeter, Inch, Point
    }

    /// <summary>
    /// バーコードの回転を表します。
    /// </summary>
    public enum Rotate
    {
        Rotate0, Rotate90, Rotate180, Rotate270
    }

    /// <summary>
    /// チェックデジットの計算方法を表します。(Codabar)
    /// </summary>
    public enum CheckPattern
    {
        Modulus16, Modulus10Weight2, Modulus10Weight3, Modulus11, Modulus11Weight, SevenCheckDR, Runes
    }

    /// <summary>
    /// スタートコードセットを表します。(Code128)
    /// </summary>
    public enum Codeset
    {
        Auto, A, B, C
    }

    /// <summary>
    /// バーコードメッセージの表示横位置を表します。
    /// </summary>
    public enum MessageAlign
    {
        Left, Center, Right
    }

    /// <summary>
    /// QR コードのモデルを表します。
    /// </summary>
    public enum QRModel
    {
        Model1 = 1, Model2 = 2
    }

    /// <summary>
    /// QR コードの型番を表します。VersionAuto はデータが収まる最小の型番です。
    /// </summary>
    public enum QRVersion
    {
        VersionAuto = 0,
        Version1, Version2, Version3, Version4, Version5, Version6, Version7, Version8, Version9, Version10,
        Version11, Version12, Version13, Version14, Version15, Version16, Version17, Version18, Version19, Version20,
        Version21, Version22, Version23, Version24, Version25, Version26, Version27, Version28, Version29, Version30,
        Version31, Version32, Version33, Version34, Version35, Version36, Version37, Version38, Version39, Version40
    }

    /// <summary>
    /// QR コードの誤り訂正レベルを表します。
    /// </summary>
    public enum QRLevel
    {
        LevelL, LevelM, LevelQ, LevelH
    }

    /// <summary>
    /// QR コードのマスクパターンを表します。Mask0～Mask7 は規格のマスク 000～111 です。
    /// </summary>
    public enum QRMask
    {
        MaskAuto = 0, Mask0, Mask1, Mask2, Mask3, Mask4, Mask5, Mask6, Mask7
    }

    /// <summary>
    /// 連結 QR コードの作成方法を表します。
    /// </summary>
    public enum QRConnect
    {
        NotConnect, Connect, ConnectAuto
    }

    /// <summary>
    /// PDF417 のシンボルを表します。
    /// </summary>
    public enum PDFModel
    {
        Default, Truncated
    }

    /// <summary>
    /// エラー番号を表します。
    /// </summary>
    public enum ErrorNo
    {
        NoError = 0,
        OK = NoError,
        Type = 101, Unit, Zoom, Point, Rotate, DpiX, DpiY, BlackRatio, BarHeight, BarWidth, Element, Quiet, BarRatio, CharGap, CharSize,
        CheckPattern = 116, CodeSet, Value, CheckDigit,
        QRModel = 120, QRVersion, QRLevel, QRConnectAct, QRConnect, QRSourceIsEmpty, QRSourceIsLarge, QRConnectPos, QREscSeq, QRECIAssin,
        QRKanji, QRNumChar, QRAnkChar, QRByteChar, QRKanjiChar, QRSymbolOver, QRConnectMode, QRTooManySymbol, QRMask,
        PDFModel, PDFColumn, PDFRow, PDFLevel, PDFAspectRatio, PDFSourceIsEmpty, PDFSourceIsLarge, PDFGLIValue, PDFNumChar,
        PDFTextChar, PDFByteChar, PDFSymbolOver,
        /// <summary>倍率の範囲エラー (Zoom と同じ値)</summary>
        ZoomRange = Zoom,
        /// <summary>ポイントの範囲エラー (Point と同じ値)</summary>
        MultiscaleRange = Point
    }

    /// <summary>
    /// バーコードパターンの要素を表します。
    /// </summary>
    internal enum ElementType
    {
        Space, Bar, LongBar, WideSpace, WideBar, Gap
    }

    /// <summary>
    /// 描画先を表します。
    /// </summary>
    public enum GraphicsMode
    {
        Graphics, SVG, emf
    }

    /// <summary>
    /// バーコードのサイズを表します。
    /// </summary>
    public struct BarCodeSizeD
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        public BarCodeSizeD(double width, double height)
        {
            Width = width;
            Height = height;
        }

        /// <summary>
        /// 幅を設定、取得します。
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// 高さを設定、取得します。
        /// </summary>
        public double Height { get; set; }
    }

    /// <summary>
    /// マトリックスコードのモジュール数を表します。
    /// </summary>
    internal struct BarCodeSize
    {
        public int Width;
        public int Height;
    }

    /// <summary>
    /// Error イベントを処理するメソッドを表します。
    /// </summary>
    /// <param name="sender">イベントの発生元</param>
    /// <param name="e">エラー情報</param>
    public delegate void BarCodeErrorEventHandler(object sender, BarCodeErrorEventArgs e);
}
