/*
 * Static forwarders that write change, deletion and addition entries into an Inventur's History,
 * tagged with the entity name and the Inventur ID. A null Inventur logs nothing.
 */
namespace WaWi.Artikel.Inventur
{
    public class InventurHistoryHelper
    {
        /// <summary>
        /// Private, so the class cannot be instantiated from outside.
        /// </summary>
        private InventurHistoryHelper()
        {
        }

        public static void ItemGeändert(Inventur Inventur, object Obj)
        {
            if (Inventur != null)
                Inventur.History.LogItemGeändert("Inventur", Inventur.ID.ToString());
        }

        public static void ItemGelöscht(Inventur Inventur, object Obj)
        {
            if (Inventur != null)
                Inventur.History.LogItemGelöscht("Inventur", Inventur.ID.ToString());
        }

        public static void ItemHinzugefügt(Inventur Inventur, object Obj)
        {
            if (Inventur != null)
                Inventur.History.LogItemHinzugefügt("Inventur", Inventur.ID.ToString());
        }
    }
}
