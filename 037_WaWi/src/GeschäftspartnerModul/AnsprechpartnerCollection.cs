/*
 * Holds a business partner's contact persons lazily: the list starts with integer IDs and each
 * entry is replaced by a loaded Ansprechpartner the first time the indexer reads it. Enumeration
 * and CopyTo load every entry first, so callers only ever see loaded objects.
 */
using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using WindowsControlLibrary;

namespace GeschäftspartnerModul
{
	/// <summary>
	/// Zusammenfassung für AnsprechpartnerCollection.
	/// </summary>
	public class AnsprechpartnerCollection : WindowsControlLibrary.Base.ZephirBaseCollection
	{
		private Geschäftspartner gp;

		public AnsprechpartnerCollection(Geschäftspartner gp, IList ids)
			: base(ids)
		{
			this.gp = gp;
		}

		public Ansprechpartner this[int index]
		{
			get 
			{
				// An index at or past the end, or a missing list, yields null instead of an
				// exception.
				if (BaseList != null && BaseList.Count > index) 
				{
					if (BaseList[index] is int) 
					{
						// Replaces the ID with the loaded object in place, so later reads reuse
						// it.
						BaseList[index] = new Ansprechpartner(gp, (int)BaseList[index]);
					}
					return (Ansprechpartner)BaseList[index];
				}

				return null;
			}
			set 
			{
				BaseList[index] = value;
			}
		}

		public override void CopyTo(Array array, int index) 
		{
			LoadAll();
			base.CopyTo (array, index);
		}

		public override IEnumerator GetEnumerator()
		{
			LoadAll();
			return BaseList.GetEnumerator ();
		}

		/// <summary>
		/// Reads each entry through the indexer solely for its loading side effect.
		/// </summary>
		private void LoadAll() 
		{
			for (int i = 0; i < BaseList.Count; i++) 
			{
				Ansprechpartner ap = this[i]; // Lädt das Element komplett
			}
		}

		public int Add(Ansprechpartner value) 
		{
			return BaseList.Add(value);
		}

		public void Remove(Ansprechpartner value) 
		{
			BaseList.Remove(value);
		}
	}
}
