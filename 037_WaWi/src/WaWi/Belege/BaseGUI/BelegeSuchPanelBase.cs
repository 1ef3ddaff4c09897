/*
 * Search panel for documents (Belege). The filter group builds a query through BelegSuche and
 * fills one of three tabbed BelegeListView lists: Preisanfragen, Bestellungen with a linked
 * follow-up list below it, and Belege. After each load the previously selected row is found again
 * by the BelegID in its Tag. Filter changes all go to SuchTimerStarten, which passes them on only
 * while the noSucheLevel counter kept by BeginNoSuche/EndNoSuche is zero, so bulk setup does not
 * react to every control change. Selecting a row stores its BelegID in BestellungID, which
 * FolgeBelegeFüllen and the tab switch use to load related documents. Mouse moves compute the row
 * under the pointer and build status tooltips from an einkaufbeleg query, cached per BelegID,
 * while filter settings are read per user in LoadUserSettings and written back in
 * OnHandleDestroyed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul;
using FiBuModul.Base;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Einkauf;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Belege.UBLXML;
using WaWi.Geschäftspartner;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Interop;
using WindowsControlLibrary.Misc;
using Suchart = BelegeModul.Suchart;

namespace WaWi.Belege.BaseGUI {

    /// <summary>
    /// Basis-Suchpanel für Belege.
    /// </summary>
    public partial class BelegeSuchPanelBase : SuchPanel {
        protected BelegTypenEnum letzterBelegTyp1;
        protected BelegTypenEnum letzterBelegTyp2;
        protected BelegTypenEnum letzterBelegTyp3;

        /// <summary>
        /// Business area handed unchanged to BelegSuche.BelegeLaden as a filter; this class only
        /// reads it.
        /// </summary>
        protected WaWiBereich bereich;
        /// <summary>
        /// Document type handed to BelegSuche.BelegeLaden; VertragFolgebelegesuchen also checks it
        /// for Angebot to add the rejection-reason and chance columns together with their join.
        /// </summary>
        protected BelegTyp belegTyp;

        /// <summary>
        /// Re-entry guard shared by cbArchiv_CheckedChanged and cbNurAbgeschlossene_CheckedChanged.
        /// While one handler unchecks the other box it is false, so the nested handler returns at
        /// once instead of undoing the change and starting a second search.
        /// </summary>
        bool bCheckedChangedEvent = true;
        /// <summary>
        /// Most recent tooltip built by getBelegToolTip; it is reused without an age check as long
        /// as requests come for the same BelegID.
        /// </summary>
        protected BelegToolTip lastToolTip;
        /// <summary>
        /// Tooltip cache keyed by BelegID, created on first use; getBelegToolTip drops and rebuilds
        /// entries older than one minute.
        /// </summary>
        protected Dictionary<int, BelegToolTip> lastToolTips;
        /// <summary>
        /// Re-entry guard for ucAnsprechpartner_AuswahlGeändert, because SuchTimerStarten itself
        /// sets values on the contact picker.
        /// </summary>
        bool ucAnsprechpartnerAktiv = true;
        public ZephirTabControl tabControl;
        GroupBox gbSuche;
        ZephirComboBox cobSuchArt;
        ZephirTextBox tbSuche;
        ZephirLabel laSuche;
        ZephirCheckBox cbArchiv;
        public TabPage tabPagePreisanfragen;
        public TabPage tabPageBestellungen;
        public TabPage tabPageBelege;
        ZephirDatePicker dateVon;
        ZephirDatePicker dateBis;
        ZephirLabel label2;
        ZephirLabel label3;
        protected ZephirComboBox cobBelegTyp;
        public GeschäftspartnerPicker ucGeschäftspartner;
        protected ZephirLabel lbFirma;
        protected BelegeListView lvPreisanfragen;
        protected BelegeListView lvBestellungen;
        protected BelegeListView lvBelege;
        /// <summary>
        /// Backing field of CurrentBeleg; buVorbelege_Click and tabControl_SelectedIndexChanged
        /// read it directly.
        /// </summary>
        Base.BelegBase mCurrentBeleg;
        /// <summary>
        /// Target document of a transfer, set by SetZielBeleg. When not null it adds 'üb/' and the
        /// target's type code to the settings keys, is passed to BelegSuche as a filter, and makes
        /// the type combobox clear a partner of the wrong kind.
        /// </summary>
        IBeleg überführungsZielbeleg;
        ZephirCheckBox cbAbgeschlossene;
        FocusableGroupBox gbBestellungen;
        FocusableGroupBox gbFolgeBelege;
        ZephirLabel label1;
        public BelegeListView lvFolgeBelege;
        public ZephirCheckBox cbAuchÜberführte;
        ZephirCheckBox cbAuchÜberführteFolgebelege;
        UserPicker ucBearbeiter;

        // Hilfsvariablen für ToolTip
        MouseEventArgs helpevent = null;
        /// <summary>
        /// List view that raised the last MouseMove; OnMouseMoveBestellung compares it by reference
        /// to decide which list's tooltip to compute.
        /// </summary>
        object helpsender = null;
        /// <summary>
        /// Row that last received a tooltip; when the pointer is over no row it is set to null
        /// together with the per-list tooltip state.
        /// </summary>
        ListViewItem tooltipLVI;
        /// <summary>
        /// Last tooltip text per list, handed over as Oldtext on the next request; an empty string
        /// means no tooltip is shown for that list.
        /// </summary>
        string strOldBeleg = "";
        string strOldBestell = "";
        string strOldFolge = "";
        string strOldPreis = "";

        /// <summary>
        /// Row index of the last tooltip per list, -1 when none is shown.
        /// </summary>
        int iBelegIndex = -1;
        int iBestellIndex = -1;
        /// <summary>
        /// BelegID and tick time of the last accepted tooltip request across all lists, used by
        /// CheckTimestamp_BelegID to drop repeated requests.
        /// </summary>
        int iDatenIndex = -1;
        int iFolgeIndex = -1;
        int iPreisIndex = -1;
        long tsDaten = DateTime.Now.Ticks;

        /// <summary>
        /// Tracks which of the two Bestellungen-tab lists had focus last, so each GotFocus handler
        /// raises SelectionChanged only when focus moves from one list to the other.
        /// </summary>
        bool bestellungFocused = false;
        /// <summary>
        /// True after the follow-up list took focus from the Bestellungen list, false after the
        /// reverse.
        /// </summary>
        public bool folgebelegLVAusgewählt = false;
        ProjektModul.ProjektePicker ucProjekt;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Mask ANDed with BelegTyp in VertragFolgebelegesuchen; the Einkaufsbelege form keeps rows
        /// where the result is nonzero, the Verkaufsbelege form rows where it is zero.
        /// </summary>
        const int µVorbelege = 1073741824;
        /// <summary>
        /// Set by the tab switch when it loads documents related to the current document;
        /// BelegListViewAbschließen then reselects row 0 instead of the old index. Search starts
        /// reset it to false.
        /// </summary>
        public bool neuhinzugefügt = false;
        /// <summary>
        /// Set during cobBelegTyp_SelectedIndexChanged so that a tab change fired meanwhile skips
        /// its reload in tabControl_SelectedIndexChanged.
        /// </summary>
        protected bool noTabEvent = false;
        /// <summary>
        /// BelegID of the last row selected in the Preisanfragen, Belege or Bestellungen list.
        /// FolgeBelegeFüllen loads its follow-up documents, and the tab switch uses it once and
        /// then resets it to 0.
        /// </summary>
        int BestellungID = 0;

        /// <summary>
        /// Nesting depth of BeginNoSuche/EndNoSuche; SuchTimerStarten does nothing unless it is 0,
        /// so the calls must pair up or later filter changes have no effect.
        /// </summary>
        int noSucheLevel = 0;
        /// <summary>
        /// spezifiziert den Suchtyp, welcher abgearbeitet werden soll
        /// </summary>
        public enum SuchTyp {
            /// <summary>
            /// Preisfragen suchen
            /// </summary>
            Preisanfrage,
            /// <summary>
            /// Bestellungen suchen
            /// </summary>
            Bestellungen,
            /// <summary>
            /// Beliebige Belege suchen
            /// </summary>
            Belege,
            /// <summary>
            /// Folgebelege zu gewähltem Beleg suchen
            /// </summary>
            FolgeBelege
        }
        /// <summary>
        /// Shown only by SwitchToLeitstandEinzelfertigung; its three radio buttons set the
        /// LEFsuchmodus that BelegeLaden passes to the search.
        /// </summary>
        protected GroupBox gbLeitstandEinzelfertigung;
        ZephirRadioButton rbLEFeingeplant;
        ZephirRadioButton rbLEFnichtEingeplant;
        ZephirRadioButton rbLEFalle;
        ZephirSplitter zephirSplitter1;
        WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerPicker ucAnsprechpartner;
        ZephirLabel zephirLabel1;
        ZephirLabel zephirLabel2;
        protected GroupBox gbPersonalLEF;
        protected GroupBox gbMaschineLEF;
        protected ZephirLabel lbSearchresult;
        ZephirCheckBox cbNurAbgeschlossene;
        /// <summary>
        /// Separator items ('-') that the click handlers add around the context-menu entries and
        /// the SelectedIndexChanged handlers remove again: 0 goes with the XML export, 1 and 2 with
        /// the Belege list, 3 and 4 with Bestellungen, 5 and 6 with Preisanfragen.
        /// </summary>
        MenuItem menuItem0;
        MenuItem menuItem1;
        MenuItem menuItem2;
        MenuItem menuItem3;
        MenuItem menuItem4;
        MenuItem menuItem5;
        MenuItem menuItem6;
        MenuItem miExportXML;
        MenuItem miVorbelege1;
        MenuItem miAbschließen1;
        MenuItem miVorbelege2;
        MenuItem miAbschließen2;
        MenuItem miVorbelege3;
        MenuItem miAbschließen3;
        /// <summary>
        /// Three-state filter: Indeterminate ignores the export status, Checked keeps only exported
        /// and Unchecked only not exported documents. It is visible only when the export license
        /// count is above zero.
        /// </summary>
        ZephirCheckBox cbRechnungexport;

        /// <summary>
        /// Sets up the controls, the column layout of all four lists and the event wiring.
        /// Searching is held back with BeginNoSuche until setup ends, so the initial combobox
        /// selections and date resets do not pass into SuchTimerStarten.
        /// </summary>
        public BelegeSuchPanelBase()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Without a logged-in user the panel stops after InitializeComponent: no search types,
            // column hiding, focus handlers or tooltip events are set up.
            if (User.Current == null)
                return;

            //Höhe für Bestellungen und Folgebelege anpassen
            gbBestellungen_Resize(null, null);

            // Each BelegTypenEnum item in the type combobox shows its Plural text.
            cobBelegTyp.DisplayMember = nameof(BelegTypenEnum.Plural);
            ucBearbeiter.TextBoxWidth = 69;
            ucProjekt.TextBoxWidth = 69;
            ucAnsprechpartner.TextBoxWidth = 69;
            // Opened here and closed by the EndNoSuche further down, so selecting the search type
            // and clearing the dates during setup cannot pass into SuchTimerStarten.
            BeginNoSuche();
            cobSuchArt.Items.AddRange(Suchart.GetValues());
            cobSuchArt.SelectedItem = Suchart.AlleFelder;
            // Both dates start empty; BelegeLaden passes whatever these pickers hold straight to
            // BelegSuche.BelegeLaden.
            this.dateVon.ZephirValue = null;
            this.dateBis.ZephirValue = null;
            // Focus handlers for the two lists of the Bestellungen tab; together with
            // bestellungFocused they raise SelectionChanged when focus changes list.
            lvFolgeBelege.GotFocus += lvFolgeBelege_GotFocus;
            lvBestellungen.GotFocus += lvBestellungen_GotFocus;
            ActiveControl = tbSuche;

            //Fokus auf Suchtext
            SuchfeldFokussieren();

            // The same three columns (Wiedervorlage, Angebotsstatus, Auftragschance) are hidden in
            // all four lists and flagged with 1 in SpaltenGeschützt at that column's index.
            lvBelege.HideColumn(lvBelege.chWiedervorlage);
            lvBelege.SpaltenGeschützt[lvBelege.chWiedervorlage.Index] = 1;
            lvBelege.HideColumn(lvBelege.chAngebotsstatus);
            lvBelege.SpaltenGeschützt[lvBelege.chAngebotsstatus.Index] = 1;
            lvBelege.HideColumn(lvBelege.chAuftragschance);
            lvBelege.SpaltenGeschützt[lvBelege.chAuftragschance.Index] = 1;

            lvBestellungen.HideColumn(lvBestellungen.chWiedervorlage);
            lvBestellungen.SpaltenGeschützt[lvBestellungen.chWiedervorlage.Index] = 1;
            lvBestellungen.HideColumn(lvBestellungen.chAngebotsstatus);
            lvBestellungen.SpaltenGeschützt[lvBestellungen.chAngebotsstatus.Index] = 1;
            lvBestellungen.HideColumn(lvBestellungen.chAuftragschance);
            lvBestellungen.SpaltenGeschützt[lvBestellungen.chAuftragschance.Index] = 1;

            lvFolgeBelege.HideColumn(lvFolgeBelege.chWiedervorlage);
            lvFolgeBelege.SpaltenGeschützt[lvFolgeBelege.chWiedervorlage.Index] = 1;
            lvFolgeBelege.HideColumn(lvFolgeBelege.chAngebotsstatus);
            lvFolgeBelege.SpaltenGeschützt[lvFolgeBelege.chAngebotsstatus.Index] = 1;
            lvFolgeBelege.HideColumn(lvFolgeBelege.chAuftragschance);
            lvFolgeBelege.SpaltenGeschützt[lvFolgeBelege.chAuftragschance.Index] = 1;

            lvPreisanfragen.HideColumn(lvPreisanfragen.chWiedervorlage);
            lvPreisanfragen.SpaltenGeschützt[lvPreisanfragen.chWiedervorlage.Index] = 1;
            lvPreisanfragen.HideColumn(lvPreisanfragen.chAngebotsstatus);
            lvPreisanfragen.SpaltenGeschützt[lvPreisanfragen.chAngebotsstatus.Index] = 1;
            lvPreisanfragen.HideColumn(lvPreisanfragen.chAuftragschance);
            lvPreisanfragen.SpaltenGeschützt[lvPreisanfragen.chAuftragschance.Index] = 1;

            // Rows of the follow-up list with equal sort keys are further ordered by BelegID.
            lvFolgeBelege.SekundärSortierung = "BelegID";

            // Export nur wenn die Lizenz vorhanden ist
            cbRechnungexport.Visible = CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.FEP_16_RECHNUNGS_EXPORT) > 0;

            // Initialisieren
            OnTabControlSelectedIndexChanged();

            // Closes the BeginNoSuche above, so noSucheLevel is back to its value before the
            // constructor's setup.
            EndNoSuche();

            //Events für Tooltips anmelden
            lvPreisanfragen.MouseMove += new MouseEventHandler(lvPreisanfragen_MouseMove);
            // MouseMove on any of the four lists records the sender and computes the tooltip
            // through OnMouseMoveBestellung.
            lvBestellungen.MouseMove += new MouseEventHandler(lvBestellungen_MouseMove);
            lvBelege.MouseMove += new MouseEventHandler(lvBelege_MouseMove);
            lvFolgeBelege.MouseMove += new MouseEventHandler(lvFolgeBelege_MouseMove);

            // Each list's own RequestToolTip goes to the same per-list handler that
            // OnMouseMoveBestellung calls directly.
            lvPreisanfragen.RequestToolTip += lvPreisanfragen_RequestToolTip;
            lvBestellungen.RequestToolTip += lvBestellungen_RequestToolTip;
            lvBelege.RequestToolTip += lvBelege_RequestToolTip;
            lvFolgeBelege.RequestToolTip += lvFolgeBelege_RequestToolTip;
        }
        /// <summary>
        /// wird ausgelöst, wenn der aktuelle Beleg sich ändert
        /// </summary>
        public event EventHandler BelegChanged;
        /// <summary>
        /// wird ausgelöst, wenn irgendeine Auswahl sich ändert
        /// </summary>
        public event EventHandler SelectionChanged;
        /// <summary>
        /// enthält den aktuellen Beleg im Aufbau
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BelegBase CurrentBeleg {
            get { return mCurrentBeleg; }
            set {
                // BelegChanged fires only when a different object is assigned; assigning the
                // current object again, or null twice, raises nothing.
                if(mCurrentBeleg != value) {
                    mCurrentBeleg = value;
                    if(BelegChanged != null) {
                        BelegChanged(this, new EventArgs());
                    }
                }
            }
        }
        /// <summary>
        /// enthält die aktuell selektierte ColorListView mit den anzuzeigenden Daten
        /// </summary>
        public override ZephirListView ActiveListView {
            // In the Bestellungen tab the follow-up list counts as active only when it has a
            // selected row and is the panel's ActiveControl; otherwise the Bestellungen list is
            // returned. Any tab other than the first two yields lvBelege.
            get {
                if(tabControl.SelectedTab == tabPagePreisanfragen)
                    return lvPreisanfragen;
                else if(tabControl.SelectedTab == tabPageBestellungen)
                    if(lvFolgeBelege.SelectedItems.Count == 0 || ActiveControl != lvFolgeBelege)
                        return lvBestellungen;
                    else
                        return lvFolgeBelege;
                else
                    return lvBelege;
            }
        }
        /// <summary>
        /// Same choice as ActiveListView, typed as BelegeListView so callers get ItemCount, Items2
        /// and FillListView.
        /// </summary>
        public BelegeListView ActiveVirtualListView {
            get {
                return tabControl.SelectedTab == tabPagePreisanfragen ? lvPreisanfragen
                    : tabControl.SelectedTab == tabPageBestellungen
                    ? lvFolgeBelege.SelectedItems.Count == 0 || ActiveControl != lvFolgeBelege ? lvBestellungen : lvFolgeBelege
                    : lvBelege;
            }
        }
        public BelegeListView BelegeListView {
            get { return lvBelege; }
        }
        public BelegeListView BestellungsListView {
            get { return lvBestellungen; }
        }
        public BelegeListView FolgeBelegeListView {
            get { return lvFolgeBelege; }
        }
        public BelegeListView PreisanfrageListView {
            get { return lvPreisanfragen; }
        }
        /// <summary>
        /// enthält den eingeloggten Benutzer
        /// benötigt für Datenbankanbindung
        /// </summary>
        public override User User {
            // Only the setter is overridden; besides the base it hands the user on to the
            // Bearbeiter, Ansprechpartner and Geschäftspartner pickers.
            set {
                base.User = value;
                ucBearbeiter.User = value;
                ucAnsprechpartner.User = value;
                ucGeschäftspartner.User = value;
            }
        }
        /// <summary> 
        /// Setzt das Ergebnis-Label auf den Ergebnis-Text
        /// </summary>
        public void DisplayResultStatus() {
            // Counts the rows of the list ActiveVirtualListView picks at call time, so in the
            // Bestellungen tab the number refers to whichever of the two lists is active.
            base.DisplayResultStatus(lbSearchresult, ActiveVirtualListView.ItemCount);
        }

        protected void AddBelegTyp(BelegTypenEnum Typ) {
            cobBelegTyp.Items.Add(Typ);
        }
        protected void AddRangeBelegTyp(object[] Typen) {
            cobBelegTyp.Items.AddRange(Typen);
        }
        /// <summary>
        /// Each call must be matched by EndNoSuche; nesting is allowed because the method only
        /// counts.
        /// </summary>
        public void BeginNoSuche() {
            noSucheLevel++;
        }
        /// <summary>
        /// druckt den Beleg
        /// </summary>
        protected void BelegDrucken(ZugferdXMLExport Zugferd, IBeleg Beleg) {
            // Prints the document, then may mark it exported and closed. Failures in the marking
            // steps are swallowed by the inner catch, while print failures are reported through
            // ZephirEvents.Notification.
            try {
                Belegdruck Druck = new Belegdruck();
                Druck.Aufkleberdruck = false;
                Druck.Zugferd = Zugferd;
                Druck.ElekRechnung = true;
                // Both cash document types are printed as a receipt.
                if ((Beleg.TypSchlüssel == TypSchlüssel.BelegTypKasse)
                    || (Beleg.TypSchlüssel == TypSchlüssel.BelegTypKassenrechnung)) {
                    Druck.Kassenbondruck = true;
                }
                Druck.Drucken(ZephirBaseForm4.MainWindow, Beleg, ZephirBaseForm4.Schnelldruck);

                // A Kassenrechnung is printed a second time with a fresh Belegdruck that has none
                // of the settings above. Druck now refers to that second object, so the export and
                // closing checks below read its ElektronischeRechnungMöglich and Ausgedruckt
                // values.
                if (Beleg.TypSchlüssel == TypSchlüssel.BelegTypKassenrechnung) {
                    Druck = new Belegdruck();
                    Druck.Drucken(ZephirBaseForm4.MainWindow, Beleg, ZephirBaseForm4.Schnelldruck);
                }
                try {
                    if (Druck != null) {
                        // The question appears only if the printer reports an electronic invoice
                        // as possible and the document is not yet flagged as exported; answering
                        // No leaves the flag unchanged.
                        if (Druck.ElektronischeRechnungMöglich && !Beleg.Rechnungexportiert &&
                            (MessageBox.Show(this, Sprachtools.Translate("Soll der Beleg als exportiert gelten?"),
                            Sprachtools.Translate("Status setzen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1) == DialogResult.Yes)) {
                            // The flag is written inside its own edit session: QueryEditmode, set,
                            // Save, LeaveEditmode.
                            Beleg.QueryEditmode();
                            Beleg.Rechnungexportiert = true;
                            Beleg.Save();
                            Beleg.LeaveEditmode();
                        }

                        // Doppelte Prüfung des Abgeschlossen-Status
                        if (Druck.Ausgedruckt && (Beleg.BelegDruckeinstellungen & BelegDruckeinstellungen.EndgültigerDruck)
                            != 0) {
                            // Beleg als Abgeschlossen markieren
                            bool locked = false;
                            // Enters edit mode only if the document is not already in it, and
                            // leaves only in that case, so an edit session opened by a caller
                            // stays open here.
                            bool edit = !Beleg.Editiermodus;
                            if (edit) {
                                Beleg.QueryEditmode(locked);
                            }
                            Beleg.Abgeschlossen = true;
                            Beleg.Save();
                            if (edit) {
                                Beleg.LeaveEditmode(locked, Beleg);
                            }
                        }
                    }
                }
                catch {
                }

                // Sobald der Druck erfolgreich abgeschlossen wurde, prüfen ob weitere Dokumente auf Druck warten
                if (ZephirBaseForm4.Schnelldruck && ActiveListView != null) {
                    // With quick print, the active list takes focus again.
                    ActiveControl = ActiveListView;
                }
            }
            catch (Exception ex) {
                ZephirEvents.Notification(ex);
            }
            finally {
                // Whatever failed above, the document does not stay in edit mode after this
                // method.
                if (Beleg.Editiermodus)
                    Beleg.LeaveEditmode();
            }
        }
        /// <summary>
        /// Settings key prefix for the document filters: KeyPrefix plus, in transfer mode, the
        /// target's type code and a slash. A purchase panel with a target gives 'ek/üb/' followed
        /// by the code and '/'; outside transfer it equals KeyPrefix.
        /// </summary>
        string BelegKeyPrefix() {
            string Prefix = KeyPrefix();
            if(überführungsZielbeleg != null) {
                Prefix += BelegeToolkit.BelegTypKurzzeichen(überführungsZielbeleg.BelegTyp) + "/";
            }
            return Prefix;
        }
        /// <summary>
        /// startet die Suche mit den Parametern, welche im Panel eingestellt wurden
        /// </summary>
        public void BelegeLaden() {
            // Uses the current text box content and the selected search type.
            BelegeLaden(tbSuche.Text, (Suchart)cobSuchArt.SelectedItem);
        }
        string lastSuchText;
        /// <summary>
        /// startet die Suche mit den Parametern, welche angegeben wurden
        /// </summary>
        /// <param name="Search"></param>
        /// <param name="Suchart"></param>
        public void BelegeLaden(string Search, Suchart Suchart) {
            // Without a database connection nothing is loaded and the lists keep their rows.
            if(dbConn == null)
                return;

            // Sicherheitsleine
            BelegeFormularBase parent = Parent as BelegeFormularBase;
            // Before searching, the hosting form unlocks the transfer document, empties its
            // document controller unless a transfer token exists, and drops its current selection.
            if (parent != null) {
                parent.Unlock_ÜbfBeleg();

                if (parent.überführungsToken == null)
                    parent.Belegcontroller.Clear();

                parent.NachSuche_KeinBelegAusgewählt();
            }

            // Such-Query durchführen
            lastSuchText = Search;
            try {
                // The filter values are read from the controls once, at the start of the search.
                ZephirDate Von = dateVon.ZephirValue;
                ZephirDate Bis = dateBis.ZephirValue;
                User Mitarbeiter = ucBearbeiter.Mitarbeiter;
                bool Archivieren = cbArchiv.Checked;
                bool AuchAbgeschlossen = cbAbgeschlossene.Checked;
                bool NurAbgeschlossen = cbNurAbgeschlossene.Checked;
                // beide dürfen nicht gültig sein, deswegen hier so beugen, da oben keine Standardfälle vorliegen
                if(AuchAbgeschlossen && NurAbgeschlossen) {
                    // When both boxes are checked the query is treated as 'also closed', so
                    // NurAbgeschlossen is dropped for this query only; the checkbox handlers
                    // otherwise keep the two from being checked together.
                    NurAbgeschlossen = false;
                }
                // The Leitstand radio buttons map to LEFsuchmodus; with neither of the two
                // specific ones checked it stays alle.
                LEFsuchmodus maschinensuche = LEFsuchmodus.alle;
                if(rbLEFeingeplant.Checked) {
                    maschinensuche = LEFsuchmodus.nur_eingeplante;
                }
                else if(rbLEFnichtEingeplant.Checked) {
                    maschinensuche = LEFsuchmodus.nur_nicht_eingeplante;
                }
                // Without the license the box is hidden and the export status is ignored. When
                // visible, Checked gives NurExportierte, Indeterminate ALLE and Unchecked
                // NichtExportierte.
                XMLsuchmodus xMLsuchmodus = XMLsuchmodus.ALLE;
                if(cbRechnungexport.Visible) {
                    if(cbRechnungexport.CheckState == CheckState.Checked)
                        xMLsuchmodus = XMLsuchmodus.NurExportierte;
                    else if(cbRechnungexport.CheckState == CheckState.Indeterminate)
                        xMLsuchmodus = XMLsuchmodus.ALLE;
                    else
                        xMLsuchmodus = XMLsuchmodus.NichtExportierte;
                }
                // BelegSuche builds the query from all filters; the next-to-last argument tells it
                // whether the Preisanfragen tab is open.
                string Abfrage = BelegSuche.BelegeLaden(Search, überführungsZielbeleg, ucGeschäftspartner.Geschäftspartner,
                    Mitarbeiter, ucProjekt.ProjektID, Von, Bis, bereich, Archivieren, AuchAbgeschlossen, NurAbgeschlossen,
                    cbAuchÜberführte.Checked, Suchart, belegTyp,
                    ucAnsprechpartner.Ansprechpartner, maschinensuche, xMLsuchmodus,
                    tabControl.SelectedTab == tabPagePreisanfragen, false);
                // The target list is picked before loading; in the Bestellungen tab it is the
                // follow-up list if that has a selection and focus.
                BelegeListView lv = ActiveVirtualListView;
                // In the Bestellungen tab, while the form holds a pre-selected BelegID and the
                // list currently has exactly one row, the query is narrowed to that BelegID.
                if(tabControl.SelectedTab == tabPageBestellungen && BelegeFormularBase.belegidselektiert > 0 &&
                    lv != null && lv.Items.Count == 1) {
                    Abfrage += " AND p.BelegID=" + BelegeFormularBase.belegidselektiert;
                }

                // Remembers the selected BelegID (0 if none) so the same document can be selected
                // again after reloading.
                int TAG = 0;
                if(lv.SelectedItems.Count != 0 && lv.SelectedItems[0] != null)
                    TAG = (int)lv.SelectedItems[0].Tag;

                // FillListView replaces the rows with the result of the query for the current
                // user.
                lv.FillListView(Abfrage, "", user);
                DisplayResultStatus(lbSearchresult, lv.ItemCount);

                // FindByTag looks up the remembered ID; if the document is not in the new result,
                // nothing is selected.
                ListViewItem LVI = lv.FindByTag(TAG);
                if(LVI != null)
                    lv.SetFocusSelection(LVI.Index, true);

                // A single hit is selected at once; if the user is typing in tbSuche, focus is
                // handed back there so typing can continue.
                if(lv.ItemCount == 1) {
                    if(tbSuche.Focused) {
                        lv.SelectNextItem();
                        tbSuche.Focus();
                    }
                    else
                        lv.SelectNextItem();
                }
            }
            catch(ApplicationException ex) {
                // Only ApplicationException is caught here; other exceptions reach the caller.
                ZephirEvents.Notification(ex);
            }
        }
        /// <summary>Beleg abschließen nur mit dem Recht der Maske zu ändern (Lizenz und Rolle, wie ihr Bearbeiten); die Kontextmenüs sind nur damit an.</summary>
        private bool AbschließenErlaubt {
            // True only when the hosting form is a ZephirBaseForm whose permission set allows
            // editing; the Abschließen menu items take their Enabled state from this value.
            get {
                ZephirBaseForm maske = FindForm() as ZephirBaseForm;
                return maske != null && maske.PermSet.Edit;
            }
        }

        /// <summary>
        /// Closing entry point for the menu, the functions and F2; it returns without effect when
        /// AbschließenErlaubt is false.
        /// </summary>
        public void BelegListViewAbschließen() {
            // nur mit dem Recht der Maske zu ändern (AbschließenErlaubt): Menü, Funktionen und F2 kommen hier an
            if(!AbschließenErlaubt)
                return;
            try {
                // hier wird zunächst der selektierte Beleg ermittelt und anschließend BelegListViewAbschließen aufgerufen
                IBeleg Beleg = null;
                // The document comes from the active list's first selected row. If that list has
                // none, the first list with a selection wins, in the order Belege, Bestellungen,
                // Preisanfragen, and lv is switched to it for reselection.
                BelegeListView lv = ActiveListView as BelegeListView;
                // The controller loads each document by converting the row's Tag to the BelegID.
                BelegController Controller = BelegController.CreateBelegControllerWeak();
                if(lv != null && lv.SelectedItems.Count > 0) {
                    Beleg = Controller.Lade_Beleg(Convert.ToInt32(lv.SelectedItems[0].Tag));
                }
                else if(lvBelege.SelectedItems.Count > 0) {
                    Beleg = Controller.Lade_Beleg(Convert.ToInt32(lvBelege.SelectedItems[0].Tag));
                    lv = lvBelege;
                }
                else if(lvBestellungen.SelectedItems.Count > 0) {
                    Beleg = Controller.Lade_Beleg(Convert.ToInt32(lvBestellungen.SelectedItems[0].Tag));
                    lv = lvBestellungen;
                }
                else if(lvPreisanfragen.SelectedItems.Count > 0) {
                    Beleg = Controller.Lade_Beleg(Convert.ToInt32(lvPreisanfragen.SelectedItems[0].Tag));
                    lv = lvPreisanfragen;
                }
                // If no list has a selection, Beleg stays null and the overload does nothing.
                BelegListViewAbschließen(lv, Beleg);
            }
            catch(Exception ex) {
                ZephirEvents.Notification(ex);
            }
        }
        /// <summary>
        /// Closes an open document that is not being edited, then reloads the search and reselects
        /// a row in Listview; a document already in edit mode or already closed is left alone.
        /// </summary>
        internal void BelegListViewAbschließen(BelegeListView Listview, IBeleg Beleg) {

            try {
                // Beleg muss abgeschlossen werden können

                if(Beleg != null && !Beleg.Editiermodus && !Beleg.Abgeschlossen) {
                    // The row index is taken before the reload, because BelegeLaden refills the
                    // list.
                    int index = Listview.SelectedItems[0].Index;

                    // Closing runs in its own edit session and is saved before the list is
                    // reloaded, so the reload already sees the closed state.
                    Beleg.QueryEditmode();
                    Beleg.Abgeschlossen = true;
                    Beleg.Save();
                    Beleg.LeaveEditmode();

                    // neuen Beleg aufnehmen
                    BelegeLaden();
                    if(Listview != null) {

                        // After a tab-switch load (neuhinzugefügt) the first row is selected;
                        // otherwise the row at the old index is selected.
                        if(!neuhinzugefügt) {
                            Listview.SelectItem(index, true);
                        }
                        else {
                            Listview.SelectItem(0, true);
                        }

                        // Focus goes back to the list on the containing form.
                        this.FindForm().ActiveControl = Listview;
                    }
                }

            }
            catch(Exception ex) {
                ZephirEvents.Notification(ex);
            }
        }
        /// <summary>
        /// Accepts a tooltip request when the BelegID differs from the last accepted one or more
        /// than 5,000,000 ticks (half a second) have passed. For example, two requests for BelegID
        /// 42 within 0.2 s: the first returns true and stores 42 with its time, the second returns
        /// false. The stored time is renewed only on acceptance.
        /// </summary>
        bool CheckTimestamp_BelegID(ListViewItem Lvi) {
            int BelegID = (int)Lvi.Tag;
            long Now = DateTime.Now.Ticks;
            if(iDatenIndex != BelegID || Math.Abs(DateTime.Now.Ticks - tsDaten) > 5000000) {
                iDatenIndex = BelegID;
                tsDaten = Now;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Searches are allowed only outside every BeginNoSuche/EndNoSuche bracket.
        /// </summary>
        private bool DarfSuchen() {
            return noSucheLevel == 0;
        }
        public void EndNoSuche() {
            noSucheLevel--;
        }
        /// <summary>
        /// lädt die FolgeBelege zum derzeit ausgewähltem Beleg
        /// </summary>
        public void FolgeBelegeFüllen() {
            // Keeps the BelegID of the selected follow-up document (0 if none) so it can be
            // selected again after reloading.
            int TAG = 0;
            if(lvFolgeBelege.SelectedItems.Count != 0)
                TAG = (int)lvFolgeBelege.SelectedItems[0].Tag;

            // Loads the follow-up documents of BestellungID; the checkbox decides whether
            // transferred ones are included.
            string query = BelegSuche.FolgeBelegeQuery(BestellungID, cbAuchÜberführteFolgebelege.Checked, "");

            // Sorted by type, then newest date out first, then BelegID.
            lvFolgeBelege.FillListView(query, "BelegTyp,dateAusgang DESC,BelegID", user);
            ListViewItem LVI = lvFolgeBelege.FindByTag(TAG);
            if(LVI != null) {
                lvFolgeBelege.SetFocusSelection(LVI.Index, true);
            }
        }
        /// <summary>
        /// fügt die Beleginformation zum angegebenen Beleg hinzu
        /// Achtung: Tag muss die BelegID enthalten !!! ansonsten wird nichts zurückgegeben
        /// </summary>
        /// <param name="Lvi">ListViewItem mit der BelegID im Tag</param>
        /// <returns>Tooltip</returns>
        private string getBelegToolTip(BelegeListView Lv, ListViewItem Lvi) {
            // The newest tooltip is returned for the same BelegID without any age check; only
            // dictionary entries expire. The Tag must hold an int BelegID, otherwise the cast
            // throws.
            if(lastToolTip != null && lastToolTip.BelegID == (int)Lvi.Tag) {
                return lastToolTip.ToolTip;
            }
            if(lastToolTips == null) {
                lastToolTips = new Dictionary<int, BelegToolTip>();
            }
            DateTime now = DateTime.Now;
            // A cached entry is used if it is younger than one minute: created at t, it is reused
            // until t plus one minute, then removed and rebuilt from the database.
            if(lastToolTips.ContainsKey((int)Lvi.Tag)) {
                if(lastToolTips[(int)Lvi.Tag].ErstelltUm.AddMinutes(1) > now) {
                    lastToolTip = lastToolTips[(int)Lvi.Tag];
                    return lastToolTip.ToolTip;
                }
                lastToolTips.Remove((int)Lvi.Tag);
            }
            // Stays empty when the query finds no row, and an empty tooltip is cached like any
            // other.
            string Help = "";
            // Reads from einkaufbeleg only the status and date columns the tooltip needs, for this
            // one BelegID.
            using(IDataReaderEx RD = User.Current.Datenbankverbindung.getResultReaderEx
                ("select belegtyp,bLieferfertig,bLieferfertigIndirekt," +
                "bBestaetigt,bWareErhalten,bRechnungErhalten,bVorgangAbgeschlossen,datefaellig,datefaellig2,dateBestFaellig " +
                "from einkaufbeleg where belegID=" + ((int)Lvi.Tag).ToString())) {
                if(RD.Read()) {
                    // Statusabfragen auslagern; nur die zusätzlichen Statusmeldungen sollen hier abgefragt werden
                    BelegStatus status = Lv.GetBelegStatus(RD);
                    // Help is still empty at this point, so the result is simply the text
                    // SetHelpText builds.
                    Help += SetHelpText(RD, status, Help);
                }
            }
            // The ID cannot be in the dictionary here: a fresh entry was returned above and a
            // stale one removed, so Add never meets a duplicate key.
            lastToolTip = new BelegToolTip(Help, (int)Lvi.Tag);
            lastToolTip.ErstelltUm = now;
            lastToolTips.Add((int)Lvi.Tag, lastToolTip);
            return Help;
        }
        /// <summary>
        /// gibt den Belegtyp zurück
        /// ACHTUNG: ergibt BelegTypen.ALLE wenn alle Typen ausgewählt sind
        /// </summary>
        /// <returns></returns>
        protected BelegTypenEnum GetBelegTyp() {
            // Casts the combobox item; the combobox is filled with BelegTypenEnum items through
            // AddBelegTyp/AddRangeBelegTyp.
            return (BelegTypenEnum)cobBelegTyp.SelectedItem;
        }
        /// <summary>
        /// Key prefix for settings shared by all filters: 'ek/' for an EinkaufsBelegeSuchPanel,
        /// 'vk/' for any other subclass, plus 'üb/' in transfer mode, for example 'vk/üb/'.
        /// </summary>
        string KeyPrefix() {
            // überführte Belege bekommen eigene Settings
            string Prefix = this is EinkaufsBelegeSuchPanel ? "ek/" : "vk/";
            if(überführungsZielbeleg != null) {
                Prefix += "üb/";
            }
            return Prefix;
        }
        /// <summary>
        /// Moves focus one step along a cycle: from the search group to the active list, from the
        /// Preisanfragen tab to Bestellungen, from Bestellungen to the follow-up list, from there
        /// to Belege, and from the Belege tab back to the search field.
        /// </summary>
        public override void Listenwechsel() {
            if(gbSuche.ContainsFocus) {
                EnsureListViewSelected(ActiveListView);
            }
            else if(tabPagePreisanfragen.ContainsFocus) {
                EnsureListViewSelected(lvBestellungen);
            }
            else if(gbBestellungen.ContainsFocus) {
                EnsureListViewSelected(lvFolgeBelege);
            }
            else if(gbFolgeBelege.ContainsFocus) {
                EnsureListViewSelected(lvBelege);
            }
            else if(tabPageBelege.ContainsFocus) {
                SuchfeldFokussieren();
            }
        }
        /// <summary>
        /// Restores the per-user filter state; the whole method runs inside
        /// BeginNoSuche/EndNoSuche, so restoring each control does not pass into SuchTimerStarten.
        /// </summary>
        public void LoadUserSettings() {
            BeginNoSuche();

            // Only in the Belege tab is the column layout read again from the user settings.
            if(tabControl.SelectedTab == tabPageBelege) {
                lvBelege.ResetUserSettingsLoaded();
                lvBelege.SetListViewColumns();
            }

            // Extended is set to the inverse of the stored flag before Erweitern() runs;
            // OnHandleDestroyed stores Extended ? 1 : 0.
            Extended = !(user.GetIntValue(GetType(), KeyPrefix() + "Erweitert", 0) == 1);
            Erweitern();

            // Stored indices are applied only if they still fit the combobox, and the current
            // index is the default. For example, a stored 7 with 5 items keeps the current
            // selection.
            int Val = user.GetIntValue(GetType(), BelegKeyPrefix() + "Belegansicht", cobBelegTyp.SelectedIndex);
            if(Val >= 0 && Val < cobBelegTyp.Items.Count)
                cobBelegTyp.SelectedIndex = Val;

            Val = user.GetIntValue(GetType(), KeyPrefix() + "SuchArt", cobSuchArt.SelectedIndex);
            if(Val >= 0 && Val < cobSuchArt.Items.Count)
                cobSuchArt.SelectedIndex = Val;

            // The splitter position and checkbox states fall back to their current or given
            // defaults when nothing is stored. Document filters use BelegKeyPrefix, so transfer
            // mode keeps its own values per target type.
            zephirSplitter1.SplitPosition = user.GetIntValue(GetType(), KeyPrefix() + "SplitPosition", zephirSplitter1.SplitPosition);
            cbArchiv.Checked = user.GetBoolValue(GetType(), BelegKeyPrefix() + "Archiv", false);
            cbAuchÜberführte.Checked = user.GetBoolValue(GetType(), BelegKeyPrefix() + "Komplette", cbAuchÜberführte.Checked);
            cbAbgeschlossene.Checked = user.GetBoolValue(GetType(), BelegKeyPrefix() + "Abgeschlossene", cbAbgeschlossene.Checked);
            cbNurAbgeschlossene.Checked = user.GetBoolValue(GetType(), BelegKeyPrefix() + "NurAbgeschlossene", false);

            // The export filter defaults to Indeterminate, so the export status is ignored.
            cbRechnungexport.CheckState = user.GetCheckStateValue(GetType(), BelegKeyPrefix() + "NurExportierte", CheckState.Indeterminate);
            EndNoSuche();
        }

        /// <summary>
        /// Exports the single selected row of the Belege list; with none or several rows selected
        /// nothing happens.
        /// </summary>
        public void RechnungExportieren() {
            try {
                if(lvBelege.SelectedItems != null && lvBelege.SelectedItems.Count == 1) {
                    // Loaded through a strong controller, using the BelegID in the row's Tag.
                    IBeleg Beleg = BelegController.CreateBelegControllerStrong(false).Lade_Beleg((int)lvBelege.SelectedItems[0].Tag);
                    WaWiEinrichtung.WaWiEinrichtung einrichtung = WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
                    if(Beleg != null) {
                        //Datei abspeichern

                        if(einrichtung.ElektronischeRechnungArt.ID == ElektronischeRechnungArt.UBLXML.ID) {
                            new UBLXML.UBLXMLExport(user, (BelegBase)Beleg, einrichtung, false);
                        }
                        else {
                            ZugferdXMLExport Zugferd = new ZugferdXMLExport(user, (BelegBase)Beleg, einrichtung, false);
                            BelegDrucken(Zugferd, Beleg);
                        }
                    }
                }
            }
            catch(Exception ex) {
                // Only the message of a failure is reported.
                ZephirEvents.Notification(ex.Message);
            }
        }
        protected void SetBelegTyp(BelegTypenEnum Typ) {
            cobBelegTyp.SelectedItem = Typ;
        }
        /// <summary>
        /// setzt die entsprechenden FehlermeldungstextTeile, falls die Bedingungen zutreffen
        /// </summary>
        /// <param name="RD">DataReader mit Daten</param>
        /// <param name="Status">Status des Beleges</param>
        /// <param name="Help">bereits vorhandene Fehlermeldungsteile</param>
        /// <returns>gibt den Text mit allen zusätzlichen Statusinformationen zurück</returns>
        private string SetHelpText(IDataReaderEx RD, BelegStatus Status, string Help) {
            // Each status flag appends one translated line; Fällig and Liefererinnerung exclude
            // each other, and Fällig is checked first.
            if((Status & BelegStatus.AngebotGültig) != 0) {
                Help += Sprachtools.Translate("Angebot ist gültig\r\n");
            }
            if((Status & BelegStatus.PreisanfrageGültig) != 0) {
                Help += Sprachtools.Translate("Preisanfrage ist gültig\r\n");
            }
            if((Status & BelegStatus.Angebotswiedervorlage) != 0) {
                Help += Sprachtools.Translate("Angebotswiedervorlage\r\n");
            }
            if((Status & BelegStatus.Preisanfragewiedervorlage) != 0) {
                Help += Sprachtools.Translate("Preisanfragewiedervorlage\r\n");
            }
            if((Status & BelegStatus.DirektLieferbar) != 0) {
                Help += Sprachtools.Translate("Die Ware ist direkt im Lager verfügbar\r\n");
            }
            if((Status & BelegStatus.IndirektLieferbar) != 0) {
                Help += Sprachtools.Translate("Die Ware ist in einem anderen Lager verfügbar\r\n");
            }
            if((Status & BelegStatus.Auftragsbestätigung) != 0) {
                Help += Sprachtools.Translate("Auftragsbestätigungsfrist abgelaufen\r\n");
            }
            if((Status & BelegStatus.Bestellbestätigung) != 0) {
                Help += Sprachtools.Translate("Bestellbestätigungsfrist abgelaufen\r\n");
            }
            if((Status & BelegStatus.Fällig) != 0) {
                Help += Sprachtools.Translate("Das Fälligkeitsdatum wurde überschritten\r\n");
            }
            else if((Status & BelegStatus.Liefererinnerung) != 0) {
                Help += Sprachtools.Translate("Liefererinnerung. Die Ware sollte bald geliefert werden\r\n");
            }
            if((Status & BelegStatus.AblaufterminÜberschritten) != 0) {
                Help += Sprachtools.Translate("Abrufauftrag ist abgelaufen\r\n");
            }
            // Today is taken from the database server, not the local clock, and cut down to the
            // date.
            DateTime now = dbConn.GetDate().Date;
            DateTime faellig = RD.GetDateTime("dateFaellig");

            // The deadline texts apply only to documents that are not yet confirmed.
            if(!RD.GetBoolean("bBestaetigt")) {
                faellig = faellig.Date;

                // faellig and now are both truncated to their date, so the equality and "greater
                // than" tests compare dates only. A Friday or
                // Saturday with a due date on the next Monday counts as "soon".
                if(now.AddDays(1) == faellig || (now.DayOfWeek == DayOfWeek.Friday && now.AddDays(3) == faellig)
                    || (now.DayOfWeek == DayOfWeek.Saturday && now.AddDays(2) == faellig)) {
                    // One type value selects the Preisanfrage wording, the other the Angebot
                    // wording; other types get no deadline text. If Help holds exactly the 'valid'
                    // line it is replaced, otherwise the deadline line is appended. For example,
                    // on a Friday with the due date on the following Monday, now.AddDays(3) equals
                    // faellig, so the deadline is reported as close.
                    if(RD.GetNullsafeInt("belegtyp") == -1073741823) {
                        if(Help == Sprachtools.Translate("Preisanfrage ist gültig\r\n"))
                            Help = Sprachtools.Translate("Preisanfragefrist ist bald abgelaufen ") + faellig.ToShortDateString() + " \r\n";
                        else Help = Help + Sprachtools.Translate("Preisanfragefrist ist bald abgelaufen ") + faellig.ToShortDateString() + " \r\n";
                    }
                    else if(RD.GetNullsafeInt("belegtyp") == -2147483647) {
                        if(Help == Sprachtools.Translate("Angebot ist gültig\r\n"))
                            Help = Sprachtools.Translate("Angebotsfrist ist bald abgelaufen ") + faellig.ToShortDateString() + " \r\n";
                        else Help = Help + Sprachtools.Translate("Angebotsfrist ist bald abgelaufen ") + faellig.ToShortDateString() + " \r\n";
                    }
                }
                else if(now == faellig) {
                    // Due today: the same choice of wording and the same replace-or-append rule as
                    // above.
                    if(RD.GetNullsafeInt("belegtyp") == -1073741823) {
                        if(Help == Sprachtools.Translate("Preisanfrage ist gültig\r\n"))
                            Help = Sprachtools.Translate("Preisanfragefrist wiRD Heute ablaufen ") + faellig.ToShortDateString() + " \r\n";
                        else Help = Help + Sprachtools.Translate("Preisanfragefrist wiRD Heute ablaufen ") + faellig.ToShortDateString() + " \r\n";
                    }
                    else if(RD.GetNullsafeInt("belegtyp") == -2147483647) {
                        if(Help == Sprachtools.Translate("Angebot ist gültig\r\n"))
                            Help = Sprachtools.Translate("Angebotsfrist wiRD Heute abgelaufen ") + faellig.ToShortDateString() + " \r\n";
                        else Help = Help + Sprachtools.Translate("Angebotsfrist wiRD Heute abgelaufen ") + faellig.ToShortDateString() + " \r\n";

                    }
                }
                else if(now > faellig) {
                    // Due date already passed; this is checked after 'soon' and 'today', so only
                    // earlier due dates get here.
                    if(RD.GetNullsafeInt("belegtyp") == -1073741823) {
                        if(Help == Sprachtools.Translate("Preisanfrage ist gültig\r\n"))
                            Help = Sprachtools.Translate("Preisanfragefrist ist ablaufen ") + faellig.ToShortDateString() + " \r\n";
                        else Help = Help + Sprachtools.Translate("Preisanfragefrist ist ablaufen ") + faellig.ToShortDateString() + " \r\n";
                    }
                    else if(RD.GetNullsafeInt("belegtyp") == -2147483647) {
                        if(Help == Sprachtools.Translate("Angebot ist gültig\r\n"))
                            Help = Sprachtools.Translate("Angebotsfrist ist abgelaufen ") + faellig.ToShortDateString() + " \r\n";
                        else Help = Help + Sprachtools.Translate("Angebotsfrist ist abgelaufen ") + faellig.ToShortDateString() + " \r\n";
                    }
                }
            }

            return Help;
        }
        /// <summary>
        /// Switches the panel into transfer mode for the given target: the type combobox is rebuilt
        /// from the target's predecessor types, and BelegKeyPrefix changes. The target must not be
        /// null, because its type is read at once.
        /// </summary>
        public void SetZielBeleg(IBeleg ÜberführungsZielbeleg) {
            überführungsZielbeleg = ÜberführungsZielbeleg;
            // For a main-document target, the partner picker gets the partner type Kein.
            if(BelegTypen.IsHauptbeleg(überführungsZielbeleg.BelegTyp)) {
                ucGeschäftspartner.GeschäftspartnerTyp = GeschäftspartnerTyp.Kein;
            }
            // Starts with the 'all documents' entry, then adds the distinct predecessor types.
            cobBelegTyp.Items.Clear();
            AddBelegTyp(BelegTypenEnum.AlleBelege);
            List<BelegTypenEnum> list = new List<BelegTypenEnum>();
            BelegTyp Typ = überführungsZielbeleg.BelegTyp;
            foreach(BelegTyp Vorgänger in WaWi.Belege.Base.Belege.VorgängerBelegTypen(Typ)) {
                // Predecessor types are mapped to combobox entries by their numeric ID.
                BelegTypenEnum Bte = BelegTypenEnum.GetByID((int)Vorgänger);
                // Types without an enum entry are skipped, and a sub-type given with its main
                // type's entry is listed once. The object cast forces a reference comparison
                // instead of a possibly overloaded operator.
                if((object)Bte != null && !list.Contains(Bte)) {
                    list.Add(Bte);
                }
            }
            // A return target without article positions also offers the HB variant of its own
            // type.
            if(überführungsZielbeleg.ArtikelPositionen != null && überführungsZielbeleg.ArtikelPositionen.Count == 0) {
                if(Typ == BelegTyp.Rückgabeauftrag) {
                    list.Add(BelegTypenEnum.RückgabeauftragHB);
                }
                else if(Typ == BelegTyp.Rücknahmeauftrag) {
                    list.Add(BelegTypenEnum.RücknahmeauftragHB);
                }
            }
            // Rücknahmeauftrag targets also offer Ausgangsrechnung.
            if(BelegTypen.IstRücknahmeauftrag(überführungsZielbeleg.BelegTyp)) {
                list.Add(BelegTypenEnum.Ausgangsrechnung);
            }
            // Sorted alphabetically before adding.
            list = BelegTypenEnum.QuickSortAlphabetisch(list);
            foreach(BelegTypenEnum item in list) {
                AddBelegTyp(item);
            }
            // With at most one specific type, the 'all' entry is removed. For example, one
            // predecessor gives [all, X], count 2, so 'all' goes and X is selected; no predecessor
            // gives [all], which leaves an empty combobox.
            if(cobBelegTyp.Items.Count == 1 || cobBelegTyp.Items.Count == 2)
                cobBelegTyp.Items.RemoveAt(0);

            if(cobBelegTyp.Items.Count == 1)
                cobBelegTyp.SelectedIndex = 0;
        }
        /// <summary>
        /// Explicit search start: clears the tab-switch marker and the form's pre-selected BelegID,
        /// so the Bestellungen query is not narrowed.
        /// </summary>
        public override void SucheBeginnen() {
            neuhinzugefügt = false;

            BelegeFormularBase.belegidselektiert = 0;
            BelegeLaden();
        }
        /// <summary>
        /// Same search, but it keeps belegidselektiert, so BelegeLaden may still narrow the
        /// Bestellungen result to it.
        /// </summary>
        public void SucheBeginnenMitAuswahl() {
            BelegeLaden();
        }
        public override void SuchfeldFokussieren() {
            ActiveControl = tbSuche;
        }
        /// <summary>
        /// Shows the Leitstand filter. Choosing 'only planned' checks that radio, whose
        /// CheckedChanged handler starts the search unless the panel is loading, so only the other
        /// case calls SucheBeginnenBeiAutoSuche directly.
        /// </summary>
        internal void SwitchToLeitstandEinzelfertigung(bool NurEingeplante) {
            // gleich alles einstellen, dass der Nutzer nichts von der Maschinensuche weiß 
            gbLeitstandEinzelfertigung.Visible = true;


            if(NurEingeplante) {
                rbLEFeingeplant.Checked = true;
            }
            else {
                SucheBeginnenBeiAutoSuche();
            }
        }

        /// <summary>
        /// Extends a query with UNION parts for documents found through contract numbers, and the
        /// form title decides the direction. For example, a form titled 'Einkaufsbelege' keeps rows
        /// whose type masked with µVorbelege is nonzero; any other title returns the query
        /// unchanged.
        /// </summary>
        public string VertragFolgebelegesuchen(string Abfrage) {
            int Belegtyp = 0;
            // Index 0 is the 'all' entry. Otherwise the type number comes from a BelegTypenEnum or
            // a BelegTypWrapper item; other item kinds leave it at 0.
            if(cobBelegTyp.SelectedItem != null && cobBelegTyp.SelectedIndex != 0) {
                if(cobBelegTyp.SelectedItem is BelegTypenEnum) {
                    Belegtyp = (int)((BelegTypenEnum)cobBelegTyp.SelectedItem).BelegTyp;
                }
                else if(cobBelegTyp.SelectedItem is BelegTypWrapper) {
                    Belegtyp = (int)((BelegTypWrapper)cobBelegTyp.SelectedItem).BelegTyp;
                }
            }

            System.Collections.IList belegIDs;
            bool eingang;

            if(this.ParentForm.Text == Sprachtools.Translate("Einkaufsbelege")) {
                // Collects the BelegIDs of documents in this direction that have a contract with a
                // nonzero number; the loop below runs once per ID.
                belegIDs = User.Current.Datenbankverbindung.getSingleColumn("select p.BelegID" + " from EinkaufBeleg p" + " left join user pe on pe.UserID=p.BearbeiterID" +
                    " left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID" +
                    " left join projekte pr on pr.ProjektID=p.DefaultProjektID" + " join anschrift an on an.AnschriftID=p.AnschriftID left join vertraege v on v.hauptbelegID=p.BelegID" + " where (BelegTyp & " + µVorbelege.ToString() + ") != 0 and belegtyp != -1073741814 and belegtyp != -2147483638 and v.aNummer != 0");
                eingang = true;
            }
            else if(this.ParentForm.Text == Sprachtools.Translate("Verkaufsbelege")) {
                belegIDs = User.Current.Datenbankverbindung.getSingleColumn("select p.BelegID" + " from EinkaufBeleg p" + " left join user pe on pe.UserID=p.BearbeiterID" +
                    " left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID" +
                    " left join projekte pr on pr.ProjektID=p.DefaultProjektID" + " join anschrift an on an.AnschriftID=p.AnschriftID left join vertraege v on v.hauptbelegID=p.BelegID" + " where (BelegTyp & " + µVorbelege.ToString() + ") = 0 and belegtyp != -1073741814 and belegtyp != -2147483638 and v.aNummer != 0");
                eingang = false;
            }
            else
                return Abfrage;

            // Each ID adds two UNION selects: one matching the contract number against the search
            // text, limited to 50 rows, and one for documents whose bestellungID equals this ID.
            for(int i = 0; i < belegIDs.Count; i++) {
                Abfrage += " \r\n" + "				union select\r\n" +
                    "				p.BelegTyp," + "				p.BelegNummer," + "				p.dateAusgang," +
                    "				p.aLieferantenBez," + "				p.Kundennummer," + "				p.BelegNummer2," +
                    "				p.fpGesamtwert," +
                    // eBruttoNetto ist ein enum und deshalb auf int mappen
                    "				p.eBruttoNetto," + "				concat(pe.aVname,' ',pe.aName)as Bearbeiter," + "				p.Positionen," +
                    "				pr.aBezeichnung as Projektbezeichnung," + "				p.aObjektBez," + "				p.aNotizen," + "				p.bBestaetigt," +
                    "				z.aBezeichnung as Zahlungsbedingung," + "				p.dateFaellig," + "				p.dateBestFaellig," + "				v.aNummer as VertragNummer," +
                    "				p.dateFaellig2," + "				p.fpSteuerBetrag," + "				p.bWareErhalten," + "				p.bRechnungErhalten," +
                    "				p.bVorgangAbgeschlossen," + "				p.bLieferfertig," + "				p.bLieferfertigIndirekt," + "				p.bGebucht," +
                    "				p.BelegID," + "				p.GeschaeftspartnerID," + "				'dummy f. eTypschlüssel'," + "				p.AnspID ";
                // Only for Angebot are the rejection reason and the chance added, with the
                // matching join added a few lines below.
                if(belegTyp == BelegTyp.Angebot) {
                    Abfrage += " ,anga.aBez as AngebotAblehnungsgrund, p.Chance ";
                }
                Abfrage += " from EinkaufBeleg p" +
                    "				left join user pe on pe.UserID=p.BearbeiterID " +
                    "				left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID " +
                    "				left join projekte pr on pr.ProjektID=p.DefaultProjektID" +
                    "				join EinkaufArtikelpositionen e on e.BelegID=p.BelegID" +
                    "				join BestellungArtikelPositionen b on e.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID" +
                    "				left join vertraege v on v.hauptbelegID=p.BelegID";
                if(belegTyp == BelegTyp.Angebot) {
                    Abfrage += " left join AngebotAblehnungsgrund anga on anga.AngebotAblehnungsgrundID=p.AngebotAblehnungsgrundID ";
                }
                Abfrage += " where ";
                // Index 0 in the type combobox filters by direction only; any other selection also
                // requires belegtyp to equal the selected type number.
                if(cobBelegTyp.SelectedIndex == 0)
                    if(eingang)
                        Abfrage += " (BelegTyp & " + µVorbelege.ToString() + ") != 0 and belegtyp != -1073741814 and belegtyp != -2147483638 ";
                    else
                        Abfrage += " (BelegTyp & " + µVorbelege.ToString() + ") = 0 and belegtyp != -1073741814 and belegtyp != -2147483638 ";
                else if(eingang)
                    Abfrage += " (BelegTyp & " + µVorbelege.ToString() + ") != 0 and belegtyp != -1073741814 and belegtyp != -2147483638 and belegtyp=" + Belegtyp.ToString() + " ";
                else
                    Abfrage += " (BelegTyp & " + µVorbelege.ToString() + ") = 0 and belegtyp != -1073741814 and belegtyp != -2147483638 and belegtyp=" + Belegtyp.ToString() + " ";


                // The search text is embedded with backslashes and single quotes doubled, inside a
                // LIKE with wildcards on both sides.
                Abfrage += " and bArchiv=" + cbArchiv.Checked.ToString() + "\r\n" +
                "				and (v.aNummer like '%" + tbSuche.Text.Replace("\\", "\\\\").Replace("'", "''") + "%') limit 0,50\r\n" +
                "				union select\r\n" +
                "				p.BelegTyp," +
                "				p.BelegNummer," +
                "				p.dateAusgang," +
                "				p.aLieferantenBez," +
                "				p.Kundennummer," +
                "				p.Belegnummer2," +
                "				p.fpGesamtwert," +
                           // eBruttoNetto ist ein enum und deshalb auf int mappen
                           "				p.eBruttoNetto," +
                "				concat(pe.aVname,' ',pe.aName)as bearbeiter," +
                "				p.positionen," +
                "				pr.aBezeichnung as projektbezeichnung," +
                "				p.aObjektBez," +
                "				p.aNotizen," +
                "				p.bBestaetigt," +
                "				z.aBezeichnung as zahlungsbedingung," +
                "				p.dateFaellig," +
                "				p.dateBestFaellig," +
                           "				v.aNummer as VertragNummer," +
                "				p.dateFaellig2,					p.fpSteuerBetrag,					p.bWareErhalten,					p.bRechnungErhalten," +
                "				p.bVorgangabgeschlossen,					p.bLieferfertig,					p.bLieferfertigIndirekt,					p.bGebucht," +
                "				p.BelegID," +
                "				p.GeschaeftspartnerID," +
                           // Dummy, damit das Mapping auf die Faktory mit dem eTypeSchlüssel aus der Gui passt (Dummy -> meistens
                           // wird der falsche Typ übergeben deswegen durch ein Dummy substituiert)
                           "				'dummy f. eTypschlüssel'," +
                "				p.AnspID ";
                if(belegTyp == BelegTyp.Angebot) {
                    Abfrage += " ,anga.aBez as AngebotAblehnungsgrund, p.Chance ";
                }
                Abfrage += "from EinkaufBeleg p" +
                "				left join user pe on pe.UserID=p.BearbeiterID" +
                         "				left join Zahlungsbedingungen z on z.zbedID=p.zahlungsbedID" +
                         "				left join projekte pr on pr.ProjektID=p.DefaultProjektID" +
                         "				join EinkaufArtikelpositionen e on e.BelegID=p.BelegID" +
                         "				join BestellungArtikelPositionen b on e.BestellungArtikelPositionenID=b.BestellungArtikelPositionenID" +
                         "				left join vertraege v on v.hauptbelegID=p.BelegID";
                if(belegTyp == BelegTyp.Angebot) {
                    Abfrage += " left join AngebotAblehnungsgrund anga on anga.AngebotAblehnungsgrundID=p.AngebotAblehnungsgrundID ";
                }
                Abfrage += " where ";
                if(cobBelegTyp.SelectedIndex == 0)
                    if(eingang)
                        Abfrage += " (BelegTyp & " + µVorbelege.ToString() + ") != 0 and belegtyp != -1073741814 and belegtyp != -2147483638 ";
                    else
                        Abfrage += " (BelegTyp & " + µVorbelege.ToString() + ") = 0 and belegtyp != -1073741814 and belegtyp != -2147483638 ";
                else if(eingang)
                    Abfrage += " (BelegTyp & " + µVorbelege.ToString() + ") != 0 and belegtyp != -1073741814 and belegtyp != -2147483638 and belegtyp=" + Belegtyp.ToString() + " ";
                else
                    Abfrage += " (BelegTyp & " + µVorbelege.ToString() + ") = 0 and belegtyp != -1073741814 and belegtyp != -2147483638 and belegtyp=" + Belegtyp.ToString() + " ";


                // Compared as a quoted string; a null ID gives an empty string through the
                // null-conditional call.
                Abfrage += " and bestellungID='" + belegIDs[i]?.ToString() + "' ";
            }

            return Abfrage;
        }
        /// <summary>
        /// A type of 0 leaves the search text and the type filter unchanged.
        /// </summary>
        public void Vorauswahl(string Nummer, WindowsControlLibrary.Belege.BelegTyp Typ) {
            if(Typ != 0) {
                this.tbSuche.Text = Nummer;
                SetBelegTyp(BelegTypenEnum.GetByID((int)Typ));
            }
        }
        /// <summary>
        /// Selects and focuses the row at index in the active list; an index past the end falls
        /// back to row 0. For example, index 7 with 5 rows selects row 0. An empty list is left
        /// unchanged.
        /// </summary>
        public void SelektiereItemAt(int index) {
            BelegeListView lv = this.ActiveVirtualListView;

            if(lv.Items2.Count > 0) {
                int ind = 0;

                if(index < lv.Items2.Count) {
                    ind = index;
                }

                lv.Focus();
                lv.SetFocusSelection(ind, true);
            }

        }
        #region Event-Handler

        private void buErweitern_Click(object sender, System.EventArgs e) {
            Erweitern();
        }
        /// <summary>
        /// The search button loads directly, bypassing SuchTimerStarten and the noSucheLevel check.
        /// </summary>
        private void buSuchen_Click(object sender, System.EventArgs e) {
            BelegeLaden(this.tbSuche.Text, (Suchart)this.cobSuchArt.SelectedItem);
        }

        /// <summary>
        /// Shows the structure of the current document in a modal dialog, which is disposed when
        /// closed.
        /// </summary>
        public void buVorbelege_Click(object sender, System.EventArgs e) {
            using(BelegstrukturFormular Struktur = new BelegstrukturFormular(mCurrentBeleg)) {
                Struktur.ShowDialog(FindForm());
            }
        }
        /// <summary>
        /// Toggling 'Auch Überführte' in the follow-up group reloads that list for the current
        /// BestellungID.
        /// </summary>
        private void cbAbgeschlosseneFolgeBelege_CheckedChanged(object sender, System.EventArgs e) {
            FolgeBelegeFüllen();
        }
        /// <summary>
        /// Shared by the Archiv, 'auch Abgeschlossene' and 'Auch Überführte' boxes. For example,
        /// checking 'auch Abgeschlossene' while 'nur Abgeschlossene' is checked: the guard goes
        /// false, 'nur' is unchecked, its handler returns early, the guard is reset, and one
        /// SuchTimerStarten follows.
        /// </summary>
        private void cbArchiv_CheckedChanged(object sender, System.EventArgs e) {
            if(!bCheckedChangedEvent)
                return;
            if(cbAbgeschlossene.Checked && cbNurAbgeschlossene.Checked) {
                bCheckedChangedEvent = false;
                cbNurAbgeschlossene.Checked = false;
            }
            bCheckedChangedEvent = true;
            SuchTimerStarten(sender, e);
        }
        /// <summary>
        /// Mirror of the handler above: checking 'nur' unchecks 'auch', so after a user change at
        /// most one of the two stays checked.
        /// </summary>
        private void cbNurAbgeschlossene_CheckedChanged(object sender, System.EventArgs e) {
            if(!bCheckedChangedEvent)
                return;
            if(cbAbgeschlossene.Checked && cbNurAbgeschlossene.Checked) {
                bCheckedChangedEvent = false;
                cbAbgeschlossene.Checked = false;
            }
            bCheckedChangedEvent = true;
            SuchTimerStarten(sender, e);
        }
        /// <summary>
        /// The box caption follows its three states.
        /// </summary>
        private void cbRechnungexport_CheckStateChanged(object sender, EventArgs e) {
            if(cbRechnungexport.CheckState == CheckState.Indeterminate) {
                cbRechnungexport.Text = Sprachtools.Translate("Export-Status ignorieren");
            }
            else if(cbRechnungexport.CheckState == CheckState.Checked) {
                cbRechnungexport.Text = Sprachtools.Translate("nur Exportierte");
            }
            else {
                cbRechnungexport.Text = Sprachtools.Translate("nur nicht Exportierte");
            }
            // No search start while the panel is loading.
            if(!isLoading) {
                SuchTimerStarten(sender, e);
            }
        }
        private void chOffeneBelege_CheckedChanged(object sender, System.EventArgs e) {
            FolgeBelegeFüllen();
        }
        private void cobBelegTyp_SelectedIndexChanged(object sender, System.EventArgs e) {
            // The active control is restored afterwards, and noTabEvent holds off the tab handler
            // while the subclass hook and SuchTimerStarten run.
            Control selected = ActiveControl;
            noTabEvent = true;
            OnCobBelegTypSelectedIndexChanged();
            SuchTimerStarten(sender, e);
            ActiveControl = selected;
            noTabEvent = false;

            // The type chosen in the combobox sets the caption of the second number column in the
            // Belege list; the other two lists get fixed types per side.
            BelegTyp Typ = (BelegTyp)((BelegTypenEnum)cobBelegTyp.SelectedItem).ID;
            lvBelege.SetBelegnummer2Bezeichnung(BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(Typ));
            // Purchase panels take their captions from Bestellung and Preisanfrage, sales panels
            // from AB and Angebot.
            if(this is WaWi.Belege.Einkauf.EinkaufsBelegeSuchPanel) {
                lvBestellungen.SetBelegnummer2Bezeichnung(BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(BelegTyp.Bestellung));
                lvPreisanfragen.SetBelegnummer2Bezeichnung(BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(BelegTyp.Preisanfrage));
            }
            else {
                lvBestellungen.SetBelegnummer2Bezeichnung(BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(BelegTyp.AB));
                lvPreisanfragen.SetBelegnummer2Bezeichnung(BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung(BelegTyp.Angebot));
            }

            // bei Überführung Geschäftspartnerwechsel ermöglichen; die Belege werden zusätzlich gefiltert (Lief/Kunde)
            if(überführungsZielbeleg != null) {
                // In transfer mode, a partner of the wrong kind for the chosen type is cleared:
                // customers for purchase types, suppliers for sales types.
                if(BelegTypen.IsEinkaufbeleg(Typ) && ucGeschäftspartner.Geschäftspartner is Kunden) {
                    ucGeschäftspartner.Geschäftspartner = null;
                }
                if(BelegTypen.IsVerkaufbeleg(Typ) && ucGeschäftspartner.Geschäftspartner is Lieferant) {
                    ucGeschäftspartner.Geschäftspartner = null;
                }
            }

            /* Spezielle Einstellung bei den Rechnungstypen, damit alle angezeigt werden...
            * Gilt für Einkauf und Verkauf. Bei Proformarechnungen nur mit KZ gedacht. Nicht dass alle Rechnungen
            * angezeigt werden, nur weil versehentlich nur Proformas angeforderdt werden.
            * */
            if(((BelegTypenEnum)cobBelegTyp.SelectedItem) == BelegTypenEnum.Ausgangsrechnung
                || ((BelegTypenEnum)cobBelegTyp.SelectedItem) == BelegTypenEnum.Eingangsrechnung
                || ((BelegTypenEnum)cobBelegTyp.SelectedItem) == BelegTypenEnum.Ausgangsgutschrift
                || ((BelegTypenEnum)cobBelegTyp.SelectedItem) == BelegTypenEnum.Eingangsgutschrift
                || ((BelegTypenEnum)cobBelegTyp.SelectedItem) == BelegTypenEnum.Proformarechnung
                || ((BelegTypenEnum)cobBelegTyp.SelectedItem) == BelegTypenEnum.VKProformarechnung
                ) {
                // For invoice and credit-note types, 'Auch Überführte' is forced on and locked;
                // other types unlock it but keep its state.
                this.cbAuchÜberführte.Checked = true;
                cbAuchÜberführte.Protected = true;
                cbAuchÜberführte.Enabled = false;
            }
            else {
                cbAuchÜberführte.Protected = false;
                cbAuchÜberführte.Enabled = true;
            }

        }

        private void cobSuchArt_SelectedIndexChanged(object sender, System.EventArgs e) {
            SuchTimerStarten(sender, e);
        }

        /// <summary>
        /// Wired to the Validated event of both date pickers.
        /// </summary>
        private void dateBis_Validated(object sender, System.EventArgs e) {
            SuchTimerStarten(sender, e);
        }

        /// <summary>
        /// hier wird die Höhenanpassung zwischen Bestellungen und Folgebelege vorgenommen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gbBestellungen_Resize(object sender, EventArgs e) {
            // Keeps the Bestellungen group at least 100 pixels high by moving the splitter and
            // shrinking the follow-up group. For example, a tab height of 348 and a splitter of 15
            // give the follow-up group 348 - 15 - 100 = 233. At 100 pixels or more nothing
            // changes.
            if(gbBestellungen.Height < 100) {
                //gesammte GroupBox-Größe für Bestellung=100 (minExtra der Splitter)
                //der Splitter bekommt die maximale Größe zugeordnet
                gbFolgeBelege.Height = this.tabPageBestellungen.Height - zephirSplitter1.Height - 100;
                zephirSplitter1.Location = new Point(0, 100);
                gbFolgeBelege.Location = new Point(0, 100 + zephirSplitter1.Height);
                gbBestellungen.Height = 100;
                gbBestellungen.Location = new Point(0, 0);
            }
        }



        /// <summary>
        /// stellt das Kontextmenu in Abhängigkeit von ausgewähltem Beleg ein
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvBelege_Click(object sender, MouseEventArgs e) {
            // Prepares the context menu on each click: captions are set, closing is enabled from
            // AbschließenErlaubt, and the entries are added to the menu.
            miAbschließen1.Text = Sprachtools.Translate("Beleg abschließen");
            miAbschließen1.Enabled = AbschließenErlaubt;
            miVorbelege1.Text = Sprachtools.Translate("Belegstruktur anzeigen");
            // Exportknöpfchen zufügen
            if(lvBelege.SelectedItems != null && lvBelege.SelectedItems.Count == 1) {
                // The XML export entry appears only when the single selected row's type column
                // shows the short code of an Ausgangsrechnung or an Anzahlungsrechnung.
                if(lvBelege.SelectedItems[0].SubItems[lvBelege.chBelegTyp.Index].Text == BelegeToolkit.BelegTypKurzzeichen(BelegTyp.Ausgangsrechnung)
                    || lvBelege.SelectedItems[0].SubItems[lvBelege.chBelegTyp.Index].Text == BelegeToolkit.BelegTypKurzzeichen(BelegTyp.Anzahlungsrechnung)) {
                    lvBelege.ContextMenu.MenuItems.AddRange(new MenuItem[] { menuItem0, miExportXML });
                }
            }

            lvBelege.ContextMenu.MenuItems.AddRange(new MenuItem[] { menuItem1, miAbschließen1, miVorbelege1, menuItem2 });
        }

        /// <summary>
        /// hier wird der ToolTip für den LVBelege bestimmt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvBelege_MouseMove(object sender, MouseEventArgs e) {
            // All four lists share OnMouseMoveBestellung; helpsender tells it which list the
            // pointer moved over.
            helpsender = sender;
            OnMouseMoveBestellung(e);
        }


        /// <summary>
        /// hier wird der ToolTip für den LVBelege behandelt
        /// </summary>
        /// <param name="sender">Senderobjekt</param>
        /// <param name="e">EventArguments</param>
        private void lvBelege_RequestToolTip(object sender, RequestToolTipEventArgs e) {
            // An empty list clears the tooltip and its remembered text and index.
            if(lvBelege.ItemCount == 0) {
                e.SetToolTip(null);
                strOldBeleg = "";
                iBelegIndex = -1;
                return;
            }
            // The row under the pointer is the first visible row from the scroll position plus (Y
            // - 21) / 19 in integer division. For example, scroll position 10 and Y = 78 give 10 +
            // 57 / 19 = 13. Outside 0 to ItemCount - 1 the tooltip is cleared.
            int index = Win32.GetScrollPos(lvBelege.Handle, Win32.SB_VERT) + ((helpevent.Y - 21) / 19);
            if(index < 0 || index >= lvBelege.ItemCount) {
                e.SetToolTip(null);
                strOldBeleg = "";
                iBelegIndex = -1;
                return;
            }
            ListViewItem lvi = lvBelege.Items2[index];
            string s = "";
            if(lvi != null) {
                //Doppelte(ungewollte) Toolttipanzeige verhindern
                if(!CheckTimestamp_BelegID(lvi))
                    return;

                s = getBelegToolTip(lvBelege, lvi);
            }
            // A non-empty text is shown with the previous text as Oldtext; an empty text clears
            // the tooltip and the per-list state.
            if(s != null && s.Length > 0) {
                e.Oldtext = strOldBeleg;
                e.SetToolTip(s);
                strOldBeleg = s;
                iBelegIndex = index;
            }
            else {
                e.Oldtext = strOldBeleg;
                e.SetToolTip(null);
                strOldBeleg = "";
                iBelegIndex = -1;
            }
        }

        /// <summary>
        /// achtet auf die Änderung der Belegauswahl im Belegtab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvBelege_SelectedIndexChanged(object sender, EventArgs e) {
            // With no selection, the entries added by lvBelege_Click are removed, each group only
            // if it is currently in this menu.
            if(BelegeListView.SelectedItems.Count == 0) {
                // the entries are in the menu only after a click on a row (the export only on an invoice); Mono's Remove refuses one that is not
                if(menuItem0.Parent == lvBelege.contextMenu) {
                lvBelege.contextMenu.MenuItems.Remove(menuItem0);
                lvBelege.contextMenu.MenuItems.Remove(miExportXML);
                }
                if(menuItem1.Parent == lvBelege.contextMenu) {
                lvBelege.contextMenu.MenuItems.Remove(menuItem1);
                lvBelege.contextMenu.MenuItems.Remove(miAbschließen1);
                lvBelege.contextMenu.MenuItems.Remove(miVorbelege1);
                lvBelege.contextMenu.MenuItems.Remove(menuItem2);
                }
                return;
            }
            // The selected row's BelegID becomes BestellungID for the follow-up list and the tab
            // switch.
            BestellungID = (int)BelegeListView.SelectedItems[0].Tag;
        }


        /// <summary>
        /// stellt das Kontextmenu in Abhängigkeit von ausgewähltem Beleg ein
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvBestellungen_Click(object sender, MouseEventArgs e) {
            // Same menu preparation as lvBelege_Click, without the export entry.
            miAbschließen2.Text = Sprachtools.Translate("Beleg abschließen");
            miAbschließen2.Enabled = AbschließenErlaubt;
            miVorbelege2.Text = Sprachtools.Translate("Belegstruktur anzeigen");

            lvBestellungen.contextMenu.MenuItems.AddRange(new MenuItem[] { menuItem3, miAbschließen2, miVorbelege2, menuItem4 });

        }
        /// <summary>
        /// Raises SelectionChanged with the Bestellungen list as sender the first time, and
        /// afterwards only when focus comes from the follow-up list.
        /// </summary>
        private void lvBestellungen_GotFocus(object sender, EventArgs e) {
            if(bestellungFocused) return;
            bestellungFocused = true;
            OnSelectionChanged(lvBestellungen);
            folgebelegLVAusgewählt = false;
        }
        private void lvBestellungen_MouseMove(object sender, MouseEventArgs e) {
            helpsender = sender;
            OnMouseMoveBestellung(e);
        }
        private void lvBestellungen_RequestToolTip(object sender, RequestToolTipEventArgs e) {
            if(lvBestellungen.ItemCount == 0) {
                e.SetToolTip(null);
                strOldBestell = "";
                iBestellIndex = -1;
                return;
            }
            int index = Win32.GetScrollPos(lvBestellungen.Handle, Win32.SB_VERT) + ((helpevent.Y - 21) / 19);
            if(index < 0 || index >= lvBestellungen.ItemCount) {
                e.SetToolTip(null);
                strOldBestell = "";
                iBestellIndex = -1;
                return;
            }
            ListViewItem lvi = lvBestellungen.Items2[index];
            string s = "";
            if(lvi != null) {
                //Doppelte(ungewollte) Toolttipanzeige verhindern
                if(!CheckTimestamp_BelegID(lvi))
                    return;

                s = getBelegToolTip(lvBestellungen, lvi);
            }
            if(s != null && s.Length > 0) {
                e.Oldtext = strOldBestell;
                e.SetToolTip(s);
                strOldBestell = s;
                iBestellIndex = index;
            }
            else {
                e.Oldtext = strOldBestell;
                e.SetToolTip(null);
                strOldBestell = "";
                iBestellIndex = -1;
            }
        }
        /// <summary>
        /// With no selection the menu entries are removed and the follow-up list is emptied;
        /// otherwise the selected BelegID is stored and its follow-up documents are loaded.
        /// </summary>
        private void lvBestellungen_SelectedIndexChanged(object sender, EventArgs e) {
            if(BestellungsListView.SelectedItems.Count == 0) {
                if(menuItem3.Parent == lvBestellungen.contextMenu) {
                lvBestellungen.contextMenu.MenuItems.Remove(menuItem3);
                lvBestellungen.contextMenu.MenuItems.Remove(miAbschließen2);
                lvBestellungen.contextMenu.MenuItems.Remove(miVorbelege2);
                lvBestellungen.contextMenu.MenuItems.Remove(menuItem4);
                }
                lvFolgeBelege.Items.Clear();
                return;
            }
            BestellungID = (int)BestellungsListView.SelectedItems[0].Tag;
            FolgeBelegeFüllen();
        }

        /// <summary>
        /// Counterpart to lvBestellungen_GotFocus; it returns unless the Bestellungen list had
        /// focus last.
        /// </summary>
        private void lvFolgeBelege_GotFocus(object sender, EventArgs e) {
            if(!bestellungFocused) return;
            bestellungFocused = false;
            OnSelectionChanged(lvFolgeBelege);
            folgebelegLVAusgewählt = true;
        }
        private void lvFolgeBelege_MouseMove(object sender, MouseEventArgs e) {
            helpsender = sender;
            OnMouseMoveBestellung(e);
        }
        /// <summary>
        /// hier wird der ToolTip für den LVFolgeBelege behandelt
        /// </summary>
        /// <param name="sender">Senderobjekt</param>
        /// <param name="e">EventArguments</param>
        private void lvFolgeBelege_RequestToolTip(object sender, RequestToolTipEventArgs e) {
            // Same tooltip logic as for the Belege list, with its own remembered text and index.
            if(lvFolgeBelege.ItemCount == 0) {
                e.SetToolTip(null);
                strOldFolge = "";
                iFolgeIndex = -1;
                return;
            }
            int index = Win32.GetScrollPos(lvFolgeBelege.Handle, Win32.SB_VERT) + ((helpevent.Y - 21) / 19);
            if(index < 0 || index >= lvFolgeBelege.ItemCount) {
                e.SetToolTip(null);
                strOldFolge = "";
                iFolgeIndex = -1;
                return;
            }
            ListViewItem lvi = lvFolgeBelege.Items2[index];
            string s = "";
            if(lvi != null) {
                //Doppelte(ungewollte) Toolttipanzeige verhindern
                if(!CheckTimestamp_BelegID(lvi))
                    return;

                s = getBelegToolTip(lvFolgeBelege, lvi);
            }
            if(s != null && s.Length > 0) {
                e.Oldtext = strOldFolge;
                e.SetToolTip(s);
                strOldFolge = s;
                iFolgeIndex = index;
            }
            else {
                e.Oldtext = strOldFolge;
                e.SetToolTip(null);
                strOldFolge = "";
                iFolgeIndex = -1;
            }
        }

        /// <summary>
        /// stellt das Kontextmenu in Abhängigkeit von ausgewähltem Beleg ein
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lvPreisanfragen_Click(object sender, MouseEventArgs e) {
            // einstellen, dass die richtigen Menüpunkte aufgerufen werden
            miAbschließen3.Text = Sprachtools.Translate("Beleg abschließen");
            // Same menu handling as for the other lists.
            miAbschließen3.Enabled = AbschließenErlaubt;
            miVorbelege3.Text = Sprachtools.Translate("Belegstruktur anzeigen");

            lvPreisanfragen.contextMenu.MenuItems.AddRange(new MenuItem[] { menuItem5, miAbschließen3, miVorbelege3, menuItem6 });
        }
        private void lvPreisanfragen_MouseMove(object sender, MouseEventArgs e) {
            helpsender = sender;
            OnMouseMoveBestellung(e);
        }
        /// <summary>
        /// hier wird der ToolTip für den LVPreisanfragen behandelt
        /// </summary>
        /// <param name="sender">Senderobjekt</param>
        /// <param name="e">EventArguments</param>
        private void lvPreisanfragen_RequestToolTip(object sender, RequestToolTipEventArgs e) {
            // Same tooltip logic again, kept in strOldPreis and iPreisIndex.
            if(lvPreisanfragen.ItemCount == 0) {
                e.SetToolTip(null);
                strOldPreis = "";
                iPreisIndex = -1;
                return;
            }
            int index = Win32.GetScrollPos(lvPreisanfragen.Handle, Win32.SB_VERT) + ((helpevent.Y - 21) / 19);
            if(index < 0 || index >= lvPreisanfragen.ItemCount) {
                e.SetToolTip(null);
                strOldPreis = "";
                iPreisIndex = -1;
                return;
            }
            ListViewItem lvi = lvPreisanfragen.Items2[index];
            string s = "";
            if(lvi != null) {
                //Doppelte(ungewollte) Toolttipanzeige verhindern
                if(!CheckTimestamp_BelegID(lvi))
                    return;

                s = getBelegToolTip(lvPreisanfragen, lvi);
            }
            if(s != null && s.Length > 0) {
                e.Oldtext = strOldPreis;
                e.SetToolTip(s);
                strOldPreis = s;
                iPreisIndex = index;
            }
            else {
                e.Oldtext = strOldPreis;
                e.SetToolTip(null);
                strOldPreis = "";
                iPreisIndex = -1;
            }
        }
        private void lvPreisanfragen_SelectedIndexChanged(object sender, EventArgs e) {
            if(PreisanfrageListView.SelectedItems.Count == 0) {
                if(menuItem5.Parent == lvPreisanfragen.contextMenu) {
                lvPreisanfragen.contextMenu.MenuItems.Remove(menuItem5);
                lvPreisanfragen.contextMenu.MenuItems.Remove(miAbschließen3);
                lvPreisanfragen.contextMenu.MenuItems.Remove(miVorbelege3);
                lvPreisanfragen.contextMenu.MenuItems.Remove(menuItem6);
                }
                return;
            }
            // A Preisanfragen selection also sets BestellungID, so a following switch to the
            // Bestellungen tab loads the documents related to it.
            BestellungID = (int)PreisanfrageListView.SelectedItems[0].Tag;
        }
        /// <summary>
        /// Ignored while the hosting form is in takeover mode; otherwise closes the selected
        /// document.
        /// </summary>
        internal void miAbschließen_Click(object sender, System.EventArgs e) {
            BelegeFormularBase parent = this.Parent as BelegeFormularBase;
            if(parent != null && parent.belegÜbernahmeModus == true)
                return;
            BelegListViewAbschließen();
        }
        protected void miExportXML_Click(object sender, EventArgs e) {
            RechnungExportieren();
        }

        /// <summary>
        /// Writes the filter state under the same keys LoadUserSettings reads, after the base
        /// handler has run; nothing is written without a logged-in user.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e) {
            base.OnHandleDestroyed(e);
            if(User.Current != null) {
                user.SetIntValue(GetType(), KeyPrefix() + "Erweitert", Extended ? 1 : 0);
                user.SetIntValue(GetType(), KeyPrefix() + "SuchArt", cobSuchArt.SelectedIndex);
                user.SetIntValue(GetType(), KeyPrefix() + "SplitPosition", zephirSplitter1.SplitPosition);

                user.SetIntValue(GetType(), BelegKeyPrefix() + "Belegansicht", cobBelegTyp.SelectedIndex);
                user.SetBoolValue(GetType(), BelegKeyPrefix() + "Archiv", cbArchiv.Checked);
                user.SetBoolValue(GetType(), BelegKeyPrefix() + "Komplette", cbAuchÜberführte.Checked);
                user.SetBoolValue(GetType(), BelegKeyPrefix() + "Abgeschlossene", cbAbgeschlossene.Checked);
                user.SetBoolValue(GetType(), BelegKeyPrefix() + "NurAbgeschlossene", cbNurAbgeschlossene.Checked);
                user.SetCheckStateValue(GetType(), BelegKeyPrefix() + "NurExportierte", cbRechnungexport.CheckState);
            }
        }

        /// <summary>
        /// Computes the tooltip for the list helpsender refers to, using the same row formula as
        /// the RequestToolTip handlers; only the block for that list runs.
        /// </summary>
        protected void OnMouseMoveBestellung(MouseEventArgs e) {
            bool Change = false;
            try {
                if(lvPreisanfragen == helpsender && lvPreisanfragen.ItemCount > 0) {
                    // Stored so the RequestToolTip handler reads the pointer position from
                    // helpevent.
                    helpevent = e;
                    int index = Win32.GetScrollPos(lvPreisanfragen.Handle, Win32.SB_VERT) + ((helpevent.Y - 21) / 19);
                    if(index >= 0 && index < lvPreisanfragen.ItemCount) {
                        tooltipLVI = lvPreisanfragen.Items2[index];

                        RequestToolTipEventArgs em = new RequestToolTipEventArgs(tooltipLVI);
                        if(helpsender == null) {
                            helpsender = new object();
                        }
                        lvPreisanfragen_RequestToolTip(helpsender, em);
                        Change = true;
                    }
                }
                if(lvBestellungen == helpsender && lvBestellungen.ItemCount > 0) {
                    helpevent = e;
                    int index = Win32.GetScrollPos(lvBestellungen.Handle, Win32.SB_VERT) + ((helpevent.Y - 21) / 19);
                    if(index >= 0 && index < lvBestellungen.ItemCount) {
                        tooltipLVI = lvBestellungen.Items2[index];

                        RequestToolTipEventArgs em = new RequestToolTipEventArgs(tooltipLVI);
                        if(helpsender == null) {
                            helpsender = new object();
                        }
                        lvBestellungen_RequestToolTip(helpsender, em);
                        Change = true;
                    }
                }
                if(lvFolgeBelege == helpsender && lvFolgeBelege.ItemCount > 0) {
                    helpevent = e;
                    int index = Win32.GetScrollPos(lvFolgeBelege.Handle, Win32.SB_VERT) + ((helpevent.Y - 21) / 19);
                    if(index >= 0 && index < lvFolgeBelege.ItemCount) {
                        tooltipLVI = lvFolgeBelege.Items2[index];

                        RequestToolTipEventArgs em = new RequestToolTipEventArgs(tooltipLVI);
                        if(helpsender == null) {
                            helpsender = new object();
                        }
                        lvFolgeBelege_RequestToolTip(helpsender, em);
                        Change = true;
                    }
                }
                if(lvBelege == helpsender && lvBelege.ItemCount > 0) {
                    helpevent = e;
                    int index = Win32.GetScrollPos(lvBelege.Handle, Win32.SB_VERT) + ((helpevent.Y - 21) / 19);
                    if(index >= 0 && index < lvBelege.ItemCount) {
                        tooltipLVI = lvBelege.Items2[index];

                        RequestToolTipEventArgs em = new RequestToolTipEventArgs(tooltipLVI);
                        if(helpsender == null) {
                            helpsender = new object();
                        }
                        lvBelege_RequestToolTip(helpsender, em);
                        Change = true;
                    }
                }
            }
            catch(Exception ex) {
                ZephirEvents.Notification(ex);
            }
            // When no row was hit, all remembered tooltip texts and indices are reset once; a null
            // tooltipLVI shows that this has already happened.
            if(!Change) {
                if(tooltipLVI != null) {
                    RequestToolTipEventArgs em = new RequestToolTipEventArgs(tooltipLVI);
                    em.SetToolTip(null);
                    tooltipLVI = null;

                    strOldBeleg = "";
                    strOldPreis = "";
                    strOldBestell = "";
                    strOldFolge = "";
                    iBelegIndex = -1;
                    iPreisIndex = -1;
                    iBestellIndex = -1;
                    iFolgeIndex = -1;
                }
            }

        }

        /// <summary>
        /// The sender is the list that gained focus, or the panel itself after a tab switch.
        /// </summary>
        private void OnSelectionChanged(object sender) {
            if(SelectionChanged != null) {
                SelectionChanged(sender, EventArgs.Empty);
            }
        }

        protected override void OnVisibleChanged(EventArgs e) {
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Each radio handler acts only for the button that became checked, so switching between
        /// two buttons starts one search, and none while the panel is loading.
        /// </summary>
        private void rbLEFalle_CheckedChanged(object sender, System.EventArgs e) {
            if(!isLoading && rbLEFalle.Checked) {
                SucheBeginnenBeiAutoSuche();
            }
        }

        private void rbLEFeingeplant_CheckedChanged(object sender, System.EventArgs e) {
            if(!isLoading && rbLEFeingeplant.Checked) {
                SucheBeginnenBeiAutoSuche();
            }
        }

        private void rbLEFnichtEingeplant_CheckedChanged(object sender, System.EventArgs e) {
            if(!isLoading && rbLEFnichtEingeplant.Checked) {
                SucheBeginnenBeiAutoSuche();
            }
        }

        /// <summary>
        /// Central target of filter changes. Inside a BeginNoSuche bracket it does nothing;
        /// otherwise it forwards the input and keeps the contact picker tied to the chosen partner.
        /// </summary>
        public void SuchTimerStarten(object sender, System.EventArgs e) {
            if(!DarfSuchen())
                return;

            OnBenutzereingabe(sender, e);
            neuhinzugefügt = false;
            // The contact is reset when the picker's firm and the chosen partner are different
            // references, or both are set with different IDs. Without a partner the picker is
            // locked; otherwise it takes the partner and its contact and is unlocked. For example,
            // replacing partner 5 with partner 8 resets the contact, then sets partner 8's
            // contact.
            if(ucAnsprechpartner.Firma != ucGeschäftspartner.Geschäftspartner || (ucAnsprechpartner.Firma != null && ucGeschäftspartner.Geschäftspartner != null && ucAnsprechpartner.Firma.ID != ucGeschäftspartner.Geschäftspartner.ID)) {
                ucAnsprechpartner.Ansprechpartner = null;
                if(ucGeschäftspartner.Geschäftspartner == null) {
                    ucAnsprechpartner.Protected = true;
                    return;
                }
                ucAnsprechpartner.Firma = ucGeschäftspartner.Geschäftspartner;
                ucAnsprechpartner.Ansprechpartner = ucGeschäftspartner.Ansprechpartner;
                ucAnsprechpartner.Protected = false;
            }
        }

        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e) {
            // A tab change resets the tooltip repeat check and the form's pre-selected BelegID.
            iDatenIndex = -1;
            BelegeFormularBase.belegidselektiert = 0;
            // During a type-combobox change, the tab switch does nothing more.
            if(noTabEvent)
                return;
            // The subclass hook runs inside a BeginNoSuche bracket, so it cannot pass into
            // SuchTimerStarten.
            BeginNoSuche();

            OnTabControlSelectedIndexChanged();
            EndNoSuche();

            // Switching to Bestellungen with a current document, a selection in Belege or
            // Preisanfragen and a stored BestellungID loads the documents related to that ID
            // instead of running the normal search.
            if(mCurrentBeleg != null && tabControl.SelectedTab == tabPageBestellungen &&
               (BelegeListView.SelectedItems.Count != 0 || PreisanfrageListView.SelectedItems.Count != 0) &&
               BestellungID != 0) {
                neuhinzugefügt = true;
                string Abfrage;
                // Main documents other than Angebot and Preisanfrage load their order or purchase
                // order. Angebot and Preisanfrage load their follow-up documents except
                // themselves, and any other type loads its main documents. In each case
                // BestellungID is used once and reset to 0.
                if(BelegTypen.IsHauptbeleg(mCurrentBeleg.BelegTyp) && mCurrentBeleg.BelegTyp != BelegTyp.Angebot && mCurrentBeleg.BelegTyp != BelegTyp.Preisanfrage) {
                    Abfrage = BelegSuche.AuftragOderBestellungQuery(BestellungID);
                    BestellungID = 0;
                }

                else if(mCurrentBeleg.BelegTyp == BelegTyp.Angebot || mCurrentBeleg.BelegTyp == BelegTyp.Preisanfrage) {
                    Abfrage = BelegSuche.FolgeBelegeQuery(BestellungID, cbAuchÜberführteFolgebelege.Checked, "b.belegID!=" + BestellungID.ToString());
                    BestellungID = 0;
                }
                else {
                    Abfrage = BelegSuche.HauptBelegeQuery(BestellungID);
                    BestellungID = 0;

                }
                // Sorted by newest date out first, then BelegID, and the first row is selected.
                lvBestellungen.FillListView(Abfrage, "dateAusgang DESC,BelegID", user);
                if(lvBestellungen.Items.Count > 0) {
                    lvBestellungen.SelectItem(0, true);
                }
                DisplayResultStatus(lbSearchresult, ActiveVirtualListView.ItemCount);
            }
            else {
                neuhinzugefügt = false;
                SuchTimerStarten(sender, e);
            }

            // Selections in the Preisanfragen and Belege lists are cleared after every tab switch.
            if(lvPreisanfragen.SelectedItems != null && lvPreisanfragen.SelectedItems.Count > 0)
                lvPreisanfragen.SelectedItems.Clear();


            if(lvBelege.SelectedItems != null && lvBelege.SelectedItems.Count > 0)
                lvBelege.SelectedItems.Clear();

            OnSelectionChanged(this);
        }

        /// <summary>
        /// Leaving the search field searches only when the text differs from the last search and
        /// SucheNachIntialisierung is set.
        /// </summary>
        private void tbSuche_Leave(object sender, EventArgs e) {
            if(tbSuche.Text != lastSuchText) {
                if(SucheNachIntialisierung == true)
                    BelegeLaden(this.tbSuche.Text, (Suchart)this.cobSuchArt.SelectedItem);
            }
        }

        private void tbSuche_TextChanged(object sender, System.EventArgs e) {
            SuchTimerStarten(sender, e);
        }
        /// <summary>
        /// The guard prevents a nested call when SuchTimerStarten sets the contact picker.
        /// </summary>
        private void ucAnsprechpartner_AuswahlGeändert(object sender, System.EventArgs e) {
            if(!ucAnsprechpartnerAktiv)
                return;
            ucAnsprechpartnerAktiv = false;
            SuchTimerStarten(sender, e);
            ucAnsprechpartnerAktiv = true;
        }

        /// <summary>
        /// Changes to the Bearbeiter, partner, supplier and project pickers all go to
        /// SuchTimerStarten.
        /// </summary>
        private void ucBearbeiter_AuswahlGeändert(object sender, System.EventArgs e) {
            SuchTimerStarten(sender, e);
        }

        private void ucGeschäftspartner_AndererGeschäftspartnerAusgewählt(object sender, System.EventArgs e) {
            SuchTimerStarten(sender, e);
        }

        private void ucLieferant_AndererLieferantAusgewählt(object sender, System.EventArgs e) {
            SuchTimerStarten(sender, e);
        }

        private void ucProjekt_AuswahlGeändert(object sender, System.EventArgs e) {
            SuchTimerStarten(sender, e);
        }

        #endregion



        #region Vom Windows Form Designer generierter Code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // The designer's component container is disposed only on explicit disposal, not from a
            // finalizer.
            if(disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.cbRechnungexport = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cbNurAbgeschlossene = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.gbLeitstandEinzelfertigung = new System.Windows.Forms.GroupBox();
            this.rbLEFnichtEingeplant = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbLEFeingeplant = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbLEFalle = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucProjekt = new ProjektModul.ProjektePicker();
            this.ucAnsprechpartner = new WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerPicker();
            this.ucBearbeiter = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
            this.ucGeschäftspartner = new WaWi.Geschäftspartner.GeschäftspartnerPicker();
            this.dateVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.cbArchiv = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.cobSuchArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lbFirma = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.dateBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.cbAbgeschlossene = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobBelegTyp = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbAuchÜberführte = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.lbSearchresult = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tabControl = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPagePreisanfragen = new System.Windows.Forms.TabPage();
            this.lvPreisanfragen = new WaWi.Belege.BaseGUI.BelegeListView();
            this.tabPageBestellungen = new System.Windows.Forms.TabPage();
            this.gbBestellungen = new WindowsControlLibrary.FocusableGroupBox();
            this.lvBestellungen = new WaWi.Belege.BaseGUI.BelegeListView();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbFolgeBelege = new WindowsControlLibrary.FocusableGroupBox();
            this.lvFolgeBelege = new WaWi.Belege.BaseGUI.BelegeListView();
            this.cbAuchÜberführteFolgebelege = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.tabPageBelege = new System.Windows.Forms.TabPage();
            this.lvBelege = new WaWi.Belege.BaseGUI.BelegeListView();
            this.miExportXML = new System.Windows.Forms.MenuItem();
            this.miVorbelege1 = new System.Windows.Forms.MenuItem();
            this.miAbschließen1 = new System.Windows.Forms.MenuItem();
            this.miVorbelege2 = new System.Windows.Forms.MenuItem();
            this.miAbschließen2 = new System.Windows.Forms.MenuItem();
            this.miVorbelege3 = new System.Windows.Forms.MenuItem();
            this.miAbschließen3 = new System.Windows.Forms.MenuItem();
            this.menuItem0 = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.gbSuche.SuspendLayout();
            this.gbLeitstandEinzelfertigung.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPagePreisanfragen.SuspendLayout();
            this.tabPageBestellungen.SuspendLayout();
            this.gbBestellungen.SuspendLayout();
            this.gbFolgeBelege.SuspendLayout();
            this.tabPageBelege.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.cbRechnungexport);
            this.gbSuche.Controls.Add(this.cbNurAbgeschlossene);
            this.gbSuche.Controls.Add(this.gbLeitstandEinzelfertigung);
            this.gbSuche.Controls.Add(this.zephirLabel2);
            this.gbSuche.Controls.Add(this.ucProjekt);
            this.gbSuche.Controls.Add(this.ucAnsprechpartner);
            this.gbSuche.Controls.Add(this.ucBearbeiter);
            this.gbSuche.Controls.Add(this.ucGeschäftspartner);
            this.gbSuche.Controls.Add(this.dateVon);
            this.gbSuche.Controls.Add(this.cbArchiv);
            this.gbSuche.Controls.Add(this.cobSuchArt);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuche);
            this.gbSuche.Controls.Add(this.lbFirma);
            this.gbSuche.Controls.Add(this.dateBis);
            this.gbSuche.Controls.Add(this.cbAbgeschlossene);
            this.gbSuche.Controls.Add(this.zephirLabel1);
            this.gbSuche.Controls.Add(this.label2);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.cobBelegTyp);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Controls.Add(this.cbAuchÜberführte);
            this.gbSuche.Controls.Add(this.lbSearchresult);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(1006, 144);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // cbRechnungexport
            // 
            this.cbRechnungexport.Checked = true;
            this.cbRechnungexport.CheckState = System.Windows.Forms.CheckState.Indeterminate;
            this.cbRechnungexport.Location = new System.Drawing.Point(692, 44);
            this.cbRechnungexport.Name = "cbRechnungexport";
            this.cbRechnungexport.Size = new System.Drawing.Size(130, 17);
            this.cbRechnungexport.TabIndex = 35;
            this.cbRechnungexport.Text = "nur Exportierte";
            this.cbRechnungexport.ThreeState = true;
            this.toolTip.SetToolTip(this.cbRechnungexport, "Filtert alle bereits exportierten Belege");
            this.cbRechnungexport.CheckStateChanged += new System.EventHandler(this.cbRechnungexport_CheckStateChanged);
            // 
            // cbNurAbgeschlossene
            // 
            this.cbNurAbgeschlossene.Checked = true;
            this.cbNurAbgeschlossene.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbNurAbgeschlossene.Location = new System.Drawing.Point(854, 44);
            this.cbNurAbgeschlossene.Name = "cbNurAbgeschlossene";
            this.cbNurAbgeschlossene.Size = new System.Drawing.Size(140, 17);
            this.cbNurAbgeschlossene.TabIndex = 34;
            this.cbNurAbgeschlossene.Text = "nur Abgeschlossene";
            this.cbNurAbgeschlossene.CheckedChanged += new System.EventHandler(this.cbNurAbgeschlossene_CheckedChanged);
            // 
            // gbLeitstandEinzelfertigung
            // 
            this.gbLeitstandEinzelfertigung.Controls.Add(this.rbLEFnichtEingeplant);
            this.gbLeitstandEinzelfertigung.Controls.Add(this.rbLEFeingeplant);
            this.gbLeitstandEinzelfertigung.Controls.Add(this.rbLEFalle);
            this.gbLeitstandEinzelfertigung.Location = new System.Drawing.Point(688, 62);
            this.gbLeitstandEinzelfertigung.Name = "gbLeitstandEinzelfertigung";
            this.gbLeitstandEinzelfertigung.Size = new System.Drawing.Size(312, 73);
            this.gbLeitstandEinzelfertigung.TabIndex = 33;
            this.gbLeitstandEinzelfertigung.TabStop = false;
            this.gbLeitstandEinzelfertigung.Text = "Leitstand manuell";
            this.gbLeitstandEinzelfertigung.Visible = false;
            // 
            // rbLEFnichtEingeplant
            // 
            this.rbLEFnichtEingeplant.Location = new System.Drawing.Point(12, 52);
            this.rbLEFnichtEingeplant.Name = "rbLEFnichtEingeplant";
            this.rbLEFnichtEingeplant.Size = new System.Drawing.Size(220, 17);
            this.rbLEFnichtEingeplant.TabIndex = 5;
            this.rbLEFnichtEingeplant.Text = "nur nicht eingeplante Belege";
            this.rbLEFnichtEingeplant.UseVisualStyleBackColor = true;
            this.rbLEFnichtEingeplant.CheckedChanged += new System.EventHandler(this.rbLEFnichtEingeplant_CheckedChanged);
            // 
            // rbLEFeingeplant
            // 
            this.rbLEFeingeplant.Location = new System.Drawing.Point(12, 34);
            this.rbLEFeingeplant.Name = "rbLEFeingeplant";
            this.rbLEFeingeplant.Size = new System.Drawing.Size(220, 17);
            this.rbLEFeingeplant.TabIndex = 4;
            this.rbLEFeingeplant.Text = "nur eingeplante Belege";
            this.rbLEFeingeplant.UseVisualStyleBackColor = true;
            this.rbLEFeingeplant.CheckedChanged += new System.EventHandler(this.rbLEFeingeplant_CheckedChanged);
            // 
            // rbLEFalle
            // 
            this.rbLEFalle.BackColor = System.Drawing.SystemColors.Control;
            this.rbLEFalle.Checked = true;
            this.rbLEFalle.Location = new System.Drawing.Point(12, 16);
            this.rbLEFalle.Name = "rbLEFalle";
            this.rbLEFalle.Size = new System.Drawing.Size(220, 17);
            this.rbLEFalle.TabIndex = 3;
            this.rbLEFalle.TabStop = true;
            this.rbLEFalle.Text = "alle Belege";
            this.rbLEFalle.UseVisualStyleBackColor = false;
            this.rbLEFalle.CheckedChanged += new System.EventHandler(this.rbLEFalle_CheckedChanged);
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.AllowDrop = true;
            this.zephirLabel2.Location = new System.Drawing.Point(376, 108);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(74, 21);
            this.zephirLabel2.TabIndex = 31;
            this.zephirLabel2.Text = "Ansprechp.";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucProjekt
            // 
            this.ucProjekt.Location = new System.Drawing.Point(456, 52);
            this.ucProjekt.Name = "ucProjekt";
            this.ucProjekt.Size = new System.Drawing.Size(224, 21);
            this.ucProjekt.TabIndex = 18;
            this.ucProjekt.AuswahlGeändert += new System.EventHandler(this.ucProjekt_AuswahlGeändert);
            // 
            // ucAnsprechpartner
            // 
            this.ucAnsprechpartner.AnspID = 0;
            this.ucAnsprechpartner.Ansprechpartner = null;
            this.ucAnsprechpartner.BelegArt = WaWi.Geschäftspartner.Ansprechpartner.BelegArt.Mahnung;
            this.ucAnsprechpartner.Firma = null;
            this.ucAnsprechpartner.Location = new System.Drawing.Point(456, 108);
            this.ucAnsprechpartner.Name = "ucAnsprechpartner";
            this.ucAnsprechpartner.Protected = true;
            this.ucAnsprechpartner.Size = new System.Drawing.Size(224, 21);
            this.ucAnsprechpartner.TabIndex = 30;
            this.ucAnsprechpartner.TabStop = false;
            this.ucAnsprechpartner.AuswahlGeändert += new System.EventHandler(this.ucAnsprechpartner_AuswahlGeändert);
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Location = new System.Drawing.Point(456, 24);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Size = new System.Drawing.Size(224, 21);
            this.ucBearbeiter.TabIndex = 17;
            this.ucBearbeiter.AuswahlGeändert += new System.EventHandler(this.ucBearbeiter_AuswahlGeändert);
            // 
            // ucGeschäftspartner
            // 
            this.ucGeschäftspartner.GeschäftspartnerÄnderbar = true;
            this.ucGeschäftspartner.Location = new System.Drawing.Point(88, 56);
            this.ucGeschäftspartner.Name = "ucGeschäftspartner";
            this.ucGeschäftspartner.NummerValidieren = true;
            this.ucGeschäftspartner.Size = new System.Drawing.Size(282, 21);
            this.ucGeschäftspartner.TabIndex = 4;
            this.ucGeschäftspartner.AuswahlGeändert += new System.EventHandler(this.ucGeschäftspartner_AndererGeschäftspartnerAusgewählt);
            // 
            // dateVon
            // 
            this.dateVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateVon.Location = new System.Drawing.Point(456, 80);
            this.dateVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateVon.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateVon.Name = "dateVon";
            this.dateVon.Size = new System.Drawing.Size(88, 21);
            this.dateVon.TabIndex = 13;
            this.dateVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateVon.Uhrzeitmöglich = false;
            this.dateVon.Validated += new System.EventHandler(this.dateBis_Validated);
            // 
            // cbArchiv
            // 
            this.cbArchiv.AutoSize = true;
            this.cbArchiv.Location = new System.Drawing.Point(692, 25);
            this.cbArchiv.Name = "cbArchiv";
            this.cbArchiv.Size = new System.Drawing.Size(128, 19);
            this.cbArchiv.TabIndex = 16;
            this.cbArchiv.Text = "Archiv einbeziehen";
            this.cbArchiv.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
            // 
            // cobSuchArt
            // 
            this.cobSuchArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuchArt.Location = new System.Drawing.Point(248, 24);
            this.cobSuchArt.Name = "cobSuchArt";
            this.cobSuchArt.SelectedID = 0;
            this.cobSuchArt.Size = new System.Drawing.Size(122, 23);
            this.cobSuchArt.TabIndex = 2;
            this.cobSuchArt.SelectedIndexChanged += new System.EventHandler(this.cobSuchArt_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuche.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuche.Location = new System.Drawing.Point(88, 24);
            this.tbSuche.MaxLength = 32767;
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(156, 21);
            this.tbSuche.TabIndex = 1;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            this.tbSuche.Leave += new System.EventHandler(this.tbSuche_Leave);
            // 
            // laSuche
            // 
            this.laSuche.Location = new System.Drawing.Point(8, 24);
            this.laSuche.Name = "laSuche";
            this.laSuche.Size = new System.Drawing.Size(76, 20);
            this.laSuche.TabIndex = 0;
            this.laSuche.Text = "Suchbegriffe";
            this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbFirma
            // 
            this.lbFirma.Location = new System.Drawing.Point(11, 56);
            this.lbFirma.Name = "lbFirma";
            this.lbFirma.Size = new System.Drawing.Size(73, 21);
            this.lbFirma.TabIndex = 3;
            this.lbFirma.Text = "<Firma>";
            this.lbFirma.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dateBis
            // 
            this.dateBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.dateBis.Location = new System.Drawing.Point(593, 80);
            this.dateBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.dateBis.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.dateBis.Name = "dateBis";
            this.dateBis.Size = new System.Drawing.Size(88, 21);
            this.dateBis.TabIndex = 15;
            this.dateBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.dateBis.Uhrzeitmöglich = false;
            this.dateBis.Validated += new System.EventHandler(this.dateBis_Validated);
            // 
            // cbAbgeschlossene
            // 
            this.cbAbgeschlossene.Checked = true;
            this.cbAbgeschlossene.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAbgeschlossene.Location = new System.Drawing.Point(854, 25);
            this.cbAbgeschlossene.Name = "cbAbgeschlossene";
            this.cbAbgeschlossene.Size = new System.Drawing.Size(148, 17);
            this.cbAbgeschlossene.TabIndex = 7;
            this.cbAbgeschlossene.Text = "auch Abgeschlossene";
            this.cbAbgeschlossene.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(376, 80);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(74, 21);
            this.zephirLabel1.TabIndex = 12;
            this.zephirLabel1.Text = "Belegdatum";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(376, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 21);
            this.label2.TabIndex = 12;
            this.label2.Text = "Projekt";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(547, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 20);
            this.label3.TabIndex = 14;
            this.label3.Text = "bis";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cobBelegTyp
            // 
            this.cobBelegTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobBelegTyp.Location = new System.Drawing.Point(143, 88);
            this.cobBelegTyp.MaxDropDownItems = 20;
            this.cobBelegTyp.Name = "cobBelegTyp";
            this.cobBelegTyp.SelectedID = 0;
            this.cobBelegTyp.Size = new System.Drawing.Size(227, 23);
            this.cobBelegTyp.TabIndex = 5;
            this.cobBelegTyp.SelectedIndexChanged += new System.EventHandler(this.cobBelegTyp_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(376, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 20);
            this.label1.TabIndex = 10;
            this.label1.Text = "Bearbeiter";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbAuchÜberführte
            // 
            this.cbAuchÜberführte.Checked = true;
            this.cbAuchÜberführte.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAuchÜberführte.Location = new System.Drawing.Point(8, 89);
            this.cbAuchÜberführte.Name = "cbAuchÜberführte";
            this.cbAuchÜberführte.Size = new System.Drawing.Size(114, 23);
            this.cbAuchÜberführte.TabIndex = 8;
            this.cbAuchÜberführte.Text = "Auch Überführte";
            this.cbAuchÜberführte.CheckedChanged += new System.EventHandler(this.cbArchiv_CheckedChanged);
            // 
            // lbSearchresult
            // 
            this.lbSearchresult.Location = new System.Drawing.Point(8, 119);
            this.lbSearchresult.Name = "lbSearchresult";
            this.lbSearchresult.Size = new System.Drawing.Size(268, 16);
            this.lbSearchresult.TabIndex = 3;
            this.lbSearchresult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tabControl
            // 
            this.tabControl.ControlGuid = new System.Guid("45df3acb-82d9-4270-8336-a2a32b7bf8f2");
            this.tabControl.Controls.Add(this.tabPagePreisanfragen);
            this.tabControl.Controls.Add(this.tabPageBestellungen);
            this.tabControl.Controls.Add(this.tabPageBelege);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 144);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(1006, 376);
            this.tabControl.TabIndex = 1;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPagePreisanfragen
            // 
            this.tabPagePreisanfragen.Controls.Add(this.lvPreisanfragen);
            this.tabPagePreisanfragen.Location = new System.Drawing.Point(4, 24);
            this.tabPagePreisanfragen.Name = "tabPagePreisanfragen";
            this.tabPagePreisanfragen.Size = new System.Drawing.Size(998, 348);
            this.tabPagePreisanfragen.TabIndex = 0;
            this.tabPagePreisanfragen.Text = "Preisanfragen";
            // 
            // lvPreisanfragen
            // 
            this.lvPreisanfragen.AllowColumnReorder = true;
            this.lvPreisanfragen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPreisanfragen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvPreisanfragen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPreisanfragen.FullRowSelect = true;
            this.lvPreisanfragen.GridLines = true;
            this.lvPreisanfragen.HideSelection = false;
            this.lvPreisanfragen.IsVerkauf = false;
            this.lvPreisanfragen.Location = new System.Drawing.Point(0, 0);
            this.lvPreisanfragen.Name = "lvPreisanfragen";
            this.lvPreisanfragen.Protected = false;
            this.lvPreisanfragen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvPreisanfragen.RecoverConditions = new bool[5];
            this.lvPreisanfragen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvPreisanfragen.RecoverText = "";
            this.lvPreisanfragen.SekundärSortierung = null;
            this.lvPreisanfragen.Size = new System.Drawing.Size(998, 348);
            this.lvPreisanfragen.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvPreisanfragen.SpalteAnpassen = true;
            this.lvPreisanfragen.SpaltenGeschützt = new int[24];
            this.lvPreisanfragen.TabIndex = 0;
            this.lvPreisanfragen.UseCompatibleStateImageBehavior = false;
            this.lvPreisanfragen.View = System.Windows.Forms.View.Details;
            this.lvPreisanfragen.ZweiteSortierungZulassen = true;
            this.lvPreisanfragen.SelectedIndexChanged += new System.EventHandler(this.lvPreisanfragen_SelectedIndexChanged);
            this.lvPreisanfragen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvPreisanfragen_Click);
            // 
            // tabPageBestellungen
            // 
            this.tabPageBestellungen.Controls.Add(this.gbBestellungen);
            this.tabPageBestellungen.Controls.Add(this.zephirSplitter1);
            this.tabPageBestellungen.Controls.Add(this.gbFolgeBelege);
            this.tabPageBestellungen.Location = new System.Drawing.Point(4, 24);
            this.tabPageBestellungen.Name = "tabPageBestellungen";
            this.tabPageBestellungen.Size = new System.Drawing.Size(998, 348);
            this.tabPageBestellungen.TabIndex = 1;
            this.tabPageBestellungen.Text = "Bestellungen";
            // 
            // gbBestellungen
            // 
            this.gbBestellungen.Controls.Add(this.lvBestellungen);
            this.gbBestellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbBestellungen.ForeColor = System.Drawing.Color.Black;
            this.gbBestellungen.Location = new System.Drawing.Point(0, 0);
            this.gbBestellungen.Name = "gbBestellungen";
            this.gbBestellungen.Size = new System.Drawing.Size(998, 233);
            this.gbBestellungen.TabIndex = 0;
            this.gbBestellungen.TabStop = false;
            this.gbBestellungen.Resize += new System.EventHandler(this.gbBestellungen_Resize);
            // 
            // lvBestellungen
            // 
            this.lvBestellungen.AllowColumnReorder = true;
            this.lvBestellungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvBestellungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBestellungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBestellungen.FullRowSelect = true;
            this.lvBestellungen.GridLines = true;
            this.lvBestellungen.HideSelection = false;
            this.lvBestellungen.IsVerkauf = false;
            this.lvBestellungen.Location = new System.Drawing.Point(3, 17);
            this.lvBestellungen.Name = "lvBestellungen";
            this.lvBestellungen.Protected = false;
            this.lvBestellungen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvBestellungen.RecoverConditions = new bool[5];
            this.lvBestellungen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvBestellungen.RecoverText = "";
            this.lvBestellungen.SekundärSortierung = null;
            this.lvBestellungen.Size = new System.Drawing.Size(992, 213);
            this.lvBestellungen.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvBestellungen.SpalteAnpassen = true;
            this.lvBestellungen.SpaltenGeschützt = new int[24];
            this.lvBestellungen.TabIndex = 0;
            this.lvBestellungen.UseCompatibleStateImageBehavior = false;
            this.lvBestellungen.View = System.Windows.Forms.View.Details;
            this.lvBestellungen.ZweiteSortierungZulassen = true;
            this.lvBestellungen.SelectedIndexChanged += new System.EventHandler(this.lvBestellungen_SelectedIndexChanged);
            this.lvBestellungen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvBestellungen_Click);
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.zephirSplitter1.Location = new System.Drawing.Point(0, 233);
            this.zephirSplitter1.MinExtra = 100;
            this.zephirSplitter1.MinSize = 100;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(998, 15);
            this.zephirSplitter1.TabIndex = 3;
            this.zephirSplitter1.TabStop = false;
            // 
            // gbFolgeBelege
            // 
            this.gbFolgeBelege.Controls.Add(this.lvFolgeBelege);
            this.gbFolgeBelege.Controls.Add(this.cbAuchÜberführteFolgebelege);
            this.gbFolgeBelege.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbFolgeBelege.ForeColor = System.Drawing.Color.Black;
            this.gbFolgeBelege.Location = new System.Drawing.Point(0, 248);
            this.gbFolgeBelege.Name = "gbFolgeBelege";
            this.gbFolgeBelege.Size = new System.Drawing.Size(998, 100);
            this.gbFolgeBelege.TabIndex = 2;
            this.gbFolgeBelege.TabStop = false;
            this.gbFolgeBelege.Text = "verbundene Belege";
            // 
            // lvFolgeBelege
            // 
            this.lvFolgeBelege.AllowColumnReorder = true;
            this.lvFolgeBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFolgeBelege.BackColor = System.Drawing.SystemColors.Window;
            this.lvFolgeBelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvFolgeBelege.FullRowSelect = true;
            this.lvFolgeBelege.GridLines = true;
            this.lvFolgeBelege.HideSelection = false;
            this.lvFolgeBelege.IsVerkauf = false;
            this.lvFolgeBelege.Location = new System.Drawing.Point(3, 46);
            this.lvFolgeBelege.Name = "lvFolgeBelege";
            this.lvFolgeBelege.Protected = false;
            this.lvFolgeBelege.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvFolgeBelege.RecoverConditions = new bool[5];
            this.lvFolgeBelege.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvFolgeBelege.RecoverText = "";
            this.lvFolgeBelege.SekundärSortierung = null;
            this.lvFolgeBelege.Size = new System.Drawing.Size(992, 50);
            this.lvFolgeBelege.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvFolgeBelege.SpalteAnpassen = true;
            this.lvFolgeBelege.SpaltenGeschützt = new int[24];
            this.lvFolgeBelege.TabIndex = 1;
            this.lvFolgeBelege.UseCompatibleStateImageBehavior = false;
            this.lvFolgeBelege.View = System.Windows.Forms.View.Details;
            this.lvFolgeBelege.ZweiteSortierungZulassen = true;
            // 
            // cbAuchÜberführteFolgebelege
            // 
            this.cbAuchÜberführteFolgebelege.Checked = true;
            this.cbAuchÜberführteFolgebelege.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAuchÜberführteFolgebelege.Location = new System.Drawing.Point(8, 16);
            this.cbAuchÜberführteFolgebelege.Name = "cbAuchÜberführteFolgebelege";
            this.cbAuchÜberführteFolgebelege.Size = new System.Drawing.Size(144, 18);
            this.cbAuchÜberführteFolgebelege.TabIndex = 0;
            this.cbAuchÜberführteFolgebelege.Text = "Auch Überführte";
            this.cbAuchÜberführteFolgebelege.CheckedChanged += new System.EventHandler(this.cbAbgeschlosseneFolgeBelege_CheckedChanged);
            // 
            // tabPageBelege
            // 
            this.tabPageBelege.Controls.Add(this.lvBelege);
            this.tabPageBelege.Location = new System.Drawing.Point(4, 24);
            this.tabPageBelege.Name = "tabPageBelege";
            this.tabPageBelege.Size = new System.Drawing.Size(998, 348);
            this.tabPageBelege.TabIndex = 2;
            this.tabPageBelege.Text = "Belege";
            // 
            // lvBelege
            // 
            this.lvBelege.AllowColumnReorder = true;
            this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
            this.lvBelege.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBelege.FullRowSelect = true;
            this.lvBelege.GridLines = true;
            this.lvBelege.HideSelection = false;
            this.lvBelege.IsVerkauf = false;
            this.lvBelege.Location = new System.Drawing.Point(0, 0);
            this.lvBelege.Name = "lvBelege";
            this.lvBelege.Protected = false;
            this.lvBelege.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvBelege.RecoverConditions = new bool[5];
            this.lvBelege.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvBelege.RecoverText = "";
            this.lvBelege.SekundärSortierung = null;
            this.lvBelege.Size = new System.Drawing.Size(998, 348);
            this.lvBelege.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvBelege.SpalteAnpassen = true;
            this.lvBelege.SpaltenGeschützt = new int[24];
            this.lvBelege.TabIndex = 0;
            this.lvBelege.UseCompatibleStateImageBehavior = false;
            this.lvBelege.View = System.Windows.Forms.View.Details;
            this.lvBelege.ZweiteSortierungZulassen = true;
            this.lvBelege.SelectedIndexChanged += new System.EventHandler(this.lvBelege_SelectedIndexChanged);
            this.lvBelege.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lvBelege_Click);
            // 
            // miExportXML
            // 
            this.miExportXML.Index = -1;
            this.miExportXML.Text = "Export XML";
            this.miExportXML.Click += new System.EventHandler(this.miExportXML_Click);
            // 
            // miVorbelege1
            // 
            this.miVorbelege1.Index = -1;
            this.miVorbelege1.Text = "Belegstruktur anzeigen";
            this.miVorbelege1.Click += new System.EventHandler(this.buVorbelege_Click);
            // 
            // miAbschließen1
            // 
            this.miAbschließen1.Index = -1;
            this.miAbschließen1.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.miAbschließen1.Text = "Beleg abschließen";
            this.miAbschließen1.Click += new System.EventHandler(this.miAbschließen_Click);
            // 
            // miVorbelege2
            // 
            this.miVorbelege2.Index = -1;
            this.miVorbelege2.Text = "Belegstruktur anzeigen";
            this.miVorbelege2.Click += new System.EventHandler(this.buVorbelege_Click);
            // 
            // miAbschließen2
            // 
            this.miAbschließen2.Index = -1;
            this.miAbschließen2.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.miAbschließen2.Text = "Beleg abschließen";
            this.miAbschließen2.Click += new System.EventHandler(this.miAbschließen_Click);
            // 
            // miVorbelege3
            // 
            this.miVorbelege3.Index = -1;
            this.miVorbelege3.Text = "Belegstruktur anzeigen";
            this.miVorbelege3.Click += new System.EventHandler(this.buVorbelege_Click);
            // 
            // miAbschließen3
            // 
            this.miAbschließen3.Index = -1;
            this.miAbschließen3.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.miAbschließen3.Text = "Beleg abschließen";
            this.miAbschließen3.Click += new System.EventHandler(this.miAbschließen_Click);
            // 
            // menuItem0
            // 
            this.menuItem0.Index = -1;
            this.menuItem0.Text = "-";
            // 
            // menuItem1
            // 
            this.menuItem1.Index = -1;
            this.menuItem1.Text = "-";
            // 
            // menuItem2
            // 
            this.menuItem2.Index = -1;
            this.menuItem2.Text = "-";
            // 
            // menuItem3
            // 
            this.menuItem3.Index = -1;
            this.menuItem3.Text = "-";
            // 
            // menuItem4
            // 
            this.menuItem4.Index = -1;
            this.menuItem4.Text = "-";
            // 
            // menuItem5
            // 
            this.menuItem5.Index = -1;
            this.menuItem5.Text = "-";
            // 
            // menuItem6
            // 
            this.menuItem6.Index = -1;
            this.menuItem6.Text = "-";
            // 
            // BelegeSuchPanelBase
            // 
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.gbSuche);
            this.Name = "BelegeSuchPanelBase";
            this.Size = new System.Drawing.Size(1006, 520);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbLeitstandEinzelfertigung.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPagePreisanfragen.ResumeLayout(false);
            this.tabPageBestellungen.ResumeLayout(false);
            this.gbBestellungen.ResumeLayout(false);
            this.gbFolgeBelege.ResumeLayout(false);
            this.tabPageBelege.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
