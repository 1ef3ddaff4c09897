/*
 * Shows an existing Rabatt in the inherited RabattDialog with the article and supplier groups
 * locked, and adds a read-only Referenz box. The constructor lays out the controls, sets the
 * starting focus and fills Referenz from a purchase document when the Rabatt has a PreisQuelle.
 */
using WindowsControlLibrary.BaseControls;
using DatabaseLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Logistik;
using Projektverwaltung;

namespace ArtikelModul.Rabatte
{
    public class EinkaufKatalogartikelStaffelpreiseDialog : RabattDialog
    {
        private System.ComponentModel.IContainer components;

        private ZephirTextBox tbReferenz;
        private ZephirLabel laReferenz;

        public EinkaufKatalogartikelStaffelpreiseDialog(Rabatt r, AnzeigeFilter anzeigeFilter)
            : base(r, anzeigeFilter)
        {
            // Must run before tbReferenz is used below, since it creates that box and moves the
            // controls the base constructor built.
            InitializeComponent();

            Erweitert = false;

            SetEditable(gbArtikel, false);
            SetEditable(gbLieferant, false);

            // When a supplier is already set, focus starts on the quantity; otherwise the supplier
            // picker gets focus first.
            if (r.Lieferant != null)
                ActiveControl = tbMenge;
            else
                ActiveControl = ucLieferant;

            // A PreisQuelle of zero skips the lookup and leaves Referenz empty.
            if (r.PreisQuelle != 0)
            {
                var referenz = User.Current.Datenbankverbindung.gettext("SELECT BelegNummer2 FROM EinkaufBeleg WHERE BelegNummer = "
                    + r.PreisQuelle + " AND BelegTyp = " + (-1073741823), new Parameter[0]);
                // A null result leaves the box empty; otherwise the number is shown trimmed.
                if (referenz != null) tbReferenz.Text = referenz.Trim();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        /// <summary>
        /// Bereinigt alle verwendeten Ressourcen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.tbReferenz = new WindowsControlLibrary.BaseControls.ZephirTextBox();
            this.laReferenz = new WindowsControlLibrary.BaseControls.ZephirLabel();

            this.gbRabatt.SuspendLayout();
            this.gbDaten.SuspendLayout();
            this.gbArtikel.SuspendLayout();
            this.gbKunden.SuspendLayout();
            this.gbLieferant.SuspendLayout();
            this.SuspendLayout();

            //
            // gbRabatt
            //
            this.gbRabatt.Size = new System.Drawing.Size(466, 130);

            //
            // gbDaten
            //
            this.gbDaten.Controls.Add(this.tbReferenz);
            this.gbDaten.Controls.Add(this.laReferenz);
            this.gbDaten.Size = new System.Drawing.Size(466, 263);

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

            this.cobBezeichnung.Size = new System.Drawing.Size(320, 23);

            this.label15.Location = new System.Drawing.Point(8, 107);
            this.ucHersteller.Location = new System.Drawing.Point(128, 104);

            this.label8.Location = new System.Drawing.Point(8, 134);
            this.ucProjekt.Location = new System.Drawing.Point(128, 131);

            this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");

            this.cobRabattTyp.Size = new System.Drawing.Size(112, 23);

            this.cobArtikelOderArtikelgruppe.Size = new System.Drawing.Size(112, 23);
            
            this.cobKundeOderKundegruppe.Size = new System.Drawing.Size(112, 23);
                        
            this.gbArtikel.Location = new System.Drawing.Point(8, 196);

            this.gbKunden.Location = new System.Drawing.Point(8, 158);

            this.ucLieferzeit.Location = new System.Drawing.Point(128, 234);

            this.label1.Location = new System.Drawing.Point(8, 238);

            this.tbKundenArtikelnummer.Location = new System.Drawing.Point(128, 264);

            this.laKundenArtikelnummer.Location = new System.Drawing.Point(8, 267);

            this.cobWährung.Location = new System.Drawing.Point(376, 235);
            this.cobWährung.Size = new System.Drawing.Size(72, 23);

            this.zlbWährung.Location = new System.Drawing.Point(307, 238);

            //
            // tbReferenz
            // 
            this.tbReferenz.BackColor = System.Drawing.Color.Beige;
            this.tbReferenz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tbReferenz.Location = new System.Drawing.Point(128, 77);            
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
            this.laReferenz.Location = new System.Drawing.Point(8, 80);
            this.laReferenz.Name = "laReferenz";
            this.laReferenz.Size = new System.Drawing.Size(56, 15);
            this.laReferenz.TabIndex = 19;
            this.laReferenz.Text = "Referenz";
            this.laReferenz.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //
            // dialog
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(466, 434);
            this.Name = "EinkaufKatalogartikelStaffelpreiseDialog";
            this.Text = "Staffelpreise und Rabatte";

            this.gbRabatt.ResumeLayout(false);
            this.gbRabatt.PerformLayout();
            this.gbDaten.ResumeLayout(false);
            this.gbDaten.PerformLayout();
            this.gbArtikel.ResumeLayout(false);
            this.gbKunden.ResumeLayout(false);
            this.gbLieferant.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
