/*
 * Keeps FertigungsDaten objects for one work step in an ArrayList in insertion order, and offers
 * counting, adding, removal, enumeration and bounds-checked read access by index.
 */
using System;
using System.Collections;
using PPS.Planung.Technologien.Kalkulation;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>
	/// Zusammenfassung für FertigungsCollectionProAG.
	/// </summary>
	public class FertigungsCollectionProAG
	{
		#region Member
		private ArrayList alFertigungsDatenCollectionProAG;
		#endregion //Member

		#region Konstruktor
		public FertigungsCollectionProAG()
		{
			alFertigungsDatenCollectionProAG = new ArrayList();
		}
		#endregion //Konstruktor

		#region Methoden

		#region Count
		public int Count
		{
			get{
				return alFertigungsDatenCollectionProAG.Count;
			}
		}
		#endregion

		#region Add
		/// <summary>
		/// No duplicate or null check: the same object can be added twice and must then be removed
		/// twice.
		/// </summary>
		public void Add(FertigungsDaten fd)
		{
			alFertigungsDatenCollectionProAG.Add(fd);
		}
		#endregion //Add

		#region Remove
		/// <summary>
		/// Membership follows the object's equality as used by ArrayList; only the first match is
		/// removed, and an absent entry raises an ApplicationException with a translated message.
		/// </summary>
		public void Remove(FertigungsDaten fd)
		{
			if (alFertigungsDatenCollectionProAG != null && alFertigungsDatenCollectionProAG.Contains(fd))
			{
				alFertigungsDatenCollectionProAG.Remove(fd);
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Diese Fertigungseinheit ist nicht in dem Arbeitsgang enthalten."));
			}
		}
		#endregion //Remove

		#region GetEnumerator
		public IEnumerator GetEnumerator()
		{
			return this.alFertigungsDatenCollectionProAG.GetEnumerator();
		}
		#endregion

		#region Indexer
		public FertigungsDaten this[int index]
		{
			get{
				// Valid indices run from 0 to Count-1, so index 3 on a three-entry list, or any
				// index on an empty one, raises IndexOutOfRangeException.
				if(index < 0 || index > this.Count-1)
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));

				return (FertigungsDaten)this.alFertigungsDatenCollectionProAG[index];
			}
		}
		#endregion //Indexer	
		#endregion //Methoden
	}
}
