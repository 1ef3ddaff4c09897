using System;
using System.Data;

namespace Import.DataSetKlassen.WaWi
{
	/// <summary>
	/// The merchandise records of an import file (customers, suppliers, contacts, bank accounts, articles and their prices, texts, stock, catalogue articles, documents and their lines, projects, bills of materials), which Import.ImportFactorys.WaWi.WaWiImport writes to the WaWi tables.
	/// </summary>
	public class WaWiDataSet : DataSet
	{
		private readonly AnsprechpartnerDataTable tAnsprechpartner = new AnsprechpartnerDataTable();
		private readonly ArtikelDataTable tArtikel = new ArtikelDataTable();
		private readonly ArtikelpreiseDataTable tArtikelpreise = new ArtikelpreiseDataTable();
		private readonly ArtikeltextDataTable tArtikeltext = new ArtikeltextDataTable();
		private readonly BankverbindungenDataTable tBankverbindungen = new BankverbindungenDataTable();
		private readonly BelegeDataTable tBelege = new BelegeDataTable();
		private readonly BelegpositionenDataTable tBelegpositionen = new BelegpositionenDataTable();
		private readonly FolgeartikelDataTable tFolgeartikel = new FolgeartikelDataTable();
		private readonly KatalogartikelDataTable tKatalogartikel = new KatalogartikelDataTable();
		private readonly KatalogartikelStücklistenPositionenDataTable tKatalogartikelStücklistenPositionen = new KatalogartikelStücklistenPositionenDataTable();
		private readonly KatalogartikelpreiseDataTable tKatalogartikelpreise = new KatalogartikelpreiseDataTable();
		private readonly KundeArtikelDataTable tKundeArtikel = new KundeArtikelDataTable();
		private readonly KundenDataTable tKunden = new KundenDataTable();
		private readonly LagerDataTable tLager = new LagerDataTable();
		private readonly LieferantenDataTable tLieferanten = new LieferantenDataTable();
		private readonly ProjekteDataTable tProjekte = new ProjekteDataTable();
		private readonly StücklistenDataTable tStücklisten = new StücklistenDataTable();
		private readonly StücklistenPositionenDataTable tStücklistenPositionen = new StücklistenPositionenDataTable();

		public WaWiDataSet()
			: base("WaWiDataSet")
		{
			Tables.Add(tAnsprechpartner);
			Tables.Add(tArtikel);
			Tables.Add(tArtikelpreise);
			Tables.Add(tArtikeltext);
			Tables.Add(tBankverbindungen);
			Tables.Add(tBelege);
			Tables.Add(tBelegpositionen);
			Tables.Add(tFolgeartikel);
			Tables.Add(tKatalogartikel);
			Tables.Add(tKatalogartikelStücklistenPositionen);
			Tables.Add(tKatalogartikelpreise);
			Tables.Add(tKundeArtikel);
			Tables.Add(tKunden);
			Tables.Add(tLager);
			Tables.Add(tLieferanten);
			Tables.Add(tProjekte);
			Tables.Add(tStücklisten);
			Tables.Add(tStücklistenPositionen);
		}

		public AnsprechpartnerDataTable Ansprechpartner
		{
			get { return tAnsprechpartner; }
		}

		public ArtikelDataTable Artikel
		{
			get { return tArtikel; }
		}

		public ArtikelpreiseDataTable Artikelpreise
		{
			get { return tArtikelpreise; }
		}

		public ArtikeltextDataTable Artikeltext
		{
			get { return tArtikeltext; }
		}

		public BankverbindungenDataTable Bankverbindungen
		{
			get { return tBankverbindungen; }
		}

		public BelegeDataTable Belege
		{
			get { return tBelege; }
		}

		public BelegpositionenDataTable Belegpositionen
		{
			get { return tBelegpositionen; }
		}

		public FolgeartikelDataTable Folgeartikel
		{
			get { return tFolgeartikel; }
		}

		public KatalogartikelDataTable Katalogartikel
		{
			get { return tKatalogartikel; }
		}

		public KatalogartikelStücklistenPositionenDataTable KatalogartikelStücklistenPositionen
		{
			get { return tKatalogartikelStücklistenPositionen; }
		}

		public KatalogartikelpreiseDataTable Katalogartikelpreise
		{
			get { return tKatalogartikelpreise; }
		}

		public KundeArtikelDataTable KundeArtikel
		{
			get { return tKundeArtikel; }
		}

		public KundenDataTable Kunden
		{
			get { return tKunden; }
		}

		public LagerDataTable Lager
		{
			get { return tLager; }
		}

		public LieferantenDataTable Lieferanten
		{
			get { return tLieferanten; }
		}

		public ProjekteDataTable Projekte
		{
			get { return tProjekte; }
		}

		public StücklistenDataTable Stücklisten
		{
			get { return tStücklisten; }
		}

		public StücklistenPositionenDataTable StücklistenPositionen
		{
			get { return tStücklistenPositionen; }
		}

		public class AnsprechpartnerDataTable : ImportTabelle<AnsprechpartnerRow>
		{
			public AnsprechpartnerDataTable()
				: base("Ansprechpartner", b => new AnsprechpartnerRow(b), "Anrede", typeof(string), "Ansprechpartner_ID", typeof(int), "Bundesland", typeof(string), "Fax", typeof(string), "Firma_1", typeof(string), "Firma_2", typeof(string), "Firma_3", typeof(string), "Funktion", typeof(string), "Geschäftspartnernummer", typeof(int), "Land", typeof(string), "Mobil", typeof(string), "Mobilvorwahl", typeof(string), "Nachname", typeof(string), "Notizen", typeof(string), "Ort", typeof(string), "Postleitzahl", typeof(string), "Sprache", typeof(string), "Straße", typeof(string), "Telefon", typeof(string), "Telefonvorwahl", typeof(string), "Titel", typeof(string), "Vorname", typeof(string), "_E_Mail", typeof(string), "_Mailing_Liste", typeof(string))
			{
			}

			public AnsprechpartnerRow NewAnsprechpartnerRow()
			{
				return NeueZeile();
			}
		}

