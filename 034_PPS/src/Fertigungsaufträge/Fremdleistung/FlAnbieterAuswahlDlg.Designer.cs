namespace PPS.Fertigungsaufträge.Fremdleistung
{
    partial class FlAnbieterAuswahlDlg
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxLieferantenDlg = new System.Windows.Forms.GroupBox();
            this.laDlgLieferant = new System.Windows.Forms.Label();
            this.ucDlgLieferant = new WaWi.Geschäftspartner.LieferantenPicker();
            this.buttonPanel.SuspendLayout();
            this.groupBoxLieferantenDlg.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 75);
            // 
            // groupBoxLieferantenDlg
            // 
            this.groupBoxLieferantenDlg.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.groupBoxLieferantenDlg.Controls.Add( this.laDlgLieferant );
            this.groupBoxLieferantenDlg.Controls.Add( this.ucDlgLieferant );
            this.groupBoxLieferantenDlg.Location = new System.Drawing.Point(0, 2);
            this.groupBoxLieferantenDlg.Name = "groupBoxLieferantenDlg";
            this.groupBoxLieferantenDlg.Size = new System.Drawing.Size(360, 70);
            this.groupBoxLieferantenDlg.TabIndex = 1001;
            this.groupBoxLieferantenDlg.TabStop = false;
            // 
            // laDlgLieferant
            // 
            this.laDlgLieferant.AutoSize = true;
            this.laDlgLieferant.Location = new System.Drawing.Point(8, 16);
            this.laDlgLieferant.Name = "laDlgLieferant";
            this.laDlgLieferant.Size = new System.Drawing.Size(327, 15);
            this.laDlgLieferant.TabIndex = 502;
            this.laDlgLieferant.Text = "Bitte wählen Sie einen Lieferant für die Fremdleistung aus.";
            // 
            // ucDlgLieferant
            // 
            this.ucDlgLieferant.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.ucDlgLieferant.InStaffelpreiseRabatte = false;
            this.ucDlgLieferant.Location = new System.Drawing.Point(8, 40);
            this.ucDlgLieferant.Name = "ucDlgLieferant";
            this.ucDlgLieferant.Size = new System.Drawing.Size(345, 21);
            this.ucDlgLieferant.TabIndex = 501;
            this.ucDlgLieferant.AuswahlGeändert += new System.EventHandler(this.UpdateOKButton);
            this.ucDlgLieferant.Leave += new System.EventHandler(this.UpdateOKButton);
            // 
            // FlAnbieterAuswahlDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 115);
            this.Controls.Add( this.groupBoxLieferantenDlg );
            this.Name = "FlAnbieterAuswahlDlg";
            this.Text = "Lieferantenauswahl";
            this.Controls.SetChildIndex( this.buttonPanel, 0 );
            this.Controls.SetChildIndex( this.groupBoxLieferantenDlg, 0 );
            this.buttonPanel.ResumeLayout( false );
            this.groupBoxLieferantenDlg.ResumeLayout( false );
            this.groupBoxLieferantenDlg.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxLieferantenDlg;
        private System.Windows.Forms.Label laDlgLieferant;
        private WaWi.Geschäftspartner.LieferantenPicker ucDlgLieferant;
    }
}
