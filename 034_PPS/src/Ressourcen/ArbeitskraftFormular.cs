/*
 * Provides the Windows Forms editor for Arbeitskraft records, with a search list on the left and
 * four tabs on the right. Selecting a list entry builds an Arbeitskraft from the ID in the item's
 * Tag, and MaskenLaden fills only the controls of the visible tab, or every tab while bearbeiten
 * is true. Before Save, DatenAusDialog copies the controls back into the record. Neu, Bearbeiten,
 * Speichern, Verwerfen and Löschen switch edit mode and control protection, and each ends by
 * calling UpdateButtons. The flag inserting mutes the list and combo handlers while code changes
 * them, and isLoadAufträge makes the order tab fill once per selected record.
 */
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;
namespace PPS.Ressourcen {
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.BaseControls;
    using System;
    using WindowsControlLibrary.Misc;
    using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Collections;
    using DatabaseLibrary;
    using WindowsControlLibrary;
    using DatabaseLibrary.Base;
    using WindowsControlLibrary.SpecialControls;
    using WindowsControlLibrary.Logging;
    using CallaTia;
    using Fenvito;
    using WindowsControlLibrary.Globalization;
    

    /// <summary>
    ///     FormularKlasse für die Arbeitskräfte
    /// </summary>
    public class ArbeitskraftFormular : ZephirBaseForm {
        #region Variablen

        private ZephirLabel label16;
        private ZephirLabel label18;
        private ZephirLabel label19;
        private ZephirLabel label22;
        private GroupBox groupBox3;
        private ZephirLabel label11;
        private ZephirLabel label10;
        private ZephirDatePicker dateLetzteÄnderung;
        private ZephirDatePicker dateAngelegtAm;
        private ZephirLabel label9;
        private ZephirLabel label8;
        private ZephirComboBox cobStatus;
        private ZephirRichTextBox rtbBeschreibungHistory;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// True from Bearbeiten until Speichern, Verwerfen or KeinDatensatzAusgewählt resets it;
        /// while it is set, MaskenLaden fills every tab regardless of which one is selected.
        /// </summary>
        private bool bearbeiten;
        /// <summary>
        /// Set while code inserts or changes list rows, so that the selection handler, Neu and the
        /// kind-combo handler return at once instead of reacting to those changes.
        /// </summary>
        private bool inserting;
        /// <summary>
        /// Search mode flag; it goes to InitZephirBaseClass and to PrepareButtons on every
        /// UpdateButtons call.
        /// </summary>
        private bool suche;
        /// <summary>
        /// Holds the stored "also show departed" user setting between BenutzereinstellungenLaden
        /// and the moment InitForm passes it to the search panel.
        /// </summary>
        private bool cbAusgeschiedenChecked;
        /// <summary>
        /// The record shown in the mask, or null when nothing is selected; Datensatz hands it to
        /// the base form, and nearly every action method reads or replaces it.
        /// </summary>
        private Arbeitskraft aktArbeitskraft;
        private ZephirLabel laWährung;

        #endregion

        #region Fenster Ereignismethoden

        /// <summary>
        ///     Setzt immer den Suchschalter und initialisiert diverse once only eigenschaften.
        /// </summary>
        public ArbeitskraftFormular(bool suche, string nummer)
            : base(LizenzTyp.Benutzerintern, "51") {
            // InitForm has to come first, because it runs InitializeComponent, which creates the
            // controls that InitAuftrag then touches; InitForm also sets user itself once a
            // current user exists.
            InitForm(suche, nummer);
            InitAuftrag();
        }

        /// <summary>
        /// Opens the form outside search mode, with no preselected number.
        /// </summary>
        public ArbeitskraftFormular()
            : base(LizenzTyp.Benutzerintern, "51") {
            user = Benutzerverwaltung.User.Current;
            InitForm(false, null);
            InitAuftrag();
        }

        /// <summary>
        /// The zugeordnet flag is used as the search flag; no number is preselected.
        /// </summary>
        public ArbeitskraftFormular(bool zugeordnet)
            : base(LizenzTyp.Benutzerintern, "51") {
            user = Benutzerverwaltung.User.Current;
            InitForm(zugeordnet, null);
            InitAuftrag();
        }

        /// <summary>
        /// Runs after InitForm, which calls ChangedHandlerInstallieren on the whole tab control;
        /// here the same mechanism is reversed for the order-tracking and capacity controls only.
        /// It also shows the search button on the subtype picker.
        /// </summary>
        private void InitAuftrag() {
            ChangedHandlerDeinstallieren(ucAuftragsverfolgung);
            ChangedHandlerDeinstallieren(ucKapazitätsübersicht);
            ucUntertyp.BuSuchenVisible = true;
        }


        private string währung;
        /// <summary>
        /// Reads the mandant's currency short name on first access and caches it, so later reads
        /// return the same text even if the current user changes.
        /// </summary>
        private string währungBez {
            get {
                if (this.währung == null) {
                    this.währung = Benutzerverwaltung.User.Current.Mandant.Währung.Kurzbez;
                }
                return this.währung;
            }
        }

        private ZephirEinrichtung einrichtung;
        /// <summary>
        /// Fetches the setup object on first access and reuses it afterwards; InitForm reads its
        /// decimal-places setting from it.
        /// </summary>
        private ZephirEinrichtung aktEinrichtung {
            get {
                if (einrichtung != null) {
                    return einrichtung;
                }
                return einrichtung = ZephirEinrichtung.GetEinrichtung();
            }
        }

        /// <summary>
        /// The current record, for a caller that inspects the form after it closes, for example in
        /// search mode; it is null when nothing is selected.
        /// </summary>
        public Arbeitskraft GewählteArbeitskraft {
            get { return aktArbeitskraft; }
        }

        /// <summary>
        /// Each read asks the search panel again for its current selection; nothing is cached here.
        /// </summary>
        public ArrayList ArbeitskraftListe {
            get { return arbeitskraftSuchPanel1.GewählteArbeitskräfte(); }
        }


        /// <summary>
        /// The key text must match the one in BenutzereinstellungenSpeichern, otherwise the stored
        /// value is never found and the default false is used.
        /// </summary>
        protected override void BenutzereinstellungenLaden() {
            base.BenutzereinstellungenLaden();
            this.cbAusgeschiedenChecked = Benutzerverwaltung.User.Current.GetBoolValue(GetType(), "AKFormAuchAusgeschiede", false);
        }

        /// <summary>
        /// Stores the panel's live checkbox state rather than the cbAusgeschiedenChecked field, so
        /// a change the user makes in the panel survives to the next opening.
        /// </summary>
        protected override void BenutzereinstellungenSpeichern() {
            base.BenutzereinstellungenSpeichern();
            Benutzerverwaltung.User.Current.SetBoolValue(GetType(), "AKFormAuchAusgeschiede", this.arbeitskraftSuchPanel1.CbAusgeschiedenChecked);
        }

        /// <summary>
        /// The order of steps matters: controls are created, then linked to the base form, then
        /// configured, and only then is the initial search started and the empty mask loaded in
        /// non-edit mode.
        /// </summary>
        private void InitForm(bool suche, string nummer) {
            this.suche = suche;
            InitializeComponent();
            // Links the search panel and the tab control to the base form; this happens before the
            // user check, so the layout works even without a logged-in user.
            InitZephirBaseClass(arbeitskraftSuchPanel1, tabControl2, suche);

            // Without a current user everything below is skipped: pickers, combo contents,
            // handlers, the initial search and the empty-mask setup.
            if (Benutzerverwaltung.User.Current == null) {
                return;
            }

            // Restricts the wage unit picker to units of the time category.
            ucfaktorlohn.FesteSuche(true, EinheitKategorie.Zeit);
            ucfaktorlohn.BezeichnungVisible = false;

            // All three pickers for the record's source share one validation handler, which
            // derives the number, the wage and related fields from the chosen entry.
            ucPersonal.Validating += ArbeitskraftFormular_PickerValidiert;
            ucLeiharbeiter.Validating += ArbeitskraftFormular_PickerValidiert;
            ucLieferantenPicker.Validating += ArbeitskraftFormular_PickerValidiert;

            // Activating a list entry (double-click or Enter) opens it for editing through
            // Bearbeiten.
            arbeitskraftSuchPanel1.ActiveListView.ItemActivate += ArbeitskraftListView_ItemActivate;
            user = Benutzerverwaltung.User.Current;



            this.lvAlternativeLohn.MultiSelect = true;

            // DropDownList allows only the listed AKArt values, so SelectedItem is either one of
            // them or null.
            cobAKArt.DropDownStyle = ComboBoxStyle.DropDownList;
            cobAKArt.Items.Clear();
            cobAKArt.Items.AddRange(AKArt.GetValues());

            ucTyp.User = Benutzerverwaltung.User.Current;
            ucTyp.IsRoot = true;
            ucUntertyp.User = Benutzerverwaltung.User.Current;
            ucKSTPicker.user = Benutzerverwaltung.User.Current;
            ucKSTPicker.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;

            ucPersonal.User = Benutzerverwaltung.User.Current;


            ucTeam.User = Benutzerverwaltung.User.Current;
            ucTeam.Typ = StrukturTyp.Ressource;
            ucUntertyp.StrukturTyp = StrukturTyp.AK;
            ucTyp.StrukturTyp = StrukturTyp.AK;

            cobStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            cobStatus.Items.Clear();
            // Every status value is offered except Reparatur and Wartung, which are removed after
            // the full set is added.
            cobStatus.Items.AddRange(PPS.Enumerations.RessourcenStatus.GetValues());
            cobStatus.Items.Remove(PPS.Enumerations.RessourcenStatus.Reparatur);
            cobStatus.Items.Remove(PPS.Enumerations.RessourcenStatus.Wartung);

            // The preselected number is set before SucheBeginnen, so the first search can use it;
            // the focus then goes to the search field.
            arbeitskraftSuchPanel1.VorauswahlSetzen(nummer);
            arbeitskraftSuchPanel1.NichtzugeordneteAnzeigen = false;
            arbeitskraftSuchPanel1.CbAusgeschiedenChecked = this.cbAusgeschiedenChecked;
            arbeitskraftSuchPanel1.SucheBeginnen();
            arbeitskraftSuchPanel1.SuchfeldFokussieren();
            // Installs change tracking on the whole tab control; InitAuftrag later reverses it for
            // two controls.
            ChangedHandlerInstallieren(tabControl2);

            // The copy button is taken out of the toolbar; Kopieren is empty to match.
            toolBar.Buttons.Remove(buKopieren);

            arbeitskraftSuchPanel1.ActiveListView.SelectedIndexChanged += ArbeitskraftListView_SelectedIndexChanged;
            tabControl2.SelectedIndexChanged += tabControl2_SelectedIndexChanged;
            cobAKArt.Validating += cobAKArt_Validating;

            // The mask starts empty, with buttons refreshed and edit mode off, until a list entry
            // is chosen.
            LeereMaskeLaden(tabControl2);
            UpdateButtons();

            Editiermodus(false);

            cobAKArt.Focus();
            buDrucken.Visible = true;
            // Printing stays disabled until MaskenLaden loads a record while the planning tab is
            // selected.
            buDrucken.Enabled = false;

            laWährung.Text = währungBez;
            // Builds a numeric format from the setup's decimal places; for example, a setting of 2
            // gives "n2", so 12.5 shows as 12.50.
            tbLohnkosten.Format = "n" + aktEinrichtung.EinzelpreiseNKS_PPS;

            tabControl2.SelectedTab = tabPageStammdaten;

            ucWerkbereich.StrukturTyp = StrukturTyp.Werkbereich;

            buÄnderungen.Visible = true;
        }

