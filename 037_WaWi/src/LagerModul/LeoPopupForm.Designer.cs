namespace LagerModul {
    partial class LeoPopupForm {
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LeoPopupForm));
            this.lvLeos = new WindowsControlLibrary.FenvitoListView();
            this.chLagerPlatz = new System.Windows.Forms.ColumnHeader();
            this.chVariante = new System.Windows.Forms.ColumnHeader();
            this.chSeriennummer = new System.Windows.Forms.ColumnHeader();
            this.chChargennummer = new System.Windows.Forms.ColumnHeader();
            this.chZeichnungsnummer = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.chMenge = new System.Windows.Forms.ColumnHeader();
            this.chHerstellung = new System.Windows.Forms.ColumnHeader();
            this.chVerfall = new System.Windows.Forms.ColumnHeader();
            this.chEinkauf = new System.Windows.Forms.ColumnHeader();
            this.chEKP = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chBemerkung = new System.Windows.Forms.ColumnHeader();
            this.chLieferant = new System.Windows.Forms.ColumnHeader();
            this.chHersteller = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.buÜbernehmen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvLeos
            // 
            this.lvLeos.AllowColumnReorder = true;
            this.lvLeos.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvLeos.BackColor = System.Drawing.SystemColors.Window;
            this.lvLeos.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chLagerPlatz,
            this.chVariante,
            this.chSeriennummer,
            this.chChargennummer,
            this.chZeichnungsnummer,
            this.chVersion,
            this.chMenge,
            this.chHerstellung,
            this.chVerfall,
            this.chEinkauf,
            this.chEKP,
            this.chBezeichnung,
            this.chBemerkung,
            this.chLieferant,
            this.chHersteller});
            this.lvLeos.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvLeos.FullRowSelect = true;
            this.lvLeos.GridLines = true;
            this.lvLeos.HideSelection = false;
            this.lvLeos.Location = new System.Drawing.Point(0, 27);
            this.lvLeos.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.lvLeos.Name = "lvLeos";
            this.lvLeos.Protected = false;
            this.lvLeos.ShowItemToolTips = true;
            this.lvLeos.Size = new System.Drawing.Size(641, 309);
            this.lvLeos.TabIndex = 0;
            this.lvLeos.UseCompatibleStateImageBehavior = false;
            this.lvLeos.View = System.Windows.Forms.View.Details;
            this.lvLeos.SelectedIndexChanged += new System.EventHandler(this.lvLeos_SelectedIndexChanged);
            // 
            // chLagerPlatz
            // 
            this.chLagerPlatz.Text = "Lagerplatz";
            this.chLagerPlatz.Width = 73;
            // 
            // chVariante
            // 
            this.chVariante.Text = "Variante";
            // 
            // chSeriennummer
            // 
            this.chSeriennummer.Text = "Seriennummer";
            this.chSeriennummer.Width = 96;
            // 
            // chChargennummer
            // 
            this.chChargennummer.Text = "Chargennummer";
            // 
            // chZeichnungsnummer
            // 
            this.chZeichnungsnummer.Text = "Zeichnungsnummer";
            // 
            // chVersion
            // 
            this.chVersion.Text = "Version";
            // 
            // chMenge
            // 
            this.chMenge.Text = "Menge";
            // 
            // chHerstellung
            // 
            this.chHerstellung.Text = "Herstellungsdatum";
            this.chHerstellung.Width = 74;
            // 
            // chVerfall
            // 
            this.chVerfall.Text = "Verfallsdatum";
            // 
            // chEinkauf
            // 
            this.chEinkauf.Text = "Einkaufsdatum";
            // 
            // chEKP
            // 
            this.chEKP.Text = "EKP";
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            // 
            // chBemerkung
            // 
            this.chBemerkung.Text = "Bemerkung";
            // 
            // chLieferant
            // 
            this.chLieferant.Text = "Lieferant";
            // 
            // chHersteller
            // 
            this.chHersteller.Text = "Hersteller";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(554, 15);
            this.label1.TabIndex = 48;
            this.label1.Text = "Es wurden X Lagerobjekte mit den gleichen Werten gefunden, bitte wählen Sie eins" +
                " zur Anzeige aus!";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 6);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(585, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "Es wurden X Lagerobjekte mit den gleichen Werten gefunden. Bitte wählen Sie ein O" +
                "bjekt zur Anzeige aus!";
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(324, 342);
            this.button1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 26);
            this.button1.TabIndex = 2;
            this.button1.Text = "Abbrechen";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // buÜbernehmen
            // 
            this.buÜbernehmen.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buÜbernehmen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buÜbernehmen.Location = new System.Drawing.Point(225, 342);
            this.buÜbernehmen.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.buÜbernehmen.Name = "buÜbernehmen";
            this.buÜbernehmen.Size = new System.Drawing.Size(92, 26);
            this.buÜbernehmen.TabIndex = 1;
            this.buÜbernehmen.Text = "Übernehmen";
            // 
            // LeoPopupForm
            // 
            this.AcceptButton = this.buÜbernehmen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(641, 371);
            this.Controls.Add(this.buÜbernehmen);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lvLeos);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(649, 395);
            this.Name = "LeoPopupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Lagerobjektauswahl";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LeoPopupForm_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WindowsControlLibrary.FenvitoListView lvLeos;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ColumnHeader chLagerPlatz;
        private System.Windows.Forms.ColumnHeader chVariante;
        private System.Windows.Forms.ColumnHeader chSeriennummer;
        private System.Windows.Forms.ColumnHeader chChargennummer;
        private System.Windows.Forms.ColumnHeader chZeichnungsnummer;
        private System.Windows.Forms.ColumnHeader chVersion;
        private System.Windows.Forms.ColumnHeader chMenge;
        private System.Windows.Forms.ColumnHeader chHerstellung;
        private System.Windows.Forms.ColumnHeader chVerfall;
        private System.Windows.Forms.ColumnHeader chEinkauf;
        private System.Windows.Forms.ColumnHeader chEKP;
        private System.Windows.Forms.ColumnHeader chBezeichnung;
        private System.Windows.Forms.ColumnHeader chBemerkung;
        private System.Windows.Forms.ColumnHeader chLieferant;
        private System.Windows.Forms.ColumnHeader chHersteller;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button buÜbernehmen;
    }
}
