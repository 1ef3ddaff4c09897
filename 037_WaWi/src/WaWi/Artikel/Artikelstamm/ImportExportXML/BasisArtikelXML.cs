/*
 * Converts a base article to and from one row of a DataSet table whose name and column names are
 * upper-cased. AddBasisArtikel flattens a BasisArtikel object into a new row. On the first call it
 * creates the table and its typed columns, and on later calls it reuses them, so many articles
 * share one table. The constructor reads one such row back into the public fields, casting each
 * cell to the type that AddBasisArtikel gave its column. The static column-name fields are the
 * contract between both directions: most flags travel as int 1/0, dates travel as strings, and one
 * flag travels as a real bool.
 */
using System;
using System.Data;
using Fenvito.Dal;
using DatabaseLibrary;
using Fenvito.Dal.Schema;

namespace WaWi.Artikel.Artikelstamm.ImportExportXML
{
	/// <summary>
	/// Die Klasse BasisArtikelXML enthält Methoden zum Serialisieren und Deserialisieren eines Basisartikels in XML.
	/// </summary>
	public class BasisArtikelXML
	{
		/// <summary>
		/// Both AddBasisArtikel (lookup and creation) and the column-name constants depend on this
		/// upper-cased schema table name, so the exporting and reading sides must use the same
		/// value.
		/// </summary>
		public static readonly string TableName = Tables.Basisartikel.TableName.ToUpper();

