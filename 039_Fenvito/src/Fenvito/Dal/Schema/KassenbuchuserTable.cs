/*
 * Describes the kassenbuchuser table to the data layer: the constructor passes the table name and
 * alias to Table, then creates one TableColumn per column, each bound to this instance.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KassenbuchuserTable : Table
    {
		public readonly TableColumn KassenbuchUserID;
		public readonly TableColumn KassenbuchID;
		public readonly TableColumn UserID;
		public readonly TableColumn VersionHash;
 
		public KassenbuchuserTable(string alias) : base("kassenbuchuser", alias)
		{
			KassenbuchUserID = new TableColumn(this, "KassenbuchUserID");
			// The key column has to be constructed before it is stored in primaryKey, or
			// primaryKey would hold null.
			primaryKey = KassenbuchUserID;
			autoInc = true;
			KassenbuchID = new TableColumn(this, "KassenbuchID");
			UserID = new TableColumn(this, "UserID");
			VersionHash = new TableColumn(this, "VersionHash");
		}
	}
}
