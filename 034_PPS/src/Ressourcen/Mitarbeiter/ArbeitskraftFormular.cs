/*
 * Drives a master-detail window for labour resources: a search panel lists records, and selecting
 * a row builds an Arbeitskraft from the row's Tag ID and fills the four tabs of the detail panel.
 * MaskenLaden fills only the tab in view unless the bearbeiten flag is set, and the order view is
 * filled once per selected record through isLoadAufträge. The base-class overrides Neu,
 * Bearbeiten, Speichern, Verwerfen and Löschen switch edit mode, lock or unlock controls, and keep
 * the search list in step through UpdateListView. The inserting flag blocks selection and
 * new-record handling while the list is changed from code. Shift-model and alternative-wage
 * entries are edited through dialogs, and their lists are rebuilt after each change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;

using DatabaseLibrary;
using DatabaseLibrary.JSON;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.ZephirEinrichtung;
using FiBuModul.Kostenstelle;
using WaWi.Geschäftspartner;


namespace PPS.Ressourcen.Mitarbeiter
{
    public partial class ArbeitskraftFormular : ZephirBaseForm3
    {
        #region Fields

        /// <summary>
        /// Set by Bearbeiten and cleared by Speichern, Verwerfen and KeinDatensatzAusgewählt; while
        /// true, MaskenLaden and UmrechnungLohnkostenMain act as if every tab were visible, so the
        /// whole mask is filled instead of only the selected tab.
        /// </summary>
        private bool bearbeiten = false;
        /// <summary>
        /// True while UpdateListView changes the search list from code;
        /// ArbeitskraftListView_SelectedIndexChanged, Neu and cobAKArt_SelectedIndexChanged return
        /// at once while it is set, so inserting or re-sorting a row does not reload or reset the
        /// mask.
        /// </summary>
        private bool inserting = false;
        /// <summary>
        /// Holds the constructor's suche or zugeordnet flag; UpdateButtons passes it to
        /// PrepareButtons on each call.
        /// </summary>
        private bool suche = false;
        /// <summary>
        /// Last stored state of the search panel's ausgeschieden option, read in
        /// BenutzereinstellungenLaden and copied to the panel in InitForm before the first search
        /// starts.
        /// </summary>
        private bool cbAusgeschiedenChecked = false;

        /// <summary>
        /// The record shown in the detail panel, or null when nothing is selected; several methods
        /// dereference it without a check and rely on their callers having a record loaded.
        /// </summary>
        private Arbeitskraft aktArbeitskraft = null;
        /// <summary>
        /// Marks that the order view was filled for the current record; reset to false whenever
        /// another record is assigned, so opening the Aufträge tab fills it once.
        /// </summary>
        private bool isLoadAufträge = false;

        /// <summary>
        /// Cache behind währungBez; null until the first read.
        /// </summary>
        private string währung = null;

        #endregion // Fields

        #region Properties

        /// <summary>
        /// Reads the mandant's currency short name on first use; later reads return the cached
        /// string without asking User.Current again.
        /// </summary>
        private string währungBez
        {
            get
            {
                if (währung == null)
                {
                    währung = User.Current.Mandant.Währung.Kurzbez;
                }
                return währung;
            }
        }

        /// <summary>
        /// Loads the settings object through GetEinrichtung on first use and keeps it in the
        /// designer-declared einrichtung field; InitForm reads EinzelpreiseNKS_PPS from it for the
        /// wage box format.
        /// </summary>
        private ZephirEinrichtung aktEinrichtung
        {
            get
            {
                if (einrichtung != null)
                    return einrichtung;
                einrichtung = ZephirEinrichtung.GetEinrichtung();
                return einrichtung;
            }
        }

        /// <summary>
        /// Ausgesuchte aktuelle Arbeitskraft (wenn aus Zuordnungsbildschirm aufgerufen).
        /// </summary>
        public Arbeitskraft GewählteArbeitskraft
        {
            // Returns the record loaded in the mask, which is null after KeinDatensatzAusgewählt.
            get
            {
                return aktArbeitskraft;
            }
        }

        /// <summary>
        /// Liste von ausgewählter Arbeitskräfte (wenn aus Zuordnungsbildschirm aufgerufen).
        /// </summary>
        public ArrayList ArbeitskraftListe
        {
            // Each read asks the search panel again; nothing is cached in this form.
            get
            {
                return arbeitskraftSuchPanel1.GewählteArbeitskräfte();
            }
        }



        #endregion //Properties

        #region Constructors

        /// <summary>
        /// Wird zum Zuordnen aufgerufen
        /// </summary>
        public ArbeitskraftFormular(bool suche, string nummer)
            : base(CallaTia.LizenzTyp.Ressourcenplanung, "59")
        {
            // InitForm creates the controls through InitializeComponent, so InitAuftrag, which
            // touches ucAuftragsverfolgung and ucKapazitätsübersicht, has to run after it. Unlike
            // the other two constructors, this one leaves setting user to InitForm.
            InitForm(suche, nummer);
            InitAuftrag();
        }

        /// <summary>
        /// Plain maintenance mode: the search flag is false and no number is preselected.
        /// </summary>
        public ArbeitskraftFormular()
            : base(CallaTia.LizenzTyp.Ressourcenplanung, "59")
        {
            user = User.Current;
            InitForm(false, null);
            InitAuftrag();
        }


        /// <summary>
        /// The zugeordnet argument becomes the suche flag; no number is preselected.
        /// </summary>
        public ArbeitskraftFormular(bool zugeordnet)
            : base(CallaTia.LizenzTyp.Ressourcenplanung, "59")
        {
            user = User.Current; // for performance reasons..
            InitForm(zugeordnet, null);
            InitAuftrag();
        }

        /// <summary>
        /// Calls ChangedHandlerDeinstallieren on the order and capacity views after InitForm has
        /// run ChangedHandlerInstallieren on tabControl2, which contains both, and shows the
        /// subtype picker's search button.
        /// </summary>
        private void InitAuftrag()
        {
            ChangedHandlerDeinstallieren(ucAuftragsverfolgung);
            ChangedHandlerDeinstallieren(ucKapazitätsübersicht);
            ucUntertyp.BuSuchenVisible = true;
        }

        #endregion //Constructors

        /// <summary>
        /// Reads the stored AKFormAuchAusgeschiede flag for this form type, with false as the
        /// default value.
        /// </summary>
        protected override void BenutzereinstellungenLaden()
        {
            base.BenutzereinstellungenLaden();
            cbAusgeschiedenChecked = User.Current.GetBoolValue(GetType(), "AKFormAuchAusgeschiede", false);
        }
        /// <summary>
        /// Stores the search panel's current checkbox state under the same key that
        /// BenutzereinstellungenLaden reads, so the choice is available at the next opening.
        /// </summary>
        protected override void BenutzereinstellungenSpeichern()
        {
            base.BenutzereinstellungenSpeichern();
            User.Current.SetBoolValue(GetType(), "AKFormAuchAusgeschiede", arbeitskraftSuchPanel1.CbAusgeschiedenChecked);
        }

        #region Initialization

        /// <summary>
        /// Initialisiere UserControl.
        /// </summary>
        private void InitForm(bool suche, string nummer)
        {
            // The field must be set here because UpdateButtons, called further down, passes it to
            // PrepareButtons.
            this.suche = suche;

            #region WindowsForm-Designer
            // Creates every control; all later lines of this method depend on it.
            InitializeComponent();
            #endregion // WindowsForm-Designer

            InitializeSchriftartRTB();

            // Hands the search panel, the tab control and the mode flag to the base form.
            InitZephirBaseClass(arbeitskraftSuchPanel1, tabControl2, suche);

            // Without a current user the method stops here, so pickers, combo boxes, the first
            // search and the event wiring below stay unset.
            if (User.Current == null) return;
            // Fixes the wage unit picker's search to EinheitKategorie.Zeit and hides its
            // description text.
            this.ucfaktorlohn.FesteSuche(true, EinheitKategorie.Zeit);
            this.ucfaktorlohn.BezeichnungVisible = false;

            // All three pickers share ArbeitskraftFormular_Auswahlgeändert, which sets the number
            // prefix and the wage; ucPersonal and ucLeiharbeiter also keep the handlers wired in
            // InitializeComponent, which were subscribed first.
            ucPersonal.AuswahlGeändert += new EventHandler(ArbeitskraftFormular_Auswahlgeändert);
            ucLeiharbeiter.AuswahlGeändert += new EventHandler(ArbeitskraftFormular_Auswahlgeändert);
            ucLieferantenPicker.AuswahlGeändert += new EventHandler(ArbeitskraftFormular_Auswahlgeändert);
            // Activating a row in the result list starts editing through
            // ArbeitskraftListView_ItemActivate.
            arbeitskraftSuchPanel1.ActiveListView.ItemActivate += new EventHandler(ArbeitskraftListView_ItemActivate);

            user = User.Current; // for better performanc
            lvAlternativeLohn.MultiSelect = true;

            // DropDownList forbids free text, so the selection is an AKArt value or none;
            // ValidiereAKComboBox catches the no-selection case through SelectedIndex < 0.
            cobAKArt.DropDownStyle = ComboBoxStyle.DropDownList;
            cobAKArt.Items.Clear();
            cobAKArt.Items.AddRange(AKArt.GetValues());

            ucUntertyp.User = User.Current;

            // The cost center picker gets the user and is set to the Kostenstelle type.
            ucKSTPicker.user = User.Current;
            ucKSTPicker.Typ = KstKtrTyp.Kostenstelle;

            ucPersonal.User = User.Current;

            // The group picker lists Arbeitskraftgruppe structures, and the subtype picker
            // Arbeitskraft structures.
            ucTeam.User = User.Current;
            ucTeam.Typ = StrukturTyp.Arbeitskraftgruppe;
            ucUntertyp.StrukturTyp = StrukturTyp.Arbeitskraft;

            cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            cobStatus.Items.Clear();
            // The status list starts with all RessourcenStatus values; the six removed below are
            // not offered for choice here.
            cobStatus.Items.AddRange(PPS.Enumerations.RessourcenStatus.GetValues());

            cobStatus.Items.Remove(PPS.Enumerations.RessourcenStatus.AußerHaus);
            cobStatus.Items.Remove(PPS.Enumerations.RessourcenStatus.Fehlzeit);
            cobStatus.Items.Remove(PPS.Enumerations.RessourcenStatus.Krank);
            cobStatus.Items.Remove(PPS.Enumerations.RessourcenStatus.Reparatur);
            cobStatus.Items.Remove(PPS.Enumerations.RessourcenStatus.Urlaub);
            cobStatus.Items.Remove(PPS.Enumerations.RessourcenStatus.Wartung);

            // Preselects the given number, which is null from the parameterless constructor, turns
            // NichtzugeordneteAnzeigen off, applies the saved ausgeschieden option and starts the
            // first search before focusing the search field.
            arbeitskraftSuchPanel1.VorauswahlSetzen(nummer);
            arbeitskraftSuchPanel1.NichtzugeordneteAnzeigen = false;
            arbeitskraftSuchPanel1.CbAusgeschiedenChecked = cbAusgeschiedenChecked;
            arbeitskraftSuchPanel1.SucheBeginnen();
            arbeitskraftSuchPanel1.SuchfeldFokussieren();

            // Installed after the search panel is configured and before the mask is cleared, so
            // InitAuftrag can detach the two views afterwards.
            ChangedHandlerInstallieren(tabControl2);


            // Copying is not offered by this form; Kopieren is an empty override.
            toolStripBase.Items.Remove(tsKopieren);

            // Selection and tab handling are wired only after SucheBeginnen has been called; tab
            // changes drive the per-tab loading in MaskenLaden.
            arbeitskraftSuchPanel1.ActiveListView.SelectedIndexChanged += new System.EventHandler(this.ArbeitskraftListView_SelectedIndexChanged);
            tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
            // Starts with an empty mask in view mode; the print button is visible but stays
            // disabled until MaskenLaden runs with the Planung tab selected.
            LeereMaskeLaden(tabControl2);
            UpdateButtons();
            Editiermodus(false);
            cobAKArt.Focus();

            tsDrucken.Visible = true;
            tsDrucken.Enabled = false;

            laWährung.Text = währungBez;
            // The number of decimals comes from the settings; with EinzelpreiseNKS_PPS = 3 the
            // format string is "n3".
            tbLohnkosten.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS.ToString();

            tabControl2.SelectedTab = tabPageStammdaten;

            ucWerkbereich.StrukturTyp = StrukturTyp.Werkbereich;

            // #2826 Änderungshistorie anzeigen.
            tsÄnderungen.Visible = true;

            // Without any Feinplanung license the lock period fields and their labels are hidden.
            if (CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Feinplanung) == 0)
            {
                laVon.Visible = false;
                dateGesperrtVon.Visible = false;
                laBis.Visible = false;
                dateGesperrtBis.Visible = false;
            }

            // #5024
            dateGesperrtVon.Protected = true;
            // The lock dates start protected, and Bearbeiten protects them again; MaskenLaden only
            // displays them for a locked record.
            dateGesperrtBis.Protected = true;
            // All three pickers start hidden; MaskenLaden shows the one linked to the loaded
            // record, and cobAKArt_SelectedIndexChanged switches between them while editing.
            ucPersonal.Visible = false;
            ucLeiharbeiter.Visible = false;
            ucLieferantenPicker.Visible = false;
        }

        private void InitializeSchriftartRTB()
        {
            // Both rich text boxes use the article text font preset.
            rtbBeschreibung.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
            rtbBeschreibungHistory.FontVorgabe(SchriftartVoreinstellungen.ArtikelTexte);
        }

        #endregion // Initialization

        #region Methods

        /// <summary>
        /// Eine Arbeitskraft kann geändert oder hinzugefügt worden sein, deshalb wird beim verlassen
        /// des Datensatzes eine Abfrage gestartet. Nun soll kein Datensatz mehr angezeigt werden.
        /// </summary>
        private void KeinDatensatzAusgewählt()
        {
            // Edit mode is left first; the mask is cleared only when pageflag is false, then the
            // record and the views bound to it are reset.
            BearbeitenVerlassen(true);
            if (!pageflag)
            {
                LeereMaskeLaden(this);
            }
            aktArbeitskraft = null;
            ucAuftragsverfolgung.Ressource = null;
            // aktArbeitskraft is already null here, so the capacity view is initialised with null.
            ucKapazitätsübersicht.InitKapazitätsÜbersicht(aktArbeitskraft);
            bearbeiten = false;
            UpdateButtons();
        }

        /// <summary>
        /// Zu behandelnder Datensatz.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            // Hook for the base form: the current record, or null when none is selected.
            get
            {
                return aktArbeitskraft;
            }
        }

        /// <summary>
        /// Unlocks the alternative wage list only for a new or edited record that links a Personal
        /// with non-zero ID; a Fremdpersonal record or a Personal with ID 0 gets a protected list.
        /// aktArbeitskraft must not be null.
        /// </summary>
        private void Checke_lvAlternativeLohn(bool isEditmode = false)
        {
            if (aktArbeitskraft.Personal != null &&
                    (aktArbeitskraft.Editiermodus || aktArbeitskraft.IsNew))
            {
                if (aktArbeitskraft.Personal.ID != 0)
                    lvAlternativeLohn.Protected = false;
                else
                    lvAlternativeLohn.Protected = true;
            }
            else
                lvAlternativeLohn.Protected = true;
        }

        /// <summary>
        /// Daten aus Formular-Dialog speichern.
        /// </summary>
        private void DatenAusDialog()
        {
            // Copies the mask into aktArbeitskraft before Speichern calls Save; does nothing when
            // no record is loaded.
            if (aktArbeitskraft != null)
            {
                // #4568
                if (aktArbeitskraft.Personal != null && ucfaktorlohn.Einheit != EinheitenTabelle.GetEinheitByID(12))
                {
                    // For a record with Personal, the wage unit is set to the unit with ID 12
                    // before it is copied.
                    ucfaktorlohn.Einheit = EinheitenTabelle.GetEinheitByID(12);
                }
                aktArbeitskraft.EinheitLohn = ucfaktorlohn.Einheit;

                // Only the link matching the chosen kind is kept; the other is cleared, with its
                // ID set to 0. When the selected item is neither value, both links stay as they
                // were.
                if ((AKArt)cobAKArt.SelectedItem == AKArt.Personal)
                {
                    aktArbeitskraft.Personal = ucPersonal.Mitarbeiter;
                    aktArbeitskraft.LeiharbeiterID = 0;
                    aktArbeitskraft.Fremdpersonal = null;
                }
                else if ((AKArt)cobAKArt.SelectedItem == AKArt.Fremdpersonal)
                {
                    aktArbeitskraft.Fremdpersonal = ucLeiharbeiter.Leiharbeiter;
                    aktArbeitskraft.PersonalID = 0;
                    aktArbeitskraft.Personal = null;
                }
                aktArbeitskraft.UnterTyp = ucUntertyp.Struktur;
                aktArbeitskraft.BeschreibungHistoryRTF = rtbBeschreibungHistory.Rtf;
                aktArbeitskraft.BeschreibungRTF = rtbBeschreibung.Rtf;
                aktArbeitskraft.MatchCode = tbMatchCode.Text;
                aktArbeitskraft.StatusRessource = (PPS.Enumerations.RessourcenStatus)cobStatus.SelectedItem;

                // ExternerMA is taken from the supplier picker whatever kind is selected.
                aktArbeitskraft.ExternerMA = ucLieferantenPicker.Lieferant;

                // The same wage value goes into both KostenTPLohn and KostenTS, as in
                // tbLohnkosten_Validated.
                aktArbeitskraft.Kostenobjekt.KostenTPLohn = tbLohnkosten.Value;
                aktArbeitskraft.Kostenobjekt.KostenTS = tbLohnkosten.Value;

                // Kostenstelle comes from the picker and Werkbereich from the organisation unit
                // picker below.
                aktArbeitskraft.KST = ucKSTPicker.Kostenstelle;

                // The cast expects ucTeam to hold an ArbeitskraftGruppe, which matches the
                // Arbeitskraftgruppe type set on the picker in InitForm.
                aktArbeitskraft.Team = (ArbeitskraftGruppe)ucTeam.Ressource;
                aktArbeitskraft.Werkbereich = (PPS.Organisationseinheiten.Werkbereich)ucWerkbereich.Organisationseinheit;
            }
        }

        /// <summary>
        /// Moves a record whose wage unit is not the unit with ID 12 onto that unit. The picker
        /// changes only when the Kosten tab is visible or bearbeiten is set, but the record's unit
        /// is switched either way. A record not in edit mode is then saved inside an
        /// Editiermodus(true)/(false) bracket after one of two messages.
        /// </summary>
        private void UmrechnungLohnkostenMain()
        {
            if (aktArbeitskraft != null && aktArbeitskraft.EinheitLohn != EinheitenTabelle.GetEinheitByID(12))
            {
                if (tabControl2.SelectedTab == tabPageFaktura || bearbeiten)
                    ucfaktorlohn.Einheit = EinheitenTabelle.GetEinheitByID(12);

                // The old unit is kept only for its Bezeichnung in the message.
                Einheit oldLohnkostenEinheit = aktArbeitskraft.EinheitLohn;
                aktArbeitskraft.EinheitLohn = EinheitenTabelle.GetEinheitByID(12);


                // Bei Änderungsrechten die Werte abspeichern
                if (!aktArbeitskraft.Editiermodus)
                { // #10708 Der User bekommt die Meldung einer Lohnsatz-Umrechnung nicht, wenn er gerade nicht den Datensatz öffnen kann.
                    if (aktArbeitskraft != null && !aktArbeitskraft.Editiermodus)
                    {
                        // QueryEditmode picks the message: when it returns true the mask is
                        // reloaded and the user is told the unit was already adjusted by someone
                        // else, otherwise the message names the old unit. The save below follows
                        // in both cases.
                        if (aktArbeitskraft.QueryEditmode())
                        {
                            MaskenLaden();
                            MessageBox.Show(this, Sprachtools.Translate("Die Lohnkosteneinheit wurde von einem anderen Bearbeiter bereits gefixt.\nBitte laden Sie den Datensatz neu!"), Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show(this, Sprachtools.Translate("Die Lohnkosteneinheit entsprach nicht den Richtlinien des Personalmoduls und wurde angepasst.\nBitte berechnen Sie die Lohnkosten nach Ihren Zeiten neu. Die alte Einheit war: ") + oldLohnkostenEinheit.Bezeichnung, Sprachtools.S_Information, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        Editiermodus(true);
                        aktArbeitskraft.Save();
                        Editiermodus(false);
                    }
                }
            }
        }

        /// <summary>
        /// Rounds a converted wage to two decimals when it is at least 0.01, using Math.Round's
        /// round-half-to-even default, so 0.456 becomes 0.46 and 0.125 becomes 0.12. Smaller
        /// values, including zero, negatives and 0.004, show a warning and return 0.
        /// </summary>
        private decimal UmrechnungLohnkosten(decimal rechnung)
        {
            if (Convert.ToDecimal(rechnung) >= new decimal(0.01))
            {
                return Math.Round(rechnung, 2);
            }

            MessageBox.Show(this, Sprachtools.Translate("Das Ergebnis der Umrechnung in Minuten ist zu klein und wurde deshalb auf \"Null\" gesetzt. \n Dies war eine einmalige Umrechnung aufgrund der standardmäßigen Umstellung der Lohnkosten auf Kosten/Minute."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return decimal.Zero;
        }

        /// <summary>
        /// Shows the history of the current record by ID and number; nothing happens without a
        /// record.
        /// </summary>
        protected override void ÄnderungsHistorie()
        {
            if (aktArbeitskraft != null)
            {
                using (PPS.Planung.Technologien.Logging.PPSHistoryAnzeigeDialog dlg = new PPS.Planung.Technologien.Logging.PPSHistoryAnzeigeDialog(PPS.Planung.Technologien.Logging.HistoryTables.Arbeitskraft, aktArbeitskraft.ID, aktArbeitskraft.Nummer))
                {
                    dlg.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Shows the change overview for the Arbeitskraft history table as a whole, independent of
        /// the selection.
        /// </summary>
        protected override void ÄnderungsÜbersicht()
        {
            using (PPS.Planung.Technologien.Logging.PPSÄnderungsübersichtFormular dlg = new PPS.Planung.Technologien.Logging.PPSÄnderungsübersichtFormular(PPS.Planung.Technologien.Logging.HistoryTables.Arbeitskraft))
            {
                dlg.ShowDialog(this);
            }
        }

        /// <summary>
        /// Maske mit Daten laden.
        /// </summary>
        protected override void MaskenLaden()
        {
            // editiermodus is set to false while controls are filled so their change handlers do
            // not react to the loading itself; the old value is put back at the end, also after
            // an exception.
            bool editiermodusalt = editiermodus;
            this.editiermodus = false;
            try
            {
                // Each block below fills one tab when that tab is selected or bearbeiten is set;
                // with bearbeiten set all four run, so during editing the whole record is shown.
                if (aktArbeitskraft != null)
                {
                    // The shift list's print title names the current record.
                    lvSchichtModell.ListenDruckTitel = Sprachtools.Translate("Zeitplanung für ") + aktArbeitskraft.Bezeichnung;
                    if (tabControl2.SelectedTab == tabPageStammdaten || bearbeiten)
                    {
                        // Each picker is visible exactly when the record holds the matching link.
                        ucPersonal.Mitarbeiter = aktArbeitskraft.Personal;
                        ucPersonal.Visible = ucPersonal.Mitarbeiter != null;
                        ucLieferantenPicker.Lieferant = aktArbeitskraft.ExternerMA;
                        ucLieferantenPicker.Visible = ucLieferantenPicker.Lieferant != null;
                        ucLeiharbeiter.Leiharbeiter = aktArbeitskraft.Fremdpersonal;
                        ucLeiharbeiter.Visible = ucLeiharbeiter.Leiharbeiter != null;
                        tbAKNummer.Text = aktArbeitskraft.Nummer;
                        cbLeitstand.Checked = aktArbeitskraft.imLeitstand;
                        // With no UnterTyp the subtype picker keeps its previous value.
                        if (aktArbeitskraft.UnterTyp != null)
                        {
                            ucUntertyp.StrukturenID = aktArbeitskraft.UnterTyp.StrukturID;
                        }
                        rtbBeschreibung.Rtf = aktArbeitskraft.BeschreibungRTF;
                        rtbBeschreibungHistory.Rtf = aktArbeitskraft.BeschreibungHistoryRTF;
                        tbMatchCode.Text = aktArbeitskraft.MatchCode;

                        dateAngelegtAm.ZephirValue = (ZephirDate)aktArbeitskraft.AngelegtAm;
                        dateLetzteÄnderung.ZephirValue = aktArbeitskraft.LetzteÄnderung;

                        ucTeam.Ressource = aktArbeitskraft.Team;

                        // #7990 2
                        if (aktArbeitskraft != null)
                        {
                            // Status and lock dates are set only for records linked to Personal or
                            // Fremdpersonal; the lock dates also need a Feinplanung license and
                            // status Gesperrt, compared by ID.
                            AktualisiereStatus(aktArbeitskraft);
                            if (CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Feinplanung) > 0)
                            {
                                if (aktArbeitskraft.Personal != null || aktArbeitskraft.Fremdpersonal != null)
                                {
                                    if (aktArbeitskraft.StatusRessource.ID == PPS.Enumerations.RessourcenStatus.Gesperrt.ID)
                                    {
                                        // Ist die Ressource gesperrt müssen die Sperrdaten angezeigt werden (ab 2017SP2)
                                        dateGesperrtVon.ZephirValue = (ZephirDate)aktArbeitskraft.AbwVon;
                                        dateGesperrtBis.ZephirValue = (ZephirDate)aktArbeitskraft.AbwBis;
                                    }
                                }
                            }
                        }
                        // cobAKArt is set after the pickers; its SelectedIndexChanged handler does
                        // nothing here because editiermodus was set to false above.
                        cobAKArt.SelectedItem = aktArbeitskraft.ArbeitskraftArt;

                        ucWerkbereich.Organisationseinheit = aktArbeitskraft.Werkbereich;

                        arbeitskraftSuchPanel1.ActiveListView.Focus();

                    }

                    if (tabControl2.SelectedTab == tabPageFaktura || bearbeiten)
                    {
                        // Kostenstelle, Kostenträger and Lohnkosten_min are copied into the
                        // record's working fields before the controls are bound to them.
                        ucfaktorlohn.Einheit = aktArbeitskraft.EinheitLohn;
                        aktArbeitskraft.KST = aktArbeitskraft.Kostenstelle;
                        aktArbeitskraft.KTR = aktArbeitskraft.Kostenträger;
                        aktArbeitskraft.Kostenobjekt.KostenTPLohn = aktArbeitskraft.Lohnkosten_min;
                        ucKSTPicker.Kostenstelle = aktArbeitskraft.KST;
                        tbLohnkosten.Value = aktArbeitskraft.Kostenobjekt.KostenTPLohn;

                        // The cost controls are unlocked only for a stored record that was in edit
                        // mode before this call (editiermodusalt, since editiermodus is false at
                        // this point) and has a Personal with non-zero ID; otherwise they are
                        // locked. The unit picker is locked either way.
                        if (!aktArbeitskraft.IsNew &
                            editiermodusalt &&
                            aktArbeitskraft.Personal != null &&
                            aktArbeitskraft.Personal.ID != 0)
                        {
                            lvAlternativeLohn.Protected = false;
                            ucKSTPicker.Protected = false;
                            tbLohnkosten.Protected = false;
                        }
                        else
                        {
                            lvAlternativeLohn.Protected = true;
                            ucKSTPicker.Protected = true;
                            tbLohnkosten.Protected = true;
                        }
                        ucfaktorlohn.Protected = true;

                        MaskeLadenAlternativeLohnsätze();
                        lvAlternativeLohn.Empty();
                        if (aktArbeitskraft.AlternativeLohnkostenTabelle != null)
                            MaskeLadenAlternativeLohnsätze();

                        // The unit adjustment runs after the cost controls are filled, and
                        // Checke_lvAlternativeLohn then decides the list's protection in place of
                        // the setting made above.
                        UmrechnungLohnkostenMain();
                        Checke_lvAlternativeLohn(editiermodusalt);

                        arbeitskraftSuchPanel1.ActiveListView.Focus();

                    }

                    // && binds tighter than ||, so the order view is filled when the Aufträge tab
                    // is shown for the first time for this record, or on every call while
                    // bearbeiten is set.
                    if (!isLoadAufträge && tabControl2.SelectedTab == tabPageAuftraege || bearbeiten)
                    {
                        ucAuftragsverfolgung.Fill();
                        isLoadAufträge = true;

                        arbeitskraftSuchPanel1.ActiveListView.Focus();
                    }

                    // The print button follows the Planung tab: enabled when it is shown or during
                    // editing, disabled otherwise; tmpIressource is cleared before the capacity
                    // view is set up for this record.
                    if (tabControl2.SelectedTab == tabPagePlanung || bearbeiten)
                    {
                        LadenSchichtModell();

                        tsDrucken.Enabled = true;
                        ucKapazitätsübersicht.tmpIressource = null;
                        ucKapazitätsübersicht.InitKapazitätsÜbersicht(aktArbeitskraft);
                        arbeitskraftSuchPanel1.ActiveListView.Focus();
                    }
                    else
                    {
                        tsDrucken.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Load errors are reported, not thrown, so the finally block still restores
                // editiermodus.
                ZephirEvents.Notification(ex);
            }
            finally
            {
                editiermodus = editiermodusalt;
            }
        }

        /// <summary>
        /// Daten in List-View laden.
        /// </summary>
        private void MaskeLadenAlternativeLohnsätze()
        {
            // Rebuilds the list from AlternativeLohnkostenTabelle and needs aktArbeitskraft to be
            // set; when there is no table the list stays empty.
            lvAlternativeLohn.Empty();
            if (aktArbeitskraft.AlternativeLohnkostenTabelle != null)
            {
                foreach (ZephirDataRow zdr in aktArbeitskraft.AlternativeLohnkostenTabelle)
                {
                    // Each item starts with one empty cell per column, so cells can be addressed
                    // by each column header's Index.
                    ListViewItem lvi = new ListViewItem(new string[lvAlternativeLohn.Columns.Count]);
                    lvi.SubItems[chKostensatz.Index].Text = Format.NKSMinAnzeige(zdr.GetDecimal("fpLohnkosten"));
                    lvi.SubItems[chFaktor.Index].Text = Format.NKSMinAnzeige(zdr.GetDecimal("fpVKFaktor"));
                    lvi.SubItems[chVerrechnung.Index].Text = Format.NKSMinAnzeige(zdr.GetDecimal("fpVKPreis"));
                    lvi.SubItems[chBemerkung.Index].Text = zdr.GetString("aBezeichnung");

                    // etyp 0 shows Mehrarbeit and 1 shows Unterauslastung; any other value leaves
                    // the Art cell empty.
                    if (zdr.GetInt32("etyp") == 0)
                    {
                        lvi.SubItems[chArt.Index].Text = Sprachtools.Translate("Mehrarbeit");
                    }
                    else if (zdr.GetInt32("etyp") == 1)
                    {
                        lvi.SubItems[chArt.Index].Text = Sprachtools.Translate("Unterauslastung");
                    }

                    // The data row stays in Tag so lvAlternativeLohn_ItemLöschen can delete it
                    // directly.
                    lvi.Tag = zdr;

                    lvAlternativeLohn.Items.Add(lvi);
                }
            }
            UpdateButtons();
        }

        /// <summary>
        /// Selects the stored status only for records linked to Personal or Fremdpersonal; other
        /// records keep whatever the combo box showed before.
        /// </summary>
        private void AktualisiereStatus(Arbeitskraft arbeitskraft)
        {
            // #4025
            if (aktArbeitskraft.Fremdpersonal != null || aktArbeitskraft.Personal != null)
            {
                cobStatus.SelectedItem = aktArbeitskraft.StatusRessource;
            }
        }

        protected override void UpdateButtons()
        {
            // Save and discard are enabled for a loaded record that is modified or new.
            bool enabled = aktArbeitskraft != null && (aktArbeitskraft.Modified || aktArbeitskraft.IsNew);
            tsVerwerfen.Enabled = enabled;
            tsSpeichern.Enabled = enabled;

            // With a row selected, delete needs a stored record outside edit mode, and edit and
            // copy need a record outside edit mode; with no selection only Neu is enabled.
            // PrepareButtons then adjusts for the search mode.
            if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0)
            {
                tsLöschen.Enabled = aktArbeitskraft != null
                    && !aktArbeitskraft.IsNew
                    && !editiermodus;
                tsBearbeiten.Enabled = aktArbeitskraft != null && !editiermodus;
                tsNeu.Enabled = aktArbeitskraft != null;
                tsKopieren.Enabled = aktArbeitskraft != null && !editiermodus;
            }
            else
            {
                tsBearbeiten.Enabled = false;
                tsLöschen.Enabled = false;
                tsNeu.Enabled = true;
                tsKopieren.Enabled = false;
            }

            PrepareButtons(suche);
        }

        /// <summary>
        /// Im Anschluss an eine Änderung von aktArbitskraft.
        /// Ändert das entsprechende Item im ListView, nicht anwendbar nach Löschen
        /// </summary>
        private void UpdateListView()
        {
            // Updates the search list after a save without a new search; sub-items 0 to 3 hold
            // number, Bezeichnung, match code and subtype. inserting is set so that inserting and
            // sorting do not start selection handling.
            inserting = true;
            if (aktArbeitskraft.WasNew)
            {
                ListViewItem NewItem = new ListViewItem();
                // The row returned by InsertNewItem is padded with empty sub-items up to the
                // column count before its cells are written.
                NewItem = arbeitskraftSuchPanel1.ActiveListView.InsertNewItem(aktArbeitskraft.ID);
                while (NewItem.SubItems.Count < arbeitskraftSuchPanel1.ActiveListView.Columns.Count)
                {
                    NewItem.SubItems.Add("");
                }
                NewItem.SubItems[0].Text = aktArbeitskraft.Nummer;
                NewItem.SubItems[2].Text = aktArbeitskraft.MatchCode;
                NewItem.SubItems[1].Text = aktArbeitskraft.Bezeichnung;
                if (aktArbeitskraft.UnterTyp != null)
                {
                    NewItem.SubItems[3].Text = aktArbeitskraft.UnterTyp.Bezeichnung;
                }
                NewItem.Tag = aktArbeitskraft.ID;
                arbeitskraftSuchPanel1.ActiveListView.SortBy(0, true);
                // WasNew is cleared so a later save of the same record updates this row instead of
                // inserting another.
                aktArbeitskraft.WasNew = false;
            }
            else
            {
                // A stored record is found by its ID in Tag; when it is not in the list, nothing
                // changes.
                ListViewItem aktItem = arbeitskraftSuchPanel1.ActiveListView.FindByTag(aktArbeitskraft.ID);
                if (aktItem != null)
                {
                    while (aktItem.SubItems.Count < arbeitskraftSuchPanel1.ActiveListView.Columns.Count)
                    {
                        aktItem.SubItems.Add("");
                    }
                    aktItem.SubItems[0].Text = aktArbeitskraft.Nummer;
                    aktItem.SubItems[2].Text = aktArbeitskraft.MatchCode;
                    aktItem.SubItems[1].Text = aktArbeitskraft.Bezeichnung;
                    if (aktArbeitskraft.UnterTyp != null)
                    {
                        aktItem.SubItems[3].Text = aktArbeitskraft.UnterTyp.Bezeichnung;
                    }
                    arbeitskraftSuchPanel1.ActiveListView.SortBy();
                }
            }
            inserting = false;
        }

        #endregion // Methods

        #region override-Methods

        protected override void Neu()
        {
            //wird sonst 2mal aufgerufen
            if (inserting) return;
            // Proceeds only when Speicherabfrage returns true and Neu is allowed; between
            // KeinDatensatzAusgewählt and the construction below, aktArbeitskraft is null.
            if (Speicherabfrage()
                 && tsNeu.Enabled)
            {
                KeinDatensatzAusgewählt();
                BearbeitenVerlassen(true);
                LeereMaskeLaden(tabControl2);
                Editiermodus(true);
                ucPersonal.Focus();
                aktArbeitskraft = new PPS.Ressourcen.Mitarbeiter.Arbeitskraft();

                // Defaults for the new record: status Frei, the creation date without its time
                // part, and the record's Werkbereich.
                cobStatus.SelectedItem = PPS.Enumerations.RessourcenStatus.Frei;

                dateAngelegtAm.ZephirValue = (ZephirDate)aktArbeitskraft.AngelegtAm.Date;

                ucWerkbereich.Organisationseinheit = aktArbeitskraft.Werkbereich;

                inserting = true;
                inserting = false;

                Editiermodus(true);

                // The number is protected because the pickers fill it with a prefix in
                // ArbeitskraftFormular_Auswahlgeändert.
                tbAKNummer.Protected = true;
                ucKSTPicker.Protected = false;
                dateAngelegtAm.Protected = true;
                dateLetzteÄnderung.Protected = true;

                lvSchichtModell.Protected = false;
                // LadenSchichtModell returns without changes while the record has neither Personal
                // nor Fremdpersonal.
                Checke_lvAlternativeLohn(false);
                LadenSchichtModell();
                cobAKArt.Focus();
                tabControl2.SelectedTab = tabPageStammdaten;

                ucfaktorlohn.Einheit = aktArbeitskraft.EinheitLohn;
                // The unit picker is locked when Personal is the chosen kind; DatenAusDialog sets
                // a fixed unit once Personal is linked.
                ucfaktorlohn.Protected = ((AKArt)cobAKArt.SelectedItem == AKArt.Personal);
                UpdateButtons();

                // The labour cost field is unlocked for the newly created record.
                tbLohnkosten.Protected = false;
            }
        }

        protected override void Bearbeiten()
        {
            // Ignored without a record or when the record is already in edit mode.
            if (aktArbeitskraft == null || aktArbeitskraft.Editiermodus)
                return;

            try
            {
                // When QueryEditmode returns true the mask is reloaded before editing starts, in
                // addition to the full reload further down.
                if (aktArbeitskraft.QueryEditmode())
                {
                    MaskenLaden();
                }
                Editiermodus(true);
                rtbBeschreibung.Focus();
                //#4036
                bearbeiten = true;

                Checke_lvAlternativeLohn(false);

                ucKSTPicker.Protected = false;
                tbLohnkosten.Protected = false;

                dateAngelegtAm.Protected = true;
                dateLetzteÄnderung.Protected = true;
                cobAKArt.Protected = true;
                tbAKNummer.Protected = true;
                lvSchichtModell.Protected = false;
                // bearbeiten is already true, so this reload fills every tab; afterwards the
                // Personal and unit pickers are locked along with the kind and number.
                MaskenLaden();

                ucPersonal.Protected = true;
                ucfaktorlohn.Protected = true;

                // #5024
                dateGesperrtVon.Protected = true;
                dateGesperrtBis.Protected = true;
            }
            catch (System.ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
            UpdateButtons();
        }

        protected override bool Speichern()
        {
            // Saving needs all controls valid, save enabled, a chosen kind and the matching picker
            // filled; otherwise the buttons are refreshed and false is returned.
            if (ValidateAllControls(tabControl2) && tsSpeichern.Enabled
                && ValidierePersonalPicker() && ValidiereAKComboBox() && ValidiereFremdpersonalPicker())
            {
                try
                {
                    // A Werkbereich is mandatory.
                    if (ucWerkbereich.Organisationseinheit == null)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Einer Arbeitskraft muss ein Werkbereich zugeordnet werden."));
                        return false;
                    }
                    bool licenceLeitstand = CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Feinplanung) > 0;
                    // The chosen status is checked against the stored one. A change to InProd is
                    // refused when Feinplanung is licensed or the record is not InProduktion;
                    // keeping InProd passes.
                    if ((PPS.Enumerations.RessourcenStatus)cobStatus.SelectedItem == PPS.Enumerations.RessourcenStatus.InProd)
                    {
                        if (aktArbeitskraft.StatusRessource != PPS.Enumerations.RessourcenStatus.InProd)
                            if (licenceLeitstand || !aktArbeitskraft.InProduktion)
                            {
                                cobStatus.Focus();
                                ZephirEvents.Notification(Sprachtools.Translate("Die Arbeitskraft ist zur Zeit nirgendwo eingeplant oder sie ist gesperrt."));
                                return false;
                            }
                    }
                    else if ((PPS.Enumerations.RessourcenStatus)cobStatus.SelectedItem == PPS.Enumerations.RessourcenStatus.Frei)
                    {
                        // Frei is refused while the stored status is InProd, and from Gesperrt
                        // when Feinplanung is licensed; without that license Gesperrt to Frei
                        // passes.
                        if (aktArbeitskraft.StatusRessource == PPS.Enumerations.RessourcenStatus.InProd)
                        {
                            cobStatus.Focus();
                            ZephirEvents.Notification(Sprachtools.Translate("Die Arbeitskraft ist zur Zeit eingeplant."));
                            return false;
                        }

                        if (aktArbeitskraft.StatusRessource == PPS.Enumerations.RessourcenStatus.Gesperrt)
                        {
                            // #5030
                            if (licenceLeitstand)
                            {
                                cobStatus.Focus();
                                ZephirEvents.Notification(Sprachtools.Translate("Die Arbeitskraft ist zur Zeit gesperrt. Bitte ändern Sie die Abwesenheit in der Zeitwirtschaft."));
                                return false;
                            }
                        }
                    }
                    else if ((PPS.Enumerations.RessourcenStatus)cobStatus.SelectedItem == PPS.Enumerations.RessourcenStatus.Gesperrt)
                    {
                        // #5102
                        if (aktArbeitskraft.StatusRessource == PPS.Enumerations.RessourcenStatus.Frei || aktArbeitskraft.StatusRessource == PPS.Enumerations.RessourcenStatus.InProd)
                        {
                            // Gesperrt from Frei or InProd is refused only with a Feinplanung
                            // license.
                            if (licenceLeitstand)
                            {
                                cobStatus.Focus();
                                ZephirEvents.Notification(Sprachtools.Translate("Die Arbeitskraft ist zur Zeit freigegeben oder in Produktion. Bitte fügen Sie die Abwesenheit in der Zeitwirtschaft hinzu."));
                                return false;
                            }
                        }
                    }
                    // Mask values reach the record only after the checks, so a refused save leaves
                    // the record as it was.
                    DatenAusDialog();
                    aktArbeitskraft.Save();
                    // After saving, edit mode stays on with number, kind and unit locked; the cost
                    // controls are unlocked for a Personal with non-zero ID.
                    Editiermodus(true);

                    tbAKNummer.Protected = true;
                    cobAKArt.Protected = true;
                    ucfaktorlohn.Protected = true;

                    if (aktArbeitskraft.Personal != null && aktArbeitskraft.Personal.ID != 0)
                    {
                        lvAlternativeLohn.Protected = false;
                        ucKSTPicker.Protected = false;
                        tbLohnkosten.Protected = false;
                    }

                    UpdateButtons();
                    // UpdateListView runs before MaskenLaden, and bearbeiten is cleared only after
                    // the reload, so that reload still fills every tab when editing began through
                    // Bearbeiten.
                    UpdateListView();
                    MaskenLaden();

                    Checke_lvAlternativeLohn(false);

                    bearbeiten = false;
                    return true;
                }
                catch (DatabaseLibrary.Base.ZephirDuplicateEntryException)
                {
                    // A duplicate entry on save is reported as Personal already in use.
                    ZephirEvents.Notification(Sprachtools.Translate("Das Personal wurde bereits verwendet!\nBitte wählen Sie ein anderes Personal aus!"));
                    return false;
                }
                catch (System.ApplicationException ex)
                {
                    ZephirEvents.Notification(ex);
                    return false;
                }
            }
            UpdateButtons();
            return false;
        }

        protected override void Verwerfen()
        {
            // Discards only when editing, discard is enabled and the record is modified; otherwise
            // edit mode is left and the mask reloaded.
            if (editiermodus && tsVerwerfen.Enabled && aktArbeitskraft.Modified)
            {
                // A new record's list entry is removed by ID; a stored record's mask is reloaded
                // before Reject.
                if (aktArbeitskraft.IsNew)
                {
                    arbeitskraftSuchPanel1.ActiveListView.DeleteItem(aktArbeitskraft.ID);
                }
                if (!aktArbeitskraft.IsNew)
                {
                    MaskenLaden();
                }
                aktArbeitskraft.Reject();
                Editiermodus(false);

                // After Reject the record is checked again: a deleted one leaves the list, and one
                // still marked new is replaced by the selected row's record or, with no selection,
                // by an empty mask.
                if (aktArbeitskraft.Deleted)
                {
                    arbeitskraftSuchPanel1.ActiveListView.DeleteItem(aktArbeitskraft.ID);
                }
                if (aktArbeitskraft.IsNew)
                {
                    if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0)
                    {
                        // The row's Tag holds the record ID as an int.
                        aktArbeitskraft = new Arbeitskraft((int)arbeitskraftSuchPanel1.ActiveListView.Items[arbeitskraftSuchPanel1.ActiveListView.SelectedIndices[0]].Tag);
                        ucAuftragsverfolgung.Ressource = aktArbeitskraft;
                        isLoadAufträge = false;
                        MaskenLaden();
                    }
                    else
                    {
                        KeinDatensatzAusgewählt();
                    }
                }
            }
            else
            {
                Editiermodus(false);
                MaskenLaden();
            }
            bearbeiten = false;
            UpdateButtons();
        }

        protected override void Löschen()
        {
            if (tsLöschen.Enabled && aktArbeitskraft != null)
            {
                // Asks first with No as the default button; on Yes the record is deleted and the
                // selected row is removed by its Tag. If Delete throws, the error is reported and
                // the list is not touched.
                if (MessageBox.Show(this, Sprachtools.Translate("Diese Arbeitskraft wirklich löschen?"), Sprachtools.Translate("Arbeitskraft löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    try
                    {
                        aktArbeitskraft.Delete();
                        if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0)
                        {
                            arbeitskraftSuchPanel1.ActiveListView.DeleteItem(arbeitskraftSuchPanel1.ActiveListView.SelectedItems[0].Tag);
                        }
                    }
                    catch (System.ApplicationException ex)
                    {
                        ZephirEvents.Notification(ex);
                    }
                }
            }
            UpdateButtons();
        }

        protected override void Kopieren()
        {
            // Von ZephirBaseForm vorgeschrieben, Funktion hier nicht benutzt.
        }

        protected override void Drucken()
        {
            // Monatsübersicht auslastung für eine Ressource

            try
            {
                // Builds the monthly load report for the current record from the date shown in the
                // capacity view.
                PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung report = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung();
                report.InitKapazitätMonatauslastung(aktArbeitskraft, ucKapazitätsübersicht.GetDate, true);

            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
            }

        }
        #endregion // override-Methods

        #region SchichtModell
        protected void LadenSchichtModell()
        {
            // Returns without touching the list when the record has neither Personal nor
            // Fremdpersonal; otherwise the table comes from Personal when set, else from
            // Fremdpersonal.
            if (aktArbeitskraft.Personal == null && aktArbeitskraft.Fremdpersonal == null) return; //Neue Person;
            lvSchichtModell.Empty();
            ZephirDataTable datenTabellePersonalSchichtModell = null;

            if (aktArbeitskraft.Personal != null)
            {
                datenTabellePersonalSchichtModell = aktArbeitskraft.Personal.DataTableLvSchichtModell();
            }
            else
            {
                datenTabellePersonalSchichtModell = aktArbeitskraft.Fremdpersonal.DataTableLvSchichtModell();
            }
            // Positions count from 1 in row order; names are resolved in the user's ISO 639-2/B
            // language.
            int pos = 1;
            ISOcode isoCode = User.Current.ISO639_2B;


            foreach (ZephirDataRow zdr in datenTabellePersonalSchichtModell)
            {
                ListViewItem lvi = new ListViewItem(new string[lvSchichtModell.Columns.Count]);
                Betriebskalender.SchichtModell.SchichtModellHistorySet zSMHistSet = new Betriebskalender.SchichtModell.SchichtModellHistorySet();
                Betriebskalender.SchichtModell.SchichtModell zSchichtModell = new Betriebskalender.SchichtModell.SchichtModell(true);
                zSchichtModell.Nummer = zdr.GetInt32("AModellNummer").ToString();
                // Model number "0" is shown as the translated Standardschichtmodell; other names
                // are read from the localized JSON text.
                zSchichtModell.Bezeichnung = zSchichtModell.Nummer == "0" ? Sprachtools.Translate("Standardschichtmodell") : new ZJson(isoCode, zdr.GetString("aBezeichnung")).GetString();
                zSchichtModell.ID = zdr.GetInt32("SchichtModellID");
                zSMHistSet.SchichtModellHistorySetID = zdr.GetInt32("SchichtModellHistorySetID");
                zSMHistSet.SchichtModellSetID = aktArbeitskraft.SchichtModellSetID;
                zSMHistSet.Eintrittsdatum = zdr.GetZephirDate("Eintrittsdatum");
                zSMHistSet.Austrittsdatum = zdr.GetZephirDate("Austrittsdatum");
                zSMHistSet.Anfangsschicht = new ZJson(isoCode, zdr.GetString("Anfangsschicht")).GetString();
                zSMHistSet.ArbeitsplatzID = zdr.GetNullsafeInt("ArbeitsplatzID");
                zSMHistSet.AktSchichtModell = zSchichtModell;
                // The history set, with its shift model attached, goes into Tag for
                // SchichtmodellBearbeiten and SchichtmodellLöschen.
                lvi.Tag = zSMHistSet;
                lvi.SubItems[chPos.Index].Text = pos.ToString();
                lvi.SubItems[chName.Index].Text = zdr.GetString("AModellNummer") == "0" ? Sprachtools.Translate("Standardschichtmodell") : new ZJson(isoCode, zdr.GetString("aBezeichnung")).GetString();
                lvi.SubItems[chDVon.Index].Text = zdr.GetZephirDate("Eintrittsdatum").Date.ToShortDateString();
                // The end date cell stays empty when there is no Austrittsdatum.
                if (zdr.GetZephirDate("Austrittsdatum") != null)
                    lvi.SubItems[chDBis.Index].Text = Sprachtools.Translate("{0}", zdr.GetZephirDate("Austrittsdatum").Date.ToShortDateString());
                lvi.SubItems[chSchichtmodellNr.Index].Text = zSchichtModell.Nummer;
                lvi.SubItems[chAnfangsschicht.Index].Text = zSMHistSet.Anfangsschicht;
                lvi.SubItems[chArbeitsplatz.Index].Text = new ZJson(isoCode, zdr.GetString("Arbeitsplatz")).GetString(); // #4029
                lvSchichtModell.Items.Add(lvi);
                pos++;
            }

        } // private void LadenSchichtModell()

        private void SchichtmodellNeu()
        {
            // Needs a valid mask and a linked person; the dialog's result is saved under that
            // person's SchichtmodellsetID and the list reloaded. Cancel or no selection in the
            // dialog changes nothing.
            if (!ValidateAllControls(this) || (aktArbeitskraft.Personal == null && aktArbeitskraft.Fremdpersonal == null)) return; //Neue Person;
            if (aktArbeitskraft.Personal != null)
            {
                using (PersonalModul.SchichtModellZuordnungDialog dlg = new PersonalModul.SchichtModellZuordnungDialog(aktArbeitskraft.Personal))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        if (dlg.GewaehlteSchichtModellHistorySet != null)
                        {
                            Betriebskalender.SchichtModell.SchichtModellHistorySet smHist = dlg.GewaehlteSchichtModellHistorySet;
                            //Neu
                            smHist.SchichtModellHistorySetSave(aktArbeitskraft.Personal.SchichtmodellsetID);
                            LadenSchichtModell();
                        }
                    }

                }
            }
            else
            {
                using (PersonalModul.SchichtModellZuordnungDialog dlg = new PersonalModul.SchichtModellZuordnungDialog(aktArbeitskraft.Fremdpersonal))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        if (dlg.GewaehlteSchichtModellHistorySet != null)
                        {
                            Betriebskalender.SchichtModell.SchichtModellHistorySet smHist = dlg.GewaehlteSchichtModellHistorySet;
                            //Neu
                            smHist.SchichtModellHistorySetSave(aktArbeitskraft.Fremdpersonal.SchichtmodellsetID);
                            LadenSchichtModell();
                        }
                    }

                }
            }

        } // private void SchichtmodellNeu()

        private void SchichtmodellBearbeiten()
        {
            if (lvSchichtModell.SelectedItems.Count == 0 || lvSchichtModell.SelectedItems[0].Tag == null)
                return;
            // The selected entry's ID is written onto the dialog's result, so
            // SchichtModellHistorySetUpdate targets that entry.
            int histSetID = 0;
            Betriebskalender.SchichtModell.SchichtModellHistorySet smHist = (Betriebskalender.SchichtModell.SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag;
            histSetID = smHist.SchichtModellHistorySetID;
            if (aktArbeitskraft.Personal != null)
            {
                // Personal passes PersID with true, Fremdpersonal passes LeihArbID with false.
                using (PersonalModul.SchichtModellZuordnungDialog dlg = new PersonalModul.SchichtModellZuordnungDialog(smHist, aktArbeitskraft.Personal.PersID, true))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        if (dlg.GewaehlteSchichtModellHistorySet != null)
                        {
                            //Neu
                            Betriebskalender.SchichtModell.SchichtModellHistorySet StartEnd = dlg.GewaehlteSchichtModellHistorySet;
                            StartEnd.SchichtModellHistorySetID = histSetID;
                            StartEnd.SchichtModellHistorySetUpdate();
                            LadenSchichtModell();
                        }
                    }
                }
            }
            else
            {
                using (PersonalModul.SchichtModellZuordnungDialog dlg = new PersonalModul.SchichtModellZuordnungDialog(smHist, aktArbeitskraft.Fremdpersonal.LeihArbID, false))
                {
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        if (dlg.GewaehlteSchichtModellHistorySet != null)
                        {
                            //Neu
                            Betriebskalender.SchichtModell.SchichtModellHistorySet StartEnd = dlg.GewaehlteSchichtModellHistorySet;
                            StartEnd.SchichtModellHistorySetID = histSetID;
                            StartEnd.SchichtModellHistorySetUpdate();
                            LadenSchichtModell();
                        }
                    }
                }
            }

        } // private void SchichtmodellBearbeiten()

        private void SchichtmodellLöschen()
        {
            if (lvSchichtModell.SelectedItems.Count == 0 || lvSchichtModell.SelectedItems[0].Tag == null)
                return;
            // With exactly two entries deletion is refused with a warning; any other count goes on
            // to the checks below.
            if (lvSchichtModell.Items.Count == 2)
            {
                MessageBox.Show(this, Sprachtools.Translate("Die Schichtmodellvoreinstellung darf nicht gelöscht werden."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Deleting also needs edit mode, focus on the list and a Yes answer, with No as the
            // default button.
            if (editiermodus && this.lvSchichtModell.Focused)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Dieses Schichtmodell wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    try
                    {
                        int SchichtModellHistoryID = ((Betriebskalender.SchichtModell.SchichtModellHistorySet)this.lvSchichtModell.SelectedItems[0].Tag).SchichtModellHistorySetID;
                        //Neu
                        if (aktArbeitskraft.Personal != null)
                        {
                            aktArbeitskraft.Personal.SchichtModellLoeschen(SchichtModellHistoryID);
                        }
                        else
                        {
                            aktArbeitskraft.Fremdpersonal.SchichtModellLoeschen(SchichtModellHistoryID);

                        }
                        LadenSchichtModell();
                    }
                    catch (System.ApplicationException)
                    {
                        // An ApplicationException from the delete is shown as a notification and
                        // the list is not reloaded.
                        ZephirEvents.Notification("Das Schichtmodell kann nicht gelöscht werden, weil der Mitarbeiter gerade bearbeitet wird.", Sprachtools.Translate("Löschen"));
                    }
                }
            }
        } // private void SchichtmodellLöschen()



        #endregion // SchichtModell

        #region EventHandler

        private void ArbeitskraftListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (inserting) return;
            // isNew is taken before Speicherabfrage runs.
            bool isNew = false;
            if (aktArbeitskraft != null)
            {
                isNew = aktArbeitskraft.IsNew;
            }
            if (!Speicherabfrage())
                return;
            // A selection loads that row's record unless the record left behind was new; clicking
            // a row while a new record is shown clears the mask instead.
            if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0 && !isNew)
            {

                // Edit mode is left only when pageflag is false.
                if (!pageflag)
                {
                    Editiermodus(false);
                }
                aktArbeitskraft = new Arbeitskraft((int)arbeitskraftSuchPanel1.ActiveListView.Items[arbeitskraftSuchPanel1.ActiveListView.SelectedIndices[0]].Tag);
                ucAuftragsverfolgung.Ressource = aktArbeitskraft;
                // Resetting isLoadAufträge lets the Aufträge tab fill once for the newly assigned
                // record.
                isLoadAufträge = false;
                MaskenLaden();
                miDatensatzÄnderungen.Enabled = true;
            }
            else
            {
                KeinDatensatzAusgewählt();
                miDatensatzÄnderungen.Enabled = false;
            }
            UpdateButtons();
        }

        private void ArbeitskraftListView_ItemActivate(object sender, System.EventArgs e)
        {
            // Activation starts editing only when a row is selected and Bearbeiten is enabled.
            if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0 && tsBearbeiten.Enabled)
            {
                Bearbeiten();
            }
        }

        private void tabControl2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (aktArbeitskraft != null)
            {
                // Reloads on every tab change except a switch to Kosten while the record is new,
                // modified or under bearbeiten. There a new record gets the cost controls locked
                // and a hint; a modified or edited stored record keeps the mask as it is.
                if (!aktArbeitskraft.IsNew && !aktArbeitskraft.Modified && !bearbeiten || tabControl2.SelectedTab != tabPageFaktura)
                {
                    MaskenLaden();
                }
                else
                {
                    if (tabControl2.SelectedTab == tabPageFaktura && aktArbeitskraft.IsNew)
                    {
                        lvAlternativeLohn.Protected = true;
                        ucKSTPicker.Protected = true;
                        tbLohnkosten.Protected = true;
                        ucfaktorlohn.Protected = true;
                        MessageBox.Show(this, Sprachtools.Translate("Sie müssen den Datensatz erst speichern, bevor Sie die Kostenstelle und die Lohnkosten bearbeiten können."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        private void lvAlternativeLohn_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // Stops only when edit mode is off and Bearbeiten is disabled; either one suffices to
            // continue.
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            // Alternative wages need a stored record.
            if (aktArbeitskraft.IsNew)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Bitte speichern Sie den aktuellen Datensatz bevor sie alternative Lohnsätze hinzufügen!"));
                return;
            }
            using (AlternativeLohnsätzeDialog dlg = new AlternativeLohnsätzeDialog(aktArbeitskraft))
            {
                // Edit mode is switched on before the dialog opens; on OK the dialog's data is
                // applied and the record marked modified. The list is rebuilt whatever the result.
                Editiermodus(true);
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    dlg.DatenZuweisen();
                    dlg.Close();
                    aktArbeitskraft.SetModified();
                }
            }
            MaskeLadenAlternativeLohnsätze();
        }

        private void lvAlternativeLohn_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            // Works only with a focused list and a selection. The data rows behind the selected
            // items are deleted first, the items are then removed through a copied array, and
            // Update(true) writes the table before the list is rebuilt from it.
            ListViewItem[] lviRec = new ListViewItem[lvAlternativeLohn.SelectedItems.Count];
            if (lvAlternativeLohn.SelectedItems.Count > 0 && lvAlternativeLohn.Focused)
            {
                for (int i = 0; i < lvAlternativeLohn.SelectedItems.Count; i++)
                {
                    ((ZephirDataRow)lvAlternativeLohn.SelectedItems[i].Tag).Delete();
                }
                lvAlternativeLohn.SelectedItems.CopyTo(lviRec, 0);
                for (int i = 0; i < lvAlternativeLohn.SelectedItems.Count; i++)
                {
                    lviRec[i].Remove();
                }
                aktArbeitskraft.AlternativeLohnkostenTabelle.Update(true);
                aktArbeitskraft.SetModified();
                MaskeLadenAlternativeLohnsätze();
            }
        }

        private void lvAlternativeLohn_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            if (lvAlternativeLohn.Focused)
            {
                Editiermodus(true);
                int index = -1;
                // The dialog gets the focused item's index minus one; for the third row (index 2)
                // that is 1.
                index = lvAlternativeLohn.FocusedItem.Index - 1;

                // On OK the dialog overwrites the entry at that index and the record is marked
                // modified; the list is rebuilt either way.
                using (AlternativeLohnsätzeDialog dlg = new AlternativeLohnsätzeDialog(aktArbeitskraft))
                {
                    dlg.DialogdatenLaden(index);
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                    {
                        dlg.DialogdatenÜberschreiben(index);
                        dlg.Close();
                        aktArbeitskraft.SetModified();
                    }
                }
                MaskeLadenAlternativeLohnsätze();
            }
            else
            {
                MessageBox.Show(this, Sprachtools.Translate("Es ist kein Eintrag zum Bearbeiten ausgewählt."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void cobAKArt_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (inserting)
                return;
            // Reacts only in edit mode and outside inserting, switching which picker is visible
            // for the chosen kind.
            if (editiermodus)
            {
                if ((AKArt)cobAKArt.SelectedItem == AKArt.Personal)
                {
                    ucPersonal.Visible = true;
                    ucLieferantenPicker.Visible = false;
                    ucLeiharbeiter.Visible = false;
                    ucfaktorlohn.Protected = true;
                    // Personal: alternative wages stay locked until a Personal with non-zero ID is
                    // linked, and Werkbereich follows the chosen person's Bereich when it has one,
                    // else the record's own.
                    lvAlternativeLohn.Protected = aktArbeitskraft.Personal == null || aktArbeitskraft.PersonalID == 0;
                    ucWerkbereich.Organisationseinheit = ucPersonal.Mitarbeiter != null && ucPersonal.Mitarbeiter.Bereich != null && ucPersonal.Mitarbeiter.Bereich.Werkbereich != null ? (PPS.Organisationseinheiten.Werkbereich)ucPersonal.Mitarbeiter.Bereich.Werkbereich : aktArbeitskraft.Werkbereich;
                }
                else if ((AKArt)cobAKArt.SelectedItem == AKArt.Fremdpersonal)
                {
                    ucPersonal.Visible = false;
                    ucLieferantenPicker.Visible = false;
                    ucLeiharbeiter.Visible = true;
                    ucfaktorlohn.Protected = true;
                    // Fremdpersonal: the list is locked when a Leiharbeiter is already linked;
                    // otherwise its protection is left unchanged.
                    if (aktArbeitskraft.Fremdpersonal != null)
                    {
                        lvAlternativeLohn.Protected = true;
                    }
                    ucWerkbereich.Organisationseinheit = ucLeiharbeiter.Leiharbeiter != null && ucLeiharbeiter.Leiharbeiter.Bereich != null && ucLeiharbeiter.Leiharbeiter.Bereich.Werkbereich != null ? (PPS.Organisationseinheiten.Werkbereich)ucLeiharbeiter.Leiharbeiter.Bereich.Werkbereich : aktArbeitskraft.Werkbereich;
                }
            }
        }

        private void ArbeitskraftFormular_Auswahlgeändert(object sender, EventArgs e)
        {
            // Shared by all three pickers and dispatched on the sender's type; the number is a
            // prefix letter plus the picked number, so number 17 gives "L17" for a Leiharbeiter,
            // "E17" for a supplier and "P17" for Personal. A null pick changes nothing.
            if (sender != null)
            {
                if (sender is PersonalModul.Leiharbeiter.LeiharbeiterPicker)
                {
                    if (((PersonalModul.Leiharbeiter.LeiharbeiterPicker)sender).Leiharbeiter != null)
                    {
                        tbAKNummer.Text = "L" + ((PersonalModul.Leiharbeiter.LeiharbeiterPicker)sender).Leiharbeiter.Nummer.ToString();

                        // A Kostensatz per minute is used as is; any other unit is divided by 60,
                        // so 30 becomes 0.5.
                        if (((PersonalModul.Leiharbeiter.LeiharbeiterPicker)sender).Leiharbeiter.KostenPro == PersonalModul.Leiharbeiter.Kostensatzeinheit.Minute)
                        {
                            tbLohnkosten.Value = ((PersonalModul.Leiharbeiter.LeiharbeiterPicker)sender).Leiharbeiter.Kostensatz;
                        }
                        else
                        {
                            tbLohnkosten.Value = ((PersonalModul.Leiharbeiter.LeiharbeiterPicker)sender).Leiharbeiter.Kostensatz / (60 / 1);
                        }
                    }
                }
                else if (sender is WaWi.Geschäftspartner.LieferantenPicker)
                {
                    if (((LieferantenPicker)sender).Lieferant != null)
                    {
                        tbAKNummer.Text = "E" + ((WaWi.Geschäftspartner.Geschäftspartner)((LieferantenPicker)sender).Lieferant).Nummer.ToString();
                    }
                }
                else if (sender is PersonalModul.PersonalPicker)
                {
                    if (((PersonalModul.PersonalPicker)sender).Mitarbeiter != null)
                    {
                        tbAKNummer.Text = "P" + ((PersonalModul.PersoBaseClass)(((PersonalModul.PersonalPicker)sender).Mitarbeiter)).Nummer.ToString();
                        tbLohnkosten.Value = ((PersonalModul.PersonalPicker)sender).Mitarbeiter.Lohnkosten_min;
                        // The Personal branch writes into the record regardless of edit mode, so
                        // aktArbeitskraft must be set; the Kostenstelle goes to the picker and the
                        // alternative wages are rebuilt.
                        aktArbeitskraft.Personal = ((PersonalModul.PersonalPicker)sender).Mitarbeiter;
                        aktArbeitskraft.PersonalID = aktArbeitskraft.Personal.PersID;
                        ucKSTPicker.Kostenstelle = ((PersonalModul.PersonalPicker)sender).Mitarbeiter.AktKostenstelle;
                        MaskeLadenAlternativeLohnsätze();
                    }
                }
            }
        }

        #region ComboBox Überprüfungen
        private bool ValidiereAKComboBox()
        {

            // Outside edit mode the check passes.
            if (this.editiermodus && this.cobAKArt.SelectedIndex < 0)
            {
                this.cobAKArt.Focus();
                ZephirEvents.Notification(Sprachtools.Translate("Wählen Sie bitte eine Arbeitskraftart aus!"));
                return false;
            }
            else
            {
                return true;
            }
        }

        private void lvSchichtModell_ItemHinzufügen(object sender, ListViewEditEventArgs e)
        {
            // Same guard as for alternative wages: edit mode or an enabled Bearbeiten button
            // suffices.
            if (!editiermodus && !tsBearbeiten.Enabled)
                return;
            SchichtmodellNeu();
        }

        private void lvSchichtModell_ItemBearbeiten(object sender, ListViewEditEventArgs e)
        {
            // Editing a shift entry needs edit mode; an enabled Bearbeiten button is not enough
            // here.
            if (editiermodus)
            {
                SchichtmodellBearbeiten();
            }

        }

        private void lvSchichtModell_ItemLöschen(object sender, ListViewEditEventArgs e)
        {
            // All checks happen in SchichtmodellLöschen.
            SchichtmodellLöschen();
        }

        protected override void OnContextMenuAnpassen(ZephirListView lv)
        {
            // Adds a Verwendung entry framed by separators to the search list's context menu when
            // a record is loaded.
            if (arbeitskraftSuchPanel1.ActiveListView == lv && aktArbeitskraft != null)
            {
                itemMenu.MenuItems.Add("-");
                itemMenu.MenuItems.Add(Sprachtools.Translate("Verwendung"), new EventHandler(miVerwendung_Click));
                itemMenu.MenuItems.Add("-");
            }
        }


        private void miVerwendung_Click(object sender, EventArgs e)
        {
            // Looks up usages by the record's RessourcenHeaderID.
            using (RessourcenVerwendungsDlg rdvdlg = new RessourcenVerwendungsDlg(aktArbeitskraft.RessourcenHeaderID))
            {
                rdvdlg.ShowDialog(this);
            }
        }
        #endregion //ComboBox Überprüfungen

        private void tbLohnkosten_Validated(object sender, EventArgs e)
        {
            // Writes the value into both cost fields as soon as the box validates, the same pair
            // that DatenAusDialog writes on save.
            if (aktArbeitskraft != null)
            {
                aktArbeitskraft.Kostenobjekt.KostenTPLohn = tbLohnkosten.Value;
                aktArbeitskraft.Kostenobjekt.KostenTS = tbLohnkosten.Value;
            }
        }

        private void ucPersonal_AuswahlGeändert(object sender, EventArgs e)
        {
            // In edit mode, copies the picker's PersID and takes Werkbereich from the person's
            // Bereich when it has one, otherwise keeps the record's value. Wired in
            // InitializeComponent, so it was subscribed before the shared handler added in
            // InitForm.
            if (editiermodus)
            {
                aktArbeitskraft.PersonalID = ucPersonal.PersID;
                if (ucPersonal.Mitarbeiter != null && ucPersonal.Mitarbeiter.Bereich != null && ucPersonal.Mitarbeiter.Bereich.Werkbereich != null)
                {
                    ucWerkbereich.Organisationseinheit = (PPS.Organisationseinheiten.Werkbereich)ucPersonal.Mitarbeiter.Bereich.Werkbereich;
                }
                else
                {
                    ucWerkbereich.Organisationseinheit = aktArbeitskraft.Werkbereich;
                }
            }
        }

        private void ucLeiharbeiter_AuswahlGeändert(object sender, EventArgs e)
        {
            // The same as the Personal handler, using the picker's LeihArbID and the
            // Leiharbeiter's Bereich.
            if (editiermodus)
            {
                aktArbeitskraft.LeiharbeiterID = ucLeiharbeiter.LeihArbID;
                if (ucLeiharbeiter.Leiharbeiter != null && ucLeiharbeiter.Leiharbeiter.Bereich != null && ucLeiharbeiter.Leiharbeiter.Bereich.Werkbereich != null)
                {
                    ucWerkbereich.Organisationseinheit = (PPS.Organisationseinheiten.Werkbereich)ucLeiharbeiter.Leiharbeiter.Bereich.Werkbereich;
                }
                else
                {
                    ucWerkbereich.Organisationseinheit = aktArbeitskraft.Werkbereich;
                }
            }
        }

        private void cbLeitstand_CheckedChanged(object sender, EventArgs e)
        {
            // Written to the record on every change, including when MaskenLaden sets Checked while
            // loading, because this handler does not check editiermodus.
            if (aktArbeitskraft != null)
            {
                aktArbeitskraft.imLeitstand = cbLeitstand.Checked;
            }
        }

        private bool ValidierePersonalPicker()
        {
            // Fails only in edit mode with Personal as the chosen kind and no person picked.
            if (this.editiermodus && ucPersonal.Mitarbeiter == null && (AKArt)this.cobAKArt.SelectedItem == AKArt.Personal)
            {
                this.ucPersonal.Focus();

                ZephirEvents.Notification(Sprachtools.Translate("Wählen Sie bitte Personal aus!"));

                return false;
            }
            else
            {
                return true;
            }
        }

        private bool ValidiereFremdpersonalPicker()
        {
            // The same rule for Fremdpersonal and the Leiharbeiter picker.
            if (this.editiermodus && ucLeiharbeiter.Leiharbeiter == null && (AKArt)this.cobAKArt.SelectedItem == AKArt.Fremdpersonal)
            {
                this.ucLeiharbeiter.Focus();

                ZephirEvents.Notification(Sprachtools.Translate("Wählen Sie bitte Fremdpersonal aus!"));

                return false;
            }
            else
            {
                return true;
            }
        }


        #endregion //EventHandler

    }
}
