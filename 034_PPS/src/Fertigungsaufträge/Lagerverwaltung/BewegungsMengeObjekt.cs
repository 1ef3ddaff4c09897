using System.Collections;
using WaWi.Artikel.Artikelstamm;
using DatabaseLibrary.Base;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
  /// <summary>
  /// Dieses Objekt wird bei der Materialbuchungsabgabe, -ausbuchung benutzt,
  /// hier werden die Entnahmemengen an den Entnahmestellen gespeichert
  /// </summary>
  class BewegungsMengeObjekt
  {
    private object entnahmeobjekt;
    private WaWi.Artikel.Artikelstamm.Artikel artikel;

    /// <param name="entnahmeobjekt">Kann ein LagerEinzelobjekt oder ein tempObj sein, die mit der Entnahmemenge gefüllt sind</param>    
    public BewegungsMengeObjekt(object entnahmeobjekt, WaWi.Artikel.Artikelstamm.Artikel artikel)
    {
      // Only these two source types are accepted, so Menge and Einheit can rely on one of their
      // branches matching; any other object, including null, is rejected here.
      if (!(entnahmeobjekt is WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt || entnahmeobjekt is TempObjekt))
        throw new ZephirIllegalOperationException("EntnahmeMengeObjekt: Ungültiges Entnahmeobjekt wurde übergeben.");
      // Menge and Einheit dereference the article only for stock items, but it is required for
      // every source.
      if (artikel == null)
        throw new ZephirIllegalOperationException("EntnahmeMengeObjekt: Kein Artikelobjekt wurde übergeben.");

      this.entnahmeobjekt = entnahmeobjekt;
      this.artikel = artikel;
    }

    /// <summary>
    /// Liefert alle benutzten Lagereinzelobjekte assoziiert mit der Bewegung
    /// </summary>
    /// <remarks>RückgabeArray hat immer nur 1 oder 0 Objekte</remarks>
    public ArrayList Lagereinzelobjekte
    {
      get
      {
        ArrayList retArr = new ArrayList();

        // A temporary quantity contributes no stock item, so the list then stays empty; it never
        // holds more than one entry.
        if (entnahmeobjekt != null && entnahmeobjekt is WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt)
          retArr.Add(entnahmeobjekt);
        return retArr;
      }
    }

    /// <summary>
    /// Liefert die Wert->Einheit->Klasse der Bewegung
    /// </summary>
    public WertEinheit Menge
    {
      get
      {
        if (entnahmeobjekt is WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt)
        {
          WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt tempLEO = (WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt)entnahmeobjekt;
          // The stored stock-item quantity is in the article's sales unit; it is converted to the
          // production unit so it matches the unit from Einheit, which returns PPSEinheit for
          // stock items.
          return new WertEinheit(artikel.BasisArtikel.VkEinheitZuPpsEinheit(tempLEO.Menge), this.Einheit);
        }
        if (entnahmeobjekt is TempObjekt)
          return ((TempObjekt)entnahmeobjekt).Menge;

        throw new ZephirIllegalOperationException("EntnahmeMengeObjekt: Kein gültiges Entnahmeobjekt vorhanden.");
      }
    }

    /// <summary>
    /// Liefert die Einheit der Bewegung
    /// </summary>
    private Einheit Einheit
    {
      get
      {
        if (entnahmeobjekt is WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt)
          return artikel.BasisArtikel.PPSEinheit;
        if (entnahmeobjekt is TempObjekt)
          return ((TempObjekt)entnahmeobjekt).Menge.AktEinheit;

        throw new ZephirIllegalOperationException("EntnahmeMengeObjekt: Kein gültiges Entnahmeobjekt vorhanden.");
      }
    }
  }

  /// <summary>
  /// Holds a quantity with its unit that is not tied to a stock item.
  /// </summary>
  class TempObjekt
  {
    public TempObjekt(WertEinheit menge)
    {
      this.menge = menge;
    }

    private WertEinheit menge;
    public WertEinheit Menge {
      get { return menge; }
    }
  }
}
