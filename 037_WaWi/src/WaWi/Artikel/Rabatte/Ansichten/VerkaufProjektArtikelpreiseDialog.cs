/*
 * Project price dialog built on the article tier price dialog: it only switches to the simple view
 * and sets the initial focus, and leaves all closing checks to the base class.
 */
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.Rabatte.Ansichten
{
    public partial class VerkaufProjektArtikelpreiseDialog : VerkaufArtikelStaffelpreiseDialog
    {
        public VerkaufProjektArtikelpreiseDialog(Rabatt Rabatt, AnzeigeFilter AnzeigeFilter)
            : base(Rabatt, AnzeigeFilter)
        {
            InitializeComponent();

            if (User.Current == null) return;

            this.Erweitert = false;

            // The quantity field gets focus when an article or a non-root article group is already
            // set, otherwise the article picker does.
            if (Rabatt.Artikel != null || (Rabatt.Artikelgruppe != null && !Rabatt.Artikelgruppe.IsRoot))
                this.ActiveControl = tbMenge;
            else
                this.ActiveControl = ucArtikel;
        }

        /// <summary>
        /// Adds no check of its own, unlike the customer dialog, so closing with OK is governed by
        /// the base class alone.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
        }
    }
}
