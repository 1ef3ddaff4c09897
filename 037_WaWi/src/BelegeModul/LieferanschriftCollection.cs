using System;

using WindowsControlLibrary.Base;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;
using FiBuModul;


namespace WaWi.Belege.Allgemein
{
    /// <summary>
    /// Contains a collection of Lieferanschrift objects.
    /// </summary>
    public class LieferanschriftCollection : ZephirBaseCollection
    {
        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal LieferanschriftCollection() { }


        /// <summary>
        /// Adds a delivery address to the collection. 
        /// </summary>
        /// <param name="an">Delivery address.</param>
        public void Add(Lieferanschrift an)
        {
            // Holds only Lieferanschrift objects, so the indexer's cast always succeeds when the
            // list is filled through these methods.
            this.BaseList.Add(an);
        }

        /// <summary>
        /// Removes a delivery address from the collection. 
        /// </summary>
        /// <param name="an">Delivery address.</param>
        public void Remove(Lieferanschrift an)
        {
            // If the address is absent, the list is left unchanged.
            this.BaseList.Remove(an);
        }

        /// <summary>
        /// Removes all delivery addresses from the collection. 
        /// </summary>
        public void Clear()
        {
            this.BaseList.Clear();
        }

        /// <summary>
        /// Prüft, ob die Collection die angegebene Lieferanschrift enthält.
        /// </summary>
        /// <param name="an">Die zu prüfende Lieferanschrift.</param>
        /// <returns></returns>
        public bool Contains(Lieferanschrift an)
        {
            return this.BaseList.Contains(an);
        }

        /// <summary>
        /// Ermittelt den Index der angegebenen Lieferanschrift innerhalb des Containers.
        /// </summary>
        /// <param name="an">Die zu prüfende Lieferanschrift.</param>
        /// <returns></returns>
        public int IndexOf(Lieferanschrift an)
        {
            // Returns -1 when the address is absent.
            return this.BaseList.IndexOf(an);

        }

        /// <summary>
        /// Returns a delivery address at a particular index
        /// </summary>
        public Lieferanschrift this[int index]
        {
            get
            {
                // The index must lie between 0 and Count - 1, or the underlying list throws.
                return (Lieferanschrift)this.BaseList[index];
            }
            set
            {
                this.BaseList[index] = value;
            }
        }
    }
}
