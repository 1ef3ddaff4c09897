namespace WaWi.Artikel.Lieferantenkatalog
{
	/// <summary>
	/// Eine Preisposition aus einer DATANORM-Preisdatei (P-Satz): Artikelnummer mit Einkaufs- (Nettopreis)
	/// oder Verkaufspreis (Listenpreis), je nach Preiskennzeichen.
	/// </summary>
	public class Preisobjekt
	{
		public string Artikelnummer;
		public bool Iseinkaufpreis;
		public decimal Einkaufspreis;
		public decimal Verkaufspreis;
	}
}
