/*
 * Maps the packstuecknummer table with two columns; unlike the other tables here, its constructor
 * assigns neither primaryKey nor autoInc.
 */
using System.Data.Common;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema {
	public sealed class PackstuecknummerTable : DatabaseLibrary.Dal.Table {
		
		public readonly DatabaseLibrary.Dal.TableColumn Sendung3positionid;
		
		public readonly DatabaseLibrary.Dal.TableColumn Nummer;
		
		public PackstuecknummerTable(string alias) : 
				base("packstuecknummer", alias) {
			this.Sendung3positionid = new DatabaseLibrary.Dal.TableColumn(this, "sendung3positionid");
			this.Nummer = new DatabaseLibrary.Dal.TableColumn(this, "nummer");
		}
	}
}
#pragma warning restore 1591
