namespace WindowsControlLibrary.Interfaces.PPSLagerverwaltung
{
	/// <summary>
	/// Die Zuordnung einer Materialentnahme oder Einlagerung zu einem Fertigungsauftrag, die
	/// die Lagerverwaltung beim Auslagern für die Produktion bekommt: Create legt für jedes
	/// bebuchte Lagereinzelobjekt (leoID) die entnommene Menge an; Serien-, Chargen-,
	/// Zeichnungsnummer, Version und Gebindenummer gehen in die Lagerbewegung.
	/// </summary>
	public interface IEntnahmeEinlagerungZuo
	{
		int AuftragID { get; }

		string Serial { get; }

		string Charge { get; }

		string Zeichnungsnummer { get; }

		string Version { get; }

		string Gebindenummer { get; }

		void Create(int leoID, decimal menge);
	}
}
