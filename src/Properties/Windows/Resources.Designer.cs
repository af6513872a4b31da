namespace JalvoRia.VBReport.BarCode.Properties.Windows
{
    /// <summary>
    /// エラーメッセージのリソースを厳密に型指定して参照するクラスです。
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// このクラスで使用するリソースマネージャを取得します。
        /// </summary>
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("JalvoRia.VBReport.BarCode.Properties.Windows.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>バーコードの種類が正しくありません。</summary>
        internal static string Type { get { return ResourceManager.GetString("Type"); } }
        /// <summary>生成単位が正しくありません。</summary>
        internal static string Unit { get { return ResourceManager.GetString("Unit"); } }
        /// <summary>倍率が範囲外です。</summary>
        internal static string Zoom { get { return ResourceManager.GetString("Zoom"); } }
        /// <summary>ポイントが範囲外です。</summary>
        internal static string Point { get { return ResourceManager.GetString("Point"); } }
        /// <summary>回転角度が正しくありません。</summary>
        internal static string Rotate { get { return ResourceManager.GetString("Rotate"); } }
        /// <summary>X 軸方向の解像度が範囲外です。</summary>
        internal static string DpiX { get { return ResourceManager.GetString("DpiX"); } }
        /// <summary>Y 軸方向の解像度が範囲外です。</summary>
        internal static string DpiY { get { return ResourceManager.GetString("DpiY"); } }
        /// <summary>黒バーの太さの比率が範囲外です。</summary>
        internal static string BlackRatio { get { return ResourceManager.GetString("BlackRatio"); } }
        /// <summary>バーコードの高さが範囲外です。</summary>
        internal static string BarHeight { get { return ResourceManager.GetString("BarHeight"); } }
        /// <summary>バーコードの幅が範囲外です。</summary>
        internal static string BarWidth { get { return ResourceManager.GetString("BarWidth"); } }
        /// <summary>最小エレメント値が範囲外です。</summary>
        internal static string Element { get { return ResourceManager.GetString("Element"); } }
        /// <summary>余白のサイズが範囲外です。</summary>
        internal static string Quiet { get { return ResourceManager.GetString("Quiet"); } }
        /// <summary>太バーのエレメント率が範囲外です。</summary>
        internal static string BarRatio { get { return ResourceManager.GetString("BarRatio"); } }
        /// <summary>キャラクタ間のギャップが範囲外です。</summary>
        internal static string CharGap { get { return ResourceManager.GetString("CharGap"); } }
        /// <summary>フォントサイズが範囲外です。</summary>
        internal static string CharSize { get { return ResourceManager.GetString("CharSize"); } }
        /// <summary>チェックデジットの計算方法が正しくありません。</summary>
        internal static string CheckPattern { get { return ResourceManager.GetString("CheckPattern"); } }
        /// <summary>スタートコードセットが正しくありません。</summary>
        internal static string Codeset { get { return ResourceManager.GetString("Codeset"); } }
        /// <summary>バーコードデータが正しくありません。</summary>
        internal static string Value { get { return ResourceManager.GetString("Value"); } }
        /// <summary>チェックデジットが正しくありません。</summary>
        internal static string CheckDigit { get { return ResourceManager.GetString("CheckDigit"); } }
        /// <summary>QR コードのモデルが正しくありません。</summary>
        internal static string QRModel { get { return ResourceManager.GetString("QRModel"); } }
        /// <summary>QR コードの型番が正しくありません。</summary>
        internal static string QRVersion { get { return ResourceManager.GetString("QRVersion"); } }
        /// <summary>QR コードの誤り訂正レベルが正しくありません。</summary>
        internal static string QRLevel { get { return ResourceManager.GetString("QRLevel"); } }
        /// <summary>このモデルでは連結 QR コードを作成できません。</summary>
        internal static string QRConnectAct { get { return ResourceManager.GetString("QRConnectAct"); } }
        /// <summary>連結 QR コードの設定が正しくありません。</summary>
        internal static string QRConnect { get { return ResourceManager.GetString("QRConnect"); } }
        /// <summary>QR コードのデータがありません。</summary>
        internal static string QRSourceIsEmpty { get { return ResourceManager.GetString("QRSourceIsEmpty"); } }
        /// <summary>QR コードのデータが大きすぎます。</summary>
        internal static string QRSourceIsLarge { get { return ResourceManager.GetString("QRSourceIsLarge"); } }
        /// <summary>連結 QR コードのシンボル番号が範囲外です。</summary>
        internal static string QRConnectPos { get { return ResourceManager.GetString("QRConnectPos"); } }
        /// <summary>QR コードのエスケープシーケンスが正しくありません。</summary>
        internal static string QREscSeq { get { return ResourceManager.GetString("QREscSeq"); } }
        /// <summary>このモデルでは ECI 指定を使用できません。</summary>
        internal static string QRECIAssin { get { return ResourceManager.GetString("QRECIAssin"); } }
        /// <summary>QR コードの漢字データが正しくありません。</summary>
        internal static string QRKanji { get { return ResourceManager.GetString("QRKanji"); } }
        /// <summary>QR コードの数字データが正しくありません。</summary>
        internal static string QRNumChar { get { return ResourceManager.GetString("QRNumChar"); } }
        /// <summary>QR コードの英数字データが正しくありません。</summary>
        internal static string QRAnkChar { get { return ResourceManager.GetString("QRAnkChar"); } }
        /// <summary>QR コードの 8 ビットバイトデータが正しくありません。</summary>
        internal static string QRByteChar { get { return ResourceManager.GetString("QRByteChar"); } }
        /// <summary>QR コードの漢字データが正しくありません。</summary>
        internal static string QRKanjiChar { get { return ResourceManager.GetString("QRKanjiChar"); } }
        /// <summary>連結 QR コードのシンボル番号が範囲外です。</summary>
        internal static string QRSymbolOver { get { return ResourceManager.GetString("QRSymbolOver"); } }
        /// <summary>連結 QR コードでは型番を指定してください。</summary>
        internal static string QRConnectMode { get { return ResourceManager.GetString("QRConnectMode"); } }
        /// <summary>連結 QR コードのシンボル数が多すぎます。</summary>
        internal static string QRTooManySymbol { get { return ResourceManager.GetString("QRTooManySymbol"); } }
        /// <summary>QR コードのマスクパターンが正しくありません。</summary>
        internal static string QRMask { get { return ResourceManager.GetString("QRMask"); } }
        /// <summary>PDF417 のシンボルが正しくありません。</summary>
        internal static string PDFModel { get { return ResourceManager.GetString("PDFModel"); } }
        /// <summary>PDF417 の列数が範囲外です。</summary>
        internal static string PDFColumn { get { return ResourceManager.GetString("PDFColumn"); } }
        /// <summary>PDF417 の行数が範囲外です。</summary>
        internal static string PDFRow { get { return ResourceManager.GetString("PDFRow"); } }
        /// <summary>PDF417 のエラー訂正レベルが範囲外です。</summary>
        internal static string PDFLevel { get { return ResourceManager.GetString("PDFLevel"); } }
        /// <summary>PDF417 のモジュールの高さが範囲外です。</summary>
        internal static string PDFAspectRatio { get { return ResourceManager.GetString("PDFAspectRatio"); } }
        /// <summary>PDF417 のデータがありません。</summary>
        internal static string PDFSourceIsEmpty { get { return ResourceManager.GetString("PDFSourceIsEmpty"); } }
        /// <summary>PDF417 のデータが大きすぎます。</summary>
        internal static string PDFSourceIsLarge { get { return ResourceManager.GetString("PDFSourceIsLarge"); } }
        /// <summary>PDF417 の GLI 値が正しくありません。</summary>
        internal static string PDFGLIValue { get { return ResourceManager.GetString("PDFGLIValue"); } }
        /// <summary>PDF417 の数字データが正しくありません。</summary>
        internal static string PDFNumChar { get { return ResourceManager.GetString("PDFNumChar"); } }
        /// <summary>PDF417 のテキストデータが正しくありません。</summary>
        internal static string PDFTextChar { get { return ResourceManager.GetString("PDFTextChar"); } }
        /// <summary>PDF417 のバイトデータが正しくありません。</summary>
        internal static string PDFByteChar { get { return ResourceManager.GetString("PDFByteChar"); } }
        /// <summary>PDF417 のデータが指定した行数、列数に収まりません。</summary>
        internal static string PDFSymbolOver { get { return ResourceManager.GetString("PDFSymbolOver"); } }
    }
}
