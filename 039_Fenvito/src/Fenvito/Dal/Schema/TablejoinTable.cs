/*
 * Maps the table "tablejoin" with seven columns, with TableJoinID as the primary key and autoInc
 * set. Next to its key it maps the ID columns BenutzerReportID, TabelleID, JoinTableID and
 * JoinColumnID, along with aAlias and eJoinType. The class only names these columns and declares
 * no relation between them.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class TablejoinTable : Table
    {
        public readonly TableColumn TableJoinID;
        public readonly TableColumn BenutzerReportID;
        public readonly TableColumn TabelleID;
        public readonly TableColumn aAlias;
        public readonly TableColumn eJoinType;
        public readonly TableColumn JoinTableID;
        public readonly TableColumn JoinColumnID;

        public TablejoinTable(string alias) : base("tablejoin", alias)
        {
            this.TableJoinID = new TableColumn(this, "TableJoinID");
            this.primaryKey = this.TableJoinID;
            this.autoInc = true;
            this.BenutzerReportID = new TableColumn(this, "BenutzerReportID");
            this.TabelleID = new TableColumn(this, "TabelleID");
            this.aAlias = new TableColumn(this, "aAlias");
            this.eJoinType = new TableColumn(this, "eJoinType");
            this.JoinTableID = new TableColumn(this, "JoinTableID");
            this.JoinColumnID = new TableColumn(this, "JoinColumnID");
        }
    }
}
