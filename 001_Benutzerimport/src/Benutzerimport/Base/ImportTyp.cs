/*
 * Thirty-five members numbered 0 to 34 without gaps; Null is 0 and so the default of an
 * uninitialised field. A member appended without a value would get 35 automatically.
 */
namespace Benutzerimport.Base
{
	public enum ImportTyp
	{
		Null = 0,
		PPSTypen=1,
		Werkzeuge = 2, 
		Maschinen = 3,
		Arbeitsgänge = 4,
		FiBuTypen = 5,
		Kostenstellen = 6,
		Sachkonten = 7,
		Steuerschlüssel = 8,
		Zahlungsbedingungen = 9,
		StammdatenTypen = 10,
		Orte = 11,
		Kontaktadressen = 12,		
		Rohstoffpreise = 13,
		Termine = 14,
		WaWiTypen = 15,
		Kunden = 16,
		Lieferanten = 17,
		Ansprechpartner = 18,
		Projekte = 19,
		Artikel = 20, 
		Belege = 21,
		Belegpositionen = 22,
		Stücklisten = 23,
		Stücklistenpositionen = 24,
		PersonalTypen = 25,
		Personal = 26,
		Katalogartikelstücklistenpositionen = 27,
		Katalogartikelpreise = 28,
		BankverbindungenGP = 29,
		Artikeltext		   = 30,
		Lager = 31,
		Katalogartikel =32,
		Artikelpreise	   =33,
		Folgeartikel = 34

	
	}
}
