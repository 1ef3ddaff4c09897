/*
 * Lists the Zugehörigkeit values: Unbekannt, Beleg and Fertigung.
 */
#pragma warning disable IDE1006

namespace WaWi.Belege.Bedarfsliste
{
    public enum ArtikelBestandsbedingungZugehörigkeit
    {
        /// <summary>
        /// Being zero, Unbekannt is the default value.
        /// </summary>
        Unbekannt = 0,
        Beleg = 1,
        Fertigung = 2
    }
}
