/*
 * Maps the grobplanung table with seven columns, with GrplID as the primary key and autoInc set.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GrobplanungTable : Table {

	public readonly TableColumn GrplID;
	public readonly TableColumn AuftragID;
	public readonly TableColumn dateErstelltan;
	public readonly TableColumn dateVon;
	public readonly TableColumn dateBis;
	public readonly TableColumn eTyp;
	public readonly TableColumn dateGeandertan;

        public GrobplanungTable(string alias)
	    : base("grobplanung", alias)
        {
	    // Column names here are passed in upper case, such as GRPLID, while the fields use mixed
	    // case. The string is what names the column.
	    GrplID = new TableColumn(this, "GRPLID");
	    primaryKey = GrplID;
	    autoInc = true;
	    AuftragID = new TableColumn(this, "AUFTRAGID");
	    dateErstelltan = new TableColumn(this, "DATEERSTELLTAN");
	    dateVon = new TableColumn(this, "DATEVON");
	    dateBis = new TableColumn(this, "DATEBIS");
	    eTyp = new TableColumn(this, "ETYP");
	    dateGeandertan = new TableColumn(this, "DATEGEANDERTAN");
	}
    }
}
