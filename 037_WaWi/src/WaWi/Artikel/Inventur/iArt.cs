/*
 * Inventory kinds with explicit values 0 to 3; iNormalinventur is 0 and so the value of a zeroed
 * field.
 */
namespace WaWi.Artikel.Inventur
{
    public enum iArt
    {
        /// <summary>Normale Zählungsinventur</summary>
        iNormalinventur = 0,
        /// <summary>Nullinventur</summary>
        iNullinventur = 1,
        /// <summary>Bewertungsinventur</summary>
        iBewertungsinventur = 2,
        /// <summary>Lagerbuchung ohne Inventur</summary>
        iLagerbuchung = 3
    }
}
