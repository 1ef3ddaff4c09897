using WindowsControlLibrary.Belege;

namespace WaWi.Artikel.Artikelstamm
{
	/// <summary>
	/// Die Abruf-Belegarten der Tabelle einkaufbeleg, deren geplante Mengen (lagerplanung) ProduktionsartikelLagerInfo
	/// getrennt zählt: Abrufbestellung (des Kunden, verfügt: VerfügtAbruf) und Abrufreservierung (beim Lieferanten,
	/// bestellt: BestelltAbruf). Die Werte sind die BelegTyp-Werte, die die Bedarfsliste (Bestellvorschläge) und der
	/// Bedarfsabgleich der Produktion für die verfügten bzw. bestellten Abrufmengen lesen.
	/// </summary>
	public enum EinkaufBelegTyp
	{
		Abrufbestellung = BelegTyp.AbrufAuftragVerkauf,
		Abrufreservierung = BelegTyp.AbrufBestellung
	}
}
