/*
 * Describes the aufgabenhistoryzuordnung table under a given alias with HistoryID and AufgabenID
 * columns. The constructor sets no primaryKey and no autoInc.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class AufgabenhistoryzuordnungTable : Table
	{
		public readonly TableColumn HistoryID;
		public readonly TableColumn AufgabenID;

		public AufgabenhistoryzuordnungTable(string alias) : base("aufgabenhistoryzuordnung", alias)
		{
			HistoryID = new TableColumn(this, "HistoryID");

			AufgabenID = new TableColumn(this, "AufgabenID");
		}
	}
}
