using System;
using WindowsControlLibrary.Base;

namespace WindowsControlLibrary.Belege
{
	/// <summary>
	/// Die Monate mit ihrer kurzen Bezeichnung (Jan, Feb, ...), ID 1 bis 12.
	/// </summary>
	public class MonatKurz : EnumWrapper
	{
		private MonatKurz(int id, string bezeichnung) : base(id, bezeichnung) {}

		public static MonatKurz GetByID(int id)
		{
			return (MonatKurz)EnumWrapper.GetByID(typeof(MonatKurz), id);
		}

		public static MonatKurz[] GetValues()
		{
			return (MonatKurz[])EnumWrapper.GetValues(typeof(MonatKurz));
		}

		/// <summary>Der Wert zur ID, wie sie in der Datenbank steht.</summary>
		public static explicit operator MonatKurz(int id)
		{
			return GetByID(id);
		}

		public static readonly MonatKurz Januar = new MonatKurz(1, "Jan");
		public static readonly MonatKurz Februar = new MonatKurz(2, "Feb");
		public static readonly MonatKurz März = new MonatKurz(3, "Mär");
		public static readonly MonatKurz April = new MonatKurz(4, "Apr");
		public static readonly MonatKurz Mai = new MonatKurz(5, "Mai");
		public static readonly MonatKurz Juni = new MonatKurz(6, "Jun");
		public static readonly MonatKurz Juli = new MonatKurz(7, "Jul");
		public static readonly MonatKurz August = new MonatKurz(8, "Aug");
		public static readonly MonatKurz September = new MonatKurz(9, "Sep");
		public static readonly MonatKurz Oktober = new MonatKurz(10, "Okt");
		public static readonly MonatKurz November = new MonatKurz(11, "Nov");
		public static readonly MonatKurz Dezember = new MonatKurz(12, "Dez");
	}
}
