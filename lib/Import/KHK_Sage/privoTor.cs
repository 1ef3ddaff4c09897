using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using Import.DataSetKlassen;

namespace Import.KHK_Sage
{
	/// <summary>
	/// The typed data set of the KHK Sage import: the tables of the KHK database (articles, variants, suppliers'
	/// articles and prices, addresses, accounts, contacts, bank accounts, payment terms, stock, purchase and sales
	/// documents and their lines) that KHKImportDialog reads through the adapters of privoTorTableAdapters.
	/// Only the columns the dialog uses.
	/// </summary>
	public class privoTor : DataSet
	{
		private readonly KHKArtikelDataTable tKHKArtikel = new KHKArtikelDataTable();
		private readonly KHKArtikelVariantenDataTable tKHKArtikelVarianten = new KHKArtikelVariantenDataTable();
		private readonly KHKArtikelLieferantDataTable tKHKArtikelLieferant = new KHKArtikelLieferantDataTable();
		private readonly KHKArtikelLieferantPreiseDataTable tKHKArtikelLieferantPreise = new KHKArtikelLieferantPreiseDataTable();
		private readonly KHKAdressenDataTable tKHKAdressen = new KHKAdressenDataTable();
		private readonly KHKKontokorrentDataTable tKHKKontokorrent = new KHKKontokorrentDataTable();
		private readonly KHKAnsprechpartnerDataTable tKHKAnsprechpartner = new KHKAnsprechpartnerDataTable();
		private readonly KHKBankverbindungenADataTable tKHKBankverbindungenA = new KHKBankverbindungenADataTable();
		private readonly KHKBankverbindungenDDataTable tKHKBankverbindungenD = new KHKBankverbindungenDDataTable();
		private readonly KHKZahlungskonditionenDataTable tKHKZahlungskonditionen = new KHKZahlungskonditionenDataTable();
		private readonly KHKLagerplatzbestaendeDataTable tKHKLagerplatzbestaende = new KHKLagerplatzbestaendeDataTable();
		private readonly KHKEKBelegeDataTable tKHKEKBelege = new KHKEKBelegeDataTable();
		private readonly KHKEKBelegePositionenDataTable tKHKEKBelegePositionen = new KHKEKBelegePositionenDataTable();
		private readonly KHKVKBelegeDataTable tKHKVKBelege = new KHKVKBelegeDataTable();
		private readonly KHKVKBelegePositionenDataTable tKHKVKBelegePositionen = new KHKVKBelegePositionenDataTable();

		public privoTor()
			: base("privoTor")
		{
			Tables.Add(tKHKArtikel);
			Tables.Add(tKHKArtikelVarianten);
			Tables.Add(tKHKArtikelLieferant);
			Tables.Add(tKHKArtikelLieferantPreise);
			Tables.Add(tKHKAdressen);
			Tables.Add(tKHKKontokorrent);
			Tables.Add(tKHKAnsprechpartner);
			Tables.Add(tKHKBankverbindungenA);
			Tables.Add(tKHKBankverbindungenD);
			Tables.Add(tKHKZahlungskonditionen);
			Tables.Add(tKHKLagerplatzbestaende);
			Tables.Add(tKHKEKBelege);
			Tables.Add(tKHKEKBelegePositionen);
			Tables.Add(tKHKVKBelege);
			Tables.Add(tKHKVKBelegePositionen);
		}

		public KHKArtikelDataTable KHKArtikel
		{
			get { return tKHKArtikel; }
		}

		public KHKArtikelVariantenDataTable KHKArtikelVarianten
		{
			get { return tKHKArtikelVarianten; }
		}

		public KHKArtikelLieferantDataTable KHKArtikelLieferant
		{
			get { return tKHKArtikelLieferant; }
		}

		public KHKArtikelLieferantPreiseDataTable KHKArtikelLieferantPreise
		{
			get { return tKHKArtikelLieferantPreise; }
		}

		public KHKAdressenDataTable KHKAdressen
		{
			get { return tKHKAdressen; }
		}

		public KHKKontokorrentDataTable KHKKontokorrent
		{
			get { return tKHKKontokorrent; }
		}

		public KHKAnsprechpartnerDataTable KHKAnsprechpartner
		{
			get { return tKHKAnsprechpartner; }
		}

		public KHKBankverbindungenADataTable KHKBankverbindungenA
		{
			get { return tKHKBankverbindungenA; }
		}

		public KHKBankverbindungenDDataTable KHKBankverbindungenD
		{
			get { return tKHKBankverbindungenD; }
		}

		public KHKZahlungskonditionenDataTable KHKZahlungskonditionen
		{
			get { return tKHKZahlungskonditionen; }
		}

		public KHKLagerplatzbestaendeDataTable KHKLagerplatzbestaende
		{
			get { return tKHKLagerplatzbestaende; }
		}

		public KHKEKBelegeDataTable KHKEKBelege
		{
			get { return tKHKEKBelege; }
		}

		public KHKEKBelegePositionenDataTable KHKEKBelegePositionen
		{
			get { return tKHKEKBelegePositionen; }
		}

		public KHKVKBelegeDataTable KHKVKBelege
		{
			get { return tKHKVKBelege; }
		}

		public KHKVKBelegePositionenDataTable KHKVKBelegePositionen
		{
			get { return tKHKVKBelegePositionen; }
		}

		public class KHKArtikelDataTable : ImportTabelle<KHKArtikelRow>
		{
			public KHKArtikelDataTable()
				: base("KHKArtikel", b => new KHKArtikelRow(b), "Aktiv", typeof(int), "Artikelgruppe", typeof(string), "Artikelnummer", typeof(string), "Bezeichnung1", typeof(string), "Bezeichnung2", typeof(string), "Chargenpflicht", typeof(int), "Dimensionstext", typeof(string), "Gewichtseinheit", typeof(string), "HArtikelnummer", typeof(string), "Hauptlieferant", typeof(string), "IstEinmalartikel", typeof(int), "IstFertigungsartikel", typeof(int), "IstProvisionierbar", typeof(int), "IstRabattfaehig", typeof(int), "Lagerfuehrung", typeof(int), "Lagermengeneinheit", typeof(string), "Lagerplatzzuordnung", typeof(int), "Mandant", typeof(int), "Memo", typeof(string), "Stuecklistentyp", typeof(int), "Zeichnungsnummer", typeof(string))
			{
			}

