/*
 * Maps the intrastatmasseinheit table with two columns: IntrastatMassEinheitID as primary key with
 * autoInc set, and aBez.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class IntrastatmasseinheitTable : Table {

	public readonly TableColumn IntrastatMassEinheitID;
	public readonly TableColumn aBez;

        public IntrastatmasseinheitTable(string alias)
	    : base("intrastatmasseinheit", alias)
        {
	    IntrastatMassEinheitID = new TableColumn(this, "IntrastatMassEinheitID");
	    primaryKey = IntrastatMassEinheitID;
	    autoInc = true;
	    aBez = new TableColumn(this, "aBez");
	}
    }
}
