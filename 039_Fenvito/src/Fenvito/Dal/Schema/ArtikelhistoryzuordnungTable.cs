/*
 * Maps the artikelhistoryzuordnung table, under an alias the caller chooses, to two column
 * objects, HistoryID and ArtikelID, and sets no primary key.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class ArtikelhistoryzuordnungTable : Table
	{
		public readonly TableColumn HistoryID;
		public readonly TableColumn ArtikelID;

		public ArtikelhistoryzuordnungTable(string alias) : base("artikelhistoryzuordnung", alias)
		{
			HistoryID = new TableColumn(this, "HistoryID");

			ArtikelID = new TableColumn(this, "ArtikelID");
		}
	}
}
