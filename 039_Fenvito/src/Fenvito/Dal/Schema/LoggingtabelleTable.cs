/*
 * Maps the loggingtabelle table to six columns, with LogID as the auto-incremented primary key.
 * The other columns are created after the key in declaration order.
 */
namespace Fenvito.Dal.Schema {
	public sealed class LoggingtabelleTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn LogID;
		public readonly DatabaseLibrary.Dal.TableColumn aUserName;
		public readonly DatabaseLibrary.Dal.TableColumn dateDatum;
		public readonly DatabaseLibrary.Dal.TableColumn TabellenID;
		public readonly DatabaseLibrary.Dal.TableColumn DatensatzID;
		public readonly DatabaseLibrary.Dal.TableColumn aBemerkung;
		
		public LoggingtabelleTable(string alias): base("loggingtabelle", alias) {
			this.LogID         = new DatabaseLibrary.Dal.TableColumn(this, "LogID");
			this.primaryKey    = this.LogID;
			// autoInc follows the primary key assignment, so the key column already exists when
			// the flag is set.
			this.autoInc       = true;
			this.aUserName     = new DatabaseLibrary.Dal.TableColumn(this, "aUserName");
			this.dateDatum     = new DatabaseLibrary.Dal.TableColumn(this, "dateDatum");
			this.TabellenID    = new DatabaseLibrary.Dal.TableColumn(this, "TabellenID");
			this.DatensatzID   = new DatabaseLibrary.Dal.TableColumn(this, "DatensatzID");
			this.aBemerkung    = new DatabaseLibrary.Dal.TableColumn(this, "aBemerkung");
		}
	}
}
