using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Ob ein Steuerzahler eine natürliche oder juristische Person ist.
	/// </summary>
	public class SteuerzahlerTyp : EnumWrapper
	{
		private SteuerzahlerTyp(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static SteuerzahlerTyp GetByID(int id)
		{
			return (SteuerzahlerTyp)EnumWrapper.GetByID(typeof(SteuerzahlerTyp), id);
		}

		public static SteuerzahlerTyp[] GetValues()
		{
			return (SteuerzahlerTyp[])EnumWrapper.GetValues(typeof(SteuerzahlerTyp));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator SteuerzahlerTyp(int id)
		{
			return GetByID(id);
		}

		public static readonly SteuerzahlerTyp NatürlichePerson = new SteuerzahlerTyp(0, "Natürliche Person");
		public static readonly SteuerzahlerTyp JuristischePerson = new SteuerzahlerTyp(1, "Juristische Person");
		public static readonly SteuerzahlerTyp Sonstige = new SteuerzahlerTyp(2, "Sonstige");
	}
}
