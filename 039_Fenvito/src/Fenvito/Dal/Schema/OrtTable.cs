/*
 * Builds the ort table: eight columns bound to this instance, with OrtID as auto-incrementing
 * primary key, plus BundID and LandID columns.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class OrtTable : Table
	{
		public readonly TableColumn OrtID;
        public readonly TableColumn BundID;
        public readonly TableColumn LandID;
        public readonly TableColumn aPLZ;
        public readonly TableColumn aOrt;
        public readonly TableColumn aVorwahl;
        public readonly TableColumn bBenutzerdefiniert;
        public readonly TableColumn VersionHash;

		/// <summary>
		/// Only the alias varies between instances, and the table name ort is fixed in the base
		/// call.
		/// </summary>
		public OrtTable(string alias) : base("ort", alias)
		{
			OrtID = new TableColumn(this, "OrtID"); primaryKey = OrtID; autoInc = true;
			BundID = new TableColumn(this, "BundID");
			LandID = new TableColumn(this, "LandID");
			aPLZ = new TableColumn(this, "aPLZ");
			aOrt = new TableColumn(this, "aOrt");
			aVorwahl = new TableColumn(this, "aVorwahl");
			bBenutzerdefiniert = new TableColumn(this, "bBenutzerdefiniert");
			// VersionHash uses the same column string as in OffenePostenTable and is the last
			// column created.
			VersionHash = new TableColumn(this, "VersionHash");
		}
	}
}
