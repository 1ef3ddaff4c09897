/*
 * Wraps an ArrayList of MaterialDaten for one work step, keeping insertion order, with a count,
 * adding, checked removal, enumeration and read-only indexed access.
 */
using System;
using System.Collections;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
	/// <summary>
	/// Collectionklasse die sich nur mit der Verwaltung von Materialdaten beschäftigt.
	/// </summary>
	public class MaterialCollectionProAG
	{
		#region Member
		private ArrayList alMaterialDatenCollectionProAG;
		#endregion //Member

		#region Konstruktor
		public MaterialCollectionProAG()
		{
			alMaterialDatenCollectionProAG = new ArrayList();
		}
		#endregion //Konstruktor

		#region Methoden

		#region Count
		public int Count
		{
			get{
				return alMaterialDatenCollectionProAG.Count;
			}
		}
		#endregion

		#region Add
		/// <summary>
		/// Appends without checks, so duplicates and null entries are kept as given.
		/// </summary>
		public void Add(MaterialDaten md)
		{
			alMaterialDatenCollectionProAG.Add(md);
		}
		#endregion //Add

		#region Remove
		/// <summary>
		/// Removes the first entry equal to md; asking to remove an entry that is not in the list
		/// raises an ApplicationException instead of being ignored.
		/// </summary>
		public void Remove(MaterialDaten md)
		{
			if (alMaterialDatenCollectionProAG != null && alMaterialDatenCollectionProAG.Contains(md))
			{
				alMaterialDatenCollectionProAG.Remove(md);
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Dieses Material ist nicht in dem Arbeitsgang enthalten."));
			}
		}
		#endregion //Remove

		#region GetEnumerator
		/// <summary>
		/// The enumerator yields plain objects that foreach casts; changing the list while
		/// enumerating makes the ArrayList enumerator throw.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return alMaterialDatenCollectionProAG.GetEnumerator();
		}
		#endregion

		#region Indexer
		public MaterialDaten this[int index]
		{
			get{
				// An empty list rejects every index, including 0.
				if(index < 0 || index > this.Count-1)
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));

				return (MaterialDaten)this.alMaterialDatenCollectionProAG[index];
			}
		}
		#endregion //Indexer	
		#endregion //Methoden
	}
}
