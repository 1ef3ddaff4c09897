/*
 * Maps the lockedtables table to a key column, LockedTableID, and three further columns. The key
 * is set without an autoInc flag.
 */
namespace Fenvito.Dal.Schema {
	public sealed class LockedtablesTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn LockedTableID;
		public readonly DatabaseLibrary.Dal.TableColumn aTabelle;
		public readonly DatabaseLibrary.Dal.TableColumn UserID;
		public readonly DatabaseLibrary.Dal.TableColumn Version;
		
		public LockedtablesTable(string alias): base("lockedtables", alias) {
			this.LockedTableID = new DatabaseLibrary.Dal.TableColumn(this, "LockedTableID");
			// primaryKey is assigned here, but autoInc is not, so the flag keeps the base class
			// default.
			this.primaryKey    = this.LockedTableID;
			this.aTabelle      = new DatabaseLibrary.Dal.TableColumn(this, "aTabelle");
			this.UserID        = new DatabaseLibrary.Dal.TableColumn(this, "UserID");
			this.Version       = new DatabaseLibrary.Dal.TableColumn(this, "Version");
		}
	}
}
