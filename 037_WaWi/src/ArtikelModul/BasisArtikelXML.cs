/*
 * Turns a BasisArtikel into one row of a DataTable inside a DataSet and reads such a row back into
 * plain public fields. AddBasisArtikel creates the table on its first call, or reuses the existing
 * table and finds its columns by name, and then appends one row per call. The constructor reads
 * the row at a given index through the same column names. The two sides must agree on column
 * types. Flags travel as int 1/0, except bFaktorVkZuEk, which is a bool column, and dates travel
 * as strings.
 */
using System;
using System.Data;

namespace ArtikelModul
{
	public class BasisArtikelXML
	{

		/// <summary>
		/// Table and column names are the schema names in upper case, so the constructor and
		/// AddBasisArtikel look columns up with the same spelling. These statics are initialised
		/// once, before the class is first used.
		/// </summary>
		public static readonly string TableName = Fenvito.Dal.Schema.Tables.Basisartikel.TableName.ToUpper();
		public static readonly string ColName_BasisArtikelID = Fenvito.Dal.Schema.Tables.Basisartikel.BasisArtikelID.ColumnName.ToUpper();
		/// <summary>
		/// Names with a leading underscore are fixed literals and are not taken from the
		/// Basisartikel schema. They name the StSchlVk, StSchlEk, fpEKMenge, aEKEinheit,
		/// fpFaktorEkZuVK and bFaktorVkZuEk columns, which only this class defines.
		/// </summary>
		public static readonly string ColName_StSchlVk = "_STSCHLVK";
		public static readonly string ColName_StSchlEk = "_STSCHLEK";
		public static readonly string ColName_KurzBeschrID = Fenvito.Dal.Schema.Tables.Basisartikel.KurzBeschrID.ColumnName.ToUpper();
		public static readonly string ColName_LangBeschrID = Fenvito.Dal.Schema.Tables.Basisartikel.LangbeschrID.ColumnName.ToUpper();
		public static readonly string ColName_aMatchCode = Fenvito.Dal.Schema.Tables.Basisartikel.aMatchCode.ColumnName.ToUpper();
		public static readonly string ColName_aZeichnungsnummer = Fenvito.Dal.Schema.Tables.Basisartikel.aZeichnungsnummer.ColumnName.ToUpper();
		public static readonly string ColName_aVersion = Fenvito.Dal.Schema.Tables.Basisartikel.aVersion.ColumnName.ToUpper();
		public static readonly string ColName_dateVersionVon = Fenvito.Dal.Schema.Tables.Basisartikel.dateVersionVon.ColumnName.ToUpper();
		public static readonly string ColName_fpVKMenge = Fenvito.Dal.Schema.Tables.Basisartikel.fpVKMenge.ColumnName.ToUpper();
		public static readonly string ColName_fpEKMenge = "_FPEKMENGE";
		public static readonly string ColName_aVKEinheit = Fenvito.Dal.Schema.Tables.Basisartikel.aVKEinheit.ColumnName.ToUpper();
		public static readonly string ColName_aEKEinheit = "_AEKEINHEIT";
		public static readonly string ColName_fpFaktorVKzuPPS = Fenvito.Dal.Schema.Tables.Basisartikel.fpFaktorVKzuPPS.ColumnName.ToUpper();
		public static readonly string ColName_fpFaktorEkZuVK = "_FPFAKTOREKZUVK";
		public static readonly string ColName_bFaktorVkZuEk = "_BFAKTORVKZUEK";
		public static readonly string ColName_PPSEinheitID = Fenvito.Dal.Schema.Tables.Basisartikel.PPSEinheitID.ColumnName.ToUpper();
		public static readonly string ColName_eSerienNrVerw = Fenvito.Dal.Schema.Tables.Basisartikel.eSerienNrVerw.ColumnName.ToUpper();
		public static readonly string ColName_eChargenNrVerw = Fenvito.Dal.Schema.Tables.Basisartikel.eChargenNrVerw.ColumnName.ToUpper();
		public static readonly string ColName_eZeichnungsNrVerw = Fenvito.Dal.Schema.Tables.Basisartikel.eZeichnungsNrVerw.ColumnName.ToUpper();
		public static readonly string ColName_eEKPSchema = Fenvito.Dal.Schema.Tables.Basisartikel.eEKPSchema.ColumnName.ToUpper();
		public static readonly string ColName_bArchiv = Fenvito.Dal.Schema.Tables.Basisartikel.bArchiv.ColumnName.ToUpper();
		public static readonly string ColName_bLoeschsperre = Fenvito.Dal.Schema.Tables.Basisartikel.bLoeschsperre.ColumnName.ToUpper();
		public static readonly string ColName_bAendersperre = Fenvito.Dal.Schema.Tables.Basisartikel.bAendersperre.ColumnName.ToUpper();
		public static readonly string ColName_bLoeschmarke = Fenvito.Dal.Schema.Tables.Basisartikel.bLoeschmarke.ColumnName.ToUpper();
		public static readonly string ColName_bNegativbestandWarnung = Fenvito.Dal.Schema.Tables.Basisartikel.bNegativbestandWarnung.ColumnName.ToUpper();
		public static readonly string ColName_bNegativbestandZulassen = Fenvito.Dal.Schema.Tables.Basisartikel.bNegativbestandZulassen.ColumnName.ToUpper();
		public static readonly string ColName_bVerfuegtbestandueberschreitenZulassen = Fenvito.Dal.Schema.Tables.Basisartikel.bVerfuegtbestandueberschreitenZulassen.ColumnName.ToUpper();
		public static readonly string ColName_bBestandfuehrung = Fenvito.Dal.Schema.Tables.Basisartikel.bBestandfuehrung.ColumnName.ToUpper();
		public static readonly string ColName_bMLFuehrung = Fenvito.Dal.Schema.Tables.Basisartikel.bMLFuehrung.ColumnName.ToUpper();
		public static readonly string ColName_bLagerplatzfuehrung = Fenvito.Dal.Schema.Tables.Basisartikel.bLagerplatzfuehrung.ColumnName.ToUpper();
		public static readonly string ColName_eBruttoNetto = Fenvito.Dal.Schema.Tables.Basisartikel.eBruttoNetto.ColumnName.ToUpper();
		public static readonly string ColName_dateAngelegt = Fenvito.Dal.Schema.Tables.Basisartikel.dateAngelegt.ColumnName.ToUpper();
		public static readonly string ColName_dateGeaendert = Fenvito.Dal.Schema.Tables.Basisartikel.dateGeaendert.ColumnName.ToUpper();
		public static readonly string ColName_bArtikelsperre = Fenvito.Dal.Schema.Tables.Basisartikel.bArtikelsperre.ColumnName.ToUpper();
		public static readonly string ColName_bProvision = Fenvito.Dal.Schema.Tables.Basisartikel.bProvision.ColumnName.ToUpper();
		public static readonly string ColName_bPositionsrabatt = Fenvito.Dal.Schema.Tables.Basisartikel.bPositionsrabatt.ColumnName.ToUpper();
		public static readonly string ColName_bSkonto = Fenvito.Dal.Schema.Tables.Basisartikel.bSkonto.ColumnName.ToUpper();
		public static readonly string ColName_bBoni = Fenvito.Dal.Schema.Tables.Basisartikel.bBoni.ColumnName.ToUpper();
		public static readonly string ColName_aFakturahinweis = Fenvito.Dal.Schema.Tables.Basisartikel.aFakturahinweis.ColumnName.ToUpper();
		public static readonly string ColName_GarantieEK = Fenvito.Dal.Schema.Tables.Basisartikel.GarantieEK.ColumnName.ToUpper();
		public static readonly string ColName_GarantieVK = Fenvito.Dal.Schema.Tables.Basisartikel.GarantieVK.ColumnName.ToUpper();
		public static readonly string ColName_aWarenNr = Fenvito.Dal.Schema.Tables.Basisartikel.aWarenNr.ColumnName.ToUpper();
		public static readonly string ColName_eArtikelTyp = Fenvito.Dal.Schema.Tables.Basisartikel.eArtikelTyp.ColumnName.ToUpper();
		public static readonly string ColName_aBauform = Fenvito.Dal.Schema.Tables.Basisartikel.aBauform.ColumnName.ToUpper();
		public static readonly string ColName_bKalksperre = Fenvito.Dal.Schema.Tables.Basisartikel.bKalksperre.ColumnName.ToUpper();
		public static readonly string ColName_bWebshop = Fenvito.Dal.Schema.Tables.Basisartikel.bWebshop.ColumnName.ToUpper();

