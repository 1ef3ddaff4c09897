/*
 * Builds, for one document, a read-only list of the IDs of its locked main documents followed by
 * the document's own ID.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WaWi.Belege.Interfaces;

namespace WaWi.Belege.Base
{
    /// <summary>
    /// Kapselt einige Methoden, welche das Locken von Belegen oder BelegMengen betreifen
    /// </summary>
    public class LockHelper
    {
        private BelegBase beleg;

        #region constructors
        protected internal LockHelper(IBeleg Beleg)
        {
            // The as-cast leaves beleg null when the argument is null or not a BelegBase, and the
            // method below then returns the empty list.
            this.beleg = Beleg as BelegBase;
        }
        #endregion constructors

        #region Methoden
        protected internal ReadOnlyCollection<int> GetGesperrteHauptBelegeIDs_List()
        {
            if (beleg == null) return leer;
            // Copies the list, so appending the own ID does not change the document's list; the
            // own ID ends up last.
            List<int> result = new List<int>(beleg.GesperrteHauptBelegeIDs_List);
            result.Add(beleg.ID);
            return result.AsReadOnly();
        }

        /// <summary>
        /// One shared empty instance, returned whenever no BelegBase is present.
        /// </summary>
        private static readonly ReadOnlyCollection<int> leer = new ReadOnlyCollection<int>(new int[] { });
        #endregion Methoden
    }
}
