namespace ProjektModul.ProjektPlan
{
    partial class ProjektplanSuchpanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbSuche = new System.Windows.Forms.GroupBox();
            this.cbFremdpers = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.leihPicker = new PersonalModul.Leiharbeiter.LeiharbeiterPicker();
            this.persPicker = new PersonalModul.PersonalPicker();
            this.labearbeiter = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.datebis = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.labis = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.datevon = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
            this.lavon = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laAnzahl = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.laDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cobFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
            this.tbSuche = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laSuchbegriffe = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.buErweitert = new WindowsControlLibrary.BaseControls.ZephirButton();
            this.gbProjektplan = new System.Windows.Forms.GroupBox();
            this.listView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chnummer = new System.Windows.Forms.ColumnHeader();
            this.chbez = new System.Windows.Forms.ColumnHeader();
            this.chbearbeiter = new System.Windows.Forms.ColumnHeader();
            this.chzuarbeiter = new System.Windows.Forms.ColumnHeader();
            this.chstart = new System.Windows.Forms.ColumnHeader();
            this.chtermin = new System.Windows.Forms.ColumnHeader();
            this.chstatus = new System.Windows.Forms.ColumnHeader();
            this.chbemerkung = new System.Windows.Forms.ColumnHeader();
            this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(this.components);
            this.gbSuche.SuspendLayout();
            this.gbProjektplan.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSuche
            // 
            this.gbSuche.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSuche.Controls.Add(this.cbFremdpers);
            this.gbSuche.Controls.Add(this.leihPicker);
            this.gbSuche.Controls.Add(this.persPicker);
            this.gbSuche.Controls.Add(this.labearbeiter);
            this.gbSuche.Controls.Add(this.datebis);
            this.gbSuche.Controls.Add(this.labis);
            this.gbSuche.Controls.Add(this.datevon);
            this.gbSuche.Controls.Add(this.lavon);
            this.gbSuche.Controls.Add(this.laAnzahl);
            this.gbSuche.Controls.Add(this.laDatensätze);
            this.gbSuche.Controls.Add(this.cobFelder);
            this.gbSuche.Controls.Add(this.tbSuche);
            this.gbSuche.Controls.Add(this.laSuchbegriffe);
            this.gbSuche.Controls.Add(this.buErweitert);
            this.gbSuche.Location = new System.Drawing.Point(0, 0);
            this.gbSuche.Name = "gbSuche";
            this.gbSuche.Size = new System.Drawing.Size(882, 90);
            this.gbSuche.TabIndex = 0;
            this.gbSuche.TabStop = false;
            this.gbSuche.Text = "Suche";
            // 
            // cbFremdpers
            // 
            this.cbFremdpers.AutoSize = true;
            this.cbFremdpers.Location = new System.Drawing.Point(748, 31);
            this.cbFremdpers.Name = "cbFremdpers";
            this.cbFremdpers.Size = new System.Drawing.Size(111, 19);
            this.cbFremdpers.TabIndex = 62;
            this.cbFremdpers.Text = "Fremdpersonal";
            this.cbFremdpers.UseVisualStyleBackColor = true;
            this.cbFremdpers.CheckedChanged += new System.EventHandler(this.cbFremdpers_CheckedChanged);
            // 
            // leihPicker
            // 
            this.leihPicker.Leiharbeiter = null;
            this.leihPicker.Location = new System.Drawing.Point(510, 29);
            this.leihPicker.Name = "leihPicker";
            this.leihPicker.Size = new System.Drawing.Size(232, 21);
            this.leihPicker.TabIndex = 60;
            this.leihPicker.AuswahlGeändert += new System.EventHandler(this.picker_AuswahlGeändert);
            // 
            // persPicker
            // 
            this.persPicker.BewerberAusblenden = false;
            this.persPicker.Location = new System.Drawing.Point(510, 29);
            this.persPicker.Mitarbeiter = null;
            this.persPicker.Name = "persPicker";
            this.persPicker.Size = new System.Drawing.Size(232, 21);
            this.persPicker.TabIndex = 60;
            this.persPicker.AuswahlGeändert += new System.EventHandler(this.picker_AuswahlGeändert);
            // 
            // labearbeiter
            // 
            this.labearbeiter.Location = new System.Drawing.Point(406, 29);
            this.labearbeiter.Name = "labearbeiter";
            this.labearbeiter.Size = new System.Drawing.Size(101, 21);
            this.labearbeiter.TabIndex = 14;
            this.labearbeiter.Text = "Be- /Zuarbeiter";
            this.labearbeiter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // datebis
            // 
            this.datebis.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.datebis.Location = new System.Drawing.Point(623, 58);
            this.datebis.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.datebis.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.datebis.Name = "datebis";
            this.datebis.Size = new System.Drawing.Size(88, 21);
            this.datebis.TabIndex = 61;
            this.datebis.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.datebis.Uhrzeitmöglich = false;
            this.datebis.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // labis
            // 
            this.labis.Location = new System.Drawing.Point(543, 58);
            this.labis.Name = "labis";
            this.labis.Size = new System.Drawing.Size(77, 20);
            this.labis.TabIndex = 10;
            this.labis.Text = "bis";
            this.labis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // datevon
            // 
            this.datevon.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.datevon.Location = new System.Drawing.Point(447, 58);
            this.datevon.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
            this.datevon.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.datevon.Name = "datevon";
            this.datevon.Size = new System.Drawing.Size(88, 21);
            this.datevon.TabIndex = 60;
            this.datevon.Uhrzeit = System.TimeSpan.Parse("00:00:00");
            this.datevon.Uhrzeitmöglich = false;
            this.datevon.ContentChanged += new System.EventHandler(this.ContentChanged);
            // 
            // lavon
            // 
            this.lavon.Location = new System.Drawing.Point(402, 58);
            this.lavon.Name = "lavon";
            this.lavon.Size = new System.Drawing.Size(42, 20);
            this.lavon.TabIndex = 8;
            this.lavon.Text = "von";
            this.lavon.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // laAnzahl
            // 
            this.laAnzahl.Location = new System.Drawing.Point(88, 60);
            this.laAnzahl.Name = "laAnzahl";
            this.laAnzahl.Size = new System.Drawing.Size(25, 15);
            this.laAnzahl.TabIndex = 7;
            this.laAnzahl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // laDatensätze
            // 
            this.laDatensätze.AutoSize = true;
            this.laDatensätze.Location = new System.Drawing.Point(10, 60);
            this.laDatensätze.Name = "laDatensätze";
            this.laDatensätze.Size = new System.Drawing.Size(72, 15);
            this.laDatensätze.TabIndex = 6;
            this.laDatensätze.Text = "Datensätze:";
            this.laDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cobFelder
            // 
            this.cobFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobFelder.FormattingEnabled = true;
            this.cobFelder.Location = new System.Drawing.Point(270, 29);
            this.cobFelder.Name = "cobFelder";
            this.cobFelder.SelectedID = 0;
            this.cobFelder.Size = new System.Drawing.Size(104, 23);
            this.cobFelder.TabIndex = 57;
            this.cobFelder.SelectedIndexChanged += new System.EventHandler(this.cobFelder_SelectedIndexChanged);
            // 
            // tbSuche
            // 
            this.tbSuche.Location = new System.Drawing.Point(88, 30);
            this.tbSuche.MaxLength = 32767;
            this.tbSuche.Name = "tbSuche";
            this.tbSuche.Size = new System.Drawing.Size(175, 21);
            this.tbSuche.TabIndex = 56;
            this.tbSuche.TextChanged += new System.EventHandler(this.tbSuche_TextChanged);
            // 
            // laSuchbegriffe
            // 
            this.laSuchbegriffe.Location = new System.Drawing.Point(6, 29);
            this.laSuchbegriffe.Name = "laSuchbegriffe";
            this.laSuchbegriffe.Size = new System.Drawing.Size(76, 22);
            this.laSuchbegriffe.TabIndex = 1;
            this.laSuchbegriffe.Text = "Suchbegriffe";
            this.laSuchbegriffe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buErweitert
            // 
            this.buErweitert.Location = new System.Drawing.Point(299, 61);
            this.buErweitert.Name = "buErweitert";
            this.buErweitert.Size = new System.Drawing.Size(75, 23);
            this.buErweitert.TabIndex = 58;
            this.buErweitert.Text = "Erweitern";
            this.buErweitert.Click += new System.EventHandler(this.buErweitert_Click);
            // 
            // gbProjektplan
            // 
            this.gbProjektplan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbProjektplan.Controls.Add(this.listView);
            this.gbProjektplan.Location = new System.Drawing.Point(0, 96);
            this.gbProjektplan.Name = "gbProjektplan";
            this.gbProjektplan.Size = new System.Drawing.Size(882, 439);
            this.gbProjektplan.TabIndex = 1;
            this.gbProjektplan.TabStop = false;
            this.gbProjektplan.Text = "Projektplan";
            // 
            // listView
            // 
            this.listView.AllowColumnReorder = true;
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView.BackColor = System.Drawing.SystemColors.Window;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chnummer,
            this.chbez,
            this.chbearbeiter,
            this.chzuarbeiter,
            this.chstart,
            this.chtermin,
            this.chstatus,
            this.chbemerkung});
            this.listView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(6, 20);
            this.listView.Name = "listView";
            this.listView.Protected = false;
            this.listView.RecoverBackgroundColor = System.Drawing.Color.Empty;
            this.listView.RecoverConditions = new bool[] {
        false,
        false,
        false,
        false,
        false};
            this.listView.RecoverIndexes = new int[] {
        -1,
        -1};
            this.listView.RecoverText = "";
            this.listView.Size = new System.Drawing.Size(870, 412);
            this.listView.SpalteAnpassen = true;
            this.listView.SpaltenGeschützt = new int[] {
        0,
        0,
        0,
        0,
        0,
        0,
        0,
        0};
            this.listView.TabIndex = 1000;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // chnummer
            // 
            this.chnummer.Text = "Nummer";
            this.chnummer.Width = 70;
            // 
            // chbez
            // 
            this.chbez.Text = "Bezeichnung";
            this.chbez.Width = 271;
            // 
            // chbearbeiter
            // 
            this.chbearbeiter.Text = "Bearbeiter";
            this.chbearbeiter.Width = 134;
            // 
            // chzuarbeiter
            // 
            this.chzuarbeiter.Text = "Zuarbeiter";
            this.chzuarbeiter.Width = 142;
            // 
            // chstart
            // 
            this.chstart.Text = "Starttermin";
            this.chstart.Width = 127;
            // 
            // chtermin
            // 
            this.chtermin.Text = "Termin";
            this.chtermin.Width = 123;
            // 
            // chstatus
            // 
            this.chstatus.Text = "Status";
            // 
            // chbemerkung
            // 
            this.chbemerkung.Text = "Bemerkung";
            this.chbemerkung.Width = 218;
            // 
            // suchVerzögerungsTimer
            // 
            this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
            // 
            // ProjektplanSuchpanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbProjektplan);
            this.Controls.Add(this.gbSuche);
            this.Name = "ProjektplanSuchpanel";
            this.Size = new System.Drawing.Size(885, 535);
            this.gbSuche.ResumeLayout(false);
            this.gbSuche.PerformLayout();
            this.gbProjektplan.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbSuche;
        private WindowsControlLibrary.BaseControls.ZephirButton buErweitert;
        private WindowsControlLibrary.BaseControls.ZephirLabel laSuchbegriffe;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuche;
        private WindowsControlLibrary.BaseControls.ZephirComboBox cobFelder;
        private System.Windows.Forms.GroupBox gbProjektplan;
        public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView listView;
        private System.Windows.Forms.ColumnHeader chnummer;
        private System.Windows.Forms.ColumnHeader chbez;
        private System.Windows.Forms.ColumnHeader chbearbeiter;
        private System.Windows.Forms.ColumnHeader chzuarbeiter;
        private System.Windows.Forms.ColumnHeader chstart;
        private System.Windows.Forms.ColumnHeader chtermin;
        private System.Windows.Forms.ColumnHeader chbemerkung;
        private System.Windows.Forms.ColumnHeader chstatus;
        private WindowsControlLibrary.BaseControls.ZephirLabel laAnzahl;
        private System.Windows.Forms.Timer suchVerzögerungsTimer;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker datebis;
        private WindowsControlLibrary.BaseControls.ZephirLabel labis;
        private WindowsControlLibrary.BaseControls.ZephirDatePicker datevon;
        private WindowsControlLibrary.BaseControls.ZephirLabel lavon;
        private WindowsControlLibrary.BaseControls.ZephirLabel labearbeiter;
        private WindowsControlLibrary.BaseControls.ZephirLabel laDatensätze;
        private PersonalModul.PersonalPicker persPicker;
        private PersonalModul.Leiharbeiter.LeiharbeiterPicker leihPicker;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbFremdpers;
    }
}
