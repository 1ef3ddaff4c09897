/*
 * Holds TableJoin objects without duplicates and finds one by position or by its table's alias.
 * Add, and so the array constructor, skips joins already in the list, but the index setter
 * replaces an entry without that check.
 */
using System;
using System.Collections.Generic;
using Fenvito.Base;
using WindowsControlLibrary.Globalization;

namespace Fenvito.Berichtsgenerator
{
	/// <summary>
	/// die Klasse flegt die Tableliste
	/// </summary>
	public class TableJoinCollection : FenvitoBaseCollection
	{		
		public TableJoinCollection(TableJoin[] array)
		{
			foreach( TableJoin a in array)
			{
				this.Add(a);
			}
		}
		#region Methoden
		public void Add(TableJoin an)
		{
			if(base.BaseList.IndexOf(an)==-1)
				base.BaseList.Add(an);
		}
		
		public void Remove(TableJoin an)	{base.BaseList.Remove(an);}
		public void Clear()  {base.BaseList.Clear();}
		public bool Contains(TableJoin an)			{return base.BaseList.Contains(an);}
		public int IndexOf(TableJoin an)				{return base.BaseList.IndexOf(an);}
		#endregion
		#region Indezierer
		public TableJoin this[int index]
		{
			get{return (TableJoin) base.BaseList[index];}
			set{base.BaseList[index] = value;}
		}
	
		/// <summary>
		/// Returns the first join whose alias matches and throws ArgumentOutOfRangeException when
		/// none does.
		/// </summary>
		public TableJoin this[string alias]
		{
			get
			{
				foreach(TableJoin an in this.BaseList)
				{
					if( an.Tabelle.Table.Alias == alias)
					{
						return an;
					}
				}
				throw new ArgumentOutOfRangeException(Sprachtools.Translate("alias"));

			}
		}
		#endregion
	}
}
