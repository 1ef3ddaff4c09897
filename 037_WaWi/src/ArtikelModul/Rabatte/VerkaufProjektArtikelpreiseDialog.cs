/*
 * Edits a price rule (Rabatt) with the dialog it inherits from, handing the Rabatt and
 * AnzeigeFilter to the base constructor. Its own designer setup only resizes some inherited
 * controls, sets a tooltip and sets the client size. The constructor then hides the extended
 * options and picks the control that gets focus first from what the Rabatt already targets.
 */
using System.Windows.Forms;
using System.Drawing;

using Common;
using Enums = Common.Enums;
using Conversions = Common.Conversion;
using Common.Controls;
using Common.KontaktNotiz;
using ArtikelModul.Conditions;
using ArtikelModul.Vergleich;
using DatabaseAccess;
using ProjektModul;
using ProjektModul.Conditions;
using StammModul.Clients;
using StammDaten;
using StammDaten.ProjectTools;
using System.ComponentModel;


namespace ArtikelModul.Rabatte
{
    public class VerkaufProjektArtikelpreiseDialog : VerkaufArtikelStaffelpreiseDialog
    {
        private IContainer components;

        #region Constructor
        public VerkaufProjektArtikelpreiseDialog(Rabatt rabatt, AnzeigeFilter anzeigeFilter)
            : base(rabatt, anzeigeFilter)
        {
            InitializeComponent();

            // Starts with extended options hidden; the tooltip names F6 for showing them.
            this.Erweitert = false;

            // A set Artikel or a non-root Artikelgruppe counts as chosen, so focus goes to the
            // quantity field; the root group counts as none.
            if (rabatt.Artikel != null || (rabatt.Artikelgruppe != null && !rabatt.Artikelgruppe.IsRoot))
            {
                this.ActiveControl = this.tbMenge;
            }
            else
            {
                this.ActiveControl = this.ucArtikel;
            }
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Only forwards, so closing behaviour is the base dialog's.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
        }
        #endregion

        #region Vom Windows Form Designer generierter Code
        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // base.Dispose runs in every case, including when components is null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbRabatt.SuspendLayout();
            this.gbDaten.SuspendLayout();
            this.gbArtikel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cobBezeichnung
            // 
            this.cobBezeichnung.Size = new System.Drawing.Size(320, 23);
            this.toolTip.SetToolTip(this.buErweitert, "Zeigt erweiterte Optionen an - F6");
            // 
            // cobRabattTyp
            // 
            this.cobRabattTyp.Size = new System.Drawing.Size(112, 23);
            // 
            // VerkaufProjektArtikelpreiseDialog
            // 
            this.ClientSize = new System.Drawing.Size(466, 519);
            this.Name = "VerkaufProjektArtikelpreiseDialog";
            this.gbRabatt.ResumeLayout(false);
            this.gbRabatt.PerformLayout();
            this.gbDaten.ResumeLayout(false);
            this.gbArtikel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
