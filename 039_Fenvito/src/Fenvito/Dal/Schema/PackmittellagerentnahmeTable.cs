/*
 * Maps the packmittellagerentnahme table for the DatabaseLibrary data layer: the constructor hands
 * the table name and the caller's alias to the base Table, then builds one TableColumn per column,
 * each bound to this instance.
 */
using System.Data.Common;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema {
	public sealed class PackmittellagerentnahmeTable : DatabaseLibrary.Dal.Table {
		
		public readonly DatabaseLibrary.Dal.TableColumn Packmittellagerentnahmeid;
		
		public readonly DatabaseLibrary.Dal.TableColumn Verladungid;
		
		public readonly DatabaseLibrary.Dal.TableColumn Sendung3positionid;
		
		public readonly DatabaseLibrary.Dal.TableColumn Azeichnungsnummer;
		
		public readonly DatabaseLibrary.Dal.TableColumn fpEKPgesamt;
		
		public PackmittellagerentnahmeTable(string alias) : 
				base("packmittellagerentnahme", alias) {
			this.Packmittellagerentnahmeid = new DatabaseLibrary.Dal.TableColumn(this, "packmittellagerentnahmeid");
			// This must come after the line that creates the column; placed earlier, it would
			// store null, because the readonly field is still unset at that point.
			this.primaryKey = Packmittellagerentnahmeid;
			this.autoInc = true;
			this.Verladungid = new DatabaseLibrary.Dal.TableColumn(this, "verladungid");
			this.Sendung3positionid = new DatabaseLibrary.Dal.TableColumn(this, "sendung3positionid");
			this.Azeichnungsnummer = new DatabaseLibrary.Dal.TableColumn(this, "azeichnungsnummer");
			this.fpEKPgesamt = new DatabaseLibrary.Dal.TableColumn(this, "fpEKPgesamt");
		}
	}
}
#pragma warning restore 1591
