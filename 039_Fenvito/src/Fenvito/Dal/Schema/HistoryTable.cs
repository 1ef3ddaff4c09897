/*
 * Maps the history table with six columns, marking HistoryID as primary key and setting autoInc.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class HistoryTable : Table {

	public readonly TableColumn HistoryID;
	public readonly TableColumn UserID;
	public readonly TableColumn dateZeit;
	public readonly TableColumn eStatus;
	public readonly TableColumn aFeld;
	public readonly TableColumn aWert;

        public HistoryTable(string alias)
	    : base("history", alias)
        {
	    // HistoryID is the same column name that GeschaeftspartnerhistoriezuordnungTable uses.
	    HistoryID = new TableColumn(this, "HistoryID");
	    primaryKey = HistoryID;
	    autoInc = true;
	    UserID = new TableColumn(this, "UserID");
	    dateZeit = new TableColumn(this, "dateZeit");
	    eStatus = new TableColumn(this, "eStatus");
	    aFeld = new TableColumn(this, "aFeld");
	    aWert = new TableColumn(this, "aWert");
	}
    }
}
