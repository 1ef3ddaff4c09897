/*
 * A dialog for editing one supplier article price, derived from RabattDialog, with ucArtikel
 * registered as its main control. The supplier group is always locked. The article group is locked
 * when the Rabatt already has an article; otherwise the article-or-article-group selector is set
 * to index 1 and marked Protected. Focus lands on the quantity box for an existing article and on
 * the article picker otherwise.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Rabatte.Ansichten
{
    public class EinkaufLieferantenArtikelpreiseDialog : RabattDialog
    {
        private System.ComponentModel.IContainer components = null;

        public EinkaufLieferantenArtikelpreiseDialog(Rabatt R, AnzeigeFilter AnzeigeFilter): base(R,AnzeigeFilter)
        {
            InitializeComponent();
            if (User.Current == null) return;
            SetHauptControl(ucArtikel);
            if (R.Artikel == null)
            {
                // Index 1 is chosen before Protected is set, and this happens only when R.Artikel
                // is null.
                cobArtikelOderArtikelgruppe.SelectedIndex = 1;
                cobArtikelOderArtikelgruppe.Protected = true;
            }
            else
            {
                SetEditable(gbArtikel, false);
            }
            SetEditable(gbLieferant, false);
            Erweitert = false;
            // Repeats the R.Artikel test after Erweitert is set, so the focus choice follows the
            // same case split as the group locking above.
            if (R.Artikel != null)
                ActiveControl = tbMenge;
            else
                ActiveControl = ucArtikel;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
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
            this.gbDaten.Location = new System.Drawing.Point(0, 130);
            this.gbDaten.Size = new System.Drawing.Size(482, 267);
            // 
            // cobBezeichnung
            // 
            this.cobBezeichnung.Size = new System.Drawing.Size(346, 23);
            // 
            // ucLieferant
            // 
            this.ucLieferant.Size = new System.Drawing.Size(348, 21);
            // 
            // ucArtikel
            // 
            this.ucArtikel.Size = new System.Drawing.Size(346, 21);
            // 
            // buErweitert
            // 
            this.buErweitert.Size = new System.Drawing.Size(111, 23);
            this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
            // 
            // cobRabattTyp
            // 
            this.cobRabattTyp.Size = new System.Drawing.Size(112, 23);
            // 
            // cobArtikelOderArtikelgruppe
            // 
            this.cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
            // 
            // cobKundeOderKundegruppe
            // 
            this.cobKundeOderKundegruppe.Size = new System.Drawing.Size(112, 23);
            // 
            // gbKunden
            // 
            this.gbKunden.Size = new System.Drawing.Size(468, 32);
            // 
            // gbLieferant
            // 
            this.gbLieferant.Size = new System.Drawing.Size(474, 40);
            // 
            // cobWährung
            // 
            this.cobWährung.Size = new System.Drawing.Size(72, 23);
            // 
            // gbRabatt
            // 
            this.gbRabatt.Size = new System.Drawing.Size(482, 130);
            // 
            // buAbbrechen
            // 
            this.buAbbrechen.Location = new System.Drawing.Point(396, 8);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            // 
            // buOK
            // 
            this.buOK.Location = new System.Drawing.Point(308, 8);
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            // 
            // buttonPanel
            // 
            this.buttonPanel.Location = new System.Drawing.Point(0, 397);
            this.buttonPanel.Size = new System.Drawing.Size(482, 40);
            // 
            // EinkaufLieferantenArtikelpreiseDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(482, 437);
            this.MinimumSize = new System.Drawing.Size(488, 200);
            this.Name = "EinkaufLieferantenArtikelpreiseDialog";
            this.Text = "Lieferantenpreise und Rabatte";
            this.gbDaten.ResumeLayout(false);
            this.gbDaten.PerformLayout();
            this.gbArtikel.ResumeLayout(false);
            this.gbKunden.ResumeLayout(false);
            this.gbLieferant.ResumeLayout(false);
            this.gbRabatt.ResumeLayout(false);
            this.gbRabatt.PerformLayout();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
