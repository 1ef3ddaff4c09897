/*
 * Maps the table "technologiehistory" with five columns: HISTORYID as the primary key with autoInc
 * set, then TECHNOLOGIEID, USERID, AMESSAGE and TIMESTAMP. All are given as upper-case strings
 * that differ from the mixed-case field names.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class TechnologiehistoryTable : Table
    {
        public readonly TableColumn HistoryID;
        public readonly TableColumn TechnologieID;
        public readonly TableColumn UserID;
        public readonly TableColumn aMessage;
        public readonly TableColumn Timestamp;

        public TechnologiehistoryTable(string alias) : base("technologiehistory", alias)
        {
            this.HistoryID = new TableColumn(this, "HISTORYID");
            this.primaryKey = this.HistoryID;
            this.autoInc = true;
            this.TechnologieID = new TableColumn(this, "TECHNOLOGIEID");
            this.UserID = new TableColumn(this, "USERID");
            this.aMessage = new TableColumn(this, "AMESSAGE");
            this.Timestamp = new TableColumn(this, "TIMESTAMP");
        }
    }
}
