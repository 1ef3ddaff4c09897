/*
 * Sets up and drives the work-step (Arbeitsgang) form: one Initialize overload prepares it for
 * external-service work steps and the other for the general list. Both overloads build the
 * controls, stop early when no user is logged in, configure the search panel and input limits, and
 * finish with an empty mask in which nothing can be edited. The remaining methods act on the
 * shared field arbeitsgang. They copy, delete or reset the current record, load the mask under the
 * isLoading flag, and write history entries. History logging compares the tmp* snapshot fields
 * with the current record and then refreshes the snapshot.
 */
#pragma warning disable IDE1006 // Benennungsstile

using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using WaWi.Artikel;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Enumerations;
using PPS.Planung.Technologien.Logging;
using PPS.Ressourcen.Werkzeug;
using static WindowsControlLibrary.Globalization.Sprachtools;
using static WindowsControlLibrary.Misc.ZephirEvents;

namespace PPS.Planung.Arbeitsgänge
{
    public partial class ArbeitsgangFormular : ZephirBaseForm3
    {
        /// <summary>
        /// Initialisiert den Dialog für Fremdleistungsarbeitsgänge.
        /// </summary>
        /// <param name="Arbeitsgänge">Eine ggf. vorhandene Auswahl, die der Anwender getroffen hat.</param> 
        private void Initialize(bool Suche, string Nummer, List<Arbeitsgang> Arbeitsgänge, bool MultiSelect, bool Fremdarbeitsgänge)
        {
            // Stored first because InitZephirBaseClass receives this field further down.
            suche = Suche;

            // Cached here because later lines read user.Mandant and user.Datenbankverbindung
            // through this field rather than through User.Current.
            user = User.Current;

            editiermodus = false;

            // The form starts without a loaded record, so MaskenLaden and the button logic see the
            // empty state.
            arbeitsgang = null;
            // Must run before any control is touched, and InitializeSchriftartRTB depends on the
            // controls it creates.
            InitializeComponent();
            InitializeSchriftartRTB();

            // These sizes are set before the user check, so they also apply to a form that returns
            // early.
            checkEigen.Size = new Size(160, 28);
            checkFremd.Size = new Size(168, 28);

            // Without a logged-in user, the rest is skipped and the controls stay as designed; the
            // next lines would dereference user.Mandant.
            if (User.Current is null)
            {
                return;
            }

            ucFremdleistungArtikel.AllowEmpty = false;

            ucWerkbereich.StrukturTyp = WindowsControlLibrary.Strukturen.StrukturTyp.Werkbereich;
            // This overload lets the plant area stay unselected; the general overload sets
            // AllowNullSelect to false.
            ucWerkbereich.AllowNullSelect = true;

            // The currency label uses WKZ and falls back to Kurzbez when WKZ is empty.
            lbfixeKostenPro.Text = Translate("{0} pro Durchführung des Arbeitsganges", user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
            cobDurchführungen.Items.Clear();
            // The blank first entry lets the user pick no execution type.
            cobDurchführungen.Items.Add("");
            cobDurchführungen.Items.AddRange(DurchführungenArt.GetValues());

            // This call receives the search panel, the tab control and the search flag; the user
            // check is repeated after it.
            InitZephirBaseClass(ucSuchPanel, tabControl, suche, null);
            if (User.Current is null)
            {
                return;
            }

            // The array is sized to the column count and filled through each header's Index, so
            // the designer's column order does not matter; columns not listed keep the enum's
            // default value.
            var tmp = new ZephirColumnTypes[lvTechnologien.Columns.Count];
            tmp[chTechNr.Index] = ZephirColumnTypes.Nummer;
            tmp[chTechBez.Index] = ZephirColumnTypes.Nummer;
            tmp[chPosition.Index] = ZephirColumnTypes.Integer;
            tmp[chPfad.Index] = ZephirColumnTypes.Nummer;
            lvTechnologien.SetColumnTypes(tmp);
            // The technology list reads its sort column through the user's connection with the
            // extra flag false, while the other lists use dbConn.
            lvTechnologien.Load_CustomSortColumn(user.Datenbankverbindung, false);

            ucSuchPanel.ActiveListView.Load_CustomSortColumn(dbConn);
            lvBaugruppen.Load_CustomSortColumn(dbConn);
            lvMaterial.Load_CustomSortColumn(dbConn);
            ucRessourcen.Load_CustomSortColumn(dbConn);

            tsKopieren.Visible = true;

            // Search options are set before VorauswahlSetzen and the start search, so both run
            // with these settings.
            ucSuchPanel.AutomatischeSuche = automatischeSuche;
            ucSuchPanel.SucheBeimStart = sucheBeimStart;
            ucSuchPanel.VorauswahlSetzen(Nummer);

            Text = Translate("Fremdleistungsarbeitsgänge");
            // Called in place of the SucheBeginnenBeimStart used by the general overload.
            ucSuchPanel.SucheBeginnenBeimStartMitFremdleistungsarbeitsgängen();

            ucSuchPanel.SuchfeldFokussieren();
            ucSuchPanel.MultiSelect = MultiSelect;
            // Selection and activation in the result list are routed to this form's handlers.
            ucSuchPanel.ActiveListView.SelectedIndexChanged += ArbeitsgangListView_SelectedIndexChanged;
            ucSuchPanel.ActiveListView.ItemActivate += ArbeitsgangListView_ItemActivate;
            ucBearbeitungsmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            beschreibungRTFBox.Validating += beschreibungRTFBox_Validating;
            tbFixeKosten.MinValue = 0;
            // The format string joins "n" with the configured decimal places; 2 places gives "n2",
            // a number with group separators and two decimals.
            tbFixeKosten.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;

            // ToolStripItemCollection.Insert throws ArgumentOutOfRangeException if the toolbar
            // holds fewer than seven items at this point.
            toolStripBase.Items.Insert(7, tsSync);

            tsÄnderungen.Visible = true;

            // The first clearing and the edit-mode reset happen before ChangedHandlerInstallieren.
            // The later LeereMaskeLaden() also resets ucRessourcen through Init(null).
            LeereMaskeLaden(tabControl);
            UpdateButtons();
            Editiermodus(false);
            ucDurchlaufzeit.EditMode = false;
            ucAusschuss.EditMode = false;
            ucRessourcen.EditMode = false;
            ChangedHandlerInstallieren(tabControl);
            LeereMaskeLaden();
            UpdateButtons();
            cobEinheitkategorie.Items.AddRange(EinheitKategorie.GetValues());
            // Menge is selected before Sonstige is removed, so the list offers every category
            // except Sonstige with Menge preselected.
            cobEinheitkategorie.SelectedItem = EinheitKategorie.Menge;
            cobEinheitkategorie.Items.Remove(EinheitKategorie.Sonstige);
            // The quantity defaults to 1 of the standard unit for Menge.
            ucBearbeitungsmenge.WertEinheit = new WertEinheit(1M, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge));
            nummerBox.MaxLength = 200;
            bezeichnungBox.MaxLength = 200;
            beschreibungRTFBox.MaxLength = 65535;


            DocPfad dp = new DocPfad(user);
            // The document control is opened on the "Arbeitsgangdokumente" area with its folder
            // tree shown.
            docControl1.Initialize("Arbeitsgangdokumente");
            docControl1.TreeViewVisible = true;
            tabSprachenLangtext.User = User.Current;
            // The history tab is taken out, and the work-step tab becomes the visible one.
            tabControl.TabPages.Remove(tabHistory);
            tabControl.SelectedTab = tabArbeitsgang;
            ucAusschuss.EditMode = false;
            ucRessourcen.EditMode = false;
            ucDurchlaufzeit.EditMode = false;

            lvHalbzeug.Typ = WaWi.Artikel.Artikelstamm.BeistellartikelObjektTyp.Arbeitsgang;

            // A null list leaves the panel's own selection untouched.
            if (Arbeitsgänge != null)
            {
                ucSuchPanel.GewaehlteArbeitsgänge = Arbeitsgänge;
            }
            lvTechnologien.Protected = false;
            ucRessourcen.herkunft = 0;
        }

