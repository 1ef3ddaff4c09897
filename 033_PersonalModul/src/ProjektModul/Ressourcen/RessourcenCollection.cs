using System;
using Fenvito.Base;

namespace ProjektModul.Ressourcen
{
	/// <summary>
	/// Summary description for RessourcenCollection.
	/// </summary>
	public class RessourcenCollection : FenvitoBaseCollection
	{
		internal RessourcenCollection():base()
		{}

		/// <summary>
		/// Fügt die Ressource am Ende der Liste hinzu.
		/// </summary>
		public void Add(Ressource ressource)
		{
            BaseList.Add(ressource);
		}

		public void Remove(Ressource ressource)
		{
			BaseList.Remove(ressource);
		}

		/// <summary>
		/// Liste löschen
		/// </summary>
		public void Clear()
		{
			BaseList.Clear();
		}

		public bool Contains(Ressource ressource)
		{
			return BaseList.Contains(ressource);
		}

		public int IndexOf(Ressource ressource)
		{
			return BaseList.IndexOf(ressource);
		}

		// Adapter to user customized indexer methode as described in
		// List<T> class methode: this[Int32]
		public Ressource this[int index]
		{
			// The cast throws if a different type was placed into BaseList by some other path.
			get { return (Ressource) BaseList[index]; }
			set { BaseList[index] = value; }
		}

	}
}
