/*
 * Describes the lieferantenartikelstamm table as a set of column objects for the DatabaseLibrary
 * data-access layer. The constructor passes the fixed table name and a caller-chosen alias to the
 * base Table. It then creates one TableColumn per field, each bound to this instance, and marks
 * the first column as the auto-incremented primary key. The fields are public and readonly, so
 * callers can refer to a column through its field, and no field can be replaced once construction
 * ends.
 */
namespace Fenvito.Dal.Schema {
	public sealed class LieferantenartikelstammTable: DatabaseLibrary.Dal.Table {
		/// <summary>
		/// Key column of the table. It is created first in the constructor so that primaryKey can
		/// be set from it straight away.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn LieferantenArtikelstammID;
		public readonly DatabaseLibrary.Dal.TableColumn LieferantID;
		public readonly DatabaseLibrary.Dal.TableColumn VariantenID;
		public readonly DatabaseLibrary.Dal.TableColumn WarengruppenID;
		public readonly DatabaseLibrary.Dal.TableColumn dateGueltig;
		public readonly DatabaseLibrary.Dal.TableColumn dateVon;
		public readonly DatabaseLibrary.Dal.TableColumn dateGeaendert;
		public readonly DatabaseLibrary.Dal.TableColumn dateLtzEinkauf;
		public readonly DatabaseLibrary.Dal.TableColumn dateLtzVerkauf;
		public readonly DatabaseLibrary.Dal.TableColumn bSpezifischerPreis;
		public readonly DatabaseLibrary.Dal.TableColumn fpLieferzeit;
		public readonly DatabaseLibrary.Dal.TableColumn fpLieferzeitWE;
		public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung1;
		public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung2;
		public readonly DatabaseLibrary.Dal.TableColumn aLiefMatchcode;
		public readonly DatabaseLibrary.Dal.TableColumn WaehrungID;
		public readonly DatabaseLibrary.Dal.TableColumn aBestellnummer;
		public readonly DatabaseLibrary.Dal.TableColumn aZeichnungsnummer;
		public readonly DatabaseLibrary.Dal.TableColumn aVersion;
		public readonly DatabaseLibrary.Dal.TableColumn aBarcode;
		public readonly DatabaseLibrary.Dal.TableColumn aHerstellernummer;
		public readonly DatabaseLibrary.Dal.TableColumn aHersteller;
		public readonly DatabaseLibrary.Dal.TableColumn fpPreis;
		public readonly DatabaseLibrary.Dal.TableColumn fpEVP;
		public readonly DatabaseLibrary.Dal.TableColumn fpGebinde;
		public readonly DatabaseLibrary.Dal.TableColumn fpRabatt;
		public readonly DatabaseLibrary.Dal.TableColumn fpGewicht;
		public readonly DatabaseLibrary.Dal.TableColumn fpKupferpreis;
		public readonly DatabaseLibrary.Dal.TableColumn fpKupferzahl;
		public readonly DatabaseLibrary.Dal.TableColumn eKupfermerker;
		public readonly DatabaseLibrary.Dal.TableColumn GarantieEK;
		public readonly DatabaseLibrary.Dal.TableColumn aBemerkung;
		public readonly DatabaseLibrary.Dal.TableColumn aURL;
		public readonly DatabaseLibrary.Dal.TableColumn fpMinBestellmenge;
		/// <summary>
		/// The column string given to this field in the constructor is "deziLohnminuten", with a
		/// lower-case d, so field name and column string differ in case here.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn DeziLohnminuten;
		/// <summary>
		/// As with DeziLohnminuten, the field starts upper-case but its column string is
		/// "versionhash", entirely in lower case.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn Versionhash;
		public readonly DatabaseLibrary.Dal.TableColumn RohstoffID;
		public readonly DatabaseLibrary.Dal.TableColumn EKFaktorID;
		public readonly DatabaseLibrary.Dal.TableColumn bVerkaufKonsignation;
		public readonly DatabaseLibrary.Dal.TableColumn bEinkaufKonsignation;
		public readonly DatabaseLibrary.Dal.TableColumn bArchiv;
		public readonly DatabaseLibrary.Dal.TableColumn eEkEinheitModus;
		
