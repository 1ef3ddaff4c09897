/*
 * Maps the perflog table with six columns, registering PIdx as primary key and setting autoInc.
 */
using System.Data.Common;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema {
	public sealed class PerflogTable : DatabaseLibrary.Dal.Table {
		
		public readonly DatabaseLibrary.Dal.TableColumn PIdx;
		
		public readonly DatabaseLibrary.Dal.TableColumn UserID;
		
		public readonly DatabaseLibrary.Dal.TableColumn dateZeitstempel;
		
		public readonly DatabaseLibrary.Dal.TableColumn aText;
		
		public readonly DatabaseLibrary.Dal.TableColumn aSpare1;
		
		public readonly DatabaseLibrary.Dal.TableColumn aSpare2;
		
		public PerflogTable(string alias) : 
				base("perflog", alias) {
			this.PIdx = new DatabaseLibrary.Dal.TableColumn(this, "PIdx");
			// This runs after PIdx is created, so primaryKey gets the column object rather than
			// null.
			this.primaryKey = PIdx;
			this.autoInc = true;
			this.UserID = new DatabaseLibrary.Dal.TableColumn(this, "UserID");
			this.dateZeitstempel = new DatabaseLibrary.Dal.TableColumn(this, "dateZeitstempel");
			this.aText = new DatabaseLibrary.Dal.TableColumn(this, "aText");
			// aSpare1 and aSpare2 are mapped like every other column; nothing in this class gives
			// them a type or special handling.
			this.aSpare1 = new DatabaseLibrary.Dal.TableColumn(this, "aSpare1");
			this.aSpare2 = new DatabaseLibrary.Dal.TableColumn(this, "aSpare2");
		}
	}
}
#pragma warning restore 1591
