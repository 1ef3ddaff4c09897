/*
 * Describes the projektressourcen table for the data layer: the constructor hands the table name
 * and alias to Table, creates a TableColumn for each column and makes ProjektRessourcenID the
 * auto-incremented primary key.
 */
namespace Fenvito.Dal.Schema
{
using DatabaseLibrary.Dal;

public sealed class ProjektressourcenTable : Table
{
	public readonly TableColumn ProjektRessourcenID;
	public readonly TableColumn PersID;
	public readonly TableColumn LeihArbID;
	public readonly TableColumn ProjektID;
	public readonly TableColumn AufgabenID;
	public readonly TableColumn fpSollstunden;

	public ProjektressourcenTable(string alias)
		: base("projektressourcen", alias)
	{
		ProjektRessourcenID = new TableColumn(this, "ProjektRessourcenID");
		// Assigned only after the key column exists, because before that the field is still null.
		primaryKey = ProjektRessourcenID;
		autoInc = true;

		PersID = new TableColumn(this, "PersID");
		LeihArbID = new TableColumn(this, "LeihArbID");
		ProjektID = new TableColumn(this, "ProjektID");
		AufgabenID = new TableColumn(this, "AufgabenID");
		fpSollstunden = new TableColumn(this, "fpSollstunden");
	}
}
}