		/// <summary>
		/// Each field backed by a column mirrors one table row. The constructor overwrites every
		/// one of them, so initialisers such as -1 or "" matter only until it runs.
		/// </summary>
		public int BasisArtikelID;
		/// <summary>
		/// AddBasisArtikel also writes -1 when no Steuerschlüssel is set, so after a round trip -1
		/// marks a missing key rather than a Steuersatz.
		/// </summary>
		public decimal StSchlVk = -1;
		public decimal StSchlEk = -1;
		public int KurzBeschrID;
		public int LangBeschrID;
		public string aMatchCode = "";
		public string aZeichnungsnummer = "";
		public string aVersion = "";
		/// <summary>
		/// DateTime.MinValue is also the value AddBasisArtikel converts and stores when the source
		/// date is null.
		/// </summary>
		public DateTime dateVersionVon = DateTime.MinValue;
		public decimal fpVKMenge;
		public decimal fpEKMenge;
		public string aVKEinheit = "";
		public string aEKEinheit = "";
		public decimal fpFaktorVKzuPPS;
		public decimal fpFaktorEkZuVK;
		public bool bFaktorVkZuEk;
		public int PPSEinheitID;
		public int eSerienNrVerw;
		public int eChargenNrVerw;
		public int eZeichnungsNrVerw;
		public int eEKPSchema;
		/// <summary>
		/// Held as bool here but stored as an int column. The constructor turns it back into bool
		/// by comparing with 1.
		/// </summary>
		public bool bArchiv;
		public bool bLoeschsperre;
		public bool bAendersperre;
		public bool bLoeschmarke;
		public bool bNegativbestandWarnung;
		public bool bNegativbestandZulassen;
		public bool bVerfuegtbestandueberschreitenZulassen;
		public bool bBestandfuehrung;
		public bool bMLFuehrung;
		public bool bLagerplatzfuehrung;
		public int eBruttoNetto;
		public DateTime dateAngelegt = DateTime.MinValue;
		public DateTime dateGeaendert = DateTime.MinValue;
		public bool bArtikelsperre;
		public bool bProvision;
		public bool bPositionsrabatt;
		public bool bSkonto;
		public bool bBoni;
		public string aFakturahinweis = "";
		public int GarantieEK;
		public int GarantieVK;
		public string aWarenNr = "";
		public int eArtikelTyp;
		public string aBauform = "";
		public bool bKalksperre;
		public bool bWebshop;

