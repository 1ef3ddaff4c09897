namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
    partial class QuellenSteuerRestriktionDialog
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private QuellenSteuerRestriktionSuchPanel ucSuchPanel;
        private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox gbSteuerrestriktionen;
        private WindowsControlLibrary.SpecialControls.EditableListView lvSteuerrestriktionen;
        private System.Windows.Forms.ColumnHeader chSteuerregelungLieferant;
        private System.Windows.Forms.ColumnHeader chSteuerregelungKunde;
        private System.Windows.Forms.ColumnHeader chQStSchlüssel;
        private System.Windows.Forms.ColumnHeader chLieferantQStBefreit;
        private System.Windows.Forms.ColumnHeader chSteuerart;
        private System.Windows.Forms.GroupBox gbKategorien;
        private WindowsControlLibrary.SpecialControls.EditableListView lvQStKategorie;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chOrt;
        private System.Windows.Forms.ColumnHeader chDienstleistung;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chSteuersatz;
        private System.Windows.Forms.ColumnHeader chQStNummer;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobPeriode;
        private WindowsControlLibrary.BaseControls.ZephirLabel lPeriode;
        private System.Windows.Forms.ColumnHeader chIntervall;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuellenSteuerRestriktionDialog));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gbKategorien = new System.Windows.Forms.GroupBox();
            this.lvQStKategorie = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chOrt = new System.Windows.Forms.ColumnHeader();
            this.chDienstleistung = new System.Windows.Forms.ColumnHeader();
            this.chQStNummer = new System.Windows.Forms.ColumnHeader();
            this.chSteuersatz = new System.Windows.Forms.ColumnHeader();
            this.chIntervall = new System.Windows.Forms.ColumnHeader();
            this.gbSteuerrestriktionen = new System.Windows.Forms.GroupBox();
            this.cobPeriode = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.lPeriode = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.lvSteuerrestriktionen = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chSteuerregelungLieferant = new System.Windows.Forms.ColumnHeader();
            this.chSteuerregelungKunde = new System.Windows.Forms.ColumnHeader();
            this.chLieferantQStBefreit = new System.Windows.Forms.ColumnHeader();
            this.chQStSchlüssel = new System.Windows.Forms.ColumnHeader();
            this.chSteuerart = new System.Windows.Forms.ColumnHeader();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.ucSuchPanel = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerRestriktionSuchPanel();
            this.panelDetails.SuspendLayout();
            this.splitterDetails.SuspendLayout();
            this.buttonpanel.SuspendLayout();
            this.tcFormular.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.gbKategorien.SuspendLayout();
            this.gbSteuerrestriktionen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panelDetails
            // 
            this.panelDetails.Controls.Add(this.tcFormular);
            this.panelDetails.Location = new System.Drawing.Point(513, 45);
            this.panelDetails.MinimumSize = new System.Drawing.Size(495, 541);
            this.panelDetails.Size = new System.Drawing.Size(495, 578);
            // 
            // splitterDetails
            // 
            this.splitterDetails.Location = new System.Drawing.Point(492, 45);
            this.splitterDetails.MinExtra = 492;
            this.splitterDetails.MinSize = 495;
            this.splitterDetails.Size = new System.Drawing.Size(21, 578);
            // 
            // buttonD
            // 
            this.buttonD.Location = new System.Drawing.Point(0, 3877);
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
            this.buttonpanel.Location = new System.Drawing.Point(0, 586);
            this.buttonpanel.Size = new System.Drawing.Size(492, 37);
            this.buttonpanel.Visible = false;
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
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("edb16fbd-da8f-4db2-a1e9-35033851426e");
            this.tcFormular.Controls.Add(this.tabPage2);
            this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcFormular.ItemSize = new System.Drawing.Size(72, 18);
            this.tcFormular.Location = new System.Drawing.Point(0, 0);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(495, 578);
            this.tcFormular.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
            this.tabPage2.Controls.Add(this.gbKategorien);
            this.tabPage2.Controls.Add(this.gbSteuerrestriktionen);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(487, 552);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Allgemein";
            // 
            // gbKategorien
            // 
            this.gbKategorien.Controls.Add(this.lvQStKategorie);
            this.gbKategorien.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKategorien.Location = new System.Drawing.Point(3, 278);
            this.gbKategorien.Name = "gbKategorien";
            this.gbKategorien.Size = new System.Drawing.Size(481, 271);
            this.gbKategorien.TabIndex = 1;
            this.gbKategorien.TabStop = false;
            this.gbKategorien.Text = "Quellensteuerkategorien";
            // 
            // lvQStKategorie
            // 
            this.lvQStKategorie.AllowColumnReorder = true;
            this.lvQStKategorie.BackColor = System.Drawing.SystemColors.Window;
            this.lvQStKategorie.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chOrt,
            this.chDienstleistung,
            this.chQStNummer,
            this.chSteuersatz,
            this.chIntervall});
            this.lvQStKategorie.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvQStKategorie.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvQStKategorie.FullRowSelect = true;
            this.lvQStKategorie.GridLines = true;
            this.lvQStKategorie.HideSelection = false;
            this.lvQStKategorie.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvQStKategorie.Location = new System.Drawing.Point(3, 17);
            this.lvQStKategorie.Name = "lvQStKategorie";
            this.lvQStKategorie.Protected = false;
            this.lvQStKategorie.Size = new System.Drawing.Size(475, 251);
            this.lvQStKategorie.SpalteAnpassen = true;
            this.lvQStKategorie.SpaltenGeschützt = new int[0];
            this.lvQStKategorie.TabIndex = 0;
            this.lvQStKategorie.UseCompatibleStateImageBehavior = false;
            this.lvQStKategorie.View = System.Windows.Forms.View.Details;
            this.lvQStKategorie.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvQStKategorie_ItemLöschen);
            this.lvQStKategorie.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvQStKategorie_ItemBearbeiten);
            this.lvQStKategorie.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvQStKategorie_ItemHinzufügen);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 232;
            // 
            // chOrt
            // 
            this.chOrt.Text = "Ort";
            // 
            // chDienstleistung
            // 
            this.chDienstleistung.Text = "Dienstleistung";
            // 
            // chQStNummer
            // 
            this.chQStNummer.Text = "QSt. Nr.";
            // 
            // chSteuersatz
            // 
            this.chSteuersatz.Text = "Steuersatz";
            // 
            // chIntervall
            // 
            this.chIntervall.Text = "Intervall";
            // 
            // gbSteuerrestriktionen
            // 
            this.gbSteuerrestriktionen.Controls.Add(this.cobPeriode);
            this.gbSteuerrestriktionen.Controls.Add(this.lPeriode);
            this.gbSteuerrestriktionen.Controls.Add(this.lvSteuerrestriktionen);
            this.gbSteuerrestriktionen.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSteuerrestriktionen.Location = new System.Drawing.Point(3, 3);
            this.gbSteuerrestriktionen.Name = "gbSteuerrestriktionen";
            this.gbSteuerrestriktionen.Size = new System.Drawing.Size(481, 275);
            this.gbSteuerrestriktionen.TabIndex = 0;
            this.gbSteuerrestriktionen.TabStop = false;
            this.gbSteuerrestriktionen.Text = "Steuerabhängigkeiten";
            // 
            // cobPeriode
            // 
            this.cobPeriode.BackColor = System.Drawing.SystemColors.Window;
            this.cobPeriode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPeriode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cobPeriode.ItemHeight = 15;
            this.cobPeriode.Location = new System.Drawing.Point(246, 246);
            this.cobPeriode.Name = "cobPeriode";
            this.cobPeriode.SelectedID = 0;
            this.cobPeriode.Size = new System.Drawing.Size(229, 23);
            this.cobPeriode.TabIndex = 61;
            // 
            // lPeriode
            // 
            this.lPeriode.Location = new System.Drawing.Point(3, 244);
            this.lPeriode.Name = "lPeriode";
            this.lPeriode.Size = new System.Drawing.Size(237, 21);
            this.lPeriode.TabIndex = 62;
            this.lPeriode.Text = " Abrechnungsperiode: Gewinn und MwSt";
            this.lPeriode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lvSteuerrestriktionen
            // 
            this.lvSteuerrestriktionen.AllowColumnReorder = true;
            this.lvSteuerrestriktionen.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSteuerrestriktionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvSteuerrestriktionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSteuerregelungLieferant,
            this.chSteuerregelungKunde,
            this.chLieferantQStBefreit,
            this.chQStSchlüssel,
            this.chSteuerart});
            this.lvSteuerrestriktionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSteuerrestriktionen.FullRowSelect = true;
            this.lvSteuerrestriktionen.GridLines = true;
            this.lvSteuerrestriktionen.HideSelection = false;
            this.lvSteuerrestriktionen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvSteuerrestriktionen.Location = new System.Drawing.Point(3, 17);
            this.lvSteuerrestriktionen.Name = "lvSteuerrestriktionen";
            this.lvSteuerrestriktionen.Protected = false;
            this.lvSteuerrestriktionen.Size = new System.Drawing.Size(475, 221);
            this.lvSteuerrestriktionen.SpalteAnpassen = true;
            this.lvSteuerrestriktionen.SpaltenGeschützt = new int[0];
            this.lvSteuerrestriktionen.TabIndex = 0;
            this.lvSteuerrestriktionen.UseCompatibleStateImageBehavior = false;
            this.lvSteuerrestriktionen.View = System.Windows.Forms.View.Details;
            this.lvSteuerrestriktionen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSteuerrestriktionen_ItemLöschen);
            this.lvSteuerrestriktionen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSteuerrestriktionen_ItemBearbeiten);
            this.lvSteuerrestriktionen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvSteuerrestriktionen_ItemHinzufügen);
            // 
            // chSteuerregelungLieferant
            // 
            this.chSteuerregelungLieferant.Text = "Steuerregelung Lieferant";
            this.chSteuerregelungLieferant.Width = 103;
            // 
            // chSteuerregelungKunde
            // 
            this.chSteuerregelungKunde.Text = "Steuerregelung Kunde";
            this.chSteuerregelungKunde.Width = 82;
            // 
            // chLieferantQStBefreit
            // 
            this.chLieferantQStBefreit.Text = "Quellensteuer Lieferant";
            this.chLieferantQStBefreit.Width = 80;
            // 
            // chQStSchlüssel
            // 
            this.chQStSchlüssel.Text = "QSt-Schlüssel";
            this.chQStSchlüssel.Width = 94;
            // 
            // chSteuerart
            // 
            this.chSteuerart.Text = "Steuerart";
            this.chSteuerart.Width = 62;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // ucSuchPanel
            // 
            this.ucSuchPanel.AutomatischeSuche = true;
            this.ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucSuchPanel.Location = new System.Drawing.Point(0, 45);
            this.ucSuchPanel.Name = "ucSuchPanel";
            this.ucSuchPanel.ProtectedSperre = true;
            this.ucSuchPanel.Size = new System.Drawing.Size(492, 541);
            this.ucSuchPanel.SucheBeimStart = true;
            this.ucSuchPanel.TabIndex = 1;
            this.ucSuchPanel.TabStop = false;
            // 
            // QuellenSteuerRestriktionDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(1008, 623);
            this.Controls.Add(this.ucSuchPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(871, 600);
            this.Name = "QuellenSteuerRestriktionDialog";
            this.Text = "Quellensteuereinrichtung";
            this.Controls.SetChildIndex(this.panelDetails, 0);
            this.Controls.SetChildIndex(this.splitterDetails, 0);
            this.Controls.SetChildIndex(this.buttonpanel, 0);
            this.Controls.SetChildIndex(this.ucSuchPanel, 0);
            this.panelDetails.ResumeLayout(false);
            this.splitterDetails.ResumeLayout(false);
            this.buttonpanel.ResumeLayout(false);
            this.tcFormular.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.gbKategorien.ResumeLayout(false);
            this.gbSteuerrestriktionen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