        /// <summary>
        /// General variant: unlike the first overload, it requires a plant area and fills the usage
        /// and concept lists. It also configures the average duration, subtype picker and sync
        /// menu, checks the user only once and starts the normal search.
        /// </summary>
        private void Initialize(bool Suche, string Nummer, List<Arbeitsgang> Arbeitsgänge, bool MultiSelect)
        {
            suche = Suche;

            user = User.Current;

            editiermodus = false;

            arbeitsgang = null;
            InitializeComponent();
            InitializeSchriftartRTB();

            checkEigen.Size = new Size(160, 28);
            checkFremd.Size = new Size(168, 28);

            if (User.Current is null)
            {
                return;
            }

            ucFremdleistungArtikel.AllowEmpty = false;
            ucWerkbereich.StrukturTyp = WindowsControlLibrary.Strukturen.StrukturTyp.Werkbereich;
            ucWerkbereich.AllowNullSelect = false;

            lbfixeKostenPro.Text = Translate("{0} pro Durchführung des Arbeitsganges", user.Mandant.Währung.WKZ != "" ? user.Mandant.Währung.WKZ : user.Mandant.Währung.Kurzbez);
            cobDurchführungen.Items.Clear();
            cobDurchführungen.Items.Add("");
            cobDurchführungen.Items.AddRange(DurchführungenArt.GetValues());

            // Each list is cleared before filling, so its entries are not added twice.
            cobVerwendungsart.Items.Clear();
            cobVerwendungsart.Items.AddRange(Verwendungsart.GetValues());

            cobKonzept.Items.Clear();
            cobKonzept.Items.AddRange(Fertigungskonzept.GetValues());

            // This overload has no second user check after the base setup.
            InitZephirBaseClass(ucSuchPanel, tabControl, suche, null);

            var tmp = new ZephirColumnTypes[lvTechnologien.Columns.Count];
            tmp[chTechNr.Index] = ZephirColumnTypes.Nummer;
            tmp[chTechBez.Index] = ZephirColumnTypes.Nummer;
            tmp[chPosition.Index] = ZephirColumnTypes.Integer;
            tmp[chPfad.Index] = ZephirColumnTypes.Nummer;
            lvTechnologien.SetColumnTypes(tmp);
            lvTechnologien.Load_CustomSortColumn(user.Datenbankverbindung, false);

            ucSuchPanel.ActiveListView.Load_CustomSortColumn(dbConn);
            lvBaugruppen.Load_CustomSortColumn(dbConn);
            lvMaterial.Load_CustomSortColumn(dbConn);
            ucRessourcen.Load_CustomSortColumn(dbConn);

            tsKopieren.Visible = true;

            ucSuchPanel.AutomatischeSuche = automatischeSuche;
            ucSuchPanel.SucheBeimStart = sucheBeimStart;
            ucSuchPanel.VorauswahlSetzen(Nummer);
            ucSuchPanel.SucheBeginnenBeimStart();
            ucSuchPanel.SuchfeldFokussieren();
            ucSuchPanel.MultiSelect = MultiSelect;
            ucSuchPanel.ActiveListView.SelectedIndexChanged += ArbeitsgangListView_SelectedIndexChanged;
            ucSuchPanel.ActiveListView.ItemActivate += ArbeitsgangListView_ItemActivate;
            ucBearbeitungsmenge.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            beschreibungRTFBox.Validating += beschreibungRTFBox_Validating;
            tbFixeKosten.MinValue = 0.0M;
            tbFixeKosten.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;

            toolStripBase.Items.Insert(7, tsSync);

            tsÄnderungen.Visible = true;

            LeereMaskeLaden(tabControl);
            UpdateButtons();
            Editiermodus(false);
            ucDurchlaufzeit.EditMode = false;
            ucAusschuss.EditMode = false;
            ucRessourcen.EditMode = false;
            ChangedHandlerInstallieren(tabControl);
            LeereMaskeLaden();
            UpdateButtons();
            cobEinheitkategorie.Items.AddRange(EinheitKategorie.GetValues());
            cobEinheitkategorie.SelectedItem = EinheitKategorie.Menge;
            cobEinheitkategorie.Items.Remove(EinheitKategorie.Sonstige);
            ucBearbeitungsmenge.WertEinheit = new WertEinheit(1M, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge));

