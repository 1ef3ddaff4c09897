/*
 * Tells the user that an article has no supplier assigned, showing its article number and
 * description in a read-only box. The constructor builds the message from the given article, and
 * the single button closes the dialog with DialogResult.Abort.
 */
namespace WaWi.Bedarfsliste
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
using WindowsControlLibrary.Base;
    using System.Windows.Forms;
    using WindowsControlLibrary;

    public class LieferantAuswahlÜberspringenDlg : ZephirDialog
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Its DialogResult of Abort closes the dialog without a click handler, so callers can tell
        /// "skip all" apart from other results.
        /// </summary>
        private Button buSkipAll;
        private TextBox tBMessage;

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
            this.buSkipAll = new System.Windows.Forms.Button();
            this.tBMessage = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buSkipAll
            // 
            this.buSkipAll.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.buSkipAll.Location = new System.Drawing.Point(198, 144);
            this.buSkipAll.Name = "buSkipAll";
            this.buSkipAll.Size = new System.Drawing.Size(163, 23);
            this.buSkipAll.TabIndex = 1001;
            this.buSkipAll.Text = "Alle Überspringen";
            this.buSkipAll.UseVisualStyleBackColor = true;
            // 
            // tBMessage
            // 
            this.tBMessage.AcceptsReturn = true;
            this.tBMessage.BackColor = System.Drawing.SystemColors.Info;
            this.tBMessage.Location = new System.Drawing.Point(12, 12);
            this.tBMessage.Multiline = true;
            this.tBMessage.Name = "tBMessage";
            this.tBMessage.ReadOnly = true;
            this.tBMessage.Size = new System.Drawing.Size(344, 126);
            this.tBMessage.TabIndex = 1003;
            // 
            // LieferantAuswahlÜberspringenDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 213);
            this.Controls.Add(this.tBMessage);
            this.Controls.Add(this.buSkipAll);
            this.Name = "LieferantAuswahlÜberspringenDlg";
            this.Text = "LieferantAuswahlÜberspringenDlg";
            this.Controls.SetChildIndex(this.buSkipAll, 0);
            this.Controls.SetChildIndex(this.tBMessage, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public LieferantAuswahlÜberspringenDlg(Artikel iArtikel)
        {
            InitializeComponent();
            // The article number and description go with the template, whose {0} and {1} slots
            // take them in that order.
            tBMessage.Text = WindowsControlLibrary.Globalization.Sprachtools.Translate("Dem Artikel wurde kein Lieferant zugeordnet.\r\nArtikelNr:    {0}\r\nArtikelBez.:  {1}\r\n \r\n", iArtikel.Artikelnummer, iArtikel.Bezeichnung);
        }
    }
}
