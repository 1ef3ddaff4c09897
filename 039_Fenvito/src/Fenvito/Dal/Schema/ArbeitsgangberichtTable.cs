/*
 * Describes the arbeitsgangbericht table under the caller's alias, with six TableColumn fields
 * built in the constructor; unlike most tables here it assigns no primaryKey and sets no autoInc.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ArbeitsgangberichtTable : Table
    {
        public ArbeitsgangberichtTable(string alias) : base("arbeitsgangbericht", alias)
        {
            PPSBerichtID = new TableColumn(this, "PPSBerichtID");
            ArbeitsgangID = new TableColumn(this, "ArbeitsgangID");
            KostenstelleID = new TableColumn(this, "KostenstelleID");
            dateVon = new TableColumn(this, "dateVon");
            dateBis = new TableColumn(this, "dateBis");
            // Field Eignorefix is passed the lowercase string eignorefix.
            Eignorefix = new TableColumn(this, "eignorefix");
        }
        public readonly TableColumn PPSBerichtID;
        public readonly TableColumn ArbeitsgangID;
        public readonly TableColumn KostenstelleID;
        public readonly TableColumn dateVon;
        public readonly TableColumn dateBis;
        public readonly TableColumn Eignorefix;
    }
}
