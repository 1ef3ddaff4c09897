/*
 * Holds one document position linked to a scheduling entry: identifiers, the document name and
 * position number, the customer, the unit price, the quantity, the variant and the delivery date.
 * The constructor sets every value once and read-only properties expose them, except MengeVKE,
 * which stays a public writable field.
 */
using System;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    public class LEFbelegZuordnung
    {
        int faZuordnungID;
        int belegPosID;
        string belegName;
        string kunde;
        string kundenNr;
        decimal preisProVKE;
        DateTime lieferTermin;
        int variantenid;
        string belegPositionsNummer;

        /// <summary>
        /// This is the only value that can change after construction, because callers write the
        /// field directly.
        /// </summary>
        public decimal MengeVKE;

        public int FaZuordnungID
        {
            get { return faZuordnungID; }
        }
        public int BelegPosID
        {
            get { return belegPosID; }
        }
        public string BelegName
        {
            get { return belegName; }
        }
        public string Kunde
        {
            get { return kunde; }
        }
        public string KundenNr
        {
            get { return kundenNr; }
        }
        public decimal PreisProVKE
        {
            get { return preisProVKE; }
        }
        public DateTime LieferTermin
        {
            get { return lieferTermin; }
        }
        public int VariantenID
        {
            get { return variantenid; }
        }
        public string BelegPositionsNummer
        {
            get { return belegPositionsNummer; }
        }

        /// <summary>
        /// The parameters are not in field order: belegPositionsNummer comes third and kundenNr
        /// comes before kunde, so positional calls must follow this signature rather than the
        /// property order.
        /// </summary>
        public LEFbelegZuordnung(int faZuordnungID, int belegPosID, string belegPositionsNummer, string belegName, string kundenNr, string kunde, decimal preisProVKE, decimal mengeVKE, int variantenid, DateTime lieferTermin)
        {
            this.faZuordnungID = faZuordnungID;
            this.belegPosID = belegPosID;
            this.belegPositionsNummer = belegPositionsNummer;
            this.belegName = belegName;
            this.kunde = kunde;
            this.kundenNr = kundenNr;
            this.preisProVKE = preisProVKE;
            this.MengeVKE = mengeVKE;
            this.variantenid = variantenid;
            this.lieferTermin = lieferTermin;
        }
    }
}
