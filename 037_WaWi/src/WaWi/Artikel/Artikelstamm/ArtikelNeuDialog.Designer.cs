namespace WaWi.Artikel.Artikelstamm
{
    partial class ArtikelNeuDialog
    {
        private System.ComponentModel.IContainer components = null;
        private WindowsControlLibrary.BaseControls.ZephirLabel label1;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbVerzeichnisse;
        private WindowsControlLibrary.BaseControls.ZephirCheckBox cbVerzeichnisseDateien;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cbVerzeichnisse = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            cbVerzeichnisseDateien = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            buttonPanel.SuspendLayout();
            SuspendLayout();
            // 
            // buAbbrechen
            // 
            buAbbrechen.Location = new System.Drawing.Point(232, 8);
            toolTip.SetToolTip(buAbbrechen, "Escape");
            // 
            // buOK
            // 
            buOK.Location = new System.Drawing.Point(144, 8);
            toolTip.SetToolTip(buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            buttonPanel.Location = new System.Drawing.Point(0, 111);
            buttonPanel.Size = new System.Drawing.Size(314, 40);
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(16, 16);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(214, 21);
            label1.TabIndex = 1001;
            label1.Text = "Sollen Dokumente kopiert werden?";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbVerzeichnisse
            // 
            cbVerzeichnisse.Location = new System.Drawing.Point(16, 48);
            cbVerzeichnisse.Name = "cbVerzeichnisse";
            cbVerzeichnisse.Size = new System.Drawing.Size(239, 21);
            cbVerzeichnisse.TabIndex = 1002;
            cbVerzeichnisse.Text = "Verzeichnisse(ohne Dateien)";
            cbVerzeichnisse.CheckedChanged += new System.EventHandler(cbVerzeichnisse_CheckedChanged);
            // 
            // cbVerzeichnisseDateien
            // 
            cbVerzeichnisseDateien.Location = new System.Drawing.Point(16, 72);
            cbVerzeichnisseDateien.Name = "cbVerzeichnisseDateien";
            cbVerzeichnisseDateien.Size = new System.Drawing.Size(198, 21);
            cbVerzeichnisseDateien.TabIndex = 1002;
            cbVerzeichnisseDateien.Text = "Verzeichnisse und Dateien";
            cbVerzeichnisseDateien.CheckedChanged += new System.EventHandler(cbVerzeichnisseDateien_CheckedChanged);
            // 
            // ArtikelNeuDialog
            // 
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            ClientSize = new System.Drawing.Size(314, 151);
            Controls.Add(cbVerzeichnisse);
            Controls.Add(label1);
            Controls.Add(cbVerzeichnisseDateien);
            Name = "ArtikelNeuDialog";
            Text = "Artikel Voreinstellung kopieren";
            Controls.SetChildIndex(buttonPanel, 0);
            Controls.SetChildIndex(cbVerzeichnisseDateien, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(cbVerzeichnisse, 0);
            buttonPanel.ResumeLayout(false);
            ResumeLayout(false);

        }
    }
}
