/*
 * Maps the lizenzverwaltung table to fourteen columns, with LizenzID as the auto-incremented
 * primary key. Several field names drop the underscores or change the case of their column
 * strings.
 */
namespace Fenvito.Dal.Schema {
	public sealed class LizenzverwaltungTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn LizenzID;
		public readonly DatabaseLibrary.Dal.TableColumn KundenID;
		public readonly DatabaseLibrary.Dal.TableColumn WaWi;
		public readonly DatabaseLibrary.Dal.TableColumn WaWiPers;
		public readonly DatabaseLibrary.Dal.TableColumn WaWiCRM;
		public readonly DatabaseLibrary.Dal.TableColumn Rw;
		public readonly DatabaseLibrary.Dal.TableColumn RWAlgBh;
		public readonly DatabaseLibrary.Dal.TableColumn RWCtrl;
		public readonly DatabaseLibrary.Dal.TableColumn Pps;
		public readonly DatabaseLibrary.Dal.TableColumn PPSKpzPln;
		public readonly DatabaseLibrary.Dal.TableColumn Terminal;
		public readonly DatabaseLibrary.Dal.TableColumn aZPVersion;
		public readonly DatabaseLibrary.Dal.TableColumn dateDatum;
		public readonly DatabaseLibrary.Dal.TableColumn aBemerkung;
		
		public LizenzverwaltungTable(string alias): base("lizenzverwaltung", alias) {
			this.LizenzID    = new DatabaseLibrary.Dal.TableColumn(this, "LizenzID");
			this.primaryKey  = this.LizenzID;
			// The key column is created and assigned to primaryKey before autoInc is set, the same
			// order used by every auto-incremented table in these files.
			this.autoInc     = true;
			this.KundenID    = new DatabaseLibrary.Dal.TableColumn(this, "KundenID");
			this.WaWi        = new DatabaseLibrary.Dal.TableColumn(this, "WaWi");
			// Field names drop the underscore that their column strings contain: WaWiPers maps to
			// "WaWi_Pers", WaWiCRM to "WaWi_CRM", RWAlgBh to "RW_AlgBh", RWCtrl to "RW_Ctrl" and
			// PPSKpzPln to "PPS_KpzPln".
			this.WaWiPers    = new DatabaseLibrary.Dal.TableColumn(this, "WaWi_Pers");
			this.WaWiCRM     = new DatabaseLibrary.Dal.TableColumn(this, "WaWi_CRM");
			// Rw is built from "RW" and Pps from "PPS", so here field name and column string
			// differ only in case.
			this.Rw          = new DatabaseLibrary.Dal.TableColumn(this, "RW");
			this.RWAlgBh     = new DatabaseLibrary.Dal.TableColumn(this, "RW_AlgBh");
			this.RWCtrl      = new DatabaseLibrary.Dal.TableColumn(this, "RW_Ctrl");
			this.Pps         = new DatabaseLibrary.Dal.TableColumn(this, "PPS");
			this.PPSKpzPln   = new DatabaseLibrary.Dal.TableColumn(this, "PPS_KpzPln");
			// From Terminal on, each field again matches its column string exactly.
			this.Terminal    = new DatabaseLibrary.Dal.TableColumn(this, "Terminal");
			this.aZPVersion  = new DatabaseLibrary.Dal.TableColumn(this, "aZPVersion");
			this.dateDatum   = new DatabaseLibrary.Dal.TableColumn(this, "dateDatum");
			this.aBemerkung  = new DatabaseLibrary.Dal.TableColumn(this, "aBemerkung");
		}
	}
}
