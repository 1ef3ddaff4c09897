/*
 * Describes the awbereiche table under a given alias as five column objects, with BereichID as
 * primaryKey and autoInc set.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class AwbereicheTable : Table
	{
		public readonly TableColumn BereichID;
		public readonly TableColumn aName;
		public readonly TableColumn ModulID;
		public readonly TableColumn aEinstiegspunkt;
		public readonly TableColumn bIsExport;

		public AwbereicheTable(string alias) : base("awbereiche", alias)
		{
			BereichID = new TableColumn(this, "BereichID");
			this.primaryKey = BereichID;
			this.autoInc = true;

			aName = new TableColumn(this, "aName");

			// ModulID uses the same column name as the key of AwmoduleTable, but this class
			// declares no link between them.
			ModulID = new TableColumn(this, "ModulID");

			aEinstiegspunkt = new TableColumn(this, "aEinstiegspunkt");

			bIsExport = new TableColumn(this, "bIsExport");
		}
	}
}
