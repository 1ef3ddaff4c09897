using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Positionen eines Belegs, die nur das Druckbild gestalten (Linie, Zwischensumme, Text, Seitenumbruch).
	/// </summary>
	public class FormatPositionsTyp : EnumWrapper
	{
		private FormatPositionsTyp(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static FormatPositionsTyp GetByID(int id)
		{
			return (FormatPositionsTyp)EnumWrapper.GetByID(typeof(FormatPositionsTyp), id);
		}

		public static FormatPositionsTyp[] GetValues()
		{
			return (FormatPositionsTyp[])EnumWrapper.GetValues(typeof(FormatPositionsTyp));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator FormatPositionsTyp(int id)
		{
			return GetByID(id);
		}

		public static readonly FormatPositionsTyp NurText = new FormatPositionsTyp(0, "Text");
		public static readonly FormatPositionsTyp Linie = new FormatPositionsTyp(1, "Linie");
		public static readonly FormatPositionsTyp Zwischensumme = new FormatPositionsTyp(2, "Zwischensumme");
		public static readonly FormatPositionsTyp Seitenumbruch = new FormatPositionsTyp(3, "Seitenumbruch");
	}
}
