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
		/// Zeigt den Dialog ohne zu warten (die Arbeit läuft weiter).
		/// </summary>
		public void ShowProgressDialog()
		{
			Show();
			Refresh();
		}

		public void CloseProgressDialog()
		{
			CloseDialog(false);
		}
	}
}
