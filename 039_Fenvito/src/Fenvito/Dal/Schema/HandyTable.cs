/*
 * Maps the handy table with two columns. aVorwahl is created before HandyID, primaryKey is
 * assigned only once HandyID exists, and autoInc is not set.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class HandyTable : Table {

	public readonly TableColumn aVorwahl;
	public readonly TableColumn HandyID;

        public HandyTable(string alias)
	    : base("handy", alias)
        {
	    aVorwahl = new TableColumn(this, "aVorwahl");
	    HandyID = new TableColumn(this, "HandyID");
	    primaryKey = HandyID;
	}
    }
}
