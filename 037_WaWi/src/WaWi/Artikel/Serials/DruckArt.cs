/*
 * Defines two print kinds as EnumWrapper instances with translated captions: Label with ID 0 and
 * Objektkarte with ID 1. GetByID and GetValues cast the base class lookups for this type.
 */
using System.Runtime.CompilerServices;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Serials
{
  public class DruckArt : EnumWrapper
  {
    private DruckArt(int id, string bez)
      : base(id, bez)
    {
    }

    public static DruckArt GetByID(int val)
    {
      return (DruckArt) GetByID(typeof (DruckArt), val);
    }

    public static DruckArt[] GetValues()
    {
      return (DruckArt[]) GetValues(typeof (DruckArt));
    }

    public static readonly DruckArt Label = new DruckArt(0, Sprachtools.Translate("Label"));
    public static readonly DruckArt Objektkarte = new DruckArt(1, Sprachtools.Translate("Objektkarte"));
  }
}
