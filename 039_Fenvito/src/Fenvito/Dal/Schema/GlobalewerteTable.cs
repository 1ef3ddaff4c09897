/*
 * Maps the globalewerte table: the constructor builds seventeen TableColumn fields bound to this
 * instance, marks WerteID as primary key and sets autoInc.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GlobalewerteTable : Table {

	public readonly TableColumn WerteID;
	public readonly TableColumn OptionenID;
	public readonly TableColumn OptionswertIconID;
	public readonly TableColumn FolgeOptionenID;
	public readonly TableColumn aWert;
	public readonly TableColumn aBeschreibung;
	public readonly TableColumn aKuerzel;
	public readonly TableColumn aNummer;
	public readonly TableColumn fpEK;
	public readonly TableColumn fpPL1;
	public readonly TableColumn fpPL2;
	public readonly TableColumn fpPL3;
	public readonly TableColumn fpPL4;
	public readonly TableColumn fpPL5;
	public readonly TableColumn fpPL6;
	public readonly TableColumn AufschlagInProzent;
	public readonly TableColumn bStandard;

        /// <summary>
        /// Only the alias varies per instance; the table name globalewerte is fixed.
        /// </summary>
        public GlobalewerteTable(string alias)
	    : base("globalewerte", alias)
        {
	    WerteID = new TableColumn(this, "WerteID");
	    // primaryKey takes the WerteID reference, so this line must follow the column's
	    // construction.
	    primaryKey = WerteID;
	    autoInc = true;
	    // OptionenID and FolgeOptionenID use the same column names as in GlobaleoptionenTable,
	    // where OptionenID is the primary key.
	    OptionenID = new TableColumn(this, "OptionenID");
	    OptionswertIconID = new TableColumn(this, "OptionswertIconID");
	    FolgeOptionenID = new TableColumn(this, "FolgeOptionenID");
	    aWert = new TableColumn(this, "aWert");
	    aBeschreibung = new TableColumn(this, "aBeschreibung");
	    aKuerzel = new TableColumn(this, "aKuerzel");
	    aNummer = new TableColumn(this, "aNummer");
	    fpEK = new TableColumn(this, "fpEK");
	    // The six price columns fpPL1 to fpPL6 are separate numbered fields, so adding a seventh
	    // needs both a new field and a new line here.
	    fpPL1 = new TableColumn(this, "fpPL1");
	    fpPL2 = new TableColumn(this, "fpPL2");
	    fpPL3 = new TableColumn(this, "fpPL3");
	    fpPL4 = new TableColumn(this, "fpPL4");
	    fpPL5 = new TableColumn(this, "fpPL5");
	    fpPL6 = new TableColumn(this, "fpPL6");
	    AufschlagInProzent = new TableColumn(this, "AufschlagInProzent");
	    bStandard = new TableColumn(this, "bStandard");
	}
    }
}
