namespace WaWi.Postbuch
{
  partial class PostEinrichtungSuchPanel
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox gbSuche;
    private WindowsControlLibrary.BaseControls.ZephirLabel laText;
    private WindowsControlLibrary.BaseControls.ZephirComboBox cobSuchFelder;
    private WindowsControlLibrary.BaseControls.ZephirLabel laBereich;
    protected internal WindowsControlLibrary.BaseControls.ZephirTextBox tbSuchText;
    protected internal PersonalModul.Unternehmensstruktur.BereichePicker ucBereichePicker;
    private WindowsControlLibrary.BaseControls.ZephirLabel laSuche;
    private System.Windows.Forms.GroupBox gbPostbücher;
    private WindowsControlLibrary.FenvitoListView lvPostbuch;
    protected internal System.Windows.Forms.ColumnHeader chBezeichnung;
    protected internal System.Windows.Forms.ColumnHeader chNummer;
    protected internal System.Windows.Forms.ColumnHeader chBereich;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.gbSuche = new System.Windows.Forms.GroupBox();
      this.laText = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.cobSuchFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
      this.laBereich = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.tbSuchText = new WindowsControlLibrary.BaseControls.ZephirTextBox();
      this.ucBereichePicker = new PersonalModul.Unternehmensstruktur.BereichePicker();
      this.laSuche = new WindowsControlLibrary.BaseControls.ZephirLabel();
      this.gbPostbücher = new System.Windows.Forms.GroupBox();
      this.lvPostbuch = new WindowsControlLibrary.FenvitoListView();
      this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
      this.chNummer = new System.Windows.Forms.ColumnHeader();
      this.chBereich = new System.Windows.Forms.ColumnHeader();
      this.gbSuche.SuspendLayout();
      this.gbPostbücher.SuspendLayout();
      this.SuspendLayout();
      // 
      // gbSuche
      // 
      this.gbSuche.Controls.Add(this.laText);
      this.gbSuche.Controls.Add(this.cobSuchFelder);
      this.gbSuche.Controls.Add(this.laBereich);
      this.gbSuche.Controls.Add(this.tbSuchText);
      this.gbSuche.Controls.Add(this.ucBereichePicker);
      this.gbSuche.Controls.Add(this.laSuche);
      this.gbSuche.Dock = System.Windows.Forms.DockStyle.Top;
      this.gbSuche.Location = new System.Drawing.Point(0, 0);
      this.gbSuche.Name = "gbSuche";
      this.gbSuche.Size = new System.Drawing.Size(376, 104);
      this.gbSuche.TabIndex = 1;
      this.gbSuche.TabStop = false;
      this.gbSuche.Text = "Suche";
      // 
      // laText
      // 
      this.laText.Location = new System.Drawing.Point(64, 80);
      this.laText.Name = "laText";
      this.laText.Size = new System.Drawing.Size(296, 21);
      this.laText.TabIndex = 6;
      this.laText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cobSuchFelder
      // 
      this.cobSuchFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cobSuchFelder.Items.AddRange(new object[] { "" });
      this.cobSuchFelder.Location = new System.Drawing.Point(256, 20);
      this.cobSuchFelder.Name = "cobSuchFelder";
      this.cobSuchFelder.Size = new System.Drawing.Size(104, 23);
      this.cobSuchFelder.TabIndex = 4;
      // 
      // laBereich
      // 
      this.laBereich.Location = new System.Drawing.Point(8, 52);
      this.laBereich.Name = "laBereich";
      this.laBereich.Size = new System.Drawing.Size(54, 21);
      this.laBereich.TabIndex = 3;
      this.laBereich.Text = "Bereich";
      this.laBereich.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // tbSuchText
      // 
      this.tbSuchText.BackColor = System.Drawing.SystemColors.Window;
      this.tbSuchText.ForeColor = System.Drawing.SystemColors.ControlText;
      this.tbSuchText.Location = new System.Drawing.Point(78, 20);
      this.tbSuchText.Name = "tbSuchText";
      this.tbSuchText.Size = new System.Drawing.Size(178, 21);
      this.tbSuchText.TabIndex = 2;
      // 
      // ucBereichePicker
      // 
      this.ucBereichePicker.Location = new System.Drawing.Point(78, 52);
      this.ucBereichePicker.Name = "ucBereichePicker";
      this.ucBereichePicker.Size = new System.Drawing.Size(282, 21);
      this.ucBereichePicker.TabIndex = 5;
      // 
      // laSuche
      // 
      this.laSuche.AccessibleDescription = "l";
      this.laSuche.Location = new System.Drawing.Point(8, 20);
      this.laSuche.Name = "laSuche";
      this.laSuche.Size = new System.Drawing.Size(64, 21);
      this.laSuche.TabIndex = 1;
      this.laSuche.Text = "Suche";
      this.laSuche.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // gbPostbücher
      // 
      this.gbPostbücher.Controls.Add(this.lvPostbuch);
      this.gbPostbücher.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbPostbücher.Location = new System.Drawing.Point(0, 104);
      this.gbPostbücher.Name = "gbPostbücher";
      this.gbPostbücher.Size = new System.Drawing.Size(376, 272);
      this.gbPostbücher.TabIndex = 2;
      this.gbPostbücher.TabStop = false;
      this.gbPostbücher.Text = "Postbücher";
      // 
      // lvPostbuch
      // 
      this.lvPostbuch.AllowColumnReorder = true;
      this.lvPostbuch.BackColor = System.Drawing.SystemColors.Window;
      this.lvPostbuch.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.chBezeichnung,
        this.chNummer,
        this.chBereich});
      this.lvPostbuch.Dock = System.Windows.Forms.DockStyle.Fill;
      this.lvPostbuch.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lvPostbuch.FullRowSelect = true;
      this.lvPostbuch.GridLines = true;
      this.lvPostbuch.HideSelection = false;
      this.lvPostbuch.Location = new System.Drawing.Point(3, 17);
      this.lvPostbuch.Name = "lvPostbuch";
      this.lvPostbuch.Protected = false;
      this.lvPostbuch.Size = new System.Drawing.Size(370, 252);
      this.lvPostbuch.SpalteAnpassen = true;
      this.lvPostbuch.SpaltenGeschützt = new int[3];
      this.lvPostbuch.TabIndex = 0;
      this.lvPostbuch.UseCompatibleStateImageBehavior = false;
      this.lvPostbuch.View = System.Windows.Forms.View.Details;
      // 
      // chBezeichnung
      // 
      this.chBezeichnung.Text = "Bezeichnung";
      // 
      // chNummer
      // 
      this.chNummer.Text = "Nummer";
      // 
      // chBereich
      // 
      this.chBereich.Text = "Bereich";
      // 
      // PostEinrichtungSuchPanel
      // 
      this.Controls.Add(this.gbPostbücher);
      this.Controls.Add(this.gbSuche);
      this.Name = "PostEinrichtungSuchPanel";
      this.Size = new System.Drawing.Size(376, 376);
      this.gbSuche.ResumeLayout(false);
      this.gbSuche.PerformLayout();
      this.gbPostbücher.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
