/*
 * Describes the maschinenprotokoll table as six column objects. ProtokollID is the auto-increment
 * primary key, and every column string is written fully in upper case.
 */
using System;

namespace Fenvito.Dal.Schema
{
    /*** Table Maschinenprotokoll  ***/
    public sealed class MaschinenprotokollTable : DatabaseLibrary.Dal.Table
    {
        public readonly DatabaseLibrary.Dal.TableColumn ProtokollID;
        public readonly DatabaseLibrary.Dal.TableColumn WartungID;
        public readonly DatabaseLibrary.Dal.TableColumn eTyp;
        public readonly DatabaseLibrary.Dal.TableColumn dateErstelltam;
        public readonly DatabaseLibrary.Dal.TableColumn dateLetzteaenderung;
        public readonly DatabaseLibrary.Dal.TableColumn aText;

        public MaschinenprotokollTable(String alias) : base("maschinenprotokoll", alias)
        {
            // The column strings differ from the field names in case only, for example
            // dateErstelltam maps to "DATEERSTELLTAM".
            ProtokollID = new DatabaseLibrary.Dal.TableColumn(this, "PROTOKOLLID");
            primaryKey = ProtokollID;
            autoInc = true;
            WartungID = new DatabaseLibrary.Dal.TableColumn(this, "WARTUNGID");
            eTyp = new DatabaseLibrary.Dal.TableColumn(this, "ETYP");
            dateErstelltam = new DatabaseLibrary.Dal.TableColumn(this, "DATEERSTELLTAM");
            dateLetzteaenderung = new DatabaseLibrary.Dal.TableColumn(this, "DATELETZTEAENDERUNG");
            aText = new DatabaseLibrary.Dal.TableColumn(this, "ATEXT");
        }
    }
}
