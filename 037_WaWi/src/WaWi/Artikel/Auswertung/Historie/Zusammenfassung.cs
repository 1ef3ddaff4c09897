/*
 * Computes quantity, value and gross-profit totals for document positions in one area: last year,
 * the current year, last month, the current month and all time, filtered by article, project,
 * category or business partner. The private constructor sets the shared joins, sum columns and
 * document-type filter. Each public constructor appends its own filter to bedingung and, except
 * the article constructor, to bedingungSL, then calls abfrage. abfrage adds a date range for each
 * period and calls mengeWert, which runs the main query and then a parts-list query and adds the
 * two results. The article constructor also reads stock and ordered or allocated quantities.
 */
namespace WaWi.Artikel.Auswertung.Historie
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using FiBuModul.Base;
    using ProjektModul;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using WaWi.Artikel.Artikelstamm;
    using WaWi.Geschäftspartner;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.KategorienControls;
    

    public class Zusammenfassung
    {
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
        public decimal Bestand;
        public decimal VerfügtBestellt;
        public decimal RohErtragVJ;
        public decimal RohErtragVM;
        public decimal RohErtragAktJahr;
        public decimal RohErtragAktMonat;
        public decimal RohErtragGesamt;
        /// <summary>
        /// WHERE clause of the main query, built up by the constructors before abfrage runs.
        /// </summary>
        private string bedingung;
        // The project, category or partner part of bedingung, which the parts-list query adds too.
        private string bedingungSL = "";
        /// <summary>
        /// FROM clause shared by both queries, so joins added for a category filter also apply to
        /// the parts-list query.
        /// </summary>
        private string tabellen;
        private string spalten;
        /// <summary>
        /// Stays zero unless the article constructor sets it; a non-zero value restricts the
        /// parts-list query to that article's positions.
        /// </summary>
        private int artikelID;
        /// <summary>
        /// Reference date for every period, read from the database connection once per instance,
        /// including instances made with the parameterless constructor.
        /// </summary>
        private DateTime dtn = User.Current.Datenbankverbindung.GetDateTime();
        /// <summary>
        /// When true, abfrage skips all period queries, so the period totals stay zero.
        /// </summary>
        private bool rohertragErrechnet;

        private WaWiBereich wawiB;

        private Zusammenfassung(WaWiBereich wawiB)
        {
            this.wawiB = wawiB;
            this.tabellen = "EinkaufBeleg b";
            this.tabellen = this.tabellen + " JOIN EinkaufArtikelPositionen eap ON b.BelegID=eap.BelegID";
            this.tabellen = this.tabellen + " JOIN BestellungArtikelPositionen bap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID";
            this.spalten = "SUM(eap.fpMenge) AS menge,SUM(eap.fpGesamtPreis) AS wert";
            this.spalten = this.spalten + ", SUM(eap.fpRohertrag) as Rohertrag";

            // Einkauf and Verkauf each filter on one document type constant; any other area
            // accepts both through the OR.
            if (wawiB == WaWiBereich.Einkauf)
                this.bedingung = "b.BelegTyp=" + 0x60000005;
            else if (wawiB == WaWiBereich.Verkauf)
                this.bedingung = "b.BelegTyp=" + 0x20000005;
            else
                this.bedingung = "(b.BelegTyp=" + 0x60000005 + " OR b.BelegTyp=" + 0x20000005 + ")";
        }

        public Zusammenfassung(WaWiBereich wawiB, Artikel artikel, bool rohertragErrechnet) : this(wawiB)
        {
            this.wawiB = wawiB;
            this.rohertragErrechnet = rohertragErrechnet;
            this.artikelID = artikel.ID;
            // Only the main query gets this article filter; bedingungSL stays empty because the
            // parts-list query filters through artikelID instead.
            this.bedingung = this.bedingung + " AND bap.ArtikelID=" + artikel.ID;
            this.abfrage();
            // Sums over every Lagervariante row of the article, so several stock variants add up
            // to one figure.
            string text = "SELECT SUM(lv.fpBestand) AS Bestand,SUM(lv.fpBestellt) AS Bestellt,SUM(lv.fpVerfuegt) AS Verfuegt FROM Lagervariante lv WHERE lv.VariantenID=" + artikel.ID;
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(text, new Parameter[0]))
            {
                if (!reader.Read())
                {
                    throw new ZephirRecordNotFoundException(Sprachtools.Translate("Keine Datensätze vorhanden."));
                }
                // Einkauf reports the ordered quantity, Verkauf the allocated one, and any other
                // area reports zero; a NULL sum also becomes zero.
                if (wawiB == WaWiBereich.Einkauf)
                {
                    if (!reader.IsDBNull("Bestellt"))
                    {
                        this.VerfügtBestellt = reader.GetDecimal("Bestellt");
                    }
                    else
                    {
                        this.VerfügtBestellt = 0M;
                    }
                }
                else if (wawiB == WaWiBereich.Verkauf)
                {
                    if (!reader.IsDBNull("Verfuegt"))
                    {
                        this.VerfügtBestellt = reader.GetDecimal("Verfuegt");
                    }
                    else
                    {
                        this.VerfügtBestellt = 0M;
                    }
                }
                else
                {
                    this.VerfügtBestellt = 0M;
                }

                if (!reader.IsDBNull("Bestand"))
                {
                    this.Bestand = reader.GetDecimal("Bestand");
                }
                else
                {
                    this.Bestand = 0M;
                }
            }
        }

        public Zusammenfassung(WaWiBereich wawiB, Projekt projekt) : this(wawiB)
        {
            this.bedingungSL = " AND bap.ProjektID=" + projekt.ID;
            this.bedingung = this.bedingung + this.bedingungSL;
            this.abfrage();
        }

        public Zusammenfassung(WaWiBereich wawiB, Kategorie kategorie) : this(wawiB)
        {
            // The category tree root decides whether to filter by the article's categories or by
            // the customer's categories.
            if (kategorie.Root == (int) (EnumWrapper) KategorienTyp.ArtikelKategorien)
            {
                this.tabellen = this.tabellen + " JOIN Varianten v ON bap.ArtikelID=v.VariantenID JOIN Basisartikel ba ON v.BasisArtikelID=ba.BasisArtikelID JOIN ArtikelKategorienzuordnung ak ON ba.BasisArtikelID=ak.BasisArtikelID JOIN Kategorien k ON ak.KategorienID=k.KategorienID";
                // Taking all categories whose lft and rgt lie inside the chosen category's bounds
                // includes that category and every category below it.
                this.bedingungSL = " AND k.lft>=" + kategorie.Left + " AND k.rgt<=" + kategorie.Right;
                this.bedingung = this.bedingung + this.bedingungSL;
            }
            else
            {
                this.tabellen = this.tabellen + " LEFT JOIN Kunden knd ON b.GeschaeftspartnerID=knd.KundenID JOIN KundenKategorienZuordnung kkz ON knd.KundenID=kkz.KundenID JOIN Kategorien kg ON kkz.KategorienID=kg.KategorienID";
                this.bedingungSL = " AND kg.lft>=" + kategorie.Left + " AND kg.rgt<=" + kategorie.Right;
                this.bedingung = this.bedingung + this.bedingungSL;
            }
            this.abfrage();
        }

        public Zusammenfassung(WaWiBereich wawiB, Geschäftspartner gp) : this(wawiB)
        {
            this.bedingungSL = " AND b.GeschaeftspartnerID=" + gp.ID;
            this.bedingung = this.bedingung + this.bedingungSL;
            this.abfrage();
        }

        /// <summary>
        /// Runs no query, so all totals stay zero and the query strings stay null.
        /// </summary>
        public Zusammenfassung()
        {
        }

        /// <summary>
        /// Each period needs two clause strings from the same dates, one for each query that
        /// mengeWert runs.
        /// </summary>
        private void abfrage()
        {
            if (rohertragErrechnet == false)
            {
                // text carries the full filter for the main query. qsl carries only the date
                // range, because the parts-list query builds its own area and article filter and
                // adds the project, category or partner filter itself.
                string text = this.bedingung + " and bap.eAlternativPosition = 0 AND b.dateAusgang>='" + (this.dtn.Year - 1) + "-1-1' AND b.dateAusgang<='" + (this.dtn.Year - 1) + "-12-31'";
                // The previous year runs from 1 January to 31 December of the reference year minus
                // one.
                string qsl = " AND b.dateAusgang>='" + (this.dtn.Year - 1) + "-1-1' AND b.dateAusgang<='" + (this.dtn.Year - 1) + "-12-31'";
                this.mengeWert(out this.MengeVorjahr, out this.WertVorjahr, out this.RohErtragVJ, this.spalten, this.tabellen, text, qsl);

                // The current year has only a lower bound, so documents dated after the reference
                // date are counted as well.
                text = this.bedingung + " and bap.eAlternativPosition = 0 AND b.dateAusgang>='" + this.dtn.Year + "-1-1'";
                qsl = " AND b.dateAusgang>='" + this.dtn.Year + "-1-1'";
                this.mengeWert(out this.MengeLfdJahr, out this.WertLfdJahr, out this.RohErtragAktJahr, this.spalten, this.tabellen, text, qsl);

                // AddMonths handles the year change: in January the previous month is December of
                // the year before, so vormonat.Year differs from dtn.Year.
                DateTime vormonat = this.dtn.AddMonths(-1);
                text = this.bedingung + " and bap.eAlternativPosition = 0 AND b.dateAusgang>='" + vormonat.Year + "-" + vormonat.Month + "-1' AND b.dateAusgang<='" + vormonat.Year + "-" + vormonat.Month + "-31'";
                qsl = " AND b.dateAusgang>='" + vormonat.Year + "-" + vormonat.Month + "-1' AND b.dateAusgang<='" + vormonat.Year + "-" + vormonat.Month + "-31'";
                this.mengeWert(out this.MengeVormonat, out this.WertVormonat, out this.RohErtragVM, this.spalten, this.tabellen, text, qsl);

                text = this.bedingung + " and bap.eAlternativPosition = 0 AND b.dateAusgang>='" + this.dtn.Year + "-" + this.dtn.Month + "-1'";
                qsl = " AND b.dateAusgang>='" + this.dtn.Year + "-" + this.dtn.Month + "-1'";
                this.mengeWert(out this.MengeLfdMonat, out this.WertLfdMonat, out this.RohErtragAktMonat, this.spalten, this.tabellen, text, qsl);

                // The overall total has no date restriction. It keeps the
                // alternative-position filter in the main query, and the parts-list query gets no
                // extra clause.
                this.mengeWert(out this.MengeGesamt, out this.WertGesamt, out this.RohErtragGesamt, this.spalten, this.tabellen, this.bedingung + " and bap.eAlternativPosition = 0", "");

            }
        }


        /// <summary>
        /// Sets the three outputs from the main query, then adds the parts-list query's sums to
        /// them. Gross profit is kept only for Verkauf; every other area gets zero.
        /// </summary>
        private void mengeWert(out decimal menge, out decimal wert, out decimal rohertrag, string rows, string tables, string clauses, string clausesForSL)
        {
            string text = "SELECT {0} FROM {1} WHERE {2}";
            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(string.Format(text, rows, tables, clauses), new Parameter[0]))
            {
                // An aggregate query without GROUP BY returns one row, so the result of Read is
                // not checked; empty matches show up as NULL sums and become zero.
                reader.Read();
                menge = reader.IsDBNull("menge") ? 0M : reader.GetDecimal("menge");
                wert = reader.IsDBNull("wert") ? 0M : reader.GetDecimal("wert");
                if (this.wawiB == WaWiBereich.Verkauf)
                {
                    rohertrag = reader.IsDBNull("rohertrag") ? 0M : reader.GetDecimal("rohertrag");
                }
                else
                {
                    rohertrag = 0M;
                }
            }

            // Verkauf uses its own document type and every other area uses the Einkauf type, so
            // here an area other than those two does not get the OR of both types that the main
            // query uses.
            int num2 = 0;
            if (this.wawiB == WaWiBereich.Verkauf)
            {
                num2 = 0x20000005;
            }
            else
            {
                num2 = 0x60000005;
            }
            string str2 = (this.artikelID == 0) ? "" : (" AND spos.artikelID = " + this.artikelID.ToString());

            // For each parts-list component of a position, quantity is the position quantity times
            // the component quantity. Value scales the component's unit price and quantity by the
            // parts-list net divided by the position's discounted unit price. Example: position
            // quantity 2 and component quantity 3 add 6 to menge.
            string text2 = "SELECT SUM(((stl.fpnetto/ ( eap.fpGesamtpreis/eap.fpMenge)*(1-(b.fpRabatt/100))*spos.fpeinzelpreis*spos.fpMenge))  -(stl.fpEKPreis/eap.fpekp*spos.fpek*eap.fpMenge*spos.fpMenge)) as rohertrag, SUM(eap.fpMenge*spos.fpMenge) as menge,  SUM(((stl.fpnetto/((eap.fpGesamtpreis/eap.fpMenge)*(1-(b.fpRabatt/100)))*spos.fpeinzelpreis)*spos.fpMenge)) as wert FROM " + tables + " JOIN Stuecklisten stl on bap.StuecklisteID = stl.StuecklistenID JOIN stklst_positionen spos on stl.StuecklistenID = spos.StuecklistenID  where bap.eAlternativPosition = 0" + str2 + " AND b.BelegTyp=" + num2 + " " + clausesForSL + this.bedingungSL;

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(text2, new Parameter[0]))
            {
                reader.Read();
                // Adds to the main query's figures already in the outputs, so a position is
                // counted once through its own line and once through its parts-list components.
                menge = menge + ((reader.IsDBNull("menge") ? 0M : reader.GetDecimal("menge")));
                wert = wert + ((reader.IsDBNull("wert") ? 0M : reader.GetDecimal("wert")));
                if (this.wawiB == WaWiBereich.Verkauf)
                {
                    rohertrag = rohertrag + ((reader.IsDBNull("rohertrag") ? 0M : reader.GetDecimal("rohertrag")));
                }
                else
                {
                    // Keeps gross profit at zero outside Verkauf, matching the main query step.
                    rohertrag = 0M;
                }
            }
        }
    }
}
