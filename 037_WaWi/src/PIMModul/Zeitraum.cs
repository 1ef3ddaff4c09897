/*
 * Period choices from today through all, as EnumWrapper values with IDs 1 to 9 that register in a
 * static table for lookup.
 */
using System.Collections;

namespace PIMModul
{
	public class Zeitraum: WindowsControlLibrary.Base.EnumWrapper
	{
		/// <summary>
		/// Must stay above the instances: static initializers run in textual order, so below them
		/// the constructors would find table null.
		/// </summary>
		private static Hashtable table=new Hashtable();
		public static readonly Zeitraum Heute = new Zeitraum(1, "Heute");
		public static readonly Zeitraum Gestern = new Zeitraum(2, "Gestern");
		public static readonly Zeitraum DieseWoche = new Zeitraum(3, "diese Woche");
		public static readonly Zeitraum LetzteWoche = new Zeitraum(4, "letzte Woche");
		public static readonly Zeitraum DieserMonat = new Zeitraum(5, "dieser Monat");
		public static readonly Zeitraum LetzterMonat = new Zeitraum(6, "letzter Monat");
		public static readonly Zeitraum DiesesJahr = new Zeitraum(7, "dieses Jahr");
		public static readonly Zeitraum LetztesJahr = new Zeitraum(8, "letztes Jahr");
		public static readonly Zeitraum Alle = new Zeitraum(9, "Alle");

        

		private Zeitraum(int val, string name): base(val, name)
		{
			table[val]=this;
		}

		/// <summary>
		/// Returns null for an unknown ID.
		/// </summary>
		public static Zeitraum GetByID(int val)
		{
			return (Zeitraum)table[val];
		}

		public static Zeitraum[] GetValues()
		{
			// Hashtable order is unspecified, so the array need not follow ID order.
			return (Zeitraum[])(new ArrayList(table.Values)).ToArray(typeof(Zeitraum));
		}
	}
}
