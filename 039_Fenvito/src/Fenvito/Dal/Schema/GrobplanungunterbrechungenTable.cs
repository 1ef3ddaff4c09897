/*
 * Maps the grobplanungunterbrechungen table with four upper-case columns, UnterbrID as primary key
 * with autoInc set.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GrobplanungunterbrechungenTable : Table {

	public readonly TableColumn UnterbrID;
	public readonly TableColumn PosID;
	public readonly TableColumn dateStart;
	public readonly TableColumn dateEnde;

        public GrobplanungunterbrechungenTable(string alias)
	    : base("grobplanungunterbrechungen", alias)
        {
	    UnterbrID = new TableColumn(this, "UNTERBRID");
	    primaryKey = UnterbrID;
	    autoInc = true;
	    // POSID is the same column name as the key of GrobplanungpositionenTable.
	    PosID = new TableColumn(this, "POSID");
	    dateStart = new TableColumn(this, "DATESTART");
	    dateEnde = new TableColumn(this, "DATEENDE");
	}
    }
}
