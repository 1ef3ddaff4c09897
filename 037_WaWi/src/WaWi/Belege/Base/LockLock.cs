using WaWi.Belege.Interfaces;
using System.Windows.Forms;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Collections.ObjectModel;

namespace WaWi.Belege.Base
{
    /// <summary>
    /// Methoden, welche ein Enwicklungsbeguemlichkeits-Wort sind
    /// </summary>
    internal class LockLock
    {
        BelegBase beleg;
        /// <summary>
        /// Initialisiere eine Klasse, welche ein Enwicklungsbeguemlichkeits-Wort ist
        /// </summary>
        /// <param name="Beleg">Der Beleg</param>
        public LockLock(IBeleg Beleg)
        {
            // An IBeleg that is not a BelegBase leaves beleg null, so the constructor never throws
            // for other implementations.
            beleg = Beleg as BelegBase;
        }
        /// <summary>
        /// Shared by all instances; being read-only, no caller can fill it.
        /// </summary>
        static ReadOnlyCollection<int> leer = new ReadOnlyCollection<int>(new int[0]);
        /// <summary>
        /// Gibt die IDs der gesperrten Hauptbelege zurück.
        /// </summary>
        public ReadOnlyCollection<int> GetGesperrteHauptBelegeIDs_List()
        {
            // A null beleg yields the shared empty list instead of null, so callers can enumerate
            // without a check.
            if (beleg == null) return leer;
            return beleg.GesperrteHauptBelegeIDs_List;
        }
    }
}
