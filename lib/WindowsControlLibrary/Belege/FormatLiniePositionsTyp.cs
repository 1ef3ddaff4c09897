using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Das Aussehen einer Linie-Position im Belegdruck.
	/// </summary>
	public class FormatLiniePositionsTyp : EnumWrapper
	{
		private FormatLiniePositionsTyp(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static FormatLiniePositionsTyp GetByID(int id)
		{
			return (FormatLiniePositionsTyp)EnumWrapper.GetByID(typeof(FormatLiniePositionsTyp), id);
		}

		public static FormatLiniePositionsTyp[] GetValues()
		{
			return (FormatLiniePositionsTyp[])EnumWrapper.GetValues(typeof(FormatLiniePositionsTyp));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator FormatLiniePositionsTyp(int id)
		{
			return GetByID(id);
		}

		public static readonly FormatLiniePositionsTyp BreiteDunn = new FormatLiniePositionsTyp(0, "Dünn");
		public static readonly FormatLiniePositionsTyp BreiteMittel = new FormatLiniePositionsTyp(1, "Mittel");
		public static readonly FormatLiniePositionsTyp BreiteStark = new FormatLiniePositionsTyp(2, "Stark");
		public static readonly FormatLiniePositionsTyp Gestrichelt = new FormatLiniePositionsTyp(3, "Gestrichelt");
		public static readonly FormatLiniePositionsTyp Punktiert = new FormatLiniePositionsTyp(4, "Punktiert");
	}
}
