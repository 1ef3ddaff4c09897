/*
 * Computes purchase and sales totals for one article, project, category or business partner:
 * quantity, value and, for sales, gross profit for the previous year, current year, previous
 * month, current month and all time, plus stock figures for an article. Each public constructor
 * chains to the private one, which sets the shared tables, sum columns and document-type filter,
 * then appends its own filter to bedingung and calls abfrage. abfrage builds a date clause per
 * period and calls mengeWert five times; mengeWert runs one query over direct positions and a
 * second over bill-of-materials positions and adds both results into the public fields.
 */
using WindowsControlLibrary.Base;
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using GeschäftspartnerModul;
using ProjektModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.KategorienControls;

namespace ArtikelModul
{
    public class Zusammenfassung
    {
        /// <summary>
        /// The Menge, Wert and RohErtrag fields come in groups of five periods filled by abfrage;
        /// they stay 0 when abfrage returns early or the instance comes from the parameterless
        /// constructor.
        /// </summary>
        public decimal MengeVorjahr;
        public decimal MengeLfdJahr;
        public decimal MengeVormonat;
        public decimal MengeLfdMonat;
        public decimal MengeGesamt;
        public decimal WertVorjahr;
        public decimal WertLfdJahr;
        public decimal WertVormonat;
        public decimal WertLfdMonat;
        public decimal WertGesamt;
        /// <summary>
        /// Bestand and VerfügtBestellt are set only by the article constructor.
        /// </summary>
        public decimal Bestand;
        /// <summary>
        /// Holds the ordered quantity for purchasing, the committed quantity for sales and 0 for
        /// any other area.
        /// </summary>
        public decimal VerfügtBestellt;
        public decimal RohErtragVJ;
        public decimal RohErtragVM;
        public decimal RohErtragAktJahr;
        public decimal RohErtragAktMonat;
        public decimal RohErtragGesamt;
        /// <summary>
        /// Database server time, read once per instance in every constructor including the
        /// parameterless one; all period bounds derive from it.
        /// </summary>
        private DateTime dtn = Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime();
        /// <summary>
        /// WHERE clause of the direct-position query: document-type filter plus the constructor's
        /// own filter; abfrage appends the alternative-position and date conditions to copies of
        /// it.
        /// </summary>
        private string bedingung;
        // The project, category or partner part of bedingung, which the bill-of-materials query
        // adds too.
        private string bedingungSL = "";
        /// <summary>
        /// FROM clause shared by both queries in mengeWert; the category constructor extends it
        /// with joins, which the bill-of-materials query then also gets.
        /// </summary>
        private string tabellen;
        private string spalten;
        private int artikelID;
        /// <summary>
        /// When true, abfrage does nothing, so only the stock figures are loaded.
        /// </summary>
        private bool rohertragErrechnet;
        private WaWiBereich wawiB;

        /// <summary>
        /// Sets up the base query; any area other than Einkauf or Verkauf selects both document
        /// types.
        /// </summary>
        private Zusammenfassung(WaWiBereich wawiB)
        {
            this.wawiB = wawiB;
            tabellen = "EinkaufBeleg b";
            tabellen += " JOIN EinkaufArtikelPositionen eap ON b.BelegID=eap.BelegID";
            tabellen += " JOIN BestellungArtikelPositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID";
            spalten = "SUM(eap.fpMenge) AS menge,SUM(eap.fpGesamtPreis) AS wert";
            spalten += ", SUM(eap.fpRohertrag) as Rohertrag";
            if (wawiB == WaWiBereich.Einkauf)
                bedingung = "b.BelegTyp=" + (int)BelegTyp.EinkaufEingang;
            else if (wawiB == WaWiBereich.Verkauf)
                bedingung = "b.BelegTyp=" + (int)BelegTyp.VerkaufAusgang;
            else
                bedingung = "(b.BelegTyp=" + (int)BelegTyp.EinkaufEingang + " OR b.BelegTyp=" + (int)BelegTyp.VerkaufAusgang + ")";
        }

