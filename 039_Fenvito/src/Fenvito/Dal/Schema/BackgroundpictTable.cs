/*
 * Describes the backgroundpict table under a given alias as three column objects, with BildID as
 * primaryKey and autoInc set.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
	public sealed class BackgroundpictTable : Table
	{
		public readonly TableColumn BildID;
		public readonly TableColumn BlobBild;
		public readonly TableColumn aName;

		public BackgroundpictTable(string alias) : base("backgroundpict", alias)
		{
			BildID = new TableColumn(this, "BildID");
			this.primaryKey = BildID;
			this.autoInc = true;

			// The column string is blobBild, with a lower-case b, although the field is named
			// BlobBild.
			BlobBild = new TableColumn(this, "blobBild");

			aName = new TableColumn(this, "aName");
		}
	}
}
