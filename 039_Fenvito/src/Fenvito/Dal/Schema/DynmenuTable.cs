using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// dynmenu schema.
	/// </summary>
	public sealed class DynmenuTable : Table
	{
		/// <summary>
		/// dynmenu.DynMenuID representation object.
		/// </summary>
		public readonly TableColumn DynMenuID;

		/// <summary>
		/// dynmenu.aClass representation object.
		/// </summary>
		public readonly TableColumn aClass;

		/// <summary>
		/// dynmenu.aMenuPath representation object.
		/// </summary>
		public readonly TableColumn aMenuPath;

		/// <summary>
		/// dynmenu.aDll representation object.
		/// </summary>
		public readonly TableColumn aDll;

		/// <summary>
		/// dynmenu.bUnderneath representation object.
		/// </summary>
		public readonly TableColumn bUnderneath;

		/// <summary>
		/// dynmenu.aText representation object.
		/// </summary>
		public readonly TableColumn aText;

		/// <summary>
		/// dynmenu.VersionHash representation object.
		/// </summary>
		public readonly TableColumn VersionHash;

		/// <summary>
		/// DynmenuTable constructor.
		/// </summary>
		public DynmenuTable(string alias)
			: base("dynmenu", alias)
		{
			// The key column is assigned before primaryKey and autoInc, which both depend on it.
			this.DynMenuID = new TableColumn(this, "DynMenuID");
			this.primaryKey = this.DynMenuID;
			this.autoInc = true;
			this.aClass = new TableColumn(this, "aClass");
			this.aMenuPath = new TableColumn(this, "aMenuPath");
			this.aDll = new TableColumn(this, "aDll");
			this.bUnderneath = new TableColumn(this, "bUnderneath");
			this.aText = new TableColumn(this, "aText");
			this.VersionHash = new TableColumn(this, "VersionHash");
		} // constructor.
	} // class DynmenuTable.
} // namespace Fenvito.Dal.Schema.
