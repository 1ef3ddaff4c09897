/*
 * Fixed project status values that register themselves by number in a shared table, for lookup by
 * number and listing.
 */
using System.Collections;

namespace ProjektModul
{
	public class StatusTyp:WindowsControlLibrary.Base.EnumWrapper
	{
		/// <summary>
		/// Declared before the instances so it already exists when their constructors run.
		/// </summary>
		static Hashtable table=new Hashtable();

		public static readonly StatusTyp offen=new StatusTyp(1,"Offen");
		public static readonly StatusTyp aktiv=new StatusTyp(2,"Aktiv");
		public static readonly StatusTyp abgeschlossen=new StatusTyp(3,"Abgeschlossen");
		
		private StatusTyp(int val,string name) : base(val,name){table[val]=this;}
		/// <summary>
		/// An unknown number gives null.
		/// </summary>
		public static StatusTyp GetByID(int val) {return (StatusTyp) table[val];}
		/// <summary>
		/// The order follows the hash table, not the numbers.
		/// </summary>
		public static StatusTyp[] GetValues() {return (StatusTyp[]) new ArrayList(table.Values).ToArray(typeof(StatusTyp));}
	}
}
