using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// edifactqualifier schema.
	/// </summary>
	public sealed class EdifactqualifierTable : Table
	{
		/// <summary>
		/// edifactqualifier.EDIFACTQUALIFIERID representation object.
		/// </summary>
		public readonly TableColumn EdifactqualifierID;

		/// <summary>
		/// edifactqualifier.aVersion representation object.
		/// </summary>
		public readonly TableColumn aVersion;

		/// <summary>
		/// edifactqualifier.aCode representation object.
		/// </summary>
		public readonly TableColumn aCode;

		/// <summary>
		/// edifactqualifier.blobQualifier representation object.
		/// </summary>
		public readonly TableColumn bLobqualifier;

		/// <summary>
		/// EdifactqualifierTable constructor.
		/// </summary>
		public EdifactqualifierTable(string alias)
			: base("edifactqualifier", alias)
		{
			// The key column is created first, then set as primaryKey and flagged auto-numbered.
			this.EdifactqualifierID = new TableColumn(this, "EDIFACTQUALIFIERID");
			this.primaryKey = this.EdifactqualifierID;
			this.autoInc = true;
			this.aVersion = new TableColumn(this, "AVERSION");
			this.aCode = new TableColumn(this, "ACODE");
			// The field bLobqualifier maps to the column "BLOBQUALIFIER", written in upper case.
			this.bLobqualifier = new TableColumn(this, "BLOBQUALIFIER");
		} // constructor.
	} // class EdifactqualifierTable.
} // namespace Fenvito.Dal.Schema.
