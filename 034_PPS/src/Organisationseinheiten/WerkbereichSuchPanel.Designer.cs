namespace PPS.Organisationseinheiten
{
	partial class WerkbereichSuchPanel
	{
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private WindowsControlLibrary.FocusableGroupBox gbWerkbereich;
		private PersonalModul.Unternehmensstruktur.BereicheTreeView treeView;
		private WindowsControlLibrary.FocusableGroupBox gbRessourcen;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvRessourcen;
		private System.Windows.Forms.ColumnHeader chNummer; 
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chTyp;
		private WindowsControlLibrary.BaseControls.ZephirSplitter zephirSplitter2;
		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WerkbereichSuchPanel));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.gbWerkbereich = new WindowsControlLibrary.FocusableGroupBox();
            this.treeView = new PersonalModul.Unternehmensstruktur.BereicheTreeView();
            this.zephirSplitter2 = new WindowsControlLibrary.BaseControls.ZephirSplitter();
            this.gbRessourcen = new WindowsControlLibrary.FocusableGroupBox();
            this.lvRessourcen = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.gbWerkbereich.SuspendLayout();
            this.gbRessourcen.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Typ";
            this.columnHeader1.Width = 85;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Nummer";
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Lief./Kunde";
            this.columnHeader3.Width = 70;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Wert";
            this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader5.Width = 80;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Datum";
            this.columnHeader6.Width = 75;
            // 
            // gbWerkbereich
            // 
            this.gbWerkbereich.Controls.Add(this.gbRessourcen);
            this.gbWerkbereich.Controls.Add(this.zephirSplitter2);
            this.gbWerkbereich.Controls.Add(this.treeView);
            this.gbWerkbereich.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbWerkbereich.ForeColor = System.Drawing.Color.Black;
            this.gbWerkbereich.Location = new System.Drawing.Point(0, 0);
            this.gbWerkbereich.Name = "gbWerkbereich";
            this.gbWerkbereich.Size = new System.Drawing.Size(856, 616);
            this.gbWerkbereich.TabIndex = 38;
            this.gbWerkbereich.TabStop = false;
            this.gbWerkbereich.Text = "Werkbereich";
            // 
            // treeView
            // 
            this.treeView.AllowDrop = true;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.Location = new System.Drawing.Point(3, 17);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.Size = new System.Drawing.Size(850, 366);
            this.treeView.TabIndex = 0;
            // 
            // zephirSplitter2
            // 
            this.zephirSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.zephirSplitter2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.zephirSplitter2.Location = new System.Drawing.Point(3, 383);
            this.zephirSplitter2.MinExtra = 50;
            this.zephirSplitter2.MinSize = 50;
            this.zephirSplitter2.Name = "zephirSplitter2";
            this.zephirSplitter2.Size = new System.Drawing.Size(850, 16);
            this.zephirSplitter2.TabIndex = 38;
            this.zephirSplitter2.TabStop = false;
            // 
            // gbRessourcen
            // 
            this.gbRessourcen.Controls.Add(this.lvRessourcen);
            this.gbRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbRessourcen.ForeColor = System.Drawing.Color.Black;
            this.gbRessourcen.Location = new System.Drawing.Point(3, 399);
            this.gbRessourcen.Name = "gbRessourcen";
            this.gbRessourcen.Size = new System.Drawing.Size(850, 214);
            this.gbRessourcen.TabIndex = 39;
            this.gbRessourcen.TabStop = false;
            this.gbRessourcen.Text = "zugeordnete Ressourcen";
            // 
            // lvRessourcen
            // 
            this.lvRessourcen.AllowColumnReorder = true;
            this.lvRessourcen.BackColor = System.Drawing.SystemColors.Window;
            this.lvRessourcen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNummer,
            this.chBezeichnung,
            this.chTyp});
            this.lvRessourcen.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRessourcen.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lvRessourcen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvRessourcen.FullRowSelect = true;
            this.lvRessourcen.GridLines = true;
            this.lvRessourcen.HideSelection = false;
            this.lvRessourcen.Location = new System.Drawing.Point(3, 17);
            this.lvRessourcen.MultiSelect = true;
            this.lvRessourcen.Name = "lvRessourcen";
            this.lvRessourcen.Protected = false;
            this.lvRessourcen.Size = new System.Drawing.Size(844, 194);
            this.lvRessourcen.TabIndex = 2;
            this.lvRessourcen.UseCompatibleStateImageBehavior = false;
            this.lvRessourcen.View = System.Windows.Forms.View.Details;
            // 
            // chNummer
            // 
            this.chNummer.Text = "Nummer";
            this.chNummer.Width = 40;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 105;
            // 
            // chTyp
            // 
            this.chTyp.Text = "Ressourcentyp";
            this.chTyp.Width = 130;
            // 
            // WerkbereichSuchPanel
            // 
            this.Controls.Add(this.gbWerkbereich);
            this.Name = "WerkbereichSuchPanel";
            this.Size = new System.Drawing.Size(856, 616);
            this.gbWerkbereich.ResumeLayout(false);
            this.gbRessourcen.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
