/*
 * Maps the lieferantenartikel_bilder table under a given alias; its table name contains an
 * underscore and is passed to the base exactly as written.
 */
namespace Fenvito.Dal.Schema
{
    public sealed class LieferantenartikelBilderTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn LieferantenartikelBildID;
        public readonly DatabaseLibrary.Dal.TableColumn LieferantenartikelID;
        public readonly DatabaseLibrary.Dal.TableColumn BlobBild;

        public LieferantenartikelBilderTable(string alias) : base("lieferantenartikel_bilder", alias)
        {
            LieferantenartikelBildID = new DatabaseLibrary.Dal.TableColumn(this, "LieferantenartikelBildID");
            // This is assigned once the key column exists, together with autoInc;
            // LieferantenartikelID and BlobBild follow as plain columns.
            primaryKey = LieferantenartikelBildID;
            autoInc = true;

            LieferantenartikelID = new DatabaseLibrary.Dal.TableColumn(this, "LieferantenartikelID");
            BlobBild = new DatabaseLibrary.Dal.TableColumn(this, "blobBild");
        }
    }
}
