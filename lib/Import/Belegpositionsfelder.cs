namespace Import
{
	/// <summary>
	/// Die Spalten einer Zeile der Belegpositions-Transferdatei, die BelegPositionenImport liest (list[Zeile, Spalte]; wie bei den
	/// anderen Importen beginnt die erste Spalte mit 1). Die Felder der Einkaufs-Positionen (Quelle, Typ, Positionsnummer, Artikel,
	/// Datum, Mandant, Teilsumme) stehen in derselben Zeile wie die der Auftragspositionen, darum schließt diese Aufzählung an jene an.
	/// Die Reihenfolge der alten Exportdatei nennt keine Quelle: die Werte sind die Spalten in der Reihenfolge, in der der Import
	/// die Felder nennt.
	/// </summary>
	public enum einkaufartikelpos
	{
		QuelleID = 1,
		TypQuelle = 2,
		PosNr = 3,
		Artikelnr = 4,
		BelegDatum = 5,
		MDNr = 6,
		TeilSummeSchalter = 7,
	}

	/// <summary>
	/// Die Felder der Auftragsposition in derselben Zeile (siehe einkaufartikelpos; ohne Quelle, in der Reihenfolge, in der der
	/// Import sie nennt).
	/// </summary>
	public enum auftragpos
	{
		TypBestellartikel = 8,
		MengeBestellt = 9,
		ArtikelBezeichnung1 = 10,
		ArtikelBezeichnung2 = 11,
		ArtikelBezeichnung3 = 12,
		ArtikelBezeichnung4 = 13,
		ArtikelBezeichnung5 = 14,
		EingkaufPreis = 15,
		Rabatt = 16,
		Abzug = 17,
		SteuerSchlüssel = 18,
		Kostenkonto = 19,
		Kostenstelle = 20,
		LieferDatum = 21,
		Druckunterdrückung = 22,
		TeilSummeSchalter = 23,
		Textpos = 24,
		Textvorher = 25,
	}
}
