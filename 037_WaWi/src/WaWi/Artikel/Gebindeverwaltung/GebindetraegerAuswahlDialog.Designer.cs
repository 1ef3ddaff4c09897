namespace WaWi.Artikel.Gebindeverwaltung
{
	partial class GebindeträgerAuswahlDialog
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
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
            this.lvGebindeträgerAuswahl = new GebindeträgerAuswahlListView();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(364, 8);
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(276, 8);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 232);
            this.buttonPanel.Size = new System.Drawing.Size(450, 40);
            // 
            // lvGebindeträgerAuswahl
            // 
            this.lvGebindeträgerAuswahl.BackColor = System.Drawing.SystemColors.Window;
            this.lvGebindeträgerAuswahl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvGebindeträgerAuswahl.EnableColorListView = true;
            this.lvGebindeträgerAuswahl.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvGebindeträgerAuswahl.FullRowSelect = true;
            this.lvGebindeträgerAuswahl.Location = new System.Drawing.Point(0, 0);
            this.lvGebindeträgerAuswahl.Name = "lvGebindeträgerAuswahl";
            this.lvGebindeträgerAuswahl.Protected = false;
            this.lvGebindeträgerAuswahl.Size = new System.Drawing.Size(450, 232);
            this.lvGebindeträgerAuswahl.SpalteAnpassen = true;
            this.lvGebindeträgerAuswahl.SpaltenGeschützt = new int[3];
            this.lvGebindeträgerAuswahl.TabIndex = 501;
            this.lvGebindeträgerAuswahl.UseCompatibleStateImageBehavior = false;
            // 
            // GebindeträgerAuswahlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 272);
            this.Controls.Add(this.lvGebindeträgerAuswahl);
            this.Name = "GebindeträgerAuswahlDialog";
            this.Text = "Auswahl Gebindeträger";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.lvGebindeträgerAuswahl, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion

        private GebindeträgerAuswahlListView lvGebindeträgerAuswahl;


    }
}
