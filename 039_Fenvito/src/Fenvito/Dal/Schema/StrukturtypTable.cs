/*
 * Declares the strukturtyp table. The constructor passes the name and alias to Table, makes
 * StrukturTypID the auto-increment key, and then creates six more columns.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class StrukturtypTable : Table
    {
        public readonly TableColumn StrukturTypID;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn Lft;
        public readonly TableColumn Rgt;
        public readonly TableColumn Root;
        public readonly TableColumn bLoeschsperre;
        public readonly TableColumn aFullSubPath;

        public StrukturtypTable(string alias)
            : base("strukturtyp", alias)
        {
            StrukturTypID = new TableColumn(this, "StrukturTypID");
            primaryKey = StrukturTypID;
            autoInc = true;
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            // Lft, Rgt and Root map to the all lower-case strings lft, rgt and root. Only the
            // field names are capitalised.
            Lft = new TableColumn(this, "lft");
            Rgt = new TableColumn(this, "rgt");
            Root= new TableColumn(this, "root");
            bLoeschsperre= new TableColumn(this, "bLoeschsperre");
            // aFullSubPath is created last, and every column is bound to this instance.
            aFullSubPath= new TableColumn(this, "aFullSubPath");
        }
    }
}
