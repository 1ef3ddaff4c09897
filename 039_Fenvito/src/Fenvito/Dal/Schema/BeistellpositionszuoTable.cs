/*
 * Describes the "beistellpositionszuo" table with three columns: two position IDs and fpMenge. The
 * constructor assigns primaryKey but, like BedarfslisteTable, never sets autoInc.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class BeistellpositionszuoTable : Table
    {
        public readonly TableColumn BestellungArtikelPositionID;
        public readonly TableColumn EinkaufArtikelPositionID;
        public readonly TableColumn fpMenge;

        public BeistellpositionszuoTable(string alias) : base("beistellpositionszuo", alias)
        {
            BestellungArtikelPositionID = new TableColumn(this, "BestellungArtikelPositionID");
            primaryKey = BestellungArtikelPositionID;
            EinkaufArtikelPositionID = new TableColumn(this, "EinkaufArtikelPositionID");
            primaryKey = EinkaufArtikelPositionID;
            // fpMenge uses the same string as the fpMenge column of BedarfslisteTable.
            fpMenge = new TableColumn(this, "fpMenge");
        }
    }
}
