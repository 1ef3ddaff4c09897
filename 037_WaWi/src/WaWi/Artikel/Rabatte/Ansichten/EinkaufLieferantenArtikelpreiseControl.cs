/*
 * A list control that shows the purchase prices and discounts recorded for one supplier. Setting
 * Lieferant loads the matching RabattCollection into the inherited Rabatte, or clears it for null.
 * GetRabattDialog makes the list open EinkaufLieferantenArtikelpreiseDialog for editing an entry
 * and passes the current AnzeigeFilter along. The supplier column is hidden and flagged with 1 in
 * SpaltenGeschützt.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WährungsModul;
using WindowsControlLibrary.ZephirEinrichtung;
using WaWi.Geschäftspartner;

namespace WaWi.Artikel.Rabatte.Ansichten
{
    public class EinkaufLieferantenArtikelpreiseControl : RabatteControl
    {
        private WaWi.Geschäftspartner.Lieferant lieferant;
        private System.ComponentModel.IContainer components = null;

        public EinkaufLieferantenArtikelpreiseControl()
        {
            InitializeComponent();
            // Without a current user the column setup is skipped, so the supplier column stays
            // visible.
            if (User.Current == null) return;
            lvStaffelpreise.HideColumn(chLieferant);
            lvStaffelpreise.SpaltenGeschützt[chLieferant.Index] = 1;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WaWi.Geschäftspartner.Lieferant Lieferant
        {
            get { return lieferant; }
            set
            {
                // The field is stored first, and the collection is fetched anew on every
                // assignment, even when the same supplier is assigned again.
                lieferant = value;
                if (value != null)
                    Rabatte = RabattCollection.EinkaufLieferantenArtikelpreise(lieferant);
                else
                    Rabatte = null;
            }
        }

        /// <summary>
        /// Overrides the base hook that supplies the edit dialog for a Rabatt, handing through the
        /// control's current AnzeigeFilter.
        /// </summary>
        protected override RabattDialogBase GetRabattDialog(Rabatt Rabatt)
        {
            return new EinkaufLieferantenArtikelpreiseDialog(Rabatt, AnzeigeFilter);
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
            this.SuspendLayout();
            // 
            // lvStaffelpreise
            // 
            this.lvStaffelpreise.Size = new System.Drawing.Size(856, 184);
            // 
            // EinkaufLieferantenArtikelpreiseControl
            // 
            this.Name = "EinkaufLieferantenArtikelpreiseControl";
            this.Size = new System.Drawing.Size(856, 184);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
