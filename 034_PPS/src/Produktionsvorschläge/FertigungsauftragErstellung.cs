/*
 * Declares a static class with one method that takes an Einkaufsvorschlag.
 */
using WaWi.Belege.Bedarfsliste;


namespace PPS.Produktionsvorschläge
{
    public static class FertigungsauftragErstellung
    {
        public static void FertigungsauftragErstellungsDialogAnzeigen(Einkaufsvorschlag vorschlag)
        {
        }
    }
}