            // The unit kind is set to Zeit before the starting unit is assigned; that unit is
            // fetched from EinheitenTabelle by a fixed ID.
            ucDurchschnittDauer.EinheitKategorie = EinheitKategorie.Zeit;
            ucDurchschnittDauer.WertEinheit = new WertEinheit(EinheitenTabelle.GetEinheitByID(14));
            ucDurchschnittDauer.MaxLength = 14;
            ucDurchschnittDauer.MaxNachkommaStellen = aktEinrichtung.MengenAngabenNKS_PPS;
            // Entries are bounded to the range from 0 to 999999999999, with at most 14 characters
            // and the configured decimal places.
            ucDurchschnittDauer.MinValue = 0;
            ucDurchschnittDauer.MaxValue = 999999999999;

            nummerBox.MaxLength = 200;
            bezeichnungBox.MaxLength = 200;
            beschreibungRTFBox.MaxLength = 65535;


            DocPfad dp = new DocPfad(user);
            docControl1.Initialize("Arbeitsgangdokumente");
            docControl1.TreeViewVisible = true;
            tabSprachenLangtext.User = User.Current;
            tabControl.TabPages.Remove(tabHistory);
            tabControl.SelectedTab = tabArbeitsgang;
            ucDurchlaufzeit.EditMode = false;
            ucAusschuss.EditMode = false;
            ucRessourcen.EditMode = false;

