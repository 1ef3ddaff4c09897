/*
 * Records the change history of a document through the shared History base, giving it a "Beleg"
 * descriptor on the Einkaufbeleg table and the BelegID and HistoryID columns of
 * Beleghistoryzuordnung.
 */
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Base;
using Fenvito.Dal;

namespace BelegeModul
{
    public class BelegHistory : History
    {
        /// <summary>
        /// Static so the constructor can pass it to the base call; each read builds a new
        /// descriptor.
        /// </summary>
        private static EntityParams EntityParams
        {
            get
            {
                return (new EntityParams()
                {
                    EntityBezeichnung = "Beleg",
                    Tabelle = Fenvito.Dal.Schema.Tables.Einkaufbeleg,
                    EntityGeschlecht = Geschlecht.Männlich
                });
            }
        }

        public BelegHistory(IBeleg beleg)
            : base(beleg, EntityParams, Fenvito.Dal.Schema.Tables.Beleghistoryzuordnung.BelegID,
                   Fenvito.Dal.Schema.Tables.Beleghistoryzuordnung.HistoryID)
        {
        }
    }
}
