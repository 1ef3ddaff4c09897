namespace Mehrsprachigkeit
{
    partial class SprachSuchPanel
    {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbSprachen = new System.Windows.Forms.GroupBox();
            this.lvSprachen = new WindowsControlLibrary.SpecialControls.ZephirVirtualListView();
            this.chInaktiv = new System.Windows.Forms.ColumnHeader();
            this.chSchlüssel = new System.Windows.Forms.ColumnHeader();
            this.chDeutsch = new System.Windows.Forms.ColumnHeader();
            this.chAusgewählteSprache = new System.Windows.Forms.ColumnHeader();
            this.gbSuchen = new System.Windows.Forms.GroupBox();
            this.rbInaktiv = new System.Windows.Forms.RadioButton();
            this.rbNichtGeändert = new System.Windows.Forms.RadioButton();
            this.rbLeer = new System.Windows.Forms.RadioButton();
            this.rbÄnderungen = new System.Windows.Forms.RadioButton();
            this.rbAlles = new System.Windows.Forms.RadioButton();
            this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ztbDateiPfad = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.lbResult = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.zlbSuchen = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.ztbSuchen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.zcbSuchen = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.splitterSuchpanel = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lvDateien = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chDateipfad = new System.Windows.Forms.ColumnHeader();
            this.chDateiname = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.gbSprachen.SuspendLayout();
            this.gbSuchen.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbSprachen);
            this.panel1.Controls.Add(this.gbSuchen);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.panel1.Size = new System.Drawing.Size(1182, 360);
            this.panel1.TabIndex = 1;
            // 
            // gbSprachen
            // 
            this.gbSprachen.Controls.Add(this.lvSprachen);
            this.gbSprachen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSprachen.Location = new System.Drawing.Point(0, 133);
            this.gbSprachen.Name = "gbSprachen";
            this.gbSprachen.Size = new System.Drawing.Size(1182, 225);
            this.gbSprachen.TabIndex = 21;
            this.gbSprachen.TabStop = false;
            this.gbSprachen.Text = "Sprachen";
            // 
            // lvSprachen
            // 
            this.lvSprachen.AllowColumnReorder = true;
            this.lvSprachen.BackColor = System.Drawing.SystemColors.Window;
            this.lvSprachen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chInaktiv,
            this.chSchlüssel,
            this.chDeutsch,
            this.chAusgewählteSprache});
            this.lvSprachen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvSprachen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvSprachen.FullRowSelect = true;
            this.lvSprachen.GridLines = true;
            this.lvSprachen.HideSelection = false;
            this.lvSprachen.Location = new System.Drawing.Point(3, 17);
            this.lvSprachen.Name = "lvSprachen";
            this.lvSprachen.Protected = false;
            this.lvSprachen.SekundärSortierung = null;
            this.lvSprachen.Size = new System.Drawing.Size(1176, 205);
            this.lvSprachen.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvSprachen.SpalteAnpassen = true;
            this.lvSprachen.SpaltenGeschützt = new int[] {
        0,
        0,
        0};
            this.lvSprachen.TabIndex = 0;
            this.lvSprachen.UseCompatibleStateImageBehavior = false;
            this.lvSprachen.View = System.Windows.Forms.View.Details;
            this.lvSprachen.ZweiteSortierungZulassen = true;
            // 
            // chInaktiv
            // 
            this.chInaktiv.Text = "Inaktiv";
            this.chInaktiv.Width = 50;
            // 
            // chSchlüssel
            // 
            this.chSchlüssel.Text = "Schlüssel";
            this.chSchlüssel.Width = 110;
            // 
            // chDeutsch
            // 
            this.chDeutsch.Text = "Deutsch";
            this.chDeutsch.Width = 110;
            // 
            // chAusgewählteSprache
            // 
            this.chAusgewählteSprache.Text = "Ausgewählte Sprache";
            this.chAusgewählteSprache.Width = 131;
            // 
            // gbSuchen
            // 
            this.gbSuchen.Controls.Add(this.rbInaktiv);
            this.gbSuchen.Controls.Add(this.rbNichtGeändert);
            this.gbSuchen.Controls.Add(this.rbLeer);
            this.gbSuchen.Controls.Add(this.rbÄnderungen);
            this.gbSuchen.Controls.Add(this.rbAlles);
            this.gbSuchen.Controls.Add(this.zephirLabel1);
            this.gbSuchen.Controls.Add(this.ztbDateiPfad);
            this.gbSuchen.Controls.Add(this.lbResult);
            this.gbSuchen.Controls.Add(this.zlbSuchen);
            this.gbSuchen.Controls.Add(this.ztbSuchen);
            this.gbSuchen.Controls.Add(this.zcbSuchen);
            this.gbSuchen.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbSuchen.Location = new System.Drawing.Point(0, 0);
            this.gbSuchen.Name = "gbSuchen";
            this.gbSuchen.Size = new System.Drawing.Size(1182, 133);
            this.gbSuchen.TabIndex = 20;
            this.gbSuchen.TabStop = false;
            this.gbSuchen.Text = "Suchen";
            // 
            // rbInaktiv
            // 
            this.rbInaktiv.AutoSize = true;
            this.rbInaktiv.Location = new System.Drawing.Point(440, 78);
            this.rbInaktiv.Name = "rbInaktiv";
            this.rbInaktiv.Size = new System.Drawing.Size(59, 19);
            this.rbInaktiv.TabIndex = 14;
            this.rbInaktiv.Text = "Inaktiv";
            this.rbInaktiv.CheckedChanged += new System.EventHandler(this.rbInaktiv_CheckedChanged);
            // 
            // rbNichtGeändert
            // 
            this.rbNichtGeändert.AutoSize = true;
            this.rbNichtGeändert.Location = new System.Drawing.Point(440, 61);
            this.rbNichtGeändert.Name = "rbNichtGeändert";
            this.rbNichtGeändert.Size = new System.Drawing.Size(103, 19);
            this.rbNichtGeändert.TabIndex = 13;
            this.rbNichtGeändert.Text = "nicht geändert";
            this.rbNichtGeändert.CheckedChanged += new System.EventHandler(this.rbNichtGeändert_CheckedChanged);
            // 
            // rbLeer
            // 
            this.rbLeer.AutoSize = true;
            this.rbLeer.Location = new System.Drawing.Point(440, 44);
            this.rbLeer.Name = "rbLeer";
            this.rbLeer.Size = new System.Drawing.Size(91, 19);
            this.rbLeer.TabIndex = 12;
            this.rbLeer.Text = "leere Felder";
            this.rbLeer.CheckedChanged += new System.EventHandler(this.rbLeer_CheckedChanged);
            // 
            // rbÄnderungen
            // 
            this.rbÄnderungen.AutoSize = true;
            this.rbÄnderungen.Location = new System.Drawing.Point(440, 27);
            this.rbÄnderungen.Name = "rbÄnderungen";
            this.rbÄnderungen.Size = new System.Drawing.Size(92, 19);
            this.rbÄnderungen.TabIndex = 11;
            this.rbÄnderungen.Text = "Änderungen";
            this.rbÄnderungen.CheckedChanged += new System.EventHandler(this.rbÄnderungen_CheckedChanged);
            // 
            // rbAlles
            // 
            this.rbAlles.AutoSize = true;
            this.rbAlles.Checked = true;
            this.rbAlles.Location = new System.Drawing.Point(440, 10);
            this.rbAlles.Name = "rbAlles";
            this.rbAlles.Size = new System.Drawing.Size(52, 19);
            this.rbAlles.TabIndex = 10;
            this.rbAlles.TabStop = true;
            this.rbAlles.Text = "Alles";
            this.rbAlles.CheckedChanged += new System.EventHandler(this.rbAlles_CheckedChanged);
            // 
            // zephirLabel1
            // 
            this.zephirLabel1.Location = new System.Drawing.Point(10, 102);
            this.zephirLabel1.Name = "zephirLabel1";
            this.zephirLabel1.Size = new System.Drawing.Size(80, 21);
            this.zephirLabel1.TabIndex = 9;
            this.zephirLabel1.Text = "Dateipfad";
            this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ztbDateiPfad
            // 
            this.ztbDateiPfad.Location = new System.Drawing.Point(113, 102);
            this.ztbDateiPfad.Name = "ztbDateiPfad";
            this.ztbDateiPfad.Size = new System.Drawing.Size(431, 21);
            this.ztbDateiPfad.TabIndex = 8;
            this.ztbDateiPfad.Text = "*";
            this.ztbDateiPfad.TextChanged += new System.EventHandler(this.ztbDateiPfad_TextChanged);
            // 
            // lbResult
            // 
            this.lbResult.Location = new System.Drawing.Point(10, 72);
            this.lbResult.Name = "lbResult";
            this.lbResult.Size = new System.Drawing.Size(390, 21);
            this.lbResult.TabIndex = 4;
            this.lbResult.Text = "kein Suchergebnis";
            this.lbResult.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // zlbSuchen
            // 
            this.zlbSuchen.Location = new System.Drawing.Point(10, 32);
            this.zlbSuchen.Name = "zlbSuchen";
            this.zlbSuchen.Size = new System.Drawing.Size(70, 21);
            this.zlbSuchen.TabIndex = 3;
            this.zlbSuchen.Text = "Suchbegriff";
            this.zlbSuchen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ztbSuchen
            // 
            this.ztbSuchen.Location = new System.Drawing.Point(113, 32);
            this.ztbSuchen.Name = "ztbSuchen";
            this.ztbSuchen.Size = new System.Drawing.Size(170, 21);
            this.ztbSuchen.TabIndex = 2;
            this.ztbSuchen.Text = "*";
            this.ztbSuchen.TextChanged += new System.EventHandler(this.ztbSuchen_TextChanged);
            // 
            // zcbSuchen
            // 
            this.zcbSuchen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zcbSuchen.Location = new System.Drawing.Point(289, 32);
            this.zcbSuchen.Name = "zcbSuchen";
            this.zcbSuchen.SelectedID = 0;
            this.zcbSuchen.Size = new System.Drawing.Size(136, 23);
            this.zcbSuchen.TabIndex = 1;
            this.zcbSuchen.SelectedIndexChanged += new System.EventHandler(this.zcbSuchen_SelectedIndexChanged);
            // 
            // splitterSuchpanel
            // 
            this.splitterSuchpanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterSuchpanel.Location = new System.Drawing.Point(0, 360);
            this.splitterSuchpanel.MinExtra = 100;
            this.splitterSuchpanel.MinSize = 400;
            this.splitterSuchpanel.Name = "splitterSuchpanel";
            this.splitterSuchpanel.Size = new System.Drawing.Size(1182, 15);
            this.splitterSuchpanel.TabIndex = 51;
            this.splitterSuchpanel.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 375);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1182, 97);
            this.panel2.TabIndex = 52;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lvDateien);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1182, 97);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Quelldateien";
            // 
            // lvDateien
            // 
            this.lvDateien.AllowColumnReorder = true;
            this.lvDateien.BackColor = System.Drawing.SystemColors.Window;
            this.lvDateien.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chDateipfad,
            this.chDateiname});
            this.lvDateien.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDateien.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvDateien.FullRowSelect = true;
            this.lvDateien.GridLines = true;
            this.lvDateien.HideSelection = false;
            this.lvDateien.Location = new System.Drawing.Point(3, 17);
            this.lvDateien.Name = "lvDateien";
            this.lvDateien.Protected = false;
            this.lvDateien.Size = new System.Drawing.Size(1176, 77);
            this.lvDateien.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvDateien.SpalteAnpassen = true;
            this.lvDateien.SpaltenGeschützt = new int[] {
        0,
        0};
            this.lvDateien.TabIndex = 1;
            this.lvDateien.UseCompatibleStateImageBehavior = false;
            this.lvDateien.View = System.Windows.Forms.View.Details;
            // 
            // chDateipfad
            // 
            this.chDateipfad.Text = "Dateipfad";
            this.chDateipfad.Width = 300;
            // 
            // chDateiname
            // 
            this.chDateiname.Text = "Dateiname";
            this.chDateiname.Width = 250;
            // 
            // SprachSuchPanel
            // 
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.splitterSuchpanel);
            this.Controls.Add(this.panel1);
            this.Name = "SprachSuchPanel";
            this.Size = new System.Drawing.Size(1182, 472);
            this.panel1.ResumeLayout(false);
            this.gbSprachen.ResumeLayout(false);
            this.gbSuchen.ResumeLayout(false);
            this.gbSuchen.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        public WindowsControlLibrary.SpecialControls.ZephirVirtualListView lvSprachen;
        private System.Windows.Forms.GroupBox gbSprachen;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ColumnHeader chInaktiv;
        private System.Windows.Forms.ColumnHeader chSchlüssel;
        private System.Windows.Forms.ColumnHeader chDeutsch;
        private System.Windows.Forms.ColumnHeader chAusgewählteSprache;

        private WindowsControlLibrary.BaseControls.ZephirLabel zlbSuchen;
        public WindowsControlLibrary.BaseControls.ZephirTextBox ztbSuchen;
        public WindowsControlLibrary.BaseControls.ZephirComboBox zcbSuchen;
        private WindowsControlLibrary.BaseControls.ZephirLabel lbResult;
        private System.Windows.Forms.GroupBox gbSuchen;
        private System.Windows.Forms.RadioButton rbInaktiv;
        private System.Windows.Forms.RadioButton rbNichtGeändert;
        private System.Windows.Forms.RadioButton rbLeer;
        private System.Windows.Forms.RadioButton rbÄnderungen;
        private System.Windows.Forms.RadioButton rbAlles;
        private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
        public WindowsControlLibrary.BaseControls.ZephirTextBox ztbDateiPfad;
        private WindowsControlLibrary.BaseControls.ZephirSplitter splitterSuchpanel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvDateien;
        private System.Windows.Forms.ColumnHeader chDateipfad;
        private System.Windows.Forms.ColumnHeader chDateiname;
    }
}
