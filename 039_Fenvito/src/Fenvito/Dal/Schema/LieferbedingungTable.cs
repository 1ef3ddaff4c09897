/*
 * Maps the lieferbedingung table to an auto-incremented primary key, LieferbedingungID, plus three
 * further columns, each created against this table instance with the alias the caller passes in.
 */
namespace Fenvito.Dal.Schema {
	public sealed class LieferbedingungTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn LieferbedingungID;
		public readonly DatabaseLibrary.Dal.TableColumn aCode;
		public readonly DatabaseLibrary.Dal.TableColumn aBeschreibung;
		public readonly DatabaseLibrary.Dal.TableColumn TexteID;
		
		public LieferbedingungTable(string alias): base("lieferbedingung", alias) {
			this.LieferbedingungID = new DatabaseLibrary.Dal.TableColumn(this, "LieferbedingungID");
			// Assigned right after the key column is built, so primaryKey holds that column rather
			// than null.
			this.primaryKey        = this.LieferbedingungID;
			this.autoInc           = true;
			this.aCode             = new DatabaseLibrary.Dal.TableColumn(this, "aCode");
			this.aBeschreibung     = new DatabaseLibrary.Dal.TableColumn(this, "aBeschreibung");
			this.TexteID           = new DatabaseLibrary.Dal.TableColumn(this, "TexteID");
		}
	}
}
