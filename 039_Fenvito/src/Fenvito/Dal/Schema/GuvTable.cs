/*
 * Maps the guv table with two columns, aBezeichnung and fpBetrag; no primaryKey or autoInc is
 * assigned in the constructor.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GuvTable : Table {

	public readonly TableColumn aBezeichnung;
	public readonly TableColumn fpBetrag;

        public GuvTable(string alias)
	    : base("guv", alias)
        {
	    aBezeichnung = new TableColumn(this, "aBezeichnung");
	    fpBetrag = new TableColumn(this, "fpBetrag");
	}
    }
}
