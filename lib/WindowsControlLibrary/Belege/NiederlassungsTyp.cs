using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Ob eine Anschrift die Haupt- oder eine Unterniederlassung eines Geschäftspartners ist.
	/// </summary>
	public class NiederlassungsTyp : EnumWrapper
	{
		private NiederlassungsTyp(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static NiederlassungsTyp GetByID(int id)
		{
			return (NiederlassungsTyp)EnumWrapper.GetByID(typeof(NiederlassungsTyp), id);
		}

		public static NiederlassungsTyp[] GetValues()
		{
			return (NiederlassungsTyp[])EnumWrapper.GetValues(typeof(NiederlassungsTyp));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator NiederlassungsTyp(int id)
		{
			return GetByID(id);
		}

		public static readonly NiederlassungsTyp KeineNiederlassung = new NiederlassungsTyp(0, "Keine");
		public static readonly NiederlassungsTyp Hauptniederlassung = new NiederlassungsTyp(1, "Hauptniederlassung");
		public static readonly NiederlassungsTyp Unterniederlassung = new NiederlassungsTyp(2, "Unterniederlassung");
	}
}
