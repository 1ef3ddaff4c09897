/*
 * Maintains currency master records in a window. A search panel lists the currencies, and
 * selecting one loads it through Währung.GetByID into the detail tab. The toolbar overrides for
 * new, edit, save, discard and delete move that record through the base form's edit mode. A second
 * tab reads the daily reference-rate XML feed, walks its elements into UpdateWährung pairs of
 * currency code and rate, and lists them with checkboxes. Saving writes the checked rates and the
 * feed date into the matching currency records. The currency field is the state most methods
 * share, and KurseNeuAbgefragt keeps save enabled until Speichern has transferred fetched rates.
 */
using DatabaseLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Benutzerverwaltung;

using CallaTia;
using WindowsControlLibrary;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace WährungsModul
{
	/// <summary>
	/// Zusammenfassung für WährungsFormular.
    /// </summary>
    public partial class WährungsFormular : ZephirBaseForm
    {
        /// <summary>
        /// Record shown in the detail mask; null when nothing is selected or after a delete, and
        /// exposed to the base form through Datensatz.
        /// </summary>
        Währung currency;
        /// <summary>
        /// Set only while Neu adds and selects its new list item, so
        /// WährungsListView_SelectedIndexChanged ignores the selection events that raises.
        /// </summary>
        bool insertingWährung;
        /// <summary>
        /// Set by the ID constructor when the requested currency was found, so OnActivated loads it
        /// and enters edit mode once, then clears it.
        /// </summary>
        bool zumBearbeiten = false;
        /// <summary>
        /// True after rates were fetched and before Speichern transferred them; UpdateButtons
        /// treats it like an unsaved change.
        /// </summary>
        bool KurseNeuAbgefragt = false;
        /// <summary>
        /// Extra toolbar button that the constructor inserts and OnToolbarButtonClick handles
        /// itself instead of passing it to the base form.
        /// </summary>
        ToolBarButton buKurse = new ToolBarButton("Kurse Neu");
        WindowsControlLibrary.FocusableGroupBox focusableGroupBox1;
        System.Windows.Forms.TabPage tcWährung;
        WindowsControlLibrary.BaseControls.ZephirLabel label1;
        WindowsControlLibrary.BaseControls.ZephirLabel label2;
        WindowsControlLibrary.BaseControls.ZephirLabel label7;
        WindowsControlLibrary.BaseControls.ZephirLabel label4;
        WindowsControlLibrary.BaseControls.ZephirLabel label5;
        WindowsControlLibrary.BaseControls.ZephirLabel label6;
        WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
        WindowsControlLibrary.SpecialControls.IntegerTextBox tbWährungMenge;
        WindowsControlLibrary.BaseControls.ZephirTextBox tbWährungKurzBezeich;
        WindowsControlLibrary.BaseControls.ZephirTextBox tbZwRnd;
        WindowsControlLibrary.SpecialControls.IntegerTextBox tbNK;
        WindowsControlLibrary.SpecialControls.DecimalTextBox tbKurs;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private WindowsControlLibrary.WährungsSuchPanel ucSuchPanel;
		private System.Windows.Forms.TabPage tabKurse;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private System.Windows.Forms.Button buMark;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbStand;
		private System.Windows.Forms.ImageList imageList2;
        private WindowsControlLibrary.BaseControls.ZephirLabel label8;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbWKZ;
		private System.Windows.Forms.GroupBox gbUpdate;
		private System.Windows.Forms.GroupBox gbKurse;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvKurse;
		private System.Windows.Forms.ColumnHeader chWährung;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateKurs;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private System.Windows.Forms.ColumnHeader chKurs;

        /// <summary>
        /// Pairs parsed from the feed by GetKurseFromDoc; LadeKurse replaces the list before each
        /// parse.
        /// </summary>
        public ArrayList neueKurse;
		/// <summary>
		/// Feed date from the time attribute; GleicheKurseAb stamps it as Stand on every rate it
		/// saves.
		/// </summary>
		public DateTime Aktualisierungsdatum;
		/// <summary>
		/// State of the select-all toggle; it changes only through buMark_Click and not when single
		/// boxes are checked by hand.
		/// </summary>
		private bool markiert = false;

        /// <summary>
        /// Controls must exist before anything below touches them, so InitializeComponent runs
        /// first. user and dbConn are set before the search panel gets its database, and the search
        /// runs before UpdateButtons so the list is filled when the button state is first computed.
        /// </summary>
        public WährungsFormular(User user) : base(CallaTia.LizenzTyp.Professional, string.Format("{0:00}", (int)Module.Stammdaten))
		{   
            InitializeComponent();
            if (this.ucSuchPanel != null)
                ucSuchPanel.Load += new EventHandler(DatensatzWurdeVerändert);
            this.InitZephirBaseClass(this.ucSuchPanel, this.tcFormular, false);
            this.user = user;
            this.dbConn = user.Datenbankverbindung;

            this.ucSuchPanel.tbSuchText.Text = Sprachtools.Translate("*");
            ucSuchPanel.DataBase = dbConn;
            dbConn = user.Datenbankverbindung;

            buKurse.ImageIndex = AddImageToImageList(imageList2.Images[0]);
            // Places the rate button at position 7 among the base form's toolbar buttons.
            toolBar.Buttons.Insert(7, buKurse);

            //Tooltips setzen
            buKurse.ToolTipText = "Kurse aus dem Internet (www.ecb.int) laden";

			// No record is loaded yet, so every record action starts disabled.
			this.buSpeichern.Enabled = false;
			this.buVerwerfen.Enabled = false;
			this.buLöschen.Enabled = false;
            this.buKopieren.Visible = false;
			this.buBearbeiten.Enabled = false;

            this.ucSuchPanel.WährungsListView.SelectedIndexChanged += new EventHandler(WährungsListView_SelectedIndexChanged);
            this.ucSuchPanel.WährungsListView.ItemActivate += new EventHandler(WährungsListView_ItemActivate);

            foreach (TabPage tp in this.tcFormular.TabPages)
                ChangedHandlerInstallieren(tp);

            // Starts with an empty mask; a record is loaded only when the list selection changes.
            this.LeereMaskeLaden(tcWährung);
            
            ucSuchPanel.SucheBeginnen();
            
            this.UpdateButtons();
        }

        /// <summary>
        /// Opens the window with one currency preselected. If the list has no item tagged with
        /// währungID, the form stays in plain browse mode.
        /// </summary>
        public WährungsFormular(User user, int währungID) : this(user)
        {          
            try
            {
                zumBearbeiten = true;
                ListViewItem tmpLvi = this.ucSuchPanel.WährungsListView.FindByTag(währungID);
                if ( tmpLvi != null )                 
                {
                    tmpLvi.Selected = true;
                    tmpLvi.Focused = true;
                }
                else
                {
                    zumBearbeiten = false;
                }
            }
            catch(ApplicationException exc)
            {
                ZephirEvents.Notification(exc);
            }
        }

        /// <summary>
        /// Save and discard are enabled while the record has unsaved changes or fetched rates are
        /// pending. Edit is enabled only when a record is loaded and the form is not already
        /// editing.
        /// </summary>
        protected override void UpdateButtons()
        {
            if ((currency != null && currency.Modified) || KurseNeuAbgefragt)
            {
                buSpeichern.Enabled = true;
                buVerwerfen.Enabled = true;
            }
            else
            {
                buSpeichern.Enabled = false;
                buVerwerfen.Enabled = false;
            }
            buBearbeiten.Enabled = (currency != null && !this.editiermodus);
            miDatensatzÄnderungen.Enabled = Datensatz != null;
        
        }

        /// <summary>
        /// Lets the base form reach the current record, for example to enable the change-history
        /// menu.
        /// </summary>
        protected override IDatensatz Datensatz
        {
            get { return this.currency; }
        }

        private bool CheckEditableComboBoxesAreValid(int index, TabPage tp, Control c)
        {
            foreach (Control sc in c.Controls)
            {
                if (sc is EditableComboBox)
                    continue;
                if (!CheckEditableComboBoxesAreValid(index, tp, sc))
                    return false;
            }
            return true;
        }
        
        protected override void MaskenLaden()
        {
        }

        /// <summary>
        /// Copies the record's fields into the controls. Edit mode is switched off during the copy
        /// and the caller's mode is restored afterwards.
        /// </summary>
        private void MaskenLaden(Währung währung)
        {
            bool ed = this.editiermodus;
            this.editiermodus = false;

            this.tbBezeichnung.Text = währung.Bezeichnung;
            this.tbWährungKurzBezeich.Text = währung.Kurzbez;
            this.tbKurs.Value = währung.Kurs;
            this.tbNK.Value = währung.Nachkommastellen;
            this.tbWKZ.Text = währung.WKZ;
            this.tbZwRnd.Text = währung.ZwischenRunden;
            this.dateKurs.Value = währung.Stand;

            this.editiermodus = ed;
        }

        /// <summary>
        /// WinForms raises this event for the deselect half of a selection change too, so the first
        /// check skips that case while the list still has items. An empty selection on an empty
        /// list falls through and clears the mask.
        /// </summary>
        public void WährungsListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            //je nach Darstellung den Fokus verschieben oder direkt die Maske laden                
            if (this.ucSuchPanel.WährungsListView.SelectedItems.Count == 0
                    && this.ucSuchPanel.WährungsListView.Items.Count != 0)
                return;

            if (insertingWährung)
                return;

            // Remembers the index before any further selection work, because the catch below needs
            // it when reading the selection again throws.
            int currentIndex = this.ucSuchPanel.WährungsListView.SelectedIndices.Count != 0 ? this.ucSuchPanel.WährungsListView.SelectedIndices[0] : -1;
            //ermöglicht das 2. Anklicken des bereits ausgewählten Items
            //Auswahl aufheben erzeugt eine Ausnahme im Programmablauf, daher stehen die folgenden Befehle weiter unten im Code - also nach dem Merken des derzeitigen Index
            if (this.ucSuchPanel.WährungsListView.SelectedItems.Count != 0)
            {
                // Gives the user the chance to save the previous record before the new one
                // replaces currency.
                Speicherabfrage();
                this.buLöschen.Enabled = true;

                if ( this.pageflag == false) Editiermodus(false);

                try
                {
                    WährungAusgewählt((int)(this.ucSuchPanel.WährungsListView.Items[this.ucSuchPanel.WährungsListView.SelectedIndices[0]]).Tag);
                }
                catch (ArgumentOutOfRangeException)
                {
                    //bei der Auswahl der Währung trat ein Fehler auf
                    WährungAusgewählt((int)(this.ucSuchPanel.WährungsListView.Items[currentIndex]).Tag);
                }
            }
            else if ( this.pageflag == false)
            {
                Editiermodus(false);
                this.LeereMaskeLaden(this.tcWährung);
                this.currency = null;
            }

            UpdateButtons();
        }

        // Holt die Währungsdaten aus der Datenbank
        private void WährungAusgewählt(int währungID)
        {
            currency = Währung.GetByID(währungID);
            this.MaskenLaden(this.currency);
        }

        private void WährungsListView_ItemActivate(object sender, System.EventArgs e)
        {
            Bearbeiten();
        }

        /// <summary>
        /// Creates a record and a matching list item tagged with its ID. The two empty subitems
        /// give it the three cells the display expects. insertingWährung is held around the add and
        /// select, so the selection handler does not reload the unsaved record from the database.
        /// </summary>
        protected override void Neu()
        {
            if (!this.Speicherabfrage())
                return;

            if (!this.buNeu.Enabled)
                return;

            try
            {
                currency = new Währung(dbConn);

                //zunächst normales Item aufbauend auf der Spaltenanzahl
                ListViewItem lvi = new ListViewItem(currency.ID.ToString());
                lvi.SubItems.Add("");
                lvi.SubItems.Add("");
                
                //dann den Tag
                lvi.Tag = currency.ID;
                // jetzt der LV1
                insertingWährung = true;
                this.ucSuchPanel.WährungsListView.Items.Add(lvi);
                lvi.Focused = true;
                lvi.Selected = true;

                lvi.EnsureVisible();
                
                lvi.Tag = currency.ID;

                insertingWährung = false;

                Editiermodus(true);
                // Replaces the item's ID text with Kurzbez and Bezeichnung before the mask is
                // filled.
                UpdateListViewItem();
                MaskenLaden(currency);

                // The default name is written only to the text box, so it reaches the record when
                // Speichern copies the controls.
                tbBezeichnung.Text = Sprachtools.Translate("Neue Währung");               
                tbBezeichnung.Focus();

                buSpeichern.Enabled = true;
                buVerwerfen.Enabled = true;
                buBearbeiten.Enabled = false;
            }
            catch (ApplicationException exc)
            {
                ZephirEvents.Notification(exc);
            }
        }

        /// <summary>
        /// Returns false when save is disabled, validation fails or saving throws. It returns true
        /// when there was nothing to save. Pending feed rates are written first and the pending
        /// flag is cleared after that call.
        /// </summary>
        protected override bool Speichern()
        {
            if (!buSpeichern.Enabled)
                return false;

            if (KurseNeuAbgefragt == true) 
            {
                GleicheKurseAb();
                KurseNeuAbgefragt = false;
            }

            if (currency != null && currency.Modified)
            {
                // A single failing tab stops the save before any control value is copied into the
                // record.
                foreach (TabPage tp in this.tcFormular.TabPages)
                {
                    if (!this.ValidateAllControls(tp))
                        return false;
                }
            
                try
                {
                    currency.Bezeichnung = this.tbBezeichnung.Text;
                    currency.Kurzbez = this.tbWährungKurzBezeich.Text;
                    currency.Kurs = tbKurs.Value;
                    currency.Nachkommastellen = tbNK.Value;
                    currency.ZwischenRunden = this.tbZwRnd.Text;
                    currency.WKZ = this.tbWKZ.Text;

                    currency.Stand = dateKurs.Value;

                    // The list item is refreshed only after a successful save, so its labels match
                    // the stored record.
                    this.currency.Save();
                    UpdateListViewItem();
                    
                    buSpeichern.Enabled = false;
                    buVerwerfen.Enabled = false;
                    //Währung des Mandanten wurde bearbeitet - Einrichtung neu laden
                    if (User.Current.Mandant.WährungID == this.currency.ID)
                        WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung().Load();

                }
                catch (ApplicationException exc)
                {
                    ZephirEvents.Notification(exc);
                    return false;
                }
                ucSuchPanel.SucheBeginnen();
            }
            return true;
        }

        protected override void Bearbeiten()
        {
            if (!this.buBearbeiten.Enabled)
                return;

            this.buBearbeiten.Enabled = false;

            this.tbBezeichnung.Focus();

            Editiermodus(true);

            try
            {
                this.tbZwRnd.Protected = true;
                this.tbWährungMenge.Protected = true;
            }
            catch(ApplicationException exc)
            {
                ZephirEvents.Notification(exc);
            }
        }

        /// <summary>
        /// The record with ID 0 is the standard record and is refused. Otherwise the ID is kept
        /// before currency is nulled, because the list item is removed by that ID.
        /// </summary>
        protected override void Löschen()
        {
            if (!this.buLöschen.Enabled || this.currency == null)
                return;

            try
            {
                if (this.currency.ID == 0)
                {
                    System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Sie können den Standarddatensatz nicht löschen."), Sprachtools.Translate("Löschen nicht möglich"),
                                                                                                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diese Währung löschen wollen?"),
                                                                                        Sprachtools.Translate("Achtung"), MessageBoxButtons.YesNo)
                                                                                            == DialogResult.Yes)
                {
                    int id = this.currency.ID;
                    this.currency.Delete();
                    this.currency = null;
                    this.ucSuchPanel.WährungsListView.DeleteItem(id);

                }
            }
            catch(ApplicationException exc)
            {
                ZephirEvents.Notification(exc);
            }
        }

        /// <summary>
        /// On confirmation the record's changes are rejected and edit mode ends. A record reported
        /// as Deleted after Reject loses its list item, and the list item and mask are then
        /// refilled from the record.
        /// </summary>
        protected override void Verwerfen()
        {
            if (!this.buVerwerfen.Enabled)
                return;

            try
            {
                if (DialogResult.Yes == System.Windows.Forms.MessageBox.Show(
                                                Sprachtools.Translate("Sind Sie sicher dass Sie diesen Eintrag verwerfen wollen?"),
                                                Sprachtools.Translate("Verwerfen"), MessageBoxButtons.YesNo))
                {
                    if (this.currency == null)
                        return;
                    this.currency.Reject();
                    Editiermodus(false);
                    
                    if (this.currency.Deleted)
                        this.ucSuchPanel.WährungsListView.DeleteItem(this.currency.ID);

                    //Name auf der Maske und im Item ersetzen
                    UpdateListViewItem();
                    MaskenLaden(currency);
                }
                // Re-enables edit whether or not the user confirmed.
                buBearbeiten.Enabled = true;
            }
            catch(ApplicationException exc)
            {
                ZephirEvents.Notification(exc);
            }
        }

        /// <summary>
        /// The rate button fetches and lists rates and marks them pending so save becomes
        /// available. Every other button goes to the base form.
        /// </summary>
        protected override void OnToolbarButtonClick(ToolBarButtonClickEventArgs e) 
        {
            if (e.Button == this.buKurse) 
            {
                LadeKurse();
                KurseNeuAbgefragt = true;
                UpdateButtons();
            }
            else
            {
                base.OnToolbarButtonClick(e);
            }
        }
       
        /// <summary>
        /// Finds the item by the record's ID tag and does nothing if there is none. Missing cells
        /// are added first so indexes 0 and 1 exist; for example, an item with one cell in a
        /// three-column list gets two empty cells before Kurzbez and Bezeichnung are written.
        /// </summary>
        private void UpdateListViewItem()
        {
            //Item holen, dem die Währung zugeordnet ist
            ListViewItem lvi = this.ucSuchPanel.WährungsListView.FindByTag(currency.ID);
            //Listviewitem aktualisieren
            if (lvi != null)
            {
                while (lvi.SubItems.Count < this.ucSuchPanel.WährungsListView.Columns.Count)
                    lvi.SubItems.Add("");

                lvi.SubItems[0].Text = this.currency.Kurzbez;
                lvi.SubItems[1].Text = this.currency.Bezeichnung;
            }
        }

        /// <summary>
        /// Runs the deferred preselection from the ID constructor on the first activation. It reads
        /// SelectedItems[0], which that constructor set when it kept zumBearbeiten true.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated (e);          
            if (zumBearbeiten)
            {
                this.WährungAusgewählt((int)(this.ucSuchPanel.WährungsListView.SelectedItems[0]).Tag);
                zumBearbeiten = false;
                this.ucSuchPanel.WährungsListView.SelectedItems[0].EnsureVisible();
                this.tbBezeichnung.Focus();
                this.ActiveControl = this.tbBezeichnung;
                Bearbeiten();
            }
        }
        
        /// <summary>
        /// Disposes the designer container, which owns both image lists, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WährungsFormular));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tcWährung = new System.Windows.Forms.TabPage();
			this.focusableGroupBox1 = new WindowsControlLibrary.FocusableGroupBox();
			this.dateKurs = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.tbWKZ = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbZwRnd = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbWährungMenge = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.tbWährungKurzBezeich = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKurs = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbNK = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tabKurse = new System.Windows.Forms.TabPage();
			this.gbKurse = new System.Windows.Forms.GroupBox();
			this.lvKurse = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chWährung = new System.Windows.Forms.ColumnHeader();
			this.chKurs = new System.Windows.Forms.ColumnHeader();
			this.gbUpdate = new System.Windows.Forms.GroupBox();
			this.tbStand = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buMark = new System.Windows.Forms.Button();
			this.ucSuchPanel = new WindowsControlLibrary.WährungsSuchPanel();
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.tcFormular.SuspendLayout();
			this.tcWährung.SuspendLayout();
			this.focusableGroupBox1.SuspendLayout();
			this.tabKurse.SuspendLayout();
			this.gbKurse.SuspendLayout();
			this.gbUpdate.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Size = new System.Drawing.Size(848, 42);
			this.toolBar.TabIndex = 0;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point(211, 379);
			this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point(106, 379);
			this.buOK.Size = new System.Drawing.Size(96, 25);
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point(317, 379);
			this.buErweitern.Size = new System.Drawing.Size(38, 25);
			//
			// buÄnderungen
			//
			this.buÄnderungen.Visible = true;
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
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcFormular.ControlGuid = new System.Guid("88bbfdbe-33e6-44fc-9223-e25ef422a4f3");
			this.tcFormular.Controls.Add(this.tcWährung);
			this.tcFormular.Controls.Add(this.tabKurse);
			this.tcFormular.Location = new System.Drawing.Point(424, 52);
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size(424, 300);
			this.tcFormular.TabIndex = 1;
			// 
			// tcWährung
			// 
			this.tcWährung.Controls.Add(this.focusableGroupBox1);
			this.tcWährung.Location = new System.Drawing.Point(4, 24);
			this.tcWährung.Name = "tcWährung";
			this.tcWährung.Size = new System.Drawing.Size(416, 272);
			this.tcWährung.TabIndex = 0;
			this.tcWährung.Text = "Währung";
			// 
			// focusableGroupBox1
			// 
			this.focusableGroupBox1.Controls.Add(this.dateKurs);
			this.focusableGroupBox1.Controls.Add(this.tbWKZ);
			this.focusableGroupBox1.Controls.Add(this.label8);
			this.focusableGroupBox1.Controls.Add(this.label1);
			this.focusableGroupBox1.Controls.Add(this.tbZwRnd);
			this.focusableGroupBox1.Controls.Add(this.label4);
			this.focusableGroupBox1.Controls.Add(this.tbWährungMenge);
			this.focusableGroupBox1.Controls.Add(this.tbWährungKurzBezeich);
			this.focusableGroupBox1.Controls.Add(this.tbBezeichnung);
			this.focusableGroupBox1.Controls.Add(this.label7);
			this.focusableGroupBox1.Controls.Add(this.label2);
			this.focusableGroupBox1.Controls.Add(this.tbKurs);
			this.focusableGroupBox1.Controls.Add(this.label6);
			this.focusableGroupBox1.Controls.Add(this.label5);
			this.focusableGroupBox1.Controls.Add(this.tbNK);
			this.focusableGroupBox1.Controls.Add(this.label9);
			this.focusableGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.focusableGroupBox1.ForeColor = System.Drawing.Color.Black;
			this.focusableGroupBox1.Location = new System.Drawing.Point(0, 0);
			this.focusableGroupBox1.Name = "focusableGroupBox1";
			this.focusableGroupBox1.Size = new System.Drawing.Size(416, 272);
			this.focusableGroupBox1.TabIndex = 1;
			this.focusableGroupBox1.TabStop = false;
			// 
			// dateKurs
			// 
			this.dateKurs.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateKurs.Location = new System.Drawing.Point(280, 152);
			this.dateKurs.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateKurs.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateKurs.Name = "dateKurs";
			this.dateKurs.Size = new System.Drawing.Size(86, 20);
			this.dateKurs.TabIndex = 23;
			// 
			// tbWKZ
			// 
			this.tbWKZ.BackColor = System.Drawing.Color.Beige;
			this.tbWKZ.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWKZ.Location = new System.Drawing.Point(120, 88);
			this.tbWKZ.MaxLength = 5;
			this.tbWKZ.Name = "tbWKZ";
			this.tbWKZ.Protected = true;
			this.tbWKZ.ReadOnly = true;
			this.tbWKZ.Size = new System.Drawing.Size(32, 21);
			this.tbWKZ.TabIndex = 6;
			this.tbWKZ.TabStop = false;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 88);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(76, 17);
			this.label8.TabIndex = 21;
			this.label8.Text = "Kennzeichen";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";this.label1.Size = new System.Drawing.Size(86, 26);	this.label1.TabIndex = 0;	this.label1.Text = "Bezeichnung";	this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;	// 
			// tbZwRnd
			// 
			this.tbZwRnd.BackColor = System.Drawing.Color.Beige;
			this.tbZwRnd.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbZwRnd.Location = new System.Drawing.Point(120, 224);
			this.tbZwRnd.Name = "tbZwRnd";
			this.tbZwRnd.Protected = true;
			this.tbZwRnd.ReadOnly = true;
			this.tbZwRnd.Size = new System.Drawing.Size(96, 21);
			this.tbZwRnd.TabIndex = 5;
			this.tbZwRnd.TabStop = false;
			this.tbZwRnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbZwRnd.Visible = false;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 152);
			this.label4.Name = "label4";this.label4.Size = new System.Drawing.Size(104, 26);	this.label4.TabIndex = 2;	this.label4.Text = "Aktueller Kurs";	this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;	// 
			// tbWährungMenge
			// 
			this.tbWährungMenge.BackColor = System.Drawing.Color.Beige;
			this.tbWährungMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWährungMenge.Location = new System.Drawing.Point(120, 200);
			this.tbWährungMenge.MaxLength = 11;
			this.tbWährungMenge.Name = "tbWährungMenge";
			this.tbWährungMenge.Protected = true;
			this.tbWährungMenge.ReadOnly = true;
			this.tbWährungMenge.Size = new System.Drawing.Size(106, 21);
			this.tbWährungMenge.TabIndex = 2;
			this.tbWährungMenge.TabStop = false;
			this.tbWährungMenge.Visible = false;
			// 
			// tbWährungKurzBezeich
			// 
			this.tbWährungKurzBezeich.BackColor = System.Drawing.Color.Beige;
			this.tbWährungKurzBezeich.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbWährungKurzBezeich.Location = new System.Drawing.Point(120, 56);
			this.tbWährungKurzBezeich.Name = "tbWährungKurzBezeich";
			this.tbWährungKurzBezeich.Protected = true;
			this.tbWährungKurzBezeich.ReadOnly = true;
			this.tbWährungKurzBezeich.Size = new System.Drawing.Size(104, 21);
			this.tbWährungKurzBezeich.TabIndex = 1;
			this.tbWährungKurzBezeich.TabStop = false;
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.BackColor = System.Drawing.Color.Beige;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point(120, 24);
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Protected = true;
			this.tbBezeichnung.ReadOnly = true;
			this.tbBezeichnung.Size = new System.Drawing.Size(278, 21);
			this.tbBezeichnung.TabIndex = 0;
			this.tbBezeichnung.TabStop = false;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 200);
			this.label7.Name = "label7";this.label7.Size = new System.Drawing.Size(57, 25);	this.label7.TabIndex = 19;	this.label7.Text = "Menge";	this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;	this.label7.Visible = false;	// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";this.label2.Size = new System.Drawing.Size(72, 25);	this.label2.TabIndex = 18;	this.label2.Text = "ISO-Code";	this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;	// 
			// tbKurs
			// 
			this.tbKurs.BackColor = System.Drawing.Color.Beige;
			this.tbKurs.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKurs.Format = null;
			this.tbKurs.Location = new System.Drawing.Point(120, 152);
			this.tbKurs.MaxValue = new decimal(new int[] {
															 1215752191,
															 23,
															 0,
															 0});
			this.tbKurs.MinValue = new decimal(new int[] {
															 0,
															 0,
															 0,
															 0});
			this.tbKurs.Name = "tbKurs";
			this.tbKurs.Protected = true;
			this.tbKurs.ReadOnly = true;
			this.tbKurs.Size = new System.Drawing.Size(96, 21);
			this.tbKurs.TabIndex = 3;
			this.tbKurs.TabStop = false;
			this.tbKurs.Value = new decimal(new int[] {
														   0,
														   0,
														   0,
														   0});
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 224);
			this.label6.Name = "label6";this.label6.Size = new System.Drawing.Size(104, 26);	this.label6.TabIndex = 3;	this.label6.Text = "Zwischenrunden";	this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;	this.label6.Visible = false;	// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(88, 17);
			this.label5.TabIndex = 4;
			this.label5.Text = "Nachkommast.";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbNK
			// 
			this.tbNK.BackColor = System.Drawing.Color.Beige;
			this.tbNK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbNK.Location = new System.Drawing.Point(120, 120);
			this.tbNK.MaxLength = 11;
			this.tbNK.Name = "tbNK";
			this.tbNK.Protected = true;
			this.tbNK.ReadOnly = true;
			this.tbNK.Size = new System.Drawing.Size(32, 21);
			this.tbNK.TabIndex = 4;
			this.tbNK.TabStop = false;
			this.tbNK.Value = 2;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(232, 152);
			this.label9.Name = "label9";this.label9.Size = new System.Drawing.Size(40, 26);	this.label9.TabIndex = 2;	this.label9.Text = "vom";	this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;	// 
			// tabKurse
			// 
			this.tabKurse.Controls.Add(this.gbKurse);
			this.tabKurse.Controls.Add(this.gbUpdate);
			this.tabKurse.Location = new System.Drawing.Point(4, 24);
			this.tabKurse.Name = "tabKurse";
			this.tabKurse.Size = new System.Drawing.Size(416, 272);
			this.tabKurse.TabIndex = 1;
			this.tabKurse.Text = "Kursupdate";
			// 
			// gbKurse
			// 
			this.gbKurse.Controls.Add(this.lvKurse);
			this.gbKurse.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKurse.Location = new System.Drawing.Point(0, 56);
			this.gbKurse.Name = "gbKurse";
			this.gbKurse.Size = new System.Drawing.Size(416, 216);
			this.gbKurse.TabIndex = 6;
			this.gbKurse.TabStop = false;
			this.gbKurse.Text = "Kurse";
			// 
			// lvKurse
			// 
			this.lvKurse.AllowColumnReorder = true;
			this.lvKurse.BackColor = System.Drawing.SystemColors.Window;
			this.lvKurse.CheckBoxes = true;
			this.lvKurse.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				   this.chWährung,
																				   this.chKurs});
			this.lvKurse.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKurse.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKurse.FullRowSelect = true;
			this.lvKurse.GridLines = true;
			this.lvKurse.HideSelection = false;
			this.lvKurse.Location = new System.Drawing.Point(3, 17);
			this.lvKurse.Name = "lvKurse";
            this.lvKurse.Protected = false;
			this.lvKurse.Size = new System.Drawing.Size(410, 196);
			this.lvKurse.TabIndex = 1;
			this.lvKurse.UseCompatibleStateImageBehavior = false;
			this.lvKurse.View = System.Windows.Forms.View.Details;
			// 
			// chWährung
			// 
			this.chWährung.Text = "Währung";
			this.chWährung.Width = 80;
			// 
			// chKurs
			// 
			this.chKurs.Text = "Kurs";
			this.chKurs.Width = 226;
			// 
			// gbUpdate
			// 
			this.gbUpdate.Controls.Add(this.tbStand);
			this.gbUpdate.Controls.Add(this.label3);
			this.gbUpdate.Controls.Add(this.buMark);
			this.gbUpdate.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbUpdate.Location = new System.Drawing.Point(0, 0);
			this.gbUpdate.Name = "gbUpdate";
			this.gbUpdate.Size = new System.Drawing.Size(416, 56);
			this.gbUpdate.TabIndex = 5;
			this.gbUpdate.TabStop = false;
			// 
			// tbStand
			// 
			this.tbStand.BackColor = System.Drawing.Color.Beige;
			this.tbStand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbStand.Location = new System.Drawing.Point(64, 24);
			this.tbStand.Name = "tbStand";
			this.tbStand.Protected = true;
			this.tbStand.ProtectedSperre = true;
			this.tbStand.ReadOnly = true;
			this.tbStand.Size = new System.Drawing.Size(152, 21);
			this.tbStand.TabIndex = 4;
			this.tbStand.TabStop = false;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(48, 23);
			this.label3.TabIndex = 1;
			this.label3.Text = "Stand:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buMark
			// 
			this.buMark.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buMark.Location = new System.Drawing.Point(288, 29);
			this.buMark.Name = "buMark";
			this.buMark.Size = new System.Drawing.Size(112, 23);
			this.buMark.TabIndex = 3;
			this.buMark.Text = "Alle auswählen";
			this.buMark.Click += new System.EventHandler(this.buMark_Click);
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.ucSuchPanel.DisplayMax = 5000;
			this.ucSuchPanel.Location = new System.Drawing.Point(0, 48);
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size(416, 304);
			this.ucSuchPanel.TabIndex = 0;
			// 
			// imageList2
			// 
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList2.Images.SetKeyName(0, "currency1.gif");
			this.imageList2.Images.SetKeyName(1, "currency2.gif");
			// 
			// WährungsFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(848, 357);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.tcFormular);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WährungsFormular";
			this.Text = "Währungen";
			this.Controls.SetChildIndex(this.toolBar, 0);
			this.Controls.SetChildIndex(this.tcFormular, 0);
			this.Controls.SetChildIndex(this.ucSuchPanel, 0);
			this.Controls.SetChildIndex(this.buErweitern, 0);
			this.Controls.SetChildIndex(this.buOK, 0);
			this.Controls.SetChildIndex(this.buAbbrechen, 0);
			this.tcFormular.ResumeLayout(false);
			this.tcWährung.ResumeLayout(false);
			this.focusableGroupBox1.ResumeLayout(false);
			this.focusableGroupBox1.PerformLayout();
			this.tabKurse.ResumeLayout(false);
			this.gbKurse.ResumeLayout(false);
			this.gbUpdate.ResumeLayout(false);
			this.gbUpdate.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		#region UpdateCodes

		/// <summary>
		/// Fetches only while the rate list is empty; otherwise it tells the user to save the rates
		/// already loaded. A failed download or parse is reported and leaves the list as far as it
		/// got.
		/// </summary>
		public void LadeKurse()
		{
			//Download-Fenster anzeigen
			if (this.lvKurse.Items.Count == 0) 
			{
				tcFormular.SelectedTab = tabKurse;
                string Link = @"https://www.ecb.int/stats/eurofxref/eurofxref-daily.xml";

                //Eintrag in die Tabelle updaten
                try
                {
                    XmlDocument doc = GetXMLDocFromURL(Link);
                    this.neueKurse = new ArrayList();
                    this.LeseDaten(doc);
                    this.ShowNewKurse(this.neueKurse);
                    this.tabKurse.Focus();
                }
                catch (Exception exc)
                {
                    ZephirEvents.Notification(exc);
                }
                //direkt alle kurse markieren
                this.buMark_Click(null, null);
			}
			else 
			{
				MessageBox.Show("Die Kurse wurden bereits geladen. Wählen Sie 'Speichern', um sie in die Datenbank zu übernehmen.", "Hinweis", 
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		/// <summary>
		/// Collects the UpdateWährung tags of the checked rows. ok stays true when the list is
		/// empty or nothing is checked, and then only a hint is shown. Each checked code is matched
		/// with Währung.GetByTag, codes without a match are skipped, and each match is saved with
		/// the rate and feed date. The search is rerun so the list shows the new values.
		/// </summary>
		public void GleicheKurseAb()
		{
			ArrayList markierteUpdates = new ArrayList();
			tcFormular.SelectedTab = tabKurse;
			bool ok = false;
			if (this.lvKurse.Items.Count == 0)
			{
				ok = true;
			}
			if (!ok)
			{
				ok = true;
				//going through the list of items to get the checked and all checked items
				foreach (ListViewItem lvi in this.lvKurse.CheckedItems) 
				{
					markierteUpdates.Add(lvi.Tag);
					ok = false;
				}
			}
			if (ok) 
			{
				MessageBox.Show("Wählen Sie zunächst die Kurse aus, welche Sie übertragen möchten.", "Hinweis",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			else 
			{
				foreach (UpdateWährung tmpUW in markierteUpdates)
				{
					Währung tmpCurr = Währung.GetByTag(tmpUW.Currency);
					if (tmpCurr != null)
					{
						tmpCurr.Kurs = tmpUW.Rate;
                        tmpCurr.Stand = this.Aktualisierungsdatum;
						tmpCurr.Save();
					}
				}
                //wieder alle Daten aktualisieren
                this.ucSuchPanel.SucheBeginnen();
			} 
		}
		#region XML-Daten auslesen

		/// <summary>
		/// Walks the node tree depth first and hands every element to GetKurseFromDoc. The document
		/// node itself is not an element, so only its descendants are parsed.
		/// </summary>
		private void LeseDaten(XmlNode node)
		{
			if (node is XmlElement) 
			{
				GetKurseFromDoc((XmlElement)node);
			}
			foreach (XmlNode n in node)
			{
				this.LeseDaten( n );
			}
		}
		/// <summary>
		/// Adds TLS 1.2 to the allowed protocols without removing others and refuses DTDs. The
		/// reader is disposed once the document is loaded into memory.
		/// </summary>
		private XmlDocument GetXMLDocFromURL(string url)
		{
			ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
			XmlDocument doc = new XmlDocument();
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.DtdProcessing = DtdProcessing.Prohibit;
			using (XmlReader reader = XmlReader.Create(url, settings))
			{
				doc.Load(reader);
			}
			return doc;
		}

        /// <summary>
        /// Reads one element's attributes. time sets the feed date and the date box. A currency and
        /// a rate together add one pair. For example, currency="USD" rate="1.0850" raises Zaehler
        /// to 1 and then 2, adds ("USD", 1.0850m) and resets the count. A lone currency is dropped,
        /// because the count is local to each element.
        /// </summary>
        private ArrayList GetKurseFromDoc(XmlElement node)
		{
			//Daten speichern
			string Currency = "";
			decimal Rate = 0.0000m;
			int Zaehler = 0;

			foreach (XmlAttribute a in node.Attributes) 
			{
				if (a.Name == "time") 
				{
                    this.Aktualisierungsdatum = DateTime.Parse(a.Value);
                    tbStand.Text = this.Aktualisierungsdatum.ToLongDateString();
				}
				else if (a.Name == "currency") 
				{
					Currency = a.Value;
					Zaehler++;
				}
				else if (a.Name == "rate") 
				{
					string tmpkurs = a.Value;
					// The invariant culture makes the dot the decimal separator regardless of the
					// user's culture.
					Rate = decimal.Parse(tmpkurs, NumberStyles.Number, CultureInfo.InvariantCulture);
					Zaehler++;
				}
				if (Zaehler == 2) 
				{
                    this.neueKurse.Add(new UpdateWährung(Currency, Rate));
					Zaehler = 0;
				}
			}
			return neueKurse;
		}

        /// <summary>
        /// Builds one row per pair with one cell per column and writes the cells by column index,
        /// so reordered columns stay correct. "n4" shows four decimals in the current culture, for
        /// example 1.085 as 1,0850 under German settings. Rows are tagged with their pair for
        /// GleicheKurseAb and added in one batch. Any failure is rethrown as ApplicationException
        /// with the original message.
        /// </summary>
        public void ShowNewKurse(ArrayList liste)
        {
            try
            {
                ListViewItem[] items = new ListViewItem[liste.Count];
                int i = 0;
                foreach ( UpdateWährung tmpUW in liste )
                {
                    ListViewItem lvi = new ListViewItem(new string[lvKurse.Columns.Count]);
                    
                    lvi.SubItems[this.chKurs.Index].Text = tmpUW.Rate.ToString("n4");
                    lvi.SubItems[this.chWährung.Index].Text = tmpUW.Currency;

                    items[i] = lvi;
                    lvi.Tag = tmpUW;
                    i++;
                }
                this.lvKurse.Items.AddRange(items);
            }
            catch (Exception ex)
            {
                string msg = "Es ist ein Auflistungsfehler bei der Generierung der Updateliste aufgetreten!\n" +
                                                    "Weitere Informationen: {0}";
                throw new ApplicationException(Sprachtools.Translate(msg, ex.Message));
            }
        }

        #endregion
        #endregion

		/// <summary>
		/// Alternates between checking and unchecking every row: the first click checks all rows
		/// and the next one unchecks them.
		/// </summary>
		private void buMark_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem tmpitem in this.lvKurse.Items) 
			{
				tmpitem.Checked = !this.markiert;
			}
			this.markiert = !this.markiert;
		}

        /// <summary>
        /// Shows the change history of the loaded record in a modal dialog and does nothing when no
        /// record is loaded.
        /// </summary>
        protected override void ÄnderungsHistorie()
        {
            if (this.Datensatz != null)
            {
                using (HistoryAnzeigeDialog history = new HistoryAnzeigeDialog(this.currency.History))
                {
                    history.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Shows the change overview for all currency records in a modal dialog, independent of the
        /// selection.
        /// </summary>
        protected override void ÄnderungsÜbersicht()
        {
            using (ÄnderungsübersichtFormular überblick = new ÄnderungsübersichtFormular(HistoryModul.Währung))
            {
                überblick.ShowDialog(this);
            }

        }   
    }
}
