/*
 * Maps the grobplanungpositionen table: the constructor builds nine columns bound to this
 * instance, marks PosID as primary key and sets autoInc.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GrobplanungpositionenTable : Table {

	public readonly TableColumn PosID;
	public readonly TableColumn Posnr;
	public readonly TableColumn GrplID;
	public readonly TableColumn dateStart;
	public readonly TableColumn dateEnde;
	public readonly TableColumn dateRzende;
	public readonly TableColumn dateDzstart;
	public readonly TableColumn TechposID;
	public readonly TableColumn TechPosKomponentenID;

        public GrobplanungpositionenTable(string alias)
	    : base("grobplanungpositionen", alias)
        {
	    PosID = new TableColumn(this, "POSID");
	    primaryKey = PosID;
	    autoInc = true;
	    Posnr = new TableColumn(this, "POSNR");
	    // GRPLID repeats the key column name of GrobplanungTable.
	    GrplID = new TableColumn(this, "GRPLID");
	    dateStart = new TableColumn(this, "DATESTART");
	    dateEnde = new TableColumn(this, "DATEENDE");
	    dateRzende = new TableColumn(this, "DATERZENDE");
	    dateDzstart = new TableColumn(this, "DATEDZSTART");
	    TechposID = new TableColumn(this, "TECHPOSID");
	    // Unlike the upper-case names before it, this column name is passed in mixed case as
	    // techPosKomponentenID.
	    TechPosKomponentenID = new TableColumn(this, "techPosKomponentenID");
	}
    }
}
