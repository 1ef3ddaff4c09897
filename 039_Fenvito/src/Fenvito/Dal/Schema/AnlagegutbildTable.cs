/*
 * Describes the three-column table "anlagegutbild", with AnlagegutBildID as primaryKey and autoInc
 * set.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class AnlagegutbildTable : Table
    {
        public readonly TableColumn AnlagegutBildID;
        public readonly TableColumn AnlagegutID;
        public readonly TableColumn BlobAnlagegutBild;

        public AnlagegutbildTable(string alias) : base("anlagegutbild", alias)
        {
            AnlagegutBildID = new TableColumn(this, "AnlagegutBildID");
            primaryKey = AnlagegutBildID;
            autoInc = true;
            AnlagegutID = new TableColumn(this, "AnlagegutID");
            // The name passed is "blobAnlagegutBild" with a lowercase b, while the field is
            // BlobAnlagegutBild.
            BlobAnlagegutBild = new TableColumn(this, "blobAnlagegutBild");
        }
    }
}
