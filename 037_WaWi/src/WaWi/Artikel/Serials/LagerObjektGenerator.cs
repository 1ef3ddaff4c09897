/*
 * Builds and runs one aggregated SQL query over variants, storage places, areas and locations, and
 * turns each result row into a LagerObjekt holding stock, planned quantities, prices and a text
 * for where the stock lies; LeoPopupForm is a dialog that lists LagerEinzelobjekte so the user can
 * pick one. The LagerObjektGenerator constructor does all the work. It derives a movement date
 * range, appends an optional join and WHERE condition for each non-null argument, picks the GROUP
 * BY from the display mode, then reads the rows, looking up storage areas through a per-run cache.
 * The dialog fills its list once in its constructor, tracks the chosen row in Leo and returns it
 * through Selected.
 */
using System;
using System.Collections.Generic;
using DatabaseLibrary;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;


namespace WaWi.Artikel.Serials
{
    public class LagerObjektGenerator
    {
        /// <summary>
        /// Filled only by the constructor; one entry per result row whose location count is not
        /// zero.
        /// </summary>
        private List<SuchergebnisObjekt> list;

        /// <summary>
        /// Each access builds a new array, so callers cannot change the internal list through it.
        /// </summary>
        public SuchergebnisObjekt[] SuchergebnisObjekte { get { return list.ToArray(); } }

