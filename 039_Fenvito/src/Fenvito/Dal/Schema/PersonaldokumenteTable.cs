/*
 * Maps the personaldokumente table: the constructor passes the name and alias to the base Table,
 * creates seventeen columns bound to this instance, and registers Id as primary key with autoInc
 * set.
 */
using System.Data.Common;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema {
	public sealed class PersonaldokumenteTable : DatabaseLibrary.Dal.Table {
		
		/// <summary>
		/// The field is Id, while the column string is the upper-case ID.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn Id;
		
		public readonly DatabaseLibrary.Dal.TableColumn DokumentenID;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPfad;
		
		public readonly DatabaseLibrary.Dal.TableColumn aDateiname;
		
		public readonly DatabaseLibrary.Dal.TableColumn aVerzeichnis;
		
		public readonly DatabaseLibrary.Dal.TableColumn aTyp;
		
		public readonly DatabaseLibrary.Dal.TableColumn dateErstellt;
		
		public readonly DatabaseLibrary.Dal.TableColumn dateGeaendert;
		
		public readonly DatabaseLibrary.Dal.TableColumn fpGroesse;
		
		public readonly DatabaseLibrary.Dal.TableColumn bMove;
		
		public readonly DatabaseLibrary.Dal.TableColumn aQuelle;
		
		public readonly DatabaseLibrary.Dal.TableColumn aBeschreibung;
		
		/// <summary>
		/// dateRunat and dateRunto are separate columns; no ordering between the two values is
		/// enforced here.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn dateRunat;
		
		public readonly DatabaseLibrary.Dal.TableColumn dateRunto;
		
		public readonly DatabaseLibrary.Dal.TableColumn aZielVerzeichnis;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPcName;
		
		public readonly DatabaseLibrary.Dal.TableColumn aUser;
		
		public PersonaldokumenteTable(string alias) : 
				base("personaldokumente", alias) {
			// From ID through DATERUNTO every column string is fully upper-case, unlike the
			// mixed-case field names; for example, aDateiname maps to ADATEINAME. The string is
			// what names the column, so it must stay as written.
			this.Id = new DatabaseLibrary.Dal.TableColumn(this, "ID");
			this.primaryKey = Id;
			this.autoInc = true;
			// DokumentenID is an ordinary column; unlike Id, it is not the key.
			this.DokumentenID = new DatabaseLibrary.Dal.TableColumn(this, "DOKUMENTENID");
			this.aPfad = new DatabaseLibrary.Dal.TableColumn(this, "APFAD");
			this.aDateiname = new DatabaseLibrary.Dal.TableColumn(this, "ADATEINAME");
			this.aVerzeichnis = new DatabaseLibrary.Dal.TableColumn(this, "AVERZEICHNIS");
			this.aTyp = new DatabaseLibrary.Dal.TableColumn(this, "ATYP");
			this.dateErstellt = new DatabaseLibrary.Dal.TableColumn(this, "DATEERSTELLT");
			this.dateGeaendert = new DatabaseLibrary.Dal.TableColumn(this, "DATEGEAENDERT");
			this.fpGroesse = new DatabaseLibrary.Dal.TableColumn(this, "FPGROESSE");
			this.bMove = new DatabaseLibrary.Dal.TableColumn(this, "BMOVE");
			this.aQuelle = new DatabaseLibrary.Dal.TableColumn(this, "AQUELLE");
			this.aBeschreibung = new DatabaseLibrary.Dal.TableColumn(this, "ABESCHREIBUNG");
			this.dateRunat = new DatabaseLibrary.Dal.TableColumn(this, "DATERUNAT");
			this.dateRunto = new DatabaseLibrary.Dal.TableColumn(this, "DATERUNTO");
			// The last three strings, aZielVerzeichnis, aPcName and aUser, switch back to mixed
			// case and match their field names exactly.
			this.aZielVerzeichnis = new DatabaseLibrary.Dal.TableColumn(this, "aZielVerzeichnis");
			this.aPcName = new DatabaseLibrary.Dal.TableColumn(this, "aPcName");
			this.aUser = new DatabaseLibrary.Dal.TableColumn(this, "aUser");
		}
	}
}
#pragma warning restore 1591
