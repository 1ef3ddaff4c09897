/*
 * Maps the "datagridviewcolumnsort" table with four columns; unlike the other schema classes here,
 * its constructor assigns neither primaryKey nor autoInc.
 */
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{

    public sealed class DatagridviewcolumnsortTable : Table
    {

        public readonly TableColumn DatagridViewID;
        public readonly TableColumn UserID;
        public readonly TableColumn SortColumnIdx;
        public readonly TableColumn bAsc;




        public DatagridviewcolumnsortTable(string alias) : base("datagridviewcolumnsort", alias)
        {


            // As in the indices table, the column string starts with a lower-case "d", unlike the
            // field name.
            DatagridViewID = new TableColumn(this, "datagridViewID");
            UserID = new TableColumn(this, "UserID");
            SortColumnIdx = new TableColumn(this, "SortColumnIdx");
            bAsc = new TableColumn(this, "bAsc");
        }
    }
}
