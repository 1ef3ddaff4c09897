/*
 * Edits a customer price of an article, with the customer picker as the main control. A customer
 * passed in is filled in and locked. Focus starts on the quantity when the Rabatt already names a
 * customer or a non-root customer group. Closing with OK requires a customer or a selected
 * customer category, and then an article.
 */
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.Misc;
using WaWi.Geschäftspartner;
using FiBuModul.Base;

namespace WaWi.Artikel.Rabatte.Ansichten {
  public partial class VerkaufArtikelKundenpreiseDialog : RabattDialog {
    public VerkaufArtikelKundenpreiseDialog (Rabatt Rabatt, AnzeigeFilter AnzeigeFilter, Kunden kunde)
      : base (Rabatt, AnzeigeFilter) {
      InitializeComponent();
      if (User.Current == null) return;

      SetHauptControl(ucKunde);
      if (kunde != null) {
        ucKunde.Protected = true;
        ucKunde.Kunde = kunde;
      }
      if (Rabatt.Kunde != null || (Rabatt.Kundengruppe != null && !Rabatt.Kundengruppe.IsRoot))
        ActiveControl = tbMenge;
      else
        ActiveControl = ucKunde;
    }

    protected override void OnClosing (CancelEventArgs e) {
      if (DialogResult == DialogResult.OK) {
        // Only the first missing input is reported, and base.OnClosing still runs when closing is
        // cancelled.
        if (ucKunde.Kunde == null && !ucKundenKat.KategorieIstAusgewählt) {
          ZephirEvents.Notification(Sprachtools.Translate("Sie müssen einen Kunden eingeben."));
          e.Cancel = true;
        }
        else if (ucArtikel.Artikel == null) {
          ZephirEvents.Notification(Sprachtools.Translate("Sie müssen einen Artikel eingeben."));
          e.Cancel = true;
        }
      }
      base.OnClosing (e);
    }
  } //end class
}//end namespace
