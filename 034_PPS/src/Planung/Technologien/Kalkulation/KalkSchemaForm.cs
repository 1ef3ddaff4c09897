/*
 * Maintains calculation schemes: a search panel lists the schemes, and selecting one builds a
 * Kalkulation from the list item's ID and shows its number, name and quantity scales. Toolbar
 * actions (new, edit, save, discard, delete) arrive through the base form and reach the overrides
 * here, and UpdateButtons recomputes which actions are enabled after each state change. The
 * aktKalkulation field is the shared current record, and null means nothing is selected. The grid
 * keeps a fixed "Neu" row at index 0 for adding positions through MengenStaffelZuoDlg, while rows
 * from index 1 carry their KalkMengenStaffel in Tag, and factor edits are written straight onto
 * those objects. The inserting flag keeps the list selection handler out while this form itself
 * adds or updates list entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Planung.Technologien.Kalkulation.Controls;
using WindowsControlLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.ZephirEinrichtung;
using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace PPS.Planung.Technologien.Kalkulation
{
    public class KalkSchemaForm : ZephirBaseForm3
    {
        /// <summary>
        /// Record shown in the detail area; null whenever no scheme is selected, which
        /// UpdateButtons and MaskenLaden treat as the empty state.
        /// </summary>
        private Kalkulation aktKalkulation;
        /// <summary>
        /// Set while this form inserts or rewrites list items, so that the resulting selection
        /// events and a nested Neu call return at once.
        /// </summary>
        private bool inserting;
        /// <summary>
        /// Backing field of Bearbeitungsmodus; it is separate from the base class's editiermodus
        /// and mainly drives the grid colours and the MaskenLaden condition.
        /// </summary>
        private bool bearbeiten;
        /// <summary>
        /// Factor cell value captured in CellBeginEdit, restored in CellEndEdit when the new text
        /// does not parse, and compared there to skip unchanged values.
        /// </summary>
        private decimal oldFaktor;
        /// <summary>
        /// Installation settings, read in Init for the factor column format and in
        /// datagridviewladen for the padding of a zero factor.
        /// </summary>
        WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einr;

        /// <summary>
        /// With suche true the form runs in search dialog mode, and suchbegriff preselects an entry
        /// in the search panel.
        /// </summary>
        public KalkSchemaForm(bool suche, string suchbegriff)
            : base(CallaTia.LizenzTyp.TlgKalkSchema, "53")
        {
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            InitializeComponent();

            InitZephirBaseClass(kalkulationSuchPanel1, tabControl1, suche);
            Init(true, suchbegriff);
        }

        public KalkSchemaForm()
            : base(CallaTia.LizenzTyp.TlgKalkSchema, "53")
        {
            user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            InitializeComponent();

            InitZephirBaseClass(kalkulationSuchPanel1, tabControl1, false);
            Init(false, null);
        }

        private void Init(bool suche, string nummer)
        {
            // The generator button is inserted at index 5 of the base toolbar, so it sits among
            // the base form's own buttons rather than at the end.
            toolStripBase.Items.Insert(5, tsStaffelGenerator);
            kalkulationSuchPanel1.VorauswahlSetzen(nummer);
            kalkulationSuchPanel1.SucheBeginnen();
            kalkulationSuchPanel1.SuchfeldFokussieren();
            LeereMaskeLaden(tabControl1);
            UpdateButtons();
            Editiermodus(false);

            // The list handlers are attached only after the initial search and the empty mask have
            // been set up.
            ChangedHandlerInstallieren(tabControl1);
            kalkulationSuchPanel1.KalkulationListView.SelectedIndexChanged += new EventHandler(KalkulationListView_SelectedIndexChanged);
            kalkulationSuchPanel1.KalkulationListView.ItemActivate += new EventHandler(KalkulationListView_ItemActivate);
            einr = ZephirEinrichtung.GetEinrichtung();
            dgFaktor.DefaultCellStyle.Format = einr.MengenangabenFormat;
            // Applies the grid colours that match the edit state reached through
            // Editiermodus(false) above.
            Bearbeitungsmodus = editiermodus;

            // Outside edit mode the quantity and unit columns are made read-only; the inline edit
            // handlers only act on the factor column, and new quantities come from
            // MengenStaffelZuoDlg.
            if (!bearbeiten)
            {
                dgMgAb.ReadOnly = true;
                dgEinheit.ReadOnly = true;
            }
        }


        public Kalkulation GewaehlteKalkulation
        {
            get { return aktKalkulation; }
        }

        /// <summary>
        /// Setting this recolours the grid and its three cell styles between protected and default
        /// colours; it does not change which cells are editable.
        /// </summary>
        public bool Bearbeitungsmodus
        {
            get
            {
                return bearbeiten;
            }
            set
            {
                if (!value)
                {
                    dvgMengenstaffel.BackgroundColor = ZephirColors.ProtectedBackColor;
                    dvgMengenstaffel.ForeColor = ZephirColors.ProtectedFontColor;
                    dataGridViewCellStyle1.BackColor = ZephirColors.ProtectedBackColor;
                    dataGridViewCellStyle1.ForeColor = ZephirColors.ProtectedFontColor;
                    dataGridViewCellStyle2.BackColor = ZephirColors.ProtectedBackColor;
                    dataGridViewCellStyle2.ForeColor = ZephirColors.ProtectedFontColor;
                    dataGridViewCellStyle3.BackColor = ZephirColors.ProtectedBackColor;
                    dataGridViewCellStyle3.ForeColor = ZephirColors.ProtectedFontColor;
                }
                else
                {
                    dvgMengenstaffel.BackgroundColor = ZephirColors.DefaultBackColor;
                    dvgMengenstaffel.ForeColor = ZephirColors.DefaultFontColor;
                    dataGridViewCellStyle1.BackColor = ZephirColors.DefaultBackColor;
                    dataGridViewCellStyle1.ForeColor = ZephirColors.DefaultFontColor;
                    dataGridViewCellStyle2.BackColor = ZephirColors.DefaultBackColor;
                    dataGridViewCellStyle2.ForeColor = ZephirColors.DefaultFontColor;
                    dataGridViewCellStyle3.BackColor = ZephirColors.DefaultBackColor;
                    dataGridViewCellStyle3.ForeColor = ZephirColors.DefaultFontColor;
                }

                bearbeiten = value;
            }
        }

        #region UI-Events

        private void KalkulationListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores selection changes caused by this form's own list updates, and keeps the
            // current record when Speicherabfrage returns false.
            if (inserting || !Speicherabfrage())
                return;

            // Resets to the empty state first, leaving edit mode and clearing aktKalkulation, so
            // the following load always starts from a blank mask.
            KeineKalkulationAusgewaehlt();

            if (kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count > 0)
            {
                // The list item's Tag holds the scheme ID as an int; a fresh Kalkulation is loaded
                // from it instead of reusing the previous object.
                aktKalkulation = new Kalkulation((int)kalkulationSuchPanel1.KalkulationListView.Items[kalkulationSuchPanel1.KalkulationListView.SelectedIndices[0]].Tag);
                MaskenLaden();
            }
            else
            {
                KeineKalkulationAusgewaehlt();
            }

            UpdateButtons();
        }


        /// <summary>
        /// Activating a list entry opens it for editing, but only when not already editing and the
        /// edit button is enabled.
        /// </summary>
        private void KalkulationListView_ItemActivate(object sender, EventArgs e)
        {
            if (!editiermodus && tsBearbeiten.Enabled)
            {
                Bearbeiten();
            }
        }

        #endregion

        #region Allgemeine Methoden

        protected override void MaskenLaden()
        {
            if (aktKalkulation != null)
            {
                // Fields are filled only when the data tab is visible or the form is in edit mode.
                if (tabControl1.SelectedTab == tabKalk || bearbeiten)
                {
                    tbBezeichnung.Text = aktKalkulation.Bezeichnung;
                    tbNummer.Text = aktKalkulation.Nummer.ToString();
                    datagridviewladen();
                }
            }
            else
            {
                LeereMaskeLaden(tabControl1);
                dvgMengenstaffel.Rows.Clear();
            }
            // The number is always protected, whichever branch ran, so the user can never type a
            // scheme number.
            tbNummer.Protected = true;
        }

        /// <summary>
        /// Rebuilds the whole grid from aktKalkulation; callers rely on it after any dialog or
        /// removal that changes the scale list, and it needs a non-null aktKalkulation.
        /// </summary>
        private void datagridviewladen()
        {
            dvgMengenstaffel.Rows.Clear();

            #region Zeile 0 -> Anlegen Zeile 
            // Row 0 is the blue "Neu" row without a Tag; the edit, double-click and delete
            // handlers all treat index 0 as this row.
            DataGridViewRow zeileneu = new DataGridViewRow();
            zeileneu.DefaultCellStyle.ForeColor = Color.Blue;
            dvgMengenstaffel.Rows.Insert(0, zeileneu);
            dvgMengenstaffel[dgMgAb.Index, 0].Value = WindowsControlLibrary.Globalization.Sprachtools.Translate("Neu");
            #endregion

            if (aktKalkulation.KalkulationCollection != null)
            {
                int count = 1;
                foreach (KalkMengenStaffel staffelelement in aktKalkulation.KalkulationCollection)
                {
                    DataGridViewRow zeile = new DataGridViewRow();
                    zeile.Tag = staffelelement;
                    // Item rows start at index 1 in collection order, each holding its
                    // KalkMengenStaffel in Tag for later edits and removal.
                    dvgMengenstaffel.Rows.Insert(count, zeile);
                    dvgMengenstaffel[dgMgAb.Index, count].Value = staffelelement.MengeAb.Wert.ToString();
                    dvgMengenstaffel[dgEinheit.Index, count].Value = staffelelement.MengeAb.AktEinheit.Bezeichnung;
                    // A zero factor is shown as "1,0" plus padding: EinzelpreiseNKS_PPS 2 gives
                    // "1,00", 3 gives "1,000", otherwise MengenAngabenNKS_PPS 4 gives "1,0000",
                    // else "1,0"; a non-zero factor is shown with its own ToString.
                    dvgMengenstaffel[dgFaktor.Index, count].Value = ((staffelelement.Faktor == 0) ? "1,0" + ((einr.EinzelpreiseNKS_PPS == 2) ? "0" : ((einr.EinzelpreiseNKS_PPS == 3) ? "00" : (einr.MengenAngabenNKS_PPS == 4) ? "000" : "")) : staffelelement.Faktor.ToString());
                    count++;
                }
            }
        }

        protected override void UpdateButtons()
        {
            // Save and discard are enabled only for a loaded record that is modified or new.
            bool canSaveReject = aktKalkulation != null && (aktKalkulation.Modified || aktKalkulation.IsNew);

            tsVerwerfen.Enabled = canSaveReject;
            tsSpeichern.Enabled = canSaveReject;
            tsBearbeiten.Enabled = aktKalkulation != null && !editiermodus;
            // With a list selection most buttons depend on aktKalkulation and the edit mode;
            // without one only Neu stays enabled.
            if (kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count > 0)
            {
                tsLöschen.Enabled = aktKalkulation != null && !aktKalkulation.IsNew && !editiermodus;
                tsNeu.Enabled = aktKalkulation != null;
                tsKopieren.Enabled = aktKalkulation != null && !editiermodus;
                tsStaffelGenerator.Enabled = aktKalkulation != null && editiermodus;              
            }
            else 
            {
                tsBearbeiten.Enabled = false;
                tsLöschen.Enabled = false;
                tsNeu.Enabled = true;
                tsKopieren.Enabled = false;
                tsStaffelGenerator.Enabled = false;
            }

            // The scheme with ID 1 can never be deleted from this form, whatever the other
            // conditions.
            if (aktKalkulation != null && aktKalkulation.ID == 1)
                tsLöschen.Enabled = false;            

            PrepareButtons(SuchDialogModus);            
        }

        /// <summary>
        /// Copies the saved values back into the matching list entry, padding its subitems to the
        /// column count so indices 0 to 5 exist, then re-sorts by the first column.
        /// </summary>
        private void UpdateListView()
        {
            inserting = true;
            ListViewItem aktItem = kalkulationSuchPanel1.KalkulationListView.FindByTag(aktKalkulation.ID);
            if (aktItem != null)
            {
                while (aktItem.SubItems.Count < kalkulationSuchPanel1.KalkulationListView.Columns.Count)
                    aktItem.SubItems.Add("");

                aktItem.SubItems[0].Text = aktKalkulation.Nummer.ToString();
                aktItem.SubItems[1].Text = aktKalkulation.Bezeichnung.ToString();
                aktItem.SubItems[2].Text = aktKalkulation.FaktorPersonal.ToString();
                aktItem.SubItems[3].Text = aktKalkulation.FaktorMaterial.ToString();
                aktItem.SubItems[4].Text = aktKalkulation.FaktorFremdleistung.ToString();
                aktItem.SubItems[5].Text = aktKalkulation.FaktorRessourcen.ToString();
                kalkulationSuchPanel1.KalkulationListView.SortBy(0, true);
            }
            inserting = false;
        }


        /// <summary>
        /// Leaves edit mode, clears the mask unless the base class's pageflag is set, and drops the
        /// current record.
        /// </summary>
        private void KeineKalkulationAusgewaehlt()
        {
            BearbeitenVerlassen(true);
            if (!pageflag)
            {
                LeereMaskeLaden(this);
                dvgMengenstaffel.Rows.Clear();
            }
            Bearbeitungsmodus = false;
            aktKalkulation = null;
            UpdateButtons();
        }
        #endregion

        protected override IDatensatz Datensatz
        {
            get { return aktKalkulation; }
        }


        #region Event-Handlers

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {

            // The generator dialog works on aktKalkulation directly; the grid is rebuilt after it
            // closes, whatever the dialog result.
            if (e.ClickedItem == tsStaffelGenerator)
            {
                using (KalkStaffelGeneratorDialog dialog = new KalkStaffelGeneratorDialog(aktKalkulation))
                {
                    dialog.ShowDialog(this);
                    datagridviewladen();
                    UpdateButtons();
                }
            }
            else
                if (e.ClickedItem == tsBeenden) Close();
                else if (e.ClickedItem == tsBearbeiten) BearbeitenAusführen();
                else if (e.ClickedItem == tsSpeichern) SpeichernAusführen();
                else base.OnToolstripItemClick(e);
        }

        /// <summary>
        /// Only the name is copied from the mask; number and scale factors are not taken from
        /// controls here.
        /// </summary>
        private void DatenAusDialog()
        {
            aktKalkulation.Bezeichnung = tbBezeichnung.Text;
        }

        protected override void Neu()
        {
            #region Zugangskontrolle
            // The order matters: the new record is created and shown before its list entry is
            // added, and inserting is raised around InsertNewItem so the resulting selection
            // change does not reload or reset it.
            if (inserting)
                return;

            if (Speicherabfrage() && tsNeu.Enabled)
            {
                BearbeitenVerlassen(true);
                LeereMaskeLaden(tabControl1);
                dvgMengenstaffel.Rows.Clear();
                Editiermodus(true);

                aktKalkulation = new Kalkulation();
                // New schemes start with Status false before the mask is filled.
                aktKalkulation.Status = false;
                MaskenLaden();

                inserting = true;
                ListViewItem item = new ListViewItem();
                item = kalkulationSuchPanel1.KalkulationListView.InsertNewItem(aktKalkulation.ID);
                item.SubItems[0].Text = aktKalkulation.Nummer.ToString();
                inserting = false;

                UpdateButtons();
            }
            #endregion
        }

        /// <summary>
        /// Returns when nothing is selected or the record is already in edit mode; an
        /// ApplicationException from QueryEditmode is reported, and the buttons are refreshed in
        /// every case.
        /// </summary>
        protected override void Bearbeiten()
        {
            if (aktKalkulation == null || aktKalkulation.Editiermodus) 
                return;

            try
            {
                // When QueryEditmode returns true the mask is reloaded before the edit state is
                // switched on.
                if (aktKalkulation.QueryEditmode())
                {
                    MaskenLaden();
                }

                Bearbeitungsmodus = true;
                Editiermodus(true);
                editiermodus = false;
                MaskenLaden();
                editiermodus = true;
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
            finally
            {
                UpdateButtons();
            } 
        }

        /// <summary>
        /// Returns false when a control fails validation or saving raises an ApplicationException;
        /// on success the buttons are updated before the list entry, so UpdateListView sees the
        /// saved values.
        /// </summary>
        protected override bool Speichern()
        {
            if (ValidateAllControls(tabControl1))
            {
                try
                {
                    DatenAusDialog();

                    aktKalkulation.SaveKalkulationSchema();

                    UpdateButtons();
                    UpdateListView();

                    return true;
                }
                catch (ApplicationException ex)
                {
                    ZephirEvents.Notification(ex);
                    return false;
                }
            }
            else
            {
                UpdateButtons();
                return false;
            }
        }

        protected override void Verwerfen()
        {
            #region Neues Objekt
            // Rejects only when there is something to discard; otherwise it merely leaves edit
            // mode.
            if (editiermodus && tsVerwerfen.Enabled && (aktKalkulation.Modified || aktKalkulation.IsNew))
            {
                aktKalkulation.Reject();

                Editiermodus(false);
                Bearbeitungsmodus = false;

                // If the rejected record is flagged Deleted, its list entry is removed; the record
                // is then reloaded by ID and the grid rebuilt from the stored data.
                if (aktKalkulation.Deleted)
                {
                    kalkulationSuchPanel1.KalkulationListView.DeleteItem(aktKalkulation.ID);
                }

                aktKalkulation = new Kalkulation(aktKalkulation.ID);
                datagridviewladen();
            }
            else
            {
                Editiermodus(false);
                Bearbeitungsmodus = false;
            }
            #endregion

            UpdateButtons();
        }

        protected override void Löschen()
        {
            #region Löschen
            if (!editiermodus && tsLöschen.Enabled && kalkulationSuchPanel1.KalkulationListView.SelectedItems.Count > 0)
            {
                if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieses Kalkulationsschema wirklich löschen?"),
                                        Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                    == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        bool dialogResult = true;
                        // Counts technology calculation settings whose KalkMengenStaffelID equals
                        // this scheme's ID; any match triggers a second prompt, and answering No
                        // there cancels the delete.
                        if (Convert.ToInt32(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung.getScalar(@"SELECT COUNT(*) FROM technologiekalkeinstellung WHERE KalkMengenStaffelID=" + aktKalkulation.ID.ToString())) > 0)
                            if (MessageBox.Show(this, WindowsControlLibrary.Globalization.Sprachtools.Translate("Dieses Kalkulationsschema wird noch als Kalkulationseinstellung einer Technologie verwendet.") + "\r\n\r\n"
                                                + WindowsControlLibrary.Globalization.Sprachtools.Translate("Falls Sie es löschen, wird das Kalkulationsschema aus der Kalkulationseinstellung gelöscht.") + "\r\n" 
                                                + WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten Sie fortfahren."), Sprachtools.S_Hinweis,
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                                == System.Windows.Forms.DialogResult.No)
                                dialogResult = false;

                        if (dialogResult)
                        {                        
                            aktKalkulation.Delete();
                            // The list entry is removed by the Tag of the first selected list
                            // item.
                            kalkulationSuchPanel1.KalkulationListView.DeleteItem((kalkulationSuchPanel1.KalkulationListView.SelectedItems)[0].Tag);
                        }
                    }
                    catch (ApplicationException ex)
                    {
                        MessageBox.Show(this, ex.Message, WindowsControlLibrary.Globalization.Sprachtools.Translate("Achtung!"), MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                    }
                }
                else return;
            }
            #endregion
            UpdateButtons();
        }
        #endregion  Event-Handlers

        #region WindowsForm-Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; it also wires the grid's edit, double-click and key events and the
        /// context menu, with F7 adding and Delete removing positions.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KalkSchemaForm));
            this.dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabKalk = new System.Windows.Forms.TabPage();
            this.focusableGroupBox2 = new WindowsControlLibrary.FocusableGroupBox();
            this.dvgMengenstaffel = new WindowsControlLibrary.BaseControls.ZephirDataGridView();
            this.dgMgAb = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgEinheit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgFaktor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ctxMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiNeu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLöschen = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbNummer = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
            this.tsStaffelGenerator = new System.Windows.Forms.ToolStripButton();
            this.ilGenerator = new System.Windows.Forms.ImageList(this.components);
            this.kalkulationSuchPanel1 = new PPS.Planung.Technologien.Kalkulation.KalkulationSuchPanel();
            this.panelDetails.SuspendLayout();
            this.splitterDetails.SuspendLayout();
            this.buttonpanel.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabKalk.SuspendLayout();
            this.focusableGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dvgMengenstaffel)).BeginInit();
            this.ctxMenuStrip.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelDetails
            // 
            this.panelDetails.Controls.Add(this.tabControl1);
            this.panelDetails.Location = new System.Drawing.Point(394, 45);
            this.panelDetails.Size = new System.Drawing.Size(563, 549);
            // 
            // splitterDetails
            // 
            this.splitterDetails.Location = new System.Drawing.Point(373, 45);
            this.splitterDetails.MinExtra = 373;
            this.splitterDetails.MinSize = 563;
            this.splitterDetails.Size = new System.Drawing.Size(21, 549);
            // 
            // buttonD
            // 
            this.buttonD.Location = new System.Drawing.Point(0, 1633);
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
            this.buttonpanel.Location = new System.Drawing.Point(0, 557);
            this.buttonpanel.Size = new System.Drawing.Size(373, 37);
            // 
            // tabControl1
            // 
            this.tabControl1.ControlGuid = new System.Guid("231be864-e710-4ba6-b7d4-2af2268fedb7");
            this.tabControl1.Controls.Add(this.tabKalk);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(563, 549);
            this.tabControl1.TabIndex = 46;
            // 
            // tabKalk
            // 
            this.tabKalk.Controls.Add(this.focusableGroupBox2);
            this.tabKalk.Controls.Add(this.groupBox1);
            this.tabKalk.Location = new System.Drawing.Point(4, 24);
            this.tabKalk.Name = "tabKalk";
            this.tabKalk.Size = new System.Drawing.Size(555, 521);
            this.tabKalk.TabIndex = 0;
            this.tabKalk.Text = "Daten";
            // 
            // focusableGroupBox2
            // 
            this.focusableGroupBox2.Controls.Add(this.dvgMengenstaffel);
            this.focusableGroupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.focusableGroupBox2.ForeColor = System.Drawing.Color.Black;
            this.focusableGroupBox2.Location = new System.Drawing.Point(0, 48);
            this.focusableGroupBox2.Name = "focusableGroupBox2";
            this.focusableGroupBox2.Size = new System.Drawing.Size(555, 473);
            this.focusableGroupBox2.TabIndex = 6;
            this.focusableGroupBox2.TabStop = false;
            this.focusableGroupBox2.Text = "Mengenstaffeln";
            // 
            // dvgMengenstaffel
            // 
            this.dvgMengenstaffel.AllowUserToAddRows = false;
            this.dvgMengenstaffel.AllowUserToDeleteRows = false;
            this.dvgMengenstaffel.AllowUserToOrderColumns = true;
            this.dvgMengenstaffel.AllowUserToResizeRows = false;
            this.dataGridViewCellStyle1.Format = "N3";
            this.dvgMengenstaffel.AlternatingRowsDefaultCellStyle = this.dataGridViewCellStyle1;
            this.dvgMengenstaffel.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dvgMengenstaffel.ColumnHeadersHeight = 22;
            this.dvgMengenstaffel.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dvgMengenstaffel.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dgMgAb,
            this.dgEinheit,
            this.dgFaktor});
            this.dvgMengenstaffel.ContextMenuStrip = this.ctxMenuStrip;
            this.dvgMengenstaffel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dvgMengenstaffel.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystroke;
            this.dvgMengenstaffel.GridColor = System.Drawing.Color.Silver;
            this.dvgMengenstaffel.Location = new System.Drawing.Point(3, 17);
            this.dvgMengenstaffel.MultiSelect = true;
            this.dvgMengenstaffel.Name = "dvgMengenstaffel";
            this.dvgMengenstaffel.Protected = false;
            this.dvgMengenstaffel.RowHeadersVisible = false;
            this.dvgMengenstaffel.RowTemplate.Height = 19;
            this.dvgMengenstaffel.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dvgMengenstaffel.ShowCellToolTips = false;
            this.dvgMengenstaffel.ShowEditingIcon = false;
            this.dvgMengenstaffel.Size = new System.Drawing.Size(549, 453);
            this.dvgMengenstaffel.TabIndex = 0;
            this.dvgMengenstaffel.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dvgMengenstaffel_CellBeginEdit);
            this.dvgMengenstaffel.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dvgMengenstaffel_CellEndEdit);
            this.dvgMengenstaffel.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dvgMengenstaffel_CellDoubleClick);
            this.dvgMengenstaffel.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dvgMengenstaffel_KeyDown);
            // 
            // dgMgAb
            // 
            this.dgMgAb.HeaderText = "Menge ab";
            this.dgMgAb.Name = "dgMgAb";
            this.dgMgAb.Width = 127;
            // 
            // dgEinheit
            // 
            this.dgEinheit.HeaderText = "Einheit";
            this.dgEinheit.Name = "dgEinheit";
            this.dgEinheit.Width = 127;
            // 
            // dgFaktor
            // 
            this.dataGridViewCellStyle2.Format = "N4";
            this.dgFaktor.DefaultCellStyle = this.dataGridViewCellStyle2;
            this.dgFaktor.HeaderText = "Faktor";
            this.dgFaktor.Name = "dgFaktor";
            this.dgFaktor.Width = 419;
            // 
            // ctxMenuStrip
            // 
            this.ctxMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNeu,
            this.tsmiLöschen});
            this.ctxMenuStrip.Name = "ctxMenuStrip";
            this.ctxMenuStrip.ShowImageMargin = false;
            this.ctxMenuStrip.Size = new System.Drawing.Size(207, 48);
            // 
            // tsmiNeu
            // 
            this.tsmiNeu.Name = "tsmiNeu";
            this.tsmiNeu.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.tsmiNeu.Size = new System.Drawing.Size(206, 22);
            this.tsmiNeu.Tag = "1";
            this.tsmiNeu.Text = "Neue Position anlegen";
            this.tsmiNeu.Click += new System.EventHandler(this.tsmiNeu_Click);
            // 
            // tsmiLöschen
            // 
            this.tsmiLöschen.Name = "tsmiLöschen";
            this.tsmiLöschen.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.tsmiLöschen.Size = new System.Drawing.Size(206, 22);
            this.tsmiLöschen.Tag = "3";
            this.tsmiLöschen.Text = "Aktuelle Position löschen";
            this.tsmiLöschen.Click += new System.EventHandler(this.tsmiLöschen_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbBezeichnung);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.tbNummer);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(555, 48);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(198, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(84, 21);
            this.label2.TabIndex = 3;
            this.label2.Text = "Bezeichnung";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbBezeichnung
            // 
            this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
            this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbBezeichnung.Location = new System.Drawing.Point(288, 16);
            this.tbBezeichnung.Name = "tbBezeichnung";
            this.tbBezeichnung.Size = new System.Drawing.Size(248, 21);
            this.tbBezeichnung.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "Nummer";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbNummer
            // 
            this.tbNummer.BackColor = System.Drawing.SystemColors.Window;
            this.tbNummer.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbNummer.Location = new System.Drawing.Point(88, 16);
            this.tbNummer.MaxLength = 11;
            this.tbNummer.Name = "tbNummer";
            this.tbNummer.Size = new System.Drawing.Size(104, 21);
            this.tbNummer.TabIndex = 0;
            // 
            // tsStaffelGenerator
            // 
            this.tsStaffelGenerator.AutoSize = false;
            this.tsStaffelGenerator.Image = ((System.Drawing.Image)(resources.GetObject("tsStaffelGenerator.Image")));
            this.tsStaffelGenerator.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsStaffelGenerator.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsStaffelGenerator.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsStaffelGenerator.Name = "tsStaffelGenerator";
            this.tsStaffelGenerator.Size = new System.Drawing.Size(70, 36);
            this.tsStaffelGenerator.Text = "Generator";
            this.tsStaffelGenerator.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsStaffelGenerator.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsStaffelGenerator.ToolTipText = "Öffnet den Staffelgenerator";
            // 
            // ilGenerator
            // 
            this.ilGenerator.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilGenerator.ImageStream")));
            this.ilGenerator.TransparentColor = System.Drawing.Color.Transparent;
            this.ilGenerator.Images.SetKeyName(0, "");
            // 
            // kalkulationSuchPanel1
            // 
            this.kalkulationSuchPanel1.AktTechnologie = null;
            this.kalkulationSuchPanel1.AutomatischeSuche = true;
            this.kalkulationSuchPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kalkulationSuchPanel1.Location = new System.Drawing.Point(0, 45);
            this.kalkulationSuchPanel1.Name = "kalkulationSuchPanel1";
            this.kalkulationSuchPanel1.ProtectedSperre = true;
            this.kalkulationSuchPanel1.Size = new System.Drawing.Size(373, 512);
            this.kalkulationSuchPanel1.SucheBeimStart = true;
            this.kalkulationSuchPanel1.TabIndex = 47;
            // 
            // KalkSchemaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(957, 594);
            this.Controls.Add(this.kalkulationSuchPanel1);
            this.MinimumSize = new System.Drawing.Size(973, 632);
            this.Name = "KalkSchemaForm";
            this.Text = "Kalkulationsvorgabe";
            this.Controls.SetChildIndex(this.panelDetails, 0);
            this.Controls.SetChildIndex(this.splitterDetails, 0);
            this.Controls.SetChildIndex(this.buttonpanel, 0);
            this.Controls.SetChildIndex(this.kalkulationSuchPanel1, 0);
            this.panelDetails.ResumeLayout(false);
            this.splitterDetails.ResumeLayout(false);
            this.buttonpanel.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabKalk.ResumeLayout(false);
            this.focusableGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dvgMengenstaffel)).EndInit();
            this.ctxMenuStrip.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion   // WindowsForm-Designer

        private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
        private System.Windows.Forms.TabPage tabKalk;
        private System.Windows.Forms.GroupBox groupBox1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirLabel label2;
        private KalkulationSuchPanel kalkulationSuchPanel1;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
        private WindowsControlLibrary.SpecialControls.IntegerTextBox tbNummer;
        private WindowsControlLibrary.FocusableGroupBox focusableGroupBox2;
        private System.Windows.Forms.ImageList ilGenerator;
        private ToolStripButton tsStaffelGenerator;
        private System.Windows.Forms.ToolStripMenuItem tsmiNeu;
        private System.Windows.Forms.ToolStripMenuItem tsmiLöschen;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgMgAb;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgEinheit;
        private System.Windows.Forms.DataGridViewTextBoxColumn dgFaktor;
        private WindowsControlLibrary.BaseControls.ZephirDataGridView dvgMengenstaffel;
        /// <summary>
        /// These cell styles are recoloured by the Bearbeitungsmodus setter; style 1 is the
        /// alternating-row style and style 2 the factor column's default style.
        /// </summary>
        private System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1;
        private System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2;
        private System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3;
        private System.Windows.Forms.ContextMenuStrip ctxMenuStrip;

        #region Event-Handlers
        
        /// <summary>
        /// Reopens the add dialog after every OK, rebuilding the grid each time, so several
        /// positions can be entered in a row; any other result ends the loop, and each dialog is
        /// disposed.
        /// </summary>
        private void tsmiNeu_Click(object sender, EventArgs e)
        {
            MengenStaffelZuoDlg staffelwerte = new MengenStaffelZuoDlg(null, null, aktKalkulation,null, null);
            while (staffelwerte.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                staffelwerte.Dispose();
                datagridviewladen();
                staffelwerte = new MengenStaffelZuoDlg(null, null, aktKalkulation,null,null);
            }
            staffelwerte.Dispose();
        }

        private void tsmiLöschen_Click(object sender, EventArgs e)
        {
            if (dvgMengenstaffel.SelectedRows == null)
                return;

            int count = dvgMengenstaffel.SelectedRows.Count;

            // With at most two rows, the "Neu" row plus one position, nothing is removed; for
            // example a scheme with a single scale keeps it.
            if (dvgMengenstaffel.Rows.Count <= 2)
            {
                return;
            }
            else
            {

                string text;
                if (count == 1)
                {
                    // A single selection on the "Neu" row aborts; in a multi-row selection that
                    // row has no Tag and is skipped in the loop below.
                    if (dvgMengenstaffel.SelectedRows[0].Index == 0) return;
                    text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten Sie diese Staffelposition wirklich löschen?");
                }
                else 
                    text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Möchten Sie diese Staffelpositionen wirklich löschen?");

                DialogResult result = MessageBox.Show(this, text,Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                try
                {
                    if (result == DialogResult.Yes)
                    {
                        foreach (DataGridViewRow item in dvgMengenstaffel.SelectedRows)
                        {
                            if (item.Tag != null)
                            {
                                // Each selected position is removed from the scheme object; the
                                // grid is rebuilt once afterwards instead of removing rows one by
                                // one.
                                aktKalkulation.RemoveStaffel((KalkMengenStaffel)item.Tag);
                            }
                        }

                        UpdateButtons();
                        datagridviewladen();
                    }
                }
                catch (Exception ex)
                {
                    ZephirEvents.Notification(ex);
                }               
            }
        }


        /// <summary>
        /// Editing the "Neu" row is always cancelled; the first edit of an unmodified record
        /// switches on Bearbeitungsmodus, requests edit mode and marks the record modified, so save
        /// and discard become available.
        /// </summary>
        private void dvgMengenstaffel_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex > 0)
            {
                if (!aktKalkulation.Modified)
                {
                    Bearbeitungsmodus = true;
                    aktKalkulation.QueryEditmode();
                    aktKalkulation.SetModified();
                }

                DataGridViewRow row = dvgMengenstaffel.Rows[e.RowIndex];
                
                // The factor's value before editing is kept for the restore and comparison in
                // CellEndEdit.
                if (dgFaktor.Index == e.ColumnIndex)
                {
                    oldFaktor = Convert.ToDecimal(row.Cells[e.ColumnIndex].Value);
                    return;
                }
            }
            else e.Cancel = true;
        }

        private void dvgMengenstaffel_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > 0)
            {
                DataGridViewRow row = dvgMengenstaffel.Rows[e.RowIndex];
                decimal ab;
                // A factor that does not parse as a decimal is replaced by the value saved in
                // oldFaktor; text in other columns is not written back to any object.
                if (!decimal.TryParse(row.Cells[e.ColumnIndex].Value.ToString(), out ab)
                    && dgFaktor.Index == e.ColumnIndex)
                {
                    if (dgFaktor.Index == e.ColumnIndex)
                        row.Cells[e.ColumnIndex].Value = oldFaktor;
                    return;
                }

                if (dgFaktor.Index == e.ColumnIndex)
                {
                    // The parsed factor is rounded to four places and shown again as text; it is
                    // written to the KalkMengenStaffel only when it differs from the old value, so
                    // re-entering 1,5 over 1,5 leaves the object untouched.
                    ab = FMath.Round(ab, 4);
                    row.Cells[e.ColumnIndex].Value = ab.ToString();
                    if (oldFaktor != ab)
                    {
                       ((KalkMengenStaffel)row.Tag).Faktor = ab;
                    }
                }
                UpdateButtons();
            }
        }

        private void dvgMengenstaffel_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking an item row starts inline editing unless the row is read-only;
            // double-clicking the "Neu" row opens the add dialog loop, but only when editing or
            // when editing is allowed.
            if (e.RowIndex > 0 && !dvgMengenstaffel.Rows[e.RowIndex].ReadOnly)
            {
                dvgMengenstaffel.BeginEdit(true);
            }
            else if (e.RowIndex == 0 && (editiermodus || tsBearbeiten.Enabled))
            {

                MengenStaffelZuoDlg staffelwerte = new MengenStaffelZuoDlg(null, null, aktKalkulation, null, null);
                while (staffelwerte.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    staffelwerte.Dispose();
                    datagridviewladen();
                    staffelwerte = new MengenStaffelZuoDlg(null, null, aktKalkulation, null, null);
                }
                staffelwerte.Dispose();
            }
        }

        private void dvgMengenstaffel_KeyDown(object sender, KeyEventArgs e)
        {
            // Insert opens the same add dialog loop as the context menu entry; the null event
            // argument is not used by that handler.
            if (e.KeyData == Keys.Insert)
            {
                tsmiNeu_Click(sender,null);
            }
        }
        #endregion
    }
}
