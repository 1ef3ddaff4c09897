/*
 * Describes the maschinenmeldung table as seven column objects, with MeldungsID as the
 * auto-increment primary key. The alias is passed unchanged to the Table base class.
 */
using System;

namespace Fenvito.Dal.Schema
{
    /*** Table Maschinenmeldung  ***/
    public sealed class MaschinenmeldungTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn MeldungsID;
        public readonly DatabaseLibrary.Dal.TableColumn RessourcenHeaderID;
        public readonly DatabaseLibrary.Dal.TableColumn PersID;
        public readonly DatabaseLibrary.Dal.TableColumn DatetimeVon;
        public readonly DatabaseLibrary.Dal.TableColumn DatetimeBis;
        public readonly DatabaseLibrary.Dal.TableColumn aBeschreibung;
        public readonly DatabaseLibrary.Dal.TableColumn eTyp;

        public MaschinenmeldungTable(String alias) : base("maschinenmeldung", alias)
        {
            MeldungsID = new DatabaseLibrary.Dal.TableColumn(this, "MeldungsID");
            primaryKey = MeldungsID;
            // autoInc comes after primaryKey has been set to MeldungsID, the table's key column.
            autoInc = true;
            RessourcenHeaderID = new DatabaseLibrary.Dal.TableColumn(this, "RessourcenHeaderID");
            PersID = new DatabaseLibrary.Dal.TableColumn(this, "PersID");
            // The fields DatetimeVon and DatetimeBis start upper-case, but their column strings
            // are "datetimeVon" and "datetimeBis".
            DatetimeVon = new DatabaseLibrary.Dal.TableColumn(this, "datetimeVon");
            DatetimeBis = new DatabaseLibrary.Dal.TableColumn(this, "datetimeBis");
            aBeschreibung = new DatabaseLibrary.Dal.TableColumn(this, "aBeschreibung");
            eTyp = new DatabaseLibrary.Dal.TableColumn(this, "eTyp");
        }
    }
}
