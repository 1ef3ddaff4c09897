/*
 * Describes the projektstunden table: each column object is created against this instance and its
 * alias, with ProjektstundenID as the auto-incremented primary key.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class ProjektstundenTable : Table
{
	public readonly TableColumn ProjektstundenID;
	public readonly TableColumn ProjektRessourcenID;
	public readonly TableColumn fpStunden;
	public readonly TableColumn aBemerkungen;
	public readonly TableColumn dateDatum;
	public readonly TableColumn bBerechnet;

	public ProjektstundenTable(string alias)
		: base("projektstunden", alias)
	{
		ProjektstundenID = new TableColumn(this, "ProjektstundenID");
		primaryKey = ProjektstundenID;
		autoInc = true;

		// Shares its column string with the primary key of ProjektressourcenTable; this class
		// declares no link between the two.
		ProjektRessourcenID = new TableColumn(this, "ProjektRessourcenID");
		fpStunden = new TableColumn(this, "fpStunden");
		aBemerkungen = new TableColumn(this, "aBemerkungen");
		dateDatum = new TableColumn(this, "dateDatum");
		bBerechnet = new TableColumn(this, "bBerechnet");
	}
}
}
