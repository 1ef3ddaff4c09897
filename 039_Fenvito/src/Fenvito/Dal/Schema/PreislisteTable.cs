/*
 * Describes the preisliste table with two columns, making PreisListeID the primaryKey without
 * setting autoInc.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class PreislisteTable : Table
    {
        public readonly TableColumn PreisListeID;
        public readonly TableColumn aBez;

        public PreislisteTable(string alias) : base("preisliste", alias)
        {
            this.PreisListeID = new TableColumn(this, "PreisListeID");
            this.primaryKey = this.PreisListeID;
            this.aBez = new TableColumn(this, "aBez");
        }
    }
}