        /// <summary>
        /// Every filter argument may be null, which means no restriction of that kind. The query
        /// runs and the results are collected here, so the object is complete once construction
        /// returns.
        /// </summary>
        public LagerObjektGenerator(WaWi.Artikel.Artikelstamm.Artikel Artikel, WindowsControlLibrary.KategorienControls.Kategorie Kategorie, LagerPlatz LagerPlatz, LagerObjekteDarstellung LagerObjekteDarstellung, ArtikelTyp Typ, bool LagerAusschliessen, 
            LagerBereich LagerBereich, DatabaseLibrary.ZephirDate BewegDatum, Lager Lager)
        {
            //Diese Prozedur liefert die SQL-Statements für die entsprechenden DarstellungsOptionen.


            list = new List<SuchergebnisObjekt>();


            #region Variable definition

            string bewegungDatum;
            string bewegungDatum2; 
            string bewegungDatum3; // für Unterabfrage in der SELECT
            string Sql;
            string WhereInsert = "";

            #endregion


            #region Filterung der Lagerbewegungen

            // Without a movement date the range spans everything DateTime can represent, from the
            // start of MinValue to the last second of MaxValue. With a date it covers that one day
            // from 00:00:00 to 23:59:59.
            if (BewegDatum == null || BewegDatum.ToString() == "")
            {
                bewegungDatum = DateTime.MinValue.ToString("yyyy-MM-dd") + " 00:00:00";
                bewegungDatum2 = DateTime.MaxValue.ToString("yyyy-MM-dd") + " 23:59:59";
            }
            else
            {
                bewegungDatum = BewegDatum.Date.ToString("yyyy-MM-dd") + " 00:00:00";
                bewegungDatum2 = BewegDatum.Date.ToString("yyyy-MM-dd") + " 23:59:59";
            }

            // A correlated subquery that yields, for each variant, the earliest movement inside
            // the range as column BewegDatum. It is built in every case, so the column also exists
            // when no date filter applies.
            bewegungDatum3 = " (SELECT lb.dateBewegdatum FROM lagerbewegung lb WHERE lb.dateBewegdatum IS NOT NULL AND lb.dateBewegdatum BETWEEN '" + bewegungDatum + "' AND '" + bewegungDatum2 + "' AND v.variantenID = lb.variantenID ORDER BY lb.dateBewegdatum ASC LIMIT 1) AS BewegDatum, ";

            #endregion



            // Per group this counts distinct locations, areas and places. It sums the four
            // planning types per place and the single objects with fapid null as Gesamtmenge, and
            // scales Inventurwert by the selling unit. LetzterPreis is the unit price of the
            // newest purchase receipt of a fixed BelegTyp with positive quantity, newest by
            // dateAusgang then BelegNummer. letzterVKP is the fppl1 of the highest-numbered
            // discount row for a customer that is valid today.
            Sql = "SELECT " +
                "COUNT(DISTINCT b.lagerortID) AS lageranzahl, " +
                "COUNT(DISTINCT b.lagerbereichID) AS bereichsAnzahl, " +
                "COUNT(DISTINCT p.lagerplatzID) AS lagerplatzAnzahl, " +

                "SUM(COALESCE((SELECT SUM(lp.fpMenge)" +
                "FROM lagerplanung lp WHERE lp.variantenID=v.variantenID AND lp.LagerplatzID=p.lagerplatzID AND lp.ePlanungstyp="
                + ((int)WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.Verfügt).ToString() + "),0))AS Verfuegt, " +

                "SUM(COALESCE((SELECT SUM(lp.fpMenge)" +
                "FROM lagerplanung lp WHERE lp.variantenID=v.variantenID AND lp.LagerplatzID=p.lagerplatzID AND lp.ePlanungstyp="
                + ((int)WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.Produziert).ToString() + "),0))AS InProduktion, " +

                "SUM(COALESCE((SELECT SUM(lp.fpMenge)" +
                "FROM lagerplanung lp WHERE lp.variantenID=v.variantenID AND lp.LagerplatzID=p.lagerplatzID AND lp.ePlanungstyp="
                + ((int)WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.Bestellt).ToString() + "),0))AS Bestellt, " +

                "SUM(COALESCE((SELECT SUM(lp.fpMenge)" +
                "FROM lagerplanung lp WHERE lp.variantenID=v.variantenID AND lp.LagerplatzID=p.lagerplatzID AND lp.ePlanungstyp="
                + ((int)WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.Reserviert).ToString() + "),0))AS Reserviert, " +

                "SUM(COALESCE((SELECT SUM(leo.fpMenge)" +
                "FROM LagerEinzelobjekte leo  WHERE leo.LagerplatzID=p.lagerplatzID AND leo.variantenID=v.variantenID AND leo.fapid is null),0)) AS Gesamtmenge, " +

                "p.lagerbereichID, lv.VariantenID, p.LagerplatzID, v.aArtikelnummer, v.aBez, v.aBeschr, v.fpInventurwert / ba.fpVKMenge AS Inventurwert, ba.fpVKMenge," + bewegungDatum3  + 
                
                "(SELECT p.fpeinzelpreis / ekf.fpekmenge " +
                "FROM einkaufartikelpositionen e " +
                " JOIN bestellungartikelpositionen p ON e.BestellungArtikelPositionenID=p.BestellungArtikelPositionenID " +
                " JOIN einkaufbeleg eb ON eb.BelegID=e.BelegID " +
                " JOIN einkauffaktor ekf ON p.EKFaktorID=ekf.EKFaktorID " +
                " WHERE e.fpMenge>0 AND p.ArtikelID=v.VariantenID AND eb.BelegTyp=" +
                1610612741.ToString() +
                " ORDER BY eb.dateAusgang DESC,eb.BelegNummer DESC " +
                " LIMIT 1) AS LetzterPreis, " +

                "v.dateInventurAbschluss AS Abschlussdatum, " +
                "(SELECT r.fppl1 FROM rabatte r WHERE r.variantenID = v.VariantenID AND ((r.dateBis IS NULL || r.dateBis >= CURDATE()) AND r.dateVON <= CURDATE() "
                + "AND r.KundenID IS NOT NULL) ORDER BY r.rabattid DESC LIMIT 1) AS letzterVKP " +

                "FROM varianten v " +
                " JOIN basisartikel ba ON ba.BasisartikelID=v.BasisartikelID " +
                " JOIN einkauffaktor faktor ON faktor.EKFaktorID = ba.EKFaktorID " +
                " JOIN lagervariante lv ON v.VariantenID=lv.VariantenID " +
                " JOIN lagerplatz p ON lv.LagerplatzID=p.LagerplatzID " +
                " JOIN lagerbereich b ON b.LagerbereichID=p.LagerBereichID ";

            #region Joins

            // Values are added in the same order as the ? marks appear in the SQL text: category
            // bounds first, then the movement range. The category join must therefore stay ahead
            // of the movement join.
            ParameterArray param = new ParameterArray();

            // Kategorie
            if (Kategorie != null && Kategorie.FullPath != "")
            {
                // Nested-set filter: categories whose lft and rgt lie inside the chosen category's
                // bounds are that category and everything below it. Grouping by BasisArtikelID
                // keeps one row per article, so an article in several matching categories is not
                // counted twice.
                Sql += "\n JOIN (SELECT ak.BasisArtikelID, MIN(kt.lft) AS lft, MIN(kt.rgt) AS rgt FROM artikelkategorienzuordnung ak" +
                    "\n JOIN kategorien kt ON ak.KategorienID=kt.KategorienID WHERE kt.lft>=? AND kt.rgt<=?" +
                    " GROUP BY ak.BasisArtikelID) kt ON ba.BasisArtikelID=kt.BasisArtikelID\n";
                param.Add(new Parameter("lft", Kategorie.Left));
                param.Add(new Parameter("rgt", Kategorie.Right));
            }

            // Bewegung
            if (BewegDatum != null && BewegDatum.ToString() != "")
            {
                // The inner join keeps only variants with at least one movement on the chosen day,
                // one row per variant.
                Sql += "\n JOIN (SELECT variantenID, MIN(dateBewegdatum) AS dateBewegdatum FROM lagerbewegung WHERE dateBewegdatum BETWEEN ? AND ? GROUP BY variantenID) lb ON v.variantenID = lb.variantenID\n";
                param.Add(new Parameter("dateVon", bewegungDatum));
                param.Add(new Parameter("dateBis", bewegungDatum2));
            }

            #endregion

            #region Where

            WhereInsert = "";

            // Kategorie.
            if (Kategorie != null && Kategorie.FullPath != "")
            {
                WhereInsert += " AND kt.lft>=" + Kategorie.Left.ToString() + " AND kt.rgt<=" + Kategorie.Right.ToString();
            }

            // Lagerplatz.
            if (LagerPlatz != null)
            {
                // LagerAusschliessen turns the place filter from "only this place" into "every
                // place but this one".
                if (LagerAusschliessen == true) WhereInsert += " AND p.LagerplatzID<>" + LagerPlatz.ID.ToString();
                else WhereInsert += " AND p.LagerplatzID=" + LagerPlatz.ID.ToString();
            }

            // Lagerbereich.
            if (LagerBereich != null)
            {
                // A default area stands for its whole location, so the filter goes by the location
                // ID instead of the area ID.
                if (LagerBereich.IsDefault)
                {
                    WhereInsert += " AND b.LagerOrtID=" + LagerBereich.Lager.ID.ToString();
                }
                else WhereInsert += " AND p.LagerbereichID=" + LagerBereich.ID.ToString();
            }

            // Lager
            if (Lager != null)
            {
                WhereInsert += " AND b.LagerOrtID=" + Lager.ID.ToString();
            }

            // Artikel
            if (Artikel != null)
            {
                WhereInsert += " AND v.VariantenID=" + Artikel.ID.ToString();
            }

            // Artikeltyp
            if (Typ != null)
            {
                WhereInsert += " AND ba.eArtikeltyp=" + Typ.ID.ToString();
            }

            // Bewegung.
            if (BewegDatum != null && BewegDatum.ToString() != "")
            {
                WhereInsert += " AND lb.dateBewegdatum BETWEEN '" + bewegungDatum + "' AND '" + bewegungDatum2 + "'";
            }

            // Wheren einfügen.
            if (WhereInsert != "") Sql += " WHERE 1=1 " + WhereInsert;
            #endregion

            #region Gruppierung

            // The grouping sets what one result row represents: a variant overall, or per
            // location, area or place. An unknown mode throws before any query runs.
            switch (LagerObjekteDarstellung)
            {
                case LagerObjekteDarstellung.ArtikelZusammenfassen:
                    {
                        Sql += " GROUP BY lv.variantenID";
                        break;
                    }
                case LagerObjekteDarstellung.LagerorteZusammenfassen:
                    {
                        Sql += " GROUP BY lv.variantenID, b.LagerOrtID";
                        break;
                    }
                case LagerObjekteDarstellung.LagerbereicheZusammenfassen:
                    {
                        Sql += " GROUP BY lv.variantenID, b.LagerbereichID";
                        break;
                    }
                case LagerObjekteDarstellung.LagerplätzeEinzeln:
                    {
                        Sql += " GROUP BY lv.variantenID, p.LagerplatzID";
                        break;
                    }
                default:
                    throw new ArgumentException();
            }
            #endregion

            // The reader is disposed by the using block even if building an object throws.
            using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(Sql, param))
            {
                // Lives for this one query only, so each area ID is loaded from LagerManager at
                // most once per run.
                Dictionary<int, LagerBereich> LagerbereichCache = new Dictionary<int, LagerBereich>();
                while (dr.Read())
                {
                    int anzahl = dr.GetInt32("lageranzahl");
                    // Rows whose distinct location count is zero produce no object.
                    if (anzahl != 0)
                    {
                        LagerObjekt lo = new LagerObjekt();
                        lo.FundOrt = SerialSuchOrt.Lager;

                        lo.Menge = dr.GetDecimal("Gesamtmenge");

                        lo.Bestellt = dr.GetDecimal("Bestellt");
                        lo.Verfügt = dr.GetDecimal("Verfuegt");
                        lo.Reserviert = dr.GetDecimal("Reserviert");
                        lo.InProduktion = dr.GetDecimal("InProduktion");

                        lo.ArtikelID = dr.GetInt32("VariantenID");
                        lo.Artikelnummer = dr.GetString("aArtikelnummer");
                        lo.Artikelbez = dr.GetString("aBez");
                        lo.Artikelbez2 = dr.GetString("aBeschr");

                        lo.InventurAbschluss = dr.GetZephirDate("Abschlussdatum");

                        lo.Inventurwert = dr.GetDecimal("Inventurwert");
                        lo.VkPreisPro = dr.GetDecimal("fpVkMenge");
                        lo.BewegDatum = dr.GetZephirDate("BewegDatum");

                        // These two subqueries use LIMIT 1 and return NULL when nothing matches,
                        // hence the null-safe reads.
                        lo.LetzterPreis = dr.GetNullsafeDecimal("LetzterPreis");
                        lo.LetzterVKP = dr.GetNullsafeDecimal("letzterVKP");


                        #region Lagerplatz Zuordnung

                        // If one place was filtered for (not excluded), every row belongs to it
                        // and the given object is reused. Otherwise the place is loaded by the
                        // row's LagerplatzID.
                        if (LagerPlatz == null || LagerAusschliessen) lo.LagerPlatz = LagerManager.GetLagerPlatz(dr.GetInt32("LagerplatzID"));
                        else lo.LagerPlatz = LagerPlatz;

                        #endregion

                        int bereAnzahl = dr.GetInt32("bereichsAnzahl");
                        int platzAnzahl = dr.GetInt32("lagerplatzAnzahl");

                        #region Anzeige Regeln

                        // Summarised per article: one location with several areas shows the
                        // location, one location with one area shows the area, and anything else
                        // shows a count. For example, three locations give the translated "In"
                        // followed by "3" and the translated "Lagern".
                        if (LagerObjekteDarstellung == LagerObjekteDarstellung.ArtikelZusammenfassen)
                        {
                            if(anzahl == 1 && bereAnzahl != 1)
                            {
                                lo.FundOrtBez = GetLagerbereich(dr.GetInt32("LagerbereichID"), LagerbereichCache).Lager.ToString();
                            }else if(anzahl == 1 && bereAnzahl == 1)
                            {
                                lo.FundOrtBez = GetLagerbereich(dr.GetInt32("LagerbereichID"), LagerbereichCache).ToString();
                            }else if (anzahl == 1 && bereAnzahl == 1 && platzAnzahl == 1)
                            {
                                lo.FundOrtBez = GetLagerbereich(dr.GetInt32("LagerbereichID"), LagerbereichCache).ToString();
                                lo.LagerPlatz = LagerManager.GetLagerPlatz(dr.GetInt32("LagerplatzID"));
                            }
                            else
                            {
                                lo.FundOrtBez = Sprachtools.Translate("In") + " " + anzahl.ToString() + " " + Sprachtools.Translate("Lagern");
                            }
                            }
                            else if (LagerObjekteDarstellung == LagerObjekteDarstellung.LagerorteZusammenfassen)
                            {
                                // Grouped per location, so the location of the row's area is
                                // shown.
                                lo.FundOrtBez = GetLagerbereich(dr.GetInt32("LagerbereichID"), LagerbereichCache).Lager.ToString();
                            }
                            else if (LagerObjekteDarstellung == LagerObjekteDarstellung.LagerbereicheZusammenfassen)
                            {
                                // Grouped per area, so the area itself is shown.
                                lo.FundOrtBez = GetLagerbereich(dr.GetInt32("LagerbereichID"), LagerbereichCache).ToString();
                            }
                            else if (LagerObjekteDarstellung == LagerObjekteDarstellung.LagerplätzeEinzeln)
                            {
                                // One row per place, so besides the area name the row's own place
                                // is loaded, replacing any place set above.
                                lo.FundOrtBez = GetLagerbereich(dr.GetInt32("LagerbereichID"), LagerbereichCache).ToString();
                                lo.LagerPlatz = LagerManager.GetLagerPlatz(dr.GetInt32("LagerplatzID"));
                            }
                            else
                            {
                                throw new InvalidOperationException(Sprachtools.Translate("Ungültige 'lagerObjekteDarstellung'."));
                            }
                            #endregion

                        list.Add(lo);
                    }
                }
            }
        }


