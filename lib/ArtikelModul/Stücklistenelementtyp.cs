namespace ArtikelModul
{
	/// <summary>
	/// Art einer Stücklistenposition (Spalte art der Tabelle stklst_positionen): 10 ein Artikel, 20 eine
	/// Unterstückliste (so liest sie auch die Lagerverwaltung).
	/// </summary>
	public enum Stücklistenelementtyp
	{
		Artikel = 10,
		Stückliste = 20
	}
}
