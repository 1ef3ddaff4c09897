/*
 * Describes the kostenbereich table: the constructor passes name and alias to Table, sets
 * KostenbereichID as the auto-increment primary key, then creates seven further columns.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KostenbereichTable : Table
    {
		public readonly TableColumn KostenbereichID;
		public readonly TableColumn Nummer;
		public readonly TableColumn aBezeichnung;
		public readonly TableColumn aBemerkung;
		public readonly TableColumn fpGKF;
		public readonly TableColumn bStandard;
		public readonly TableColumn bObligatorisch;
		public readonly TableColumn VersionHash;
 
		public KostenbereichTable(string alias) : base("kostenbereich", alias)
		{
			// KostenstelleTable declares a column with this same name, KostenbereichID.
			KostenbereichID = new TableColumn(this, "KostenbereichID");
			primaryKey = KostenbereichID;
			autoInc = true;
			Nummer = new TableColumn(this, "Nummer");
			aBezeichnung = new TableColumn(this, "aBezeichnung");
			aBemerkung = new TableColumn(this, "aBemerkung");
			fpGKF = new TableColumn(this, "fpGKF");
			bStandard = new TableColumn(this, "bStandard");
			bObligatorisch = new TableColumn(this, "bObligatorisch");
			VersionHash = new TableColumn(this, "VersionHash");
		}
	}
}
