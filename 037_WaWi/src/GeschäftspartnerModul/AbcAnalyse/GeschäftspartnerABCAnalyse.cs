/*
 * Classifies business partners into A, B and C from their summed document values and stores the
 * result in the temporary table kundenAbcZuordnung. Callers set the filter properties, call
 * DeleteTempTable and then AnalyseDurchführen, read each class with the SQL from GetQuery, and can
 * write the new letters back with Übernehmen. These steps share the temporary table and, in the
 * cumulative path, the session variable @summe, so they must all run on the same database session.
 * Each partner's value is invoices minus credit notes of the matching document types within the
 * date range.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.AbcAnalyse;
using AuswertungsArt = WaWi.Artikel.Auswertung.AbcAnalyse.AuswertungsArt;
using BerechnungsArt = WaWi.Artikel.Auswertung.AbcAnalyse.BerechnungsArt;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.KategorienControls;

namespace GeschäftspartnerModul.AbcAnalyse
{
    public class GeschäftspartnerABCAnalyse : IDatensatz, IDatabaseRow
    {
        /// <summary>
        /// These messages are translated through Sprachtools.Translate and thrown only by the
        /// validation in AnalyseDurchführenEinfachUmsatz.
        /// </summary>
        private const string QUERY_NUMMER_GRÖßER_Z = "Nummer Von darf nicht größer als Nummer Bis sein";
        private const string QUERY_DATUM_GRÖßER_Z = "Datum Von darf nicht größer als Datum Bis sein";
        private const string QUERY_UNTERGRENZE_B_GRÖßER_A = "Untergrenze B darf nicht größer als Untergrenze A sein";

        /// <summary>
        /// Chooses between the rohgewinn and umsatz columns through SortCriteria and
        /// SortCriteriaColumn; any value other than Rohertrag counts as Umsatz.
        /// </summary>
        AuswertungsArt auswertungsArt;
            /// <summary>
            /// Bezieht sich auf Umsatz oder Rohertrag
            /// </summary>
            public AuswertungsArt AuswertungsArt
            {
                get { return auswertungsArt; }
                set { auswertungsArt = value; }
            }
        int nummerVon;
        int nummerBis;
        ZephirDate datumVon;
        ZephirDate datumBis;
        /// <summary>
        /// How the two limits are read depends on BerechnungsArt: as percentages of the total, as
        /// absolute cumulative amounts, or as per-partner thresholds in the simple comparison.
        /// </summary>
        decimal untergrenzeA;
        decimal untergrenzeB;
        Kategorie kategorie;
        GeschäftspartnerTyp typ;
        bool nurGeänderte;
        private BerechnungsArt berechnungsArt;
        /// <summary>
        /// Berechnungsart (Einfach oder Pareto)
        /// </summary>
        public BerechnungsArt BerechnungsArt
        {
            get { return berechnungsArt; }
            set { berechnungsArt = value; }
        }

        /// <summary>
        /// Kunden oder Lieferanten
        /// </summary>
        public GeschäftspartnerTyp GeschäftspartnerTyp
        {
            get { return typ; }
            set { typ = value; }
        }

        /// <summary>
        /// Wenn gesetzt werden nur Kunden gelesen, die eine Änderung ihres ABC Kennzeichens erfordern
        /// </summary>
        public bool NurGeänderte
        {
            get { return nurGeänderte; }
            set { nurGeänderte = value; }
        }

        /// <summary>
        /// Untere Nummerngrenze
        /// </summary>
        public int NummerVon
        {
            get { return nummerVon; }
            set { nummerVon = value; }
        }

        /// <summary>
        /// Obere Nummerngrenze
        /// </summary>
        public int NummerBis
        {
            get { return nummerBis; }
            set { nummerBis = value; }
        }

        /// <summary>
        /// Untere Datumsgrenze für Rechnungsdatum
        /// </summary>
        public ZephirDate DatumVon
        {
            get { return datumVon; }
            set { datumVon = value; }
        }

        /// <summary>
        /// Obere Datumsgrenze für Rechnungsdatum
        /// </summary>
        public ZephirDate DatumBis
        {
            get { return datumBis; }
            set { datumBis = value; }
        }

        /// <summary>
        /// Untergrenze zwischen B und C
        /// </summary>
        public decimal UntergrenzeB
        {
            get { return untergrenzeB; }
            set { untergrenzeB = value; }
        }

        /// <summary>
        /// Untergrenze zwischen A und B
        /// </summary>
        public decimal UntergrenzeA
        {
            get { return untergrenzeA; }
            set { untergrenzeA = value; }
        }

        /// <summary>
        /// Kategorie
        /// </summary>
        public Kategorie Kategorie
        {
            get
            {
                return kategorie;
            }
            set
            {
                kategorie = value;
            }
        }

        public GeschäftspartnerABCAnalyse()
        {
        }

        /// <summary>
        /// Compares against the boxed Int32 0, so a decimal zero is not treated as empty.
        /// </summary>
        private bool IsNullOrEmpty(object obj)
        {
            return obj == null || obj.Equals("") || obj.Equals(0);
        }

        /// <summary>
        /// Returns " and fieldname between x and y " when both bounds are set, a one-sided &gt;= or
        /// &lt;= when only one is set, and a single space when neither is. For example,
        /// ("k.nummer", 100, null) gives " and k.nummer&gt;=100 ". Because the fragment starts with
        /// "and", the caller must already have a condition in front of it.
        /// </summary>
        private string BetweenTest(string fieldname, object from, object to)
        {
            string teilquery;
            if (!IsNullOrEmpty(from) && !IsNullOrEmpty(to))
                teilquery = " and " + fieldname + " between " + DbTools.ValueToDBValue(from) + " and " + DbTools.ValueToDBValue(to);
            else if (!IsNullOrEmpty(from))
                teilquery = " and " + fieldname + ">=" + DbTools.ValueToDBValue(from);
            else if (!IsNullOrEmpty(to))
                teilquery = " and " + fieldname + "<=" + DbTools.ValueToDBValue(to);
            else
                teilquery = "";
            return teilquery + " ";
        }

        /// <summary>
        /// Names the alias columns computed in the analysis queries, not the columns of
        /// einkaufbeleg.
        /// </summary>
        public string SortCriteria()
        {
            if (AuswertungsArt == AuswertungsArt.Rohertrag)
                return "rohgewinn ";
            else
                return "umsatz ";
        }

        /// <summary>
        /// Names the einkaufbeleg column that is summed for the overall total in
        /// AnalyseDurchführen.
        /// </summary>
        public string SortCriteriaColumn()
        {
            if (AuswertungsArt == AuswertungsArt.Rohertrag)
                return "fpRohgewinn ";
            else
                return "fpGesamtwert ";
        }

        /// <summary>
        /// Each partner is classified only by its own value: below UntergrenzeB gives C, below
        /// UntergrenzeA gives B, otherwise A. With A=10000 and B=2000, a value of 1500 gives C,
        /// 5000 gives B and 12000 gives A.
        /// </summary>
        private void AnalyseDurchführenEinfachUmsatz()
        {
            // A NummerBis of 0 means there is no upper limit, so the number check applies only
            // when NummerBis is set.
            if (NummerBis != 0 && NummerVon > NummerBis)
                throw new ZephirIllegalOperationException(Sprachtools.Translate(QUERY_NUMMER_GRÖßER_Z));
            if (DatumVon != null && DatumBis != null && DatumVon > DatumBis)
                throw new ZephirIllegalOperationException(Sprachtools.Translate(QUERY_DATUM_GRÖßER_Z));
            if (UntergrenzeB > UntergrenzeA)
                throw new ZephirIllegalOperationException(Sprachtools.Translate(QUERY_UNTERGRENZE_B_GRÖßER_A));

            WindowsControlLibrary.Belege.BelegTyp typPositiv, typNegativ;
            if (typ == GeschäftspartnerTyp.Kunde)
            {
                typPositiv = WindowsControlLibrary.Belege.BelegTyp.Rechnung;
                typNegativ = WindowsControlLibrary.Belege.BelegTyp.Gutschrift;
            }
            else
            {
                typPositiv = WindowsControlLibrary.Belege.BelegTyp.Eingangsrechnung;
                typNegativ = WindowsControlLibrary.Belege.BelegTyp.Lieferantengutschrift;
            }

            // Invoices add to the value and credit notes subtract from it; for suppliers the
            // incoming-invoice and supplier-credit types are used instead.
            string whereForPositiv = "b1.belegtyp=" + (int)typPositiv + " " + BetweenTest("b1.dateausgang", DatumVon, DatumBis);
            string whereForNegativ = "b2.belegtyp=" + (int)typNegativ + " " + BetweenTest("b2.dateausgang", DatumVon, DatumBis);

            string query = @"
				create temporary table kundenAbcZuordnung

				select
				*,				
				if (" + SortCriteria() + "<" + DbTools.ValueToDBValue(UntergrenzeB) + ", 'C', if (" + SortCriteria() + "<" + DbTools.ValueToDBValue(UntergrenzeA) + ", 'B', 'A')) as newABC\r\n" + @"				from(

				select 
				k.Nummer, 
				k.aFirm1, 
				k.aABC as oldAbc, 
				k.KundenID,
				ifnull((select sum(fpGesamtwert) from einkaufbeleg b1 where b1.GeschaeftspartnerID=k.kundenID and " + whereForPositiv + @"),0)
				- ifnull((select sum(fpGesamtwert) from einkaufbeleg b2 where b2.GeschaeftspartnerID=k.kundenID and " + whereForNegativ + @"),0)
				as umsatz,
				ifnull((select sum(fpRohgewinn) from einkaufbeleg b1 where b1.GeschaeftspartnerID=k.kundenID and " + whereForPositiv + @"),0)
				- ifnull((select sum(fpRohgewinn) from einkaufbeleg b2 where b2.GeschaeftspartnerID=k.kundenID and " + whereForNegativ + @"),0)
				as rohgewinn,
				ifnull((select count(fpGesamtwert) from einkaufbeleg b1 where b1.GeschaeftspartnerID=k.kundenID and " + whereForPositiv + @"),0)
				- ifnull((select count(fpGesamtwert) from einkaufbeleg b2 where b2.GeschaeftspartnerID=k.kundenID and " + whereForNegativ + @"),0)
				as anzahlBelege
				";

            query += " from kunden k ";

            // Nested-set filter that selects the chosen category and all categories inside its
            // lft/rgt range within the same root.
            if (Kategorie != null)
                query += @"
				join kategorien kat on kat.lft>=" + Kategorie.Left + " and kat.rgt<=" + Kategorie.Right + " and kat.root=" + Kategorie.Root + " join KundenKategorienzuordnung agz on agz.KategorienID=kat.KategorienID and k.KundenID=agz.KundenID ";

            // The "1=1" gives BetweenTest's leading "and" a condition to attach to. A number of 0
            // is passed as null so that it produces no bound.
            query += " where 1=1 " + BetweenTest("k.nummer", (NummerVon == 0 ? null : NummerVon), (NummerBis == 0 ? null : NummerBis));
            // Drops partners with no matching documents, or whose invoice and credit-note counts
            // cancel out.
            query += " having anzahlBelege!=0)as kk";
            // Unlike the cumulative path, this path applies the number, category and changed-only
            // filters while building the table itself.
            if (nurGeänderte)
                query += " having newABC!=oldAbc ";

            User.Current.Datenbankverbindung.nonquery(query);
        }

        /// <summary>
        /// Löscht die Tabelle mit dem Ergebnis der Auswertung
        /// </summary>
        public void DeleteTempTable()
        {
            // Must run before a new analysis, because create temporary table fails if
            // kundenAbcZuordnung still exists in the session.
            User.Current.Datenbankverbindung.nonquery("drop temporary table if exists kundenAbcZuordnung");
        }

        /// <summary>
        /// Führt die eigentliche Auswertung des Belegbestandes durch
        /// </summary>
        public void AnalyseDurchführen()
        {
            WindowsControlLibrary.Belege.BelegTyp typPositiv, typNegativ;
            if (typ == GeschäftspartnerTyp.Kunde)
            {
                typPositiv = WindowsControlLibrary.Belege.BelegTyp.Rechnung;
                typNegativ = WindowsControlLibrary.Belege.BelegTyp.Gutschrift;
            }
            else
            {
                typPositiv = WindowsControlLibrary.Belege.BelegTyp.Eingangsrechnung;
                typNegativ = WindowsControlLibrary.Belege.BelegTyp.Lieferantengutschrift;
            }

            string whereForPositiv = "b1.belegtyp=" + (int)typPositiv + " " + BetweenTest("b1.dateausgang", DatumVon, DatumBis);
            string whereForNegativ = "b2.belegtyp=" + (int)typNegativ + " " + BetweenTest("b2.dateausgang", DatumVon, DatumBis);

            // The total covers all partners' documents of the chosen types and dates, without the
            // number or category filters.
            string gesamtwertQuery = @"select 
				  ifnull((select sum(" + SortCriteriaColumn() + @") from einkaufbeleg b1 where " + whereForPositiv + @"),0)
				- ifnull((select sum(" + SortCriteriaColumn() + @") from einkaufbeleg b2 where " + whereForNegativ + "),0)";

            string gesamtwert = User.Current.Datenbankverbindung.gettext(gesamtwertQuery);
            // A null result from gettext is treated as a total of 0.
            decimal gesamtwert2 = gesamtwert == null ? 0.0m : decimal.Parse(gesamtwert);

            decimal UntergrenzeAAbsolut, UntergrenzeBAbsolut;

            // The three computation methods either return absolute A and B limits or hand off to
            // the simple comparison, which also builds the table and returns early. Any other
            // value throws.
            if (BerechnungsArt == BerechnungsArt.ProzentualGesamtumsatz)
            {
                // Example: with a total of 1000, UntergrenzeA=80 and UntergrenzeB=15, the limits
                // are 800 and 150. That makes the cumulative cutoffs 800 for A and 950 for B.
                UntergrenzeAAbsolut = gesamtwert2 * UntergrenzeA / 100.0m;
                UntergrenzeBAbsolut = gesamtwert2 * UntergrenzeB / 100.0m;
            }
            else if (BerechnungsArt == BerechnungsArt.VomGesamtumsatz)
            {
                // Here both limits are already absolute amounts and are used unchanged.
                UntergrenzeAAbsolut = UntergrenzeA;
                UntergrenzeBAbsolut = UntergrenzeB;
            }
            else if (BerechnungsArt == BerechnungsArt.EinfacherUmsatzvergleich)
            {
                AnalyseDurchführenEinfachUmsatz();
                return;
            }
            else
                throw new InvalidOperationException();

            // Resets the running total in the session; without this a second run would keep adding
            // to the previous run's sum.
            User.Current.Datenbankverbindung.nonquery("set @summe=0");

            // The inner query orders partners by value in descending order, and the outer select
            // adds each value to @summe. A partner is A while the running sum is at most the A
            // limit, B while it is at most A+B, and C otherwise. With values 500, 300, 100, 60 and
            // 40 and cutoffs 800 and 950, the running sums 500, 800, 900, 960 and 1000 give A, A,
            // B, C, C.
            string query = @"
			create temporary table kundenAbcZuordnung

			select 		
			*,
			@summe:=@summe+" + SortCriteria() + @" as counter,
			if (@summe<=" + DbTools.ValueToDBValue(UntergrenzeAAbsolut) + @", 'A',
				if (@summe<=" + DbTools.ValueToDBValue(UntergrenzeBAbsolut + UntergrenzeAAbsolut) + @", 'B', 'C')) as newAbc

			from(

			select

			KundenID,
			Nummer,
			afirm1,
			  ifnull((select sum(fpGesamtwert) from einkaufbeleg b1 where b1.GeschaeftspartnerID=k.kundenID and " + whereForPositiv + @"),0)
			- ifnull((select sum(fpGesamtwert) from einkaufbeleg b2 where b2.GeschaeftspartnerID=k.kundenID and " + whereForNegativ + @"),0)
			as umsatz,
			  ifnull((select sum(fpRohgewinn) from einkaufbeleg b1 where b1.GeschaeftspartnerID=k.kundenID and " + whereForPositiv + @"),0)
			- ifnull((select sum(fpRohgewinn) from einkaufbeleg b2 where b2.GeschaeftspartnerID=k.kundenID and " + whereForNegativ + @"),0)
			as rohgewinn,
			  ifnull((select count(fpGesamtwert) from einkaufbeleg b1 where b1.GeschaeftspartnerID=k.kundenID and " + whereForPositiv + @"),0)
			- ifnull((select count(fpGesamtwert) from einkaufbeleg b2 where b2.GeschaeftspartnerID=k.kundenID and " + whereForNegativ + @"),0)
			as anzahlBelege,
			aAbc as oldAbc

			from kunden k";

            // In this path the number and category filters are not applied while the table is
            // built; GetQuery and Übernehmen apply them when reading and writing back.
            query += " having anzahlBelege!=0  order by " + SortCriteria() + " desc ) as k_inner ";

            User.Current.Datenbankverbindung.nonquery(query);
        }

        public string GetQuery(char abc)
        {
            // Only builds the SQL for one class letter and does not run it; AnalyseDurchführen
            // must already have created kundenAbcZuordnung.
            string sqlQuery = @"select distinct kaz.nummer, kaz.aFirm1, kaz.anzahlBelege, kaz.umsatz, kaz.rohgewinn, kaz.oldAbc, kaz.kundenID from kundenAbcZuordnung kaz, kunden k ";

            if (Kategorie != null)
                sqlQuery += @"
				join kategorien kat on kat.lft>=" + Kategorie.Left + " and kat.rgt<=" + Kategorie.Right + " and kat.root=" + Kategorie.Root + " join KundenKategorienzuordnung agz on agz.KategorienID=kat.KategorienID and k.KundenID=agz.KundenID\t";

            sqlQuery += " where  k.kundenID=kaz.kundenID and newabc='" + abc + "'" + BetweenTest("k.nummer", (NummerVon == 0 ? null : NummerVon), (NummerBis == 0 ? null : NummerBis));

            if (nurGeänderte)
                sqlQuery += " and oldABC!=newAbc";

            return sqlQuery;
        }

        /// <summary>
        /// Überträgt das ABC Kennzeichen in den Kundendatensatz
        /// </summary>
        public void Übernehmen()
        {
            // Copies newABC into kunden.aABC for every row in the temporary table that passes the
            // same number, category and changed-only filters that GetQuery uses.
            string sqlQuery = @"
				update kunden k, kundenAbcZuordnung kaz 
				set k.aABC = kaz.newABC 
				where kaz.kundenID=k.kundenID ";

            sqlQuery += BetweenTest("k.nummer", (NummerVon == 0 ? null : NummerVon), (NummerBis == 0 ? null : NummerBis));

            // An exists subquery checks category membership, so the update does not depend on how
            // many matching categories a partner has.
            if (Kategorie != null)
                sqlQuery += " and exists (select 1 from kategorien kat join KundenKategorienzuordnung agz on agz.KategorienID=kat.KategorienID where kat.lft>=" + Kategorie.Left + " and kat.rgt<=" + Kategorie.Right + " and kat.root=" + Kategorie.Root + " and agz.KundenID=k.KundenID) ";

            if (nurGeänderte)
                sqlQuery += " and kaz.oldABC!=kaz.newAbc";

            User.Current.Datenbankverbindung.nonquery(sqlQuery);
        }
        #region IDatensatz Members

        /// <summary>
        /// Only SetModified sets this flag, and both Reject and Save clear it.
        /// </summary>
        bool modified;

        public bool IsNew
        {
            // The analysis is never a new record, and Delete always throws.
            get { return false; }
        }

        public bool Modified
        {
            get { return modified; }
        }

        public void SetModified()
        {
            modified = true;
        }

        public void Reject()
        {
            modified = false;
        }

        public void Delete()
        {
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Save only resets the flag and stores nothing; partner data changes only through
        /// Übernehmen.
        /// </summary>
        public void Save()
        {
            modified = false;
        }

        #endregion

        #region IDatabaseRow Members

        public int ID
        {
            // The analysis has no database row of its own, so its ID is always 0.
            get { return 0; }
        }

        #endregion
    }
}
