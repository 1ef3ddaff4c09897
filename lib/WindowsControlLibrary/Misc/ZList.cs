using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Liste ohne doppelte Einträge, wo sie mit TryAdd gefüllt wird (z.B. die IDs, die eine
	/// Abfrage mit "IN (…)" einschränken).
	/// </summary>
	[Serializable]
	public class ZList<T> : List<T>
	{
		public ZList()
		{
		}

		public ZList(IEnumerable<T> werte) : base(werte)
		{
		}

		/// <summary>
		/// Fügt "wert" an, wenn er noch nicht in der Liste steht; true, wenn er angefügt wurde.
		/// </summary>
		public bool TryAdd(T wert)
		{
			if (Contains(wert))
				return false;
			Add(wert);
			return true;
		}

		/// <summary>
		/// Fügt die Werte an, die noch nicht in der Liste stehen.
		/// </summary>
		public void TryAddRange(IEnumerable<T> werte)
		{
			if (werte == null)
				return;
			foreach (T wert in werte)
				TryAdd(wert);
		}
	}

	/// <summary>
	/// Sortierte Menge: Add nimmt einen Wert einmal auf (ein zweites Add desselben Werts ändert
	/// nichts), Keys und foreach liefern die Werte aufsteigend.
	/// </summary>
	[Serializable]
	public class ZSortedList<T> : SortedList<T, T>, IEnumerable<T>
	{
		public ZSortedList()
		{
		}

		public ZSortedList(IEnumerable<T> werte)
		{
			AddRange(werte);
		}

		/// <summary>
		/// Nimmt "wert" auf, wenn er noch nicht enthalten ist; true, wenn er aufgenommen wurde.
		/// </summary>
		public new bool Add(T wert)
		{
			if (ContainsKey(wert))
				return false;
			base.Add(wert, wert);
			return true;
		}

		public void AddRange(IEnumerable<T> werte)
		{
			if (werte == null)
				return;
			foreach (T wert in werte)
				Add(wert);
		}

		public ReadOnlyCollection<T> AsReadOnly()
		{
			return new ReadOnlyCollection<T>(new List<T>(Keys));
		}

		public new IEnumerator<T> GetEnumerator()
		{
			return Keys.GetEnumerator();
		}
	}
}