        /// <summary>
        /// Private Methode für den Aufruf des Lagerbereichscaches
        /// </summary>
        private LagerBereich GetLagerbereich(int ID, Dictionary<int, LagerBereich> Cache)
        {
            if (Cache.ContainsKey(ID))
            {
                return Cache[ID];
            }
            else
            {
                LagerBereich lber = LagerManager.GetLagerBereich(ID);
                Cache.Add(ID, lber);
                return lber;
            }
        }
    }

    #region IntpopupForm
    /// <summary>
    /// Modal selection dialog. The first object is preselected. Picking a row replaces the
    /// selection, and Return or Escape close the dialog with OK or Cancel.
    /// </summary>
    public class LeoPopupForm : System.Windows.Forms.Form
    {
        #region Felder

        private Lagerverwaltung.LagerEinzelobjekt Leo;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvLeos;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;
        private WaWi.Artikel.Lagerverwaltung.LEOList Leos = new WaWi.Artikel.Lagerverwaltung.LEOList();
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ColumnHeader chLagerPlatz;
        private System.Windows.Forms.ColumnHeader chVariante;
        private System.Windows.Forms.ColumnHeader chSeriennummer;
        private System.Windows.Forms.ColumnHeader chChargennummer;
        private System.Windows.Forms.ColumnHeader chZeichnungsnummer;
        private System.Windows.Forms.ColumnHeader chVersion;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chHerstellung;
        private System.Windows.Forms.ColumnHeader chVerfall;
        private System.Windows.Forms.ColumnHeader chEinkauf;
        private System.Windows.Forms.ColumnHeader chEKP;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chBemerkung;
        private System.Windows.Forms.ColumnHeader chLieferant;
        private System.Windows.Forms.ColumnHeader chHersteller;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buÜbernehmen;

        #endregion

        #region Konstruktor

        public LeoPopupForm(WaWi.Artikel.Lagerverwaltung.LEOList Leos, bool ShowLabel)
        {
            InitializeComponent();
            // Without a logged-in user the constructor stops here. The list stays empty and
            // Selected stays null.
            if (User.Current == null) return;
            bool RestoreWindowSize = false;
            bool RestorePosition = false;
            bool AllScreens = false;

            // Reads the window settings stored under the form's full type name. FormClosing writes
            // back under the same key.
            User.Current.GetWindowValuesEx(this.GetType().FullName, this, true, ref RestoreWindowSize, ref RestorePosition, ref AllScreens);
            #region Sprachanpassung

            Sprachtools.ControlÜbersetzen(this);  

            #endregion

            #region Bei Start

            if (ShowLabel)
            {
                // The translated text gets the number of passed objects in place of {0}.
                this.label2.Text = Sprachtools.Translate("Es wurden {0} Lagerobjekte mit den gleichen Werten gefunden. Bitte wählen Sie ein Objekt zur Anzeige aus!", Leos.Count);
            }
            else
            {
                // With the label hidden, the list moves up to y = 5 and grows by the same amount,
                // so its bottom edge stays put. For example, with Top 27 the difference is 22 and
                // a height of 309 becomes 331.
                this.label2.Visible = false;
                int diff = this.lvLeos.Top - 5;
                this.lvLeos.Top = 5;
                this.lvLeos.Height = +this.lvLeos.Height + diff;                              
            }

            #endregion


            // Must be assigned before SetLvItems, which iterates this.Leos.
            this.Leos = Leos;
            SetLvItems();
            lvLeos.Focus();
            // The first object is the selection until the user picks another row.
            this.Leo = Leos[0];

            this.lvLeos.SelectPrevItem();
        }

        #endregion

        #region Propertyies

        public LagerEinzelobjekt Selected { get { return Leo; } }

        #endregion

        #region Methoden

        /// <summary>
        /// Adds one row per object, with sub-items in the same order as the column headers in
        /// InitializeComponent. The place name comes from lagerplatz; if it is empty, the name of
        /// the place's storage location is shown instead. The Tag keeps the object so the selection
        /// handler can recover it.
        /// </summary>
        private void SetLvItems()
        {
            DB_Connection db = User.Current.Datenbankverbindung;

            foreach (LagerEinzelobjekt leo in Leos)
            {
                System.Windows.Forms.ListViewItem lvi = new System.Windows.Forms.ListViewItem();
                lvi.SubItems.Clear();
                if (db.gettext("SELECT aBez FROM lagerplatz WHERE LagerplatzID=" + leo.LagerplatzID.ToString()) == "")
                {
                    lvi.SubItems[0].Text = db.gettext("SELECT lo.aBez FROM lagerort lo JOIN lagerplatz lp ON lp.LagerortID = lo.LagerortID WHERE LagerplatzID=" + leo.LagerplatzID.ToString());
                }
                else
                {
                    lvi.SubItems[0].Text = db.gettext("SELECT aBez FROM lagerplatz WHERE LagerplatzID=" + leo.LagerplatzID.ToString());
                }
                lvi.SubItems.Add(db.gettext("SELECT aArtikelNummer FROM varianten WHERE VariantenID=" + leo.VariantenID.ToString()));
                lvi.SubItems.Add(leo.Serial);
                lvi.SubItems.Add(leo.Charge);
                lvi.SubItems.Add(leo.Zeichnungsnummer);
                lvi.SubItems.Add(leo.Version);
                lvi.SubItems.Add(leo.Menge.ToString());
                // Missing dates show as empty cells instead of calling ToString on null.
                lvi.SubItems.Add(leo.HerstellungsDatum == null ? "" : leo.HerstellungsDatum.ToString());
                lvi.SubItems.Add(leo.VerfallsDatum == null ? "" : leo.VerfallsDatum.ToString());
                lvi.SubItems.Add(leo.EinkaufsDatum == null ? "" : leo.EinkaufsDatum.ToString());
                lvi.SubItems.Add(leo.EKP.ToString());
                lvi.SubItems.Add(leo.Bezeichnung);
                lvi.SubItems.Add(leo.Bemerkungen);
                // Supplier and manufacturer show as number and first company name, or empty when
                // not set.
                lvi.SubItems.Add(leo.Lieferant == null ? "" : leo.Lieferant.Nummer.ToString() + " " + leo.Lieferant.FirmBez1);
                lvi.SubItems.Add(leo.Hersteller == null ? "" : leo.Hersteller.Nummer.ToString() + " " + leo.Hersteller.FirmBez1);

                lvi.ToolTipText = leo.Bemerkungen;

                lvi.Tag = leo;
                this.lvLeos.Items.Add(lvi);
            }
        }

        #endregion

        #region Ereignisse

        /// <summary>
        /// Stores the current window values under the key used when the form was opened.
        /// </summary>
        private void LeoPopupForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            User.Current.SetWindowValuesEx(this.GetType().FullName, this, false, false, false);
        }
        /// <summary>
        /// Only a selected row with an attached object changes the choice. Clearing the selection
        /// keeps the previous object.
        /// </summary>
        private void lvLeos_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvLeos.SelectedItems.Count > 0 && lvLeos.SelectedItems[0].Tag != null)
            {
                this.Leo = (WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt)lvLeos.SelectedItems[0].Tag;
            }
        }
        /// <summary>
        /// Returning true consumes the key. Setting DialogResult on the modal form closes it, so
        /// Return acts as OK and Escape as Cancel wherever the focus is.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData == System.Windows.Forms.Keys.Return)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                return true;
            }
            if (keyData == System.Windows.Forms.Keys.Escape)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region Allgemein

        /// <summary>
        /// Disposes designer components only on explicit disposal, then lets the base form release
        /// the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The list is anchored on all sides to resize with the form. buÜbernehmen
        /// is the AcceptButton returning OK, and button1 is the CancelButton returning Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaWi.Artikel.Serials.LeoPopupForm));
            this.lvLeos = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chLagerPlatz = new System.Windows.Forms.ColumnHeader();
            this.chVariante = new System.Windows.Forms.ColumnHeader();
            this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
            this.chChargennummer = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chHerstellung = new System.Windows.Forms.ColumnHeader();
            this.chVerfall = new System.Windows.Forms.ColumnHeader();
            this.chEinkauf = new System.Windows.Forms.ColumnHeader();
            this.chEKP = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chBemerkung = new System.Windows.Forms.ColumnHeader();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.chHersteller = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.buÜbernehmen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvLeos
            // 
            this.lvLeos.AllowColumnReorder = true;
            this.lvLeos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLeos.BackColor = System.Drawing.SystemColors.Window;
            this.lvLeos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLagerPlatz,
            this.chVariante,
            this.chSeriennummer,
            this.chChargennummer,
            this.chZeichnungsnummer,
            this.chVersion,
            this.chMenge,
            this.chHerstellung,
            this.chVerfall,
            this.chEinkauf,
            this.chEKP,
            this.chBezeichnung,
            this.chBemerkung,
            this.chLieferant,
            this.chHersteller});
            this.lvLeos.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLeos.FullRowSelect = true;
            this.lvLeos.GridLines = true;
            this.lvLeos.HideSelection = false;
            this.lvLeos.Location = new System.Drawing.Point(0, 27);
            this.lvLeos.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.lvLeos.Name = "lvLeos";
            this.lvLeos.Protected = false;
            this.lvLeos.ShowItemToolTips = true;
            this.lvLeos.Size = new System.Drawing.Size(641, 309);
            this.lvLeos.TabIndex = 0;
            this.lvLeos.UseCompatibleStateImageBehavior = false;
            this.lvLeos.View = System.Windows.Forms.View.Details;
            this.lvLeos.SelectedIndexChanged += new System.EventHandler(this.lvLeos_SelectedIndexChanged);
            // 
            // chLagerPlatz
            // 
            this.chLagerPlatz.Text = "Lagerplatz";
            this.chLagerPlatz.Width = 73;
            // 
            // chVariante
            // 
            this.chVariante.Text = "Variante";
            // 
            // chSeriennummer
            // 
            this.chSeriennummer.Text = "Seriennummer";
            this.chSeriennummer.Width = 96;
            // 
            // chChargennummer
            // 
            this.chChargennummer.Text = "Chargennummer";
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnummer";
            // 
            // chVersion
            // 
            this.chVersion.Text = "Version";
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            // 
            // chHerstellung
            // 
            this.chHerstellung.Text = "Herstellungsdatum";
            this.chHerstellung.Width = 74;
            // 
            // chVerfall
            // 
            this.chVerfall.Text = "Verfallsdatum";
            // 
            // chEinkauf
            // 
            this.chEinkauf.Text = "Einkaufsdatum";
            // 
            // chEKP
            // 
            this.chEKP.Text = "EKP";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            // 
            // chBemerkung
            // 
            this.chBemerkung.Text = "Bemerkung";
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            // 
            // chHersteller
            // 
            this.chHersteller.Text = "Hersteller";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(554, 15);
            this.label1.TabIndex = 48;
            this.label1.Text = "Es wurden X Lagerobjekte mit den gleichen Werten gefunden, bitte wählen Sie eins " +
    "zur Anzeige aus!";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 6);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(585, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "Es wurden X Lagerobjekte mit den gleichen Werten gefunden. Bitte wählen Sie ein O" +
    "bjekt zur Anzeige aus!";
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(324, 342);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 26);
            this.button1.TabIndex = 2;
            this.button1.Text = "Abbrechen";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // buÜbernehmen
            // 
            this.buÜbernehmen.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buÜbernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buÜbernehmen.Location = new System.Drawing.Point(225, 342);
            this.buÜbernehmen.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buÜbernehmen.Name = "buÜbernehmen";
            this.buÜbernehmen.Size = new System.Drawing.Size(92, 26);
            this.buÜbernehmen.TabIndex = 1;
            this.buÜbernehmen.Text = "Übernehmen";
            // 
            // LeoPopupForm
            // 
            this.AcceptButton = this.buÜbernehmen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(641, 371);
            this.Controls.Add(this.buÜbernehmen);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lvLeos);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(649, 395);
            this.Name = "LeoPopupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Lagerobjektauswahl";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LeoPopupForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    } 
    #endregion
}
