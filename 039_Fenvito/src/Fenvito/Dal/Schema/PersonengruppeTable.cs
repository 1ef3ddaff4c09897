/*
 * Maps the personengruppe table, whose key PersGrupID is also a column name in PersonalTable; the
 * key is registered without setting autoInc.
 */
using System.Data.Common;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema {
	public sealed class PersonengruppeTable : DatabaseLibrary.Dal.Table {
		
		public readonly DatabaseLibrary.Dal.TableColumn PersGrupID;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPersGrup;
		
		public PersonengruppeTable(string alias) : 
				base("personengruppe", alias) {
			this.PersGrupID = new DatabaseLibrary.Dal.TableColumn(this, "PersGrupID");
			this.primaryKey = PersGrupID;
			this.aPersGrup = new DatabaseLibrary.Dal.TableColumn(this, "aPersGrup");
		}
	}
}
#pragma warning restore 1591
