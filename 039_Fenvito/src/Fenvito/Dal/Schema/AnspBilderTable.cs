/*
 * Describes the table "ansp_bilder", whose name has an underscore unlike the class name;
 * AnspBildID is primaryKey with autoInc set, and BlobBild passes the name "blobBild".
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class AnspBilderTable : Table
    {
        public readonly TableColumn AnspBildID;
        public readonly TableColumn AnspID;
        public readonly TableColumn BlobBild;

        public AnspBilderTable(string alias) : base("ansp_bilder", alias)
        {
            AnspBildID = new TableColumn(this, "AnspBildID");
            primaryKey = AnspBildID;
            autoInc = true;
            AnspID = new TableColumn(this, "AnspID");
            BlobBild = new TableColumn(this, "blobBild");
        }
    }
}