        /// <summary>
        /// Brings the form back to a state with no record: edit mode is left, the mask is cleared
        /// unless the base flag pageflag is set, and the order-tracking and capacity controls are
        /// reset with null.
        /// </summary>
        private void KeinDatensatzAusgewählt() {
            BearbeitenVerlassen(true);
            if (!pageflag) {
                LeereMaskeLaden(this);
            }
            aktArbeitskraft = null;
            ucAuftragsverfolgung.Ressource = null;
            ucKapazitätsübersicht.InitKapazitätsÜbersicht(aktArbeitskraft);
            bearbeiten = false;
            UpdateButtons();
        }

        /// <summary>
        /// Tells the base form which record the shared actions apply to; this is null when nothing
        /// is selected.
        /// </summary>
        protected override IDatensatz Datensatz {
            get { return aktArbeitskraft; }
        }

        /// <summary>
        /// Copies the mask into aktArbeitskraft just before Speichern calls Save; it does nothing
        /// when there is no record.
        /// </summary>
        private void DatenAusDialog() {
            if (aktArbeitskraft != null) {
                // The test reads the Personal already on the record (the employee picker's
                // validation sets it) before the picker value is assigned below. With an employee
                // attached, the wage unit is forced to the unit EinheitenTabelle returns for ID
                // 12.
                if (aktArbeitskraft.Personal != null && ucfaktorlohn.Einheit != EinheitenTabelle.GetEinheitByID(12)) {
                    ucfaktorlohn.Einheit = EinheitenTabelle.GetEinheitByID(12);
                }
                aktArbeitskraft.EinheitLohn = ucfaktorlohn.Einheit;
                aktArbeitskraft.Personal = ucPersonal.Mitarbeiter;
                aktArbeitskraft.Typ = ucTyp.Struktur;
                aktArbeitskraft.UnterTyp = ucUntertyp.Struktur;
                aktArbeitskraft.BeschreibungHistoryRTF = rtbBeschreibungHistory.Rtf;
                aktArbeitskraft.BeschreibungRTF = rtbBeschreibung.Rtf;
                aktArbeitskraft.MatchCode = tbMatchCode.Text;
                aktArbeitskraft.StatusRessource = (PPS.Enumerations.RessourcenStatus)cobStatus.SelectedItem;
                aktArbeitskraft.Fremdpersonal = ucLeiharbeiter.Leiharbeiter;
                aktArbeitskraft.ExternerMA = ucLieferantenPicker.Lieferant;

                // The same wage value is written into both cost fields of the cost object.
                aktArbeitskraft.Kostenobjekt.KostenTSLohn = tbLohnkosten.Value;
                aktArbeitskraft.Kostenobjekt.KostenTA = tbLohnkosten.Value;
                aktArbeitskraft.KST = ucKSTPicker.Kostenstelle;
                // The team picker's resource is cast to ArbeitskraftGruppe and the org-unit
                // picker's value to Werkbereich; a resource of another type would fail the cast.
                aktArbeitskraft.Team = (ArbeitskraftGruppe)this.ucTeam.Ressource;
                aktArbeitskraft.Werkbereich = (PPS.Organisationseinheiten.Werkbereich)this.ucWerkbereich.Organisationseinheit;
            }
        }

        //Methode für die Historienbenutzung
        protected override void ÄnderungsHistorie() {
            // Shows the change history of the current record only; with no record nothing opens.
            // The using block disposes the dialog after it closes.
            if (aktArbeitskraft != null) {
                using (PPSHistoryAnzeigeDialog frmHistory = new PPSHistoryAnzeigeDialog(HistoryTables.Arbeitskraft, aktArbeitskraft.ID, aktArbeitskraft.Nummer)) {
                    frmHistory.ShowDialog(MainWindow);
                }
            }
        }

        protected override void ÄnderungsÜbersicht() {
            // Shows the change overview for the whole Arbeitskraft history table, so it works
            // without a selected record.
            using (PPSÄnderungsübersichtFormular formÄnderungsübersicht = new PPSÄnderungsübersichtFormular(HistoryTables.Arbeitskraft)) {
                formÄnderungsübersicht.ShowDialog(MainWindow);
            }
        }

        //Daten anzeigen 
        protected override void MaskenLaden() {
            // Edit mode is switched off while controls are filled and restored in finally, even
            // after an exception. As a result, setting cobAKArt.SelectedItem here does not trigger
            // the kind handler's picker switching.
            bool retm = editiermodus;
            editiermodus = false;
            try {
                if (aktArbeitskraft != null) {
                    lvSchichtModell.ListenDruckTitel = "Zeitplanung für " + aktArbeitskraft.Bezeichnung;
                    // Each block runs only for its own tab unless bearbeiten is set; for example,
                    // on the Faktura tab outside editing only the wage block runs, and the
                    // Stammdaten controls keep their old values.
                    if (tabControl2.SelectedTab == tabPageStammdaten || bearbeiten) {
                        ucPersonal.Mitarbeiter = aktArbeitskraft.Personal;
                        // The three pickers share one position on the form; each is shown only
                        // when the record has a value for it.
                        ucPersonal.Visible = ucPersonal.Mitarbeiter != null;

                        ucLieferantenPicker.Lieferant = aktArbeitskraft.ExternerMA;
                        ucLieferantenPicker.Visible = ucLieferantenPicker.Lieferant != null;
                        ucLeiharbeiter.Leiharbeiter = aktArbeitskraft.Fremdpersonal;
                        ucLeiharbeiter.Visible = ucLeiharbeiter.Leiharbeiter != null;
                        tbAKNummer.Text = aktArbeitskraft.Nummer;
                        if (aktArbeitskraft.Typ != null) {
                            // The type picker is set from the type's Root, while the subtype
                            // picker uses the subtype's own StrukturID.
                            ucTyp.StrukturenID = aktArbeitskraft.Typ.Root;
                        }
                        if (aktArbeitskraft.UnterTyp != null) {
                            ucUntertyp.StrukturenID = aktArbeitskraft.UnterTyp.StrukturID;
                        }
                        rtbBeschreibung.Rtf = aktArbeitskraft.BeschreibungRTF;
                        rtbBeschreibungHistory.Rtf = aktArbeitskraft.BeschreibungHistoryRTF;
                        tbMatchCode.Text = aktArbeitskraft.MatchCode;
                        dateAngelegtAm.Value = aktArbeitskraft.AngelegtAm;
                        dateLetzteÄnderung.ZephirValue = aktArbeitskraft.LetzteÄnderung;
                        ucTeam.Ressource = aktArbeitskraft.Team;
                        cobStatus.SelectedItem = aktArbeitskraft.StatusRessource;
                        cobAKArt.SelectedItem = aktArbeitskraft.ArbeitskraftArt;
                        this.ucWerkbereich.Organisationseinheit = aktArbeitskraft.Werkbereich;
                    }
                    if (tabControl2.SelectedTab == tabPageFaktura || bearbeiten) {
                        ucfaktorlohn.Einheit = aktArbeitskraft.EinheitLohn;
                        // These lines write derived values back into the record: KST from
                        // Kostenstelle, KTR from Kostenträger and KostenTSLohn from
                        // Lohnkosten_min. The controls are then filled from those fields.
                        aktArbeitskraft.KST = aktArbeitskraft.Kostenstelle;
                        aktArbeitskraft.KTR = aktArbeitskraft.Kostenträger;
                        aktArbeitskraft.Kostenobjekt.KostenTSLohn = aktArbeitskraft.Lohnkosten_min;
                        ucKSTPicker.Kostenstelle = aktArbeitskraft.KST;
                        tbLohnkosten.Value = aktArbeitskraft.Kostenobjekt.KostenTSLohn;
                        // Whichever path is taken, the list ends up matching
                        // AlternativeLohnkostenTabelle, and it stays empty when the table is null.
                        MaskeLadenAlternativeLohnsätze();
                        lvAlternativeLohn.Empty();
                        if (aktArbeitskraft.AlternativeLohnkostenTabelle != null) {
                            MaskeLadenAlternativeLohnsätze();
                        }
                    }
                    // The order tab is filled once per selected record: isLoadAufträge is reset
                    // when the selection changes and set here after Fill. While editing, it is
                    // filled every time.
                    if ((!this.isLoadAufträge && tabControl2.SelectedTab == tabPageAuftraege) || bearbeiten) {
                        ucAuftragsverfolgung.Fill();
                        this.isLoadAufträge = true;
                    }
                    // Shift models and capacity are loaded only for the planning tab, and the
                    // print button is enabled only there; any other tab disables printing.
                    if (tabControl2.SelectedTab == tabPagePlanung || bearbeiten) {
                        LadenSchichtModell();
                        buDrucken.Enabled = true;
                        this.ucKapazitätsübersicht.tmpIressource = null;
                        this.ucKapazitätsübersicht.InitKapazitätsÜbersicht(this.aktArbeitskraft);
                    } else {
                        buDrucken.Enabled = false;
                    }
                }
            } catch (Exception exc) {
                // Any failure during loading is reported, and the form stays open with whatever
                // was filled so far.
                ZephirEvents.Notification(exc);
            } finally {
                editiermodus = retm;
            }
        }

        /// <summary>
        /// Reset to false whenever a new record is selected, so the order tab is filled again for
        /// that record.
        /// </summary>
        private bool isLoadAufträge = false;
        

