namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// TimeProgress zum Öffnen und Schließen mit ShowProgressDialog/CloseProgressDialog.
	/// </summary>
	public class TimeProgressDialog : TimeProgress
	{
		public TimeProgressDialog()
		{
		}

		public TimeProgressDialog(bool zeigeVerstrichen, bool zeigeRestzeit, bool abbrechbar)
			: base(zeigeVerstrichen, zeigeRestzeit, abbrechbar)
		{
		}

		/// <summary>
		/// Zeigt den Dialog modal, bis die Arbeit (in ihrem Thread) ihn mit CloseProgressDialog schließt.
		/// </summary>
		public void ShowProgressDialog()
		{
			ShowDialog();
		}

		public void CloseProgressDialog()
		{
			CloseDialog(false);
		}
	}
}
