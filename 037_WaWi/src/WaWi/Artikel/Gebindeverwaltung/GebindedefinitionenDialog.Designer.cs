namespace WaWi.Artikel.Gebindeverwaltung
{
    partial class GebindedefinitionenDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.lvGebindedefinitionen = new WindowsControlLibrary.SpecialControls.EditableListView();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chEKPreisPro = new System.Windows.Forms.ColumnHeader();
            this.chEinheitGebinde = new System.Windows.Forms.ColumnHeader();
            this.chVKPreisPro = new System.Windows.Forms.ColumnHeader();
            this.chGebindeträger = new System.Windows.Forms.ColumnHeader();
            this.chÜbermenge = new System.Windows.Forms.ColumnHeader();
            this.chKapazität = new System.Windows.Forms.ColumnHeader();
            this.chArtikel = new System.Windows.Forms.ColumnHeader();
            this.cbAllgemeineGebinde = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buAbbrechen.Location = new System.Drawing.Point(894, 7);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buOK.Location = new System.Drawing.Point(800, 7);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.cbAllgemeineGebinde);
            this.buttonPanel.Location = new System.Drawing.Point(0, 364);
            this.buttonPanel.Size = new System.Drawing.Size(988, 40);
            this.buttonPanel.Controls.SetChildIndex(this.buOK, 0);
            this.buttonPanel.Controls.SetChildIndex(this.buAbbrechen, 0);
            this.buttonPanel.Controls.SetChildIndex(this.cbAllgemeineGebinde, 0);
            // 
            // lvGebindedefinitionen
            // 
            this.lvGebindedefinitionen.AllowColumnReorder = true;
            this.lvGebindedefinitionen.BackColor = System.Drawing.SystemColors.Window;
            this.lvGebindedefinitionen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chBezeichnung,
            this.chEKPreisPro,
            this.chEinheitGebinde,
            this.chVKPreisPro,
            this.chGebindeträger,
            this.chÜbermenge,
            this.chKapazität,
            this.chArtikel});
            this.lvGebindedefinitionen.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvGebindedefinitionen.FullRowSelect = true;
            this.lvGebindedefinitionen.GridLines = true;
            this.lvGebindedefinitionen.HideSelection = false;
            this.lvGebindedefinitionen.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
            this.lvGebindedefinitionen.Location = new System.Drawing.Point(0, 0);
            this.lvGebindedefinitionen.MultiSelect = true;
            this.lvGebindedefinitionen.Name = "lvGebindedefinitionen";
            this.lvGebindedefinitionen.Protected = false;
            this.lvGebindedefinitionen.Size = new System.Drawing.Size(988, 364);
            this.lvGebindedefinitionen.SpalteAnpassen = true;
            this.lvGebindedefinitionen.TabIndex = 4;
            this.lvGebindedefinitionen.UseCompatibleStateImageBehavior = false;
            this.lvGebindedefinitionen.View = System.Windows.Forms.View.Details;
            this.lvGebindedefinitionen.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvGebindedefinitionen_ItemLöschen);
            this.lvGebindedefinitionen.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvGebindedefinitionen_ItemBearbeiten);
            this.lvGebindedefinitionen.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvGebindedefinitionen_ItemHinzufügen);
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 151;
            // 
            // chEKPreisPro
            // 
            this.chEKPreisPro.Text = "EK-Preis pro";
            this.chEKPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEKPreisPro.Width = 82;
            // 
            // chEinheitGebinde
            // 
            this.chEinheitGebinde.Text = "Einheit Gebinde";
            this.chEinheitGebinde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chEinheitGebinde.Width = 69;
            // 
            // chVKPreisPro
            // 
            this.chVKPreisPro.Text = "VK-Preis pro";
            this.chVKPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.chVKPreisPro.Width = 82;
            // 
            // chGebindeträger
            // 
            this.chGebindeträger.Text = "Gebindeträger";
            this.chGebindeträger.Width = 99;
            // 
            // chÜbermenge
            // 
            this.chÜbermenge.Text = "Übermenge";
            this.chÜbermenge.Width = 86;
            // 
            // chKapazität
            // 
            this.chKapazität.Text = "Kapazität";
            this.chKapazität.Width = 66;
            // 
            // chArtikel
            // 
            this.chArtikel.Text = "Artikel";
            this.chArtikel.Width = 97;
            // 
            // cbAllgemeineGebinde
            // 
            this.cbAllgemeineGebinde.AutoSize = true;
            this.cbAllgemeineGebinde.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAllgemeineGebinde.Location = new System.Drawing.Point(13, 11);
            this.cbAllgemeineGebinde.Name = "cbAllgemeineGebinde";
            this.cbAllgemeineGebinde.Size = new System.Drawing.Size(207, 19);
            this.cbAllgemeineGebinde.TabIndex = 503;
            this.cbAllgemeineGebinde.Text = "Allgemeine Gebinde ausblenden";
            this.cbAllgemeineGebinde.UseVisualStyleBackColor = true;
            this.cbAllgemeineGebinde.CheckedChanged += new System.EventHandler(this.cbAllgemeineGebinde_CheckedChanged);
            // 
            // GebindedefinitionenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(988, 404);
            this.Controls.Add(this.lvGebindedefinitionen);
            this.Name = "GebindedefinitionenDialog";
            this.Text = "Gebindedefinitionen";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.lvGebindedefinitionen, 0);
            this.buttonPanel.ResumeLayout(false);
            this.buttonPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        public WindowsControlLibrary.SpecialControls.EditableListView lvGebindedefinitionen;
        private System.Windows.Forms.ColumnHeader chGebindeträger;
        private System.Windows.Forms.ColumnHeader chÜbermenge;
        private System.Windows.Forms.ColumnHeader chKapazität;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chEKPreisPro;
        private System.Windows.Forms.ColumnHeader chEinheitGebinde;
        private System.Windows.Forms.ColumnHeader chVKPreisPro;
        private System.Windows.Forms.ColumnHeader chArtikel;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbAllgemeineGebinde;
    }
}
