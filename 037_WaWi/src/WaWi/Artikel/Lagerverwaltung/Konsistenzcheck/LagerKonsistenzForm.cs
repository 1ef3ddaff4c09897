/*
 * Shows an MDI child form that runs inventory consistency analyses through a Lagerkonsistenz
 * instance and lists the deviations it finds. Neuladen calls BeginSearch in the mode held in
 * ModusBV. In stock mode, a ProgressDialog4 runs StartProgress on its own thread to compare
 * storage objects with variants. In ordered/allocated mode, a synchronous analysis runs behind a
 * shared WarteWin progress window. Results are stored in fields, turned into ListView rows whose
 * Tag keeps the result object, and handed on by ShowDetails to the main window's detail view. The
 * correction button locks, corrects and re-runs the ordered/allocated analysis, and the form
 * refuses to close while detail forms are still open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace WaWi.Artikel.Lagerverwaltung.Konsistenzcheck
{
	/// <summary>
	/// Zusammenfassung für LagerKonsistenzForm.
	/// </summary>
    public class LagerKonsistenzForm : ZephirBaseForm2
	{
        /// <summary>
        /// Progress window shared by every instance of this form because the field is static. It is
        /// created on the first ordered/allocated analysis and reused afterwards, with its bar
        /// reset each run. PerformStep advances it and several methods hide it before showing a
        /// message box.
        /// </summary>
        internal static WindowsControlLibrary.SpecialControls.WarteWin wawi = null;
        /// <summary>
        /// Analysis engine that owns the progress dialog (ipd), the block size and upper ID bound
        /// for the position scan, and the temporary tables that Dispose drops.
        /// </summary>
        public Lagerkonsistenz lko = new Lagerkonsistenz();
        /// <summary>
        /// Stock movement, storage object and variant lists copied from lko after the threaded
        /// analysis in StartProgress; GetArray hands them out by search location.
        /// </summary>
        public List<LagerInkonsistenzAnzeigeObjekt> lbw = new List<LagerInkonsistenzAnzeigeObjekt>();
        public List<BezeichnungObjekt> leo = new List<BezeichnungObjekt>();
        public List<BezeichnungObjekt> lv = new List<BezeichnungObjekt>();

        /// <summary>
        /// Ist dieser Wert true, dann wird der ProgressDialog in einem eigenen Thread ausgeführt.
        /// Also zeitgleich zum eigentliche Thread in dem die Analyse durchgeführt wird. Dann wird das 
        /// Fenster aber nicht richtig aktualisiert sondern friert bei Verschieben ein... 
        /// Dafür laufen beide Threads im Vor- und im Hintergrund
        /// 
        /// Steht dieser Wert auf false, dann wird der ProgressDialog demselben Thread angehängt, der
        /// auch die Analyse durchführt. Beim Verschieben des Fensters aktualisiert es sich sofort.
        /// Dafür aber nur, wenn die Analyse Vorliegt. WÄHREND der Analyse friert auch dieses Fenster ein.
        /// </summary>
        private static readonly bool PROGRESS_DLG_HAS_OWN_THREAD = true;
        /// <summary>
        /// Result of the stock comparison. BeginSearch renders it into lvAnalyse in its finally
        /// block, so it keeps its previous value when a run stores nothing.
        /// </summary>
        private List<LagerInkonsistenzAnzeigeObjekt> Lager;

        /// <summary>
        /// Result of the ordered/allocated analysis; never null after
        /// BestelltVerfügtAbweichungenFinden, which stores an empty array when no result came back.
        /// </summary>
        private Lagerkonsistenz.BestelltVerfügtAbweichnung[] Bestellungen;
        /// <summary>
        /// Result of the article value comparison; like Bestellungen, replaced by an empty array
        /// when no result came back.
        /// </summary>
        private Lagerkonsistenz.ArtikelLagerwerteAbweichnung[] LagerArtikel;

        /// <summary>
        /// Selects which analysis Neuladen runs. The Planung button sets it to true and every other
        /// tool strip click resets it to false before the base handler runs.
        /// </summary>
        private bool ModusBV = false;
        private System.Windows.Forms.ColumnHeader chLager2;
        private ZephirTabControl tabControl1;
        private TabPage tabPage1;
        private GroupBox groupBox1;
        private ZephirListView lvAnalyse;
        private ColumnHeader chArtikelNummer;
        private ColumnHeader chArtikelBezeichnung;
        private ColumnHeader chWerteLEO;
        private ColumnHeader chLVDaten;
        private ColumnHeader chVariantenID;
        private ColumnHeader chKey1;
        private ZephirTabControl tabControl;
        private TabPage tabPageLagerwerte;
        private TabPage tabPageVerfügtBestellt;
        private ZephirListView lvVerfuegtBestellt;
        private ColumnHeader chArtikelnummer2;
        private ColumnHeader chBestelltSoll;
        private ColumnHeader chBestelltIst;
        private ColumnHeader chVerfügtSoll;
        private ColumnHeader chVerfügtIst;
        private ColumnHeader chKey2;
        private TabPage tabPageArtikellagerwerte;
        private ZephirListView lvArtikellagerwerte;
        private ColumnHeader chArtikelnummer3;
        private ColumnHeader chBezeichnung3;
        private ColumnHeader chBestand3;
        private ColumnHeader chBestellt3;
        private ColumnHeader chVerfügt3;
        private ColumnHeader chProduziert3;
        private ColumnHeader chBestand4;
        private ColumnHeader chBestellt4;
        private ColumnHeader chVerfügt4;
        private ColumnHeader chProduziert4;
        private ColumnHeader chEinlagerungen;
        private ColumnHeader chAuslagerungen;
        private ColumnHeader chLagerbewegungsSaldo;
        private ColumnHeader chArtikelMenge;
        private ColumnHeader chArtikelbezeichnung2;
        private ColumnHeader chLeihSoll1;
        private ColumnHeader chLeihSoll2;
        private ColumnHeader chLager;
        private ColumnHeader chRetoureEKSoll;
        private ColumnHeader chRetoureEKIst;
        private ColumnHeader chRetoureVKSoll;
        private ColumnHeader chRetoureVKIst;
        private ColumnHeader chReserviertSoll;
        private ColumnHeader chReserviertIst;
        private ColumnHeader chInProduktionSoll;
        private ColumnHeader chInProduktionIst;
        private ToolStripButton tsDetails;
        private ToolStripButton tsBVAnalyse;
        private ToolStripButton tsBVReparieren;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Benötigter Konstruktor.
        /// </summary>
        public LagerKonsistenzForm(User User)
            : base(CallaTia.LizenzTyp.Logistik, "19")
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();
            // Hooks the outer tab control into the base form infrastructure before any tool strip
            // items are changed below.
            InitZephirBaseClass(null, tabControl1, false);

            HandBuchTyp = HandBuchTyp.LagerUndFog;
            user = User;

            // The inherited refresh button is repurposed as the start button for the stock
            // analysis, with a translated caption and tooltip.
            tsRefresh.Enabled = true;
            tsRefresh.Visible = true;
            tsRefresh.Text = Sprachtools.Translate("Analyse");
            tsRefresh.ToolTipText = Sprachtools.Translate("F5 - Analysiert die Lager- und Lagerbewegungsdaten der Stammartikel.");
            // The article stock values page is taken out of the visible tabs, but its list view
            // still exists and is cleared by Neuladen like the others.
            tabControl.TabPages.Remove(tabPageArtikellagerwerte);

            //Neue Buttons für Details.
            this.toolStripBase.Items.Insert(8, this.tsDetails);
            // Details starts disabled; UpdateButtons enables it once lvAnalyse has rows and the
            // user holds the role permission.
            this.tsDetails.Enabled = false;

            //Neue Buttons für Bestellt-Verfügt-Analyse.
            this.toolStripBase.Items.Insert(9, this.tsBVAnalyse);
            // The three extra buttons go in at consecutive positions 8, 9 and 10 of the base tool
            // strip, so they must be inserted in this order.
            this.tsBVAnalyse.Enabled = true;
            this.toolStripBase.Items.Insert(10, this.tsBVReparieren);
            this.tsBVReparieren.Enabled = false;

            // The inherited record editing buttons are disabled and hidden, matching the Datensatz
            // property, which returns no record.
            this.tsBearbeiten.Enabled = false;
            this.tsDrucken.Enabled = false;
            this.tsKopieren.Enabled = false;
            this.tsLöschen.Enabled = false;
            this.tsNeu.Enabled = false;
            this.tsSpeichern.Enabled = false;
            this.tsVerwerfen.Enabled = false;

            this.tsBearbeiten.Visible = false;
            this.tsDrucken.Visible = false;
            this.tsKopieren.Visible = false;
            this.tsLöschen.Visible = false;
            this.tsNeu.Visible = false;
            this.tsSpeichern.Visible = false;
            this.tsVerwerfen.Visible = false;
        }

        /// <summary>
        /// Soll die manuelle Analyse durch den Benutzer angestoßen werden, dann wird an dieser Stelle
        /// ein neuer Progress-Dialog aufgerufen.
        /// Es muss sichergestellt werden, dass der ProgressDialog nicht frühzeitig geschlossen wird.
        /// In jedem Fall muss sichergestellt werden, dass der Progressdialog in diesem Kontext geschlossen
        /// wird. Das ist notwendig da wir uns im Programm noch im Formloader befinden und das dieser Dialog
        /// erst geschlossen werden kann, wenn das MdiForm mit seinem Timer abgearbeitet wurde.
        /// </summary>
        private void BeginSearch(bool BestelltVerfügt)
        {
            // The finally block restores the cursor and timer and fills the matching list on every
            // exit, including the early return after a cancelled dialog.
            try
            {
                // Events are cached for the whole analysis and released by EndCacheEvents(this) in
                // the finally block.
                ZephirEvents.BeginCacheEvents();
                // The flag is passed on to the engine before either path runs, so lko knows
                // whether its progress reporting runs on a separate thread.
                lko.PROGRESS_DLG_HAS_OWN_THREAD = PROGRESS_DLG_HAS_OWN_THREAD;

                // With the flag set to true, the stock analysis always takes this dialog path. The
                // direct calls in the last branch are used only when the flag is false.
                if (PROGRESS_DLG_HAS_OWN_THREAD && !BestelltVerfügt)
                {
                    // The stock analysis needs temporary tables, so the user's grant is checked
                    // before the dialog is created. Without it, only an error box is shown and no
                    // result is stored.
                    if (user.GrantsForTempTable())
                    {
                        //1. Erzeugen Progress Dialog
                        lko.ipd = new ProgressDialog4(5, Sprachtools.Translate("Lageranalyse"));
                        //2. Methode zuweisen die mit Thread ausgeführt werden soll
                        lko.ipd.StartThread += new ProgressDialog4.OnStartThread(StartProgress);
                        //3. Cursor und Timer vorbereiten
                        Cursor = Cursors.WaitCursor;
                        // Timers are paused while the modal dialog runs and are re-enabled
                        // unconditionally in the finally block.
                        TimerThreadManager.DisableTimer();
                        //4. Method starten Ende wenn Abbruch Thread schließt ProgressDialog Ok | Abbruch
                        if (lko.ipd.ShowDialog(this) == DialogResult.Cancel)
                        {
                            //5. Es wurde abgebrochen, demnach ist man fertig.
                            return;
                        }
                        //6. Wieder entfernt werden wenn man hier wieder ankommen sollte und neue Suche angestoßen wird
                        lko.ipd.StartThread -= new ProgressDialog4.OnStartThread(StartProgress);
                    }
                    else
                    {
                        // Only a message is shown here, so Lager keeps whatever the previous run
                        // stored, and the finally block renders that.
                        MessageBox.Show(this, Sprachtools.Translate(
                            "Sie besitzen keine Berechtigung zum Erstellen von temporären Tabellen.\r\nBitte wenden sie sich an ihnen Administrator"),
                            Sprachtools.S_Fehler,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (BestelltVerfügt)
                {
                    // The ordered/allocated analysis runs synchronously on the UI thread with its
                    // own WarteWin progress window instead of the ProgressDialog4.
                    BestelltVerfügtAbweichungenFinden();
                }
                else
                {
                    // Used only when the dialog does not get its own thread. Both comparisons then
                    // run directly, one after the other.
                    LagerabweichungenFinden();
                    ArtikelLagerwerteAbweichungenFinden();
                }
            }
            catch (ApplicationException a)
            {
                // Only ApplicationException is reported here; any other exception type propagates
                // after the finally block has run.
                ZephirEvents.Notification(a);
            }
            finally
            {
                // The list that is filled depends only on the mode argument, so a stock run never
                // touches the ordered/allocated list and vice versa.
                ZephirEvents.EndCacheEvents(this);
                Cursor = Cursors.Default;
                TimerThreadManager.EnableTimer();
                if (BestelltVerfügt)
                    BestellListeFüllen(this.Bestellungen);
                else
                    ListviewFüllen(this.Lager);
                // Buttons are re-evaluated last so that they reflect the row counts just added.
                UpdateButtons();
            }
        }

        /// <summary>
        /// Vergleicht Lagereinzelobjekte und Lagervarianten und übernimmt das Ergebnis.
        /// </summary>
        private void LagerabweichungenFinden()
        {
            // Runs on the progress dialog's thread when called from StartProgress; only the field
            // is assigned here and the list view is filled later on the UI thread.
            List<LagerInkonsistenzAnzeigeObjekt> Result = lko.VergleichLeoUndLagervariante();
            this.Lager = Result;
        }
        
        /// <summary>
        /// Ruft NägelMitKöpfen der Lagerkonsistenz auf und übernimmt das Ergebnis.
        /// </summary>
        private void NägelMitKöpfen()
        {
            // Same pattern as LagerabweichungenFinden but with a different engine call; the result
            // replaces Lager.
            List<LagerInkonsistenzAnzeigeObjekt> Result = lko.NägelMitKöpfen();
            this.Lager = Result;
        }

        /// <summary>
        /// Ermittelt die Abweichungen der Artikellagerwerte und übernimmt das Ergebnis.
        /// </summary>
        private void ArtikelLagerwerteAbweichungenFinden()
        {
            // Result stays null when the grant is missing or the engine returns nothing, and the
            // final check turns that into an empty array.
            Lagerkonsistenz.ArtikelLagerwerteAbweichnung[] Result = null;
            if (user.GrantsForTempTable())
            {
                Result = lko.GetArtikelLagerwerteAbweichnungen();
            }
            else
            {
                // The shared wait window is hidden first so it does not cover the error box.
                if (wawi != null)
                    wawi.Hide();
                MessageBox.Show(this, Sprachtools.Translate(
                            "Sie besitzen keine Berechtigung zum Erstellen von temporären Tabellen.\r\nBitte wenden sie sich an ihnen Administrator."),
                            Sprachtools.S_Fehler,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (Result != null)
                this.LagerArtikel = Result;
            else
                this.LagerArtikel = new Lagerkonsistenz.ArtikelLagerwerteAbweichnung[0];
        }

        /// <summary>
        /// Ermittelt die Bestellt-/Verfügt-Abweichungen und übernimmt das Ergebnis.
        /// </summary>
        private void BestelltVerfügtAbweichungenFinden()
        {
            // The finally block hides the wait window and restores the cursor even if the count
            // query or the analysis throws.
            try
            {
                Cursor = Cursors.WaitCursor;
                Lagerkonsistenz.BestelltVerfügtAbweichnung[] Result = null;
                if (user.GrantsForTempTable())
                {
                    // The wait window is built once with minimum 0 and step 1; later runs only
                    // reset Value and Maximum.
                    if (wawi == null)
                    {
                        wawi = new WarteWin(Sprachtools.Translate("Analyse läuft..."));
                        wawi.progressBar1.Minimum = 0;
                        wawi.progressBar1.Step = 1;
                    }

                    // One past the highest position ID, used as the upper bound for splitting the
                    // scan into ID blocks of about 10000. A null result counts as 0.
                    object o = dbConn.getScalar("SELECT MAX(BestellungArtikelPositionenID)+1 FROM bestellungartikelpositionen");
                    int Max = (o == null ? 0 : Convert.ToInt32(o));

                    //Wieviele Datensätze wollen wir pro SQL aufruf berechnen.
                    int Begrenzung = 10000;
                    // Example: Max 31200 gives 3 full blocks and a remainder of 1200; Max 35000
                    // gives 3 blocks and a remainder of 5000.
                    int RestCount = Max / Begrenzung;  //messe, wie viele Datenblöcke es gibt.
                    int RestTeiler = Max % Begrenzung;  //finde den Rest es aufzuteilen.
                    // The shift binds tighter than the comparison, so the remainder is compared
                    // with 2500. For Max 31200, 1200 is below 2500, so the remainder is absorbed
                    // by the existing blocks.
                    if (RestCount > 0 && RestTeiler < Begrenzung >> 2)
                    {
                        // Ein kleiner Rest wird auf die vorhandenen Datenblöcke verteilt,
                        // statt dafür einen eigenen SQL-Aufruf zu benötigen.
                        lko.stepBestellungArtikelPositionenID = Begrenzung + (int)Math.Ceiling((RestTeiler * 1.0) / RestCount);
                        if (lko.stepBestellungArtikelPositionenID * RestCount < Max)
                        {
                            // Reicht die Schrittweite nicht bis zur höchsten ID, wird die Standardschrittweite verwendet.
                            lko.stepBestellungArtikelPositionenID = Begrenzung;
                        }
                    }
                    else
                    {
                        // A remainder of 2500 or more, or fewer than 10000 IDs, gets its own
                        // block. Max 35000 gives 4 blocks of 10000; Max 0 gives 1 block.
                        RestCount++;
                        lko.stepBestellungArtikelPositionenID = Begrenzung;
                    }
                    // Both the step and the bound are stored on the engine before
                    // GetBestelltVerfügtAbweichnungen reads them.
                    lko.maxBestellungArtikelPositionenID = Max;

                    //20 feste Schritte plus 4 Schritte je weiterem Datenblock.
                    RestCount--;
                    RestCount *= 4;

                    // Value is reset because the window is shared and may still show the bar
                    // position of an earlier run.
                    wawi.progressBar1.Value = 0;
                    wawi.progressBar1.Maximum = 20 + RestCount;
                    wawi.Show(this);
                    // Lets the newly shown window paint before the long synchronous analysis
                    // blocks the UI thread.
                    Application.DoEvents();

                    // During this call, progress is reported through the static PerformStep, which
                    // advances the bar only while the window is visible.
                    Result = lko.GetBestelltVerfügtAbweichnungen();
                }
                else
                {
                    if (wawi != null)
                        wawi.Hide();
                    MessageBox.Show(this, Sprachtools.Translate(
                                "Sie besitzen keine Berechtigung zum Erstellen von temporären Tabellen.\r\nBitte wenden sie sich an ihnen Administrator."),
                                Sprachtools.S_Fehler,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // An empty array instead of null lets BestellListeFüllen and the counting in
                // Neuladen iterate without a null case.
                if (Result != null)
                    this.Bestellungen = Result;
                else
                    this.Bestellungen = new Lagerkonsistenz.BestelltVerfügtAbweichnung[0];
            }
            finally
            {
                // Hidden, not disposed, so the next analysis can reuse the same window.
                if (wawi != null)
                    wawi.Hide();

                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Füllt die Liste der Lagermengen mit den gefundenen Daten.
        /// </summary>
        /// <param name='Result'>Enthält die gefundenen Daten.</param>
        private void ListviewFüllen(List<LagerInkonsistenzAnzeigeObjekt> Result)
        {
            // Rows from a previous run are removed first. A null result leaves the list empty.
            this.lvAnalyse.Items.Clear();

            if (Result != null)
            {
                // The list is sized to the result count and added in one AddRange call instead of
                // adding rows one at a time.
                List<ListViewItem> lviList = new List<ListViewItem>(Result.Count);
                foreach (LagerInkonsistenzAnzeigeObjekt lio in Result)
                {
                    //Set Arraysize to the columns count.
                    ListViewItem lvi = new ListViewItem(new string[lvAnalyse.Columns.Count]);
                    //Fill the subitems with the values found.
                    lvi.SubItems[chArtikelNummer.Index].Text = lio.ArtikelNummer;
                    // Cells are located through each column header's Index, so the mapping does
                    // not depend on the designer's column order.
                    lvi.SubItems[chArtikelBezeichnung.Index].Text = lio.ArtikelBezeichnung;
                    // Quantities use the "n4" format, which gives four decimals with group
                    // separators in the current culture.
                    lvi.SubItems[chWerteLEO.Index].Text = lio.MengeLEO.ToString("n4");
                    lvi.SubItems[chLVDaten.Index].Text = lio.MengeLV.ToString("n4");
                    lvi.SubItems[chEinlagerungen.Index].Text = lio.Einlagerungen.ToString("n4");
                    lvi.SubItems[chAuslagerungen.Index].Text = lio.Auslagerungen.ToString("n4");
                    lvi.SubItems[chLagerbewegungsSaldo.Index].Text = lio.MengeLBW.ToString("n4");
                    lvi.SubItems[chArtikelMenge.Index].Text = lio.MengeArtikel.ToString("n4");
                    lvi.SubItems[chVariantenID.Index].Text = lio.VariantenID.ToString();
                    // The key column shows which of the four quantities disagrees with the others,
                    // as computed by GetRepairKey.
                    lvi.SubItems[chKey1.Index].Text = GetRepairKey(lio);
                    //Add object to tag for later use i.e Doubleclich etc.
                    lvi.Tag = lio;
                    //Add the filled ListViewItem to the List.
                    lviList.Add(lvi);
                }
                //Add the Items into the ListView.
                this.lvAnalyse.Items.AddRange(lviList.ToArray());

                //Space the columns.
                this.lvAnalyse.SortBy();
            }
        }


        /// <summary>
        /// Renders the ordered/allocated deviations into lvVerfuegtBestellt. The fixed subitem
        /// indices 0 to 17 follow the designer's column order (number, name, then target/actual
        /// pairs for ordered, allocated, the two Leih columns, purchase returns, sales returns,
        /// reserved, in production, then storage place and key), so reordering those columns in the
        /// designer shifts these cells.
        /// </summary>
        private void BestellListeFüllen(Lagerkonsistenz.BestelltVerfügtAbweichnung[] Result)
        {

            this.lvVerfuegtBestellt.Items.Clear();

            if (Result != null)
            {
                // Cyan marks a target/actual pair that differs, and blue text marks rows whose key
                // is "LP".
                Color Inkonsistenz = Color.Cyan;
                Color LeergutArtikel = Color.Blue;
                List<ListViewItem> lviList = new List<ListViewItem>();
                foreach (Lagerkonsistenz.BestelltVerfügtAbweichnung lio in Result)
                {
                    //Set Arraysize to the columns count.
                    ListViewItem lvi = new ListViewItem(new string[lvVerfuegtBestellt.Columns.Count]);
                    // Needed so that the per-cell ForeColor and BackColor below take effect
                    // instead of the row style.
                    lvi.UseItemStyleForSubItems = false; //Falls es Leergutartikel gibt, dann Zeile blau einfärben.
                    //Fill the subitems with the values found.
                    lvi.SubItems[0].Text = lio.Artikelnummer;
                    lvi.SubItems[1].Text = lio.Bezeichnung;
                    lvi.SubItems[chBestelltSoll.Index].Text = lio.BestelltSoll.ToString("n4");
                    lvi.SubItems[chBestelltIst.Index].Text = lio.BestelltIst.ToString("n4");
                    lvi.SubItems[chVerfügtSoll.Index].Text = lio.VerfügtSoll.ToString("n4");
                    lvi.SubItems[chVerfügtIst.Index].Text = lio.VerfügtIst.ToString("n4");
                    lvi.SubItems[chLeihSoll1.Index].Text = lio.LeihSoll1.ToString("n4");
                    lvi.SubItems[chLeihSoll2.Index].Text = lio.LeihSoll2.ToString("n4");
                    lvi.SubItems[chRetoureEKIst.Index].Text = lio.RetoureEKIst.ToString("n4");
                    lvi.SubItems[chRetoureEKSoll.Index].Text = lio.RetoureEKSoll.ToString("n4");
                    lvi.SubItems[chRetoureVKIst.Index].Text = lio.RetoureVKIst.ToString("n4");
                    lvi.SubItems[chRetoureVKSoll.Index].Text = lio.RetoureVKSoll.ToString("n4");
                    lvi.SubItems[chReserviertIst.Index].Text = lio.ReserviertIst.ToString("n4");
                    lvi.SubItems[chReserviertSoll.Index].Text = lio.ReserviertSoll.ToString("n4");
                    lvi.SubItems[chInProduktionIst.Index].Text = lio.InProduktionIst.ToString("n4");
                    lvi.SubItems[chInProduktionSoll.Index].Text = lio.InProduktionSoll.ToString("n4");
                    // The storage place is resolved by its ID; when no place is found, "---" is
                    // shown.
                    LagerPlatz lp = LagerManager.GetLagerPlatzEx(lio.LagerplatzID);
                    lvi.SubItems[16].Text = lp == null ? "---" : lp.FullName;
                    lvi.SubItems[17].Text = lio.Key;
                    if(lio.Key == "LP")
                    {
                        // Colours subitems 0 to 8, which runs from the article number through the
                        // RetoureEK Soll column.
                        for(int i = 0; i < 9; i++)
                        {
                            lvi.SubItems[i].ForeColor = LeergutArtikel;
                        }
                    }
                    // Each pair is compared exactly, and only the two cells of a differing pair
                    // are highlighted; for example, BestelltSoll 5 and BestelltIst 4 colour cells
                    // 2 and 3.
                    if (lio.BestelltSoll != lio.BestelltIst) // nur Bestellt
                    {
                        lvi.SubItems[2].BackColor = Inkonsistenz;
                        lvi.SubItems[3].BackColor = Inkonsistenz;
                    }
                    if (lio.VerfügtSoll != lio.VerfügtIst) // nur Verfügt
                    {
                        lvi.SubItems[4].BackColor = Inkonsistenz;
                        lvi.SubItems[5].BackColor = Inkonsistenz;
                    }
                    if (lio.RetoureEKSoll != lio.RetoureEKIst) // nur RetoureEK
                    {
                        lvi.SubItems[8].BackColor = Inkonsistenz;
                        lvi.SubItems[9].BackColor = Inkonsistenz;
                    }
                    if (lio.RetoureVKSoll != lio.RetoureVKIst) // nur RetoureVK
                    {
                        lvi.SubItems[10].BackColor = Inkonsistenz;
                        lvi.SubItems[11].BackColor = Inkonsistenz;
                    }
                    if (lio.ReserviertSoll != lio.ReserviertIst) // nur reserviert
                    {
                        lvi.SubItems[12].BackColor = Inkonsistenz;
                        lvi.SubItems[13].BackColor = Inkonsistenz;
                    }
                    if (lio.InProduktionSoll != lio.InProduktionIst) // nur in Produktion
                    {
                        lvi.SubItems[14].BackColor = Inkonsistenz;
                        lvi.SubItems[15].BackColor = Inkonsistenz;
                    }
                    //Add object to tag for later use i.e Doubleclich etc.
                    lvi.Tag = lio;
                    //Add the filled ListViewItem to the List.
                    lviList.Add(lvi);
                }
                //Add the Items into the ListView.
                this.lvVerfuegtBestellt.Items.AddRange(lviList.ToArray());

                //Space the columns.
                this.lvVerfuegtBestellt.SortBy();
            }
        }

        /// <summary>
        /// Füllt die Liste der Artikellagermengen mit den gefundenen Daten.
        /// </summary>
        /// <param name='Result'>Enthält die gefundenen Daten.</param>
        private void ArtikelListviewFüllen(Lagerkonsistenz.ArtikelLagerwerteAbweichnung[] Result)
        {
            // Same pattern as ListviewFüllen for the article stock value deviations, with target
            // values in the "3" columns and actual values in the "4" columns.
            this.lvArtikellagerwerte.Items.Clear();

            if (Result != null)
            {
                List<ListViewItem> lviList = new List<ListViewItem>();
                foreach (Lagerkonsistenz.ArtikelLagerwerteAbweichnung lio in Result)
                {
                    //Set Arraysize to the columns count.
                    ListViewItem lvi = new ListViewItem(new string[lvArtikellagerwerte.Columns.Count]);
                    //Fill the subitems with the values found.
                    lvi.SubItems[chArtikelnummer3.Index].Text = lio.Artikelnummer;
                    // This index is taken from the analysis list's header, which sits at position
                    // 1 there, the same position as the name column here.
                    lvi.SubItems[chArtikelBezeichnung.Index].Text = lio.ArtikelBezeichnung;
                    lvi.SubItems[chBestellt3.Index].Text = lio.Bestellt.ToString("n4");
                    lvi.SubItems[chBestand3.Index].Text = lio.Bestand.ToString("n4");
                    lvi.SubItems[chVerfügt3.Index].Text = lio.Verfügt.ToString("n4");
                    lvi.SubItems[chBestellt4.Index].Text = lio.Bestellt2.ToString("n4");
                    lvi.SubItems[chBestand4.Index].Text = lio.Bestand2.ToString("n4");
                    lvi.SubItems[chVerfügt4.Index].Text = lio.Verfügt2.ToString("n4");

                    //Add object to tag for later use i.e Doubleclich etc.
                    lvi.Tag = lio;
                    //Add the filled ListViewItem to the List.
                    lviList.Add(lvi);
                }
                //Add the Items into the ListView.
                this.lvArtikellagerwerte.Items.AddRange(lviList.ToArray());

                //Space the columns.
                this.lvArtikellagerwerte.SortBy();
            }
        }

        /// <summary>
        /// Diese Methode ermittelt den Reparatur-Schlüssel zu einem LagerInkonsistenzAnzeigeobjekt.
        /// Je nach Quantitäten wird ein Siglum vergeben, das die Reparatur anweisen wird.
        /// </summary>
        private string GetRepairKey(LagerInkonsistenzAnzeigeObjekt BO)
        {
            // Returns the source that disagrees with the other three, or LK_X when no such single
            // source can be named. Example: LEO 5, LV 5, article 3, movements 5 gives LK_ART.
            if (BO.MengeLEO == BO.MengeLV)
            {
                // When storage objects, variant and article quantity agree, LK_LB is returned
                // whatever the movement balance is; this also covers the case where all four
                // agree.
                if (BO.MengeLEO == BO.MengeArtikel)
                {
                    return Lagerkonsistenz.LK_LB;
                }
                else if (BO.MengeLEO == BO.MengeLBW)
                {
                    return Lagerkonsistenz.LK_ART;
                }
            }
            else if (BO.MengeArtikel == BO.MengeLBW)
            {
                if (BO.MengeArtikel == BO.MengeLEO)
                {
                    return Lagerkonsistenz.LK_LV;
                }
                else if (BO.MengeArtikel == BO.MengeLV)
                {
                    return Lagerkonsistenz.LK_LEO;
                }
            }

            // Reached when two or more quantities disagree in a way the branches above do not
            // cover, for example LEO 5, LV 5, article 3, movements 4.
            return Lagerkonsistenz.LK_X;
        }

        /// <summary>
        /// Hands out one of the three lists filled by StartProgress for the given search location.
        /// Any other value gets a new empty ArrayList.
        /// </summary>
        public IList GetArray(Lagerkonsistenz.SuchOrtImLager Soil)
        {
            if (Soil == Lagerkonsistenz.SuchOrtImLager.Lagerbewegungen)
            {
                return lbw;
            }
            if (Soil == Lagerkonsistenz.SuchOrtImLager.Lagereinzelobjekt)
            {
                return leo;
            }
            if (Soil == Lagerkonsistenz.SuchOrtImLager.Lagervariante)
            {
                return lv;
            }
            return new ArrayList();
        }

        /// <summary>
        /// Detail forms are closed first because LagerKonsistenzForm_FormClosing cancels the close
        /// while any DetailsLagerkonsistenzForm is still open.
        /// </summary>
        public void LagerKonsistenzSchließen()
        {
            foreach (ZephirBaseForm2 zbf in this.MdiParent.MdiChildren)
            {
                if (zbf is DetailsLagerkonsistenzForm)
                {
                    ((DetailsLagerkonsistenzForm)zbf).Close();
                }
            }
            this.Close();
        }

        /// <summary>
        /// Open detail forms are closed before reloading so that none of them keeps result objects
        /// from the run that is about to be replaced.
        /// </summary>
        public void NeuLaden()
        {
            foreach (Form frm in this.MdiParent.MdiChildren)
            {
                if (frm is DetailsLagerkonsistenzForm)
                {
                    ((DetailsLagerkonsistenzForm)frm).Close();
                }
            }

            Neuladen();
        }

        protected override void Neuladen()
        {
            // All three lists are cleared before the search, so a cancelled or denied run does not
            // leave old rows on screen.
            this.lvAnalyse.Items.Clear();
            this.lvArtikellagerwerte.Items.Clear();
            this.lvVerfuegtBestellt.Items.Clear();

            // Runs the analysis selected by ModusBV. When BeginSearch returns, the matching list
            // has been refilled and the buttons updated.
            BeginSearch(ModusBV);

            // The summary is skipped only when a progress dialog exists and was aborted. The
            // ordered/allocated path creates no dialog, so with no earlier stock run ipd is still
            // null and the summary is always shown.
            if (lko.ipd == null || (lko.ipd != null && !lko.ipd.Aborted))
            {
                int Count;
                string Msg;
                if (ModusBV)
                {
                    // Ein Artikel kann mehrfach in der Liste stehen,
                    // daher werden die Artikel nur einmal gezählt.
                    List<int> list = new List<int>();
                    // Each row's Tag holds the BestelltVerfügtAbweichnung set in
                    // BestellListeFüllen. Example: three rows for article IDs 4, 4 and 9 count as
                    // 2.
                    foreach (ListViewItem item in this.lvVerfuegtBestellt.Items)
                    {
                        int ArtikelID = (item.Tag as Lagerkonsistenz.BestelltVerfügtAbweichnung).ArtikelID;
                        if (!list.Contains(ArtikelID))
                            list.Add(ArtikelID);
                    }
                    Count = list.Count;
                    Msg = Sprachtools.Translate("Es wurden:\r   {0} inkonsistente Bestellt/Verfügt " + "Mengen gefunden.", Count);
                }
                else
                {
                    // The stock count adds the rows of both stock lists, and the message states
                    // each part separately.
                    Count = this.lvAnalyse.Items.Count + this.lvArtikellagerwerte.Items.Count;
                    Msg = Sprachtools.Translate(
                        "Es wurden:\r   {0} inkonsistente Lagermengen\r   {1} inkonsistente Artikellagermengen gefunden.",
                        this.lvAnalyse.Items.Count, this.lvArtikellagerwerte.Items.Count);
                }

                // A count of 0 uses the information icon; anything else uses the warning icon.
                MessageBox.Show(this, Msg, Sprachtools.Translate("Inkonsistenzen gefunden"),
                    MessageBoxButtons.OK, Count == 0 ? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            }
            else
            {
                // An aborted stock run may have rendered partial or earlier results in
                // BeginSearch's finally block, so the lists are emptied again here.
                this.lvAnalyse.Items.Clear();
                this.lvArtikellagerwerte.Items.Clear();
                this.lvVerfuegtBestellt.Items.Clear();
            }
        }

        /// <summary>
        /// Öffnet die Detailansicht für die inkonsistenten Datensätze
        /// </summary>
        private void ShowDetails()
        {
            // Only the visible page's list decides which selected rows are passed on; each Tag is
            // cast to that page's result type.
            if (tabControl.SelectedTab == tabPageLagerwerte)
            {
                if (this.lvAnalyse.SelectedItems.Count != 0)
                {
                    List<object> BOs = new List<object>();
                    foreach (ListViewItem lvi in this.lvAnalyse.SelectedItems)
                    {
                        BOs.Add((LagerInkonsistenzAnzeigeObjekt)lvi.Tag);
                    }

                    (ZephirBaseForm4.MainWindow as IDetailLagerkonsistenz).LagerDetails(BOs);
                }
            }
            else if (tabControl.SelectedTab == tabPageArtikellagerwerte)
            {
                if (this.lvArtikellagerwerte.SelectedItems.Count != 0)
                {
                    List<object> BOs = new List<object>();
                    foreach (ListViewItem lvi in this.lvArtikellagerwerte.SelectedItems)
                    {
                        BOs.Add((Lagerkonsistenz.ArtikelLagerwerteAbweichnung)lvi.Tag);
                    }

                    (ZephirBaseForm4.MainWindow as IDetailLagerkonsistenz).LagerDetails(BOs);
                }
            }
            // Runs only when no list has a selection, and then passes every row of all three lists
            // in the order stock analysis, ordered/allocated, article values.
            if (this.lvAnalyse.SelectedItems.Count == 0
                && this.lvArtikellagerwerte.SelectedItems.Count == 0 && this.lvVerfuegtBestellt.SelectedItems.Count == 0)
            {
                List<object> BOs = new List<object>();
                foreach (ListViewItem lvi in this.lvAnalyse.Items)
                {
                    BOs.Add((LagerInkonsistenzAnzeigeObjekt)lvi.Tag);
                }
                foreach (ListViewItem lvi in this.lvVerfuegtBestellt.Items)
                {
                    BOs.Add((Lagerkonsistenz.BestelltVerfügtAbweichnung)lvi.Tag);
                }
                foreach (ListViewItem lvi in this.lvArtikellagerwerte.Items)
                {
                    BOs.Add((Lagerkonsistenz.ArtikelLagerwerteAbweichnung)lvi.Tag);
                }
                (ZephirBaseForm4.MainWindow as IDetailLagerkonsistenz).LagerDetails(BOs);
            }
        }

        /// <summary>
        /// Locks or releases the analysis buttons. On release, Details and Korrigieren are not
        /// simply enabled but recomputed by UpdateButtons.
        /// </summary>
        private void SperreButtons(bool Sperre)
        {
            this.tsRefresh.Enabled = !Sperre;
            this.tsBVAnalyse.Enabled = !Sperre;
            if (Sperre)
            {
                this.tsDetails.Enabled = false;
                this.tsBVReparieren.Enabled = false;
            }
            else
            {
                UpdateButtons();
            }
        }

        protected override void UpdateButtons()
        {
            // Each button needs rows in its own list plus role "40" with the combined Read, Write,
            // Delete and Execute mask.
            this.tsDetails.Enabled = (this.lvAnalyse.Items.Count != 0 &&
                   User.Current.RolePermission("40", RoleAccess.Read | RoleAccess.Write | RoleAccess.Delete | RoleAccess.Execute));

            this.tsBVReparieren.Enabled = (this.lvVerfuegtBestellt.Items.Count != 0 &&
                   User.Current.RolePermission("40", RoleAccess.Read | RoleAccess.Write | RoleAccess.Delete | RoleAccess.Execute));
        }

        /// <summary>
        /// Führt einen Schritt im Progress-Dialog durch.
        /// Voraussetzungen:
        ///  - Der Progressdialog muss angezeigt sein
        /// </summary>
        internal static void PerformStep()
        {
            // Does nothing before the wait window exists or while it is hidden, so it can be
            // called at any time during an analysis.
            if (wawi != null && wawi.Visible)
            {
                wawi.progressBar1.PerformStep();
            }
        }

        private void LagerKonsistenzForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When the MDI parent is closing, the close is always allowed. Otherwise, one open
            // DetailsLagerkonsistenzForm is enough to cancel it.
            if (e.CloseReason != CloseReason.MdiFormClosing)
            {
                bool Found = false;
                //Datenbankkonsistenzprüfung
                foreach (Form form in MdiParent.MdiChildren)
                {
                    if (form is DetailsLagerkonsistenzForm)
                        Found = true;
                }

                if (Found)
                {
                    // The form stays open, and the user is told why, until the detail forms are
                    // closed.
                    e.Cancel = true;
                    MessageBox.Show(this, Sprachtools.Translate("Dieses Formular wird noch verwendet " +
                        "und kann deshalb noch nicht geschlossen werden!!!"), Sprachtools.S_Hinweis, MessageBoxButtons.OK);
                    return;
                }

                e.Cancel = false;
            }
            else
            {
                e.Cancel = false;
            }
        }

        /// <summary>
        /// Behandelt die Klicks auf die Schaltflächen der Werkzeugleiste.
        /// </summary>
        /// <param name='e'>Die Daten des angeklickten Elements.</param>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            // Every branch except the last ends with the buttons released by the
            // SperreButtons(false) call at the end.
            if (e.ClickedItem == tsDetails)
            {
                // Buttons stay locked during the action. SperreButtons(false) at the end
                // re-enables them through UpdateButtons, from the list contents and the rights.
                SperreButtons(true);
                ShowDetails();
            }
            else if (e.ClickedItem == tsBVAnalyse)
            {
                SperreButtons(true);
                // The ordered/allocated page is brought to the front before the analysis so that
                // its results are visible when the summary appears.
                tabControl.SelectedTab = tabPageVerfügtBestellt;
                ModusBV = true;
                // NeuLaden closes any open detail forms and then runs Neuladen with ModusBV set to
                // true.
                NeuLaden();
            }
            else if (e.ClickedItem == tsBVReparieren)
            {
                SperreButtons(true);
                tabControl.SelectedTab = tabPageVerfügtBestellt;
                // Runs the correction flow; afterwards the buttons are released according to the
                // re-analysed list.
                BestelltVerfügtReparieren();
            }
            else
            {
                // ModusBV is reset before the base handler runs, so a reload started from the base
                // handler runs the stock analysis.
                ModusBV = false;
                base.OnToolstripItemClick(e);
                if (e.ClickedItem == tsRefresh)
                    tabControl.SelectedTab = tabPageLagerwerte;
            }
            SperreButtons(false);
        }

        private void BestelltVerfügtReparieren()
        {
            // Correction starts only if both checks pass before the lock is taken.
            if (DetailsLagerkonsistenzForm.CheckThatNoOtherUserIsOn(this) &&
                DetailsLagerkonsistenzForm.CheckThatNoOtherWindowIsOpen(this))
            {
                try
                {
                    // The lock is taken inside the try, so the finally releases it on every path,
                    // including a cancelled confirmation or an exception during correction.
                    DetailsLagerkonsistenzForm.LockMand();

                    //Nach dem Sperren wird ein letztes Mal geprüft.
                    DetailsLagerkonsistenzForm.CheckThatNoOtherWindowIsOpen(this);
                    DetailsLagerkonsistenzForm.CheckThatNoOtherUserIsOn(this);
                    // The default button is Cancel (Button2), so pressing Enter does not start the
                    // correction.
                    DialogResult dr = MessageBox.Show(this,
                        Sprachtools.Translate("Sind Sie sich sicher dass Sie alle inkonsistenten Werte automatisch korrigieren lassen wollen?"),
                        Sprachtools.S_Warnung, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
                    if (dr == DialogResult.OK)
                    {
                        // After correcting, the ordered/allocated analysis runs again. The
                        // Korrigieren button is enabled only if the new list still has rows and
                        // the user has the permission, so an enabled button here means deviations
                        // remain.
                        this.lko.KorrigiereBestelltVerfügtAbweichnungen();

                        BeginSearch(true);
                        if (this.tsBVReparieren.Enabled)
                            ZephirEvents.Notification(Sprachtools.Translate("Es befinden sich immer noch inkonsistente Datensätze im System. Sie sollten einen Administrator kontaktieren"));
                    }
                }
                finally
                {
                    DetailsLagerkonsistenzForm.UnLockMand();
                }
            }
        }

        /// <summary>
        /// Wird vom ProgressDialog gestartet und führt die Lageranalyse durch.
        /// </summary>
        private void StartProgress(object sender, ProgressDialog4StartEvent e)
        {
            // Runs on the progress dialog's thread. Closing the dialog with false lets ShowDialog
            // in BeginSearch return something other than Cancel.
            try
            {
                if (!lko.ipd.Aborted)
                {
                    //Setz die Anzahl der Arbeitsgänge 
                    //Sie wird für die Statusanzeige benötigt.
                    lko.ipd.SetGesamtMinimum(1);
                    // The overall progress covers steps 1 to 5, but only one increment follows
                    // after the comparison.
                    lko.ipd.SetGesamtMaximum(5);
                    lko.ipd.SetGesamtCaption(Sprachtools.Translate("Arbeitsgang"));

                    LagerabweichungenFinden();
                    // The engine's lists are copied after the comparison so that GetArray returns
                    // the data of this run.
                    lbw = lko.LBW;
                    leo = lko.LEO;
                    lv = lko.LV;

                    if (!lko.ipd.Aborted)
                    {
                        //Eine Position weiter.
                        lko.ipd.IncrementGesamt(1);
                    }

                    if (!lko.ipd.Aborted)
                    {
                        // Closing is skipped after an abort, so the dialog's own cancel handling
                        // decides the result.
                        lko.ipd.CloseDialog(false);
                    }
                }
            }
            catch (ApplicationException ae)
            {
                // On failure, the dialog is closed with true before the exception is rethrown, so
                // BeginSearch's ShowDialog returns and its handler can report the error.
                if (!lko.ipd.Aborted) //nur wenn das Fenster noch sichtbar und noch nicht auf abgebrochen steht.
                {
                    lko.ipd.CloseDialog(true);
                }
                throw ae;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Temporary tables are dropped before the components are released, whether disposing
            // is true or false.
            if (lko != null)
                lko.DropTmpTables();
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LagerKonsistenzForm));
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tabPageLagerwerte = new System.Windows.Forms.TabPage();
			this.lvAnalyse = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chArtikelNummer = new System.Windows.Forms.ColumnHeader();
			this.chArtikelBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chEinlagerungen = new System.Windows.Forms.ColumnHeader();
			this.chAuslagerungen = new System.Windows.Forms.ColumnHeader();
			this.chLagerbewegungsSaldo = new System.Windows.Forms.ColumnHeader();
			this.chArtikelMenge = new System.Windows.Forms.ColumnHeader();
			this.chLVDaten = new System.Windows.Forms.ColumnHeader();
			this.chWerteLEO = new System.Windows.Forms.ColumnHeader();
			this.chVariantenID = new System.Windows.Forms.ColumnHeader();
			this.chLager2 = new System.Windows.Forms.ColumnHeader();
			this.chKey1 = new System.Windows.Forms.ColumnHeader();
			this.tabPageVerfügtBestellt = new System.Windows.Forms.TabPage();
			this.lvVerfuegtBestellt = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chArtikelnummer2 = new System.Windows.Forms.ColumnHeader();
			this.chArtikelbezeichnung2 = new System.Windows.Forms.ColumnHeader();
			this.chBestelltSoll = new System.Windows.Forms.ColumnHeader();
			this.chBestelltIst = new System.Windows.Forms.ColumnHeader();
			this.chVerfügtSoll = new System.Windows.Forms.ColumnHeader();
			this.chVerfügtIst = new System.Windows.Forms.ColumnHeader();
			this.chLeihSoll1 = new System.Windows.Forms.ColumnHeader();
			this.chLeihSoll2 = new System.Windows.Forms.ColumnHeader();
			this.chRetoureEKSoll = new System.Windows.Forms.ColumnHeader();
			this.chRetoureEKIst = new System.Windows.Forms.ColumnHeader();
			this.chRetoureVKSoll = new System.Windows.Forms.ColumnHeader();
			this.chRetoureVKIst = new System.Windows.Forms.ColumnHeader();
			this.chReserviertSoll = new System.Windows.Forms.ColumnHeader();
			this.chReserviertIst = new System.Windows.Forms.ColumnHeader();
			this.chInProduktionSoll = new System.Windows.Forms.ColumnHeader();
			this.chInProduktionIst = new System.Windows.Forms.ColumnHeader();
			this.chLager = new System.Windows.Forms.ColumnHeader();
			this.chKey2 = new System.Windows.Forms.ColumnHeader();
			this.tabPageArtikellagerwerte = new System.Windows.Forms.TabPage();
			this.lvArtikellagerwerte = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chArtikelnummer3 = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung3 = new System.Windows.Forms.ColumnHeader();
			this.chBestand3 = new System.Windows.Forms.ColumnHeader();
			this.chBestand4 = new System.Windows.Forms.ColumnHeader();
			this.chBestellt3 = new System.Windows.Forms.ColumnHeader();
			this.chBestellt4 = new System.Windows.Forms.ColumnHeader();
			this.chVerfügt3 = new System.Windows.Forms.ColumnHeader();
			this.chVerfügt4 = new System.Windows.Forms.ColumnHeader();
			this.chProduziert3 = new System.Windows.Forms.ColumnHeader();
			this.chProduziert4 = new System.Windows.Forms.ColumnHeader();
			this.tsDetails = new System.Windows.Forms.ToolStripButton();
			this.tsBVAnalyse = new System.Windows.Forms.ToolStripButton();
			this.tsBVReparieren = new System.Windows.Forms.ToolStripButton();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageLagerwerte.SuspendLayout();
			this.tabPageVerfügtBestellt.SuspendLayout();
			this.tabPageArtikellagerwerte.SuspendLayout();
			this.SuspendLayout();
			//
			// buAbbrechen
			//
			this.buAbbrechen.Location = new System.Drawing.Point(221, 379);
			this.buAbbrechen.Size = new System.Drawing.Size(86, 25);
			//
			// buErweitern
			//
			this.buErweitern.Location = new System.Drawing.Point(317, 379);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			//
			// buOK
			//
			this.buOK.Location = new System.Drawing.Point(125, 379);
			this.buOK.Size = new System.Drawing.Size(86, 25);
			//
			// tabControl1
			//
			this.tabControl1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right);
			this.tabControl1.ControlGuid = new System.Guid("5779f05c-8020-4ba1-bd4a-ecfbf0729bbe");
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Location = new System.Drawing.Point(0, 50);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(1008, 429);
			this.tabControl1.TabIndex = 0;
			//
			// tabPage1
			//
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 24);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(1000, 401);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Konsistenzprüfung";
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.tabControl);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(1000, 401);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			//
			// tabControl
			//
			this.tabControl.ControlGuid = new System.Guid("2f939ec2-7f4d-4903-a72b-dd0efee3de8c");
			this.tabControl.Controls.Add(this.tabPageLagerwerte);
			this.tabControl.Controls.Add(this.tabPageVerfügtBestellt);
			this.tabControl.Controls.Add(this.tabPageArtikellagerwerte);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(3, 17);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(994, 381);
			this.tabControl.TabIndex = 1;
			//
			// tabPageLagerwerte
			//
			this.tabPageLagerwerte.Controls.Add(this.lvAnalyse);
			this.tabPageLagerwerte.Location = new System.Drawing.Point(4, 24);
			this.tabPageLagerwerte.Name = "tabPageLagerwerte";
			this.tabPageLagerwerte.Size = new System.Drawing.Size(986, 353);
			this.tabPageLagerwerte.TabIndex = 0;
			this.tabPageLagerwerte.Text = "Lagermenge";
			//
			// lvAnalyse
			//
			this.lvAnalyse.AllowColumnReorder = true;
			this.lvAnalyse.BackColor = System.Drawing.SystemColors.Window;
			this.lvAnalyse.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
						this.chArtikelNummer,
						this.chArtikelBezeichnung,
						this.chEinlagerungen,
						this.chAuslagerungen,
						this.chLagerbewegungsSaldo,
						this.chArtikelMenge,
						this.chLVDaten,
						this.chWerteLEO,
						this.chVariantenID,
						this.chLager2,
						this.chKey1});
			this.lvAnalyse.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAnalyse.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvAnalyse.FullRowSelect = true;
			this.lvAnalyse.GridLines = true;
			this.lvAnalyse.HideSelection = false;
			this.lvAnalyse.Location = new System.Drawing.Point(0, 0);
			this.lvAnalyse.MultiSelect = true;
			this.lvAnalyse.Name = "lvAnalyse";
			this.lvAnalyse.Protected = false;
			this.lvAnalyse.Size = new System.Drawing.Size(986, 353);
			this.lvAnalyse.TabIndex = 0;
			this.lvAnalyse.UseCompatibleStateImageBehavior = false;
			this.lvAnalyse.View = System.Windows.Forms.View.Details;
			//
			// chArtikelNummer
			//
			this.chArtikelNummer.Text = "Artikelnummer";
			this.chArtikelNummer.Width = 128;
			//
			// chArtikelBezeichnung
			//
			this.chArtikelBezeichnung.Text = "Artikelbezeichnung";
			this.chArtikelBezeichnung.Width = 270;
			//
			// chEinlagerungen
			//
			this.chEinlagerungen.Text = "Lagerzugänge";
			this.chEinlagerungen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEinlagerungen.Width = 95;
			//
			// chAuslagerungen
			//
			this.chAuslagerungen.Text = "Lagerabgänge";
			this.chAuslagerungen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chAuslagerungen.Width = 104;
			//
			// chLagerbewegungsSaldo
			//
			this.chLagerbewegungsSaldo.Text = "Menge laut Lagerbewegung";
			this.chLagerbewegungsSaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chLagerbewegungsSaldo.Width = 156;
			//
			// chArtikelMenge
			//
			this.chArtikelMenge.Text = "Menge laut Artikel";
			this.chArtikelMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// chLVDaten
			//
			this.chLVDaten.Text = "Menge laut Lager";
			this.chLVDaten.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chLVDaten.Width = 124;
			//
			// chWerteLEO
			//
			this.chWerteLEO.Text = "Menge laut Lagerobjekte";
			this.chWerteLEO.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chWerteLEO.Width = 146;
			//
			// chVariantenID
			//
			this.chVariantenID.Text = "Ident-Nr.";
			this.chVariantenID.Width = 110;
			//
			// chLager2
			//
			this.chLager2.DisplayIndex = 10;
			this.chLager2.Text = "Lager";
			//
			// chKey1
			//
			this.chKey1.DisplayIndex = 9;
			this.chKey1.Text = "Schlüssel";
			this.chKey1.Width = 67;
			//
			// tabPageVerfügtBestellt
			//
			this.tabPageVerfügtBestellt.Controls.Add(this.lvVerfuegtBestellt);
			this.tabPageVerfügtBestellt.Location = new System.Drawing.Point(4, 22);
			this.tabPageVerfügtBestellt.Name = "tabPageVerfügtBestellt";
			this.tabPageVerfügtBestellt.Size = new System.Drawing.Size(986, 355);
			this.tabPageVerfügtBestellt.TabIndex = 1;
			this.tabPageVerfügtBestellt.Text = "Bestellt / Verfügt";
			//
			// lvVerfuegtBestellt
			//
			this.lvVerfuegtBestellt.AllowColumnReorder = true;
			this.lvVerfuegtBestellt.BackColor = System.Drawing.SystemColors.Window;
			this.lvVerfuegtBestellt.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
						this.chArtikelnummer2,
						this.chArtikelbezeichnung2,
						this.chBestelltSoll,
						this.chBestelltIst,
						this.chVerfügtSoll,
						this.chVerfügtIst,
						this.chLeihSoll1,
						this.chLeihSoll2,
						this.chRetoureEKSoll,
						this.chRetoureEKIst,
						this.chRetoureVKSoll,
						this.chRetoureVKIst,
						this.chReserviertSoll,
						this.chReserviertIst,
						this.chInProduktionSoll,
						this.chInProduktionIst,
						this.chLager,
						this.chKey2});
			this.lvVerfuegtBestellt.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvVerfuegtBestellt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvVerfuegtBestellt.FullRowSelect = true;
			this.lvVerfuegtBestellt.GridLines = true;
			this.lvVerfuegtBestellt.HideSelection = false;
			this.lvVerfuegtBestellt.Location = new System.Drawing.Point(0, 0);
			this.lvVerfuegtBestellt.Name = "lvVerfuegtBestellt";
			this.lvVerfuegtBestellt.Protected = false;
			this.lvVerfuegtBestellt.Size = new System.Drawing.Size(986, 355);
			this.lvVerfuegtBestellt.TabIndex = 0;
			this.lvVerfuegtBestellt.UseCompatibleStateImageBehavior = false;
			this.lvVerfuegtBestellt.View = System.Windows.Forms.View.Details;
			//
			// chArtikelnummer2
			//
			this.chArtikelnummer2.Text = "Artikelnummer";
			this.chArtikelnummer2.Width = 128;
			//
			// chArtikelbezeichnung2
			//
			this.chArtikelbezeichnung2.Text = "Artikelbezeichnung";
			this.chArtikelbezeichnung2.Width = 130;
			//
			// chBestelltSoll
			//
			this.chBestelltSoll.Text = "Bestellt Soll";
			this.chBestelltSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBestelltSoll.Width = 102;
			//
			// chBestelltIst
			//
			this.chBestelltIst.Text = "Bestellt Ist";
			this.chBestelltIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBestelltIst.Width = 95;
			//
			// chVerfügtSoll
			//
			this.chVerfügtSoll.Text = "Verfügt Soll";
			this.chVerfügtSoll.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVerfügtSoll.Width = 99;
			//
			// chVerfügtIst
			//
			this.chVerfügtIst.Text = "Verfügt Ist";
			this.chVerfügtIst.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVerfügtIst.Width = 91;
			//
			// chLeihSoll1
			//
			this.chLeihSoll1.Text = "LeihSoll1";
			this.chLeihSoll1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chLeihSoll1.Width = 30;
			//
			// chLeihSoll2
			//
			this.chLeihSoll2.Text = "LeihSoll2";
			this.chLeihSoll2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chLeihSoll2.Width = 30;
			//
			// chRetoureEKSoll
			//
			this.chRetoureEKSoll.Text = "RetoureEK Soll";
			//
			// chRetoureEKIst
			//
			this.chRetoureEKIst.Text = "RetoureEK Ist";
			//
			// chRetoureVKSoll
			//
			this.chRetoureVKSoll.Text = "RetoureVK Soll";
			//
			// chRetoureVKIst
			//
			this.chRetoureVKIst.Text = "RetoureVK Ist";
			//
			// chReserviertSoll
			//
			this.chReserviertSoll.Text = "Reserviert Soll";
			//
			// chReserviertIst
			//
			this.chReserviertIst.Text = "Reserviert Ist";
			//
			// chInProduktionSoll
			//
			this.chInProduktionSoll.Text = "InProduktion Soll";
			//
			// chInProduktionIst
			//
			this.chInProduktionIst.Text = "InProduktion Ist";
			//
			// chLager
			//
			this.chLager.Text = "Lager";
			//
			// chKey2
			//
			this.chKey2.Text = "Schlüssel";
			this.chKey2.Width = 67;
			//
			// tabPageArtikellagerwerte
			//
			this.tabPageArtikellagerwerte.Controls.Add(this.lvArtikellagerwerte);
			this.tabPageArtikellagerwerte.Location = new System.Drawing.Point(4, 22);
			this.tabPageArtikellagerwerte.Name = "tabPageArtikellagerwerte";
			this.tabPageArtikellagerwerte.Size = new System.Drawing.Size(986, 355);
			this.tabPageArtikellagerwerte.TabIndex = 2;
			this.tabPageArtikellagerwerte.Text = "Artikellagermenge";
			//
			// lvArtikellagerwerte
			//
			this.lvArtikellagerwerte.AllowColumnReorder = true;
			this.lvArtikellagerwerte.BackColor = System.Drawing.SystemColors.Window;
			this.lvArtikellagerwerte.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
						this.chArtikelnummer3,
						this.chBezeichnung3,
						this.chBestand3,
						this.chBestand4,
						this.chBestellt3,
						this.chBestellt4,
						this.chVerfügt3,
						this.chVerfügt4,
						this.chProduziert3,
						this.chProduziert4});
			this.lvArtikellagerwerte.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvArtikellagerwerte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvArtikellagerwerte.FullRowSelect = true;
			this.lvArtikellagerwerte.GridLines = true;
			this.lvArtikellagerwerte.HideSelection = false;
			this.lvArtikellagerwerte.Location = new System.Drawing.Point(0, 0);
			this.lvArtikellagerwerte.Name = "lvArtikellagerwerte";
			this.lvArtikellagerwerte.Protected = false;
			this.lvArtikellagerwerte.Size = new System.Drawing.Size(986, 355);
			this.lvArtikellagerwerte.TabIndex = 1;
			this.lvArtikellagerwerte.UseCompatibleStateImageBehavior = false;
			this.lvArtikellagerwerte.View = System.Windows.Forms.View.Details;
			//
			// chArtikelnummer3
			//
			this.chArtikelnummer3.Text = "Artikelnummer";
			this.chArtikelnummer3.Width = 128;
			//
			// chBezeichnung3
			//
			this.chBezeichnung3.Text = "Artikelbezeichnung";
			this.chBezeichnung3.Width = 270;
			//
			// chBestand3
			//
			this.chBestand3.Text = "Bestand Soll";
			this.chBestand3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBestand3.Width = 81;
			//
			// chBestand4
			//
			this.chBestand4.Text = "Bestand Ist";
			this.chBestand4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBestand4.Width = 75;
			//
			// chBestellt3
			//
			this.chBestellt3.Text = "Bestellt Soll";
			this.chBestellt3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBestellt3.Width = 76;
			//
			// chBestellt4
			//
			this.chBestellt4.Text = "Bestellt Ist";
			this.chBestellt4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chBestellt4.Width = 70;
			//
			// chVerfügt3
			//
			this.chVerfügt3.Text = "Verfügt Soll";
			this.chVerfügt3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVerfügt3.Width = 72;
			//
			// chVerfügt4
			//
			this.chVerfügt4.Text = "Verfügt Ist";
			this.chVerfügt4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVerfügt4.Width = 73;
			//
			// chProduziert3
			//
			this.chProduziert3.Text = "Produziert Soll";
			this.chProduziert3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chProduziert3.Width = 83;
			//
			// chProduziert4
			//
			this.chProduziert4.Text = "Produziert Ist";
			this.chProduziert4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chProduziert4.Width = 90;
			//
			// tsDetails
			//
			this.tsDetails.AutoSize = false;
			this.tsDetails.Image = ((System.Drawing.Image)(resources.GetObject("tsDetails.Image")));
			this.tsDetails.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsDetails.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsDetails.Name = "tsDetails";
			this.tsDetails.Size = new System.Drawing.Size(70, 36);
			this.tsDetails.Text = "Details";
			this.tsDetails.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsDetails.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsDetails.ToolTipText = "Zeigt Details zu Reparatur an";
			//
			// tsBVAnalyse
			//
			this.tsBVAnalyse.AutoSize = false;
			this.tsBVAnalyse.Image = ((System.Drawing.Image)(resources.GetObject("tsBVAnalyse.Image")));
			this.tsBVAnalyse.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsBVAnalyse.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsBVAnalyse.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBVAnalyse.Name = "tsBVAnalyse";
			this.tsBVAnalyse.Size = new System.Drawing.Size(70, 36);
			this.tsBVAnalyse.Text = "Planung";
			this.tsBVAnalyse.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsBVAnalyse.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsBVAnalyse.ToolTipText = "Analysiert alle offenen Hauptbelege (Bestellt-/Verfügt-Analyse)";
			//
			// tsBVReparieren
			//
			this.tsBVReparieren.AutoSize = false;
			this.tsBVReparieren.Image = ((System.Drawing.Image)(resources.GetObject("tsBVReparieren.Image")));
			this.tsBVReparieren.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.tsBVReparieren.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsBVReparieren.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsBVReparieren.Name = "tsBVReparieren";
			this.tsBVReparieren.Size = new System.Drawing.Size(70, 36);
			this.tsBVReparieren.Text = "Korrigieren";
			this.tsBVReparieren.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.tsBVReparieren.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.tsBVReparieren.ToolTipText = "Repariert alle Bestellt-/Verfügt-Inkonsistenzen";
			//
			// LagerKonsistenzForm
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(1008, 479);
			this.Controls.Add(this.tabControl1);
			this.MinimumSize = new System.Drawing.Size(400, 300);
			this.Name = "LagerKonsistenzForm";
			this.Text = "Datenbankkonsistenz prüfen";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LagerKonsistenzForm_FormClosing);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPageLagerwerte.ResumeLayout(false);
			this.tabPageVerfügtBestellt.ResumeLayout(false);
			this.tabPageArtikellagerwerte.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

        /// <summary>
        /// The form edits no single record, so the base class gets no Datensatz.
        /// </summary>
        protected override DatabaseLibrary.Base.IDatensatz Datensatz
        {
            get { return null; }
        }
    }
}
