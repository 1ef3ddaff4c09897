/*
 * Maps the geschaeftspartnerhistoriezuordnung table with the two columns HistoryID and
 * GeschaeftspartnerID. The constructor assigns neither primaryKey nor autoInc, so both keep the
 * base class's values.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GeschaeftspartnerhistoriezuordnungTable : Table {

	public readonly TableColumn HistoryID;
	public readonly TableColumn GeschaeftspartnerID;

        public GeschaeftspartnerhistoriezuordnungTable(string alias)
	    : base("geschaeftspartnerhistoriezuordnung", alias)
        {
	    HistoryID = new TableColumn(this, "HistoryID");
	    GeschaeftspartnerID = new TableColumn(this, "GeschaeftspartnerID");
	}
    }
}
