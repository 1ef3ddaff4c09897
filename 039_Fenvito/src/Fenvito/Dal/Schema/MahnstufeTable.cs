/*
 * Maps the mahnstufe table to eight columns, with MahnStufeID as the auto-incremented primary key.
 * The other columns are created in declaration order after the key.
 */
namespace Fenvito.Dal.Schema {
	public sealed class MahnstufeTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn MahnStufeID;
		public readonly DatabaseLibrary.Dal.TableColumn MahntextID;
		public readonly DatabaseLibrary.Dal.TableColumn KulanzTage;
		public readonly DatabaseLibrary.Dal.TableColumn fpZinssatz;
		public readonly DatabaseLibrary.Dal.TableColumn fpGebuehr;
		public readonly DatabaseLibrary.Dal.TableColumn bMaxMahnStufe;
		public readonly DatabaseLibrary.Dal.TableColumn Nummer;
		public readonly DatabaseLibrary.Dal.TableColumn MahnstufentextID;
		
		public MahnstufeTable(string alias): base("mahnstufe", alias) {
			// The key column is created before primaryKey refers to it; reversing the two lines
			// would leave primaryKey null.
			this.MahnStufeID       = new DatabaseLibrary.Dal.TableColumn(this, "MahnStufeID");
			this.primaryKey        = this.MahnStufeID;
			this.autoInc           = true;
			// MahntextID and MahnstufentextID, created further down, are two distinct columns
			// whose names differ only by "stufen".
			this.MahntextID        = new DatabaseLibrary.Dal.TableColumn(this, "MahntextID");
			this.KulanzTage        = new DatabaseLibrary.Dal.TableColumn(this, "KulanzTage");
			this.fpZinssatz        = new DatabaseLibrary.Dal.TableColumn(this, "fpZinssatz");
			this.fpGebuehr         = new DatabaseLibrary.Dal.TableColumn(this, "fpGebuehr");
			this.bMaxMahnStufe     = new DatabaseLibrary.Dal.TableColumn(this, "bMaxMahnStufe");
			this.Nummer            = new DatabaseLibrary.Dal.TableColumn(this, "Nummer");
			this.MahnstufentextID  = new DatabaseLibrary.Dal.TableColumn(this, "MahnstufentextID");
		}
	}
}
