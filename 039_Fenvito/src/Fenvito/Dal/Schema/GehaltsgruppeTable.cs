/*
 * Maps the gehaltsgruppe table: the constructor passes the fixed table name and the caller's alias
 * to Table, builds two columns and marks GehaltsgruppeID as primary key without setting autoInc.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GehaltsgruppeTable : Table {

	public readonly TableColumn GehaltsgruppeID;
	public readonly TableColumn aGehaltsgruppe;

        public GehaltsgruppeTable(string alias)
	    : base("gehaltsgruppe", alias)
        {
	    GehaltsgruppeID = new TableColumn(this, "GehaltsgruppeID");
	    primaryKey = GehaltsgruppeID;
	    aGehaltsgruppe = new TableColumn(this, "aGehaltsgruppe");
	}
    }
}
