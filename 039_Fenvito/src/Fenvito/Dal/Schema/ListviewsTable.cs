/*
 * Maps the listviews table to an auto-incremented key, ListViewID, and one name column. The names
 * match column strings used in ListviewcolumnindicesTable and ListviewcolumnsortTable.
 */
namespace Fenvito.Dal.Schema {
	public sealed class ListviewsTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn ListViewID;
		public readonly DatabaseLibrary.Dal.TableColumn aName;
		
		public ListviewsTable(string alias): base("listviews", alias) {
			this.ListViewID = new DatabaseLibrary.Dal.TableColumn(this, "ListViewID");
			this.primaryKey = this.ListViewID;
			this.autoInc    = true;
			this.aName      = new DatabaseLibrary.Dal.TableColumn(this, "aName");
		}
	}
}
