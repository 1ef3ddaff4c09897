/*
 * Describes the kontenauswertung table: the constructor passes name and alias to Table, sets
 * KontenauswertungID as the auto-increment primary key, then creates the position, account,
 * number, label and two value columns.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KontenauswertungTable : Table
    {
		public readonly TableColumn KontenauswertungID;
		public readonly TableColumn PositionID;
		public readonly TableColumn SachkontoID;
		public readonly TableColumn Nummer;
		public readonly TableColumn aBezeichnung;
		public readonly TableColumn fpWert1;
		public readonly TableColumn fpWert2;
 
		public KontenauswertungTable(string alias) : base("kontenauswertung", alias)
		{
			KontenauswertungID = new TableColumn(this, "KontenauswertungID");
			primaryKey = KontenauswertungID;
			autoInc = true;
			PositionID = new TableColumn(this, "PositionID");
			// Each column object is created with this, so it belongs to this instance and its
			// alias.
			SachkontoID = new TableColumn(this, "SachkontoID");
			Nummer = new TableColumn(this, "Nummer");
			aBezeichnung = new TableColumn(this, "aBezeichnung");
			fpWert1 = new TableColumn(this, "fpWert1");
			fpWert2 = new TableColumn(this, "fpWert2");
		}
	}
}
