/*
 * Maps the table "tage" with three columns, with TagID as the primary key; this constructor does
 * not assign autoInc.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class TageTable : Table
    {
        public readonly TableColumn TagID;
        public readonly TableColumn Tag;
        public readonly TableColumn aTagValue;

        public TageTable(string alias) : base("tage", alias)
        {
            this.TagID = new TableColumn(this, "TagID");
            this.primaryKey = this.TagID;
            this.Tag = new TableColumn(this, "Tag");
            this.aTagValue = new TableColumn(this, "aTagValue");
        }
    }
}
