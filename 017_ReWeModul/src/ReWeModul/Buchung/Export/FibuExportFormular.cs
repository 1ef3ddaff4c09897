/*
 * Lets the user choose an accounting period and a set of export options, reads the matching
 * financial-accounting data into a FibuExport object, shows it on four tabs and writes it out as
 * XML, CSV or Excel-XML. The refresh button runs ListViewsFüllen, normally on a thread-pool thread
 * behind a TimeProgressDialog. That method builds a new FibuExport from the checkboxes and dates,
 * stores it in the shared Export field once reading succeeds, and then hands the list-filling
 * methods back to the UI thread. Selecting a booking or a payment fills the lower detail list from
 * Export, looked up by the row's Tag id. Each export menu item first pushes the current checkbox
 * states into Export, then runs its export method inside a ProgressDialogBGW. That method moves
 * back to the UI thread to build the data, ask for a file name and write the file.
 */
using WindowsControlLibrary;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.Runtime.InteropServices;

using CallaTia;
using DatabaseLibrary;
using DatabaseLibrary.Base;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.BaseControls.ListViewControl;

using Stammdaten;
using FiBuModul.FiBuEinrichtung;

using WaWi;
using WaWi.JALRONO;

using FormularModul;

namespace ReWeModul.Buchung.Export
{
    /// <summary>
    /// Export window for the finance module with no editable record of its own: the editing toolbar
    /// buttons are hidden in Init and Datensatz returns null. Export, shown lists and button states
    /// are kept in step by ListViewsFüllen and UpdateButtons.
    /// </summary>
    public class FibuExportFormular : ZephirBaseForm2
    {
        /// <summary>
        /// Chooses how refresh reads data. When true, OnToolstripItemClick queues ListViewsFüllen
        /// on the thread pool with a TimeProgressDialog as its state object. When false, it calls
        /// ListViewsFüllen(null) on the UI thread, so no progress dialog is used.
        /// </summary>
        private static readonly bool AUSLESEN_IN_EIGENEM_THREAD = true;

        /// <summary>
        /// Result of the last read that completed without an exception; null until the first
        /// successful refresh. Every fill, detail and export method reads from it. ListViewsFüllen
        /// only replaces it after AuslesenInitialisierung returns, so a failed read leaves the
        /// previous data in place.
        /// </summary>
        private FibuExport Export;

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Controls built in InitializeComponent. The ColumnHeader fields are used through their
        /// Index to address subitems, so rows stay correct even if the designer reorders columns.
        /// </summary>
        private WindowsControlLibrary.FocusableGroupBox gbBuchungszeitraum;
        private WindowsControlLibrary.BaseControls.ZephirLabel laZeitraumBis;
        private WindowsControlLibrary.BaseControls.ZephirLabel laZeitraumVon;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dpZeitraumBis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker dpZeitraumVon;
        private System.Windows.Forms.ToolStripSplitButton tsExport;
        private System.Windows.Forms.ToolStripMenuItem miExportXML;
        private System.Windows.Forms.ToolStripMenuItem miExportCSV;
        private System.Windows.Forms.GroupBox gbFiBuDaten;
        private System.Windows.Forms.TabPage tpBuchungen;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFiBuDaten;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBuchungListView;
        private System.Windows.Forms.ColumnHeader chNr;
        private System.Windows.Forms.ColumnHeader chMonJahr;
        private System.Windows.Forms.ColumnHeader chDatum;
        private System.Windows.Forms.ColumnHeader chBelegNr;
        private System.Windows.Forms.ColumnHeader chKtoSoll;
        private System.Windows.Forms.ColumnHeader chKtoHaben;
        private System.Windows.Forms.ColumnHeader chBetrag;
        private System.Windows.Forms.ColumnHeader chSteuer;
        private System.Windows.Forms.ColumnHeader chBuchText;
        private System.Windows.Forms.ColumnHeader chStSchl1;
        private System.Windows.Forms.GroupBox gbBuchungen;
        private System.Windows.Forms.TabPage tpSteuerSchluessel;
        private System.Windows.Forms.GroupBox gbSteuerSchluessel;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvSteuerschlüssel;
        private System.Windows.Forms.ColumnHeader chStSchlNr;
        private System.Windows.Forms.ColumnHeader chStSchlBez;
        private System.Windows.Forms.ColumnHeader chSteuersatz;
        private System.Windows.Forms.ColumnHeader chErlösKonto;
        private System.Windows.Forms.ColumnHeader chKostenKonto;
        private System.Windows.Forms.ColumnHeader chMwStKonto;
        private System.Windows.Forms.ColumnHeader chVstKonto;
        private System.Windows.Forms.ColumnHeader chSkontoKonto;
        private System.Windows.Forms.ColumnHeader chMwStNFKonto;
        private System.Windows.Forms.ToolStripMenuItem miExportXLS;
        private System.Windows.Forms.ColumnHeader chBuchungenKundennummer;
        private System.Windows.Forms.TabPage tpGeschäftspartner;
        private System.Windows.Forms.GroupBox gbGeschäftspartner;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvGeschäftspartner;
        private System.Windows.Forms.ColumnHeader chGeschäftspartnerKundennummer;
        private System.Windows.Forms.ColumnHeader chGeschäftspartnerFirmenbezeichnung;
        private System.Windows.Forms.ColumnHeader chGeschäftspartnerStrasse;
        private System.Windows.Forms.ColumnHeader chGeschäftspartnerPlz;
        private System.Windows.Forms.ColumnHeader chGeschäftspartnerOrt;
        private System.Windows.Forms.ColumnHeader chGeschäftspartnerBundesland;
        private System.Windows.Forms.ColumnHeader chGeschäftspartnerLand;
        private System.Windows.Forms.TabPage tpZahlungen;
        private System.Windows.Forms.GroupBox gbZahlungen;
        private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvZahlungen;
        private System.Windows.Forms.ColumnHeader chZahlungenNr;
        private System.Windows.Forms.ColumnHeader chZahlungenart;
        private System.Windows.Forms.ColumnHeader chZahlungenBetrag;
        private System.Windows.Forms.ColumnHeader chZahlungenErstelltAm;
        private System.Windows.Forms.ColumnHeader chZahlungenTyp;
        private System.Windows.Forms.ColumnHeader chZahlungenKontonr;
        private System.Windows.Forms.ColumnHeader chZahlungenBLZ;
        private System.Windows.Forms.ColumnHeader chZahlungenFälligAm;
        private System.Windows.Forms.ColumnHeader chZahlungenBuchungsNr;
        private GroupBox gbZahlungsPositionen;
        private ZephirListView lvZahlungspositionen;
        private ColumnHeader chZahlungspositionNr;
        private ColumnHeader chZahlungspositionBetrag;
        private ColumnHeader chZahlungspositionGeschäftspartner;
        private ColumnHeader chZahlungspositionKontonummer;
        private ColumnHeader chZahlungspositionBLZ;
        private ColumnHeader chZahlungspositionVerwendungszweck;
        private GroupBox gbBuchungspositionen;
        private ZephirListView lvBuchungspositionen;
        private ColumnHeader chBuchungspositionenNr;
        private ColumnHeader chBuchungspositionKonto;
        private ColumnHeader chBuchungspositionenUmsatzSoll;
        private ColumnHeader chBuchungspositionenUmsatzHaben;
        private ColumnHeader chBuchungspositionenSteuersatz;
        private ColumnHeader chBuchungspositionenBuchungstext;
        private ColumnHeader chBuchungspositionenSteuerSchl;
        private ColumnHeader chBuchungspositionenBelegNr1;
        private ColumnHeader chBuchungspositionenBelegNr2;
        private ColumnHeader chBuchungspositionenKostenstelle;
        private ColumnHeader chBuchungspositionenKostenträger;
        private ColumnHeader chBuchungspositionenGegenkonto;
        private ColumnHeader chStSchl2;
        private ColumnHeader chStSchl3;
        private ColumnHeader chBelegNr2;
        private ColumnHeader chZahlungenBuchungID;
        private FocusableGroupBox gbOptionen;
        private ZephirCheckBox cbSammelzahlungen;
        private ZephirCheckBox cbBuchungsVorgänge;
        private ZephirCheckBox cbGeschäftsPartner;
        private ZephirCheckBox cbZahlungsvorgänge;
        private ZephirCheckBox cbZahlungen;
        private ZephirCheckBox cbSteuerSchlüssel;
        private ZephirCheckBox cbBelegpositionen;
        private ZephirCheckBox cbSplitbuchungen;

        /// <summary>
        /// Konstruktor der Klasse
        /// </summary>
        /// <param name="Lizenztyp">Lizenztyp</param>
        /// <param name="Rolle">Rolle für die Berechtigung des Benutzers</param>
        public FibuExportFormular(CallaTia.LizenzTyp Lizenztyp, string Rolle)
            : base(Lizenztyp, Rolle)
        {
            // InitializeComponent must run first, because Init and every fill method index
            // subitems through the column headers it creates.
            InitializeComponent();

            // Without a logged-in user the form is left with only its layout: Init, which queries
            // the database for the fiscal year and sets up the toolbar, is skipped.
            if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null)
                return;

            this.Init();
        }

