/*
 * Builds per-connection MySQL temporary tables that sum up customer activity, plus a helper that
 * moves article-object data into and out of a DataSet. Each TmpTable subclass names its columns in
 * its constructor. Its Create drops the earlier copy of the temp table and rebuilds it from
 * einkaufbeleg, kontakte, posteintraege and briefdokumente, with a caller-given filter spliced in
 * as raw SQL. Create returns true on success, or traces the error message and returns false.
 * TMPBelege_AN2AUTable fills two helper temp tables first and tries to drop them when it ends,
 * while PositionsEinzelObjektXML writes one DataSet row per object and reads rows back by index.
 */
using System;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;

namespace Fenvito.Dal.Schema
{
	#region KundenErstkontakt
	/// <summary>
	/// Holds one date per customer, drawn from documents, contacts, mail entries and letters;
	/// KundenID is the primary key, and "c" is the alias of the derived table that the filter is
	/// applied to.
	/// </summary>
	public sealed class TMPKundenErstkontaktTable : TmpTable
	{

		#region Columns

		public readonly TableColumn KundenID;
		public readonly TableColumn dateDatum;
		#endregion

		public TMPKundenErstkontaktTable(string alias)
			: base("tmp_kundenerstkontakt", alias)
		{
			KundenID = new TableColumn(this, "KundenID");
			dateDatum = new TableColumn(this, "dateDatum");

			primaryKey = KundenID;
			internalAlias = "c";
		}

