/*
 * Keeps the LohnPoolDaten entries of one work step in an ArrayList, with typed add, index access
 * and checked removal. GetEnumerator lets foreach run over the entries. Insertion order is kept
 * and duplicates are accepted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
    public class LohnPoolCollectionProAG 
    {
        /// <summary>
        /// Created in the constructor, so the null test in Remove does not fail for a constructed
        /// object.
        /// </summary>
        ArrayList alLohnPoolDatenCollectionProAG = null;

        public LohnPoolCollectionProAG()
        {
            alLohnPoolDatenCollectionProAG = new ArrayList();
        }

        public int Count
        {
            get
            {
                return (alLohnPoolDatenCollectionProAG.Count);
            }
        }

        public void Add(LohnPoolDaten lpd)
        {
            alLohnPoolDatenCollectionProAG.Add(lpd);
        }

        public void Remove(LohnPoolDaten lpd)
        {
            // Removes the first equal entry; an entry that is not in the list throws instead of
            // being ignored.
            if (alLohnPoolDatenCollectionProAG != null && alLohnPoolDatenCollectionProAG.Contains(lpd))
            {
                alLohnPoolDatenCollectionProAG.Remove(lpd);
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Diess Lohnpoolobjekt ist nicht in dem Arbeitsgang enthalten."));
            }
        }

        public IEnumerator GetEnumerator()
        {
            return (alLohnPoolDatenCollectionProAG.GetEnumerator());
        }

        public LohnPoolDaten this[int index]
        {
            get
            {
                // The index must lie in 0 to Count-1, so an empty pool rejects every index.
                if (index < 0 || index > this.Count - 1)
                {
                    throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
                }

                return ((LohnPoolDaten)alLohnPoolDatenCollectionProAG[index]);
            }
        }
    }
}
