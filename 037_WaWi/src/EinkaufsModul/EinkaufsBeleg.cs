using DatabaseLibrary;
using DatabaseLibrary.Base;
using BelegeModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;

namespace EinkaufsModul
{
    /// <summary>
    /// Dieses Objekt repräsentiert einen Beleg im Einkauf.
    /// </summary>
    public class EinkaufsBeleg : BelegBase
    {
        /// <summary>
        /// Beleg laden
        /// </summary>
        /// <param name="belegID"></param>
        public EinkaufsBeleg(int belegID)
            : base(belegID)
        {
        }

        /// <summary>
        /// Neuen Beleg anlegen
        /// </summary>
        /// <param name="belegTyp"></param>
        public EinkaufsBeleg(BelegTyp belegTyp)
            : base(belegTyp)
        {
        }

        /// <summary>
        /// Einkaufsbelege haben immer einen Lieferant
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        protected override GeschäftspartnerModul.Geschäftspartner GeschäftspartnerLaden(int ID)
        {
            // Purchase documents always load their business partner as a supplier, so the base
            // class receives a Lieferant even though the declared return type is Geschäftspartner.
            return new LieferantenModul.Lieferant(ID);
        }

        /// <summary>
        /// Bezeichnung im Formular für den Geschäftspartner.
        /// Ist im Einkausbeleg immer ein Lieferant
        /// </summary>
        public override string GeschäftspartnerBez
        {
            get
            {
                // This label is fixed, since a purchase document never refers to a customer.
                return "Lieferant";
            }
        }

        /// <summary>
        /// Vorgänger Belege für bestehnden Einkaufsbeleg
        /// </summary>
        /// <returns></returns>
        public override BelegTyp[] VorgängerBelegTypen()
        {
            // The predecessor types are looked up by this document's own type, so they differ
            // between price requests and orders.
            return BelegeModul.Belege.VorgängerBelegTypen(BelegTyp);
        }
    }
}