		/// <summary>
		/// Most column names are the schema's column names in upper case; the names starting with
		/// an underscore are fixed literals here rather than read from Tables.Basisartikel.
		/// </summary>
		public static readonly string ColName_BasisArtikelID = Tables.Basisartikel.BasisArtikelID.ColumnName.ToUpper();
		/// <summary>
		/// This column and the next carry a tax rate (Steuersatz) taken from the article's tax key,
		/// not a key ID; -1 marks an article that had no key.
		/// </summary>
		public static readonly string ColName_StSchlVk = "_STSCHLVK";
		public static readonly string ColName_StSchlEk = "_STSCHLEK";
		public static readonly string ColName_KurzBeschrID = Tables.Basisartikel.KurzBeschrID.ColumnName.ToUpper();
		public static readonly string ColName_LangBeschrID = Tables.Basisartikel.LangbeschrID.ColumnName.ToUpper();
		public static readonly string ColName_aMatchCode = Tables.Basisartikel.aMatchCode.ColumnName.ToUpper();
		public static readonly string ColName_aZeichnungsnummer = Tables.Basisartikel.aZeichnungsnummer.ColumnName.ToUpper();
		public static readonly string ColName_aVersion = Tables.Basisartikel.aVersion.ColumnName.ToUpper();
		public static readonly string ColName_dateVersionVon = Tables.Basisartikel.dateVersionVon.ColumnName.ToUpper();
		/// <summary>
		/// Holds the article's VKMenge, the amount loaded with the article in sales.
		/// </summary>
		public static readonly string ColName_fpVKMenge = Tables.Basisartikel.fpVKMenge.ColumnName.ToUpper();
		/// <summary>
		/// This literal column and the two unit columns after it carry the purchase amount and the
		/// sales and purchase unit texts.
		/// </summary>
		public static readonly string ColName_fpEKMenge = "_FPEKMENGE";
		public static readonly string ColName_aVKEinheit = "_AVKEINHEIT";
		public static readonly string ColName_aEKEinheit = "_AEKEINHEIT";
		/// <summary>
		/// The name comes from the schema column fpFaktorVKzuPPS although the constant says
		/// LagerZuPPS; the constructor stores the value in the field fpFaktorVkZuPPS.
		/// </summary>
		public static readonly string ColName_fpFaktorLagerZuPPS = Tables.Basisartikel.fpFaktorVKzuPPS.ColumnName.ToUpper();
		/// <summary>
		/// On export this column is filled from FaktorEkZuLagerZurAnzeige, not from a property with
		/// the column's own name.
		/// </summary>
		public static readonly string ColName_fpFaktorEkZuVk = "_FPFAKTOREKZUVK";
		/// <summary>
		/// This is the only flag column typed bool; the other b-prefixed columns are int columns
		/// holding 1 or 0.
		/// </summary>
		public static readonly string ColName_bFaktorVkZuEk = "_BFAKTORVKZUEK";
		/// <summary>
		/// Holds the ID of the PPS unit object, not the unit itself.
		/// </summary>
		public static readonly string ColName_PPSEinheitID = Tables.Basisartikel.PPSEinheitID.ColumnName.ToUpper();
		/// <summary>
		/// This and the next four enum-like columns store the ID of the corresponding object
		/// (serial, batch and drawing number handling, EKP scheme).
		/// </summary>
		public static readonly string ColName_eSerienNrVerw = Tables.Basisartikel.eSerienNrVerw.ColumnName.ToUpper();
		public static readonly string ColName_eChargenNrVerw = Tables.Basisartikel.eChargenNrVerw.ColumnName.ToUpper();
		public static readonly string ColName_eZeichnungsNrVerw = Tables.Basisartikel.eZeichnungsNrVerw.ColumnName.ToUpper();
		public static readonly string ColName_eEKPSchema = Tables.Basisartikel.eEKPSchema.ColumnName.ToUpper();
		/// <summary>
		/// From here the b-prefixed schema columns are written as 1 for true and 0 for false and
		/// read back by comparing with 1.
		/// </summary>
		public static readonly string ColName_bArchiv = Tables.Basisartikel.bArchiv.ColumnName.ToUpper();
		public static readonly string ColName_bLoeschsperre = Tables.Basisartikel.bLoeschsperre.ColumnName.ToUpper();
		public static readonly string ColName_bAendersperre = Tables.Basisartikel.bAendersperre.ColumnName.ToUpper();
		public static readonly string ColName_bLoeschmarke = Tables.Basisartikel.bLoeschmarke.ColumnName.ToUpper();
		public static readonly string ColName_bNegativbestandWarnung = Tables.Basisartikel.bNegativbestandWarnung.ColumnName.ToUpper();
		public static readonly string ColName_bNegativbestandZulassen = Tables.Basisartikel.bNegativbestandZulassen.ColumnName.ToUpper();
		public static readonly string ColName_bVerfuegtbestandueberschreitenZulassen = Tables.Basisartikel.bVerfuegtbestandueberschreitenZulassen.ColumnName.ToUpper();
		public static readonly string ColName_bBestandfuehrung = Tables.Basisartikel.bBestandfuehrung.ColumnName.ToUpper();
		public static readonly string ColName_bMLFuehrung = Tables.Basisartikel.bMLFuehrung.ColumnName.ToUpper();
		public static readonly string ColName_bLagerplatzfuehrung = Tables.Basisartikel.bLagerplatzfuehrung.ColumnName.ToUpper();
		public static readonly string ColName_eBruttoNetto = Tables.Basisartikel.eBruttoNetto.ColumnName.ToUpper();
		/// <summary>
		/// Creation and change dates are stored as text produced by DbTools.DateTimeToDBValue, like
		/// dateVersionVon.
		/// </summary>
		public static readonly string ColName_dateAngelegt = Tables.Basisartikel.dateAngelegt.ColumnName.ToUpper();
		public static readonly string ColName_dateGeaendert = Tables.Basisartikel.dateGeaendert.ColumnName.ToUpper();
		public static readonly string ColName_bArtikelsperreEK = Tables.Basisartikel.bArtikelsperreEK.ColumnName.ToUpper();
		public static readonly string ColName_bArtikelsperreVK = Tables.Basisartikel.bArtikelsperreVK.ColumnName.ToUpper();
		public static readonly string ColName_bProvision = Tables.Basisartikel.bProvision.ColumnName.ToUpper();
		public static readonly string ColName_bPositionsrabatt = Tables.Basisartikel.bPositionsrabatt.ColumnName.ToUpper();
		public static readonly string ColName_bSkonto = Tables.Basisartikel.bSkonto.ColumnName.ToUpper();
		public static readonly string ColName_bBoni = Tables.Basisartikel.bBoni.ColumnName.ToUpper();
		/// <summary>
		/// Left empty on export when the caller does not ask for the invoice note.
		/// </summary>
		public static readonly string ColName_aFakturahinweis = Tables.Basisartikel.aFakturahinweis.ColumnName.ToUpper();
		public static readonly string ColName_GarantieEK = Tables.Basisartikel.GarantieEK.ColumnName.ToUpper();
		public static readonly string ColName_GarantieVK = Tables.Basisartikel.GarantieVK.ColumnName.ToUpper();
		public static readonly string ColName_aWarenNr = Tables.Basisartikel.aWarenNr.ColumnName.ToUpper();
		public static readonly string ColName_eArtikelTyp = Tables.Basisartikel.eArtikelTyp.ColumnName.ToUpper();
		public static readonly string ColName_aBauform = Tables.Basisartikel.aBauform.ColumnName.ToUpper();
		public static readonly string ColName_bKalksperre = Tables.Basisartikel.bKalksperre.ColumnName.ToUpper();
		/// <summary>
		/// Last column of the row layout; the constructor and AddBasisArtikel each handle every
		/// name from TableName down to here.
		/// </summary>
		public static readonly string ColName_bWebshop = Tables.Basisartikel.bWebshop.ColumnName.ToUpper();

		/// <summary>
		/// ID des Basisartikels
		/// </summary>
		public int BasisArtikelID;

		/// <summary>
		/// Steuerschlüssel für den Verkauf
		/// </summary>
		public decimal StSchlVk = -1;

		/// <summary>
		/// Steuerschlüssel für den Einkauf
		/// </summary>
		public decimal StSchlEk = -1;

		/// <summary>
		/// ID des KurzBeschreibungsTextes
		/// </summary>
		public int KurzBeschrID;

		/// <summary>
		/// ID des LangBeschreibungsTextes
		/// </summary>
		public int LangBeschrID;

		/// <summary>
		/// Der Matchcode des Artikels 
		/// </summary>
		public string	aMatchCode = "";

		/// <summary>
		/// Die Zeichnungsnummer des Artikels
		/// </summary>
		public string	aZeichnungsnummer = "";

		/// <summary>
		/// Die Versionsnummer des Artikels
		/// </summary>
		public string	aVersion = "";

		/// <summary>
		/// Das Datum an dem diese Version kam
		/// </summary>
		public DateTime	dateVersionVon = DateTime.MinValue;