		/// <summary>
		/// Rebuilds the temp table on dbConn; Where is raw SQL applied to the grouped derived table
		/// aliased c, and Where2 is not used here.
		/// </summary>
		protected override bool Create(DB_Connection dbConn, string Where, string Where2)
		{
			try
			{
				// A null or blank filter becomes TRUE, so the WHERE clause appended below stays
				// valid and keeps every row.
				if (Where == null || Where.Trim() == "")
					Where = "TRUE";

				// Dropping first lets Create run again on the same connection, since CREATE
				// TEMPORARY TABLE fails when the name already exists.
				dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + internalName);

				// Each of the six UNION branches yields (KundenID, dateDatum): documents of eTyp 1
				// customers, kontakte with eTeilnehmertyp 1, posteintraege and briefdokumente with
				// eAdresstyp 0 taking the ID directly, and those with eAdresstyp 5 resolved
				// through ansprechpartner to the owning customer. UNION drops identical pairs, the
				// middle level sorts by date ascending before GROUP BY KundenID gives one row per
				// customer, and aFirma+0 turns the text column into a number.
				System.Text.StringBuilder sb = new System.Text.StringBuilder("CREATE TEMPORARY TABLE " + internalName + " SELECT * FROM ( SELECT * FROM ( SELECT * FROM ( SELECT b.GeschaeftspartnerID AS KundenID,b.dateErstellung AS dateDatum FROM einkaufbeleg b JOIN kunden k ON k.KundenID=b.GeschaeftspartnerID AND k.eTyp=1" + "\r\n" +
					" UNION SELECT TeilnehmerID AS KundenID,dateDatum FROM kontakte WHERE TeilnehmerID IS NOT NULL AND eTeilnehmertyp=1" + "\r\n" +
					" UNION SELECT aFirma+0 AS KundenID,dateDatum FROM posteintraege WHERE aFirma>'' AND eAdresstyp=0" + "\r\n" +
					" UNION SELECT k.KundenID,e.dateDatum FROM posteintraege e JOIN ansprechpartner p ON p.AnspID=(e.aFirma+0) JOIN kunden k ON k.KundenID=p.KundenID WHERE e.eAdresstyp=5 AND k.eTyp=1" + "\r\n" +
					" UNION SELECT EmpfaengerID AS KundenID,dateErstellt AS dateDatum FROM briefdokumente WHERE eAdresstyp=0" + "\r\n" +
					" UNION SELECT p.KundenID,b.dateErstellt AS dateDatum FROM briefdokumente b JOIN ansprechpartner p ON b.EmpfaengerID=p.AnspID JOIN kunden k ON k.KundenID=p.KundenID WHERE b.eAdresstyp=5 AND k.eTyp=1) a ORDER BY dateDatum ASC) b GROUP BY KundenID) " + internalAlias);
				if (!string.IsNullOrEmpty(Where))
				{
					sb.Append(" WHERE ");
					sb.Append(Where);
				}

				dbConn.nonquery(sb.ToString());
				return true;

			}
			catch (Exception ex)
			{
				// The trace category names the query, so failures of the different temp tables can
				// be told apart in the log.
				System.Diagnostics.Trace.WriteLine(ex.Message, "Query_KundenErstkontakt");
				return false;
			}
		}
	}
	#endregion

	#region KundenLetzterBeleg
	/// <summary>
	/// One row per customer from its einkaufbeleg rows; "e" is the einkaufbeleg alias inside the
	/// query, so filters are written with e.-prefixed names.
	/// </summary>
	public sealed class TMPKundenLetzterBelegTable : TmpTable
	{

		#region Columns

		public readonly TableColumn KundenID;
		public readonly TableColumn dateErstellung;
		public readonly TableColumn BelegTyp;
		#endregion

		public TMPKundenLetzterBelegTable(string alias)
			: base("tmp_kundenletzterbeleg", alias)
		{
			KundenID = new TableColumn(this, "KundenID");
			dateErstellung = new TableColumn(this, "dateErstellung");
			BelegTyp = new TableColumn(this, "BelegTyp");

			primaryKey = KundenID;
			internalAlias = "e";
		}

		protected override bool Create(DB_Connection dbConn, string Where, string Where2)
		{
			try
			{
				if (Where == null || Where.Trim() == "")
					Where = "TRUE";

				dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + internalName);

				// MAX gives the newest creation date per customer. BelegTyp is taken from the
				// newest document, ties broken by the lower BelegID.
				System.Text.StringBuilder sb = new System.Text.StringBuilder("CREATE TEMPORARY TABLE " + internalName + " SELECT " +
					"e.GeschaeftspartnerID AS KundenID" +
					",MAX(e.dateErstellung) AS dateErstellung" +
					",CAST(SUBSTRING_INDEX(GROUP_CONCAT(e.BelegTyp ORDER BY e.dateErstellung DESC,e.BelegID ASC),',',1) AS SIGNED) AS BelegTyp" +
					" FROM kunden k JOIN einkaufbeleg e ON e.GeschaeftspartnerID=k.KundenID");
				// Grouping per customer is what MAX and GROUP_CONCAT act on; the join with kunden
				// drops documents whose partner has no kunden row.
				sb.Append(" GROUP BY e.GeschaeftspartnerID");
				if (!string.IsNullOrEmpty(Where))
				{
					// The filter goes into HAVING, so it tests the grouped values, and
					// e.dateErstellung is rewritten to the aggregated alias. Example: a customer
					// with BelegTyp 5 on day 10 and BelegTyp 2 on day 3 gets MAX day 10 and
					// GROUP_CONCAT "5,2", whose first item gives BelegTyp 5; a filter
					// e.dateErstellung > day 5 then keeps that customer.
					sb.Append(" HAVING ");
					sb.Append(Where.Replace("e.dateErstellung", "dateErstellung"));
				}
				sb.Append(" ORDER BY " +
					"dateErstellung DESC" +
					",e.BelegID ASC");

				dbConn.nonquery(sb.ToString());
				return true;

			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message, "Query_KundenLetzterBeleg");
				return false;
			}
		}
	}
	#endregion

	#region KundenLetzterKontakt
	/// <summary>
	/// One row per customer for its latest activity of any kind; Kontaktart names the source,
	/// BelegTyp is -1 for rows that are not documents, and "l" is the alias filters use.
	/// </summary>
	public sealed class TMPKundenLetzterKontaktTable : TmpTable
	{

		#region Columns

		public readonly TableColumn KundenID;
		public readonly TableColumn BelegTyp;
		public readonly TableColumn dateDatum;
		public readonly TableColumn Kontaktart;
		#endregion

		public TMPKundenLetzterKontaktTable(string alias)
			: base("tmp_kundenletzterkontakt", alias)
		{
			KundenID = new TableColumn(this, "KundenID");
			BelegTyp = new TableColumn(this, "BelegTyp");
			dateDatum = new TableColumn(this, "dateDatum");
			Kontaktart = new TableColumn(this, "Kontaktart");

			primaryKey = KundenID;
			internalAlias = "l";
		}

		protected override bool Create(DB_Connection dbConn, string Where, string Where2)
		{
			try
			{
				if (Where == null || Where.Trim() == "")
					Where = "TRUE";

				dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + internalName);

				// Each branch tags its rows with a BelegID: the real ID for einkaufbeleg, -1 for
				// kontakte, -2 and -3 for the two posteintraege branches, and -4 and -5 for the
				// letter branches. Sorting by dateDatum DESC, BelegID DESC puts a document before
				// a contact on the same date, for example 812 before -1, ahead of GROUP BY
				// KundenID. The distinct tags also stop UNION from merging same-date rows from
				// different sources. Letters without a type get an empty Kontaktart through
				// IFNULL.
				System.Text.StringBuilder sb = new System.Text.StringBuilder("CREATE TEMPORARY TABLE " + internalName + " SELECT * FROM ( SELECT * FROM ( SELECT * FROM ( SELECT b.GeschaeftspartnerID AS KundenID,b.dateErstellung AS dateDatum,b.BelegTyp,b.BelegID,'Beleg' AS Kontaktart FROM einkaufbeleg b JOIN kunden k ON k.KundenID=b.GeschaeftspartnerID AND k.eTyp=1" + "\r\n" +
					" UNION SELECT TeilnehmerID AS KundenID,dateDatum,-1 AS BelegTyp,-1 AS BelegID,a.aKontaktart AS Kontaktart FROM kontakte k LEFT JOIN kontaktart a ON a.KontaktartID=k.KontaktartID WHERE TeilnehmerID IS NOT NULL AND eTeilnehmertyp=1" + "\r\n" +
					" UNION SELECT aFirma+0 AS KundenID,dateDatum,-1 AS BelegTyp,-2 AS BelegID,t.aBezeichnung AS Kontaktart FROM posteintraege e LEFT JOIN postdokumenttyp t ON t.PostdokumenttypID=e.PostdokumenttypID WHERE aFirma>'' AND eAdresstyp=0" + "\r\n" +
					" UNION SELECT k.KundenID,e.dateDatum,-1 AS BelegTyp,-3 AS BelegID,t.aBezeichnung AS Kontaktart FROM posteintraege e LEFT JOIN postdokumenttyp t ON t.PostdokumenttypID=e.PostdokumenttypID JOIN ansprechpartner p ON p.AnspID=(e.aFirma+0) JOIN kunden k ON k.KundenID=p.KundenID WHERE e.eAdresstyp=5 AND k.eTyp=1" + "\r\n" +
					" UNION SELECT b.EmpfaengerID AS KundenID,b.dateErstellt AS dateDatum,-1 AS BelegTyp,-4 AS BelegID,IFNULL(aKontaktArt,'') AS Kontaktart FROM briefdokumente b LEFT JOIN kontaktart t ON b.BrieftypID=t.KontaktartID WHERE eAdresstyp=0" + "\r\n" +
					" UNION SELECT p.KundenID,b.dateErstellt AS dateDatum,-1 AS BelegTyp,-5 AS BelegID,IFNULL(aKontaktArt,'') AS Kontaktart FROM briefdokumente b LEFT JOIN kontaktart t ON b.BrieftypID=t.KontaktartID JOIN ansprechpartner p ON b.EmpfaengerID=p.AnspID JOIN kunden k ON k.KundenID=p.KundenID WHERE b.eAdresstyp=5 AND k.eTyp=1) a ORDER BY dateDatum DESC,BelegID DESC) b GROUP BY KundenID) " + internalAlias);
				if (!string.IsNullOrEmpty(Where))
				{
					sb.Append(" WHERE ");
					sb.Append(Where);
				}

				dbConn.nonquery(sb.ToString());
				return true;

			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message, "Query_KundenLetzterKontakt");
				return false;
			}
		}
	}
	#endregion

	#region TMP_Beleg_AN2AU
	/// <summary>
	/// Per customer, compares documents of one BelegTyp, collected in tmp_angebot, with documents
	/// of a second BelegTyp whose positions point back to them through
	/// VorgaengerArtikelPositionenID, giving counts, a ratio, and sums of price and Rohertrag.
	/// </summary>
	public sealed class TMPBelege_AN2AUTable : TmpTable
	{

		#region Columns

		public readonly TableColumn CountAN;
		public readonly TableColumn CountAU;
		public readonly TableColumn CountAUall;
		public readonly TableColumn fpRatio;
		public readonly TableColumn KundenID;
		public readonly TableColumn fpRohertragAN;
		public readonly TableColumn fpRohertragAU;
		public readonly TableColumn fpBelegPreisAN;
		public readonly TableColumn fpBelegPreisAU;
		public readonly TableColumn fpGesamtPreisAN;
		public readonly TableColumn fpGesamtPreisAU;
		public readonly TableColumn dateErstellungAN;
		public readonly TableColumn dateErstellungAU;
		#endregion

		/// <summary>
		/// Runs once for the type; the names put in l1 and l2 are the same fpBelegPreis and
		/// dateErstellung names that Create rewrites in the filters.
		/// </summary>
		static TMPBelege_AN2AUTable()
		{
			l1.Add("fpBelegPreisAU");
			l1.Add("fpBelegPreisAN");
			l2.Add("dateErstellungAU");
			l2.Add("dateErstellungAN");

			lExclude.Add("fpRatio");
			lExclude.Add("CountAN");
			lExclude.Add("CountAU");
			lExclude.Add("CountAUall");

			lExclude.Add("fpGesamtPreisAN");
			lExclude.Add("fpGesamtPreisAU");
			lExclude.Add("fpRohertragAN");
			lExclude.Add("fpRohertragAU");
		}

		public TMPBelege_AN2AUTable(string alias)
			: base("tmp_belege_an_au", alias)
		{
			CountAN = new TableColumn(this, "CountAN");
			CountAU = new TableColumn(this, "CountAU");
			CountAUall = new TableColumn(this, "CountAUall");
			fpRatio = new TableColumn(this, "fpRatio");
			KundenID = new TableColumn(this, "KundenID");
			fpRohertragAN = new TableColumn(this, "fpRohertragAN");
			fpRohertragAU = new TableColumn(this, "fpRohertragAU");

			fpBelegPreisAN = new TableColumn(this, "fpBelegPreisAN");
			fpBelegPreisAU = new TableColumn(this, "fpBelegPreisAU");

			fpGesamtPreisAN = new TableColumn(this, "fpGesamtPreisAN");
			fpGesamtPreisAU = new TableColumn(this, "fpGesamtPreisAU");

			dateErstellungAN = new TableColumn(this, "dateErstellungAN");
			dateErstellungAU = new TableColumn(this, "dateErstellungAU");

			// Adds the name of every public TableColumn field to fields, so the list follows the
			// declared columns without being kept by hand.
			foreach (System.Reflection.FieldInfo field in this.GetType().GetFields())
			{
				if (field.FieldType == typeof(TableColumn))
					fields.Add(field.Name);
			}

			primaryKey = KundenID;
			internalAlias = "b";
		}

		/// <summary>
		/// Where filters the first document set and Where2 the follow-up set; both are raw SQL
		/// written against alias b with this table's column names, and either may be null or empty.
		/// </summary>
		protected override bool Create(DB_Connection dbConn, string Where, string Where2)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(Where);
			// Filter names are mapped to real einkaufbeleg columns, for example
			// "b.fpBelegPreisAN>100" becomes "b.fpGesamtwert>100".
			sb.Replace("b.KundenID", "b.GeschaeftspartnerID");
			sb.Replace("b.fpBelegPreisAN", "b.fpGesamtwert");
			sb.Replace("b.dateErstellungAN", "b.dateErstellung");

			System.Text.StringBuilder sb2 = new System.Text.StringBuilder(Where2);
			// Where2 uses the b. prefix too, but it is aimed at the follow-up documents, which the
			// query aliases b2; there b is tmp_angebot, so b.KundenID is left as it is.
			sb2.Replace("b.fpBelegPreisAU", "b2.fpGesamtwert");
			sb2.Replace("b.dateErstellungAU", "b2.dateErstellung");

			// A trailing AND lets the filter sit right before the fixed condition, giving
			// "b.fpGesamtwert>100 AND b.BelegTyp=..."; with no filter the WHERE starts at the
			// fixed condition.
			if (sb.ToString().Trim() != "")
				sb.Append(" AND");
			if (sb2.ToString().Trim() != "")
				sb2.Append(" AND");

			try
			{
				dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_angebot");
				// Holds one row per position of the first BelegTyp, with keys on KundenID and
				// BestellungID for the later join and grouping.
				dbConn.nonquery("CREATE TEMPORARY TABLE tmp_angebot ( " +
					"KundenID INT NOT NULL DEFAULT 0" +
					", BestellungID INT NOT NULL DEFAULT 0" +
					", BestellungArtikelPositionenID INT NOT NULL DEFAULT 0" +
					", fpMenge DECIMAL(12,4) NOT NULL DEFAULT 0" +
					", ANNr INT NOT NULL DEFAULT 0" +
					", AUNr INT NOT NULL DEFAULT 0" +
					", fpGesamtPreis DECIMAL(12,4) NOT NULL DEFAULT 0" +
					", fpRohertrag DECIMAL(12,4) NOT NULL DEFAULT 0" +
					", KEY(KundenID),KEY(BestellungID))");
				// Only einkaufbeleg rows with the first BelegTyp value enter, and AUNr is 0
				// because these are the starting documents.
				dbConn.nonquery("INSERT INTO tmp_angebot SELECT " +
					"b.GeschaeftspartnerID AS KundenID" +
					",p.BestellungID" +
					",p.BestellungArtikelPositionenID" +
					",fpMenge" +
					",b.BelegNummer AS ANNr" +
					",0 AS AUNr" +
					",p.fpGesamtPreis" +
					",p.fpRohertrag" +
					" FROM bestellungartikelpositionen p JOIN einkaufbeleg b ON b.BelegID=p.BestellungID WHERE " + sb.ToString() +
					" b.BelegTyp=-2147483647");

				dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_auftrag");
				// LIKE copies the columns and keys of tmp_angebot, so the INSERT below fills the
				// same column order.
				dbConn.nonquery("CREATE TEMPORARY TABLE tmp_auftrag LIKE tmp_angebot");
				// A position qualifies when its VorgaengerArtikelPositionenID names a tmp_angebot
				// position, and its document has the second BelegTyp and the same customer;
				// grouping by document and article sums fpMenge, so split positions count as one.
				dbConn.nonquery("INSERT INTO tmp_auftrag SELECT " +
					"b2.GeschaeftspartnerID AS KundenID" +
					",p2.BestellungID" +
					",p2.BestellungArtikelPositionenID" +
					",SUM(p2.fpMenge) AS fpMenge" +
					",b.ANNr" +
					",b2.BelegNummer AS AUNr" +
					",p2.fpGesamtPreis" +
					",p2.fpRohertrag" +
					" FROM bestellungartikelpositionen p2 JOIN einkaufbeleg b2 ON b2.BelegID=p2.BestellungID" +
					" JOIN tmp_angebot b ON b.BestellungArtikelPositionenID=p2.VorgaengerArtikelPositionenID" +
					" WHERE " + sb2.ToString() +
					" b2.GeschaeftspartnerID=b.KundenID" +
					" AND b2.BelegTyp=-2147483646" +
					" GROUP BY " +
					"p2.BestellungID,p2.ArtikelID");


				dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS " + internalName);
				// Columns are listed in the order the INSERT below fills them by position.
				dbConn.nonquery("CREATE TEMPORARY TABLE " + internalName + " ( " +
					"KundenID INT NOT NULL DEFAULT 0" +
					", CountAN INT NOT NULL DEFAULT 0" +
					", CountAU INT NOT NULL DEFAULT 0" +
					", CountAUall INT NOT NULL DEFAULT 0" +
					", fpRatio DECIMAL(10,2) NOT NULL DEFAULT 0" +
					", fpGesamtPreisAN DECIMAL(12,4) NOT NULL DEFAULT 0" +
					", fpRohertragAN DECIMAL(12,4) NOT NULL DEFAULT 0" +
					", fpGesamtPreisAU DECIMAL(12,4) NOT NULL DEFAULT 0" +
					", fpRohertragAU DECIMAL(12,4) NOT NULL DEFAULT 0" +
					", KEY (KundenID)" +
					")");

				// Per customer, AN counts distinct starting documents, AU counts distinct
				// follow-up documents whose summed quantity is above zero, and CountAUall counts
				// every einkaufbeleg of the second BelegTyp regardless of the filters. fpRatio is
				// AU*100/AN rounded to two places, so AN 4 and AU 3 give 75.00, and 1E-20 keeps
				// the divisor above zero. Only customers in tmp_angebot appear, and LEFT JOIN with
				// IFNULL gives 0 for those without follow-ups.
				dbConn.nonquery("INSERT INTO " + internalName + " SELECT b.KundenID,b.AN,IFNULL(a.AU,0),IFNULL(z.CountAUall,0),ROUND((IFNULL(a.AU,0)*100 / (b.AN+1E-20)),2),b.GP,b.RE,IFNULL(a.GP,0),IFNULL(a.RE,0)" +
					" FROM " +
					" (SELECT COUNT(DISTINCT BestellungID) AS AN,KundenID,SUM(fpGesamtPreis) AS GP,SUM(fpRohertrag) AS RE FROM tmp_angebot GROUP BY KundenID) b " +
					" LEFT JOIN (SELECT IFNULL(COUNT(e.BelegID),0) AS CountAUall,e.GeschaeftspartnerID FROM einkaufbeleg e WHERE e.BelegTyp=-2147483646 GROUP BY GeschaeftspartnerID) z ON z.GeschaeftspartnerID=b.KundenID " +
					" LEFT JOIN (SELECT COUNT(DISTINCT BestellungID) AS AU,KundenID,SUM(fpGesamtPreis) AS GP,SUM(fpRohertrag) AS RE FROM tmp_auftrag WHERE fpMenge>0 GROUP BY KundenID) a ON a.KundenID=b.KundenID");
				return true;

			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message, "Query_Beleg_AN_AU");
				return false;
			}
			finally
			{
				// Temp-Tables wieder löschen
				try
				{
					// Runs after the return or the catch; errors here are swallowed, so they
					// cannot replace the method's result, and only the result table stays on the
					// connection.
					dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_angebot");
					dbConn.nonquery("DROP TEMPORARY TABLE IF EXISTS tmp_auftrag");
				}
				catch { }

			}
		}
	}
	#endregion

}