        /// <summary>
        /// Rebuilds the alternative-rate list from the record's table and needs aktArbeitskraft to
        /// be non-null. Each item is created with one empty slot per column, so that SubItems can
        /// be addressed by each column header's Index, even after columns are reordered.
        /// </summary>
        private void MaskeLadenAlternativeLohnsätze() {
            lvAlternativeLohn.Empty();
            if (aktArbeitskraft.AlternativeLohnkostenTabelle != null) {
                foreach (ZephirDataRow row in aktArbeitskraft.AlternativeLohnkostenTabelle) {
                    ListViewItem lvi = new ListViewItem(new string[lvAlternativeLohn.Columns.Count]);
                    lvi.SubItems[chKostensatz.Index].Text = Format.NKSMinAnzeige(row.GetDecimal("fpLohnkosten"));
                    lvi.SubItems[chFaktor.Index].Text = Format.NKSMinAnzeige(row.GetDecimal("fpVKFaktor"));
                    lvi.SubItems[chVerrechnung.Index].Text = Format.NKSMinAnzeige(row.GetDecimal("fpVKPreis"));
                    lvi.SubItems[chBemerkung.Index].Text = row.GetString("aBezeichnung");

                    // An etyp of 0 is shown as Mehrarbeit and 1 as Unterauslastung; any other
                    // value leaves the Art column empty.
                    if (row.GetInt32("etyp") == 0) {
                        lvi.SubItems[chArt.Index].Text = "Mehrarbeit".Translate();
                    } else if (row.GetInt32("etyp") == 1) {
                        lvi.SubItems[chArt.Index].Text = "Unterauslastung".Translate();
                    }

                    // The Tag keeps the data row, so the delete handler can reach and delete that
                    // row directly.
                    lvi.Tag = row;
                    lvAlternativeLohn.Items.Add(lvi);
                }
            }
        }

        //Schaltflächen Verhalten
        protected override void UpdateButtons() {
            // Saving and discarding are possible only when a record exists and is new or modified.
            bool datensatzIstVeraendert = aktArbeitskraft != null && (aktArbeitskraft.Modified || aktArbeitskraft.IsNew);

            buVerwerfen.Enabled = datensatzIstVeraendert;
            buSpeichern.Enabled = datensatzIstVeraendert;

            // With a list selection, deleting needs a saved record outside edit mode. Without a
            // selection, only Neu is enabled.
            if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0) {
                buLöschen.Enabled = aktArbeitskraft != null && !aktArbeitskraft.IsNew && !editiermodus;
                buBearbeiten.Enabled = aktArbeitskraft != null && !editiermodus;
                buNeu.Enabled = !(aktArbeitskraft == null);
                buKopieren.Enabled = aktArbeitskraft != null && !editiermodus;
            } else {
                buBearbeiten.Enabled = false;
                buLöschen.Enabled = false;
                buNeu.Enabled = true;
                buKopieren.Enabled = false;
            }

            // Runs last so the base form can adjust the buttons for search mode after the settings
            // above.
            PrepareButtons(suche);
        }

        //Listview aktualisieren
        private void UpdateListView() {
            // Writes the just-saved record into the search list. inserting stays true during the
            // update so the selection handler ignores the changes. Columns are filled as 0 number,
            // 1 designation, 2 match code and 3 subtype.
            inserting = true;
            // A record saved for the first time gets a new list row keyed by its ID. Clearing
            // WasNew afterwards makes the next save update that row through FindByTag instead of
            // adding another.
            if (aktArbeitskraft.WasNew) {
                ListViewItem item = new ListViewItem();
                item = arbeitskraftSuchPanel1.ActiveListView.InsertNewItem(aktArbeitskraft.ID);
                // Pads the row with empty subitems up to the column count, so that indexes 0 to 3
                // exist before they are written.
                while (item.SubItems.Count < arbeitskraftSuchPanel1.ActiveListView.Columns.Count) {
                    item.SubItems.Add("");
                }
                item.SubItems[0].Text = aktArbeitskraft.Nummer;
                item.SubItems[2].Text = aktArbeitskraft.MatchCode;
                item.SubItems[1].Text = aktArbeitskraft.Bezeichnung;
                if (aktArbeitskraft.UnterTyp != null) {
                    item.SubItems[3].Text = aktArbeitskraft.UnterTyp.Bezeichnung;
                }
                item.Tag = aktArbeitskraft.ID;
                arbeitskraftSuchPanel1.ActiveListView.SortBy(0, true);
                aktArbeitskraft.WasNew = false;
            } else {
                // An existing record is looked up by the ID in its Tag; if the list does not
                // contain it, nothing is changed.
                ListViewItem item = arbeitskraftSuchPanel1.ActiveListView.FindByTag(aktArbeitskraft.ID);
                if (item != null) {
                    while (item.SubItems.Count < arbeitskraftSuchPanel1.ActiveListView.Columns.Count) {
                        item.SubItems.Add("");
                    }
                    item.SubItems[0].Text = aktArbeitskraft.Nummer;
                    item.SubItems[2].Text = aktArbeitskraft.MatchCode;
                    item.SubItems[1].Text = aktArbeitskraft.Bezeichnung;
                    if (aktArbeitskraft.UnterTyp != null) {
                        item.SubItems[3].Text = aktArbeitskraft.UnterTyp.Bezeichnung;
                    }
                    arbeitskraftSuchPanel1.ActiveListView.SortBy(0, true);
                }
            }
            inserting = false;
        }

        private void UpdateTreeView() {
        }

        #endregion

        #region Fenster Aktionsmethoden

        protected override void Neu() {
            // Ignored while code is changing the list. Otherwise it runs only when Speicherabfrage
            // returns true and the Neu button is enabled.
            if (inserting) {
                return;
            }

            if (Speicherabfrage())
                if (buNeu.Enabled) {
                    // Drops the current record and clears the mask before the new record is
                    // created, so no values from the old record carry over.
                    KeinDatensatzAusgewählt();

                    BearbeitenVerlassen(true); // ' Editierern deaktivieren ?
                    LeereMaskeLaden(tabControl2); // ' Maske löschen
                    Editiermodus(true); // ' Editieren des neuen DS 

                    ucTyp.StrukturTyp = StrukturTyp.AK;
                    ucTyp.Protected = true;

                    ucPersonal.Focus();

                    // ' neues AK Datensatz 
                    aktArbeitskraft = new Arbeitskraft();
                    // The new record starts with status Frei and shows only the date part of its
                    // creation time.
                    cobStatus.SelectedItem = PPS.Enumerations.RessourcenStatus.Frei;
                    dateAngelegtAm.Value = aktArbeitskraft.AngelegtAm.Date;

                    this.ucWerkbereich.Organisationseinheit = aktArbeitskraft.Werkbereich;

                    inserting = true;
                    inserting = false;

                    Editiermodus(true);

                    // The number is locked because the picker validation fills it from the chosen
                    // source. The creation and change dates are locked as well.
                    tbAKNummer.Protected = true;
                    ucKSTPicker.Protected = false;
                    lvAlternativeLohn.Protected = false;
                    dateAngelegtAm.Protected = true;
                    dateLetzteÄnderung.Protected = true;

                    ucTyp.Protected = true;


                    lvSchichtModell.Protected = false;

                    lvAlternativeLohn.Protected = false;

                    // LadenSchichtModell returns at once unless the new record already has an
                    // employee.
                    LadenSchichtModell();


                    cobAKArt.Focus();

                    tabControl2.SelectedTab = tabPageStammdaten;
                    ucfaktorlohn.Einheit = aktArbeitskraft.EinheitLohn;

                    // The wage unit is locked when the kind combo already shows
                    // AKArt.Arbeitskraft. cobAKArt_SelectedIndexChanged sets this again once a
                    // kind is picked in edit mode.
                    ucfaktorlohn.Protected = (cobAKArt.SelectedItem == AKArt.Arbeitskraft) ? true : false;
                    UpdateButtons();

                    tbLohnkosten.Protected = false;
                }
        }



        protected override void Bearbeiten() {
            // Does nothing without a record, or when the record already reports edit mode.
            if (aktArbeitskraft == null || aktArbeitskraft.Editiermodus) {
                return;
            }

            try {
                // When QueryEditmode returns true, the mask is reloaded first so that editing
                // starts from the record's current values.
                if (aktArbeitskraft.QueryEditmode()) {
                    MaskenLaden();
                }

                Editiermodus(true);
                rtbBeschreibung.Focus();

                // Alternative rates are editable only when the attached employee is of type
                // Personal; otherwise the list is locked.
                if (aktArbeitskraft.Personal != null && aktArbeitskraft.Personal.MitarbeiterTyp == PersonalModul.Mitarbeiter.MitarbeiterTyp.Personal) {
                    this.lvAlternativeLohn.Protected = false;
                } else {
                    this.lvAlternativeLohn.Protected = true;
                }

                ucKSTPicker.Protected = false;
                tbLohnkosten.Protected = false;
                dateAngelegtAm.Protected = true;
                dateLetzteÄnderung.Protected = true;

                // Set before the second MaskenLaden, so that call fills every tab and not only the
                // visible one.
                bearbeiten = true;

                // The kind and the number of an existing record are locked while it is edited.
                cobAKArt.Protected = true;
                tbAKNummer.Protected = true;

                lvSchichtModell.Protected = false;

                MaskenLaden();

                ucTyp.Protected = true;
                ucPersonal.Protected = true;

                // With an employee attached, the wage unit is locked; DatenAusDialog forces the
                // unit in that case anyway.
                if (aktArbeitskraft.Personal != null) {
                    ucfaktorlohn.Protected = true;
                } else {
                    ucfaktorlohn.Protected = false;
                }
            } catch (ApplicationException exc) {
                // Only ApplicationException is caught here; UpdateButtons still runs afterwards.
                ZephirEvents.Notification(exc);
            }

            UpdateButtons();
        }

