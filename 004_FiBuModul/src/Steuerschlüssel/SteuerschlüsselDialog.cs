/*
 * Maintains tax keys in a two-pane form: the search panel's list on one side and an editable mask
 * on the other, both driven by the base form's commands for new, edit, copy, save, discard and
 * delete. Selecting a list row builds a fresh record into aktSteuerschlüssel, and MaskenLaden
 * copies it into the controls. Speichern validates with FelderPrüfen and then EingabenPrüfen,
 * writes the controls back, saves, and UpdateListView refreshes and re-sorts the row. The
 * inserting flag is shared state: it keeps the list's selection handler from replacing the current
 * record while the dialog adds or re-sorts rows itself. The kind decides which account pickers are
 * open: output VAT uses revenue, VAT, VAT NF and discount, and input tax uses cost, input tax and
 * discount.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using CallaTia;
using WindowsControlLibrary.SpecialControls;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System.Linq;
using FiBuModul.Kostenstelle;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base.Helper;
using FiBuModul.Sachkonto;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace FiBuModul.Steuerschlüssel {
    /// <summary>
    /// Holds one tax key at a time in aktSteuerschlüssel and relies on the base form for change
    /// tracking, the save prompt (Speicherabfrage), the pageflag and isLoading flags, and the list
    /// the mask is bound to.
    /// </summary>
    public class SteuerschlüsselDialog : ZephirBaseForm3 {
        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public SteuerschlüsselDialog(User User) : this(User, false, null) { }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SteuerschlüsselDialog(User User, bool Suche, string Nummer)
            : base(User, LizenzTyp.FIBU_BASIS, "29") {
            // Creates every control, so each later line that touches the search panel, pickers or
            // combo boxes depends on this running first.
            InitializeComponent();
            // Must follow InitializeComponent, as it needs the created panel and tab control.
            InitZephirBaseClass(ucSuchPanel, tcFormular, Suche);
            // Neu and the selection handler build records from this user, so it must be set before
            // any list event can fire.
            this.user = User;
            // Without a user the form stays half set up: no settings, lists or handlers.
            if (this.user == null)
                return;
            // The default purchase and sales key IDs are read once here, and FelderPrüfen compares
            // against this copy.
            fibuParam = FiBuParameter.GetFibuParameter();
            //Tooltips setzen
            this.tsBearbeiten.ToolTipText = Sprachtools.Translate("Bearbeiten des ausgewählten Steuerschlüssels");
            this.tsDrucken.ToolTipText = Sprachtools.Translate("Ausdrucken des ausgewählten Steuerschlüssels");
            this.tsKopieren.ToolTipText = Sprachtools.Translate("Erstellt eine Kopie des ausgewählten Steuerschlüssel");
            // The copy command is made visible here. Whether it is enabled is decided by
            // UpdateButtons.
            this.tsKopieren.Visible = true;
            this.tsLöschen.ToolTipText = Sprachtools.Translate("Löschen des ausgewählten Steuerschlüssels");
            this.tsNeu.ToolTipText = Sprachtools.Translate("Erstellen eines neuen Steuerschlüssels");
            this.tsSpeichern.ToolTipText = Sprachtools.Translate("Speichert den ausgewählten Steuerschlüssel");
            this.tsVerwerfen.ToolTipText = Sprachtools.Translate("Verwerfen aller Änderungen seit dem letzten Speichern");
            this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Einrichtung;
            // The panel gets the user before VorauswahlSetzen and SucheBeginnen run at the end of
            // the constructor.
            this.ucSuchPanel.User = user;

            // Each picker gets the user before MaskenLaden assigns any account to it.
            this.ucErlöskonto.User = user;
            this.ucKostenKonto.User = user;
            this.ucMwStKonto.User = user;
            this.ucMwStNFKonto.User = user;
            this.ucSkontoKonto.User = user;
            this.ucVstKonto.User = user;
            this.ucKst.User = user;
            this.ucKtr.User = user;

            // Both cost pickers are the same class, and Typ decides whether one serves cost
            // centres or cost units. The designer leaves Typ null.
            this.ucKst.Typ = Kostenstelle.KstKtrTyp.Kostenstelle;
            this.ucKtr.Typ = Kostenstelle.KstKtrTyp.Kostenträger;
            // Ties the revenue picker to the output-VAT function and the cost picker to the
            // input-tax function.
            this.ucErlöskonto.Funktion = KontoFunktion.Mehrwertst;
            this.ucKostenKonto.Funktion = KontoFunktion.Vorst;

            // Only the VAT NF picker is restricted here. VAT and input-tax pickers keep their
            // default function.
            this.ucMwStNFKonto.Funktion = KontoFunktion.KeineUmsatzbuchung;
            // Item positions must line up with SchlüsselArt values, since MaskenLaden casts the
            // kind to an index and Speichern and cobSchlüsselart_Leave turn the index back with
            // GetByID.
            cobSchlüsselart.Items.AddRange(SchlüsselArt.GetValues());
            // Only non-correction DATEV keys are offered, sorted as integers so that 9 comes
            // before 10.
            this.cobDatevSchlüssel.SetContent("Nummer", this.dbConn, "datevsteuerschluessel", "DatevStSchlID", "Nummer", " WHERE bBerichtigung=0 ORDER BY Nummer");
            this.cobDatevSchlüssel.SortInteger = true;
            // Sorting is off and the query orders by fpSatz numerically. Text sorting would put 16
            // before 7.
            this.cobStSatz.Sorted = false;
            this.cobStSatz.SetContent(Sprachtools.Translate("StSatz"), this.dbConn, "steuersatz", "StSatzID", "fpSatz", " ORDER BY fpSatz ASC");
            this.ChangedHandlerInstallieren(this.tcFormular);
            // The list drives the mask: a selection change loads a record, and activating a row
            // starts editing it.
            this.ucSuchPanel.SteuerschlüsselListView.SelectedIndexChanged += new EventHandler(SteuerschlüsselListView_SelectedIndexChanged);
            this.ucSuchPanel.SteuerschlüsselListView.ItemActivate += new EventHandler(SteuerschlüsselListView_ItemActivate);
            // Start with an empty, read-only mask before the search fills the list.
            KeinStSchlüsselAusgewählt();
            // laden brackets the preselection so the panel can tell it apart from a user action.
            this.ucSuchPanel.laden = true;
            // Nummer may be null, and the search then starts without a preselection.
            this.ucSuchPanel.VorauswahlSetzen(Nummer);
            this.ucSuchPanel.laden = false;
            // Runs after the handlers are attached, so any row the search selects reaches
            // SteuerschlüsselListView_SelectedIndexChanged.
            this.ucSuchPanel.SucheBeginnen();
        }

        /// <summary>
        /// Opens straight into a new key of the given kind and rate. For "M" and "19" the kind
        /// becomes output VAT, the rate box shows "19" and the name is built from the "Umsatzsteuer
        /// {0}%" text with the rate filled in.
        /// </summary>
        public SteuerschlüsselDialog(User User, string Schlüsselart, string Steuersatz)
            : base(User, LizenzTyp.FIBU_BASIS, "29") {
            InitializeComponent();
            // Search mode is off for this entry point.
            this.InitZephirBaseClass(this.ucSuchPanel, this.tcFormular, false);
            this.user = User;
            // Set before the null-user return, so it holds even then. This flag relaxes the
            // account checks in FelderPrüfen, Speichern and UpdateListView: a key may be saved
            // without its accounts and is then marked red in the list.
            sachkontenrahmenaktualisierung = true;
            if (this.user == null)
                return;
            // From here to the list handlers the setup matches the other constructor, except for
            // the picker functions and the rate list.
            fibuParam = FiBuParameter.GetFibuParameter();
            //Tooltips setzen
            this.tsBearbeiten.ToolTipText = Sprachtools.Translate("Bearbeiten des ausgewählten Steuerschlüssels");
            this.tsDrucken.ToolTipText = Sprachtools.Translate("Ausdrucken des ausgewählten Steuerschlüssels");
            this.tsKopieren.ToolTipText = Sprachtools.Translate("Erstellt eine Kopie des ausgewählten Steuerschlüssel");
            this.tsKopieren.Visible = true;
            this.tsLöschen.ToolTipText = Sprachtools.Translate("Löschen des ausgewählten Steuerschlüssels");
            this.tsNeu.ToolTipText = Sprachtools.Translate("Erstellen eines neuen Steuerschlüssels");
            this.tsSpeichern.ToolTipText = Sprachtools.Translate("Speichert den ausgewählten Steuerschlüssel");
            this.tsVerwerfen.ToolTipText = Sprachtools.Translate("Verwerfen aller Änderungen seit dem letzten Speichern");
            this.HandBuchTyp = WindowsControlLibrary.Base.Helper.HandBuchTyp.Einrichtung;
            this.ucSuchPanel.User = user;

            this.ucErlöskonto.User = user;
            this.ucKostenKonto.User = user;
            this.ucMwStKonto.User = user;
            this.ucMwStNFKonto.User = user;
            this.ucSkontoKonto.User = user;
            this.ucVstKonto.User = user;
            this.ucKst.User = user;
            this.ucKtr.User = user;

            this.ucKst.Typ = Kostenstelle.KstKtrTyp.Kostenstelle;
            this.ucKtr.Typ = Kostenstelle.KstKtrTyp.Kostenträger;
            this.ucErlöskonto.Funktion = KontoFunktion.Mehrwertst;
            this.ucKostenKonto.Funktion = KontoFunktion.Vorst;

            // In this constructor the VAT, VAT NF and input-tax pickers all exclude revenue
            // postings.
            this.ucMwStKonto.Funktion = KontoFunktion.KeineUmsatzbuchung;
            this.ucMwStNFKonto.Funktion = KontoFunktion.KeineUmsatzbuchung;
            this.ucVstKonto.Funktion = KontoFunktion.KeineUmsatzbuchung;
            cobSchlüsselart.Items.AddRange(SchlüsselArt.GetValues());
            this.cobDatevSchlüssel.SetContent("Nummer", this.dbConn, "datevsteuerschluessel", "DatevStSchlID", "Nummer", " WHERE bBerichtigung=0 ORDER BY Nummer");
            this.cobDatevSchlüssel.SortInteger = true;
            // Unlike the other constructor, the rate list is left unordered and keeps the
            // control's own sorting.
            this.cobStSatz.SetContent("StSatz", this.dbConn, "steuersatz", "StSatzID", "fpSatz");
            this.ChangedHandlerInstallieren(this.tcFormular);
            this.ucSuchPanel.SteuerschlüsselListView.SelectedIndexChanged += new EventHandler(SteuerschlüsselListView_SelectedIndexChanged);
            this.ucSuchPanel.SteuerschlüsselListView.ItemActivate += new EventHandler(SteuerschlüsselListView_ItemActivate);
            KeinStSchlüsselAusgewählt();
            // There is no laden bracket and no preselection, so the search starts plain.
            this.ucSuchPanel.VorauswahlSetzen(null);
            this.ucSuchPanel.SucheBeginnen();
            // Neu runs after the first search so the new row is added to an already filled list.
            // The kind and rate passed in are then written over the empty mask.
            this.Neu();
            // Only "M" selects output VAT. Every other value, null included, gives input tax.
            if (Schlüsselart == "M") {
                // Select moves focus to the kind box. When focus leaves it, cobSchlüsselart_Leave
                // runs for the new key, fills the free numbers and opens the accounts for the
                // kind.
                cobSchlüsselart.SelectedIndex = (int)SchlüsselArt.Mehrwertsteuer;
                cobSchlüsselart.Select();
                tbBezeichnung.Text = Sprachtools.Translate("Umsatzsteuer {0}%", Steuersatz);
                // The rate text is not parsed here. It is parsed in EingabenPrüfen and Speichern
                // when the key is saved.
                cobStSatz.Text = Steuersatz;
            }
            else {
                cobSchlüsselart.SelectedIndex = (int)SchlüsselArt.Vorsteuer;
                cobSchlüsselart.Select();
                tbBezeichnung.Text = Sprachtools.Translate("Vorsteuer {0}%", Steuersatz);
                cobStSatz.Text = Steuersatz;
            }
			// Tells the search panel this dialog was opened for a chart-of-accounts update.
			ucSuchPanel.skraktualisierung = true;
		}

		#region Felder

		/// <summary>
		/// The base class works on the current key through this property.
		/// </summary>
		protected override IDatensatz Datensatz => aktSteuerschlüssel;

		/// <summary>
		/// Null means no row is selected. UpdateButtons, Bearbeiten, Löschen and Verwerfen test for
		/// null, while FelderPrüfen, EingabenPrüfen, UpdateListView and Verwendungprüfen
		/// dereference it directly and so run only once a record exists.
		/// </summary>
		private Steuerschlüssel aktSteuerschlüssel;
        private FiBuParameter fibuParam;
        /// <summary>
        /// True only while this dialog adds a row to the list itself.
        /// </summary>
        private bool inserting = false;
        private bool sachkontenrahmenaktualisierung = false;

        /// <summary>
        /// Write-only: the kind goes straight to the search panel, and the dialog keeps no copy of
        /// it.
        /// </summary>
        public WindowsControlLibrary.Belege.SchlüsselArt Schlüsselart {
            set { ucSuchPanel.Schlüsselart = value; }
        }
		#endregion Felder

		#region Properties

		/// <summary>
		/// Exposes the current record to callers. It is null whenever no row is selected.
		/// </summary>
		public Steuerschlüssel Steuerschlüssel => aktSteuerschlüssel;

		#endregion Properties

		#region Methoden

		#region GUI-Methoden

		/// <summary>
		/// Keys of the null kind can never be edited.
		/// </summary>
		protected override void Bearbeiten() {
            // The call is also ignored while the edit button is disabled, so activating a row
            // during edit mode does nothing.
            if (!tsBearbeiten.Enabled || aktSteuerschlüssel == null || aktSteuerschlüssel.Schlüsselart == SchlüsselArt.NullSchlüssel)
                return;
            // The button is turned off before Editiermodus. Its UpdateButtons call keeps the
            // button off, because editiermodus is then true.
            tsBearbeiten.Enabled = false;
            Editiermodus(true);
            tbBezeichnung.Focus();
        }

        protected override void Drucken() {
        }

        /// <summary>
        /// Sets the editiermodus flag, toggles every control on the tab pages, then overrides
        /// protection for cobDatevSchlüssel, kind, number, rate and the six account pickers, and
        /// ends with UpdateButtons. The overrides come after SetEditable, so they win over what
        /// SetEditable set.
        /// </summary>
        protected override void Editiermodus(bool Editable) {
            editiermodus = Editable;
            // The DATEV key is never editable here, not even for new keys.
            cobDatevSchlüssel.Protected = true;
            foreach (TabPage TP in tcFormular.TabPages)
                SetEditable(TP, Editable);
            if (!Editable)
                ActiveListView.Focus();

            // Once saved, kind, number and rate are fixed, since the number determines the kind.
            if (this.aktSteuerschlüssel != null && !this.aktSteuerschlüssel.IsNew) {
                this.cobSchlüsselart.Protected = true;
                this.cobSchlNummer.Protected = true;
                this.cobStSatz.Protected = true;
            }

            if (Editable) {
                // In edit mode, input tax opens cost, discount and input tax. Every other kind
                // opens revenue, VAT, VAT NF and discount.
                if (aktSteuerschlüssel != null && aktSteuerschlüssel.Schlüsselart == SchlüsselArt.Vorsteuer) {
                    // Editable is true in this branch, so Protected = Editable locks a picker and
                    // Protected = !Editable opens it.
                    this.ucErlöskonto.Protected = Editable;
                    this.ucKostenKonto.Protected = !Editable;
                    this.ucMwStKonto.Protected = Editable;
                    this.ucMwStNFKonto.Protected = Editable;
                    this.ucSkontoKonto.Protected = !Editable;
                    this.ucVstKonto.Protected = !Editable;
                }
                else {
                    this.ucErlöskonto.Protected = !Editable;
                    this.ucKostenKonto.Protected = Editable;
                    this.ucMwStKonto.Protected = !Editable;
                    this.ucMwStNFKonto.Protected = !Editable;
                    this.ucSkontoKonto.Protected = !Editable;
                    this.ucVstKonto.Protected = Editable;
                }
            }
            else {
                // Outside edit mode all six account pickers are locked, whatever the kind.
                this.ucErlöskonto.Protected = true;
                this.ucKostenKonto.Protected = true;
                this.ucMwStKonto.Protected = true;
                this.ucMwStNFKonto.Protected = true;
                this.ucSkontoKonto.Protected = true;
                this.ucVstKonto.Protected = true;
            }
            // The buttons follow the editiermodus value just set.
            UpdateButtons();
        }

        /// <summary>
        /// Prüft Schlüsselnummer und Steuersatz auf ein gültiges Format
        /// </summary>
        private bool EingabenPrüfen() {

            // Both parses run even when the first one fails, so each valid value is written into
            // the record. A bad number shows a message, while a bad rate only moves focus to the
            // rate box.
            bool NummerBool = false;
            bool SteuersatzBool = false;



            try {
                aktSteuerschlüssel.StSchlNr = int.Parse(cobSchlNummer.Text);
                NummerBool = true;
            }
            catch (System.FormatException) {
                ZephirEvents.Notification(Sprachtools.Translate("Eingabe hat das falsche Format!"));
                cobSchlNummer.Focus();
                NummerBool = false;
            }


            // decimal.Parse follows the current culture's decimal and group separators.
            try {
                aktSteuerschlüssel.Steuersatz = decimal.Parse(cobStSatz.Text);
                SteuersatzBool = true;
            }
            catch (System.FormatException) {
                cobStSatz.Focus();
                SteuersatzBool = false;
            }


            // Saving goes ahead only when number and rate both parse.
            return (NummerBool && SteuersatzBool);
        }

        /// <summary>
        /// Returns true to allow saving. The checks run in this order: the default-key lock check,
        /// the lock short-circuit, then completeness and in-use checks for each kind. Each false
        /// result follows a message box or notification.
        /// </summary>
        public bool FelderPrüfen() {
            // A key named as the default purchase or sales key in the FiBu settings must not be
            // locked. This check runs before the lock short-circuit below.
            if (cbxSperre.Checked && DatensatzToolkit.IsValidID(aktSteuerschlüssel.ID)) {
                // Both defaults are compared, so locking either the default purchase key or the
                // default sales key is refused.
                if (aktSteuerschlüssel.ID == fibuParam.StSchlEinkaufID || aktSteuerschlüssel.ID == fibuParam.StSchlVerkaufID) {
                    MessageBox.Show(this, Sprachtools.Translate("Speichern nicht möglich, weil der Steuerschlüssel bereits in der FiBu-Einrchtung verwendet wird."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    cbxSperre.Focus();
                    return false;
                }
            }
            // A locked key skips every completeness and account check.
            if (cbxSperre.Checked)
                return true;
            // The kind is read from the record, not from the combo box. For a new key it was set
            // when focus left the kind box or the number box.
            if (aktSteuerschlüssel.Schlüsselart == SchlüsselArt.Mehrwertsteuer) {
                #region Sperr-Prüfung Mehrwertsteuer
                // With the chart-of-accounts flag set, missing accounts alone never block saving.
                // An empty number or rate still does.
                if (cobSchlNummer.Text.Equals("") || ((ucSkontoKonto.Konto == null || ucErlöskonto.Konto == null || ucMwStKonto.Konto == null || ucMwStNFKonto.Konto == null) && !sachkontenrahmenaktualisierung) || cobStSatz.Text.Equals("")) {
                    // Yes saves the key locked; No saves nothing and keeps the edit mode.
                    if (MessageBox.Show(this, Sprachtools.Translate("Speichern nicht möglich, da nicht alle relevanten Felder ausgefüllt sind.\n\nUm trotzdem zu speichen, muss der Steuerschlüssel gesperrt werden.\nSoll die Sperre aktiviert werden?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
                        // The lock is set on the record and on the checkbox. Speichern later
                        // copies cbxSperre.Checked back, so the checkbox state is what gets
                        // stored.
                        aktSteuerschlüssel.Sperre = true;
                        cbxSperre.Checked = true;
                        return true;
                    }
                    return false;
                }
                // New keys skip the in-use check, since nothing can reference them yet.
                if (!aktSteuerschlüssel.IsNew) {
                    // Only an account that was stored before and now differs counts as a change.
                    // Filling a previously empty account is allowed even when the key is in use.
                    if (((aktSteuerschlüssel.Erlöskonto != null && ucErlöskonto.KontoID != aktSteuerschlüssel.Erlöskonto.ID) || (aktSteuerschlüssel.SkontoKonto != null && ucSkontoKonto.KontoID != aktSteuerschlüssel.SkontoKonto.ID) || (aktSteuerschlüssel.MwStKonto != null && ucMwStKonto.KontoID != aktSteuerschlüssel.MwStKonto.ID) || (aktSteuerschlüssel.MwStNFKonto != null && ucMwStNFKonto.KontoID != aktSteuerschlüssel.MwStNFKonto.ID)) && Verwendungprüfen()) {
                        // Reached only if an account changed and Verwendungprüfen found uses.
                        // Because of the && order, the query runs only after a change is detected.
                        MessageBox.Show(this, Sprachtools.Translate("Speichern nicht möglich, da Konten sich geändert haben und der Steuerschlüssel bereits verwendet wird."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }
                #endregion
            }
            else if (aktSteuerschlüssel.Schlüsselart == SchlüsselArt.Vorsteuer) {
                #region Sperr-Prüfung Vorsteuer
                // Input tax needs discount, cost and input-tax accounts, and offers the same
                // Yes/No lock choice as the output-VAT branch.
                if (cobSchlNummer.Text.Equals("") || ((ucSkontoKonto.Konto == null || ucKostenKonto.Konto == null || ucVstKonto.Konto == null) && !sachkontenrahmenaktualisierung) || cobStSatz.Text.Equals("")) {
                    if (MessageBox.Show(this, Sprachtools.Translate("Speichern nicht möglich, da nicht alle relevanten Felder ausgefüllt sind.\n\nUm trotzdem zu speichen, muss der Steuerschlüssel gesperrt werden.\nSoll die Sperre aktiviert werden?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
                        aktSteuerschlüssel.Sperre = true;
                        cbxSperre.Checked = true;
                        return true;
                    }
                    return false;
                }
                if (!aktSteuerschlüssel.IsNew) {
                    // Unlike the output-VAT branch, this one also needs the picker to hold an
                    // account. Clearing an input-tax account therefore does not count as a change.
                    if (((aktSteuerschlüssel.Kostenkonto != null && ucKostenKonto.Konto != null && ucKostenKonto.KontoID != aktSteuerschlüssel.Kostenkonto.ID) || (aktSteuerschlüssel.SkontoKonto != null && ucSkontoKonto.Konto != null && ucSkontoKonto.KontoID != aktSteuerschlüssel.SkontoKonto.ID) || (aktSteuerschlüssel.VstKonto != null && ucVstKonto.Konto != null && ucVstKonto.KontoID != aktSteuerschlüssel.VstKonto.ID)) && Verwendungprüfen()) {
                        // The same refusal as for output VAT, reached only when a filled input-tax
                        // account was replaced by another one and the key is in use.
                        MessageBox.Show(this, Sprachtools.Translate("Speichern nicht möglich, da Konten sich geändert haben und der Steuerschlüssel bereits verwendet wird."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }
                #endregion
            }
            else {
                // Any kind other than output VAT or input tax ends here, including a record whose
                // kind was never set.
                ZephirEvents.Notification(Sprachtools.Translate("Speichern nicht möglich, es ist keine Schlüsselart ausgewählt!"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Puts the form into the no-selection state. The final Editiermodus call also runs
        /// UpdateButtons, which sees a null record and leaves only New enabled.
        /// </summary>
        private void KeinStSchlüsselAusgewählt() {
            // pageflag keeps the current mask contents. The record reference and kind are cleared
            // either way.
            if (!pageflag)
                this.LeereMaskeLaden(tcFormular);
            cobSchlüsselart.SelectedIndex = -1;
            aktSteuerschlüssel = null;
            Editiermodus(false);
        }

        protected override void Kopieren() {
            // Speicherabfrage must succeed first, so pending edits of the original are settled
            // before the record is replaced.
            if (!tsKopieren.Enabled || !Speicherabfrage())
                return;
            try {
                // The copy starts as a new record built from the current one. The list row is
                // added with inserting set, so selecting it does not reload the original.
                aktSteuerschlüssel = new Steuerschlüssel(aktSteuerschlüssel);
                var tagItem = new ListViewItem();
                tagItem.Tag = aktSteuerschlüssel.ID;
                inserting = true;
                ucSuchPanel.SteuerschlüsselListView.Items.Add(tagItem);
                tagItem.Focused = true;
                tagItem.Selected = true;
                Editiermodus(true);
                inserting = false;
                // UpdateListView writes the copy's values into the new row and re-sorts, and
                // MaskenLaden then shows the copy in the mask.
                UpdateListView();
                MaskenLaden();
                // Free numbers are appended to whatever is already in the number list.
                foreach (int inrNummer in aktSteuerschlüssel.FreieNummernSuchen())
                    cobSchlNummer.Items.Add(inrNummer);
                // Save and Discard are switched on directly, because IsNew and Modified are set
                // only a few lines later.
                tsSpeichern.Enabled = true;
                tsVerwerfen.Enabled = true;
                // IsNew is set after MaskenLaden and the free-number fill, so the copy counts as
                // unsaved and can be discarded.
                aktSteuerschlüssel.IsNew = true;
                aktSteuerschlüssel.Modified = true;
                tbBezeichnung.Focus();
            }
            catch (ApplicationException appexp) {
                // A failure here leaves the record already replaced by the copy.
                ZephirEvents.Notification(appexp);
            }
        }

        protected override void Löschen() {
            if (!tsLöschen.Enabled || aktSteuerschlüssel == null)
                return;
            // The confirmation defaults to No (Button2), so pressing Enter does not delete.
            if (MessageBox.Show(this, Sprachtools.Translate("Möchten Sie diesen Steuerschlüssel wirklich löschen?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
                try {
                    aktSteuerschlüssel.Delete();
                    // The row is removed only after Delete succeeds. An ApplicationException
                    // leaves it in place.
                    ucSuchPanel.SteuerschlüsselListView.DeleteItem(aktSteuerschlüssel.ID);
                    UpdateButtons();
                }
                catch (ApplicationException anExc) {
                    ZephirEvents.Notification(anExc);
                }
            }
        }

        /// <summary>
        /// Copies the record into the controls. With no record it only toggles isLoading.
        /// </summary>
        protected override void MaskenLaden() {
            // isLoading stops cobStSatz_Leave from validating while values are written into the
            // controls.
            isLoading = true;
            if (aktSteuerschlüssel != null) {
                // A record of the null kind shows an empty mask with no kind selected.
                if (aktSteuerschlüssel.Schlüsselart != SchlüsselArt.NullSchlüssel) {
                    cobSchlüsselart.SelectedIndex = (int)aktSteuerschlüssel.Schlüsselart;
                    // Descriptions are stored either as RTF or as plain text, and both load here.
                    if (Converter.IsRichText(aktSteuerschlüssel.Beschreibung)) {
                        rtbBeschreibung.Rtf = aktSteuerschlüssel.Beschreibung;
                    }
                    else {
                        rtbBeschreibung.Text = aktSteuerschlüssel.Beschreibung;
                    }
                    tbBezeichnung.Text = aktSteuerschlüssel.Bezeichnung;
                    cobSchlNummer.Text = aktSteuerschlüssel.StSchlNr.ToString();
                    // The rate is shown with decimal's default ToString in the current culture,
                    // the form EingabenPrüfen parses back.
                    cobStSatz.Text = aktSteuerschlüssel.Steuersatz.ToString();
                    // cobDatevSchlüssel is positioned by database key, not by its text.
                    cobDatevSchlüssel.SetSelectedValueDBKey(aktSteuerschlüssel.DatevID);

                    ucErlöskonto.Konto = aktSteuerschlüssel.Erlöskonto;
                    ucKostenKonto.Konto = aktSteuerschlüssel.Kostenkonto;
                    ucMwStKonto.Konto = aktSteuerschlüssel.MwStKonto;
                    ucMwStNFKonto.Konto = aktSteuerschlüssel.MwStNFKonto;
                    ucSkontoKonto.Konto = aktSteuerschlüssel.SkontoKonto;
                    ucVstKonto.Konto = aktSteuerschlüssel.VstKonto;
                    // Both cost pickers use the Kostenstelle property, and the Typ set in the
                    // constructor tells them apart.
                    ucKst.Kostenstelle = aktSteuerschlüssel.Kostenstelle;
                    ucKtr.Kostenstelle = aktSteuerschlüssel.Kostenträger;

                    cbxSperre.Checked = aktSteuerschlüssel.Sperre;
                }
                else {
                    this.LeereMaskeLaden(tcFormular);
                    cobSchlüsselart.SelectedIndex = -1;
                }
            }
            isLoading = false;
        }

        /// <summary>
        /// Creates an unsaved record, adds a placeholder row for it, opens edit mode and blanks the
        /// mask. Speicherabfrage first settles any pending edits.
        /// </summary>
        protected override void Neu() {
            if (!Speicherabfrage())
                return;
            try {
                aktSteuerschlüssel = new Steuerschlüssel(user);
                aktSteuerschlüssel.IsNew = true;
                inserting = true;
                // inserting stops SelectedIndexChanged from loading a record for the placeholder
                // row.
                ucSuchPanel.SteuerschlüsselListView.InsertNewItem(aktSteuerschlüssel.ID);
                inserting = false;
                // IsNew is already true here, so Editiermodus leaves kind, number and rate open
                // for the new key.
                Editiermodus(true);
                this.LeereMaskeLaden(tcFormular);
                cobSchlüsselart.SelectedIndex = -1;
                // New keys start with DATEV key and rate shown as "0".
                cobDatevSchlüssel.Text = "0";
                cobStSatz.Text = "0";
                aktSteuerschlüssel.Modified = true;
                cobSchlüsselart.Focus();
            }
            catch (Exception anExc) {
                // Unlike the other commands, this catch takes any exception type.
                ZephirEvents.Notification(anExc);
            }
        }

        protected override void Schnelldrucken() {
        }

        /// <summary>
        /// Returns true only after Save succeeded. A disabled Save button or a failed control
        /// validation on tabPage1 returns false at once.
        /// </summary>
        protected override bool Speichern() {
            if (!tsSpeichern.Enabled || !ValidateAllControls(tabPage1))
                return false;
            // FelderPrüfen runs first because it may switch the lock on. EingabenPrüfen then
            // writes number and rate into the record before the remaining fields are copied.
            if (FelderPrüfen() && EingabenPrüfen()) {
                try {
                    // The kind comes from the combo index through GetByID, the reverse of the cast
                    // in MaskenLaden.
                    aktSteuerschlüssel.Schlüsselart = SchlüsselArt.GetByID(cobSchlüsselart.SelectedIndex);
                    aktSteuerschlüssel.StSchlNr = int.Parse(cobSchlNummer.Text);
                    // The record takes cobDatevSchlüssel's database key rather than its text.
                    aktSteuerschlüssel.DatevID = cobDatevSchlüssel.GetSelectedValueDBKey();

                    aktSteuerschlüssel.Bezeichnung = tbBezeichnung.Text;
                    // An empty description is stored as "" rather than as an RTF shell.
                    // MaskenLaden loads RTF or plain text depending on what it finds.
                    if (string.IsNullOrEmpty(rtbBeschreibung.Text)) {
                        aktSteuerschlüssel.Beschreibung = "";
                    }
                    else {
                        aktSteuerschlüssel.Beschreibung = rtbBeschreibung.Rtf;
                    }
                    aktSteuerschlüssel.Steuersatz = decimal.Parse(cobStSatz.Text);
                    aktSteuerschlüssel.Erlöskonto = ucErlöskonto.Konto;
                    aktSteuerschlüssel.Kostenkonto = ucKostenKonto.Konto;
                    aktSteuerschlüssel.MwStKonto = ucMwStKonto.Konto;
                    aktSteuerschlüssel.MwStNFKonto = ucMwStNFKonto.Konto;
                    aktSteuerschlüssel.SkontoKonto = ucSkontoKonto.Konto;
                    aktSteuerschlüssel.VstKonto = ucVstKonto.Konto;
                    aktSteuerschlüssel.Kostenstelle = ucKst.Kostenstelle;
                    aktSteuerschlüssel.Kostenträger = ucKtr.Kostenstelle;
                    // The lock comes from the checkbox, which FelderPrüfen may have just ticked.
                    aktSteuerschlüssel.Sperre = cbxSperre.Checked;
                    // KontoNummerCheck returning true is treated as duplicate account numbers. The
                    // key saves when that check is false, or at any time while the
                    // chart-of-accounts flag is set.
                    if (sachkontenrahmenaktualisierung || !aktSteuerschlüssel.KontoNummerCheck()) {
                        aktSteuerschlüssel.Save();
                        UpdateListView();
                        // IsNew and Modified are reset only after Save and the list refresh, so
                        // UpdateButtons sees the saved state.
                        aktSteuerschlüssel.IsNew = false;
                        aktSteuerschlüssel.Modified = false;
                        UpdateButtons();
                        return true;
                    }
                    else {
                        if (!sachkontenrahmenaktualisierung) {
                            // Equal account numbers stop saving and move focus to the VAT account
                            // picker.
                            ZephirEvents.Notification(Sprachtools.Translate("Die Kontonummern dürfen nicht gleich sein"));
                            ucMwStKonto.Focus();
                            return false;
                        }
                        aktSteuerschlüssel.Save();
                        UpdateListView();
                        aktSteuerschlüssel.IsNew = false;
                        aktSteuerschlüssel.Modified = false;
                        UpdateButtons();
                        return true;
                    }
                }
                catch (ApplicationException appexp) {
                    // When Save throws an ApplicationException, IsNew and Modified stay unchanged,
                    // so the key can be saved again or discarded.
                    ZephirEvents.Notification(appexp);
                    return false;
                }
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// With a record, Edit is on outside edit mode, and Save and Discard follow Modified or
        /// IsNew. tsNeu is set only in the no-record branch and otherwise keeps its state.
        /// </summary>
        protected override void UpdateButtons() {
            if (aktSteuerschlüssel != null) {
                tsBearbeiten.Enabled = !editiermodus;
                // New keys cannot be deleted or copied until saved.
                tsLöschen.Enabled = !aktSteuerschlüssel.IsNew;
                tsVerwerfen.Enabled = (aktSteuerschlüssel.Modified || aktSteuerschlüssel.IsNew);
                tsSpeichern.Enabled = (aktSteuerschlüssel.Modified || aktSteuerschlüssel.IsNew);
                tsKopieren.Enabled = !aktSteuerschlüssel.IsNew;
            }
            else {
                tsNeu.Enabled = true;
                tsBearbeiten.Enabled = false;
                tsLöschen.Enabled = false;
                tsVerwerfen.Enabled = false;
                tsSpeichern.Enabled = false;
                tsKopieren.Enabled = false;
            }
        }

        /// <summary>
        /// Finds the row whose Tag holds the record's ID. If no row matches, nothing changes.
        /// </summary>
        public void UpdateListView() {
            var tagItem = ucSuchPanel.SteuerschlüsselListView.FindByTag(aktSteuerschlüssel.ID);
            if (tagItem != null) {
                // Pads the row so the fixed indices below, up to 9 (the lock mark, which has no
                // column in this list), exist even for a freshly inserted row.
                while (tagItem.SubItems.Count < 10)
                    tagItem.SubItems.Add("");
                // When locked or in chart-of-accounts mode with all accounts present, the row
                // keeps its previous colour and tooltip.
                if (aktSteuerschlüssel.Sperre || sachkontenrahmenaktualisierung) {
                    // With the chart-of-accounts flag set, an input-tax key lacking its discount
                    // account turns red. A locked key turns red in either mode.
                    if (aktSteuerschlüssel.Sperre || (aktSteuerschlüssel.Schlüsselart == SchlüsselArt.Mehrwertsteuer && ((ucSkontoKonto.Konto == null || ucErlöskonto.Konto == null) || ucMwStKonto.Konto == null || ucMwStNFKonto.Konto == null)) || (aktSteuerschlüssel.Schlüsselart == SchlüsselArt.Vorsteuer && ((ucSkontoKonto.Konto == null || ucKostenKonto.Konto == null) || ucVstKonto.Konto == null))) {
                        tagItem.BackColor = System.Drawing.Color.Red;
                        tagItem.ToolTipText = Sprachtools.Translate("Bitte fügen sie die fehlenden Sachkonten hinzu.");
                    }
                }
                else {
                    tagItem.BackColor = System.Drawing.SystemColors.Window;
                    tagItem.ToolTipText = "";
                }

                // Column layout: 0 number, 1 name, 2 rate, 3 revenue, 4 cost, 5 VAT, 6 input tax,
                // 7 discount, 8 VAT NF, 9 lock mark. Columns of the other kind are left untouched.
                tagItem.SubItems[0].Text = aktSteuerschlüssel.StSchlNr.ToString();
                tagItem.SubItems[1].Text = aktSteuerschlüssel.Bezeichnung;
                tagItem.SubItems[2].Text = aktSteuerschlüssel.Steuersatz.ToString();
                if (aktSteuerschlüssel.Schlüsselart == SchlüsselArt.Mehrwertsteuer) {
                    tagItem.SubItems[3].Text = aktSteuerschlüssel.Erlöskonto == null ? "" : aktSteuerschlüssel.Erlöskonto.KontoNr.ToString();
                    tagItem.SubItems[5].Text = aktSteuerschlüssel.MwStKonto == null ? "" : aktSteuerschlüssel.MwStKonto.KontoNr.ToString();
                    tagItem.SubItems[8].Text = aktSteuerschlüssel.MwStNFKonto == null ? "" : aktSteuerschlüssel.MwStNFKonto.KontoNr.ToString();
                }
                else if (aktSteuerschlüssel.Schlüsselart == SchlüsselArt.Vorsteuer) {
                    tagItem.SubItems[4].Text = aktSteuerschlüssel.Kostenkonto == null ? "" : aktSteuerschlüssel.Kostenkonto.KontoNr.ToString();
                    tagItem.SubItems[6].Text = aktSteuerschlüssel.VstKonto == null ? "" : aktSteuerschlüssel.VstKonto.KontoNr.ToString();
                }
                // The discount account column is written for every kind.
                tagItem.SubItems[7].Text = aktSteuerschlüssel.SkontoKonto == null ? "" : aktSteuerschlüssel.SkontoKonto.KontoNr.ToString();
                // the re-sort selects the row anew: no change of record for the list's handler
                inserting = true;
                ucSuchPanel.SteuerschlüsselListView.SortBy(0, true);
                inserting = false;
                // tagItem still refers to the same row object after the sort, so the lock mark
                // lands on the right row.
                tagItem.SubItems[9].Text = aktSteuerschlüssel.Sperre ? "●" : "";
            }
        }

        /// <summary>
        /// Called from FelderPrüfen only for saved keys after an account change is found. The query
        /// is built by appending the integer ID.
        /// </summary>
        public bool Verwendungprüfen() {
            // The key counts as used if any order article position references it without its own
            // cost account. Any count above zero is enough.
            IList Anzahl = dbConn.getSingleColumn_Int32("SELECT COUNT(*) FROM bestellungartikelpositionen WHERE steuerschluesselid = " + this.aktSteuerschlüssel.ID + " AND kostenkontoid IS NULL");
            // Only the first value counts. A null or empty result is treated as unused.
            if (Anzahl != null && Anzahl.Count > 0 && Convert.ToInt32(Anzahl[0]) > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Ignored when Discard is disabled, which UpdateButtons does unless the record is new or
        /// modified.
        /// </summary>
        protected override void Verwerfen() {
            if (!tsVerwerfen.Enabled || aktSteuerschlüssel == null)
                return;
            // Reject restores the stored values, which the mask shows again. A key that was never
            // saved is removed from the list instead.
            aktSteuerschlüssel.Reject();
            if (aktSteuerschlüssel.IsNew) {
                // the edit is left first: the row the list selects next is loaded without asking to save
                BearbeitenVerlassen(true);
                ucSuchPanel.SteuerschlüsselListView.DeleteItem(aktSteuerschlüssel.ID);
            }
            else
                MaskenLaden();
        }

        /// <summary>
        /// Only for new keys. The kind is derived from the number and must match the chosen kind.
        /// For example, 520 gives output VAT, so choosing input tax is rejected. Per the messages,
        /// input tax goes up to 499, output VAT starts at 500, and nothing above 1000 is valid.
        /// </summary>
        private void cobSchlNummer_Leave(object sender, System.EventArgs e) {
            if (aktSteuerschlüssel != null && aktSteuerschlüssel.IsNew) {
                try {
                    // An empty number keeps focus in the box and skips every check.
                    if (cobSchlNummer.Text == "") {
                        cobSchlNummer.Focus();
                        return;
                    }
                    // The number now decides the record's kind through SchlüsselCheck, replacing
                    // the kind chosen before. For example, entering 120 with the box on output VAT
                    // yields input tax, and the "bis 499" message appears.
                    aktSteuerschlüssel.StSchlNr = int.Parse(cobSchlNummer.Text);
                    aktSteuerschlüssel.Schlüsselart = aktSteuerschlüssel.SchlüsselCheck();
                    if ((int)aktSteuerschlüssel.Schlüsselart != cobSchlüsselart.SelectedIndex) {
                        if (aktSteuerschlüssel.Schlüsselart == SchlüsselArt.Vorsteuer)
                            ZephirEvents.Notification(Sprachtools.Translate("Keine gültige Schlüsselnummer - Bereich bis 499"));
                        else if (aktSteuerschlüssel.Schlüsselart == SchlüsselArt.Mehrwertsteuer)
                            ZephirEvents.Notification(Sprachtools.Translate("Keine gültige Schlüsselnummer - Bereich ab 500"));
                        else
                            ZephirEvents.Notification(Sprachtools.Translate("Nur Nummern bis 1000 gültig"));
                        cobSchlüsselart.Focus();
                        // Unlocks the kind box so the user can correct the kind instead of the
                        // number.
                        cobSchlüsselart.Protected = false;
                    }
                    else if (aktSteuerschlüssel.Vorhanden) {
                        MessageBox.Show(this, Sprachtools.Translate("Diese Schlüsselnummer {0} ist bereits vorhanden!", aktSteuerschlüssel.StSchlNr));
                        cobSchlNummer.Focus();
                    }
                }
                catch (System.FormatException) {
                    ZephirEvents.Notification(Sprachtools.Translate("Eingabefehler - Falsches Format!"));
                    cobSchlNummer.Focus();
                }
                catch (Exception anExc) {
                    // Any other failure is reported, and focus goes back to the number box.
                    ZephirEvents.Notification(anExc);
                    cobSchlNummer.Focus();
                }
            }
        }

        /// <summary>
        /// Acts only for new keys. A saved key's kind box is protected in Editiermodus.
        /// </summary>
        private void cobSchlüsselart_Leave(object sender, System.EventArgs e) {
            if (aktSteuerschlüssel != null && aktSteuerschlüssel.IsNew) {
                // Index 0 is treated like no selection, the same as -1. Indices line up with the
                // SchlüsselArt values, as MaskenLaden casts the kind to the index.
                if (cobSchlüsselart.SelectedIndex > 0) {
                    aktSteuerschlüssel.Schlüsselart = SchlüsselArt.GetByID(cobSchlüsselart.SelectedIndex);
                    // The number list holds only free numbers for the chosen kind, and the first
                    // one is preselected.
                    cobSchlNummer.Items.Clear();
                    foreach (int inrNummer in aktSteuerschlüssel.FreieNummernSuchen())
                        cobSchlNummer.Items.Add(inrNummer);
                    // Preselects the first free number for the kind.
                    cobSchlNummer.SelectedIndex = 0;
                    // Mirrors the account locking in Editiermodus: output VAT opens revenue, VAT,
                    // VAT NF and discount; input tax opens cost, input tax and discount.
                    if (aktSteuerschlüssel.Schlüsselart == SchlüsselArt.Mehrwertsteuer) {
                        ucErlöskonto.Protected = false;
                        ucKostenKonto.Protected = true;
                        ucMwStKonto.Protected = false;
                        ucMwStNFKonto.Protected = false;
                        ucSkontoKonto.Protected = false;
                        ucVstKonto.Protected = true;
                    }
                    else {
                        ucErlöskonto.Protected = true;
                        ucKostenKonto.Protected = false;
                        ucMwStKonto.Protected = true;
                        ucMwStNFKonto.Protected = true;
                        ucSkontoKonto.Protected = false;
                        ucVstKonto.Protected = false;
                    }
                }
                else {
                    // Without a usable kind, focus returns to the kind box.
                    cobSchlüsselart.Focus();
                }
            }
        }

		private void cobStSatz_Leave(object sender, EventArgs e) {
			// Runs only while loading is off and a row is being inserted.
			if (isLoading || !inserting)
				return;
			decimal ueber100 = 100;
			try {
				cobStSatz.Invalid();
				// Rates of 100 or more are rejected: 19 passes, 100 does not.
				if (decimal.Parse(cobStSatz.Text.ToString()) >= ueber100) {
					ZephirEvents.Notification(Sprachtools.Translate("Ungültiger Steuersatz"));
					cobStSatz.Focus();
				}
			}
			catch (FormatException) {
				ZephirEvents.Notification(Sprachtools.Translate("Ungültiger Steuersatz bzw. ungültiges Format!"));
				cobStSatz.Focus();
			}
		}

		#endregion GUI-Methoden

		#region Event-Handler

		/// <summary>
		/// Activation only requests editing. Bearbeiten's own guards decide whether anything
		/// happens.
		/// </summary>
		private void SteuerschlüsselListView_ItemActivate(object sender, EventArgs e) {
			Bearbeiten();
		}

		private void SteuerschlüsselListView_SelectedIndexChanged(object sender, EventArgs e) {
			// inserting suppresses reloading while Neu or Kopieren add their own row. If
			// Speicherabfrage returns false, the current record and selection stay as they are.
			if (inserting || !Speicherabfrage())
				return;
			if (ucSuchPanel.SteuerschlüsselListView.SelectedItems.Count != 0) {
				// pageflag keeps edit mode across a selection change.
				if (!pageflag)
					Editiermodus(false);
				// The row Tag holds the key ID as a boxed int. The record is loaded fresh from it
				// rather than reused.
				var Schlüssel = (int)ucSuchPanel.SteuerschlüsselListView.Items[ucSuchPanel.SteuerschlüsselListView.SelectedIndices[0]].Tag;
				aktSteuerschlüssel = new Steuerschlüssel(user, Schlüssel);
				MaskenLaden();
			}
			else {
				// An empty selection clears the record and the mask.
				KeinStSchlüsselAusgewählt();
			}
			// Runs for both outcomes, so the buttons match the new record or its absence.
			UpdateButtons();
		}

		#endregion Event-Handler

		#endregion Methoden

		#region Designer

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSchlüsselart;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private System.Windows.Forms.ImageList imageList1;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSchlNummer;
		/// <summary>
		/// Both editable boxes are filled from database tables by SetContent in the constructors.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobDatevSchlüssel;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobStSatz;
		private SteuerschlüsselSuchPanel ucSuchPanel;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		/// <summary>
		/// Six account pickers. Which of them are open depends on the kind, as set in Editiermodus
		/// and cobSchlüsselart_Leave.
		/// </summary>
		private FiBuModul.Sachkonto.SachKontoPicker ucErlöskonto;
		private FiBuModul.Sachkonto.SachKontoPicker ucMwStKonto;
		private FiBuModul.Sachkonto.SachKontoPicker ucMwStNFKonto;
		private FiBuModul.Sachkonto.SachKontoPicker ucVstKonto;
		private FiBuModul.Sachkonto.SachKontoPicker ucKostenKonto;
		private FiBuModul.Sachkonto.SachKontoPicker ucSkontoKonto;
		private FiBuModul.Kostenstelle.KostenstellePicker ucKst;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private FiBuModul.Kostenstelle.KostenstellePicker ucKtr;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbxSperre;
		private System.Windows.Forms.GroupBox groupBox5;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox rtbBeschreibung;

		/// <summary>
		/// Disposing the components container releases imageList1 and the errorProvider, which were
		/// created with it, before the base form is disposed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the detail tab with the kind box, the key data group, the output-VAT and
		/// input-tax account groups and the description box, places the search panel beside the
		/// base form's detail panel, and attaches the Leave handlers of the number, rate and kind
		/// boxes.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SteuerschlüsselDialog));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.rtbBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.ucSkontoKonto = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucKostenKonto = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucVstKonto = new FiBuModul.Sachkonto.SachKontoPicker();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.ucMwStNFKonto = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucMwStKonto = new FiBuModul.Sachkonto.SachKontoPicker();
			this.ucErlöskonto = new FiBuModul.Sachkonto.SachKontoPicker();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cbxSperre = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucKtr = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucKst = new FiBuModul.Kostenstelle.KostenstellePicker();
			this.cobStSatz = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.cobDatevSchlüssel = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.cobSchlNummer = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.cobSchlüsselart = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.ucSuchPanel = new SteuerschlüsselSuchPanel();
			this.panelDetails.SuspendLayout();
			this.splitterDetails.SuspendLayout();
			this.buttonpanel.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tcFormular.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// panelDetails
			// 
			this.panelDetails.Controls.Add(this.tcFormular);
			this.panelDetails.Location = new System.Drawing.Point(416, 45);
			this.panelDetails.Size = new System.Drawing.Size(439, 580);
			// 
			// splitterDetails
			// 
			this.splitterDetails.Location = new System.Drawing.Point(395, 45);
			this.splitterDetails.MinExtra = 395;
			this.splitterDetails.MinSize = 439;
			this.splitterDetails.Size = new System.Drawing.Size(21, 580);
			// 
			// buttonD
			// 
			this.buttonD.Location = new System.Drawing.Point(0, 1517);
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
			// buttonpanel
			// 
			this.buttonpanel.Location = new System.Drawing.Point(0, 625);
			this.buttonpanel.Size = new System.Drawing.Size(855, 37);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "");
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Erlöskonto";
			this.columnHeader1.Width = 72;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "MwSt.Konto";
			this.columnHeader2.Width = 72;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "MwSt NF Konto";
			this.columnHeader3.Width = 72;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox5);
			this.tabPage1.Controls.Add(this.groupBox4);
			this.tabPage1.Controls.Add(this.groupBox3);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(431, 554);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Steuerschlüssel MwSt";
			// 
			// groupBox5
			// 
			this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox5.Controls.Add(this.rtbBeschreibung);
			this.groupBox5.Location = new System.Drawing.Point(4, 384);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(424, 242);
			this.groupBox5.TabIndex = 4;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Beschreibung";
			// 
			// rtbBeschreibung
			// 
			this.rtbBeschreibung.AcceptsTab = true;
			this.rtbBeschreibung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbBeschreibung.HideSelection = false;
			this.rtbBeschreibung.IsBeschreibung = true;
			this.rtbBeschreibung.Location = new System.Drawing.Point(3, 17);
			this.rtbBeschreibung.MaxLength = 65000;
			this.rtbBeschreibung.Name = "rtbBeschreibung";
			this.rtbBeschreibung.Protected = false;
			this.rtbBeschreibung.Size = new System.Drawing.Size(418, 222);
			this.rtbBeschreibung.TabIndex = 1;
			this.rtbBeschreibung.TabStop = false;
			this.rtbBeschreibung.Text = "";
			// 
			// groupBox4
			// 
			this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox4.Controls.Add(this.ucSkontoKonto);
			this.groupBox4.Controls.Add(this.ucKostenKonto);
			this.groupBox4.Controls.Add(this.ucVstKonto);
			this.groupBox4.Controls.Add(this.label5);
			this.groupBox4.Controls.Add(this.label3);
			this.groupBox4.Controls.Add(this.label6);
			this.groupBox4.Location = new System.Drawing.Point(225, 280);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(206, 106);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			// 
			// ucSkontoKonto
			// 
			this.ucSkontoKonto.BezeichnungVisible = false;
			this.ucSkontoKonto.Location = new System.Drawing.Point(124, 77);
			this.ucSkontoKonto.Name = "ucSkontoKonto";
			this.ucSkontoKonto.Size = new System.Drawing.Size(72, 21);
			this.ucSkontoKonto.TabIndex = 2;
			this.ucSkontoKonto.TextBoxVisible = false;
			// 
			// ucKostenKonto
			// 
			this.ucKostenKonto.BezeichnungVisible = false;
			this.ucKostenKonto.Location = new System.Drawing.Point(124, 13);
			this.ucKostenKonto.Name = "ucKostenKonto";
			this.ucKostenKonto.Size = new System.Drawing.Size(72, 21);
			this.ucKostenKonto.TabIndex = 0;
			this.ucKostenKonto.TextBoxVisible = false;
			// 
			// ucVstKonto
			// 
			this.ucVstKonto.BezeichnungVisible = false;
			this.ucVstKonto.Location = new System.Drawing.Point(124, 45);
			this.ucVstKonto.Name = "ucVstKonto";
			this.ucVstKonto.Size = new System.Drawing.Size(72, 21);
			this.ucVstKonto.TabIndex = 1;
			this.ucVstKonto.TextBoxVisible = false;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 45);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(102, 21);
			this.label5.TabIndex = 4;
			this.label5.Text = "Vorsteuer";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 13);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(102, 21);
			this.label3.TabIndex = 3;
			this.label3.Text = "Kostenkonto";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 77);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(102, 21);
			this.label6.TabIndex = 5;
			this.label6.Text = "Skontokonto";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.ucMwStNFKonto);
			this.groupBox3.Controls.Add(this.ucMwStKonto);
			this.groupBox3.Controls.Add(this.ucErlöskonto);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Location = new System.Drawing.Point(0, 280);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(220, 106);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			// 
			// ucMwStNFKonto
			// 
			this.ucMwStNFKonto.BezeichnungVisible = false;
			this.ucMwStNFKonto.Location = new System.Drawing.Point(134, 77);
			this.ucMwStNFKonto.Name = "ucMwStNFKonto";
			this.ucMwStNFKonto.Size = new System.Drawing.Size(72, 21);
			this.ucMwStNFKonto.TabIndex = 2;
			this.ucMwStNFKonto.TextBoxVisible = false;
			// 
			// ucMwStKonto
			// 
			this.ucMwStKonto.BezeichnungVisible = false;
			this.ucMwStKonto.Location = new System.Drawing.Point(134, 45);
			this.ucMwStKonto.Name = "ucMwStKonto";
			this.ucMwStKonto.Size = new System.Drawing.Size(72, 21);
			this.ucMwStKonto.TabIndex = 1;
			this.ucMwStKonto.TextBoxVisible = false;
			// 
			// ucErlöskonto
			// 
			this.ucErlöskonto.BezeichnungVisible = false;
			this.ucErlöskonto.Location = new System.Drawing.Point(134, 13);
			this.ucErlöskonto.Name = "ucErlöskonto";
			this.ucErlöskonto.Size = new System.Drawing.Size(72, 21);
			this.ucErlöskonto.TabIndex = 0;
			this.ucErlöskonto.TextBoxVisible = false;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(10, 45);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(136, 21);
			this.label8.TabIndex = 4;
			this.label8.Text = "MwSt. Konto";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(10, 13);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(136, 21);
			this.label9.TabIndex = 3;
			this.label9.Text = "Erlöskonto";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(10, 77);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(136, 21);
			this.label7.TabIndex = 5;
			this.label7.Text = "MwSt. NF";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.cbxSperre);
			this.groupBox1.Controls.Add(this.label12);
			this.groupBox1.Controls.Add(this.ucKtr);
			this.groupBox1.Controls.Add(this.label10);
			this.groupBox1.Controls.Add(this.ucKst);
			this.groupBox1.Controls.Add(this.cobStSatz);
			this.groupBox1.Controls.Add(this.cobDatevSchlüssel);
			this.groupBox1.Controls.Add(this.cobSchlNummer);
			this.groupBox1.Controls.Add(this.label11);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbBezeichnung);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Location = new System.Drawing.Point(0, 69);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(431, 211);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			// 
			// cbxSperre
			// 
			this.cbxSperre.Location = new System.Drawing.Point(271, 88);
			this.cbxSperre.Name = "cbxSperre";
			this.cbxSperre.Size = new System.Drawing.Size(152, 19);
			this.cbxSperre.TabIndex = 13;
			this.cbxSperre.Text = "Gesperrt";
			this.cbxSperre.UseVisualStyleBackColor = true;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(10, 184);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(136, 21);
			this.label12.TabIndex = 12;
			this.label12.Text = "Kostenträger";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucKtr
			// 
			this.ucKtr.KSTNummer = "";
			this.ucKtr.KSTValidieren = true;
			this.ucKtr.Location = new System.Drawing.Point(152, 184);
			this.ucKtr.Name = "ucKtr";
			this.ucKtr.Size = new System.Drawing.Size(271, 21);
			this.ucKtr.TabIndex = 11;
			this.ucKtr.TextBoxVisible = true;
			this.ucKtr.Typ = null;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(10, 152);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(136, 21);
			this.label10.TabIndex = 10;
			this.label10.Text = "Kostenstelle";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucKst
			// 
			this.ucKst.KSTNummer = "";
			this.ucKst.KSTValidieren = true;
			this.ucKst.Location = new System.Drawing.Point(152, 152);
			this.ucKst.Name = "ucKst";
			this.ucKst.Size = new System.Drawing.Size(271, 21);
			this.ucKst.TabIndex = 9;
			this.ucKst.TextBoxVisible = true;
			this.ucKst.Typ = null;
			// 
			// cobStSatz
			// 
			this.cobStSatz.BackColor = System.Drawing.SystemColors.Window;
			this.cobStSatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobStSatz.IsReadOnly = false;
			this.cobStSatz.Location = new System.Drawing.Point(152, 86);
			this.cobStSatz.MaxLength = 5;
			this.cobStSatz.Name = "cobStSatz";
			this.cobStSatz.SelectedID = 0;
			this.cobStSatz.Size = new System.Drawing.Size(96, 23);
			this.cobStSatz.Sorted = true;
			this.cobStSatz.TabIndex = 2;
			this.cobStSatz.Leave += new System.EventHandler(this.cobStSatz_Leave);
			// 
			// cobDatevSchlüssel
			// 
			this.cobDatevSchlüssel.BackColor = System.Drawing.SystemColors.Window;
			this.cobDatevSchlüssel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobDatevSchlüssel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobDatevSchlüssel.FragenObHinzufügen = false;
			this.cobDatevSchlüssel.IsReadOnly = false;
			this.cobDatevSchlüssel.Location = new System.Drawing.Point(152, 121);
			this.cobDatevSchlüssel.Name = "cobDatevSchlüssel";
			this.cobDatevSchlüssel.SelectedID = 0;
			this.cobDatevSchlüssel.Size = new System.Drawing.Size(96, 23);
			this.cobDatevSchlüssel.Sorted = true;
			this.cobDatevSchlüssel.TabIndex = 3;
			// 
			// cobSchlNummer
			// 
			this.cobSchlNummer.BackColor = System.Drawing.SystemColors.Window;
			this.cobSchlNummer.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobSchlNummer.Location = new System.Drawing.Point(152, 17);
			this.cobSchlNummer.Name = "cobSchlNummer";
			this.cobSchlNummer.SelectedID = 0;
			this.cobSchlNummer.Size = new System.Drawing.Size(96, 23);
			this.cobSchlNummer.TabIndex = 0;
			this.cobSchlNummer.Leave += new System.EventHandler(this.cobSchlNummer_Leave);
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(10, 121);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(136, 23);
			this.label11.TabIndex = 8;
			this.label11.Text = "Datevschlüssel";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 17);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Schlüsselnummer";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 52);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(136, 21);
			this.label1.TabIndex = 6;
			this.label1.Text = "Bezeichnung";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(152, 52);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size(271, 21);
			this.tbBezeichnung.TabIndex = 1;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(10, 86);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(136, 23);
			this.label4.TabIndex = 7;
			this.label4.Text = "Steuersatz";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox2.Controls.Add(this.cobSchlüsselart);
			this.groupBox2.Controls.Add(this.label14);
			this.groupBox2.Location = new System.Drawing.Point(0, 0);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(431, 69);
			this.groupBox2.TabIndex = 0;
			this.groupBox2.TabStop = false;
			// 
			// cobSchlüsselart
			// 
			this.cobSchlüsselart.BackColor = System.Drawing.SystemColors.Window;
			this.cobSchlüsselart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSchlüsselart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobSchlüsselart.Location = new System.Drawing.Point(152, 26);
			this.cobSchlüsselart.Name = "cobSchlüsselart";
			this.cobSchlüsselart.SelectedID = 0;
			this.cobSchlüsselart.Size = new System.Drawing.Size(271, 23);
			this.cobSchlüsselart.TabIndex = 0;
			this.cobSchlüsselart.Tag = "";
			this.cobSchlüsselart.Leave += new System.EventHandler(this.cobSchlüsselart_Leave);
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(10, 26);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(136, 23);
			this.label14.TabIndex = 1;
			this.label14.Text = "Funktion";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tcFormular
			// 
			this.tcFormular.ControlGuid = new System.Guid("edb16fbd-da8f-4db2-a1e9-35033851426e");
			this.tcFormular.Controls.Add(this.tabPage1);
			this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcFormular.ItemSize = new System.Drawing.Size(72, 18);
			this.tcFormular.Location = new System.Drawing.Point(0, 0);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(439, 580);
			this.tcFormular.TabIndex = 1;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.AutomatischeSuche = true;
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(395, 580);
			this.ucSuchPanel.SucheBeimStart = true;
			this.ucSuchPanel.TabIndex = 1;
			this.ucSuchPanel.TabStop = false;
			// 
			// SteuerschlüsselDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.ClientSize = new System.Drawing.Size(855, 662);
			this.Controls.Add(this.ucSuchPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(871, 700);
			this.Name = "SteuerschlüsselDialog";
			this.Text = "Steuerschlüssel MwSt";
			this.Controls.SetChildIndex(this.panelDetails, 0);
			this.Controls.SetChildIndex(this.splitterDetails, 0);
			this.Controls.SetChildIndex(this.buttonpanel, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.panelDetails.ResumeLayout(false);
			this.splitterDetails.ResumeLayout(false);
			this.buttonpanel.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.tcFormular.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion Designer
	}
}
