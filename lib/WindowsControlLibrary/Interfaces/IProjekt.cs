namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Ein Projekt (ProjektModul.Projekt), wie es Teile ohne Verweis auf das Projektmodul
	/// anzeigen: Projektnummer und Bezeichnung.
	/// </summary>
	public interface IProjekt : DatabaseLibrary.IDatabaseRow
	{
		string Nummer { get; }

		string Bezeichnung { get; }
	}
}
