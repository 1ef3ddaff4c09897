using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// edifactgruppen schema.
	/// </summary>
	public sealed class EdifactgruppenTable : Table
	{
		/// <summary>
		/// edifactgruppen.EDIFACTGRUPPENREFERENZNUMMERNID representation object.
		/// </summary>
		public readonly TableColumn EdifactgruppenreferenznummernID;

		/// <summary>
		/// edifactgruppen.nummer representation object.
		/// </summary>
		public readonly TableColumn Nummer;

		/// <summary>
		/// EdifactgruppenTable constructor.
		/// </summary>
		public EdifactgruppenTable(string alias)
			: base("edifactgruppen", alias)
		{
			// The EDIFACT maps give column names in upper case, unlike the other tables. The
			// strings are kept exactly as written.
			this.EdifactgruppenreferenznummernID = new TableColumn(this, "EDIFACTGRUPPENREFERENZNUMMERNID");
			this.primaryKey = this.EdifactgruppenreferenznummernID;
			this.autoInc = true;
			// The field is Nummer, but the column string is "NUMMER".
			this.Nummer = new TableColumn(this, "NUMMER");
		} // constructor.
	} // class EdifactgruppenTable.
} // namespace Fenvito.Dal.Schema.
