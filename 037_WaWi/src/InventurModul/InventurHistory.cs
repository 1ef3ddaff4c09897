/*
 * Writes history entries for inventories through a helper and a history subclass. The helper's
 * static methods log an added, deleted or changed inventory under the entity name "Inventur" and
 * the inventory's ID, and do nothing when the inventory is null. InventurHistory binds the base
 * History to an inventory record, its entity description and the assignment table that links
 * inventory IDs to history IDs.
 */
using WindowsControlLibrary.Base.Helper;
using Fenvito.Dal;
using Fenvito.Dal.Schema;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Base;
using DatabaseLibrary.Dal;
using DatabaseLibrary.Base;
using Geschlecht = WindowsControlLibrary.Base.Helper.Geschlecht;
namespace InventurModul
{
    /// <summary>
    /// Bei diesem Helper geht es darum, die einzelnen EventHandling-Methoden auf andere Aufrufe 
    /// zu mappen, damit Inventur nicht von der History-Klasse abhängig ist.
    /// </summary>
    public class InventurHistoryHelper
    {
        /// <summary>
        /// The private constructor keeps the helper from being instantiated, so it is used only
        /// through its static methods.
        /// </summary>
        private InventurHistoryHelper() { }

        public static void ItemHinzugefügt(Inventur inventur, object obj)
        {
            if (inventur != null)
            {
                inventur.History.LogItemHinzugefügt("Inventur", inventur.ID.ToString());
            }
        }

        public static void ItemGelöscht(Inventur inventur, object obj)
        {
            if (inventur != null)
            {
                inventur.History.LogItemGelöscht("Inventur", inventur.ID.ToString());
            }
        }

        public static void ItemGeändert(Inventur inventur, object obj)
        {
            if (inventur != null)
            {
                inventur.History.LogItemGeändert("Inventur", inventur.ID.ToString());
            }
        }
    }

    public class InventurHistory : History
    {
        private static EntityParams EntityParams
        {
            get
            {
                // Each read builds a new EntityParams instance, so callers never share or change
                // one object.
                return new EntityParams()
                {
                    EntityBezeichnung = "Inventur",
                    Tabelle = Fenvito.Dal.Schema.Tables.Inventur,
                    EntityGeschlecht = Geschlecht.Weiblich
                };
            }
        }
        
        /// <summary>
        /// The two assignment-table columns tell the base class which inventory ID and which
        /// history ID to pair when entries are stored.
        /// </summary>
        public InventurHistory(Inventur stklst)
            : base
            (
            (IDatensatz)stklst,
            EntityParams,
            Tables.Inventurhistoryzuordnung.InventurID,
            Tables.Inventurhistoryzuordnung.HistoryID
            )
        {
        }
    }
}
