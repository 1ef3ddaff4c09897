/*
 * Declares the sprachtext table for the data layer. The constructor passes the table name and the
 * caller's alias to Table, then builds three readonly columns, each bound to this instance.
 * TexteID and SprachID are each assigned to primaryKey in turn, and no autoInc flag is set.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class SprachtextTable : Table
    {
        public readonly TableColumn TexteID;
        public readonly TableColumn SprachID;
        public readonly TableColumn aText;

        public SprachtextTable(string alias)
            : base("sprachtext", alias)
        {
            TexteID = new TableColumn(this, "TexteID");
            primaryKey = TexteID;
            SprachID = new TableColumn(this, "SprachID");
            primaryKey = SprachID;
            aText= new TableColumn(this, "aText");
        }
    }
}
