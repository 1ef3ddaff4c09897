/*
 * Defines three fixed priority values with IDs 1, 2 and 3 and translated names. Each instance
 * registers itself in a shared table as the static fields initialize, and ID lookup and the value
 * list both read from that table.
 */
using System;
using System.Collections;
using System.Linq;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace WaWi.Geschäftspartner.TermineControl
{
	public class Priorität : EnumWrapper
	{
		#region Enum-Statics

		/// <summary>
		/// This must stay declared above the instances, because static initializers run in text
		/// order and the constructor writes into it.
		/// </summary>
		private static Hashtable table = new Hashtable();

		public static readonly Priorität Hoch = new Priorität(1, Sprachtools.Translate("Hoch"));
		public static readonly Priorität Mittel = new Priorität(2, Sprachtools.Translate("Normal"));
		public static readonly Priorität Niedrig = new Priorität(3, Sprachtools.Translate("Niedrig"));

		private Priorität(int val, string name): base(val, name)
		{
			table[val] = this;
		}

		public static Priorität GetByID(int val)
		{
			return (Priorität)table[val];
		}
		
		public static Priorität[] GetValues()
		{
			return table.Values.Cast<Priorität>().ToArray();
		}

		#endregion
	}
}
