/*
 * Fixed set of action types, E-Mail and Brief, each registered by numeric value on creation so it
 * can be looked up by ID or listed.
 */
using WindowsControlLibrary.Base;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;

namespace AktionenModul
{
	public class AktionsTyp : EnumWrapper
	{
		#region	private Hilfsfunktionen
		/// <summary>
		/// Must stay declared before the instances, since static fields initialize in order and the
		/// constructor writes into it.
		/// </summary>
		private	static	Hashtable	table = new Hashtable();

		private AktionsTyp(int val, string bez) : base (val, bez)
		{
			table[val] = this;
		}

		#endregion

		#region	public statische Enums
		public static readonly AktionsTyp EMail = new AktionsTyp(1,"E-Mail");
		public static readonly AktionsTyp Brief = new AktionsTyp(2,"Brief");
	
		#endregion

		#region	wichtige Funktionen
		public static AktionsTyp GetByID(int val) 
		{ 
			return ((AktionsTyp) table[val]); 
		}

		public static AktionsTyp[] GetValues()
		{
			return	(AktionsTyp[])new System.Collections.ArrayList(table.Values).ToArray(typeof(AktionsTyp));
		}
	
		#endregion
	}
} // end of AktionenModul.AktionsTyp
