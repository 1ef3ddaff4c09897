/*
 * Specializes BelegBase for purchase documents: the constructors pass an ID or a document type to
 * the base, and its overrides supply the translated "Lieferant" label and load each business
 * partner by ID as a Lieferant.
 */
using WindowsControlLibrary.Globalization;
using WaWi.Belege.Base;
using WaWi.Geschäftspartner;

namespace WaWi.Belege.Einkauf
{
    public class EinkaufsBeleg : BelegBase
    {


        /// <summary>
        /// With no controller argument, the base receives null.
        /// </summary>
        public EinkaufsBeleg(int BelegID) : base(BelegID, null) { }

        public EinkaufsBeleg(int BelegID, Base.BelegController Belegcontoller) : base(BelegID, Belegcontoller) { }
        /// <summary>
        /// Both type-based constructors fix the base's last two arguments to null and 0.
        /// </summary>
        public EinkaufsBeleg(WindowsControlLibrary.Belege.BelegTyp BelegTyp) : base(BelegTyp, null, null, 0) { }
        public EinkaufsBeleg(WindowsControlLibrary.Belege.BelegTyp BelegTyp, WaWi.Belege.Base.BelegController Belegcontoller) : base(BelegTyp, Belegcontoller, null, 0) { }


        public override string GeschäftspartnerBez => Sprachtools.Translate("Lieferant");

        protected override Geschäftspartner.Geschäftspartner GeschäftspartnerLaden(int ID)
        {
            // Every partner this document loads is a Lieferant.
            return new Lieferant(ID);
        }
    }
}
