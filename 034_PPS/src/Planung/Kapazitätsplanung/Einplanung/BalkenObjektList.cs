using PPS.Planung.Kapazitätsplanung.Einplanung.Controls.Zeichenobjekte;
using System.Collections.Generic;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
    /// <summary>
    /// A list of bar objects that disposes its items when it is cleared.
    /// </summary>
    public class BalkenObjektList : List<BalkenObjekt>
    {
        /// <summary>
        /// Remove all BalkenObjekt calling their Dispose method
        /// </summary>
        /// <seealso cref="BalkenObjekt.Dispose"/>
        public new void Clear()
        {
            foreach (var item in this)
                item.Dispose();
            base.Clear();
        }
    }
}