		/// <summary>
		/// These two references and the NeuerArtikel and Ausgewählt flags have no column. The
		/// constructor leaves them at their initialisers, so an object read from a row starts with
		/// both references null and both flags true.
		/// </summary>
		public ArtikelXML ArtikelXML;
		public BasisartikelImageXML BasisartikelImageXML;

		public bool NeuerArtikel = true;

		public bool Ausgewählt = true;

		/// <summary>
		/// Reads row index of dt. Every named column must exist and hold a non-null value of the
		/// type AddBasisArtikel gives it, because each value is unboxed with a direct cast, and
		/// that cast throws on DBNull or on any other type. An index outside dt.Rows throws
		/// IndexOutOfRangeException.
		/// </summary>
		public BasisArtikelXML(DataTable dt, int index)
		{
			BasisArtikelID = (int)dt.Rows[index][dt.Columns[ColName_BasisArtikelID]];
			// The cast expects a boxed decimal, so a value stored as another numeric type fails
			// here even when the number is equal.
			StSchlVk = (decimal)dt.Rows[index][dt.Columns[ColName_StSchlVk]];
			StSchlEk = (decimal)dt.Rows[index][dt.Columns[ColName_StSchlEk]];
			KurzBeschrID = (int)dt.Rows[index][dt.Columns[ColName_KurzBeschrID]];
			LangBeschrID = (int)dt.Rows[index][dt.Columns[ColName_LangBeschrID]];
			aMatchCode = (string)dt.Rows[index][dt.Columns[ColName_aMatchCode]];
			aZeichnungsnummer = (string)dt.Rows[index][dt.Columns[ColName_aZeichnungsnummer]];
			aVersion = (string)dt.Rows[index][dt.Columns[ColName_aVersion]];
			// Dates are stored as text, and Convert.ToDateTime parses that text with the current
			// culture. The string written by DbTools.DateTimeToDBValue must therefore parse in the
			// culture that reads it.
			dateVersionVon = Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateVersionVon]]);
			fpVKMenge = (decimal)dt.Rows[index][dt.Columns[ColName_fpVKMenge]];
			fpEKMenge = (decimal)dt.Rows[index][dt.Columns[ColName_fpEKMenge]];
			// Only the two unit strings are trimmed. Padding in a unit is dropped, while other
			// strings such as aMatchCode come back unchanged.
			aVKEinheit = ((string)dt.Rows[index][dt.Columns[ColName_aVKEinheit]]).Trim();
			aEKEinheit = ((string)dt.Rows[index][dt.Columns[ColName_aEKEinheit]]).Trim();
			fpFaktorVKzuPPS = (decimal)dt.Rows[index][dt.Columns[ColName_fpFaktorVKzuPPS]];
			fpFaktorEkZuVK = (decimal)dt.Rows[index][dt.Columns[ColName_fpFaktorEkZuVK]];
			// Unlike the other flags, this column is bool, so it is cast directly instead of
			// compared with 1.
			bFaktorVkZuEk = (bool)dt.Rows[index][dt.Columns[ColName_bFaktorVkZuEk]];
			PPSEinheitID = (int)dt.Rows[index][dt.Columns[ColName_PPSEinheitID]];
			eSerienNrVerw = (int)dt.Rows[index][dt.Columns[ColName_eSerienNrVerw]];
			eChargenNrVerw = (int)dt.Rows[index][dt.Columns[ColName_eChargenNrVerw]];
			eZeichnungsNrVerw = (int)dt.Rows[index][dt.Columns[ColName_eZeichnungsNrVerw]];
			eEKPSchema = (int)dt.Rows[index][dt.Columns[ColName_eEKPSchema]];
			// Only exactly 1 reads as true, so 0, 2 or -1 all become false. For example, Archiv
			// true is written as 1 and reads back as true.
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
			eBruttoNetto = (int)dt.Rows[index][dt.Columns[ColName_eBruttoNetto]];
			// AddBasisArtikel writes only the Date part of these dates, so a time of day set on
			// the source article does not come back here.
			dateAngelegt = Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateAngelegt]]);
			dateGeaendert = Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateGeaendert]]);
			bArtikelsperre = 1 == (int)dt.Rows[index][dt.Columns[ColName_bArtikelsperre]];
			bProvision = 1 == (int)dt.Rows[index][dt.Columns[ColName_bProvision]];
			bPositionsrabatt = 1 == (int)dt.Rows[index][dt.Columns[ColName_bPositionsrabatt]];
			bSkonto = 1 == (int)dt.Rows[index][dt.Columns[ColName_bSkonto]];
			bBoni = 1 == (int)dt.Rows[index][dt.Columns[ColName_bBoni]];
			aFakturahinweis = (string)dt.Rows[index][dt.Columns[ColName_aFakturahinweis]];
			GarantieEK = (int)dt.Rows[index][dt.Columns[ColName_GarantieEK]];
			GarantieVK = (int)dt.Rows[index][dt.Columns[ColName_GarantieVK]];
			aWarenNr = (string)dt.Rows[index][dt.Columns[ColName_aWarenNr]];
			eArtikelTyp = (int)dt.Rows[index][dt.Columns[ColName_eArtikelTyp]];
			aBauform = (string)dt.Rows[index][dt.Columns[ColName_aBauform]];
			bKalksperre = 1 == (int)dt.Rows[index][dt.Columns[ColName_bKalksperre]];
			bWebshop = 1 == (int)dt.Rows[index][dt.Columns[ColName_bWebshop]];
		}

		/// <summary>
		/// Appends one row for basisartikel to the table named TableName in ds, and creates that
		/// table on the first call. The fakturahinweis, kurztext and langtext flags decide whether
		/// the Fakturahinweis text and the two description IDs are copied or replaced by "" and 0.
		/// Rows are never replaced or checked for duplicates, so two calls with the same article
		/// give two rows with the same ID.
		/// </summary>
		public static void AddBasisArtikel(DataSet ds, BasisArtikel basisartikel, bool fakturahinweis, bool kurztext, bool langtext)
		{
			DataTable dt;
			DataColumn dc_BasisArtikelID, dc_StSchlVk, dc_StSchlEk, dc_KurzBeschrID, dc_LangBeschrID, dc_aMatchCode, dc_aZeichnungsnummer, dc_aVersion, dc_dateVersionVon, dc_fpVKMenge, dc_fpEKMenge, dc_aVKEinheit, dc_aEKEinheit, dc_fpFaktorVKzuPPS, dc_fpFaktorEkZuVK, dc_bFaktorVkZuEk, dc_PPSEinheitID, dc_eSerienNrVerw, dc_eChargenNrVerw, dc_eZeichnungsNrVerw, dc_eEKPSchema, dc_bArchiv, dc_bLoeschsperre, dc_bAendersperre, dc_bLoeschmarke, dc_bNegativbestandWarnung, dc_bNegativbestandZulassen, dc_bVerfuegtbestandueberschreitenZulassen, dc_bBestandfuehrung, dc_bMLFuehrung, dc_bLagerplatzfuehrung, dc_eBruttoNetto, dc_dateAngelegt, dc_dateGeaendert, dc_bArtikelsperre, dc_bProvision, dc_bPositionsrabatt, dc_bSkonto, dc_bBoni, dc_aFakturahinweis, dc_GarantieEK, dc_GarantieVK, dc_aWarenNr, dc_eArtikelTyp, dc_aBauform, dc_bKalksperre, dc_bWebshop;
			// Reuse path: the existing table must have every column under these names. A missing
			// column gives a null DataColumn, and the dr[...] assignments below cannot use it.
			if (ds.Tables.Contains(TableName))
			{
				dt = ds.Tables[TableName];
				dc_BasisArtikelID = dt.Columns[ColName_BasisArtikelID];
				dc_StSchlVk = dt.Columns[ColName_StSchlVk];
				dc_StSchlEk = dt.Columns[ColName_StSchlEk];
				dc_KurzBeschrID = dt.Columns[ColName_KurzBeschrID];
				dc_LangBeschrID = dt.Columns[ColName_LangBeschrID];
				dc_aMatchCode = dt.Columns[ColName_aMatchCode];
				dc_aZeichnungsnummer = dt.Columns[ColName_aZeichnungsnummer];
				dc_aVersion = dt.Columns[ColName_aVersion];
				dc_dateVersionVon = dt.Columns[ColName_dateVersionVon];
				dc_fpVKMenge = dt.Columns[ColName_fpVKMenge];
				dc_fpEKMenge = dt.Columns[ColName_fpEKMenge];
				dc_aVKEinheit = dt.Columns[ColName_aVKEinheit];
				dc_aEKEinheit = dt.Columns[ColName_aEKEinheit];
				dc_fpFaktorVKzuPPS = dt.Columns[ColName_fpFaktorVKzuPPS];
				dc_fpFaktorEkZuVK = dt.Columns[ColName_fpFaktorEkZuVK];
				dc_bFaktorVkZuEk = dt.Columns[ColName_bFaktorVkZuEk];
				dc_PPSEinheitID = dt.Columns[ColName_PPSEinheitID];
				dc_eSerienNrVerw = dt.Columns[ColName_eSerienNrVerw];
				dc_eChargenNrVerw = dt.Columns[ColName_eChargenNrVerw];
				dc_eZeichnungsNrVerw = dt.Columns[ColName_eZeichnungsNrVerw];
				dc_eEKPSchema = dt.Columns[ColName_eEKPSchema];
				dc_bArchiv = dt.Columns[ColName_bArchiv];
				dc_bLoeschsperre = dt.Columns[ColName_bLoeschsperre];
				dc_bAendersperre = dt.Columns[ColName_bAendersperre];
				dc_bLoeschmarke = dt.Columns[ColName_bLoeschmarke];
				dc_bNegativbestandWarnung = dt.Columns[ColName_bNegativbestandWarnung];
				dc_bNegativbestandZulassen = dt.Columns[ColName_bNegativbestandZulassen];
				dc_bVerfuegtbestandueberschreitenZulassen = dt.Columns[ColName_bVerfuegtbestandueberschreitenZulassen];
				dc_bBestandfuehrung = dt.Columns[ColName_bBestandfuehrung];
				dc_bMLFuehrung = dt.Columns[ColName_bMLFuehrung];
				dc_bLagerplatzfuehrung = dt.Columns[ColName_bLagerplatzfuehrung];
				dc_eBruttoNetto = dt.Columns[ColName_eBruttoNetto];
				dc_dateAngelegt = dt.Columns[ColName_dateAngelegt];
				dc_dateGeaendert = dt.Columns[ColName_dateGeaendert];
				dc_bArtikelsperre = dt.Columns[ColName_bArtikelsperre];
				dc_bProvision = dt.Columns[ColName_bProvision];
				dc_bPositionsrabatt = dt.Columns[ColName_bPositionsrabatt];
				dc_bSkonto = dt.Columns[ColName_bSkonto];
				dc_bBoni = dt.Columns[ColName_bBoni];
				dc_aFakturahinweis = dt.Columns[ColName_aFakturahinweis];
				dc_GarantieEK = dt.Columns[ColName_GarantieEK];
				dc_GarantieVK = dt.Columns[ColName_GarantieVK];
				dc_aWarenNr = dt.Columns[ColName_aWarenNr];
				dc_eArtikelTyp = dt.Columns[ColName_eArtikelTyp];
				dc_aBauform = dt.Columns[ColName_aBauform];
				dc_bKalksperre = dt.Columns[ColName_bKalksperre];
				dc_bWebshop = dt.Columns[ColName_bWebshop];
			}
			else
			{
				// First-call path: this defines the column types the constructor's casts expect.
				// Flags are int, the three dates are string, and only bFaktorVkZuEk is bool.
				dt = new DataTable(TableName);
				dc_BasisArtikelID = dt.Columns.Add(ColName_BasisArtikelID, typeof(int));
				dc_StSchlVk = dt.Columns.Add(ColName_StSchlVk, typeof(decimal));
				dc_StSchlEk = dt.Columns.Add(ColName_StSchlEk, typeof(decimal));
				dc_KurzBeschrID = dt.Columns.Add(ColName_KurzBeschrID, typeof(int));
				dc_LangBeschrID = dt.Columns.Add(ColName_LangBeschrID, typeof(int));
				dc_aMatchCode = dt.Columns.Add(ColName_aMatchCode, typeof(string));
				dc_aZeichnungsnummer = dt.Columns.Add(ColName_aZeichnungsnummer, typeof(string));
				dc_aVersion = dt.Columns.Add(ColName_aVersion, typeof(string));
				dc_dateVersionVon = dt.Columns.Add(ColName_dateVersionVon, typeof(string));
				dc_fpVKMenge = dt.Columns.Add(ColName_fpVKMenge, typeof(decimal));
				dc_fpEKMenge = dt.Columns.Add(ColName_fpEKMenge, typeof(decimal));
				dc_aVKEinheit = dt.Columns.Add(ColName_aVKEinheit, typeof(string));
				dc_aEKEinheit = dt.Columns.Add(ColName_aEKEinheit, typeof(string));
				dc_fpFaktorVKzuPPS = dt.Columns.Add(ColName_fpFaktorVKzuPPS, typeof(decimal));
				dc_fpFaktorEkZuVK = dt.Columns.Add(ColName_fpFaktorEkZuVK, typeof(decimal));
				dc_bFaktorVkZuEk = dt.Columns.Add(ColName_bFaktorVkZuEk, typeof(bool));
				dc_PPSEinheitID = dt.Columns.Add(ColName_PPSEinheitID, typeof(int));
				dc_eSerienNrVerw = dt.Columns.Add(ColName_eSerienNrVerw, typeof(int));
				dc_eChargenNrVerw = dt.Columns.Add(ColName_eChargenNrVerw, typeof(int));
				dc_eZeichnungsNrVerw = dt.Columns.Add(ColName_eZeichnungsNrVerw, typeof(int));
				dc_eEKPSchema = dt.Columns.Add(ColName_eEKPSchema, typeof(int));
				dc_bArchiv = dt.Columns.Add(ColName_bArchiv, typeof(int));
				dc_bLoeschsperre = dt.Columns.Add(ColName_bLoeschsperre, typeof(int));
				dc_bAendersperre = dt.Columns.Add(ColName_bAendersperre, typeof(int));
				dc_bLoeschmarke = dt.Columns.Add(ColName_bLoeschmarke, typeof(int));
				dc_bNegativbestandWarnung = dt.Columns.Add(ColName_bNegativbestandWarnung, typeof(int));
				dc_bNegativbestandZulassen = dt.Columns.Add(ColName_bNegativbestandZulassen, typeof(int));
				dc_bVerfuegtbestandueberschreitenZulassen = dt.Columns.Add(ColName_bVerfuegtbestandueberschreitenZulassen, typeof(int));
				dc_bBestandfuehrung = dt.Columns.Add(ColName_bBestandfuehrung, typeof(int));
				dc_bMLFuehrung = dt.Columns.Add(ColName_bMLFuehrung, typeof(int));
				dc_bLagerplatzfuehrung = dt.Columns.Add(ColName_bLagerplatzfuehrung, typeof(int));
				dc_eBruttoNetto = dt.Columns.Add(ColName_eBruttoNetto, typeof(int));
				dc_dateAngelegt = dt.Columns.Add(ColName_dateAngelegt, typeof(string));
				dc_dateGeaendert = dt.Columns.Add(ColName_dateGeaendert, typeof(string));
				dc_bArtikelsperre = dt.Columns.Add(ColName_bArtikelsperre, typeof(int));
				dc_bProvision = dt.Columns.Add(ColName_bProvision, typeof(int));
				dc_bPositionsrabatt = dt.Columns.Add(ColName_bPositionsrabatt, typeof(int));
				dc_bSkonto = dt.Columns.Add(ColName_bSkonto, typeof(int));
				dc_bBoni = dt.Columns.Add(ColName_bBoni, typeof(int));
				dc_aFakturahinweis = dt.Columns.Add(ColName_aFakturahinweis, typeof(string));
				dc_GarantieEK = dt.Columns.Add(ColName_GarantieEK, typeof(int));
				dc_GarantieVK = dt.Columns.Add(ColName_GarantieVK, typeof(int));
				dc_aWarenNr = dt.Columns.Add(ColName_aWarenNr, typeof(string));
				dc_eArtikelTyp = dt.Columns.Add(ColName_eArtikelTyp, typeof(int));
				dc_aBauform = dt.Columns.Add(ColName_aBauform, typeof(string));
				dc_bKalksperre = dt.Columns.Add(ColName_bKalksperre, typeof(int));
				dc_bWebshop = dt.Columns.Add(ColName_bWebshop, typeof(int));

				// The table joins ds only after all its columns are defined.
				ds.Tables.Add(dt);
			}

			// NewRow gives a row with this table's columns but does not attach it. The row joins
			// dt only at Rows.Add at the end, so an exception during the assignments leaves dt
			// unchanged.
			DataRow dr = dt.NewRow();

			dr[dc_BasisArtikelID] = basisartikel.ID;
			// A null Steuerschlüssel is written as -1 and any other as its Steuersatz, matching
			// the constructor's reading of -1 as "none".
			dr[dc_StSchlVk] = basisartikel.SteuerschlüsselVK == null ? -1 : basisartikel.SteuerschlüsselVK.Steuersatz;
			dr[dc_StSchlEk] = basisartikel.SteuerschlüsselEK == null ? -1 : basisartikel.SteuerschlüsselEK.Steuersatz;
			// When kurztext or langtext is false, the ID is written as 0. For example, kurztext
			// false with KurzBeschreibungID 17 stores 0, and the constructor reads back
			// KurzBeschrID 0.
			dr[dc_KurzBeschrID] = kurztext ? basisartikel.KurzBeschreibungID : 0;
			dr[dc_LangBeschrID] = langtext ? basisartikel.LangBeschreibungID : 0;
			dr[dc_aMatchCode] = basisartikel.Matchcode;
			dr[dc_aZeichnungsnummer] = basisartikel.Zeichnungsnummer;
			dr[dc_aVersion] = basisartikel.Version;
			// The date is cut to its Date part before conversion, so the time of day is lost. A
			// null date is stored as the converted DateTime.MinValue.
			dr[dc_dateVersionVon] = basisartikel.VersionVon ==
															null ?
															DatabaseLibrary.DbTools.DateTimeToDBValue(DateTime.MinValue) :
															DatabaseLibrary.DbTools.DateTimeToDBValue(
																	basisartikel.VersionVon.Date);
			dr[dc_fpVKMenge] = basisartikel.VKMenge;
			dr[dc_fpEKMenge] = basisartikel.EKMenge;
			dr[dc_aVKEinheit] = basisartikel.VKEinheit;
			dr[dc_aEKEinheit] = basisartikel.EKEinheit;
			dr[dc_fpFaktorVKzuPPS] = basisartikel.FaktorVkZuPPS;
			// This column is filled from FaktorEkZuVKZurAnzeige. The flag written next to it goes
			// into a bool column.
			dr[dc_fpFaktorEkZuVK] = basisartikel.FaktorEkZuVKZurAnzeige;
			dr[dc_bFaktorVkZuEk] = basisartikel.bFaktorVkZuEk;
			// PPSEinheit, SerienNrVerw, ChargenNrVerw, ZeichnungsNrVerw, EkpSchema, BruttoNetto
			// and ArtikelTyp are used without a null check. Each must be set on basisartikel, or
			// the call throws before the row is added.
			dr[dc_PPSEinheitID] = basisartikel.PPSEinheit.ID;
			dr[dc_eSerienNrVerw] = basisartikel.SerienNrVerw.ID;
			dr[dc_eChargenNrVerw] = basisartikel.ChargenNrVerw.ID;
			dr[dc_eZeichnungsNrVerw] = basisartikel.ZeichnungsNrVerw.ID;
			dr[dc_eEKPSchema] = basisartikel.EkpSchema.ID;
			// Flags become 1 or 0 to fit the int columns, and the constructor turns them back with
			// 1 ==.
			dr[dc_bArchiv] = basisartikel.Archiv ? 1 : 0;
			dr[dc_bLoeschsperre] = basisartikel.Löschsperre ? 1 : 0;
			dr[dc_bAendersperre] = basisartikel.Änderungssperre ? 1 : 0;
			dr[dc_bLoeschmarke] = basisartikel.Löschmarke ? 1 : 0;
			dr[dc_bNegativbestandWarnung] = basisartikel.Negativbestandwarnung ? 1 : 0;
			dr[dc_bNegativbestandZulassen] = basisartikel.NegativbestandZulassen ? 1 : 0;
			dr[dc_bVerfuegtbestandueberschreitenZulassen] = basisartikel.VerfügtbestandüberschreitenZulassen ? 1 : 0;
			dr[dc_bBestandfuehrung] = basisartikel.Bestandführung ? 1 : 0;
			dr[dc_bMLFuehrung] = basisartikel.MLFührung ? 1 : 0;
			dr[dc_bLagerplatzfuehrung] = basisartikel.LagerplatzFührung ? 1 : 0;
			dr[dc_eBruttoNetto] = basisartikel.BruttoNetto.ID;
			dr[dc_dateAngelegt] = basisartikel.ErstellungsDatum ==
															null ?
															DatabaseLibrary.DbTools.DateTimeToDBValue(DateTime.MinValue) :
															DatabaseLibrary.DbTools.DateTimeToDBValue(
																	basisartikel.ErstellungsDatum.
																			Date);
			dr[dc_dateGeaendert] = basisartikel.ÄnderungsDatum == null
					? DatabaseLibrary.DbTools.DateTimeToDBValue(DateTime.MinValue)
					: DatabaseLibrary.DbTools.DateTimeToDBValue(basisartikel.ÄnderungsDatum.Date);
			dr[dc_bArtikelsperre] = basisartikel.ArtikelSperre ? 1 : 0;
			dr[dc_bProvision] = basisartikel.Provision ? 1 : 0;
			dr[dc_bPositionsrabatt] = basisartikel.PositionsRabatt ? 1 : 0;
			dr[dc_bSkonto] = basisartikel.Skonto ? 1 : 0;
			dr[dc_bBoni] = basisartikel.Boni ? 1 : 0;
			// When fakturahinweis is false, an empty string is stored, which looks the same as an
			// article whose Fakturahinweis really is empty.
			dr[dc_aFakturahinweis] = fakturahinweis ? basisartikel.Fakturahinweis : "";
			dr[dc_GarantieEK] = basisartikel.GarantieEK;
			dr[dc_GarantieVK] = basisartikel.GarantieVK;
			dr[dc_aWarenNr] = basisartikel.WarenNummer;
			dr[dc_eArtikelTyp] = basisartikel.ArtikelTyp.ID;
			dr[dc_aBauform] = basisartikel.Bauform;
			dr[dc_bKalksperre] = basisartikel.Kalkulationssperre ? 1 : 0;
			dr[dc_bWebshop] = basisartikel.Webshop ? 1 : 0;

			// Each call adds exactly one row at the end, so its index for the constructor is the
			// previous Rows.Count. For example, a table with 3 rows gets the new row at index 3.
			dt.Rows.Add(dr);
		}
	}
}
