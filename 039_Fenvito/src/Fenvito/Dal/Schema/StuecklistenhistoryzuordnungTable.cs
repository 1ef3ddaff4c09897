/*
 * Maps the table "stuecklistenhistoryzuordnung" with two columns, HistoryID and StuecklisteID,
 * both created in the constructor against this instance; this constructor assigns neither
 * primaryKey nor autoInc.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class StuecklistenhistoryzuordnungTable : Table
    {
        public readonly TableColumn HistoryID;
        public readonly TableColumn StuecklisteID;

        public StuecklistenhistoryzuordnungTable(string alias) : base("stuecklistenhistoryzuordnung", alias)
        {
            this.HistoryID = new TableColumn(this, "HistoryID");
            this.StuecklisteID = new TableColumn(this, "StuecklisteID");
        }
    }
}
