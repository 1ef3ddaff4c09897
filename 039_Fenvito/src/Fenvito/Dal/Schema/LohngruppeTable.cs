/*
 * Maps the lohngruppe table to a key column and one further column. The key is set without an
 * autoInc flag, so the flag keeps the base class default.
 */
namespace Fenvito.Dal.Schema {
	public sealed class LohngruppeTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn LohngruppeID;
		public readonly DatabaseLibrary.Dal.TableColumn aLohngruppe;
		
		public LohngruppeTable(string alias): base("lohngruppe", alias) {
			this.LohngruppeID = new DatabaseLibrary.Dal.TableColumn(this, "LohngruppeID");
			this.primaryKey   = this.LohngruppeID;
			this.aLohngruppe  = new DatabaseLibrary.Dal.TableColumn(this, "aLohngruppe");
		}
	}
}
