/*
 * Edits one Prüfplan in a form and its list of Prüfanweisungen. MaskenLaden copies the plan into
 * the controls, and control events lead to ModifiedHandler, which calls SetModified and
 * UpdateButtons. Speichern validates the controls, copies them back through DatenAusDialog, stores
 * the short text and the plan, then reloads the mask. Instructions are added in a repeating
 * dialog, edited, deleted, or imported from another plan or order. The two fields under
 * "Einstellungen für alle Positionen" push a scope or test location into every listed instruction
 * when the user leaves the field and confirms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Misc;
using FormularModul;
using PersonalModul.Arbeitsplatz;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;
namespace QMModul.OBRAVO
{
    public partial class PrüfplanEditFormular : ZephirBaseForm2
    {
        /// <summary>
        /// The plan being edited; Datensatz hands it to the base class. UpdateButtons, OnClosed and
        /// Speicherabfrage use it without a null check, so the form expects a non-null plan.
        /// </summary>
        private Prüfplan aktPrüfplan;
        /// <summary>
        /// Instruction behind the first selected list item, or null when nothing is selected;
        /// UpdateButtons enables edit and delete only while it is set.
        /// </summary>
        private Prüfanweisung aktPrüfanweisung;
        /// <summary>
        /// Reentrancy guard for Speichern: while it is true a second call returns false at once.
        /// Every path through Speichern that sets it also resets it.
        /// </summary>
        private bool speichert;
        /// <summary>
        /// Set by user edits of dtbSpUmfang and cleared by dtbSpUmfang_Validating once the question
        /// has been asked.
        /// </summary>
        private bool prüfumfangChanged;
        /// <summary>
        /// Set by ucPrüfort_ContentChanged and cleared by ucPrüfort_Validating after the question.
        /// </summary>
        private bool prüfortChanged;
        /// <summary>
        /// While true, dtbSpUmfang_TextChanged ignores the event, so resetting the field in code
        /// neither sets prüfumfangChanged nor marks the plan modified.
        /// </summary>
        private bool dtbUmfangTextChangedSperre;

        private ZephirTabControl tcPrüfplanEdit;
        private ImageList imageList2;
        private ToolStripButton tsPrüfen;
        private ToolStripSplitButton tsÜbernehmen;
        private System.Windows.Forms.TabPage tbStammdaten;
        private System.Windows.Forms.GroupBox groupBox1;
        private ZephirTextBox tbNummer;
        private ZephirLabel zephirLabel1;
        private ZephirComboBox cobStatus;
        private ZephirLabel zephirLabel5;
        private ZephirDatePicker zdtGeändertAm;
        private ZephirLabel zephirLabel7;
        private ZephirDatePicker zdtAngelegtAm;
        private ZephirLabel zephirLabel6;
        private ZephirTextBox tbBezeichnung;
        private ZephirLabel zephirLabel2;
        private ZephirDatePicker zdtGültigVon;
        private ZephirLabel zephirLabel10;
        private ZephirLabel zephirLabel4;
        private UserPicker ucBearbeiter;
        private ZephirLabel zephirLabel12;
        private ZephirDatePicker zdtGültigBis;
        private ZephirTextBox tbVersion;
        private ZephirLabel zephirLabel11;
        private PrüfanweisungListView lvPrüfanweisungen;
        private ZephirTextBox tbPpmRate;
        private ZephirLabel zephirLabel14;
        private System.Windows.Forms.TabPage tbDokumente;
        private System.Windows.Forms.GroupBox groupBox2;
        private MehrsprachenTextTab tabSprachenKurztext;
        private ZephirSplitter zephirSplitter1;
        private WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl docControl;
        private System.Windows.Forms.GroupBox groupBox4;
        private DecimalTextBox dtbSpUmfang;
        private ZephirLabel zephirLabel3;
        private ArbeitplatzPicker ucPrüfort;
        private ZephirLabel zephirLabel8;
        private ToolStripMenuItem miAusPlanÜbernehmen;
        private ToolStripMenuItem miAusAuftragÜbernehmen;
        private ToolStripSplitButton tsNeuDropDown;
        private ToolStripMenuItem miPrüfanweisung;
        private ToolStripMenuItem miText;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The license type is passed to the base form together with an empty string.
        /// </summary>
        public PrüfplanEditFormular(Prüfplan prüfPlan) : base(CallaTia.LizenzTyp.QmModulPrüfplan, "")
        {
            InitializeComponent();

            // InitializeComponent must run first, because the tab control handed to the base class
            // is created there.
            InitZephirBaseClass(null, tcPrüfplanEdit, false);

            tsNeu.Visible = false;
            // The split button takes the place of the hidden standard create button; the import
            // button goes to position 2 of the base toolbar.
            toolStripBase.Items.Insert(toolStripBase.Items.IndexOf(tsNeu), tsNeuDropDown);
            toolStripBase.Items.Insert(2, tsÜbernehmen);

            // The plan must be set before MaskenLaden and UpdateButtons, which both read it.
            this.aktPrüfplan = prüfPlan;
            this.speichert = false;

            // The translated prefix and the plan number form the window title, for example
            // "Prüfplan " plus "4711".
            this.Text = Sprachtools.Translate("Prüfplan ") + this.aktPrüfplan.Nummer;

            // The items are the enum names in declaration order. MaskenLaden, DatenAusDialog and
            // cobStatus_SelectedIndexChanged all match against these exact strings.
            cobStatus.Items.AddRange(Enum.GetNames(typeof(PrüfplanStatus)));
            // Default shown before MaskenLaden; a loaded plan overwrites it with its own rate.
            tbPpmRate.Text = "0";

            // The list view's own context menu items are routed to the form's Neu and Löschen, so
            // they behave like the toolbar.
            lvPrüfanweisungen.MiNeu.Click += new System.EventHandler(MiNeu_Click);
            lvPrüfanweisungen.MiLöschen.Click += new System.EventHandler(MiLöschen_Click);

            // Buttons ausblenden
            tsSpeichern.Visible = false;
            tsVerwerfen.Visible = false;

            // The field stays enabled: ZephirRtbTranslation overrides the protected state when the
            // user focuses it.
            tabSprachenKurztext.Enabled = true; // User kann zwar eintragen, die Klasse ZephirRtbTranslation übersesteuert jedoch den protected-Status wenn der User den Focus reinholt.
            tabSprachenKurztext.User = user;

            WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad docPfad = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(user);
            // The document control is tied to the plan's document folder here; MaskenLaden later
            // activates it for the plan's ID.
            docControl.Initialize("PruefplanDokumente", 1, docPfad.Pruefplaene);

            MaskenLaden();

            // The handlers are attached only after the first MaskenLaden, so filling the controls
            // from the plan does not call ModifiedHandler.
            RegisterModifiedHandler();

            UpdateButtons();
        }

        #region überschriebene Fensterprozeduren

        /// <summary>
        /// Copies every shown field from aktPrüfplan into the controls. It runs from the
        /// constructor and again after each successful save.
        /// </summary>
        protected override void MaskenLaden()
        {
            if (this.aktPrüfplan != null)
            {
                this.tbNummer.Text = aktPrüfplan.Nummer;
                this.tbBezeichnung.Text = aktPrüfplan.Bezeichnung;
                this.tbVersion.Text = aktPrüfplan.Version.ToString();
                this.cobStatus.SelectedItem = Enum.GetName(typeof(PrüfplanStatus), aktPrüfplan.Status);
                // Creation and change stamps are shown without their time of day; the validity
                // dates are passed unchanged.
                this.zdtAngelegtAm.ZephirValue = aktPrüfplan.AngelegtAm.Date;
                this.zdtGeändertAm.ZephirValue = aktPrüfplan.GeändertAm.Date;
                this.zdtGültigVon.ZephirValue = aktPrüfplan.GültigVon;
                this.zdtGültigBis.ZephirValue = aktPrüfplan.GültigBis;
                this.ucBearbeiter.Mitarbeiter = aktPrüfplan.Bearbeiter;
                this.tbPpmRate.Text = aktPrüfplan.PpmRate.ToString();

                // The multilingual text is only loaded while the first tab is selected; loading it
                // with another tab active would pass the text to the wrong language and save it
                // under that language.
                if (tabSprachenKurztext.SelectedIndex == 0) //= Sprache ist Deutsch // Sonst wird der Text falsch übergeben und für die aktuelle Sprache gespeichert
                {
                    tabSprachenKurztext.MehrsprachenText = aktPrüfplan.KurzText;
                }

                // An ArgumentOutOfRangeException from activating the documents is ignored, so the
                // rest of the mask still loads.
                try
                {
                    docControl.Activate(aktPrüfplan.ID, aktPrüfplan.Nummer.ToString());
                }
                catch (ArgumentOutOfRangeException)
                {
                }

                // The list is rebuilt from the plan's instructions, so each item's Tag holds a
                // Prüfanweisung from the plan.
                lvPrüfanweisungen.FillListView(aktPrüfplan);

                // Focus goes to the description field after loading.
                this.tbBezeichnung.Select();
            }
        }

        /// <summary>
        /// The import button only opens its menu; the actual import runs in
        /// miAusPlanÜbernehmen_Click or miAusAuftragÜbernehmen_Click.
        /// </summary>
        private void Übernehmen()
        {
            tsÜbernehmen.ShowDropDown();
        }
        /// <summary>
        /// Behandlung von Hotkeys: Hier: Del zum Löschen, F7 für dropDown-Button
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Delete is passed on to the base as well after Löschen, so the focused control still
            // gets the key.
            if (keyData == Keys.Delete && lvPrüfanweisungen.Focused && lvPrüfanweisungen.SelectedItems.Count > 0)
            {
                // Löschen asks for confirmation before anything is removed.
                Löschen();
            }
            if (keyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Anlegen))
            {
                // F7 (the create key) is always consumed here, even when creating is not
                // permitted, so the base class never handles it.
                if (PermSet.New && tsNeuDropDown.Enabled && tsNeuDropDown.Visible)
                {
                    OnNeuBeide();
                }
                return true;
            }
            // All keys not handled above, including Delete, go through the base form's key
            // handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Handles the two toolbar buttons this form adds; every click, these two included, is also
        /// passed to the base class.
        /// </summary>
        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == tsÜbernehmen)
            {
                Übernehmen();
            }
            else if (e.ClickedItem == tsNeuDropDown)
            {
                // Only a click on the button part creates an instruction; a click on the arrow
                // just opens the menu.
                if (tsNeuDropDown.ButtonPressed)
                {
                    Neu();
                }
                // else mit dropDown passiert gar nichts, wird automatisch aufgeklappt.
            }
            // The base class still sees the click, so its own handling of standard buttons stays
            // intact.
            base.OnToolstripItemClick(e);
        }
        #endregion überschriebene Fensterprozeduren

        /// <summary>
        /// Only editable plan fields are registered. The editor, version and date stamps are
        /// protected and never change here; the scope and location fields get their own handlers in
        /// InitializeComponent.
        /// </summary>
        private void RegisterModifiedHandler()
        {
            tbNummer.TextChanged += new System.EventHandler(ModifiedHandler);
            tbBezeichnung.TextChanged += new System.EventHandler(ModifiedHandler);

            tbPpmRate.TextChanged += new System.EventHandler(ModifiedHandler);
            zdtGültigVon.ContentChanged += new System.EventHandler(ModifiedHandler);
            zdtGültigBis.ContentChanged += new System.EventHandler(ModifiedHandler);
            cobStatus.ContentChanged += new System.EventHandler(ModifiedHandler);

            tabSprachenKurztext.ContentChanged += new System.EventHandler(ModifiedHandler);
        }

        /// <summary>
        /// Sender and args are not used, which is why Neu, Löschen and Bearbeiten can call it with
        /// null.
        /// </summary>
        private void ModifiedHandler(object sender, EventArgs args)
        {
            // Once the plan is marked modified, later events return early, so the buttons are only
            // updated on the first change.
            if (aktPrüfplan == null || aktPrüfplan.Modified)
            {
                return;
            }

            // isLoading and isClosing come from the base form; changes during loading or closing
            // do not mark the plan modified.
            if (!isLoading && !isClosing)
            {
                aktPrüfplan.SetModified();
                UpdateButtons();
            }
        }
        /// <summary>
        /// Discarding is a no-op; unsaved changes stay in aktPrüfplan.
        /// </summary>
        protected override void Verwerfen()
        {
        }

        /// <summary>
        /// Edit mode is left before the base close handling runs.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // Edit mode on the plan is always left when the form closes, whether or not it was
            // saved.
            aktPrüfplan.LeaveEditmode();
            base.OnClosed(e);
        }

        /// <summary>
        /// Changes are saved without asking; false means the save failed and the caller should not
        /// go on.
        /// </summary>
        protected override bool Speicherabfrage()
        {
            // Nothing is written when the plan is unchanged; the caller gets true and may go on.
            if (aktPrüfplan.Modified)
            {
                return Speichern();
            }

            return true;
        }

        /// <summary>
        /// Recomputes toolbar and menu states from the plan's modified flag and the current
        /// instruction.
        /// </summary>
        protected override void UpdateButtons()
        {
            // tsSpeichern is hidden by the constructor, but its enabled state still follows the
            // modified flag.
            tsSpeichern.Enabled = aktPrüfplan.Modified;
            // Editing and deleting need a current instruction; the delete item of the list view's
            // menu follows the same rule.
            if (aktPrüfanweisung != null)
            {
                tsBearbeiten.Enabled = true;
                tsLöschen.Enabled = true;

                lvPrüfanweisungen.MiLöschen.Enabled = true;
            }
            else
            {
                tsBearbeiten.Enabled = false;
                tsLöschen.Enabled = false;
                lvPrüfanweisungen.MiLöschen.Enabled = false;
            }
        }
        /// <summary>
        /// Adds instructions to the plan through a single dialog instance built for this plan.
        /// </summary>
        protected override void Neu()
        {


            using (PrüfanweisungAddDlg addDlg = new PrüfanweisungAddDlg(aktPrüfplan))
            {
                // Starting with Ignore makes the loop show the dialog at least once.
                DialogResult dlgResult = DialogResult.Ignore;
                // The dialog reopens after each OK so several instructions can be entered in a
                // row; only Cancel ends the loop, and every other result shows the dialog again.
                while (dlgResult != DialogResult.Cancel)
                {
                    dlgResult = addDlg.ShowNeuDialog();
                    if (dlgResult == DialogResult.OK)
                    {
                        // The new instruction goes into the plan first; the list is then rebuilt
                        // from the plan so it shows the addition.
                        aktPrüfplan.AddAnweisung(addDlg.Anweisung);
                        lvPrüfanweisungen.FillListView(aktPrüfplan);
                        // ModifiedHandler is called directly, since adding an instruction raises
                        // no control event that would mark the plan modified.
                        ModifiedHandler(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected instructions from the plan after a yes/no question.
        /// </summary>
        protected override void Löschen()
        {
            // The wording follows the selection count: with 3 items selected the plural question
            // is shown, with 1 item the singular.
            if (MessageBox.Show(this, lvPrüfanweisungen.SelectedItems.Count > 1 ?
                                           Sprachtools.Translate("Möchten Sie die markierten Positionen wirklich löschen?") :
                                           Sprachtools.Translate("Möchten Sie die markierte Position wirklich löschen?"),
                                           Sprachtools.Translate("Positionen löschen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Each selected instruction is removed from the plan; the list view is refilled
                // only once, after the loop, so SelectedItems stays valid while it is iterated.
                foreach (ListViewItem lvi in lvPrüfanweisungen.SelectedItems)
                {
                    // The cast relies on every item's Tag being a Prüfanweisung; any other Tag
                    // makes it throw.
                    Prüfanweisung pra = (Prüfanweisung) lvi.Tag;
                    aktPrüfplan.RemoveAnweisung(pra);
                    // The removed instruction can no longer be current, so the selection state is
                    // cleared and the buttons updated.
                    aktPrüfanweisung = null;
                    UpdateButtons();
                    ModifiedHandler(null, null);
                }
            }

            // The list view is refilled even when the user answers No.
            lvPrüfanweisungen.FillListView(aktPrüfplan);
        }
        /// <summary>
        /// Opens the instruction dialog for the current instruction and writes the result back into
        /// its list item.
        /// </summary>
        protected override void Bearbeiten()
        {
            // aktPrüfanweisung is set only while at least one item is selected, so index 0 below
            // exists.
            if (this.aktPrüfanweisung == null) { return; }
            // Only the first selected item is edited, even if several are selected.
            ListViewItem lvi = lvPrüfanweisungen.SelectedItems[0];
            using (PrüfanweisungAddDlg addDlg = new PrüfanweisungAddDlg(this.aktPrüfanweisung))
            {
                if (addDlg.ShowDialog(this) == DialogResult.OK)
                {
                    // UpdateLvi receives the item by reference and refreshes its display from the
                    // edited instruction; the list is not rebuilt.
                    lvPrüfanweisungen.UpdateLvi(addDlg.Anweisung, ref lvi);
                    lvPrüfanweisungen.Update();
                    ModifiedHandler(null, null);
                    UpdateButtons();
                }
            }
        }


        /// <summary>
        /// Order: guard, control validation, DatenAusDialog, number check, short text, plan save,
        /// reload. It returns true only after aktPrüfplan.Save has finished without an exception.
        /// </summary>
        protected override bool Speichern()
        {
            // Pflichtfelder belegt?
            if (aktPrüfplan != null && !this.speichert)
            {
                try
                {
                    // When any control on the tab control fails validation, the method leaves
                    // through the false branch below without copying data.
                    if (ValidateAllControls(this.tcPrüfplanEdit))
                    {
                        this.speichert = true;

                        // The controls are copied into the plan before the number check, so the
                        // plan holds the edited values even when the save is cancelled.
                        DatenAusDialog();


                        // An empty number cancels the save. The message is shown only when the
                        // field lacks focus and the form is not closing, so it neither interrupts
                        // typing nor holds up closing.
                        if (tbNummer.Text == "")
                        {
                            if (!tbNummer.Focused && !this.isClosing)
                            {
                                MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine Nummer ein."),
                                    Sprachtools.Translate("Prüfplan bearbeiten"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            UpdateButtons();
                            this.speichert = false;
                            return false;
                        }

                        // The language tabs are stored before the plan itself so that
                        // aktPrüfplan.Save writes the current short text.
                        tabSprachenKurztext.Speichern();

                        // Errors from Save land in the catch below, which reports them and returns
                        // false.
                        aktPrüfplan.Save();
                        UpdateButtons();

                        this.speichert = false;

                        // Reloading after the save shows values the save may have set, such as
                        // version and change date.
                        MaskenLaden();
                        return true;
                    }
                    // Validation failed: no data was copied, and the guard is released.
                    UpdateButtons();
                    this.speichert = false;
                    return false;
                }
                catch (Exception e)
                {
                    // After any exception the number field is editable again, so the user can
                    // correct it and retry.
                    tbNummer.Protected = false;
                    this.speichert = false;

                    // The exception is reported through ZephirEvents, not rethrown, so callers
                    // only see false.
                    ZephirEvents.Notification(e);
                    return false;
                }
            }
            else
            {
                // Reached when there is no plan or a save is already in progress.
                this.speichert = false;
                return false;
            }
        }

        /// <summary>
        /// Writes the editable controls back into aktPrüfplan. The editor, version and date stamps
        /// are not written; they stay as the plan holds them.
        /// </summary>
        private void DatenAusDialog()
        {
            aktPrüfplan.Nummer = tbNummer.Text;
            aktPrüfplan.Bezeichnung = tbBezeichnung.Text;
            // Status texts are the enum names placed in cobStatus by the constructor, so
            // Enum.Parse always finds a match as long as an item is selected.
            aktPrüfplan.Status = (PrüfplanStatus)Enum.Parse(typeof(PrüfplanStatus), cobStatus.SelectedItem.ToString());
            aktPrüfplan.GültigVon = zdtGültigVon.ZephirValue;
            aktPrüfplan.GültigBis = zdtGültigBis.ZephirValue;
            // An empty ppm field leaves the stored rate unchanged; tbPpmRate_Validating normally
            // has already turned empty input into 0. Non-numeric input makes Int32.Parse throw,
            // and the catch in Speichern reports it.
            if (tbPpmRate.Text != "")
            {
                // For example "250" gives 250, while "2,5" or "abc" throws a FormatException.
                aktPrüfplan.PpmRate = Int32.Parse(tbPpmRate.Text);
            }
        }

        /// <summary>
        /// Applies the scope value to every listed instruction; callers refill the list view
        /// afterwards.
        /// </summary>
        private void UpdateSpUmfangAnweisungen()
        {
            // The scope is written into the instruction objects held in the item tags, that is the
            // plan's instructions; the list view is refilled afterwards to show it.
            foreach (ListViewItem lvi in lvPrüfanweisungen.Items)
            {
                ((Prüfanweisung)lvi.Tag).SpUmfang = dtbSpUmfang.Value;
            }
        }
        /// <summary>
        /// Like UpdateSpUmfangAnweisungen, but for the test location. An empty picker writes null
        /// into every instruction.
        /// </summary>
        private void UpdatePrüfortAnweisungen()
        {
            foreach (ListViewItem lviTag in lvPrüfanweisungen.Items)
            {
                ((Prüfanweisung)lviTag.Tag).Prüfort = ucPrüfort.Arbeitsplatz;
            }
        }
        /// <summary>
        /// Gives the base form the record it works on, which is the edited plan.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get
            {
                return this.aktPrüfplan;
            }
        }

        private void lvPrüfanweisungen_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With several items selected, only the first one becomes the current instruction.
            if (this.lvPrüfanweisungen.SelectedItems.Count > 0)
            {
                this.aktPrüfanweisung = (Prüfanweisung)this.lvPrüfanweisungen.SelectedItems[0].Tag;
            }
            else
            {
                this.aktPrüfanweisung = null;
            }

            UpdateButtons();
        }

        /// <summary>
        /// Activating an item, for example by double click or Enter, edits it, but only while the
        /// edit button is enabled.
        /// </summary>
        private void lvPrüfanweisungen_ItemActivate(object sender, EventArgs e)
        {
            if (this.lvPrüfanweisungen.SelectedItems.Count > 0)
            {
                if (this.tsBearbeiten.Enabled) Bearbeiten();
            }
        }

        /// <summary>
        /// Opens the plan list in transfer mode; on OK its chosen instructions are appended to this
        /// plan.
        /// </summary>
        public void miAusPlanÜbernehmen_Click(object sender, EventArgs args)
        {
            using (PrüfplanFormular prüfplanFormular = new PrüfplanFormular(PlanFensterModus.DialogÜberführung))
            {
                if (prüfplanFormular.ShowDialog(this) == DialogResult.OK)
                {
                    // SetModified is called directly because importing instructions raises no
                    // control event.
                    aktPrüfplan.AddAnweisungen(prüfplanFormular.AktAnweisungen);
                    lvPrüfanweisungen.FillListView(aktPrüfplan);
                    aktPrüfplan.SetModified();
                    UpdateButtons();
                }
            }


        }

        /// <summary>
        /// Same as miAusPlanÜbernehmen_Click, with instructions taken from a Prüfauftrag instead of
        /// a plan.
        /// </summary>
        public void miAusAuftragÜbernehmen_Click(object sender, EventArgs args)
        {
            using (PrüfauftragFormular prüfauftragFormular = new PrüfauftragFormular(PlanFensterModus.DialogÜberführung))
            {
                if (prüfauftragFormular.ShowDialog(this) == DialogResult.OK)
                {
                    aktPrüfplan.AddAnweisungen(prüfauftragFormular.AktAnweisungen);
                    lvPrüfanweisungen.FillListView(aktPrüfplan);
                    aktPrüfplan.SetModified();
                    UpdateButtons();
                }
            }


        }

        /// <summary>
        /// An empty ppm rate becomes 0 (permitted defective parts per million), so the save does
        /// not have to handle blank input.
        /// </summary>
        private void tbPpmRate_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (tbPpmRate.Text == "")
            {
                // Changing the text from empty to "0" raises TextChanged and therefore
                // ModifiedHandler.
                tbPpmRate.Text = "0";
            }
        }

        /// <summary>
        /// Also wired to the "Prüfanweisung" item of the create split button in
        /// InitializeComponent.
        /// </summary>
        private void MiNeu_Click(object sender, EventArgs args)
        {
            Neu();
        }

        private void MiLöschen_Click(object sender, EventArgs args)
        {
            Löschen();
        }

        /// <summary>
        /// Reacts to a status change in the combo box.
        /// </summary>
        private void cobStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!isLoading && !isClosing)
            {
                // Choosing the released status sets the valid-from date to the server date from
                // dbConn, not the local clock. This happens only for user changes, not while
                // loading or closing.
                if ((string)cobStatus.SelectedItem == Enum.GetName(typeof(PrüfplanStatus), PrüfplanStatus.Freigegeben))
                {
                    zdtGültigVon.ZephirValue = (ZephirDate)dbConn.GetDateTime();
                }
            }
        }

        /// <summary>
        /// Runs when focus leaves the scope field. The designer limits the value to the range 0 to
        /// 100.
        /// </summary>
        private void dtbSpUmfang_Validating(object sender, CancelEventArgs e)
        {
            if (!isLoading && !isClosing)
            {
                if (prüfumfangChanged)
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie den Prüfumfang für alle Positionen übernehmen?"),
                        Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        UpdateSpUmfangAnweisungen();
                        lvPrüfanweisungen.FillListView(aktPrüfplan);
                    }
                    // Whatever the answer, the field is reset to 0 afterwards, so it works as a
                    // one-time entry and never holds a value of its own.
                    prüfumfangChanged = false;
                    // The lock must wrap exactly the assignment; if it stayed true, later user
                    // edits would neither mark the plan modified nor trigger the question.
                    dtbUmfangTextChangedSperre = true;
                    dtbSpUmfang.Value = 0.0m;
                    dtbUmfangTextChangedSperre = false;
                }
            }
        }

        /// <summary>
        /// Every user edit raises the flag that dtbSpUmfang_Validating checks, and marks the plan
        /// modified, because applying the scope changes the instructions, not a plan field.
        /// </summary>
        private void dtbSpUmfang_TextChanged(object sender, EventArgs e)
        {
            // The check keeps the reset in dtbSpUmfang_Validating from starting a new round of
            // questions.
            if (!dtbUmfangTextChangedSperre)
            {
                prüfumfangChanged = true;
                aktPrüfplan.SetModified();
                UpdateButtons();
            }
        }

        /// <summary>
        /// The question appears only when the focus leaves the picker after a change; answering No
        /// keeps the picked location in the picker without touching any instruction.
        /// </summary>
        private void ucPrüfort_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The question only appears while the user is editing, not during loading or closing.
            if (!isLoading && !isClosing)
            {
                if (prüfortChanged)
                {
                    if (MessageBox.Show(this, Sprachtools.Translate("Wollen Sie den Prüfort für alle Positionen übernehmen?"),
                        Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        UpdatePrüfortAnweisungen();
                        lvPrüfanweisungen.FillListView(aktPrüfplan);
                    }
                    prüfortChanged = false;
                }
            }
        }

        /// <summary>
        /// Unlike the scope field, no lock is needed here, because the picker is never reset in
        /// code after the question.
        /// </summary>
        private void ucPrüfort_ContentChanged(object sender, EventArgs e)
        {
            // Raised by the picker; the flag makes the next Validating ask whether to apply the
            // location to all instructions.
            prüfortChanged = true;
            aktPrüfplan.SetModified();

        }

        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// components holds imageList2, which is created with the container and disposed with it
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Die erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrüfplanEditFormular));
            this.tcPrüfplanEdit = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tbStammdaten = new System.Windows.Forms.TabPage();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.dtbSpUmfang = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
            this.zephirLabel3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucPrüfort = new PersonalModul.Arbeitsplatz.ArbeitplatzPicker();
            this.zephirLabel8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbPpmRate = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbVersion = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zdtGültigBis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zdtGültigVon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucBearbeiter = new WindowsControlLibrary.Benutzerverwaltung.UserPicker();
            this.zephirLabel12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zephirLabel2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zdtGeändertAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zdtAngelegtAm = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.zephirLabel6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobStatus = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.zephirLabel5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNummer = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbDokumente = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tabSprachenKurztext = new WindowsControlLibrary.SpecialControls.MehrsprachenTextTab();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.docControl = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl();
            this.lvPrüfanweisungen = new QMModul.OBRAVO.PrüfanweisungListView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.tsPrüfen = new System.Windows.Forms.ToolStripButton();
            this.tsÜbernehmen = new System.Windows.Forms.ToolStripSplitButton();
            this.miAusPlanÜbernehmen = new System.Windows.Forms.ToolStripMenuItem();
            this.miAusAuftragÜbernehmen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsNeuDropDown = new System.Windows.Forms.ToolStripSplitButton();
            this.miPrüfanweisung = new System.Windows.Forms.ToolStripMenuItem();
            this.miText = new System.Windows.Forms.ToolStripMenuItem();
            this.tcPrüfplanEdit.SuspendLayout();
            this.tbStammdaten.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tbDokumente.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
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
            // tcPrüfplanEdit
            // 
            this.tcPrüfplanEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcPrüfplanEdit.ControlGuid = new System.Guid("9d2e3123-1426-49df-bf20-3bd4a6c658b9");
            this.tcPrüfplanEdit.Controls.Add(this.tbStammdaten);
            this.tcPrüfplanEdit.Controls.Add(this.tbDokumente);
            this.tcPrüfplanEdit.Location = new System.Drawing.Point(0, 56);
            this.tcPrüfplanEdit.Name = "tcPrüfplanEdit";
            this.tcPrüfplanEdit.SelectedIndex = 0;
            this.tcPrüfplanEdit.Size = new System.Drawing.Size(945, 224);
            this.tcPrüfplanEdit.TabIndex = 47;
            this.tcPrüfplanEdit.TabStop = false;
            // 
            // tbStammdaten
            // 
            this.tbStammdaten.Controls.Add(this.groupBox4);
            this.tbStammdaten.Controls.Add(this.groupBox1);
            this.tbStammdaten.Location = new System.Drawing.Point(4, 24);
            this.tbStammdaten.Name = "tbStammdaten";
            this.tbStammdaten.Padding = new System.Windows.Forms.Padding(3);
            this.tbStammdaten.Size = new System.Drawing.Size(937, 196);
            this.tbStammdaten.TabIndex = 0;
            this.tbStammdaten.Text = "Allgemein";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.dtbSpUmfang);
            this.groupBox4.Controls.Add(this.zephirLabel3);
            this.groupBox4.Controls.Add(this.ucPrüfort);
            this.groupBox4.Controls.Add(this.zephirLabel8);
            this.groupBox4.Location = new System.Drawing.Point(4, 141);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(612, 52);
            this.groupBox4.TabIndex = 1;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Einstellungen für alle Positionen";
            // 
            // dtbSpUmfang
            // 
            this.dtbSpUmfang.Location = new System.Drawing.Point(518, 20);
            this.dtbSpUmfang.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.dtbSpUmfang.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.dtbSpUmfang.Name = "dtbSpUmfang";
            this.dtbSpUmfang.Size = new System.Drawing.Size(86, 21);
            this.dtbSpUmfang.TabIndex = 16;
            this.dtbSpUmfang.Value = new decimal(new int[] {
            0,
            0,
            0,
            131072});
            this.dtbSpUmfang.TextChanged += new System.EventHandler(this.dtbSpUmfang_TextChanged);
            this.dtbSpUmfang.Validating += new System.ComponentModel.CancelEventHandler(this.dtbSpUmfang_Validating);
            // 
            // zephirLabel3
            // 
            this.zephirLabel3.Location = new System.Drawing.Point(425, 20);
            this.zephirLabel3.Name = "zephirLabel3";
            this.zephirLabel3.Size = new System.Drawing.Size(85, 21);
            this.zephirLabel3.TabIndex = 61;
            this.zephirLabel3.Text = "Prüfumfang %";
            this.zephirLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucPrüfort
            // 
            this.ucPrüfort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ucPrüfort.Arbeitsplatz = null;
            this.ucPrüfort.ArbeitsplatzNummer = "";
            this.ucPrüfort.Location = new System.Drawing.Point(100, 20);
            this.ucPrüfort.Name = "ucPrüfort";
            this.ucPrüfort.Size = new System.Drawing.Size(319, 21);
            this.ucPrüfort.TabIndex = 15;
            this.ucPrüfort.ContentChanged += new System.EventHandler(this.ucPrüfort_ContentChanged);
            this.ucPrüfort.Validating += new System.ComponentModel.CancelEventHandler(this.ucPrüfort_Validating);
            // 
            // zephirLabel8
            // 
            this.zephirLabel8.Location = new System.Drawing.Point(8, 20);
            this.zephirLabel8.Name = "zephirLabel8";
            this.zephirLabel8.Size = new System.Drawing.Size(43, 21);
            this.zephirLabel8.TabIndex = 32;
            this.zephirLabel8.Text = "Prüfort";
            this.zephirLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbPpmRate);
            this.groupBox1.Controls.Add(this.zephirLabel14);
            this.groupBox1.Controls.Add(this.zephirLabel11);
            this.groupBox1.Controls.Add(this.tbVersion);
            this.groupBox1.Controls.Add(this.zdtGültigBis);
            this.groupBox1.Controls.Add(this.zdtGültigVon);
            this.groupBox1.Controls.Add(this.zephirLabel10);
            this.groupBox1.Controls.Add(this.zephirLabel4);
            this.groupBox1.Controls.Add(this.ucBearbeiter);
            this.groupBox1.Controls.Add(this.zephirLabel12);
            this.groupBox1.Controls.Add(this.zephirLabel2);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.zdtGeändertAm);
            this.groupBox1.Controls.Add(this.zephirLabel7);
            this.groupBox1.Controls.Add(this.zdtAngelegtAm);
            this.groupBox1.Controls.Add(this.zephirLabel6);
            this.groupBox1.Controls.Add(this.cobStatus);
            this.groupBox1.Controls.Add(this.zephirLabel5);
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Controls.Add(this.zephirLabel1);
            this.groupBox1.Location = new System.Drawing.Point(4, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(612, 132);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // tbPpmRate
            // 
            this.tbPpmRate.Location = new System.Drawing.Point(118, 106);
            this.tbPpmRate.MaxLength = 32767;
            this.tbPpmRate.Name = "tbPpmRate";
            this.tbPpmRate.Size = new System.Drawing.Size(52, 21);
            this.tbPpmRate.TabIndex = 4;
            this.toolTip.SetToolTip(this.tbPpmRate, "Gibt an, wieviele Teile von 1 Mio. Teilen fehlerhaft sein dürfen.");
            this.tbPpmRate.Validating += new System.ComponentModel.CancelEventHandler(this.tbPpmRate_Validating);
            // 
            // zephirLabel14
            // 
            this.zephirLabel14.Location = new System.Drawing.Point(8, 106);
            this.zephirLabel14.Name = "zephirLabel14";
            this.zephirLabel14.Size = new System.Drawing.Size(83, 21);
            this.zephirLabel14.TabIndex = 43;
            this.zephirLabel14.Text = "zul. ppm-Rate";
            this.zephirLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel11
            // 
            this.zephirLabel11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.zephirLabel11.Location = new System.Drawing.Point(248, 106);
            this.zephirLabel11.Name = "zephirLabel11";
            this.zephirLabel11.Size = new System.Drawing.Size(49, 21);
            this.zephirLabel11.TabIndex = 42;
            this.zephirLabel11.Text = "Version";
            this.zephirLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbVersion
            // 
            this.tbVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbVersion.BackColor = System.Drawing.Color.Beige;
            this.tbVersion.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbVersion.Location = new System.Drawing.Point(300, 106);
            this.tbVersion.MaxLength = 32767;
            this.tbVersion.Name = "tbVersion";
            this.tbVersion.Protected = true;
            this.tbVersion.ReadOnly = true;
            this.tbVersion.Size = new System.Drawing.Size(119, 21);
            this.tbVersion.TabIndex = 10;
            this.tbVersion.TabStop = false;
            // 
            // zdtGültigBis
            // 
            this.zdtGültigBis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtGültigBis.Location = new System.Drawing.Point(518, 106);
            this.zdtGültigBis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtGültigBis.Name = "zdtGültigBis";
            this.zdtGültigBis.Size = new System.Drawing.Size(88, 21);
            this.zdtGültigBis.TabIndex = 9;
            this.zdtGültigBis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdtGültigBis.Uhrzeitmöglich = false;
            // 
            // zdtGültigVon
            // 
            this.zdtGültigVon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtGültigVon.Location = new System.Drawing.Point(518, 76);
            this.zdtGültigVon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtGültigVon.Name = "zdtGültigVon";
            this.zdtGültigVon.Size = new System.Drawing.Size(88, 21);
            this.zdtGültigVon.TabIndex = 8;
            this.zdtGültigVon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdtGültigVon.Uhrzeitmöglich = false;
            // 
            // zephirLabel10
            // 
            this.zephirLabel10.Location = new System.Drawing.Point(436, 106);
            this.zephirLabel10.Name = "zephirLabel10";
            this.zephirLabel10.Size = new System.Drawing.Size(57, 21);
            this.zephirLabel10.TabIndex = 36;
            this.zephirLabel10.Text = "gültig bis";
            this.zephirLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel4
            // 
            this.zephirLabel4.Location = new System.Drawing.Point(436, 76);
            this.zephirLabel4.Name = "zephirLabel4";
            this.zephirLabel4.Size = new System.Drawing.Size(59, 21);
            this.zephirLabel4.TabIndex = 35;
            this.zephirLabel4.Text = "gültig von";
            this.zephirLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucBearbeiter
            // 
            this.ucBearbeiter.Location = new System.Drawing.Point(118, 76);
            this.ucBearbeiter.Name = "ucBearbeiter";
            this.ucBearbeiter.Protected = true;
            this.ucBearbeiter.Size = new System.Drawing.Size(301, 21);
            this.ucBearbeiter.TabIndex = 3;
            this.ucBearbeiter.TabStop = false;
            // 
            // zephirLabel12
            // 
            this.zephirLabel12.Location = new System.Drawing.Point(8, 76);
            this.zephirLabel12.Name = "zephirLabel12";
            this.zephirLabel12.Size = new System.Drawing.Size(64, 21);
            this.zephirLabel12.TabIndex = 33;
            this.zephirLabel12.Text = "Bearbeiter";
            this.zephirLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zephirLabel2
            // 
            this.zephirLabel2.Location = new System.Drawing.Point(8, 46);
            this.zephirLabel2.Name = "zephirLabel2";
            this.zephirLabel2.Size = new System.Drawing.Size(78, 21);
            this.zephirLabel2.TabIndex = 20;
            this.zephirLabel2.Text = "Bezeichnung";
            this.zephirLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.Location = new System.Drawing.Point(118, 46);
            this.tbBezeichnung.MaxLength = 32767;
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(301, 21);
            this.tbBezeichnung.TabIndex = 2;
            // 
            // zdtGeändertAm
            // 
            this.zdtGeändertAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtGeändertAm.Location = new System.Drawing.Point(518, 46);
            this.zdtGeändertAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtGeändertAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtGeändertAm.Name = "zdtGeändertAm";
            this.zdtGeändertAm.Protected = true;
            this.zdtGeändertAm.Size = new System.Drawing.Size(88, 21);
            this.zdtGeändertAm.TabIndex = 7;
            this.zdtGeändertAm.TabStop = false;
            this.zdtGeändertAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdtGeändertAm.Uhrzeitmöglich = false;
            // 
            // zephirLabel7
            // 
            this.zephirLabel7.Location = new System.Drawing.Point(436, 46);
            this.zephirLabel7.Name = "zephirLabel7";
            this.zephirLabel7.Size = new System.Drawing.Size(77, 21);
            this.zephirLabel7.TabIndex = 16;
            this.zephirLabel7.Text = "geändert am";
            this.zephirLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zdtAngelegtAm
            // 
            this.zdtAngelegtAm.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zdtAngelegtAm.Location = new System.Drawing.Point(518, 16);
            this.zdtAngelegtAm.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.zdtAngelegtAm.Name = "zdtAngelegtAm";
            this.zdtAngelegtAm.Protected = true;
            this.zdtAngelegtAm.Size = new System.Drawing.Size(88, 21);
            this.zdtAngelegtAm.TabIndex = 6;
            this.zdtAngelegtAm.TabStop = false;
            this.zdtAngelegtAm.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.zdtAngelegtAm.Uhrzeitmöglich = false;
            // 
            // zephirLabel6
            // 
            this.zephirLabel6.Location = new System.Drawing.Point(436, 16);
            this.zephirLabel6.Name = "zephirLabel6";
            this.zephirLabel6.Size = new System.Drawing.Size(76, 21);
            this.zephirLabel6.TabIndex = 14;
            this.zephirLabel6.Text = "angelegt am";
            this.zephirLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobStatus
            // 
            this.cobStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobStatus.FormattingEnabled = true;
            this.cobStatus.Location = new System.Drawing.Point(300, 16);
            this.cobStatus.Name = "cobStatus";
            this.cobStatus.SelectedID = 0;
            this.cobStatus.Size = new System.Drawing.Size(119, 23);
            this.cobStatus.TabIndex = 1;
            this.cobStatus.SelectedIndexChanged += new System.EventHandler(this.cobStatus_SelectedIndexChanged);
            // 
            // zephirLabel5
            // 
            this.zephirLabel5.Location = new System.Drawing.Point(247, 16);
            this.zephirLabel5.Name = "zephirLabel5";
            this.zephirLabel5.Size = new System.Drawing.Size(50, 23);
            this.zephirLabel5.TabIndex = 10;
            this.zephirLabel5.Text = "Status";
            this.zephirLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbNummer
            // 
            this.tbNummer.Location = new System.Drawing.Point(118, 16);
            this.tbNummer.MaxLength = 32767;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(125, 21);
            this.tbNummer.TabIndex = 0;
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(8, 16);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(56, 21);
            this.zephirLabel1.TabIndex = 4;
            this.zephirLabel1.Text = "Nummer";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbDokumente
            // 
            this.tbDokumente.Controls.Add(this.groupBox2);
            this.tbDokumente.Controls.Add(this.zephirSplitter1);
            this.tbDokumente.Controls.Add(this.docControl);
            this.tbDokumente.Location = new System.Drawing.Point(4, 24);
            this.tbDokumente.Name = "tbDokumente";
            this.tbDokumente.Size = new System.Drawing.Size(937, 196);
            this.tbDokumente.TabIndex = 1;
            this.tbDokumente.Text = "Dokumente";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tabSprachenKurztext);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(438, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(499, 196);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Kurztext";
            // 
            // tabSprachenKurztext
            // 
            this.tabSprachenKurztext.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabSprachenKurztext.ControlGuid = new System.Guid("09409dc3-19f7-430f-863a-f90050adfdba");
            this.tabSprachenKurztext.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSprachenKurztext.ItemSize = new System.Drawing.Size(52, 18);
            this.tabSprachenKurztext.Location = new System.Drawing.Point(3, 17);
            this.tabSprachenKurztext.MehrsprachenText = null;
            this.tabSprachenKurztext.Name = "tabSprachenKurztext";
            this.tabSprachenKurztext.PaletteMehrsprache = null;
            this.tabSprachenKurztext.Protected = false;
            this.tabSprachenKurztext.SelectedIndex = 0;
            this.tabSprachenKurztext.Size = new System.Drawing.Size(493, 176);
            this.tabSprachenKurztext.TabIndex = 5;
            this.tabSprachenKurztext.Text = "MehrsprachenTextTab";
            this.tabSprachenKurztext.User = null;
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Location = new System.Drawing.Point(423, 0);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(15, 196);
            this.zephirSplitter1.TabIndex = 1;
            this.zephirSplitter1.TabStop = false;
            // 
            // docControl
            // 
            this.docControl.Activated = false;
            this.docControl.DocDataTable = null;
            this.docControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.docControl.HalfProtected = false;
            this.docControl.Location = new System.Drawing.Point(0, 0);
            this.docControl.Name = "docControl";
            this.docControl.Protected = false;
            this.docControl.RootName = null;
            this.docControl.Size = new System.Drawing.Size(423, 196);
            this.docControl.TabIndex = 11;
            this.docControl.TableName = null;
            // 
            // lvPrüfanweisungen
            // 
            this.lvPrüfanweisungen.AllowColumnReorder = true;
            this.lvPrüfanweisungen.AllowDrop = true;
            this.lvPrüfanweisungen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvPrüfanweisungen.BackColor = System.Drawing.SystemColors.Window;
            this.lvPrüfanweisungen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvPrüfanweisungen.FullRowSelect = true;
            this.lvPrüfanweisungen.GridLines = true;
            this.lvPrüfanweisungen.HideSelection = false;
            this.lvPrüfanweisungen.Location = new System.Drawing.Point(4, 286);
            this.lvPrüfanweisungen.MultiSelect = true;
            this.lvPrüfanweisungen.Name = "lvPrüfanweisungen";
            this.lvPrüfanweisungen.Protected = false;
            this.lvPrüfanweisungen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvPrüfanweisungen.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvPrüfanweisungen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvPrüfanweisungen.RecoverText = "";
            this.lvPrüfanweisungen.Size = new System.Drawing.Size(937, 224);
            this.lvPrüfanweisungen.SpalteAnpassen = true;
            this.lvPrüfanweisungen.SpaltenGeschützt = new int[14];
            this.lvPrüfanweisungen.TabIndex = 13;
            this.lvPrüfanweisungen.UseCompatibleStateImageBehavior = false;
            this.lvPrüfanweisungen.View = System.Windows.Forms.View.Details;
            this.lvPrüfanweisungen.ItemActivate += new System.EventHandler(this.lvPrüfanweisungen_ItemActivate);
            this.lvPrüfanweisungen.SelectedIndexChanged += new System.EventHandler(this.lvPrüfanweisungen_SelectedIndexChanged);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "");
            this.imageList2.Images.SetKeyName(1, "");
            this.imageList2.Images.SetKeyName(2, "");
            // 
            // tsPrüfen
            // 
            this.tsPrüfen.Name = "tsPrüfen";
            this.tsPrüfen.Size = new System.Drawing.Size(23, 23);
            // 
            // tsÜbernehmen
            // 
            this.tsÜbernehmen.AutoSize = false;
            this.tsÜbernehmen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAusPlanÜbernehmen,
            this.miAusAuftragÜbernehmen});
            this.tsÜbernehmen.Image = ((System.Drawing.Image)(resources.GetObject("tsÜbernehmen.Image")));
            this.tsÜbernehmen.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsÜbernehmen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsÜbernehmen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsÜbernehmen.Name = "tsÜbernehmen";
            this.tsÜbernehmen.Size = new System.Drawing.Size(82, 36);
            this.tsÜbernehmen.Text = "Übernahme";
            this.tsÜbernehmen.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsÜbernehmen.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsÜbernehmen.ToolTipText = "Positionen aus einem Prüfplan oder einem Prüfauftrag übernehmen";
            // 
            // miAusPlanÜbernehmen
            // 
            this.miAusPlanÜbernehmen.Name = "miAusPlanÜbernehmen";
            this.miAusPlanÜbernehmen.Size = new System.Drawing.Size(157, 22);
            this.miAusPlanÜbernehmen.Text = "Aus Prüfplan";
            this.miAusPlanÜbernehmen.Click += new System.EventHandler(this.miAusPlanÜbernehmen_Click);
            // 
            // miAusAuftragÜbernehmen
            // 
            this.miAusAuftragÜbernehmen.Name = "miAusAuftragÜbernehmen";
            this.miAusAuftragÜbernehmen.Size = new System.Drawing.Size(157, 22);
            this.miAusAuftragÜbernehmen.Text = "Aus Prüfauftrag";
            this.miAusAuftragÜbernehmen.Click += new System.EventHandler(this.miAusAuftragÜbernehmen_Click);
            // 
            // tsNeuDropDown
            // 
            this.tsNeuDropDown.AutoSize = false;
            this.tsNeuDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miPrüfanweisung,
            this.miText});
            this.tsNeuDropDown.Image = this.tsNeu.Image;
            this.tsNeuDropDown.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsNeuDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsNeuDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsNeuDropDown.Name = "tsNeuDropDown";
            this.tsNeuDropDown.Size = new System.Drawing.Size(81, 36);
            this.tsNeuDropDown.Text = this.tsNeu.Text;
            this.tsNeuDropDown.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsNeuDropDown.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsNeuDropDown.ToolTipText = "F7 - Erstellt einen neuen Datensatz";
            // 
            // miPrüfanweisung
            // 
            this.miPrüfanweisung.Name = "miPrüfanweisung";
            this.miPrüfanweisung.Size = new System.Drawing.Size(153, 22);
            this.miPrüfanweisung.Text = "Prüfanweisung";
            this.miPrüfanweisung.Click += new System.EventHandler(this.MiNeu_Click);
            // 
            // miText
            // 
            this.miText.Name = "miText";
            this.miText.Size = new System.Drawing.Size(153, 22);
            this.miText.Text = "Text";
            // 
            // PrüfplanEditFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(945, 520);
            this.Controls.Add(this.lvPrüfanweisungen);
            this.Controls.Add(this.tcPrüfplanEdit);
            this.Name = "PrüfplanEditFormular";
            this.Text = "PrüfplanEditFormular";
            this.Controls.SetChildIndex(this.tcPrüfplanEdit, 0);
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.lvPrüfanweisungen, 0);
            this.tcPrüfplanEdit.ResumeLayout(false);
            this.tbStammdaten.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tbDokumente.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
