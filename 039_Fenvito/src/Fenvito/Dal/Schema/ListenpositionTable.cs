/*
 * Maps the listenposition table to ten columns with an auto-incremented key. Most column strings
 * are written fully in upper case, while the C# fields use mixed case.
 */
namespace Fenvito.Dal.Schema {
	public sealed class ListenpositionTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn PositionID;
		public readonly DatabaseLibrary.Dal.TableColumn WurzelbmID;
		public readonly DatabaseLibrary.Dal.TableColumn BlattbmID;
		public readonly DatabaseLibrary.Dal.TableColumn fpMengefixblatt;
		public readonly DatabaseLibrary.Dal.TableColumn fpMengefixblattWE;
		public readonly DatabaseLibrary.Dal.TableColumn fpMengevarblatt;
		public readonly DatabaseLibrary.Dal.TableColumn fpMengevarblattWE;
		public readonly DatabaseLibrary.Dal.TableColumn bKostenfix;
		public readonly DatabaseLibrary.Dal.TableColumn PositionNummer;
		public readonly DatabaseLibrary.Dal.TableColumn Level;
		
		public ListenpositionTable(string alias): base("listenposition", alias) {
			// The field PositionID is built from the string "POSITIONID". The same pattern holds
			// down to BKOSTENFIX: for example, the field fpMengefixblattWE is built from
			// "FPMENGEFIXBLATTWE".
			this.PositionID        = new DatabaseLibrary.Dal.TableColumn(this, "POSITIONID");
			this.primaryKey        = this.PositionID;
			// autoInc is set together with the primary key, as in the other auto-incremented
			// tables in these files.
			this.autoInc           = true;
			this.WurzelbmID        = new DatabaseLibrary.Dal.TableColumn(this, "WURZELBMID");
			this.BlattbmID         = new DatabaseLibrary.Dal.TableColumn(this, "BLATTBMID");
			this.fpMengefixblatt   = new DatabaseLibrary.Dal.TableColumn(this, "FPMENGEFIXBLATT");
			this.fpMengefixblattWE = new DatabaseLibrary.Dal.TableColumn(this, "FPMENGEFIXBLATTWE");
			this.fpMengevarblatt   = new DatabaseLibrary.Dal.TableColumn(this, "FPMENGEVARBLATT");
			this.fpMengevarblattWE = new DatabaseLibrary.Dal.TableColumn(this, "FPMENGEVARBLATTWE");
			this.bKostenfix        = new DatabaseLibrary.Dal.TableColumn(this, "BKOSTENFIX");
			// The last two column strings keep mixed case and match their field names exactly,
			// unlike the upper-case strings above them.
			this.PositionNummer    = new DatabaseLibrary.Dal.TableColumn(this, "PositionNummer");
			this.Level             = new DatabaseLibrary.Dal.TableColumn(this, "Level");
		}
	}
}
