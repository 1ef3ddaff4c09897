/*
 * Describes the arbeitsganghistory table under the caller's alias, with HISTORYID created first as
 * primaryKey and autoInc set to true, followed by four more TableColumn fields.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ArbeitsganghistoryTable : Table
    {
        public ArbeitsganghistoryTable(string alias) : base("arbeitsganghistory", alias)
        {
            // Column strings here are all upper case while the fields use mixed case, for example
            // HistoryID for HISTORYID.
            HistoryID = new TableColumn(this, "HISTORYID");
            this.primaryKey = this.HistoryID;
            this.autoInc = true;
            ArbeitsgangID = new TableColumn(this, "ARBEITSGANGID");
            UserID = new TableColumn(this, "USERID");
            aMessage = new TableColumn(this, "AMESSAGE");
            Timestamp = new TableColumn(this, "TIMESTAMP");
        }
        public readonly TableColumn HistoryID;
        public readonly TableColumn ArbeitsgangID;
        public readonly TableColumn UserID;
        public readonly TableColumn aMessage;
        public readonly TableColumn Timestamp;
    }
}
