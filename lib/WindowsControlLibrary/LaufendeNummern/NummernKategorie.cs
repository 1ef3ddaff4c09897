namespace WindowsControlLibrary.LaufendeNummern
{
	/// <summary>
	/// Die Gruppe, unter der ein Nummernkreis in der Nummerneinrichtung steht (Spalte eKategorie der
	/// Tabelle laufendenummern).
	/// </summary>
	public enum NummernKategorie
	{
		Allgemein = 0,
		Einkauf = 1,
		VerkaufAuftrag = 2,
		WaWiArtikelAlpha = 3,
		WaWiArtikelLang = 4,
		WaWiBuchungen = 5,
		WaWiFakturaAktiv = 6,
		PPSArtikel = 7,
		LogistikLadungsträger = 8
	}
}
