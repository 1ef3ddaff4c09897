/*
 * Defines four closed sets of numbered, named values: position kinds, assignment origins,
 * settlement modes and settlement sources. Each class keeps its constructor private, so its static
 * readonly fields are its only instances. Lookup by number and listing all values are handed to
 * the EnumWrapper base, and each class passes its own type to it.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary;

namespace ProvisionsgruppenModul
{
    public class PositionTyp : EnumWrapper
	{
		private PositionTyp(int id, string bez) : base(id, bez) {}

		public static PositionTyp GetByID(int val)
		{
			// The cast yields null if the base returns null, and it throws if the base returns an
			// object of another type.
			return (PositionTyp)EnumWrapper.GetByID(typeof(PositionTyp), val);
		}
		
		public static PositionTyp[] GetValues()
		{
			// An array cast succeeds only when the array's runtime element type is PositionTyp or
			// derived from it, so a plain object array would throw here.
			return (PositionTyp[])EnumWrapper.GetValues(typeof(PositionTyp));
		}


		public static readonly PositionTyp Kunde = new PositionTyp(0, "Kunde");
		public static readonly PositionTyp Artikel = new PositionTyp(1, "Artikel");
		public static readonly PositionTyp Stückliste = new PositionTyp(2, "Stückliste");
		/// <summary>
		/// Numbers jump from 2 to 5, so no position kind is declared for 3 or 4.
		/// </summary>
		public static readonly PositionTyp Kostenstelle = new PositionTyp (5, "Kostenstelle");
		public static readonly PositionTyp Projekt = new PositionTyp(6, "Projekt");
	}

	public class ZuweisungsHerkunft : EnumWrapper
	{
		private ZuweisungsHerkunft(int id, string bez) : base(id, bez) {}

		public static ZuweisungsHerkunft GetByID(int val)
		{
			return (ZuweisungsHerkunft)EnumWrapper.GetByID(typeof(ZuweisungsHerkunft), val);
		}
		
		public static ZuweisungsHerkunft[] GetValues()
		{
			return (ZuweisungsHerkunft[])EnumWrapper.GetValues(typeof(ZuweisungsHerkunft));
		}


		public static readonly ZuweisungsHerkunft Direkt = new ZuweisungsHerkunft(0, "Direktzuweisung");
		public static readonly ZuweisungsHerkunft KonditionenUnd = new ZuweisungsHerkunft(1, "Konditionen/Und");
		public static readonly ZuweisungsHerkunft KonditionenNicht = new ZuweisungsHerkunft(2, "Konditionen/Nicht");
		public static readonly ZuweisungsHerkunft KonditionenVorrang = new ZuweisungsHerkunft(3, "Konditionen/Vorrang");
		public static readonly ZuweisungsHerkunft KonditionenNachrang = new ZuweisungsHerkunft(4, "Konditionen/Nachrang");
	}

	public class Abrechnungsablauf : EnumWrapper
	{
		private Abrechnungsablauf(int id, string bez) : base(id, bez) {}

		public static Abrechnungsablauf GetByID(int val)
		{
			return (Abrechnungsablauf)EnumWrapper.GetByID(typeof(Abrechnungsablauf), val);
		}
		
		public static Abrechnungsablauf[] GetValues()
		{
			return (Abrechnungsablauf[])EnumWrapper.GetValues(typeof(Abrechnungsablauf));
		}

        /// <summary>
        /// There are only two modes: 0 applies one commission rate across all evaluation areas, and
        /// 1 gives each area its own rate.
        /// </summary>
        public static readonly Abrechnungsablauf AlleBereiche = new Abrechnungsablauf(0, "ein Provisionssatz für alle Bewertungsbereiche");
        public static readonly Abrechnungsablauf JeBereich = new Abrechnungsablauf(1, "eigener Provisionssatz je Bewertungsbereich");
    }

	public class Abrechnungsquelle : EnumWrapper
	{
		private Abrechnungsquelle(int id, string bez) : base(id, bez) {}

		public static Abrechnungsquelle GetByID(int val)
		{
			return (Abrechnungsquelle)EnumWrapper.GetByID(typeof(Abrechnungsquelle), val);
		}
		
		public static Abrechnungsquelle[] GetValues()
		{
			return (Abrechnungsquelle[])EnumWrapper.GetValues(typeof(Abrechnungsquelle));
		}

        /// <summary>
        /// Source 0 takes documents booked in the outgoing invoice book, and 1 takes those posted
        /// in financial accounting.
        /// </summary>
        public static readonly Abrechnungsquelle Verkauf = new Abrechnungsquelle(0, "im Rechnungsausgangsbuch gebuchte Belege");
        public static readonly Abrechnungsquelle FiBu = new Abrechnungsquelle(1, "in der Finanzbuchhaltung verbuchte Belege");
    }
}
