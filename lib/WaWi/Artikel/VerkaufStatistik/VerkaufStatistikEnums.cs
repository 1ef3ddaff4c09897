namespace WaWi.Artikel.VerkaufStatistik
{
	/// <summary>
	/// Artikeltypen, wie die Verkaufsstatistik sie in basisartikel.eArtikelTyp vergleicht (die Werte von ArtikelTyp).
	/// </summary>
	public enum EArtikelTyp
	{
		Warenartikel = 0,
		DienstleistungOhneArtikel = 1
	}

	/// <summary>
	/// Belegtypen, wie die Verkaufsstatistik sie in einkaufbeleg.BelegTyp vergleicht (die gespeicherten BelegTyp-Werte):
	/// Eingangsrechnung ist die Rechnung an den Kunden, deren Artikel die Statistik als verkauft zählt.
	/// </summary>
	public enum EBelegtyp
	{
		Eingangsrechnung = WindowsControlLibrary.Belege.BelegTyp.Rechnung
	}

	/// <summary>
	/// Positionsart in bestellungartikelpositionen.eAlternativPosition (die Werte von AlternativPosition).
	/// </summary>
	public enum EAlternativArtikel
	{
		Standartartikel = 0,
		Alternativartikel = 1,
		Optionalartikel = 2
	}
}
