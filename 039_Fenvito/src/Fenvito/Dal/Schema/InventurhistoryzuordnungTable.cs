// ReSharper disable All
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Mapping for "inventurhistoryzuordnung" with only HistoryID and InventurID. Unlike the other
    /// tables here, its constructor sets neither primaryKey nor autoInc.
    /// </summary>
    public sealed class InventurhistoryzuordnungTable : Table
    {
        public readonly TableColumn HistoryID;
        public readonly TableColumn InventurID;
        
        public InventurhistoryzuordnungTable(string alias) : base("inventurhistoryzuordnung", alias)
        {
            HistoryID = new TableColumn(this, "HistoryID");
            InventurID = new TableColumn(this, "InventurID");
        }
    }
}
