/*
 * Maps the lohnart table to an auto-incremented key and two further columns, with the column
 * strings written in upper case.
 */
namespace Fenvito.Dal.Schema {
	public sealed class LohnartTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn LohnartID;
		public readonly DatabaseLibrary.Dal.TableColumn aUfschlag;
		public readonly DatabaseLibrary.Dal.TableColumn bEzeichnung;
		
		public LohnartTable(string alias): base("lohnart", alias) {
			this.LohnartID   = new DatabaseLibrary.Dal.TableColumn(this, "LOHNARTID");
			this.primaryKey  = this.LohnartID;
			this.autoInc     = true;
			// The fields aUfschlag and bEzeichnung are built from the strings "AUFSCHLAG" and
			// "BEZEICHNUNG". The field names differ from these only in case.
			this.aUfschlag   = new DatabaseLibrary.Dal.TableColumn(this, "AUFSCHLAG");
			this.bEzeichnung = new DatabaseLibrary.Dal.TableColumn(this, "BEZEICHNUNG");
		}
	}
}