        /// <summary>
        /// There is no single record behind this window, which matches InitZephirBaseClass(null,
        /// null, false) in Init.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return null; }
        }

        /// <summary>
        /// The period and the export choices choose what is read and exported (this window has no edit mode): they stay
        /// open after the base has protected the fields on load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SetEditable(this, true);
        }

        /// <summary>
        /// Erstellt einen neuen Eintrag in der Buchungsliste
        /// </summary>
        /// <param name="BU">Eintrag der Buchungs-Tabelle</param>
        /// <returns>ListViewItem</returns>
        private ListViewItem AddBuchungLvi(FibuExport.Buchung BU)
        {
            // Builds a row for lvBuchungListView from one booking; ListViewItem(string[]) with one
            // empty string per column guarantees that every SubItems index used below exists.
            try
            {
                ListViewItem tmpLvi = new ListViewItem(new String[lvBuchungListView.Columns.Count]);
                // The booking id in Tag is what lvBuchungspositionen_SelectedIndexChanged converts
                // back with Convert.ToInt32 to filter the booking positions.
                tmpLvi.Tag = BU.id;

                tmpLvi.SubItems[chNr.Index].Text = BU.nummer;
                tmpLvi.SubItems[chMonJahr.Index].Text = BU.periode;
                tmpLvi.SubItems[chDatum.Index].Text = BU.datum.ToShortDateString();
                tmpLvi.SubItems[chBelegNr.Index].Text = BU.belegnr;
                tmpLvi.SubItems[chBelegNr2.Index].Text = BU.belegnr2;

                // -1 marks a booking without a business partner and is shown as an empty cell
                // rather than "-1"; the same convention applies to the three tax keys below.
                tmpLvi.SubItems[chBuchungenKundennummer.Index].Text = BU.geschäftspartnernr != -1 ? BU.geschäftspartnernr.ToString() : "";

                // Account columns join the account marker and number without a separator, e.g.
                // marker "K" and number 1200 give "K1200".
                tmpLvi.SubItems[chKtoSoll.Index].Text =  Sprachtools.Translate("{0}{1}", BU.sollkontokennzeichen, BU.sollkontonr);
                tmpLvi.SubItems[chKtoHaben.Index].Text = Sprachtools.Translate("{0}{1}", BU.habenkontokennzeichen, BU.habenkontonr);

                tmpLvi.SubItems[chBetrag.Index].Text = BU.betrag.ToString("n2");
                // The tax column shows the sum of all three tax amounts, formatted with two
                // decimals in the current culture, e.g. 15.20 + 3.80 + 0 gives "19.00" (or "19,00"
                // under German settings).
                tmpLvi.SubItems[chSteuer.Index].Text = (BU.steuerbetrag1 + BU.steuerbetrag2 + BU.steuerbetrag3).ToString("n2");
                tmpLvi.SubItems[chBuchText.Index].Text = BU.buchungstext;
                tmpLvi.SubItems[chStSchl1.Index].Text = BU.steuerschl1 != -1 ? BU.steuerschl1.ToString() : "";
                tmpLvi.SubItems[chStSchl2.Index].Text = BU.steuerschl2 != -1 ? BU.steuerschl2.ToString() : "";
                tmpLvi.SubItems[chStSchl3.Index].Text = BU.steuerschl3 != -1 ? BU.steuerschl3.ToString() : "";

                return tmpLvi;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one row for lvGeschäftspartner with the partner id in Tag; on any exception it
        /// returns null and the caller drops the row.
        /// </summary>
        private ListViewItem AddGeschäftspartnerLvi(FibuExport.Geschäftspartner GP)
        {
            try
            {
                ListViewItem tmpLvi = new ListViewItem(new String[lvGeschäftspartner.Columns.Count]);
                tmpLvi.Tag = GP.id;

                tmpLvi.SubItems[chGeschäftspartnerKundennummer.Index].Text = GP.nr.ToString();
                tmpLvi.SubItems[chGeschäftspartnerFirmenbezeichnung.Index].Text = GP.bezeichnung;
                tmpLvi.SubItems[chGeschäftspartnerStrasse.Index].Text = GP.strasse;
                tmpLvi.SubItems[chGeschäftspartnerPlz.Index].Text = GP.plz;
                tmpLvi.SubItems[chGeschäftspartnerOrt.Index].Text = GP.ort;
                tmpLvi.SubItems[chGeschäftspartnerBundesland.Index].Text = GP.bundesland;
                tmpLvi.SubItems[chGeschäftspartnerLand.Index].Text = GP.land;

                return tmpLvi;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one row for lvSteuerschlüssel. Account columns use -1 for "no account", shown as
        /// empty, which fits the IntEmpty column types set in Init.
        /// </summary>
        private ListViewItem AddSteuerschlüsselLvi(FibuExport.Steuerschlüssel Stschl)
        {
            try
            {
                ListViewItem tmpLvi = new ListViewItem(new String[lvSteuerschlüssel.Columns.Count]);
                tmpLvi.Tag = Stschl.id;

                tmpLvi.SubItems[chStSchlNr.Index].Text = Stschl.nr.ToString();
                tmpLvi.SubItems[chStSchlBez.Index].Text = Stschl.bezeichnung;
                // n2 always shows two decimals, e.g. a rate of 7 becomes "7.00" (culture-dependent
                // separator).
                tmpLvi.SubItems[chSteuersatz.Index].Text = Stschl.steuersatz.ToString("n2");
                tmpLvi.SubItems[chErlösKonto.Index].Text = Stschl.erlöskonto != -1 ? Stschl.erlöskonto.ToString() : "";
                tmpLvi.SubItems[chKostenKonto.Index].Text = Stschl.kostenkonto != -1 ? Stschl.kostenkonto.ToString() : "";
                tmpLvi.SubItems[chMwStKonto.Index].Text = Stschl.mwstkonto != -1 ? Stschl.mwstkonto.ToString() : "";
                tmpLvi.SubItems[chVstKonto.Index].Text = Stschl.vstkonto != -1 ? Stschl.vstkonto.ToString() : "";
                tmpLvi.SubItems[chSkontoKonto.Index].Text = Stschl.skontokonto != -1 ? Stschl.skontokonto.ToString() : "";
                tmpLvi.SubItems[chMwStNFKonto.Index].Text = Stschl.mwstnfkonto != -1 ? Stschl.mwstnfkonto.ToString() : "";

                return tmpLvi;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Builds one row for lvZahlungen; the payment id in Tag is what
        /// lvZahlungen_SelectedIndexChanged uses to filter payment positions.
        /// </summary>
        private ListViewItem AddZahlungLvi(FibuExport.Zahlung Za)
        {
            try
            {
                ListViewItem tmpLvi = new ListViewItem(new String[lvZahlungen.Columns.Count]);
                tmpLvi.Tag = Za.id;

                tmpLvi.SubItems[chZahlungenNr.Index].Text = Za.nummer;
                tmpLvi.SubItems[chZahlungenart.Index].Text = Za.zahlungsart;
                // Both the booking id and the booking number of the payment are shown in separate
                // columns.
                tmpLvi.SubItems[chZahlungenBuchungID.Index].Text = Za.buchungid.ToString();
                tmpLvi.SubItems[chZahlungenBuchungsNr.Index].Text = Za.buchungsnr.ToString();
                tmpLvi.SubItems[chZahlungenBetrag.Index].Text = Za.betrag.ToString("n2");
                tmpLvi.SubItems[chZahlungenErstelltAm.Index].Text = Za.erstelltam.ToShortDateString();
                tmpLvi.SubItems[chZahlungenTyp.Index].Text = Za.typ;
                tmpLvi.SubItems[chZahlungenKontonr.Index].Text = Za.kontonr.ToString();
                tmpLvi.SubItems[chZahlungenBLZ.Index].Text = Za.blz.ToString();
                tmpLvi.SubItems[chZahlungenFälligAm.Index].Text = Za.fälligam.ToShortDateString();

                return tmpLvi;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Refills the booking list from Export.ListeBuchungen. All rows are built first and added
        /// in one AddRange between BeginUpdate and EndUpdate, so the list redraws once rather than
        /// per row.
        /// </summary>
        private void BuchungenListViewFüllen()
        {
            // Called from ListViewsFüllen only after Export has been set; the notification covers
            // any other caller reaching it before the first successful read.
            if (Export == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Es wurde noch kein Export initialisiert."));
                return;
            }
            List<ListViewItem> tmpLviL = new List<ListViewItem>();
            foreach (FibuExport.Buchung BU in Export.ListeBuchungen)
            {
                ListViewItem tmpLvi = this.AddBuchungLvi(BU);
                if (tmpLvi != null)
                    tmpLviL.Add(tmpLvi);
            }

            lvBuchungListView.Items.Clear();
            // The position list belongs to whichever booking was selected before; clearing it
            // avoids showing positions of a booking that may no longer be listed.
            lvBuchungspositionen.Items.Clear();

            lvBuchungListView.BeginUpdate();

            lvBuchungListView.Items.AddRange(tmpLviL.ToArray());
            lvBuchungListView.EndUpdate();
            if (lvBuchungListView.Items.Count > 0)
            {
                // Scrolls to the last row after filling; the index is only valid when at least one
                // item exists, hence the count check.
                lvBuchungListView.EnsureVisible(lvBuchungListView.Items.Count - 1);
            }

            // The group title shows the number of rows actually built, e.g. "Buchungen (42)".
            gbBuchungen.Text = Sprachtools.Translate("Buchungen ({0})", tmpLviL.Count);            
        }

        /// <summary>
        /// Shows the booking positions whose buchungid equals the given booking id. ID comes from
        /// the Tag of the selected booking row, and an id with no matches simply empties the list
        /// and shows a count of 0.
        /// </summary>
        private void BuchungsPositionenListViewFüllen(int ID)
        {
            if (Export == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Es wurde noch kein Export initialisiert."));
                return;
            }

            try
            {
                List<ListViewItem> tmpLviL = new List<ListViewItem>();
                foreach (FibuExport.Buchungsvorgang B in Export.ListeBuchungsvorgänge.FindAll(ergebnis => ergebnis.buchungid == ID))
                {
                    ListViewItem tmpLvi = new ListViewItem(new String[lvBuchungspositionen.Columns.Count]);
                    tmpLvi.Tag = B.id;
                    tmpLvi.SubItems[chBuchungspositionenNr.Index].Text = B.vorgangsnr.ToString();
                    tmpLvi.SubItems[chBuchungspositionKonto.Index].Text = string.Format("{0}{1}", B.kontokennzeichen, B.kontonummer);
                    tmpLvi.SubItems[chBuchungspositionenGegenkonto.Index].Text = string.Format("{0}{1}", B.gegenkontokennzeichen, B.gegenkontonr);
                    // Zero amounts are left blank, so a position normally shows a value in only
                    // one of the debit and credit columns; a zero tax rate is likewise blank.
                    tmpLvi.SubItems[chBuchungspositionenUmsatzSoll.Index].Text = B.umsatzsoll != 0 ? B.umsatzsoll.ToString("n2") : "";
                    tmpLvi.SubItems[chBuchungspositionenUmsatzHaben.Index].Text = B.umsatzhaben != 0 ? B.umsatzhaben.ToString("n2") : "";
                    tmpLvi.SubItems[chBuchungspositionenSteuersatz.Index].Text = B.steuersatz != 0 ? B.steuersatz.ToString("n2") : "";
                    tmpLvi.SubItems[chBuchungspositionenBuchungstext.Index].Text = B.buchungstext;
                    // Tax keys use -1 for "none"; anything above -1, including 0, is displayed.
                    tmpLvi.SubItems[chBuchungspositionenSteuerSchl.Index].Text = B.steuerschl > -1 ? B.steuerschl.ToString() : "";
                    tmpLvi.SubItems[chBuchungspositionenKostenstelle.Index].Text = B.kst;
                    tmpLvi.SubItems[chBuchungspositionenKostenträger.Index].Text = B.ktr;
                    tmpLvi.SubItems[chBuchungspositionenBelegNr1.Index].Text = B.belegnr1;
                    tmpLvi.SubItems[chBuchungspositionenBelegNr2.Index].Text = B.belegnr2;

                    tmpLviL.Add(tmpLvi);
                }

                lvBuchungspositionen.Items.Clear();

                lvBuchungspositionen.BeginUpdate();

                lvBuchungspositionen.Items.AddRange(tmpLviL.ToArray());
                lvBuchungspositionen.EndUpdate();
                if (lvBuchungspositionen.Items.Count > 0)
                {
                    lvBuchungspositionen.EnsureVisible(lvBuchungspositionen.Items.Count - 1);
                }

                gbBuchungspositionen.Text = Sprachtools.Translate("Buchungsvorgänge ({0})", tmpLviL.Count);       
            }
            catch (ApplicationException axcp)
            {
                ZephirEvents.Notification(axcp);
            }
        }

        /// <summary>
        /// Copies the current state of all eight option checkboxes into the existing Export, so
        /// ticks changed after the last refresh still apply to the next export. Without a read yet
        /// it silently does nothing.
        /// </summary>
        private void ExportParameterAktualisieren()
        {
            if (Export == null)
            {
                return;
            }

            // Argument order must match FibuExport.AktualisiereExportParameter and the constructor
            // call in ListViewsFüllen: Sammelzahlungen, Splitbuchungen, Belegpositionen,
            // Buchungsvorgänge, Geschäftspartner, Steuerschlüssel, Zahlungen, Zahlungsvorgänge.
            Export.AktualisiereExportParameter(cbSammelzahlungen.Checked,
                                               cbSplitbuchungen.Checked,
                                               cbBelegpositionen.Checked,
                                               cbBuchungsVorgänge.Checked,
                                               cbGeschäftsPartner.Checked,
                                               cbSteuerSchlüssel.Checked,
                                               cbZahlungen.Checked,
                                               cbZahlungsvorgänge.Checked);
        }

        /// <summary>
        /// Refills the business-partner list from Export.ListeGeschäftspartner in a single batched
        /// AddRange and updates the count in the group title.
        /// </summary>
        private void GeschäftspartnerListViewFüllen()
        {
            if (Export == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Es wurde noch kein Export initialisiert."));
                return;
            }
            List<ListViewItem> tmpLviL = new List<ListViewItem>();
            foreach (FibuExport.Geschäftspartner GP in Export.ListeGeschäftspartner)
            {
                ListViewItem tmpLvi = this.AddGeschäftspartnerLvi(GP);
                if (tmpLvi != null)
                    tmpLviL.Add(tmpLvi);
            }

            lvGeschäftspartner.Items.Clear();
            lvGeschäftspartner.BeginUpdate();
            lvGeschäftspartner.Items.AddRange(tmpLviL.ToArray());
            lvGeschäftspartner.EndUpdate();
            if (lvGeschäftspartner.Items.Count > 0)
            {
                lvGeschäftspartner.EnsureVisible(lvGeschäftspartner.Items.Count - 1);
            }
            // Sorts by the partner number column after filling, so the display order does not
            // depend on the order of Export.ListeGeschäftspartner.
            lvGeschäftspartner.SortBy(chGeschäftspartnerKundennummer, true);

            gbGeschäftspartner.Text = Sprachtools.Translate("Geschäftspartner ({0})", tmpLviL.Count);
        }

        /// <summary>
        /// One-time setup after the base form exists: hides record-editing buttons, repurposes
        /// refresh as "show", places the export split button and registers column types. It then
        /// presets the period from the current fiscal year and finishes with UpdateButtons, which
        /// leaves export disabled because no bookings are listed yet.
        /// </summary>
        private void Init()
        {
            this.InitZephirBaseClass(null, null, false);

            this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.FIBU_Export;

            // This window never creates, edits, discards, deletes or saves a record, so those
            // toolbar buttons are hidden.
            tsNeu.Visible = tsBearbeiten.Visible = tsVerwerfen.Visible = tsLöschen.Visible = tsSpeichern.Visible = false;
            
            // The refresh button is the trigger for reading data in the chosen period (handled in
            // OnToolstripItemClick).
            tsRefresh.Visible = true;
            tsRefresh.Text = Sprachtools.Translate("Anzeigen");
            tsRefresh.ToolTipText = Sprachtools.Translate("Alle Datensätze innerhalb des festgelegten Zeitraums auslesen");

            tsExport.Image = WindowsControlLibrary.Properties.Resources.import;            

            this.buErweitern.Location = new System.Drawing.Point(925, 8);

            // Inserts tsExport directly in front of the print button; IndexOf must find tsDrucken
            // in toolStripBase for this to land in the intended place.
            this.toolStripBase.Items.Insert(this.toolStripBase.Items.IndexOf(tsDrucken), tsExport);

            // Column type arrays are indexed by ColumnHeader.Index and sized to the column count,
            // so each column gets a type regardless of display order; the same variable is reused
            // for the tax key list below.
            ZephirColumnTypes[] ZVTListKontenSkontenUVSt = new ZephirColumnTypes[lvGeschäftspartner.Columns.Count];
            ZVTListKontenSkontenUVSt[chGeschäftspartnerKundennummer.Index] = ZephirColumnTypes.INT;
            ZVTListKontenSkontenUVSt[chGeschäftspartnerFirmenbezeichnung.Index] = ZephirColumnTypes.String;
            ZVTListKontenSkontenUVSt[chGeschäftspartnerStrasse.Index] = ZephirColumnTypes.String;
            ZVTListKontenSkontenUVSt[chGeschäftspartnerPlz.Index] = ZephirColumnTypes.String;
            ZVTListKontenSkontenUVSt[chGeschäftspartnerOrt.Index] = ZephirColumnTypes.String;
            ZVTListKontenSkontenUVSt[chGeschäftspartnerBundesland.Index] = ZephirColumnTypes.String;
            ZVTListKontenSkontenUVSt[chGeschäftspartnerLand.Index] = ZephirColumnTypes.String;

            lvGeschäftspartner.SetColumnTypes(ZVTListKontenSkontenUVSt);

            ZVTListKontenSkontenUVSt = new ZephirColumnTypes[lvSteuerschlüssel.Columns.Count];
            ZVTListKontenSkontenUVSt[chStSchlNr.Index] = ZephirColumnTypes.INT;
            ZVTListKontenSkontenUVSt[chStSchlBez.Index] = ZephirColumnTypes.String;
            ZVTListKontenSkontenUVSt[chSteuersatz.Index] = ZephirColumnTypes.Decimal;
            // Account columns are IntEmpty because their cells are empty when the account is -1,
            // as written by AddSteuerschlüsselLvi.
            ZVTListKontenSkontenUVSt[chErlösKonto.Index] = ZephirColumnTypes.IntEmpty;
            ZVTListKontenSkontenUVSt[chKostenKonto.Index] = ZephirColumnTypes.IntEmpty;
            ZVTListKontenSkontenUVSt[chMwStKonto.Index] = ZephirColumnTypes.IntEmpty;
            ZVTListKontenSkontenUVSt[chVstKonto.Index] = ZephirColumnTypes.IntEmpty;
            ZVTListKontenSkontenUVSt[chSkontoKonto.Index] = ZephirColumnTypes.IntEmpty;
            ZVTListKontenSkontenUVSt[chMwStNFKonto.Index] = ZephirColumnTypes.IntEmpty;

            lvSteuerschlüssel.SetColumnTypes(ZVTListKontenSkontenUVSt);

            try
            {
                // Reads the period of the fiscal year given by FiBuParameter.JahrID and presets
                // both date pickers with its begin and end dates; if no row is found the pickers
                // keep their defaults.
                FiBuParameter par = FiBuParameter.GetFibuParameter();

                using (IDataReaderEx IGeschäftsjahr = user.Datenbankverbindung.getResultReaderEx("SELECT * FROM Geschaeftsjahr WHERE JahrID =" + par.JahrID.ToString()))
                {
                    if (IGeschäftsjahr.Read())
                    {
                        this.dpZeitraumVon.ZephirValue = (ZephirDate)IGeschäftsjahr.GetDateTime("dateBeginn");
                        this.dpZeitraumBis.ZephirValue = (ZephirDate)IGeschäftsjahr.GetDateTime("dateEnde");
                    }
                }
            }
            catch (Exception axcp)
            {
                MessageBox.Show(this,
                                Sprachtools.Translate("Fehler beim Auslesen des aktuellen Geschäftsjahres: \r\n\n{0}\r\n\nBitte geben Sie den gewünschten Zeitraum manuell an.", axcp.Message),
                                Sprachtools.Translate("Fehler beim Auslesen des aktuellen Geschäftsjahres"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Reads all data for the current options and period and then fills the four lists. With
        /// AUSLESEN_IN_EIGENEM_THREAD it runs on a thread-pool thread and receives the
        /// TimeProgressDialog as OBJ; a non-dialog state object makes it return at once.
        /// </summary>
        private void ListViewsFüllen(Object OBJ)
        {
            TimeProgressDialog TPD = null;

            if (AUSLESEN_IN_EIGENEM_THREAD)
            {
                TPD = OBJ as TimeProgressDialog;
                if (TPD == null) return;
                TPD.SetDescription(Sprachtools.Translate("FIBU-Daten werden ausgelesen"));
            }            

            try
            {
                // A fresh FibuExport is built for each refresh from the checkbox states and the
                // two date values, so options and period in effect are those at the moment refresh
                // was clicked.
                FibuExport tmpExport = new FibuExport(cbSammelzahlungen.Checked, 
                                        cbSplitbuchungen.Checked,
                                        cbBelegpositionen.Checked, 
                                        cbBuchungsVorgänge.Checked, 
                                        cbGeschäftsPartner.Checked,
                                        cbSteuerSchlüssel.Checked,
                                        cbZahlungen.Checked, 
                                        cbZahlungsvorgänge.Checked, 
                                        dpZeitraumVon.ZephirValue, 
                                        dpZeitraumBis.ZephirValue);
                // The progress dialog is passed in so the read can report progress; on the
                // synchronous path TPD is null here.
                tmpExport.AuslesenInitialisierung(TPD);
                // Assigned only after reading finished without an exception, so Export never
                // points at a half-read object.
                Export = tmpExport;
            }
            catch (Exception axcp)
            {
                // Marking the dialog as aborting tells both the check below and
                // OnToolstripItemClick that the read failed, so lists are not refilled and cached
                // events are discarded.
                if (AUSLESEN_IN_EIGENEM_THREAD)
                    TPD.IsAborting = true;

                ZephirEvents.Notification(axcp.Message, Sprachtools.Translate("Fehler beim Auslesen der FIBU-Datensätze"));
            }
            finally
            {
                // The dialog is closed on success and on failure alike, which lets the waiting UI
                // thread in OnToolstripItemClick continue.
                if (AUSLESEN_IN_EIGENEM_THREAD)
                    TPD.CloseProgressDialog();
            }

            // Lists are refilled only when the read was not aborted; on the synchronous path TPD
            // is null and they are always refilled.
            if (TPD == null || !TPD.IsAborting)
            {
                // The lists and buttons are UI controls, so Work is run through InvokeIfRequired
                // instead of directly on the worker thread.
                this.InvokeIfRequired(new MethodInvoker(Work));                
            }

            // Fills bookings, tax keys, partners and payments, then UpdateButtons, which must come
            // last because it enables export only when the booking list has rows.
            void Work()
            {
                this.BuchungenListViewFüllen();
                this.SteuerschlüsselListViewFüllen();
                this.GeschäftspartnerListViewFüllen();
                this.ZahlungenListViewFüllen();
                this.UpdateButtons();
            }
        }

        /// <summary>
        /// Refills the tax key list from Export.ListeSteuerschlüssel, sorts it by key number and
        /// shows the row count in the group title.
        /// </summary>
        private void SteuerschlüsselListViewFüllen()
        {
            if (Export == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Es wurde noch kein Export initialisiert."));
                return;
            }
            List<ListViewItem> tmpLviL = new List<ListViewItem>();
            foreach (FibuExport.Steuerschlüssel STSCHL in Export.ListeSteuerschlüssel)
            {
                ListViewItem tmpLvi = this.AddSteuerschlüsselLvi(STSCHL);
                if (tmpLvi != null)
                    tmpLviL.Add(tmpLvi);
            }

            lvSteuerschlüssel.Items.Clear();
            lvSteuerschlüssel.BeginUpdate();
            lvSteuerschlüssel.Items.AddRange(tmpLviL.ToArray());
            lvSteuerschlüssel.EndUpdate();
            if (lvSteuerschlüssel.Items.Count > 0)
            {
                lvSteuerschlüssel.EnsureVisible(lvSteuerschlüssel.Items.Count - 1);
            }
            lvSteuerschlüssel.SortBy(chStSchlNr, true);

            gbSteuerSchluessel.Text = Sprachtools.Translate("Steuerschlüssel ({0})", tmpLviL.Count);
        }

        /// <summary>
        /// Export is possible only when at least one booking is listed, and refresh keeps whatever
        /// state PrepareButtons(false) leaves it in. A permission set then narrows both further:
        /// export also needs PermSet.Delete and refresh needs PermSet.Read. Without a permission
        /// set no narrowing happens.
        /// </summary>
        protected override void UpdateButtons()
        {
            tsExport.Enabled = lvBuchungListView.Items.Count > 0;

            this.PrepareButtons(false);

            if (PermSet != null)
            {                
                tsExport.Enabled = tsExport.Enabled && PermSet.Delete;
                tsRefresh.Enabled = tsRefresh.Enabled && PermSet.Read;
            }
        }

        /// <summary>
        /// Writes Export.DsFiBuDaten to Filename through ExcelExportXml. It returns false without
        /// writing if the worker was already aborted and true after writing, and turns any
        /// exception into an ApplicationException carrying the original message.
        /// </summary>
        private Boolean XlsDateiErstellen(String Filename, String Sheetname, ZephirBackgroundWorker Worker)
        {
            try
            {
                if (Worker.Aborted)
                {
                    return false;
                }

                ExcelExportXml.DatenexportExcelXML(Export.DsFiBuDaten, Filename);

                return true;
            }
            catch (Exception axcp)
            {
                throw new ApplicationException(axcp.Message);
            }
        }

        /// <summary>
        /// Refills the payment list from Export.ListeZahlungen and clears the payment positions,
        /// which belonged to the previously selected payment.
        /// </summary>
        private void ZahlungenListViewFüllen()
        {
            if (Export == null)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Es wurde noch kein Export initialisiert."));
                return;
            }

            List<ListViewItem> tmpLviL = new List<ListViewItem>();
            foreach (FibuExport.Zahlung ZA in Export.ListeZahlungen)
            {
                ListViewItem tmpLvi = this.AddZahlungLvi(ZA);
                if (tmpLvi != null)
                    tmpLviL.Add(tmpLvi);
            }

            lvZahlungen.Items.Clear();
            lvZahlungspositionen.Items.Clear();

            lvZahlungen.BeginUpdate();

            lvZahlungen.Items.AddRange(tmpLviL.ToArray());
            lvZahlungen.EndUpdate();
            if (lvZahlungen.Items.Count > 0)
            {
                lvZahlungen.EnsureVisible(lvZahlungen.Items.Count - 1);
            }

            gbZahlungen.Text = Sprachtools.Translate("Zahlungen ({0})", tmpLviL.Count);
        }
        
        /// <summary>
        /// Shows the payment positions whose zahlungid equals the id of the selected payment row;
        /// no matches leaves an empty list with a count of 0.
        /// </summary>
        private void ZahlungsPositionenListViewFüllen(int ID)
        {
            if (Export == null)
            {
                ZephirEvents.Notification("Es wurde noch kein Export initialisiert.");
                return;
            }

            try
            {
                List<ListViewItem> tmpLviL = new List<ListViewItem>();
                // FindAll scans the whole position list once per selection.
                foreach (FibuExport.Zahlungsposition ZP in Export.ListeZahlungspositionen.FindAll(ergebnis => ergebnis.zahlungid == ID))
                {
                    ListViewItem tmpLvi = new ListViewItem(new String[lvZahlungspositionen.Columns.Count]);
                    tmpLvi.Tag = ZP.id;
                    tmpLvi.SubItems[chZahlungspositionNr.Index].Text = ZP.positionsnummer.ToString();
                    tmpLvi.SubItems[chZahlungspositionBetrag.Index].Text = ZP.betrag.ToString("n2");
                    tmpLvi.SubItems[chZahlungspositionGeschäftspartner.Index].Text = ZP.geschäftspartner;
                    tmpLvi.SubItems[chZahlungspositionKontonummer.Index].Text = ZP.kontonr.ToString();
                    tmpLvi.SubItems[chZahlungspositionBLZ.Index].Text = ZP.blz.ToString();
                    tmpLvi.SubItems[chZahlungspositionVerwendungszweck.Index].Text = ZP.verwendungszweck;
                    tmpLviL.Add(tmpLvi);
                }

                lvZahlungspositionen.Items.Clear();

                lvZahlungspositionen.BeginUpdate();

                lvZahlungspositionen.Items.AddRange(tmpLviL.ToArray());
                lvZahlungspositionen.EndUpdate();
                if (lvZahlungspositionen.Items.Count > 0)
                {
                    lvZahlungspositionen.EnsureVisible(lvZahlungspositionen.Items.Count - 1);
                }

                gbZahlungsPositionen.Text = Sprachtools.Translate("Zahlungspositionen ({0})", tmpLviL.Count);
            }
            catch (ApplicationException axcp)
            {
                ZephirEvents.Notification(axcp);
            }
        }

        private void AuswahlGeändert(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Payment details only make sense together with payments: unticking Zahlungen also unticks
        /// Zahlungsvorgänge and locks it, and ticking Zahlungen unlocks it again without re-ticking
        /// it.
        /// </summary>
        private void cbZahlungen_CheckedChanged(object sender, EventArgs e)
        {
            if(!cbZahlungen.Checked)
            {
                cbZahlungsvorgänge.Checked = false;
                cbZahlungsvorgänge.Protected = true;
            }
            else
            {
                cbZahlungsvorgänge.Protected = false;
            }
        }

        /// <summary>
        /// On leaving either date field, keeps Von not after Bis and widens the range to whole
        /// months. Example: Von 15.05.2024 and Bis 10.03.2024 shows the warning and sets Von to
        /// 10.03.2024, which then becomes 01.03.2024; Bis becomes 31.03.2024.
        /// </summary>
        private void DatumFeldVerlassen(object sender, EventArgs e)
        {
            if (dpZeitraumVon.ZephirValue != null && dpZeitraumBis.ZephirValue != null)
            {
                // If Von lies after Bis, Von is moved onto Bis; Bis is never changed by this
                // check.
                if (dpZeitraumVon.ZephirValue > dpZeitraumBis.ZephirValue)
                {
                    MessageBox.Show(this,
                        Sprachtools.Translate("Das Anfangsdatum darf nicht hinter dem Enddatum liegen."),
                        Sprachtools.Translate("Falscher Eingrenzungszeitraum"),
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    dpZeitraumVon.ZephirValue = dpZeitraumBis.ZephirValue;
                }
            }
            if (dpZeitraumVon.ZephirValue != null)
            {
                // Von always snaps to the first day of its month, e.g. 17.08.2024 becomes
                // 01.08.2024.
                DateTime d = dpZeitraumVon.ZephirValue.Date;
                dpZeitraumVon.ZephirValue = new ZephirDate(new DateTime(d.Year, d.Month, 1));
            }

            if (dpZeitraumBis.ZephirValue != null)
            {
                DateTime d = dpZeitraumBis.ZephirValue.Date;

                // Bis snaps to the last day of its month; each case returns right after setting
                // the value.
                switch (dpZeitraumBis.ZephirValue.Date.Month)
                {
                    case 2:
                        // Gregorian leap-year rule: divisible by 4 and either not by 100 or by
                        // 400. So 2024 and 2000 give 29 February, while 2023 and 2100 fall through
                        // to 28.
                        if (dpZeitraumBis.ZephirValue.Date.Year % 4 == 0)
                        {
                            if (dpZeitraumBis.ZephirValue.Date.Year % 100 != 0 ||
                                dpZeitraumBis.ZephirValue.Date.Year % 400 == 0)
                            {
                                dpZeitraumBis.ZephirValue = new ZephirDate(new DateTime(d.Year, d.Month, 29));
                                return;
                            }
                        }
                        dpZeitraumBis.ZephirValue = new ZephirDate(new DateTime(d.Year, d.Month, 28));
                        return;
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        dpZeitraumBis.ZephirValue = new ZephirDate(new DateTime(d.Year, d.Month, 30));
                        return;
                    case 1:
                    case 3:
                    case 5:
                    case 7:
                    case 8:
                    case 10:
                    case 12:
                        dpZeitraumBis.ZephirValue = new ZephirDate(new DateTime(d.Year, d.Month, 31));
                        return;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Worker method run by ProgressDialogBGW for the CSV menu item. All real work is handed
        /// back to the UI thread through InvokeIfRequired, because it shows a SaveFileDialog and
        /// message boxes and reads list and Export state.
        /// </summary>
        private void ExportCSV(ZephirBackgroundWorker worker, DoWorkEventArgs e)
        {
            this.InvokeIfRequired(new MethodInvoker(Work));

            void Work()
            {
                // The timer is paused for the duration of the export; once the try block is
                // entered, the finally re-enables it and sets worker.Cancel on every exit,
                // including the returns inside it.
                TimerThreadManager.DisableTimer();
                worker.SetText(Sprachtools.Translate("Daten werden im CSV-Format exportiert..."));

                bool Rueckgabe = false;

                // Nothing is exported when no bookings are listed; UpdateButtons normally keeps
                // the export button disabled in that case.
                if (lvBuchungListView.Items.Count == 0)
                    return;

                try
                {
                    StringBuilder CVS = new StringBuilder();
                    // Export.ExportCSV fills the builder; an abort or an empty result ends the
                    // export without asking for a file name.
                    CVS = Export.ExportCSV(worker, CVS);

                    if (worker.Aborted || string.IsNullOrEmpty(CVS.ToString()))
                        return;

                    String tmpFileName = "";
                    // The suggested file name reflects the period stored in Export, e.g.
                    // "Buchungen_ab_01.01.2024_bis_31.12.2024" with a German short date format, or
                    // "Alle Buchungen" when neither date is set.
                    if (Export.ZeitraumVon == null && Export.ZeitraumBis == null)
                    {
                        tmpFileName = Sprachtools.Translate("Alle Buchungen");
                    }
                    else
                    {
                        tmpFileName = Sprachtools.Translate("Buchungen");
                        if (Export.ZeitraumVon != null)
                            tmpFileName += Sprachtools.Translate("_ab_") + Export.ZeitraumVon.Date.ToShortDateString();
                        if (Export.ZeitraumBis != null)
                            tmpFileName += Sprachtools.Translate("_bis_") + Export.ZeitraumBis.Date.ToShortDateString();
                    }
                    using (SaveFileDialog tmpDlg = new SaveFileDialog())
                    {
                        tmpDlg.Filter = @"CSV Dateien (*.csv)|*.csv";
                        tmpDlg.DefaultExt = "csv";
                        tmpDlg.FileName = tmpFileName;
                        if (tmpDlg.ShowDialog(this) == DialogResult.OK)
                        {
                            try
                            {
                                string dateiname = tmpDlg.FileName;
                                // The extension check is case-sensitive, so a name ending in
                                // ".CSV" gets ".csv" appended as well.
                                if (!dateiname.EndsWith(".csv"))
                                    dateiname += ".csv";

                                // Overwrites an existing file (append is false) and writes with
                                // Encoding.Default, which is the system's ANSI code page on .NET
                                // Framework.
                                using (StreamWriter SW = new StreamWriter(dateiname, false, Encoding.Default))
                                {
                                    SW.Write(CVS.ToString());
                                    SW.Close();
                                }

                                // Only a written file sets Rueckgabe; cancelling the save dialog
                                // ends silently without the success message.
                                Rueckgabe = true;
                            }
                            catch (Exception axcp)
                            {
                                throw new ApplicationException(axcp.Message);
                            }
                        }
                    }

                    if (Rueckgabe)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Alle ausgewählten FiBu-Daten wurden erfolgreich im CSV-Format exportiert."), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }                    
                }
                catch (Exception axcp)
                {
                    System.Diagnostics.Trace.WriteLine(axcp.Message);
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Datenexport in das CSV-Format: ") + axcp.Message);
                }
                finally
                {
                    TimerThreadManager.EnableTimer();
                    worker.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Worker method for the Excel-XML menu item, following the same pattern as ExportCSV:
        /// UI-thread hop, paused timer, period-based default name, save dialog, then success
        /// message.
        /// </summary>
        private void ExportXLS(ZephirBackgroundWorker worker, DoWorkEventArgs e)
        {
            this.InvokeIfRequired(new MethodInvoker(Work));
            void Work()
            {
                TimerThreadManager.DisableTimer();
                worker.SetText(Sprachtools.Translate("Daten werden im XLS/XML-Format exportiert..."));

                bool Rueckgabe = false;

                if (lvBuchungListView.Items.Count == 0)
                    return;

                try
                {                   
                    // Export.ExportXLS prepares the data before the dialog; an abort during it
                    // ends the export without asking for a file.
                    Export.ExportXLS(worker);

                    if (worker.Aborted)
                        return;

                    String tmpFileName = "";
                    if (Export.ZeitraumVon == null && Export.ZeitraumBis == null)
                    {
                        tmpFileName = Sprachtools.Translate("Alle Buchungen");
                    }
                    else
                    {
                        tmpFileName = Sprachtools.Translate("Buchungen");
                        if (Export.ZeitraumVon != null)
                            tmpFileName += Sprachtools.Translate("_ab_") + Export.ZeitraumVon.Date.ToShortDateString();
                        if (Export.ZeitraumBis != null)
                            tmpFileName += Sprachtools.Translate("_bis_") + Export.ZeitraumBis.Date.ToShortDateString();
                    }
                    using (SaveFileDialog tmpDlg = new SaveFileDialog())
                    {
                        tmpDlg.Filter = @"XLS/XML Dateien (*.xml)|*.xml";
                        tmpDlg.DefaultExt = "xml";
                        tmpDlg.FileName = tmpFileName;
                        if (tmpDlg.ShowDialog(this) == DialogResult.OK)
                        {
                            try
                            {
                                string dateiname = tmpDlg.FileName;
                                if (!dateiname.EndsWith(".xml"))
                                    dateiname += ".xml";
            
                                // XlsDateiErstellen writes Export.DsFiBuDaten and returns false
                                // without writing if the worker was aborted meanwhile, in which
                                // case no success message appears.
                                Rueckgabe = XlsDateiErstellen(dateiname, tmpFileName, worker);
                            }
                            catch (Exception axcp)
                            {
                                throw new ApplicationException(axcp.Message);
                            }
                        }
                    }

                    if (Rueckgabe)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Alle ausgewählten FiBu-Daten wurden erfolgreich im XLS/XML-Format für Microsoft Excel exportiert."), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }                    
                }
                catch (Exception axcp)
                {
                    System.Diagnostics.Trace.WriteLine(axcp.Message);
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Datenexport in das XLS/XML-Format: ") + axcp.Message);
                }
                finally
                {
                    TimerThreadManager.EnableTimer();
                    worker.Cancel = true;
                }
            }

        }

        /// <summary>
        /// Worker method for the plain XML menu item, following the same pattern; the file is the
        /// DataSet itself.
        /// </summary>
        private void ExportXML(ZephirBackgroundWorker worker, DoWorkEventArgs e)
        {
            this.InvokeIfRequired(new MethodInvoker(Work));

            void Work()
            {
                TimerThreadManager.DisableTimer();
                worker.SetText(Sprachtools.Translate("Daten werden im XML-Format exportiert..."));

                bool Rueckgabe = false;

                if (lvBuchungListView.Items.Count == 0)
                    return;

                try
                {                 
                    // Export.ExportXML prepares Export.DsFiBuDaten, which is written below.
                    Export.ExportXML(worker);

                    if (worker.Aborted)
                        return;

                    String tmpFileName = "";
                    if (Export.ZeitraumVon == null && Export.ZeitraumBis == null)
                    {
                        tmpFileName = Sprachtools.Translate("Alle Buchungen");
                    }
                    else
                    {
                        tmpFileName = Sprachtools.Translate("Buchungen");
                        if (Export.ZeitraumVon != null)
                            tmpFileName += Sprachtools.Translate("_ab_") + Export.ZeitraumVon.Date.ToShortDateString();
                        if (Export.ZeitraumBis != null)
                            tmpFileName += Sprachtools.Translate("_bis_") + Export.ZeitraumBis.Date.ToShortDateString();
                    }

                    using (SaveFileDialog tmpDlg = new SaveFileDialog())
                    {
                        tmpDlg.Filter = "XML Dateien (*.xml)|*.xml";
                        tmpDlg.DefaultExt = "xml";
                        tmpDlg.FileName = tmpFileName;
                        if (tmpDlg.ShowDialog(this) == DialogResult.OK)
                        {
                            try
                            {
                                string dateiname = tmpDlg.FileName;
                                if (!dateiname.EndsWith(".xml"))
                                    dateiname += ".xml";

                                // WriteSchema embeds the XSD in the file, so a DataSet reading it
                                // back restores table and column types along with the data.
                                Export.DsFiBuDaten.WriteXml(dateiname, XmlWriteMode.WriteSchema);

                                Rueckgabe = true;
                            }
                            catch (Exception axcp)
                            {
                                throw new ApplicationException(axcp.Message);
                            }
                        }
                    }

                    if (Rueckgabe)
                    {
                        MessageBox.Show(this, Sprachtools.Translate("Alle ausgewählten FiBu-Daten wurden erfolgreich im XML-Format exportiert."), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }                    
                }
                catch (Exception axcp)
                {
                    System.Diagnostics.Trace.WriteLine(axcp.Message);
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Datenexport in das XML-Format: ") + axcp.Message);
                }
                finally
                {
                    TimerThreadManager.EnableTimer();
                    worker.Cancel = true;
                }
            }

        }

        /// <summary>
        /// Wired to the booking list's SelectedIndexChanged. It takes the Tag (booking id) of the
        /// first selected row and shows that booking's positions; selection changes that leave
        /// nothing selected keep the current positions.
        /// </summary>
        private void lvBuchungspositionen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvBuchungListView.Items.Count == 0 || lvBuchungListView.SelectedItems.Count == 0)
                return;

            if (lvBuchungListView.SelectedItems.Count > 0)
            {
                int ID = Convert.ToInt32(lvBuchungListView.SelectedItems[0].Tag);

                this.BuchungsPositionenListViewFüllen(ID);
            }
        }

        /// <summary>
        /// Wired to the payment list's SelectedIndexChanged. It shows the positions of the first
        /// selected payment via its Tag id and ignores events with nothing selected.
        /// </summary>
        private void lvZahlungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvZahlungen.Items.Count == 0 || lvZahlungen.SelectedItems.Count == 0)
                return;

            if (lvZahlungen.SelectedItems.Count > 0)
            {
                int ID = Convert.ToInt32(lvZahlungen.SelectedItems[0].Tag);
                
                this.ZahlungsPositionenListViewFüllen(ID);
            }
        }

        /// <summary>
        /// Syncs the export options into Export first, so the CSV export uses the checkboxes as
        /// they are now. It then shows a ProgressDialogBGW that runs ExportCSV as its worker.
        /// </summary>
        private void miExportCSV_Click(object sender, EventArgs e)
        {
            this.ExportParameterAktualisieren();

            ProgressDialogBGW PD = new ProgressDialogBGW();
            PD.Workerthread = new Action<ZephirBackgroundWorker, DoWorkEventArgs>(ExportCSV);
            PD.InvokeIfRequired(new MethodInvoker(Work));

            void Work()
            {
                PD.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same as the CSV item, but runs ExportXLS.
        /// </summary>
        private void miExportXLS_Click(object sender, EventArgs e)
        {
            this.ExportParameterAktualisieren();

            ProgressDialogBGW PD = new ProgressDialogBGW();
            PD.Workerthread = new Action<ZephirBackgroundWorker, DoWorkEventArgs>(ExportXLS);
            PD.InvokeIfRequired(new MethodInvoker(Work));

            void Work()
            {
                PD.ShowDialog(this);
            }
        }

        /// <summary>
        /// Same as the CSV item, but runs ExportXML.
        /// </summary>
        private void miExportXML_Click(object sender, EventArgs e)
        {
            this.ExportParameterAktualisieren();

            ProgressDialogBGW PD = new ProgressDialogBGW();
            PD.Workerthread = new Action<ZephirBackgroundWorker, DoWorkEventArgs>(ExportXML);
            PD.InvokeIfRequired(new MethodInvoker(Work));

            void Work()
            {
                PD.ShowDialog(this);
            }
        }

        /// <summary>
        /// Handles the two buttons this form adds and passes all other toolbar clicks to the base
        /// class; button states are recomputed afterwards in every case.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsExport)
            {
                // ButtonPressed is true when the main part of the split button was clicked; this
                // opens the format menu, as the arrow part does.
                if (tsExport.ButtonPressed)
                    this.tsExport.ShowDropDown();
            }
            else if (e.ClickedItem == tsRefresh)
            {
                // Tracks whether BeginCacheEvents is still open, so the finally block ends caching
                // exactly once even when an exception interrupts the normal path.
                bool cacheAktiv = false;
                try
                {
                    // Reading starts only when all controls validate, e.g. the date pickers.
                    if (ValidateAllControls(this))
                    {
                        // Events raised while reading are held back and delivered or discarded
                        // below, depending on how the read ended.
                        ZephirEvents.BeginCacheEvents();
                        cacheAktiv = true;
                        using (TimeProgressDialog TPD = new TimeProgressDialog(true, true, true))
                        {
                            if (AUSLESEN_IN_EIGENEM_THREAD)
                            {
                                // The worker receives TPD as its state object. ShowProgressDialog
                                // is called only after queueing, and the worker closes the dialog
                                // in its finally block, which lets this thread continue.
                                ThreadPool.QueueUserWorkItem(ListViewsFüllen, TPD);
                                TPD.ShowProgressDialog();
                            }
                            else
                            {
                                ListViewsFüllen(null);
                            }

                            // After an aborted load, the events cached since BeginCacheEvents are
                            // discarded instead of being delivered; a finished load delivers them.
                            if (TPD.IsAborting)
                            {
                                ZephirEvents.ClearCache();
                                ZephirEvents.EndCacheEvents(null);
                                cacheAktiv = false;
                                return;
                            }
                            ZephirEvents.EndCacheEvents(null);
                            cacheAktiv = false;
                        }
                    }
                }
                catch (Exception axcp)
                {
                    // Exceptions are re-thrown as ApplicationException carrying only the original
                    // message; the finally still ends event caching first.
                    throw new ApplicationException(axcp.Message);
                }
                finally
                {
                    if (cacheAktiv)
                        ZephirEvents.EndCacheEvents(null);
                }
            }            
            else
            {
                base.OnToolstripItemClick(e);
            }

            this.UpdateButtons();
        }

        /// <summary>
        /// Disposes the designer component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout in order: period box with two date pickers whose Leave event runs
        /// DatumFeldVerlassen, export split button with three format items, a tab control with
        /// booking, partner, tax key and payment pages, and the options box. The booking and
        /// payment lists are wired to their selection handlers here, and cbZahlungen to
        /// cbZahlungen_CheckedChanged. All option boxes start ticked except Sammelzahlungen,
        /// Splitbuchungen and Belegpositionen.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FibuExportFormular));
            this.gbBuchungszeitraum = new WindowsControlLibrary.FocusableGroupBox();
            this.laZeitraumBis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laZeitraumVon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dpZeitraumBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dpZeitraumVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.tsExport = new System.Windows.Forms.ToolStripSplitButton();
            this.miExportXML = new System.Windows.Forms.ToolStripMenuItem();
            this.miExportCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.miExportXLS = new System.Windows.Forms.ToolStripMenuItem();
            this.gbFiBuDaten = new System.Windows.Forms.GroupBox();
            this.tcFiBuDaten = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpBuchungen = new System.Windows.Forms.TabPage();
            this.gbBuchungspositionen = new System.Windows.Forms.GroupBox();
            this.lvBuchungspositionen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chBuchungspositionenNr = new System.Windows.Forms.ColumnHeader();
            this.chBuchungspositionKonto = new System.Windows.Forms.ColumnHeader();
            this.chBuchungspositionenGegenkonto = new System.Windows.Forms.ColumnHeader();
            this.chBuchungspositionenUmsatzSoll = new System.Windows.Forms.ColumnHeader();
            this.chBuchungspositionenUmsatzHaben = new System.Windows.Forms.ColumnHeader();
            this.chBuchungspositionenSteuersatz = new System.Windows.Forms.ColumnHeader();
            this.chBuchungspositionenBuchungstext = new System.Windows.Forms.ColumnHeader();
            this.chBuchungspositionenSteuerSchl = new System.Windows.Forms.ColumnHeader();
            this.chBuchungspositionenKostenstelle = new System.Windows.Forms.ColumnHeader();
            this.chBuchungspositionenKostenträger = new System.Windows.Forms.ColumnHeader();
            this.chBuchungspositionenBelegNr1 = new System.Windows.Forms.ColumnHeader();
            this.chBuchungspositionenBelegNr2 = new System.Windows.Forms.ColumnHeader();
            this.gbBuchungen = new System.Windows.Forms.GroupBox();
            this.lvBuchungListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNr = new System.Windows.Forms.ColumnHeader();
            this.chMonJahr = new System.Windows.Forms.ColumnHeader();
            this.chDatum = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr = new System.Windows.Forms.ColumnHeader();
            this.chBelegNr2 = new System.Windows.Forms.ColumnHeader();
            this.chBuchungenKundennummer = new System.Windows.Forms.ColumnHeader();
            this.chKtoSoll = new System.Windows.Forms.ColumnHeader();
            this.chKtoHaben = new System.Windows.Forms.ColumnHeader();
            this.chBetrag = new System.Windows.Forms.ColumnHeader();
            this.chSteuer = new System.Windows.Forms.ColumnHeader();
            this.chBuchText = new System.Windows.Forms.ColumnHeader();
            this.chStSchl1 = new System.Windows.Forms.ColumnHeader();
            this.chStSchl2 = new System.Windows.Forms.ColumnHeader();
            this.chStSchl3 = new System.Windows.Forms.ColumnHeader();
            this.tpGeschäftspartner = new System.Windows.Forms.TabPage();
            this.gbGeschäftspartner = new System.Windows.Forms.GroupBox();
            this.lvGeschäftspartner = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chGeschäftspartnerKundennummer = new System.Windows.Forms.ColumnHeader();
            this.chGeschäftspartnerFirmenbezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chGeschäftspartnerStrasse = new System.Windows.Forms.ColumnHeader();
            this.chGeschäftspartnerPlz = new System.Windows.Forms.ColumnHeader();
            this.chGeschäftspartnerOrt = new System.Windows.Forms.ColumnHeader();
            this.chGeschäftspartnerBundesland = new System.Windows.Forms.ColumnHeader();
            this.chGeschäftspartnerLand = new System.Windows.Forms.ColumnHeader();
            this.tpSteuerSchluessel = new System.Windows.Forms.TabPage();
            this.gbSteuerSchluessel = new System.Windows.Forms.GroupBox();
            this.lvSteuerschlüssel = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chStSchlNr = new System.Windows.Forms.ColumnHeader();
            this.chStSchlBez = new System.Windows.Forms.ColumnHeader();
            this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
            this.chErlösKonto = new System.Windows.Forms.ColumnHeader();
            this.chKostenKonto = new System.Windows.Forms.ColumnHeader();
            this.chMwStKonto = new System.Windows.Forms.ColumnHeader();
            this.chVstKonto = new System.Windows.Forms.ColumnHeader();
            this.chSkontoKonto = new System.Windows.Forms.ColumnHeader();
            this.chMwStNFKonto = new System.Windows.Forms.ColumnHeader();
            this.tpZahlungen = new System.Windows.Forms.TabPage();
            this.gbZahlungsPositionen = new System.Windows.Forms.GroupBox();
            this.lvZahlungspositionen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chZahlungspositionNr = new System.Windows.Forms.ColumnHeader();
            this.chZahlungspositionBetrag = new System.Windows.Forms.ColumnHeader();
            this.chZahlungspositionGeschäftspartner = new System.Windows.Forms.ColumnHeader();
            this.chZahlungspositionKontonummer = new System.Windows.Forms.ColumnHeader();
            this.chZahlungspositionBLZ = new System.Windows.Forms.ColumnHeader();
            this.chZahlungspositionVerwendungszweck = new System.Windows.Forms.ColumnHeader();
            this.gbZahlungen = new System.Windows.Forms.GroupBox();
            this.lvZahlungen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chZahlungenNr = new System.Windows.Forms.ColumnHeader();
            this.chZahlungenart = new System.Windows.Forms.ColumnHeader();
            this.chZahlungenBuchungID = new System.Windows.Forms.ColumnHeader();
            this.chZahlungenBuchungsNr = new System.Windows.Forms.ColumnHeader();
            this.chZahlungenBetrag = new System.Windows.Forms.ColumnHeader();
            this.chZahlungenErstelltAm = new System.Windows.Forms.ColumnHeader();
            this.chZahlungenTyp = new System.Windows.Forms.ColumnHeader();
            this.chZahlungenKontonr = new System.Windows.Forms.ColumnHeader();
            this.chZahlungenBLZ = new System.Windows.Forms.ColumnHeader();
            this.chZahlungenFälligAm = new System.Windows.Forms.ColumnHeader();
            this.gbOptionen = new WindowsControlLibrary.FocusableGroupBox();
            this.cbBelegpositionen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbSplitbuchungen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbZahlungsvorgänge = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbZahlungen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbSteuerSchlüssel = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbGeschäftsPartner = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbBuchungsVorgänge = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbSammelzahlungen = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbBuchungszeitraum.SuspendLayout();
            this.gbFiBuDaten.SuspendLayout();
            this.tcFiBuDaten.SuspendLayout();
            this.tpBuchungen.SuspendLayout();
            this.gbBuchungspositionen.SuspendLayout();
            this.gbBuchungen.SuspendLayout();
            this.tpGeschäftspartner.SuspendLayout();
            this.gbGeschäftspartner.SuspendLayout();
            this.tpSteuerSchluessel.SuspendLayout();
            this.gbSteuerSchluessel.SuspendLayout();
            this.tpZahlungen.SuspendLayout();
            this.gbZahlungsPositionen.SuspendLayout();
            this.gbZahlungen.SuspendLayout();
            this.gbOptionen.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(760, 12);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(925, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(650, 12);
            // 
            // gbBuchungszeitraum
            // 
            this.gbBuchungszeitraum.Controls.Add(this.laZeitraumBis);
            this.gbBuchungszeitraum.Controls.Add(this.laZeitraumVon);
            this.gbBuchungszeitraum.Controls.Add(this.dpZeitraumBis);
            this.gbBuchungszeitraum.Controls.Add(this.dpZeitraumVon);
            this.gbBuchungszeitraum.Location = new System.Drawing.Point(12, 56);
            this.gbBuchungszeitraum.Name = "gbBuchungszeitraum";
            this.gbBuchungszeitraum.Size = new System.Drawing.Size(338, 86);
            this.gbBuchungszeitraum.TabIndex = 0;
            this.gbBuchungszeitraum.TabStop = false;
            this.gbBuchungszeitraum.Text = "Buchungszeitraum";
            // 
            // laZeitraumBis
            // 
            this.laZeitraumBis.Location = new System.Drawing.Point(199, 20);
            this.laZeitraumBis.Name = "laZeitraumBis";
            this.laZeitraumBis.Size = new System.Drawing.Size(39, 21);
            this.laZeitraumBis.TabIndex = 3;
            this.laZeitraumBis.Text = "bis";
            this.laZeitraumBis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laZeitraumVon
            // 
            this.laZeitraumVon.Location = new System.Drawing.Point(3, 20);
            this.laZeitraumVon.Name = "laZeitraumVon";
            this.laZeitraumVon.Size = new System.Drawing.Size(78, 21);
            this.laZeitraumVon.TabIndex = 2;
            this.laZeitraumVon.Text = "Zeitraum von";
            this.laZeitraumVon.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dpZeitraumBis
            // 
            this.dpZeitraumBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dpZeitraumBis.Location = new System.Drawing.Point(243, 20);
            this.dpZeitraumBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dpZeitraumBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dpZeitraumBis.Name = "dpZeitraumBis";
            this.dpZeitraumBis.Size = new System.Drawing.Size(88, 21);
            this.dpZeitraumBis.TabIndex = 1;
            this.dpZeitraumBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dpZeitraumBis.Uhrzeitmöglich = false;
            this.dpZeitraumBis.ContentChanged += new System.EventHandler(this.AuswahlGeändert);
            this.dpZeitraumBis.Leave += new System.EventHandler(this.DatumFeldVerlassen);
            // 
            // dpZeitraumVon
            // 
            this.dpZeitraumVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dpZeitraumVon.Location = new System.Drawing.Point(99, 20);
            this.dpZeitraumVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dpZeitraumVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dpZeitraumVon.Name = "dpZeitraumVon";
            this.dpZeitraumVon.Size = new System.Drawing.Size(88, 21);
            this.dpZeitraumVon.TabIndex = 0;
            this.dpZeitraumVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dpZeitraumVon.Uhrzeitmöglich = false;
            this.dpZeitraumVon.ContentChanged += new System.EventHandler(this.AuswahlGeändert);
            this.dpZeitraumVon.Leave += new System.EventHandler(this.DatumFeldVerlassen);
            // 
            // tsExport
            // 
            this.tsExport.AutoSize = false;
            this.tsExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miExportXML,
            this.miExportCSV,
            this.miExportXLS});
            this.tsExport.Image = ((System.Drawing.Image)(resources.GetObject("tsExport.Image")));
            this.tsExport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsExport.Name = "tsExport";
            this.tsExport.Size = new System.Drawing.Size(81, 36);
            this.tsExport.Text = "Export";
            this.tsExport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsExport.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsExport.ToolTipText = "Ermöglicht den Export von Buchungsdaten in verschiedene Ausgabeformate";
            // 
            // miExportXML
            // 
            this.miExportXML.Name = "miExportXML";
            this.miExportXML.Size = new System.Drawing.Size(444, 22);
            this.miExportXML.Text = "Buchungsdaten in das Format XML übertragen";
            this.miExportXML.Click += new System.EventHandler(this.miExportXML_Click);
            // 
            // miExportCSV
            // 
            this.miExportCSV.Name = "miExportCSV";
            this.miExportCSV.Size = new System.Drawing.Size(444, 22);
            this.miExportCSV.Text = "Buchungsdaten in das Format CSV übertragen";
            this.miExportCSV.Click += new System.EventHandler(this.miExportCSV_Click);
            // 
            // miExportXLS
            // 
            this.miExportXLS.Name = "miExportXLS";
            this.miExportXLS.Size = new System.Drawing.Size(444, 22);
            this.miExportXLS.Text = "Buchungsdaten in das Format Excel-XML (Microsoft Excel) übertragen";
            this.miExportXLS.Click += new System.EventHandler(this.miExportXLS_Click);
            // 
            // gbFiBuDaten
            // 
            this.gbFiBuDaten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbFiBuDaten.Controls.Add(this.tcFiBuDaten);
            this.gbFiBuDaten.Location = new System.Drawing.Point(12, 148);
            this.gbFiBuDaten.Name = "gbFiBuDaten";
            this.gbFiBuDaten.Size = new System.Drawing.Size(991, 502);
            this.gbFiBuDaten.TabIndex = 2;
            this.gbFiBuDaten.TabStop = false;
            this.gbFiBuDaten.Text = "Zu exportierende FIBU-Daten";
            // 
            // tcFiBuDaten
            // 
            this.tcFiBuDaten.ControlGuid = new System.Guid("e9f95d33-5d5b-4d43-9009-a39ac9a35ec1");
            this.tcFiBuDaten.Controls.Add(this.tpBuchungen);
            this.tcFiBuDaten.Controls.Add(this.tpGeschäftspartner);
            this.tcFiBuDaten.Controls.Add(this.tpSteuerSchluessel);
            this.tcFiBuDaten.Controls.Add(this.tpZahlungen);
            this.tcFiBuDaten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcFiBuDaten.Location = new System.Drawing.Point(3, 17);
            this.tcFiBuDaten.Name = "tcFiBuDaten";
            this.tcFiBuDaten.SelectedIndex = 0;
            this.tcFiBuDaten.Size = new System.Drawing.Size(985, 482);
            this.tcFiBuDaten.TabIndex = 0;
            // 
            // tpBuchungen
            // 
            this.tpBuchungen.Controls.Add(this.gbBuchungspositionen);
            this.tpBuchungen.Controls.Add(this.gbBuchungen);
            this.tpBuchungen.Location = new System.Drawing.Point(4, 24);
            this.tpBuchungen.Name = "tpBuchungen";
            this.tpBuchungen.Padding = new System.Windows.Forms.Padding(3);
            this.tpBuchungen.Size = new System.Drawing.Size(977, 454);
            this.tpBuchungen.TabIndex = 0;
            this.tpBuchungen.Text = "Buchungen";
            // 
            // gbBuchungspositionen
            // 
            this.gbBuchungspositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbBuchungspositionen.Controls.Add(this.lvBuchungspositionen);
            this.gbBuchungspositionen.Location = new System.Drawing.Point(5, 230);
            this.gbBuchungspositionen.Name = "gbBuchungspositionen";
            this.gbBuchungspositionen.Size = new System.Drawing.Size(971, 217);
            this.gbBuchungspositionen.TabIndex = 3;
            this.gbBuchungspositionen.TabStop = false;
            this.gbBuchungspositionen.Text = "Buchungsvorgänge";
            // 
            // lvBuchungspositionen
            // 
            this.lvBuchungspositionen.AllowColumnReorder = true;
            this.lvBuchungspositionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvBuchungspositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBuchungspositionenNr,
            this.chBuchungspositionKonto,
            this.chBuchungspositionenGegenkonto,
            this.chBuchungspositionenUmsatzSoll,
            this.chBuchungspositionenUmsatzHaben,
            this.chBuchungspositionenSteuersatz,
            this.chBuchungspositionenBuchungstext,
            this.chBuchungspositionenSteuerSchl,
            this.chBuchungspositionenKostenstelle,
            this.chBuchungspositionenKostenträger,
            this.chBuchungspositionenBelegNr1,
            this.chBuchungspositionenBelegNr2});
            this.lvBuchungspositionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBuchungspositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBuchungspositionen.FullRowSelect = true;
            this.lvBuchungspositionen.GridLines = true;
            this.lvBuchungspositionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvBuchungspositionen.HideSelection = false;
            this.lvBuchungspositionen.Location = new System.Drawing.Point(3, 17);
            this.lvBuchungspositionen.Name = "lvBuchungspositionen";
            this.lvBuchungspositionen.Protected = false;
            this.lvBuchungspositionen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvBuchungspositionen.RecoverConditions = new bool[5];
            this.lvBuchungspositionen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvBuchungspositionen.RecoverText = "";
            this.lvBuchungspositionen.Size = new System.Drawing.Size(965, 197);
            this.lvBuchungspositionen.SpalteAnpassen = true;
            this.lvBuchungspositionen.SpaltenGeschützt = new int[12];
            this.lvBuchungspositionen.TabIndex = 1;
            this.lvBuchungspositionen.UseCompatibleStateImageBehavior = false;
            this.lvBuchungspositionen.View = System.Windows.Forms.View.Details;
            // 
            // chBuchungspositionenNr
            // 
            this.chBuchungspositionenNr.Text = "Nr.";
            this.chBuchungspositionenNr.Width = 30;
            // 
            // chBuchungspositionKonto
            // 
            this.chBuchungspositionKonto.Text = "Konto";
            this.chBuchungspositionKonto.Width = 65;
            // 
            // chBuchungspositionenGegenkonto
            // 
            this.chBuchungspositionenGegenkonto.Text = "Gegenkonto";
            // 
            // chBuchungspositionenUmsatzSoll
            // 
            this.chBuchungspositionenUmsatzSoll.Text = "Umsatz Soll";
            // 
            // chBuchungspositionenUmsatzHaben
            // 
            this.chBuchungspositionenUmsatzHaben.Text = "Umsatz Haben";
            this.chBuchungspositionenUmsatzHaben.Width = 65;
            // 
            // chBuchungspositionenSteuersatz
            // 
            this.chBuchungspositionenSteuersatz.Text = "Steuersatz";
            this.chBuchungspositionenSteuersatz.Width = 65;
            // 
            // chBuchungspositionenBuchungstext
            // 
            this.chBuchungspositionenBuchungstext.Text = "Buchungstext";
            this.chBuchungspositionenBuchungstext.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBuchungspositionenBuchungstext.Width = 70;
            // 
            // chBuchungspositionenSteuerSchl
            // 
            this.chBuchungspositionenSteuerSchl.Text = "Steuerschlüssel";
            this.chBuchungspositionenSteuerSchl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBuchungspositionenSteuerSchl.Width = 116;
            // 
            // chBuchungspositionenKostenstelle
            // 
            this.chBuchungspositionenKostenstelle.Text = "Kostenstelle";
            // 
            // chBuchungspositionenKostenträger
            // 
            this.chBuchungspositionenKostenträger.Text = "Kostenträger";
            // 
            // chBuchungspositionenBelegNr1
            // 
            this.chBuchungspositionenBelegNr1.Text = "Belegnummer 1";
            this.chBuchungspositionenBelegNr1.Width = 100;
            // 
            // chBuchungspositionenBelegNr2
            // 
            this.chBuchungspositionenBelegNr2.Text = "Belegnummer 2";
            this.chBuchungspositionenBelegNr2.Width = 112;
            // 
            // gbBuchungen
            // 
            this.gbBuchungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbBuchungen.Controls.Add(this.lvBuchungListView);
            this.gbBuchungen.Location = new System.Drawing.Point(6, 7);
            this.gbBuchungen.Name = "gbBuchungen";
            this.gbBuchungen.Size = new System.Drawing.Size(971, 217);
            this.gbBuchungen.TabIndex = 2;
            this.gbBuchungen.TabStop = false;
            this.gbBuchungen.Text = "Buchungen";
            // 
            // lvBuchungListView
            // 
            this.lvBuchungListView.AllowColumnReorder = true;
            this.lvBuchungListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvBuchungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNr,
            this.chMonJahr,
            this.chDatum,
            this.chBelegNr,
            this.chBelegNr2,
            this.chBuchungenKundennummer,
            this.chKtoSoll,
            this.chKtoHaben,
            this.chBetrag,
            this.chSteuer,
            this.chBuchText,
            this.chStSchl1,
            this.chStSchl2,
            this.chStSchl3});
            this.lvBuchungListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBuchungListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBuchungListView.FullRowSelect = true;
            this.lvBuchungListView.GridLines = true;
            this.lvBuchungListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvBuchungListView.HideSelection = false;
            this.lvBuchungListView.Location = new System.Drawing.Point(3, 17);
            this.lvBuchungListView.Name = "lvBuchungListView";
            this.lvBuchungListView.Protected = false;
            this.lvBuchungListView.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvBuchungListView.RecoverConditions = new bool[5];
            this.lvBuchungListView.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvBuchungListView.RecoverText = "";
            this.lvBuchungListView.Size = new System.Drawing.Size(965, 197);
            this.lvBuchungListView.SpalteAnpassen = true;
            this.lvBuchungListView.SpaltenGeschützt = new int[14];
            this.lvBuchungListView.TabIndex = 1;
            this.lvBuchungListView.UseCompatibleStateImageBehavior = false;
            this.lvBuchungListView.View = System.Windows.Forms.View.Details;
            this.lvBuchungListView.SelectedIndexChanged += new System.EventHandler(this.lvBuchungspositionen_SelectedIndexChanged);
            // 
            // chNr
            // 
            this.chNr.Text = "Nr.";
            this.chNr.Width = 30;
            // 
            // chMonJahr
            // 
            this.chMonJahr.Text = "Mon/Jahr";
            this.chMonJahr.Width = 65;
            // 
            // chDatum
            // 
            this.chDatum.Text = "BelegDat.";
            this.chDatum.Width = 70;
            // 
            // chBelegNr
            // 
            this.chBelegNr.Text = "Belegnummer 1";
            this.chBelegNr.Width = 108;
            // 
            // chBelegNr2
            // 
            this.chBelegNr2.Text = "Belegnummer 2";
            this.chBelegNr2.Width = 117;
            // 
            // chBuchungenKundennummer
            // 
            this.chBuchungenKundennummer.Text = "Nr. Geschäftspartner";
            // 
            // chKtoSoll
            // 
            this.chKtoSoll.Text = "Kto. Soll";
            this.chKtoSoll.Width = 65;
            // 
            // chKtoHaben
            // 
            this.chKtoHaben.Text = "Kto.Haben";
            this.chKtoHaben.Width = 65;
            // 
            // chBetrag
            // 
            this.chBetrag.Text = "Betrag";
            this.chBetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chBetrag.Width = 70;
            // 
            // chSteuer
            // 
            this.chSteuer.Text = "Steuer";
            this.chSteuer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSteuer.Width = 55;
            // 
            // chBuchText
            // 
            this.chBuchText.Text = "Buchungstext";
            this.chBuchText.Width = 100;
            // 
            // chStSchl1
            // 
            this.chStSchl1.Text = "StSchl1";
            this.chStSchl1.Width = 50;
            // 
            // chStSchl2
            // 
            this.chStSchl2.Text = "StSchl2";
            // 
            // chStSchl3
            // 
            this.chStSchl3.Text = "StSchl3";
            // 
            // tpGeschäftspartner
            // 
            this.tpGeschäftspartner.Controls.Add(this.gbGeschäftspartner);
            this.tpGeschäftspartner.Location = new System.Drawing.Point(4, 24);
            this.tpGeschäftspartner.Name = "tpGeschäftspartner";
            this.tpGeschäftspartner.Size = new System.Drawing.Size(977, 454);
            this.tpGeschäftspartner.TabIndex = 2;
            this.tpGeschäftspartner.Text = "Geschäftspartner";
            // 
            // gbGeschäftspartner
            // 
            this.gbGeschäftspartner.Controls.Add(this.lvGeschäftspartner);
            this.gbGeschäftspartner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbGeschäftspartner.Location = new System.Drawing.Point(0, 0);
            this.gbGeschäftspartner.Name = "gbGeschäftspartner";
            this.gbGeschäftspartner.Size = new System.Drawing.Size(977, 454);
            this.gbGeschäftspartner.TabIndex = 4;
            this.gbGeschäftspartner.TabStop = false;
            this.gbGeschäftspartner.Text = "Geschäftspartner";
            // 
            // lvGeschäftspartner
            // 
            this.lvGeschäftspartner.AllowColumnReorder = true;
            this.lvGeschäftspartner.BackColor = System.Drawing.SystemColors.Window;
            this.lvGeschäftspartner.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chGeschäftspartnerKundennummer,
            this.chGeschäftspartnerFirmenbezeichnung,
            this.chGeschäftspartnerStrasse,
            this.chGeschäftspartnerPlz,
            this.chGeschäftspartnerOrt,
            this.chGeschäftspartnerBundesland,
            this.chGeschäftspartnerLand});
            this.lvGeschäftspartner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvGeschäftspartner.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvGeschäftspartner.FullRowSelect = true;
            this.lvGeschäftspartner.GridLines = true;
            this.lvGeschäftspartner.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvGeschäftspartner.HideSelection = false;
            this.lvGeschäftspartner.Location = new System.Drawing.Point(3, 17);
            this.lvGeschäftspartner.Name = "lvGeschäftspartner";
            this.lvGeschäftspartner.Protected = false;
            this.lvGeschäftspartner.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvGeschäftspartner.RecoverConditions = new bool[5];
            this.lvGeschäftspartner.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvGeschäftspartner.RecoverText = "";
            this.lvGeschäftspartner.Size = new System.Drawing.Size(971, 434);
            this.lvGeschäftspartner.SpalteAnpassen = true;
            this.lvGeschäftspartner.SpaltenGeschützt = new int[7];
            this.lvGeschäftspartner.TabIndex = 1;
            this.lvGeschäftspartner.UseCompatibleStateImageBehavior = false;
            this.lvGeschäftspartner.View = System.Windows.Forms.View.Details;
            // 
            // chGeschäftspartnerKundennummer
            // 
            this.chGeschäftspartnerKundennummer.Text = "Nr. ";
            // 
            // chGeschäftspartnerFirmenbezeichnung
            // 
            this.chGeschäftspartnerFirmenbezeichnung.Text = "Bezeichnung";
            // 
            // chGeschäftspartnerStrasse
            // 
            this.chGeschäftspartnerStrasse.Text = "Straße";
            // 
            // chGeschäftspartnerPlz
            // 
            this.chGeschäftspartnerPlz.Text = "PLZ";
            // 
            // chGeschäftspartnerOrt
            // 
            this.chGeschäftspartnerOrt.Text = "Ort";
            // 
            // chGeschäftspartnerBundesland
            // 
            this.chGeschäftspartnerBundesland.Text = "Bundesland";
            // 
            // chGeschäftspartnerLand
            // 
            this.chGeschäftspartnerLand.Text = "Land";
            // 
            // tpSteuerSchluessel
            // 
            this.tpSteuerSchluessel.Controls.Add(this.gbSteuerSchluessel);
            this.tpSteuerSchluessel.Location = new System.Drawing.Point(4, 24);
            this.tpSteuerSchluessel.Name = "tpSteuerSchluessel";
            this.tpSteuerSchluessel.Size = new System.Drawing.Size(977, 454);
            this.tpSteuerSchluessel.TabIndex = 1;
            this.tpSteuerSchluessel.Text = "Steuerschlüssel";
            // 
            // gbSteuerSchluessel
            // 
            this.gbSteuerSchluessel.Controls.Add(this.lvSteuerschlüssel);
            this.gbSteuerSchluessel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSteuerSchluessel.Location = new System.Drawing.Point(0, 0);
            this.gbSteuerSchluessel.Name = "gbSteuerSchluessel";
            this.gbSteuerSchluessel.Size = new System.Drawing.Size(977, 454);
            this.gbSteuerSchluessel.TabIndex = 3;
            this.gbSteuerSchluessel.TabStop = false;
            this.gbSteuerSchluessel.Text = "Steuerschlüssel";
            // 
            // lvSteuerschlüssel
            // 
            this.lvSteuerschlüssel.AllowColumnReorder = true;
            this.lvSteuerschlüssel.BackColor = System.Drawing.SystemColors.Window;
            this.lvSteuerschlüssel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chStSchlNr,
            this.chStSchlBez,
            this.chSteuersatz,
            this.chErlösKonto,
            this.chKostenKonto,
            this.chMwStKonto,
            this.chVstKonto,
            this.chSkontoKonto,
            this.chMwStNFKonto});
            this.lvSteuerschlüssel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSteuerschlüssel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSteuerschlüssel.FullRowSelect = true;
            this.lvSteuerschlüssel.GridLines = true;
            this.lvSteuerschlüssel.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvSteuerschlüssel.HideSelection = false;
            this.lvSteuerschlüssel.Location = new System.Drawing.Point(3, 17);
            this.lvSteuerschlüssel.Name = "lvSteuerschlüssel";
            this.lvSteuerschlüssel.Protected = false;
            this.lvSteuerschlüssel.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvSteuerschlüssel.RecoverConditions = new bool[5];
            this.lvSteuerschlüssel.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvSteuerschlüssel.RecoverText = "";
            this.lvSteuerschlüssel.Size = new System.Drawing.Size(971, 434);
            this.lvSteuerschlüssel.SpalteAnpassen = true;
            this.lvSteuerschlüssel.SpaltenGeschützt = new int[9];
            this.lvSteuerschlüssel.TabIndex = 1;
            this.lvSteuerschlüssel.UseCompatibleStateImageBehavior = false;
            this.lvSteuerschlüssel.View = System.Windows.Forms.View.Details;
            // 
            // chStSchlNr
            // 
            this.chStSchlNr.Text = "Nr.";
            this.chStSchlNr.Width = 30;
            // 
            // chStSchlBez
            // 
            this.chStSchlBez.Text = "Bezeichnung";
            this.chStSchlBez.Width = 150;
            // 
            // chSteuersatz
            // 
            this.chSteuersatz.Text = "Satz in %";
            this.chSteuersatz.Width = 55;
            // 
            // chErlösKonto
            // 
            this.chErlösKonto.Text = "Erlöskonto";
            this.chErlösKonto.Width = 65;
            // 
            // chKostenKonto
            // 
            this.chKostenKonto.Text = "Kostenkonto";
            this.chKostenKonto.Width = 72;
            // 
            // chMwStKonto
            // 
            this.chMwStKonto.Text = "MwSt. Konto";
            this.chMwStKonto.Width = 73;
            // 
            // chVstKonto
            // 
            this.chVstKonto.Text = "Vst-Konto";
            this.chVstKonto.Width = 59;
            // 
            // chSkontoKonto
            // 
            this.chSkontoKonto.Text = "Skonto";
            this.chSkontoKonto.Width = 53;
            // 
            // chMwStNFKonto
            // 
            this.chMwStNFKonto.Text = "MwSt NF";
            // 
            // tpZahlungen
            // 
            this.tpZahlungen.Controls.Add(this.gbZahlungsPositionen);
            this.tpZahlungen.Controls.Add(this.gbZahlungen);
            this.tpZahlungen.Location = new System.Drawing.Point(4, 24);
            this.tpZahlungen.Name = "tpZahlungen";
            this.tpZahlungen.Size = new System.Drawing.Size(977, 454);
            this.tpZahlungen.TabIndex = 3;
            this.tpZahlungen.Text = "Zahlungen";
            // 
            // gbZahlungsPositionen
            // 
            this.gbZahlungsPositionen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbZahlungsPositionen.Controls.Add(this.lvZahlungspositionen);
            this.gbZahlungsPositionen.Location = new System.Drawing.Point(8, 258);
            this.gbZahlungsPositionen.Name = "gbZahlungsPositionen";
            this.gbZahlungsPositionen.Size = new System.Drawing.Size(930, 222);
            this.gbZahlungsPositionen.TabIndex = 5;
            this.gbZahlungsPositionen.TabStop = false;
            this.gbZahlungsPositionen.Text = "Zahlungspositionen";
            // 
            // lvZahlungspositionen
            // 
            this.lvZahlungspositionen.AllowColumnReorder = true;
            this.lvZahlungspositionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvZahlungspositionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chZahlungspositionNr,
            this.chZahlungspositionBetrag,
            this.chZahlungspositionGeschäftspartner,
            this.chZahlungspositionKontonummer,
            this.chZahlungspositionBLZ,
            this.chZahlungspositionVerwendungszweck});
            this.lvZahlungspositionen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvZahlungspositionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZahlungspositionen.FullRowSelect = true;
            this.lvZahlungspositionen.GridLines = true;
            this.lvZahlungspositionen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvZahlungspositionen.HideSelection = false;
            this.lvZahlungspositionen.Location = new System.Drawing.Point(3, 17);
            this.lvZahlungspositionen.Name = "lvZahlungspositionen";
            this.lvZahlungspositionen.Protected = false;
            this.lvZahlungspositionen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvZahlungspositionen.RecoverConditions = new bool[5];
            this.lvZahlungspositionen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvZahlungspositionen.RecoverText = "";
            this.lvZahlungspositionen.Size = new System.Drawing.Size(924, 202);
            this.lvZahlungspositionen.SpalteAnpassen = true;
            this.lvZahlungspositionen.SpaltenGeschützt = new int[6];
            this.lvZahlungspositionen.TabIndex = 1;
            this.lvZahlungspositionen.UseCompatibleStateImageBehavior = false;
            this.lvZahlungspositionen.View = System.Windows.Forms.View.Details;
            // 
            // chZahlungspositionNr
            // 
            this.chZahlungspositionNr.Text = "Nr";
            // 
            // chZahlungspositionBetrag
            // 
            this.chZahlungspositionBetrag.Text = "Betrag";
            this.chZahlungspositionBetrag.Width = 112;
            // 
            // chZahlungspositionGeschäftspartner
            // 
            this.chZahlungspositionGeschäftspartner.Text = "Geschäftspartner";
            this.chZahlungspositionGeschäftspartner.Width = 126;
            // 
            // chZahlungspositionKontonummer
            // 
            this.chZahlungspositionKontonummer.Text = "Kontonummer";
            // 
            // chZahlungspositionBLZ
            // 
            this.chZahlungspositionBLZ.Text = "BLZ";
            // 
            // chZahlungspositionVerwendungszweck
            // 
            this.chZahlungspositionVerwendungszweck.Text = "Verwendungszweck";
            // 
            // gbZahlungen
            // 
            this.gbZahlungen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbZahlungen.Controls.Add(this.lvZahlungen);
            this.gbZahlungen.Location = new System.Drawing.Point(8, 8);
            this.gbZahlungen.Name = "gbZahlungen";
            this.gbZahlungen.Size = new System.Drawing.Size(930, 244);
            this.gbZahlungen.TabIndex = 4;
            this.gbZahlungen.TabStop = false;
            this.gbZahlungen.Text = "Zahlungen";
            // 
            // lvZahlungen
            // 
            this.lvZahlungen.AllowColumnReorder = true;
            this.lvZahlungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvZahlungen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chZahlungenNr,
            this.chZahlungenart,
            this.chZahlungenBuchungID,
            this.chZahlungenBuchungsNr,
            this.chZahlungenBetrag,
            this.chZahlungenErstelltAm,
            this.chZahlungenTyp,
            this.chZahlungenKontonr,
            this.chZahlungenBLZ,
            this.chZahlungenFälligAm});
            this.lvZahlungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvZahlungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvZahlungen.FullRowSelect = true;
            this.lvZahlungen.GridLines = true;
            this.lvZahlungen.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvZahlungen.HideSelection = false;
            this.lvZahlungen.Location = new System.Drawing.Point(3, 17);
            this.lvZahlungen.Name = "lvZahlungen";
            this.lvZahlungen.Protected = false;
            this.lvZahlungen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvZahlungen.RecoverConditions = new bool[5];
            this.lvZahlungen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvZahlungen.RecoverText = "";
            this.lvZahlungen.Size = new System.Drawing.Size(924, 224);
            this.lvZahlungen.SpalteAnpassen = true;
            this.lvZahlungen.SpaltenGeschützt = new int[10];
            this.lvZahlungen.TabIndex = 1;
            this.lvZahlungen.UseCompatibleStateImageBehavior = false;
            this.lvZahlungen.View = System.Windows.Forms.View.Details;
            this.lvZahlungen.SelectedIndexChanged += new System.EventHandler(this.lvZahlungen_SelectedIndexChanged);
            // 
            // chZahlungenNr
            // 
            this.chZahlungenNr.Text = "Nr";
            this.chZahlungenNr.Width = 58;
            // 
            // chZahlungenart
            // 
            this.chZahlungenart.Text = "Art";
            this.chZahlungenart.Width = 106;
            // 
            // chZahlungenBuchungID
            // 
            this.chZahlungenBuchungID.Text = "Buchung";
            this.chZahlungenBuchungID.Width = 75;
            // 
            // chZahlungenBuchungsNr
            // 
            this.chZahlungenBuchungsNr.Text = "Buchungsnummer";
            this.chZahlungenBuchungsNr.Width = 116;
            // 
            // chZahlungenBetrag
            // 
            this.chZahlungenBetrag.Text = "Zahlungsbetrag";
            this.chZahlungenBetrag.Width = 106;
            // 
            // chZahlungenErstelltAm
            // 
            this.chZahlungenErstelltAm.Text = "Erstellt am";
            this.chZahlungenErstelltAm.Width = 79;
            // 
            // chZahlungenTyp
            // 
            this.chZahlungenTyp.Text = "Typ";
            this.chZahlungenTyp.Width = 100;
            // 
            // chZahlungenKontonr
            // 
            this.chZahlungenKontonr.Text = "Kontonummer";
            this.chZahlungenKontonr.Width = 129;
            // 
            // chZahlungenBLZ
            // 
            this.chZahlungenBLZ.Text = "BLZ";
            this.chZahlungenBLZ.Width = 131;
            // 
            // chZahlungenFälligAm
            // 
            this.chZahlungenFälligAm.Text = "Fällig Am";
            this.chZahlungenFälligAm.Width = 88;
            // 
            // gbOptionen
            // 
            this.gbOptionen.Controls.Add(this.cbBelegpositionen);
            this.gbOptionen.Controls.Add(this.cbSplitbuchungen);
            this.gbOptionen.Controls.Add(this.cbZahlungsvorgänge);
            this.gbOptionen.Controls.Add(this.cbZahlungen);
            this.gbOptionen.Controls.Add(this.cbSteuerSchlüssel);
            this.gbOptionen.Controls.Add(this.cbGeschäftsPartner);
            this.gbOptionen.Controls.Add(this.cbBuchungsVorgänge);
            this.gbOptionen.Controls.Add(this.cbSammelzahlungen);
            this.gbOptionen.Location = new System.Drawing.Point(350, 56);
            this.gbOptionen.Name = "gbOptionen";
            this.gbOptionen.Size = new System.Drawing.Size(653, 86);
            this.gbOptionen.TabIndex = 1;
            this.gbOptionen.TabStop = false;
            this.gbOptionen.Text = "Exportoptionen";
            // 
            // cbBelegpositionen
            // 
            this.cbBelegpositionen.Location = new System.Drawing.Point(291, 22);
            this.cbBelegpositionen.Name = "cbBelegpositionen";
            this.cbBelegpositionen.Size = new System.Drawing.Size(146, 19);
            this.cbBelegpositionen.TabIndex = 7;
            this.cbBelegpositionen.Text = "Belegpositionen";
            this.toolTip.SetToolTip(this.cbBelegpositionen, "Belegpositionen mit unterschiedlichen Konten werden beim Export in einzelne Buche" +
        "ngen aufgeteilt");
            this.cbBelegpositionen.UseVisualStyleBackColor = true;
            // 
            // cbSplitbuchungen
            // 
            this.cbSplitbuchungen.Location = new System.Drawing.Point(158, 22);
            this.cbSplitbuchungen.Name = "cbSplitbuchungen";
            this.cbSplitbuchungen.Size = new System.Drawing.Size(122, 19);
            this.cbSplitbuchungen.TabIndex = 6;
            this.cbSplitbuchungen.Text = "Splitbuchungen";
            this.toolTip.SetToolTip(this.cbSplitbuchungen, "Splitbuchungen werden beim Export in einzelne Buchungen aufgeteilt");
            this.cbSplitbuchungen.UseVisualStyleBackColor = true;
            // 
            // cbZahlungsvorgänge
            // 
            this.cbZahlungsvorgänge.Checked = true;
            this.cbZahlungsvorgänge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbZahlungsvorgänge.Location = new System.Drawing.Point(443, 50);
            this.cbZahlungsvorgänge.Name = "cbZahlungsvorgänge";
            this.cbZahlungsvorgänge.Size = new System.Drawing.Size(204, 19);
            this.cbZahlungsvorgänge.TabIndex = 5;
            this.cbZahlungsvorgänge.Text = "Zahlungsvorgänge";
            this.cbZahlungsvorgänge.UseVisualStyleBackColor = true;
            // 
            // cbZahlungen
            // 
            this.cbZahlungen.Checked = true;
            this.cbZahlungen.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbZahlungen.Location = new System.Drawing.Point(291, 50);
            this.cbZahlungen.Name = "cbZahlungen";
            this.cbZahlungen.Size = new System.Drawing.Size(146, 19);
            this.cbZahlungen.TabIndex = 4;
            this.cbZahlungen.Text = "Zahlungen";
            this.cbZahlungen.UseVisualStyleBackColor = true;
            this.cbZahlungen.CheckedChanged += new System.EventHandler(this.cbZahlungen_CheckedChanged);
            // 
            // cbSteuerSchlüssel
            // 
            this.cbSteuerSchlüssel.Checked = true;
            this.cbSteuerSchlüssel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSteuerSchlüssel.Location = new System.Drawing.Point(158, 50);
            this.cbSteuerSchlüssel.Name = "cbSteuerSchlüssel";
            this.cbSteuerSchlüssel.Size = new System.Drawing.Size(122, 19);
            this.cbSteuerSchlüssel.TabIndex = 3;
            this.cbSteuerSchlüssel.Text = "Steuerschlüssel";
            this.cbSteuerSchlüssel.UseVisualStyleBackColor = true;
            // 
            // cbGeschäftsPartner
            // 
            this.cbGeschäftsPartner.Checked = true;
            this.cbGeschäftsPartner.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGeschäftsPartner.Location = new System.Drawing.Point(8, 50);
            this.cbGeschäftsPartner.Name = "cbGeschäftsPartner";
            this.cbGeschäftsPartner.Size = new System.Drawing.Size(121, 19);
            this.cbGeschäftsPartner.TabIndex = 2;
            this.cbGeschäftsPartner.Text = "Geschäftspartner";
            this.cbGeschäftsPartner.UseVisualStyleBackColor = true;
            // 
            // cbBuchungsVorgänge
            // 
            this.cbBuchungsVorgänge.Checked = true;
            this.cbBuchungsVorgänge.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbBuchungsVorgänge.Location = new System.Drawing.Point(443, 22);
            this.cbBuchungsVorgänge.Name = "cbBuchungsVorgänge";
            this.cbBuchungsVorgänge.Size = new System.Drawing.Size(204, 19);
            this.cbBuchungsVorgänge.TabIndex = 1;
            this.cbBuchungsVorgänge.Text = "Buchungsvorgänge";
            this.cbBuchungsVorgänge.UseVisualStyleBackColor = true;
            // 
            // cbSammelzahlungen
            // 
            this.cbSammelzahlungen.Location = new System.Drawing.Point(8, 22);
            this.cbSammelzahlungen.Name = "cbSammelzahlungen";
            this.cbSammelzahlungen.Size = new System.Drawing.Size(145, 19);
            this.cbSammelzahlungen.TabIndex = 0;
            this.cbSammelzahlungen.Text = "Sammelzahlungen";
            this.toolTip.SetToolTip(this.cbSammelzahlungen, "Sammelzahlungen werden beim Export in einzelne Buchungen aufgeteilt");
            this.cbSammelzahlungen.UseVisualStyleBackColor = true;
            // 
            // FibuExportFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 662);
            this.Controls.Add(this.gbOptionen);
            this.Controls.Add(this.gbFiBuDaten);
            this.Controls.Add(this.gbBuchungszeitraum);
            this.Name = "FibuExportFormular";
            this.Text = "Datenexport Finanzbuchhaltung";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.gbBuchungszeitraum, 0);
            this.Controls.SetChildIndex(this.gbFiBuDaten, 0);
            this.Controls.SetChildIndex(this.gbOptionen, 0);
            this.gbBuchungszeitraum.ResumeLayout(false);
            this.gbFiBuDaten.ResumeLayout(false);
            this.tcFiBuDaten.ResumeLayout(false);
            this.tpBuchungen.ResumeLayout(false);
            this.gbBuchungspositionen.ResumeLayout(false);
            this.gbBuchungen.ResumeLayout(false);
            this.tpGeschäftspartner.ResumeLayout(false);
            this.gbGeschäftspartner.ResumeLayout(false);
            this.tpSteuerSchluessel.ResumeLayout(false);
            this.gbSteuerSchluessel.ResumeLayout(false);
            this.tpZahlungen.ResumeLayout(false);
            this.gbZahlungsPositionen.ResumeLayout(false);
            this.gbZahlungen.ResumeLayout(false);
            this.gbOptionen.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
