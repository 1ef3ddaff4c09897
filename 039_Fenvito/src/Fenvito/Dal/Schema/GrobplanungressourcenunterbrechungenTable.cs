/*
 * Maps the grobplanungressourcenunterbrechungen table with four columns, GrplreunID as primary key
 * with autoInc set. Its GRPLREID column uses the same name as the key column of
 * GrobplanungressourcenTable.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GrobplanungressourcenunterbrechungenTable : Table {

	public readonly TableColumn GrplreunID;
	public readonly TableColumn GrplreID;
	public readonly TableColumn dateVon;
	public readonly TableColumn dateBis;

        public GrobplanungressourcenunterbrechungenTable(string alias)
	    : base("grobplanungressourcenunterbrechungen", alias)
        {
	    GrplreunID = new TableColumn(this, "GRPLREUNID");
	    primaryKey = GrplreunID;
	    autoInc = true;
	    GrplreID = new TableColumn(this, "GRPLREID");
	    dateVon = new TableColumn(this, "DATEVON");
	    dateBis = new TableColumn(this, "DATEBIS");
	}
    }
}
