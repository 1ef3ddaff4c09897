/*
 * Maps the pers_bild table; the class name drops the underscore, while the string passed to the
 * base constructor keeps it.
 */
using System.Data.Common;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema {
	public sealed class PersBildTable : DatabaseLibrary.Dal.Table {
		
		public readonly DatabaseLibrary.Dal.TableColumn PersBildID;
		
		public readonly DatabaseLibrary.Dal.TableColumn PersID;
		
		public readonly DatabaseLibrary.Dal.TableColumn LeihArbID;
		
		public readonly DatabaseLibrary.Dal.TableColumn BlobPassbild;
		
		public PersBildTable(string alias) : 
				base("pers_bild", alias) {
			this.PersBildID = new DatabaseLibrary.Dal.TableColumn(this, "PersBildID");
			this.primaryKey = PersBildID;
			this.autoInc = true;
			this.PersID = new DatabaseLibrary.Dal.TableColumn(this, "PersID");
			this.LeihArbID = new DatabaseLibrary.Dal.TableColumn(this, "LeihArbID");
			// The field is BlobPassbild, but the column string starts in lower case as
			// blobPassbild; the string is what the mapping uses.
			this.BlobPassbild = new DatabaseLibrary.Dal.TableColumn(this, "blobPassbild");
		}
	}
}
#pragma warning restore 1591
