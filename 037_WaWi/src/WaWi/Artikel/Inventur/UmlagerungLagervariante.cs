/*
 * Carries one selectable storage-variant entry for a relocation, holding its quantity, the related
 * IDs and the display names; Reset returns it to the empty state.
 */
namespace WaWi.Artikel.Inventur
{
    public struct UmlagerungLagervariante
    {
        public bool ausgewählt;
        public decimal menge;
        public int lagerbereichID;
        public int lagerortID;
        public int lagerplatzID;
        public int lagervarianteID;
        public int varianteID;
        public string lagerbereich;
        public string lagerort;
        public string lagerplatz;

        /// <summary>
        /// Sets every field to zero, false or an empty string so the struct can be reused for the
        /// next entry.
        /// </summary>
        public void Reset()
        {
            this.lagervarianteID = 0;
            this.varianteID = 0;
            this.lagerortID = 0;
            this.lagerbereichID = 0;
            this.lagerplatzID = 0;

            this.lagerort = "";
            this.lagerbereich = "";
            this.lagerplatz = "";

            this.menge = 0;
            this.ausgewählt = false;
        }
    }
}
