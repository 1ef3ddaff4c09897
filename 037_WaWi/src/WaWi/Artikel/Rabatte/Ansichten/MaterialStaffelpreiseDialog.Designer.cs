namespace WaWi.Artikel.Rabatte.Ansichten {
  partial class MaterialStaffelpreiseDialog {
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen, andernfalls False.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code

    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent() {
      this.cbDirektArtikel = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
      this.gbDaten.SuspendLayout();
      this.gbArtikel.SuspendLayout();
      this.gbKunden.SuspendLayout();
      this.gbLieferant.SuspendLayout();
      this.gbRabatt.SuspendLayout();
      this.buttonPanel.SuspendLayout();
      this.SuspendLayout();
      //
      // gbDaten
      //
      this.gbDaten.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gbDaten.Location = new System.Drawing.Point(0, 133);
      this.gbDaten.Size = new System.Drawing.Size(486, 262);
      //
      // cobBezeichnung
      //
      this.cobBezeichnung.Size = new System.Drawing.Size(346, 23);
      //
      // buErweitert
      //
      this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
      //
      // cobRabattTyp
      //
      this.cobRabattTyp.Size = new System.Drawing.Size(116, 23);
      //
      // cobArtikelOderArtikelgruppe
      //
      this.cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
      //
      // cobKundeOderKundegruppe
      //
      this.cobKundeOderKundegruppe.Size = new System.Drawing.Size(112, 23);
      //
      // gbArtikel
      //
      this.gbArtikel.Controls.Add(this.cbDirektArtikel);
      this.gbArtikel.Controls.SetChildIndex(this.ucArtikelKat, 0);
      this.gbArtikel.Controls.SetChildIndex(this.ucArtikel, 0);
      this.gbArtikel.Controls.SetChildIndex(this.cobArtikelOderArtikelgruppe, 0);
      this.gbArtikel.Controls.SetChildIndex(this.cbDirektArtikel, 0);
      //
      // tbKundenArtikelnummer
      //
      this.tbKundenArtikelnummer.Visible = false;
      //
      // laKundenArtikelnummer
      //
      this.laKundenArtikelnummer.Visible = false;
      //
      // cobWährung
      //
      this.cobWährung.Size = new System.Drawing.Size(72, 23);
      // 
      // buAbbrechen
      // 
      this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
      // 
      // buOK
      // 
      this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
      //
      // buttonPanel
      //
      this.buttonPanel.Location = new System.Drawing.Point(0, 395);
      // 
      // cbDirektArtikel
      // 
      this.cbDirektArtikel.AutoSize = true;
      this.cbDirektArtikel.Checked = true;
      this.cbDirektArtikel.CheckState = System.Windows.Forms.CheckState.Checked;
      this.cbDirektArtikel.Location = new System.Drawing.Point(2, 10);
      this.cbDirektArtikel.Name = "cbDirektArtikel";
      this.cbDirektArtikel.Size = new System.Drawing.Size(91, 19);
      this.cbDirektArtikel.TabIndex = 7;
      this.cbDirektArtikel.Text = "Direktartikel";
      this.cbDirektArtikel.UseVisualStyleBackColor = true;
      this.cbDirektArtikel.Visible = false;
      //
      // MaterialStaffelpreiseDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(486, 435);
      this.Name = "MaterialStaffelpreiseDialog";
      this.gbDaten.ResumeLayout(false);
      this.gbDaten.PerformLayout();
      this.gbArtikel.ResumeLayout(false);
      this.gbArtikel.PerformLayout();
      this.gbKunden.ResumeLayout(false);
      this.gbLieferant.ResumeLayout(false);
      this.gbRabatt.ResumeLayout(false);
      this.gbRabatt.PerformLayout();
      this.buttonPanel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private WindowsControlLibrary.BaseControls.ZephirCheckBox cbDirektArtikel;
  }
}
