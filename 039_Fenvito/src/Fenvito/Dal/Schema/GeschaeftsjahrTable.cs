/*
 * Maps the geschaeftsjahr table for Table: the constructor builds ten TableColumn fields bound to
 * this instance, marks JahrID as primary key and sets autoInc.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GeschaeftsjahrTable : Table {

	public readonly TableColumn JahrID;
	public readonly TableColumn dateBeginn;
	public readonly TableColumn dateEnde;
	public readonly TableColumn bRumpfJahr;
	public readonly TableColumn eJahresabschluss;
	public readonly TableColumn dateAbschluss;
	public readonly TableColumn AbschlussBearbeiterID;
	public readonly TableColumn LtzBuchungID;
	public readonly TableColumn eJahrTyp;
	public readonly TableColumn VersionHash;

        /// <summary>
        /// The table name is fixed; only the alias passed in differs between instances.
        /// </summary>
        public GeschaeftsjahrTable(string alias)
	    : base("geschaeftsjahr", alias)
        {
	    JahrID = new TableColumn(this, "JahrID");
	    // primaryKey is assigned after JahrID is constructed, because it takes that field's
	    // reference; assigning it earlier would store null.
	    primaryKey = JahrID;
	    // autoInc is a flag on the table, not on a column, so it is set once here next to the key.
	    autoInc = true;
	    dateBeginn = new TableColumn(this, "dateBeginn");
	    dateEnde = new TableColumn(this, "dateEnde");
	    bRumpfJahr = new TableColumn(this, "bRumpfJahr");
	    eJahresabschluss = new TableColumn(this, "eJahresabschluss");
	    dateAbschluss = new TableColumn(this, "dateAbschluss");
	    AbschlussBearbeiterID = new TableColumn(this, "AbschlussBearbeiterID");
	    LtzBuchungID = new TableColumn(this, "LtzBuchungID");
	    eJahrTyp = new TableColumn(this, "eJahrTyp");
	    VersionHash = new TableColumn(this, "VersionHash");
	}
    }
}
