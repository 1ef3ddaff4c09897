using System;

namespace AuswertungModul {
    partial class OffenePostenListenSuchPanelA {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
            this.tpKunden = new System.Windows.Forms.TabPage();
            this.gbKunden = new WindowsControlLibrary.FocusableGroupBox();
            this.lvKundenkontoListView = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.chSaldo = new System.Windows.Forms.ColumnHeader();
            this.chSollJ = new System.Windows.Forms.ColumnHeader();
            this.chHabenJ = new System.Windows.Forms.ColumnHeader();
            this.chOrtK = new System.Windows.Forms.ColumnHeader();
            this.chPLZK = new System.Windows.Forms.ColumnHeader();
            this.tpLieferanten = new System.Windows.Forms.TabPage();
            this.gbLieferanten = new WindowsControlLibrary.FocusableGroupBox();
            this.lvLieferantenkontoListView = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chKundeKontoNr = new System.Windows.Forms.ColumnHeader();
            this.chKundeName = new System.Windows.Forms.ColumnHeader();
            this.chKundeSaldo = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzSollKunde = new System.Windows.Forms.ColumnHeader();
            this.chUmsatzHabenKunde = new System.Windows.Forms.ColumnHeader();
            this.chKundeOrt = new System.Windows.Forms.ColumnHeader();
            this.chKundePLZ = new System.Windows.Forms.ColumnHeader();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.cbAlle = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ucKontoBis = new FiBuModul.KontoPicker();
            this.ucKontoVon = new FiBuModul.KontoPicker();
            this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobSuche = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.panel1.SuspendLayout();
            this.tcFormular.SuspendLayout();
            this.tpKunden.SuspendLayout();
            this.gbKunden.SuspendLayout();
            this.tpLieferanten.SuspendLayout();
            this.gbLieferanten.SuspendLayout();
            this.gbSuche.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tcFormular);
            this.panel1.Controls.Add(this.gbSuche);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(488, 504);
            this.panel1.TabIndex = 18;
            // 
            // tcFormular
            // 
            this.tcFormular.ControlGuid = new System.Guid("1383126f-5b44-47f3-8801-848a56163867");
            this.tcFormular.Controls.Add(this.tpKunden);
            this.tcFormular.Controls.Add(this.tpLieferanten);
            this.tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcFormular.Location = new System.Drawing.Point(0, 120);
            this.tcFormular.Name = "tcFormular";
            this.tcFormular.SelectedIndex = 0;
            this.tcFormular.Size = new System.Drawing.Size(488, 384);
            this.tcFormular.TabIndex = 2;
            this.tcFormular.SelectedIndexChanged += new System.EventHandler(this.tcFormular_SelectedIndexChanged);
            // 
            // tpKunden
            // 
            this.tpKunden.Controls.Add(this.gbKunden);
            this.tpKunden.Location = new System.Drawing.Point(4, 24);
            this.tpKunden.Name = "tpKunden";
            this.tpKunden.Size = new System.Drawing.Size(480, 356);
            this.tpKunden.TabIndex = 1;
            this.tpKunden.Text = "Kunden";
            // 
            // gbKunden
            // 
            this.gbKunden.Controls.Add(this.lvKundenkontoListView);
            this.gbKunden.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbKunden.ForeColor = System.Drawing.Color.Black;
            this.gbKunden.Location = new System.Drawing.Point(0, 0);
            this.gbKunden.Name = "gbKunden";
            this.gbKunden.Size = new System.Drawing.Size(480, 356);
            this.gbKunden.TabIndex = 1;
            this.gbKunden.TabStop = false;
            this.gbKunden.Text = "Kunden";
            // 
            // lvKundenkontoListView
            // 
            this.lvKundenkontoListView.AllowColumnReorder = true;
            this.lvKundenkontoListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvKundenkontoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chName,
            this.chSaldo,
            this.chSollJ,
            this.chHabenJ,
            this.chOrtK,
            this.chPLZK});
            this.lvKundenkontoListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvKundenkontoListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvKundenkontoListView.FullRowSelect = true;
            this.lvKundenkontoListView.GridLines = true;
            this.lvKundenkontoListView.HideSelection = false;
            this.lvKundenkontoListView.Location = new System.Drawing.Point(3, 17);
            this.lvKundenkontoListView.Name = "lvKundenkontoListView";
            this.lvKundenkontoListView.Protected = false;
            this.lvKundenkontoListView.SekundärSortierung = null;
            this.lvKundenkontoListView.Size = new System.Drawing.Size(474, 336);
            this.lvKundenkontoListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvKundenkontoListView.TabIndex = 2;
            this.lvKundenkontoListView.UseCompatibleStateImageBehavior = false;
            this.lvKundenkontoListView.View = System.Windows.Forms.View.Details;
            this.lvKundenkontoListView.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvKonten_QueryItem);
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nr.";
            this.chNummer.Width = 50;
            // 
            // chName
            // 
            this.chName.Text = "Name, Vorname (Firma)";
            this.chName.Width = 230;
            // 
            // chSaldo
            // 
            this.chSaldo.Text = "Saldo";
            this.chSaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chSollJ
            // 
            this.chSollJ.Text = "Soll/Jahr";
            this.chSollJ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chSollJ.Width = 75;
            // 
            // chHabenJ
            // 
            this.chHabenJ.Text = "Haben/Jahr";
            this.chHabenJ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chHabenJ.Width = 75;
            // 
            // chOrtK
            // 
            this.chOrtK.Text = "Ort";
            this.chOrtK.Width = 100;
            // 
            // chPLZK
            // 
            this.chPLZK.Text = "PLZ";
            this.chPLZK.Width = 80;
            // 
            // tpLieferanten
            // 
            this.tpLieferanten.Controls.Add(this.gbLieferanten);
            this.tpLieferanten.Location = new System.Drawing.Point(4, 24);
            this.tpLieferanten.Name = "tpLieferanten";
            this.tpLieferanten.Size = new System.Drawing.Size(480, 356);
            this.tpLieferanten.TabIndex = 2;
            this.tpLieferanten.Text = "Lieferanten";
            // 
            // gbLieferanten
            // 
            this.gbLieferanten.Controls.Add(this.lvLieferantenkontoListView);
            this.gbLieferanten.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbLieferanten.ForeColor = System.Drawing.Color.Black;
            this.gbLieferanten.Location = new System.Drawing.Point(0, 0);
            this.gbLieferanten.Name = "gbLieferanten";
            this.gbLieferanten.Size = new System.Drawing.Size(480, 356);
            this.gbLieferanten.TabIndex = 1;
            this.gbLieferanten.TabStop = false;
            this.gbLieferanten.Text = "Lieferanten";
            // 
            // lvLieferantenkontoListView
            // 
            this.lvLieferantenkontoListView.AllowColumnReorder = true;
            this.lvLieferantenkontoListView.BackColor = System.Drawing.SystemColors.Window;
            this.lvLieferantenkontoListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKundeKontoNr,
            this.chKundeName,
            this.chKundeSaldo,
            this.chUmsatzSollKunde,
            this.chUmsatzHabenKunde,
            this.chKundeOrt,
            this.chKundePLZ});
            this.lvLieferantenkontoListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLieferantenkontoListView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLieferantenkontoListView.FullRowSelect = true;
            this.lvLieferantenkontoListView.GridLines = true;
            this.lvLieferantenkontoListView.HideSelection = false;
            this.lvLieferantenkontoListView.Location = new System.Drawing.Point(3, 17);
            this.lvLieferantenkontoListView.Name = "lvLieferantenkontoListView";
            this.lvLieferantenkontoListView.Protected = false;
            this.lvLieferantenkontoListView.SekundärSortierung = null;
            this.lvLieferantenkontoListView.Size = new System.Drawing.Size(474, 336);
            this.lvLieferantenkontoListView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvLieferantenkontoListView.TabIndex = 1;
            this.lvLieferantenkontoListView.UseCompatibleStateImageBehavior = false;
            this.lvLieferantenkontoListView.View = System.Windows.Forms.View.Details;
            this.lvLieferantenkontoListView.QueryItem += new WindowsControlLibrary.SpecialControls.QueryItemHandler(this.lvKonten_QueryItem);
            // 
            // chKundeKontoNr
            // 
            this.chKundeKontoNr.Text = "Nr.";
            this.chKundeKontoNr.Width = 50;
            // 
            // chKundeName
            // 
            this.chKundeName.Text = "Name, Vorname (Firma)";
            this.chKundeName.Width = 230;
            // 
            // chKundeSaldo
            // 
            this.chKundeSaldo.Text = "Saldo";
            this.chKundeSaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // chUmsatzSollKunde
            // 
            this.chUmsatzSollKunde.Text = "Soll/Jahr";
            this.chUmsatzSollKunde.Width = 75;
            // 
            // chUmsatzHabenKunde
            // 
            this.chUmsatzHabenKunde.Text = "Haben/Jahr";
            this.chUmsatzHabenKunde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chUmsatzHabenKunde.Width = 75;
            // 
            // chKundeOrt
            // 
            this.chKundeOrt.Text = "Ort";
            this.chKundeOrt.Width = 100;
            // 
            // chKundePLZ
            // 
            this.chKundePLZ.Text = "PLZ";
            this.chKundePLZ.Width = 80;
            // 
            // gbSuche
            // 
            this.gbSuche.Controls.Add(this.cbAlle);
            this.gbSuche.Controls.Add(this.label4);
            this.gbSuche.Controls.Add(this.ucKontoBis);
            this.gbSuche.Controls.Add(this.ucKontoVon);
            this.gbSuche.Controls.Add(this.label5);
            this.gbSuche.Controls.Add(this.label3);
            this.gbSuche.Controls.Add(this.cobSuche);
            this.gbSuche.Controls.Add(this.tbSuchText);
            this.gbSuche.Controls.Add(this.label1);
            this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(488, 120);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // cbAlle
            // 
            this.cbAlle.Location = new System.Drawing.Point(304, 88);
            this.cbAlle.Name = "cbAlle";
            this.cbAlle.Size = new System.Drawing.Size(104, 24);
            this.cbAlle.TabIndex = 34;
            this.cbAlle.Text = "alle Konten";
            this.cbAlle.CheckedChanged += new System.EventHandler(this.cbAlle_CheckedChanged);
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label4.Location = new System.Drawing.Point(8, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(184, 24);
            this.label4.TabIndex = 33;
            this.label4.Text = "Auswertungsart: alle Buchungen";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucKontoBis
            // 
            this.ucKontoBis.BezeichnungVisible = false;
            this.ucKontoBis.Konto = null;
            this.ucKontoBis.Location = new System.Drawing.Point(304, 56);
            this.ucKontoBis.Name = "ucKontoBis";
            this.ucKontoBis.ShowComboBox = true;
            this.ucKontoBis.Sichtbar = true;
            this.ucKontoBis.Size = new System.Drawing.Size(128, 24);
            this.ucKontoBis.TabIndex = 3;
            this.ucKontoBis.user = null;
            // 
            // ucKontoVon
            // 
            this.ucKontoVon.BezeichnungVisible = false;
            this.ucKontoVon.Konto = null;
            this.ucKontoVon.Location = new System.Drawing.Point(136, 56);
            this.ucKontoVon.Name = "ucKontoVon";
            this.ucKontoVon.ShowComboBox = true;
            this.ucKontoVon.Sichtbar = true;
            this.ucKontoVon.Size = new System.Drawing.Size(120, 24);
            this.ucKontoVon.TabIndex = 2;
            this.ucKontoVon.user = null;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 56);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(120, 16);
            this.label5.TabIndex = 32;
            this.label5.Text = "Konten von";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(272, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 16);
            this.label3.TabIndex = 27;
            this.label3.Text = "bis";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobSuche
            // 
            this.cobSuche.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobSuche.Location = new System.Drawing.Point(304, 24);
            this.cobSuche.Name = "cobSuche";
            this.cobSuche.Size = new System.Drawing.Size(120, 23);
            this.cobSuche.TabIndex = 1;
            // 
            // tbSuchText
            // 
            this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
            this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbSuchText.Location = new System.Drawing.Point(136, 24);
            this.tbSuchText.Name = "tbSuchText";
            this.tbSuchText.Size = new System.Drawing.Size(120, 21);
            this.tbSuchText.TabIndex = 0;
            this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 17;
            this.label1.Text = "Suchbegriffe";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // OffenePostenListenSuchPanelA
            // 
            this.Controls.Add(this.panel1);
            this.Name = "OffenePostenListenSuchPanelA";
            this.Size = new System.Drawing.Size(488, 504);
            this.panel1.ResumeLayout(false);
            this.tcFormular.ResumeLayout(false);
            this.tpKunden.ResumeLayout(false);
            this.gbKunden.ResumeLayout(false);
            this.tpLieferanten.ResumeLayout(false);
            this.gbLieferanten.ResumeLayout(false);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        public System.Windows.Forms.TabPage tpKunden;
        public System.Windows.Forms.TabPage tpLieferanten;
        private WindowsControlLibrary.FocusableGroupBox gbKunden;
        private WindowsControlLibrary.FocusableGroupBox gbLieferanten;
        private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvLieferantenkontoListView;
        private System.Windows.Forms.ColumnHeader chKundeKontoNr;
        private System.Windows.Forms.ColumnHeader chKundeName;
        private System.Windows.Forms.ColumnHeader chKundeOrt;
        private System.Windows.Forms.ColumnHeader chKundePLZ;
        private System.Windows.Forms.ColumnHeader chUmsatzSollKunde;
        private System.Windows.Forms.ColumnHeader chUmsatzHabenKunde;
        private WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvKundenkontoListView;
        private WindowsControlLibrary.BaseControls.ZephirLabel label3;
        private WindowsControlLibrary.BaseControls.ZephirLabel label5;
        public FiBuModul.KontoPicker ucKontoVon;
        public FiBuModul.KontoPicker ucKontoBis;
        public WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.ColumnHeader chSollJ;
        private System.Windows.Forms.ColumnHeader chHabenJ;
        private System.Windows.Forms.ColumnHeader chOrtK;
        private System.Windows.Forms.ColumnHeader chPLZK;
        private WindowsControlLibrary.BaseControls.ZephirLabel label4;
        public System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAlle;
        private System.Windows.Forms.ColumnHeader chSaldo;
        private System.Windows.Forms.ColumnHeader chKundeSaldo;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuche;

    }
}
