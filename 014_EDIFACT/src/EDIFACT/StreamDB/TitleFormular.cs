/*
 * A window for browsing and editing distribution titles (ISRC, title, artist) from the streamdb
 * database, with a search panel on the left and a tab control on the right holding the detail
 * fields and lists of roles and albums. Selecting exactly one row in the search list loads a
 * DistributionTitle by the row's integer Tag and shows it read-only. Edit mode is entered from the
 * toolbar or by activating a row; text changes then mark the title modified, which enables Save
 * and Discard, and saving writes the fields back and reloads. Every form opened through the bool
 * constructor shares one static connection in StreamDBStatic, which is created when none exists
 * and is closed by the last registered form to close.
 */
namespace EDIFACT.StreamDB
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DatabaseLibrary;
    using DatabaseLibrary.Base;
    using WindowsControlLibrary;
    using WindowsControlLibrary.Base;
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.BaseControls;
    using WindowsControlLibrary.BaseControls.ListViewControl;
    using WindowsControlLibrary.Globalization;
    using WindowsControlLibrary.Misc;
    using CallaTia;

    public class TitleFormular : ZephirBaseForm2
    {
        private DB_Connection streamdbcon;
        private DistributionTitle aktTitle;

        private bool isLoading;
        private bool speichert;

        private System.ComponentModel.IContainer components;

        private TitleSuchPanel ucTitel;
        private ToolStripButton tsImport;
        private ZephirTabControl tcTitel;
        private TabPage tpTitel;
        private TabPage tpAuswertungen;
        private FocusableGroupBox gbTitelinformationen;
        private ZephirLabel laISRC;
        private ZephirTextBox tbISRC;
        private ZephirTextBox tbArtist;
        private ZephirLabel laArtist;
        private FocusableGroupBox gbZuordnungen;
        private RoleListView lvRollen;
        private ZephirSplitter zephirSplitter1;
        private FocusableGroupBox gbAlben;
        private TitleAlbumListView lvAlben;
        private ZephirTextBox tbTitel;
        private ZephirLabel laTitel;
        /// <summary>
        /// Only builds the designer controls; Init is not run here, so an instance made this way
        /// has no connection, import button or list handlers and is never registered in
        /// StreamDBStatic.OpenForms.
        /// </summary>
        public TitleFormular()
            : base(default(CallaTia.LizenzTyp), "")
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// When dialog is true, the OK, Cancel and extend buttons are shown and the search panel is
        /// made 32 pixels shorter so it stays clear of them; isLoading is raised for the whole
        /// setup.
        /// </summary>
        public TitleFormular(bool dialog)
            : this()
        {
            this.isLoading = true;
            this.Init();

            if (dialog)
            {
                this.buOK.Visible = true;
                this.buAbbrechen.Visible = true;
                this.buErweitern.Visible = true;

                this.ucTitel.Size = new System.Drawing.Size(this.ucTitel.Size.Width,
                    this.ucTitel.Size.Height - 32);
            }
            else
            {
                this.buAbbrechen.Visible = false;
                this.buOK.Visible = false;
                this.buErweitern.Visible = false;
            }

            this.isLoading = false;
        }

        private void Init()
        {
            InitZephirBaseClass(this.ucTitel, this.tcTitel, false);

            // The connection is created only when none exists, so a second open form reuses the
            // first form's connection instead of opening another.
            if (StreamDBStatic.StreamDbCon == null)
            {
                StreamDBStatic.StreamDbCon = new DB_Connection("streamdb",
                    User.Current.Datenbankverbindung.Server,
                    User.Current.Datenbankverbindung.Port,
                    User.Current.Datenbankverbindung.User,
                    User.Current.Datenbankverbindung.Password);
            }

            // Index 1 places the import button directly after the first existing toolbar item.
            this.toolStripBase.Items.Insert(1, this.tsImport);

            this.tsImport.ToolTipText = Sprachtools.Translate("Importiert eine Distributionsliste für Audiostreams");
            
            // Registration lets OnClosed tell when the last form using the shared connection has
            // gone.
            StreamDBStatic.OpenForms.Add(this);

            this.streamdbcon = StreamDBStatic.StreamDbCon;
            
            // Changes, New and Delete are hidden; Neu and Löschen are empty in this form.
            this.tsÄnderungen.Visible = false;
            this.tsNeu.Visible = false;
            this.tsLöschen.Visible = false;

            this.ucTitel.VorauswahlSetzen(null);
            this.ucTitel.SucheBeginnen();
            this.ucTitel.SuchfeldFokussieren();

            // Both handlers are bound to whichever list is active at this moment.
            this.ucTitel.ActiveListView.ItemActivate += new EventHandler(this.TitelListView_ItemActivate);
            this.ucTitel.ActiveListView.SelectedIndexChanged += new EventHandler(this.TitelListView_SelectedIndexChanged);

            SetModifiedHandler();
            // The mask stays read-only until Bearbeiten enables it.
            SetEditable(this.tcTitel, false);
            this.UpdateButtons();
        }

        private void SetModifiedHandler()
        {
            this.tbTitel.ContentChanged += new EventHandler(ModifiedHandler);
            this.tbArtist.ContentChanged += new EventHandler(ModifiedHandler);
        }


        private void ResetModifiedHandler()
        {
            // Removing a newly created delegate works because delegates for the same method and
            // target compare equal.
            this.tbTitel.ContentChanged -= new EventHandler(ModifiedHandler);
            this.tbArtist.ContentChanged -= new EventHandler(ModifiedHandler);
        }

        /// <summary>
        /// Only leaves edit mode; the fields and the title's Modified flag are not touched here.
        /// </summary>
        protected override void Verwerfen()
        {
            this.editiermodus = false;
        }

        /// <summary>
        /// With no title loaded, every button is disabled, and the &amp;&amp; on the Save line
        /// keeps aktTitle.Modified from being read on null. With a title loaded, unmodified and not
        /// in edit mode, only Edit and Delete are enabled; after the first change, Save and Discard
        /// are enabled too.
        /// </summary>
        protected override void UpdateButtons()
        {
            bool edit = this.aktTitle != null;

            this.tsBearbeiten.Enabled = edit && (!this.editiermodus);
            this.tsSpeichern.Enabled = edit && this.aktTitle.Modified;
            this.tsVerwerfen.Enabled = this.tsSpeichern.Enabled;
            this.tsLöschen.Enabled = edit;
        }

        protected override void Neu()
        {
        }

        protected override void Bearbeiten()
        {
            try
            {
                SetEditable(this.tcTitel, true);

                this.editiermodus = true;

                this.UpdateButtons();
            }
            catch (Exception e)
            {
                MessageBox.Show(this, e.Message);
            }
        }

        protected override void Löschen()
        {
        }

        /// <summary>
        /// Requires aktTitle to be non-null; AktTitel and aktTitle are the same object.
        /// </summary>
        protected override void MaskenLaden()
        {
            this.tbISRC.Text = this.aktTitle.Isrc;
            this.tbTitel.Text = this.aktTitle.Title;
            this.tbArtist.Text = this.aktTitle.Artist;

            this.lvRollen.FillListView(this.AktTitel, null, null, null);
            this.lvAlben.FillListView(this.aktTitle);
        }

        /// <summary>
        /// The ISRC is copied back too, but its box is read-only, so this normally writes back the
        /// loaded value.
        /// </summary>
        private void DatenAusDialog()
        {
            this.aktTitle.Isrc = this.tbISRC.Text;
            this.aktTitle.Title = this.tbTitel.Text;
            this.aktTitle.Artist = this.tbArtist.Text;
        }

        protected override bool Speichern()
        {
            // The speichert flag blocks re-entry while a save is running, so a nested call returns
            // false instead of saving twice.
            if (this.aktTitle != null && !speichert)
            {
                try
                {
                    if (ValidateAllControls(this.tcTitel))
                    {
                        speichert = true;
                        
                        // The fields must be copied into the title before Save, or the typed
                        // values would be lost.
                        this.DatenAusDialog();
                        
                        this.aktTitle.Save();
                        
                        this.UpdateButtons();
                        
                        this.Neuladen();
                        
                        speichert = false;
                        
                        this.ucTitel.ActiveListView.Focus();
                        
                        return true;
                    }
                    else
                    {
                        this.UpdateButtons();
                        speichert = false;
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // The flag is cleared on failure too, otherwise every later save would be
                    // refused.
                    speichert = false;
                    ZephirEvents.Notification(ex);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        protected override IDatensatz Datensatz
        {
            get { return this.aktTitle; }
        }

        public DistributionTitle AktTitel
        {
            get { return this.aktTitle; }
        }

        private void ModifiedHandler(object sender, EventArgs args)
        {
            // Changes are ignored when nothing is loaded or edit mode is off. This is why the text
            // assignments in MaskenLaden do not mark a title modified: selection clears edit mode
            // before the mask is filled.
            if (this.aktTitle == null || editiermodus == false)
            {
                return;
            }

            // Once the title is modified, later keystrokes return here, so the buttons are
            // refreshed only on the first change.
            if (this.aktTitle.Modified == true)
            {
                return;
            }

            this.aktTitle.SetModified();

            this.UpdateButtons();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // ContentChanged events raised during the base closing logic no longer reach
            // ModifiedHandler; the handlers are attached again if the close is cancelled.
            ResetModifiedHandler();

            base.OnClosing(e);
            if (e.Cancel)
                SetModifiedHandler();
        }

        protected override void OnClosed(EventArgs e)
        {
            // The Contains check skips forms that were never registered, such as those made with
            // the parameterless constructor.
            if (StreamDBStatic.OpenForms.Contains(this))
            {
                StreamDBStatic.OpenForms.Remove(this);

                // When the count reaches zero, the shared connection is closed and cleared, so the
                // next form opened creates a new one.
                if (StreamDBStatic.OpenForms.Count == 0)
                {
                    StreamDBStatic.StreamDbCon.Close();
                    StreamDBStatic.StreamDbCon = null;
                }
            }
            base.OnClosed(e);
        }

        public void TitelListView_SelectedIndexChanged(object sender, System.EventArgs args)
        {
            // Zero or several selected rows leave the current title and mask as they are.
            if (this.ucTitel.ActiveListView.SelectedItems.Count == 1)
            {
                try
                {
                    // Edit mode is cleared before anything else, so the text set by MaskenLaden
                    // does not count as a change.
                    this.editiermodus = false;

                    Speicherabfrage();

                    // The count is checked again because Speicherabfrage runs between the first
                    // check and this point.
                    if (this.ucTitel.ActiveListView.SelectedItems.Count > 0)
                    {
                        this.aktTitle = new DistributionTitle(this.streamdbcon);

                        // The Tag must hold a boxed int; any other value throws, and the catch
                        // below clears the mask.
                        this.aktTitle.Load((int)this.ucTitel.ActiveListView.SelectedItems[0].Tag);

                        this.MaskenLaden();
                    }
                    else
                    {
                        this.aktTitle = null;

                        if (this.ucTitel.ActiveListView.FocusedItem != null)
                        {
                            this.ucTitel.ActiveListView.FocusedItem.Selected = false;
                        }

                        this.LeereMaskeLaden(this.tcTitel);

                        SetEditable(this.tcTitel, false);
                    }

                    SetEditable(this.tcTitel, false);

                    this.UpdateButtons();
                }
                catch (Exception ex)
                {
                    // Any failure while loading leaves the form empty, read-only and with its
                    // buttons refreshed before the error is reported.
                    this.aktTitle = null;
                    this.LeereMaskeLaden(this.tcTitel);
                    SetEditable(this.tcTitel, false);
                    this.UpdateButtons();
                    ZephirEvents.Notification(ex);
                }
            }
        }

        public void TitelListView_ItemActivate(object sender, System.EventArgs args)
        {
            // tsBearbeiten is enabled only when a title is loaded and edit mode is off, so
            // activating a row while already editing does nothing.
            if (this.aktTitle != null && this.tsBearbeiten.Enabled)
            {
                this.Bearbeiten();
            }
        }

        protected override void OnToolstripItemClick(ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == this.tsImport)
            {
                try
                {
                    // The import form is created only when BeginAddChild returns true.
                    if (MdiHelper.BeginAddChild(typeof(DistributionListImportFormular)))
                    {
                        DistributionListImportFormular formular = new DistributionListImportFormular();

                        MdiHelper.EndAddChild(formular);
                    }
                }
                catch (Exception ex)
                {
                    // EndAddChild(null) ends the add that was started; a LicenseException is
                    // swallowed after that, and any other exception is rethrown.
                    MdiHelper.EndAddChild(null);

                    if (!(ex is CallaTia.LicenseException))
                    {
                        throw;
                    }
                }
            }
            else
            {
                base.OnToolstripItemClick(e);
            }
        }

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only when called from Dispose, not from
            // a finalizer.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TitleFormular));
            this.tsImport = new System.Windows.Forms.ToolStripButton();
            this.ucTitel = new EDIFACT.StreamDB.TitleSuchPanel();
            this.tcTitel = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpTitel = new System.Windows.Forms.TabPage();
            this.gbZuordnungen = new WindowsControlLibrary.FocusableGroupBox();
            this.lvRollen = new EDIFACT.StreamDB.RoleListView();
            this.zephirSplitter1 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbAlben = new WindowsControlLibrary.FocusableGroupBox();
            this.lvAlben = new EDIFACT.StreamDB.TitleAlbumListView();
            this.gbTitelinformationen = new WindowsControlLibrary.FocusableGroupBox();
            this.tbArtist = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laArtist = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbTitel = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laTitel = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tbISRC = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laISRC = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.tpAuswertungen = new System.Windows.Forms.TabPage();
            this.tcTitel.SuspendLayout();
            this.tpTitel.SuspendLayout();
            this.gbZuordnungen.SuspendLayout();
            this.gbAlben.SuspendLayout();
            this.gbTitelinformationen.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(276, 601);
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
            this.buErweitern.Location = new System.Drawing.Point(356, 601);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(198, 601);
            // 
            // tsImport
            // 
            this.tsImport.AutoSize = false;
            this.tsImport.Image = ((System.Drawing.Image)(resources.GetObject("tsImport.Image")));
            this.tsImport.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsImport.Name = "tsImport";
            this.tsImport.Size = new System.Drawing.Size(70, 36);
            this.tsImport.Text = "Import";
            this.tsImport.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.tsImport.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            // 
            // ucTitel
            // 
            this.ucTitel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.ucTitel.AutomatischeSuche = true;
            this.ucTitel.Location = new System.Drawing.Point(0, 48);
            this.ucTitel.Name = "ucTitel";
            this.ucTitel.ProtectedSperre = true;
            this.ucTitel.Size = new System.Drawing.Size(394, 544);
            this.ucTitel.SucheBeimStart = true;
            this.ucTitel.TabIndex = 48;
            // 
            // tcTitel
            // 
            this.tcTitel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcTitel.ControlGuid = new System.Guid("c490979b-dea1-43f8-a18b-a3792a969d59");
            this.tcTitel.Controls.Add(this.tpTitel);
            this.tcTitel.Controls.Add(this.tpAuswertungen);
            this.tcTitel.Location = new System.Drawing.Point(396, 48);
            this.tcTitel.Name = "tcTitel";
            this.tcTitel.SelectedIndex = 0;
            this.tcTitel.Size = new System.Drawing.Size(568, 580);
            this.tcTitel.TabIndex = 1;
            // 
            // tpTitel
            // 
            this.tpTitel.BackColor = System.Drawing.SystemColors.Control;
            this.tpTitel.Controls.Add(this.gbZuordnungen);
            this.tpTitel.Controls.Add(this.zephirSplitter1);
            this.tpTitel.Controls.Add(this.gbAlben);
            this.tpTitel.Controls.Add(this.gbTitelinformationen);
            this.tpTitel.Location = new System.Drawing.Point(4, 24);
            this.tpTitel.Name = "tpTitel";
            this.tpTitel.Padding = new System.Windows.Forms.Padding(3);
            this.tpTitel.Size = new System.Drawing.Size(560, 552);
            this.tpTitel.TabIndex = 0;
            this.tpTitel.Text = "Titel";
            // 
            // gbZuordnungen
            // 
            this.gbZuordnungen.Controls.Add(this.lvRollen);
            this.gbZuordnungen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbZuordnungen.Location = new System.Drawing.Point(3, 218);
            this.gbZuordnungen.Name = "gbZuordnungen";
            this.gbZuordnungen.Size = new System.Drawing.Size(554, 331);
            this.gbZuordnungen.TabIndex = 3;
            this.gbZuordnungen.TabStop = false;
            this.gbZuordnungen.Text = "Zuordnungen";
            // 
            // lvRollen
            // 
            this.lvRollen.AllowColumnReorder = true;
            this.lvRollen.AllowDrop = true;
            this.lvRollen.BackColor = System.Drawing.SystemColors.Window;
            this.lvRollen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRollen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvRollen.FullRowSelect = true;
            this.lvRollen.GridLines = true;
            this.lvRollen.HideSelection = false;
            this.lvRollen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvRollen.Location = new System.Drawing.Point(3, 17);
            this.lvRollen.MultiSelect = true;
            this.lvRollen.Name = "lvRollen";
            this.lvRollen.Protected = false;
            this.lvRollen.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvRollen.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvRollen.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvRollen.RecoverText = "";
            this.lvRollen.Size = new System.Drawing.Size(548, 311);
            this.lvRollen.SpalteAnpassen = true;
            this.lvRollen.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0};
            this.lvRollen.TabIndex = 0;
            this.lvRollen.UseCompatibleStateImageBehavior = false;
            this.lvRollen.View = System.Windows.Forms.View.Details;
            // 
            // zephirSplitter1
            // 
            this.zephirSplitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter1.Location = new System.Drawing.Point(3, 203);
            this.zephirSplitter1.MinExtra = 50;
            this.zephirSplitter1.MinSize = 50;
            this.zephirSplitter1.Name = "zephirSplitter1";
            this.zephirSplitter1.Size = new System.Drawing.Size(554, 15);
            this.zephirSplitter1.TabIndex = 5;
            this.zephirSplitter1.TabStop = false;
            // 
            // gbAlben
            // 
            this.gbAlben.Controls.Add(this.lvAlben);
            this.gbAlben.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbAlben.Location = new System.Drawing.Point(3, 81);
            this.gbAlben.Name = "gbAlben";
            this.gbAlben.Size = new System.Drawing.Size(554, 122);
            this.gbAlben.TabIndex = 4;
            this.gbAlben.TabStop = false;
            this.gbAlben.Text = "Enthalten in Alben";
            // 
            // lvAlben
            // 
            this.lvAlben.AllowColumnReorder = true;
            this.lvAlben.AllowDrop = true;
            this.lvAlben.BackColor = System.Drawing.SystemColors.Window;
            this.lvAlben.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAlben.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvAlben.FullRowSelect = true;
            this.lvAlben.GridLines = true;
            this.lvAlben.HideSelection = false;
            this.lvAlben.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvAlben.Location = new System.Drawing.Point(3, 17);
            this.lvAlben.MultiSelect = true;
            this.lvAlben.Name = "lvAlben";
            this.lvAlben.Protected = false;
            this.lvAlben.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.lvAlben.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.lvAlben.RecoverIndexes = new int[] {
        -1,
        -1};
            this.lvAlben.RecoverText = "";
            this.lvAlben.Size = new System.Drawing.Size(548, 102);
            this.lvAlben.SpalteAnpassen = true;
            this.lvAlben.SpaltenGeschützt = new int[] {
        0,
        0,
        0};
            this.lvAlben.TabIndex = 0;
            this.lvAlben.UseCompatibleStateImageBehavior = false;
            this.lvAlben.View = System.Windows.Forms.View.Details;
            // 
            // gbTitelinformationen
            // 
            this.gbTitelinformationen.Controls.Add(this.tbArtist);
            this.gbTitelinformationen.Controls.Add(this.laArtist);
            this.gbTitelinformationen.Controls.Add(this.tbTitel);
            this.gbTitelinformationen.Controls.Add(this.laTitel);
            this.gbTitelinformationen.Controls.Add(this.tbISRC);
            this.gbTitelinformationen.Controls.Add(this.laISRC);
            this.gbTitelinformationen.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbTitelinformationen.Location = new System.Drawing.Point(3, 3);
            this.gbTitelinformationen.Name = "gbTitelinformationen";
            this.gbTitelinformationen.Size = new System.Drawing.Size(554, 78);
            this.gbTitelinformationen.TabIndex = 0;
            this.gbTitelinformationen.TabStop = false;
            this.gbTitelinformationen.Text = "Titelinformationen";
            // 
            // tbArtist
            // 
            this.tbArtist.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbArtist.Location = new System.Drawing.Point(226, 45);
            this.tbArtist.MaxLength = 32767;
            this.tbArtist.Name = "tbArtist";
            this.tbArtist.Size = new System.Drawing.Size(322, 21);
            this.tbArtist.TabIndex = 7;
            // 
            // laArtist
            // 
            this.laArtist.Location = new System.Drawing.Point(183, 47);
            this.laArtist.Name = "laArtist";
            this.laArtist.Size = new System.Drawing.Size(40, 19);
            this.laArtist.TabIndex = 6;
            this.laArtist.Text = "Artist";
            this.laArtist.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbTitel
            // 
            this.tbTitel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTitel.Location = new System.Drawing.Point(226, 18);
            this.tbTitel.MaxLength = 32767;
            this.tbTitel.Name = "tbTitel";
            this.tbTitel.Size = new System.Drawing.Size(322, 21);
            this.tbTitel.TabIndex = 3;
            // 
            // laTitel
            // 
            this.laTitel.Location = new System.Drawing.Point(183, 20);
            this.laTitel.Name = "laTitel";
            this.laTitel.Size = new System.Drawing.Size(40, 19);
            this.laTitel.TabIndex = 2;
            this.laTitel.Text = "Titel";
            this.laTitel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbISRC
            // 
            this.tbISRC.BackColor = System.Drawing.Color.Beige;
            this.tbISRC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbISRC.Location = new System.Drawing.Point(66, 18);
            this.tbISRC.MaxLength = 32767;
            this.tbISRC.Name = "tbISRC";
            this.tbISRC.Protected = true;
            this.tbISRC.ProtectedSperre = true;
            this.tbISRC.ReadOnly = true;
            this.tbISRC.Size = new System.Drawing.Size(106, 21);
            this.tbISRC.TabIndex = 1;
            this.tbISRC.TabStop = false;
            // 
            // laISRC
            // 
            this.laISRC.AutoSize = true;
            this.laISRC.Location = new System.Drawing.Point(7, 21);
            this.laISRC.Name = "laISRC";
            this.laISRC.Size = new System.Drawing.Size(36, 15);
            this.laISRC.TabIndex = 0;
            this.laISRC.Text = "ISRC";
            this.laISRC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tpAuswertungen
            // 
            this.tpAuswertungen.BackColor = System.Drawing.SystemColors.Control;
            this.tpAuswertungen.Location = new System.Drawing.Point(4, 24);
            this.tpAuswertungen.Name = "tpAuswertungen";
            this.tpAuswertungen.Padding = new System.Windows.Forms.Padding(3);
            this.tpAuswertungen.Size = new System.Drawing.Size(560, 552);
            this.tpAuswertungen.TabIndex = 1;
            this.tpAuswertungen.Text = "Auswertungen";
            // 
            // TitleFormular
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(964, 630);
            this.Controls.Add(this.tcTitel);
            this.Controls.Add(this.ucTitel);
            this.Name = "TitleFormular";
            this.Text = "StreamDB - Titel";
            this.Controls.SetChildIndex(this.buErweitern, 0);
            this.Controls.SetChildIndex(this.buOK, 0);
            this.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.Controls.SetChildIndex(this.ucTitel, 0);
            this.Controls.SetChildIndex(this.tcTitel, 0);
            this.tcTitel.ResumeLayout(false);
            this.tpTitel.ResumeLayout(false);
            this.gbZuordnungen.ResumeLayout(false);
            this.gbAlben.ResumeLayout(false);
            this.gbTitelinformationen.ResumeLayout(false);
            this.gbTitelinformationen.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
