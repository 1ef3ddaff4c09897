/*
 * Maps the intrastatgeschaftsart table with three columns, with IntraGeschArtID as the primary key
 * and autoInc set.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class IntrastatgeschaftsartTable : Table {

	public readonly TableColumn IntraGeschArtID;
	public readonly TableColumn GeschArtNr;
	public readonly TableColumn aGeschArtBeschreibung;

        /// <summary>
        /// The base receives the literal table name intrastatgeschaftsart, not anything derived
        /// from the class name.
        /// </summary>
        public IntrastatgeschaftsartTable(string alias)
	    : base("intrastatgeschaftsart", alias)
        {
	    IntraGeschArtID = new TableColumn(this, "IntraGeschArtID");
	    primaryKey = IntraGeschArtID;
	    autoInc = true;
	    GeschArtNr = new TableColumn(this, "GeschArtNr");
	    aGeschArtBeschreibung = new TableColumn(this, "aGeschArtBeschreibung");
	}
    }
}
