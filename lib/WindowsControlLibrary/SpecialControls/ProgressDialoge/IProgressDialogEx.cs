using System.Windows.Forms;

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
		/// Wie ShowMessageBox(meldung), mit Überschrift und Symbol.
		/// </summary>
		void ShowMessageBox(string meldung, string überschrift, MessageBoxIcon icon);

		/// <summary>
		/// Von der Arbeit gesetzt, wenn sie ohne Erfolg aufhört: der Dialog endet mit Cancel.
		/// </summary>
		bool Cancel { get; set; }

		/// <summary>
		/// Das Ergebnis, das die Arbeit dem Aufrufer des Dialogs gibt.
		/// </summary>
		object Result { get; set; }

		/// <summary>
		/// Blendet den Dialog aus.
		/// </summary>
		void HideMe();
	}
}
