/*
 * Describes the maschine_bild table as three column objects, with MaschBildID as the
 * auto-increment primary key.
 */
using System;

namespace Fenvito.Dal.Schema
{
    /*** Table MaschineBild  ***/
    public sealed class MaschineBildTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn MaschBildID;
        public readonly DatabaseLibrary.Dal.TableColumn MaschineID;
        public readonly DatabaseLibrary.Dal.TableColumn BlobBild;

        public MaschineBildTable(String alias) : base("maschine_bild", alias)
        {
            MaschBildID = new DatabaseLibrary.Dal.TableColumn(this, "MaschBildID");
            primaryKey = MaschBildID;
            autoInc = true;
            // The field MaschineID maps to an all-upper-case column string, "MASCHINEID".
            MaschineID = new DatabaseLibrary.Dal.TableColumn(this, "MASCHINEID");
            BlobBild = new DatabaseLibrary.Dal.TableColumn(this, "blobBild");
        }
    }
}
