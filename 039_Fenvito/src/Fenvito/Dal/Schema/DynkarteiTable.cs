using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// dynkartei schema.
	/// </summary>
	public sealed class DynkarteiTable : Table
	{
		/// <summary>
		/// dynkartei.dynKarteiID representation object.
		/// </summary>
		public readonly TableColumn DynKarteiID;

		/// <summary>
		/// dynkartei.aTabControlGuid representation object.
		/// </summary>
		public readonly TableColumn aTabControlGuid;

		/// <summary>
		/// dynkartei.aKartei representation object.
		/// </summary>
		public readonly TableColumn aKartei;

		/// <summary>
		/// DynkarteiTable constructor.
		/// </summary>
		public DynkarteiTable(string alias)
			: base("dynkartei", alias)
		{
			// The field is DynKarteiID, but the column text starts lowercase, "dynKarteiID". Keep
			// the string as it is.
			this.DynKarteiID = new TableColumn(this, "dynKarteiID");
			this.primaryKey = this.DynKarteiID;
			// DynKarteiID is the auto-numbered key. aTabControlGuid also appears in dynsynapse.
			this.autoInc = true;
			this.aTabControlGuid = new TableColumn(this, "aTabControlGuid");
			this.aKartei = new TableColumn(this, "aKartei");
		} // constructor.
	} // class DynkarteiTable.
} // namespace Fenvito.Dal.Schema.
