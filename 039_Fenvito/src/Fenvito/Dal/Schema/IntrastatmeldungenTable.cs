/*
 * Maps the intrastatmeldungen table: the constructor builds seven columns bound to this instance,
 * marks IntraMeldungsID as primary key and sets autoInc.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class IntrastatmeldungenTable : Table {

	public readonly TableColumn IntraMeldungsID;
	public readonly TableColumn Datum;
	public readonly TableColumn aBemerkungen;
	public readonly TableColumn bAbgeschlossen;
	public readonly TableColumn dateMeldungVon;
	public readonly TableColumn dateMeldungBis;
	public readonly TableColumn VersionHash;

        public IntrastatmeldungenTable(string alias)
	    : base("intrastatmeldungen", alias)
        {
	    IntraMeldungsID = new TableColumn(this, "IntraMeldungsID");
	    primaryKey = IntraMeldungsID;
	    autoInc = true;
	    Datum = new TableColumn(this, "Datum");
	    aBemerkungen = new TableColumn(this, "aBemerkungen");
	    bAbgeschlossen = new TableColumn(this, "bAbgeschlossen");
	    dateMeldungVon = new TableColumn(this, "dateMeldungVon");
	    dateMeldungBis = new TableColumn(this, "dateMeldungBis");
	    // VersionHash uses the same column name as in GeschaeftsjahrTable, GlobaleoptionenTable
	    // and GuvpositionenTable.
	    VersionHash = new TableColumn(this, "VersionHash");
	}
    }
}
