/*
 * Maps the grobplanungabhaengigepositionen table with the two upper-case columns POSID and
 * TECHPOSID. primaryKey is assigned twice, first PosID and then TechposID, and autoInc is not set.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GrobplanungabhaengigepositionenTable : Table {

	public readonly TableColumn PosID;
	public readonly TableColumn TechposID;

        public GrobplanungabhaengigepositionenTable(string alias)
	    : base("grobplanungabhaengigepositionen", alias)
        {
	    PosID = new TableColumn(this, "POSID");
	    primaryKey = PosID;
	    TechposID = new TableColumn(this, "TECHPOSID");
	    primaryKey = TechposID;
	}
    }
}
