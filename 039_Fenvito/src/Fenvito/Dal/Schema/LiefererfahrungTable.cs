/*
 * Maps the liefererfahrung table to a key column and one text column. Unlike most neighbouring
 * tables, it sets no autoInc flag, so the flag keeps the base class default.
 */
namespace Fenvito.Dal.Schema {
	public sealed class LiefererfahrungTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn LiefererfahrungID;
		public readonly DatabaseLibrary.Dal.TableColumn aBez;
		
		public LiefererfahrungTable(string alias): base("liefererfahrung", alias) {
			this.LiefererfahrungID = new DatabaseLibrary.Dal.TableColumn(this, "LiefererfahrungID");
			this.primaryKey        = this.LiefererfahrungID;
			this.aBez              = new DatabaseLibrary.Dal.TableColumn(this, "aBez");
		}
	}
}
