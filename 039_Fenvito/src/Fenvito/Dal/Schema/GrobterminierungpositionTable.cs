/*
 * Maps the grobterminierungposition table: the constructor builds eight columns bound to this
 * instance, marks GtPositionID as primary key and sets autoInc.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GrobterminierungpositionTable : Table {

	public readonly TableColumn GtPositionID;
	public readonly TableColumn DateStart;
	public readonly TableColumn DateEnde;
	public readonly TableColumn Fapid;
	public readonly TableColumn ArbeitsgangID;
	public readonly TableColumn AuftragID;
	public readonly TableColumn fpDauer;
	public readonly TableColumn fpDauerWE;

        public GrobterminierungpositionTable(string alias)
	    : base("grobterminierungposition", alias)
        {
	    // The field name starts in upper case but the column string is gtPositionID. The same
	    // holds for Fapid and AuftragID below, so copying field names into the strings would
	    // change these three columns.
	    GtPositionID = new TableColumn(this, "gtPositionID");
	    primaryKey = GtPositionID;
	    autoInc = true;
	    DateStart = new TableColumn(this, "DateStart");
	    DateEnde = new TableColumn(this, "DateEnde");
	    Fapid = new TableColumn(this, "fapid");
	    ArbeitsgangID = new TableColumn(this, "ArbeitsgangID");
	    AuftragID = new TableColumn(this, "auftragID");
	    fpDauer = new TableColumn(this, "fpDauer");
	    fpDauerWE = new TableColumn(this, "fpDauerWE");
	}
    }
}
