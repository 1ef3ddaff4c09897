/*
 * Describes the aufgabenanhang table under a given alias as six column objects, with
 * AufgabenAnhangID as primaryKey and autoInc set.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class AufgabenanhangTable : Table
	{
		public readonly TableColumn AufgabenAnhangID;
		public readonly TableColumn AufgabeID;
		public readonly TableColumn eTyp;
		public readonly TableColumn ObjektID;
		public readonly TableColumn aBemerkungen;
		public readonly TableColumn eStatus;

		public AufgabenanhangTable(string alias) : base("aufgabenanhang", alias)
		{
			AufgabenAnhangID = new TableColumn(this, "AufgabenAnhangID");
			this.primaryKey = AufgabenAnhangID;
			this.autoInc = true;

			// The column is AufgabeID in the singular, while AufgabenTable names its key
			// AufgabenID. The strings differ, so these are distinct column names.
			AufgabeID = new TableColumn(this, "AufgabeID");

			eTyp = new TableColumn(this, "eTyp");

			ObjektID = new TableColumn(this, "ObjektID");

			aBemerkungen = new TableColumn(this, "aBemerkungen");

			eStatus = new TableColumn(this, "eStatus");
		}
	}
}
