/*
 * Describes the mandantensprache table as six column objects. MandantenspracheID is marked as the
 * auto-increment primary key.
 */
using System;

namespace Fenvito.Dal.Schema
{
    /*** Table Mandantensprache  ***/
    public sealed class MandantenspracheTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn MandantenspracheID;
        public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
        public readonly DatabaseLibrary.Dal.TableColumn SprachID;
        public readonly DatabaseLibrary.Dal.TableColumn Version;
        public readonly DatabaseLibrary.Dal.TableColumn aCultureName;
        public readonly DatabaseLibrary.Dal.TableColumn Iso6392b;

        public MandantenspracheTable(String alias) : base("mandantensprache", alias)
        {
            MandantenspracheID = new DatabaseLibrary.Dal.TableColumn(this, "MandantenspracheID");
            primaryKey = MandantenspracheID;
            // autoInc is set right after primaryKey and applies to the table's key column,
            // MandantenspracheID.
            autoInc = true;
            aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
            SprachID = new DatabaseLibrary.Dal.TableColumn(this, "SprachID");
            Version = new DatabaseLibrary.Dal.TableColumn(this, "Version");
            aCultureName = new DatabaseLibrary.Dal.TableColumn(this, "aCultureName");
            // The field Iso6392b maps to the column string "ISO639_2B". The upper case and the
            // underscore exist only in the string.
            Iso6392b = new DatabaseLibrary.Dal.TableColumn(this, "ISO639_2B");
        }
    }
}
