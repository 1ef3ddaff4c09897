using System;
using System.Collections;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;
namespace PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente
{
	/// <summary>
	/// Technologiegroessen ist eine ArrayList, in der Instanzen der Klasse AG_mit_Technologiedaten gespeichert werden.
	/// </summary>
	public class Technologiegrößen
	{
		/// <summary>
		/// Created at declaration, so it is never null and the null check in Remove is always true.
		/// </summary>
		private ArrayList alAG_mit_Technologiedaten = new ArrayList();
		public Technologiegrößen()
		{}
		/// <summary>
		/// Holt die Anzahl der in der ArrayList enthaltenen AG's ab (AG_mit_Technologiedaten)
		/// </summary>
		public int Count
		{
			get {return this.alAG_mit_Technologiedaten.Count;}
		}

		/// <summary>
		/// Fügt das AG Objekt (AG_mit_Technologiedaten) zur ArrayList hinzu.
		/// </summary>
		/// <param name="agTD">Technologiedaten des AG</param>
		public void Add(FachlicheKomponente.AG_mit_Technologiedaten agTD)
		{
			// No check for duplicates or null; the same operation can be added more than once.
			this.alAG_mit_Technologiedaten.Add(agTD);
		}

		/// <summary>
		/// Überprüft ob die das AG Objekt (AG_mit_Technologiedaten) schon in der Collection enthalten ist. Wird das Objekt gefunden, dann wird es aus der Collection gelöscht, anderenfalls wird die Exception geworfen.
		/// </summary>
		/// <param name="agTD">Technologiedaten des AG</param>
		public void Remove(FachlicheKomponente.AG_mit_Technologiedaten agTD)
		{
			// Removal is by reference equality unless AG_mit_Technologiedaten overrides Equals,
			// and only the first occurrence is removed.
			if (this.alAG_mit_Technologiedaten != null && this.alAG_mit_Technologiedaten.Contains(agTD))
			{
				this.alAG_mit_Technologiedaten.Remove(agTD);
			}
			else
				throw new ApplicationException(Sprachtools.Translate("Dieses Kalkulationsobjekt ist nicht in der Collection enthalten."));
		}

		/// <summary>
		/// Liefert einen IEnumerator, der als GetEnumerator der Arraylist aufgerufen wird.
		/// IEnumerator wird von der Klasse benötigt, damit diese foreach-fähig wird.
		/// </summary>
		/// <returns>IEnumerator</returns>
		public IEnumerator GetEnumerator()
		{
			return this.alAG_mit_Technologiedaten.GetEnumerator();
		}

		/// <summary>
		/// Der Indexer ermöglicht das Ansprechen der einzelnen Objekte in der ArrayList über einen Index.
		/// </summary>
		public AG_mit_Technologiedaten this[int index]
		{
			get
			{
				// Any index outside 0..Count-1 throws, including every index on an empty
				// collection.
				if (index < 0 || index > (this.Count - 1))
				{
					throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
				}
			
				return ((AG_mit_Technologiedaten)this.alAG_mit_Technologiedaten[index]);					 			
			}
		}
	}
}
