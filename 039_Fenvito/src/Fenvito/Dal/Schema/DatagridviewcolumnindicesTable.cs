/*
 * Maps the "datagridviewcolumnindices" table; the constructor assigns primaryKey three times,
 * after creating DatagridViewID, UserID and PhysicalIndex, and it never sets autoInc.
 */
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{

    public sealed class DatagridviewcolumnindicesTable : Table
    {

        public readonly TableColumn DatagridViewID;
        public readonly TableColumn UserID;
        public readonly TableColumn PhysicalIndex;
        public readonly TableColumn Virtualindex;
        public readonly TableColumn Width;
        public readonly TableColumn bVisible;
        public readonly TableColumn aName;




        public DatagridviewcolumnindicesTable(string alias) : base("datagridviewcolumnindices", alias)
        {


            // The column string is "datagridViewID" with a lower-case first letter, unlike the
            // field name, and the string is what the column is created with.
            DatagridViewID = new TableColumn(this, "datagridViewID");
            this.primaryKey = this.DatagridViewID;
            UserID = new TableColumn(this, "UserID");
            this.primaryKey = this.UserID;
            PhysicalIndex = new TableColumn(this, "PhysicalIndex");
            this.primaryKey = this.PhysicalIndex;
            Virtualindex = new TableColumn(this, "Virtualindex");
            Width = new TableColumn(this, "Width");
            bVisible = new TableColumn(this, "bVisible");
            aName = new TableColumn(this, "aName");
        }
    }
}