        /// <summary>
        /// rohertragErrechnet must be set before abfrage runs, because abfrage checks it first.
        /// </summary>
        public Zusammenfassung(WaWiBereich wawiB, WaWi.Artikel.Artikelstamm.Artikel artikel, bool rohertragErrechnet) : this(wawiB)
        {
            this.wawiB = wawiB;
            this.rohertragErrechnet = rohertragErrechnet;
            // A nonzero artikelID also narrows the bill-of-materials query in mengeWert to this
            // article's positions; the other constructors leave it 0 so every position of their
            // project, category or partner is counted.
            this.artikelID = artikel.ID;
            // Direct positions are matched on the ordered article, while mengeWert matches
            // bill-of-materials components on spos.artikelID, so the totals include the article
            // sold directly and as part of lists.
            this.bedingung += " AND bap.ArtikelID=" + artikel.ID;
            this.abfrage();
            // Sums stock over all Lagervariante rows of this variant ID; each SUM is NULL when
            // there are none, hence the IsDBNull checks below.
            string cmdText = "SELECT SUM(lv.fpBestand) AS Bestand,SUM(lv.fpBestellt) AS Bestellt,SUM(lv.fpVerfuegt) AS Verfuegt FROM Lagervariante lv WHERE lv.VariantenID=" + artikel.ID;
            using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(cmdText))
            {
                if (!dataReaderEx.Read())
                    throw new FenvitoRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Keine Datensätze vorhanden."));
                if (wawiB == WaWiBereich.Einkauf && !dataReaderEx.IsDBNull("Bestellt"))
                    this.VerfügtBestellt = dataReaderEx.GetDecimal("Bestellt");
                else if (wawiB == WaWiBereich.Verkauf && !dataReaderEx.IsDBNull("Verfuegt"))
                    this.VerfügtBestellt = dataReaderEx.GetDecimal("Verfuegt");
                else
                    this.VerfügtBestellt = 0M;
                if (!dataReaderEx.IsDBNull("Bestand"))
                    this.Bestand = dataReaderEx.GetDecimal("Bestand");
                else
                    this.Bestand = 0M;
            }
        }

        public Zusammenfassung(WaWiBereich wawiB, Projekt projekt)
          : this(wawiB)
        {
            // The project filter applies to the order position, not the document header.
            this.bedingungSL = " AND bap.ProjektID=" + (object)projekt.ID;
            this.bedingung += this.bedingungSL;
            this.abfrage();
        }

        public Zusammenfassung(WaWiBereich wawiB, Kategorie kategorie)
          : this(wawiB)
        {
            // Product categories filter on the article's categories via variant and base article;
            // the lft/rgt bounds select the category and every category nested inside it, as in a
            // nested-set tree. Any other root is handled as a customer category.
            if (kategorie.Root == (int)(EnumWrapper)KategorienTyp.WarenKategorien)
            {
                this.tabellen += " JOIN Varianten v ON bap.ArtikelID=v.VariantenID JOIN Basisartikel ba ON v.BasisArtikelID=ba.BasisArtikelID JOIN ArtikelKategorienzuordnung ak ON ba.BasisArtikelID=ak.BasisArtikelID JOIN Kategorien k ON ak.KategorienID=k.KategorienID";
                this.bedingungSL = " AND k.lft>=" + kategorie.Left + " AND k.rgt<=" + kategorie.Right;
                this.bedingung = this.bedingung + this.bedingungSL;
            }
            else
            {
                // Documents are linked to the partner through the customer table and its category
                // assignments; the following inner joins drop documents whose partner has no
                // matching customer category.
                this.tabellen += " LEFT JOIN Kunden knd ON b.GeschaeftspartnerID=knd.KundenID JOIN KundenKategorienZuordnung kkz ON knd.KundenID=kkz.KundenID JOIN Kategorien kg ON kkz.KategorienID=kg.KategorienID";
                this.bedingungSL = " AND kg.lft>=" + kategorie.Left + " AND kg.rgt<=" + kategorie.Right;
                this.bedingung = this.bedingung + this.bedingungSL;
            }
            this.abfrage();
        }

