/*
 * Edits a discount (Rabatt) tied to a given material. The constructor locks both article pickers
 * and shows the Direktartikel box only when no article is selected. OnClosing blocks an OK close
 * until a supplier is entered. The controls come from RabattDialog and the designer part, so
 * InitializeComponent must run before any control is touched.
 */
using System.ComponentModel;
using System.Windows.Forms;
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.Misc;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Kundenkatalog;
using WindowsControlLibrary.BaseControls.ListViewControl;

namespace WaWi.Artikel.Rabatte.Ansichten {
  public partial class MaterialStaffelpreiseDialog : RabattDialog {
    public MaterialStaffelpreiseDialog (Rabatt Rabatt, AnzeigeFilter Filter, Artikelstamm.Artikel Material) : base (Rabatt, Filter) {
      InitializeComponent();
      // With no current user, setup stops after the controls are built.
      if (User.Current == null) return;

      artikel = Material;
      artikelBez = Rabatt.Artikelbezeichnung;

      ucArtikel.Protected = true;
      ucArtikelKat.Protected = true;

      cbDirektArtikel.Protected = true;
      // The checkbox and the article-or-group selector are shown in opposite cases, depending on
      // whether ucArtikel already holds an article.
      cbDirektArtikel.Visible = ucArtikel.Artikel == null;

      cobArtikelOderArtikelgruppe.Visible = ucArtikel.Artikel != null;
    }

    private string artikelBez = "";
    private Artikelstamm.Artikel artikel;


    protected override void OnClosing (CancelEventArgs e) {
      // Only an OK result is checked, so Cancel closes without a supplier. Setting e.Cancel and
      // returning skips base.OnClosing for this case.
      if (DialogResult == DialogResult.OK && ucLieferant.Lieferant == null) {
        ZephirEvents.Notification (Sprachtools.Translate("Sie müssen einen Lieferanten eingeben."));
        e.Cancel = true;
        return;
      }
      base.OnClosing (e);
    }
  } //end class
}//end namespace
