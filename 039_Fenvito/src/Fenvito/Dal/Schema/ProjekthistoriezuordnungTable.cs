/*
 * Describes the projekthistoriezuordnung table with two columns, HistoryID and ProjektID; it sets
 * neither primaryKey nor autoInc.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ProjekthistoriezuordnungTable : Table
    {
        public readonly TableColumn HistoryID;
        public readonly TableColumn ProjektID;

        public ProjekthistoriezuordnungTable(string alias) : base("projekthistoriezuordnung", alias)
        {
            this.HistoryID = new TableColumn(this, "HistoryID");
            this.ProjektID = new TableColumn(this, "ProjektID");
        }
    }
}
