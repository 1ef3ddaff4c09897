namespace WaWi.Artikel.Rabatte.Ansichten {
  partial class VerkaufArtikelKundenpreiseControl {
    /// <summary>
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent() {
      this.chKundenkatalog = new System.Windows.Forms.ColumnHeader();
      this.SuspendLayout();
      // 
      // lvStaffelpreise
      // 
      this.lvStaffelpreise.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKundenkatalog});
      this.lvStaffelpreise.Size = new System.Drawing.Size(624, 184);
      this.lvStaffelpreise.SpaltenGeschützt = new int[20];
      // 
      // chKundenkatalog
      // 
      this.chKundenkatalog.Text = "Kundenartikelnr.";
      this.chKundenkatalog.Width = 120;
      // 
      // VerkaufArtikelKundenpreiseControl
      // 
      this.Name = "VerkaufArtikelKundenpreiseControl";
      this.Size = new System.Drawing.Size(624, 184);
      this.ResumeLayout(false);

    }

    #endregion
    private System.Windows.Forms.ColumnHeader chKundenkatalog;
  }
}
