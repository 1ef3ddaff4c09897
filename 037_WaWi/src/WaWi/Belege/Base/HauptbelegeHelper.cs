/*
 * Keeps the set of Hauptbeleg IDs belonging to one Beleg and turns them into Beleg objects on
 * request. It does this through that Beleg's BelegController, which loads each Beleg only when the
 * indexer or Belege is read. Count, ContainsKey and BelegIDs work on the IDs alone, and Dispose
 * only empties the ID list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Misc;

namespace WaWi.Belege.Base
{
	public class HauptbelegeHelper : System.IDisposable
	{
		readonly IBeleg beleg;
		readonly ZSortedList<int> hauptbelege;

		public HauptbelegeHelper(IBeleg Beleg)
		{
			this.beleg = Beleg;
			this.hauptbelege = new ZSortedList<int>();
		}

		/// <summary>
		/// Copies the given IDs one by one through Add; a null collection leaves the list empty.
		/// </summary>
		public HauptbelegeHelper(ReadOnlyCollection<int> BelegIDCollection, IBeleg Beleg) : this(Beleg)
		{
			if (BelegIDCollection != null)
			{
				foreach (int num in BelegIDCollection)
				{
					this.Add(num);
				}
			}
		}

		public BelegController Belegcontroller
		{
			get
			{
				return this.beleg.Belegcontroller;
			}
		}

		public IList<int> BelegIDs
		{
			get
			{
				return new ReadOnlyCollection<int>(this.hauptbelege.Keys);
			}
		}
        
        /// <summary>
        /// Returns null for an ID not in the list instead of asking the controller to load it.
        /// </summary>
        public IBeleg this[int ID]
        {
            get
            {
                if (!this.ContainsKey(ID))
                {
                    return null;
                }
                return this.Belegcontroller.Lade_Beleg(ID);
            }
        }

        /// <summary>
        /// Builds a new list on each read, calling Lade_Beleg once per stored ID in enumeration
        /// order.
        /// </summary>
        public List<IBeleg> Belege
		{
			get
			{
				List<IBeleg> list = new List<IBeleg>();
				var list_enum = this.hauptbelege.GetEnumerator();
				while (list_enum.MoveNext())
				{
					var num = list_enum.Current;
					list.Add(Belegcontroller.Lade_Beleg(num));
				}
				return list;
			}
		}

		public int Count
		{
			get
			{
				return this.hauptbelege.Count;
			}
		}

		public void Add(int ID)
		{
			this.hauptbelege.Add(ID);
		}

		public void AddRange(IList<int> IDs)
		{
			this.hauptbelege.AddRange(IDs);
		}

		public void Clear()
		{
			this.hauptbelege.Clear();
		}
        
        public bool ContainsKey(int ID)
        {
            return hauptbelege.ContainsKey(ID);
        }
        
        public void Dispose()
		{
			this.hauptbelege.Clear();
		}

		public IEnumerator<int> GetEnumerator()
		{
			return this.hauptbelege.GetEnumerator();
		}

		public void Remove(int ID)
		{
			this.hauptbelege.Remove(ID);
		}

	}//-----end of class HauptbelegeHelper
}
