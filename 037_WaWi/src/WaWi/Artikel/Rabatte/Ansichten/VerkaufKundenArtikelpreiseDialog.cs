/*
 * Dialog for editing one customer article price or discount: it starts in the simple view, places
 * the focus by what the discount already refers to, and refuses to close with OK unless an article
 * or a category is chosen.
 */
using System.Windows.Forms;
using System.ComponentModel;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Artikel.Rabatte.Ansichten
{
    public partial class VerkaufKundenArtikelpreiseDialog : RabattDialog
    {       
        public VerkaufKundenArtikelpreiseDialog(Rabatt Rabatt, AnzeigeFilter AnzeigeFilter)
            : base(Rabatt,AnzeigeFilter)
        {
            InitializeComponent();

            // Without a logged-on user, as in the designer, setup stops right after
            // InitializeComponent.
            if (User.Current == null) return;

            this.Erweitert = false;

            this.SetHauptControl(ucArtikel);

            // Focus goes to the quantity field when the discount already has an article or a
            // non-root article group, otherwise to the article picker.
            if (Rabatt.Artikel != null || (Rabatt.Artikelgruppe != null && !Rabatt.Artikelgruppe.IsRoot))
                this.ActiveControl = tbMenge;
            else
                this.ActiveControl = ucArtikel;
        }

        /// <summary>
        /// When this check fails, the base OnClosing is not called, the user sees a notification,
        /// and the dialog stays open.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK && ucArtikel.Artikel == null && !ucArtikelKat.KategorieIstAusgewählt)
            {
                ZephirEvents.Notification(Sprachtools.Translate("Sie müssen einen Artikel oder eine Warengruppe eingeben."));
                e.Cancel = true;
            }
            else
                base.OnClosing(e);
        }
    }
}
