/*
 * Maps the listviewcolumnsort table to four columns, with no autoInc flag set.
 */
namespace Fenvito.Dal.Schema {
	public sealed class ListviewcolumnsortTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn ListViewID;
		public readonly DatabaseLibrary.Dal.TableColumn ProfileID;
		public readonly DatabaseLibrary.Dal.TableColumn SortColumnIdx;
		public readonly DatabaseLibrary.Dal.TableColumn bAsc;
		
		public ListviewcolumnsortTable(string alias): base("listviewcolumnsort", alias) {
			this.ListViewID    = new DatabaseLibrary.Dal.TableColumn(this, "ListViewID");
			// Three successive primaryKey assignments follow, each overwriting the last, so after
			// construction primaryKey holds SortColumnIdx.
			this.primaryKey    = this.ListViewID;
			this.ProfileID     = new DatabaseLibrary.Dal.TableColumn(this, "ProfileID");
			this.primaryKey    = this.ProfileID;
			this.SortColumnIdx = new DatabaseLibrary.Dal.TableColumn(this, "SortColumnIdx");
			this.primaryKey    = this.SortColumnIdx;
			this.bAsc          = new DatabaseLibrary.Dal.TableColumn(this, "bAsc");
		}
	}
}
