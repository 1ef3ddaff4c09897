namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Fortschrittsdialog für Arbeiten im Oberflächenthread: mit Show öffnen, mit SetMaximum,
	/// Increment/PerformStep und SetText melden, mit CloseDialog schließen. Ein Klick auf
	/// Abbrechen setzt Aborted, das die Arbeit abfragt.
	/// </summary>
	public class ProgressDialog3 : ProgressDialogBasis
	{
		public ProgressDialog3()
		{
			ControlBox = false;
		}
	}
}