        public Zusammenfassung(WaWiBereich wawiB, Geschäftspartner gp)
          : this(wawiB)
        {
            // The partner filter applies to the document header, so every position of that
            // partner's documents counts.
            this.bedingungSL = " AND b.GeschaeftspartnerID=" + (object)gp.ID;
            this.bedingung += this.bedingungSL;
            this.abfrage();
        }

        /// <summary>
        /// Leaves every total at 0 and bedingung unset; only the time lookup in the field
        /// initializer runs.
        /// </summary>
        public Zusammenfassung()
        {
        }

        /// <summary>
        /// Fills the five period groups in a fixed order: previous year, current year, previous
        /// month, current month, all time. Date bounds are written as unpadded year-month-day text
        /// and compared with b.dateAusgang.
        /// </summary>
        private void abfrage()
        {
            if (this.rohertragErrechnet)
                return;
            // The main clause excludes alternative positions; the second string holds only the
            // date range, because the bill-of-materials query builds its own base filter and adds
            // the project, category or partner filter itself.
            string bedingung1 = this.bedingung + " and bap.eAlternativPosition = 0 AND b.dateAusgang>='" + (object)(this.dtn.Year - 1) + "-1-1' AND b.dateAusgang<='" + (object)(this.dtn.Year - 1) + "-12-31'";
            string bedingung2 = " AND b.dateAusgang>='" + (object)(this.dtn.Year - 1) + "-1-1' AND b.dateAusgang<='" + (object)(this.dtn.Year - 1) + "-12-31'";
            this.mengeWert(out this.MengeVorjahr, out this.WertVorjahr, out this.RohErtragVJ, this.spalten, this.tabellen, bedingung1, bedingung2);
            string bedingung3 = this.bedingung + " and bap.eAlternativPosition = 0 AND b.dateAusgang>='" + (object)this.dtn.Year + "-1-1'";
            // The current-year and current-month ranges have only a lower bound, so documents
            // dated after the database time count too.
            string str1 = " AND b.dateAusgang>='" + (object)this.dtn.Year + "-1-1'";
            this.mengeWert(out this.MengeLfdJahr, out this.WertLfdJahr, out this.RohErtragAktJahr, this.spalten, this.tabellen, bedingung3, str1);
            // Stepping back from the first of the month keeps the year right: in January, vormonat
            // becomes December of the previous year and letzterTag is 31; in March of a leap year
            // it is February with 29.
            DateTime vormonat = new DateTime(this.dtn.Year, this.dtn.Month, 1).AddMonths(-1);
            int letzterTag = DateTime.DaysInMonth(vormonat.Year, vormonat.Month);
            string bedingung4 = this.bedingung + " and bap.eAlternativPosition = 0 AND b.dateAusgang>='" + (object)vormonat.Year + "-" + (object)vormonat.Month + "-1' AND b.dateAusgang<='" + (object)vormonat.Year + "-" + (object)vormonat.Month + "-" + (object)letzterTag + "'";
            string bedingung5 = " AND b.dateAusgang>='" + (object)vormonat.Year + "-" + (object)vormonat.Month + "-1' AND b.dateAusgang<='" + (object)vormonat.Year + "-" + (object)vormonat.Month + "-" + (object)letzterTag + "'";
            this.mengeWert(out this.MengeVormonat, out this.WertVormonat, out this.RohErtragVM, this.spalten, this.tabellen, bedingung4, bedingung5);
            string bedingung6 = this.bedingung + " and bap.eAlternativPosition = 0 AND b.dateAusgang>='" + (object)this.dtn.Year + "-" + (object)this.dtn.Month + "-1'";
            string str2 = " AND b.dateAusgang>='" + (object)this.dtn.Year + "-" + (object)this.dtn.Month + "-1'";
            this.mengeWert(out this.MengeLfdMonat, out this.WertLfdMonat, out this.RohErtragAktMonat, this.spalten, this.tabellen, bedingung6, str2);
            // The overall total passes no date range but the alternative-position filter, so
            // alternative positions are left out here as in the four periods.
            this.mengeWert(out this.MengeGesamt, out this.WertGesamt, out this.RohErtragGesamt, this.spalten, this.tabellen, this.bedingung + " and bap.eAlternativPosition = 0", "");
        }

