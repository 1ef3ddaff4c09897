/*
 * Defines three position types with ids 0, 1 and 2 and translated names on top of EnumWrapper,
 * which does the lookup by id and the listing of all values.
 */
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Pakete
{
	public class Sendung3PositionTyp : EnumWrapper
	{
		public static readonly Sendung3PositionTyp Artikel = new(0, Sprachtools.Translate("Artikel"));
		public static readonly Sendung3PositionTyp Verpackung = new(1, Sprachtools.Translate("Verpackung"));
		public static readonly Sendung3PositionTyp Packhilfsmittel = new(2, Sprachtools.Translate("Packhilfsmittel"));

		private Sendung3PositionTyp(int id, string bez) : base(id, bez) {}

		public static Sendung3PositionTyp GetByID(int val)
		{
			// Any failure of the base lookup, such as an unknown id, falls back to Artikel instead
			// of propagating.
			try {
				return (Sendung3PositionTyp)GetByID(typeof(Sendung3PositionTyp), val);
			}
			catch {
				return Artikel;
			}
		}
		
		public static new Sendung3PositionTyp[] GetValues()
		{
			return (Sendung3PositionTyp[])EnumWrapper.GetValues(typeof(Sendung3PositionTyp));
		}
	}
}
