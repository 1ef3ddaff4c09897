namespace BelegeModul {
	using System;
	using DatabaseLibrary;
	using WindowsControlLibrary.Base;
	using System.Collections;

	/// <summary>
	/// Enthält alle Belegpositionen eines Addressbelegs.
	/// </summary>
	public class PositionsCollection: ZephirBaseCollection {
		IBeleg beleg;
	    IList artikelPositionen;
		/// <summary>
		/// The article list is passed in by the caller and kept in step with the article lines of
		/// this collection.
		/// </summary>
		internal PositionsCollection(IBeleg beleg, IList artikelPositionen) {
			this.beleg = beleg;
		    this.artikelPositionen = artikelPositionen;
		}

		public new IPosition this[int index] {
			get {
				return (IPosition)base.BaseList[index];
			}
			set {
				base.BaseList[index] = value;
				// Stores the 1-based number of the slot, so index 0 gives 1.
				value.BelegPosition = index + 1;
			}
		}

		/// <summary>
		/// Fügt eine Position der Liste der Positionen hinzu.
		/// Die Belegposition wird entsprechend auf die nächste Belegposition gesetzt.
		/// </summary>
		/// <param name="obj">Hinzuzufügende Position</param>
		/// <returns>Position innerhalb der Positionsliste vom Beleg</returns>
		public int Add(IPosition obj) 
		{
		    if (obj is IArtikelPosition)
		    {
		        artikelPositionen.Add(obj);
		    }
            // Numbering is 1-based and taken before the add, so with two lines present the new one
            // gets 3.
            obj.BelegPosition = this.Count + 1;
			return base.BaseList.Add(obj);
		}

		public void Remove(IPosition obj) 
		{
		    if (obj is IArtikelPosition)
		    {
		        artikelPositionen.Remove(obj);
		    }
			base.BaseList.Remove(obj);
		}

		public void RemoveAt(int index) 
		{
		    // The line is looked up before removal, since the index no longer points to it
		    // afterwards.
		    artikelPositionen.Remove(this[index]);
			base.BaseList.RemoveAt(index);
		}
		
		/// <summary>
		/// Fügt eine Position an der gewünschten Stelle des Belegs ein und setzt
		/// ihre Belegposition entsprechend.
		/// </summary>
		/// <param name="index">Stelle im Beleg</param>
		/// <param name="obj">Neue Position</param>
		public void Insert(int index, IPosition obj) 
		{
			base.BaseList.Insert(index, obj);
			// The inserted line is numbered and the lines after it move up by one.
			obj.BelegPosition = index + 1;
			for (int i = index + 1; i < this.Count; i++)
				this[i].BelegPosition = i + 1;
            if (obj is IArtikelPosition)
            {
                // Article lines are appended to the article list, so that list follows insertion
                // order, not position.
                artikelPositionen.Add(obj);
            }
		}

        public void Clear()
        {
            // Both lists are emptied together to keep them in step.
            artikelPositionen.Clear();
            base.BaseList.Clear();
        }

		#region Helper-Methoden

		/// <summary>
		/// Gibt die Position im Beleg zu der angegebenen Position zurück.
		/// </summary>
		/// <param name="pos">Angegebene Position</param>
		public virtual int IndexOf(IPosition pos) 
		{
			return base.BaseList.IndexOf(pos);
		}

		#endregion
	}
}
