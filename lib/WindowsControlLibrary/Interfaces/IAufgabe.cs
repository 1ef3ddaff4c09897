namespace WindowsControlLibrary.Interfaces
{
	/// <summary>
	/// Eine Aufgabe eines Projekts (ProjektModul.Aufgaben.Aufgabe), wie sie Teile ohne Verweis
	/// auf das Projektmodul anzeigen: laufende Nummer und Bezeichnung.
	/// </summary>
	public interface IAufgabe : DatabaseLibrary.IDatabaseRow
	{
		int Nummer { get; }

		string Bezeichnung { get; }
	}
}