        protected override bool Speichern() {
            // Saving needs every control on the tab control to validate and the save button to be
            // enabled; otherwise only the buttons are refreshed and false is returned.
            if (ValidateAllControls(tabControl2) && buSpeichern.Enabled) {
                try {
                    // A Werkbereich is required. Without one, saving stops before anything is
                    // copied into the record.
                    if (ucWerkbereich.Organisationseinheit == null) {
                        ZephirEvents.Notification("Einer Arbeitskraft muss ein Werkbereich zugeordnet werden!".Translate());
                        return false;
                    }

                    DatenAusDialog();
                    // DatenAusDialog must run before Save, because Save persists only what is on
                    // the record.
                    aktArbeitskraft.Save();
                    Editiermodus(true);

                    tbAKNummer.Protected = true;

                    ucTyp.Protected = true;

                    cobAKArt.Protected = true;

                    // Taken together, these assignments leave the wage unit locked only when the
                    // record has an employee.
                    ucfaktorlohn.Protected = true;

                    if (aktArbeitskraft.Personal != null) {
                        ucfaktorlohn.Protected = true;
                    } else {
                        ucfaktorlohn.Protected = false;
                    }
                    UpdateButtons();
                    // The list is updated after the buttons and while bearbeiten is still true;
                    // bearbeiten is cleared only once everything has succeeded.
                    UpdateListView();
                    bearbeiten = false;
                    return true;
                } catch (ZephirDuplicateEntryException) {
                    // A duplicate-entry error from Save means the chosen employee is already used
                    // by another record, and it is reported as such.
                    ZephirEvents.Notification("Das Personal wurde bereits verwendet!\nBitte wählen Sie ein anderes Personal aus!".Translate());
                    return false;
                } catch (ApplicationException exc) {
                    ZephirEvents.Notification(exc);
                    return false;
                }
            } else {
                UpdateButtons();
                return false;
            }
        }

        protected override void Verwerfen() {
            // The full discard path needs edit mode, an enabled discard button and a modified
            // record. In every other case edit mode is simply left and the mask reloaded.
            if (editiermodus && buVerwerfen.Enabled && aktArbeitskraft.Modified) {
                // A new record's list row is removed by its ID; an existing record has its mask
                // reloaded instead.
                if (aktArbeitskraft.IsNew) {
                    arbeitskraftSuchPanel1.ActiveListView.DeleteItem(aktArbeitskraft.ID);
                }
                if (!aktArbeitskraft.IsNew) {
                    MaskenLaden();
                }
                aktArbeitskraft.Reject();
                Editiermodus(false);
                // A record marked deleted after Reject also has its list row removed.
                if (aktArbeitskraft.Deleted) {
                    arbeitskraftSuchPanel1.ActiveListView.DeleteItem(aktArbeitskraft.ID);
                }
                // A record that is still new after Reject is replaced by the list selection, when
                // there is one, which also resets the order tab; with no selection the mask is
                // cleared.
                if (aktArbeitskraft.IsNew) {
                    if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0) {
                        aktArbeitskraft = new Arbeitskraft((int) (arbeitskraftSuchPanel1.ActiveListView.Items[arbeitskraftSuchPanel1.ActiveListView.SelectedIndices[0]].Tag));
                        ucAuftragsverfolgung.Ressource = aktArbeitskraft;
                        this.isLoadAufträge = false;
                        MaskenLaden();
                    } else {
                        KeinDatensatzAusgewählt();
                    }
                }
            } else {
                Editiermodus(false);
                MaskenLaden();
            }
            bearbeiten = false;

