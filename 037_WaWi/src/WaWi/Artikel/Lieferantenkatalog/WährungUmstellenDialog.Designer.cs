namespace WaWi.Artikel.Lieferantenkatalog
{
    using System.Windows.Forms;
    using System.Drawing;

    partial class WährungUmstellenDialog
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

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new WindowsControlLibrary.FenvitoLabel();
            this.cb = new WindowsControlLibrary.FenvitoCheckBox();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // buAbbrechen
            //
            this.buAbbrechen.Location = new System.Drawing.Point(327, 8);
            //
            // buOK
            //
            this.buOK.Location = new System.Drawing.Point(239, 8);
            //
            // buttonPanel
            //
            this.buttonPanel.Location = new System.Drawing.Point(0, 71);
            this.buttonPanel.Size = new System.Drawing.Size(413, 40);
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(8, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(399, 60);
            this.label1.TabIndex = 1002;
            this.label1.Text = "Die Währung innerhalb eines Katalogartikel muss gleich sein. Soll der Katalogartik" +
                "el mit der neuen Währung gespeichert werden?";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cb
            //
            this.cb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cb.AutoSize = true;
            this.cb.Checked = true;
            this.cb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb.Location = new System.Drawing.Point(12, 80);
            this.cb.Name = "cb";
            this.cb.Size = new System.Drawing.Size(161, 19);
            this.cb.TabIndex = 1001;
            this.cb.Text = "Staffelpreise umrechnen";
            //
            // WährungUmstellenDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 111);
            this.Controls.Add(this.cb);
            this.Controls.Add(this.label1);
            this.Name = "WährungUmstellenDialog";
            this.Text = "Währung geändert";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cb, 0);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private WindowsControlLibrary.FenvitoLabel label1;
        private WindowsControlLibrary.FenvitoCheckBox cb;
    }
}