            lvHalbzeug.Typ = WaWi.Artikel.Artikelstamm.BeistellartikelObjektTyp.Arbeitsgang;

            if (Arbeitsgänge != null)
            {
                ucSuchPanel.GewaehlteArbeitsgänge = Arbeitsgänge;
            }
            lvTechnologien.Protected = false;
            // The subtype picker works on the Arbeitsgang structure and shows its search button.
            ucUnterTyp.User = User.Current;
            ucUnterTyp.StrukturTyp = WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitsgang;
            ucUnterTyp.BuSuchenVisible = true;

            ucRessourcen.herkunft = 0;

            // The sync button, inserted into the toolbar earlier, gets its two drop-down entries
            // here.
            tsSync.DropDownItems.AddRange(new ToolStripItem[] { miRessourcenSynch, miKategorieSynch });

            // Mouse presses on the external-service checkbox go to checkFremd_MouseDown.
            checkFremd.MouseDown += checkFremd_MouseDown;
        }

        /// <summary>
        /// Gives the four rich-text controls the font preset for article texts; both Initialize
        /// overloads call it right after InitializeComponent, when the controls exist.
        /// </summary>
        private void InitializeSchriftartRTB()
        {
            rtbBaugruppen.FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.ArtikelTexte);
            rtbMaterial.FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.ArtikelTexte);
            beschreibungRTFBox.FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.ArtikelTexte);
            tabSprachenLangtext.FontVorgabe(WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.ArtikelTexte);
        }

        /// <summary>
        /// Wird aufgerufen, wenn kein Arbeitsgang ausgewählt ist
        /// </summary>
        private void KeinArbeitsgangAusgewählt()
        {
            // Leaves edit mode with true first; the whole form is then cleared, unless pageflag is
            // set.
            BearbeitenVerlassen(true);
            if (!pageflag)
            {
                LeereMaskeLaden(this);
            }

            // Dropping the record and the bearbeiten flag before UpdateButtons makes the buttons
            // reflect the empty state.
            arbeitsgang = null;

            bearbeiten = false;

            ucDurchlaufzeit.EditMode = false;
            ucAusschuss.EditMode = false;
            ucRessourcen.EditMode = false;

            UpdateButtons();
        }


        /// <summary>
        /// Kopiert den ausgewählten Arbeitsgang.
        /// </summary>
        protected override void Kopieren()
        {
            // Does nothing when no record is loaded.
            if (arbeitsgang != null)
            {
                try
                {
                    //Eine evtl. Änderung vor dem kopieren speichern.
                    if (arbeitsgang.Editiermodus && arbeitsgang.IsNew)
                    {
                        // A new record still being edited is saved first. Speicherabfrage runs
                        // only if Speichern returned true, and a false result from either cancels
                        // the copy.
                        if (!Speichern() || !Speicherabfrage())
                        {
                            return;
                        }
                    }

                    // The source leaves edit mode, and its number is kept for the history text.
                    arbeitsgang.LeaveEditmode();
                    tmpNummer = arbeitsgang.Nummer;

                    // The copy replaces the source as the current record, and the form opens it in
                    // edit mode with all sub-controls editable.
                    Arbeitsgang tmpArbeitsgang = arbeitsgang.Copy();

                    arbeitsgang = null;
                    arbeitsgang = tmpArbeitsgang;

                    Editiermodus(true);
                    ucDurchlaufzeit.EditMode = true;
                    ucAusschuss.EditMode = true;
                    ucRessourcen.EditMode = true;
                    bearbeiten = true;
                    MaskenLaden();
                    UpdateButtons();
                    nummerBox.Focus();

                    // MaskenLaden has already set and cleared isLoading, so this is a separate
                    // window around building the list entry.
                    isLoading = true;
                    ListViewItem cpy = new ListViewItem();

                    // The new entry is keyed and tagged with the copy's ID, shows its work-step
                    // number, and UpdateListview fills the remaining columns.
                    cpy = ucSuchPanel.ActiveListView.InsertNewItem(arbeitsgang.ID);
                    cpy.SubItems[0].Text = arbeitsgang.ArbeitsgangNummer;
                    cpy.Tag = arbeitsgang.ID;

                    UpdateListview(cpy);
                    isLoading = false;

                    // The history of the copy records which work step it came from.
                    Technologien.Logging.History.SaveLogInfo(Translate("Wurde als Kopie von Arbeitsgang Nr. {0} angelegt.", tmpNummer), arbeitsgang, HistoryTables.Arbeitsgang);
                }
                catch (Exception ex)
                {
                    // Any failure during copying is shown to the user through Notification.
                    Notification(ex);
                }
            }
        }

        /// <summary>
        /// Compares the tmp* snapshot with the current record and writes one history entry per
        /// changed field. The snapshot is then refreshed, so the next call logs only changes made
        /// after this one.
        /// </summary>
        private void LogBezeichnungUndNummer(bool NeuerArbeitsgang)
        {
            string logInfo;

            // Logging der Änderungen am Arbeitsgang.
            if (tmpBezeichnung != arbeitsgang.Bezeichnung)
            {
                logInfo = Translate("Bezeichnung wurde auf {0} gesetzt.", arbeitsgang.Bezeichnung);
                Technologien.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }

            if (tmpNummer != arbeitsgang.Nummer)
            {
                logInfo = Translate("Nummer wurde auf {0} gesetzt.", arbeitsgang.Nummer);
                Technologien.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }

            // Boolean flags produce an "activated" or "deactivated" message depending on their new
            // value.
            if (tmpEign != arbeitsgang.CanEigen)
            {
                if (arbeitsgang.CanEigen)
                {
                    logInfo = Translate("Die Eigenleistungen wurden akitviert.");
                }
                else
                {
                    logInfo = Translate("Die Eigenleistungen wurden deaktiviert.");
                }

                Technologien.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }

            if (tmpFremd != arbeitsgang.CanFremd)
            {
                if (arbeitsgang.CanFremd)
                {
                    logInfo = Translate("Die Fremdleistungen wurden aktiviert.");
                }
                else
                {
                    logInfo = Translate("Die Fremdleistungen wurden deaktiviert.");
                }

                Technologien.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }
            if (tmpFB != arbeitsgang.Status)
            {
                if (arbeitsgang.Status)
                {
                    logInfo = Translate("Der Arbeitsgang wurde freigeschaltet.");
                }
                else
                {
                    logInfo = Translate("Der Arbeitsgang wurde nicht freigeschaltet.");
                }

                Technologien.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }

            // && binds tighter than ||. A "set" entry is logged when both subtypes exist with
            // different StrukturIDs, or when one was newly assigned. The second branch logs a
            // removal. Old null and new X logs "set to X"; both null logs nothing.
            if (tmpUntertyp is not null && arbeitsgang.UnterTyp is not null && tmpUntertyp.StrukturID != arbeitsgang.UnterTyp.StrukturID
                || tmpUntertyp is null && arbeitsgang.UnterTyp is not null)
            {
                logInfo = Translate("Kategorie wurde auf {0} gesetzt.", arbeitsgang.UnterTyp.Bezeichnung);
                Technologien.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }
            else if (arbeitsgang.UnterTyp is null && tmpUntertyp is not null)
            {
                logInfo = Translate("Kategoriezuweisung {0} wurde entfernt.", tmpUntertyp.Bezeichnung);
                Technologien.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }

            // Same scheme for the plant area, comparing Bereich.ID; an unchanged area and two null
            // values log nothing.
            if (tmpWerkbereich is not null && arbeitsgang.Werkbereich is not null && tmpWerkbereich.Bereich.ID != arbeitsgang.Werkbereich.Bereich.ID
                || tmpWerkbereich is null && arbeitsgang.Werkbereich is not null)
            {
                logInfo = Translate("Werkbereich wurde auf {0} gesetzt.", arbeitsgang.Werkbereich.Bereich.Bezeichnung);
                Technologien.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }
            else if (arbeitsgang.Werkbereich is null && tmpWerkbereich is not null)
            {
                logInfo = Translate("Werkbereichzuweisung {0} wurde entfernt.", tmpWerkbereich.Bereich.Bezeichnung);
                Technologien.Logging.History.SaveLogInfo(logInfo, arbeitsgang, HistoryTables.Arbeitsgang);
            }

            // Refreshes the snapshot, so the fields just logged count as unchanged on the next
            // call.
            tmpBezeichnung = arbeitsgang.Bezeichnung;
            tmpNummer = arbeitsgang.Nummer;
            tmpEign = arbeitsgang.CanEigen;
            tmpFremd = arbeitsgang.CanFremd;
            tmpFB = arbeitsgang.Status;
            tmpUntertyp = arbeitsgang.UnterTyp;
            tmpWerkbereich = arbeitsgang.Werkbereich;
        }

        private void MakeChanged()
        {
            // The own-work and external-work tabs open only when the matching flag is set and the
            // record has been saved; with no record, both are enabled.
            if (arbeitsgang is not null)
            {
                tabEigen.Enabled = arbeitsgang.CanEigen && !arbeitsgang.IsNew;
                tabFremd.Enabled = arbeitsgang.CanFremd && !arbeitsgang.IsNew;
            }
            else
            {
                tabEigen.Enabled = true;
                tabFremd.Enabled = true;
            }

            // Marks the document tab as not loaded.
            tabDocloaded = false;
        }

        protected override void MaskenLaden()
        {
            MaskenLaden(true);
        }

        private void MaskenLaden(bool LVTechnologienNeuLaden)
        {
            // isLoading stays true for the whole load and is reset on every exit path: the empty
            // case, success and the catch.
            isLoading = true;

            try
            {
                if (arbeitsgang is null)
                {
                    LeereMaskeLaden();
                    isLoading = false;
                    return;
                }
                laWert.Text = Translate("Gesamtwert:");

                // The single & evaluates both operands; the technology list is refilled only while
                // its tab is shown and the caller asked for it.
                if (tabControl.SelectedTab == tabTechnologien & LVTechnologienNeuLaden)
                {
                    FillTechnologieListview();
                }
                // Calls the tab-change handler directly with null sender and null arguments so the
                // selected tab loads; that handler must accept nulls.
                tabControl_SelectedIndexChanged(null, null);
                lvTechnologien.Protected = false;
                isLoading = false;
            }
            catch (Exception e)
            {
                isLoading = false;
                Notification(e);
            }
        }
        /// <summary>
        /// Lädt und leert die Maske.
        /// </summary>
        protected void LeereMaskeLaden()
        {
            // Clears the whole form and then empties the resource control with Init(null).
            LeereMaskeLaden(this);
            ucRessourcen.Init(null);
        }

        /// <summary>
        /// Dialogbeschreibung: Löscht den ausgewählten Arbeitsgang mit Rückfrage.
        /// </summary>
        protected override void Löschen()
        {
            // Deletion needs all three: no edit in progress, an enabled delete button and a loaded
            // record. The dialog's default button is "No".
            if (!editiermodus && tsLöschen.Enabled && arbeitsgang is not null)
                if (MessageBox.Show(this, Translate("Diesen Arbeitsgang wirklich löschen?"),
                    S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    try
                    {
                        // The number is read before Delete, so the history text still contains it.
                        string arbeitsgangNummer = arbeitsgang.ArbeitsgangNummer;

                        arbeitsgang.Delete();
                        Technologien.Logging.History.SaveLogInfo(Translate("Der Arbeitsgang {0} wurde gelöscht.", arbeitsgangNummer), arbeitsgang, HistoryTables.Arbeitsgang);

                        // The list entry is removed through the selected item's Tag, and only if
                        // an entry is selected.
                        if (ucSuchPanel.ActiveListView.SelectedItems.Count > 0)
                            ucSuchPanel.ActiveListView.DeleteItem(ucSuchPanel.ActiveListView.SelectedItems[0].Tag);
                    }
                    catch (ApplicationException ex)
                    {
                        // Only ApplicationException is caught here; other exceptions propagate to
                        // the caller.
                        Notification(ex);
                    }
                }
                else { return; }

            // Reached after a deletion attempt or when the guard fails; answering "No" returns
            // before this line.
            UpdateButtons();
        }
    }
}

#pragma warning restore IDE1006 // Benennungsstile
