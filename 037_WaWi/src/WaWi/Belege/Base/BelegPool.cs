/*
 * Holds documents (IBeleg) keyed by their ID in one dictionary. A key may map to null, which
 * serves as a placeholder for an ID that is known before its document is added. The ID-list
 * constructor creates such placeholders, and Add fills either a placeholder or a new key but
 * refuses a key that already holds a document. The internal members pass the dictionary's own
 * operations straight through, and GBWrapper builds on them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.Base
{
    public class BelegPool
    {
        #region Attribute
        /// <summary>
        /// Maps each document ID to its document; a null value marks an ID that is known but not
        /// yet filled.
        /// </summary>
        private Dictionary<int, IBeleg> dictPool;

        #endregion Attribute

        #region Constructors
        public BelegPool()
        {
            dictPool = new Dictionary<int, IBeleg>();
        }
        public BelegPool(BelegPool Basis)
        {
            if (Basis == null)
            {
                dictPool = new Dictionary<int, IBeleg>();
                return;
            }

            Dictionary<int, IBeleg> countBasis = Basis.dictPool;
            // Copies the entries into a new dictionary, so later adds or removes on either pool do
            // not affect the other, while the IBeleg objects themselves stay shared.
            dictPool = new Dictionary<int, IBeleg>(countBasis);
        }
        public BelegPool(ReadOnlyCollection<int> BelegIDCollection)
            : this()
        {
            if (BelegIDCollection == null)
            {
                return;
            }

            foreach (int belegID in BelegIDCollection)
            {
                // Dictionary.Add throws ArgumentException if the collection contains the same ID
                // twice.
                dictPool.Add(belegID, null);
            }
        }
        #endregion Constructors

        #region Methods
        public bool ContainsBelegID(int BelegID)
        {
            return dictPool.ContainsKey(BelegID);
        }

        public bool Add(IBeleg Beleg)
        {
            if (Beleg == null)
            {
                return false;
            }

            IBeleg reBeleg;
            // A placeholder (null value) is overwritten; only a non-null entry under the same ID
            // makes Add return false.
            if (dictPool.TryGetValue(Beleg.ID, out reBeleg))
            {
                if (reBeleg != null)
                {
                    //Beleg ist schon da
                    return false;
                }
            }

            dictPool[Beleg.ID] = Beleg;
            return true;
        }

        public bool Remove(IBeleg Beleg)
        {
            if (Beleg == null)
            {
                return false;
            }

            // Removes by ID alone, so an entry is removed even when it holds a different object
            // with the same ID.
            if (dictPool.ContainsKey(Beleg.ID))
            {
                dictPool.Remove(Beleg.ID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Live view of the keys, placeholder IDs included, that changes as the pool changes.
        /// </summary>
        public Dictionary<int, IBeleg>.KeyCollection Keys
        {
            get { return dictPool.Keys; }
        }

        internal void Clear()
        {
            dictPool.Clear();
        }

        internal int Count
        {
            get { return dictPool.Count; }
        }

        internal bool TryGetValue(int Key, out IBeleg Value)
        {
            return dictPool.TryGetValue(Key, out Value);
        }

        internal bool Remove(int Key)
        {
            return dictPool.Remove(Key);
        }

        /// <summary>
        /// Contains null for every ID that is still a placeholder.
        /// </summary>
        internal Dictionary<int, IBeleg>.ValueCollection Values
        {
            get { return dictPool.Values; }
        }
        #endregion Methods
    }
}
