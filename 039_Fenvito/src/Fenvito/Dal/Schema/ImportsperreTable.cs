/*
 * Maps the importsperre table with three columns, each bound to this instance: ImportSperreID as
 * primary key with autoInc set, plus aDateiPfad and MandConnID.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class ImportsperreTable : Table {

	public readonly TableColumn ImportSperreID;
	public readonly TableColumn aDateiPfad;
	public readonly TableColumn MandConnID;

        public ImportsperreTable(string alias)
	    : base("importsperre", alias)
        {
	    ImportSperreID = new TableColumn(this, "ImportSperreID");
	    primaryKey = ImportSperreID;
	    autoInc = true;
	    aDateiPfad = new TableColumn(this, "aDateiPfad");
	    MandConnID = new TableColumn(this, "MandConnID");
	}
    }
}
