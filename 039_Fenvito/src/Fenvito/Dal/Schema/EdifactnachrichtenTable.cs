using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// edifactnachrichten schema.
	/// </summary>
	public sealed class EdifactnachrichtenTable : Table
	{
		/// <summary>
		/// edifactnachrichten.EDIFACTNACHRICHTENID representation object.
		/// </summary>
		public readonly TableColumn EdifactnachrichtenID;

		/// <summary>
		/// edifactnachrichten.profil representation object.
		/// </summary>
		public readonly TableColumn Profil;

		/// <summary>
		/// edifactnachrichten.transaktion representation object.
		/// </summary>
		public readonly TableColumn Transaktion;

		/// <summary>
		/// edifactnachrichten.aObjekt representation object.
		/// </summary>
		public readonly TableColumn aObjekt;

		/// <summary>
		/// edifactnachrichten.nummer representation object.
		/// </summary>
		public readonly TableColumn Nummer;

		/// <summary>
		/// edifactnachrichten.gruppe representation object.
		/// </summary>
		public readonly TableColumn Gruppe;

		/// <summary>
		/// EdifactnachrichtenTable constructor.
		/// </summary>
		public EdifactnachrichtenTable(string alias)
			: base("edifactnachrichten", alias)
		{
			// The key column is created first, then set as primaryKey and flagged auto-numbered.
			// The column strings are upper case.
			this.EdifactnachrichtenID = new TableColumn(this, "EDIFACTNACHRICHTENID");
			this.primaryKey = this.EdifactnachrichtenID;
			this.autoInc = true;
			this.Profil = new TableColumn(this, "PROFIL");
			this.Transaktion = new TableColumn(this, "TRANSAKTION");
			// The field aObjekt maps to "AOBJEKT", upper case like the rest of this table.
			this.aObjekt = new TableColumn(this, "AOBJEKT");
			this.Nummer = new TableColumn(this, "NUMMER");
			this.Gruppe = new TableColumn(this, "GRUPPE");
		} // constructor.
	} // class EdifactnachrichtenTable.
} // namespace Fenvito.Dal.Schema.
