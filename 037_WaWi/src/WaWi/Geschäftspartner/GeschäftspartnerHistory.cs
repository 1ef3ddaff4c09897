/*
 * Specializes the change-history base class for business partners. It hands the base the partner,
 * a label, a grammatical gender and a table, plus the partner-ID and history-ID columns of the
 * partner-history mapping table.
 */
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Änderungsverfolgung;
using WindowsControlLibrary.Base.Helper;
using Fenvito.Dal.Schema;

namespace WaWi.Geschäftspartner
{
    public class GeschäftspartnerHistory : History
    {
        /// <summary>
        /// Builds a new parameter object on every read and names the Kunden table as the entity's
        /// table.
        /// </summary>
        static EntityParams EntityParams
        {
            get
            {
                return new EntityParams()
                {
                    EntityBezeichnung = "Geschäftspartner",
                    Tabelle = Tables.Kunden,
                    EntityGeschlecht = Geschlecht.MaskulinumNeutrum
                };
            }
        }
        public GeschäftspartnerHistory(Geschäftspartner geschäftspartner) : base(geschäftspartner, EntityParams,
            Fenvito.Dal.Schema.Tables.Geschaeftspartnerhistoriezuordnung.GeschaeftspartnerID,
            Fenvito.Dal.Schema.Tables.Geschaeftspartnerhistoriezuordnung.HistoryID)
        { }

        /// <summary>
        /// Chains to the main constructor with null, so the base receives no partner instance.
        /// </summary>
        public GeschäftspartnerHistory() : this(null)
        {
        }
    }
}
