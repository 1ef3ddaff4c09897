/*
 * Static class with one entry point that takes an Einkaufsvorschlag as its argument.
 */
namespace PPS.Fertigungsaufträge.Produktionsvorschläge
{
    using WaWi.Belege.Bedarfsliste;

    public static class FertigungsauftragErstellung
    {     
        public static void FertigungsauftragErstellungsDialogAnzeigen(Einkaufsvorschlag vorschlag)
        {
        }
    }
}