			public System.Collections.Generic.IEnumerator<KHKArtikelRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKArtikelRow)row;
			}
		}

		public class KHKArtikelRow : ImportZeile
		{
			internal KHKArtikelRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public int Aktiv { get { return Wert<int>("Aktiv"); } set { this["Aktiv"] = value; } }
			public bool IsAktivNull() { return IsNull("Aktiv"); }
			public string Artikelgruppe { get { return Wert<string>("Artikelgruppe"); } set { this["Artikelgruppe"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelgruppeNull() { return IsNull("Artikelgruppe"); }
			public string Artikelnummer { get { return Wert<string>("Artikelnummer"); } set { this["Artikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummerNull() { return IsNull("Artikelnummer"); }
			public string Bezeichnung1 { get { return Wert<string>("Bezeichnung1"); } set { this["Bezeichnung1"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnung1Null() { return IsNull("Bezeichnung1"); }
			public string Bezeichnung2 { get { return Wert<string>("Bezeichnung2"); } set { this["Bezeichnung2"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnung2Null() { return IsNull("Bezeichnung2"); }
			public int Chargenpflicht { get { return Wert<int>("Chargenpflicht"); } set { this["Chargenpflicht"] = value; } }
			public bool IsChargenpflichtNull() { return IsNull("Chargenpflicht"); }
			public string Dimensionstext { get { return Wert<string>("Dimensionstext"); } set { this["Dimensionstext"] = (object)value ?? DBNull.Value; } }
			public bool IsDimensionstextNull() { return IsNull("Dimensionstext"); }
			public string Gewichtseinheit { get { return Wert<string>("Gewichtseinheit"); } set { this["Gewichtseinheit"] = (object)value ?? DBNull.Value; } }
			public bool IsGewichtseinheitNull() { return IsNull("Gewichtseinheit"); }
			public string HArtikelnummer { get { return Wert<string>("HArtikelnummer"); } set { this["HArtikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsHArtikelnummerNull() { return IsNull("HArtikelnummer"); }
			public string Hauptlieferant { get { return Wert<string>("Hauptlieferant"); } set { this["Hauptlieferant"] = (object)value ?? DBNull.Value; } }
			public bool IsHauptlieferantNull() { return IsNull("Hauptlieferant"); }
			public int IstEinmalartikel { get { return Wert<int>("IstEinmalartikel"); } set { this["IstEinmalartikel"] = value; } }
			public bool IsIstEinmalartikelNull() { return IsNull("IstEinmalartikel"); }
			public int IstFertigungsartikel { get { return Wert<int>("IstFertigungsartikel"); } set { this["IstFertigungsartikel"] = value; } }
			public bool IsIstFertigungsartikelNull() { return IsNull("IstFertigungsartikel"); }
			public int IstProvisionierbar { get { return Wert<int>("IstProvisionierbar"); } set { this["IstProvisionierbar"] = value; } }
			public bool IsIstProvisionierbarNull() { return IsNull("IstProvisionierbar"); }
			public int IstRabattfaehig { get { return Wert<int>("IstRabattfaehig"); } set { this["IstRabattfaehig"] = value; } }
			public bool IsIstRabattfaehigNull() { return IsNull("IstRabattfaehig"); }
			public int Lagerfuehrung { get { return Wert<int>("Lagerfuehrung"); } set { this["Lagerfuehrung"] = value; } }
			public bool IsLagerfuehrungNull() { return IsNull("Lagerfuehrung"); }
			public string Lagermengeneinheit { get { return Wert<string>("Lagermengeneinheit"); } set { this["Lagermengeneinheit"] = (object)value ?? DBNull.Value; } }
			public bool IsLagermengeneinheitNull() { return IsNull("Lagermengeneinheit"); }
			public int Lagerplatzzuordnung { get { return Wert<int>("Lagerplatzzuordnung"); } set { this["Lagerplatzzuordnung"] = value; } }
			public bool IsLagerplatzzuordnungNull() { return IsNull("Lagerplatzzuordnung"); }
			public int Mandant { get { return Wert<int>("Mandant"); } set { this["Mandant"] = value; } }
			public bool IsMandantNull() { return IsNull("Mandant"); }
			public string Memo { get { return Wert<string>("Memo"); } set { this["Memo"] = (object)value ?? DBNull.Value; } }
			public bool IsMemoNull() { return IsNull("Memo"); }
			public int Stuecklistentyp { get { return Wert<int>("Stuecklistentyp"); } set { this["Stuecklistentyp"] = value; } }
			public bool IsStuecklistentypNull() { return IsNull("Stuecklistentyp"); }
			public string Zeichnungsnummer { get { return Wert<string>("Zeichnungsnummer"); } set { this["Zeichnungsnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsZeichnungsnummerNull() { return IsNull("Zeichnungsnummer"); }
		}

		public class KHKArtikelVariantenDataTable : ImportTabelle<KHKArtikelVariantenRow>
		{
			public KHKArtikelVariantenDataTable()
				: base("KHKArtikelVarianten", b => new KHKArtikelVariantenRow(b), "EANNummer", typeof(string), "Gewicht", typeof(decimal), "KalkulatorischerEK", typeof(decimal), "Lagerbestand", typeof(decimal), "LetzterEK", typeof(decimal))
			{
			}

			public System.Collections.Generic.IEnumerator<KHKArtikelVariantenRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKArtikelVariantenRow)row;
			}
		}

		public class KHKArtikelVariantenRow : ImportZeile
		{
			internal KHKArtikelVariantenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string EANNummer { get { return Wert<string>("EANNummer"); } set { this["EANNummer"] = (object)value ?? DBNull.Value; } }
			public bool IsEANNummerNull() { return IsNull("EANNummer"); }
			public decimal Gewicht { get { return Wert<decimal>("Gewicht"); } set { this["Gewicht"] = value; } }
			public bool IsGewichtNull() { return IsNull("Gewicht"); }
			public decimal KalkulatorischerEK { get { return Wert<decimal>("KalkulatorischerEK"); } set { this["KalkulatorischerEK"] = value; } }
			public bool IsKalkulatorischerEKNull() { return IsNull("KalkulatorischerEK"); }
			public decimal Lagerbestand { get { return Wert<decimal>("Lagerbestand"); } set { this["Lagerbestand"] = value; } }
			public bool IsLagerbestandNull() { return IsNull("Lagerbestand"); }
			public decimal LetzterEK { get { return Wert<decimal>("LetzterEK"); } set { this["LetzterEK"] = value; } }
			public bool IsLetzterEKNull() { return IsNull("LetzterEK"); }
		}

		public class KHKArtikelLieferantDataTable : ImportTabelle<KHKArtikelLieferantRow>
		{
			public KHKArtikelLieferantDataTable()
				: base("KHKArtikelLieferant", b => new KHKArtikelLieferantRow(b), "Artikelnummer", typeof(string), "Bestellnummer", typeof(string), "Einkaufsmengeneinheit", typeof(string), "Einzelpreis", typeof(decimal), "Lieferant", typeof(string), "Mandant", typeof(int), "Mindestbestellmenge", typeof(decimal), "PreiseinheitEK", typeof(int))
			{
			}

			public System.Collections.Generic.IEnumerator<KHKArtikelLieferantRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKArtikelLieferantRow)row;
			}
		}

		public class KHKArtikelLieferantRow : ImportZeile
		{
			internal KHKArtikelLieferantRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Artikelnummer { get { return Wert<string>("Artikelnummer"); } set { this["Artikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummerNull() { return IsNull("Artikelnummer"); }
			public string Bestellnummer { get { return Wert<string>("Bestellnummer"); } set { this["Bestellnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsBestellnummerNull() { return IsNull("Bestellnummer"); }
			public string Einkaufsmengeneinheit { get { return Wert<string>("Einkaufsmengeneinheit"); } set { this["Einkaufsmengeneinheit"] = (object)value ?? DBNull.Value; } }
			public bool IsEinkaufsmengeneinheitNull() { return IsNull("Einkaufsmengeneinheit"); }
			public decimal Einzelpreis { get { return Wert<decimal>("Einzelpreis"); } set { this["Einzelpreis"] = value; } }
			public bool IsEinzelpreisNull() { return IsNull("Einzelpreis"); }
			public string Lieferant { get { return Wert<string>("Lieferant"); } set { this["Lieferant"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferantNull() { return IsNull("Lieferant"); }
			public int Mandant { get { return Wert<int>("Mandant"); } set { this["Mandant"] = value; } }
			public bool IsMandantNull() { return IsNull("Mandant"); }
			public decimal Mindestbestellmenge { get { return Wert<decimal>("Mindestbestellmenge"); } set { this["Mindestbestellmenge"] = value; } }
			public bool IsMindestbestellmengeNull() { return IsNull("Mindestbestellmenge"); }
			public int PreiseinheitEK { get { return Wert<int>("PreiseinheitEK"); } set { this["PreiseinheitEK"] = value; } }
			public bool IsPreiseinheitEKNull() { return IsNull("PreiseinheitEK"); }
		}

		public class KHKArtikelLieferantPreiseDataTable : ImportTabelle<KHKArtikelLieferantPreiseRow>
		{
			public KHKArtikelLieferantPreiseDataTable()
				: base("KHKArtikelLieferantPreise", b => new KHKArtikelLieferantPreiseRow(b), "AbMenge", typeof(decimal), "Artikelnummer", typeof(string), "Einzelpreis", typeof(decimal), "Lieferant", typeof(string))
			{
			}

			public System.Collections.Generic.IEnumerator<KHKArtikelLieferantPreiseRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKArtikelLieferantPreiseRow)row;
			}
		}

		public class KHKArtikelLieferantPreiseRow : ImportZeile
		{
			internal KHKArtikelLieferantPreiseRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public decimal AbMenge { get { return Wert<decimal>("AbMenge"); } set { this["AbMenge"] = value; } }
			public bool IsAbMengeNull() { return IsNull("AbMenge"); }
			public string Artikelnummer { get { return Wert<string>("Artikelnummer"); } set { this["Artikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummerNull() { return IsNull("Artikelnummer"); }
			public decimal Einzelpreis { get { return Wert<decimal>("Einzelpreis"); } set { this["Einzelpreis"] = value; } }
			public bool IsEinzelpreisNull() { return IsNull("Einzelpreis"); }
			public string Lieferant { get { return Wert<string>("Lieferant"); } set { this["Lieferant"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferantNull() { return IsNull("Lieferant"); }
		}

		public class KHKAdressenDataTable : ImportTabelle<KHKAdressenRow>
		{
			public KHKAdressenDataTable()
				: base("KHKAdressen", b => new KHKAdressenRow(b), "EMail", typeof(string), "LieferLand", typeof(string), "LieferOrt", typeof(string), "LieferPLZ", typeof(string), "LieferStrasse", typeof(string), "Memo", typeof(string), "Mobilfunk", typeof(string), "Name1", typeof(string), "Name2", typeof(string), "PostLand", typeof(string), "PostOrt", typeof(string), "PostPLZ", typeof(string), "PostStrasse", typeof(string), "Referenz", typeof(string), "Telefax", typeof(string), "Telefon", typeof(string))
			{
			}

			public System.Collections.Generic.IEnumerator<KHKAdressenRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKAdressenRow)row;
			}
		}

		public class KHKAdressenRow : ImportZeile
		{
			internal KHKAdressenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string EMail { get { return Wert<string>("EMail"); } set { this["EMail"] = (object)value ?? DBNull.Value; } }
			public bool IsEMailNull() { return IsNull("EMail"); }
			public string LieferLand { get { return Wert<string>("LieferLand"); } set { this["LieferLand"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferLandNull() { return IsNull("LieferLand"); }
			public string LieferOrt { get { return Wert<string>("LieferOrt"); } set { this["LieferOrt"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferOrtNull() { return IsNull("LieferOrt"); }
			public string LieferPLZ { get { return Wert<string>("LieferPLZ"); } set { this["LieferPLZ"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferPLZNull() { return IsNull("LieferPLZ"); }
			public string LieferStrasse { get { return Wert<string>("LieferStrasse"); } set { this["LieferStrasse"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferStrasseNull() { return IsNull("LieferStrasse"); }
			public string Memo { get { return Wert<string>("Memo"); } set { this["Memo"] = (object)value ?? DBNull.Value; } }
			public bool IsMemoNull() { return IsNull("Memo"); }
			public string Mobilfunk { get { return Wert<string>("Mobilfunk"); } set { this["Mobilfunk"] = (object)value ?? DBNull.Value; } }
			public bool IsMobilfunkNull() { return IsNull("Mobilfunk"); }
			public string Name1 { get { return Wert<string>("Name1"); } set { this["Name1"] = (object)value ?? DBNull.Value; } }
			public bool IsName1Null() { return IsNull("Name1"); }
			public string Name2 { get { return Wert<string>("Name2"); } set { this["Name2"] = (object)value ?? DBNull.Value; } }
			public bool IsName2Null() { return IsNull("Name2"); }
			public string PostLand { get { return Wert<string>("PostLand"); } set { this["PostLand"] = (object)value ?? DBNull.Value; } }
			public bool IsPostLandNull() { return IsNull("PostLand"); }
			public string PostOrt { get { return Wert<string>("PostOrt"); } set { this["PostOrt"] = (object)value ?? DBNull.Value; } }
			public bool IsPostOrtNull() { return IsNull("PostOrt"); }
			public string PostPLZ { get { return Wert<string>("PostPLZ"); } set { this["PostPLZ"] = (object)value ?? DBNull.Value; } }
			public bool IsPostPLZNull() { return IsNull("PostPLZ"); }
			public string PostStrasse { get { return Wert<string>("PostStrasse"); } set { this["PostStrasse"] = (object)value ?? DBNull.Value; } }
			public bool IsPostStrasseNull() { return IsNull("PostStrasse"); }
			public string Referenz { get { return Wert<string>("Referenz"); } set { this["Referenz"] = (object)value ?? DBNull.Value; } }
			public bool IsReferenzNull() { return IsNull("Referenz"); }
			public string Telefax { get { return Wert<string>("Telefax"); } set { this["Telefax"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefaxNull() { return IsNull("Telefax"); }
			public string Telefon { get { return Wert<string>("Telefon"); } set { this["Telefon"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefonNull() { return IsNull("Telefon"); }
		}

		public class KHKKontokorrentDataTable : ImportTabelle<KHKKontokorrentRow>
		{
			public KHKKontokorrentDataTable()
				: base("KHKKontokorrent", b => new KHKKontokorrentRow(b), "Adresse", typeof(int), "EULand", typeof(string), "EUUStID", typeof(string), "Kto", typeof(string), "KtoArt", typeof(string), "Lieferbedingung", typeof(string), "Mandant", typeof(int), "Matchcode", typeof(string), "Rechnungsempfaenger", typeof(string), "Versand", typeof(string), "Zahlungskond", typeof(string))
			{
			}

			public System.Collections.Generic.IEnumerator<KHKKontokorrentRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKKontokorrentRow)row;
			}
		}

		public class KHKKontokorrentRow : ImportZeile
		{
			internal KHKKontokorrentRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public int Adresse { get { return Wert<int>("Adresse"); } set { this["Adresse"] = value; } }
			public bool IsAdresseNull() { return IsNull("Adresse"); }
			public string EULand { get { return Wert<string>("EULand"); } set { this["EULand"] = (object)value ?? DBNull.Value; } }
			public bool IsEULandNull() { return IsNull("EULand"); }
			public string EUUStID { get { return Wert<string>("EUUStID"); } set { this["EUUStID"] = (object)value ?? DBNull.Value; } }
			public bool IsEUUStIDNull() { return IsNull("EUUStID"); }
			public string Kto { get { return Wert<string>("Kto"); } set { this["Kto"] = (object)value ?? DBNull.Value; } }
			public bool IsKtoNull() { return IsNull("Kto"); }
			public string KtoArt { get { return Wert<string>("KtoArt"); } set { this["KtoArt"] = (object)value ?? DBNull.Value; } }
			public bool IsKtoArtNull() { return IsNull("KtoArt"); }
			public string Lieferbedingung { get { return Wert<string>("Lieferbedingung"); } set { this["Lieferbedingung"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferbedingungNull() { return IsNull("Lieferbedingung"); }
			public int Mandant { get { return Wert<int>("Mandant"); } set { this["Mandant"] = value; } }
			public bool IsMandantNull() { return IsNull("Mandant"); }
			public string Matchcode { get { return Wert<string>("Matchcode"); } set { this["Matchcode"] = (object)value ?? DBNull.Value; } }
			public bool IsMatchcodeNull() { return IsNull("Matchcode"); }
			public string Rechnungsempfaenger { get { return Wert<string>("Rechnungsempfaenger"); } set { this["Rechnungsempfaenger"] = (object)value ?? DBNull.Value; } }
			public bool IsRechnungsempfaengerNull() { return IsNull("Rechnungsempfaenger"); }
			public string Versand { get { return Wert<string>("Versand"); } set { this["Versand"] = (object)value ?? DBNull.Value; } }
			public bool IsVersandNull() { return IsNull("Versand"); }
			public string Zahlungskond { get { return Wert<string>("Zahlungskond"); } set { this["Zahlungskond"] = (object)value ?? DBNull.Value; } }
			public bool IsZahlungskondNull() { return IsNull("Zahlungskond"); }
		}

		public class KHKAnsprechpartnerDataTable : ImportTabelle<KHKAnsprechpartnerRow>
		{
			public KHKAnsprechpartnerDataTable()
				: base("KHKAnsprechpartner", b => new KHKAnsprechpartnerRow(b), "Abteilung", typeof(string), "Anrede", typeof(string), "Ansprechpartner", typeof(string), "EMail", typeof(string), "Memo", typeof(string), "Mobilfunk", typeof(string), "Position", typeof(string), "Telefax", typeof(string), "Telefon", typeof(string))
			{
			}

			public System.Collections.Generic.IEnumerator<KHKAnsprechpartnerRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKAnsprechpartnerRow)row;
			}
		}

		public class KHKAnsprechpartnerRow : ImportZeile
		{
			internal KHKAnsprechpartnerRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Abteilung { get { return Wert<string>("Abteilung"); } set { this["Abteilung"] = (object)value ?? DBNull.Value; } }
			public bool IsAbteilungNull() { return IsNull("Abteilung"); }
			public string Anrede { get { return Wert<string>("Anrede"); } set { this["Anrede"] = (object)value ?? DBNull.Value; } }
			public bool IsAnredeNull() { return IsNull("Anrede"); }
			public string Ansprechpartner { get { return Wert<string>("Ansprechpartner"); } set { this["Ansprechpartner"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartnerNull() { return IsNull("Ansprechpartner"); }
			public string EMail { get { return Wert<string>("EMail"); } set { this["EMail"] = (object)value ?? DBNull.Value; } }
			public bool IsEMailNull() { return IsNull("EMail"); }
			public string Memo { get { return Wert<string>("Memo"); } set { this["Memo"] = (object)value ?? DBNull.Value; } }
			public bool IsMemoNull() { return IsNull("Memo"); }
			public string Mobilfunk { get { return Wert<string>("Mobilfunk"); } set { this["Mobilfunk"] = (object)value ?? DBNull.Value; } }
			public bool IsMobilfunkNull() { return IsNull("Mobilfunk"); }
			public string Position { get { return Wert<string>("Position"); } set { this["Position"] = (object)value ?? DBNull.Value; } }
			public bool IsPositionNull() { return IsNull("Position"); }
			public string Telefax { get { return Wert<string>("Telefax"); } set { this["Telefax"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefaxNull() { return IsNull("Telefax"); }
			public string Telefon { get { return Wert<string>("Telefon"); } set { this["Telefon"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefonNull() { return IsNull("Telefon"); }
		}

		public class KHKBankverbindungenADataTable : ImportTabelle<KHKBankverbindungenARow>
		{
			public KHKBankverbindungenADataTable()
				: base("KHKBankverbindungenA", b => new KHKBankverbindungenARow(b), "BLZ", typeof(string), "IBAN", typeof(string), "Institut", typeof(string), "Konto", typeof(string), "Swift", typeof(string))
			{
			}

			public System.Collections.Generic.IEnumerator<KHKBankverbindungenARow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKBankverbindungenARow)row;
			}
		}

		public class KHKBankverbindungenARow : ImportZeile
		{
			internal KHKBankverbindungenARow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string BLZ { get { return Wert<string>("BLZ"); } set { this["BLZ"] = (object)value ?? DBNull.Value; } }
			public bool IsBLZNull() { return IsNull("BLZ"); }
			public string IBAN { get { return Wert<string>("IBAN"); } set { this["IBAN"] = (object)value ?? DBNull.Value; } }
			public bool IsIBANNull() { return IsNull("IBAN"); }
			public string Institut { get { return Wert<string>("Institut"); } set { this["Institut"] = (object)value ?? DBNull.Value; } }
			public bool IsInstitutNull() { return IsNull("Institut"); }
			public string Konto { get { return Wert<string>("Konto"); } set { this["Konto"] = (object)value ?? DBNull.Value; } }
			public bool IsKontoNull() { return IsNull("Konto"); }
			public string Swift { get { return Wert<string>("Swift"); } set { this["Swift"] = (object)value ?? DBNull.Value; } }
			public bool IsSwiftNull() { return IsNull("Swift"); }
		}

		public class KHKBankverbindungenDDataTable : ImportTabelle<KHKBankverbindungenDRow>
		{
			public KHKBankverbindungenDDataTable()
				: base("KHKBankverbindungenD", b => new KHKBankverbindungenDRow(b), "BLZ", typeof(string), "IBAN", typeof(string), "Institut", typeof(string), "Konto", typeof(string), "Swift", typeof(string))
			{
			}

			public System.Collections.Generic.IEnumerator<KHKBankverbindungenDRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKBankverbindungenDRow)row;
			}
		}

		public class KHKBankverbindungenDRow : ImportZeile
		{
			internal KHKBankverbindungenDRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string BLZ { get { return Wert<string>("BLZ"); } set { this["BLZ"] = (object)value ?? DBNull.Value; } }
			public bool IsBLZNull() { return IsNull("BLZ"); }
			public string IBAN { get { return Wert<string>("IBAN"); } set { this["IBAN"] = (object)value ?? DBNull.Value; } }
			public bool IsIBANNull() { return IsNull("IBAN"); }
			public string Institut { get { return Wert<string>("Institut"); } set { this["Institut"] = (object)value ?? DBNull.Value; } }
			public bool IsInstitutNull() { return IsNull("Institut"); }
			public string Konto { get { return Wert<string>("Konto"); } set { this["Konto"] = (object)value ?? DBNull.Value; } }
			public bool IsKontoNull() { return IsNull("Konto"); }
			public string Swift { get { return Wert<string>("Swift"); } set { this["Swift"] = (object)value ?? DBNull.Value; } }
			public bool IsSwiftNull() { return IsNull("Swift"); }
		}

		public class KHKZahlungskonditionenDataTable : ImportTabelle<KHKZahlungskonditionenRow>
		{
			public KHKZahlungskonditionenDataTable()
				: base("KHKZahlungskonditionen", b => new KHKZahlungskonditionenRow(b), "Bezeichnung", typeof(string), "Nettobedingung", typeof(string), "Skontobedingung1", typeof(string), "Skontobedingung2", typeof(string), "Skontoprozent1", typeof(decimal), "Skontoprozent2", typeof(decimal), "Zahlungskond", typeof(string))
			{
			}

			public System.Collections.Generic.IEnumerator<KHKZahlungskonditionenRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKZahlungskonditionenRow)row;
			}
		}

		public class KHKZahlungskonditionenRow : ImportZeile
		{
			internal KHKZahlungskonditionenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public string Nettobedingung { get { return Wert<string>("Nettobedingung"); } set { this["Nettobedingung"] = (object)value ?? DBNull.Value; } }
			public bool IsNettobedingungNull() { return IsNull("Nettobedingung"); }
			public string Skontobedingung1 { get { return Wert<string>("Skontobedingung1"); } set { this["Skontobedingung1"] = (object)value ?? DBNull.Value; } }
			public bool IsSkontobedingung1Null() { return IsNull("Skontobedingung1"); }
			public string Skontobedingung2 { get { return Wert<string>("Skontobedingung2"); } set { this["Skontobedingung2"] = (object)value ?? DBNull.Value; } }
			public bool IsSkontobedingung2Null() { return IsNull("Skontobedingung2"); }
			public decimal Skontoprozent1 { get { return Wert<decimal>("Skontoprozent1"); } set { this["Skontoprozent1"] = value; } }
			public bool IsSkontoprozent1Null() { return IsNull("Skontoprozent1"); }
			public decimal Skontoprozent2 { get { return Wert<decimal>("Skontoprozent2"); } set { this["Skontoprozent2"] = value; } }
			public bool IsSkontoprozent2Null() { return IsNull("Skontoprozent2"); }
			public string Zahlungskond { get { return Wert<string>("Zahlungskond"); } set { this["Zahlungskond"] = (object)value ?? DBNull.Value; } }
			public bool IsZahlungskondNull() { return IsNull("Zahlungskond"); }
		}

		public class KHKLagerplatzbestaendeDataTable : ImportTabelle<KHKLagerplatzbestaendeRow>
		{
			public KHKLagerplatzbestaendeDataTable()
				: base("KHKLagerplatzbestaende", b => new KHKLagerplatzbestaendeRow(b), "Artikelnummer", typeof(string), "Bestand", typeof(decimal), "PlatzID", typeof(int))
			{
			}

			public System.Collections.Generic.IEnumerator<KHKLagerplatzbestaendeRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKLagerplatzbestaendeRow)row;
			}
		}

		public class KHKLagerplatzbestaendeRow : ImportZeile
		{
			internal KHKLagerplatzbestaendeRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Artikelnummer { get { return Wert<string>("Artikelnummer"); } set { this["Artikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummerNull() { return IsNull("Artikelnummer"); }
			public decimal Bestand { get { return Wert<decimal>("Bestand"); } set { this["Bestand"] = value; } }
			public bool IsBestandNull() { return IsNull("Bestand"); }
			public int PlatzID { get { return Wert<int>("PlatzID"); } set { this["PlatzID"] = value; } }
			public bool IsPlatzIDNull() { return IsNull("PlatzID"); }
		}

		public class KHKEKBelegeDataTable : ImportTabelle<KHKEKBelegeRow>
		{
			public KHKEKBelegeDataTable()
				: base("KHKEKBelege", b => new KHKEKBelegeRow(b), "A0Empfaenger", typeof(string), "BelID", typeof(int), "Belegart", typeof(string), "Belegdatum", typeof(DateTime), "Belegjahr", typeof(long), "Belegkennzeichen", typeof(string), "Belegnummer", typeof(long), "Besteuerung", typeof(int), "Fusstext", typeof(string), "FusstextRTF", typeof(string), "Kopftext", typeof(string), "KopftextRTF", typeof(string), "Memo", typeof(string), "Nettobetrag", typeof(decimal), "Referenznummer", typeof(string), "Steuerbetrag", typeof(decimal), "VorID", typeof(int), "Mandant", typeof(short))
			{
				PrimaryKey = new DataColumn[] { Columns["BelID"], Columns["Mandant"] };
			}

			public System.Collections.Generic.IEnumerator<KHKEKBelegeRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKEKBelegeRow)row;
			}
		}

		public class KHKEKBelegeRow : ImportZeile
		{
			internal KHKEKBelegeRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string A0Empfaenger { get { return Wert<string>("A0Empfaenger"); } set { this["A0Empfaenger"] = (object)value ?? DBNull.Value; } }
			public bool IsA0EmpfaengerNull() { return IsNull("A0Empfaenger"); }
			public int BelID { get { return Wert<int>("BelID"); } set { this["BelID"] = value; } }
			public bool IsBelIDNull() { return IsNull("BelID"); }
			public string Belegart { get { return Wert<string>("Belegart"); } set { this["Belegart"] = (object)value ?? DBNull.Value; } }
			public bool IsBelegartNull() { return IsNull("Belegart"); }
			public DateTime Belegdatum { get { return Wert<DateTime>("Belegdatum"); } set { this["Belegdatum"] = value; } }
			public bool IsBelegdatumNull() { return IsNull("Belegdatum"); }
			public long Belegjahr { get { return Wert<long>("Belegjahr"); } set { this["Belegjahr"] = value; } }
			public bool IsBelegjahrNull() { return IsNull("Belegjahr"); }
			public string Belegkennzeichen { get { return Wert<string>("Belegkennzeichen"); } set { this["Belegkennzeichen"] = (object)value ?? DBNull.Value; } }
			public bool IsBelegkennzeichenNull() { return IsNull("Belegkennzeichen"); }
			public long Belegnummer { get { return Wert<long>("Belegnummer"); } set { this["Belegnummer"] = value; } }
			public bool IsBelegnummerNull() { return IsNull("Belegnummer"); }
			public int Besteuerung { get { return Wert<int>("Besteuerung"); } set { this["Besteuerung"] = value; } }
			public bool IsBesteuerungNull() { return IsNull("Besteuerung"); }
			public string Fusstext { get { return Wert<string>("Fusstext"); } set { this["Fusstext"] = (object)value ?? DBNull.Value; } }
			public bool IsFusstextNull() { return IsNull("Fusstext"); }
			public string FusstextRTF { get { return Wert<string>("FusstextRTF"); } set { this["FusstextRTF"] = (object)value ?? DBNull.Value; } }
			public bool IsFusstextRTFNull() { return IsNull("FusstextRTF"); }
			public string Kopftext { get { return Wert<string>("Kopftext"); } set { this["Kopftext"] = (object)value ?? DBNull.Value; } }
			public bool IsKopftextNull() { return IsNull("Kopftext"); }
			public string KopftextRTF { get { return Wert<string>("KopftextRTF"); } set { this["KopftextRTF"] = (object)value ?? DBNull.Value; } }
			public bool IsKopftextRTFNull() { return IsNull("KopftextRTF"); }
			public string Memo { get { return Wert<string>("Memo"); } set { this["Memo"] = (object)value ?? DBNull.Value; } }
			public bool IsMemoNull() { return IsNull("Memo"); }
			public decimal Nettobetrag { get { return Wert<decimal>("Nettobetrag"); } set { this["Nettobetrag"] = value; } }
			public bool IsNettobetragNull() { return IsNull("Nettobetrag"); }
			public string Referenznummer { get { return Wert<string>("Referenznummer"); } set { this["Referenznummer"] = (object)value ?? DBNull.Value; } }
			public bool IsReferenznummerNull() { return IsNull("Referenznummer"); }
			public decimal Steuerbetrag { get { return Wert<decimal>("Steuerbetrag"); } set { this["Steuerbetrag"] = value; } }
			public bool IsSteuerbetragNull() { return IsNull("Steuerbetrag"); }
			public int VorID { get { return Wert<int>("VorID"); } set { this["VorID"] = value; } }
			public bool IsVorIDNull() { return IsNull("VorID"); }
			public short Mandant { get { return Wert<short>("Mandant"); } set { this["Mandant"] = value; } }
			public bool IsMandantNull() { return IsNull("Mandant"); }
		}

		public class KHKEKBelegePositionenDataTable : ImportTabelle<KHKEKBelegePositionenRow>
		{
			public KHKEKBelegePositionenDataTable()
				: base("KHKEKBelegePositionen", b => new KHKEKBelegePositionenRow(b), "Artikelmemo", typeof(string), "Artikelnummer", typeof(string), "BelID", typeof(int), "BelPosID", typeof(int), "Bestellnummer", typeof(string), "Bezeichnung1", typeof(string), "Bezeichnung2", typeof(string), "Dimensionstext", typeof(string), "DimensionstextRTF", typeof(string), "Einzelpreis", typeof(decimal), "Gesamtpreis", typeof(decimal), "GesamtpreisIntern", typeof(decimal), "GesamtpreisInternBrutto", typeof(decimal), "Index", typeof(int), "Langtext", typeof(string), "Liefertermin", typeof(DateTime), "Menge", typeof(decimal), "Mengeneinheit", typeof(string), "PlatzID", typeof(int), "PosType", typeof(byte), "Position", typeof(string), "Preiseinheit", typeof(byte), "Rabatt", typeof(decimal), "Steuercode", typeof(short), "StuecklistenTyp", typeof(int), "Mandant", typeof(short))
			{
				PrimaryKey = new DataColumn[] { Columns["BelPosID"], Columns["Mandant"] };
			}

			public System.Collections.Generic.IEnumerator<KHKEKBelegePositionenRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKEKBelegePositionenRow)row;
			}
		}

		public class KHKEKBelegePositionenRow : ImportZeile
		{
			internal KHKEKBelegePositionenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Artikelmemo { get { return Wert<string>("Artikelmemo"); } set { this["Artikelmemo"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelmemoNull() { return IsNull("Artikelmemo"); }
			public string Artikelnummer { get { return Wert<string>("Artikelnummer"); } set { this["Artikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummerNull() { return IsNull("Artikelnummer"); }
			public int BelID { get { return Wert<int>("BelID"); } set { this["BelID"] = value; } }
			public bool IsBelIDNull() { return IsNull("BelID"); }
			public int BelPosID { get { return Wert<int>("BelPosID"); } set { this["BelPosID"] = value; } }
			public bool IsBelPosIDNull() { return IsNull("BelPosID"); }
			public string Bestellnummer { get { return Wert<string>("Bestellnummer"); } set { this["Bestellnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsBestellnummerNull() { return IsNull("Bestellnummer"); }
			public string Bezeichnung1 { get { return Wert<string>("Bezeichnung1"); } set { this["Bezeichnung1"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnung1Null() { return IsNull("Bezeichnung1"); }
			public string Bezeichnung2 { get { return Wert<string>("Bezeichnung2"); } set { this["Bezeichnung2"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnung2Null() { return IsNull("Bezeichnung2"); }
			public string Dimensionstext { get { return Wert<string>("Dimensionstext"); } set { this["Dimensionstext"] = (object)value ?? DBNull.Value; } }
			public bool IsDimensionstextNull() { return IsNull("Dimensionstext"); }
			public string DimensionstextRTF { get { return Wert<string>("DimensionstextRTF"); } set { this["DimensionstextRTF"] = (object)value ?? DBNull.Value; } }
			public bool IsDimensionstextRTFNull() { return IsNull("DimensionstextRTF"); }
			public decimal Einzelpreis { get { return Wert<decimal>("Einzelpreis"); } set { this["Einzelpreis"] = value; } }
			public bool IsEinzelpreisNull() { return IsNull("Einzelpreis"); }
			public decimal Gesamtpreis { get { return Wert<decimal>("Gesamtpreis"); } set { this["Gesamtpreis"] = value; } }
			public bool IsGesamtpreisNull() { return IsNull("Gesamtpreis"); }
			public decimal GesamtpreisIntern { get { return Wert<decimal>("GesamtpreisIntern"); } set { this["GesamtpreisIntern"] = value; } }
			public bool IsGesamtpreisInternNull() { return IsNull("GesamtpreisIntern"); }
			public decimal GesamtpreisInternBrutto { get { return Wert<decimal>("GesamtpreisInternBrutto"); } set { this["GesamtpreisInternBrutto"] = value; } }
			public bool IsGesamtpreisInternBruttoNull() { return IsNull("GesamtpreisInternBrutto"); }
			public int Index { get { return Wert<int>("Index"); } set { this["Index"] = value; } }
			public bool IsIndexNull() { return IsNull("Index"); }
			public string Langtext { get { return Wert<string>("Langtext"); } set { this["Langtext"] = (object)value ?? DBNull.Value; } }
			public bool IsLangtextNull() { return IsNull("Langtext"); }
			public DateTime Liefertermin { get { return Wert<DateTime>("Liefertermin"); } set { this["Liefertermin"] = value; } }
			public bool IsLieferterminNull() { return IsNull("Liefertermin"); }
			public decimal Menge { get { return Wert<decimal>("Menge"); } set { this["Menge"] = value; } }
			public bool IsMengeNull() { return IsNull("Menge"); }
			public string Mengeneinheit { get { return Wert<string>("Mengeneinheit"); } set { this["Mengeneinheit"] = (object)value ?? DBNull.Value; } }
			public bool IsMengeneinheitNull() { return IsNull("Mengeneinheit"); }
			public int PlatzID { get { return Wert<int>("PlatzID"); } set { this["PlatzID"] = value; } }
			public bool IsPlatzIDNull() { return IsNull("PlatzID"); }
			public byte PosType { get { return Wert<byte>("PosType"); } set { this["PosType"] = value; } }
			public bool IsPosTypeNull() { return IsNull("PosType"); }
			public string Position { get { return Wert<string>("Position"); } set { this["Position"] = (object)value ?? DBNull.Value; } }
			public bool IsPositionNull() { return IsNull("Position"); }
			public byte Preiseinheit { get { return Wert<byte>("Preiseinheit"); } set { this["Preiseinheit"] = value; } }
			public bool IsPreiseinheitNull() { return IsNull("Preiseinheit"); }
			public decimal Rabatt { get { return Wert<decimal>("Rabatt"); } set { this["Rabatt"] = value; } }
			public bool IsRabattNull() { return IsNull("Rabatt"); }
			public short Steuercode { get { return Wert<short>("Steuercode"); } set { this["Steuercode"] = value; } }
			public bool IsSteuercodeNull() { return IsNull("Steuercode"); }
			public int StuecklistenTyp { get { return Wert<int>("StuecklistenTyp"); } set { this["StuecklistenTyp"] = value; } }
			public bool IsStuecklistenTypNull() { return IsNull("StuecklistenTyp"); }
			public short Mandant { get { return Wert<short>("Mandant"); } set { this["Mandant"] = value; } }
			public bool IsMandantNull() { return IsNull("Mandant"); }
		}

		public class KHKVKBelegeDataTable : ImportTabelle<KHKVKBelegeRow>
		{
			public KHKVKBelegeDataTable()
				: base("KHKVKBelege", b => new KHKVKBelegeRow(b), "A0Empfaenger", typeof(string), "A0Land", typeof(string), "A0Ort", typeof(string), "A0PLZ", typeof(string), "A0Strasse", typeof(string), "A1Land", typeof(string), "A1Ort", typeof(string), "A1PLZ", typeof(string), "A1Strasse", typeof(string), "A2Land", typeof(string), "A2Name1", typeof(string), "A2Name2", typeof(string), "A2Ort", typeof(string), "A2PLZ", typeof(string), "A2Strasse", typeof(string), "A2Zusatz", typeof(string), "BelID", typeof(int), "Belegart", typeof(string), "Belegdatum", typeof(DateTime), "Belegjahr", typeof(long), "Belegkennzeichen", typeof(string), "Belegnummer", typeof(long), "Besteuerung", typeof(int), "Fusstext", typeof(string), "FusstextRTF", typeof(string), "Gewicht", typeof(decimal), "Kopftext", typeof(string), "KopftextRTF", typeof(string), "Memo", typeof(string), "Nettobetrag", typeof(decimal), "Rechnungsempfaenger", typeof(string), "Referenznummer", typeof(string), "Referenzzeichen", typeof(string), "Steuerbetrag", typeof(decimal), "VorID", typeof(int), "Mandant", typeof(short))
			{
				PrimaryKey = new DataColumn[] { Columns["BelID"], Columns["Mandant"] };
			}

			public System.Collections.Generic.IEnumerator<KHKVKBelegeRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKVKBelegeRow)row;
			}
		}

		public class KHKVKBelegeRow : ImportZeile
		{
			internal KHKVKBelegeRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string A0Empfaenger { get { return Wert<string>("A0Empfaenger"); } set { this["A0Empfaenger"] = (object)value ?? DBNull.Value; } }
			public bool IsA0EmpfaengerNull() { return IsNull("A0Empfaenger"); }
			public string A0Land { get { return Wert<string>("A0Land"); } set { this["A0Land"] = (object)value ?? DBNull.Value; } }
			public bool IsA0LandNull() { return IsNull("A0Land"); }
			public string A0Ort { get { return Wert<string>("A0Ort"); } set { this["A0Ort"] = (object)value ?? DBNull.Value; } }
			public bool IsA0OrtNull() { return IsNull("A0Ort"); }
			public string A0PLZ { get { return Wert<string>("A0PLZ"); } set { this["A0PLZ"] = (object)value ?? DBNull.Value; } }
			public bool IsA0PLZNull() { return IsNull("A0PLZ"); }
			public string A0Strasse { get { return Wert<string>("A0Strasse"); } set { this["A0Strasse"] = (object)value ?? DBNull.Value; } }
			public bool IsA0StrasseNull() { return IsNull("A0Strasse"); }
			public string A1Land { get { return Wert<string>("A1Land"); } set { this["A1Land"] = (object)value ?? DBNull.Value; } }
			public bool IsA1LandNull() { return IsNull("A1Land"); }
			public string A1Ort { get { return Wert<string>("A1Ort"); } set { this["A1Ort"] = (object)value ?? DBNull.Value; } }
			public bool IsA1OrtNull() { return IsNull("A1Ort"); }
			public string A1PLZ { get { return Wert<string>("A1PLZ"); } set { this["A1PLZ"] = (object)value ?? DBNull.Value; } }
			public bool IsA1PLZNull() { return IsNull("A1PLZ"); }
			public string A1Strasse { get { return Wert<string>("A1Strasse"); } set { this["A1Strasse"] = (object)value ?? DBNull.Value; } }
			public bool IsA1StrasseNull() { return IsNull("A1Strasse"); }
			public string A2Land { get { return Wert<string>("A2Land"); } set { this["A2Land"] = (object)value ?? DBNull.Value; } }
			public bool IsA2LandNull() { return IsNull("A2Land"); }
			public string A2Name1 { get { return Wert<string>("A2Name1"); } set { this["A2Name1"] = (object)value ?? DBNull.Value; } }
			public bool IsA2Name1Null() { return IsNull("A2Name1"); }
			public string A2Name2 { get { return Wert<string>("A2Name2"); } set { this["A2Name2"] = (object)value ?? DBNull.Value; } }
			public bool IsA2Name2Null() { return IsNull("A2Name2"); }
			public string A2Ort { get { return Wert<string>("A2Ort"); } set { this["A2Ort"] = (object)value ?? DBNull.Value; } }
			public bool IsA2OrtNull() { return IsNull("A2Ort"); }
			public string A2PLZ { get { return Wert<string>("A2PLZ"); } set { this["A2PLZ"] = (object)value ?? DBNull.Value; } }
			public bool IsA2PLZNull() { return IsNull("A2PLZ"); }
			public string A2Strasse { get { return Wert<string>("A2Strasse"); } set { this["A2Strasse"] = (object)value ?? DBNull.Value; } }
			public bool IsA2StrasseNull() { return IsNull("A2Strasse"); }
			public string A2Zusatz { get { return Wert<string>("A2Zusatz"); } set { this["A2Zusatz"] = (object)value ?? DBNull.Value; } }
			public bool IsA2ZusatzNull() { return IsNull("A2Zusatz"); }
			public int BelID { get { return Wert<int>("BelID"); } set { this["BelID"] = value; } }
			public bool IsBelIDNull() { return IsNull("BelID"); }
			public string Belegart { get { return Wert<string>("Belegart"); } set { this["Belegart"] = (object)value ?? DBNull.Value; } }
			public bool IsBelegartNull() { return IsNull("Belegart"); }
			public DateTime Belegdatum { get { return Wert<DateTime>("Belegdatum"); } set { this["Belegdatum"] = value; } }
			public bool IsBelegdatumNull() { return IsNull("Belegdatum"); }
			public long Belegjahr { get { return Wert<long>("Belegjahr"); } set { this["Belegjahr"] = value; } }
			public bool IsBelegjahrNull() { return IsNull("Belegjahr"); }
			public string Belegkennzeichen { get { return Wert<string>("Belegkennzeichen"); } set { this["Belegkennzeichen"] = (object)value ?? DBNull.Value; } }
			public bool IsBelegkennzeichenNull() { return IsNull("Belegkennzeichen"); }
			public long Belegnummer { get { return Wert<long>("Belegnummer"); } set { this["Belegnummer"] = value; } }
			public bool IsBelegnummerNull() { return IsNull("Belegnummer"); }
			public int Besteuerung { get { return Wert<int>("Besteuerung"); } set { this["Besteuerung"] = value; } }
			public bool IsBesteuerungNull() { return IsNull("Besteuerung"); }
			public string Fusstext { get { return Wert<string>("Fusstext"); } set { this["Fusstext"] = (object)value ?? DBNull.Value; } }
			public bool IsFusstextNull() { return IsNull("Fusstext"); }
			public string FusstextRTF { get { return Wert<string>("FusstextRTF"); } set { this["FusstextRTF"] = (object)value ?? DBNull.Value; } }
			public bool IsFusstextRTFNull() { return IsNull("FusstextRTF"); }
			public decimal Gewicht { get { return Wert<decimal>("Gewicht"); } set { this["Gewicht"] = value; } }
			public bool IsGewichtNull() { return IsNull("Gewicht"); }
			public string Kopftext { get { return Wert<string>("Kopftext"); } set { this["Kopftext"] = (object)value ?? DBNull.Value; } }
			public bool IsKopftextNull() { return IsNull("Kopftext"); }
			public string KopftextRTF { get { return Wert<string>("KopftextRTF"); } set { this["KopftextRTF"] = (object)value ?? DBNull.Value; } }
			public bool IsKopftextRTFNull() { return IsNull("KopftextRTF"); }
			public string Memo { get { return Wert<string>("Memo"); } set { this["Memo"] = (object)value ?? DBNull.Value; } }
			public bool IsMemoNull() { return IsNull("Memo"); }
			public decimal Nettobetrag { get { return Wert<decimal>("Nettobetrag"); } set { this["Nettobetrag"] = value; } }
			public bool IsNettobetragNull() { return IsNull("Nettobetrag"); }
			public string Rechnungsempfaenger { get { return Wert<string>("Rechnungsempfaenger"); } set { this["Rechnungsempfaenger"] = (object)value ?? DBNull.Value; } }
			public bool IsRechnungsempfaengerNull() { return IsNull("Rechnungsempfaenger"); }
			public string Referenznummer { get { return Wert<string>("Referenznummer"); } set { this["Referenznummer"] = (object)value ?? DBNull.Value; } }
			public bool IsReferenznummerNull() { return IsNull("Referenznummer"); }
			public string Referenzzeichen { get { return Wert<string>("Referenzzeichen"); } set { this["Referenzzeichen"] = (object)value ?? DBNull.Value; } }
			public bool IsReferenzzeichenNull() { return IsNull("Referenzzeichen"); }
			public decimal Steuerbetrag { get { return Wert<decimal>("Steuerbetrag"); } set { this["Steuerbetrag"] = value; } }
			public bool IsSteuerbetragNull() { return IsNull("Steuerbetrag"); }
			public int VorID { get { return Wert<int>("VorID"); } set { this["VorID"] = value; } }
			public bool IsVorIDNull() { return IsNull("VorID"); }
			public short Mandant { get { return Wert<short>("Mandant"); } set { this["Mandant"] = value; } }
			public bool IsMandantNull() { return IsNull("Mandant"); }
		}

		public class KHKVKBelegePositionenDataTable : ImportTabelle<KHKVKBelegePositionenRow>
		{
			public KHKVKBelegePositionenDataTable()
				: base("KHKVKBelegePositionen", b => new KHKVKBelegePositionenRow(b), "Artikelmemo", typeof(string), "Artikelnummer", typeof(string), "BelID", typeof(int), "BelPosID", typeof(int), "Bezeichnung1", typeof(string), "Bezeichnung2", typeof(string), "Dimensionstext", typeof(string), "DimensionstextRTF", typeof(string), "Einzelpreis", typeof(decimal), "Gesamtpreis", typeof(decimal), "GesamtpreisIntern", typeof(decimal), "GesamtpreisInternBrutto", typeof(decimal), "Index", typeof(int), "Langtext", typeof(string), "Liefertermin", typeof(DateTime), "Menge", typeof(decimal), "Mengeneinheit", typeof(string), "PlatzID", typeof(int), "PosType", typeof(byte), "Position", typeof(string), "Preiseinheit", typeof(byte), "Rabatt", typeof(decimal), "Steuercode", typeof(short), "StuecklistenTyp", typeof(int), "Mandant", typeof(short))
			{
				PrimaryKey = new DataColumn[] { Columns["BelPosID"], Columns["Mandant"] };
			}

			public System.Collections.Generic.IEnumerator<KHKVKBelegePositionenRow> GetEnumerator()
			{
				foreach (DataRow row in Rows)
					yield return (KHKVKBelegePositionenRow)row;
			}
		}

		public class KHKVKBelegePositionenRow : ImportZeile
		{
			internal KHKVKBelegePositionenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Artikelmemo { get { return Wert<string>("Artikelmemo"); } set { this["Artikelmemo"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelmemoNull() { return IsNull("Artikelmemo"); }
			public string Artikelnummer { get { return Wert<string>("Artikelnummer"); } set { this["Artikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummerNull() { return IsNull("Artikelnummer"); }
			public int BelID { get { return Wert<int>("BelID"); } set { this["BelID"] = value; } }
			public bool IsBelIDNull() { return IsNull("BelID"); }
			public int BelPosID { get { return Wert<int>("BelPosID"); } set { this["BelPosID"] = value; } }
			public bool IsBelPosIDNull() { return IsNull("BelPosID"); }
			public string Bezeichnung1 { get { return Wert<string>("Bezeichnung1"); } set { this["Bezeichnung1"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnung1Null() { return IsNull("Bezeichnung1"); }
			public string Bezeichnung2 { get { return Wert<string>("Bezeichnung2"); } set { this["Bezeichnung2"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnung2Null() { return IsNull("Bezeichnung2"); }
			public string Dimensionstext { get { return Wert<string>("Dimensionstext"); } set { this["Dimensionstext"] = (object)value ?? DBNull.Value; } }
			public bool IsDimensionstextNull() { return IsNull("Dimensionstext"); }
			public string DimensionstextRTF { get { return Wert<string>("DimensionstextRTF"); } set { this["DimensionstextRTF"] = (object)value ?? DBNull.Value; } }
			public bool IsDimensionstextRTFNull() { return IsNull("DimensionstextRTF"); }
			public decimal Einzelpreis { get { return Wert<decimal>("Einzelpreis"); } set { this["Einzelpreis"] = value; } }
			public bool IsEinzelpreisNull() { return IsNull("Einzelpreis"); }
			public decimal Gesamtpreis { get { return Wert<decimal>("Gesamtpreis"); } set { this["Gesamtpreis"] = value; } }
			public bool IsGesamtpreisNull() { return IsNull("Gesamtpreis"); }
			public decimal GesamtpreisIntern { get { return Wert<decimal>("GesamtpreisIntern"); } set { this["GesamtpreisIntern"] = value; } }
			public bool IsGesamtpreisInternNull() { return IsNull("GesamtpreisIntern"); }
			public decimal GesamtpreisInternBrutto { get { return Wert<decimal>("GesamtpreisInternBrutto"); } set { this["GesamtpreisInternBrutto"] = value; } }
			public bool IsGesamtpreisInternBruttoNull() { return IsNull("GesamtpreisInternBrutto"); }
			public int Index { get { return Wert<int>("Index"); } set { this["Index"] = value; } }
			public bool IsIndexNull() { return IsNull("Index"); }
			public string Langtext { get { return Wert<string>("Langtext"); } set { this["Langtext"] = (object)value ?? DBNull.Value; } }
			public bool IsLangtextNull() { return IsNull("Langtext"); }
			public DateTime Liefertermin { get { return Wert<DateTime>("Liefertermin"); } set { this["Liefertermin"] = value; } }
			public bool IsLieferterminNull() { return IsNull("Liefertermin"); }
			public decimal Menge { get { return Wert<decimal>("Menge"); } set { this["Menge"] = value; } }
			public bool IsMengeNull() { return IsNull("Menge"); }
			public string Mengeneinheit { get { return Wert<string>("Mengeneinheit"); } set { this["Mengeneinheit"] = (object)value ?? DBNull.Value; } }
			public bool IsMengeneinheitNull() { return IsNull("Mengeneinheit"); }
			public int PlatzID { get { return Wert<int>("PlatzID"); } set { this["PlatzID"] = value; } }
			public bool IsPlatzIDNull() { return IsNull("PlatzID"); }
			public byte PosType { get { return Wert<byte>("PosType"); } set { this["PosType"] = value; } }
			public bool IsPosTypeNull() { return IsNull("PosType"); }
			public string Position { get { return Wert<string>("Position"); } set { this["Position"] = (object)value ?? DBNull.Value; } }
			public bool IsPositionNull() { return IsNull("Position"); }
			public byte Preiseinheit { get { return Wert<byte>("Preiseinheit"); } set { this["Preiseinheit"] = value; } }
			public bool IsPreiseinheitNull() { return IsNull("Preiseinheit"); }
			public decimal Rabatt { get { return Wert<decimal>("Rabatt"); } set { this["Rabatt"] = value; } }
			public bool IsRabattNull() { return IsNull("Rabatt"); }
			public short Steuercode { get { return Wert<short>("Steuercode"); } set { this["Steuercode"] = value; } }
			public bool IsSteuercodeNull() { return IsNull("Steuercode"); }
			public int StuecklistenTyp { get { return Wert<int>("StuecklistenTyp"); } set { this["StuecklistenTyp"] = value; } }
			public bool IsStuecklistenTypNull() { return IsNull("StuecklistenTyp"); }
			public short Mandant { get { return Wert<short>("Mandant"); } set { this["Mandant"] = value; } }
			public bool IsMandantNull() { return IsNull("Mandant"); }
		}
	}
}

namespace Import.KHK_Sage.privoTorTableAdapters
{
	/// <summary>
	/// Base of the adapters: each fills its table of privoTor from the KHK table of the same name over
	/// Connection, the connection to the KHK database (the setting hemaConnectionString, as shown in the dialog).
	/// </summary>
	public abstract class KHKTabellenAdapter : Component
	{
		private SqlConnection connection;

		protected KHKTabellenAdapter()
		{
			ClearBeforeFill = true;
		}

		public bool ClearBeforeFill { get; set; }

		public SqlConnection Connection
		{
			get
			{
				if (connection == null)
					connection = new SqlConnection(global::Import.Properties.Settings.Default.hemaConnectionString);
				return connection;
			}
			set { connection = value; }
		}

		protected int Füllen(DataTable tabelle, string abfrage, params SqlParameter[] parameter)
		{
			using (SqlCommand command = new SqlCommand(abfrage, Connection))
			{
				command.Parameters.AddRange(parameter);
				if (ClearBeforeFill)
					tabelle.Clear();
				// SqlDataAdapter opens and closes the connection itself when it is closed
				using (SqlDataAdapter adapter = new SqlDataAdapter(command))
				{
					adapter.MissingSchemaAction = MissingSchemaAction.Ignore;
					return adapter.Fill(tabelle);
				}
			}
		}
	}

	public class KHKArtikelTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKArtikelDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKArtikel");
		}
	}

	public class KHKArtikelVariantenTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKArtikelVariantenDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKArtikelVarianten");
		}
	}

	public class KHKArtikelLieferantTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKArtikelLieferantDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKArtikelLieferant");
		}
	}

	public class KHKArtikelLieferantPreise : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKArtikelLieferantPreiseDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKArtikelLieferantPreise");
		}
	}

	public class KHKAdressenTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKAdressenDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKAdressen");
		}
	}

	public class KHKKontokorrentTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKKontokorrentDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKKontokorrent");
		}
	}

	public class KHKAnsprechpartnerTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKAnsprechpartnerDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKAnsprechpartner");
		}

		public int FillBy(privoTor.KHKAnsprechpartnerDataTable dataTable, string Kto)
		{
			return Füllen(dataTable, "SELECT * FROM KHKAnsprechpartner WHERE Kto=@Kto", new SqlParameter("@Kto", Kto));
		}
	}

	public class KHKBankverbindungenATableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKBankverbindungenADataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKBankverbindungenA");
		}

		public int FillBy(privoTor.KHKBankverbindungenADataTable dataTable, int? Adresse)
		{
			return Füllen(dataTable, "SELECT * FROM KHKBankverbindungenA WHERE Adresse=@Adresse", new SqlParameter("@Adresse", (object)Adresse ?? DBNull.Value));
		}
	}

	public class KHKBankverbindungenDTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKBankverbindungenDDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKBankverbindungenD");
		}

		public int FillBy(privoTor.KHKBankverbindungenDDataTable dataTable, int? Adresse)
		{
			return Füllen(dataTable, "SELECT * FROM KHKBankverbindungenD WHERE Adresse=@Adresse", new SqlParameter("@Adresse", (object)Adresse ?? DBNull.Value));
		}
	}

	public class KHKZahlungskonditionenTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKZahlungskonditionenDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKZahlungskonditionen");
		}
	}

	public class KHKLagerplatzbestaendeTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKLagerplatzbestaendeDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKLagerplatzbestaende");
		}

		public int FillBy(privoTor.KHKLagerplatzbestaendeDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKLagerplatzbestaende");
		}
	}

	public class KHKEKBelegeTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKEKBelegeDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKEKBelege");
		}

		public int FillBy(privoTor.KHKEKBelegeDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKEKBelege");
		}
	}

	public class KHKEKBelegePositionenTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKEKBelegePositionenDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKEKBelegePositionen");
		}

		public int FillBy(privoTor.KHKEKBelegePositionenDataTable dataTable, int BelID)
		{
			return Füllen(dataTable, "SELECT * FROM KHKEKBelegePositionen WHERE BelID=@BelID", new SqlParameter("@BelID", BelID));
		}
	}

	public class KHKVKBelegeTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKVKBelegeDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKVKBelege");
		}

		public int FillBy(privoTor.KHKVKBelegeDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKVKBelege");
		}
	}

	public class KHKVKBelegePositionenTableAdapter : KHKTabellenAdapter
	{
		public int Fill(privoTor.KHKVKBelegePositionenDataTable dataTable)
		{
			return Füllen(dataTable, "SELECT * FROM KHKVKBelegePositionen");
		}

		public int FillBy(privoTor.KHKVKBelegePositionenDataTable dataTable, int BelID)
		{
			return Füllen(dataTable, "SELECT * FROM KHKVKBelegePositionen WHERE BelID=@BelID", new SqlParameter("@BelID", BelID));
		}
	}

	/// <summary>
	/// The adapters' manager of the designer: holds the settings InitializeComponent gives it.
	/// </summary>
	public class TableAdapterManager : Component
	{
		public enum UpdateOrderOption
		{
			InsertUpdateDelete = 0,
			UpdateInsertDelete = 1,
		}

		public bool BackupDataSetBeforeUpdate { get; set; }

		public SqlConnection Connection { get; set; }

		public UpdateOrderOption UpdateOrder { get; set; }
	}
}
