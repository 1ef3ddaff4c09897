/*
 * Edits one position price or discount. It hides the advanced options and makes the supplier or
 * customer picker the main control, chosen by the Rabatt's WaWi area. Bemerkung reads and selects
 * cobBezeichnung entries by their text.
 */
using System;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Logging;
using WindowsControlLibrary.Misc;
using AnzeigeFilter=WaWi.Artikel.Rabatte.AnzeigeFilter;
using WindowsControlLibrary.Belege;
namespace WaWi.Artikel.Rabatte.Ansichten {
  public partial class PositionsStaffelpreiseDialog : RabattDialog {
    public PositionsStaffelpreiseDialog (Rabatt R, AnzeigeFilter AnzeigeFilter, DateTime gültigBis, DateTime gültigAb, BelegTyp belegTyp, string  angebot)
      : base (R, AnzeigeFilter, gültigBis, gültigAb, belegTyp, angebot) {
      InitializeComponent ();
      if (User.Current == null) return;
      Erweitert = false;
      // Einkauf makes the supplier picker the main control; every other area uses the customer
      // picker.
      if (R.WaWiBereich == WaWiBereich.Einkauf)
        SetHauptControl(ucLieferant);
      else
        SetHauptControl(ucKunde);
      if (R.Lieferant != null)
        ActiveControl = ucKunde;
      else
        ActiveControl = ucLieferant;
    }

    public string Bemerkung {
      get {
        return cobBezeichnung.SelectedItem.ToString();
      }
      set {
        // All items are checked, so the last match stays selected. With no match, the selection is
        // left unchanged.
        for (int a = 0; a < cobBezeichnung.Items.Count; a++) {
          if (cobBezeichnung.Items[a].ToString() == value)
            cobBezeichnung.SelectedIndex = a;
        }
      }
    }
  } //end class
}//end namespace
