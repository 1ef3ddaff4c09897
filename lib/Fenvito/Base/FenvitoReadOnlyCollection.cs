using System;
using System.Collections;

namespace Fenvito.Base
{
	/// <summary>
	/// Grundlage der typisierten Listen, die ihre Aufrufer nur lesen (Count, Durchlaufen, CopyTo):
	/// die abgeleitete Klasse legt ihre Elemente in BaseList ab oder bietet selbst einen eigenen
	/// Enumerator an (sie führt dann IEnumerable noch einmal auf); Count und CopyTo folgen diesem.
	/// </summary>
	[Serializable]
	public abstract class FenvitoReadOnlyCollection : ICollection
	{
		private readonly ArrayList baseList = new ArrayList();

		/// <summary>
		/// Die Elemente der Liste; nur die abgeleitete Klasse ändert sie.
		/// </summary>
		protected ArrayList BaseList
		{
			get { return baseList; }
		}

		/// <summary>
		/// Die Zahl der Elemente, so wie die Liste sie aufzählt.
		/// </summary>
		public int Count
		{
			get
			{
				int anzahl = 0;
				IEnumerator e = ((IEnumerable)this).GetEnumerator();
				while (e.MoveNext())
					anzahl++;
				return anzahl;
			}
		}

		public virtual IEnumerator GetEnumerator()
		{
			return ArrayList.ReadOnly(baseList).GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			foreach (object element in (IEnumerable)this)
				array.SetValue(element, index++);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return baseList.SyncRoot; }
		}
	}
}
