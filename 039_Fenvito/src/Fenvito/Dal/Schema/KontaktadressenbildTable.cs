/*
 * Describes the kontaktadressenbild table: the constructor passes name and alias to Table, sets an
 * auto-increment primary key, and adds a KontakteID and a Passbild column.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KontaktadressenbildTable : Table
    {
		public readonly TableColumn KontakteBildID;
		public readonly TableColumn KontakteID;
		public readonly TableColumn Passbild;
 
		public KontaktadressenbildTable(string alias) : base("kontaktadressenbild", alias)
		{
			KontakteBildID = new TableColumn(this, "KontakteBildID");
			primaryKey = KontakteBildID;
			autoInc = true;
			// Same column name as the primary key of KontaktadressenTable.
			KontakteID = new TableColumn(this, "KontakteID");
			Passbild = new TableColumn(this, "Passbild");
		}
	}
}
