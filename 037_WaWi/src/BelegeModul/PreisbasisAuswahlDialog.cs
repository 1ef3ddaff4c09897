/*
 * Small dialog for choosing the price basis of a document position: supplier catalogue, article
 * master or cost price. The constructor takes a preset value and checks the matching radio button.
 * Auswahl returns that preset until the dialog closes with OK, when OnClosing replaces it with the
 * choice from the checked button.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System.ComponentModel;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace BelegeModul
{
    public class PreisbasisAuswahlDialog : ZephirDialog
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox groupBox;
        private ZephirRadioButton rbSelbstkostenpreis;
        private ZephirRadioButton rbStammartikel;
        private ZephirRadioButton rbKatalogartikel;
        /// <summary>
        /// Holds the preset from the constructor and, after an OK close, the user's choice; any
        /// other close result leaves the preset unchanged.
        /// </summary>
        private PreisbasisEnum auswahl;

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
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.rbSelbstkostenpreis = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbStammartikel = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.rbKatalogartikel = new WindowsControlLibrary.BaseControls.ZephirRadioButton();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox.Controls.Add(this.rbSelbstkostenpreis);
            this.groupBox.Controls.Add(this.rbStammartikel);
            this.groupBox.Controls.Add(this.rbKatalogartikel);
            this.groupBox.Location = new System.Drawing.Point(2, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(172, 99);
            this.groupBox.TabIndex = 1001;
            this.groupBox.TabStop = false;
            // 
            // rbSelbstkostenpreis
            // 
            this.rbSelbstkostenpreis.AutoSize = true;
            this.rbSelbstkostenpreis.Location = new System.Drawing.Point(12, 68);
            this.rbSelbstkostenpreis.Name = "rbSelbstkostenpreis";
            this.rbSelbstkostenpreis.Size = new System.Drawing.Size(125, 19);
            this.rbSelbstkostenpreis.TabIndex = 2;
            this.rbSelbstkostenpreis.Text = "Selbstkostenpreis";
            this.toolTip.SetToolTip(this.rbSelbstkostenpreis, "Selbstkostenpreis aus Vorgängerbelegposition");
            this.rbSelbstkostenpreis.UseVisualStyleBackColor = true;
            // 
            // rbStammartikel
            // 
            this.rbStammartikel.AutoSize = true;
            this.rbStammartikel.Location = new System.Drawing.Point(12, 44);
            this.rbStammartikel.Name = "rbStammartikel";
            this.rbStammartikel.Size = new System.Drawing.Size(98, 19);
            this.rbStammartikel.TabIndex = 1;
            this.rbStammartikel.Text = "Stammartikel";
            this.toolTip.SetToolTip(this.rbStammartikel, "Preis aus Artikelstamm");
            this.rbStammartikel.UseVisualStyleBackColor = true;
            // 
            // rbKatalogartikel
            // 
            this.rbKatalogartikel.AutoSize = true;
            this.rbKatalogartikel.Checked = true;
            this.rbKatalogartikel.Location = new System.Drawing.Point(12, 20);
            this.rbKatalogartikel.Name = "rbKatalogartikel";
            this.rbKatalogartikel.Size = new System.Drawing.Size(127, 19);
            this.rbKatalogartikel.TabIndex = 0;
            this.rbKatalogartikel.TabStop = true;
            this.rbKatalogartikel.Text = "Lieferantenkatalog";
            this.toolTip.SetToolTip(this.rbKatalogartikel, "Preis aus Lieferantankatalog, falls vorhanden, sonst aus Artikelstamm");
            this.rbKatalogartikel.UseVisualStyleBackColor = true;
            // 
            // PreisbasisAuswahlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(176, 139);
            this.Controls.Add(this.groupBox);
            this.Name = "PreisbasisAuswahlDialog";
            this.Text = "Preisbasis";
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public PreisbasisAuswahlDialog(PreisbasisEnum auswahl) {
            this.InitializeComponent();
            this.auswahl = auswahl;
            // Without a logged-in user the preset is skipped: the designer default
            // Lieferantenkatalog stays checked while Auswahl keeps the passed value.
            if (Benutzerverwaltung.User.Current == null)
                return;

            switch (auswahl) {
                case PreisbasisEnum.Katalogartikel:
                    this.rbKatalogartikel.Checked = true;
                    break;
                case PreisbasisEnum.Stammartikel:
                    rbStammartikel.Checked = true;
                    break;
                // Selbstkostenpreis and any enum value not listed above check the cost-price
                // button.
                case PreisbasisEnum.Selbstkostenpreis:
                default:
                    rbSelbstkostenpreis.Checked = true;
                    break;
            }
            this.auswahl = auswahl;
        }


        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            // base.OnClosing runs first, so a handler that sets e.Cancel keeps the choice from
            // being stored; Cancel or any other result keeps the preset.
            if (this.DialogResult == DialogResult.OK && !e.Cancel)
            {
                if (this.rbKatalogartikel.Checked) { auswahl = PreisbasisEnum.Katalogartikel; return ; }
                if( this.rbStammartikel.Checked ) { auswahl = PreisbasisEnum.Stammartikel; return; } 
                // Neither of the first two buttons is checked, so the remaining button is taken as
                // the cost-price choice.
                auswahl = PreisbasisEnum.Selbstkostenpreis;
            }
        }

        public PreisbasisEnum Auswahl
        {
            get { return auswahl; }
        }
    }
}
