/*
 * A purchase-side discount dialog built on RabattDialog that shows a Rabatt with its article and
 * supplier groups locked and adds a read-only Referenz field. When the Rabatt carries a nonzero
 * PreisQuelle, the constructor looks up BelegNummer2 of the purchase-quote document with that
 * number and shows it trimmed in that field. Initial focus goes to the quantity box if a supplier
 * is set, otherwise to the supplier picker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Misc;

namespace WaWi.Artikel.Rabatte.Ansichten
{
    public class EinkaufKatalogartikelStaffelpreiseDialog : RabattDialog
    {
        private System.ComponentModel.IContainer components = null;
        private WindowsControlLibrary.BaseControls.ZephirTextBox tbReferenz;
        private WindowsControlLibrary.BaseControls.ZephirLabel laReferenz;

        public EinkaufKatalogartikelStaffelpreiseDialog(Rabatt R, AnzeigeFilter AnzeigeFilter)
            : base(R, AnzeigeFilter)
        {
            InitializeComponent();
            // Without a current user the constructor stops right after building the controls, so
            // no group is locked and the Referenz field stays empty.
            if (User.Current == null) return;

            Erweitert = false;
            SetEditable(gbArtikel, false);
            SetEditable(gbLieferant, false);
            if (R.Lieferant != null)
                ActiveControl = tbMenge;
            else
                ActiveControl = ucLieferant;            
            // A PreisQuelle of 0 skips the query entirely, and a null query result also leaves the
            // Referenz field blank.
            if (R.PreisQuelle != 0)
            {
                // The query matches BelegNummer together with the EinkaufAngebot type, so a
                // document with the same number but another type is not used.
                string referenz = User.Current.Datenbankverbindung.gettext("SELECT BelegNummer2 FROM EinkaufBeleg WHERE BelegNummer = " + R.PreisQuelle + " AND BelegTyp = " + (int)BelegTyp.EinkaufAngebot);
                if (referenz != null)
                    tbReferenz.Text = referenz.Trim();
            }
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
            this.tbReferenz = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laReferenz = new WindowsControlLibrary.BaseControls.ZephirLabel();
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
            this.gbDaten.Controls.Add(this.tbReferenz);
            this.gbDaten.Controls.Add(this.laReferenz);
            this.gbDaten.Size = new System.Drawing.Size(486, 263);
            this.gbDaten.Controls.SetChildIndex(this.tbAngebotNr, 0);
            this.gbDaten.Controls.SetChildIndex(this.cobWährung, 0);
            this.gbDaten.Controls.SetChildIndex(this.zlbWährung, 0);
            this.gbDaten.Controls.SetChildIndex(this.label1, 0);
            this.gbDaten.Controls.SetChildIndex(this.ucLieferzeit, 0);
            this.gbDaten.Controls.SetChildIndex(this.gbArtikel, 0);
            this.gbDaten.Controls.SetChildIndex(this.tbKundenArtikelnummer, 0);
            this.gbDaten.Controls.SetChildIndex(this.laKundenArtikelnummer, 0);
            this.gbDaten.Controls.SetChildIndex(this.gbKunden, 0);
            this.gbDaten.Controls.SetChildIndex(this.label8, 0);
            this.gbDaten.Controls.SetChildIndex(this.ucProjekt, 0);
            this.gbDaten.Controls.SetChildIndex(this.label15, 0);
            this.gbDaten.Controls.SetChildIndex(this.ucHersteller, 0);
            this.gbDaten.Controls.SetChildIndex(this.laReferenz, 0);
            this.gbDaten.Controls.SetChildIndex(this.tbReferenz, 0);
            this.gbDaten.Controls.SetChildIndex(this.label17, 0);
            this.gbDaten.Controls.SetChildIndex(this.dateBis, 0);
            this.gbDaten.Controls.SetChildIndex(this.dateVon, 0);
            this.gbDaten.Controls.SetChildIndex(this.label16, 0);
            this.gbDaten.Controls.SetChildIndex(this.label34, 0);
            this.gbDaten.Controls.SetChildIndex(this.cobBezeichnung, 0);
            this.cobBezeichnung.Size = new System.Drawing.Size(346, 23);
            this.ucHersteller.Location = new System.Drawing.Point(128, 104);
            this.label8.Location = new System.Drawing.Point(8, 134);
            this.ucProjekt.Location = new System.Drawing.Point(128, 131);
            this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
            this.cobRabattTyp.Size = new System.Drawing.Size(112, 23);
            this.cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
            this.cobKundeOderKundegruppe.Size = new System.Drawing.Size(112, 23);
            this.gbArtikel.Location = new System.Drawing.Point(8, 196);
            this.gbKunden.Location = new System.Drawing.Point(8, 158);
            this.label1.Location = new System.Drawing.Point(8, 238);
            this.tbKundenArtikelnummer.Location = new System.Drawing.Point(128, 264);
            this.laKundenArtikelnummer.Location = new System.Drawing.Point(8, 267);
            this.cobWährung.Size = new System.Drawing.Size(72, 23);
            this.zlbWährung.Location = new System.Drawing.Point(297, 235);
            this.zlbWährung.Size = new System.Drawing.Size(101, 23);
            this.toolTip.SetToolTip(this.buAbbrechen, "Escape");
            this.toolTip.SetToolTip(this.buOK, "F2 oder StrgEnter");
            this.buttonPanel.Location = new System.Drawing.Point(0, 396);
            // 
            // tbReferenz
            // 
            this.tbReferenz.BackColor = System.Drawing.Color.Beige;
            this.tbReferenz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbReferenz.Location = new System.Drawing.Point(128, 77);
            this.tbReferenz.MaxLength = 32767;
            this.tbReferenz.Name = "tbReferenz";
            this.tbReferenz.Protected = true;
            this.tbReferenz.ReadOnly = true;
            this.tbReferenz.Size = new System.Drawing.Size(128, 21);
            this.tbReferenz.TabIndex = 18;
            this.tbReferenz.TabStop = false;
            // 
            // laReferenz
            // 
            this.laReferenz.AutoSize = true;
            this.laReferenz.Location = new System.Drawing.Point(8, 77);
            this.laReferenz.Name = "laReferenz";
            this.laReferenz.Size = new System.Drawing.Size(56, 15);
            this.laReferenz.TabIndex = 19;
            this.laReferenz.Text = "Referenz";
            this.laReferenz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // EinkaufKatalogartikelStaffelpreiseDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(486, 436);
            this.Name = "EinkaufKatalogartikelStaffelpreiseDialog";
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
