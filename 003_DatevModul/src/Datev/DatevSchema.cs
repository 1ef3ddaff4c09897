/*
 * Defines three DatevSchema instances on the EnumWrapper base, each pairing an integer ID with a
 * translated label. GetByID and GetValues hand lookups to the base, keyed by this type, and
 * GetAbrechnungsNr maps an integer to one of two constants.
 */
using WindowsControlLibrary.Base;
using Globalize = WindowsControlLibrary.Globalization.Sprachtools;

namespace Datev;

public class DatevSchema : EnumWrapper
{
    public static readonly DatevSchema Bewegungsdaten = new DatevSchema(21, Globalize.Translate("Buchungsstapel"));

    public static readonly DatevSchema StammKonten = new DatevSchema(20, Globalize.Translate("Kontenbeschriftungen"));

    public static readonly DatevSchema StammDebKred = new DatevSchema(16, Globalize.Translate("Debitoren/Kreditoren"));

    private DatevSchema(int ID, string Bez)
        : base(ID, Bez)
    {
    }

    public static DatevSchema GetByID(int Val)
    {
        return (DatevSchema)EnumWrapper.GetByID(typeof(DatevSchema), Val);
    }

    /// <summary>
    /// Only 0 yields 11; every other input, negatives included, yields 13, so 0 gives 11 while 5 or
    /// -1 give 13.
    /// </summary>
    public static int GetAbrechnungsNr(int Val)
    {
        if (Val == 0)
        {
            return 11;
        }

        return 13;
    }

    public static DatevSchema[] GetValues()
    {
        return (DatevSchema[])EnumWrapper.GetValues(typeof(DatevSchema));
    }
}
