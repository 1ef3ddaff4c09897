/*
 * Offers a dictionary-like surface (Keys, Values, ContainsKey, TryGetValue, Add, Remove, Clear,
 * Count) over a private BelegPool, with each member forwarding directly to the pool.
 */
using System.Collections.Generic;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.Base
{
    /// <summary>
    /// zur Übergangszeit BelegPool GenericBag gegen Dictionary mit BelegID als Key und Ursprünlichem Lock-Object als Value
    /// zu TauschenRückwärtkompartible Adapter
    /// </summary>
    public class GBWrapper
    {
        #region Attribute
        private BelegPool belegPool;
        #endregion Attribute

        #region Methods
        public GBWrapper()
        {
            belegPool = new BelegPool();
        }

        public Dictionary<int, IBeleg>.KeyCollection Keys
        {
            get { return belegPool.Keys; }
        }

        /// <summary>
        /// BelegPool.Add stores the entry under Value.ID and returns false for a null Value or for
        /// an ID that already holds a non-null document.
        /// </summary>
        public bool Add(int Key, IBeleg Value)
        {
            return belegPool.Add(Value);
        }

        public bool ContainsKey(int Key)
        {
            return belegPool.ContainsBelegID(Key);
        }

        public void Clear()
        {
            belegPool.Clear();
        }

        public int Count
        {
            get { return belegPool.Count; }
        }

        public bool Remove(int Key)
        {
            // Returns false when the key is absent.
            return belegPool.Remove(Key);
        }

        public bool TryGetValue(int Key, out IBeleg Value)
        {
            // Can return true with a null Value when the ID is only a placeholder in the pool.
            return belegPool.TryGetValue(Key, out Value);
        }

        public Dictionary<int, IBeleg>.ValueCollection Values
        {
            get { return belegPool.Values; }
        }
        #endregion Methods
    }
}
