namespace AuswertungModul
{
	public partial class KstKontenSuchPanel
	{
		private System.ComponentModel.IContainer components = null;

		#region Vom Komponenten-Designer generierter Code

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.tabControl1 = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			this.tpKostenstellen = new System.Windows.Forms.TabPage();
			this.gbKostenstellen = new WindowsControlLibrary.FocusableGroupBox();
			this.lviKostenstelle = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chKostenstelleNr = new System.Windows.Forms.ColumnHeader();
			this.chKostenstelleBez = new System.Windows.Forms.ColumnHeader();
			this.chKostebstelleBeschr = new System.Windows.Forms.ColumnHeader();
			this.tpKostenträger = new System.Windows.Forms.TabPage();
			this.gbKostenträger = new WindowsControlLibrary.FocusableGroupBox();
			this.lviKostenträger = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader25 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader26 = new System.Windows.Forms.ColumnHeader();
			this.gbSuche = new System.Windows.Forms.GroupBox();
			this.lbDatensätze = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.ucZeitraumBis = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
			this.ucZeitraumVon = new FiBuModul.Buchungsperiode.BuchPeriodePicker();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobSuche = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.panel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tpKostenstellen.SuspendLayout();
			this.gbKostenstellen.SuspendLayout();
			this.tpKostenträger.SuspendLayout();
			this.gbKostenträger.SuspendLayout();
			this.gbSuche.SuspendLayout();
			this.SuspendLayout();
			this.panel1.Controls.Add(this.tabControl1);
			this.panel1.Controls.Add(this.gbSuche);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(688, 504);
			this.panel1.TabIndex = 18;
			this.tabControl1.Anchor = System.Windows.Forms.AnchorStyles.Bottom
			 | System.Windows.Forms.AnchorStyles.Left
			 | System.Windows.Forms.AnchorStyles.Right
			 | System.Windows.Forms.AnchorStyles.Top;
			this.tabControl1.ControlGuid = new System.Guid("26fbcbb9-636a-4fb6-8418-731b4f08144e");
			this.tabControl1.Controls.Add(this.tpKostenstellen);
			this.tabControl1.Controls.Add(this.tpKostenträger);
			this.tabControl1.Location = new System.Drawing.Point(2, 102);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(684, 402);
			this.tabControl1.TabIndex = 2;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			this.tpKostenstellen.Controls.Add(this.gbKostenstellen);
			this.tpKostenstellen.Location = new System.Drawing.Point(4, 24);
			this.tpKostenstellen.Name = "tpKostenstellen";
			this.tpKostenstellen.Size = new System.Drawing.Size(676, 374);
			this.tpKostenstellen.TabIndex = 3;
			this.tpKostenstellen.Text = "Kostenstellen";
			this.gbKostenstellen.Controls.Add(this.lviKostenstelle);
			this.gbKostenstellen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKostenstellen.ForeColor = System.Drawing.Color.Black;
			this.gbKostenstellen.Location = new System.Drawing.Point(0, 0);
			this.gbKostenstellen.Name = "gbKostenstellen";
			this.gbKostenstellen.Size = new System.Drawing.Size(676, 374);
			this.gbKostenstellen.TabIndex = 0;
			this.gbKostenstellen.TabStop = false;
			this.gbKostenstellen.Text = " Kostenstellen";
			this.lviKostenstelle.AllowColumnReorder = true;
			this.lviKostenstelle.BackColor = System.Drawing.SystemColors.Window;
			this.lviKostenstelle.Columns.AddRange(new System.Windows.Forms.ColumnHeader[3]
				{
					this.chKostenstelleNr,
					this.chKostenstelleBez,
					this.chKostebstelleBeschr
				}
			);
			this.lviKostenstelle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lviKostenstelle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lviKostenstelle.FullRowSelect = true;
			this.lviKostenstelle.GridLines = true;
			this.lviKostenstelle.HideSelection = false;
			this.lviKostenstelle.Location = new System.Drawing.Point(3, 17);
			this.lviKostenstelle.Name = "lviKostenstelle";
			this.lviKostenstelle.Protected = false;
			this.lviKostenstelle.Size = new System.Drawing.Size(670, 354);
			this.lviKostenstelle.TabIndex = 16;
			this.lviKostenstelle.UseCompatibleStateImageBehavior = false;
			this.lviKostenstelle.View = System.Windows.Forms.View.Details;
			this.chKostenstelleNr.Text = "Nr.";
			this.chKostenstelleNr.Width = 80;
			this.chKostenstelleBez.Text = "Bezeichnung";
			this.chKostenstelleBez.Width = 150;
			this.chKostebstelleBeschr.Text = "Beschreibung";
			this.chKostebstelleBeschr.Width = 300;
			this.tpKostenträger.Controls.Add(this.gbKostenträger);
			this.tpKostenträger.Location = new System.Drawing.Point(4, 24);
			this.tpKostenträger.Name = "tpKostenträger";
			this.tpKostenträger.Size = new System.Drawing.Size(676, 374);
			this.tpKostenträger.TabIndex = 4;
			this.tpKostenträger.Text = "Kostenträger";
			this.gbKostenträger.Controls.Add(this.lviKostenträger);
			this.gbKostenträger.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbKostenträger.ForeColor = System.Drawing.Color.Black;
			this.gbKostenträger.Location = new System.Drawing.Point(0, 0);
			this.gbKostenträger.Name = "gbKostenträger";
			this.gbKostenträger.Size = new System.Drawing.Size(676, 374);
			this.gbKostenträger.TabIndex = 0;
			this.gbKostenträger.TabStop = false;
			this.gbKostenträger.Text = " Kostenträger";
			this.lviKostenträger.AllowColumnReorder = true;
			this.lviKostenträger.BackColor = System.Drawing.SystemColors.Window;
			this.lviKostenträger.Columns.AddRange(new System.Windows.Forms.ColumnHeader[3]
				{
					this.columnHeader24,
					this.columnHeader25,
					this.columnHeader26
				}
			);
			this.lviKostenträger.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lviKostenträger.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lviKostenträger.FullRowSelect = true;
			this.lviKostenträger.GridLines = true;
			this.lviKostenträger.HideSelection = false;
			this.lviKostenträger.Location = new System.Drawing.Point(3, 17);
			this.lviKostenträger.Name = "lviKostenträger";
			this.lviKostenträger.Protected = false;
			this.lviKostenträger.Size = new System.Drawing.Size(670, 354);
			this.lviKostenträger.TabIndex = 16;
			this.lviKostenträger.UseCompatibleStateImageBehavior = false;
			this.lviKostenträger.View = System.Windows.Forms.View.Details;
			this.columnHeader24.Text = "Nr.";
			this.columnHeader24.Width = 80;
			this.columnHeader25.Text = "Bezeichnung";
			this.columnHeader25.Width = 150;
			this.columnHeader26.Text = "Beschreibung";
			this.columnHeader26.Width = 300;
			this.gbSuche.Controls.Add(this.lbDatensätze);
			this.gbSuche.Controls.Add(this.ucZeitraumBis);
			this.gbSuche.Controls.Add(this.ucZeitraumVon);
			this.gbSuche.Controls.Add(this.label3);
			this.gbSuche.Controls.Add(this.label2);
			this.gbSuche.Controls.Add(this.cobSuche);
			this.gbSuche.Controls.Add(this.tbSuchText);
			this.gbSuche.Controls.Add(this.label1);
			this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbSuche.Location = new System.Drawing.Point(0, 0);
			this.gbSuche.Name = "gbSuche";
			this.gbSuche.Size = new System.Drawing.Size(688, 98);
			this.gbSuche.TabIndex = 0;
			this.gbSuche.TabStop = false;
			this.gbSuche.Text = " Suche";
			this.lbDatensätze.Location = new System.Drawing.Point(8, 70);
			this.lbDatensätze.Name = "lbDatensätze";
			this.lbDatensätze.Size = new System.Drawing.Size(264, 21);
			this.lbDatensätze.TabIndex = 37;
			this.lbDatensätze.Text = "Datensätze: 0";
			this.lbDatensätze.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ucZeitraumBis.BuchPeriode = null;
			this.ucZeitraumBis.Font = new System.Drawing.Font(
				"Arial",
				12F,
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Pixel
			);
			this.ucZeitraumBis.Location = new System.Drawing.Point(304, 44);
			this.ucZeitraumBis.Name = "ucZeitraumBis";
			this.ucZeitraumBis.PeriodeID = 0;
			this.ucZeitraumBis.Protected = false;
			this.ucZeitraumBis.Size = new System.Drawing.Size(81, 21);
			this.ucZeitraumBis.TabIndex = 36;
			this.ucZeitraumVon.BuchPeriode = null;
			this.ucZeitraumVon.Font = new System.Drawing.Font(
				"Arial",
				12F,
				System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Pixel
			);
			this.ucZeitraumVon.Location = new System.Drawing.Point(96, 44);
			this.ucZeitraumVon.Name = "ucZeitraumVon";
			this.ucZeitraumVon.PeriodeID = 0;
			this.ucZeitraumVon.Protected = false;
			this.ucZeitraumVon.Size = new System.Drawing.Size(81, 21);
			this.ucZeitraumVon.TabIndex = 35;
			this.label3.Location = new System.Drawing.Point(280, 44);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(24, 21);
			this.label3.TabIndex = 27;
			this.label3.Text = "bis";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label2.Location = new System.Drawing.Point(8, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 21);
			this.label2.TabIndex = 25;
			this.label2.Text = "Zeitraum von";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.cobSuche.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuche.Location = new System.Drawing.Point(304, 16);
			this.cobSuche.Name = "cobSuche";
			this.cobSuche.Size = new System.Drawing.Size(120, 23);
			this.cobSuche.TabIndex = 18;
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(96, 16);
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(176, 21);
			this.tbSuchText.TabIndex = 0;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 21);
			this.label1.TabIndex = 17;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Controls.Add(this.panel1);
			this.Name = "KstKontenSuchPanel";
			this.Size = new System.Drawing.Size(688, 504);
			this.panel1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tpKostenstellen.ResumeLayout(false);
			this.gbKostenstellen.ResumeLayout(false);
			this.tpKostenträger.ResumeLayout(false);
			this.gbKostenträger.ResumeLayout(false);
			this.gbSuche.ResumeLayout(false);
			this.gbSuche.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox gbSuche;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tabControl1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private System.Windows.Forms.TabPage tpKostenstellen;
		private System.Windows.Forms.TabPage tpKostenträger;
		private WindowsControlLibrary.FocusableGroupBox gbKostenstellen;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lviKostenstelle;
		private System.Windows.Forms.ColumnHeader chKostenstelleNr;
		private System.Windows.Forms.ColumnHeader chKostenstelleBez;
		private System.Windows.Forms.ColumnHeader chKostebstelleBeschr;
		private WindowsControlLibrary.FocusableGroupBox gbKostenträger;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lviKostenträger;
		private System.Windows.Forms.ColumnHeader columnHeader24;
		private System.Windows.Forms.ColumnHeader columnHeader25;
		private System.Windows.Forms.ColumnHeader columnHeader26;
		private FiBuModul.Buchungsperiode.BuchPeriodePicker ucZeitraumVon;
		private FiBuModul.Buchungsperiode.BuchPeriodePicker ucZeitraumBis;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbDatensätze;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuche;

		#endregion
	}
}
