/*
 * Builds the rows of a deployment plan for one kind of resource and returns them grouped per
 * resource. AbfrageBeginnen composes one SQL query for the chosen kind: workplaces, staff,
 * temporary staff, the union of both as Arbeitskräfte, or machines. The query joins each
 * resource's shift-model history sets to the model's week structure and the shift calendar, every
 * row becomes an EinsatzplanungObj, and the ordered rows are cut into one inner ArrayList per run
 * of equal resource ID. A second pass condenses each list into an EinsatzHilfsObj with one
 * SchichtModellHistorySet descriptor per run of equal history set and the resource's absences from
 * AbwesenheitLaden, and stores those in ArrHilfsEinsatzObj. CreateFarbe and the SetAuftragColor
 * overloads read and store a history set's display colour, and werkbereicheausgeben turns an area
 * into an SQL IN list.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Data;
using System.Text;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Drawing;
using CallaTia;
using System.Windows.Forms;
using DatabaseLibrary.JSON;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Betriebskalender.EinsatzPlanung
{
	/// <summary>
	/// The ILockableDatensatz members give fixed answers or do nothing, except IsNew and Modified,
	/// which keep per-instance flags. The real work is the query in AbfrageBeginnen, whose second
	/// result is kept in arrHilfsEinsatzObj between calls, so ArrHilfsEinsatzObj has to be read
	/// after that call.
	/// </summary>
	public class EinsatzplanungListe : ILockableDatensatz
	{

		/// <summary>
		/// These translated labels are what the Art parameter is compared against with string
		/// equality, so a caller has to pass one of these fields or an identical string. They are
		/// translated once, when the type is first used. An Art that matches none of them leaves
		/// the query text empty, and that empty text is still handed to the reader.
		/// </summary>
		public static string Arbeitskräfte = Sprachtools.Translate("Arbeitskräfte");
        public static string Arbeitsplaetze = Sprachtools.Translate("Arbeitsplätze");
		public static string Fremdpersonal = Sprachtools.Translate("Fremdpersonal");
		public static string Maschinen = Sprachtools.Translate("Maschinen");
		public static string Mitarbeiter = Sprachtools.Translate("Mitarbeiter");

		/// <summary>
		/// Taken from User.Current when the object is built. The query code below still goes to
		/// User.Current.Datenbankverbindung directly for today's date, and so do the colour
		/// lookups.
		/// </summary>
		private User user;
		private DB_Connection dbConn;
		/// <summary>
		/// Changed only through the IsNew setter. Nothing in this class reads it.
		/// </summary>
		private bool isnew;
		/// <summary>
		/// Set to true by SetModified and not reset anywhere in this class, so Modified stays true
		/// once SetModified has been called.
		/// </summary>
		private bool modified;
		/// <summary>
		/// Holds one EinsatzHilfsObj per resource run from the last AbfrageBeginnen call. That
		/// method builds a new list and assigns it at the end, so a reference taken earlier from
		/// the property keeps showing the previous results.
		/// </summary>
		private ArrayList arrHilfsEinsatzObj = new ArrayList();

		/// <summary>
		/// Selects which absence sources AbwesenheitLaden reads. Arbeitsplatz has no case there, so
		/// workplaces get an empty absence list.
		/// </summary>
		private enum RessourcenTyp
		{
			Personal,
			Maschine,
			Arbeitsplatz,
			Arbeitskraft,
			Fremdpersonal
		};


        /// <summary>
        /// Binds the instance to the user and database connection that are current when it is
        /// constructed.
        /// </summary>
        public EinsatzplanungListe()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
		}

		/// <summary>
		/// Filled as a side result of AbfrageBeginnen. Each non-empty inner list of the returned
		/// ArrayList has one entry here, in the same order.
		/// </summary>
		public ArrayList ArrHilfsEinsatzObj
		{
			get { return arrHilfsEinsatzObj; }
			set { this.arrHilfsEinsatzObj = value; }
		}

		/// <summary>
		/// Deleted, Editiermodus and QueryEditmode answer true, and ID answers 0, whatever state
		/// the instance is in.
		/// </summary>
		public bool Deleted
		{
			get
			{
				return true;
			}
		}
		public bool Editiermodus
		{
			get
			{
				return true;
			}
		}

		public bool IsNew
		{
			get
			{
				return isnew;
			}
			set
			{
				isnew = value;
			}
		}
		public bool Modified
		{
			get
			{
				return modified;
			}
		}

		public int ID
		{
			get
			{
				return 0;
			}
		}
		/// <summary>
		/// This abbreviation goes into SchichtBezeichnung in place of the shift's first letter when
		/// a row's SchichtID is 1.
		/// </summary>
		private const char standardSchichtBezeichnung = '0';

        /// <summary>
        /// Abfragen und Darstellen der Daten zum Einsatzplan
        /// </summary>
        /// <param name="Search">Suchstring zur Filterung der Daten</param>
        /// <param name="Art">Der Typ des Anfordernden aus dem einsatzplanung.cs also Personal, Arbeitsplatz oder Maschine</param>
        /// <param name="StrukturTypID">Wenn trigerfile Maschine aufruft, dann kann Man samit auf eine bestimmte Maschinenart filtern</param>
        /// <param name="OrderArt">Ascending oder Descending Reihenfolge der Ressourcen per Bezeichnung</param>
        /// <param name="Werkbereichid">ID für Werkbereich zum Filtern</param>
        /// <param name="Werkbereichgruppierung">Mit oder ohne Gruppierung der Daten nach Werkbereich</param>
        /// <param name="Schichtmodellgruppierung">Mit oder ohne Gruppierung der Daten nach Schichtmodell</param>
        public ArrayList AbfrageBeginnen(string Search, string Art, int StrukturTypID, string OrderArt, int Werkbereichid, bool Werkbereichgruppierung, bool Schichtmodellgruppierung)
		{
			// retVal becomes a list of lists. Each inner ArrayList holds the EinsatzplanungObj
			// rows of one resource in query order, one row per ModellAufbau entry of each of its
			// current shift-model history sets.
			ArrayList retVal = new ArrayList();
			// Holds the rows of the resource currently being read. The list is closed into retVal
			// when a row with another ID arrives.
			ArrayList arrAEinsatzObj = new ArrayList();
			// Collects the EinsatzHilfsObj items built in the second pass and becomes
			// arrHilfsEinsatzObj at the end.
			ArrayList tmpTag = new ArrayList();
            // Reused across the second pass: it is filled row by row for one group, then added to
            // tmpTag and replaced by a fresh instance.
            EinsatzHilfsObj einsatzhilfsobj = new EinsatzHilfsObj();
            ArrayList arrTmpZeitraum = new ArrayList();

			// Week number at which the current history set's start shift first appears. It is
			// reset to 0 at every new group and every new history set.
			int woNummerBegin=0;

			string MysqlWhereBedingung="";
			StringBuilder mysqlSelectPart= new StringBuilder();
			StringBuilder mysqlOrderby = new StringBuilder();
			string mysqlEinsatzLicense = "";
			// Current run key, kept separately for staff IDs and temporary-worker IDs because in
			// the Arbeitskräfte union both tables can deliver the same number. A row continues the
			// run only while its ID equals the key of its own kind.
			int tmpEqualsPersID = 0;
            int tmpEqualsLeiharbPersID = 0;
			// Stays false until the first row has seeded the run key, so the first row joins the
			// initial empty run instead of closing it.
			bool startlistenaufbau = false;

			string werkbereichstrid = "";

			// Without an EINSATZPLANUNGENABLE licence, the Arbeitskräfte query also joins
			// Ressourcenheader and selects its estatus as resstatus. Rows with resstatus 2 are
			// then marked Gesperrt.
			bool isLicenced = Lizenzen.GetLicenseCount(LizenzTyp.EINSATZPLANUNGENABLE) > 0;
			// Column list shared by all five queries: start, end and working-day flag for days 1
			// to 7 of BetriebsKal2, the Betriebskalender row that each ModellAufbau entry points
			// to. The reader later asks for these as 1_VON, 1_BIS, 1_ARBEITSTAG and so on. The
			// text ends with a comma, so another column must follow, here SchichtModell.WoAnzahl.
			string tmpEinsatzVonBIS = " BetriebsKal2.1_VON, "
						+ "BetriebsKal2.1_BIS, "
						+ "BetriebsKal2.2_VON, "
						+ "BetriebsKal2.2_BIS, "
						+ "BetriebsKal2.3_VON, "
						+ "BetriebsKal2.3_BIS, "
						+ "BetriebsKal2.4_VON, "
						+ "BetriebsKal2.4_BIS, "
						+ "BetriebsKal2.5_VON, "
						+ "BetriebsKal2.5_BIS, "
						+ "BetriebsKal2.6_VON, "
						+ "BetriebsKal2.6_BIS, "
						+ "BetriebsKal2.7_VON, "
						+ "BetriebsKal2.7_BIS, "
						+ "BetriebsKal2.1_ARBEITSTAG, "
						+ "BetriebsKal2.2_ARBEITSTAG, "
						+ "BetriebsKal2.3_ARBEITSTAG, "
						+ "BetriebsKal2.4_ARBEITSTAG, "
						+ "BetriebsKal2.5_ARBEITSTAG, "
						+ "BetriebsKal2.6_ARBEITSTAG, "
						+ "BetriebsKal2.7_ARBEITSTAG, ";

			// werkbereicheausgeben returns a parenthesised ID list such as (4,7,9), which the
			// branches place directly after IN. With Werkbereichid 0, no area filter is added and
			// this string stays empty.
			if (Werkbereichid != 0)
			{
				//holt die aktuell zu filternde werkbereichstruktur raus
				werkbereichstrid = werkbereicheausgeben(Werkbereichid);
			}

			string mysqlAbfrage = "";
//          das Select muss ich wegen den unterschiedlichen Vergleichen aufspalten

            if (Art == Arbeitsplaetze)
            {
                // Workplace query: a workplace reaches its history sets directly through
                // ArbeitsplatzID. Staff and temporary workers that share the history set's
                // SchichtModellSetID are joined in, and their names are read per row further down.
                // Each ModellAufbau entry of the model yields one row.
                mysqlSelectPart
                    .Append("SELECT ")
                    .Append("Arbeitsplaetze.ArbeitsplatzID as ID, ")
                    .Append("Arbeitsplaetze.Nummer, ")
                    .Append("Arbeitsplaetze.aBezeichnung, ")

                    .Append("SchichtModellHistorySet.Eintrittsdatum, ")
                    .Append("SchichtModellHistorySet.Austrittsdatum, ")
                    .Append("SchichtModellHistorySet.SchichtModellSetID, ")
                    .Append("SchichtModellHistorySet.SchichtModellHistorySetID, ")
                    .Append("SchichtModellHistorySet.Color, ")
                    .Append("SchichtModell.aBezeichnung, SchichtModell.aBezeichnung AS Modellbezeichnung, ")
                    .Append("SchichtModell.SchichtModellID, ")
                    .Append("ModellAufbau.SchichtID, ")

                    .Append("Personal.avname AS pVName, Personal.aname AS pName, ")
                    .Append("Leiharbeiter.avname AS lVName,Leiharbeiter.aname As lName, ")
                    .Append("BetriebsKal2.arbeitfeiertag, ")
                    .Append("ModellAufbau.WochenNummer as WoNummer, ")
                    .Append("ModellAufbau.WochenTag as WoTag, ")
                    .Append("SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, ")
                    .Append(tmpEinsatzVonBIS)
                    .Append("SchichtModell.WoAnzahl ")
                    .Append(Werkbereichgruppierung? ",bereiche.aBez AS bereichbezeichnung": "")
                    .Append(" FROM Arbeitsplaetze ")
                    .Append(" LEFT JOIN SchichtModellHistorySet ON Arbeitsplaetze.ArbeitsplatzID =  SchichtModellHistorySet.ArbeitsplatzID ")
                    .Append(" LEFT JOIN Betriebskalender BetriebsKal1 ON   BetriebsKal1.BetriebskalendarID = SchichtModellHistorySet.AnfangsschichtID ")
                    .Append(" LEFT JOIN  SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID ")
                    .Append(" LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID ")
                    .Append(" LEFT JOIN Betriebskalender BetriebsKal2 ON   BetriebsKal2.BetriebskalendarID = ModellAufbau.SchichtID ")
                    .Append(" LEFT JOIN Personal ON Personal.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID ")
                    .Append(" LEFT JOIN Leiharbeiter ON Leiharbeiter.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID ");
                // bereiche is joined only when its columns are used, either for the area filter or
                // for the bereichbezeichnung column selected when grouping by area.
                if (Werkbereichid != 0 || Werkbereichgruppierung)
                {
                    mysqlSelectPart.Append(" LEFT JOIN bereiche ON arbeitsplaetze.BereicheID = bereiche.BereicheID ");
                }
                // The first condition makes the LEFT JOIN to SchichtModell require a matching
                // history set. The date test keeps history sets that are open or that end today or
                // later, with today taken from the database connection. The text ends in AND, so
                // the search condition from SucheToolkit.GetSuchString, appended after it, has to
                // complete the WHERE clause.
                mysqlSelectPart.Append(" WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID AND ")
                    .Append(" (SchichtModellHistorySet.Austrittsdatum IS NULL OR SchichtModellHistorySet.Austrittsdatum >= ")
                    .Append(DbTools.DateToDBValue( User.Current.Datenbankverbindung.GetDateTime().Date )) // heute
                    .Append(") AND ");

                // Restricts the rows to the chosen area and every area nested inside it.
                if (Werkbereichid != 0)
                {
                    mysqlSelectPart.Append(" bereiche.werkbereichid IN ").Append(werkbereichstrid).Append(" AND ");
                }

                // Exactly one of the three ORDER BY variants applies, for "", "asc" or "desc". Any
                // other value leaves mysqlOrderby empty, and the query then has no ORDER BY. In
                // every variant the grouping columns come first, and the resource key comes before
                // history entry date, week number and week day. This keeps one resource's rows
                // consecutive, which the run splitting in the reader loop depends on.
                if (OrderArt == "")
                {
                    mysqlOrderby.Append(" ORDER BY ")
                        .Append(Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : "")
                        .Append(Werkbereichgruppierung ? "bereiche.bereicheID," : "")
                        .Append("Arbeitsplaetze.Nummer, ")
                        .Append(" SchichtModellHistorySet.Eintrittsdatum, ")
                        .Append(" ModellAufbau.WochenNummer, ")
                        .Append(" ModellAufbau.WochenTag ");
                }
                // Sorting by name alone would let two workplaces with the same name interleave.
                // ArbeitsplatzID right after the name keeps each workplace's rows together.
                if (OrderArt == "asc")
                {
                    mysqlOrderby.Append(" ORDER BY ")
                        .Append(Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : "")
                        .Append(Werkbereichgruppierung ? "bereiche.bereicheID," : "")
                        .Append("Arbeitsplaetze.aBezeichnung, ")
                        .Append(" Arbeitsplaetze.ArbeitsplatzID, ")

                        .Append(" SchichtModellHistorySet.Eintrittsdatum, ")
                        .Append(" ModellAufbau.WochenNummer, ")
                        .Append(" ModellAufbau.WochenTag ");

                }
                // Same key sequence as "asc", with only the name column descending. The ID and
                // schedule columns stay ascending.
                if (OrderArt == "desc")
                {
                    mysqlOrderby.Append(" ORDER BY "
                            + (Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : ""))
                        .Append((Werkbereichgruppierung? "bereiche.bereicheID,":"")
                            + "Arbeitsplaetze.aBezeichnung desc, ")
                            .Append(" Arbeitsplaetze.ArbeitsplatzID, ")

                        .Append(" SchichtModellHistorySet.Eintrittsdatum, ")
                        .Append(" ModellAufbau.WochenNummer, ")
                        .Append(" ModellAufbau.WochenTag ");
                }

                //lade die Abwesenheiten
                arrTmpZeitraum = AbwesenheitLaden(RessourcenTyp.Arbeitsplatz);

                // Free-text search over the workplace description.
                MysqlWhereBedingung += SucheToolkit.GetSuchString(new string[] { "Arbeitsplaetze.aBezeichnung" }, Search);

                // Final text: SELECT with joins and WHERE up to the trailing AND, then the search
                // condition, then ORDER BY.
                mysqlAbfrage = string.Format("{0}{1}{2}", mysqlSelectPart.ToString(), MysqlWhereBedingung, mysqlOrderby.ToString());
            }
            else if (Art == Mitarbeiter)
            {
                // Staff query: the person's own entry and exit dates come back as
                // RessEintrittsdatum and RessAustrittsdatum. BetriebsKal2.aBezeichnung comes back
                // as SchichtART and supplies the shift name that the abbreviation and tooltip are
                // built from.
                mysqlSelectPart
                .Append("SELECT ")
                .Append("Personal.PersID as ID, ")
            .Append("Personal.avname, ")
                .Append("Personal.aname, ")
                .Append("Personal.dateEintritt as RessEintrittsdatum, ")
                .Append("Personal.dateAustritt as RessAustrittsdatum, ")
            .Append("Personal.SchichtModellSetID, ")
            .Append("SchichtModellHistorySet.SchichtModellHistorySetID, ")
            .Append("SchichtModellHistorySet.Color, ")
            .Append("SchichtModell.aBezeichnung, SchichtModell.aBezeichnung AS Modellbezeichnung, ")
            .Append("SchichtModell.SchichtModellID, ")
                .Append("ModellAufbau.SchichtID, ")
                .Append("BetriebsKal2.aBezeichnung as SchichtART, ")
                .Append("BetriebsKal2.arbeitfeiertag, ")
                .Append("ModellAufbau.WochenNummer as WoNummer, ")
                .Append("ModellAufbau.WochenTag as WoTag, ")

                .Append("SchichtModellHistorySet.Eintrittsdatum, ")
                .Append("SchichtModellHistorySet.Austrittsdatum, ")
                .Append("SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, ")
                .Append(tmpEinsatzVonBIS)
            .Append("SchichtModell.WoAnzahl ")
            .Append(Werkbereichgruppierung ? ",bereiche.aBez AS bereichbezeichnung" : "")
            .Append(" FROM Personal ")
            .Append(" LEFT JOIN SchichtModellHistorySet ON Personal.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID ")
            .Append(" LEFT JOIN Betriebskalender BetriebsKal1 ON   BetriebsKal1.BetriebskalendarID = SchichtModellHistorySet.AnfangsschichtID ")
            .Append(" LEFT JOIN  SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID ")
            .Append(" LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID ")
                .Append(" LEFT JOIN Betriebskalender BetriebsKal2 ON   BetriebsKal2.BetriebskalendarID = ModellAufbau.SchichtID ");
                if (Werkbereichid != 0 || Werkbereichgruppierung)
                {
                    mysqlSelectPart.Append(" LEFT JOIN bereiche ON Personal.BereichID = bereiche.BereicheID ");
                }
                // Besides the history-set conditions, a staff row needs PersID above 1, the
                // still-active flag set and the applicant flag cleared.
                mysqlSelectPart.Append(" WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID ")
                    .Append(" AND (SchichtModellHistorySet.Austrittsdatum IS NULL OR SchichtModellHistorySet.Austrittsdatum >= ")
                    .Append(DbTools.DateToDBValue( User.Current.Datenbankverbindung.GetDateTime().Date )) // heute
                    .Append(") ").Append(" AND Personal.PersID > ").Append(1)
                    .Append(" AND Personal.bMitarbeiternochaktiv = 1 AND Personal.bBewerber = 0 AND ");

                if (Werkbereichid != 0)
                {
                    mysqlSelectPart.Append(" bereiche.werkbereichid IN ").Append(werkbereichstrid).Append(" AND ");
                }

                // An empty OrderArt falls back to PersID order.
                if (OrderArt == "")
                {
                    mysqlOrderby.Append(" ORDER BY ")
                        .Append(Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : "")
                        .Append(Werkbereichgruppierung ? "bereiche.bereicheID," : "")
                        .Append("Personal.persID, ")
                .Append(" SchichtModellHistorySet.Eintrittsdatum, ")
                .Append(" ModellAufbau.WochenNummer, ")
                .Append(" ModellAufbau.WochenTag ");
                }
                // Name order sorts by first name followed by surname. PersID breaks ties, so two
                // people with the same name keep separate runs.
                if (OrderArt == "asc")
                {
                    mysqlOrderby.Append(" ORDER BY ")
                        .Append(Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : "")
                        .Append(Werkbereichgruppierung ? "bereiche.bereicheID," : "")
                        .Append("CONCAT(Personal.avname,Personal.aname), ")
                .Append(" Personal.persID, ")

                .Append(" SchichtModellHistorySet.Eintrittsdatum, ")
                .Append(" ModellAufbau.WochenNummer, ")
                .Append(" ModellAufbau.WochenTag ");

                }
                if (OrderArt == "desc")
                {
                    mysqlOrderby.Append(" ORDER BY ")
                        .Append(Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : "")
                        .Append(Werkbereichgruppierung ? "bereiche.bereicheID," : "")
                        .Append("CONCAT(Personal.avname,Personal.aname) desc, ")
                .Append(" Personal.persID, ")

                .Append(" SchichtModellHistorySet.Eintrittsdatum, ")
                .Append(" ModellAufbau.WochenNummer, ")
                .Append(" ModellAufbau.WochenTag ");
                }

                //lade die Abwesenheiten
                arrTmpZeitraum = AbwesenheitLaden(RessourcenTyp.Personal);

                // The search runs over first and last name.
                MysqlWhereBedingung += SucheToolkit.GetSuchString(new string[] { "aVName", "aName" }, Search);

                mysqlAbfrage = string.Format("{0}{1}{2}", mysqlSelectPart.ToString(), MysqlWhereBedingung, mysqlOrderby.ToString());
            }
            else if (Art == Fremdpersonal)
            {
                // Temporary-staff query, built like the staff query but from leiharbeiter and
                // keyed by LeihArbID.
                mysqlSelectPart
                .Append("SELECT ")
                .Append("leiharbeiter.LeihArbID as ID, ")
            .Append("leiharbeiter.aVName, ")
                .Append("leiharbeiter.aName, ")
                .Append("leiharbeiter.dateEintritt as RessEintrittsdatum, ")
                .Append("leiharbeiter.dateAustritt as RessAustrittsdatum, ")
            .Append("leiharbeiter.SchichtModellSetID, ")
            .Append("SchichtModellHistorySet.SchichtModellHistorySetID, ")
            .Append("SchichtModellHistorySet.Color, ")
            .Append("SchichtModell.aBezeichnung, SchichtModell.aBezeichnung AS Modellbezeichnung, ")
            .Append("SchichtModell.SchichtModellID, ")
                .Append("ModellAufbau.SchichtID, ")
                .Append("BetriebsKal2.aBezeichnung as SchichtART, ")
                .Append("BetriebsKal2.arbeitfeiertag, ")
                .Append("ModellAufbau.WochenNummer as WoNummer, ")
                .Append("ModellAufbau.WochenTag as WoTag, ")

                .Append("SchichtModellHistorySet.Eintrittsdatum, ")
                .Append("SchichtModellHistorySet.Austrittsdatum, ")
                .Append("SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, ")
            .Append(tmpEinsatzVonBIS)
            .Append("SchichtModell.WoAnzahl ")
            .Append(Werkbereichgruppierung? ",bereiche.aBez AS bereichbezeichnung": "")
            .Append(" FROM leiharbeiter ")
            .Append(" LEFT JOIN SchichtModellHistorySet ON leiharbeiter.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID ")
            .Append(" LEFT JOIN Betriebskalender BetriebsKal1 ON   BetriebsKal1.BetriebskalendarID = SchichtModellHistorySet.AnfangsschichtID ")
            .Append(" LEFT JOIN  SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID ")
            .Append(" LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID ")
                .Append(" LEFT JOIN Betriebskalender BetriebsKal2 ON   BetriebsKal2.BetriebskalendarID = ModellAufbau.SchichtID ");
                if (Werkbereichid != 0 || Werkbereichgruppierung)
                {
                    mysqlSelectPart.Append(" LEFT JOIN bereiche ON leiharbeiter.BereichID = bereiche.BereicheID ");
                }
                // A temporary worker needs LeihArbID above 1 and bNochaktiv set.
                mysqlSelectPart.Append(" WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID ")
                    .Append(" AND (SchichtModellHistorySet.Austrittsdatum IS NULL OR SchichtModellHistorySet.Austrittsdatum >= ")
                    .Append(DbTools.DateToDBValue( User.Current.Datenbankverbindung.GetDateTime().Date )) // heute
                    .Append(") ").Append(" AND leiharbeiter.LeihArbID > ").Append(1)
                    .Append(" AND leiharbeiter.bNochaktiv = 1 AND ");

                if (Werkbereichid != 0)
                {
                    mysqlSelectPart.Append(" bereiche.werkbereichid IN ").Append(werkbereichstrid).Append(" AND ");
                }

                // ID here is the select-list alias of leiharbeiter.LeihArbID.
                if (OrderArt == "")
                {
                    mysqlOrderby.Append(" ORDER BY ")
                        .Append(Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : "")
                        .Append(Werkbereichgruppierung ? "bereiche.bereicheID," : "")
                        .Append("ID, ")
                .Append(" SchichtModellHistorySet.Eintrittsdatum, ")
                .Append(" ModellAufbau.WochenNummer, ")
                .Append(" ModellAufbau.WochenTag ");
                }
                if (OrderArt == "asc")
                {
                    mysqlOrderby.Append(" ORDER BY ")
                        .Append(Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : "")
                        .Append(Werkbereichgruppierung ? "bereiche.bereicheID," : "")
                        .Append("CONCAT(leiharbeiter.aVName,leiharbeiter.aName), ")
                .Append(" ID, ")

                .Append(" SchichtModellHistorySet.Eintrittsdatum, ")
                .Append(" ModellAufbau.WochenNummer, ")
                .Append(" ModellAufbau.WochenTag ");

                }
                if (OrderArt == "desc")
                {
                    mysqlOrderby.Append(" ORDER BY ")
                        .Append(Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : "")
                        .Append(Werkbereichgruppierung ? "bereiche.bereicheID," : "")
                        .Append("CONCAT(leiharbeiter.aVName,leiharbeiter.aName) desc, ")
                .Append(" ID, ")

                .Append(" SchichtModellHistorySet.Eintrittsdatum, ")
                .Append(" ModellAufbau.WochenNummer, ")
                .Append(" ModellAufbau.WochenTag ");
                }

                //lade die Abwesenheiten
                arrTmpZeitraum = AbwesenheitLaden(RessourcenTyp.Fremdpersonal);

                MysqlWhereBedingung += SucheToolkit.GetSuchString(new string[] { "aVName", "aName" }, Search);

                mysqlAbfrage = string.Format("{0}{1}{2}", mysqlSelectPart.ToString(), MysqlWhereBedingung, mysqlOrderby.ToString());
            }
            else if (Art == Arbeitskräfte)
            {
                // Arbeitskräfte combines the staff and temporary workers listed in arbeitskraft
                // into one UNION of two parenthesised SELECTs. The constant IstFremdarbeiter
                // column, 0 for staff and 1 for temporary workers, tells the rows apart later.
                // Both halves add the same optional columns under the same conditions, so their
                // column lists stay equal in number and order, as UNION requires.
                string tmpMysql1="";
                string tmpMysqlOr="";
                string tmpMysql2="";
                string tmpMysqlWhereBedingung1="";
                string tmpMysqlWhereBedingung2="";
                string tmpOrderBy="";

                // The aliases SModellID, WID, Arbeitskraftname and EDatum exist for the ORDER BY
                // after the UNION, which sorts the combined result by output column names.
                // Arbeitskraftname is selected only when OrderArt is not empty, which covers the
                // cases whose ORDER BY uses it.
                tmpMysql1 = "(SELECT "+
                    "0 AS IstFremdarbeiter, " +
                    "Personal.PersID as ID, " +
                "Personal.avname, " +
                "Personal.aname, " +
                "Personal.dateEintritt as RessEintrittsdatum, " +
                "Personal.dateAustritt as RessAustrittsdatum, " +
                "Personal.SchichtModellSetID, " +
                "SchichtModellHistorySet.SchichtModellHistorySetID, " +
                "SchichtModellHistorySet.Color, " +
                "SchichtModell.aBezeichnung, SchichtModell.aBezeichnung AS Modellbezeichnung, " +
                "SchichtModell.SchichtModellID, " +
                "ModellAufbau.SchichtID, " +
                "BetriebsKal2.aBezeichnung as SchichtART, " +
                "BetriebsKal2.arbeitfeiertag, " +
                "ModellAufbau.WochenNummer as WoNummer, " +
                "ModellAufbau.WochenTag as WoTag, " +

                "SchichtModellHistorySet.Eintrittsdatum, " +
                "SchichtModellHistorySet.Austrittsdatum, " +
                "SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, " +
                (!isLicenced? "Ressourcenheader.estatus as resstatus, " : "") +
                tmpEinsatzVonBIS +
                "SchichtModell.WoAnzahl " + (Werkbereichgruppierung ? ",bereiche.aBez AS bereichbezeichnung" : "") +
                (Schichtmodellgruppierung ? ", SchichtModell.SchichtModellID AS SModellID" : "") +
                (Werkbereichgruppierung ? ", werkbereich.werkbereichid AS WID" : "") +
                (!string.IsNullOrEmpty(OrderArt) ? ", CONCAT(Personal.avname,Personal.aname) AS Arbeitskraftname" : "") + ", "  +
                	"SchichtModellHistorySet.Eintrittsdatum AS EDatum" +
                	" FROM Personal " +
                " JOIN arbeitskraft ON arbeitskraft.PersID = Personal.PersID " +
                " LEFT JOIN SchichtModellHistorySet ON Personal.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID " +
                " LEFT JOIN Betriebskalender BetriebsKal1 ON   BetriebsKal1.BetriebskalendarID = SchichtModellHistorySet.AnfangsschichtID " +
                " LEFT JOIN  SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " +
                " LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID " +
                " LEFT JOIN Betriebskalender BetriebsKal2 ON   BetriebsKal2.BetriebskalendarID = ModellAufbau.SchichtID ";

                // Ressourcenheader is needed for the area joins and, without a licence, for the
                // resstatus column.
                if (Werkbereichid != 0 || Werkbereichgruppierung || !isLicenced)
                {
                    tmpMysql1 = tmpMysql1 + "LEFT JOIN Ressourcenheader ON arbeitskraft.Ressourcenheaderid = Ressourcenheader.Ressourcenheaderid ";
                }
                // In this query the area is reached through the resource header's WerkbereichID.
                // The plain staff and temporary-staff queries instead link bereiche through their
                // own BereichID.
                if (Werkbereichid != 0 || Werkbereichgruppierung)
                {
                    tmpMysql1 = tmpMysql1 + "LEFT JOIN werkbereich ON Ressourcenheader.WerkbereichID = werkbereich.werkbereichid ";

                    tmpMysql1 = tmpMysql1 + "LEFT JOIN bereiche ON bereiche.WerkbereichID = werkbereich.werkbereichid ";
                }

                // Same conditions as the plain staff query. The trailing AND is completed by the
                // search condition in tmpMysqlWhereBedingung1.
                tmpMysql1 = tmpMysql1 + " WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " +
                    " AND (SchichtModellHistorySet.Austrittsdatum IS NULL OR SchichtModellHistorySet.Austrittsdatum >= "
                    + DbTools.DateToDBValue( User.Current.Datenbankverbindung.GetDateTime().Date ) // heute
                    + ") " + " AND Personal.PersID > " + 1 
                    + " AND Personal.bMitarbeiternochaktiv = 1 AND Personal.bBewerber = 0 AND ";

                // In this branch the area filter tests werkbereich.werkbereichid.
                if (Werkbereichid != 0)
                {
                    tmpMysql1 = tmpMysql1 + "werkbereich.werkbereichid IN " + werkbereichstrid + " AND ";
                }

                tmpMysqlWhereBedingung1 = SucheToolkit.GetSuchString(new string[] { "aVName", "aName" }, Search) + ") UNION "; //Where Bedingung der 1. Query abschließen incl. der unterliegenden Klammer und auch Union mit enthalten

                // Second half of the union: the same columns in the same order, with leiharbeiter
                // fields in place of Personal fields and IstFremdarbeiter set to 1.
                tmpMysql2 = "(SELECT "+
                    "1 AS IstFremdarbeiter, "+
                    "leiharbeiter.LeihArbID as ID, " +
                "leiharbeiter.aVName, " +
                "leiharbeiter.aName, " +
                "leiharbeiter.dateEintritt as RessEintrittsdatum, " +
                "leiharbeiter.dateAustritt as RessAustrittsdatum, " +
                "leiharbeiter.SchichtModellSetID, " +
                "SchichtModellHistorySet.SchichtModellHistorySetID, " +
                "SchichtModellHistorySet.Color, " +
                "SchichtModell.aBezeichnung, SchichtModell.aBezeichnung AS Modellbezeichnung, " +
                "SchichtModell.SchichtModellID, " +
                "ModellAufbau.SchichtID, " +
                "BetriebsKal2.aBezeichnung as SchichtART, " +
                "BetriebsKal2.arbeitfeiertag, " +
                "ModellAufbau.WochenNummer as WoNummer, " +
                "ModellAufbau.WochenTag as WoTag, " +

                "SchichtModellHistorySet.Eintrittsdatum, " +
                "SchichtModellHistorySet.Austrittsdatum, " +
                "SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, " +
                (!isLicenced ? "Ressourcenheader.estatus as resstatus, " : "") +
                tmpEinsatzVonBIS +
                "SchichtModell.WoAnzahl " + (Werkbereichgruppierung ? ",bereiche.aBez AS bereichbezeichnung" : "") +
                (Schichtmodellgruppierung ? ", SchichtModell.SchichtModellID AS SModellID" : "") +
                (Werkbereichgruppierung ? ", werkbereich.werkbereichid AS WID" : "") +
                (!string.IsNullOrEmpty(OrderArt) ? ", CONCAT(leiharbeiter.aVName,leiharbeiter.aName) AS Arbeitskraftname" : "") + ", " +
                	"SchichtModellHistorySet.Eintrittsdatum AS EDatum" +
                " FROM leiharbeiter " +
                " JOIN arbeitskraft ON arbeitskraft.LeiharbeiterID = leiharbeiter.LeihArbID " +
                " LEFT JOIN SchichtModellHistorySet ON leiharbeiter.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID " +
                " LEFT JOIN Betriebskalender BetriebsKal1 ON   BetriebsKal1.BetriebskalendarID = SchichtModellHistorySet.AnfangsschichtID " +
                " LEFT JOIN  SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " +
                " LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID " +
                " LEFT JOIN Betriebskalender BetriebsKal2 ON   BetriebsKal2.BetriebskalendarID = ModellAufbau.SchichtID ";

                if (Werkbereichid != 0 || Werkbereichgruppierung || !isLicenced)
                {
                    tmpMysql2 = tmpMysql2 + "LEFT JOIN Ressourcenheader ON arbeitskraft.Ressourcenheaderid = Ressourcenheader.Ressourcenheaderid ";
                }
                if (Werkbereichid != 0 || Werkbereichgruppierung)
                {
                    tmpMysql2 = tmpMysql2 + "LEFT JOIN werkbereich ON Ressourcenheader.WerkbereichID = werkbereich.werkbereichid ";

                    tmpMysql2 = tmpMysql2 + "LEFT JOIN bereiche ON bereiche.WerkbereichID = werkbereich.werkbereichid ";
                }

                tmpMysql2 = tmpMysql2 + " WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID " +
                    " AND (SchichtModellHistorySet.Austrittsdatum IS NULL OR SchichtModellHistorySet.Austrittsdatum >= "
                    + DbTools.DateToDBValue( User.Current.Datenbankverbindung.GetDateTime().Date ) // heute
                    + ") " + " AND leiharbeiter.LeihArbID > " + 1 + " AND leiharbeiter.bNochaktiv = 1 AND ";

                if (Werkbereichid != 0)
                {
                    tmpMysql2 = tmpMysql2 + "werkbereich.werkbereichid IN " + werkbereichstrid + " AND ";
                }
                // Only the closing parenthesis follows the second half. The ORDER BY after it then
                // sorts the whole union.
                tmpMysqlWhereBedingung2 = SucheToolkit.GetSuchString(new string[] { "aVName", "aName" }, Search) + ")";

                if (OrderArt == "")
                {
                    // IstFremdarbeiter follows the ID, so staff and temporary workers that share an
                    // ID number are not interleaved.
                    tmpOrderBy = " ORDER BY " + (Schichtmodellgruppierung?" SModellID,":"") + (Werkbereichgruppierung ? " WID," : "") + " ID,  IstFremdarbeiter,  EDatum,  WoNummer,  WoTag ";
                }
                // Arbeitskraftname is first name plus surname from either table, so staff and
                // temporary workers are sorted together by name.
                if (OrderArt == "asc")
                {
                    tmpOrderBy = " ORDER BY " + (Schichtmodellgruppierung ? " SModellID," : "") + (Werkbereichgruppierung ? "WID," : "") + " Arbeitskraftname,  ID,  EDatum,  WoNummer,  WoTag ";
                }
                if (OrderArt == "desc")
                {
                    tmpOrderBy = " ORDER BY " + (Schichtmodellgruppierung ? " SModellID," : "") + (Werkbereichgruppierung ? " WID," : "") + " Arbeitskraftname DESC,  ID,  EDatum,  WoNummer,  WoTag ";
                }

                //lade die Abwesenheiten
                arrTmpZeitraum = AbwesenheitLaden(RessourcenTyp.Arbeitskraft);

                // Assembled as (staff SELECT and search) UNION (temporary SELECT and search) ORDER
                // BY. The search condition is therefore applied inside each half separately.
                mysqlAbfrage = tmpMysql1 + tmpMysqlWhereBedingung1 // Einmal fürn Personal
                    + tmpMysql2 + tmpMysqlWhereBedingung2 // Einmal für den fremdarbeiter
                    + tmpOrderBy;
            }
            else if (Art == Maschinen)
            {
                // Machine query: the display name comes from the machine's Ressourcenheader. That
                // table is joined in every case, because the name, the area joins, the name
                // ordering and the search all use it.
                mysqlSelectPart
                .Append("SELECT ")
                .Append("Maschine.maschinenID as ID, ")
            .Append("Ressourcenheader.aBezeichnung as Bezeichnung, ")
            .Append("Maschine.SchichtModellSetID, ")
            .Append("SchichtModellHistorySet.SchichtModellHistorySetID, ")
            .Append("SchichtModell.aBezeichnung, SchichtModell.aBezeichnung AS Modellbezeichnung, ")
            .Append("SchichtModell.SchichtModellID, ")
                .Append("ModellAufbau.SchichtID, ")
                .Append("BetriebsKal2.aBezeichnung as SchichtART, ")
                .Append("BetriebsKal2.arbeitfeiertag, ")
                .Append("ModellAufbau.WochenNummer as WoNummer, ")
                .Append("ModellAufbau.WochenTag as WoTag, ")

                .Append("SchichtModellHistorySet.Eintrittsdatum, ")
                .Append("SchichtModellHistorySet.Austrittsdatum, ")
                .Append("SchichtModellHistorySet.Color, ")
                .Append("SchichtModellHistorySet.AnfangsschichtID as BeginWITH_SchichtID, ")
                .Append(tmpEinsatzVonBIS)
            .Append("SchichtModell.WoAnzahl ")
            .Append(Werkbereichgruppierung ? ",bereiche.aBez AS bereichbezeichnung ": "")
            .Append("FROM Maschine ")
            .Append("LEFT JOIN SchichtModellHistorySet ON Maschine.SchichtModellSetID =  SchichtModellHistorySet.SchichtModellSetID ")
            .Append("LEFT JOIN Betriebskalender BetriebsKal1 ON   BetriebsKal1.BetriebskalendarID = SchichtModellHistorySet.AnfangsschichtID ")
            .Append("LEFT JOIN  SchichtModell ON SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID ")
            .Append("LEFT JOIN ModellAufbau ON SchichtModell.SchichtModellID = ModellAufbau.SchichtModellID ")
                .Append("LEFT JOIN Betriebskalender BetriebsKal2 ON   BetriebsKal2.BetriebskalendarID = ModellAufbau.SchichtID ")
                .Append("LEFT JOIN Ressourcenheader ON Maschine.Ressourcenheaderid = Ressourcenheader.Ressourcenheaderid ");
                // The area joins go through Ressourcenheader.WerkbereichID, as in the
                // Arbeitskräfte query.
                if (Werkbereichid != 0 || Werkbereichgruppierung)
                {
                    mysqlSelectPart.Append("LEFT JOIN werkbereich ON Ressourcenheader.WerkbereichID = werkbereich.werkbereichid ")
                        .Append("LEFT JOIN bereiche ON bereiche.WerkbereichID = werkbereich.werkbereichid ");
                }
                mysqlSelectPart.Append("WHERE SchichtModellHistorySet.SchichtModellID = SchichtModell.SchichtModellID AND ")
                    .Append(" (SchichtModellHistorySet.Austrittsdatum IS NULL OR SchichtModellHistorySet.Austrittsdatum >= ")
                    .Append(DbTools.DateToDBValue( User.Current.Datenbankverbindung.GetDateTime().Date )) // heute
                    .Append(") AND ");

                if (Werkbereichid != 0)
                {
                    mysqlSelectPart.Append("werkbereich.werkbereichid IN ").Append(werkbereichstrid).Append(" AND ");
                }

                // Machine subtype filter. It is added to the condition only when StrukturTypID is
                // not 0, so 0 admits every subtype.
                mysqlEinsatzLicense = String.Format(" Maschine.UnterTypID = {0} AND ", StrukturTypID);

                // For machines the area grouping key is werkbereich.werkbereichID instead of
                // bereiche.bereicheID.
                if (OrderArt == "")
                {
                    mysqlOrderby.Append(" ORDER BY ")
                        .Append(Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : "")
                        .Append(Werkbereichgruppierung ? "werkbereich.werkbereichID," : "")
                        .Append("Maschine.maschinenID, ")
                .Append("SchichtModellHistorySet.Eintrittsdatum, ")
                .Append("ModellAufbau.WochenNummer, ")
                .Append("ModellAufbau.WochenTag ");
                }
                if (OrderArt == "asc")
                {
                    mysqlOrderby.Append(" ORDER BY ")
                        .Append(Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : "")
                        .Append(Werkbereichgruppierung ? "werkbereich.werkbereichID," : "")
                        .Append("Ressourcenheader.aBezeichnung, ")
                .Append("Maschine.maschinenID, ")

                .Append("SchichtModellHistorySet.Eintrittsdatum, ")
                .Append("ModellAufbau.WochenNummer, ")
                .Append("ModellAufbau.WochenTag ");

                }
                if (OrderArt == "desc")
                {
                    mysqlOrderby.Append(" ORDER BY ")
                        .Append(Schichtmodellgruppierung ? "SchichtModell.SchichtModellID," : "")
                        .Append(Werkbereichgruppierung ? "werkbereich.werkbereichID," : "")
                        .Append("Ressourcenheader.aBezeichnung desc, ")
                .Append("Maschine.maschinenID, ")

                .Append("SchichtModellHistorySet.Eintrittsdatum, ")
                .Append("ModellAufbau.WochenNummer, ")
                .Append("ModellAufbau.WochenTag ");
                }

                //lade die Abwesenheiten
                arrTmpZeitraum = AbwesenheitLaden(RessourcenTyp.Maschine);

                if (StrukturTypID != 0)
                    MysqlWhereBedingung += mysqlEinsatzLicense;

                // The search on the machine name comes after the optional subtype filter, so both
                // sit between the trailing AND and the ORDER BY.
                MysqlWhereBedingung += SucheToolkit.GetSuchString(new string[] { "Ressourcenheader.aBezeichnung" }, Search);

                mysqlAbfrage = string.Format("{0}{1}{2}", mysqlSelectPart.ToString(), MysqlWhereBedingung, mysqlOrderby.ToString());
            }
            // Reads the rows in query order. The group headers and resource runs built below
            // depend on that order.
            using (IDataReaderEx dataReader = dbConn.getResultReaderEx(mysqlAbfrage))
            {
                // Counts area blocks within the current shift-model block and is reset to 0
                // whenever a new shift-model block starts, which forces an area header on the
                // first row of every shift-model block. For example, with (model, area) rows
                // (A,X), (A,Y), (B,Y), row 1 opens model A and area X, and row 2 opens area Y. Row
                // 3 opens model B and, because tmpcount was reset, also opens area Y again.
                int tmpcount = 0;
                string structureComparsion = "";
                string werkbereichvergleich = "";
                bool neuerSchichtmodellblock = false;
                int Schichtmodellblockzaehler = 0;
                string tmpBezeichnung = "";
                string tmpWerkbereichBezeichnung = "";
                bool neuerWerkbereichsblock = false;
                int datensatzzaehler = 0;

                while (dataReader.Read())
                {
                    //falls hier was in structurecomparsion drin steht handelt es sich um eine gruppierende sortierung

                    if (Schichtmodellgruppierung)
                    {

                        // Shift-model blocks are told apart by the model name as ZJson returns it
                        // for the user's ISO 639-2/B language, not by SchichtModellID. A block
                        // starts on the first row and whenever the name differs from the previous
                        // row's. Both branches below leave structureComparsion equal to the
                        // current name.
                        tmpBezeichnung = new ZJson(User.Current.ISO639_2B, dataReader.GetNullsafeString("Modellbezeichnung")).GetString();
                        if (tmpBezeichnung != structureComparsion || Schichtmodellblockzaehler == 0)
                        {
                            if (Schichtmodellblockzaehler == 0)
                            {
                                tmpBezeichnung = new ZJson(User.Current.ISO639_2B, dataReader.GetNullsafeString("Modellbezeichnung")).GetString();
                                structureComparsion = new ZJson(User.Current.ISO639_2B, dataReader.GetNullsafeString("Modellbezeichnung")).GetString();
                            }
                            else
                                structureComparsion = tmpBezeichnung;

                            // The flag is consumed by the object created for this same row, which
                            // receives LeerZeileSchichtmodell and the model name.
                            neuerSchichtmodellblock = true;
                            Schichtmodellblockzaehler++;
                            tmpcount = 0;
                        }
                    }
                    if (Werkbereichgruppierung)
                    {

                        // Area blocks compare bereichbezeichnung as stored, without translation.
                        tmpWerkbereichBezeichnung = dataReader.GetNullsafeString("bereichbezeichnung");

                        if (tmpWerkbereichBezeichnung != werkbereichvergleich || tmpcount == 0)
                        {
                            if (tmpcount == 0)
                            {
                                tmpWerkbereichBezeichnung = dataReader.GetNullsafeString("bereichbezeichnung");
                                werkbereichvergleich = dataReader.GetNullsafeString("bereichbezeichnung");
                            }
                            else
                                werkbereichvergleich = tmpWerkbereichBezeichnung;

                            neuerWerkbereichsblock = true;
                            tmpcount++;
                        }
                    }
                    //einige variablen vorher auf in Sprachtools.Translate gepackt
                    EinsatzplanungObj tmpEinsatzplanungObj = new EinsatzplanungObj();

                    // Art is set only on the first object of the whole result, while ArtDruck is
                    // set on every object. The second pass compares ArtDruck.
                    if (datensatzzaehler == 0)
                    {
                        if (Art == Arbeitsplaetze)
                                tmpEinsatzplanungObj.Art = Arbeitsplaetze; // "Arbeitsplätze"
                        else if (Art == Mitarbeiter)
                            tmpEinsatzplanungObj.Art = Mitarbeiter;
                        else if (Art == Fremdpersonal)
                            tmpEinsatzplanungObj.Art = Fremdpersonal;
                        else if (Art == Arbeitskräfte)
                            tmpEinsatzplanungObj.Art = Arbeitskräfte;
                        else if (Art == Maschinen)
                            tmpEinsatzplanungObj.Art = Maschinen;
                    }
                    datensatzzaehler++;

                    if (Art == Arbeitsplaetze)
                        tmpEinsatzplanungObj.ArtDruck = Arbeitsplaetze; // "Arbeitsplätze"
                    else if (Art == Mitarbeiter)
                        tmpEinsatzplanungObj.ArtDruck = Mitarbeiter;
                    else if (Art == Fremdpersonal)
                        tmpEinsatzplanungObj.ArtDruck = Fremdpersonal;
                    else if (Art == Arbeitskräfte)
                        tmpEinsatzplanungObj.ArtDruck = Arbeitskräfte;
                    else if (Art == Maschinen)
                        tmpEinsatzplanungObj.ArtDruck = Maschinen;

                    if (neuerSchichtmodellblock)
                    {
                        neuerSchichtmodellblock = false;
                        tmpEinsatzplanungObj.LeerZeileSchichtmodell = true;
                        tmpEinsatzplanungObj.Schichtmodellbzeichnung = tmpBezeichnung; //Schichtmodell Name kann natürlich auch "" sein
                    }
                    if (neuerWerkbereichsblock)
                    {
                        neuerWerkbereichsblock = false;
                        tmpEinsatzplanungObj.LeerZeileWerkbereich = true;
                        tmpEinsatzplanungObj.Werkbereichbzeichnung = tmpWerkbereichBezeichnung;
                    }

                    // For staff-like kinds the label is "first last", or only the surname when the
                    // first name is empty.
                    if (Art == Mitarbeiter || Art == Arbeitskräfte || Art == Fremdpersonal)
                    {
                        if (dataReader.GetString("avname") != "")
                        {
                            tmpEinsatzplanungObj.Bezeichnung = dataReader.GetString("avname") + " " + dataReader.GetString("aname");
                        }
                        else
                        {
                            tmpEinsatzplanungObj.Bezeichnung = dataReader.GetString("aname");
                        }

                        // These are the person's own dates. The tooltip code below tests them
                        // against null.
                        tmpEinsatzplanungObj.RessEintrittsdatum = dataReader.GetZephirDate("RessEintrittsdatum");
                        tmpEinsatzplanungObj.RessAustrittsdatum = dataReader.GetZephirDate("RessAustrittsdatum");
                        // Read only for Arbeitskräfte, the only query with an IstFremdarbeiter
                        // column. For the other kinds the property keeps its initial value, and
                        // the run keys and absence matching use that value.
                        if (Art == Arbeitskräfte)
                            tmpEinsatzplanungObj.IstFremdarbeiter = dataReader.GetBoolean("IstFremdarbeiter");
                    }
                    else if (Art == Maschinen)
                        tmpEinsatzplanungObj.Bezeichnung = dataReader.GetString("Bezeichnung");

                    // Shift data for every kind except workplaces, which are filled in their own
                    // branch further down.
                    if (Art == Maschinen || Art == Mitarbeiter || Art == Arbeitskräfte || Art == Fremdpersonal)
                    {
                        tmpEinsatzplanungObj.ID = dataReader.GetInt32("ID");
                        tmpEinsatzplanungObj.SchichtID = dataReader.GetInt32("SchichtID");
                        // The abbreviation is the first character of the translated shift name, or
                        // empty when the translation is null or empty; for example, "Frühschicht"
                        // gives "F".
                        tmpEinsatzplanungObj.SchichtBezeichnung = ((new ZJson(User.Current.ISO639_2B, dataReader.GetString("SchichtART"))).GetString() != null && (new ZJson(User.Current.ISO639_2B, dataReader.GetString("SchichtART"))).GetString().Length > 0) ? (new ZJson(User.Current.ISO639_2B, dataReader.GetString("SchichtART"))).GetString().Substring(0, 1) : "";
                        tmpEinsatzplanungObj.SchichtModellID = dataReader.GetInt32("SchichtModellID");
                        tmpEinsatzplanungObj.SchichtModellSetID = dataReader.GetInt32("SchichtModellSetID");
                        tmpEinsatzplanungObj.SchichtModellHistorySetID = dataReader.GetInt32("SchichtModellHistorySetID");
                        tmpEinsatzplanungObj.WoNummer = dataReader.GetInt32("WoNummer");

                        tmpEinsatzplanungObj.WoAnzahl = dataReader.GetNullsafeInt("WoAnzahl");

                        tmpEinsatzplanungObj.WoTag = dataReader.GetInt32("WoTag");
                        tmpEinsatzplanungObj.BeginWithSchichtID = dataReader.GetInt32("BeginWITH_SchichtID");

                        // AbDatum and BisDatum carry the history set's validity. BisDatum comes
                        // from the nullable Austrittsdatum, because open-ended history sets pass
                        // the date test.
                        tmpEinsatzplanungObj.AbDatum = dataReader.GetDateTime("Eintrittsdatum");
                        tmpEinsatzplanungObj.BisDatum = dataReader.GetZephirDate("Austrittsdatum");
                        tmpEinsatzplanungObj.ArbeitAnFeiertage = dataReader.GetBoolean("ArbeitFeiertag");

                        // resstatus is in the select list only without a licence, so the
                        // isLicenced test must stay ahead of the GetInt32 call. The && operator
                        // skips the read in the licensed case.
                        if( Art == Arbeitskräfte && !isLicenced && 2 == dataReader.GetInt32( "resstatus" ) ) {
                            tmpEinsatzplanungObj.Gesperrt = true;
                        }

                        // Runs after the generic abbreviation, so the '0' replaces the first
                        // letter.
                        if (tmpEinsatzplanungObj.SchichtID == 1)
                            tmpEinsatzplanungObj.SchichtBezeichnung = standardSchichtBezeichnung.ToString(); //Freischicht wegen gleichen Anfangsbuchstaben anders Abkürzen
                        tmpEinsatzplanungObj.SchichtVollBezeichnung = new ZJson(User.Current.ISO639_2B, dataReader.GetString("SchichtART")).GetString();

                        // A stored colour of 0 counts as none. CreateFarbe then reads the database
                        // again. Once the first row of a history set has generated and stored a
                        // colour, later rows of the same set still show 0 in this result, but
                        // CreateFarbe picks up the stored colour for them.
                        if (dataReader.GetInt32("Color") == 0)
                        {
                            tmpEinsatzplanungObj.Color = CreateFarbe(tmpEinsatzplanungObj.SchichtModellHistorySetID);
                        }
                        else
                        {
                            tmpEinsatzplanungObj.Color = Color.FromArgb(dataReader.GetInt32("Color"));
                        }

                        // The tooltip starts with the full shift name. A second line shows the
                        // resource's period: "von … bis …" when both dates are set, or "ab …" when
                        // only the start is set.
                        tmpEinsatzplanungObj.ToolTipText = tmpEinsatzplanungObj.SchichtVollBezeichnung;

                        if (tmpEinsatzplanungObj.RessEintrittsdatum != null
                            && tmpEinsatzplanungObj.RessAustrittsdatum != null)
                        {
                            tmpEinsatzplanungObj.ToolTipText += Sprachtools.Translate("\nvon {0}  bis {1}",
                                tmpEinsatzplanungObj.RessEintrittsdatum.Date.ToShortDateString(),
                                tmpEinsatzplanungObj.RessAustrittsdatum.Date.ToShortDateString());
                        }
                        if (tmpEinsatzplanungObj.RessEintrittsdatum != null
                            && tmpEinsatzplanungObj.RessAustrittsdatum == null)
                        {
                            tmpEinsatzplanungObj.ToolTipText += Sprachtools.Translate("\nab {0}",
                                tmpEinsatzplanungObj.RessEintrittsdatum.Date.ToShortDateString());
                        }

                        // WoTag picks the calendar columns of that week day; for example, WoTag 3
                        // reads 3_ARBEITSTAG and, if it is set, 3_VON and 3_BIS. A non-working
                        // day, or a WoTag outside 1 to 7, leaves ZeitVon and ZeitBis untouched.
                        switch (tmpEinsatzplanungObj.WoTag)
                        {
                            case 1:
                                if (dataReader.GetBoolean("1_ARBEITSTAG"))
                                {
                                    tmpEinsatzplanungObj.ZeitVon = dataReader.GetDateTime("1_VON");
                                    tmpEinsatzplanungObj.ZeitBis = dataReader.GetDateTime("1_BIS");
                                }
                                break;
                            case 2:
                                if (dataReader.GetBoolean("2_ARBEITSTAG"))
                                {
                                    tmpEinsatzplanungObj.ZeitVon = dataReader.GetDateTime("2_VON");
                                    tmpEinsatzplanungObj.ZeitBis = dataReader.GetDateTime("2_BIS");
                                }
                                break;
                            case 3:
                                if (dataReader.GetBoolean("3_ARBEITSTAG"))
                                {
                                    tmpEinsatzplanungObj.ZeitVon = dataReader.GetDateTime("3_VON");
                                    tmpEinsatzplanungObj.ZeitBis = dataReader.GetDateTime("3_BIS");
                                }
                                break;
                            case 4:
                                if (dataReader.GetBoolean("4_ARBEITSTAG"))
                                {
                                    tmpEinsatzplanungObj.ZeitVon = dataReader.GetDateTime("4_VON");
                                    tmpEinsatzplanungObj.ZeitBis = dataReader.GetDateTime("4_BIS");
                                }
                                break;
                            case 5:
                                if (dataReader.GetBoolean("5_ARBEITSTAG"))
                                {
                                    tmpEinsatzplanungObj.ZeitVon = dataReader.GetDateTime("5_VON");
                                    tmpEinsatzplanungObj.ZeitBis = dataReader.GetDateTime("5_BIS");
                                }
                                break;
                            case 6:
                                if (dataReader.GetBoolean("6_ARBEITSTAG"))
                                {
                                    tmpEinsatzplanungObj.ZeitVon = dataReader.GetDateTime("6_VON");
                                    tmpEinsatzplanungObj.ZeitBis = dataReader.GetDateTime("6_BIS");
                                }
                                break;
                            case 7:
                                if (dataReader.GetBoolean("7_ARBEITSTAG"))
                                {
                                    tmpEinsatzplanungObj.ZeitVon = dataReader.GetDateTime("7_VON");
                                    tmpEinsatzplanungObj.ZeitBis = dataReader.GetDateTime("7_BIS");
                                }
                                break;
                        }
                    }
                    // Workplace rows: the label is the translated workplace name. The period comes
                    // from the history set's dates, because the workplace query selects no
                    // resource dates of its own.
                    if (Art == Arbeitsplaetze)
                    {
                        tmpEinsatzplanungObj.Bezeichnung = new ZJson(User.Current.ISO639_2B, dataReader.GetString("aBezeichnung")).GetString();
                        tmpEinsatzplanungObj.RessEintrittsdatum = dataReader.GetZephirDate("Eintrittsdatum");
                        tmpEinsatzplanungObj.RessAustrittsdatum = dataReader.GetZephirDate("Austrittsdatum");
                        // tmpProduzierenden gathers the upper-case initials of the staff member
                        // and temporary worker joined to this history set, while
                        // SchichtVollBezeichnung receives their full names. A first name starting
                        // with k and a surname starting with w give "KW". These initials then take
                        // the place of the shift letter in SchichtBezeichnung.
                        string tmpProduzierenden = "";
                        if (dataReader.GetString("pVName") != null && dataReader.GetString("pVName").Length > 0)
                        {
                            tmpEinsatzplanungObj.SchichtVollBezeichnung += dataReader.GetString("pVName");
                            tmpProduzierenden += dataReader.GetString("pVName").Substring(0, 1).ToUpper();
                        }
                        if (dataReader.GetString("pName") != null && dataReader.GetString("pName").Length > 0)
                        {
                            tmpEinsatzplanungObj.SchichtVollBezeichnung = tmpEinsatzplanungObj.SchichtVollBezeichnung + " " + dataReader.GetString("pName");
                            tmpProduzierenden += dataReader.GetString("pName").Substring(0, 1).ToUpper();
                        }
                        // The temporary worker's name parts follow the staff name parts in the
                        // same two strings.
                        if (dataReader.GetString("lVName") != null && dataReader.GetString("lVName").Length > 0)
                        {
                            tmpEinsatzplanungObj.SchichtVollBezeichnung += dataReader.GetString("lVName");
                            tmpProduzierenden += dataReader.GetString("lVName").Substring(0, 1).ToUpper();
                        }
                        if (dataReader.GetString("lName") != null && dataReader.GetString("lName").Length > 0)
                        {
                            tmpEinsatzplanungObj.SchichtVollBezeichnung = tmpEinsatzplanungObj.SchichtVollBezeichnung + " " + dataReader.GetString("lName");
                            tmpProduzierenden += dataReader.GetString("lName").Substring(0, 1).ToUpper();
                        }

                        tmpEinsatzplanungObj.SchichtBezeichnung = tmpProduzierenden;

                        // Same identifiers and schedule fields as for the other kinds, but
                        // workplaces get no day times and no Gesperrt flag.
                        tmpEinsatzplanungObj.ID = dataReader.GetInt32("ID");
                        tmpEinsatzplanungObj.SchichtID = dataReader.GetInt32("SchichtID");
                        tmpEinsatzplanungObj.SchichtModellID = dataReader.GetInt32("SchichtModellID");
                        tmpEinsatzplanungObj.SchichtModellSetID = dataReader.GetInt32("SchichtModellSetID");
                        tmpEinsatzplanungObj.SchichtModellHistorySetID = dataReader.GetInt32("SchichtModellHistorySetID");
                        tmpEinsatzplanungObj.WoNummer = dataReader.GetInt32("WoNummer");

                        tmpEinsatzplanungObj.WoAnzahl = dataReader.GetNullsafeInt("WoAnzahl");

                        tmpEinsatzplanungObj.WoTag = dataReader.GetInt32("WoTag");
                        tmpEinsatzplanungObj.BeginWithSchichtID = dataReader.GetInt32("BeginWITH_SchichtID");

                        tmpEinsatzplanungObj.AbDatum = dataReader.GetDateTime("Eintrittsdatum");
                        tmpEinsatzplanungObj.BisDatum = dataReader.GetZephirDate("Austrittsdatum");
                        tmpEinsatzplanungObj.ArbeitAnFeiertage = dataReader.GetBoolean("ArbeitFeiertag");

                        // Same colour fallback as for the other kinds.
                        if (dataReader.GetInt32("Color") == 0)
                        {
                            tmpEinsatzplanungObj.Color = CreateFarbe(tmpEinsatzplanungObj.SchichtModellHistorySetID);
                        }
                        else
                        {
                            tmpEinsatzplanungObj.Color = Color.FromArgb(dataReader.GetInt32("Color"));
                        }

                        tmpEinsatzplanungObj.ToolTipText = tmpEinsatzplanungObj.SchichtVollBezeichnung;

                        if (tmpEinsatzplanungObj.RessEintrittsdatum != null
                            && tmpEinsatzplanungObj.RessAustrittsdatum != null)
                        {
                            tmpEinsatzplanungObj.ToolTipText += Sprachtools.Translate("\nvon {0}  bis {1}",
                                tmpEinsatzplanungObj.RessEintrittsdatum.Date.ToShortDateString(),
                                tmpEinsatzplanungObj.RessAustrittsdatum.Date.ToShortDateString());
                        }
                        if (tmpEinsatzplanungObj.RessEintrittsdatum != null
                            && tmpEinsatzplanungObj.RessAustrittsdatum == null)
                        {
                            tmpEinsatzplanungObj.ToolTipText += Sprachtools.Translate("\nab {0}",
                                tmpEinsatzplanungObj.RessEintrittsdatum.Date.ToShortDateString());
                        }
                    }

                    // The first row only seeds the run key of its kind. The comparison below then
                    // adds the row to the current run.
                    if (startlistenaufbau == false)
                    {
                        if (tmpEinsatzplanungObj.IstFremdarbeiter)
                        {
                            tmpEqualsLeiharbPersID = dataReader.GetInt32("ID");
                        } else {
                            tmpEqualsPersID = dataReader.GetInt32("ID");
                        }
                        startlistenaufbau = true;
                    }
                    // A row stays in the current run while its ID equals the remembered key of its
                    // kind. A different ID closes the run into retVal and starts a new one; for
                    // example, IDs 5, 5, 7 in query order give [[5, 5], [7]].
                    if ((tmpEqualsPersID == tmpEinsatzplanungObj.ID && !tmpEinsatzplanungObj.IstFremdarbeiter) || (tmpEinsatzplanungObj.IstFremdarbeiter && tmpEqualsLeiharbPersID == tmpEinsatzplanungObj.ID))
                    {
                        arrAEinsatzObj.Add(tmpEinsatzplanungObj);
                    }
                    else
                    {
                        //ans zweite dimensionale Array Schicht hinzufügen
                        retVal.Add(arrAEinsatzObj);

                        //neues einsatzobj in erster Dimension hinzufügen
                        arrAEinsatzObj = new ArrayList();
                        arrAEinsatzObj.Add(tmpEinsatzplanungObj);

                        //merke personalID
                        if (tmpEinsatzplanungObj.IstFremdarbeiter)
                        {
                            tmpEqualsLeiharbPersID = tmpEinsatzplanungObj.ID;
                        } else {
                            tmpEqualsPersID = tmpEinsatzplanungObj.ID;
                        }
                    }
                }
                // Adds the last run. When the query returns no rows, this adds one empty list, so
                // retVal then holds one element while tmpTag stays empty.
                retVal.Add(arrAEinsatzObj);
            }

            // Declared outside the group loop, so the last history set ID carries over into the
            // next group. The i == 0 test below still resets the week start for every group.
            int tmpSchichtmodellHistorySetID = 0;

            // Second pass: for each group, one SchichtModellHistorySet descriptor is emitted per
            // run of rows with the same history set ID, and the group's EinsatzHilfsObj is
            // finished on its last row. For example, history IDs 10, 10, 10, 12, 12 add
            // descriptors at index 2 with FirstRecordsNr 0 and at index 4 with FirstRecordsNr 3.
            foreach (ArrayList arrEinsatzObjInhalt in retVal)
            {
                int firstRecordsNr = 0;
                // counter rises in step with i, so FirstRecordsNr is the index within the group of
                // the first row of the current history set.
                int counter = 0;
                bool erstezeuwurderecords = false;
                for (int i = 0; i < arrEinsatzObjInhalt.Count; i++)
                {
                    var tmpEinsarzobj = (EinsatzplanungObj)arrEinsatzObjInhalt[i];
                    // A new group or a new history set starts the search for the start shift
                    // again.
                    if (i == 0 || tmpSchichtmodellHistorySetID != tmpEinsarzobj.SchichtModellHistorySetID)
                    {
                        woNummerBegin = 0;
                        erstezeuwurderecords = false;
                    }
                    // The first row of the set whose SchichtID equals the set's start shift fixes
                    // BeginWithWoNummer. Rows of a set arrive in week and day order, so this is
                    // the earliest week that contains that shift.
                    if (tmpEinsarzobj.BeginWithSchichtID == tmpEinsarzobj.SchichtID && !erstezeuwurderecords)
                    {
                        woNummerBegin = tmpEinsarzobj.WoNummer;
                        erstezeuwurderecords = true;
                    }
                    // A descriptor is built for every row but added only at the last row of its
                    // set. By then woNummerBegin has seen all rows of the set.
                    SchichtModellHistorySet schichtHistory = new SchichtModellHistorySet();
                    schichtHistory.BeginWithWoNummer = woNummerBegin;
                    schichtHistory.WoAnzahl = tmpEinsarzobj.WoAnzahl;
                    schichtHistory.Eintrittsdatum = tmpEinsarzobj.AbDatum;
                    schichtHistory.Austrittsdatum = tmpEinsarzobj.BisDatum;
                    schichtHistory.SchichtModellHistoryID = tmpEinsarzobj.SchichtModellHistorySetID;

                    // Overwritten on every row, so the aid object ends up with the resource dates
                    // of the group's last row.
                    einsatzhilfsobj.RessEintrittsdatum = tmpEinsarzobj.RessEintrittsdatum;
                    einsatzhilfsobj.RessAustrittsdatum = tmpEinsarzobj.RessAustrittsdatum;

                    if (tmpSchichtmodellHistorySetID != tmpEinsarzobj.SchichtModellHistorySetID)
                    {
                        firstRecordsNr = counter;
                        tmpSchichtmodellHistorySetID = tmpEinsarzobj.SchichtModellHistorySetID; //den 1.Wert ..der folgt dazu
                    }

                    // Last row of a history set inside the group, detected because the next row
                    // belongs to another set.
                    if (i + 1 < arrEinsatzObjInhalt.Count && schichtHistory.SchichtModellHistoryID != ((EinsatzplanungObj)arrEinsatzObjInhalt[i + 1]).SchichtModellHistorySetID)
                    {
                        schichtHistory.FirstRecordsNr = firstRecordsNr;
                        einsatzhilfsobj.ArrHistorySet.Add(schichtHistory);
                    }
                    else if (i + 1 == arrEinsatzObjInhalt.Count) //letzter Durchlauf, also letztes Obj
                    {
                        // Last row of the group: its absences are attached here, once per group,
                        // before the final descriptor is added.
                        schichtHistory.FirstRecordsNr = firstRecordsNr;

                        foreach (AbwesenheitObj tmpAbwesenheitObj in arrTmpZeitraum)
                        {
                            // Matching rules: for every kind except Arbeitskräfte, the resource ID
                            // is compared with PersonalID, which AbwesenheitLaden fills with the
                            // staff, temporary-worker or machine ID. Within Arbeitskräfte, staff
                            // rows compare with PersonalID and temporary workers with
                            // FremdPersonalID.
                            if ((tmpEinsarzobj.ID == tmpAbwesenheitObj.PersonalID && tmpEinsarzobj.ArtDruck != Arbeitskräfte) || (tmpEinsarzobj.ID == tmpAbwesenheitObj.PersonalID && tmpEinsarzobj.ArtDruck == Arbeitskräfte && !tmpEinsarzobj.IstFremdarbeiter) || (tmpEinsarzobj.ID == tmpAbwesenheitObj.FremdPersonalID && tmpEinsarzobj.ArtDruck == Arbeitskräfte && tmpEinsarzobj.IstFremdarbeiter))
                                einsatzhilfsobj.ArrAbwesenheit.Add(tmpAbwesenheitObj);
                        }

                        einsatzhilfsobj.ArrHistorySet.Add(schichtHistory);
                    }
                    // The ID of the group's last row labels the aid object, which then goes into
                    // tmpTag and is replaced for the next group.
                    if (i == arrEinsatzObjInhalt.Count - 1)
                    {
                        einsatzhilfsobj.ID = tmpEinsarzobj.ID;
                        tmpTag.Add(einsatzhilfsobj);
                        einsatzhilfsobj = new EinsatzHilfsObj();
                    }
                    counter++;
                }
            }
            // The new list is assigned only after both passes have finished.
            arrHilfsEinsatzObj = tmpTag;
            return retVal;
        }

		/// <summary>
		/// Loads every absence record of the relevant sources, with no date or resource filter, and
		/// returns them in one list. The sources follow one another, and each source is sorted by
		/// its own ID and start. Matching to resources happens afterwards in memory, in
		/// AbfrageBeginnen.
		/// </summary>
		private ArrayList AbwesenheitLaden(RessourcenTyp RTyp)
		{
			ArrayList RetArrAbwesenheitObj = new ArrayList();
			
			switch (RTyp)
			{
				case RessourcenTyp.Personal:
					// Vacation rows carry start and end dates only, with no times.
					string mysqlQueryUrlaub = "SELECT PersID, dateVon, dateBis FROM urlaub ORDER BY PersID, dateVon";
					
					using (IDataReaderEx dataReader = dbConn.getResultReaderEx(mysqlQueryUrlaub))
					{
						while (dataReader.Read())
						{
							AbwesenheitObj tmpAbw = new AbwesenheitObj();
							tmpAbw.PersonalID = dataReader.GetInt32("PersID");
							tmpAbw.AbwesenheitVon = dataReader.GetZephirDate("dateVon");
							tmpAbw.AbwesenheitBis = dataReader.GetZephirDate("dateBis");
							tmpAbw.AbwesenheitArt = AbwesenheitsTyp.Urlaub;
							
							RetArrAbwesenheitObj.Add(tmpAbw);
						}
					}
					
					// Sick notes are read the same way as vacation.
					string mysqlQueryKrank = "SELECT PersID, dateKrankVon, dateKrankBis FROM krankmeldungen ORDER BY PersID, dateKrankVon";
					
					using (IDataReaderEx dataReader = dbConn.getResultReaderEx(mysqlQueryKrank))
					{
						while (dataReader.Read())
						{
							AbwesenheitObj tmpAbw = new AbwesenheitObj();
							tmpAbw.PersonalID = dataReader.GetInt32("PersID");
							tmpAbw.AbwesenheitVon = dataReader.GetZephirDate("dateKrankVon");
							tmpAbw.AbwesenheitBis = dataReader.GetZephirDate("dateKrankBis");
							tmpAbw.AbwesenheitArt = AbwesenheitsTyp.Krank;
							
							RetArrAbwesenheitObj.Add(tmpAbw);
						}
					}
					
					// An out-of-house entry covers a single day: its date becomes both start and
					// end, and timeVon and timeBis give the hours.
					string mysqlQueryAußerHaus = "SELECT PersID, dateDatum, timeVon, timeBis FROM anwesenheit WHERE bAusserHaus = 1 AND PersID IS NOT NULL ORDER BY PersID, dateDatum";
					
					using (IDataReaderEx dataReader = dbConn.getResultReaderEx(mysqlQueryAußerHaus))
					{

						while (dataReader.Read())
						{
							AbwesenheitObj tmpAbw = new AbwesenheitObj();
							tmpAbw.PersonalID = dataReader.GetInt32("PersID");

							tmpAbw.AbwesenheitVon = dataReader.GetZephirDate("dateDatum");
							tmpAbw.AbwesenheitBis = dataReader.GetZephirDate("dateDatum");
							tmpAbw.AbwZeitVon = dataReader.GetDateTime("timeVon");
							tmpAbw.AbwZeitBis = dataReader.GetDateTime("timeBis");
							tmpAbw.AbwesenheitArt = AbwesenheitsTyp.AußerHaus;

							RetArrAbwesenheitObj.Add(tmpAbw);
						}
					}
					
					//------------------------fehlzeiten
					string mysqlQueryFehlzeit = "SELECT PersID, dateVon, dateBis,timeVon, timeBis FROM fehlzeit WHERE PersID IS NOT NULL ORDER BY PersID, dateVon";
					
					// A Fehlzeit entry may lack an end date or times. A missing end is replaced by
					// the start date, and the times are set only when present.
					using (IDataReaderEx dataReader = dbConn.getResultReaderEx(mysqlQueryFehlzeit))
					{
						while (dataReader.Read())
						{
							AbwesenheitObj tmpAbw = new AbwesenheitObj();
							tmpAbw.PersonalID = dataReader.GetInt32("PersID");
							tmpAbw.AbwesenheitVon = dataReader.GetZephirDate("dateVon");
							tmpAbw.AbwesenheitBis = dataReader.GetZephirDate("dateBis");
							if (tmpAbw.AbwesenheitBis == null)
							{
								tmpAbw.AbwesenheitBis = tmpAbw.AbwesenheitVon;
							}
							if (!dataReader.IsDBNull("timeVon"))
							{
								tmpAbw.AbwZeitVon = dataReader.GetDateTime("timeVon");
							}
							if (!dataReader.IsDBNull("timeBis"))
							{
								tmpAbw.AbwZeitBis = dataReader.GetDateTime("timeBis");
							}
							tmpAbw.AbwesenheitArt = AbwesenheitsTyp.Fehlzeit;
							
							RetArrAbwesenheitObj.Add(tmpAbw);
						}
					}
					break;

				// Temporary staff get only out-of-house entries. The LeihArbID is stored in
				// PersonalID, which is the field the non-Arbeitskräfte match compares.
				case RessourcenTyp.Fremdpersonal:
					string mysqlQueryAußerHaus2 = "SELECT LeihArbID, dateDatum, timeVon, timeBis FROM anwesenheit WHERE bAusserHaus = 1 AND LeihArbID IS NOT NULL ORDER BY LeihArbID, dateDatum";
					
					using (IDataReaderEx dataReader = dbConn.getResultReaderEx(mysqlQueryAußerHaus2))
					{

						while (dataReader.Read())
						{
							AbwesenheitObj tmpAbw = new AbwesenheitObj();
							tmpAbw.PersonalID = dataReader.GetInt32("LeihArbID");
							tmpAbw.AbwesenheitVon = dataReader.GetZephirDate("dateDatum");
							tmpAbw.AbwesenheitBis = dataReader.GetZephirDate("dateDatum");
							tmpAbw.AbwZeitVon = dataReader.GetDateTime("timeVon");
							tmpAbw.AbwZeitBis = dataReader.GetDateTime("timeBis");
							tmpAbw.AbwesenheitArt = AbwesenheitsTyp.AußerHaus;

							RetArrAbwesenheitObj.Add(tmpAbw);
						}
					}
					break;
					
				case RessourcenTyp.Arbeitskraft:
					// The joins limit vacation and sick notes to staff listed in arbeitskraft.
					string mysqlQueryUrlaubAR = "SELECT urlaub.PersID, urlaub.dateVon, urlaub.dateBis "+
                    "FROM urlaub " +
                    " JOIN Personal ON urlaub.PersID = Personal.PersID "+
					" JOIN arbeitskraft ON arbeitskraft.PersID = Personal.PersID " +
					" ORDER BY PersID, dateVon";
					
					using (IDataReaderEx dataReader = dbConn.getResultReaderEx(mysqlQueryUrlaubAR))
					{
						while (dataReader.Read())
						{
							AbwesenheitObj tmpAbw = new AbwesenheitObj();
							tmpAbw.PersonalID = dataReader.GetInt32("PersID");
							tmpAbw.AbwesenheitVon = dataReader.GetZephirDate("dateVon");
							tmpAbw.AbwesenheitBis = dataReader.GetZephirDate("dateBis");
							tmpAbw.AbwesenheitArt = AbwesenheitsTyp.Urlaub;
							
							RetArrAbwesenheitObj.Add(tmpAbw);
						}
					}
					
					string mysqlQueryKrankAR = "SELECT krankmeldungen.PersID, krankmeldungen.dateKrankVon, krankmeldungen.dateKrankBis " +
						"FROM krankmeldungen " +
						" JOIN Personal ON krankmeldungen.PersID = Personal.PersID " +
						" JOIN arbeitskraft ON arbeitskraft.PersID = Personal.PersID " +
						" ORDER BY PersID, dateKrankVon";
					
					using (IDataReaderEx dataReader = dbConn.getResultReaderEx(mysqlQueryKrankAR))
					{
						while (dataReader.Read())
						{
							AbwesenheitObj tmpAbw = new AbwesenheitObj();
							tmpAbw.PersonalID = dataReader.GetInt32("PersID");
							tmpAbw.AbwesenheitVon = dataReader.GetZephirDate("dateKrankVon");
							tmpAbw.AbwesenheitBis = dataReader.GetZephirDate("dateKrankBis");
							tmpAbw.AbwesenheitArt = AbwesenheitsTyp.Krank;
							
							RetArrAbwesenheitObj.Add(tmpAbw);
						}
					}
					
					// Out-of-house entries for both tables: a row's PersID and LeihArbID are read
					// into PersonalID and FremdPersonalID, so the later match can choose by
					// IstFremdarbeiter.
					string mysqlQueryAußerHausAR = "SELECT PersID, LeihArbID, dateDatum, timeVon, timeBis FROM anwesenheit WHERE bAusserHaus = 1 ORDER BY PersID, LeihArbID, dateDatum";
					
					using (IDataReaderEx dataReader = dbConn.getResultReaderEx(mysqlQueryAußerHausAR))
					{

						while (dataReader.Read())
						{
							AbwesenheitObj tmpAbw = new AbwesenheitObj();
							tmpAbw.PersonalID = dataReader.GetNullsafeInt("PersID");
							tmpAbw.FremdPersonalID = dataReader.GetNullsafeInt("LeihArbID");

							tmpAbw.AbwesenheitVon = dataReader.GetZephirDate("dateDatum");
							tmpAbw.AbwesenheitBis = dataReader.GetZephirDate("dateDatum");
							tmpAbw.AbwZeitVon = dataReader.GetDateTime("timeVon");
							tmpAbw.AbwZeitBis = dataReader.GetDateTime("timeBis");
							tmpAbw.AbwesenheitArt = AbwesenheitsTyp.AußerHaus;

							RetArrAbwesenheitObj.Add(tmpAbw);
						}
					}
					
					//------------------------fehlzeiten
					string mysqlQueryFehlzeitAR = "SELECT PersID, dateVon, dateBis,timeVon, timeBis FROM fehlzeit WHERE PersID IS NOT NULL ORDER BY PersID, dateVon";
					
					// For Arbeitskräfte this is the same staff Fehlzeit query as for Personal,
					// without the join to arbeitskraft.
					using (IDataReaderEx dataReader = dbConn.getResultReaderEx(mysqlQueryFehlzeitAR))
					{
						while (dataReader.Read())
						{
							AbwesenheitObj tmpAbw = new AbwesenheitObj();
							tmpAbw.PersonalID = dataReader.GetInt32("PersID");
							tmpAbw.AbwesenheitVon = dataReader.GetZephirDate("dateVon");
							tmpAbw.AbwesenheitBis = dataReader.GetZephirDate("dateBis");
							if (tmpAbw.AbwesenheitBis == null)
							{
								tmpAbw.AbwesenheitBis = tmpAbw.AbwesenheitVon;
							}
							if (!dataReader.IsDBNull("timeVon"))
							{
								tmpAbw.AbwZeitVon = dataReader.GetDateTime("timeVon");
							}
							if (!dataReader.IsDBNull("timeBis"))
							{
								tmpAbw.AbwZeitBis = dataReader.GetDateTime("timeBis");
							}
							tmpAbw.AbwesenheitArt = AbwesenheitsTyp.Fehlzeit;
							
							RetArrAbwesenheitObj.Add(tmpAbw);
						}
					}
					
					break;

				case RessourcenTyp.Maschine:
                    // Machine outages come from maschinenmeldung, joined to Maschine through the
                    // resource header.
                    string mysqlQueryAbsences = "SELECT Maschine.maschinenID, maschinenmeldung.datetimeVon, maschinenmeldung.datetimeBis, maschinenmeldung.eTyp FROM maschinenmeldung JOIN Maschine ON Maschine.Ressourcenheaderid = maschinenmeldung.RessourcenHeaderID ORDER BY Maschine.maschinenID, maschinenmeldung.datetimeVon";
					
					using (IDataReaderEx dataReader = dbConn.getResultReaderEx(mysqlQueryAbsences))
					{
						while (dataReader.Read())
						{
							AbwesenheitObj tmpAbw = new AbwesenheitObj();
							// Machine outages are keyed by RessourcenHeaderID, mapped to the
							// machine ID, stored in PersonalID, and compared with the machine ID row by row.
							tmpAbw.PersonalID = dataReader.GetInt32("maschinenID");
							tmpAbw.AbwesenheitVon = dataReader.GetZephirDate("datetimeVon");
							tmpAbw.AbwesenheitBis = dataReader.GetZephirDate("datetimeBis");
							// The absence kind is taken from the stored eTyp through
							// AbwesenheitsTyp.GetByID rather than fixed per source.
							tmpAbw.AbwesenheitArt = AbwesenheitsTyp.GetByID(dataReader.GetInt32("eTyp"));
							
							RetArrAbwesenheitObj.Add(tmpAbw);
						}
					}
					
					break;
			}
			// Arbeitsplatz, and any other value, falls through the switch and returns the empty
			// list.
			return RetArrAbwesenheitObj;
		}

		/// <summary>
		/// One generator is shared by all instances, so colours created in quick succession come
		/// from a single sequence rather than from separately seeded generators.
		/// </summary>
		private static readonly Random farbGenerator = new Random();

		// Erstelle jedes mal eine neue Farbe
		private Color CreateFarbe(int ID1)
		{
			// Returns the colour stored for history set ID1, or creates a random one and stores
			// it. The stored value is read as text and converted with Convert.ToInt32; a non-zero
			// value is taken as an ARGB integer.
			Color color;
			string Ergebniss = User.Current.Datenbankverbindung.gettext(String.Format("SELECT color FROM schichtmodellhistoryset WHERE schichtmodellhistorysetID = {0}" ,ID1));
			if (Convert.ToInt32(Ergebniss) != 0)
			{ // Suchen, falls Farbe vorhanden ist
				color = Color.FromArgb(Convert.ToInt32(Ergebniss));
			}
			else
			{ // Wenn keine gefunden wird Neue Farbe erstellen
				// Each RGB component comes from Next(0, 255), which yields 0 to 254, and FromArgb
				// with three components gives full opacity. SetAuftragColor(int, Color) then
				// writes the colour only where the stored colour is still 0.
				Random rnd = farbGenerator;
				// Die 3 Werte für die Farben reight die neue Farbe
				color = Color.FromArgb(rnd.Next(0, 255), rnd.Next(0, 255), rnd.Next(0, 255));
				// Farbe der DB Updaten
				SetAuftragColor(ID1, color);
			}
			return color;
		}

		/// <summary>
		/// Save, Delete, Reject and LeaveEditmode do nothing.
		/// </summary>
		public void Delete()
		{
		}

		public void LeaveEditmode()
		{
		}

		public bool QueryEditmode()
		{
			return true;
		}

		public void Reject()
		{
		}

		public void Save()
		{
		}

		public void SetModified()
		{
			modified = true;
		}
		/// <summary>
		/// Builds the SQL IN list for an area and every area nested below it, using the nested-set
		/// bounds lft and rgt of Bereiche. For example, Werkbereichid 4 with lft 2 and rgt 11, plus
		/// nested rows with werkbereichID 7 and 9, gives "(4,7,9)". Nested areas lie strictly
		/// between the bounds, and rows without a werkbereichid are skipped.
		/// </summary>
		private string werkbereicheausgeben( int Werkbereichid)
		{
			string tmpData = "";
			// The requested ID opens the list, so the result always contains at least that ID.
			tmpData = "(" + Convert.ToString(Werkbereichid);

			//---holen der Bereichswerte
			IList BereichsobjektValues = dbConn.getSingleRow_Raw(String.Format("SELECT lft, rgt FROM Bereiche WHERE werkbereichid =" + Werkbereichid));

			//---Ermittlung aller zugehöriger Bereiche
			using (IDataReaderEx dataReader = dbConn.getResultReaderEx(string.Format("SELECT werkbereichID FROM " +
			                                                                         "Bereiche WHERE lft > " + (BereichsobjektValues[0]) + " AND rgt < " + 
			                                                                         (BereichsobjektValues[1]) + " AND Werkbereichid IS NOT NULL")))
			{
				while (dataReader.Read())
				{
					tmpData += "," + dataReader.GetString("werkbereichID");
				}
			}
			tmpData += ")";
			return tmpData;
		}

		/// <summary>
		/// Sets the colour of every history set that shares the given SchichtModellSetID,
		/// overwriting any stored colour. A string that does not parse as an integer makes the call
		/// return without touching the database. Database errors are passed on to the caller.
		/// </summary>
		public static void SetAuftragColor(string Schichtmodellsetid, Color Newcolor) 
		{
			int tmpSchichtmodellsetid;
			if (!int.TryParse(Schichtmodellsetid, out tmpSchichtmodellsetid))
				return;
			try
			{
				User.Current.Datenbankverbindung.nonquery(String.Format("UPDATE schichtmodellhistoryset SET color = {0} WHERE SchichtModellSetID = {1}"
				                                                        ,Newcolor.ToArgb(), tmpSchichtmodellsetid));
			}
			catch (Exception el)
			{
				throw el;
			}
			return;
		}

		/// <summary>
		/// Stores a colour for one history set only while its stored colour is still 0, so an
		/// existing colour is kept. CreateFarbe calls this overload after generating a colour.
		/// Database errors are passed on to the caller.
		/// </summary>
		public static void SetAuftragColor(int ID, Color Newcolor) 
		{
			try
			{
				User.Current.Datenbankverbindung.nonquery(String.Format("UPDATE schichtmodellhistoryset SET color = {0} WHERE color = {1} AND schichtmodellhistorysetID = {2}"
				                                                        ,Newcolor.ToArgb(), 0, ID));
			}
			catch (Exception el)
			{
				throw el;
			}
			return;
		}
	}
}
