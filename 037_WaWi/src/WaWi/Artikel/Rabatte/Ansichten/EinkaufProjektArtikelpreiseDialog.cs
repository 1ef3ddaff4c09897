/*
 * A dialog for a project price entry in which the supplier is the main input. The constructor
 * registers ucLieferant as the main control and decides where initial focus goes. OnClosing
 * refuses an OK close without a supplier: it shows a translated notice, cancels the close and
 * skips the base handler.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Rabatte.Ansichten
{
    public class EinkaufProjektArtikelpreiseDialog : RabattDialog
    {
        private System.ComponentModel.IContainer components = null;

        public EinkaufProjektArtikelpreiseDialog(Rabatt Rabatt, AnzeigeFilter AnzeigeFilter): base(Rabatt,AnzeigeFilter)
        {
            InitializeComponent();
            if (User.Current == null) return;
            Erweitert = false;
            SetHauptControl(ucLieferant);
            // Example: a Rabatt with no article and the root article group counts as unspecified,
            // so focus goes to the supplier picker. A specific article or a non-root group sends
            // focus to the quantity box instead.
            if (Rabatt.Artikel == null && (Rabatt.Artikelgruppe == null || Rabatt.Artikelgruppe.IsRoot))
                ActiveControl = ucLieferant;
            else
                ActiveControl = tbMenge;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Only an OK result is checked, so Cancel or any other result closes without a
            // supplier. The base OnClosing runs only when the check passes, which means it never
            // sees a rejected close.
            if (this.DialogResult == DialogResult.OK && ucLieferant.Lieferant == null)
            {
                WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Sie müssen einen Lieferanten eingeben."));
                e.Cancel = true;
            }
            else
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
            this.gbDaten.Size = new System.Drawing.Size(482, 264);
            // 
            // cobBezeichnung
            // 
            this.cobBezeichnung.Size = new System.Drawing.Size(346, 23);
            // 
            // buErweitert
            // 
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
            this.buttonPanel.Location = new System.Drawing.Point(0, 394);
            this.buttonPanel.Size = new System.Drawing.Size(482, 40);
            // 
            // EinkaufProjektArtikelpreiseDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(482, 434);
            this.MinimumSize = new System.Drawing.Size(488, 200);
            this.Name = "EinkaufProjektArtikelpreiseDialog";
            this.Text = "Staffelpreise und Rabatte";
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
