/*
 * Describes the arbeitshistorie table under the caller's alias, with HistorieID as primaryKey and
 * autoInc set to true, plus columns for exit and entry dates, PersID, LeihArbID and eArt.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ArbeitshistorieTable : Table
    {
        public ArbeitshistorieTable(string alias) : base("arbeitshistorie", alias)
        {
            HistorieID = new TableColumn(this, "HistorieID");
            this.primaryKey = this.HistorieID;
            this.autoInc = true;
            dateAustritt = new TableColumn(this, "dateAustritt");
            dateEintritt = new TableColumn(this, "dateEintritt");
            // PersID and LeihArbID are two separate columns, as in AnwesenheitTable.
            PersID = new TableColumn(this, "PersID");
            LeihArbID = new TableColumn(this, "LeihArbID");
            eArt = new TableColumn(this, "eArt");
        }
        public readonly TableColumn HistorieID;
        public readonly TableColumn dateAustritt;
        public readonly TableColumn dateEintritt;
        public readonly TableColumn PersID;
        public readonly TableColumn LeihArbID;
        public readonly TableColumn eArt;
    }
}
