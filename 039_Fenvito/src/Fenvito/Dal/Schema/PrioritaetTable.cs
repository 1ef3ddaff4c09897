/*
 * Describes the prioritaet table with two columns; PrioritaetID becomes primaryKey, and autoInc is
 * never set here.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class PrioritaetTable : Table
    {
        public readonly TableColumn PrioritaetID;
        public readonly TableColumn aBez;

        public PrioritaetTable(string alias) : base("prioritaet", alias)
        {
            this.PrioritaetID = new TableColumn(this, "PrioritaetID");
            this.primaryKey = this.PrioritaetID;
            this.aBez = new TableColumn(this, "aBez");
        }
    }
}
