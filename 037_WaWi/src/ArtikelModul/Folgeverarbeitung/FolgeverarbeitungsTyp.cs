/*
 * Defines a fixed set of follow-up processing kinds as EnumWrapper instances, each a numeric ID
 * with display text, resolved by ID or listed through the base class with this type as key.
 */
namespace ArtikelModul.Folgeverarbeitung
{
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary;

	public class FolgeverarbeitungsTyp : EnumWrapper
	{
		private FolgeverarbeitungsTyp(int id, string bez) : base(id, bez)
		{
		}

		public static FolgeverarbeitungsTyp GetByID(int val)
		{
			return (FolgeverarbeitungsTyp)EnumWrapper.GetByID(typeof(FolgeverarbeitungsTyp), val);
		}
        public static FolgeverarbeitungsTyp[] GetValues()
        {
            return (FolgeverarbeitungsTyp[])EnumWrapper.GetValues(typeof(FolgeverarbeitungsTyp));
        }

        /// <summary>
        /// The IDs 1, 2, 3 and 6 are not consecutive, so code must not treat a member's position in
        /// GetValues as its ID.
        /// </summary>
        public static readonly FolgeverarbeitungsTyp FolgeArtikel = new FolgeverarbeitungsTyp(1, "Folgeartikel");
        public static readonly FolgeverarbeitungsTyp AlternativArtikel = new FolgeverarbeitungsTyp(2, "Alternativartikel");
        public static readonly FolgeverarbeitungsTyp Rohstoffaufpreis = new FolgeverarbeitungsTyp(3, "Rohstoffaufpreis");
        public static readonly FolgeverarbeitungsTyp Packplan = new FolgeverarbeitungsTyp(6, "Packplan");
	}
}
