/*
 * Maps the pakete table: the constructor passes the name and alias to the base Table and creates a
 * TableColumn for each of the nineteen columns, all bound to this instance. It registers PaketID
 * as primary key and sets autoInc.
 */
using System.Data.Common;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema {
	public sealed class PaketeTable : DatabaseLibrary.Dal.Table {
		
		/// <summary>
		/// The fields are readonly, so each is assigned once in the constructor and keeps the same
		/// column object for the instance's lifetime; every instance gets its own set.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn PaketID;
		
		public readonly DatabaseLibrary.Dal.TableColumn SendungID;
		
		public readonly DatabaseLibrary.Dal.TableColumn PackerID;
		
		public readonly DatabaseLibrary.Dal.TableColumn BearbeiterID;
		
		public readonly DatabaseLibrary.Dal.TableColumn TransportArtID;
		
		public readonly DatabaseLibrary.Dal.TableColumn BelegID;
		
		public readonly DatabaseLibrary.Dal.TableColumn PersID;
		
		public readonly DatabaseLibrary.Dal.TableColumn AnschriftID;
		
		public readonly DatabaseLibrary.Dal.TableColumn aBemerkung;
		
		public readonly DatabaseLibrary.Dal.TableColumn aGewicht;
		
		public readonly DatabaseLibrary.Dal.TableColumn aPaketNummer;
		
		public readonly DatabaseLibrary.Dal.TableColumn aStatus;
		
		public readonly DatabaseLibrary.Dal.TableColumn aName;
		
		public readonly DatabaseLibrary.Dal.TableColumn aEmpfaenger;
		
		public readonly DatabaseLibrary.Dal.TableColumn aTelefon;
		
		public readonly DatabaseLibrary.Dal.TableColumn Nummer;
		
		public readonly DatabaseLibrary.Dal.TableColumn bVersendet;
		
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
		
		public readonly DatabaseLibrary.Dal.TableColumn OdbcID;
		
		public PaketeTable(string alias) : 
				base("pakete", alias) {
			this.PaketID = new DatabaseLibrary.Dal.TableColumn(this, "PaketID");
			this.primaryKey = PaketID;
			// autoInc is set directly after the key is registered, as in PerflogTable and
			// PersonalTable; tables such as PagerTable leave it untouched.
			this.autoInc = true;
			// SendungID through AnschriftID are plain columns; this class declares no link from
			// them to other tables.
			this.SendungID = new DatabaseLibrary.Dal.TableColumn(this, "SendungID");
			this.PackerID = new DatabaseLibrary.Dal.TableColumn(this, "PackerID");
			this.BearbeiterID = new DatabaseLibrary.Dal.TableColumn(this, "BearbeiterID");
			this.TransportArtID = new DatabaseLibrary.Dal.TableColumn(this, "TransportArtID");
			this.BelegID = new DatabaseLibrary.Dal.TableColumn(this, "BelegID");
			this.PersID = new DatabaseLibrary.Dal.TableColumn(this, "PersID");
			this.AnschriftID = new DatabaseLibrary.Dal.TableColumn(this, "AnschriftID");
			this.aBemerkung = new DatabaseLibrary.Dal.TableColumn(this, "aBemerkung");
			this.aGewicht = new DatabaseLibrary.Dal.TableColumn(this, "aGewicht");
			this.aPaketNummer = new DatabaseLibrary.Dal.TableColumn(this, "aPaketNummer");
			this.aStatus = new DatabaseLibrary.Dal.TableColumn(this, "aStatus");
			this.aName = new DatabaseLibrary.Dal.TableColumn(this, "aName");
			this.aEmpfaenger = new DatabaseLibrary.Dal.TableColumn(this, "aEmpfaenger");
			this.aTelefon = new DatabaseLibrary.Dal.TableColumn(this, "aTelefon");
			this.Nummer = new DatabaseLibrary.Dal.TableColumn(this, "Nummer");
			this.bVersendet = new DatabaseLibrary.Dal.TableColumn(this, "bVersendet");
			this.VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
			// The C# field is OdbcID but the column string is ODBCID; only the string passed here
			// names the column, so renaming the field leaves the mapped name unchanged.
			this.OdbcID = new DatabaseLibrary.Dal.TableColumn(this, "ODBCID");
		}
	}
}
#pragma warning restore 1591
