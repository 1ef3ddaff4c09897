/*
 * Confirmation dialog asking whether an article should be copied. It offers check boxes for
 * discounts, catalog articles and the invoice note, and the caller reads their states afterwards
 * through the three Auch properties.
 */
namespace WaWi.Artikel.Artikelstamm
{
    using WindowsControlLibrary.Benutzerverwaltung;
    using WindowsControlLibrary.Base;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using WindowsControlLibrary.BaseControls;

    public class ArtikelKopierenDialog : ZephirDialog
    {
        private IContainer components = null;  
    private ZephirLabel label1;
        private ZephirCheckBox cbRabatteMitKopieren;
        private ZephirCheckBox raKatalogartikelMitkopieren;
        private ZephirCheckBox cbFakturahinweis;

        public ArtikelKopierenDialog()
        {
            this.InitializeComponent();
            User current = User.Current;
        }

        /// <summary>
        /// Reads the check box directly, so the value reflects its state at the moment of access.
        /// </summary>
        public bool AuchFakturaHinweis
        {
            get
            {
                return this.cbFakturahinweis.Checked;
            }
        }

        public bool AuchKatalogartikelMitkopieren
        {
            get
            {
                return this.raKatalogartikelMitkopieren.Checked;
            }
        }

        public bool AuchRabatteMitkopieren
        {
            get
            {
                return this.cbRabatteMitKopieren.Checked;
            }
        }

        /// <summary>
        /// Disposes the component container only on explicit disposal, then lets the base dialog
        /// clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons, button panel and tooltip are not declared here and come from the base
        /// dialog. This method only positions them. Each SetChildIndex call moves a control to the
        /// front, so the control set last ends up at index 0.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            cbRabatteMitKopieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            raKatalogartikelMitkopieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            cbFakturahinweis = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            buttonPanel.SuspendLayout();
            base.SuspendLayout();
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
            buttonPanel.Location = new System.Drawing.Point(0, 131);
            buttonPanel.Size = new System.Drawing.Size(314, 40);
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(16, 16);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(192, 21);
            label1.TabIndex = 1001;
            label1.Text = "Soll dieser Artikel kopiert werden?";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbRabatteMitKopieren
            // 
            cbRabatteMitKopieren.Location = new System.Drawing.Point(16, 48);
            cbRabatteMitKopieren.Name = "cbRabatteMitKopieren";
            cbRabatteMitKopieren.Size = new System.Drawing.Size(239, 21);
            cbRabatteMitKopieren.TabIndex = 1002;
            cbRabatteMitKopieren.Text = "Auch Staffelpreise/Rabatte mitkopieren";
            // 
            // raKatalogartikelMitkopieren
            // 
            raKatalogartikelMitkopieren.Location = new System.Drawing.Point(16, 72);
            raKatalogartikelMitkopieren.Name = "raKatalogartikelMitkopieren";
            raKatalogartikelMitkopieren.Size = new System.Drawing.Size(198, 21);
            raKatalogartikelMitkopieren.TabIndex = 1002;
            raKatalogartikelMitkopieren.Text = "Auch Katalogartikel mitkopieren";
            // 
            // cbFakturahinweis
            // 
            cbFakturahinweis.AutoSize = true;
            cbFakturahinweis.Location = new System.Drawing.Point(16, 96);
            cbFakturahinweis.Name = "cbFakturahinweis";
            cbFakturahinweis.Size = new System.Drawing.Size(110, 19);
            cbFakturahinweis.TabIndex = 1003;
            cbFakturahinweis.Text = "Fakturahinweis";
            cbFakturahinweis.UseVisualStyleBackColor = true;
            // 
            // ArtikelKopierenDialog
            // 
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            ClientSize = new System.Drawing.Size(314, 171);
            Controls.Add(cbFakturahinweis);
            Controls.Add(cbRabatteMitKopieren);
            Controls.Add(label1);
            Controls.Add(raKatalogartikelMitkopieren);
            Name = "ArtikelKopierenDialog";
            Text = "Artikel kopieren";

            Controls.SetChildIndex(buttonPanel, 0);
            Controls.SetChildIndex(raKatalogartikelMitkopieren, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(cbRabatteMitKopieren, 0);
            Controls.SetChildIndex(cbFakturahinweis, 0);
            buttonPanel.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