namespace BelegeModul
{
	// Nicht auf Datenbank speicherbar daher eigene Klasse
	public class PositionsEinzelObjektXML
	{
		/// <summary>
		/// The names come from the schema in upper case; the same strings build the DataTable in
		/// AddPositionsEinzelObjekt and read it in the constructor, so both sides match.
		/// </summary>
		public readonly static string TableName = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.TableName.ToUpper();
		public readonly static string ColName_BestellungArtikelObjektID = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.BestellungArtikelObjektID.ColumnName.ToUpper();
		public readonly static string ColName_BestellungArtikelPositionenID = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.BestellungArtikelPositionenID.ColumnName.ToUpper();
		public readonly static string ColName_VariantenID = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.VariantenID.ColumnName.ToUpper();
		public readonly static string ColName_aSerial = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.aSerial.ColumnName.ToUpper();
		public readonly static string ColName_aCharge = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.aCharge.ColumnName.ToUpper();
		public readonly static string ColName_aZeichnungsnummer = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.aZeichnungsnummer.ColumnName.ToUpper();
		public readonly static string ColName_aVersion = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.aVersion.ColumnName.ToUpper();
		public readonly static string ColName_aBezeichnung = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.aBezeichnung.ColumnName.ToUpper();
		public readonly static string ColName_aBemerkungen = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.aBemerkungen.ColumnName.ToUpper();
		public readonly static string ColName_dateHerstellung = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.dateHerstellung.ColumnName.ToUpper();
		public readonly static string ColName_dateVerfall = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.dateVerfall.ColumnName.ToUpper();
		public readonly static string ColName_dateEinkauf = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.dateEinkauf.ColumnName.ToUpper();
		public readonly static string ColName_fpEKP = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.fpEKP.ColumnName.ToUpper();
		public readonly static string ColName_fpMenge = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.fpMenge.ColumnName.ToUpper();
		public readonly static string ColName_LagerplatzID = Fenvito.Dal.Schema.Tables.Bestellungartikelobjekt.LagerplatzID.ColumnName.ToUpper();

