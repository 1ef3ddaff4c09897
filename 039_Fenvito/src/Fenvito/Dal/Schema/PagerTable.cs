/*
 * Maps the pager table, with its key column PagerID and one further column.
 */
using System.Data.Common;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema {
	public sealed class PagerTable : DatabaseLibrary.Dal.Table {
		
		public readonly DatabaseLibrary.Dal.TableColumn PagerID;
		
		public readonly DatabaseLibrary.Dal.TableColumn aVorwahl;
		
		public PagerTable(string alias) : 
				base("pager", alias) {
			this.PagerID = new DatabaseLibrary.Dal.TableColumn(this, "PagerID");
			// PagerID becomes the primary key, but autoInc is not set here, unlike in PaketeTable.
			this.primaryKey = PagerID;
			this.aVorwahl = new DatabaseLibrary.Dal.TableColumn(this, "aVorwahl");
		}
	}
}
#pragma warning restore 1591
