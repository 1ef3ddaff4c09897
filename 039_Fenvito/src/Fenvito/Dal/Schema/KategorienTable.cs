/*
 * Describes the kategorien table: the constructor hands the name and alias to Table, creates the
 * key column and marks it as the auto-increment primary key, then creates the other columns.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KategorienTable : Table
    {
		public readonly TableColumn KategorienID;
		public readonly TableColumn aBez;
		public readonly TableColumn Lft;
		public readonly TableColumn Rgt;
		public readonly TableColumn Root;
		public readonly TableColumn LieferantID;
		public readonly TableColumn aFullSubPath;
 
		public KategorienTable(string alias) : base("kategorien", alias)
		{
			KategorienID = new TableColumn(this, "KategorienID");
			primaryKey = KategorienID;
			autoInc = true;
			aBez = new TableColumn(this, "aBez");
			// The fields Lft, Rgt and Root are capitalised, but the names passed on are lower
			// case; the string given here is the column name, not the field name.
			Lft = new TableColumn(this, "lft");
			Rgt = new TableColumn(this, "rgt");
			Root = new TableColumn(this, "root");
			LieferantID = new TableColumn(this, "LieferantID");
			aFullSubPath = new TableColumn(this, "aFullSubPath");
		}
	}
}
