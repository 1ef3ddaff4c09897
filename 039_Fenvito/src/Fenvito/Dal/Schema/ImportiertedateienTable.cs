/*
 * Maps the importiertedateien table with two columns: ImportierteDateienID, marked as primary key
 * with autoInc set, and aDateiname.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class ImportiertedateienTable : Table {

	public readonly TableColumn ImportierteDateienID;
	public readonly TableColumn aDateiname;

        public ImportiertedateienTable(string alias)
	    : base("importiertedateien", alias)
        {
	    ImportierteDateienID = new TableColumn(this, "ImportierteDateienID");
	    primaryKey = ImportierteDateienID;
	    autoInc = true;
	    aDateiname = new TableColumn(this, "aDateiname");
	}
    }
}
