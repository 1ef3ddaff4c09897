/*
 * Describes the arbeitsgangberichttabelle table under the caller's alias, exposing eight
 * TableColumn fields created in the constructor and bound to this instance; like
 * ArbeitsgangberichtTable it assigns no primaryKey.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ArbeitsgangberichttabelleTable : Table
    {
        public ArbeitsgangberichttabelleTable(string alias) : base("arbeitsgangberichttabelle", alias)
        {
            // PPSBerichtID is also a column string of ArbeitsgangberichtTable, so both tables
            // carry a column of that name.
            PPSBerichtID = new TableColumn(this, "PPSBerichtID");
            LaufendeNummer = new TableColumn(this, "LaufendeNummer");
            Formatierung = new TableColumn(this, "Formatierung");
            // aSpalte1 to aSpalte4 are four separate columns, each with its own field and
            // TableColumn.
            aSpalte1 = new TableColumn(this, "aSpalte1");
            aSpalte2 = new TableColumn(this, "aSpalte2");
            aSpalte3 = new TableColumn(this, "aSpalte3");
            aSpalte4 = new TableColumn(this, "aSpalte4");
            Wert = new TableColumn(this, "Wert");
        }
        public readonly TableColumn PPSBerichtID;
        public readonly TableColumn LaufendeNummer;
        public readonly TableColumn Formatierung;
        public readonly TableColumn aSpalte1;
        public readonly TableColumn aSpalte2;
        public readonly TableColumn aSpalte3;
        public readonly TableColumn aSpalte4;
        public readonly TableColumn Wert;
    }
}
