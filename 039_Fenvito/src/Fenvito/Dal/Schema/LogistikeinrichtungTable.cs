/*
 * Maps the logistikeinrichtung table to eight columns. The constructor assigns neither primaryKey
 * nor autoInc, so both stay at whatever the base Table sets.
 */
namespace Fenvito.Dal.Schema {
	public sealed class LogistikeinrichtungTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn TransportDienstID;
		public readonly DatabaseLibrary.Dal.TableColumn TransportArtID;
		public readonly DatabaseLibrary.Dal.TableColumn WrTransportArtID;
		public readonly DatabaseLibrary.Dal.TableColumn PackerID;
		public readonly DatabaseLibrary.Dal.TableColumn aDatenbank;
		public readonly DatabaseLibrary.Dal.TableColumn Direktversand;
		public readonly DatabaseLibrary.Dal.TableColumn aLieferabrufArchivPfad;
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
		
		public LogistikeinrichtungTable(string alias): base("logistikeinrichtung", alias) {
			// Columns are created in declaration order, and none of them is marked as the key.
			this.TransportDienstID        = new DatabaseLibrary.Dal.TableColumn(this, "TransportDienstID");
			this.TransportArtID           = new DatabaseLibrary.Dal.TableColumn(this, "TransportArtID");
			this.WrTransportArtID         = new DatabaseLibrary.Dal.TableColumn(this, "WrTransportArtID");
			this.PackerID                 = new DatabaseLibrary.Dal.TableColumn(this, "PackerID");
			this.aDatenbank               = new DatabaseLibrary.Dal.TableColumn(this, "aDatenbank");
			this.Direktversand            = new DatabaseLibrary.Dal.TableColumn(this, "Direktversand");
			this.aLieferabrufArchivPfad   = new DatabaseLibrary.Dal.TableColumn(this, "aLieferabrufArchivPfad");
			// The field VersionHash and its column string "VersionHash" match exactly, including
			// case.
			this.VersionHash              = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
		}
	}
}
