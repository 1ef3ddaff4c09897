/*
 * Describes the two-column kontaktart table, with KontaktartID as its auto-increment primary key.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KontaktartTable : Table
    {
		public readonly TableColumn KontaktartID;
		public readonly TableColumn aKontaktart;
 
		public KontaktartTable(string alias) : base("kontaktart", alias)
		{
			KontaktartID = new TableColumn(this, "KontaktartID");
			primaryKey = KontaktartID;
			autoInc = true;
			aKontaktart = new TableColumn(this, "aKontaktart");
		}
	}
}
