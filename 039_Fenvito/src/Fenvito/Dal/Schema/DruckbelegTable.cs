using System;
using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// druckbeleg schema.
	/// </summary>
	public sealed class DruckbelegTable : Table
	{
		/// <summary>
		/// druckbeleg.DruckBelegSessionID representation object.
		/// </summary>
		public readonly TableColumn DruckBelegSessionID;

		/// <summary>
		/// druckbeleg.BelegPositionsID representation object.
		/// </summary>
		public readonly TableColumn BelegPositionsID;

		/// <summary>
		/// druckbeleg.Positionsnummer representation object.
		/// </summary>
		public readonly TableColumn Positionsnummer;

		/// <summary>
		/// druckbeleg.aPositionsnummerAnzeige representation object.
		/// </summary>
		public readonly TableColumn aPositionsnummerAnzeige;

		/// <summary>
		/// druckbeleg.aPositionsTyp representation object.
		/// </summary>
		public readonly TableColumn aPositionsTyp;

		/// <summary>
		/// druckbeleg.VariantenID representation object.
		/// </summary>
		public readonly TableColumn VariantenID;

		/// <summary>
		/// druckbeleg.aArtikelnummer representation object.
		/// </summary>
		public readonly TableColumn aArtikelnummer;

		/// <summary>
		/// druckbeleg.aArtikelnummer1Grafikpfad representation object.
		/// </summary>
		public readonly TableColumn aArtikelnummer1Grafikpfad;

		/// <summary>
		/// druckbeleg.aArtikelnummer2 representation object.
		/// </summary>
		public readonly TableColumn aArtikelnummer2;

		/// <summary>
		/// druckbeleg.aArtikelnummer2Grafikpfad representation object.
		/// </summary>
		public readonly TableColumn aArtikelnummer2Grafikpfad;

		/// <summary>
		/// druckbeleg.aBezeichnung1 representation object.
		/// </summary>
		public readonly TableColumn aBezeichnung1;

		/// <summary>
		/// druckbeleg.aBezeichnung1Grafikpfad representation object.
		/// </summary>
		public readonly TableColumn aBezeichnung1Grafikpfad;

		/// <summary>
		/// druckbeleg.aBezeichnung2 representation object.
		/// </summary>
		public readonly TableColumn aBezeichnung2;

		/// <summary>
		/// druckbeleg.aBezeichnung2Grafikpfad representation object.
		/// </summary>
		public readonly TableColumn aBezeichnung2Grafikpfad;

		/// <summary>
		/// druckbeleg.aEinheit representation object.
		/// </summary>
		public readonly TableColumn aEinheit;

		/// <summary>
		/// druckbeleg.fpEinzelpreis representation object.
		/// </summary>
		public readonly TableColumn fpEinzelpreis;

		/// <summary>
		/// druckbeleg.fpEinzelpreisPro representation object.
		/// </summary>
		public readonly TableColumn fpEinzelpreisPro;

		/// <summary>
		/// druckbeleg.fpMenge representation object.
		/// </summary>
		public readonly TableColumn fpMenge;

		/// <summary>
		/// druckbeleg.fpGesamtpreis representation object.
		/// </summary>
		public readonly TableColumn fpGesamtpreis;

		/// <summary>
		/// druckbeleg.fpRabatt representation object.
		/// </summary>
		public readonly TableColumn fpRabatt;

		/// <summary>
		/// druckbeleg.aText1 representation object.
		/// </summary>
		public readonly TableColumn aText1;

		/// <summary>
		/// druckbeleg.aText2 representation object.
		/// </summary>
		public readonly TableColumn aText2;

		/// <summary>
		/// druckbeleg.aFormatTyp representation object.
		/// </summary>
		public readonly TableColumn aFormatTyp;

		/// <summary>
		/// druckbeleg.xTeilsumme representation object.
		/// </summary>
		public readonly TableColumn xTeilsumme;

		/// <summary>
		/// druckbeleg.bZusammenhalten representation object.
		/// </summary>
		public readonly TableColumn bZusammenhalten;

		/// <summary>
		/// druckbeleg.bChargentabelleAnzeigen representation object.
		/// </summary>
		public readonly TableColumn bChargentabelleAnzeigen;

		/// <summary>
		/// druckbeleg.bSkonto representation object.
		/// </summary>
		public readonly TableColumn bSkonto;

		/// <summary>
		/// druckbeleg.aBestellnummer representation object.
		/// </summary>
		public readonly TableColumn aBestellnummer;

		/// <summary>
		/// druckbeleg.aBestellnummer4BC representation object.
		/// </summary>
		public readonly TableColumn aBestellnummer4BC;

		/// <summary>
		/// druckbeleg.aBestellnummerGrafikpfad representation object.
		/// </summary>
		public readonly TableColumn aBestellnummerGrafikpfad;

		/// <summary>
		/// druckbeleg.aQuellzeile representation object.
		/// </summary>
		public readonly TableColumn aQuellzeile;

		/// <summary>
		/// druckbeleg.aKundenpositionsnummer representation object.
		/// </summary>
		public readonly TableColumn aKundenpositionsnummer;

		/// <summary>
		/// druckbeleg.dateFaellig representation object.
		/// </summary>
		public readonly TableColumn dateFaellig;

		/// <summary>
		/// druckbeleg.dateFaellig2 representation object.
		/// </summary>
		public readonly TableColumn dateFaellig2;

		/// <summary>
		/// druckbeleg.aAlternativ representation object.
		/// </summary>
		public readonly TableColumn aAlternativ;

		/// <summary>
		/// druckbeleg.aLieferanschrift representation object.
		/// </summary>
		public readonly TableColumn aLieferanschrift;

		/// <summary>
		/// druckbeleg.aObjekt representation object.
		/// </summary>
		public readonly TableColumn aObjekt;

		/// <summary>
		/// druckbeleg.aProjekt representation object.
		/// </summary>
		public readonly TableColumn aProjekt;

		/// <summary>
		/// druckbeleg.aBereitsgeliefert representation object.
		/// </summary>
		public readonly TableColumn aBereitsgeliefert;

		/// <summary>
		/// druckbeleg.aAbrufGesamtmenge representation object.
		/// </summary>
		public readonly TableColumn aAbrufGesamtmenge;

		/// <summary>
		/// druckbeleg.aAbgerufeneMenge representation object.
		/// </summary>
		public readonly TableColumn aAbgerufeneMenge;

		/// <summary>
		/// druckbeleg.aLagerbereich representation object.
		/// </summary>
		public readonly TableColumn aLagerbereich;

		/// <summary>
		/// druckbeleg.aLagerplatz representation object.
		/// </summary>
		public readonly TableColumn aLagerplatz;

		/// <summary>
		/// druckbeleg.blobBild representation object.
		/// </summary>
		public readonly TableColumn BlobBild;

		/// <summary>
		/// druckbeleg.aZeichnungsnummer representation object.
		/// </summary>
		public readonly TableColumn aZeichnungsnummer;

		/// <summary>
		/// druckbeleg.aZeichnungsnummer4BC representation object.
		/// </summary>
		public readonly TableColumn aZeichnungsnummer4BC;

		/// <summary>
		/// druckbeleg.aZeichnungsnummerGrafikpfad representation object.
		/// </summary>
		public readonly TableColumn aZeichnungsnummerGrafikpfad;

		/// <summary>
		/// druckbeleg.aZugeordneterGP representation object.
		/// </summary>
		public readonly TableColumn aZugeordneterGP;

		/// <summary>
		/// druckbeleg.aTransportart representation object.
		/// </summary>
		public readonly TableColumn aTransportart;

		/// <summary>
		/// druckbeleg.aTransportdienst representation object.
		/// </summary>
		public readonly TableColumn aTransportdienst;

		/// <summary>
		/// druckbeleg.aLieferbedingung representation object.
		/// </summary>
		public readonly TableColumn aLieferbedingung;

		/// <summary>
		/// druckbeleg.aVersandinfo representation object.
		/// </summary>
		public readonly TableColumn aVersandinfo;

		/// <summary>
		/// druckbeleg.aPaketnummer representation object.
		/// </summary>
		public readonly TableColumn aPaketnummer;

		/// <summary>
		/// druckbeleg.aTransportversicherung representation object.
		/// </summary>
		public readonly TableColumn aTransportversicherung;

		/// <summary>
		/// druckbeleg.BelegNr2 representation object.
		/// </summary>
		public readonly TableColumn BelegNr2;

		/// <summary>
		/// druckbeleg.Version representation object.
		/// </summary>
		public readonly TableColumn Version;

		/// <summary>
		/// druckbeleg.aVersion representation object.
		/// </summary>
		public readonly TableColumn aVersion;

		/// <summary>
		/// druckbeleg.dateVersionVon representation object.
		/// </summary>
		public readonly TableColumn dateVersionVon;

		/// <summary>
		/// druckbeleg.aAnschriftTyp representation object.
		/// </summary>
		public readonly TableColumn aAnschriftTyp;

		/// <summary>
		/// druckbeleg.aIntraLand representation object.
		/// </summary>
		public readonly TableColumn aIntraLand;

		/// <summary>
		/// druckbeleg.aIntraRegion representation object.
		/// </summary>
		public readonly TableColumn aIntraRegion;

		/// <summary>
		/// druckbeleg.aWarennummer representation object.
		/// </summary>
		public readonly TableColumn aWarennummer;

		/// <summary>
		/// druckbeleg.fpGesamtgewicht representation object.
		/// </summary>
		public readonly TableColumn fpGesamtgewicht;

		/// <summary>
		/// druckbeleg.aGewichtEinheit representation object.
		/// </summary>
		public readonly TableColumn aGewichtEinheit;

		/// <summary>
		/// druckbeleg.aAngebotsnummer representation object.
		/// </summary>
		public readonly TableColumn aAngebotsnummer;

		/// <summary>
		/// druckbeleg.aEntsprichtEinheit representation object.
		/// </summary>
		public readonly TableColumn aEntsprichtEinheit;

		/// <summary>
		/// druckbeleg.fpEntsprichtMenge representation object.
		/// </summary>
		public readonly TableColumn fpEntsprichtMenge;

		/// <summary>
		/// druckbeleg.fpEntsprichtEinzelpreis representation object.
		/// </summary>
		public readonly TableColumn fpEntsprichtEinzelpreis;

		/// <summary>
		/// druckbeleg.aEinzelpreisProEinheit representation object.
		/// </summary>
		public readonly TableColumn aEinzelpreisProEinheit;

		/// <summary>
		/// druckbeleg.aKundenartikelnummer representation object.
		/// </summary>
		public readonly TableColumn aKundenartikelnummer;

		/// <summary>
		/// druckbeleg.aAnsprechpartner representation object.
		/// </summary>
		public readonly TableColumn aAnsprechpartner;

		/// <summary>
		/// druckbeleg.UserID representation object.
		/// </summary>
		public readonly TableColumn UserID;

		/// <summary>
		/// druckbeleg.aPosSteuerSchluessel representation object.
		/// </summary>
		public readonly TableColumn aPosSteuerSchluessel;

		/// <summary>
		/// druckbeleg.aFA_Bemerkung representation object.
		/// </summary>
		public readonly TableColumn aFABemerkung;

		/// <summary>
		/// druckbeleg.aBelegnummer1_4BC representation object.
		/// </summary>
		public readonly TableColumn aBelegnummer14BC;

		/// <summary>
		/// druckbeleg.aBelegnummer1_Grafikpfad representation object.
		/// </summary>
		public readonly TableColumn aBelegnummer1Grafikpfad;

		/// <summary>
		/// druckbeleg.aBelegnummer2_4BC representation object.
		/// </summary>
		public readonly TableColumn aBelegnummer24BC;

		/// <summary>
		/// druckbeleg.aBelegnummer2_Grafikpfad representation object.
		/// </summary>
		public readonly TableColumn aBelegnummer2Grafikpfad;

		/// <summary>
		/// DruckbelegTable constructor.
		/// </summary>
		public DruckbelegTable(string alias)
			: base("druckbeleg", alias)
		{
			// Each string is the column name as written in the database, and it may differ from
			// the field name. This table's constructor never assigns primaryKey or autoInc, so it
			// keeps whatever the base Table sets.
			this.DruckBelegSessionID = new TableColumn(this, "DruckBelegSessionID");
			this.BelegPositionsID = new TableColumn(this, "BelegPositionsID");
			this.Positionsnummer = new TableColumn(this, "Positionsnummer");
			this.aPositionsnummerAnzeige = new TableColumn(this, "aPositionsnummerAnzeige");
			this.aPositionsTyp = new TableColumn(this, "aPositionsTyp");
			this.VariantenID = new TableColumn(this, "VariantenID");
			this.aArtikelnummer = new TableColumn(this, "aArtikelnummer");
			this.aArtikelnummer1Grafikpfad = new TableColumn(this, "aArtikelnummer1Grafikpfad");
			this.aArtikelnummer2 = new TableColumn(this, "aArtikelnummer2");
			this.aArtikelnummer2Grafikpfad = new TableColumn(this, "aArtikelnummer2Grafikpfad");
			this.aBezeichnung1 = new TableColumn(this, "aBezeichnung1");
			this.aBezeichnung1Grafikpfad = new TableColumn(this, "aBezeichnung1Grafikpfad");
			this.aBezeichnung2 = new TableColumn(this, "aBezeichnung2");
			this.aBezeichnung2Grafikpfad = new TableColumn(this, "aBezeichnung2Grafikpfad");
			this.aEinheit = new TableColumn(this, "aEinheit");
			this.fpEinzelpreis = new TableColumn(this, "fpEinzelpreis");
			this.fpEinzelpreisPro = new TableColumn(this, "fpEinzelpreisPro");
			this.fpMenge = new TableColumn(this, "fpMenge");
			this.fpGesamtpreis = new TableColumn(this, "fpGesamtpreis");
			this.fpRabatt = new TableColumn(this, "fpRabatt");
			this.aText1 = new TableColumn(this, "aText1");
			this.aText2 = new TableColumn(this, "aText2");
			this.aFormatTyp = new TableColumn(this, "aFormatTyp");
			this.xTeilsumme = new TableColumn(this, "xTeilsumme");
			this.bZusammenhalten = new TableColumn(this, "bZusammenhalten");
			this.bChargentabelleAnzeigen = new TableColumn(this, "bChargentabelleAnzeigen");
			this.bSkonto = new TableColumn(this, "bSkonto");
			this.aBestellnummer = new TableColumn(this, "aBestellnummer");
			this.aBestellnummer4BC = new TableColumn(this, "aBestellnummer4BC");
			this.aBestellnummerGrafikpfad = new TableColumn(this, "aBestellnummerGrafikpfad");
			this.aQuellzeile = new TableColumn(this, "aQuellzeile");
			this.aKundenpositionsnummer = new TableColumn(this, "aKundenpositionsnummer");
			this.dateFaellig = new TableColumn(this, "dateFaellig");
			this.dateFaellig2 = new TableColumn(this, "dateFaellig2");
			this.aAlternativ = new TableColumn(this, "aAlternativ");
			this.aLieferanschrift = new TableColumn(this, "aLieferanschrift");
			this.aObjekt = new TableColumn(this, "aObjekt");
			this.aProjekt = new TableColumn(this, "aProjekt");
			this.aBereitsgeliefert = new TableColumn(this, "aBereitsgeliefert");
			this.aAbrufGesamtmenge = new TableColumn(this, "aAbrufGesamtmenge");
			this.aAbgerufeneMenge = new TableColumn(this, "aAbgerufeneMenge");
			this.aLagerbereich = new TableColumn(this, "aLagerbereich");
			this.aLagerplatz = new TableColumn(this, "aLagerplatz");
			// The field is BlobBild, but the column text stays "blobBild". Renaming the field must
			// not change the string.
			this.BlobBild = new TableColumn(this, "blobBild");
			this.aZeichnungsnummer = new TableColumn(this, "aZeichnungsnummer");
			this.aZeichnungsnummer4BC = new TableColumn(this, "aZeichnungsnummer4BC");
			this.aZeichnungsnummerGrafikpfad = new TableColumn(this, "aZeichnungsnummerGrafikpfad");
			this.aZugeordneterGP = new TableColumn(this, "aZugeordneterGP");
			this.aTransportart = new TableColumn(this, "aTransportart");
			this.aTransportdienst = new TableColumn(this, "aTransportdienst");
			this.aLieferbedingung = new TableColumn(this, "aLieferbedingung");
			this.aVersandinfo = new TableColumn(this, "aVersandinfo");
			this.aPaketnummer = new TableColumn(this, "aPaketnummer");
			this.aTransportversicherung = new TableColumn(this, "aTransportversicherung");
			this.BelegNr2 = new TableColumn(this, "BelegNr2");
			this.Version = new TableColumn(this, "Version");
			this.aVersion = new TableColumn(this, "aVersion");
			this.dateVersionVon = new TableColumn(this, "dateVersionVon");
			this.aAnschriftTyp = new TableColumn(this, "aAnschriftTyp");
			this.aIntraLand = new TableColumn(this, "aIntraLand");
			this.aIntraRegion = new TableColumn(this, "aIntraRegion");
			this.aWarennummer = new TableColumn(this, "aWarennummer");
			this.fpGesamtgewicht = new TableColumn(this, "fpGesamtgewicht");
			this.aGewichtEinheit = new TableColumn(this, "aGewichtEinheit");
			this.aAngebotsnummer = new TableColumn(this, "aAngebotsnummer");
			this.aEntsprichtEinheit = new TableColumn(this, "aEntsprichtEinheit");
			this.fpEntsprichtMenge = new TableColumn(this, "fpEntsprichtMenge");
			this.fpEntsprichtEinzelpreis = new TableColumn(this, "fpEntsprichtEinzelpreis");
			this.aEinzelpreisProEinheit = new TableColumn(this, "aEinzelpreisProEinheit");
			this.aKundenartikelnummer = new TableColumn(this, "aKundenartikelnummer");
			this.aAnsprechpartner = new TableColumn(this, "aAnsprechpartner");
			this.UserID = new TableColumn(this, "UserID");
			this.aPosSteuerSchluessel = new TableColumn(this, "aPosSteuerSchluessel");
			// The column has an underscore ("aFA_Bemerkung") that the field name drops. Queries
			// use the string, so keep it exact.
			this.aFABemerkung = new TableColumn(this, "aFA_Bemerkung");
			// "aBelegnummer1_4BC" maps to aBelegnummer14BC. The underscore is what separates the 1
			// from the 4 in the column name.
			this.aBelegnummer14BC = new TableColumn(this, "aBelegnummer1_4BC");
			this.aBelegnummer1Grafikpfad = new TableColumn(this, "aBelegnummer1_Grafikpfad");
			// The same pattern applies for number 2: the column "aBelegnummer2_4BC" maps to the
			// field aBelegnummer24BC.
			this.aBelegnummer24BC = new TableColumn(this, "aBelegnummer2_4BC");
			this.aBelegnummer2Grafikpfad = new TableColumn(this, "aBelegnummer2_Grafikpfad");
		} // constructor.
	} // class DruckbelegTable.
} // namespace Fenvito.Dal.Schema.