		public class AnsprechpartnerRow : ImportZeile
		{
			internal AnsprechpartnerRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Anrede { get { return Wert<string>("Anrede"); } set { this["Anrede"] = (object)value ?? DBNull.Value; } }
			public bool IsAnredeNull() { return IsNull("Anrede"); }
			public int Ansprechpartner_ID { get { return Wert<int>("Ansprechpartner_ID"); } set { this["Ansprechpartner_ID"] = value; } }
			public bool IsAnsprechpartner_IDNull() { return IsNull("Ansprechpartner_ID"); }
			public string Bundesland { get { return Wert<string>("Bundesland"); } set { this["Bundesland"] = (object)value ?? DBNull.Value; } }
			public bool IsBundeslandNull() { return IsNull("Bundesland"); }
			public string Fax { get { return Wert<string>("Fax"); } set { this["Fax"] = (object)value ?? DBNull.Value; } }
			public bool IsFaxNull() { return IsNull("Fax"); }
			public string Firma_1 { get { return Wert<string>("Firma_1"); } set { this["Firma_1"] = (object)value ?? DBNull.Value; } }
			public bool IsFirma_1Null() { return IsNull("Firma_1"); }
			public string Firma_2 { get { return Wert<string>("Firma_2"); } set { this["Firma_2"] = (object)value ?? DBNull.Value; } }
			public bool IsFirma_2Null() { return IsNull("Firma_2"); }
			public string Firma_3 { get { return Wert<string>("Firma_3"); } set { this["Firma_3"] = (object)value ?? DBNull.Value; } }
			public bool IsFirma_3Null() { return IsNull("Firma_3"); }
			public string Funktion { get { return Wert<string>("Funktion"); } set { this["Funktion"] = (object)value ?? DBNull.Value; } }
			public bool IsFunktionNull() { return IsNull("Funktion"); }
			public int Geschäftspartnernummer { get { return Wert<int>("Geschäftspartnernummer"); } set { this["Geschäftspartnernummer"] = value; } }
			public bool IsGeschäftspartnernummerNull() { return IsNull("Geschäftspartnernummer"); }
			public string Land { get { return Wert<string>("Land"); } set { this["Land"] = (object)value ?? DBNull.Value; } }
			public bool IsLandNull() { return IsNull("Land"); }
			public string Mobil { get { return Wert<string>("Mobil"); } set { this["Mobil"] = (object)value ?? DBNull.Value; } }
			public bool IsMobilNull() { return IsNull("Mobil"); }
			public string Mobilvorwahl { get { return Wert<string>("Mobilvorwahl"); } set { this["Mobilvorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsMobilvorwahlNull() { return IsNull("Mobilvorwahl"); }
			public string Nachname { get { return Wert<string>("Nachname"); } set { this["Nachname"] = (object)value ?? DBNull.Value; } }
			public bool IsNachnameNull() { return IsNull("Nachname"); }
			public string Notizen { get { return Wert<string>("Notizen"); } set { this["Notizen"] = (object)value ?? DBNull.Value; } }
			public bool IsNotizenNull() { return IsNull("Notizen"); }
			public string Ort { get { return Wert<string>("Ort"); } set { this["Ort"] = (object)value ?? DBNull.Value; } }
			public bool IsOrtNull() { return IsNull("Ort"); }
			public string Postleitzahl { get { return Wert<string>("Postleitzahl"); } set { this["Postleitzahl"] = (object)value ?? DBNull.Value; } }
			public bool IsPostleitzahlNull() { return IsNull("Postleitzahl"); }
			public string Sprache { get { return Wert<string>("Sprache"); } set { this["Sprache"] = (object)value ?? DBNull.Value; } }
			public bool IsSpracheNull() { return IsNull("Sprache"); }
			public string Straße { get { return Wert<string>("Straße"); } set { this["Straße"] = (object)value ?? DBNull.Value; } }
			public bool IsStraßeNull() { return IsNull("Straße"); }
			public string Telefon { get { return Wert<string>("Telefon"); } set { this["Telefon"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefonNull() { return IsNull("Telefon"); }
			public string Telefonvorwahl { get { return Wert<string>("Telefonvorwahl"); } set { this["Telefonvorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefonvorwahlNull() { return IsNull("Telefonvorwahl"); }
			public string Titel { get { return Wert<string>("Titel"); } set { this["Titel"] = (object)value ?? DBNull.Value; } }
			public bool IsTitelNull() { return IsNull("Titel"); }
			public string Vorname { get { return Wert<string>("Vorname"); } set { this["Vorname"] = (object)value ?? DBNull.Value; } }
			public bool IsVornameNull() { return IsNull("Vorname"); }
			public string _E_Mail { get { return Wert<string>("_E_Mail"); } set { this["_E_Mail"] = (object)value ?? DBNull.Value; } }
			public bool Is_E_MailNull() { return IsNull("_E_Mail"); }
			public string _Mailing_Liste { get { return Wert<string>("_Mailing_Liste"); } set { this["_Mailing_Liste"] = (object)value ?? DBNull.Value; } }
			public bool Is_Mailing_ListeNull() { return IsNull("_Mailing_Liste"); }
		}

		public class ArtikelDataTable : ImportTabelle<ArtikelRow>
		{
			public ArtikelDataTable()
				: base("Artikel", b => new ArtikelRow(b), "Aktionspreis", typeof(decimal), "Artikelkategorien", typeof(string), "Artikelsperre_VK", typeof(string), "Artikelsperre__EK", typeof(string), "Artikeltyp", typeof(string), "Bauform", typeof(string), "Beschreibung", typeof(string), "Breite", typeof(decimal), "EK_Menge", typeof(string), "Einheit", typeof(string), "Gewicht", typeof(decimal), "Gültig_bis", typeof(System.DateTime), "Gültig_von", typeof(System.DateTime), "Herstellernummer", typeof(string), "Höhe", typeof(decimal), "Konto_EK", typeof(string), "Konto_VK", typeof(string), "Lagerführung", typeof(string), "Letzte_Inv", typeof(System.DateTime), "Letzter_EK", typeof(DateTime), "Letzter_VK", typeof(DateTime), "Lieferant_1", typeof(int), "Lieferant_1_BSN", typeof(string), "Lieferant_1_EKP", typeof(decimal), "Lieferant_1_EKP_pro", typeof(decimal), "Lieferant_1_LZ", typeof(int), "Lieferant_1_Menge", typeof(decimal), "Lieferant_2", typeof(int), "Lieferant_2_BSN", typeof(string), "Lieferant_2_EKP", typeof(decimal), "Lieferant_2_EKP_pro", typeof(decimal), "Lieferant_2_LZ", typeof(int), "Lieferant_2_Menge", typeof(decimal), "Länge", typeof(decimal), "Matchcode", typeof(string), "Pins", typeof(string), "Positionsrabatt", typeof(string), "Provision", typeof(string), "Seriennummern", typeof(string), "VKP_Preisliste", typeof(int), "VKP_Preisliste_Neu", typeof(bool), "VKP_Staffel_1", typeof(decimal), "VKP_Staffel_2", typeof(decimal), "VKP_Staffel_3", typeof(decimal), "VK_Staffelmenge_1", typeof(decimal), "VK_Staffelmenge_2", typeof(decimal), "VK_Staffelmenge_3", typeof(decimal), "Verkaufspreis", typeof(decimal), "VorlaufBest", typeof(decimal), "_Art__Nr__1", typeof(string), "_Art__Nr__2", typeof(string), "_Bez_1", typeof(string), "_Bez_2", typeof(string), "_EAN___Barcode", typeof(string), "_EK_Preis", typeof(decimal), "gültig_bis", typeof(System.DateTime), "gültig_von", typeof(System.DateTime))
			{
			}

			public ArtikelRow NewArtikelRow()
			{
				return NeueZeile();
			}
		}

		public class ArtikelRow : ImportZeile
		{
			internal ArtikelRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public decimal Aktionspreis { get { return Wert<decimal>("Aktionspreis"); } set { this["Aktionspreis"] = value; } }
			public bool IsAktionspreisNull() { return IsNull("Aktionspreis"); }
			public string Artikelkategorien { get { return Wert<string>("Artikelkategorien"); } set { this["Artikelkategorien"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelkategorienNull() { return IsNull("Artikelkategorien"); }
			public string Artikelsperre_VK { get { return Wert<string>("Artikelsperre_VK"); } set { this["Artikelsperre_VK"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelsperre_VKNull() { return IsNull("Artikelsperre_VK"); }
			public string Artikelsperre__EK { get { return Wert<string>("Artikelsperre__EK"); } set { this["Artikelsperre__EK"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelsperre__EKNull() { return IsNull("Artikelsperre__EK"); }
			public string Artikeltyp { get { return Wert<string>("Artikeltyp"); } set { this["Artikeltyp"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikeltypNull() { return IsNull("Artikeltyp"); }
			public string Bauform { get { return Wert<string>("Bauform"); } set { this["Bauform"] = (object)value ?? DBNull.Value; } }
			public bool IsBauformNull() { return IsNull("Bauform"); }
			public string Beschreibung { get { return Wert<string>("Beschreibung"); } set { this["Beschreibung"] = (object)value ?? DBNull.Value; } }
			public bool IsBeschreibungNull() { return IsNull("Beschreibung"); }
			public decimal Breite { get { return Wert<decimal>("Breite"); } set { this["Breite"] = value; } }
			public bool IsBreiteNull() { return IsNull("Breite"); }
			public string EK_Menge { get { return Wert<string>("EK_Menge"); } set { this["EK_Menge"] = (object)value ?? DBNull.Value; } }
			public bool IsEK_MengeNull() { return IsNull("EK_Menge"); }
			public string Einheit { get { return Wert<string>("Einheit"); } set { this["Einheit"] = (object)value ?? DBNull.Value; } }
			public bool IsEinheitNull() { return IsNull("Einheit"); }
			public decimal Gewicht { get { return Wert<decimal>("Gewicht"); } set { this["Gewicht"] = value; } }
			public bool IsGewichtNull() { return IsNull("Gewicht"); }
			public System.DateTime Gültig_bis { get { return Wert<System.DateTime>("Gültig_bis"); } set { this["Gültig_bis"] = value; } }
			public bool IsGültig_bisNull() { return IsNull("Gültig_bis"); }
			public System.DateTime Gültig_von { get { return Wert<System.DateTime>("Gültig_von"); } set { this["Gültig_von"] = value; } }
			public bool IsGültig_vonNull() { return IsNull("Gültig_von"); }
			public string Herstellernummer { get { return Wert<string>("Herstellernummer"); } set { this["Herstellernummer"] = (object)value ?? DBNull.Value; } }
			public bool IsHerstellernummerNull() { return IsNull("Herstellernummer"); }
			public decimal Höhe { get { return Wert<decimal>("Höhe"); } set { this["Höhe"] = value; } }
			public bool IsHöheNull() { return IsNull("Höhe"); }
			public string Konto_EK { get { return Wert<string>("Konto_EK"); } set { this["Konto_EK"] = (object)value ?? DBNull.Value; } }
			public bool IsKonto_EKNull() { return IsNull("Konto_EK"); }
			public string Konto_VK { get { return Wert<string>("Konto_VK"); } set { this["Konto_VK"] = (object)value ?? DBNull.Value; } }
			public bool IsKonto_VKNull() { return IsNull("Konto_VK"); }
			public string Lagerführung { get { return Wert<string>("Lagerführung"); } set { this["Lagerführung"] = (object)value ?? DBNull.Value; } }
			public bool IsLagerführungNull() { return IsNull("Lagerführung"); }
			public System.DateTime Letzte_Inv { get { return Wert<System.DateTime>("Letzte_Inv"); } set { this["Letzte_Inv"] = value; } }
			public bool IsLetzte_InvNull() { return IsNull("Letzte_Inv"); }
			public DateTime Letzter_EK { get { return Wert<DateTime>("Letzter_EK"); } set { this["Letzter_EK"] = value; } }
			public bool IsLetzter_EKNull() { return IsNull("Letzter_EK"); }
			public DateTime Letzter_VK { get { return Wert<DateTime>("Letzter_VK"); } set { this["Letzter_VK"] = value; } }
			public bool IsLetzter_VKNull() { return IsNull("Letzter_VK"); }
			public int Lieferant_1 { get { return Wert<int>("Lieferant_1"); } set { this["Lieferant_1"] = value; } }
			public bool IsLieferant_1Null() { return IsNull("Lieferant_1"); }
			public string Lieferant_1_BSN { get { return Wert<string>("Lieferant_1_BSN"); } set { this["Lieferant_1_BSN"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferant_1_BSNNull() { return IsNull("Lieferant_1_BSN"); }
			public decimal Lieferant_1_EKP { get { return Wert<decimal>("Lieferant_1_EKP"); } set { this["Lieferant_1_EKP"] = value; } }
			public bool IsLieferant_1_EKPNull() { return IsNull("Lieferant_1_EKP"); }
			public decimal Lieferant_1_EKP_pro { get { return Wert<decimal>("Lieferant_1_EKP_pro"); } set { this["Lieferant_1_EKP_pro"] = value; } }
			public bool IsLieferant_1_EKP_proNull() { return IsNull("Lieferant_1_EKP_pro"); }
			public int Lieferant_1_LZ { get { return Wert<int>("Lieferant_1_LZ"); } set { this["Lieferant_1_LZ"] = value; } }
			public bool IsLieferant_1_LZNull() { return IsNull("Lieferant_1_LZ"); }
			public decimal Lieferant_1_Menge { get { return Wert<decimal>("Lieferant_1_Menge"); } set { this["Lieferant_1_Menge"] = value; } }
			public bool IsLieferant_1_MengeNull() { return IsNull("Lieferant_1_Menge"); }
			public int Lieferant_2 { get { return Wert<int>("Lieferant_2"); } set { this["Lieferant_2"] = value; } }
			public bool IsLieferant_2Null() { return IsNull("Lieferant_2"); }
			public string Lieferant_2_BSN { get { return Wert<string>("Lieferant_2_BSN"); } set { this["Lieferant_2_BSN"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferant_2_BSNNull() { return IsNull("Lieferant_2_BSN"); }
			public decimal Lieferant_2_EKP { get { return Wert<decimal>("Lieferant_2_EKP"); } set { this["Lieferant_2_EKP"] = value; } }
			public bool IsLieferant_2_EKPNull() { return IsNull("Lieferant_2_EKP"); }
			public decimal Lieferant_2_EKP_pro { get { return Wert<decimal>("Lieferant_2_EKP_pro"); } set { this["Lieferant_2_EKP_pro"] = value; } }
			public bool IsLieferant_2_EKP_proNull() { return IsNull("Lieferant_2_EKP_pro"); }
			public int Lieferant_2_LZ { get { return Wert<int>("Lieferant_2_LZ"); } set { this["Lieferant_2_LZ"] = value; } }
			public bool IsLieferant_2_LZNull() { return IsNull("Lieferant_2_LZ"); }
			public decimal Lieferant_2_Menge { get { return Wert<decimal>("Lieferant_2_Menge"); } set { this["Lieferant_2_Menge"] = value; } }
			public bool IsLieferant_2_MengeNull() { return IsNull("Lieferant_2_Menge"); }
			public decimal Länge { get { return Wert<decimal>("Länge"); } set { this["Länge"] = value; } }
			public bool IsLängeNull() { return IsNull("Länge"); }
			public string Matchcode { get { return Wert<string>("Matchcode"); } set { this["Matchcode"] = (object)value ?? DBNull.Value; } }
			public bool IsMatchcodeNull() { return IsNull("Matchcode"); }
			public string Pins { get { return Wert<string>("Pins"); } set { this["Pins"] = (object)value ?? DBNull.Value; } }
			public bool IsPinsNull() { return IsNull("Pins"); }
			public string Positionsrabatt { get { return Wert<string>("Positionsrabatt"); } set { this["Positionsrabatt"] = (object)value ?? DBNull.Value; } }
			public bool IsPositionsrabattNull() { return IsNull("Positionsrabatt"); }
			public string Provision { get { return Wert<string>("Provision"); } set { this["Provision"] = (object)value ?? DBNull.Value; } }
			public bool IsProvisionNull() { return IsNull("Provision"); }
			public string Seriennummern { get { return Wert<string>("Seriennummern"); } set { this["Seriennummern"] = (object)value ?? DBNull.Value; } }
			public bool IsSeriennummernNull() { return IsNull("Seriennummern"); }
			public int VKP_Preisliste { get { return Wert<int>("VKP_Preisliste"); } set { this["VKP_Preisliste"] = value; } }
			public bool IsVKP_PreislisteNull() { return IsNull("VKP_Preisliste"); }
			public bool VKP_Preisliste_Neu { get { return Wert<bool>("VKP_Preisliste_Neu"); } set { this["VKP_Preisliste_Neu"] = value; } }
			public bool IsVKP_Preisliste_NeuNull() { return IsNull("VKP_Preisliste_Neu"); }
			public decimal VKP_Staffel_1 { get { return Wert<decimal>("VKP_Staffel_1"); } set { this["VKP_Staffel_1"] = value; } }
			public bool IsVKP_Staffel_1Null() { return IsNull("VKP_Staffel_1"); }
			public decimal VKP_Staffel_2 { get { return Wert<decimal>("VKP_Staffel_2"); } set { this["VKP_Staffel_2"] = value; } }
			public bool IsVKP_Staffel_2Null() { return IsNull("VKP_Staffel_2"); }
			public decimal VKP_Staffel_3 { get { return Wert<decimal>("VKP_Staffel_3"); } set { this["VKP_Staffel_3"] = value; } }
			public bool IsVKP_Staffel_3Null() { return IsNull("VKP_Staffel_3"); }
			public decimal VK_Staffelmenge_1 { get { return Wert<decimal>("VK_Staffelmenge_1"); } set { this["VK_Staffelmenge_1"] = value; } }
			public bool IsVK_Staffelmenge_1Null() { return IsNull("VK_Staffelmenge_1"); }
			public decimal VK_Staffelmenge_2 { get { return Wert<decimal>("VK_Staffelmenge_2"); } set { this["VK_Staffelmenge_2"] = value; } }
			public bool IsVK_Staffelmenge_2Null() { return IsNull("VK_Staffelmenge_2"); }
			public decimal VK_Staffelmenge_3 { get { return Wert<decimal>("VK_Staffelmenge_3"); } set { this["VK_Staffelmenge_3"] = value; } }
			public bool IsVK_Staffelmenge_3Null() { return IsNull("VK_Staffelmenge_3"); }
			public decimal Verkaufspreis { get { return Wert<decimal>("Verkaufspreis"); } set { this["Verkaufspreis"] = value; } }
			public bool IsVerkaufspreisNull() { return IsNull("Verkaufspreis"); }
			public decimal VorlaufBest { get { return Wert<decimal>("VorlaufBest"); } set { this["VorlaufBest"] = value; } }
			public bool IsVorlaufBestNull() { return IsNull("VorlaufBest"); }
			public string _Art__Nr__1 { get { return Wert<string>("_Art__Nr__1"); } set { this["_Art__Nr__1"] = (object)value ?? DBNull.Value; } }
			public string _Art__Nr__2 { get { return Wert<string>("_Art__Nr__2"); } set { this["_Art__Nr__2"] = (object)value ?? DBNull.Value; } }
			public bool Is_Art__Nr__2Null() { return IsNull("_Art__Nr__2"); }
			public string _Bez_1 { get { return Wert<string>("_Bez_1"); } set { this["_Bez_1"] = (object)value ?? DBNull.Value; } }
			public string _Bez_2 { get { return Wert<string>("_Bez_2"); } set { this["_Bez_2"] = (object)value ?? DBNull.Value; } }
			public bool Is_Bez_2Null() { return IsNull("_Bez_2"); }
			public string _EAN___Barcode { get { return Wert<string>("_EAN___Barcode"); } set { this["_EAN___Barcode"] = (object)value ?? DBNull.Value; } }
			public bool Is_EAN___BarcodeNull() { return IsNull("_EAN___Barcode"); }
			public decimal _EK_Preis { get { return Wert<decimal>("_EK_Preis"); } set { this["_EK_Preis"] = value; } }
			public bool Is_EK_PreisNull() { return IsNull("_EK_Preis"); }
			public System.DateTime gültig_bis { get { return Wert<System.DateTime>("gültig_bis"); } set { this["gültig_bis"] = value; } }
			public bool Isgültig_bisNull() { return IsNull("gültig_bis"); }
			public System.DateTime gültig_von { get { return Wert<System.DateTime>("gültig_von"); } set { this["gültig_von"] = value; } }
			public bool Isgültig_vonNull() { return IsNull("gültig_von"); }
		}

		public class ArtikelpreiseDataTable : ImportTabelle<ArtikelpreiseRow>
		{
			public ArtikelpreiseDataTable()
				: base("Artikelpreise", b => new ArtikelpreiseRow(b), "Artikelnummer", typeof(string), "Einzelpreis", typeof(decimal), "Gültig_bis", typeof(System.DateTime), "Gültig_von", typeof(System.DateTime), "Kundennummer", typeof(int), "Lieferantennummer", typeof(string), "Preis_pro", typeof(decimal), "Preistyp", typeof(string), "Währung", typeof(string))
			{
			}

			public ArtikelpreiseRow NewArtikelpreiseRow()
			{
				return NeueZeile();
			}
		}

		public class ArtikelpreiseRow : ImportZeile
		{
			internal ArtikelpreiseRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Artikelnummer { get { return Wert<string>("Artikelnummer"); } set { this["Artikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummerNull() { return IsNull("Artikelnummer"); }
			public decimal Einzelpreis { get { return Wert<decimal>("Einzelpreis"); } set { this["Einzelpreis"] = value; } }
			public bool IsEinzelpreisNull() { return IsNull("Einzelpreis"); }
			public System.DateTime Gültig_bis { get { return Wert<System.DateTime>("Gültig_bis"); } set { this["Gültig_bis"] = value; } }
			public bool IsGültig_bisNull() { return IsNull("Gültig_bis"); }
			public System.DateTime Gültig_von { get { return Wert<System.DateTime>("Gültig_von"); } set { this["Gültig_von"] = value; } }
			public bool IsGültig_vonNull() { return IsNull("Gültig_von"); }
			public int Kundennummer { get { return Wert<int>("Kundennummer"); } set { this["Kundennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKundennummerNull() { return IsNull("Kundennummer"); }
			public string Lieferantennummer { get { return Wert<string>("Lieferantennummer"); } set { this["Lieferantennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferantennummerNull() { return IsNull("Lieferantennummer"); }
			public decimal Preis_pro { get { return Wert<decimal>("Preis_pro"); } set { this["Preis_pro"] = value; } }
			public bool IsPreis_proNull() { return IsNull("Preis_pro"); }
			public string Preistyp { get { return Wert<string>("Preistyp"); } set { this["Preistyp"] = (object)value ?? DBNull.Value; } }
			public bool IsPreistypNull() { return IsNull("Preistyp"); }
			public string Währung { get { return Wert<string>("Währung"); } set { this["Währung"] = (object)value ?? DBNull.Value; } }
			public bool IsWährungNull() { return IsNull("Währung"); }
		}

		public class ArtikeltextDataTable : ImportTabelle<ArtikeltextRow>
		{
			public ArtikeltextDataTable()
				: base("Artikeltext", b => new ArtikeltextRow(b), "Artikelnummer1", typeof(string), "Kurztext1", typeof(string), "Kurztext2", typeof(string), "Langtext", typeof(string), "Sprache", typeof(string))
			{
			}

			public ArtikeltextRow NewArtikeltextRow()
			{
				return NeueZeile();
			}
		}

		public class ArtikeltextRow : ImportZeile
		{
			internal ArtikeltextRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Artikelnummer1 { get { return Wert<string>("Artikelnummer1"); } set { this["Artikelnummer1"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummer1Null() { return IsNull("Artikelnummer1"); }
			public string Kurztext1 { get { return Wert<string>("Kurztext1"); } set { this["Kurztext1"] = (object)value ?? DBNull.Value; } }
			public bool IsKurztext1Null() { return IsNull("Kurztext1"); }
			public string Kurztext2 { get { return Wert<string>("Kurztext2"); } set { this["Kurztext2"] = (object)value ?? DBNull.Value; } }
			public bool IsKurztext2Null() { return IsNull("Kurztext2"); }
			public string Langtext { get { return Wert<string>("Langtext"); } set { this["Langtext"] = (object)value ?? DBNull.Value; } }
			public bool IsLangtextNull() { return IsNull("Langtext"); }
			public string Sprache { get { return Wert<string>("Sprache"); } set { this["Sprache"] = (object)value ?? DBNull.Value; } }
			public bool IsSpracheNull() { return IsNull("Sprache"); }
		}

		public class BankverbindungenDataTable : ImportTabelle<BankverbindungenRow>
		{
			public BankverbindungenDataTable()
				: base("Bankverbindungen", b => new BankverbindungenRow(b), "Bankleitzahl", typeof(string), "Geschäftspartnernummer", typeof(int), "IBAN", typeof(string), "Kontonummer", typeof(string))
			{
			}

			public BankverbindungenRow NewBankverbindungenRow()
			{
				return NeueZeile();
			}
		}

		public class BankverbindungenRow : ImportZeile
		{
			internal BankverbindungenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Bankleitzahl { get { return Wert<string>("Bankleitzahl"); } set { this["Bankleitzahl"] = (object)value ?? DBNull.Value; } }
			public bool IsBankleitzahlNull() { return IsNull("Bankleitzahl"); }
			public int Geschäftspartnernummer { get { return Wert<int>("Geschäftspartnernummer"); } set { this["Geschäftspartnernummer"] = value; } }
			public bool IsGeschäftspartnernummerNull() { return IsNull("Geschäftspartnernummer"); }
			public string IBAN { get { return Wert<string>("IBAN"); } set { this["IBAN"] = (object)value ?? DBNull.Value; } }
			public bool IsIBANNull() { return IsNull("IBAN"); }
			public string Kontonummer { get { return Wert<string>("Kontonummer"); } set { this["Kontonummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKontonummerNull() { return IsNull("Kontonummer"); }
		}

		public class BelegeDataTable : ImportTabelle<BelegeRow>
		{
			public BelegeDataTable()
				: base("Belege", b => new BelegeRow(b), "Belegdatum", typeof(System.DateTime), "Belegnummer_1", typeof(long), "Belegnummer_2", typeof(string), "Belegtyp", typeof(string), "Brutto_oder_Netto", typeof(string), "Bundesland", typeof(string), "Fälligkeitsdatum", typeof(System.DateTime), "Fälligkeitsdatum_2", typeof(System.DateTime), "Kundennummer", typeof(string), "Land", typeof(string), "Lieferantennummer", typeof(string), "Matchcode_der_Zahlungsbedingung", typeof(string), "Ort", typeof(string), "Postfach", typeof(string), "Postleitzahl", typeof(string), "Straße", typeof(string), "Zahlungsart", typeof(string))
			{
			}

			public BelegeRow NewBelegeRow()
			{
				return NeueZeile();
			}
		}

		public class BelegeRow : ImportZeile
		{
			internal BelegeRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public System.DateTime Belegdatum { get { return Wert<System.DateTime>("Belegdatum"); } set { this["Belegdatum"] = value; } }
			public bool IsBelegdatumNull() { return IsNull("Belegdatum"); }
			public long Belegnummer_1 { get { return Wert<long>("Belegnummer_1"); } set { this["Belegnummer_1"] = (object)value ?? DBNull.Value; } }
			public bool IsBelegnummer_1Null() { return IsNull("Belegnummer_1"); }
			public string Belegnummer_2 { get { return Wert<string>("Belegnummer_2"); } set { this["Belegnummer_2"] = (object)value ?? DBNull.Value; } }
			public bool IsBelegnummer_2Null() { return IsNull("Belegnummer_2"); }
			public string Belegtyp { get { return Wert<string>("Belegtyp"); } set { this["Belegtyp"] = (object)value ?? DBNull.Value; } }
			public bool IsBelegtypNull() { return IsNull("Belegtyp"); }
			public string Brutto_oder_Netto { get { return Wert<string>("Brutto_oder_Netto"); } set { this["Brutto_oder_Netto"] = (object)value ?? DBNull.Value; } }
			public bool IsBrutto_oder_NettoNull() { return IsNull("Brutto_oder_Netto"); }
			public string Bundesland { get { return Wert<string>("Bundesland"); } set { this["Bundesland"] = (object)value ?? DBNull.Value; } }
			public bool IsBundeslandNull() { return IsNull("Bundesland"); }
			public System.DateTime Fälligkeitsdatum { get { return Wert<System.DateTime>("Fälligkeitsdatum"); } set { this["Fälligkeitsdatum"] = value; } }
			public bool IsFälligkeitsdatumNull() { return IsNull("Fälligkeitsdatum"); }
			public System.DateTime Fälligkeitsdatum_2 { get { return Wert<System.DateTime>("Fälligkeitsdatum_2"); } set { this["Fälligkeitsdatum_2"] = value; } }
			public bool IsFälligkeitsdatum_2Null() { return IsNull("Fälligkeitsdatum_2"); }
			public string Kundennummer { get { return Wert<string>("Kundennummer"); } set { this["Kundennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKundennummerNull() { return IsNull("Kundennummer"); }
			public string Land { get { return Wert<string>("Land"); } set { this["Land"] = (object)value ?? DBNull.Value; } }
			public bool IsLandNull() { return IsNull("Land"); }
			public string Lieferantennummer { get { return Wert<string>("Lieferantennummer"); } set { this["Lieferantennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferantennummerNull() { return IsNull("Lieferantennummer"); }
			public string Matchcode_der_Zahlungsbedingung { get { return Wert<string>("Matchcode_der_Zahlungsbedingung"); } set { this["Matchcode_der_Zahlungsbedingung"] = (object)value ?? DBNull.Value; } }
			public bool IsMatchcode_der_ZahlungsbedingungNull() { return IsNull("Matchcode_der_Zahlungsbedingung"); }
			public string Ort { get { return Wert<string>("Ort"); } set { this["Ort"] = (object)value ?? DBNull.Value; } }
			public bool IsOrtNull() { return IsNull("Ort"); }
			public string Postfach { get { return Wert<string>("Postfach"); } set { this["Postfach"] = (object)value ?? DBNull.Value; } }
			public bool IsPostfachNull() { return IsNull("Postfach"); }
			public string Postleitzahl { get { return Wert<string>("Postleitzahl"); } set { this["Postleitzahl"] = (object)value ?? DBNull.Value; } }
			public bool IsPostleitzahlNull() { return IsNull("Postleitzahl"); }
			public string Straße { get { return Wert<string>("Straße"); } set { this["Straße"] = (object)value ?? DBNull.Value; } }
			public bool IsStraßeNull() { return IsNull("Straße"); }
			public string Zahlungsart { get { return Wert<string>("Zahlungsart"); } set { this["Zahlungsart"] = (object)value ?? DBNull.Value; } }
			public bool IsZahlungsartNull() { return IsNull("Zahlungsart"); }
		}

		public class BelegpositionenDataTable : ImportTabelle<BelegpositionenRow>
		{
			public BelegpositionenDataTable()
				: base("Belegpositionen", b => new BelegpositionenRow(b), "Artikelnummer", typeof(string), "Belegnummer", typeof(string), "Bestellnummer", typeof(string), "Bezeichnung_1", typeof(string), "Bezeichnung_2", typeof(string), "Einfügemodus", typeof(string), "Einheit", typeof(string), "Einheitumrechungsfaktor", typeof(decimal), "Einkaufbedarfsliste", typeof(bool), "Einkaufsmenge", typeof(decimal), "Einkaufspreis", typeof(decimal), "Einzelpreis", typeof(decimal), "Folgeartikelnummer", typeof(string), "Fälligkeitsdatum", typeof(System.DateTime), "Kostenstellennummer", typeof(string), "Kostenträgernummer", typeof(string), "Kurztext", typeof(string), "Langtext", typeof(string), "Maximale_Menge", typeof(decimal), "Menge", typeof(decimal), "Notizen", typeof(string), "Positionsnummer", typeof(string), "Positionstyp", typeof(string), "Projektnummer", typeof(string), "Rabatt", typeof(decimal), "Skontierbar", typeof(bool), "Steuerschlüsselnummer", typeof(string), "Textpositionstext", typeof(string))
			{
			}

			public BelegpositionenRow NewBelegpositionenRow()
			{
				return NeueZeile();
			}
		}

		public class BelegpositionenRow : ImportZeile
		{
			internal BelegpositionenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Artikelnummer { get { return Wert<string>("Artikelnummer"); } set { this["Artikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummerNull() { return IsNull("Artikelnummer"); }
			public string Belegnummer { get { return Wert<string>("Belegnummer"); } set { this["Belegnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsBelegnummerNull() { return IsNull("Belegnummer"); }
			public string Bestellnummer { get { return Wert<string>("Bestellnummer"); } set { this["Bestellnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsBestellnummerNull() { return IsNull("Bestellnummer"); }
			public string Bezeichnung_1 { get { return Wert<string>("Bezeichnung_1"); } set { this["Bezeichnung_1"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnung_1Null() { return IsNull("Bezeichnung_1"); }
			public string Bezeichnung_2 { get { return Wert<string>("Bezeichnung_2"); } set { this["Bezeichnung_2"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnung_2Null() { return IsNull("Bezeichnung_2"); }
			public string Einfügemodus { get { return Wert<string>("Einfügemodus"); } set { this["Einfügemodus"] = (object)value ?? DBNull.Value; } }
			public bool IsEinfügemodusNull() { return IsNull("Einfügemodus"); }
			public string Einheit { get { return Wert<string>("Einheit"); } set { this["Einheit"] = (object)value ?? DBNull.Value; } }
			public bool IsEinheitNull() { return IsNull("Einheit"); }
			public decimal Einheitumrechungsfaktor { get { return Wert<decimal>("Einheitumrechungsfaktor"); } set { this["Einheitumrechungsfaktor"] = value; } }
			public bool IsEinheitumrechungsfaktorNull() { return IsNull("Einheitumrechungsfaktor"); }
			public bool Einkaufbedarfsliste { get { return Wert<bool>("Einkaufbedarfsliste"); } set { this["Einkaufbedarfsliste"] = value; } }
			public bool IsEinkaufbedarfslisteNull() { return IsNull("Einkaufbedarfsliste"); }
			public decimal Einkaufsmenge { get { return Wert<decimal>("Einkaufsmenge"); } set { this["Einkaufsmenge"] = value; } }
			public bool IsEinkaufsmengeNull() { return IsNull("Einkaufsmenge"); }
			public decimal Einkaufspreis { get { return Wert<decimal>("Einkaufspreis"); } set { this["Einkaufspreis"] = value; } }
			public bool IsEinkaufspreisNull() { return IsNull("Einkaufspreis"); }
			public decimal Einzelpreis { get { return Wert<decimal>("Einzelpreis"); } set { this["Einzelpreis"] = value; } }
			public bool IsEinzelpreisNull() { return IsNull("Einzelpreis"); }
			public string Folgeartikelnummer { get { return Wert<string>("Folgeartikelnummer"); } set { this["Folgeartikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsFolgeartikelnummerNull() { return IsNull("Folgeartikelnummer"); }
			public System.DateTime Fälligkeitsdatum { get { return Wert<System.DateTime>("Fälligkeitsdatum"); } set { this["Fälligkeitsdatum"] = value; } }
			public bool IsFälligkeitsdatumNull() { return IsNull("Fälligkeitsdatum"); }
			public string Kostenstellennummer { get { return Wert<string>("Kostenstellennummer"); } set { this["Kostenstellennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKostenstellennummerNull() { return IsNull("Kostenstellennummer"); }
			public string Kostenträgernummer { get { return Wert<string>("Kostenträgernummer"); } set { this["Kostenträgernummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKostenträgernummerNull() { return IsNull("Kostenträgernummer"); }
			public string Kurztext { get { return Wert<string>("Kurztext"); } set { this["Kurztext"] = (object)value ?? DBNull.Value; } }
			public bool IsKurztextNull() { return IsNull("Kurztext"); }
			public string Langtext { get { return Wert<string>("Langtext"); } set { this["Langtext"] = (object)value ?? DBNull.Value; } }
			public bool IsLangtextNull() { return IsNull("Langtext"); }
			public decimal Maximale_Menge { get { return Wert<decimal>("Maximale_Menge"); } set { this["Maximale_Menge"] = value; } }
			public bool IsMaximale_MengeNull() { return IsNull("Maximale_Menge"); }
			public decimal Menge { get { return Wert<decimal>("Menge"); } set { this["Menge"] = value; } }
			public bool IsMengeNull() { return IsNull("Menge"); }
			public string Notizen { get { return Wert<string>("Notizen"); } set { this["Notizen"] = (object)value ?? DBNull.Value; } }
			public bool IsNotizenNull() { return IsNull("Notizen"); }
			public string Positionsnummer { get { return Wert<string>("Positionsnummer"); } set { this["Positionsnummer"] = value; } }
			public bool IsPositionsnummerNull() { return IsNull("Positionsnummer"); }
			public string Positionstyp { get { return Wert<string>("Positionstyp"); } set { this["Positionstyp"] = (object)value ?? DBNull.Value; } }
			public string Projektnummer { get { return Wert<string>("Projektnummer"); } set { this["Projektnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsProjektnummerNull() { return IsNull("Projektnummer"); }
			public decimal Rabatt { get { return Wert<decimal>("Rabatt"); } set { this["Rabatt"] = value; } }
			public bool IsRabattNull() { return IsNull("Rabatt"); }
			public bool Skontierbar { get { return Wert<bool>("Skontierbar"); } set { this["Skontierbar"] = value; } }
			public bool IsSkontierbarNull() { return IsNull("Skontierbar"); }
			public string Steuerschlüsselnummer { get { return Wert<string>("Steuerschlüsselnummer"); } set { this["Steuerschlüsselnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsSteuerschlüsselnummerNull() { return IsNull("Steuerschlüsselnummer"); }
			public string Textpositionstext { get { return Wert<string>("Textpositionstext"); } set { this["Textpositionstext"] = (object)value ?? DBNull.Value; } }
			public bool IsTextpositionstextNull() { return IsNull("Textpositionstext"); }
		}

		public class FolgeartikelDataTable : ImportTabelle<FolgeartikelRow>
		{
			public FolgeartikelDataTable()
				: base("Folgeartikel", b => new FolgeartikelRow(b), "Artikelnummer", typeof(string), "Einfügemodus", typeof(string), "Folgeartikelnummer", typeof(string), "Menge", typeof(string))
			{
			}

			public FolgeartikelRow NewFolgeartikelRow()
			{
				return NeueZeile();
			}
		}

		public class FolgeartikelRow : ImportZeile
		{
			internal FolgeartikelRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Artikelnummer { get { return Wert<string>("Artikelnummer"); } set { this["Artikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummerNull() { return IsNull("Artikelnummer"); }
			public string Einfügemodus { get { return Wert<string>("Einfügemodus"); } set { this["Einfügemodus"] = (object)value ?? DBNull.Value; } }
			public bool IsEinfügemodusNull() { return IsNull("Einfügemodus"); }
			public string Folgeartikelnummer { get { return Wert<string>("Folgeartikelnummer"); } set { this["Folgeartikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsFolgeartikelnummerNull() { return IsNull("Folgeartikelnummer"); }
			public string Menge { get { return Wert<string>("Menge"); } set { this["Menge"] = value; } }
			public bool IsMengeNull() { return IsNull("Menge"); }
		}

		public class KatalogartikelDataTable : ImportTabelle<KatalogartikelRow>
		{
			public KatalogartikelDataTable()
				: base("Katalogartikel", b => new KatalogartikelRow(b), "Aktionspreis", typeof(decimal), "Aktionspreis_bis", typeof(System.DateTime), "Aktionspreis_pro", typeof(decimal), "Aktionspreis_von", typeof(System.DateTime), "Artikelnummer", typeof(string), "Bestellnummer", typeof(string), "Bezeichnung1", typeof(string), "Einheit", typeof(string), "Lieferantennummer", typeof(string), "Lieferfrist", typeof(decimal), "Menge_Preisliste", typeof(decimal), "Mindestabnahme", typeof(decimal), "Preis_Einkauf", typeof(decimal), "Preis_pro", typeof(decimal), "Währung", typeof(string), "_Rabatt__Prozent", typeof(decimal))
			{
			}

			public KatalogartikelRow NewKatalogartikelRow()
			{
				return NeueZeile();
			}
		}

		public class KatalogartikelRow : ImportZeile
		{
			internal KatalogartikelRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public decimal Aktionspreis { get { return Wert<decimal>("Aktionspreis"); } set { this["Aktionspreis"] = value; } }
			public bool IsAktionspreisNull() { return IsNull("Aktionspreis"); }
			public System.DateTime Aktionspreis_bis { get { return Wert<System.DateTime>("Aktionspreis_bis"); } set { this["Aktionspreis_bis"] = value; } }
			public bool IsAktionspreis_bisNull() { return IsNull("Aktionspreis_bis"); }
			public decimal Aktionspreis_pro { get { return Wert<decimal>("Aktionspreis_pro"); } set { this["Aktionspreis_pro"] = value; } }
			public bool IsAktionspreis_proNull() { return IsNull("Aktionspreis_pro"); }
			public System.DateTime Aktionspreis_von { get { return Wert<System.DateTime>("Aktionspreis_von"); } set { this["Aktionspreis_von"] = value; } }
			public bool IsAktionspreis_vonNull() { return IsNull("Aktionspreis_von"); }
			public string Artikelnummer { get { return Wert<string>("Artikelnummer"); } set { this["Artikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummerNull() { return IsNull("Artikelnummer"); }
			public string Bestellnummer { get { return Wert<string>("Bestellnummer"); } set { this["Bestellnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsBestellnummerNull() { return IsNull("Bestellnummer"); }
			public string Bezeichnung1 { get { return Wert<string>("Bezeichnung1"); } set { this["Bezeichnung1"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnung1Null() { return IsNull("Bezeichnung1"); }
			public string Einheit { get { return Wert<string>("Einheit"); } set { this["Einheit"] = (object)value ?? DBNull.Value; } }
			public bool IsEinheitNull() { return IsNull("Einheit"); }
			public string Lieferantennummer { get { return Wert<string>("Lieferantennummer"); } set { this["Lieferantennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferantennummerNull() { return IsNull("Lieferantennummer"); }
			public decimal Lieferfrist { get { return Wert<decimal>("Lieferfrist"); } set { this["Lieferfrist"] = value; } }
			public bool IsLieferfristNull() { return IsNull("Lieferfrist"); }
			public decimal Menge_Preisliste { get { return Wert<decimal>("Menge_Preisliste"); } set { this["Menge_Preisliste"] = value; } }
			public bool IsMenge_PreislisteNull() { return IsNull("Menge_Preisliste"); }
			public decimal Mindestabnahme { get { return Wert<decimal>("Mindestabnahme"); } set { this["Mindestabnahme"] = value; } }
			public bool IsMindestabnahmeNull() { return IsNull("Mindestabnahme"); }
			public decimal Preis_Einkauf { get { return Wert<decimal>("Preis_Einkauf"); } set { this["Preis_Einkauf"] = value; } }
			public bool IsPreis_EinkaufNull() { return IsNull("Preis_Einkauf"); }
			public decimal Preis_pro { get { return Wert<decimal>("Preis_pro"); } set { this["Preis_pro"] = value; } }
			public bool IsPreis_proNull() { return IsNull("Preis_pro"); }
			public string Währung { get { return Wert<string>("Währung"); } set { this["Währung"] = (object)value ?? DBNull.Value; } }
			public bool IsWährungNull() { return IsNull("Währung"); }
			public decimal _Rabatt__Prozent { get { return Wert<decimal>("_Rabatt__Prozent"); } set { this["_Rabatt__Prozent"] = value; } }
			public bool Is_Rabatt__ProzentNull() { return IsNull("_Rabatt__Prozent"); }
		}

		public class KatalogartikelStücklistenPositionenDataTable : ImportTabelle<KatalogartikelStücklistenPositionenRow>
		{
			public KatalogartikelStücklistenPositionenDataTable()
				: base("KatalogartikelStücklistenPositionen", b => new KatalogartikelStücklistenPositionenRow(b), "Beschreibung", typeof(string), "Beschreibung_2", typeof(string), "Bezeichnung", typeof(string), "Einheit", typeof(string), "Einkaufspreis", typeof(decimal), "Einzelpreis", typeof(decimal), "Gesamtpreis", typeof(decimal), "Hersteller", typeof(string), "Herstellerartikelnummer", typeof(string), "Katalogbestellnummer", typeof(string), "Kostenstellennummer", typeof(string), "Kostenträgernummer", typeof(string), "Lieferant", typeof(string), "Lohnminuten", typeof(decimal), "Menge", typeof(decimal), "Positionsnummer", typeof(int), "Rabatt", typeof(decimal), "Steuerschlüssel_Verkauf", typeof(int), "Stücklistennummer", typeof(string))
			{
			}

			public KatalogartikelStücklistenPositionenRow NewKatalogartikelStücklistenPositionenRow()
			{
				return NeueZeile();
			}
		}

		public class KatalogartikelStücklistenPositionenRow : ImportZeile
		{
			internal KatalogartikelStücklistenPositionenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Beschreibung { get { return Wert<string>("Beschreibung"); } set { this["Beschreibung"] = (object)value ?? DBNull.Value; } }
			public bool IsBeschreibungNull() { return IsNull("Beschreibung"); }
			public string Beschreibung_2 { get { return Wert<string>("Beschreibung_2"); } set { this["Beschreibung_2"] = (object)value ?? DBNull.Value; } }
			public bool IsBeschreibung_2Null() { return IsNull("Beschreibung_2"); }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public string Einheit { get { return Wert<string>("Einheit"); } set { this["Einheit"] = (object)value ?? DBNull.Value; } }
			public bool IsEinheitNull() { return IsNull("Einheit"); }
			public decimal Einkaufspreis { get { return Wert<decimal>("Einkaufspreis"); } set { this["Einkaufspreis"] = value; } }
			public bool IsEinkaufspreisNull() { return IsNull("Einkaufspreis"); }
			public decimal Einzelpreis { get { return Wert<decimal>("Einzelpreis"); } set { this["Einzelpreis"] = value; } }
			public bool IsEinzelpreisNull() { return IsNull("Einzelpreis"); }
			public decimal Gesamtpreis { get { return Wert<decimal>("Gesamtpreis"); } set { this["Gesamtpreis"] = value; } }
			public bool IsGesamtpreisNull() { return IsNull("Gesamtpreis"); }
			public string Hersteller { get { return Wert<string>("Hersteller"); } set { this["Hersteller"] = (object)value ?? DBNull.Value; } }
			public bool IsHerstellerNull() { return IsNull("Hersteller"); }
			public string Herstellerartikelnummer { get { return Wert<string>("Herstellerartikelnummer"); } set { this["Herstellerartikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsHerstellerartikelnummerNull() { return IsNull("Herstellerartikelnummer"); }
			public string Katalogbestellnummer { get { return Wert<string>("Katalogbestellnummer"); } set { this["Katalogbestellnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKatalogbestellnummerNull() { return IsNull("Katalogbestellnummer"); }
			public string Kostenstellennummer { get { return Wert<string>("Kostenstellennummer"); } set { this["Kostenstellennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKostenstellennummerNull() { return IsNull("Kostenstellennummer"); }
			public string Kostenträgernummer { get { return Wert<string>("Kostenträgernummer"); } set { this["Kostenträgernummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKostenträgernummerNull() { return IsNull("Kostenträgernummer"); }
			public string Lieferant { get { return Wert<string>("Lieferant"); } set { this["Lieferant"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferantNull() { return IsNull("Lieferant"); }
			public decimal Lohnminuten { get { return Wert<decimal>("Lohnminuten"); } set { this["Lohnminuten"] = value; } }
			public bool IsLohnminutenNull() { return IsNull("Lohnminuten"); }
			public decimal Menge { get { return Wert<decimal>("Menge"); } set { this["Menge"] = value; } }
			public bool IsMengeNull() { return IsNull("Menge"); }
			public int Positionsnummer { get { return Wert<int>("Positionsnummer"); } set { this["Positionsnummer"] = value; } }
			public bool IsPositionsnummerNull() { return IsNull("Positionsnummer"); }
			public decimal Rabatt { get { return Wert<decimal>("Rabatt"); } set { this["Rabatt"] = value; } }
			public bool IsRabattNull() { return IsNull("Rabatt"); }
			public int Steuerschlüssel_Verkauf { get { return Wert<int>("Steuerschlüssel_Verkauf"); } set { this["Steuerschlüssel_Verkauf"] = (object)value ?? DBNull.Value; } }
			public bool IsSteuerschlüssel_VerkaufNull() { return IsNull("Steuerschlüssel_Verkauf"); }
			public string Stücklistennummer { get { return Wert<string>("Stücklistennummer"); } set { this["Stücklistennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsStücklistennummerNull() { return IsNull("Stücklistennummer"); }
		}

		public class KatalogartikelpreiseDataTable : ImportTabelle<KatalogartikelpreiseRow>
		{
			public KatalogartikelpreiseDataTable()
				: base("Katalogartikelpreise", b => new KatalogartikelpreiseRow(b), "Kategorie_1", typeof(string), "Kategorie_2", typeof(string), "Kategorie_3", typeof(string), "Kosten_pro_Einzelplatte_1", typeof(string), "Kosten_pro_Einzelplatte_2", typeof(string), "Kosten_pro_Einzelplatte_3", typeof(string), "Kosten_pro_Großpalette_1", typeof(string), "Kosten_pro_Großpalette_1_bis", typeof(string), "Kosten_pro_Großpalette_2", typeof(string), "Kosten_pro_Großpalette_2_bis", typeof(string), "Kosten_pro_Großpalette_3", typeof(string), "Kosten_pro_Großpalette_3_bis", typeof(string), "Kosten_pro_Palette_1", typeof(string), "Kosten_pro_Palette_1_bis", typeof(string), "Kosten_pro_Palette_2", typeof(string), "Kosten_pro_Palette_2_bis", typeof(string), "Kosten_pro_Palette_3", typeof(string), "Kosten_pro_Palette_3_bis", typeof(string), "Kosten_pro_Superpalette_1", typeof(string), "Kosten_pro_Superpalette_1_bis", typeof(string), "Kosten_pro_Superpalette_2", typeof(string), "Kosten_pro_Superpalette_2_bis", typeof(string), "Kosten_pro_Superpalette_3", typeof(string), "Kosten_pro_Superpalette_3_bis", typeof(string), "Kosten_pro_halbe_Palette_1", typeof(string), "Kosten_pro_halbe_Palette_1_bis", typeof(string), "Kosten_pro_halbe_Palette_2", typeof(string), "Kosten_pro_halbe_Palette_2_bis", typeof(string), "Kosten_pro_halbe_Palette_3", typeof(string), "Kosten_pro_halbe_Palette_3_bis", typeof(string), "LieferantenNummer", typeof(string), "Stärke", typeof(string))
			{
			}

			public KatalogartikelpreiseRow NewKatalogartikelpreiseRow()
			{
				return NeueZeile();
			}
		}

		public class KatalogartikelpreiseRow : ImportZeile
		{
			internal KatalogartikelpreiseRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Kategorie_1 { get { return Wert<string>("Kategorie_1"); } set { this["Kategorie_1"] = (object)value ?? DBNull.Value; } }
			public bool IsKategorie_1Null() { return IsNull("Kategorie_1"); }
			public string Kategorie_2 { get { return Wert<string>("Kategorie_2"); } set { this["Kategorie_2"] = (object)value ?? DBNull.Value; } }
			public bool IsKategorie_2Null() { return IsNull("Kategorie_2"); }
			public string Kategorie_3 { get { return Wert<string>("Kategorie_3"); } set { this["Kategorie_3"] = (object)value ?? DBNull.Value; } }
			public bool IsKategorie_3Null() { return IsNull("Kategorie_3"); }
			public string Kosten_pro_Einzelplatte_1 { get { return Wert<string>("Kosten_pro_Einzelplatte_1"); } set { this["Kosten_pro_Einzelplatte_1"] = value; } }
			public bool IsKosten_pro_Einzelplatte_1Null() { return IsNull("Kosten_pro_Einzelplatte_1"); }
			public string Kosten_pro_Einzelplatte_2 { get { return Wert<string>("Kosten_pro_Einzelplatte_2"); } set { this["Kosten_pro_Einzelplatte_2"] = value; } }
			public bool IsKosten_pro_Einzelplatte_2Null() { return IsNull("Kosten_pro_Einzelplatte_2"); }
			public string Kosten_pro_Einzelplatte_3 { get { return Wert<string>("Kosten_pro_Einzelplatte_3"); } set { this["Kosten_pro_Einzelplatte_3"] = value; } }
			public bool IsKosten_pro_Einzelplatte_3Null() { return IsNull("Kosten_pro_Einzelplatte_3"); }
			public string Kosten_pro_Großpalette_1 { get { return Wert<string>("Kosten_pro_Großpalette_1"); } set { this["Kosten_pro_Großpalette_1"] = value; } }
			public bool IsKosten_pro_Großpalette_1Null() { return IsNull("Kosten_pro_Großpalette_1"); }
			public string Kosten_pro_Großpalette_1_bis { get { return Wert<string>("Kosten_pro_Großpalette_1_bis"); } set { this["Kosten_pro_Großpalette_1_bis"] = value; } }
			public bool IsKosten_pro_Großpalette_1_bisNull() { return IsNull("Kosten_pro_Großpalette_1_bis"); }
			public string Kosten_pro_Großpalette_2 { get { return Wert<string>("Kosten_pro_Großpalette_2"); } set { this["Kosten_pro_Großpalette_2"] = value; } }
			public bool IsKosten_pro_Großpalette_2Null() { return IsNull("Kosten_pro_Großpalette_2"); }
			public string Kosten_pro_Großpalette_2_bis { get { return Wert<string>("Kosten_pro_Großpalette_2_bis"); } set { this["Kosten_pro_Großpalette_2_bis"] = value; } }
			public bool IsKosten_pro_Großpalette_2_bisNull() { return IsNull("Kosten_pro_Großpalette_2_bis"); }
			public string Kosten_pro_Großpalette_3 { get { return Wert<string>("Kosten_pro_Großpalette_3"); } set { this["Kosten_pro_Großpalette_3"] = value; } }
			public bool IsKosten_pro_Großpalette_3Null() { return IsNull("Kosten_pro_Großpalette_3"); }
			public string Kosten_pro_Großpalette_3_bis { get { return Wert<string>("Kosten_pro_Großpalette_3_bis"); } set { this["Kosten_pro_Großpalette_3_bis"] = value; } }
			public bool IsKosten_pro_Großpalette_3_bisNull() { return IsNull("Kosten_pro_Großpalette_3_bis"); }
			public string Kosten_pro_Palette_1 { get { return Wert<string>("Kosten_pro_Palette_1"); } set { this["Kosten_pro_Palette_1"] = value; } }
			public bool IsKosten_pro_Palette_1Null() { return IsNull("Kosten_pro_Palette_1"); }
			public string Kosten_pro_Palette_1_bis { get { return Wert<string>("Kosten_pro_Palette_1_bis"); } set { this["Kosten_pro_Palette_1_bis"] = value; } }
			public bool IsKosten_pro_Palette_1_bisNull() { return IsNull("Kosten_pro_Palette_1_bis"); }
			public string Kosten_pro_Palette_2 { get { return Wert<string>("Kosten_pro_Palette_2"); } set { this["Kosten_pro_Palette_2"] = value; } }
			public bool IsKosten_pro_Palette_2Null() { return IsNull("Kosten_pro_Palette_2"); }
			public string Kosten_pro_Palette_2_bis { get { return Wert<string>("Kosten_pro_Palette_2_bis"); } set { this["Kosten_pro_Palette_2_bis"] = value; } }
			public bool IsKosten_pro_Palette_2_bisNull() { return IsNull("Kosten_pro_Palette_2_bis"); }
			public string Kosten_pro_Palette_3 { get { return Wert<string>("Kosten_pro_Palette_3"); } set { this["Kosten_pro_Palette_3"] = value; } }
			public bool IsKosten_pro_Palette_3Null() { return IsNull("Kosten_pro_Palette_3"); }
			public string Kosten_pro_Palette_3_bis { get { return Wert<string>("Kosten_pro_Palette_3_bis"); } set { this["Kosten_pro_Palette_3_bis"] = value; } }
			public bool IsKosten_pro_Palette_3_bisNull() { return IsNull("Kosten_pro_Palette_3_bis"); }
			public string Kosten_pro_Superpalette_1 { get { return Wert<string>("Kosten_pro_Superpalette_1"); } set { this["Kosten_pro_Superpalette_1"] = value; } }
			public bool IsKosten_pro_Superpalette_1Null() { return IsNull("Kosten_pro_Superpalette_1"); }
			public string Kosten_pro_Superpalette_1_bis { get { return Wert<string>("Kosten_pro_Superpalette_1_bis"); } set { this["Kosten_pro_Superpalette_1_bis"] = value; } }
			public bool IsKosten_pro_Superpalette_1_bisNull() { return IsNull("Kosten_pro_Superpalette_1_bis"); }
			public string Kosten_pro_Superpalette_2 { get { return Wert<string>("Kosten_pro_Superpalette_2"); } set { this["Kosten_pro_Superpalette_2"] = value; } }
			public bool IsKosten_pro_Superpalette_2Null() { return IsNull("Kosten_pro_Superpalette_2"); }
			public string Kosten_pro_Superpalette_2_bis { get { return Wert<string>("Kosten_pro_Superpalette_2_bis"); } set { this["Kosten_pro_Superpalette_2_bis"] = value; } }
			public bool IsKosten_pro_Superpalette_2_bisNull() { return IsNull("Kosten_pro_Superpalette_2_bis"); }
			public string Kosten_pro_Superpalette_3 { get { return Wert<string>("Kosten_pro_Superpalette_3"); } set { this["Kosten_pro_Superpalette_3"] = value; } }
			public bool IsKosten_pro_Superpalette_3Null() { return IsNull("Kosten_pro_Superpalette_3"); }
			public string Kosten_pro_Superpalette_3_bis { get { return Wert<string>("Kosten_pro_Superpalette_3_bis"); } set { this["Kosten_pro_Superpalette_3_bis"] = value; } }
			public bool IsKosten_pro_Superpalette_3_bisNull() { return IsNull("Kosten_pro_Superpalette_3_bis"); }
			public string Kosten_pro_halbe_Palette_1 { get { return Wert<string>("Kosten_pro_halbe_Palette_1"); } set { this["Kosten_pro_halbe_Palette_1"] = value; } }
			public bool IsKosten_pro_halbe_Palette_1Null() { return IsNull("Kosten_pro_halbe_Palette_1"); }
			public string Kosten_pro_halbe_Palette_1_bis { get { return Wert<string>("Kosten_pro_halbe_Palette_1_bis"); } set { this["Kosten_pro_halbe_Palette_1_bis"] = value; } }
			public bool IsKosten_pro_halbe_Palette_1_bisNull() { return IsNull("Kosten_pro_halbe_Palette_1_bis"); }
			public string Kosten_pro_halbe_Palette_2 { get { return Wert<string>("Kosten_pro_halbe_Palette_2"); } set { this["Kosten_pro_halbe_Palette_2"] = value; } }
			public bool IsKosten_pro_halbe_Palette_2Null() { return IsNull("Kosten_pro_halbe_Palette_2"); }
			public string Kosten_pro_halbe_Palette_2_bis { get { return Wert<string>("Kosten_pro_halbe_Palette_2_bis"); } set { this["Kosten_pro_halbe_Palette_2_bis"] = value; } }
			public bool IsKosten_pro_halbe_Palette_2_bisNull() { return IsNull("Kosten_pro_halbe_Palette_2_bis"); }
			public string Kosten_pro_halbe_Palette_3 { get { return Wert<string>("Kosten_pro_halbe_Palette_3"); } set { this["Kosten_pro_halbe_Palette_3"] = value; } }
			public bool IsKosten_pro_halbe_Palette_3Null() { return IsNull("Kosten_pro_halbe_Palette_3"); }
			public string Kosten_pro_halbe_Palette_3_bis { get { return Wert<string>("Kosten_pro_halbe_Palette_3_bis"); } set { this["Kosten_pro_halbe_Palette_3_bis"] = value; } }
			public bool IsKosten_pro_halbe_Palette_3_bisNull() { return IsNull("Kosten_pro_halbe_Palette_3_bis"); }
			public string LieferantenNummer { get { return Wert<string>("LieferantenNummer"); } set { this["LieferantenNummer"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferantenNummerNull() { return IsNull("LieferantenNummer"); }
			public string Stärke { get { return Wert<string>("Stärke"); } set { this["Stärke"] = (object)value ?? DBNull.Value; } }
			public bool IsStärkeNull() { return IsNull("Stärke"); }
		}

		public class KundeArtikelDataTable : ImportTabelle<KundeArtikelRow>
		{
			public KundeArtikelDataTable()
				: base("KundeArtikel", b => new KundeArtikelRow(b), "Bezeichnung1", typeof(string), "Bezeichnung2", typeof(string), "KundenArtikelNummer", typeof(string), "KundenNummer", typeof(string), "StammArtikelNummer", typeof(string))
			{
			}

			public KundeArtikelRow NewKundeArtikelRow()
			{
				return NeueZeile();
			}
		}

		public class KundeArtikelRow : ImportZeile
		{
			internal KundeArtikelRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Bezeichnung1 { get { return Wert<string>("Bezeichnung1"); } set { this["Bezeichnung1"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnung1Null() { return IsNull("Bezeichnung1"); }
			public string Bezeichnung2 { get { return Wert<string>("Bezeichnung2"); } set { this["Bezeichnung2"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnung2Null() { return IsNull("Bezeichnung2"); }
			public string KundenArtikelNummer { get { return Wert<string>("KundenArtikelNummer"); } set { this["KundenArtikelNummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKundenArtikelNummerNull() { return IsNull("KundenArtikelNummer"); }
			public string KundenNummer { get { return Wert<string>("KundenNummer"); } set { this["KundenNummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKundenNummerNull() { return IsNull("KundenNummer"); }
			public string StammArtikelNummer { get { return Wert<string>("StammArtikelNummer"); } set { this["StammArtikelNummer"] = (object)value ?? DBNull.Value; } }
			public bool IsStammArtikelNummerNull() { return IsNull("StammArtikelNummer"); }
		}

		public class KundenDataTable : ImportTabelle<KundenRow>
		{
			public KundenDataTable()
				: base("Kunden", b => new KundenRow(b), "Ansprechpartner_Anrede", typeof(string), "Ansprechpartner_ID", typeof(int), "Ansprechpartner_Mobil", typeof(string), "Ansprechpartner_Nachname", typeof(string), "Ansprechpartner_Notizen", typeof(string), "Ansprechpartner_Telefon", typeof(string), "Ansprechpartner_Telefonvorwahl", typeof(string), "Ansprechpartner_Vorname", typeof(string), "BLZ", typeof(string), "Betreuernachname", typeof(string), "Betreuerpersonalnummer", typeof(int), "Betreuervollname", typeof(string), "Betreuervorname", typeof(string), "Bundesland", typeof(string), "Fakturahinweis", typeof(string), "Fax", typeof(string), "Faxvorwahl", typeof(string), "Firma_1", typeof(string), "Firma_2", typeof(string), "Firma_3", typeof(string), "IBAN", typeof(string), "ID_International", typeof(string), "Kontonummer", typeof(string), "Kontotyp", typeof(int), "Kostenstelle", typeof(string), "Kreditlimit", typeof(decimal), "Land", typeof(string), "Lieferbedingung", typeof(string), "Matchcode", typeof(string), "Mobil", typeof(string), "Mobil_Vorwahl", typeof(string), "Netto_Tage", typeof(string), "Nummer", typeof(int), "Ort", typeof(string), "PLZ", typeof(string), "Preisliste", typeof(int), "Rabattgruppe", typeof(string), "Skonto_Satz_1", typeof(string), "Skonto_Satz_2", typeof(string), "Skonto_Tage_1", typeof(string), "Skonto_Tage_2", typeof(string), "Steuernummer", typeof(string), "Straße", typeof(string), "Telefon", typeof(string), "Telefonvorwahl", typeof(string), "Text", typeof(string), "Typ_Identifikation", typeof(string), "Typ_Steuernummer", typeof(string), "Vorkasse", typeof(bool), "Web", typeof(string), "Zahlungsbedingung", typeof(string), "Zusatzinfo_1", typeof(string), "_Ansprechpartner_E_Mail", typeof(string), "_Ansprechpartner_Mobil_Vorwahl", typeof(string), "_E_Mail", typeof(string), "_Eigene_Nr__bei_Kunde", typeof(string), "_SWIFT_BIC", typeof(string))
			{
			}

			public KundenRow NewKundenRow()
			{
				return NeueZeile();
			}
		}

		public class KundenRow : ImportZeile
		{
			internal KundenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Ansprechpartner_Anrede { get { return Wert<string>("Ansprechpartner_Anrede"); } set { this["Ansprechpartner_Anrede"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_AnredeNull() { return IsNull("Ansprechpartner_Anrede"); }
			public int Ansprechpartner_ID { get { return Wert<int>("Ansprechpartner_ID"); } set { this["Ansprechpartner_ID"] = value; } }
			public bool IsAnsprechpartner_IDNull() { return IsNull("Ansprechpartner_ID"); }
			public string Ansprechpartner_Mobil { get { return Wert<string>("Ansprechpartner_Mobil"); } set { this["Ansprechpartner_Mobil"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_MobilNull() { return IsNull("Ansprechpartner_Mobil"); }
			public string Ansprechpartner_Nachname { get { return Wert<string>("Ansprechpartner_Nachname"); } set { this["Ansprechpartner_Nachname"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_NachnameNull() { return IsNull("Ansprechpartner_Nachname"); }
			public string Ansprechpartner_Notizen { get { return Wert<string>("Ansprechpartner_Notizen"); } set { this["Ansprechpartner_Notizen"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_NotizenNull() { return IsNull("Ansprechpartner_Notizen"); }
			public string Ansprechpartner_Telefon { get { return Wert<string>("Ansprechpartner_Telefon"); } set { this["Ansprechpartner_Telefon"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_TelefonNull() { return IsNull("Ansprechpartner_Telefon"); }
			public string Ansprechpartner_Telefonvorwahl { get { return Wert<string>("Ansprechpartner_Telefonvorwahl"); } set { this["Ansprechpartner_Telefonvorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_TelefonvorwahlNull() { return IsNull("Ansprechpartner_Telefonvorwahl"); }
			public string Ansprechpartner_Vorname { get { return Wert<string>("Ansprechpartner_Vorname"); } set { this["Ansprechpartner_Vorname"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_VornameNull() { return IsNull("Ansprechpartner_Vorname"); }
			public string BLZ { get { return Wert<string>("BLZ"); } set { this["BLZ"] = (object)value ?? DBNull.Value; } }
			public bool IsBLZNull() { return IsNull("BLZ"); }
			public string Betreuernachname { get { return Wert<string>("Betreuernachname"); } set { this["Betreuernachname"] = (object)value ?? DBNull.Value; } }
			public bool IsBetreuernachnameNull() { return IsNull("Betreuernachname"); }
			public int Betreuerpersonalnummer { get { return Wert<int>("Betreuerpersonalnummer"); } set { this["Betreuerpersonalnummer"] = value; } }
			public bool IsBetreuerpersonalnummerNull() { return IsNull("Betreuerpersonalnummer"); }
			public string Betreuervollname { get { return Wert<string>("Betreuervollname"); } set { this["Betreuervollname"] = (object)value ?? DBNull.Value; } }
			public bool IsBetreuervollnameNull() { return IsNull("Betreuervollname"); }
			public string Betreuervorname { get { return Wert<string>("Betreuervorname"); } set { this["Betreuervorname"] = (object)value ?? DBNull.Value; } }
			public bool IsBetreuervornameNull() { return IsNull("Betreuervorname"); }
			public string Bundesland { get { return Wert<string>("Bundesland"); } set { this["Bundesland"] = (object)value ?? DBNull.Value; } }
			public bool IsBundeslandNull() { return IsNull("Bundesland"); }
			public string Fakturahinweis { get { return Wert<string>("Fakturahinweis"); } set { this["Fakturahinweis"] = (object)value ?? DBNull.Value; } }
			public bool IsFakturahinweisNull() { return IsNull("Fakturahinweis"); }
			public string Fax { get { return Wert<string>("Fax"); } set { this["Fax"] = (object)value ?? DBNull.Value; } }
			public bool IsFaxNull() { return IsNull("Fax"); }
			public string Faxvorwahl { get { return Wert<string>("Faxvorwahl"); } set { this["Faxvorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsFaxvorwahlNull() { return IsNull("Faxvorwahl"); }
			public string Firma_1 { get { return Wert<string>("Firma_1"); } set { this["Firma_1"] = (object)value ?? DBNull.Value; } }
			public string Firma_2 { get { return Wert<string>("Firma_2"); } set { this["Firma_2"] = (object)value ?? DBNull.Value; } }
			public bool IsFirma_2Null() { return IsNull("Firma_2"); }
			public string Firma_3 { get { return Wert<string>("Firma_3"); } set { this["Firma_3"] = (object)value ?? DBNull.Value; } }
			public bool IsFirma_3Null() { return IsNull("Firma_3"); }
			public string IBAN { get { return Wert<string>("IBAN"); } set { this["IBAN"] = (object)value ?? DBNull.Value; } }
			public bool IsIBANNull() { return IsNull("IBAN"); }
			public string ID_International { get { return Wert<string>("ID_International"); } set { this["ID_International"] = (object)value ?? DBNull.Value; } }
			public bool IsID_InternationalNull() { return IsNull("ID_International"); }
			public string Kontonummer { get { return Wert<string>("Kontonummer"); } set { this["Kontonummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKontonummerNull() { return IsNull("Kontonummer"); }
			public int Kontotyp { get { return Wert<int>("Kontotyp"); } set { this["Kontotyp"] = value; } }
			public bool IsKontotypNull() { return IsNull("Kontotyp"); }
			public string Kostenstelle { get { return Wert<string>("Kostenstelle"); } set { this["Kostenstelle"] = (object)value ?? DBNull.Value; } }
			public bool IsKostenstelleNull() { return IsNull("Kostenstelle"); }
			public decimal Kreditlimit { get { return Wert<decimal>("Kreditlimit"); } set { this["Kreditlimit"] = value; } }
			public bool IsKreditlimitNull() { return IsNull("Kreditlimit"); }
			public string Land { get { return Wert<string>("Land"); } set { this["Land"] = (object)value ?? DBNull.Value; } }
			public bool IsLandNull() { return IsNull("Land"); }
			public string Lieferbedingung { get { return Wert<string>("Lieferbedingung"); } set { this["Lieferbedingung"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferbedingungNull() { return IsNull("Lieferbedingung"); }
			public string Matchcode { get { return Wert<string>("Matchcode"); } set { this["Matchcode"] = (object)value ?? DBNull.Value; } }
			public bool IsMatchcodeNull() { return IsNull("Matchcode"); }
			public string Mobil { get { return Wert<string>("Mobil"); } set { this["Mobil"] = (object)value ?? DBNull.Value; } }
			public bool IsMobilNull() { return IsNull("Mobil"); }
			public string Mobil_Vorwahl { get { return Wert<string>("Mobil_Vorwahl"); } set { this["Mobil_Vorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsMobil_VorwahlNull() { return IsNull("Mobil_Vorwahl"); }
			public string Netto_Tage { get { return Wert<string>("Netto_Tage"); } set { this["Netto_Tage"] = value; } }
			public bool IsNetto_TageNull() { return IsNull("Netto_Tage"); }
			public int Nummer { get { return Wert<int>("Nummer"); } set { this["Nummer"] = (object)value ?? DBNull.Value; } }
			public string Ort { get { return Wert<string>("Ort"); } set { this["Ort"] = (object)value ?? DBNull.Value; } }
			public bool IsOrtNull() { return IsNull("Ort"); }
			public string PLZ { get { return Wert<string>("PLZ"); } set { this["PLZ"] = (object)value ?? DBNull.Value; } }
			public bool IsPLZNull() { return IsNull("PLZ"); }
			public int Preisliste { get { return Wert<int>("Preisliste"); } set { this["Preisliste"] = value; } }
			public bool IsPreislisteNull() { return IsNull("Preisliste"); }
			public string Rabattgruppe { get { return Wert<string>("Rabattgruppe"); } set { this["Rabattgruppe"] = (object)value ?? DBNull.Value; } }
			public bool IsRabattgruppeNull() { return IsNull("Rabattgruppe"); }
			public string Skonto_Satz_1 { get { return Wert<string>("Skonto_Satz_1"); } set { this["Skonto_Satz_1"] = value; } }
			public bool IsSkonto_Satz_1Null() { return IsNull("Skonto_Satz_1"); }
			public string Skonto_Satz_2 { get { return Wert<string>("Skonto_Satz_2"); } set { this["Skonto_Satz_2"] = value; } }
			public bool IsSkonto_Satz_2Null() { return IsNull("Skonto_Satz_2"); }
			public string Skonto_Tage_1 { get { return Wert<string>("Skonto_Tage_1"); } set { this["Skonto_Tage_1"] = value; } }
			public bool IsSkonto_Tage_1Null() { return IsNull("Skonto_Tage_1"); }
			public string Skonto_Tage_2 { get { return Wert<string>("Skonto_Tage_2"); } set { this["Skonto_Tage_2"] = value; } }
			public bool IsSkonto_Tage_2Null() { return IsNull("Skonto_Tage_2"); }
			public string Steuernummer { get { return Wert<string>("Steuernummer"); } set { this["Steuernummer"] = (object)value ?? DBNull.Value; } }
			public bool IsSteuernummerNull() { return IsNull("Steuernummer"); }
			public string Straße { get { return Wert<string>("Straße"); } set { this["Straße"] = (object)value ?? DBNull.Value; } }
			public bool IsStraßeNull() { return IsNull("Straße"); }
			public string Telefon { get { return Wert<string>("Telefon"); } set { this["Telefon"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefonNull() { return IsNull("Telefon"); }
			public string Telefonvorwahl { get { return Wert<string>("Telefonvorwahl"); } set { this["Telefonvorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefonvorwahlNull() { return IsNull("Telefonvorwahl"); }
			public string Text { get { return Wert<string>("Text"); } set { this["Text"] = (object)value ?? DBNull.Value; } }
			public bool IsTextNull() { return IsNull("Text"); }
			public string Typ_Identifikation { get { return Wert<string>("Typ_Identifikation"); } set { this["Typ_Identifikation"] = (object)value ?? DBNull.Value; } }
			public bool IsTyp_IdentifikationNull() { return IsNull("Typ_Identifikation"); }
			public string Typ_Steuernummer { get { return Wert<string>("Typ_Steuernummer"); } set { this["Typ_Steuernummer"] = (object)value ?? DBNull.Value; } }
			public bool IsTyp_SteuernummerNull() { return IsNull("Typ_Steuernummer"); }
			public bool Vorkasse { get { return Wert<bool>("Vorkasse"); } set { this["Vorkasse"] = value; } }
			public bool IsVorkasseNull() { return IsNull("Vorkasse"); }
			public string Web { get { return Wert<string>("Web"); } set { this["Web"] = (object)value ?? DBNull.Value; } }
			public bool IsWebNull() { return IsNull("Web"); }
			public string Zahlungsbedingung { get { return Wert<string>("Zahlungsbedingung"); } set { this["Zahlungsbedingung"] = (object)value ?? DBNull.Value; } }
			public string Zusatzinfo_1 { get { return Wert<string>("Zusatzinfo_1"); } set { this["Zusatzinfo_1"] = (object)value ?? DBNull.Value; } }
			public bool IsZusatzinfo_1Null() { return IsNull("Zusatzinfo_1"); }
			public string _Ansprechpartner_E_Mail { get { return Wert<string>("_Ansprechpartner_E_Mail"); } set { this["_Ansprechpartner_E_Mail"] = (object)value ?? DBNull.Value; } }
			public bool Is_Ansprechpartner_E_MailNull() { return IsNull("_Ansprechpartner_E_Mail"); }
			public string _Ansprechpartner_Mobil_Vorwahl { get { return Wert<string>("_Ansprechpartner_Mobil_Vorwahl"); } set { this["_Ansprechpartner_Mobil_Vorwahl"] = (object)value ?? DBNull.Value; } }
			public bool Is_Ansprechpartner_Mobil_VorwahlNull() { return IsNull("_Ansprechpartner_Mobil_Vorwahl"); }
			public string _E_Mail { get { return Wert<string>("_E_Mail"); } set { this["_E_Mail"] = (object)value ?? DBNull.Value; } }
			public bool Is_E_MailNull() { return IsNull("_E_Mail"); }
			public string _Eigene_Nr__bei_Kunde { get { return Wert<string>("_Eigene_Nr__bei_Kunde"); } set { this["_Eigene_Nr__bei_Kunde"] = (object)value ?? DBNull.Value; } }
			public bool Is_Eigene_Nr__bei_KundeNull() { return IsNull("_Eigene_Nr__bei_Kunde"); }
			public string _SWIFT_BIC { get { return Wert<string>("_SWIFT_BIC"); } set { this["_SWIFT_BIC"] = (object)value ?? DBNull.Value; } }
			public bool Is_SWIFT_BICNull() { return IsNull("_SWIFT_BIC"); }
		}

		public class LagerDataTable : ImportTabelle<LagerRow>
		{
			public LagerDataTable()
				: base("Lager", b => new LagerRow(b), "Artikelnummer_1", typeof(string), "Bestand", typeof(decimal), "Chargennummer", typeof(string), "EKP", typeof(decimal), "Lagerbereich", typeof(string), "Lagername", typeof(string), "Maximum", typeof(decimal), "Minimum", typeof(decimal), "Norm", typeof(decimal), "Seriennummer", typeof(string), "Standardlager", typeof(string), "Zeichnungsnummer", typeof(string))
			{
			}

			public LagerRow NewLagerRow()
			{
				return NeueZeile();
			}
		}

		public class LagerRow : ImportZeile
		{
			internal LagerRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Artikelnummer_1 { get { return Wert<string>("Artikelnummer_1"); } set { this["Artikelnummer_1"] = (object)value ?? DBNull.Value; } }
			public decimal Bestand { get { return Wert<decimal>("Bestand"); } set { this["Bestand"] = value; } }
			public string Chargennummer { get { return Wert<string>("Chargennummer"); } set { this["Chargennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsChargennummerNull() { return IsNull("Chargennummer"); }
			public decimal EKP { get { return Wert<decimal>("EKP"); } set { this["EKP"] = value; } }
			public bool IsEKPNull() { return IsNull("EKP"); }
			public string Lagerbereich { get { return Wert<string>("Lagerbereich"); } set { this["Lagerbereich"] = (object)value ?? DBNull.Value; } }
			public bool IsLagerbereichNull() { return IsNull("Lagerbereich"); }
			public string Lagername { get { return Wert<string>("Lagername"); } set { this["Lagername"] = (object)value ?? DBNull.Value; } }
			public bool IsLagernameNull() { return IsNull("Lagername"); }
			public decimal Maximum { get { return Wert<decimal>("Maximum"); } set { this["Maximum"] = value; } }
			public bool IsMaximumNull() { return IsNull("Maximum"); }
			public decimal Minimum { get { return Wert<decimal>("Minimum"); } set { this["Minimum"] = value; } }
			public bool IsMinimumNull() { return IsNull("Minimum"); }
			public decimal Norm { get { return Wert<decimal>("Norm"); } set { this["Norm"] = value; } }
			public bool IsNormNull() { return IsNull("Norm"); }
			public string Seriennummer { get { return Wert<string>("Seriennummer"); } set { this["Seriennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsSeriennummerNull() { return IsNull("Seriennummer"); }
			public string Standardlager { get { return Wert<string>("Standardlager"); } set { this["Standardlager"] = (object)value ?? DBNull.Value; } }
			public bool IsStandardlagerNull() { return IsNull("Standardlager"); }
			public string Zeichnungsnummer { get { return Wert<string>("Zeichnungsnummer"); } set { this["Zeichnungsnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsZeichnungsnummerNull() { return IsNull("Zeichnungsnummer"); }
		}

		public class LieferantenDataTable : ImportTabelle<LieferantenRow>
		{
			public LieferantenDataTable()
				: base("Lieferanten", b => new LieferantenRow(b), "Ansprechpartner_Anrede", typeof(string), "Ansprechpartner_Email", typeof(string), "Ansprechpartner_ID", typeof(int), "Ansprechpartner_Mobil", typeof(string), "Ansprechpartner_Mobil_Vorwahl", typeof(string), "Ansprechpartner_Nachname", typeof(string), "Ansprechpartner_Notizen", typeof(string), "Ansprechpartner_Telefon", typeof(string), "Ansprechpartner_Telefon_Vorwahl", typeof(string), "Ansprechpartner_Vorname", typeof(string), "Bankleitzahl", typeof(string), "Betreuer_Personalnummer", typeof(int), "Betreuernachname", typeof(string), "Betreuervollname", typeof(string), "Betreuervorname", typeof(string), "Bundesland", typeof(string), "Fax", typeof(string), "Fax_Vorwahl", typeof(string), "Firma_1", typeof(string), "Firma_2", typeof(string), "Hausnummer_Code", typeof(string), "IBAN", typeof(string), "ID_International", typeof(string), "Kontonummer", typeof(string), "Kontotyp", typeof(int), "Kostenstelle", typeof(string), "Kreditlimit", typeof(decimal), "Land", typeof(string), "Lieferbedingung", typeof(string), "Lieferzeit", typeof(string), "Matchcode", typeof(string), "Mindestbestellwert", typeof(decimal), "Mobil", typeof(string), "Mobil_Vorwahl", typeof(string), "Netto_Tage", typeof(string), "Notizen", typeof(string), "Nummer", typeof(int), "Ort", typeof(string), "Postfach", typeof(string), "Postleitzahl", typeof(string), "Preisliste", typeof(int), "Skonto_Satz_1", typeof(string), "Skonto_Satz_2", typeof(string), "Skonto_Tage_1", typeof(string), "Skonto_Tage_2", typeof(string), "Steuernummer", typeof(string), "Straße", typeof(string), "Straße_Code", typeof(string), "Telefon", typeof(string), "Telefon_Vorwahl", typeof(string), "Typ_Identifikation", typeof(string), "Typ_Steuernummer", typeof(string), "Versandinfo", typeof(string), "Web", typeof(string), "Währung", typeof(string), "Zahlungsart", typeof(string), "Zahlungsbedingung", typeof(string), "Zusatzinfo_1", typeof(string), "_E_Mail", typeof(string), "_Eigene_Nr__bei_Lieferant", typeof(string), "_SWIFT_BIC", typeof(string))
			{
			}

			public LieferantenRow NewLieferantenRow()
			{
				return NeueZeile();
			}
		}

		public class LieferantenRow : ImportZeile
		{
			internal LieferantenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Ansprechpartner_Anrede { get { return Wert<string>("Ansprechpartner_Anrede"); } set { this["Ansprechpartner_Anrede"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_AnredeNull() { return IsNull("Ansprechpartner_Anrede"); }
			public string Ansprechpartner_Email { get { return Wert<string>("Ansprechpartner_Email"); } set { this["Ansprechpartner_Email"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_EmailNull() { return IsNull("Ansprechpartner_Email"); }
			public int Ansprechpartner_ID { get { return Wert<int>("Ansprechpartner_ID"); } set { this["Ansprechpartner_ID"] = value; } }
			public bool IsAnsprechpartner_IDNull() { return IsNull("Ansprechpartner_ID"); }
			public string Ansprechpartner_Mobil { get { return Wert<string>("Ansprechpartner_Mobil"); } set { this["Ansprechpartner_Mobil"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_MobilNull() { return IsNull("Ansprechpartner_Mobil"); }
			public string Ansprechpartner_Mobil_Vorwahl { get { return Wert<string>("Ansprechpartner_Mobil_Vorwahl"); } set { this["Ansprechpartner_Mobil_Vorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_Mobil_VorwahlNull() { return IsNull("Ansprechpartner_Mobil_Vorwahl"); }
			public string Ansprechpartner_Nachname { get { return Wert<string>("Ansprechpartner_Nachname"); } set { this["Ansprechpartner_Nachname"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_NachnameNull() { return IsNull("Ansprechpartner_Nachname"); }
			public string Ansprechpartner_Notizen { get { return Wert<string>("Ansprechpartner_Notizen"); } set { this["Ansprechpartner_Notizen"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_NotizenNull() { return IsNull("Ansprechpartner_Notizen"); }
			public string Ansprechpartner_Telefon { get { return Wert<string>("Ansprechpartner_Telefon"); } set { this["Ansprechpartner_Telefon"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_TelefonNull() { return IsNull("Ansprechpartner_Telefon"); }
			public string Ansprechpartner_Telefon_Vorwahl { get { return Wert<string>("Ansprechpartner_Telefon_Vorwahl"); } set { this["Ansprechpartner_Telefon_Vorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_Telefon_VorwahlNull() { return IsNull("Ansprechpartner_Telefon_Vorwahl"); }
			public string Ansprechpartner_Vorname { get { return Wert<string>("Ansprechpartner_Vorname"); } set { this["Ansprechpartner_Vorname"] = (object)value ?? DBNull.Value; } }
			public bool IsAnsprechpartner_VornameNull() { return IsNull("Ansprechpartner_Vorname"); }
			public string Bankleitzahl { get { return Wert<string>("Bankleitzahl"); } set { this["Bankleitzahl"] = (object)value ?? DBNull.Value; } }
			public bool IsBankleitzahlNull() { return IsNull("Bankleitzahl"); }
			public int Betreuer_Personalnummer { get { return Wert<int>("Betreuer_Personalnummer"); } set { this["Betreuer_Personalnummer"] = value; } }
			public bool IsBetreuer_PersonalnummerNull() { return IsNull("Betreuer_Personalnummer"); }
			public string Betreuernachname { get { return Wert<string>("Betreuernachname"); } set { this["Betreuernachname"] = (object)value ?? DBNull.Value; } }
			public bool IsBetreuernachnameNull() { return IsNull("Betreuernachname"); }
			public string Betreuervollname { get { return Wert<string>("Betreuervollname"); } set { this["Betreuervollname"] = (object)value ?? DBNull.Value; } }
			public bool IsBetreuervollnameNull() { return IsNull("Betreuervollname"); }
			public string Betreuervorname { get { return Wert<string>("Betreuervorname"); } set { this["Betreuervorname"] = (object)value ?? DBNull.Value; } }
			public bool IsBetreuervornameNull() { return IsNull("Betreuervorname"); }
			public string Bundesland { get { return Wert<string>("Bundesland"); } set { this["Bundesland"] = (object)value ?? DBNull.Value; } }
			public bool IsBundeslandNull() { return IsNull("Bundesland"); }
			public string Fax { get { return Wert<string>("Fax"); } set { this["Fax"] = (object)value ?? DBNull.Value; } }
			public bool IsFaxNull() { return IsNull("Fax"); }
			public string Fax_Vorwahl { get { return Wert<string>("Fax_Vorwahl"); } set { this["Fax_Vorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsFax_VorwahlNull() { return IsNull("Fax_Vorwahl"); }
			public string Firma_1 { get { return Wert<string>("Firma_1"); } set { this["Firma_1"] = (object)value ?? DBNull.Value; } }
			public string Firma_2 { get { return Wert<string>("Firma_2"); } set { this["Firma_2"] = (object)value ?? DBNull.Value; } }
			public bool IsFirma_2Null() { return IsNull("Firma_2"); }
			public string Hausnummer_Code { get { return Wert<string>("Hausnummer_Code"); } set { this["Hausnummer_Code"] = (object)value ?? DBNull.Value; } }
			public bool IsHausnummer_CodeNull() { return IsNull("Hausnummer_Code"); }
			public string IBAN { get { return Wert<string>("IBAN"); } set { this["IBAN"] = (object)value ?? DBNull.Value; } }
			public bool IsIBANNull() { return IsNull("IBAN"); }
			public string ID_International { get { return Wert<string>("ID_International"); } set { this["ID_International"] = (object)value ?? DBNull.Value; } }
			public bool IsID_InternationalNull() { return IsNull("ID_International"); }
			public string Kontonummer { get { return Wert<string>("Kontonummer"); } set { this["Kontonummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKontonummerNull() { return IsNull("Kontonummer"); }
			public int Kontotyp { get { return Wert<int>("Kontotyp"); } set { this["Kontotyp"] = value; } }
			public bool IsKontotypNull() { return IsNull("Kontotyp"); }
			public string Kostenstelle { get { return Wert<string>("Kostenstelle"); } set { this["Kostenstelle"] = (object)value ?? DBNull.Value; } }
			public bool IsKostenstelleNull() { return IsNull("Kostenstelle"); }
			public decimal Kreditlimit { get { return Wert<decimal>("Kreditlimit"); } set { this["Kreditlimit"] = value; } }
			public bool IsKreditlimitNull() { return IsNull("Kreditlimit"); }
			public string Land { get { return Wert<string>("Land"); } set { this["Land"] = (object)value ?? DBNull.Value; } }
			public bool IsLandNull() { return IsNull("Land"); }
			public string Lieferbedingung { get { return Wert<string>("Lieferbedingung"); } set { this["Lieferbedingung"] = (object)value ?? DBNull.Value; } }
			public bool IsLieferbedingungNull() { return IsNull("Lieferbedingung"); }
			public string Lieferzeit { get { return Wert<string>("Lieferzeit"); } set { this["Lieferzeit"] = value; } }
			public bool IsLieferzeitNull() { return IsNull("Lieferzeit"); }
			public string Matchcode { get { return Wert<string>("Matchcode"); } set { this["Matchcode"] = (object)value ?? DBNull.Value; } }
			public bool IsMatchcodeNull() { return IsNull("Matchcode"); }
			public decimal Mindestbestellwert { get { return Wert<decimal>("Mindestbestellwert"); } set { this["Mindestbestellwert"] = value; } }
			public bool IsMindestbestellwertNull() { return IsNull("Mindestbestellwert"); }
			public string Mobil { get { return Wert<string>("Mobil"); } set { this["Mobil"] = (object)value ?? DBNull.Value; } }
			public bool IsMobilNull() { return IsNull("Mobil"); }
			public string Mobil_Vorwahl { get { return Wert<string>("Mobil_Vorwahl"); } set { this["Mobil_Vorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsMobil_VorwahlNull() { return IsNull("Mobil_Vorwahl"); }
			public string Netto_Tage { get { return Wert<string>("Netto_Tage"); } set { this["Netto_Tage"] = value; } }
			public bool IsNetto_TageNull() { return IsNull("Netto_Tage"); }
			public string Notizen { get { return Wert<string>("Notizen"); } set { this["Notizen"] = (object)value ?? DBNull.Value; } }
			public bool IsNotizenNull() { return IsNull("Notizen"); }
			public int Nummer { get { return Wert<int>("Nummer"); } set { this["Nummer"] = (object)value ?? DBNull.Value; } }
			public string Ort { get { return Wert<string>("Ort"); } set { this["Ort"] = (object)value ?? DBNull.Value; } }
			public bool IsOrtNull() { return IsNull("Ort"); }
			public string Postfach { get { return Wert<string>("Postfach"); } set { this["Postfach"] = (object)value ?? DBNull.Value; } }
			public bool IsPostfachNull() { return IsNull("Postfach"); }
			public string Postleitzahl { get { return Wert<string>("Postleitzahl"); } set { this["Postleitzahl"] = (object)value ?? DBNull.Value; } }
			public bool IsPostleitzahlNull() { return IsNull("Postleitzahl"); }
			public int Preisliste { get { return Wert<int>("Preisliste"); } set { this["Preisliste"] = value; } }
			public bool IsPreislisteNull() { return IsNull("Preisliste"); }
			public string Skonto_Satz_1 { get { return Wert<string>("Skonto_Satz_1"); } set { this["Skonto_Satz_1"] = value; } }
			public bool IsSkonto_Satz_1Null() { return IsNull("Skonto_Satz_1"); }
			public string Skonto_Satz_2 { get { return Wert<string>("Skonto_Satz_2"); } set { this["Skonto_Satz_2"] = value; } }
			public bool IsSkonto_Satz_2Null() { return IsNull("Skonto_Satz_2"); }
			public string Skonto_Tage_1 { get { return Wert<string>("Skonto_Tage_1"); } set { this["Skonto_Tage_1"] = value; } }
			public bool IsSkonto_Tage_1Null() { return IsNull("Skonto_Tage_1"); }
			public string Skonto_Tage_2 { get { return Wert<string>("Skonto_Tage_2"); } set { this["Skonto_Tage_2"] = value; } }
			public bool IsSkonto_Tage_2Null() { return IsNull("Skonto_Tage_2"); }
			public string Steuernummer { get { return Wert<string>("Steuernummer"); } set { this["Steuernummer"] = (object)value ?? DBNull.Value; } }
			public bool IsSteuernummerNull() { return IsNull("Steuernummer"); }
			public string Straße { get { return Wert<string>("Straße"); } set { this["Straße"] = (object)value ?? DBNull.Value; } }
			public bool IsStraßeNull() { return IsNull("Straße"); }
			public string Straße_Code { get { return Wert<string>("Straße_Code"); } set { this["Straße_Code"] = (object)value ?? DBNull.Value; } }
			public bool IsStraße_CodeNull() { return IsNull("Straße_Code"); }
			public string Telefon { get { return Wert<string>("Telefon"); } set { this["Telefon"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefonNull() { return IsNull("Telefon"); }
			public string Telefon_Vorwahl { get { return Wert<string>("Telefon_Vorwahl"); } set { this["Telefon_Vorwahl"] = (object)value ?? DBNull.Value; } }
			public bool IsTelefon_VorwahlNull() { return IsNull("Telefon_Vorwahl"); }
			public string Typ_Identifikation { get { return Wert<string>("Typ_Identifikation"); } set { this["Typ_Identifikation"] = (object)value ?? DBNull.Value; } }
			public bool IsTyp_IdentifikationNull() { return IsNull("Typ_Identifikation"); }
			public string Typ_Steuernummer { get { return Wert<string>("Typ_Steuernummer"); } set { this["Typ_Steuernummer"] = (object)value ?? DBNull.Value; } }
			public bool IsTyp_SteuernummerNull() { return IsNull("Typ_Steuernummer"); }
			public string Versandinfo { get { return Wert<string>("Versandinfo"); } set { this["Versandinfo"] = (object)value ?? DBNull.Value; } }
			public bool IsVersandinfoNull() { return IsNull("Versandinfo"); }
			public string Web { get { return Wert<string>("Web"); } set { this["Web"] = (object)value ?? DBNull.Value; } }
			public bool IsWebNull() { return IsNull("Web"); }
			public string Währung { get { return Wert<string>("Währung"); } set { this["Währung"] = (object)value ?? DBNull.Value; } }
			public bool IsWährungNull() { return IsNull("Währung"); }
			public string Zahlungsart { get { return Wert<string>("Zahlungsart"); } set { this["Zahlungsart"] = (object)value ?? DBNull.Value; } }
			public bool IsZahlungsartNull() { return IsNull("Zahlungsart"); }
			public string Zahlungsbedingung { get { return Wert<string>("Zahlungsbedingung"); } set { this["Zahlungsbedingung"] = (object)value ?? DBNull.Value; } }
			public string Zusatzinfo_1 { get { return Wert<string>("Zusatzinfo_1"); } set { this["Zusatzinfo_1"] = (object)value ?? DBNull.Value; } }
			public bool IsZusatzinfo_1Null() { return IsNull("Zusatzinfo_1"); }
			public string _E_Mail { get { return Wert<string>("_E_Mail"); } set { this["_E_Mail"] = (object)value ?? DBNull.Value; } }
			public bool Is_E_MailNull() { return IsNull("_E_Mail"); }
			public string _Eigene_Nr__bei_Lieferant { get { return Wert<string>("_Eigene_Nr__bei_Lieferant"); } set { this["_Eigene_Nr__bei_Lieferant"] = (object)value ?? DBNull.Value; } }
			public bool Is_Eigene_Nr__bei_LieferantNull() { return IsNull("_Eigene_Nr__bei_Lieferant"); }
			public string _SWIFT_BIC { get { return Wert<string>("_SWIFT_BIC"); } set { this["_SWIFT_BIC"] = (object)value ?? DBNull.Value; } }
			public bool Is_SWIFT_BICNull() { return IsNull("_SWIFT_BIC"); }
		}

		public class ProjekteDataTable : ImportTabelle<ProjekteRow>
		{
			public ProjekteDataTable()
				: base("Projekte", b => new ProjekteRow(b), "Beschreibung", typeof(string), "Bezeichnung", typeof(string), "Ende_des_Projektes", typeof(System.DateTime), "Projektnummer", typeof(string), "Sollstunden", typeof(decimal), "Start_des_Projektes", typeof(System.DateTime), "Status", typeof(string), "Text", typeof(string), "_Bearbeiter__Personalnummer_", typeof(string))
			{
			}

			public ProjekteRow NewProjekteRow()
			{
				return NeueZeile();
			}
		}

		public class ProjekteRow : ImportZeile
		{
			internal ProjekteRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Beschreibung { get { return Wert<string>("Beschreibung"); } set { this["Beschreibung"] = (object)value ?? DBNull.Value; } }
			public bool IsBeschreibungNull() { return IsNull("Beschreibung"); }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public System.DateTime Ende_des_Projektes { get { return Wert<System.DateTime>("Ende_des_Projektes"); } set { this["Ende_des_Projektes"] = value; } }
			public bool IsEnde_des_ProjektesNull() { return IsNull("Ende_des_Projektes"); }
			public string Projektnummer { get { return Wert<string>("Projektnummer"); } set { this["Projektnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsProjektnummerNull() { return IsNull("Projektnummer"); }
			public decimal Sollstunden { get { return Wert<decimal>("Sollstunden"); } set { this["Sollstunden"] = value; } }
			public bool IsSollstundenNull() { return IsNull("Sollstunden"); }
			public System.DateTime Start_des_Projektes { get { return Wert<System.DateTime>("Start_des_Projektes"); } set { this["Start_des_Projektes"] = value; } }
			public bool IsStart_des_ProjektesNull() { return IsNull("Start_des_Projektes"); }
			public string Status { get { return Wert<string>("Status"); } set { this["Status"] = (object)value ?? DBNull.Value; } }
			public bool IsStatusNull() { return IsNull("Status"); }
			public string Text { get { return Wert<string>("Text"); } set { this["Text"] = (object)value ?? DBNull.Value; } }
			public bool IsTextNull() { return IsNull("Text"); }
			public string _Bearbeiter__Personalnummer_ { get { return Wert<string>("_Bearbeiter__Personalnummer_"); } set { this["_Bearbeiter__Personalnummer_"] = (object)value ?? DBNull.Value; } }
			public bool Is_Bearbeiter__Personalnummer_Null() { return IsNull("_Bearbeiter__Personalnummer_"); }
		}

		public class StücklistenDataTable : ImportTabelle<StücklistenRow>
		{
			public StücklistenDataTable()
				: base("Stücklisten", b => new StücklistenRow(b), "Angelegt_am", typeof(System.DateTime), "Bemerkung", typeof(string), "Bezeichnung", typeof(string), "Einkaufspreis", typeof(decimal), "Kostenstellennummer", typeof(string), "Kostenträgernummer", typeof(string), "Netto", typeof(decimal), "Nummer", typeof(string), "Steuerschlüssel_Verkauf", typeof(int))
			{
			}

			public StücklistenRow NewStücklistenRow()
			{
				return NeueZeile();
			}
		}

		public class StücklistenRow : ImportZeile
		{
			internal StücklistenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public System.DateTime Angelegt_am { get { return Wert<System.DateTime>("Angelegt_am"); } set { this["Angelegt_am"] = value; } }
			public bool IsAngelegt_amNull() { return IsNull("Angelegt_am"); }
			public string Bemerkung { get { return Wert<string>("Bemerkung"); } set { this["Bemerkung"] = (object)value ?? DBNull.Value; } }
			public bool IsBemerkungNull() { return IsNull("Bemerkung"); }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public decimal Einkaufspreis { get { return Wert<decimal>("Einkaufspreis"); } set { this["Einkaufspreis"] = value; } }
			public bool IsEinkaufspreisNull() { return IsNull("Einkaufspreis"); }
			public string Kostenstellennummer { get { return Wert<string>("Kostenstellennummer"); } set { this["Kostenstellennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKostenstellennummerNull() { return IsNull("Kostenstellennummer"); }
			public string Kostenträgernummer { get { return Wert<string>("Kostenträgernummer"); } set { this["Kostenträgernummer"] = (object)value ?? DBNull.Value; } }
			public bool IsKostenträgernummerNull() { return IsNull("Kostenträgernummer"); }
			public decimal Netto { get { return Wert<decimal>("Netto"); } set { this["Netto"] = value; } }
			public bool IsNettoNull() { return IsNull("Netto"); }
			public string Nummer { get { return Wert<string>("Nummer"); } set { this["Nummer"] = (object)value ?? DBNull.Value; } }
			public bool IsNummerNull() { return IsNull("Nummer"); }
			public int Steuerschlüssel_Verkauf { get { return Wert<int>("Steuerschlüssel_Verkauf"); } set { this["Steuerschlüssel_Verkauf"] = (object)value ?? DBNull.Value; } }
			public bool IsSteuerschlüssel_VerkaufNull() { return IsNull("Steuerschlüssel_Verkauf"); }
		}

		public class StücklistenPositionenDataTable : ImportTabelle<StücklistenPositionenRow>
		{
			public StücklistenPositionenDataTable()
				: base("StücklistenPositionen", b => new StücklistenPositionenRow(b), "Steuerschlüssel_Verkauf", typeof(int), "Kostenträgernummer", typeof(string), "Kostenstellennummer", typeof(string), "Gesamtpreis", typeof(decimal), "Rabatt", typeof(decimal), "Einkaufspreis", typeof(decimal), "Einzelpreis", typeof(decimal), "Einheit", typeof(string), "Menge", typeof(decimal), "Beschreibung_2", typeof(string), "Beschreibung", typeof(string), "Bezeichnung_2", typeof(string), "Artikelnummer", typeof(string), "Bezeichnung", typeof(string), "Positionsart", typeof(string), "Positionsnummer", typeof(int), "Stücklistennummer", typeof(string))
			{
			}

			public StücklistenPositionenRow NewStücklistenPositionenRow()
			{
				return NeueZeile();
			}
		}

		public class StücklistenPositionenRow : ImportZeile
		{
			internal StücklistenPositionenRow(DataRowBuilder builder)
				: base(builder)
			{
			}

			public string Artikelnummer { get { return Wert<string>("Artikelnummer"); } set { this["Artikelnummer"] = (object)value ?? DBNull.Value; } }
			public bool IsArtikelnummerNull() { return IsNull("Artikelnummer"); }
			public string Bezeichnung { get { return Wert<string>("Bezeichnung"); } set { this["Bezeichnung"] = (object)value ?? DBNull.Value; } }
			public bool IsBezeichnungNull() { return IsNull("Bezeichnung"); }
			public string Positionsart { get { return Wert<string>("Positionsart"); } set { this["Positionsart"] = (object)value ?? DBNull.Value; } }
			public bool IsPositionsartNull() { return IsNull("Positionsart"); }
			public int Positionsnummer { get { return Wert<int>("Positionsnummer"); } set { this["Positionsnummer"] = value; } }
			public bool IsPositionsnummerNull() { return IsNull("Positionsnummer"); }
			public string Stücklistennummer { get { return Wert<string>("Stücklistennummer"); } set { this["Stücklistennummer"] = (object)value ?? DBNull.Value; } }
			public bool IsStücklistennummerNull() { return IsNull("Stücklistennummer"); }
			public string Bezeichnung_2 { get { return Wert<string>("Bezeichnung_2"); } set { this["Bezeichnung_2"] = value; } }
			public bool IsBezeichnung_2Null() { return IsNull("Bezeichnung_2"); }
			public string Beschreibung { get { return Wert<string>("Beschreibung"); } set { this["Beschreibung"] = value; } }
			public bool IsBeschreibungNull() { return IsNull("Beschreibung"); }
			public string Beschreibung_2 { get { return Wert<string>("Beschreibung_2"); } set { this["Beschreibung_2"] = value; } }
			public bool IsBeschreibung_2Null() { return IsNull("Beschreibung_2"); }
			public decimal Menge { get { return Wert<decimal>("Menge"); } set { this["Menge"] = value; } }
			public bool IsMengeNull() { return IsNull("Menge"); }
			public string Einheit { get { return Wert<string>("Einheit"); } set { this["Einheit"] = value; } }
			public bool IsEinheitNull() { return IsNull("Einheit"); }
			public decimal Einzelpreis { get { return Wert<decimal>("Einzelpreis"); } set { this["Einzelpreis"] = value; } }
			public bool IsEinzelpreisNull() { return IsNull("Einzelpreis"); }
			public decimal Einkaufspreis { get { return Wert<decimal>("Einkaufspreis"); } set { this["Einkaufspreis"] = value; } }
			public bool IsEinkaufspreisNull() { return IsNull("Einkaufspreis"); }
			public decimal Rabatt { get { return Wert<decimal>("Rabatt"); } set { this["Rabatt"] = value; } }
			public bool IsRabattNull() { return IsNull("Rabatt"); }
			public decimal Gesamtpreis { get { return Wert<decimal>("Gesamtpreis"); } set { this["Gesamtpreis"] = value; } }
			public bool IsGesamtpreisNull() { return IsNull("Gesamtpreis"); }
			public string Kostenstellennummer { get { return Wert<string>("Kostenstellennummer"); } set { this["Kostenstellennummer"] = value; } }
			public bool IsKostenstellennummerNull() { return IsNull("Kostenstellennummer"); }
			public string Kostenträgernummer { get { return Wert<string>("Kostenträgernummer"); } set { this["Kostenträgernummer"] = value; } }
			public bool IsKostenträgernummerNull() { return IsNull("Kostenträgernummer"); }
			public int Steuerschlüssel_Verkauf { get { return Wert<int>("Steuerschlüssel_Verkauf"); } set { this["Steuerschlüssel_Verkauf"] = value; } }
			public bool IsSteuerschlüssel_VerkaufNull() { return IsNull("Steuerschlüssel_Verkauf"); }
		}
	}
}
