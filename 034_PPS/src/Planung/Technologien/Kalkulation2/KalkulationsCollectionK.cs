/*
 * Keeps KalkulationK objects in an ArrayList in insertion order and offers counting, adding,
 * removal, enumeration and bounds-checked indexing. Type safety comes only from the KalkulationK
 * parameters and the cast in the indexer.
 */
using System;
using System.Collections;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2
{

	/// <summary>
	/// Dieses Collectionobjekt verwaltet die Kalkulationsobjekte, die später vom
	/// Schnittstellenformular empfangen und im Dialog eingesetzt werden.
	/// </summary>
	public class KalkulationsCollectionK
	{
		#region Member
		private ArrayList alKalkulationsCollectionK;
		#endregion //Member

		#region Konstruktor
		public KalkulationsCollectionK()
		{
			alKalkulationsCollectionK = new ArrayList();
		}
		#endregion //Konstruktor

		#region Methoden

		#region Count
		public int Count
		{
			get{
				return alKalkulationsCollectionK.Count;
			}
		}
		#endregion

		#region Add
		/// <summary>
		/// No duplicate check: the same calculation can be added twice and must then be removed
		/// twice.
		/// </summary>
		public void Add(KalkulationK kalkulation)
		{
			alKalkulationsCollectionK.Add(kalkulation);
		}
		#endregion //Add

		#region Remove
		/// <summary>
		/// Membership is decided by the equality that ArrayList.Contains uses; only the first match
		/// is removed, and an absent object raises ApplicationException with a translated message.
		/// </summary>
		public void Remove(KalkulationK kalkulation)
		{
			if (alKalkulationsCollectionK != null && alKalkulationsCollectionK.Contains(kalkulation))
			{
				alKalkulationsCollectionK.Remove(kalkulation);
			}
			else
			{
				throw new ApplicationException(Sprachtools.Translate("Dieses Material ist nicht in dem Arbeitsgang enthalten."));
			}
		}
		#endregion //Remove

		#region GetEnumerator
		public IEnumerator GetEnumerator()
		{
			return alKalkulationsCollectionK.GetEnumerator();
		}
		#endregion

		#region Indexer
		public KalkulationK this[int index]
		{
			get{
				// Indices run from 0 to Count-1; an empty collection rejects every index,
				// including 0, with IndexOutOfRangeException.
				if(index < 0 || index > this.Count-1)
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));

				return (KalkulationK)this.alKalkulationsCollectionK[index];
			}
		}
		#endregion //Indexer	
		#endregion //Methoden
	}
}
