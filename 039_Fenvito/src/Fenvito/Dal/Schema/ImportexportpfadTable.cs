/*
 * Maps the importexportpfad table with four columns, with ImportExportPfadID as the primary key
 * and autoInc set.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class ImportexportpfadTable : Table {

	public readonly TableColumn ImportExportPfadID;
	public readonly TableColumn ePfadTyp;
	public readonly TableColumn aPfad;
	public readonly TableColumn aBezeichnung;

        public ImportexportpfadTable(string alias)
	    : base("importexportpfad", alias)
        {
	    ImportExportPfadID = new TableColumn(this, "ImportExportPfadID");
	    // primaryKey is assigned right after its column is constructed, since it takes that
	    // field's reference and would otherwise be null.
	    primaryKey = ImportExportPfadID;
	    autoInc = true;
	    ePfadTyp = new TableColumn(this, "ePfadTyp");
	    aPfad = new TableColumn(this, "aPfad");
	    aBezeichnung = new TableColumn(this, "aBezeichnung");
	}
    }
}
