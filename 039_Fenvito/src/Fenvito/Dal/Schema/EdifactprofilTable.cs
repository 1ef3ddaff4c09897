using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// edifactprofil schema.
	/// </summary>
	public sealed class EdifactprofilTable : Table
	{
		/// <summary>
		/// edifactprofil.EDIFACTPROFILID representation object.
		/// </summary>
		public readonly TableColumn EdifactprofilID;

		/// <summary>
		/// edifactprofil.aName representation object.
		/// </summary>
		public readonly TableColumn aName;

		/// <summary>
		/// edifactprofil.aTyp representation object.
		/// </summary>
		public readonly TableColumn aTyp;

		/// <summary>
		/// edifactprofil.blobProfil representation object.
		/// </summary>
		public readonly TableColumn bLobprofil;

		/// <summary>
		/// EdifactprofilTable constructor.
		/// </summary>
		public EdifactprofilTable(string alias)
			: base("edifactprofil", alias)
		{
			// The key column is created first, then set as primaryKey and flagged auto-numbered.
			this.EdifactprofilID = new TableColumn(this, "EDIFACTPROFILID");
			this.primaryKey = this.EdifactprofilID;
			this.autoInc = true;
			this.aName = new TableColumn(this, "ANAME");
			this.aTyp = new TableColumn(this, "ATYP");
			// The field bLobprofil maps to the column "BLOBPROFIL", written in upper case.
			this.bLobprofil = new TableColumn(this, "BLOBPROFIL");
		} // constructor.
	} // class EdifactprofilTable.
} // namespace Fenvito.Dal.Schema.
