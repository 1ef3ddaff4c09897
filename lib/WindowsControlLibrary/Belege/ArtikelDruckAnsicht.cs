using System;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Was von einer Belegposition gedruckt wird (Bits, Spalte eArtikelDruckAnsicht der Positionen).
	/// </summary>
	[Flags]
	public enum ArtikelDruckAnsicht
	{
		Keine = 0,
		DruckUnterdrücken = 0x1,
		Artikelnummer = 0x2,
		Bezeichnung = 0x4,
		Bezeichnung2 = 0x8,
		Kurztext = 0x10,
		Langtext = 0x20,
		Preis = 0x40,
		Fälligkeitsdatum = 0x80,
		Fälligkeitsdatum2 = 0x100,
		Lieferanschrift = 0x200,
		ZugeordneterGeschäftspartner = 0x400,
		Zeichnungsnummer = 0x800,
		Versand = 0x1000,
		Seriennummern = 0x2000,
		Zusammenhalten = 0x4000,
		UeberschriftArtikelMenge = 0x8000,
		MengeDesGlobalgerätes = 0x10000,
		Bild = 0x20000,
		WertDarstellung = 0x40000,
		// ohne Quelle (nächste freie Bits; nur der Belegdruck nennt sie)
		Artikelnummer2 = 0x80000,
		Teillieferung = 0x100000,
		Bestellnummer = 0x200000,
		Objekt = 0x400000,
		Projekt = 0x800000,
		Angebotsnummer = 0x1000000,
		Kundenposition = 0x2000000,
		Quellzeile = 0x4000000
	}
}
