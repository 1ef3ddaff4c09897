/*
 * Maps the guvpositionen table: the constructor builds thirteen TableColumn fields bound to this
 * instance, marks GuVPositionID as primary key and sets autoInc.
 */
namespace Fenvito.Dal.Schema
{
    using Npgsql;
    using NpgsqlTypes;
    using DatabaseLibrary.Dal;

    public sealed class GuvpositionenTable : Table {

	public readonly TableColumn GuVPositionID;
	public readonly TableColumn aBezeichnung;
	public readonly TableColumn GuVPosition;
	public readonly TableColumn aDetailliert;
	public readonly TableColumn aGuVZeile;
	public readonly TableColumn GruppeID1;
	public readonly TableColumn GruppeID2;
	public readonly TableColumn GruppeID3;
	public readonly TableColumn GruppeID4;
	public readonly TableColumn GruppeID5;
	public readonly TableColumn fpWert1;
	public readonly TableColumn fpWert2;
	public readonly TableColumn VersionHash;

        public GuvpositionenTable(string alias)
	    : base("guvpositionen", alias)
        {
	    GuVPositionID = new TableColumn(this, "GuVPositionID");
	    // primaryKey is assigned after GuVPositionID is built, since it holds that reference and
	    // would otherwise be null.
	    primaryKey = GuVPositionID;
	    autoInc = true;
	    aBezeichnung = new TableColumn(this, "aBezeichnung");
	    // GuVPosition is a separate column from the key GuVPositionID; the two names differ only
	    // by the ID suffix.
	    GuVPosition = new TableColumn(this, "GuVPosition");
	    aDetailliert = new TableColumn(this, "aDetailliert");
	    aGuVZeile = new TableColumn(this, "aGuVZeile");
	    // GruppeID1 to GruppeID5 and fpWert1 to fpWert2 are numbered fields, each on its own line.
	    // Adding another means a new field and a new constructor line.
	    GruppeID1 = new TableColumn(this, "GruppeID1");
	    GruppeID2 = new TableColumn(this, "GruppeID2");
	    GruppeID3 = new TableColumn(this, "GruppeID3");
	    GruppeID4 = new TableColumn(this, "GruppeID4");
	    GruppeID5 = new TableColumn(this, "GruppeID5");
	    fpWert1 = new TableColumn(this, "fpWert1");
	    fpWert2 = new TableColumn(this, "fpWert2");
	    VersionHash = new TableColumn(this, "VersionHash");
	}
    }
}
