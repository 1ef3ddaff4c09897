/*
 * Wraps the seven weekdays Montag to Sonntag as fixed WochenTag instances with the values 1 to 7
 * and a display name, for use in a ComboBox. The private constructor limits the set to the seven
 * static fields, and GetValues and GetByID pass typeof(WochenTag) to the EnumWrapper lookups and
 * cast the result back.
 */
namespace Betriebskalender.Betriebskalendar
{
  /// <summary>
  /// Wochentage als EnumWrapper für die ComboBox-Kontrolle
  /// </summary>
  public class WochenTag:WindowsControlLibrary.Base.EnumWrapper
  {
    /// <summary>
    /// Private, so the static fields below are the only instances; val and bez are handed to the
    /// base constructor.
    /// </summary>
    private WochenTag(int val,string bez):base(val,bez)
    {
    }
    
    /// <summary>
    /// List of Values
    /// </summary>
    public static new WochenTag[] GetValues()
    {
      // The cast succeeds only if the base call returns an array whose runtime type is
      // WochenTag[]; otherwise an InvalidCastException is thrown.
      return (WochenTag[])WindowsControlLibrary.Base.EnumWrapper.GetValues(typeof(WochenTag));

    }




    /// <summary>
    /// Ermittelt einen Wochentag mit einem bestimmten Wert
    /// </summary>
    public static WochenTag GetByID(int val)
    {
      return (WochenTag)WindowsControlLibrary.Base.EnumWrapper.GetByID(typeof(WochenTag), val);
    }

    /// <summary>
    /// Numbering starts with 1 for Montag and ends with 7 for Sonntag, unlike System.DayOfWeek,
    /// where Sunday is 0.
    /// </summary>
    public static readonly WochenTag Montag=new WochenTag(1,"Montag");
    public static readonly WochenTag Dienstag=new WochenTag(2,"Dienstag");
    public static readonly WochenTag Mittwoch=new WochenTag(3,"Mittwoch");
    public static readonly WochenTag Donnerstag=new WochenTag(4,"Donnerstag");
    public static readonly WochenTag Freitag=new WochenTag(5,"Freitag");
    public static readonly WochenTag Samstag=new WochenTag(6,"Samstag");
    public static readonly WochenTag Sonntag=new WochenTag(7,"Sonntag");

  }
}
