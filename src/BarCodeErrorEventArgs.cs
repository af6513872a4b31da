using System;

namespace JalvoRia.VBReport.BarCode
{
	/// <summary>
	/// バーコードで発生したエラーに伴うイベントを記述するためのクラスです。 
	/// </summary>
	public class BarCodeErrorEventArgs : EventArgs
	{
		/// <summary>
		/// BarCodeErrorEventArgs クラスの新しいインスタンスを初期化します。 
		/// </summary>
		/// <param name="errorNo">バーコードで発生したエラーの種類を表すErrorNo型の値です。</param>
		public BarCodeErrorEventArgs(ErrorNo errorNo)
		{
			this.errorNo = errorNo;
		}

		/// <summary>
		/// エラー番号を取得します。 
		/// </summary>
		/// <value>バーコードで発生したエラーの種類を表すErrorNo型の値です。</value>
		public ErrorNo ErrorNo
		{
			get{ return errorNo; }
		}
		/// <summary>
		/// The value is set once in the constructor, so a handler cannot change the reported error.
		/// </summary>
		readonly ErrorNo errorNo;
	}
}
