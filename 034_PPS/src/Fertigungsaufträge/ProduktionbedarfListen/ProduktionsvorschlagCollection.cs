/*
 * Holds the production proposals in order of addition and gives each newly added one a running
 * InterneID. A proposal the list already contains is not added again, while Remove and the indexer
 * throw on an unknown proposal or an out-of-range index.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;


namespace PPS.Fertigungsaufträge.ProduktionbedarfListen
{
	/// <summary>
	/// Summary description for Produktionsvorschläge.
	/// </summary>
	public class ProduktionsvorschlagCollection
	{
		#region Properties
		private System.Collections.ArrayList liste;
	
		public int Count
		{
			get {return liste.Count;}
		}

		private System.Collections.ArrayList VorschlagsListe
		{
			get {return liste;}
		}
		#endregion

		/// <summary>
		/// Add increments before assigning, so the first proposal gets InterneID 2, the second 3.
		/// </summary>
		private int interneVorschlagID = 1;

		#region access methods
		public ProduktionsvorschlagCollection()
		{
			liste = new System.Collections.ArrayList();
		}

		public IEnumerator GetEnumerator()
		{
			return liste.GetEnumerator();
		}

		public void Add(Produktionsvorschlag pv)
		{
			if(liste != null && !liste.Contains(pv))
			{
				// Only newly added proposals get an ID; adding an already contained proposal
				// leaves its InterneID unchanged.
				interneVorschlagID++;
				pv.InterneID = interneVorschlagID;
				liste.Add(pv);
			}
		}

		public void Remove(Produktionsvorschlag pv)
		{
			if(liste != null && liste.Contains(pv))
				liste.Remove(pv);
			else
				throw new ApplicationException(Sprachtools.Translate("Die Zuordnungsliste enthält diesen Produktionsvorschlag nicht!"));
		}

		public Produktionsvorschlag this[int index]
		{
			get
			{
				// The valid range is 0 to Count - 1; on an empty list Count - 1 is -1, so every
				// index throws.
				if(index < 0 || index > Count - 1)
					throw new System.IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				return (Produktionsvorschlag)liste[index];
			}
		}
		#endregion
	}
}
