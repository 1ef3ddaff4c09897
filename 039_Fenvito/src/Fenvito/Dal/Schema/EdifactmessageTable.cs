using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// edifactmessage schema.
	/// </summary>
	public sealed class EdifactmessageTable : Table
	{
		/// <summary>
		/// edifactmessage.EDIFACTMESSAGESID representation object.
		/// </summary>
		public readonly TableColumn EdifactmessagesID;

		/// <summary>
		/// edifactmessage.aTyp representation object.
		/// </summary>
		public readonly TableColumn aTyp;

		/// <summary>
		/// edifactmessage.aVersion representation object.
		/// </summary>
		public readonly TableColumn aVersion;

		/// <summary>
		/// edifactmessage.blobMessage representation object.
		/// </summary>
		public readonly TableColumn bLobmessage;

		/// <summary>
		/// EdifactmessageTable constructor.
		/// </summary>
		public EdifactmessageTable(string alias)
			: base("edifactmessage", alias)
		{
			// The key column is created before it is set as primaryKey and flagged auto-numbered.
			this.EdifactmessagesID = new TableColumn(this, "EDIFACTMESSAGESID");
			this.primaryKey = this.EdifactmessagesID;
			this.autoInc = true;
			this.aTyp = new TableColumn(this, "ATYP");
			this.aVersion = new TableColumn(this, "AVERSION");
			// The field bLobmessage maps to the column "BLOBMESSAGE", written in upper case.
			this.bLobmessage = new TableColumn(this, "BLOBMESSAGE");
		} // constructor.
	} // class EdifactmessageTable.
} // namespace Fenvito.Dal.Schema.
