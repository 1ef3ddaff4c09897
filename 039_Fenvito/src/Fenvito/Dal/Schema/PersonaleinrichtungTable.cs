/*
 * Maps the personaleinrichtung table with eight columns, registering EinrichtungID as primary key
 * without setting autoInc.
 */
using System.Data.Common;
#pragma warning disable 1591

namespace Fenvito.Dal.Schema {
	public sealed class PersonaleinrichtungTable : DatabaseLibrary.Dal.Table {
		
		public readonly DatabaseLibrary.Dal.TableColumn EinrichtungID;
		
		public readonly DatabaseLibrary.Dal.TableColumn bKuerzung;
		
		public readonly DatabaseLibrary.Dal.TableColumn bVerfallRest;
		
		public readonly DatabaseLibrary.Dal.TableColumn bRest;
		
		public readonly DatabaseLibrary.Dal.TableColumn dateVerfall;
		
		public readonly DatabaseLibrary.Dal.TableColumn VersionHash;
		
		/// <summary>
		/// Bautoloeschen and Alterdaten start upper-case in C#, but their strings, bautoloeschen
		/// and alterdaten, are lower-case, whereas bKuerzung, bVerfallRest and bRest keep a
		/// lower-case b in both field and string.
		/// </summary>
		public readonly DatabaseLibrary.Dal.TableColumn Bautoloeschen;
		
		public readonly DatabaseLibrary.Dal.TableColumn Alterdaten;
		
		public PersonaleinrichtungTable(string alias) : 
				base("personaleinrichtung", alias) {
			this.EinrichtungID = new DatabaseLibrary.Dal.TableColumn(this, "EinrichtungID");
			// EinrichtungID is registered as key right after its creation, but autoInc is not set,
			// as in PagerTable and PersonengruppeTable.
			this.primaryKey = EinrichtungID;
			this.bKuerzung = new DatabaseLibrary.Dal.TableColumn(this, "bKuerzung");
			this.bVerfallRest = new DatabaseLibrary.Dal.TableColumn(this, "bVerfallRest");
			this.bRest = new DatabaseLibrary.Dal.TableColumn(this, "bRest");
			this.dateVerfall = new DatabaseLibrary.Dal.TableColumn(this, "dateVerfall");
			this.VersionHash = new DatabaseLibrary.Dal.TableColumn(this, "VersionHash");
			this.Bautoloeschen = new DatabaseLibrary.Dal.TableColumn(this, "bautoloeschen");
			this.Alterdaten = new DatabaseLibrary.Dal.TableColumn(this, "alterdaten");
		}
	}
}
#pragma warning restore 1591