		public int BestellungArtikelObjektID;
		public int BestellungArtikelPositionenID;
		public int VariantenID;
		public string aSerial = "";
		public string aCharge = "";
		public string aZeichnungsnummer = "";
		public string aVersion = "";
		public string aBezeichnung = "";
		public string aBemerkungen = "";
		public DateTime dateHerstellung = DateTime.MinValue;
		public DateTime dateVerfall = DateTime.MinValue;
		public DateTime dateEinkauf = DateTime.MinValue;
		public decimal fpEKP;
		public decimal fpVKP;
		public decimal fpMenge;
		public int LagerplatzID;

		/// <summary>
		/// Reads row index of dt and casts each value to the type AddPositionsEinzelObjekt stores,
		/// so DBNull or a different column type throws InvalidCastException. The dates are stored
		/// as strings and parsed back with Convert.ToDateTime, which uses the current culture.
		/// </summary>
		public PositionsEinzelObjektXML(System.Data.DataTable dt, int index)
		{
			BestellungArtikelObjektID = (int)dt.Rows[index][dt.Columns[ColName_BestellungArtikelObjektID]];
			BestellungArtikelPositionenID = (int)dt.Rows[index][dt.Columns[ColName_BestellungArtikelPositionenID]];
			VariantenID = (int)dt.Rows[index][dt.Columns[ColName_VariantenID]];
			aSerial = (string)dt.Rows[index][dt.Columns[ColName_aSerial]];
			aCharge = (string)dt.Rows[index][dt.Columns[ColName_aCharge]];
			aZeichnungsnummer = (string)dt.Rows[index][dt.Columns[ColName_aZeichnungsnummer]];
			aVersion = (string)dt.Rows[index][dt.Columns[ColName_aVersion]];
			aBezeichnung = (string)dt.Rows[index][dt.Columns[ColName_aBezeichnung]];
			aBemerkungen = (string)dt.Rows[index][dt.Columns[ColName_aBemerkungen]];
			dateHerstellung = Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateHerstellung]]);
			dateVerfall = Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateVerfall]]);
			dateEinkauf = Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateEinkauf]]);
			fpEKP = (decimal)dt.Rows[index][dt.Columns[ColName_fpEKP]];
			fpMenge = (decimal)dt.Rows[index][dt.Columns[ColName_fpMenge]];
			LagerplatzID = (int)dt.Rows[index][dt.Columns[ColName_LagerplatzID]];
		}
		/// <summary>
		/// Appends one row for obj to the table in ds and creates the table with its columns on the
		/// first call; the position and variant IDs come from the arguments, not from obj.
		/// </summary>
		public static void AddPositionsEinzelObjekt(System.Data.DataSet ds, PositionsEinzelObjekt obj, int bestellungArtikelPositionenID, int variantenID)
		{
			System.Data.DataTable dt;

			System.Data.DataColumn col_BestellungArtikelObjektID;
			System.Data.DataColumn col_BestellungArtikelPositionenID;
			System.Data.DataColumn col_VariantenID;
			System.Data.DataColumn col_aSerial;
			System.Data.DataColumn col_aCharge;
			System.Data.DataColumn col_aZeichnungsnummer;
			System.Data.DataColumn col_aVersion;
			System.Data.DataColumn col_aBezeichnung;
			System.Data.DataColumn col_aBemerkungen;
			System.Data.DataColumn col_dateHerstellung;
			System.Data.DataColumn col_dateVerfall;
			System.Data.DataColumn col_dateEinkauf;
			System.Data.DataColumn col_fpEKP;
			System.Data.DataColumn col_fpMenge;
			System.Data.DataColumn col_LagerplatzID;

			// An existing table is reused, with its columns looked up by name, so it must hold all
			// fifteen; a missing one yields a null DataColumn, and setting the row value then
			// throws.
			if (ds.Tables.Contains(TableName))
			{
				// Tabelle bereits vorhanden
				dt = ds.Tables[TableName];

				col_BestellungArtikelObjektID = dt.Columns[ColName_BestellungArtikelObjektID];
				col_BestellungArtikelPositionenID = dt.Columns[ColName_BestellungArtikelPositionenID];
				col_VariantenID = dt.Columns[ColName_VariantenID];
				col_aSerial = dt.Columns[ColName_aSerial];
				col_aCharge = dt.Columns[ColName_aCharge];
				col_aZeichnungsnummer = dt.Columns[ColName_aZeichnungsnummer];
				col_aVersion = dt.Columns[ColName_aVersion];
				col_aBezeichnung = dt.Columns[ColName_aBezeichnung];
				col_aBemerkungen = dt.Columns[ColName_aBemerkungen];
				col_dateHerstellung = dt.Columns[ColName_dateHerstellung];
				col_dateVerfall = dt.Columns[ColName_dateVerfall];
				col_dateEinkauf = dt.Columns[ColName_dateEinkauf];
				col_fpEKP = dt.Columns[ColName_fpEKP];
				col_fpMenge = dt.Columns[ColName_fpMenge];
				col_LagerplatzID = dt.Columns[ColName_LagerplatzID];
			}
			else
			{
				dt = new System.Data.DataTable(TableName);

				col_BestellungArtikelObjektID = dt.Columns.Add(ColName_BestellungArtikelObjektID, typeof(int));
				col_BestellungArtikelPositionenID = dt.Columns.Add(ColName_BestellungArtikelPositionenID, typeof(int));
				col_VariantenID = dt.Columns.Add(ColName_VariantenID, typeof(int));
				col_aSerial = dt.Columns.Add(ColName_aSerial, typeof(string));
				col_aCharge = dt.Columns.Add(ColName_aCharge, typeof(string));
				col_aZeichnungsnummer = dt.Columns.Add(ColName_aZeichnungsnummer, typeof(string));
				col_aVersion = dt.Columns.Add(ColName_aVersion, typeof(string));
				col_aBezeichnung = dt.Columns.Add(ColName_aBezeichnung, typeof(string));
				col_aBemerkungen = dt.Columns.Add(ColName_aBemerkungen, typeof(string));
				// The date columns are typed string, which matches the string casts in the
				// constructor.
				col_dateHerstellung = dt.Columns.Add(ColName_dateHerstellung, typeof(string));
				col_dateVerfall = dt.Columns.Add(ColName_dateVerfall, typeof(string));
				col_dateEinkauf = dt.Columns.Add(ColName_dateEinkauf, typeof(string));
				col_fpEKP = dt.Columns.Add(ColName_fpEKP, typeof(decimal));
				col_fpMenge = dt.Columns.Add(ColName_fpMenge, typeof(decimal));
				col_LagerplatzID = dt.Columns.Add(ColName_LagerplatzID, typeof(int));

				// The table joins ds only after its columns exist, so the next call finds it
				// through Contains and reuses it.
				ds.Tables.Add(dt);
			}

			System.Data.DataRow row_e = dt.NewRow();
			row_e[col_BestellungArtikelObjektID] = obj.BestellungArtikelObjektID;
			row_e[col_BestellungArtikelPositionenID] = bestellungArtikelPositionenID;
			row_e[col_VariantenID] = variantenID;
			row_e[col_aSerial] = obj.Serial;
			row_e[col_aCharge] = obj.Charge;
			row_e[col_aZeichnungsnummer] = obj.Zeichnungsnummer;
			row_e[col_aVersion] = obj.Version;
			row_e[col_aBezeichnung] = obj.Bezeichnung;
			row_e[col_aBemerkungen] = obj.Bemerkungen;
			// A missing date is written as DateTime.MinValue, and a set date loses its time of day
			// through .Date.
			row_e[col_dateHerstellung] = obj.HerstellungsDatum == null ? DatabaseLibrary.DbTools.DateTimeToDBValue(System.DateTime.MinValue) : DatabaseLibrary.DbTools.DateTimeToDBValue(obj.HerstellungsDatum.Date);
			row_e[col_dateVerfall] = obj.VerfallsDatum == null ? DatabaseLibrary.DbTools.DateTimeToDBValue(DateTime.MinValue) : DatabaseLibrary.DbTools.DateTimeToDBValue(obj.VerfallsDatum.Date); ;
			row_e[col_dateEinkauf] = obj.EinkaufsDatum == null ? DatabaseLibrary.DbTools.DateTimeToDBValue(DateTime.MinValue) : DatabaseLibrary.DbTools.DateTimeToDBValue(obj.EinkaufsDatum.Date); ;
			row_e[col_fpEKP] = obj.EKP;
			row_e[col_fpMenge] = obj.Menge;
			// A null Lagerplatz is stored as 0, not as DBNull, so the constructor's int cast still
			// works.
			row_e[col_LagerplatzID] = obj.Lagerplatz == null ? 0 : obj.Lagerplatz.ID;

			dt.Rows.Add(row_e);
		}
	}
}
