/*
 * Maps the mahnvorschlag table to seventeen columns, with MVorschlagID as the auto-incremented
 * primary key. Several fields here, such as KundenID, fpGebuehr and VersionHash, share names with
 * fields of other table classes in these files. Each of them is a separate TableColumn bound to
 * the instance of its own table.
 */
namespace Fenvito.Dal.Schema {
	public sealed class MahnvorschlagTable: DatabaseLibrary.Dal.Table {
		public readonly DatabaseLibrary.Dal.TableColumn MVorschlagID;
		public readonly DatabaseLibrary.Dal.TableColumn KundenID;
		public readonly DatabaseLibrary.Dal.TableColumn dateAktMahn;
		public readonly DatabaseLibrary.Dal.TableColumn dateZahlungsziel;
		/// <summary>
		/// Shares its name with a field of MahnstufeTable. The two are different objects, each
		/// created with this for its own table.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn fpGebuehr;
		public readonly DatabaseLibrary.Dal.TableColumn AnspID;
		public readonly DatabaseLibrary.Dal.TableColumn AnschriftID;
		public readonly DatabaseLibrary.Dal.TableColumn fpBetrag;
		public readonly DatabaseLibrary.Dal.TableColumn fpZinsen;
		public readonly DatabaseLibrary.Dal.TableColumn AnzahlOP;
		public readonly DatabaseLibrary.Dal.TableColumn dateLtzBuch;
		public readonly DatabaseLibrary.Dal.TableColumn bMahnStatus;
		public readonly DatabaseLibrary.Dal.TableColumn aFirma;
		/// <summary>
		/// The field named Mahnstufe has the same name as the MahnstufeTable class, but it is only
		/// a plain column of this table, built from the string "Mahnstufe".
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn Mahnstufe;
		public readonly DatabaseLibrary.Dal.TableColumn aText;
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
		public readonly DatabaseLibrary.Dal.TableColumn bSeitenumbruch;
		
		public MahnvorschlagTable(string alias): base("mahnvorschlag", alias) {
			this.MVorschlagID      = new DatabaseLibrary.Dal.TableColumn(this, "MVorschlagID");
			// primaryKey is assigned from MVorschlagID immediately after that column is created,
			// and autoInc is set after that.
			this.primaryKey        = this.MVorschlagID;
			this.autoInc           = true;
			this.KundenID          = new DatabaseLibrary.Dal.TableColumn(this, "KundenID");
			this.dateAktMahn       = new DatabaseLibrary.Dal.TableColumn(this, "dateAktMahn");
			this.dateZahlungsziel  = new DatabaseLibrary.Dal.TableColumn(this, "dateZahlungsziel");
			this.fpGebuehr         = new DatabaseLibrary.Dal.TableColumn(this, "fpGebuehr");
			this.AnspID            = new DatabaseLibrary.Dal.TableColumn(this, "AnspID");
			this.AnschriftID       = new DatabaseLibrary.Dal.TableColumn(this, "AnschriftID");
			this.fpBetrag          = new DatabaseLibrary.Dal.TableColumn(this, "fpBetrag");
			this.fpZinsen          = new DatabaseLibrary.Dal.TableColumn(this, "fpZinsen");
			this.AnzahlOP          = new DatabaseLibrary.Dal.TableColumn(this, "AnzahlOP");
			this.dateLtzBuch       = new DatabaseLibrary.Dal.TableColumn(this, "dateLtzBuch");
			this.bMahnStatus       = new DatabaseLibrary.Dal.TableColumn(this, "bMahnStatus");
			this.aFirma            = new DatabaseLibrary.Dal.TableColumn(this, "aFirma");
			this.Mahnstufe         = new DatabaseLibrary.Dal.TableColumn(this, "Mahnstufe");
			this.aText             = new DatabaseLibrary.Dal.TableColumn(this, "aText");
			// The field and its string "VersionHash" match exactly. This differs from the
			// lower-case "versionhash" used in LieferantenartikelstammTable.
			this.VersionHash       = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
			this.bSeitenumbruch    = new DatabaseLibrary.Dal.TableColumn(this, "bSeitenumbruch");
		}
	}
}
