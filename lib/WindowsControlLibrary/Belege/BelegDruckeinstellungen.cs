using System;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Einstellungen für den Druck eines Belegkopfs (Bits, Spalte eBelegDruckeinstellungen der Belege).
	/// </summary>
	[Flags]
	public enum BelegDruckeinstellungen
	{
		None = 0,
		ManuellePositionsnummern = 0x1,
		Belegnummer = 0x2,
		Belegnummer2 = 0x4,
		EndgültigerDruck = 0x8,
		OhnePreise = 0x10,
		InBelegwährungDrucken = 0x20,
		Rohs = 0x40,
		LeistungsempfängerDrucken = 0x80,
		MinikopfAufFolgeseiten = 0x100,
		Lieferantennummer = 0x200,
		LagerDrucken = 0x400,
		Gesamtgewicht = 0x800,
		/// <summary>Die zweite Belegnummer an der alternativen Stelle des Formulars.</summary>
		Belegnummer2Alternativ = 0x1000,
		// ohne Quelle (nächste freie Bits; nur der Belegdruck nennt sie): die Historie der Abschlagsrechnungen
		// je Position, die Auftragsadresse im Belegkopf
		ABRHistorie = 0x2000,
		AuftragsadresseAnzeigen = 0x4000,
		/// <summary>Die Vorgabe für neue Belege.</summary>
		Standard = Belegnummer,
		/// <summary>Kennzeichen "die vorhandenen Einstellungen nicht ändern" (kein Druckmerkmal).</summary>
		NichtsÄndern = 0x40000000
	}
}