            UpdateButtons();
        }

        protected override void Löschen() {
            // Deleting is possible only outside edit mode, with the button enabled and a record
            // present. The confirmation defaults to No because of Button2.
            if (!editiermodus && buLöschen.Enabled && aktArbeitskraft != null) {
                DialogResult result = MessageBox.Show(this, "Diese Arbeitskraft wirklich löschen?".Translate(), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes) {
                    try {
                        aktArbeitskraft.Delete();
                        // Removes the first selected list row, identified by its Tag, after the
                        // record has been deleted.
                        if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0) {
                            arbeitskraftSuchPanel1.ActiveListView.DeleteItem(arbeitskraftSuchPanel1.ActiveListView.SelectedItems[0].Tag);
                        }
                    } catch (ApplicationException exc) {
                        ZephirEvents.Notification(exc);
                    }
                }
            }
            UpdateButtons();
        }

        /// <summary>
        /// Copying does nothing here; InitForm also removes its toolbar button.
        /// </summary>
        protected override void Kopieren() {
        }

        protected override void Drucken() {
            // Builds the monthly capacity utilisation for the current record and the date chosen
            // in the capacity overview; any error is reported instead of thrown.
            try {
                Kapazitätsübersicht.Kapazitätressourcenauslastung zeColl = new PPS.Ressourcen.Kapazitätsübersicht.Kapazitätressourcenauslastung();
                zeColl.InitKapazitätMonatauslastung(aktArbeitskraft, ucKapazitätsübersicht.GetDate);
            } catch (Exception exc) {
                ZephirEvents.Notification(exc);
            }
        }

        protected void LadenSchichtModell() {
            // Needs a current record. Without an employee it returns before the list is emptied,
            // so rows loaded earlier remain.
            if (aktArbeitskraft.Personal == null) {
                return;
            }

            lvSchichtModell.Empty();
            ZephirDataTable dtSM = aktArbeitskraft.Personal.DataTableLvSchichtModell();
            int counter = 1;
            // Each row becomes a list item whose Tag holds a SchichtModellHistorySet built from
            // that row; the edit and delete methods read this set back. Positions count from 1, so
            // three rows are numbered 1, 2 and 3.
            foreach (ZephirDataRow row in dtSM) {
                ListViewItem lvi = new ListViewItem(new string[lvSchichtModell.Columns.Count]);

                Betriebskalender.SchichtModell.SchichtModellHistorySet set = new Betriebskalender.SchichtModell.SchichtModellHistorySet();

                Betriebskalender.SchichtModell.SchichtModell myschichtmodell = new Betriebskalender.SchichtModell.SchichtModell(true);
                myschichtmodell.Nummer = row.GetInt32("AModellNummer").ToString();
                myschichtmodell.Bezeichnung = row.GetString("aBezeichnung");
                myschichtmodell.ID = row.GetInt32("SchichtModellID");

                set.SchichtModellHistorySetID = row.GetInt32("SchichtModellHistorySetID");
                // The set ID comes from the record and not from the row, so every item carries the
                // same SchichtModellSetID.
                set.SchichtModellSetID = aktArbeitskraft.SchichtModellSetID;
                set.Eintrittsdatum = row.GetZephirDate("Eintrittsdatum");
                set.Austrittsdatum = row.GetZephirDate("Austrittsdatum");
                set.Anfangsschicht = row.GetString("Anfangsschicht");
                set.ArbeitsplatzID = row.GetNullsafeInt("ArbeitsplatzID");
                set.AktSchichtModell = myschichtmodell;


                lvi.Tag = set;
                lvi.SubItems[chPos.Index].Text = counter.ToString();
                lvi.SubItems[chName.Index].Text = row.GetString("aBezeichnung");
                lvi.SubItems[chDVon.Index].Text = row.GetZephirDate("Eintrittsdatum").Date.ToShortDateString();
                // The "bis" column is filled only when the row has an Austrittsdatum; otherwise
                // the cell stays empty.
                if (row.GetZephirDate("Austrittsdatum") != null) {
                    lvi.SubItems[chDBis.Index].Text = String.Format("{0}".Translate(), row.GetZephirDate("Austrittsdatum").Date.ToShortDateString());
                }
                lvi.SubItems[chSchichtmodellNr.Index].Text = row.GetString("AModellNummer");
                lvi.SubItems[chAnfangsschicht.Index].Text = row.GetString("Anfangsschicht");
                lvi.SubItems[chArbeitsplatz.Index].Text = row.GetString("Arbeitsplatz");
                lvSchichtModell.Items.Add(lvi);

                counter++;
            }
        }

        private void SchichtmodellNeu() {
            // Adding requires every control on the form to validate and an employee on the record.
            if (!ValidateAllControls(this) || aktArbeitskraft.Personal == null) {
                return;
            }

            PersonalModul.SchichtModellZuordnungDialog frmZuordnung = new PersonalModul.SchichtModellZuordnungDialog(aktArbeitskraft.Personal);

            if (frmZuordnung.ShowDialog() == DialogResult.OK && frmZuordnung.GewaehlteSchichtModellHistorySet != null) {
                Betriebskalender.SchichtModell.SchichtModellHistorySet set = frmZuordnung.GewaehlteSchichtModellHistorySet;
                // The chosen set is saved under the employee's shift-model set ID, and the list is
                // reloaded from storage afterwards.
                set.SchichtModellHistorySetSave(aktArbeitskraft.Personal.SchichtmodellsetID);
                LadenSchichtModell();
            }
        }

        private void SchichtmodellBearbeiten() {
            // Needs a selected item whose Tag holds a history set, as LadenSchichtModell stores
            // it.
            if (lvSchichtModell.SelectedItems.Count == 0) {
                return;
            }
            if (lvSchichtModell.SelectedItems[0].Tag == null) {
                return;
            }

            int histID = 0;
            Betriebskalender.SchichtModell.SchichtModellHistorySet set = (Betriebskalender.SchichtModell.SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag;
            // The original history ID is kept and copied into the set the dialog returns, so the
            // update writes to the same history row.
            histID = set.SchichtModellHistorySetID;

            PersonalModul.SchichtModellZuordnungDialog frmZuordnung = new PersonalModul.SchichtModellZuordnungDialog(set, this.aktArbeitskraft.Personal.PersID, true);

            if (frmZuordnung.ShowDialog() == DialogResult.OK && frmZuordnung.GewaehlteSchichtModellHistorySet != null) {
                Betriebskalender.SchichtModell.SchichtModellHistorySet set2 = frmZuordnung.GewaehlteSchichtModellHistorySet;
                set2.SchichtModellHistorySetID = histID;
                set2.SchichtModellHistorySetUpdate();
                LadenSchichtModell();
            }
        }

        private void SchichtmodellLöschen() {
            // Needs a selected item with a history set in its Tag.
            if (lvSchichtModell.SelectedItems.Count == 0) {
                return;
            }
            if (lvSchichtModell.SelectedItems[0].Tag == null) {
                return;
            }
            // When the list holds exactly two entries, deletion is refused with the notice about
            // the shift-model default.
            if (lvSchichtModell.Items.Count == 2) {
                MessageBox.Show(this, "Die Schichtmodellvoreinstellung darf nicht gelöscht werden.".Translate(), "Achtung".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            int histID = 0;
            // Deleting needs edit mode and focus in the list. Otherwise
            // nothing happens and no message is shown.
            if (editiermodus && lvSchichtModell.Focused) {
                DialogResult result = MessageBox.Show(this, "Dieses Schichtmodell wirklich löschen?".Translate(), "Achtung".Translate(), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes) {
                    // The history ID is read from the selected item's Tag; the employee then
                    // deletes that entry and the list is reloaded.
                    histID = ((Betriebskalender.SchichtModell.SchichtModellHistorySet)lvSchichtModell.SelectedItems[0].Tag).SchichtModellHistorySetID;
                    aktArbeitskraft.Personal.SchichtModellLoeschen(histID);
                    LadenSchichtModell();
                }
            }
        }

        #endregion

        #region Fenster Ereignisse

        private void ArbeitskraftListView_SelectedIndexChanged(object sender, EventArgs e) {
            // Ignored while code is changing the list.
            if (inserting) {
                return;
            }

            // Whether the current record is new is noted before Speicherabfrage runs, because only
            // that earlier state decides the branch below.
            bool neuerDatensatz = false;

            if (aktArbeitskraft != null) {
                neuerDatensatz = aktArbeitskraft.IsNew;
            }

            // If Speicherabfrage returns false, the current record stays in place even though the
            // list selection has changed.
            if (!Speicherabfrage()) {
                return;
            }

            // A selected entry is loaded only when the previous record was not new; otherwise the
            // form is cleared.
            if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0 && !neuerDatensatz) {
                if (!pageflag) {
                    Editiermodus(false);
                }
                // Creates the record from the ID stored in the selected item's Tag. Resetting
                // isLoadAufträge makes the order tab fill again for this record.
                aktArbeitskraft = new Arbeitskraft((int)arbeitskraftSuchPanel1.ActiveListView.Items[arbeitskraftSuchPanel1.ActiveListView.SelectedIndices[0]].Tag);
                ucAuftragsverfolgung.Ressource = aktArbeitskraft;
                this.isLoadAufträge = false;
                MaskenLaden();

                // The first entry of the changes menu is enabled only while a record is loaded.
                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = true;
            } else {
                KeinDatensatzAusgewählt();
                buÄnderungen.DropDownMenu.MenuItems[0].Enabled = false;
            }

            UpdateButtons();
        }

        private void ArbeitskraftListView_ItemActivate(object sender, EventArgs e) {
            // Activating a list entry opens it for editing.
            if (arbeitskraftSuchPanel1.ActiveListView.SelectedItems.Count > 0) {
                Bearbeiten();
            }
        }

        private void tabControl2_SelectedIndexChanged(object sender, EventArgs e) {
            // The mask is reloaded on a tab change only for a saved, unmodified record outside
            // editing, because MaskenLaden fills just the visible tab. While editing, every tab
            // was already filled.
            if (aktArbeitskraft != null && !aktArbeitskraft.IsNew && !aktArbeitskraft.Modified && !bearbeiten) {
                MaskenLaden();
            }
        }

        private void lvAlternativeLohn_ItemHinzufügen(object sender, ListViewEditEventArgs e) {
            // Alternative rates need a saved record; for a new one only a notice is shown.
            if (aktArbeitskraft.IsNew) {
                ZephirEvents.Notification("Bitte speichern Sie den aktuellen Datensatz bevor sie alternative Lohnsätze hinzufügen!".Translate());
                return;
            }
            AlternativeLohnsätzeDialog frmAlternativeLohnsätze = new AlternativeLohnsätzeDialog(aktArbeitskraft);
            Editiermodus(true);
            // The dialog's data is applied only on OK. The dialog is then disposed and the list
            // rebuilt in either case.
            if (frmAlternativeLohnsätze.ShowDialog() == DialogResult.OK) {
                frmAlternativeLohnsätze.DatenZuweisen();
                frmAlternativeLohnsätze.Close();
            }
            frmAlternativeLohnsätze.Dispose();
            MaskeLadenAlternativeLohnsätze();
        }

        private void lvAlternativeLohn_ItemLöschen(object sender, ListViewEditEventArgs e) {
            ListViewItem[] lvi = new ListViewItem[lvAlternativeLohn.SelectedItems.Count];
            // Acts only when the list has a selection and has focus. Each selected item's data row
            // is deleted first, then the table is written back with Update(true) and the list
            // rebuilt.
            if (lvAlternativeLohn.SelectedItems.Count > 0 && lvAlternativeLohn.Focused) {
                for (int i = 0; i < lvAlternativeLohn.SelectedItems.Count; i++) {
                    ZephirDataRow myRowReload = (ZephirDataRow)lvAlternativeLohn.SelectedItems[i].Tag;
                    myRowReload.Delete();
                }

                // The selected items are copied into an array first, because removing a list item
                // also removes it from SelectedItems.
                lvAlternativeLohn.SelectedItems.CopyTo(lvi, 0);
                for (int i = 0; i < lvAlternativeLohn.SelectedItems.Count; i++) {
                    lvi[i].Remove();
                }
                aktArbeitskraft.AlternativeLohnkostenTabelle.Update(true);
                MaskeLadenAlternativeLohnsätze();
            }
        }

        private void lvAlternativeLohn_ItemBearbeiten(object sender, ListViewEditEventArgs e) {
            // Works only while the list has focus; otherwise a notice says that nothing is
            // selected.
            if (lvAlternativeLohn.Focused) {
                Editiermodus(true);
                // The dialog receives the focused item's index minus one, so the item at index 2
                // loads and overwrites row 1.
                int row = lvAlternativeLohn.FocusedItem.Index - 1;
                AlternativeLohnsätzeDialog frmAlternativeLohnsätze = new AlternativeLohnsätzeDialog(aktArbeitskraft);
                frmAlternativeLohnsätze.DialogdatenLaden(row);
                if (frmAlternativeLohnsätze.ShowDialog() == DialogResult.OK) {
                    frmAlternativeLohnsätze.DialogdatenÜberschreiben(row);
                    frmAlternativeLohnsätze.Close();
                }
                MaskeLadenAlternativeLohnsätze();
            } else {
                MessageBox.Show("Es ist kein Eintrag zum Bearbeiten ausgewählt.".Translate(), "Achtung".Translate(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void cobAKArt_SelectedIndexChanged(object sender, EventArgs e) {
            // The kind change is applied only in edit mode and not while code is changing the
            // list.
            if (inserting) {
                return;
            }

            if (editiermodus) {
                // Arbeitskraft shows the employee picker and locks the wage unit. Fremdpersonal
                // shows the temp-worker picker and unlocks the unit. The supplier picker is hidden
                // in both cases, and any other kind leaves the pickers as they are.
                if (cobAKArt.SelectedItem == AKArt.Arbeitskraft) {
                    ucPersonal.Visible = true;
                    ucLieferantenPicker.Visible = false;
                    ucLeiharbeiter.Visible = false;
                    ucfaktorlohn.Protected = true;
                } else if (cobAKArt.SelectedItem == AKArt.Fremdpersonal) {
                    ucPersonal.Visible = false;
                    ucLieferantenPicker.Visible = false;
                    ucLeiharbeiter.Visible = true;
                    ucfaktorlohn.Protected = false;
                }
            }
        }

        /// <summary>
        /// Derives fields from the picker being validated. The number is its prefix letter plus the
        /// chosen entry's number; for example, an employee numbered 1234 gives "P1234". The wage
        /// comes from the chosen entry where one is set.
        /// </summary>
        private void ArbeitskraftFormular_PickerValidiert(object sender, System.ComponentModel.CancelEventArgs e) {
            if (sender != null) {
                if (sender is PersonalModul.LeiharbeiterPicker) {
                    if (((PersonalModul.LeiharbeiterPicker)sender).Leiharbeiter != null) {
                        tbAKNummer.Text = "L" + ((PersonalModul.LeiharbeiterPicker)sender).Leiharbeiter.Nummer;
                        // A temp worker's rate is taken as-is when it is per minute; otherwise it
                        // is divided by 60, so 30 becomes 0.5.
                        if (((PersonalModul.LeiharbeiterPicker)sender).Leiharbeiter.KostenPro == PersonalModul.Kostensatzeinheit.Minute) {
                            tbLohnkosten.Value = ((PersonalModul.LeiharbeiterPicker)sender).Leiharbeiter.Kostensatz;
                        } else {
                            tbLohnkosten.Value = ((PersonalModul.LeiharbeiterPicker)sender).Leiharbeiter.Kostensatz / 60;
                        }
                    }
                } else if (sender is LieferantenModul.LieferantenPicker) {
                    if (((LieferantenModul.LieferantenPicker)sender).Lieferant != null) {
                        tbAKNummer.Text = "E" + ((LieferantenModul.LieferantenPicker)sender).Lieferant.Nummer;
                    }
                } else if (sender is PersonalModul.PersonalPicker) {
                    if (((PersonalModul.PersonalPicker)sender).Mitarbeiter != null) {
                        tbAKNummer.Text = "P" + ((PersonalModul.PersonalPicker)sender).Mitarbeiter.Nummer;
                        tbLohnkosten.Value = ((PersonalModul.PersonalPicker)sender).Mitarbeiter.Lohnkosten_min;
                        // The employee is put on the record immediately, not only in
                        // DatenAusDialog, so the cost centre and the alternative rates follow it.
                        // This branch needs aktArbeitskraft to be non-null.
                        aktArbeitskraft.Personal = ((PersonalModul.PersonalPicker)sender).Mitarbeiter;
                        ucKSTPicker.Kostenstelle = ((PersonalModul.PersonalPicker)sender).Mitarbeiter.AktKostenstelle;
                        MaskeLadenAlternativeLohnsätze();
                    }
                }
            }
        }

        private void cobAKArt_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            // In edit mode, leaving the kind combo without a selection cancels validation, gives
            // the combo the focus again and shows a notice.
            if (editiermodus) {
                if (cobAKArt.SelectedIndex < 0) {
                    cobAKArt.Focus();
                    ZephirEvents.Notification("Wählen Sie bitte eine Arbeitskraftart aus!".Translate());
                    e.Cancel = true;
                }
            }
        }

        private void lvSchichtModell_ItemHinzufügen(object sender, ListViewEditEventArgs e) {
            // Adding is checked inside SchichtmodellNeu.
            SchichtmodellNeu();
        }

        private void lvSchichtModell_ItemBearbeiten(object sender, ListViewEditEventArgs e) {
            // Editing shift models is possible only in edit mode.
            if (!editiermodus) {
                return;
            }
            SchichtmodellBearbeiten();
        }

        private void lvSchichtModell_ItemLöschen(object sender, ListViewEditEventArgs e) {
            // The checks for selection, edit mode and focus are done inside SchichtmodellLöschen.
            SchichtmodellLöschen();
        }
        #endregion


        protected override void OnContextMenuAnpassen(ZephirListView lv) {
            // Adds a separator and the "Verwendung" entry, but only to the search list's menu and
            // only while a record is selected.
            if (arbeitskraftSuchPanel1.ActiveListView == lv) {
                if (aktArbeitskraft != null) {
                    itemMenu.MenuItems.Add("-");
                    itemMenu.MenuItems.Add("Verwendung", new EventHandler(miVerwendung_Click));
                }
            }
        }


        private void miVerwendung_Click(object sender, EventArgs e) {
            // Shows where the current record's resource header is used; the dialog is disposed
            // after it closes.
            RessourcenVerwendungsDlg dlg = new RessourcenVerwendungsDlg(this.aktArbeitskraft.RessourcenHeaderID);
            dlg.ShowDialog();
            dlg.Dispose();
        }


        protected override void Dispose(bool disposing) {
            // components is disposed only on an explicit dispose; the base form disposes the rest.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }


        #region Forms Designer generierter Code

        private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl2;
        private GroupBox groupBox1;
        private ZephirLabel label7;
        private ZephirLabel label12;
        private GroupBox groupBox6;
        private ZephirLabel label14;
        public EditableListView lvSchichtModell;
        private ZephirLabel label1;
        private DecimalTextBox tbLohnkosten;
        private ZephirLabel Lohnkosten;
        private EditableListView lvAlternativeLohn;
        private TabPage tabPageStammdaten;
        private TabPage tabPagePlanung;
        private TabPage tabPageFaktura;
        private ColumnHeader chPos;
        private ColumnHeader chSchichtmodellNr;
        private ColumnHeader chName;
        private ColumnHeader chDVon;
        private ColumnHeader chDBis;
        private ColumnHeader chAnfangsschicht;
        private ColumnHeader chArt;
        private ColumnHeader chKostensatz;
        private ColumnHeader chFaktor;
        private ColumnHeader chVerrechnung;
        private ColumnHeader chBemerkung;
        private ColumnHeader chArbeitsplatz;
        private GroupBox gbAltLohnsatz;
        private StrukturenPicker ucUntertyp;
        private StrukturenPicker ucTyp;
        private ZephirTextBox tbMatchCode;
        private ZephirRichTextBox rtbBeschreibung;
        private ArbeitskraftSuchPanel arbeitskraftSuchPanel1;
        private FiBuModul.Kostenstelle.KostenstellePicker ucKSTPicker;
        private PersonalModul.PersonalPicker ucPersonal;
        private ZephirLabel label3;
        private ZephirLabel label21;
        private PersonalModul.LeiharbeiterPicker ucLeiharbeiter;
        private LieferantenModul.LieferantenPicker ucLieferantenPicker;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobAKArt;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbAKNummer;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox1;
        private TabPage tabPageAuftraege;
        private Auftragsverfolgung ucAuftragsverfolgung;
        private RessourcenPicker ucTeam;
        private OrganisationseinheitPicker ucWerkbereich;
        private WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker ucfaktorlohn;
        private GroupBox groupBox5;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splPlanungUndArbeitskraftauslastung;
        private GroupBox gbArbeitskraftAuslastung;
        private PPS.Ressourcen.Kapazitätsübersicht.Kapazitätsübersicht ucKapazitätsübersicht;

        /// <summary>
        /// Designer layout: the search panel on the left and four tabs on the right. The employee,
        /// temp-worker and supplier pickers sit at the same position, and the code shows or hides
        /// them depending on the kind and the record.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArbeitskraftFormular));
            this.tabControl2 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPageStammdaten = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateLetzteÄnderung = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.dateAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.rtbBeschreibungHistory = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ucWerkbereich = new PPS.Ressourcen.OrganisationseinheitPicker();
            this.ucTeam = new RessourcenPicker();
            this.cobAKArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbAKNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPersonal = new PersonalModul.PersonalPicker();
            this.ucUntertyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
            this.ucTyp = new WindowsControlLibrary.Strukturen.StrukturenPicker();
            this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbMatchCode = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.ucLeiharbeiter = new PersonalModul.LeiharbeiterPicker();
            this.ucLieferantenPicker = new LieferantenModul.LieferantenPicker();
            this.rtbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
            this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label22 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabPagePlanung = new System.Windows.Forms.TabPage();
            this.splPlanungUndArbeitskraftauslastung = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
            this.lvSchichtModell = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chPos = new System.Windows.Forms.ColumnHeader();
            this.chSchichtmodellNr = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chDVon = new System.Windows.Forms.ColumnHeader();
            this.chDBis = new System.Windows.Forms.ColumnHeader();
            this.chAnfangsschicht = new System.Windows.Forms.ColumnHeader();
            this.chArbeitsplatz = new System.Windows.Forms.ColumnHeader();
            this.tabPageAuftraege = new System.Windows.Forms.TabPage();
            this.ucAuftragsverfolgung = new PPS.Ressourcen.Auftragsverfolgung();
            this.tabPageFaktura = new System.Windows.Forms.TabPage();
            this.gbAltLohnsatz = new System.Windows.Forms.GroupBox();
            this.lvAlternativeLohn = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chArt = new System.Windows.Forms.ColumnHeader();
            this.chKostensatz = new System.Windows.Forms.ColumnHeader();
            this.chFaktor = new System.Windows.Forms.ColumnHeader();
            this.chVerrechnung = new System.Windows.Forms.ColumnHeader();
            this.chBemerkung = new System.Windows.Forms.ColumnHeader();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.laWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucfaktorlohn = new WindowsControlLibrary.SpecialControls.Einheiten.EinheitenPicker();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbLohnkosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.Lohnkosten = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.ucKSTPicker = new FiBuModul.Kostenstelle.KostenstellePicker();
            this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.arbeitskraftSuchPanel1 = new PPS.Ressourcen.ArbeitskraftSuchPanel();
            this.gbArbeitskraftAuslastung = new System.Windows.Forms.GroupBox();
            this.ucKapazitätsübersicht = new Kapazitätsübersicht.Kapazitätsübersicht();
            this.tabControl2.SuspendLayout();
            this.tabPageStammdaten.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPagePlanung.SuspendLayout();
            this.focusableGroupBox1.SuspendLayout();
            this.tabPageAuftraege.SuspendLayout();
            this.tabPageFaktura.SuspendLayout();
            this.gbAltLohnsatz.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.gbArbeitskraftAuslastung.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(256, 536);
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
            // toolBar
            // 
            this.toolBar.Size = new System.Drawing.Size(992, 42);
            // 
            // buErweitern
            // 
            this.buErweitern.Location = new System.Drawing.Point(336, 536);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(176, 536);
            // 
            // tabControl2
            // 
            this.tabControl2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl2.ControlGuid = new System.Guid("bc739671-ef5d-462c-b15f-e67b56193fd2");
            this.tabControl2.Controls.Add(this.tabPageStammdaten);
            this.tabControl2.Controls.Add(this.tabPagePlanung);
            this.tabControl2.Controls.Add(this.tabPageAuftraege);
            this.tabControl2.Controls.Add(this.tabPageFaktura);
            this.tabControl2.Location = new System.Drawing.Point(392, 56);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(600, 504);
            this.tabControl2.TabIndex = 47;
            // 
            // tabPageStammdaten
            // 
            this.tabPageStammdaten.Controls.Add(this.groupBox3);
            this.tabPageStammdaten.Controls.Add(this.groupBox1);
            this.tabPageStammdaten.Location = new System.Drawing.Point(4, 24);
            this.tabPageStammdaten.Name = "tabPageStammdaten";
            this.tabPageStammdaten.Size = new System.Drawing.Size(592, 476);
            this.tabPageStammdaten.TabIndex = 0;
            this.tabPageStammdaten.Text = "Stammdaten";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.dateLetzteÄnderung);
            this.groupBox3.Controls.Add(this.dateAngelegtAm);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.cobStatus);
            this.groupBox3.Controls.Add(this.rtbBeschreibungHistory);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 352);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(592, 124);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Historie";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 56);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(74, 21);
            this.label11.TabIndex = 21;
            this.label11.Text = "Bemerkung";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(392, 24);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 21);
            this.label10.TabIndex = 20;
            this.label10.Text = "letzte Änderung";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateLetzteÄnderung
            // 
            this.dateLetzteÄnderung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateLetzteÄnderung.Location = new System.Drawing.Point(496, 24);
            this.dateLetzteÄnderung.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateLetzteÄnderung.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateLetzteÄnderung.Name = "dateLetzteÄnderung";
            this.dateLetzteÄnderung.Protected = true;
            this.dateLetzteÄnderung.Size = new System.Drawing.Size(88, 20);
            this.dateLetzteÄnderung.TabIndex = 19;
            this.dateLetzteÄnderung.TabStop = false;
            // 
            // dateAngelegtAm
            // 
            this.dateAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateAngelegtAm.Location = new System.Drawing.Point(296, 24);
            this.dateAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateAngelegtAm.Name = "dateAngelegtAm";
            this.dateAngelegtAm.Protected = true;
            this.dateAngelegtAm.Size = new System.Drawing.Size(88, 20);
            this.dateAngelegtAm.TabIndex = 18;
            this.dateAngelegtAm.TabStop = false;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(216, 24);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(78, 21);
            this.label9.TabIndex = 17;
            this.label9.Text = "angelegt am";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 24);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(45, 21);
            this.label8.TabIndex = 16;
            this.label8.Text = "Status";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.Location = new System.Drawing.Point(88, 24);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.Size = new System.Drawing.Size(121, 23);
            this.cobStatus.TabIndex = 0;
            this.cobStatus.Text = "zephirComboBox2";
            // 
            // rtbBeschreibungHistory
            // 
            this.rtbBeschreibungHistory.AcceptsTab = true;
            this.rtbBeschreibungHistory.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbBeschreibungHistory.HideSelection = false;
            this.rtbBeschreibungHistory.Location = new System.Drawing.Point(88, 56);
            this.rtbBeschreibungHistory.Name = "rtbBeschreibungHistory";
            this.rtbBeschreibungHistory.Protected = false;
            this.rtbBeschreibungHistory.Size = new System.Drawing.Size(496, 64);
            this.rtbBeschreibungHistory.TabIndex = 1;
            this.rtbBeschreibungHistory.TabStop = false;
            this.rtbBeschreibungHistory.Text = "zephirRichTextBox1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ucWerkbereich);
            this.groupBox1.Controls.Add(this.ucTeam);
            this.groupBox1.Controls.Add(this.cobAKArt);
            this.groupBox1.Controls.Add(this.tbAKNummer);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.ucPersonal);
            this.groupBox1.Controls.Add(this.ucUntertyp);
            this.groupBox1.Controls.Add(this.ucTyp);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.tbMatchCode);
            this.groupBox1.Controls.Add(this.ucLeiharbeiter);
            this.groupBox1.Controls.Add(this.ucLieferantenPicker);
            this.groupBox1.Controls.Add(this.rtbBeschreibung);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(592, 352);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            // 
            // ucWerkbereich
            // 
            this.ucWerkbereich.Location = new System.Drawing.Point(88, 152);
            this.ucWerkbereich.Name = "ucWerkbereich";
            this.ucWerkbereich.Size = new System.Drawing.Size(496, 24);
            this.ucWerkbereich.TabIndex = 42;
            // 
            // ucTeam
            // 
            this.ucTeam.Location = new System.Drawing.Point(88, 120);
            this.ucTeam.Name = "ucTeam";
            this.ucTeam.Ressource = null;
            this.ucTeam.RessourcenNummer = "";
            this.ucTeam.Size = new System.Drawing.Size(496, 22);
            this.ucTeam.TabIndex = 40;
            this.ucTeam.Typ = WindowsControlLibrary.Strukturen.StrukturTyp.Team;
            // 
            // cobAKArt
            // 
            this.cobAKArt.Location = new System.Drawing.Point(88, 24);
            this.cobAKArt.Name = "cobAKArt";
            this.cobAKArt.Size = new System.Drawing.Size(152, 23);
            this.cobAKArt.TabIndex = 0;
            this.cobAKArt.Text = "cobAKArt";
            this.cobAKArt.SelectedIndexChanged += new System.EventHandler(this.cobAKArt_SelectedIndexChanged);
            // 
            // tbAKNummer
            // 
            this.tbAKNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbAKNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbAKNummer.Location = new System.Drawing.Point(88, 56);
            this.tbAKNummer.Name = "tbAKNummer";
            this.tbAKNummer.Size = new System.Drawing.Size(152, 21);
            this.tbAKNummer.TabIndex = 2;
            this.tbAKNummer.Text = "tbAKNummer";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(264, 56);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(43, 21);
            this.label21.TabIndex = 39;
            this.label21.Text = "Kürzel";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(51, 21);
            this.label3.TabIndex = 37;
            this.label3.Text = "Gruppe";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPersonal
            // 
            this.ucPersonal.BewerberAusblenden = false;
            this.ucPersonal.Location = new System.Drawing.Point(240, 24);
            this.ucPersonal.Mitarbeiter = null;
            this.ucPersonal.Name = "ucPersonal";
            this.ucPersonal.Size = new System.Drawing.Size(344, 21);
            this.ucPersonal.TabIndex = 1;
            // 
            // ucUntertyp
            // 
            this.ucUntertyp.Location = new System.Drawing.Point(344, 88);
            this.ucUntertyp.Name = "ucUntertyp";
            this.ucUntertyp.Protected = false;
            this.ucUntertyp.Size = new System.Drawing.Size(240, 20);
            this.ucUntertyp.TabIndex = 5;
            // 
            // ucTyp
            // 
            this.ucTyp.BuSuchenVisible = false;
            this.ucTyp.Location = new System.Drawing.Point(88, 88);
            this.ucTyp.Name = "ucTyp";
            this.ucTyp.Protected = false;
            this.ucTyp.Size = new System.Drawing.Size(168, 20);
            this.ucTyp.TabIndex = 4;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(264, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(54, 21);
            this.label7.TabIndex = 15;
            this.label7.Text = "Untertyp";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMatchCode
            // 
            this.tbMatchCode.BackColor = System.Drawing.SystemColors.Window;
            this.tbMatchCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbMatchCode.Location = new System.Drawing.Point(344, 56);
            this.tbMatchCode.Name = "tbMatchCode";
            this.tbMatchCode.Size = new System.Drawing.Size(240, 21);
            this.tbMatchCode.TabIndex = 3;
            this.tbMatchCode.Text = "zephirTextBox4";
            // 
            // ucLeiharbeiter
            // 
            this.ucLeiharbeiter.Leiharbeiter = null;
            this.ucLeiharbeiter.Location = new System.Drawing.Point(240, 24);
            this.ucLeiharbeiter.Name = "ucLeiharbeiter";
            this.ucLeiharbeiter.Size = new System.Drawing.Size(344, 21);
            this.ucLeiharbeiter.TabIndex = 2;
            // 
            // ucLieferantenPicker
            // 
            this.ucLieferantenPicker.InStaffelpreiseRabatte = false;
            this.ucLieferantenPicker.Location = new System.Drawing.Point(240, 24);
            this.ucLieferantenPicker.Name = "ucLieferantenPicker";
            this.ucLieferantenPicker.Size = new System.Drawing.Size(344, 20);
            this.ucLieferantenPicker.TabIndex = 3;
            // 
            // rtbBeschreibung
            // 
            this.rtbBeschreibung.AcceptsTab = true;
            this.rtbBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rtbBeschreibung.HideSelection = false;
            this.rtbBeschreibung.Location = new System.Drawing.Point(88, 184);
            this.rtbBeschreibung.Name = "rtbBeschreibung";
            this.rtbBeschreibung.Protected = false;
            this.rtbBeschreibung.Size = new System.Drawing.Size(496, 160);
            this.rtbBeschreibung.TabIndex = 0;
            this.rtbBeschreibung.TabStop = false;
            this.rtbBeschreibung.Text = "zephirRichTextBox2";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 184);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(72, 24);
            this.label12.TabIndex = 22;
            this.label12.Text = "Kurztext";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 24);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(28, 21);
            this.label16.TabIndex = 7;
            this.label16.Text = "Art";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 88);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(26, 21);
            this.label18.TabIndex = 14;
            this.label18.Text = "Typ";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 56);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(59, 21);
            this.label19.TabIndex = 13;
            this.label19.Text = "Nummer";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 152);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(78, 21);
            this.label22.TabIndex = 41;
            this.label22.Text = "Werkbereich";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabPagePlanung
            // 
            this.tabPagePlanung.Controls.Add(this.gbArbeitskraftAuslastung);
            this.tabPagePlanung.Controls.Add(this.splPlanungUndArbeitskraftauslastung);
            this.tabPagePlanung.Controls.Add(this.focusableGroupBox1);
            this.tabPagePlanung.Location = new System.Drawing.Point(4, 24);
            this.tabPagePlanung.Name = "tabPagePlanung";
            this.tabPagePlanung.Size = new System.Drawing.Size(592, 476);
            this.tabPagePlanung.TabIndex = 4;
            this.tabPagePlanung.Text = "Planung";
            // 
            // splPlanungUndArbeitskraftauslastung
            // 
            this.splPlanungUndArbeitskraftauslastung.Dock = System.Windows.Forms.DockStyle.Top;
            this.splPlanungUndArbeitskraftauslastung.Location = new System.Drawing.Point(0, 104);
            this.splPlanungUndArbeitskraftauslastung.MinExtra = 50;
            this.splPlanungUndArbeitskraftauslastung.MinSize = 50;
            this.splPlanungUndArbeitskraftauslastung.Name = "splPlanungUndArbeitskraftauslastung";
            this.splPlanungUndArbeitskraftauslastung.Size = new System.Drawing.Size(592, 16);
            this.splPlanungUndArbeitskraftauslastung.TabIndex = 3;
            this.splPlanungUndArbeitskraftauslastung.TabStop = false;
            // 
            // focusableGroupBox1
            // 
            this.focusableGroupBox1.Controls.Add(this.lvSchichtModell);
            this.focusableGroupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.focusableGroupBox1.ForeColor = System.Drawing.Color.Black;
            this.focusableGroupBox1.Location = new System.Drawing.Point(0, 0);
            this.focusableGroupBox1.Name = "focusableGroupBox1";
            this.focusableGroupBox1.Size = new System.Drawing.Size(592, 104);
            this.focusableGroupBox1.TabIndex = 1;
            this.focusableGroupBox1.TabStop = false;
            this.focusableGroupBox1.Text = "Zeitplanung";
            // 
            // lvSchichtModell
            // 
            this.lvSchichtModell.AllowColumnReorder = true;
            this.lvSchichtModell.BackColor = System.Drawing.SystemColors.Window;
            this.lvSchichtModell.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chPos,
            this.chSchichtmodellNr,
            this.chName,
            this.chDVon,
            this.chDBis,
            this.chAnfangsschicht,
            this.chArbeitsplatz});
            this.lvSchichtModell.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSchichtModell.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSchichtModell.FullRowSelect = true;
            this.lvSchichtModell.GridLines = true;
            this.lvSchichtModell.HideSelection = false;
            this.lvSchichtModell.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvSchichtModell.Location = new System.Drawing.Point(3, 17);
            this.lvSchichtModell.MultiSelect = true;
            this.lvSchichtModell.Name = "lvSchichtModell";
            this.lvSchichtModell.Protected = false;
            this.lvSchichtModell.Size = new System.Drawing.Size(586, 84);
            this.lvSchichtModell.TabIndex = 3;
            this.lvSchichtModell.UseCompatibleStateImageBehavior = false;
            this.lvSchichtModell.View = System.Windows.Forms.View.Details;
            this.lvSchichtModell.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSchichtModell_ItemLöschen);
            this.lvSchichtModell.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSchichtModell_ItemHinzufügen);
            this.lvSchichtModell.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSchichtModell_ItemBearbeiten);
            // 
            // chPos
            // 
            this.chPos.Text = "Pos.";
            this.chPos.Width = 43;
            // 
            // chSchichtmodellNr
            // 
            this.chSchichtmodellNr.Text = "Nr.";
            this.chSchichtmodellNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chSchichtmodellNr.Width = 47;
            // 
            // chName
            // 
            this.chName.Text = "Schichtmodell";
            this.chName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chName.Width = 150;
            // 
            // chDVon
            // 
            this.chDVon.Text = "ab Datum";
            this.chDVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chDVon.Width = 104;
            // 
            // chDBis
            // 
            this.chDBis.Text = "bis Datum";
            this.chDBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chDBis.Width = 100;
            // 
            // chAnfangsschicht
            // 
            this.chAnfangsschicht.Text = "Anfangsschicht";
            this.chAnfangsschicht.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.chAnfangsschicht.Width = 120;
            // 
            // chArbeitsplatz
            // 
            this.chArbeitsplatz.Text = "Arbeitsplatz";
            // 
            // tabPageAuftraege
            // 
            this.tabPageAuftraege.Controls.Add(this.ucAuftragsverfolgung);
            this.tabPageAuftraege.Location = new System.Drawing.Point(4, 24);
            this.tabPageAuftraege.Name = "tabPageAuftraege";
            this.tabPageAuftraege.Size = new System.Drawing.Size(592, 476);
            this.tabPageAuftraege.TabIndex = 5;
            this.tabPageAuftraege.Text = "Aufträge";
            // 
            // ucAuftragsverfolgung
            // 
            this.ucAuftragsverfolgung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucAuftragsverfolgung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.ucAuftragsverfolgung.Location = new System.Drawing.Point(0, 0);
            this.ucAuftragsverfolgung.Name = "ucAuftragsverfolgung";
            this.ucAuftragsverfolgung.Protected = false;
            this.ucAuftragsverfolgung.Ressource = null;
            this.ucAuftragsverfolgung.Size = new System.Drawing.Size(592, 476);
            this.ucAuftragsverfolgung.TabIndex = 0;
            // 
            // tabPageFaktura
            // 
            this.tabPageFaktura.Controls.Add(this.gbAltLohnsatz);
            this.tabPageFaktura.Controls.Add(this.groupBox5);
            this.tabPageFaktura.Controls.Add(this.groupBox6);
            this.tabPageFaktura.Location = new System.Drawing.Point(4, 24);
            this.tabPageFaktura.Name = "tabPageFaktura";
            this.tabPageFaktura.Size = new System.Drawing.Size(592, 476);
            this.tabPageFaktura.TabIndex = 1;
            this.tabPageFaktura.Text = "Faktura";
            // 
            // gbAltLohnsatz
            // 
            this.gbAltLohnsatz.Controls.Add(this.lvAlternativeLohn);
            this.gbAltLohnsatz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAltLohnsatz.Location = new System.Drawing.Point(0, 104);
            this.gbAltLohnsatz.Name = "gbAltLohnsatz";
            this.gbAltLohnsatz.Size = new System.Drawing.Size(592, 372);
            this.gbAltLohnsatz.TabIndex = 35;
            this.gbAltLohnsatz.TabStop = false;
            this.gbAltLohnsatz.Text = "alternative Lohnsätze";
            // 
            // lvAlternativeLohn
            // 
            this.lvAlternativeLohn.AllowColumnReorder = true;
            this.lvAlternativeLohn.BackColor = System.Drawing.SystemColors.Window;
            this.lvAlternativeLohn.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chArt,
            this.chKostensatz,
            this.chFaktor,
            this.chVerrechnung,
            this.chBemerkung});
            this.lvAlternativeLohn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAlternativeLohn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAlternativeLohn.FullRowSelect = true;
            this.lvAlternativeLohn.GridLines = true;
            this.lvAlternativeLohn.HideSelection = false;
            this.lvAlternativeLohn.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bestätigen;
            this.lvAlternativeLohn.Location = new System.Drawing.Point(3, 17);
            this.lvAlternativeLohn.MultiSelect = true;
            this.lvAlternativeLohn.Name = "lvAlternativeLohn";
            this.lvAlternativeLohn.Protected = false;
            this.lvAlternativeLohn.Size = new System.Drawing.Size(586, 352);
            this.lvAlternativeLohn.TabIndex = 30;
            this.lvAlternativeLohn.UseCompatibleStateImageBehavior = false;
            this.lvAlternativeLohn.View = System.Windows.Forms.View.Details;
            this.lvAlternativeLohn.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAlternativeLohn_ItemLöschen);
            this.lvAlternativeLohn.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAlternativeLohn_ItemHinzufügen);
            this.lvAlternativeLohn.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvAlternativeLohn_ItemBearbeiten);
            // 
            // chArt
            // 
            this.chArt.Text = "Art";
            this.chArt.Width = 100;
            // 
            // chKostensatz
            // 
            this.chKostensatz.Text = "Lohnkostensatz";
            this.chKostensatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chKostensatz.Width = 100;
            // 
            // chFaktor
            // 
            this.chFaktor.Text = "VK Faktor";
            this.chFaktor.Width = 69;
            // 
            // chVerrechnung
            // 
            this.chVerrechnung.Text = "V.-satz";
            // 
            // chBemerkung
            // 
            this.chBemerkung.Text = "Bemerkung";
            this.chBemerkung.Width = 200;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.laWährung);
            this.groupBox5.Controls.Add(this.ucfaktorlohn);
            this.groupBox5.Controls.Add(this.label1);
            this.groupBox5.Controls.Add(this.tbLohnkosten);
            this.groupBox5.Controls.Add(this.Lohnkosten);
            this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox5.Location = new System.Drawing.Point(0, 56);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(592, 48);
            this.groupBox5.TabIndex = 34;
            this.groupBox5.TabStop = false;
            // 
            // laWährung
            // 
            this.laWährung.BackColor = System.Drawing.SystemColors.Control;
            this.laWährung.Location = new System.Drawing.Point(184, 16);
            this.laWährung.Name = "laWährung";
            this.laWährung.Size = new System.Drawing.Size(32, 21);
            this.laWährung.TabIndex = 30;
            this.laWährung.Text = "<währung>";
            this.laWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucfaktorlohn
            // 
            this.ucfaktorlohn.Einheit = null;
            this.ucfaktorlohn.Location = new System.Drawing.Point(264, 16);
            this.ucfaktorlohn.Name = "ucfaktorlohn";
            this.ucfaktorlohn.Size = new System.Drawing.Size(72, 21);
            this.ucfaktorlohn.TabIndex = 29;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(224, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 21);
            this.label1.TabIndex = 27;
            this.label1.Text = "pro";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbLohnkosten
            // 
            this.tbLohnkosten.BackColor = System.Drawing.SystemColors.Window;
            this.tbLohnkosten.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbLohnkosten.Location = new System.Drawing.Point(104, 16);
            this.tbLohnkosten.MaxValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            65536});
            this.tbLohnkosten.MinValue = new decimal(new int[] {
            1316134902,
            2328,
            0,
            -2147418112});
            this.tbLohnkosten.Name = "tbLohnkosten";
            this.tbLohnkosten.Size = new System.Drawing.Size(72, 21);
            this.tbLohnkosten.TabIndex = 23;
            this.tbLohnkosten.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            // 
            // Lohnkosten
            // 
            this.Lohnkosten.Location = new System.Drawing.Point(8, 16);
            this.Lohnkosten.Name = "Lohnkosten";
            this.Lohnkosten.Size = new System.Drawing.Size(92, 21);
            this.Lohnkosten.TabIndex = 19;
            this.Lohnkosten.Text = "Lohnkosten";
            this.Lohnkosten.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.ucKSTPicker);
            this.groupBox6.Controls.Add(this.label14);
            this.groupBox6.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox6.Location = new System.Drawing.Point(0, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(592, 56);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Kosten-Leistungsrechnung";
            // 
            // ucKSTPicker
            // 
            this.ucKSTPicker.KSTNummer = "";
            this.ucKSTPicker.KSTValidieren = true;
            this.ucKSTPicker.Location = new System.Drawing.Point(104, 24);
            this.ucKSTPicker.Name = "ucKSTPicker";
            this.ucKSTPicker.Size = new System.Drawing.Size(480, 21);
            this.ucKSTPicker.TabIndex = 22;
            this.ucKSTPicker.TextBoxVisible = true;
            this.ucKSTPicker.Typ = null;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 24);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(92, 21);
            this.label14.TabIndex = 19;
            this.label14.Text = "Kostenstelle";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // arbeitskraftSuchPanel1
            // 
            this.arbeitskraftSuchPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.arbeitskraftSuchPanel1.AutomatischeSuche = true;
            this.arbeitskraftSuchPanel1.Location = new System.Drawing.Point(0, 48);
            this.arbeitskraftSuchPanel1.Name = "arbeitskraftSuchPanel1";
            this.arbeitskraftSuchPanel1.NichtzugeordneteAnzeigen = false;
            this.arbeitskraftSuchPanel1.ProtectedSperre = true;
            this.arbeitskraftSuchPanel1.Size = new System.Drawing.Size(384, 488);
            this.arbeitskraftSuchPanel1.SucheBeimStart = true;
            this.arbeitskraftSuchPanel1.TabIndex = 48;
            // 
            // gbArbeitskraftAuslastung
            // 
            this.gbArbeitskraftAuslastung.Controls.Add(this.ucKapazitätsübersicht);
            this.gbArbeitskraftAuslastung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbArbeitskraftAuslastung.Location = new System.Drawing.Point(0, 120);
            this.gbArbeitskraftAuslastung.Name = "gbArbeitskraftAuslastung";
            this.gbArbeitskraftAuslastung.Size = new System.Drawing.Size(592, 356);
            this.gbArbeitskraftAuslastung.TabIndex = 4;
            this.gbArbeitskraftAuslastung.TabStop = false;
            this.gbArbeitskraftAuslastung.Text = "Arbeitskraftauslastung";
            // 
            // ucKapazitätsübersicht
            // 
            this.ucKapazitätsübersicht.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucKapazitätsübersicht.Location = new System.Drawing.Point(3, 17);
            this.ucKapazitätsübersicht.Name = "ucKapazitätsübersicht";
            this.ucKapazitätsübersicht.Size = new System.Drawing.Size(586, 336);
            this.ucKapazitätsübersicht.TabIndex = 6;
            // 
            // ArbeitskraftFormular
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(992, 565);
            this.Controls.Add(this.arbeitskraftSuchPanel1);
            this.Controls.Add(this.tabControl2);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ArbeitskraftFormular";
            this.Text = "Arbeitskräfte";
            this.Controls.SetChildIndex(this.tabControl2, 0);
            this.Controls.SetChildIndex(this.arbeitskraftSuchPanel1, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.toolBar, 0);
            this.tabControl2.ResumeLayout(false);
            this.tabPageStammdaten.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPagePlanung.ResumeLayout(false);
            this.focusableGroupBox1.ResumeLayout(false);
            this.tabPageAuftraege.ResumeLayout(false);
            this.tabPageFaktura.ResumeLayout(false);
            this.gbAltLohnsatz.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.gbArbeitskraftAuslastung.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