		/// <summary>
		/// Laden beim Verkauf mit
		/// </summary>
		public decimal	fpVKMenge;	

		/// <summary>
		/// Laden beim Einkauf mit
		/// </summary>
		public decimal	fpEKMenge;	

		/// <summary>
		/// Verkaufseinheit real
		/// </summary>
		public string	aVKEinheit = "";

		/// <summary>
		/// Einkaufseinheit real
		/// </summary>
		public string	aEKEinheit = "";

		/// <summary>
		/// Umrechnungsfaktor von Bestandsmeinheit in die PPS - Einheit
		/// </summary>
		public decimal	fpFaktorVkZuPPS;

		/// <summary>
		/// Umrechnungsfaktor von EK- in VK-Einheit
		/// </summary>
		public decimal	fpFaktorEkZuVk;	

		/// <summary>
		/// Ist der faktor VK zu EK oder EK zu VK
		/// </summary>
		public bool		bFaktorLagerZuEk;

		/// <summary>
		/// Einheit in der im Lager gebucht wird mit Faktor zur PPS - Einheit (Umrechnung)
		/// </summary>
		public int		PPSEinheitID;

		/// <summary>
		/// Verwaltung einer Serien-Nr
		/// </summary>
		public int eSerienNrVerw;	

		/// <summary>
		/// Verwaltung einer Chargen-Nr
		/// </summary>
		public int eChargenNrVerw;		

		/// <summary>
		/// Verwaltung einer Zeichnungs-Nr
		/// </summary>
		public int eZeichnungsNrVerw;		

		/// <summary>
		/// Wer kalkuliert den EKP (Reihenfolgeschema)
		/// </summary>
		public int eEKPSchema;			

		/// <summary>
		/// Erstellungsdatum
		/// </summary>
		public DateTime	dateAngelegt = DateTime.MinValue;	

		/// <summary>
		/// Datum der letzten Änderung
		/// </summary>
		public DateTime dateGeaendert = DateTime.MinValue;	

		/// <summary>
		/// Ist der Artikel archivliert
		/// </summary>
		public bool bArchiv;				

		/// <summary>
		/// Ist der Artikel löschgeschützt
		/// </summary>
		public bool bLoeschsperre;		

		/// <summary>
		/// Ist der Artikel Änderungsgeschützt
		/// </summary>
		public bool bAendersperre;		

		/// <summary>
		/// Ist der Artikel zur Löschung markiert (Artikel ist Leer (Es existieren keine abhängigen Datensatze))
		/// </summary>
		public bool bLoeschmarke;			

		/// <summary>
		/// Kann diese Position erzeugt werden, es erscheint aber eine Warnung (Wirft Exception).
		/// </summary>
		public bool bNegativbestandWarnung;	

		/// <summary>
		/// Kann diese Position verworfen werden (Nur als Abfrage vor Lagerzugängen, Lagerabgängen,WfA, Freigabe von Begleitschein, Feldverarbeitung etc.)
		/// </summary>
		public bool bNegativbestandZulassen;

		/// <summary>
		/// Ist es als Prüfung bei Angebot, Auftrag und Lieferschein gewollt das bei Lagerabgang nicht weniger als die Bestellte Menge vorhanden ist.
		/// </summary>
		public bool bVerfuegtbestandueberschreitenZulassen;

		/// <summary>
		/// Wird die Bestandsführung verwendet
		/// </summary>
		public bool bBestandfuehrung;		

		/// <summary>
		/// Wird die Mindestlieferführung verwendet.
		/// </summary>
		public bool bMLFuehrung;			

		/// <summary>
		/// Wird die Lagerplatzführung verwendet.
		/// </summary>
		public bool bLagerplatzfuehrung;	

		/// <summary>
		/// Brutto-/Netto-Kennzeichen
		/// </summary>
		public int eBruttoNetto;

		/// <summary>
		/// Ist der Artikel einkaufsgesperrt
		/// </summary>
		public bool bArtikelsperreEK;			

		/// <summary>
		/// Ist der Artikel verkaufsgesperrt
		/// </summary>
		public bool bArtikelsperreVK;			

		/// <summary>
		/// Ist EB/VB für diesen Artikel relevant.
		/// </summary>
		public bool bProvision;			

		/// <summary>
		/// Ist Positionsrabatt für diesen Artikel relevant.
		/// </summary>
		public bool bPositionsrabatt;		

		/// <summary>
		/// Ist Skonto für diesen Artikel relevant.
		/// </summary>
		public bool bSkonto;				
		 
		/// <summary>
		/// Sind Boni für diesen Artikel relevant.
		/// </summary>
		public bool bBoni;				

		/// <summary>
		/// Garantie im Einkauf
		/// </summary>
		public int GarantieEK; 

		/// <summary>
		/// Garantie im Verkauf
		/// </summary>
		public int GarantieVK; 
		 
		/// <summary>
		/// Text für diese Position auf Rechnungen
		/// </summary>
		public string aFakturahinweis = "";
		 
		/// <summary>
		/// Warennummer
		/// </summary>
		public string aWarenNr = ""; 

		/// <summary>
		/// Typ des Artikels
		/// </summary>
		public int eArtikelTyp;

		/// <summary>
		/// Bauform des Artikels
		/// </summary>
		public string	aBauform = "";

		/// <summary>
		/// Kalkulationssperre
		/// </summary>
		public bool bKalksperre;

