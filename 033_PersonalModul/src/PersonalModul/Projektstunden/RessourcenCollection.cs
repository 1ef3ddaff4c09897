using System;

namespace PersonalModul.Projektstunden
{
	/// <summary>
	/// Typed wrapper over the base collection's BaseList holding Ressource objects; the indexer
	/// casts on read, and the internal constructor limits creation to this assembly.
	/// </summary>
	public class RessourcenCollection : WindowsControlLibrary.Base.ZephirBaseCollection
	{
		internal RessourcenCollection() {}

		public Ressource this[int Index]
		{
			get
			{
				return (Ressource)BaseList[Index];
			}
			set
			{
				BaseList[Index] = value;
			}
		}

		public void Add(Ressource An)
		{
			BaseList.Add(An);
		}

		public void Clear()
		{
			BaseList.Clear();
		}

		public bool Contains(Ressource An)
		{
			return BaseList.Contains(An);
		}

		public int IndexOf(Ressource An)
		{
			return BaseList.IndexOf(An);
		}

		public void Remove(Ressource An)
		{
			BaseList.Remove(An);
		}
	}
}
