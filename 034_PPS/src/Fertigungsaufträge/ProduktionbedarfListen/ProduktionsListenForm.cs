/*
 * Lists what has to be produced and turns that demand into production orders or production offers.
 * Anzeigen reads the search fields and fills one of three lists, chosen by the selected tab. On
 * the Fertigungsangebote and Fertigungsaufträge tabs it fills lvBedarf from VerfügtArtikelFinder
 * proposals, on the Auftragsbelege tab it fills lvErgebnisse from an SQL query over open order
 * positions, and on the erstellte Aufträge tab it fills lvErstellt from the orders collected in
 * erstellteFA. Produzieren and Bearbeiten re-fetch the selected proposal before they create orders
 * through Produktionsvorschlag, and they record each new order ID in erstellteFA so ShowErstellt
 * can show that tab. SetDialogModus turns the form into a picker whose Übergeben step leaves the
 * chosen proposal in the ProduktionsvorschlagPPS property, and the IsLoading checks in the change
 * handlers stop the constructor's control setup from starting searches.
 */
using WindowsControlLibrary;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi.Belege.Interfaces;
using WaWi.Artikel.Artikelstamm;
using PPS.Einrichtung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Planung.Technologien.Kalkulation.Controls;
using System.Text;
using WindowsControlLibrary.Interfaces;
using WaWi.Geschäftspartner;
using CallaTia;
using Misc = WindowsControlLibrary.Misc;

namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
    public partial class ProduktionsListenForm : ZephirBaseForm3
    {
        /// <summary>
        /// Proposals from the last lvBedarf search, in the order VerfügtArtikelFinder returned
        /// them; each one becomes one row through CreateListViewItem.
        /// </summary>
        private List<ProduktionsvorschlagPPS> result;
        /// <summary>
        /// Holds the ListViewItems built for lvBedarf until MaskenLaden copies them into the list;
        /// Anzeigen resets it to null before each search, so an empty result leaves it null and
        /// MaskenLaden then shows a count of 0.
        /// </summary>
        private ArrayList itemTemp;
        /// <summary>
        /// Evaluation method chosen in cobAuswertungsart. Produzieren and Bearbeiten pass it to
        /// AktualisiereArtikel, so it must match the one the current lvBedarf rows were computed
        /// with; Anzeigen reassigns it on every lvBedarf search.
        /// </summary>
        PPSArtikelBedarfsAlgorithmus alg;
        
        private ArrayList positionen = new ArrayList();

        /// <summary>
        /// Context menu entries for lvBedarf and lvErgebnisse, both bound to F11 and
        /// miProduzieren_Click. UpdateButtons keeps their Enabled state equal to tsProduzieren, and
        /// SetDialogModus removes them.
        /// </summary>
        private MenuItem miProduzieren;
        private MenuItem miProduzieren2;

        /// <summary>
        /// Set once by SetDialogModus and never cleared; while true, Produzieren and Bearbeiten do
        /// nothing and Übergeben builds dialogPV instead.
        /// </summary>
        private bool dialogModus = false;
        /// <summary>
        /// Technology the dialog mode is bound to; when set, the product article picker is locked
        /// to its default variant and ShowErstellt never shows the erstellte Aufträge tab.
        /// </summary>
        private PPS.Planung.Technologien.Technologie mussTechnologie = null;
        /// <summary>
        /// Result of Übergeben in dialog mode, read by the caller through the
        /// ProduktionsvorschlagPPS property after the form closes; null when nothing was selected.
        /// </summary>
        private Produktionsvorschlag dialogPV = null;        
        /// <summary>
        /// Used as a set of production order IDs created in this form, with each key also stored as
        /// its value. Every creation path checks ContainsKey before Add, because SortedList throws
        /// on a duplicate key and an order can come back both as a main order and as a sub-order.
        /// </summary>
        private SortedList<int, int> erstellteFA = new SortedList<int, int>();

        /// <summary>
        /// User settings read in BenutzereinstellungenLaden and pushed into the matching check
        /// boxes and the combo box in the constructor; BenutzereinstellungenSpeichern writes the
        /// controls back, not these fields.
        /// </summary>
        private int schema_auswertungsart;
        private bool schema_delegierteAusblenden;
        private bool schema_erstelltVon;
        private bool schema_autoSuche;
        private bool schema_optMatAusblenden;
        private bool schema_zusatzmengenIgnorieren;
        private bool schema_mitAbrufaufträgen;
        private bool schema_mitAbrufbestellungen;
        private bool schema_rekursiv;

        /// <summary>
        /// Fore colour for rows whose proposal is Ausgegraut (handed over to purchasing);
        /// colorStandard is reapplied otherwise, so a refreshed row loses the grey when the state
        /// changes back.
        /// </summary>
        private System.Drawing.Color colorDelegiert = Color.FromArgb(144, 144, 96);
        private System.Drawing.Color colorStandard = Color.Black;
        /// <summary>
        /// Decimal places for quantities in lvErgebnisse and lvErstellt; the constructor replaces
        /// the default 2 with MengenAngabenNKS_PPS from the setup.
        /// </summary>
        private int nks = 2;

        /// <summary>
        /// The "50" passed with the licence type is the same mask key lvErstellt_ItemActivate uses
        /// for its permission check.
        /// </summary>
        public ProduktionsListenForm() : base(LizenzTyp.ProduktionslisteLizenz, "50")
        {
            InitializeComponent();
            // The erstellte Aufträge tab starts hidden; ShowErstellt adds it once orders exist.
            tabControl.TabPages.Remove(tabErstellt);
            // The four pickers share one text box width so their fields line up in the search
            // group.
            ucUBGr.TextBoxWidth = 86;
            ucMaterial.TextBoxWidth = 86;
            ucProduktionsartikel.TextBoxWidth = 86;
            ucKunde.TextBoxWidth = 86;
            // Without a logged-in user (as in the designer) only the plain layout is built; none
            // of the lists, settings or menus below are set up.
            if (user == null)
                return;
            tsProduzieren.Visible = true;
            cobAuswertungsart.Items.AddRange(PPSArtikelBedarfsAlgorithmus.GetValues());
            // DropDownList keeps the selection to one of the algorithm objects, because the code
            // casts SelectedItem to PPSArtikelBedarfsAlgorithmus.
            cobAuswertungsart.DropDownStyle = ComboBoxStyle.DropDownList;
            InitZephirBaseClass();
            tsRefresh.Visible = true;
            tsRefresh.Enabled = true;                        
            // Set before any control is filled from settings, so the picker, date and combo
            // handlers, which return while IsLoading is true, do not start a search during setup;
            // it is cleared at the very end.
            isLoading = true;
            
            UpdateButtons();
            // The custom sort column is loaded before RegisterListView registers lvBedarf.
            lvBedarf.Load_CustomSortColumn(User.Current.Datenbankverbindung, false);
            RegisterListView(lvBedarf);

            // One type per column, indexed by each header's Index, so the list sorts quantities by
            // unit value, dates as dates and the rest as text; columns without an entry keep the
            // array's default value.
            ZephirColumnTypes[] types = new ZephirColumnTypes[lvBedarf.Columns.Count];
            types[chArtikelnummer.Index] = ZephirColumnTypes.Text;
            types[chBestand.Index] = ZephirColumnTypes.Einheit; // Mengen
            types[chBestellt.Index] = ZephirColumnTypes.Einheit; // Mengen
            types[chProduktionsmenge.Index] = ZephirColumnTypes.Einheit; // Mengen
            types[chReserviert.Index] = ZephirColumnTypes.Einheit; // Mengen
            types[chEinheit.Index] = ZephirColumnTypes.Text;
            types[chProduktion.Index] = ZephirColumnTypes.Einheit; // Mengen
            types[chProduktionEingesteuert.Index] = ZephirColumnTypes.Einheit; // Mengen
            types[chBezeichnung.Index] = ZephirColumnTypes.Text;
            types[chMax.Index] = ZephirColumnTypes.Einheit; // Mengen
            types[chMin.Index] = ZephirColumnTypes.Einheit; // Mengen
            types[chSoll.Index] = ZephirColumnTypes.Einheit; // Mengen
            types[chVerfügt.Index] = ZephirColumnTypes.Einheit; // Mengen
            types[chZeichnungsnummer.Index] = ZephirColumnTypes.Text;
            types[chVersionsNr.Index] = ZephirColumnTypes.Text;
            types[chKunden.Index] = ZephirColumnTypes.Text;
            types[chBelege.Index] = ZephirColumnTypes.Text;
            types[chLieferfrist.Index] = ZephirColumnTypes.Datum;
            types[chBelegdatum.Index] = ZephirColumnTypes.Datum;
            lvBedarf.SetColumnTypes(types);

            nks = ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;

            // In lvErgebnisse the "noch zu liefern" column is typed as text although it holds a
            // formatted quantity, and customer numbers use NummerMax.
            types = new ZephirColumnTypes[lvErgebnisse.Columns.Count];
            types[chArtikelNr.Index] = ZephirColumnTypes.Text;
            types[chArtikelNr2.Index] = ZephirColumnTypes.Text;
            types[chArtikelBez.Index] = ZephirColumnTypes.Text;
            types[chArtikelBez2.Index] = ZephirColumnTypes.Text;
            types[chAufträge.Index] = ZephirColumnTypes.Text;
            types[chBedarf.Index] = ZephirColumnTypes.Text;
            types[chKundennummer.Index] = ZephirColumnTypes.NummerMax;
            types[chKundenBez.Index] = ZephirColumnTypes.Text;
            types[chLieferfrist2.Index] = ZephirColumnTypes.Datum;
            types[chBelegdatum2.Index] = ZephirColumnTypes.Datum;
            types[chFA.Index] = ZephirColumnTypes.Text;
            types[chFANummer.Index] = ZephirColumnTypes.Text;
            lvErgebnisse.SetColumnTypes(types);

            nks = ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS;

            // In lvErstellt the number column is TagNummer: Anzeigen stores the parsed order
            // number in that sub-item's Tag, and the quantity column uses WertEinheit.
            types = new ZephirColumnTypes[lvErstellt.Columns.Count];            
            types[chEFA.Index] = ZephirColumnTypes.TagNummer;
            types[chEStatus.Index] = ZephirColumnTypes.Text;
            types[chEArtNr.Index] = ZephirColumnTypes.Text;
            types[chEBez.Index] = ZephirColumnTypes.Text;
            types[chKürzel.Index] = ZephirColumnTypes.Text;
            types[chEMenge.Index] = ZephirColumnTypes.WertEinheit;
            types[chEKunden.Index] = ZephirColumnTypes.Text;
            types[chEErstellt.Index] = ZephirColumnTypes.DatumZeit;
            lvErstellt.SetColumnTypes(types);
            
            // A stored index outside the combo's range, for example an old value after the
            // algorithm list got shorter, is ignored and the combo keeps its own selection.
            if (schema_auswertungsart >= 0 && schema_auswertungsart < cobAuswertungsart.Items.Count)
                cobAuswertungsart.SelectedIndex = schema_auswertungsart;
            cbDelegierteAusblenden.Checked = schema_delegierteAusblenden;
            cbErstelltVon.Checked = schema_erstelltVon;
            cbAutoSuche.Checked = schema_autoSuche;
            cbOptMatAusblenden.Checked = schema_optMatAusblenden;
            cbZusatzIgnorieren.Checked = schema_zusatzmengenIgnorieren;
            cbMitAbrufaufträgen.Checked = schema_mitAbrufaufträgen;
            cbRekursiv.Checked = schema_rekursiv;
            cbMitAbrufbestellungen.Checked = schema_mitAbrufbestellungen;
            // InitForm runs after the check boxes are set because it reads cbErstelltVon to decide
            // whether to prefill dateVon; SetGUI then adjusts visibility for the tab InitForm
            // selected.
            InitForm();
            SetGUI();
            // Takes the algorithm selected now so that Produzieren and Bearbeiten have one before
            // any search has run; this is null if the combo has no selection.
            alg = (PPSArtikelBedarfsAlgorithmus)cobAuswertungsart.SelectedItem;

            // Both entries share one handler; miProduzieren2 exists because one MenuItem can
            // belong to only one menu, and the two lists each need their own.
            miProduzieren = new MenuItem(Sprachtools.Translate("Produzieren"), new EventHandler(miProduzieren_Click));
            miProduzieren2 = new MenuItem(Sprachtools.Translate("Produzieren"),
                new EventHandler(miProduzieren_Click));
            miProduzieren.Shortcut = Shortcut.F11;
            miProduzieren2.Shortcut = Shortcut.F11;
            // Index 0 puts Produzieren at the top of each list's context menu.
            lvBedarf.ContextMenu.MenuItems.Add(0, miProduzieren);
            lvErgebnisse.ContextMenu.MenuItems.Add(0,miProduzieren2);
            
            // A separate ToolTip for the option check boxes, with a longer display time than usual
            // because several texts are long sentences.
            ToolTip tt = new ToolTip();
            tt.AutoPopDelay = 7000;
            tt.InitialDelay = 1000;
            tt.ReshowDelay = 500;
            // Force the ToolTip text to be displayed whether or not the form is active.
            tt.ShowAlways = true;
            tt.IsBalloon = false;


            // Set up the ToolTip text for the Checkboxes.
            tt.SetToolTip(cbOptMatAusblenden, Sprachtools.Translate("Produktionsartikel mit optionalem Bedarf an gegebenem Material nicht angezeigen"));
            tt.SetToolTip(cbRekursiv, Sprachtools.Translate("suche nach Unterbaugruppen auch in tieferen Ebenen"));
            tt.SetToolTip(cbErstelltVon, Sprachtools.Translate("setzt Filterdatum (siehe PPS-Einrichtung) in Feld \"erstellt von\"; Filter nur in Verbindung mit Bezug \"nur nach Aufträgen\""));
            tt.SetToolTip(cbAutoSuche, Sprachtools.Translate("Suchdurchlauf beim Öffnen der Produktionsliste"));
            tt.SetToolTip(cbMitAbrufaufträgen,Sprachtools.Translate("Abrufaufträge zum Bedarf hinzuzählen")); 
            tt.SetToolTip(cbMitAbrufbestellungen,Sprachtools.Translate("Abrufbestellungen zu \"bestellt\" hinzuzählen"));
            tt.SetToolTip(cbZusatzIgnorieren,Sprachtools.Translate("Zusatzmengen in Fertigungsaufträgen nicht zu Menge in Produktion zählen"));
            tt.SetToolTip(cbDelegierteAusblenden, Sprachtools.Translate("vom Einkauf verwaltete Produktionsartikel nicht anzeigen"));

            // Insert at Count - 3 places the button before the last three tool strip items;
            // Math.Max guards toolbars with fewer than three. With 10 items tsProduzieren lands at
            // index 7, the count becomes 11, and tsÜbergeben then lands at index 8, directly after
            // it.
            toolStripBase.Items.Insert(Math.Max(0, toolStripBase.Items.Count - 3), tsProduzieren);

            toolStripBase.Items.Insert(Math.Max(0, toolStripBase.Items.Count - 3), tsÜbergeben);
            // Übergeben stays disabled until UpdateButtons sees a selection on the Auftragsbelege
            // tab.
            tsÜbergeben.Enabled = false;

            // No automatic search in dialog mode; in practice dialogModus is still false here,
            // because SetDialogModus can only be called after the constructor has finished.
            if (!dialogModus && cbAutoSuche.Checked)
            {
                Anzeigen();
            }
            // From here on, changes to pickers, dates and the evaluation combo start a new search
            // right away.
            isLoading = false;
        }

        /// <summary>
        /// Proposal chosen in dialog mode, set by Übergeben right before the form closes; it stays
        /// null outside dialog mode or when nothing was selected.
        /// </summary>
        public Produktionsvorschlag ProduktionsvorschlagPPS
        {
            get
            {
                return dialogPV;
            }
        }

        /// <summary>
        /// The form edits no record of its own, so the base gets null.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            get { return null; }
        }

        /// <summary>
        /// Articles, customer, dates and options are filters of this form without a record: they stay open after the
        /// base has protected the fields on load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetEditable(this, true);
        }

        /// <summary>
        /// Reloading means searching again with the current filters for the current tab.
        /// </summary>
        protected override void Neuladen()
        {
            Anzeigen();
        }
        
        /// <summary>
        /// Searches with the current filter fields and fills the list that belongs to the selected
        /// tab: lvErgebnisse, lvErstellt, or lvBedarf for both demand tabs. The assembly filter is
        /// computed first because the Auftragsbelege query and the finder both use it.
        /// </summary>
        protected void Anzeigen()
        {
            ArrayList tempArrayList = null;
            // An assembly chosen in the BG picker limits results to articles that contain it;
            // cbRekursiv decides whether parents on deeper levels count too.
            if (ucUBGr.Artikel != null)
            {
                tempArrayList = BaugruppenPosition.GetOberArtikelIDs(ucUBGr.Artikel.ID, cbRekursiv.Checked);
                // When the assembly has no parent articles, a list holding only -1 keeps the
                // filter in place; without it the filter below would be skipped and every article
                // would be listed.
                if (tempArrayList == null || tempArrayList.Count == 0)
                {
                    tempArrayList = new ArrayList();
                    tempArrayList.Add(-1);   // falscher Artikel
                }
            }
            // Auftragsbelege tab: open order positions for production articles are read straight
            // from the database, one row per position, with no stock calculation.
            if (tabControl.SelectedTab == tabUnabhängig)
            {                
                // Cleared first so a failed or empty query leaves an empty list rather than stale
                // rows.
                lvErgebnisse.Items.Clear();

                // First half of the UNION: order confirmations and sub-orders (plus call-off
                // orders when cbMitAbrufaufträgen is checked) with an open quantity fpMenge >
                // fpAbgerufeneMenge. The open quantity is converted to the production unit: for
                // example 10 ordered, 4 called off, fpFaktorVKzuPPS 2 and a purchase factor of 5
                // with bFaktorVkZuEk set give 6 * 2 * (1/5) = 2.4; without a purchase factor the
                // last term is 1. The "bis" dates compare with < day + 1, so the whole last day is
                // included. The delivery filter uses dateFaellig2 and falls back to
                // dateLieferfrist when dateFaellig2 is NULL.
                string selectEinkaufBedarf = "SELECT p.bestellungartikelpositionenid, " +
                                          "(p.fpMenge-p.fpAbgerufeneMenge)*ba.fpFaktorVKzuPPS*IF(e.fpfaktorekzuvk IS NULL,1,(IF(e.bFaktorVkZuEk,1/e.fpfaktorekzuvk,e.fpfaktorekzuvk)))" +
                                               " AS fpMengePPS, " +
                                           "ba.ppseinheitid AS fpMengePPSWE, " +
                                           "b.belegtyp, b.belegnummer, b.belegid, v.variantenid, v.abez, v.abeschr, v.aartikelnummer, v.aartikelnummer2, " +
                                           "b.geschaeftspartnerid, b.kundennummer, " +
                                           "b.dateAusgang, b.alieferantenbez, p.dateLieferfrist as liefer1, p.dateFaellig2 as liefer2, p.bFix," +
                                           "COUNT(z.zuordnungid) AS zuordnung, p.abelegpositionsnummer,GROUP_CONCAT(DISTINCT fa.aauftragnummer ORDER BY fa.aauftragnummer DESC SEPARATOR ', ') AS Auftrag,p.aZeichnungsnummer AS Zeichnungsnummer" +
                                           ",p.aVersion AS Version" +
                                           " FROM einkaufbeleg b " +
                                           "JOIN bestellungartikelpositionen p ON p.bestellungid=b.belegid AND (b.belegtyp=" + ((int)BelegTyp.Auftragsbestätigung).ToString() +
                                           " OR b.belegtyp=" + ((int)BelegTyp.Subauftrag).ToString() + 
                                           (cbMitAbrufaufträgen.Checked ? " OR b.belegtyp=" + ((int)BelegTyp.Abrufauftrag).ToString() : "") +
                                           " ) AND p.epositionstyp IN(" + ((int)WindowsControlLibrary.Belege.PositionsTyp.NormalerArtikel).ToString() + "," + ((int)WindowsControlLibrary.Belege.PositionsTyp.Lieferantenartikel).ToString() + ") " +
                                           ((ucAufträge.Beleg != null) ? " AND b.belegid=" + ucAufträge.Beleg.ID.ToString() + " " : "") +
                                           ((ucKunde.Kunde != null) ? " AND b.geschaeftspartnerid=" + ucKunde.Kunde.ID.ToString() + " " : "") +
                                               " AND b.geschaeftspartnerid IS NOT NULL " +
                                           "AND p.fpMenge>p.fpAbgerufeneMenge " +
                                           (dateVon.ZephirValue == null ? "" : "AND b.dateAusgang >= '" + DB_Connection.DateTimeToDBString(dateVon.ZephirValue.Date) + "' ") +
                                           (dateBis.ZephirValue == null ? "" : "AND b.dateAusgang < '" + DB_Connection.DateTimeToDBString(dateBis.ZephirValue.Date.AddDays(1)) + "' ") +
                                           (lieferVon.ZephirValue == null ? "" : " AND IF(p.dateFaellig2 IS NULL,p.dateLieferfrist, p.dateFaellig2) >= '" + DB_Connection.DateTimeToDBString(lieferVon.ZephirValue.Date) + "' ") +
                                           (lieferBis.ZephirValue == null ? "" : " AND IF(p.dateFaellig2 IS NULL,p.dateLieferfrist, p.dateFaellig2) < '" + DB_Connection.DateTimeToDBString(lieferBis.ZephirValue.Date.AddDays(1)) + "' ") +
                                           "JOIN varianten v ON v.variantenID=p.artikelid " +
                                           // Addon ausblenden
                                           (Lizenzen.GetLicenseCount(LizenzTyp.GarvarexHandel /* 17003831 */) != 0 ? "" : "AND v.aaddon = ''") +
                                           ((ucProduktionsartikel.Artikel != null) ? "AND v.variantenID=" + ucProduktionsartikel.Artikel.ID.ToString() + " " : "") +
                                           "JOIN basisartikel ba ON ba.basisartikelid=v.basisartikelid AND ba.eArtikeltyp=" + ((int)ArtikelTyp.Produktionsartikel).ToString() + " " +
                                           "LEFT JOIN feauftragbelegzuordnung z ON z.bestellungartikelpositionenid=p.bestellungartikelpositionenid " +
                                               "LEFT JOIN fertigungsauftrag fa ON z.feauftragid = fa.auftragid " +
                                               "LEFT JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=p.lieferantenartikelstammid " +
                                               "LEFT JOIN einkauffaktor e ON l.ekfaktorid=e.ekfaktorid " +
                                           "WHERE 1=1 ";


                // Filtert nach Baugruppen
                if (tempArrayList != null && tempArrayList.Count > 0)
                {
                    // Turns the parent article IDs into an IN list; for IDs 12, 40, 57 this
                    // appends "AND p.artikelID IN (12,40,57) ".
                    selectEinkaufBedarf += "AND p.artikelID IN (" + tempArrayList[0].ToString();
                    for (int i = 1; i < tempArrayList.Count; i++)
                    {
                        selectEinkaufBedarf += "," + tempArrayList[i].ToString();
                    }
                    selectEinkaufBedarf += ") ";
                }
                // With a material chosen, only articles whose technology has that material among
                // its material positions remain; cbOptMatAusblenden also drops those where the
                // material is only optional.
                if (ucMaterial.Artikel != null)
                {
                    selectEinkaufBedarf += "AND v.TechnologieID IN (SELECT DISTINCT OberTechnologieID FROM techposmatzuordnung WHERE VariantenID = " + ucMaterial.Artikel.ID.ToString(); 
                    if (cbOptMatAusblenden.Checked)
                    {
                        selectEinkaufBedarf += " AND eOptionalSelected=0) ";
                    }
                    else
                    {
                        selectEinkaufBedarf +=") ";
                    }
                }
                // Grouping per order position turns the joined production order rows into
                // COUNT(zuordnung) and the comma-joined order numbers in Auftrag.
                selectEinkaufBedarf += "GROUP BY p.bestellungartikelpositionenid";

                // The second half is appended to a copy, so selectEinkaufBedarf keeps only the
                // first query.
                string select = selectEinkaufBedarf;

                // Translated once here instead of once per row, for the "FA vorhanden" column.
                string nein = Sprachtools.Translate("nein");
                string ja = Sprachtools.Translate("ja");

                
                // Second half of the UNION: return orders and goods receipts, read through their
                // einkaufArtikelpositionen rows and only for order positions whose
                // eFolgeverarbeitungsTyp is 0 or NULL. The open quantity comes from the purchase
                // line, and the document dates dateFaellig/dateFaellig2 replace the position
                // dates, both for the delivery filter and for liefer1/liefer2. The column list
                // must match the first half in number and order, or the UNION fails.
                select +=
                " UNION " +
                                           "SELECT p.bestellungartikelpositionenid, " +
                                            "(eap.fpMenge-eap.fpAbgerufeneMenge)*ba.fpFaktorVKzuPPS*IF(e.fpfaktorekzuvk IS NULL,1,(IF(e.bFaktorVkZuEk,1/e.fpfaktorekzuvk,e.fpfaktorekzuvk)))" +
                                                " AS fpMengePPS, " +
                                            "ba.ppseinheitid AS fpMengePPSWE, " +
                                            "b.belegtyp, b.belegnummer, b.belegid, v.variantenid, v.abez, v.abeschr, v.aartikelnummer, v.aartikelnummer2, " +
                                            "b.geschaeftspartnerid, b.kundennummer, " +
                                            "b.dateAusgang, b.alieferantenbez, b.dateFaellig as liefer1, b.dateFaellig2 as liefer2, p.bFix," +
                                            "COUNT(z.zuordnungid) AS zuordnung, p.abelegpositionsnummer,GROUP_CONCAT(DISTINCT fa.aauftragnummer ORDER BY fa.aauftragnummer DESC SEPARATOR ', ') AS Auftrag,p.aZeichnungsnummer AS Zeichnungsnummer" +
                                            ",p.aVersion AS Version" +
                                            " FROM einkaufBeleg b " +
                                            "JOIN einkaufArtikelpositionen eap ON eap.BelegID=b.BelegID " +
                                            "JOIN bestellungArtikelPositionen p ON p.BestellungArtikelPositionenID=eap.BestellungArtikelPositionenID AND IFNULL(p.eFolgeverarbeitungsTyp,0)=0 AND (b.belegtyp=" + ((int)BelegTyp.Rücknahmeauftrag).ToString() + " OR b.belegtyp=" + ((int)BelegTyp.Wareneingang).ToString() + " )" +
                                               "AND p.epositionstyp IN(" + ((int)WindowsControlLibrary.Belege.PositionsTyp.NormalerArtikel).ToString() + "," + ((int)WindowsControlLibrary.Belege.PositionsTyp.Lieferantenartikel).ToString() + ") "
                                               + ((ucAufträge.Beleg != null) ? " AND b.belegid=" + ucAufträge.Beleg.ID.ToString() + " " : "") +
                                               ((ucKunde.Kunde != null) ? " AND b.geschaeftspartnerid=" + ucKunde.Kunde.ID.ToString() : "") +
                                                    " AND b.geschaeftspartnerid IS NOT NULL " +
                                                "AND eap.fpMenge>eap.fpAbgerufeneMenge " +
                                                            (dateVon.ZephirValue == null ? "" : "AND b.dateAusgang >= '" + DB_Connection.DateTimeToDBString(dateVon.ZephirValue.Date) + "' ") +
                                                            (dateBis.ZephirValue == null ? "" : "AND b.dateAusgang < '" + DB_Connection.DateTimeToDBString(dateBis.ZephirValue.Date.AddDays(1)) + "' ") +
                                                 (lieferVon.ZephirValue == null ? "" : " AND b.dateFaellig >= '" + DB_Connection.DateTimeToDBString(lieferVon.ZephirValue.Date) + "' ") +
                                                 (lieferBis.ZephirValue == null ? "" : " AND b.dateFaellig < '" + DB_Connection.DateTimeToDBString(lieferBis.ZephirValue.Date.AddDays(1)) + "' ") +
                                               "JOIN varianten v ON v.variantenID=p.artikelid " +
                                               // Addon ausblenden
                                               (Lizenzen.GetLicenseCount(LizenzTyp.GarvarexHandel /* 17003831 */) != 0 ? "" : "AND v.aaddon = ''") +
                                               ((ucProduktionsartikel.Artikel != null) ? "AND v.variantenID=" + ucProduktionsartikel.Artikel.ID.ToString() + " " : "") +
                                               "JOIN basisartikel ba ON ba.basisartikelid=v.basisartikelid AND ba.eArtikeltyp=" + ((int)ArtikelTyp.Produktionsartikel).ToString() + " " +
                                               "LEFT JOIN feauftragbelegzuordnung z ON z.bestellungartikelpositionenid=p.bestellungartikelpositionenid " +
                                                   "LEFT JOIN fertigungsauftrag fa ON z.feauftragid = fa.auftragid " +
                                                   "LEFT JOIN lieferantenartikelstamm l ON l.lieferantenartikelstammid=p.lieferantenartikelstammid " +
                                                   "LEFT JOIN einkauffaktor e ON l.ekfaktorid=e.ekfaktorid " +
                                               "WHERE 1=1 ";

                // Filtert nach Baugruppen
                if (tempArrayList != null && tempArrayList.Count > 0)
                {
                    // Same assembly and material filters as in the first half, so both parts of
                    // the UNION see the same article restriction.
                    select += "AND p.artikelID IN (" + tempArrayList[0].ToString();
                    for (int i = 1; i < tempArrayList.Count; i++)
                    {
                        select += "," + tempArrayList[i].ToString();
                    }
                    select += ") ";
                }
                // This material filter must stay identical to the first half's, or the two parts
                // of the UNION would filter by different material rules.
                if (ucMaterial.Artikel != null)
                {
                    select += "AND v.TechnologieID IN (SELECT DISTINCT OberTechnologieID FROM techposmatzuordnung WHERE VariantenID = " + ucMaterial.Artikel.ID.ToString();
                    if (cbOptMatAusblenden.Checked)
                    {
                        select += " AND eOptionalSelected=0) ";
                    }
                    else
                    {
                        select +=") ";
                    }
                }
                select += "GROUP BY eap.einkaufartikelpositionenid";
                
                // The grouping above is per purchase line, so one order position can appear once
                // for each purchase line it has; UNION drops only rows that are identical in every
                // column.
                using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(select))                
                    while (reader.Read())
                    {
                        // Rows without a converted quantity or unit are skipped, for example when
                        // the base article lacks a production unit and the product becomes NULL.
                        if (!reader.IsDBNull("fpMengePPS") && !reader.IsDBNull("fpMengePPSWE"))
                        {
                            // A position without any delivery date is not listed.
                            if (reader.IsDBNull("liefer1") && reader.IsDBNull("liefer2"))
                                continue;

                            // The quantity has already been converted to the production unit in
                            // SQL; a value of exactly 0 is dropped below.
                            WertEinheit we = reader.GetWertEinheit("fpMengePPS");

                            if (we.Wert == 0)
                                continue;

                            // liefer1 and liefer2 are position dates in the first query and
                            // document dates in the second.
                            ZephirDate lieferf1 = reader.GetZephirDate("liefer1");
                            ZephirDate lieferf2 = reader.GetZephirDate("liefer2");
                            ZephirDate belegDatum = reader.GetZephirDate("dateAusgang");

                            bool fix = reader.GetBoolean("bFix"); 

                            // Collects the row's data in one object that becomes the item's Tag;
                            // Produzieren and Übergeben later build a Produktionsvorschlag from it
                            // with its Restmenge and order position ID.
                            ArtikelBestandsbedingung ab = new ArtikelBestandsbedingung(reader.GetInt32("geschaeftspartnerid"), reader.GetNullsafeInt("kundennummer"), reader.GetNullsafeString("alieferantenbez"), reader.GetInt32("variantenid"),
                                                                                       we, belegDatum, lieferf1, lieferf2, fix, reader.GetInt32("belegid"), reader.GetInt64("belegnummer"),
                                                                                       (BelegTyp)reader.GetInt32("belegtyp"), reader.GetInt32("bestellungartikelpositionenid"));

                            // Starts with one empty sub-item per column, so each column index
                            // below can be written directly.
                            ListViewItem lvi = new ListViewItem(new string[lvErgebnisse.Columns.Count]);

                            // Needed so that the bold font on the quantity cell is shown; with
                            // item styles every sub-item would use the row font.
                            lvi.UseItemStyleForSubItems = false;

                            lvi.SubItems[chArtikelNr.Index].Text = reader.GetNullsafeString("aartikelnummer");
                            lvi.SubItems[chArtikelNr2.Index].Text = reader.GetNullsafeString("aartikelnummer2");
                            lvi.SubItems[chArtikelBez.Index].Text = reader.GetNullsafeString("abez");
                            lvi.SubItems[chArtikelBez2.Index].Text = reader.GetNullsafeString("abeschr");
                            // Shows document type short code, document number and position number,
                            // separated by " / ".
                            lvi.SubItems[chAufträge.Index].Text = Sprachtools.TranslateVar(BelegeToolkit.BelegTypKurzzeichen((BelegTyp)reader.GetInt32("belegtyp"))) + ab.BelegNummer.ToString() + " / " + reader.GetNullsafeString("abelegpositionsnummer");
                            // The quantity is formatted with the PPS decimal places read in the
                            // constructor and shown in bold.
                            lvi.SubItems[chBedarf.Index].Text = ab.Restmenge.ToString("n" + nks.ToString());
                            lvi.SubItems[chBedarf.Index].Font = new Font(lvi.SubItems[chBedarf.Index].Font, FontStyle.Bold);
                            lvi.SubItems[chKundennummer.Index].Text = ab.GeschäftspartnerNummer.ToString();
                            lvi.SubItems[chKundenBez.Index].Text = ab.GeschäftspartnerToString;
                            // The later date liefer2 is shown when present, otherwise liefer1,
                            // which matches the filter's preference.
                            lvi.SubItems[chLieferfrist2.Index].Text = (lieferf2 != null ? lieferf2.Date.ToShortDateString() : (lieferf1 != null ? lieferf1.Date.ToShortDateString() :""));
                            lvi.SubItems[chBelegdatum2.Index].Text = (belegDatum != null ? belegDatum.Date.ToShortDateString() : "");
                            // A count of 0 assigned production orders shows "nein", any other
                            // count "ja".
                            lvi.SubItems[chFA.Index].Text = (reader.GetNullsafeInt("zuordnung") == 0) ? nein : ja;
                            // GROUP_CONCAT comes back as text (NULL, i.e. empty, when no order is assigned)
                            lvi.SubItems[chFANummer.Index].Text = reader.GetNullsafeString("Auftrag");
                            // Drawing number and version come from the order position, through the
                            // aliases set in the query.
                            lvi.SubItems[chZeichnungNr.Index].Text = reader.GetString("Zeichnungsnummer");
                            lvi.SubItems[chVersion.Index].Text = reader.GetString("Version");
                            lvi.Tag = ab;

                            // AddOptimiert collects the rows; ShowAddedListViewItems after the
                            // loop displays them in one step.
                            lvErgebnisse.Items.AddOptimiert(lvi);
                        }
                    }
                lvErgebnisse.Items.ShowAddedListViewItems();
                lvErgebnisse.SortBy();
                // The counter shows the rows actually listed, after the date and zero-quantity
                // rows were skipped.
                lbAnzahlDS.Text = lvErgebnisse.Items.Count.ToString();
            }
            else if (tabControl.SelectedTab == tabErstellt)
            {
                // erstellte Aufträge tab: one query per order recorded in erstellteFA, so the list
                // reflects each order's status at the time of the search.
                lvErstellt.Items.Clear();
                // Runs from the highest ID to the lowest; SortBy afterwards applies the list's own
                // sort order anyway.
                for (int i = erstellteFA.Count - 1; i >= 0; i--)
                {
                    // Joins the order's technology for article number, name and add-on, and its
                    // root order (ff) so that sub-orders can show the order they belong to.
                    string select = "SELECT ff.eart as feart, ff.aauftragnummer as faauftragnummer, f.eart, f.aauftragnummer, f.estatus, t.atechnologienummer, t.abezeichnung, f.fpsollmenge, f.fpsollmengewe, f.fpzusatzmenge, f.fpzusatzmengewe, f.dateangelegt,f.bfertigungsauftragtyp,t.aAddon " +
                                    "FROM technologie t JOIN fertigungsauftrag f on f.technologieid=t.technologieid and f.auftragid=" + erstellteFA.Values[i].ToString() + " left join fertigungsauftrag ff on f.root=ff.auftragid ";
                    // lvi stays null when the order no longer exists or its number is not numeric,
                    // and the document lookup below is then skipped.
                    ListViewItem lvi = null;
                    // Starts as Unterauftrag so that, without a read row, the document query below
                    // does not run.
                    FertigungsauftragArt unterEinem = FertigungsauftragArt.Unterauftrag;
                    using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(select))
                        if (reader.Read())
                        {
                            lvi = new ListViewItem(new string[lvErstellt.Columns.Count]);

                            int menge;

                            // Only orders with a purely numeric order number are listed; the
                            // parsed number goes into the number cell's Tag for the TagNummer
                            // sort.
                            if (int.TryParse(reader.GetString("aauftragnummer"), out menge))
                            {
                                // The order ID in the row's Tag is what lvErstellt_ItemActivate
                                // opens.
                                lvi.Tag = erstellteFA.Values[i];

                                // The displayed quantity is target quantity plus additional
                                // quantity.
                                WertEinheit faMenge = reader.GetWertEinheit("fpsollmenge") + reader.GetWertEinheit("fpzusatzmenge");

                                unterEinem = FertigungsauftragArt.GetByID(reader.GetInt32("eart"));

                                // Offers (bfertigungsauftragtyp 0) get the translated word
                                // "Angebot" in front, then the type's short code and the order
                                // number.
                                lvi.SubItems[chEFA.Index].Text = ((reader.GetInt32("bfertigungsauftragtyp") == 0) ? Sprachtools.Translate("Angebot") + " " : "") + unterEinem.Kürzel + reader.GetString("aauftragnummer");
                                lvi.SubItems[chEFA.Index].Tag = menge;
                                lvi.SubItems[chEStatus.Index].Text = Sprachtools.TranslateVar(FertigungsauftragStatus.GetByID(reader.GetInt32("estatus")).Bezeichnung);
                                lvi.SubItems[chEArtNr.Index].Text = reader.GetString("atechnologienummer");
                                lvi.SubItems[chEBez.Index].Text = reader.GetString("abezeichnung");
                                lvi.SubItems[chKürzel.Index].Text = reader.GetString("aAddon");
                                lvi.SubItems[chEMenge.Index].Text = faMenge.ToString("n" + nks.ToString());
                                lvi.SubItems[chEErstellt.Index].Text = reader.GetDateTime("dateangelegt").ToString();
                                // A sub-order shows the root order's code and number in the
                                // assignments column; other orders start empty and get their
                                // documents below.
                                lvi.SubItems[chEKunden.Index].Text = (unterEinem == FertigungsauftragArt.Unterauftrag) ? FertigungsauftragArt.GetByID(reader.GetInt32("feart")).Kürzel + reader.GetString("faauftragnummer") : "";
                                
                                lvErstellt.Items.AddOptimiert(lvi);
                            }
                        }
                    // For main orders the assigned purchase documents are listed as code, number
                    // and partner name in brackets.
                    if (lvi != null && unterEinem != FertigungsauftragArt.Unterauftrag)
                    {
                        // Each document adds a trailing ", ", and the step after the loop trims
                        // the last one.
                        using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT b.belegtyp, b.belegnummer, b.alieferantenbez " +
                                                                                                         "FROM feauftragbelegzuordnung bz JOIN einkaufbeleg b ON b.belegid=bz.WaWiBelegid AND bz.feauftragid=" + erstellteFA.Values[i].ToString()))
                            while (reader.Read())
                                lvi.SubItems[chEKunden.Index].Text += BelegeToolkit.BelegTypKurzzeichen((BelegTyp)reader.GetInt32("belegtyp")) + reader.GetInt64("belegnummer").ToString() + " (" +
                                    reader.GetNullsafeString("alieferantenbez") + "), ";
                        // Trims the last ", ": "code100 (A), code101 (B), " becomes "code100 (A),
                        // code101 (B)"; an empty text stays as it is.
                        if (lvi.SubItems[chEKunden.Index].Text.Length > 2)
                            lvi.SubItems[chEKunden.Index].Text = lvi.SubItems[chEKunden.Index].Text.Substring(0, lvi.SubItems[chEKunden.Index].Text.Length - 2);
                    }
                }
                lvErstellt.Items.ShowAddedListViewItems();
                lvErstellt.SortBy();
            }
            else
            {
                // Demand tabs: the stock and demand calculation can take a while, so a progress
                // dialog runs, and the finally block closes it even if the finder throws.
                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate("Liste wird geladen..."));
                try
                {
                    VerfügtArtikelFinder finder = new VerfügtArtikelFinder();
                    
                    // Refreshed so that later Produzieren and Bearbeiten calls use the same
                    // algorithm as the rows shown.
                    alg = ((PPSArtikelBedarfsAlgorithmus)cobAuswertungsart.SelectedItem);

                    // Option flags are ORed into one int: 1 Angebote tab, 2 ignore additional
                    // quantities, 4 hide items handed to purchasing, 8 include call-off orders, 16
                    // include call-off purchase orders, 32 show documents for material and
                    // assemblies. On the Angebote tab with cbZusatzIgnorieren and cbBgBelege
                    // checked the value is 1 | 2 | 32 = 35.
                    result = finder.VerfügteMengenFindenFürPPS(alg, ucKunde.Kunde,
                                                                 ucMaterial.Artikel, ucProduktionsartikel.Artikel, dateVon.ZephirValue,
                                                                    dateBis.ZephirValue, lieferVon.ZephirValue, lieferBis.ZephirValue,
                                                                    (tabControl.SelectedTab == tabPageAngebote ? 1 : 0) |
                                                                    (cbBgBelege.Checked ? 32 : 0) |
                                                                    (cbZusatzIgnorieren.Checked ? 2 : 0) |
                                                                    (cbMitAbrufaufträgen.Checked ? 8 : 0) |
                                                                    (cbDelegierteAusblenden.Checked ? 4 : 0) |
                                                                    (cbMitAbrufbestellungen.Checked ? 16 : 0),
                                                                    cbOptMatAusblenden.Checked,
                                                                    tempArrayList);

                    // Must be reset before the loop, or the rows of the previous search would be
                    // added again by MaskenLaden.
                    itemTemp = null;
                    foreach (ProduktionsvorschlagPPS produktionVorschlag in result)
                        CreateListViewItem(produktionVorschlag);

                    // MaskenLaden replaces lvBedarf's contents with itemTemp and sets the record
                    // counter; sorting comes after because the rows must be in the list first.
                    MaskenLaden();
                    lvBedarf.SortBy();
                }
                finally
                {
                    ProgressDialogAsync.DisposeProgressbar();
                }
            }

        }

        /// <summary>
        /// Creates production orders or offers for the selected rows of the current tab and records
        /// every new ID in erstellteFA; for lvBedarf each proposal is refreshed first so the
        /// quantity reflects orders created since the search.
        /// </summary>
        protected void Produzieren()
        {
            // Produzieren makes production orders: only with the mask's right to make new ones.
            if (dialogModus || !PermSet.New)
                return;


            // Auftragsbelege tab: exactly one order, for the first selected position and its full
            // remaining quantity, as an order independent of demand.
            if (tabControl.SelectedTab == tabUnabhängig)
            {
                // With no selection the buttons are brought back in line with the list instead of
                // acting.
                if (lvErgebnisse.SelectedItems.Count == 0)
                {
                    UpdateButtons();
                    return;
                }
                ArtikelBestandsbedingung ab = (ArtikelBestandsbedingung)lvErgebnisse.SelectedItems[0].Tag;
                // The order position ID ties the new production order to that position.
                Produktionsvorschlag dialogPV = new Produktionsvorschlag(ab, ab.Restmenge, null, ab.BestellungArtikelPositionenID);

                Fertigungsauftrag fa = dialogPV.CreateFertigungsauftrag(FertigungsauftragTyp.Unabhängig);

                // A null result means no order was created, for example when the creation was
                // cancelled; only a notice is shown.
                if (fa == null)
                {
                    MessageBox.Show(this, Sprachtools.Translate("Der Fertigungsauftrag konnte nicht angelegt werden"),
                        Sprachtools.Translate("Produktionsliste"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // Sub-orders created with the main order are recorded too, so the erstellte
                    // Aufträge tab lists the whole structure.
                    if (!erstellteFA.ContainsKey(fa.ID))
                        erstellteFA.Add(fa.ID, fa.ID);
                    foreach (Fertigungsauftrag faUnter in fa.UnterAufträge)
                        if (!erstellteFA.ContainsKey(faUnter.ID))
                            erstellteFA.Add(faUnter.ID, faUnter.ID);
                    MessageBox.Show(this, Sprachtools.Translate("Fertigungsauftrag {0} angelegt", fa.VolleNummer), 
                            Sprachtools.Translate("Produktionsliste"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                // Demand tabs: all selected proposals are handled in turn, and the messages below
                // switch between offer and order wording by tab.
                if (lvBedarf.SelectedItems.Count == 0 || lvBedarf.SelectedItems[0] == null)
                    return;
                string autragAngebot = tabControl.SelectedTab == tabPageAngebote ? Sprachtools.Translate("Fertigungsangebot") : Sprachtools.Translate("Fertigungsauftrag");
                string autragAngeboteString = tabControl.SelectedTab == tabPageAngebote ? Sprachtools.Translate("Fertigungsangebote") : Sprachtools.Translate("Fertigungsaufträge");
                string rueckmeldung = "";
                // Several messages are shown only when a single row is selected, so a multi-row
                // run does not stop for each one.
                bool einfach = lvBedarf.SelectedItems.Count == 1;
                
                // Copied first because rows are removed from lvBedarf inside the loop, which would
                // change SelectedItems while it is being looped over.
                ArrayList selectedItems = new ArrayList();
                selectedItems.AddRange(lvBedarf.SelectedItems);
                foreach (ListViewItem lvi in selectedItems)
                {
                    ProduktionsvorschlagPPS pv = (ProduktionsvorschlagPPS)lvi.Tag;

                    VerfügtArtikelFinder finder = new VerfügtArtikelFinder();

                    // Noted before the refresh, so the message can say whether the item was
                    // already handed to purchasing or was handed over since the search.
                    bool delegiert = pv.Ausgegraut;

                    // Recomputes this one article with the current filters. Flag 4 is not passed
                    // here; the purchasing state comes back in Ausgegraut and is handled in this
                    // form below.
                    pv = finder.AktualisiereArtikel(alg,
                                                            dateVon.ZephirValue, dateBis.ZephirValue,
                                                            lieferVon.ZephirValue, lieferBis.ZephirValue,
                                                            pv.ArtikelID,
                                                            (tabControl.SelectedTab == tabPageAngebote ? 1 : 0) |
                                                            (cbZusatzIgnorieren.Checked ? 2 : 0) |
                                                            (cbMitAbrufaufträgen.Checked ? 8 : 0) |
                                                            (cbMitAbrufbestellungen.Checked ? 16 : 0) |
                                                            (cbBgBelege.Checked ? 32 : 0));
                    // No proposal means nothing remains to be produced; the row goes away, and
                    // only a single-row run shows why.
                    if (pv == null)
                    {
                        lvBedarf.Items.Remove(lvi);
                        if (einfach)
                            MessageBox.Show(this, Sprachtools.Translate("Es sind keine weiteren Fertigungsaufträge für diesen Artikel nötig.\nDer Datensatz wurde aus der Liste entfernt."),
                                Sprachtools.Translate("Datensatzaktualisierung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // The row shows the refreshed numbers before any order is created.
                        UpdateListViewItem(lvi, pv);

                        string produtionstyp = tabControl.SelectedTab == tabPageAngebote ? Sprachtools.Translate("Angebot erstellen für: ") : Sprachtools.Translate("Artikel produzieren: ");
                        produtionstyp += pv.Artikelnummer + " - " + pv.Bez1;

                        string entferntText = delegiert
                            ? Sprachtools.Translate("Der Artikel ist an den Einkauf verwiesen.")
                            : Sprachtools.Translate("Der Artikel wurde zwischenzeitlich an den Einkauf verwiesen.");

                        // Items handed to purchasing are dropped with a warning when
                        // cbDelegierteAusblenden is checked; otherwise a single-row run asks for
                        // confirmation, while a multi-row run goes on without asking.
                        if (pv.Ausgegraut)
                        {
                            if (cbDelegierteAusblenden.Checked)
                            {
                                lvBedarf.Items.Remove(lvi);
                                MessageBox.Show(this, Sprachtools.Translate("{0} und kann deshalb nicht produziert werden.", entferntText), produtionstyp,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                continue;
                            }
                            if (einfach && MessageBox.Show(this, Sprachtools.Translate("{0}.\nMöchten Sie dennoch einen Fertigungsauftrag erstellen?", entferntText), produtionstyp,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
                                continue;
                        }

                        // The question names the article and uses offer or order wording depending
                        // on the tab.
                        string messageDialogText = (tabControl.SelectedTab == tabPageAngebote ?
                                                        Sprachtools.Translate("Der Bedarf nach '{0}' verteilt sich auf mehrere Angebotspositionen.\r\n" +
                                                                               "Sollen diese zu einem Fertigungsangebot zusammengefasst werden?\r\n\r\n" +
                                                                               "Wählen Sie \"Nein\", um getrennte Fertigungsangebote zu erstellen.", pv.Artikelnummer + " - " + pv.Bez1)
                                                        :
                                                        Sprachtools.Translate("Der Bedarf nach '{0}' verteilt sich auf mehrere Auftragspositionen.\r\n" +
                                                                               "Sollen diese zu einem Fertigungsauftrag zusammengefasst werden?\r\n\r\n" +
                                                                               "Wählen Sie \"Nein\", um getrennte Fertigungsaufträge zu erstellen.", pv.Artikelnummer + " - " + pv.Bez1));

                        // Stays None when the proposal has only one position, because the dialog
                        // is shown only for more than one; None then leads to the combined path,
                        // which makes one order for that position.
                        DialogResult einzelnDialogResult = DialogResult.None;

                        // Yes and None build one combined order, No builds one order per position,
                        // and Cancel ends the method.
                        if (pv.Aufträge.Count > 1 && (einzelnDialogResult = MessageBox.Show(this, messageDialogText,
                            Sprachtools.Translate("{0} erstellen", autragAngeboteString),
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning)) == DialogResult.No)
                        {
                            // Separate orders: one per position with a positive remaining
                            // quantity; the first failed creation ends the loop.
                            bool first = true;
                            foreach (ArtikelBestandsbedingung ab in pv.Aufträge)
                            {

                                if (ab.Restmenge != null && ab.Restmenge.Wert > 0)
                                {
                                    Produktionsvorschlag dialogPV = new Produktionsvorschlag(ab, ab.Restmenge, null, ab.BestellungArtikelPositionenID);

                                    // From the second order on, the technology chooser reuses the
                                    // choices made for the first, so the user picks only once per
                                    // article.
                                    TechnologieChoozerDialog.UseLastSettings = !first;

                                    if (dialogPV == null)
                                        break;

                                    Fertigungsauftrag fa;
                                    // The tab decides the type: Angebot on the Fertigungsangebote
                                    // tab, otherwise Unabhängig.
                                    if ((fa = dialogPV.CreateFertigungsauftrag(tabControl.SelectedTab == tabPageAngebote ? FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Unabhängig)) == null)
                                        break;
                                    rueckmeldung += Sprachtools.Translate("{0} über {1} '{2}' erstellt.\r\n",
                                        autragAngebot, ab.Restmenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()), produtionstyp);


                                    if (!erstellteFA.ContainsKey(fa.ID))
                                        erstellteFA.Add(fa.ID, fa.ID);
                                    foreach (Fertigungsauftrag faUnter in fa.UnterAufträge)
                                        if (!erstellteFA.ContainsKey(faUnter.ID))
                                            erstellteFA.Add(faUnter.ID, faUnter.ID);


                                    // The progress bar starts only after the first order, because
                                    // creating the first may open the technology chooser dialog.
                                    if (first)
                                        ProgressDialogAsync.StartProgressbar(null,
                                            Sprachtools.Translate("{0} werden erstellt...", autragAngeboteString));
                                    first = false;
                                }
                            }
                            // Called even when no order was made, in which case no progress bar
                            // was started.
                            ProgressDialogAsync.DisposeProgressbar();
                            // The row is removed after the per-position path even if the loop
                            // stopped early.
                            lvBedarf.Items.Remove(lvi);
                        }
                        else
                        {

                            // Cancel leaves Produzieren at once, so later selected rows, the
                            // summary message and ShowErstellt are not reached in this call.
                            if (einzelnDialogResult == DialogResult.Cancel)
                                return;

                            // Combined order: the first position seeds the proposal, and each
                            // further position adds its remaining quantity and its document link,
                            // so one order covers all of them.
                            Produktionsvorschlag dialogPV = null;
                            ZephirDate lieferfrist = null;

                            WertEinheit restmenge = null;
                            foreach (ArtikelBestandsbedingung ab in pv.Aufträge)
                            {
                                if (ab.Restmenge != null && ab.Restmenge.Wert > 0)
                                {
                                    if (lieferfrist == null || lieferfrist > ab.Lieferfrist)
                                        lieferfrist = ab.Lieferfrist;
                                }
                                // Every position's Restmenge is taken here, not only those that
                                // passed the positive check above.
                                restmenge = ab.Restmenge;
                                if (dialogPV == null)
                                {
                                    dialogPV = new Produktionsvorschlag(ab, restmenge, null, ab.BestellungArtikelPositionenID);
                                }
                                else
                                {
                                    // The quantity is added and the position is linked separately,
                                    // so the order knows which document each part of its quantity
                                    // belongs to.
                                    dialogPV.ProduzierendeMenge += restmenge;
                                    dialogPV.AddBelegZuordungForProduktionsvorschlag(ab, restmenge, null, ab.BestellungArtikelPositionenID);
                                }
                            }

                            Fertigungsauftrag fa;

                            // The row is removed only when the order was created; if creation
                            // fails the refreshed row stays.
                            if (dialogPV != null && (fa = dialogPV.CreateFertigungsauftrag(tabControl.SelectedTab == tabPageAngebote ? FertigungsauftragTyp.Angebot : FertigungsauftragTyp.Unabhängig)) != null)
                            {
                                rueckmeldung += Sprachtools.Translate("{0} über {1} '{2}' erstellt.\r\n",
                                        autragAngebot, pv.ProduktionMenge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString()), produtionstyp);

                                lvBedarf.Items.Remove(lvi);
                                if (!erstellteFA.ContainsKey(fa.ID))
                                    erstellteFA.Add(fa.ID, fa.ID);
                                foreach (Fertigungsauftrag faUnter in fa.UnterAufträge)
                                    if (!erstellteFA.ContainsKey(faUnter.ID))
                                        erstellteFA.Add(faUnter.ID, faUnter.ID);
                            }
                        }
                    }
                }
                // One summary for all rows, built from the texts collected above.
                if(rueckmeldung != "")
                {
                    MessageBox.Show(this, rueckmeldung, miProduzieren.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            // Called after each run that did not end through Cancel, so the erstellte Aufträge tab
            // appears as soon as the first order exists.
            ShowErstellt();
        }

        /// <summary>
        /// Shows the erstellte Aufträge tab only when the form is not bound to a technology and at
        /// least one order was created, and removes it otherwise. The tab is translated just before
        /// it is added, because it was removed before the form's translation reached it.
        /// </summary>
        private void ShowErstellt()
        {
            if (mussTechnologie == null && erstellteFA.Count > 0)
            {
                if (!tabControl.TabPages.Contains(tabErstellt))
                {
                    Sprachtools.ControlÜbersetzen(tabErstellt);
                    tabControl.TabPages.Add(tabErstellt);
                }
            }
            else if(tabControl.TabPages.Contains(tabErstellt))
                tabControl.TabPages.Remove(tabErstellt);
        }

        /// <summary>
        /// Opens the production proposal dialog for the first selected lvBedarf row after
        /// refreshing it, then updates or removes the row depending on the quantity left and the
        /// purchasing state; it does nothing in dialog mode.
        /// </summary>
        protected override void Bearbeiten()
        {

            if (this.lvBedarf.SelectedItems.Count == 0 || this.lvBedarf.SelectedItems[0] == null || dialogModus)
                return;

            ListViewItem lvi = this.lvBedarf.SelectedItems[0];

            ProduktionsvorschlagPPS produktionVorschlag = (ProduktionsvorschlagPPS)lvi.Tag;

            VerfügtArtikelFinder finder = new VerfügtArtikelFinder();

            // Taken before the refresh to tell "already handed over" from "handed over since the
            // search" in the message below.
            bool delegiert = produktionVorschlag.Ausgegraut;

            // Same refresh as in Produzieren, also without flag 4.
            produktionVorschlag = finder.AktualisiereArtikel(alg,
                                                    dateVon.ZephirValue, dateBis.ZephirValue,
                                                    lieferVon.ZephirValue, lieferBis.ZephirValue,
                                                    produktionVorschlag.ArtikelID,
                                                    (tabControl.SelectedTab == tabPageAngebote ? 1 : 0) |
                                                    (cbZusatzIgnorieren.Checked ? 2 : 0) |
                                                    (cbMitAbrufaufträgen.Checked ? 8 : 0) |
                                                    (cbMitAbrufbestellungen.Checked ? 16 : 0) |
                                                    (cbBgBelege.Checked ? 32 : 0));
            if (produktionVorschlag == null)
            {
                lvBedarf.Items.Remove(lvi);
                MessageBox.Show(this, Sprachtools.Translate("Es sind keine weiteren Fertigungsaufträge für diesen Artikel nötig.\nDer Datensatz wurde aus der Liste entfernt."),
                                Sprachtools.Translate("Datensatzaktualisierung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only a change to handed-over since the search is announced; rows that were grey
            // before open without a message.
            if(!delegiert && produktionVorschlag.Ausgegraut)
            {
                string restext = Sprachtools.Translate("Die Zuständigkeit für diesem Artikel wurde zwischenzeitlich an den Einkauf übergeben.");
                if(cbDelegierteAusblenden.Checked)
                {
                    restext += Sprachtools.Translate("\nDer Artikel wird aus der Produktionsliste entfernt.");
                }
                MessageBox.Show(this, restext, Sprachtools.Translate("Datensatzaktualisierung"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // With cbDelegierteAusblenden checked, a handed-over item is removed and no dialog
            // opens.
            if(cbDelegierteAusblenden.Checked && produktionVorschlag.Ausgegraut)
            {
                lvBedarf.Items.Remove(lvi);
                return;
            }


            // Tracks whether the row left the list, so the final update is skipped for a removed
            // row.
            bool delete = false;

            // The dialog's second argument selects offer mode on the Fertigungsangebote tab.
            using (ProduktionvorschlagDialog dialog = new ProduktionvorschlagDialog(produktionVorschlag, this.tabControl.SelectedTab == tabPageAngebote))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Moves the amount the dialog put into production from "to produce" to "in
                    // production": 10 to produce and 4 taken gives 6 to produce, and in production
                    // rises by 4.
                    produktionVorschlag.ProduktionMenge.Wert -= dialog.AbzuziehendeMenge;
                    produktionVorschlag.InProduktion.Wert += dialog.AbzuziehendeMenge;
                    lvi.SubItems[chProduktionsmenge.Index].Text = produktionVorschlag.ProduktionMenge.Wert.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());
                    lvi.SubItems[chProduktion.Index].Text = produktionVorschlag.InProduktion.Wert.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS.ToString());

                    // wenn gesamter Artikel in Produktion gedrückt wurde schließe Artikel aus Produktionsliste aus
                    if (produktionVorschlag.ProduktionMenge.Wert <= 0)
                    {
                        lvBedarf.Items.Remove(lvi);
                        delete = true;
                    }

                    // The dialog returns the IDs of the orders it created, which go into the same
                    // set as those from Produzieren.
                    foreach(int id in dialog.ErstellteFA)
                    {
                        if (!erstellteFA.ContainsKey(id))
                            erstellteFA.Add(id, id);
                    }
                    ShowErstellt();
                }
            }
            // A proposal that was already grey and is still grey is dropped here when
            // cbDelegierteAusblenden is checked, after the dialog.
            if(!delete && produktionVorschlag.Ausgegraut && cbDelegierteAusblenden.Checked)
            {
                lvBedarf.Items.Remove(lvi);
                delete = true;
            }
            // Redraws the remaining row with the changed quantities and colour.
            if (!delete)
                this.UpdateListViewItem(lvi, produktionVorschlag);
        }

        /// <summary>
        /// Replaces lvBedarf's contents with the items staged in itemTemp in one AddRange and shows
        /// their count; with itemTemp null the list stays empty and the count shows 0.
        /// </summary>
        protected override void MaskenLaden()
        {
            this.lvBedarf.Items.Clear();

            if (itemTemp != null)
            {
                try
                {
                    lbAnzahlDS.Text = itemTemp.Count.ToString();
                    if (itemTemp.Count > 0)
                    {
                        // Copied into an array because AddRange takes ListViewItem[] and itemTemp
                        // is an untyped ArrayList.
                        ListViewItem[] items = new ListViewItem[itemTemp.Count];
                        itemTemp.CopyTo(items);
                        lvBedarf.Items.AddRange(items);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                lbAnzahlDS.Text = "0";
            }
        }

        /// <summary>
        /// Only in dialog mode: builds the proposal handed back through the ProduktionsvorschlagPPS
        /// property from the first selected row. The callers close the form right after, and
        /// outside dialog mode nothing happens.
        /// </summary>
        protected void Übergeben()
        {
            if (dialogModus)
            {
                // Reset first, so a missing selection returns null instead of an earlier choice.
                dialogPV = null;

                // On the Auftragsbelege tab the proposal covers one order position with its full
                // remaining quantity.
                if (tabControl.SelectedTab == tabUnabhängig)
                {
                    if (lvErgebnisse.SelectedItems.Count == 0)
                        return;
                     ArtikelBestandsbedingung ab = (ArtikelBestandsbedingung)lvErgebnisse.SelectedItems[0].Tag;
                     dialogPV = new Produktionsvorschlag(ab, ab.Restmenge, null, ab.BestellungArtikelPositionenID);
                }
                else
                {
                    if (lvBedarf.SelectedItems.Count == 0)
                        return;

                    // On the demand tabs the proposal combines all positions of the selected
                    // article the same way as the combined path in Produzieren, but without
                    // refreshing the article first.
                    ProduktionsvorschlagPPS produktionVorschlag = (ProduktionsvorschlagPPS)lvBedarf.SelectedItems[0].Tag;

                    ZephirDate lieferfrist = null;

                    WertEinheit restmenge = null;
                    foreach (ArtikelBestandsbedingung ab in produktionVorschlag.Aufträge)
                    {
                        if (ab.Restmenge != null && ab.Restmenge.Wert > 0)
                        {
                            if (lieferfrist == null || lieferfrist > ab.Lieferfrist)
                                lieferfrist = ab.Lieferfrist;
                        }
                        // Each position's Restmenge counts, and the first position seeds the
                        // proposal.
                        restmenge = ab.Restmenge;
                        if (dialogPV == null)
                        {
                            dialogPV = new Produktionsvorschlag(ab, restmenge, null, ab.BestellungArtikelPositionenID);
                        }
                        else
                        {
                            dialogPV.ProduzierendeMenge += restmenge;
                            dialogPV.AddBelegZuordungForProduktionsvorschlag(ab, restmenge, null, ab.BestellungArtikelPositionenID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the form's own tool strip buttons and then passes every click on to the base.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsRefresh)
            {
                // For refresh the list is cleared and each picker validates its current text
                // before the base handles the click.
                this.lvBedarf.Items.Clear();
                this.ucUBGr.Validate();
                this.ucMaterial.Validate();
                this.ucProduktionsartikel.Validate();
                this.ucKunde.Validate();
            }
            else if (e.ClickedItem == tsProduzieren)
            {
                    // Checked because a click can reach this point while the button is disabled.
                    if(tsProduzieren.Enabled)
                        this.Produzieren();
            }
            else if(e.ClickedItem == tsÜbergeben)
            {
                // Übergeben and closing belong together: the caller reads the result after the
                // form is closed.
                if (tsÜbergeben.Enabled)
                {
                    this.Übergeben();
                    this.Close();
                }
            }

            base.OnToolstripItemClick(e);
        }

        /// <summary>
        /// Always lvBedarf, even while another tab's list is on screen.
        /// </summary>
        public override ZephirListView ActiveListView
        {
            get
            {
                return lvBedarf;
            }
        }

        /// <summary>
        /// Enables the tool strip buttons for the tab's list and selection: producing also needs
        /// the mask's right to create, while editing and deleting only exist for lvBedarf rows.
        /// </summary>
        protected override void UpdateButtons()
        {
            if (tabControl.SelectedTab == tabUnabhängig)
            {
                tsLöschen.Enabled = false;
                tsBearbeiten.Enabled = false;
                // Übergeben needs only a selection; in dialog mode tsProduzieren is hidden anyway.
                tsProduzieren.Enabled = lvErgebnisse.SelectedItems.Count != 0 && PermSet.New;
                tsÜbergeben.Enabled = lvErgebnisse.SelectedItems.Count != 0;
            }
            else
            {
                // The first selected row's proposal decides; with no selection it is null and the
                // three buttons are disabled.
                ProduktionsvorschlagPPS produktionVorschlag = this.lvBedarf.SelectedItems.Count == 0 ? null : (ProduktionsvorschlagPPS)this.lvBedarf.SelectedItems[0].Tag;
                tsLöschen.Enabled = produktionVorschlag != null;
                tsBearbeiten.Enabled = produktionVorschlag != null;
                tsProduzieren.Enabled = produktionVorschlag != null && PermSet.New;
            }
            // the lists' Produzieren items (F11) do what the tool bar's does: lit as it is
            if (miProduzieren != null)
                miProduzieren.Enabled = miProduzieren2.Enabled = tsProduzieren.Enabled;
        }

        /// <summary>
        /// Nothing to save: the form has no record (Datensatz is null), so closing never asks.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            return true;
        }

        /// <summary>
        /// Hides the record buttons that do not apply here, optionally prefills the "erstellt ab"
        /// date, and selects the Fertigungsaufträge tab as the start tab.
        /// </summary>
        private void InitForm()
        {
            if (User.Current == null)
                return;

            // The customer picker needs the user before it can search and validate customers.
            ucKunde.User = User.Current;

            this.lvBedarf.Items.Clear();

            this.tsSpeichern.Visible = false;
            this.tsVerwerfen.Visible = false;
            this.tsNeu.Visible = false;
            this.tsLöschen.Visible = false;

            // dateVon becomes the database server's current time minus
            // ProduktionslistenAnzeigestart days from the PPS setup; with 30 days the search
            // starts 30 days back.
            if(cbErstelltVon.Checked)
            {
                dateVon.ZephirValue = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime().AddDays(
                    -PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().ProduktionslistenAnzeigestart));
            }

            tabControl.SelectedTab = tabAufträge;
        }

        /// <summary>
        /// Reads the form's stored options with their defaults, for example algorithm index 1 and
        /// most options on; the constructor then applies them to the controls.
        /// </summary>
        protected override void BenutzereinstellungenLaden()
        {
            base.BenutzereinstellungenLaden();

            schema_auswertungsart = User.Current.GetIntValue(GetType(), "ProdListAuswertungsart", 1);
            schema_delegierteAusblenden = User.Current.GetBoolValue(GetType(), "ProdListDelegierteAusblenden", true);
            schema_erstelltVon = User.Current.GetBoolValue(GetType(), "ProdListErstelltVon", true);
            schema_autoSuche = User.Current.GetBoolValue(GetType(), "ProdListAutoSuche", true);
            schema_optMatAusblenden = User.Current.GetBoolValue(GetType(), "ProdListOptMatAusblenden", false);
            schema_zusatzmengenIgnorieren = User.Current.GetBoolValue(GetType(), "ProdListZusatzIgnorieren", false);
            schema_mitAbrufaufträgen = User.Current.GetBoolValue(GetType(), "ProdListMitAbrufaufträgen", true);
            schema_mitAbrufbestellungen = User.Current.GetBoolValue(GetType(), "ProdListMitAbrufbestellungen", true);
            schema_rekursiv = User.Current.GetBoolValue(GetType(), "ProdListRekursiv", true);
        }

        /// <summary>
        /// Writes the current control states back under the same keys BenutzereinstellungenLaden
        /// reads.
        /// </summary>
        protected override void BenutzereinstellungenSpeichern()
        {
            base.BenutzereinstellungenSpeichern();
            User.Current.SetIntValue(this.GetType(), "ProdListAuswertungsart", cobAuswertungsart.SelectedIndex);
            User.Current.SetBoolValue(this.GetType(), "ProdListDelegierteAusblenden", cbDelegierteAusblenden.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListErstelltVon", cbErstelltVon.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListAutoSuche", cbAutoSuche.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListOptMatAusblenden", cbOptMatAusblenden.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListZusatzIgnorieren", cbZusatzIgnorieren.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListMitAbrufaufträgen", cbMitAbrufaufträgen.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListMitAbrufbestellungen", cbMitAbrufbestellungen.Checked);
            User.Current.SetBoolValue(this.GetType(), "ProdListRekursiv", cbRekursiv.Checked);
        }


        /// <summary>
        /// Builds one lvBedarf row for a proposal and stages it in itemTemp, creating that list on
        /// first use; MaskenLaden later shows the staged rows.
        /// </summary>
        private void CreateListViewItem(ProduktionsvorschlagPPS produktionsVorschlag)
        {
            // One empty sub-item per column, so UpdateListViewItem can write every column by
            // index.
            ListViewItem lvi = new ListViewItem(new string[lvBedarf.Columns.Count]);
            if (itemTemp == null)
                itemTemp = new ArrayList();
            UpdateListViewItem(lvi, produktionsVorschlag);

            itemTemp.Add(lvi);
        }

        /// <summary>
        /// Fills or refreshes every column of an lvBedarf row from a proposal, used for new rows
        /// and after a refresh. Documents and customers are collected without duplicates and joined
        /// with ", ", and the delivery and document dates shown are the earliest over all
        /// positions.
        /// </summary>
        private void UpdateListViewItem(ListViewItem lvi, ProduktionsvorschlagPPS produktionsVorschlag)
        {
            // Required so the per-cell colours and the bold quantity font take effect.
            lvi.UseItemStyleForSubItems = false;
            if(produktionsVorschlag.Ausgegraut)
            {
                foreach (ListViewItem.ListViewSubItem lvisi in lvi.SubItems)
                    lvisi.ForeColor = colorDelegiert;
            }
            else
            {
                foreach (ListViewItem.ListViewSubItem lvisi in lvi.SubItems)
                    lvisi.ForeColor = colorStandard;
            }
            lvi.SubItems[chArtikelnummer.Index].Text = produktionsVorschlag.Artikelnummer;
            lvi.SubItems[chZeichnungsnummer.Index].Text = produktionsVorschlag.Zeichnungsnummer;
            lvi.SubItems[chVersionsNr.Index].Text = produktionsVorschlag.Versionsnummer;
            lvi.SubItems[chBezeichnung.Index].Text = produktionsVorschlag.Bez1;
            // The to-produce quantity is written only when present; otherwise the cell keeps its
            // previous text.
            if (produktionsVorschlag.ProduktionMenge != null)
                lvi.SubItems[chProduktionsmenge.Index].Text = Misc.Format.Menge(produktionsVorschlag.ProduktionMenge.Wert);
            lvi.SubItems[chBestand.Index].Text = Misc.Format.Menge(produktionsVorschlag.Bestand);
            lvi.SubItems[chBestellt.Index].Text = Misc.Format.Menge(produktionsVorschlag.Bestellt);
            lvi.SubItems[chReserviert.Index].Text = Misc.Format.Menge(produktionsVorschlag.Reserviert);
            lvi.SubItems[chSoll.Index].Text = Misc.Format.Menge(produktionsVorschlag.NormBestand);
            lvi.SubItems[chMin.Index].Text = Misc.Format.Menge(produktionsVorschlag.MinBestand);
            lvi.SubItems[chMax.Index].Text = Misc.Format.Menge(produktionsVorschlag.MaxBestand);
            lvi.SubItems[chProduktionEingesteuert.Index].Text = Misc.Format.Menge(produktionsVorschlag.InProduktionEingesteuert.Wert);
            lvi.SubItems[chProduktion.Index].Text = Misc.Format.Menge(produktionsVorschlag.InProduktion.Wert);
            // The unit column shows the unit of the in-production quantity.
            lvi.SubItems[chEinheit.Index].Text = produktionsVorschlag.InProduktion.AktEinheit.ToString();
            lvi.SubItems[chVerfügt.Index].Text = Misc.Format.Menge(produktionsVorschlag.Verfügt);
            ZephirDate lieferFristFrühestens = null;
            ZephirDate belegDatumFrühestens = null;

            // Cleared first because a refreshed row would otherwise keep old document and customer
            // texts.
            lvi.SubItems[chKunden.Index].Text = "";
            lvi.SubItems[chBelege.Index].Text = "";
            List<string> kunden = new List<string>();
            List<string> belege = new List<string>();

            // Documents and customers from materials and assemblies, delivered when flag 32 was
            // set, come first in each list.
            if (produktionsVorschlag.BgBelegBezeichner != "")
                belege.Add(produktionsVorschlag.BgBelegBezeichner);
            if (produktionsVorschlag.BgKundenBezeichner != "")
                kunden.Add(produktionsVorschlag.BgKundenBezeichner);

            for (int i = 0; i < produktionsVorschlag.Aufträge.Count; i++)
            {
                ArtikelBestandsbedingung ab = produktionsVorschlag.Aufträge[i];

                if (ab != null)
                {
                    bool first = true;
                    string belegBezeichnung;
                    // Positions without a document number add no document; for numbers 100, 100,
                    // 101 of one type the column shows the type code followed by 100, then the
                    // same code followed by 101.
                    if (ab.BelegNummer != 0)
                    {
                        
                        belegBezeichnung = Sprachtools.TranslateVar(BelegeToolkit.BelegTypKurzzeichen(ab.BelegTyp)) + ab.BelegNummer.ToString();
                        foreach (string tempBez in belege)
                        {
                            if (tempBez == belegBezeichnung)
                            {
                                first = false;
                                break;
                            }
                        }
                        if (first)
                            belege.Add(belegBezeichnung);
                    }

                    // Positions without a partner, or with partner number 0, are listed as
                    // "Lager".
                    belegBezeichnung = (ab.GeschäftspartnerToString != null && ab.GeschäftspartnerNummer != 0 ? ab.GeschäftspartnerToString : Sprachtools.Translate("Lager"));
                    first = true;
                    foreach (string tempBez in kunden)
                    {
                        if (tempBez == belegBezeichnung)
                        {
                            first = false;
                            break;
                        }
                    }
                    if (first)
                        kunden.Add(belegBezeichnung);

                    // A null date in the first position keeps the slot open, and the next
                    // position's date then takes it; later null dates are ignored.
                    if (lieferFristFrühestens == null)
                        lieferFristFrühestens = ab.Lieferfrist;
                    else
                    {
                        if (ab.Lieferfrist != null)
                            if (ab.Lieferfrist.Date < lieferFristFrühestens.Date)
                                lieferFristFrühestens = ab.Lieferfrist;
                    }

                    if (belegDatumFrühestens == null)
                        belegDatumFrühestens = ab.Belegdatum;
                    else
                    {
                        if (ab.Belegdatum != null)
                            if (ab.Belegdatum.Date < belegDatumFrühestens.Date)
                                belegDatumFrühestens = ab.Belegdatum;
                    }
                }
            }
            // Joined with ", "; with no entries the cells stay empty.
            if (belege.Count > 0)
                lvi.SubItems[chBelege.Index].Text = belege[0];
            for (int i = 1; i < belege.Count; i++)
            {
                lvi.SubItems[chBelege.Index].Text += ", " + belege[i];
            }
            if (kunden.Count > 0)
                lvi.SubItems[chKunden.Index].Text = kunden[0];
            for (int i = 1; i < kunden.Count; i++)
            {
                lvi.SubItems[chKunden.Index].Text += ", " + kunden[i];
            }
            if (lieferFristFrühestens != null)
                lvi.SubItems[chLieferfrist.Index].Text = lieferFristFrühestens.Date.ToShortDateString();
            if (belegDatumFrühestens != null)
                lvi.SubItems[chBelegdatum.Index].Text = belegDatumFrühestens.Date.ToShortDateString();
            // The proposal in Tag is what Produzieren, Bearbeiten, Übergeben and UpdateButtons
            // read back.
            lvi.Tag = produktionsVorschlag;
            lvi.SubItems[chProduktionsmenge.Index].Font = new Font(lvi.SubItems[chProduktionsmenge.Index].Font, FontStyle.Bold);
        }

        /// <summary>
        /// Keyboard shortcuts from the configurable key map: one switches focus between the list
        /// and the customer picker, one produces, and one hands over and closes; each returns true
        /// so the key goes no further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.DebugEnter))
            {
                if (lvBedarf.Focused)
                    ucKunde.Focus();
                else
                    lvBedarf.Focus();
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Produzieren))
            {
                // No Enabled check here; Produzieren itself returns in dialog mode or without the
                // right to create.
                this.Produzieren();
                return true;
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.FolgeauftragErstellen))
            {
                // Handing over only when tsÜbergeben is enabled, that is in dialog mode with a
                // selection on the Auftragsbelege tab.
                if (tsÜbergeben.Enabled)
                {
                    this.Übergeben();
                    this.Close();
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Shows the list and the search options that belong to the selected tab and disables the
        /// date filters on the erstellte Aufträge tab, whose list ignores them.
        /// </summary>
        private void SetGUI()
        {
            bool alleAufträge = tabControl.SelectedTab == tabUnabhängig;
            bool alleFA = tabControl.SelectedTab == tabErstellt;

            bool angebote = tabControl.SelectedTab == tabPageAngebote;
            bool aufträge = tabControl.SelectedTab == tabAufträge;

            lvErgebnisse.Visible = alleAufträge;

            // On the Auftragsbelege tab the field below the label is the document picker,
            // otherwise the evaluation method.
            lbBezug.Text = (alleAufträge) ? Sprachtools.Translate("Beleg:") : Sprachtools.Translate("Bezug:");

            lvBedarf.Visible = !alleAufträge && !alleFA;
            lvErstellt.Visible = alleFA;

            // The disabled cbDummy boxes appear exactly on the Auftragsbelege and erstellte
            // Aufträge tabs, at the same spots as the option boxes hidden there.
            cbDummy1.Visible = alleAufträge || alleFA;
            cbDummy2.Visible = alleAufträge || alleFA;
            cbDummy3.Visible = alleAufträge || alleFA;
            cbDummy4.Visible = alleAufträge || alleFA;
            cbDummy5.Visible = alleAufträge || alleFA;
            cbMitAbrufaufträgen.Visible = !alleFA;
            cbMitAbrufbestellungen.Visible = !alleAufträge && !alleFA;
            cbZusatzIgnorieren.Visible = !alleAufträge && !alleFA;
            cbDelegierteAusblenden.Visible = !alleAufträge && !alleFA;
            cbBgBelege.Visible = !alleAufträge && !alleFA;
            dateBis.Enabled = !alleFA;
            dateVon.Enabled = !alleFA;
            lieferVon.Enabled = !alleFA;
            lieferBis.Enabled = !alleFA;
            // The evaluation combo and the document picker share one spot, so only one of them is
            // visible at a time.
            cobAuswertungsart.Visible = !(alleAufträge || alleFA);
            ucAufträge.Visible = (alleAufträge || alleFA);
        }

        /// <summary>
        /// Turns the form into a picker for one position: producing is removed, lvBedarf allows one
        /// selection, the Übergeben button appears, and the tabs are reduced to the offer or order
        /// side. A second call returns at once.
        /// </summary>
        public void SetDialogModus(PPS.Planung.Technologien.Technologie mussTechnologie, bool angebot)
        {
            if (dialogModus)
                return;

            dialogModus = true;
            this.mussTechnologie = mussTechnologie;
            // The Produzieren and edit entries leave the context menus so nothing can be created
            // or edited from the picker.
            lvBedarf.ContextMenu.MenuItems.Remove(miProduzieren);
            lvBedarf.ContextMenu.MenuItems.Remove(miBearbeiten);
            lvErgebnisse.ContextMenu.MenuItems.Remove(miProduzieren2);
            tsProduzieren.Visible = false;
            lvBedarf.MultiSelect = false;

            this.Text = Sprachtools.Translate("Liste der zu produzierenden Artikel - Positionsübernahme");

            tsÜbergeben.Visible = true;

            // An offer pick keeps only the Fertigungsangebote tab, and otherwise that tab is
            // removed.
            if (angebot)
            {
                this.tabControl.TabPages.Remove(this.tabAufträge);
                this.tabControl.TabPages.Remove(this.tabUnabhängig);
            }
            else
            {
                this.tabControl.TabPages.Remove(this.tabPageAngebote);
            }

            if(this.mussTechnologie != null)
            {
                // The product article is fixed to the technology's default variant and protected,
                // so every search is limited to it.
                ucProduktionsartikel.Artikel = mussTechnologie.BasisArtikel.DefaultVariante;
                this.ucProduktionsartikel.Protected = true;
            }

            // Called directly so the GUI and the list match the tabs left after removal, even if
            // the selected tab did not change.
            this.tabControl_SelectedIndexChanged(null, null);
            UpdateButtons();

        }

        /// <summary>
        /// Opens the double-clicked order in its edit form, but only with the edit right of mask
        /// "50"; errors while loading go to the notification system instead of reaching the caller.
        /// </summary>
        private void lvErstellt_ItemActivate(object sender, EventArgs e)
        {
            if (lvErstellt.SelectedItems.Count == 0 || !new DatensatzPermSet("50", LizenzTyp.PPS, false).Edit)
                return;
            try
            {
                Fertigungsauftrag fa = new Fertigungsauftrag((int)lvErstellt.SelectedItems[0].Tag);
                // The order is switched to edit mode before the form opens.
                fa.QueryEditmode();
                MdiHelper.AddChild(new FertigungsauftragEditForm(fa));
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Adapts column titles, the menu text and the button texts to the new tab, disables the
        /// buttons until a row is selected, and loads the new tab's list. It runs without an
        /// IsLoading check, so every tab change searches at once.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetGUI();
            if (tabControl.SelectedTab == tabUnabhängig)
            {
                tsProduzieren.Text = Sprachtools.Translate("Produzieren");
                tsProduzieren.ToolTipText = Sprachtools.Translate("Erzeugt bedarfsunabhängigen Fertigungsauftrag");
            }
            else if (tabControl.SelectedTab == tabPageAngebote)
            {
                this.chLieferfrist.Text = Sprachtools.Translate("Angebotsfrist");
                this.chVerfügt.Text = Sprachtools.Translate("verfügt (Angebote)");
                this.miProduzieren.Text = Sprachtools.Translate("Angebot(e) erstellen");
                tsProduzieren.Text = Sprachtools.Translate("Angebot");
                tsProduzieren.ToolTipText = Sprachtools.Translate("F11 - Überführt Bedarf in Fertigungsangebote");
            }
            else if (tabControl.SelectedTab == tabAufträge)
            {
                this.chLieferfrist.Text = Sprachtools.Translate("Lieferfrist");
                this.chVerfügt.Text = Sprachtools.Translate("verfügt");
                this.miProduzieren.Text = Sprachtools.Translate("Produzieren");
                tsProduzieren.Text = Sprachtools.Translate("Produzieren");
                tsProduzieren.ToolTipText = Sprachtools.Translate("F11 - Überführt Bedarf in Fertigungsaufträge");
            }
            // UpdateButtons enables the buttons again once a row is selected in the new list.
            tsProduzieren.Enabled = false;
            tsBearbeiten.Enabled = false;
            Anzeigen();
        }

        /// <summary>
        /// UpdateButtons runs afterwards and also takes the create right into account for
        /// tsProduzieren.
        /// </summary>
        private void lvBedarf_SelectedIndexChanged(object sender, EventArgs e)
        {
            tsBearbeiten.Enabled = lvBedarf.SelectedItems.Count > 0;
            tsProduzieren.Enabled = lvBedarf.SelectedItems.Count > 0;
            UpdateButtons();
        }

        private void lvBedarf_ItemActivate(object sender, EventArgs e)
        {
            Bearbeiten();
        }

        /// <summary>
        /// After producing, the tab is reloaded through the tab handler, so rows and numbers
        /// reflect the orders just created.
        /// </summary>
        private void miProduzieren_Click(object sender, EventArgs e)
        {
            Produzieren();
            tabControl_SelectedIndexChanged(null, null);
            UpdateButtons();
        }

        /// <summary>
        /// The document picker accepts only order confirmations, sub-orders and return orders; any
        /// other choice is cleared with a warning. A valid choice starts a search, while clearing
        /// it or changes during loading do not.
        /// </summary>
        private void ucAufträge_AuswahlGeändert(object sender, EventArgs e)
        {
            if (ucAufträge.Beleg != null && ucAufträge.Beleg.BelegTyp != BelegTyp.Auftragsbestätigung && ucAufträge.Beleg.BelegTyp != BelegTyp.Subauftrag && ucAufträge.Beleg.BelegTyp != BelegTyp.Rücknahmeauftrag)
            {
                ucAufträge.Beleg = null;
                MessageBox.Show(this, Sprachtools.Translate("Nur Aufträge und Rücknahmeaufträge sind zulässig."), Sprachtools.Translate("Belegauswahl"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                if (ucAufträge.Beleg == null || IsLoading)
                    return;
                Anzeigen();
            }
        }

        private void lvErgebnisse_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        /// <summary>
        /// Shared by all four pickers: a change starts a search, except while the constructor sets
        /// up the form.
        /// </summary>
        private void ucPicker_AuswahlChanged(object sender, EventArgs e)
        {
            if (IsLoading)
                return;
            
            Anzeigen();
        }

        /// <summary>
        /// Shared by the four date fields, with the same rule as the pickers.
        /// </summary>
        private void datePicker_DateChanged(object sender, EventArgs e)
        {
            if (IsLoading)
                return;

            Anzeigen();
        }

        /// <summary>
        /// A new evaluation method starts a search, and Anzeigen then reads the method into alg.
        /// </summary>
        private void cobAuswertungsart_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsLoading)
                return;

            Anzeigen();
        }
    }
}
