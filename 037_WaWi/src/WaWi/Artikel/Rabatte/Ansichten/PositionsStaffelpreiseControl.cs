/*
 * Lists graduated prices of document positions. It hides and protects the article, drawing number
 * and article number columns. GetRabattDialog copies the document context (validity dates, offer,
 * document type, document numbers, supplier flag) into each PositionsStaffelpreiseDialog it
 * creates. The properties only store values and are read when a dialog is created, so set them
 * before a dialog opens.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WaWi.Artikel.Artikelstamm;

namespace WaWi.Artikel.Rabatte.Ansichten {
  public partial class PositionsStaffelpreiseControl : RabatteControl {
    public PositionsStaffelpreiseControl () {
      InitializeComponent ();
      if (User.Current == null) return;

      lvStaffelpreise.HideColumns (chArtikel, chZeichnungsnummer, chArtikelnummer);

      // Hiding alone does not lock a column; a 1 at the column's index in SpaltenGeschützt marks
      // it protected as well.
      lvStaffelpreise.SpaltenGeschützt[chArtikel.Index] = 1;
      lvStaffelpreise.SpaltenGeschützt[chZeichnungsnummer.Index] = 1;
      lvStaffelpreise.SpaltenGeschützt[chArtikelnummer.Index] = 1;
    }

    public DateTime GültigBis { get; set; }

    public DateTime GültigAb { get; set; }

    public string Angebot { get; set; }

    public BelegTyp BelegTyp { get; set; }

    public long BelegNummer { get; set; }

    public string BelegNummer2 {
      get; set;
    }

    public bool StaffelnOhneAblaufdatum { get; set; }

    public bool IsLieferant { get; set; }

    public EditableListView ListView {
      get {
        return lvStaffelpreise;
      }
    }

    protected override RabattDialogBase GetRabattDialog (Rabatt Rabatt) {
      return new PositionsStaffelpreiseDialog (Rabatt, this.AnzeigeFilter, GültigBis, GültigAb, BelegTyp, Angebot) {
        StaffelnOhneAblaufdatum = this.StaffelnOhneAblaufdatum,
        BelegNummer = BelegNummer,
        IsLieferant=IsLieferant,
        BelegNummer2=BelegNummer2
      };
    }
  }
}
