/*
 * Connects the generic History change log to an Inventur, linking entries through the InventurID
 * and HistoryID columns of inventurhistoryzuordnung.
 */
using DatabaseLibrary.Base;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Base.Helper;
using Fenvito.Dal.Schema;

namespace WaWi.Artikel.Inventur
{
    public class InventurHistory : History
    {
        public InventurHistory(Inventur Stklst)
            : base(Stklst, EntityParams, Tables.Inventurhistoryzuordnung.InventurID, Tables.Inventurhistoryzuordnung.HistoryID)
        {
        }

        /// <summary>
        /// Built anew on every read. It names the entity Inventur on the Inventur table, with
        /// feminine grammatical gender.
        /// </summary>
        private static EntityParams EntityParams
        {
            get
            {
                return new EntityParams()
                {
                    EntityBezeichnung = "Inventur",
                    Tabelle = Tables.Inventur,
                    EntityGeschlecht=Geschlecht.Weiblich
                };
            }
        }
    }
}