		/// <summary>
		/// Webshop
		/// </summary>
		public bool bWebshop;

		/// <summary>
		/// Gibt an ob der XML-Artikel neu angelegt werden soll.
		/// </summary>
		public bool	NeuerArtikel = true;

		/// <summary>
		/// Gibt an ob der XML-Artikel durch den Anwender ausgewählt wurde.
		/// </summary>
		public bool	Ausgewählt = true;

		/// <summary>
		/// ArtikelXML
		/// </summary>
		public ArtikelXML ArtikelXML;

		/// <summary>
		/// BasisartikelImageXML
		/// </summary>
		public BasisartikelImageXML BasisartikelImageXML;

		/// <summary>
		/// Liest den Basisartikel aus der angegebenen Zeile der Tabelle.
		/// </summary>
		/// <param name="dt">Tabelle mit den Basisartikeln</param>
		/// <param name="index">Zeilenindex</param>
		public BasisArtikelXML(DataTable dt, int index)
		{
			// Each cell is read by column name from the row at index and unboxed with a direct
			// cast, so the cell must hold exactly that CLR type; DBNull or a differently typed
			// value throws InvalidCastException, and an index outside the table throws as well.
			BasisArtikelID =(int)dt.Rows[index][dt.Columns[ColName_BasisArtikelID]];
			
			// The tax values are rates, not key IDs; -1 means the exporting article had no tax
			// key, which matches the field default.
			StSchlVk = (decimal)dt.Rows[index][dt.Columns[ColName_StSchlVk]];
			StSchlEk = (decimal)dt.Rows[index][dt.Columns[ColName_StSchlEk]];
			
			// This is 0 when the row was exported without the short text, and the long-text ID
			// below likewise.
			KurzBeschrID = (int)dt.Rows[index][dt.Columns[ColName_KurzBeschrID]];

			LangBeschrID = (int)dt.Rows[index][dt.Columns[ColName_LangBeschrID]];

			aMatchCode = (string)dt.Rows[index][dt.Columns[ColName_aMatchCode]];

			aZeichnungsnummer = (string)dt.Rows[index][dt.Columns[ColName_aZeichnungsnummer]];

			aVersion = (string)dt.Rows[index][dt.Columns[ColName_aVersion]];

			// The date travels as a string and is parsed with Convert.ToDateTime, which uses the
			// current culture, so the text written by DbTools.DateTimeToDBValue must be parseable
			// here.
			dateVersionVon = Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateVersionVon]]);

			fpVKMenge = (decimal)dt.Rows[index][dt.Columns[ColName_fpVKMenge]];
			
			fpEKMenge = (decimal)dt.Rows[index][dt.Columns[ColName_fpEKMenge]];
			
			// Only the two unit texts are trimmed; all other string columns are taken as stored.
			aVKEinheit = ((string)dt.Rows[index][dt.Columns[ColName_aVKEinheit]]).Trim();
			
			aEKEinheit = ((string)dt.Rows[index][dt.Columns[ColName_aEKEinheit]]).Trim();
			
			// The value from schema column fpFaktorVKzuPPS lands in fpFaktorVkZuPPS.
			fpFaktorVkZuPPS = (decimal)dt.Rows[index][dt.Columns[ColName_fpFaktorLagerZuPPS]];
			
			fpFaktorEkZuVk = (decimal)dt.Rows[index][dt.Columns[ColName_fpFaktorEkZuVk]];
			
			// Read with a bool cast because AddBasisArtikel creates this one flag column as
			// typeof(bool), unlike the int flags around it.
			bFaktorLagerZuEk = (bool)dt.Rows[index][dt.Columns[ColName_bFaktorVkZuEk]];
			
			// Only the unit's ID is restored; no unit object is loaded here.
			PPSEinheitID = (int)dt.Rows[index][dt.Columns[ColName_PPSEinheitID]];
			
			eSerienNrVerw = (int)dt.Rows[index][dt.Columns[ColName_eSerienNrVerw]];
			
			eChargenNrVerw = (int)dt.Rows[index][dt.Columns[ColName_eChargenNrVerw]];
			
			eZeichnungsNrVerw = (int)dt.Rows[index][dt.Columns[ColName_eZeichnungsNrVerw]];

			eEKPSchema = (int)dt.Rows[index][dt.Columns[ColName_eEKPSchema]];

			// Flags are compared with 1: a cell of 1 gives true, while 0 and any other number give
			// false, for example 2 gives false.
			bArchiv = 1 == (int)dt.Rows[index][dt.Columns[ColName_bArchiv]];

			bLoeschsperre = 1 == (int)dt.Rows[index][dt.Columns[ColName_bLoeschsperre]];

			bAendersperre = 1 == (int)dt.Rows[index][dt.Columns[ColName_bAendersperre]];

			bLoeschmarke = 1 == (int)dt.Rows[index][dt.Columns[ColName_bLoeschmarke]];

			bNegativbestandWarnung = 1 == (int)dt.Rows[index][dt.Columns[ColName_bNegativbestandWarnung]];

			bNegativbestandZulassen = 1 == (int)dt.Rows[index][dt.Columns[ColName_bNegativbestandZulassen]];

			bVerfuegtbestandueberschreitenZulassen = 1 == (int)dt.Rows[index][dt.Columns[ColName_bVerfuegtbestandueberschreitenZulassen]];

			bBestandfuehrung = 1 == (int)dt.Rows[index][dt.Columns[ColName_bBestandfuehrung]];

			bMLFuehrung = 1 == (int)dt.Rows[index][dt.Columns[ColName_bMLFuehrung]];

			bLagerplatzfuehrung = 1 == (int)dt.Rows[index][dt.Columns[ColName_bLagerplatzfuehrung]];
			
			// Brutto/netto stays a raw int ID, as exported from BruttoNetto.ID.
			eBruttoNetto = (int)dt.Rows[index][dt.Columns[ColName_eBruttoNetto]];
			
			// Both dates below are parsed from text in the same way as dateVersionVon and need the
			// same parseable format.
			dateAngelegt = Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateAngelegt]]);

			dateGeaendert = Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateGeaendert]]);

			bArtikelsperreEK = 1 == (int)dt.Rows[index][dt.Columns[ColName_bArtikelsperreEK]];
			
			bArtikelsperreVK = 1 == (int)dt.Rows[index][dt.Columns[ColName_bArtikelsperreVK]];
			
			bProvision = 1 == (int)dt.Rows[index][dt.Columns[ColName_bProvision]];

			bPositionsrabatt = 1 == (int)dt.Rows[index][dt.Columns[ColName_bPositionsrabatt]];

			bSkonto = 1 == (int)dt.Rows[index][dt.Columns[ColName_bSkonto]];

			bBoni = 1 == (int)dt.Rows[index][dt.Columns[ColName_bBoni]];

			// Empty when the row was exported without the invoice note.
			aFakturahinweis = (string)dt.Rows[index][dt.Columns[ColName_aFakturahinweis]];

			GarantieEK = (int)dt.Rows[index][dt.Columns[ColName_GarantieEK]];

			GarantieVK = (int)dt.Rows[index][dt.Columns[ColName_GarantieVK]];

			aWarenNr = (string)dt.Rows[index][dt.Columns[ColName_aWarenNr]];

			// The article type stays the raw ID written from ArtikelTyp.ID.
			eArtikelTyp = (int)dt.Rows[index][dt.Columns[ColName_eArtikelTyp]];

			aBauform = (string)dt.Rows[index][dt.Columns[ColName_aBauform]];

			bKalksperre = 1 == (int)dt.Rows[index][dt.Columns[ColName_bKalksperre]];

			// This is the last flag read, so the constructor covers every column name defined
			// above.
			bWebshop = 1 == (int)dt.Rows[index][dt.Columns[ColName_bWebshop]];
		}

		/// <summary>
		/// Fügt dem Dataset einen BasisArtikel hinzu.
		/// </summary>
		/// <param name="ds">Ziel-Dataset</param>
		/// <param name="basisartikel">Der zu exportierende Basisartikel</param>
		/// <param name="fakturahinweis">Fakturahinweis mit exportieren</param>
		/// <param name="kurztext">Kurztext mit exportieren</param>
		/// <param name="langtext">Langtext mit exportieren</param>
		public static void AddBasisArtikel(DataSet ds, BasisArtikel basisartikel, bool fakturahinweis, bool kurztext, bool langtext)
		{
			// t and every dc local are assigned in both branches of the following if/else, so
			// afterwards they all refer to columns of one and the same table.
			DataTable	t;
			// One local per column lets the row below be filled through DataColumn objects instead
			// of repeated name lookups.
			DataColumn	dcBasisArtikelID, dcStSchlVk, dcStSchlEk, dcKurzBeschrID, dcLangBeschrID, dcaMatchCode, dcaZeichnungsnummer, dcaVersion, dcdateVersionVon, dcfpVKMenge, dcfpEKMenge,
						dcaVKEinheit, dcaEKEinheit, dcfpFaktorLagerZuPPS, dcfpFaktorEkZuVk, dcbFaktorVkZuEk, dcPPSEinheitID, dceSerienNrVerw, dceChargenNrVerw, dceZeichnungsNrVerw,
						dceEKPSchema, dcbArchiv, dcbLoeschsperre, dcbAendersperre, dcbLoeschmarke, dcbNegativbestandWarnung, dcbNegativbestandZulassen, dcbVerfuegtbestandueberschreitenZulassen,
						dcbBestandfuehrung, dcbMLFuehrung, dcbLagerplatzfuehrung, dceBruttoNetto, dcdateAngelegt, dcdateGeaendert, dcbArtikelsperreEK, dcbArtikelsperreVK, dcbProvision,
						dcbPositionsrabatt, dcbSkonto, dcbBoni, dcaFakturahinweis, dcGarantieEK, dcGarantieVK, dcaWarenNr, dceArtikelTyp, dcaBauform, dcbKalksperre, dcbWebshop;

			// When the DataSet already holds the table from an earlier call, its columns are
			// fetched by name instead of being added again, so every exported article becomes one
			// more row in that table.
			if (ds.Tables.Contains(TableName))
			{
				t = ds.Tables[TableName];

				// These lookups mirror the Add calls in the else branch one to one; a name missing
				// from an existing table makes the indexer return null, and the later write into
				// the row then fails.
				dcBasisArtikelID = t.Columns[ColName_BasisArtikelID];

				// Both tax columns of the existing table are taken together, as in the creation
				// branch.
				dcStSchlVk = t.Columns[ColName_StSchlVk];
				dcStSchlEk = t.Columns[ColName_StSchlEk];

				dcKurzBeschrID = t.Columns[ColName_KurzBeschrID];

				dcLangBeschrID = t.Columns[ColName_LangBeschrID];

				dcaMatchCode = t.Columns[ColName_aMatchCode];

				dcaZeichnungsnummer = t.Columns[ColName_aZeichnungsnummer];

				dcaVersion = t.Columns[ColName_aVersion];

				dcdateVersionVon = t.Columns[ColName_dateVersionVon];

				dcfpVKMenge = t.Columns[ColName_fpVKMenge];

				dcfpEKMenge = t.Columns[ColName_fpEKMenge];

				dcaVKEinheit = t.Columns[ColName_aVKEinheit];

				dcaEKEinheit = t.Columns[ColName_aEKEinheit];

				dcfpFaktorLagerZuPPS = t.Columns[ColName_fpFaktorLagerZuPPS];

				dcfpFaktorEkZuVk = t.Columns[ColName_fpFaktorEkZuVk];

				dcbFaktorVkZuEk = t.Columns[ColName_bFaktorVkZuEk];

				dcPPSEinheitID = t.Columns[ColName_PPSEinheitID];

				dceSerienNrVerw = t.Columns[ColName_eSerienNrVerw];

				dceChargenNrVerw = t.Columns[ColName_eChargenNrVerw];

				dceZeichnungsNrVerw = t.Columns[ColName_eZeichnungsNrVerw];

				dceEKPSchema = t.Columns[ColName_eEKPSchema];

				dcbArchiv = t.Columns[ColName_bArchiv];

				dcbLoeschsperre = t.Columns[ColName_bLoeschsperre];

				dcbAendersperre = t.Columns[ColName_bAendersperre];

				dcbLoeschmarke = t.Columns[ColName_bLoeschmarke];

				dcbNegativbestandWarnung = t.Columns[ColName_bNegativbestandWarnung];

				dcbNegativbestandZulassen = t.Columns[ColName_bNegativbestandZulassen];

				dcbVerfuegtbestandueberschreitenZulassen = t.Columns[ColName_bVerfuegtbestandueberschreitenZulassen];

				dcbBestandfuehrung = t.Columns[ColName_bBestandfuehrung];

				dcbMLFuehrung = t.Columns[ColName_bMLFuehrung];

				dcbLagerplatzfuehrung = t.Columns[ColName_bLagerplatzfuehrung];
			
				dceBruttoNetto = t.Columns[ColName_eBruttoNetto];
			
				dcdateAngelegt = t.Columns[ColName_dateAngelegt];

				dcdateGeaendert = t.Columns[ColName_dateGeaendert];

				dcbArtikelsperreEK = t.Columns[ColName_bArtikelsperreEK];
			
				dcbArtikelsperreVK = t.Columns[ColName_bArtikelsperreVK];
			
				dcbProvision = t.Columns[ColName_bProvision];

				dcbPositionsrabatt = t.Columns[ColName_bPositionsrabatt];

				dcbSkonto = t.Columns[ColName_bSkonto];

				dcbBoni = t.Columns[ColName_bBoni];

				dcaFakturahinweis = t.Columns[ColName_aFakturahinweis];

				dcGarantieEK = t.Columns[ColName_GarantieEK];

				dcGarantieVK = t.Columns[ColName_GarantieVK];

				dcaWarenNr = t.Columns[ColName_aWarenNr];

				dceArtikelTyp = t.Columns[ColName_eArtikelTyp];

				dcaBauform = t.Columns[ColName_aBauform];

				dcbKalksperre = t.Columns[ColName_bKalksperre];

				// The final lookup is the webshop flag; the reuse branch then continues to row
				// creation.
				dcbWebshop = t.Columns[ColName_bWebshop];
			}
			else
			{
				// First call for this DataSet: the table is built with exactly the column types
				// that the constructor's casts expect.
				t = new DataTable(TableName);

				// The article ID column is int, matching the constructor's (int) cast.
				dcBasisArtikelID = t.Columns.Add(ColName_BasisArtikelID, typeof(int));

				// The tax columns are decimal so they can hold a rate or -1.
				dcStSchlVk = t.Columns.Add(ColName_StSchlVk, typeof(decimal));
				dcStSchlEk = t.Columns.Add(ColName_StSchlEk, typeof(decimal));

				dcKurzBeschrID = t.Columns.Add(ColName_KurzBeschrID,typeof(int));

				dcLangBeschrID = t.Columns.Add(ColName_LangBeschrID,typeof(int));

				dcaMatchCode = t.Columns.Add(ColName_aMatchCode,typeof(string));

				dcaZeichnungsnummer = t.Columns.Add(ColName_aZeichnungsnummer,typeof(string));

				dcaVersion = t.Columns.Add(ColName_aVersion,typeof(string));

				// Dates are string columns, so whatever DateTimeToDBValue returns is stored as
				// text.
				dcdateVersionVon = t.Columns.Add(ColName_dateVersionVon,typeof(string));

				dcfpVKMenge = t.Columns.Add(ColName_fpVKMenge, typeof(decimal));

				dcfpEKMenge = t.Columns.Add(ColName_fpEKMenge, typeof(decimal));

				dcaVKEinheit = t.Columns.Add(ColName_aVKEinheit, typeof(string));

				dcaEKEinheit = t.Columns.Add(ColName_aEKEinheit, typeof(string));

				dcfpFaktorLagerZuPPS = t.Columns.Add(ColName_fpFaktorLagerZuPPS, typeof(decimal));

				dcfpFaktorEkZuVk = t.Columns.Add(ColName_fpFaktorEkZuVk, typeof(decimal));

				// The single bool-typed flag column.
				dcbFaktorVkZuEk = t.Columns.Add(ColName_bFaktorVkZuEk, typeof(bool));

				dcPPSEinheitID = t.Columns.Add(ColName_PPSEinheitID, typeof(int));

				dceSerienNrVerw = t.Columns.Add(ColName_eSerienNrVerw, typeof(int));

				dceChargenNrVerw = t.Columns.Add(ColName_eChargenNrVerw, typeof(int));

				dceZeichnungsNrVerw = t.Columns.Add(ColName_eZeichnungsNrVerw, typeof(int));

				dceEKPSchema = t.Columns.Add(ColName_eEKPSchema, typeof(int));

				// From here the flags are int columns, filled with 1 or 0.
				dcbArchiv = t.Columns.Add(ColName_bArchiv, typeof(int));

				dcbLoeschsperre = t.Columns.Add(ColName_bLoeschsperre, typeof(int));

				dcbAendersperre = t.Columns.Add(ColName_bAendersperre, typeof(int));

				dcbLoeschmarke = t.Columns.Add(ColName_bLoeschmarke, typeof(int));

				dcbNegativbestandWarnung = t.Columns.Add(ColName_bNegativbestandWarnung, typeof(int));

				dcbNegativbestandZulassen = t.Columns.Add(ColName_bNegativbestandZulassen, typeof(int));

				dcbVerfuegtbestandueberschreitenZulassen = t.Columns.Add(ColName_bVerfuegtbestandueberschreitenZulassen, typeof(int));

				dcbBestandfuehrung = t.Columns.Add(ColName_bBestandfuehrung, typeof(int));

				dcbMLFuehrung = t.Columns.Add(ColName_bMLFuehrung, typeof(int));

				dcbLagerplatzfuehrung = t.Columns.Add(ColName_bLagerplatzfuehrung, typeof(int));

				dceBruttoNetto = t.Columns.Add(ColName_eBruttoNetto, typeof(int));

				// Creation and change dates are string columns like the version date.
				dcdateAngelegt = t.Columns.Add(ColName_dateAngelegt, typeof(string));

				dcdateGeaendert = t.Columns.Add(ColName_dateGeaendert, typeof(string));

				dcbArtikelsperreEK = t.Columns.Add(ColName_bArtikelsperreEK, typeof(int));
			
				dcbArtikelsperreVK = t.Columns.Add(ColName_bArtikelsperreVK, typeof(int));
			
				dcbProvision = t.Columns.Add(ColName_bProvision, typeof(int));

				dcbPositionsrabatt = t.Columns.Add(ColName_bPositionsrabatt, typeof(int));

				dcbSkonto = t.Columns.Add(ColName_bSkonto, typeof(int));

				dcbBoni = t.Columns.Add(ColName_bBoni, typeof(int));

				dcaFakturahinweis = t.Columns.Add(ColName_aFakturahinweis, typeof(string));

				dcGarantieEK = t.Columns.Add(ColName_GarantieEK, typeof(int));

				dcGarantieVK = t.Columns.Add(ColName_GarantieVK, typeof(int));

				dcaWarenNr = t.Columns.Add(ColName_aWarenNr, typeof(string));

				dceArtikelTyp = t.Columns.Add(ColName_eArtikelTyp, typeof(int));

				dcaBauform = t.Columns.Add(ColName_aBauform, typeof(string));

				dcbKalksperre = t.Columns.Add(ColName_bKalksperre, typeof(int));

				// The last column added; the layout is now complete.
				dcbWebshop = t.Columns.Add(ColName_bWebshop, typeof(int));

				// The table is added to the DataSet only after all columns exist, so later calls
				// find the complete layout in the reuse branch.
				ds.Tables.Add(t);
				
			}

			// NewRow returns a row with this table's columns that is not yet part of the table; it
			// is attached only by Rows.Add at the end.
			DataRow dr = t.NewRow();

			// Stores the article's own ID.
			dr[dcBasisArtikelID] = basisartikel.ID;

			// No VK tax key gives -1, otherwise the key's rate; a key with rate 19 writes 19.
			dr[dcStSchlVk] = basisartikel.SteuerschlüsselVK == null ? -1 : basisartikel.SteuerschlüsselVK.Steuersatz;

			// Same rule for the purchase tax key.
			dr[dcStSchlEk] = basisartikel.SteuerschlüsselEK == null ? -1 : basisartikel.SteuerschlüsselEK.Steuersatz;

			// Without kurztext the short-text ID is written as 0 instead of the article's text ID.
			dr[dcKurzBeschrID] = kurztext ? basisartikel.KurzBeschreibungID : 0;

			// Without langtext the long-text ID is written as 0.
			dr[dcLangBeschrID] = langtext ? basisartikel.LangBeschreibungID : 0;

			dr[dcaMatchCode] = basisartikel.Matchcode;

			dr[dcaZeichnungsnummer] = basisartikel.Zeichnungsnummer;

			dr[dcaVersion] = basisartikel.Version;

			// A null VersionVon is written as the converted DateTime.MinValue; otherwise only the
			// date part is kept, so 14:30 on a day is stored as midnight of that day.
			dr[dcdateVersionVon] = basisartikel.VersionVon == null? DbTools.DateTimeToDBValue(DateTime.MinValue): DbTools.DateTimeToDBValue(basisartikel.VersionVon.Date);

			dr[dcfpVKMenge] = basisartikel.VKMenge;

			dr[dcfpEKMenge] = basisartikel.EKMenge;

			dr[dcaVKEinheit] = basisartikel.VKEinheit;

			dr[dcaEKEinheit] = basisartikel.EKEinheit;

			// FaktorLagerZuPPS goes into the column whose schema name is fpFaktorVKzuPPS.
			dr[dcfpFaktorLagerZuPPS] = basisartikel.FaktorLagerZuPPS;

			// The column named for the EK-to-VK factor is filled from FaktorEkZuLagerZurAnzeige.
			dr[dcfpFaktorEkZuVk] = basisartikel.FaktorEkZuLagerZurAnzeige;

			// Stored as a real bool, matching the bool column type.
			dr[dcbFaktorVkZuEk] = basisartikel.bFaktorLagerZuEk;

			// PPSEinheit and the objects read in the following lines are dereferenced for their
			// ID; a null one throws before Rows.Add, so no row is added, while a table created by
			// this call is already in the DataSet.
			dr[dcPPSEinheitID] = basisartikel.PPSEinheit.ID;

			dr[dceSerienNrVerw] = basisartikel.SerienNrVerw.ID;

			dr[dceChargenNrVerw] = basisartikel.ChargenNrVerw.ID;

			dr[dceZeichnungsNrVerw] = basisartikel.ZeichnungsNrVerw.ID;

			dr[dceEKPSchema] = basisartikel.EkpSchema.ID;

			// Each boolean property becomes 1 or 0, which the constructor turns back into true
			// only for 1.
			dr[dcbArchiv] = basisartikel.Archiv ? 1 : 0;

			dr[dcbLoeschsperre] = basisartikel.Löschsperre ? 1 : 0;

			dr[dcbAendersperre] = basisartikel.Änderungssperre ? 1 : 0;

			dr[dcbLoeschmarke] = basisartikel.Löschmarke ? 1 : 0;

			dr[dcbNegativbestandWarnung] = basisartikel.Negativbestandwarnung ? 1 : 0;

			dr[dcbNegativbestandZulassen] = basisartikel.NegativbestandZulassen ? 1 : 0;

			dr[dcbVerfuegtbestandueberschreitenZulassen] = basisartikel.VerfügtbestandüberschreitenZulassen ? 1 : 0;

			dr[dcbBestandfuehrung] = basisartikel.Bestandführung ? 1 : 0;

			dr[dcbMLFuehrung] = basisartikel.MLFührung ? 1 : 0;

			dr[dcbLagerplatzfuehrung] = basisartikel.LagerplatzFührung ? 1 : 0;

			// BruttoNetto is exported as its ID.
			dr[dceBruttoNetto] = basisartikel.BruttoNetto.ID;

			// Creation and change dates follow the same rule as the version date: MinValue when
			// null, otherwise the date part only.
			dr[dcdateAngelegt] = basisartikel.ErstellungsDatum == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(basisartikel.ErstellungsDatum.Date);

			dr[dcdateGeaendert] = basisartikel.ÄnderungsDatum == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(basisartikel.ÄnderungsDatum.Date);

			dr[dcbArtikelsperreEK] = basisartikel.ArtikelSperreEK ? 1 : 0;
			
			dr[dcbArtikelsperreVK] = basisartikel.ArtikelSperreVK ? 1 : 0;
			
			dr[dcbProvision] = basisartikel.Provision ? 1 : 0;

			dr[dcbPositionsrabatt] = basisartikel.PositionsRabatt ? 1 : 0;

			dr[dcbSkonto] = basisartikel.Skonto ? 1 : 0;

			dr[dcbBoni] = basisartikel.Boni ? 1 : 0;

			// Without fakturahinweis the invoice note is written as an empty string.
			dr[dcaFakturahinweis] = fakturahinweis ? basisartikel.Fakturahinweis : "";

			dr[dcGarantieEK] = basisartikel.GarantieEK;

			dr[dcGarantieVK] = basisartikel.GarantieVK;

			dr[dcaWarenNr] = basisartikel.WarenNummer;

			// ArtikelTyp is exported as its ID.
			dr[dceArtikelTyp] = basisartikel.ArtikelTyp.ID;

			dr[dcaBauform] = basisartikel.Bauform;

			// The calculation lock is written as 1 or 0 like the other int flags.
			dr[dcbKalksperre] = basisartikel.Kalkulationssperre ? 1 : 0;

			dr[dcbWebshop] = basisartikel.Webshop ? 1 : 0;

			// Attaching the filled row here makes it part of the table; until then none of the
			// assignments above were visible in the DataSet.
			t.Rows.Add(dr);
		}	
	}
}
