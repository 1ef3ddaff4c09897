/*
 * Describes the kennzahlen_bilder table: the constructor passes name and alias to Table, sets an
 * auto-increment primary key, and creates four blob columns next to the KZID column.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class KennzahlenBilderTable : Table
    {
		public readonly TableColumn KennzahlenBildID;
		public readonly TableColumn KzID;
		public readonly TableColumn BlobBild;
		public readonly TableColumn BlobBildENG;
		public readonly TableColumn BlobBildSPA;
		public readonly TableColumn BlobBildFRE;
 
		public KennzahlenBilderTable(string alias) : base("kennzahlen_bilder", alias)
		{
			KennzahlenBildID = new TableColumn(this, "KennzahlenBildID");
			primaryKey = KennzahlenBildID;
			autoInc = true;
			// The field KzID maps to the column spelled KZID, the same column name that
			// KennzahlenTable uses for its primary key.
			KzID = new TableColumn(this, "KZID");
			BlobBild = new TableColumn(this, "blobBild");
			BlobBildENG = new TableColumn(this, "blobBildENG");
			BlobBildSPA = new TableColumn(this, "blobBildSPA");
			BlobBildFRE = new TableColumn(this, "blobBildFRE");
		}
	}
}
