/*
 * Represents a text-only line of a document, built from one data reader row whose
 * EinkaufTextPositionenID becomes its ID. Laden fills the formatting, print view and RTF text from
 * that row, either now or later through Sync_mit_BelegController. Save writes these values back to
 * einkauftextpositionen. When the RTF still matches the linked order line's text, Save stores
 * null, so the line keeps taking its text from that order line. Delete removes the row and takes
 * the line out of the owning document's Positionen. Numbering, super position and constraint
 * members return fixed values.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Base {
  public class BelegTextPosition : ITextPosition {
    /// <summary>
    /// The connection comes from the current user, and Save, Delete and SetPosition all run through
    /// it.
    /// </summary>
    public BelegTextPosition(IBeleg Beleg, IDataReaderEx RD){
      id    = RD.GetInt32("EinkaufTextPositionenID");
      beleg = Beleg;
      dbConn = User.Current.Datenbankverbindung;

      Laden(RD);
    }

    /// <summary>
    /// A text line has no alternative or displayed number, so these return empty strings and the
    /// setter discards any value.
    /// </summary>
    public string BelegPositionsNummerAlternativ { get => ""; set {} }
    public string BelegPositionsNummerAngezeigt => ""; 
    public Vertragsstatus VertragsStatus { get => vertragsStatus; set => vertragsStatus = value; }
    public IBeleg Beleg { get => beleg; }

    public PositionsTyp PositionsTyp {
      get => PositionsTyp.TextPosition;
      set {}
    }

    public ArtikelDruckAnsicht ArtikelDruckAnsicht {
      get => artikelDruckAnsicht;
      set => artikelDruckAnsicht = value;
    }

    public FormatPositionsTyp FormatPositionsTyp { get => formatPositionsTyp; set => formatPositionsTyp = value; }
    public FormatLiniePositionsTyp FormatLiniePositionsTyp { [DebuggerStepThrough] get => formatLiniePositionsTyp; set => formatLiniePositionsTyp = value; }
    public bool WirdGelöscht => wirdGelöscht;
    public decimal TempÜberführungsMenge { get => tempÜberführungsMenge; set => tempÜberführungsMenge = value; }
    public int BelegPosition { get => belegPosition; set => belegPosition = value; }
    public int ID => id;
    public int Index { get => index; set => index = value; }
    public bool IstSuperPosition => false;

    public SuperPosition GehörtZuSuperPosition {
      get => null;
      set {}
    }

    public SuperPosTagEnum SuperPosTag {
      get => SuperPosTagEnum.Standard;
      set {}
    }

    public int TextBausteinID { get => textBausteinID; set => textBausteinID = value; }
    /// <summary>
    /// This loads once on demand. It queries only while the cache is null, and Laden either fills
    /// the cache or clears it.
    /// </summary>
    private string BestellungPosRtf => bestellungPosRtf ?? (bestellungPosRtf = dbConn.gettext("SELECT aText FROM bestellungtextpositionen WHERE BestellungtextpositionenID=" + bestellungsPositionID));
    public string Bezeichnung {
      get => bezeichnung;
      set => bezeichnung = value;
    }

    public string Rtf {
      get => rtf;
      set => rtf = value;
    }

    public string Text {
      get {
        // Builds a preview such as "A - B, C": A is the format's name, " - B" is added only for
        // the line format, and ", C" adds the RTF preview text. The comma appears only when both
        // parts are non-empty.
        string text = formatPositionsTyp == null ? "" : formatPositionsTyp.Bezeichnung;
        if(formatPositionsTyp != null && formatPositionsTyp == FormatPositionsTyp.Linie)  {
          text += " - " + formatLiniePositionsTyp.Bezeichnung;
        }

        var postext = Converter.VorschauText(rtf);
        if(postext != "" && text != "") {
          text += ", ";
        }
        
        return text + postext;
      }
    }

    private DB_Connection dbConn;
    private IBeleg beleg;
    private FormatPositionsTyp formatPositionsTyp;
    private FormatLiniePositionsTyp formatLiniePositionsTyp;
    private Vertragsstatus vertragsStatus;
    private ArtikelDruckAnsicht artikelDruckAnsicht;
    private bool isnew;
    private bool wirdGelöscht;
    private decimal tempÜberführungsMenge;
    private int belegPosition;
    private int bestellungsPositionID;
    private int id;
    private int index;
    private int textBausteinID;
    private string bestellungPosRtf;
    private string bezeichnung;
    private string rtf;
    public int ConstraintFremdleistungID() { return 0; }
    public int ConstraintPreisanfrageFremdleistungID() { return 0; }

    public void Delete() {
      // The flag is true only while the delete runs, so code reached from Remove or SetModifiedExt
      // can see WirdGelöscht. The finally block resets it on both success and failure.
      try {
        wirdGelöscht = true;
        dbConn.nonquery("DELETE FROM einkauftextpositionen WHERE EinkaufTextPositionenID=" + ID);
        beleg.Positionen.Remove(this);
        beleg.SetModifiedExt();
      } catch (ZephirConstraintException) {
        // Only a constraint error is turned into this message. Any other exception passes through
        // unchanged.
        throw new ApplicationException(Sprachtools.Translate("Die Position konnte nicht gelöscht werden da sie bereits in einem Folgebeleg verwendet wird."));
      } finally {
        wirdGelöscht = false;
      }
    }

    private void Laden(IDataReaderEx RD) {
      belegPosition = RD.GetInt32("BelegPosition");
      bezeichnung = RD.GetString("aBezeichnung");
      formatPositionsTyp = FormatPositionsTyp.GetByID(RD.GetInt32("eFormatPositionsTyp"));
      // Formats other than the line format get BreiteMittel as a default, although Save writes
      // null for the line type in that case.
      formatLiniePositionsTyp = formatPositionsTyp == FormatPositionsTyp.Linie ? FormatLiniePositionsTyp.GetByID(RD.GetNullsafeInt("eFormatLiniePositionsTyp")) : FormatLiniePositionsTyp.BreiteMittel;
      // The stored integer is cast straight to the enum.
      artikelDruckAnsicht = (ArtikelDruckAnsicht)RD.GetInt32("xDruckansicht");
      // The column aBestellungPosText is optional in the reader. If the column is missing or null,
      // or the line has a text of its own, the line's own aText is used and the cache is cleared,
      // so BestellungPosRtf queries again on next use.
      if(RD.TryGetOrdinal("aBestellungPosText") == -1 || RD.IsDBNull("aBestellungPosText") || !RD.IsDBNull("aText")) {
        rtf = RD.GetString("aText");
        bestellungPosRtf = null;
      } else {
        rtf = RD.GetString("aBestellungPosText");
        bestellungPosRtf = rtf;   //Der Text wird geladen (ohne Verknüpfung zur Mutterbestellposition)
      }
    }

    public void Reject()
    {
      // After a Save, isnew is false, so a later Reject leaves the row in place.
      if(isnew) {
        Delete();
      }
    }

    public void Save() {
      string newPosText;
      // Both texts go through Converter.ClearRtf before they are compared. An equal result stores
      // null, so a later load falls back to aBestellungPosText when the reader supplies it.
      if(Converter.ClearRtf(rtf) == Converter.ClearRtf(BestellungPosRtf)) {
        newPosText = null;      //Es wird keine Änderung am Posttext der Bestellung gemacht, daher muss die Position Ihren Text immer von der Bestellung beziehen
      } else {
        newPosText = Rtf;
      }

      bool isLine = formatPositionsTyp == FormatPositionsTyp.Linie;
      // The document is marked as modified only when the update reports at least one affected row.
      if(dbConn.UpdateValues("einkauftextpositionen", "EinkaufTextPositionenID=" + id, new Parameter("aText", newPosText), new Parameter("aBezeichnung", bezeichnung), new Parameter("eFormatPositionsTyp", formatPositionsTyp), new Parameter("eFormatLiniePositionsTyp", isLine ? formatLiniePositionsTyp : null), new Parameter("xDruckansicht", artikelDruckAnsicht), new Parameter("BelegPosition", belegPosition)) > 0)
        beleg.SetModifiedExt();
      isnew = false;
    }

    public void SetPosition() {
      SetPosition(true);
    }

    public void SetPosition(bool BelegversionErhöhen) {
      // The non-short-circuit & always runs the update, even when BelegversionErhöhen is false.
      // The document is marked modified only when rows changed and the flag is true.
      if(dbConn.UpdateValues("einkauftextpositionen", "EinkaufTextPositionenID=" + ID, new Parameter("BelegPosition", belegPosition)) > 0 & BelegversionErhöhen)
        beleg.SetModifiedExt();
    }

    /// <summary>
    /// This reloads the fields from the new row, but ID and the owning document stay as they were.
    /// </summary>
    public void Sync_mit_BelegController(IDataReaderEx rd){
      Laden(rd);
    }
  }
}
