/*
 * Describes the krankenkasse table: the constructor passes name and alias to Table, sets
 * KrankenkasseID as the auto-increment primary key, and adds a name and a LandID column.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KrankenkasseTable : Table
    {
		public readonly TableColumn KrankenkasseID;
		public readonly TableColumn aKrankenkasse;
		public readonly TableColumn LandID;
 
		public KrankenkasseTable(string alias) : base("krankenkasse", alias)
		{
			KrankenkasseID = new TableColumn(this, "KrankenkasseID");
			primaryKey = KrankenkasseID;
			autoInc = true;
			aKrankenkasse = new TableColumn(this, "aKrankenkasse");
			LandID = new TableColumn(this, "LandID");
		}
	}
}
