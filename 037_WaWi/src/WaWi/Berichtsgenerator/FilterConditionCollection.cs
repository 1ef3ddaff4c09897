/*
 * Typed list of filter conditions over the base collection's list. Add, and so the array
 * constructor, skips a condition that IndexOf already finds in the list, while the indexer setter
 * stores without that check.
 */
using System;
using System.Collections.Generic;

using WindowsControlLibrary.Base;

namespace WaWi.Berichtsgenerator
{
	public class FilterConditionCollection : ZephirBaseCollection
	{
		public FilterConditionCollection(FilterCondition[] Array)
		{
			foreach (FilterCondition o in Array)
				Add(o);
		}

		public FilterCondition this[int Index]
		{
			get { return (FilterCondition)BaseList[Index]; }
			set { BaseList[Index] = value; }
		}

		public void Add(FilterCondition AN)
		{
			if (BaseList.IndexOf(AN) == -1)
				BaseList.Add(AN);
		}

		public void Clear()
		{
			BaseList.Clear();
		}

		public bool Contains(FilterCondition AN)
		{
			return BaseList.Contains(AN);
		}

		public int IndexOf(FilterCondition AN)
		{
			return BaseList.IndexOf(AN);
		}

		public void Remove(FilterCondition AN)
		{
			BaseList.Remove(AN);
		}
	}
}
