namespace Logistik.Lieferbedingungen
{
	using WindowsControlLibrary.Globalization;

	public partial class LieferbedingungSuchPanel
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer suchVerzögerungsTimer;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.suchVerzögerungsTimer = new System.Windows.Forms.Timer(components);
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chSkontoTage = new System.Windows.Forms.ColumnHeader();
			this.chNettoTage = new System.Windows.Forms.ColumnHeader();
			this.chSkontoSatz = new System.Windows.Forms.ColumnHeader();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSearchResult = new WindowsControlLibrary.SpecialControls.SuchergebnisLabel();
			this.LieferbedingungGroupBox = new WindowsControlLibrary.FocusableGroupBox();
			this.LieferbedingungListView = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chCode = new System.Windows.Forms.ColumnHeader();
			this.chBeschreibung = new System.Windows.Forms.ColumnHeader();
			this.groupBox1.SuspendLayout();
			this.LieferbedingungGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// suchVerzögerungsTimer
			// 
			this.suchVerzögerungsTimer.Tick += new System.EventHandler(this.suchVerzögerungsTimer_Tick);
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 100;
			// 
			// chSkontoTage
			// 
			this.chSkontoTage.Text = "Skonto Tage";
			this.chSkontoTage.Width = 90;
			// 
			// chNettoTage
			// 
			this.chNettoTage.Text = "Netto Tage";
			this.chNettoTage.Width = 90;
			// 
			// chSkontoSatz
			// 
			this.chSkontoSatz.Text = "Skonto Satz";
			this.chSkontoSatz.Width = 90;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.cobSuchFelder);
			this.groupBox1.Controls.Add(this.tbSuchText);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.tbSearchResult);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(392, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			// 
			// cobSuchFelder
			// 
			this.cobSuchFelder.BackColor = System.Drawing.SystemColors.Window;
			this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSuchFelder.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobSuchFelder.Location = new System.Drawing.Point(280, 24);
			this.cobSuchFelder.Name = "cobSuchFelder";
			this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
			this.cobSuchFelder.TabIndex = 2;
			// 
			// tbSuchText
			// 
			this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
			this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSuchText.Location = new System.Drawing.Point(96, 24);
			this.tbSuchText.MaxLength = 100;
			this.tbSuchText.Name = "tbSuchText";
			this.tbSuchText.Size = new System.Drawing.Size(184, 21);
			this.tbSuchText.TabIndex = 1;
			this.tbSuchText.TextChanged += new System.EventHandler(this.tbSuchText_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Suchbegriffe";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSearchResult
			// 
			this.tbSearchResult.Location = new System.Drawing.Point(8, 56);
			this.tbSearchResult.Name = "tbSearchResult";
			this.tbSearchResult.Size = new System.Drawing.Size(304, 16);
			this.tbSearchResult.TabIndex = 3;
			// 
			// LieferbedingungGroupBox
			// 
			this.LieferbedingungGroupBox.Controls.Add(this.LieferbedingungListView);
			this.LieferbedingungGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LieferbedingungGroupBox.ForeColor = System.Drawing.Color.Black;
			this.LieferbedingungGroupBox.Location = new System.Drawing.Point(0, 80);
			this.LieferbedingungGroupBox.Name = "LieferbedingungGroupBox";
			this.LieferbedingungGroupBox.Size = new System.Drawing.Size(392, 320);
			this.LieferbedingungGroupBox.TabIndex = 1;
			this.LieferbedingungGroupBox.TabStop = false;
			this.LieferbedingungGroupBox.Text = "Lieferbedingung";
			// 
			// LieferbedingungListView
			// 
			this.LieferbedingungListView.AllowColumnReorder = true;
			this.LieferbedingungListView.BackColor = System.Drawing.SystemColors.Window;
			this.LieferbedingungListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																				 this.chCode,
																				 this.chBeschreibung});
			this.LieferbedingungListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LieferbedingungListView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.LieferbedingungListView.FullRowSelect = true;
			this.LieferbedingungListView.GridLines = true;
			this.LieferbedingungListView.HideSelection = false;
			this.LieferbedingungListView.Location = new System.Drawing.Point(3, 17);
			this.LieferbedingungListView.Name = "LieferbedingungListView";
			this.LieferbedingungListView.Protected = false;
			this.LieferbedingungListView.Size = new System.Drawing.Size(386, 300);
			this.LieferbedingungListView.TabIndex = 0;
			this.LieferbedingungListView.UseCompatibleStateImageBehavior = false;
			this.LieferbedingungListView.View = System.Windows.Forms.View.Details;
			// 
			// chCode
			// 
			this.chCode.Text = "Code";
			this.chCode.Width = 85;
			// 
			// chBeschreibung
			// 
			this.chBeschreibung.Text = "Bezeichnung";
			this.chBeschreibung.Width = 135;
			// 
			// LieferbedingungSuchPanel
			// 
			this.Controls.Add(this.LieferbedingungGroupBox);
			this.Controls.Add(this.groupBox1);
			this.Name = "LieferbedingungSuchPanel";
			this.Size = new System.Drawing.Size(392, 400);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.LieferbedingungGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public System.Windows.Forms.GroupBox groupBox1;
		private WindowsControlLibrary.SpecialControls.SuchergebnisLabel tbSearchResult;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chSkontoTage;
		private System.Windows.Forms.ColumnHeader chNettoTage;
		private System.Windows.Forms.ColumnHeader chSkontoSatz;
		public WindowsControlLibrary.FocusableGroupBox LieferbedingungGroupBox;
		public WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView LieferbedingungListView;
		private System.Windows.Forms.ColumnHeader chCode;
		private System.Windows.Forms.ColumnHeader chBeschreibung;
		public WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
		public WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
	}
}
