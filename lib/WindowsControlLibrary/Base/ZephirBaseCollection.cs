using System;
using System.Collections;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Grundlage der typisierten Listen (…Collection): die abgeleitete Klasse legt ihre Elemente
	/// in BaseList ab und bietet selbst die typisierten Add, Remove und Indexer an.
	/// </summary>
	[Serializable]
	public abstract class ZephirBaseCollection : ICollection
	{
		private readonly ArrayList baseList = new ArrayList();

		protected ZephirBaseCollection()
		{
		}

		/// <summary>Die Liste beginnt mit den Elementen von "werte" (z.B. IDs, die erst beim Lesen geladen werden).</summary>
		protected ZephirBaseCollection(ICollection werte)
		{
			if (werte != null)
				baseList.AddRange(werte);
		}

		/// <summary>
		/// Die Elemente der Liste.
		/// </summary>
		protected ArrayList BaseList
		{
			get { return baseList; }
		}

		/// <summary>
		/// Die Zahl der Elemente.
		/// </summary>
		public int Count
		{
			get { return baseList.Count; }
		}

		public virtual IEnumerator GetEnumerator()
		{
			return baseList.GetEnumerator();
		}

		public virtual void CopyTo(Array array, int index)
		{
			baseList.CopyTo(array, index);
		}

		bool ICollection.IsSynchronized
		{
			get { return baseList.IsSynchronized; }
		}

		object ICollection.SyncRoot
		{
			get { return baseList.SyncRoot; }
		}
	}
}
