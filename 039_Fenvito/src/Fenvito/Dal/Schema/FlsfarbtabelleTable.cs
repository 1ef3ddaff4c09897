using DatabaseLibrary.Dal;
using System.Data.Common;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// This class represents a Table in the data base.
    /// </summary>
    public sealed class FlsfarbtabelleTable : Table
    {
        /// <summary>
        /// References the column named <strong><em>fertigungsauftragid</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Fertigungsauftragid;
        /// <summary>
        /// References the column named <strong><em>farbwert</em></strong> in the Table.
        /// </summary>
        public readonly TableColumn Farbwert;

        /// <summary>
        /// Maps flsfarbtabelle. The key is fertigungsauftragid, which is not marked autoInc, so the
        /// caller must supply it.
        /// </summary>
        public FlsfarbtabelleTable(string alias) : base(@"flsfarbtabelle", alias)
        {
            // The column string is lower case while the field is capitalised.
            Fertigungsauftragid = new TableColumn(this, @"fertigungsauftragid");
            primaryKey = Fertigungsauftragid;
            Farbwert = new TableColumn(this, @"farbwert");
        }
    }
}
