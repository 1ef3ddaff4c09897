/*
 * Closed set of preset kinds: each shared instance pairs the integer stored in column eArt with a
 * translated label, and ErmittleNamenVonBis chooses its texts by these instances. No kind uses 1.
 * Labels are translated once, when the type is initialized.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary;


namespace WaWi.Artikel.Inventur
{
  public class VorgArt : GenericEnumWrapper<VorgArt>,IWrapper
  {
    #region public static members

    public static readonly VorgArt Artikelnummer = Create(0, Sprachtools.Translate("Artikelnummer"));
    public static readonly VorgArt Warengruppe = Create(2, Sprachtools.Translate("Warengruppe"));
    public static readonly VorgArt Lieferant = Create(3, Sprachtools.Translate("Lieferant"));
    public static readonly VorgArt Mindestmenge = Create(4, Sprachtools.Translate("Mindestmenge"));
    public static readonly VorgArt Mindestwert = Create(5, Sprachtools.Translate("Mindestwert"));
    public static readonly VorgArt AlleArtikel = Create(6, Sprachtools.Translate("Alle Artikel"));
    public static readonly VorgArt Einlagerungszeitpunkt = Create(7, Sprachtools.Translate("Einlagerungszeitpunkt"));

    #endregion

    #region IWrapper Members

    /// <summary>
    /// Explicit members that forward ID and Value to the base, reachable only through an IWrapper
    /// reference.
    /// </summary>
    int IWrapper.ID
    {
      get { return base.ID; }
      set { base.ID = value; }
    }

    string IWrapper.Value
    {
      get { return base.Value; }
      set { base.Value = value; }
    }
    #endregion
  }
}
