namespace WaWi.Artikel.Optionen
{
    partial class VariantenListView
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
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
            this.chKuerzel = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chHerstellernummer = new System.Windows.Forms.ColumnHeader();
            this.chBestand = new System.Windows.Forms.ColumnHeader();
            this.chBestellt = new System.Windows.Forms.ColumnHeader();
            this.chReserviert = new System.Windows.Forms.ColumnHeader();
            this.chVerfügt = new System.Windows.Forms.ColumnHeader();
            this.chNummer = new System.Windows.Forms.ColumnHeader();
            this.chRetoureEK = new System.Windows.Forms.ColumnHeader();
            this.chRetoureVK = new System.Windows.Forms.ColumnHeader();
            this.chProduziert = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            //
            // chKuerzel
            //
            this.chKuerzel.Text = "Add-on";
            //
            // chBezeichnung
            //
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 150;
            //
            // chHerstellernummer
            //
            this.chHerstellernummer.Text = "Hersteller Art.-Nr.";
            this.chHerstellernummer.Width = 100;
            //
            // chBestand
            //
            this.chBestand.Text = "Bestand";
            this.chBestand.Width = 80;
            //
            // chBestellt
            //
            this.chBestellt.Text = "Bestellt";
            //
            // chReserviert
            //
            this.chReserviert.Text = "Reserviert";
            //
            // chVerfügt
            //
            this.chVerfügt.Text = "Verfügt";
            //
            // chNummer
            //
            this.chNummer.Text = "Art.-Nummer";
            //
            // chRetoureEK
            //
            this.chRetoureEK.Text = "Retoure EK";
            //
            // chRetoureVK
            //
            this.chRetoureVK.Text = "Retoure VK";
            //
            // chProduziert
            //
            this.chProduziert.Text = "Produziert";
            //
            // VariantenListView
            //
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKuerzel,
            this.chNummer,
            this.chBezeichnung,
            this.chBestand,
            this.chBestellt,
            this.chReserviert,
            this.chVerfügt,
            this.chProduziert,
            this.chRetoureEK,
            this.chRetoureVK,
            this.chHerstellernummer});
            this.SpaltenGeschützt = new int[11];
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ColumnHeader chHerstellernummer;
        private System.Windows.Forms.ColumnHeader chBestand;
        private System.Windows.Forms.ColumnHeader chKuerzel;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chBestellt;
        private System.Windows.Forms.ColumnHeader chReserviert;
        private System.Windows.Forms.ColumnHeader chVerfügt;
        private System.Windows.Forms.ColumnHeader chNummer;
        private System.Windows.Forms.ColumnHeader chRetoureEK;
        private System.Windows.Forms.ColumnHeader chRetoureVK;
        private System.Windows.Forms.ColumnHeader chProduziert;
    }
}
