/*
 * Maps the grobplanungressourcen table with seven columns, with GrplreID as the primary key and
 * autoInc set.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GrobplanungressourcenTable : Table {

	public readonly TableColumn GrplreID;
	public readonly TableColumn bEzeichnung;
	public readonly TableColumn Nummer;
	public readonly TableColumn dateVon;
	public readonly TableColumn dateBis;
	public readonly TableColumn GrplposID;
	public readonly TableColumn RessourcenID;

        public GrobplanungressourcenTable(string alias)
	    : base("grobplanungressourcen", alias)
        {
	    GrplreID = new TableColumn(this, "GRPLREID");
	    primaryKey = GrplreID;
	    autoInc = true;
	    // The field is bEzeichnung, but the column name passed is BEZEICHNUNG; only the string
	    // reaches the column.
	    bEzeichnung = new TableColumn(this, "BEZEICHNUNG");
	    Nummer = new TableColumn(this, "NUMMER");
	    dateVon = new TableColumn(this, "DATEVON");
	    dateBis = new TableColumn(this, "DATEBIS");
	    GrplposID = new TableColumn(this, "GRPLPOSID");
	    // RessourcenID is the only column here passed in mixed case rather than upper case.
	    RessourcenID = new TableColumn(this, "RessourcenID");
	}
    }
}
