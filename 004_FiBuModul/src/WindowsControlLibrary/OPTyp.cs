/*
 * Defines a closed set of open-item types (invoice, credit note, rebooking, pro-forma invoice,
 * payment) as EnumWrapper instances with IDs 0 to 4. Typed GetByID and GetValues cast what the
 * base lookups return.
 */
using WindowsControlLibrary.Base;
namespace WindowsControlLibrary
{
	public class OPTyp: EnumWrapper
	{
		public static readonly OPTyp Rechnung = new OPTyp(0, "Rechnung");
		public static readonly OPTyp Gutschrift = new OPTyp(1, "Gutschrift");
		public static readonly OPTyp Umbuchung = new OPTyp(2, "Umbuchung");
		public static readonly OPTyp ProformaRechnung = new OPTyp(3, "ProformaRechnung");
		public static readonly OPTyp Zahlung = new OPTyp(4, "Zahlung");

        private OPTyp(int id, string bez) : base(id, bez)
        {
        }

        public static OPTyp GetByID(int val)
        {
            return (OPTyp)EnumWrapper.GetByID(typeof(OPTyp), val);
        }
        public static OPTyp[] GetValues()
        {
            return (OPTyp[])EnumWrapper.GetValues(typeof(OPTyp));
        }
    }
}
