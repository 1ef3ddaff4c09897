namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Die Befehle, nach denen eine EditableListView gefragt wird (CanExecuteCommand), z.B. bevor ihr
	/// Kontextmenü den Eintrag zeigt.
	/// </summary>
	public enum ControlCommand
	{
		Hinzufügen,
		Bearbeiten,
		Löschen,
		/// <summary>Einfügen aus der Zwischenablage.</summary>
		Paste,
		/// <summary>Ausschneiden, Kopieren und Einfügen.</summary>
		CutCopyPaste
	}
}