		/// <summary>
		/// Takes only the alias; the table name "lieferantenartikelstamm" is fixed here and handed
		/// to the base constructor with it. Every column is created after the base constructor
		/// returns, and each one receives this table through its first argument.
		/// </summary>
		public LieferantenartikelstammTable(string alias): base("lieferantenartikelstamm", alias) {
			this.LieferantenArtikelstammID   = new DatabaseLibrary.Dal.TableColumn(this, "LieferantenArtikelstammID");
			// Must stay after the line that creates LieferantenArtikelstammID. Readonly reference
			// fields are null until assigned, so swapping the two lines would store null in
			// primaryKey.
			this.primaryKey                  = this.LieferantenArtikelstammID;
			// The flag is set right after the primary key, as in every other table in these files
			// that has an auto-incremented key.
			this.autoInc                     = true;
			// Each remaining assignment pairs a field with an identical column string, for example
			// LieferantID with "LieferantID". The only exceptions are DeziLohnminuten and
			// Versionhash, whose strings differ in case. The assignments follow the order of the
			// field declarations.
			this.LieferantID                 = new DatabaseLibrary.Dal.TableColumn(this, "LieferantID");
			this.VariantenID                 = new DatabaseLibrary.Dal.TableColumn(this, "VariantenID");
			this.WarengruppenID              = new DatabaseLibrary.Dal.TableColumn(this, "WarengruppenID");
			this.dateGueltig                 = new DatabaseLibrary.Dal.TableColumn(this, "dateGueltig");
			this.dateVon                     = new DatabaseLibrary.Dal.TableColumn(this, "dateVon");
			this.dateGeaendert               = new DatabaseLibrary.Dal.TableColumn(this, "dateGeaendert");
			this.dateLtzEinkauf              = new DatabaseLibrary.Dal.TableColumn(this, "dateLtzEinkauf");
			this.dateLtzVerkauf              = new DatabaseLibrary.Dal.TableColumn(this, "dateLtzVerkauf");
			this.bSpezifischerPreis          = new DatabaseLibrary.Dal.TableColumn(this, "bSpezifischerPreis");
			this.fpLieferzeit                = new DatabaseLibrary.Dal.TableColumn(this, "fpLieferzeit");
			this.fpLieferzeitWE              = new DatabaseLibrary.Dal.TableColumn(this, "fpLieferzeitWE");
			this.aBezeichnung1               = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung1");
			this.aBezeichnung2               = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung2");
			this.aLiefMatchcode              = new DatabaseLibrary.Dal.TableColumn(this, "aLiefMatchcode");
			this.WaehrungID                  = new DatabaseLibrary.Dal.TableColumn(this, "WaehrungID");
			this.aBestellnummer              = new DatabaseLibrary.Dal.TableColumn(this, "aBestellnummer");
			this.aZeichnungsnummer           = new DatabaseLibrary.Dal.TableColumn(this, "aZeichnungsnummer");
			this.aVersion                    = new DatabaseLibrary.Dal.TableColumn(this, "aVersion");
			this.aBarcode                    = new DatabaseLibrary.Dal.TableColumn(this, "aBarcode");
			this.aHerstellernummer           = new DatabaseLibrary.Dal.TableColumn(this, "aHerstellernummer");
			this.aHersteller                 = new DatabaseLibrary.Dal.TableColumn(this, "aHersteller");
			this.fpPreis                     = new DatabaseLibrary.Dal.TableColumn(this, "fpPreis");
			this.fpEVP                       = new DatabaseLibrary.Dal.TableColumn(this, "fpEVP");
			this.fpGebinde                   = new DatabaseLibrary.Dal.TableColumn(this, "fpGebinde");
			this.fpRabatt                    = new DatabaseLibrary.Dal.TableColumn(this, "fpRabatt");
			this.fpGewicht                   = new DatabaseLibrary.Dal.TableColumn(this, "fpGewicht");
			this.fpKupferpreis               = new DatabaseLibrary.Dal.TableColumn(this, "fpKupferpreis");
			this.fpKupferzahl                = new DatabaseLibrary.Dal.TableColumn(this, "fpKupferzahl");
			this.eKupfermerker               = new DatabaseLibrary.Dal.TableColumn(this, "eKupfermerker");
			this.GarantieEK                  = new DatabaseLibrary.Dal.TableColumn(this, "GarantieEK");
			this.aBemerkung                  = new DatabaseLibrary.Dal.TableColumn(this, "aBemerkung");
			this.aURL                        = new DatabaseLibrary.Dal.TableColumn(this, "aURL");
			this.fpMinBestellmenge           = new DatabaseLibrary.Dal.TableColumn(this, "fpMinBestellmenge");
			this.DeziLohnminuten             = new DatabaseLibrary.Dal.TableColumn(this, "deziLohnminuten");
			this.Versionhash                 = new DatabaseLibrary.Dal.TableColumn(this, "versionhash");
			this.RohstoffID                  = new DatabaseLibrary.Dal.TableColumn(this, "RohstoffID");
			this.EKFaktorID                  = new DatabaseLibrary.Dal.TableColumn(this, "EKFaktorID");
			this.bVerkaufKonsignation        = new DatabaseLibrary.Dal.TableColumn(this, "bVerkaufKonsignation");
			this.bEinkaufKonsignation        = new DatabaseLibrary.Dal.TableColumn(this, "bEinkaufKonsignation");
			this.bArchiv                     = new DatabaseLibrary.Dal.TableColumn(this, "bArchiv");
			this.eEkEinheitModus             = new DatabaseLibrary.Dal.TableColumn(this, "eEkEinheitModus");
		}
	}
}