        /// <summary>
        /// Writes menge, wert and rohertrag from the direct query, then adds the bill-of-materials
        /// result to them. rows, tables and clauses fill the first query's template; clausesForSL
        /// is the date range for the second.
        /// </summary>
        private void mengeWert(out decimal menge, out decimal wert, out decimal rohertrag, string rows, string tables, string clauses, string clausesForSL)
        {
            string cmdText1 = "SELECT {0} FROM {1} WHERE {2}";
            using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(string.Format(cmdText1, (object)rows, (object)tables, (object)clauses)))
            {
                // An aggregate without GROUP BY always returns one row, so the Read result is not
                // checked; SUM over no rows gives NULL, read as 0.
                dataReaderEx.Read();
                menge = dataReaderEx.IsDBNull("menge") ? 0M : dataReaderEx.GetDecimal("menge");
                wert = dataReaderEx.IsDBNull("wert") ? 0M : dataReaderEx.GetDecimal("wert");
                // Gross profit is read only for sales; other areas get 0.
                rohertrag = this.wawiB != WaWiBereich.Verkauf ? 0M : (dataReaderEx.IsDBNull("rohertrag") ? 0M : dataReaderEx.GetDecimal("rohertrag"));
            }
            // The second query filters by a single document type: sales documents for Verkauf,
            // purchase receipts otherwise, so in the combined area it counts only purchase
            // receipts.
            int num = this.wawiB == WaWiBereich.Verkauf ? (int)BelegTyp.VerkaufAusgang : (int)BelegTyp.EinkaufEingang;
            string str = this.artikelID != 0 ? " AND spos.artikelID = " + (object)this.artikelID : "";
            // Each component's quantity is the position quantity times its quantity per list, e.g.
            // 3 sets of a list holding 2 pieces give 6. Value and profit scale the component price
            // by the ratio of the list's net price to the position's unit price, together with the
            // document discount. bedingungSL adds the project, category or partner filter; the
            // category joins come in through tables.
            string cmdText2 = "SELECT SUM(((stl.fpnetto/ ( eap.fpGesamtpreis/eap.fpMenge)*(1-(b.fpRabatt/100))*spos.fpeinzelpreis*spos.fpMenge))  -(stl.fpEKPreis/eap.fpekp*spos.fpek*eap.fpMenge*spos.fpMenge)) as rohertrag, SUM(eap.fpMenge*spos.fpMenge)" +
              " as menge,  SUM(((stl.fpnetto/((eap.fpGesamtpreis/eap.fpMenge)*(1-(b.fpRabatt/100)))*spos.fpeinzelpreis)*spos.fpMenge)) as wert FROM " + tables + " JOIN Stuecklisten stl on bap.StuecklisteID = stl.StuecklistenID JOIN stklst_positionen spos on stl.StuecklistenID = spos.StuecklistenID " +
              " where bap.eAlternativPosition = 0" + str + " AND b.BelegTyp=" + num + " " + clausesForSL + this.bedingungSL;
            using (IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(cmdText2))
            {
                dataReaderEx.Read();
                // Adds rather than replaces, so each out value combines the direct and the
                // component totals.
                menge = (dataReaderEx.IsDBNull("menge") ? 0M : dataReaderEx.GetDecimal("menge")) + menge;
                wert = (dataReaderEx.IsDBNull("wert") ? 0M : dataReaderEx.GetDecimal("wert")) + wert;
                if (this.wawiB == WaWiBereich.Verkauf)
                {
                    rohertrag = (dataReaderEx.IsDBNull("rohertrag") ? 0M : dataReaderEx.GetDecimal("rohertrag")) + rohertrag;
                }
                else
                {
                    rohertrag = 0M;
                }
            }
        }
    }
}
