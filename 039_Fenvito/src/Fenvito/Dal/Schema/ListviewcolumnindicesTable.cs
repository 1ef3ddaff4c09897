/*
 * Maps the listviewcolumnindices table to seven columns. The constructor sets primaryKey more than
 * once and never sets autoInc.
 */
namespace Fenvito.Dal.Schema {
	public sealed class ListviewcolumnindicesTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn ListViewID;
		public readonly DatabaseLibrary.Dal.TableColumn ProfileID;
		public readonly DatabaseLibrary.Dal.TableColumn PhysicalIndex;
		public readonly DatabaseLibrary.Dal.TableColumn Virtualindex;
		public readonly DatabaseLibrary.Dal.TableColumn Width;
		public readonly DatabaseLibrary.Dal.TableColumn bVisible;
		public readonly DatabaseLibrary.Dal.TableColumn aName;
		
		public ListviewcolumnindicesTable(string alias): base("listviewcolumnindices", alias) {
			this.ListViewID    = new DatabaseLibrary.Dal.TableColumn(this, "ListViewID");
			// primaryKey is assigned three times in this constructor: ListViewID, then ProfileID,
			// then PhysicalIndex. Each assignment replaces the previous one, so once the
			// constructor finishes, the field holds PhysicalIndex.
			this.primaryKey    = this.ListViewID;
			this.ProfileID     = new DatabaseLibrary.Dal.TableColumn(this, "ProfileID");
			this.primaryKey    = this.ProfileID;
			this.PhysicalIndex = new DatabaseLibrary.Dal.TableColumn(this, "PhysicalIndex");
			this.primaryKey    = this.PhysicalIndex;
			// No autoInc assignment follows, so the flag keeps whatever value the base Table gives
			// it.
			this.Virtualindex  = new DatabaseLibrary.Dal.TableColumn(this, "Virtualindex");
			this.Width         = new DatabaseLibrary.Dal.TableColumn(this, "Width");
			this.bVisible      = new DatabaseLibrary.Dal.TableColumn(this, "bVisible");
			this.aName         = new DatabaseLibrary.Dal.TableColumn(this, "aName");
		}
	}
}
