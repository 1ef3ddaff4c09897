namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Die Terminmaske des PIM-Teils (PIMModul.TermineFormular), die die Terminliste
	/// (WaWi.Geschäftspartner.TermineControl) zur Laufzeit lädt, um einen Termin dort zu löschen.
	/// </summary>
	public interface ITerminFormular
	{
		void ITerminLöschen(int TerminID);
	}
}
