/*
 * Wraps an ArrayList of KalkulationK objects with typed add, index access and checked removal.
 * GetEnumerator lets foreach run over it. Entries keep insertion order, and AddWeitereCollection
 * appends another collection's entries after the existing ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WindowsControlLibrary;
using PPS.Planung.Technologien.Kalkulation2.FachlicheKomponente;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Technologien.Kalkulation2.Collections
{
    public class KalkMengStaffelCollection
    {
        private ArrayList alKalkMengStaffelCollection = null;

        public KalkMengStaffelCollection()
        {
            alKalkMengStaffelCollection = new ArrayList();
        }

        public int Count
        {
            get
            {
                return (alKalkMengStaffelCollection.Count);
            }
        }

        public void Add(KalkulationK kalk)
        {
            alKalkMengStaffelCollection.Add(kalk);
        }

        public void AddWeitereCollection(KalkMengStaffelCollection kalkMengStaffelCollection)
        {
            foreach (KalkulationK k in kalkMengStaffelCollection)
            {
                this.Add(k);
            }
        }

        public void Remove(KalkulationK kalk)
        {
            // Add accepts duplicates, so Remove takes out only the first equal entry, and it
            // throws when the object is absent instead of ignoring it.
            if (alKalkMengStaffelCollection != null && alKalkMengStaffelCollection.Contains(kalk))
            {
                alKalkMengStaffelCollection.Remove(kalk);
            }
            else
            {
                throw new ApplicationException(Sprachtools.Translate("Dieses Kalkulationsobjekt ist nicht in der Collection enthalten."));
            }
        }

        /// <summary>
        /// Non-generic enumerator; foreach loops cast each element to their declared loop type,
        /// here KalkulationK.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return (alKalkMengStaffelCollection.GetEnumerator());
        }

        public KalkulationK this[int index]
        {
            get
            {
                // Valid indices run from 0 to Count-1, so with 3 entries both -1 and 3 throw, and
                // an empty collection rejects every index.
                if (index < 0 || index > this.Count - 1)
                {
                    throw new IndexOutOfRangeException(Sprachtools.Translate("Der Index lag außerhalb des gültigen Bereichs"));
                }

                return ((KalkulationK)alKalkMengStaffelCollection[index]);
            }
        }
    }
}
