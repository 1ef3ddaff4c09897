namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Fortschrittsdialog mit zwei Balken: Gesamt (Arbeitsschritte) und Einzel (Fortschritt des
	/// aktuellen Schritts); die Methoden dürfen aus jedem Thread gerufen werden.
	/// </summary>
	public interface IProgressDialogEx : IProgressDialog
	{
		void SetGesamtMinimum(int minimum);
		void SetGesamtMaximum(int maximum);
		void IncrementGesamt(int wert);
		void SetGesamtCaption(string text);

		void SetEinzelMinimum(int minimum);
		void SetEinzelMaximum(int maximum);
		void IncrementEinzel(int wert);
		void SetEinzelCaption(string text);

		/// <summary>
		/// Setzt den Einzelbalken auf den Anfang.
		/// </summary>
		void ResetEinzelProgress();

		/// <summary>
		/// Zeigt eine Meldung über dem Dialog und wartet auf ihre Bestätigung.
		/// </summary>
		void ShowMessageBox(string meldung);

		/// <summary>
		/// Blendet den Dialog aus.
		/// </summary>
		void HideMe();
	}
}
