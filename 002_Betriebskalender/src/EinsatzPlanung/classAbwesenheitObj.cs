/*
 * Defines the base absence record with its date range, type and person ids, and a comparer that
 * orders such records by their start date.
 */
using System;
using System.Collections;

namespace Betriebskalender.EinsatzPlanung
{
	public class AbwesenheitObj
    {
		public DatabaseLibrary.ZephirDate  AbwesenheitBis;
		public DatabaseLibrary.ZephirDate  AbwesenheitVon;
		public AbwesenheitsTyp AbwesenheitArt;
		public System.DateTime AbwZeitBis;
		public System.DateTime AbwZeitVon;
		public int FremdPersonalID;
		public int PersonalID;
	}

	/// <summary>
	/// Summary description for ComparyClass.
	/// </summary>
	public class ComparyClass : IComparer
	{
		int IComparer.Compare( Object x, Object y )  
		{
			return( Vergleich( x, y ) );
		}

		/// <summary>
		/// Orders ascending by AbwesenheitVon using its == and &gt; operators; arguments that are
		/// not AbwesenheitObj fail the cast with InvalidCastException.
		/// </summary>
		private int Vergleich(object x, object y)
		{
			AbwesenheitObj altObj = (AbwesenheitObj) x;
			AbwesenheitObj neuObj = (AbwesenheitObj) y;

			if (altObj.AbwesenheitVon == neuObj.AbwesenheitVon)
			{
				return 0;
			}

			if (altObj.AbwesenheitVon > neuObj.AbwesenheitVon)
			{
				return 1;
			}

			return -1;
		}
	}
}
