using WindowsControlLibrary.Belege;

namespace WaWi.Belege.Bedarfsliste
{
	/// <summary>
	/// Die Belegarten, nach denen die Bedarfsliste die Belege der Tabelle einkaufbeleg (Spalte BelegTyp) liest:
	/// "bestätigt" sind Auftrag und Bestellung, die immer zählen; "angelegt" sind die Abrufaufträge und
	/// Abrufbestellungen, die nur mit "Abrufaufträge"/"Abrufbestellungen" zählen. Die Werte sind die BelegTyp-Werte,
	/// die der gleiche Bedarfsabgleich der Produktion (PPS VerfügtArtikelFinder) für dieselben Fälle liest.
	/// </summary>
	public enum Belegart
	{
		AuftragAngelegt = BelegTyp.AbrufAuftragVerkauf,
		AuftragBestätigt = BelegTyp.Auftrag,
		BestellungAngelegt = BelegTyp.AbrufBestellung,
		BestellungBestätigt = BelegTyp.Bestellung
	}
}
