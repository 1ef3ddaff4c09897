using System.Windows.Forms;
using Npgsql;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	/// <summary>
	/// druckbelegstamm schema.
	/// </summary>
	public sealed class DruckbelegstammTable : Table
	{
		/// <summary>
		/// druckbelegstamm.DruckBelegSessionID representation object.
		/// </summary>
		public readonly TableColumn DruckBelegSessionID;

		/// <summary>
		/// druckbelegstamm.blobBild representation object.
		/// </summary>
		public readonly TableColumn BlobBild;

		/// <summary>
		/// druckbelegstamm.UserID representation object.
		/// </summary>
		public readonly TableColumn UserID;

		/// <summary>
		/// DruckbelegstammTable constructor.
		/// </summary>
		public DruckbelegstammTable(string alias)
			: base("druckbelegstamm", alias)
		{
			// The key column must be created before primaryKey is assigned. Reversing the two
			// lines would store null as the key.
			this.DruckBelegSessionID = new TableColumn(this, "DruckBelegSessionID");
			this.primaryKey = this.DruckBelegSessionID;
			// The key is marked as auto-numbered, matching DruckBelegSessionID, which also appears
			// in druckbeleg.
			this.autoInc = true;
			this.BlobBild = new TableColumn(this, "blobBild");
			this.UserID = new TableColumn(this, "UserID");
		} // constructor.
	} // class DruckbelegstammTable.
} // namespace Fenvito.Dal.Schema.
