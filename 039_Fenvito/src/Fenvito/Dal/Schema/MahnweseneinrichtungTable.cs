/*
 * Maps the mahnweseneinrichtung table to an auto-incremented key, EinrichtungID, and three further
 * columns, each bound to this instance.
 */
namespace Fenvito.Dal.Schema {
	public sealed class MahnweseneinrichtungTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn EinrichtungID;
		public readonly DatabaseLibrary.Dal.TableColumn bAutomatischArchivieren;
		public readonly DatabaseLibrary.Dal.TableColumn ArchivierenAb;
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
		
		public MahnweseneinrichtungTable(string alias): base("mahnweseneinrichtung", alias) {
			this.EinrichtungID            = new DatabaseLibrary.Dal.TableColumn(this, "EinrichtungID");
			// The key is assigned right after its column is created, and autoInc is set on the
			// next line, as in the other auto-incremented tables.
			this.primaryKey               = this.EinrichtungID;
			this.autoInc                  = true;
			this.bAutomatischArchivieren  = new DatabaseLibrary.Dal.TableColumn(this, "bAutomatischArchivieren");
			this.ArchivierenAb            = new DatabaseLibrary.Dal.TableColumn(this, "ArchivierenAb");
			this.VersionHash              = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
		}
	}
}
