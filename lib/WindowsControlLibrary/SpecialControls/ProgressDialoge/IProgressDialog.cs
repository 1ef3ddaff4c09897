namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Was eine Arbeit an ihrem Fortschrittsdialog meldet; die Methoden dürfen aus jedem Thread
	/// gerufen werden.
	/// </summary>
	public interface IProgressDialog
	{
		/// <summary>
		/// Der Benutzer hat abgebrochen.
		/// </summary>
		bool Aborted { get; }

		void SetMinimum(int minimum);
		void SetMaximum(int maximum);
		void SetStep(int schritt);
		void PerformStep();
		void Increment(int wert);
		void SetText(string text);

		/// <summary>
		/// Schließt den Dialog; abgebrochen: die Arbeit ist nicht fertig geworden.
		/// </summary>
		void CloseDialog(bool abgebrochen);
	}
}
