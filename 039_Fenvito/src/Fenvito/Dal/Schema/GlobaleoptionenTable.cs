/*
 * Maps the globaleoptionen table: the constructor builds ten TableColumn fields bound to this
 * instance, marks OptionenID as primary key, sets autoInc, and passes each column's database name
 * as a string.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GlobaleoptionenTable : Table {

	public readonly TableColumn OptionenID;
	public readonly TableColumn aBez;
	public readonly TableColumn aBemerkung;
	public readonly TableColumn WarengruppeID;
	public readonly TableColumn HerstellerID;
	public readonly TableColumn FolgeOptionenID;
	public readonly TableColumn aNummer;
	public readonly TableColumn Position;
	public readonly TableColumn Stellen;
	public readonly TableColumn VersionHash;

        public GlobaleoptionenTable(string alias)
	    : base("globaleoptionen", alias)
        {
	    OptionenID = new TableColumn(this, "OptionenID");
	    primaryKey = OptionenID;
	    autoInc = true;
	    aBez = new TableColumn(this, "aBez");
	    aBemerkung = new TableColumn(this, "aBemerkung");
	    WarengruppeID = new TableColumn(this, "WarengruppeID");
	    HerstellerID = new TableColumn(this, "HerstellerID");
	    FolgeOptionenID = new TableColumn(this, "FolgeOptionenID");
	    aNummer = new TableColumn(this, "aNummer");
	    // The column name comes from the string, not the field, so Position and Stellen are
	    // registered as lowercase position and stellen. Renaming the field does not change the
	    // column.
	    Position = new TableColumn(this, "position");
	    Stellen = new TableColumn(this, "stellen");
	    VersionHash = new TableColumn(this, "VersionHash");
	}
    }
}
