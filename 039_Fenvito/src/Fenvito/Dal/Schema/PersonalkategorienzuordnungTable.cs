/*
 * Maps the personalkategorienzuordnung table with four columns bound to this instance.
 */
using System.Data.Common;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema {
	public sealed class PersonalkategorienzuordnungTable : DatabaseLibrary.Dal.Table {
		
		public readonly DatabaseLibrary.Dal.TableColumn PersKatZuordID;
		
		public readonly DatabaseLibrary.Dal.TableColumn KategorienID;
		
		/// <summary>
		/// PersID and LeihArbID also appear in PersBildTable.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn PersID;
		
		public readonly DatabaseLibrary.Dal.TableColumn LeihArbID;
		
		public PersonalkategorienzuordnungTable(string alias) : 
				base("personalkategorienzuordnung", alias) {
			this.PersKatZuordID = new DatabaseLibrary.Dal.TableColumn(this, "PersKatZuordID");
			this.primaryKey = PersKatZuordID;
			this.autoInc = true;
			this.KategorienID = new DatabaseLibrary.Dal.TableColumn(this, "KategorienID");
			// primaryKey is assigned a second time here, so after construction it holds
			// KategorienID rather than PersKatZuordID, while the autoInc set two lines above stays
			// true.
			this.primaryKey = KategorienID;
			this.PersID = new DatabaseLibrary.Dal.TableColumn(this, "PersID");
			this.LeihArbID = new DatabaseLibrary.Dal.TableColumn(this, "LeihArbID");
		}
	}
}
#pragma warning restore 1591
