/*
 * Shows the customer-specific article prices and discounts of one customer. Setting Kunde loads
 * the matching RabattCollection into the inherited list, and editing goes through the dialog
 * returned by GetRabattDialog.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner;

namespace WaWi.Artikel.Rabatte.Ansichten
{
    public partial class VerkaufKundenArtikelpreiseControl : RabatteControl
    {
        private Kunden kunde;

        /// <summary>
        /// Returns early when no user is logged on, as in the designer, so the customer and
        /// delivery time columns are hidden only at run time; each hidden column is also marked in
        /// SpaltenGeschützt.
        /// </summary>
        public VerkaufKundenArtikelpreiseControl()
        {
            InitializeComponent();

            if (User.Current == null) return;

            lvStaffelpreise.HideColumn(chKunde);
            lvStaffelpreise.SpaltenGeschützt[chKunde.Index] = 1;

            lvStaffelpreise.HideColumn(chLieferzeit);
            lvStaffelpreise.SpaltenGeschützt[chLieferzeit.Index] = 1;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]  // notwendig, da man im VS keine benutzerdefinierten Typen im INitializeComponent-Code anlegen kann
        public Kunden Kunde
        {
            get { return kunde; }
            // Assigning null clears the list; any other customer reloads the discounts on every
            // assignment, with false as the second argument.
            set
            {
                this.kunde = value;
                if (value != null)
                    this.Rabatte = RabattCollection.VerkaufKundenArtikelpreise(kunde, false);
                else
                    this.Rabatte = null;
            }
        }

        /// <summary>
        /// Each dialog opened here receives the control's current display filter.
        /// </summary>
        protected override RabattDialogBase GetRabattDialog(Rabatt Rabatt)
        {
            return new VerkaufKundenArtikelpreiseDialog(Rabatt, AnzeigeFilter);
        }
    }
}
