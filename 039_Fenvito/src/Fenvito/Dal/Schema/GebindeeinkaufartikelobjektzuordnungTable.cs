/*
 * Maps the table gebindeeinkaufartikelobjektzuordnung as a Table subclass whose constructor builds
 * one TableColumn per column, each bound to this instance, and names
 * GebindeEinkaufArtikelObjektZuordnungID as the primary key.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GebindeeinkaufartikelobjektzuordnungTable : Table {

	public readonly TableColumn GebindeEinkaufArtikelObjektZuordnungID;
	public readonly TableColumn EinkaufGebindeObjektID;
	public readonly TableColumn EinkaufArtikelObjektID;
	public readonly TableColumn fpMenge;

        public GebindeeinkaufartikelobjektzuordnungTable(string alias)
	    : base("gebindeeinkaufartikelobjektzuordnung", alias)
        {
	    GebindeEinkaufArtikelObjektZuordnungID = new TableColumn(this, "GebindeEinkaufArtikelObjektZuordnungID");
	    // primaryKey is set after the column exists because it takes the field's reference;
	    // assigning it earlier would store null. autoInc is not set here.
	    primaryKey = GebindeEinkaufArtikelObjektZuordnungID;
	    EinkaufGebindeObjektID = new TableColumn(this, "EinkaufGebindeObjektID");
	    EinkaufArtikelObjektID = new TableColumn(this, "EinkaufArtikelObjektID");
	    fpMenge = new TableColumn(this, "fpMenge");
	}
    }
}
