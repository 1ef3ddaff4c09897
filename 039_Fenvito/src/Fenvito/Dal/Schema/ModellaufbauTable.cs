/*
 * Builds the modellaufbau table: five columns bound to this instance, with ModellaufbauID as
 * auto-incrementing primary key.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class ModellaufbauTable : Table
	{
		public readonly TableColumn ModellaufbauID;
        public readonly TableColumn SchichtmodellID;
        public readonly TableColumn Wochennummer;
        public readonly TableColumn Wochentag;
        public readonly TableColumn SchichtID;

		public ModellaufbauTable(string alias) : base("modellaufbau", alias)
		{
			// The column strings are upper case, unlike the field names; each column carries the
			// string passed here.
			ModellaufbauID = new TableColumn(this, "MODELLAUFBAUID"); primaryKey = ModellaufbauID; autoInc = true;
			SchichtmodellID = new TableColumn(this, "SCHICHTMODELLID");
			Wochennummer = new TableColumn(this, "WOCHENNUMMER");
			Wochentag = new TableColumn(this, "WOCHENTAG");
			SchichtID = new TableColumn(this, "SCHICHTID");
		}
	}
}
