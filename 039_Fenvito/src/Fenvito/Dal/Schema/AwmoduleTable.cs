/*
 * Describes the awmodule table under a given alias as three column objects: ModulID, which is set
 * as primaryKey with autoInc, plus aModulName and aDll.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class AwmoduleTable : Table
	{
		public readonly TableColumn ModulID;
		public readonly TableColumn aModulName;
		public readonly TableColumn aDll;

		public AwmoduleTable(string alias) : base("awmodule", alias)
		{
			ModulID = new TableColumn(this, "ModulID");
			this.primaryKey = ModulID;
			this.autoInc = true;

			aModulName = new TableColumn(this, "aModulName");

			aDll = new TableColumn(this, "aDll");
		}
	}
}
