using System;
using WindowsControlLibrary.Globalization;
using System.Collections;

namespace PPS.Planung.Technologien.Kalkulation2.Dialogsteuerung
{
	/// <summary>
	/// Diese Collection enthält Schrittweiten, die der Staffelrechnung dienen.
	/// </summary>
	public class Schrittweitencollection
	{
		/// <summary>
		/// Holds Staffelmenge objects in the order they were filled, which is ascending quantity.
		/// </summary>
		private ArrayList alSchrittweitencollection;
		//Konstruktor
		public Schrittweitencollection()
		{
			alSchrittweitencollection = new ArrayList();
		}

		public int Count
		{
			get
			{
				return alSchrittweitencollection.Count;
			}
		}

		// Methode Add
		// Diese Methode fügt der Collection ein Element vom Typ Staffelmenge hinzu.
		public void Add(Staffelmenge sm)
		{
			alSchrittweitencollection.Add(sm);
		}

		// Methode Remove
		// Diese Methode entfernt aus der Collection ein Element vom Typ Staffelmenge
		public void Remove(Staffelmenge sm)
		{
			if (alSchrittweitencollection != null && alSchrittweitencollection.Contains(sm))
			{
				alSchrittweitencollection.Remove(sm);
			}
			else
			{
				// Removing an element that is not in the list is treated as an error rather than
				// silently ignored.
				throw new ApplicationException(Sprachtools.Translate("Diese Staffelmenge ist nicht in der Collection enthalten."));
			}
		} // end Remove

		// Methode GetEnumerator
		// Diese Methode gibt die aktuelle Collection als Enumeration zurück (Referenz liegt in System.Collections namespace).
		public IEnumerator GetEnumerator()
		{
			return alSchrittweitencollection.GetEnumerator();
		}

		public Staffelmenge this[int index]
		{
			get
			{
				//Gültigen Index zurückliefern.
				if (index < 0 || index > Count - 1)
				{
					// Any index outside 0..Count-1 throws. An empty collection rejects every
					// index.
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
				else
				{
					return (Staffelmenge)(alSchrittweitencollection[index]);
				}
			}
		}

		// Methode CollectionFüllen
		// Diese Methode füllt die aktuell vorhandene Collection.
		public void CollectionFüllen(decimal minMenge, decimal schrittweite, decimal maxMenge)
		{
			//Collection löschen
			alSchrittweitencollection.Clear();

			decimal counter = 0m;
			int variante = 0;

			//Ist Min und Max gleich, dann wird eine Staffelmengenliste mit nur Elem. angelegt.
			if (minMenge == maxMenge)
			{
				Staffelmenge sm = new Staffelmenge();
				sm.Menge = minMenge;
				sm.Schritt = 1;
				Add(sm);
			}
			else
			{
				//Abbruchbedingung
				while (minMenge < maxMenge && schrittweite > 0m)
				{

					//variante 0
					if (variante == 0)
					{
					}
					else
					{ // variante 1
						minMenge += schrittweite * variante;
						if (minMenge > maxMenge)
						{
							break;
						}
					}
					variante = 1;

					counter += 1;
                          
					//einfügen
					Staffelmenge sm = new Staffelmenge();
					sm.Menge = minMenge;
					sm.Schritt = counter;

					Add(sm);
				}
			}
		}
	}
}
