using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Die Monate eines Jahres, ID 1 (Januar) bis 12 (Dezember).
	/// </summary>
	public class Monat : EnumWrapper
	{
		private Monat(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static Monat GetByID(int id)
		{
			return (Monat)EnumWrapper.GetByID(typeof(Monat), id);
		}

		public static Monat[] GetValues()
		{
			return (Monat[])EnumWrapper.GetValues(typeof(Monat));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator Monat(int id)
		{
			return GetByID(id);
		}

		public static readonly Monat Januar = new Monat(1, "Januar");
		public static readonly Monat Februar = new Monat(2, "Februar");
		public static readonly Monat März = new Monat(3, "März");
		public static readonly Monat April = new Monat(4, "April");
		public static readonly Monat Mai = new Monat(5, "Mai");
		public static readonly Monat Juni = new Monat(6, "Juni");
		public static readonly Monat Juli = new Monat(7, "Juli");
		public static readonly Monat August = new Monat(8, "August");
		public static readonly Monat September = new Monat(9, "September");
		public static readonly Monat Oktober = new Monat(10, "Oktober");
		public static readonly Monat November = new Monat(11, "November");
		public static readonly Monat Dezember = new Monat(12, "Dezember");
	}
}
