/*
 * Describes the kontenkategorie table: the constructor passes name and alias to Table, sets
 * KontenkategorieID as the auto-increment primary key, then creates the label, number, three group
 * and version columns.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KontenkategorieTable : Table
    {
		public readonly TableColumn KontenkategorieID;
		public readonly TableColumn aBezeichnung;
		public readonly TableColumn Nummer;
		public readonly TableColumn GruppeID0;
		public readonly TableColumn GruppeID1;
		public readonly TableColumn GruppeID2;
		public readonly TableColumn SKRNummer;
		public readonly TableColumn VersionHash;
 
		public KontenkategorieTable(string alias) : base("kontenkategorie", alias)
		{
			KontenkategorieID = new TableColumn(this, "KontenkategorieID");
			primaryKey = KontenkategorieID;
			autoInc = true;
			aBezeichnung = new TableColumn(this, "aBezeichnung");
			Nummer = new TableColumn(this, "Nummer");
			// GruppeID0 to GruppeID2 are three separate columns, not one indexed column.
			GruppeID0 = new TableColumn(this, "GruppeID0");
			GruppeID1 = new TableColumn(this, "GruppeID1");
			GruppeID2 = new TableColumn(this, "GruppeID2");
			SKRNummer = new TableColumn(this, "SKRNummer");
			VersionHash = new TableColumn(this, "VersionHash");
		}
	}
}
