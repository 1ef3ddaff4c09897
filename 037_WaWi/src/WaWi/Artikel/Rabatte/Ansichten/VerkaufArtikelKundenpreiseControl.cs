/*
 * Lists customer prices of a sales article, with an extra column for the customer catalog number.
 * Setting Artikel loads the catalog entries, when that column is shown, and the Rabatte. These
 * cover all customers or only Kunde, so set Kunde before Artikel. UpdateItem fills the catalog
 * column from the loaded list.
 */
using WindowsControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Kundenkatalog;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.BaseControls;

namespace WaWi.Artikel.Rabatte.Ansichten {
  public partial class VerkaufArtikelKundenpreiseControl : RabatteControl {
    public VerkaufArtikelKundenpreiseControl () {
      InitializeComponent ();
      if (User.Current == null) return;

      ZephirColumnTypes[] ColTypes;
      GetZephirColumnTypes (out ColTypes);
      ColTypes[chKundenkatalog.Index] = ZephirColumnTypes.Default;
      lvStaffelpreise.SetColumnTypes (ColTypes);

      // Sort settings use the current user's database connection, so the null-user return above
      // must come first.
      lvStaffelpreise.Load_CustomSortColumn (User.Current.Datenbankverbindung);

      //nicht sichtbar und gesperrt
      lvStaffelpreise.HideColumn (chArtikel);
      lvStaffelpreise.SpaltenGeschützt[chArtikel.Index] = 1;

      lvStaffelpreise.HideColumn (chZeichnungsnummer);
      lvStaffelpreise.SpaltenGeschützt[chZeichnungsnummer.Index] = 1;

      lvStaffelpreise.HideColumn (chArtikelnummer);
      lvStaffelpreise.SpaltenGeschützt[chArtikelnummer.Index] = 1;

      lvStaffelpreise.HideColumn (chLieferzeit);
      lvStaffelpreise.SpaltenGeschützt[chLieferzeit.Index] = 1;

      // The designer gives chKundenkatalog a width of 120, so the column already counts as shown
      // and this setter returns at once.
      KundenkatalogSpalte = true;
    }

    private Artikelstamm.Artikel artikel;
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
    public Artikelstamm.Artikel Artikel {
      get {
        return artikel;
      }
      set {
        artikel = value;
        if (value != null) {
          // The wait cursor is restored in finally, so a failed load still resets it. Without a
          // parent form the cursor is not changed.
          Cursor oldCursor = Cursor;
          try {
            if (ParentForm != null)
              ParentForm.Cursor = Cursors.WaitCursor;

            if (KundenkatalogSpalte)
              kundenkatalog = Kundenkatalog.Kundenkatalog.LoadKundenkatalogartikel (null, value, null, false);

            // With no Kunde, the overload taking 0 and -1 is used; otherwise the customer-specific
            // one.
            Rabatte = kunde == null ? RabattCollection.VerkaufArtikelKundenpreise (artikel, 0, -1) : RabattCollection.VerkaufArtikelKundenpreise (artikel, kunde);
          }
          finally {
            if (ParentForm != null)
              ParentForm.Cursor = oldCursor;
          }
        }
        else
          Rabatte = null;
      }
    }

    private Kunden kunde;
    [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
    public Kunden Kunde {
      get {
        return kunde;
      }
      set {
        kunde = value;
      }
    }

    List<Kundenkatalog.Kundenkatalog> kundenkatalog = new List<Kundenkatalog.Kundenkatalog>();

    [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
    public bool KundenkatalogSpalte {
      get {
        // A width other than zero counts as shown; a null header also yields true.
        return chKundenkatalog?.Width != 0;
      }
      set {
        if (KundenkatalogSpalte == value)
          return;

        if (!value) {
          LvStaffelpreise.SpaltenGeschützt = null;
          lvStaffelpreise.HideColumn (chKundenkatalog);
          lvStaffelpreise.SpaltenGeschützt[chKundenkatalog.Index] = 1;
        }
        else {
          lvStaffelpreise.ShowColumn (chKundenkatalog);
          lvStaffelpreise.SpaltenGeschützt[chKundenkatalog.Index] = 0;
          // Reassigning Artikel reloads the catalog entries, which are loaded only while the
          // column is shown.
          if (artikel != null)
            Artikel = artikel;
        }
      }
    }

    protected override RabattDialogBase GetRabattDialog (Rabatt Rabatt) {
      return new VerkaufArtikelKundenpreiseDialog (Rabatt, this.AnzeigeFilter, Kunde);
    }

    protected override void UpdateItem (ListViewItem LVI) {
      base.UpdateItem (LVI);
      // Text is cleared first so a row without a match stays empty. For KundenID above 2, the last
      // entry with the same KundenID supplies the number.
      if (KundenkatalogSpalte) {
        Rabatt rabatt = LVI.Tag as Rabatt;
        LVI.SubItems[chKundenkatalog.Index].Text = "";
        if (rabatt != null && rabatt.KundenID > 2) {
          foreach (WaWi.Artikel.Kundenkatalog.Kundenkatalog k in kundenkatalog) {
            if (k.KundenID == rabatt.KundenID)
              LVI.SubItems[chKundenkatalog.Index].Text = k.Nummer;
          }
        }
      }
    }
  }
}
