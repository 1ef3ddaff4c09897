/*
 * Declares the staffeldefinitioneneintrag table. The constructor passes the name and alias to
 * Table, creates its own auto-increment key, then creates a StaffeldefinitionID column, a quantity
 * column and six numbered fpVK columns.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class StaffeldefinitioneneintragTable : Table
    {
        public readonly TableColumn StaffeldefinitioneneintragID;
        public readonly TableColumn StaffeldefinitionID;
        public readonly TableColumn fpAbMenge;
        public readonly TableColumn fpVK1;
        public readonly TableColumn fpVK2;
        public readonly TableColumn fpVK3;
        public readonly TableColumn fpVK4;
        public readonly TableColumn fpVK5;
        public readonly TableColumn fpVK6;

        public StaffeldefinitioneneintragTable(string alias)
            : base("staffeldefinitioneneintrag", alias)
        {
            StaffeldefinitioneneintragID = new TableColumn(this, "StaffeldefinitioneneintragID");
            primaryKey = StaffeldefinitioneneintragID;
            autoInc = true;
            // This uses the same column name string as the key in StaffeldefinitionTable, but it
            // is a separate TableColumn object that belongs to this table instance.
            StaffeldefinitionID= new TableColumn(this, "StaffeldefinitionID");
            fpAbMenge= new TableColumn(this, "fpAbMenge");
            // fpVK1 to fpVK6 are created in numbered order. Adding another one needs both a
            // readonly field and an assignment here, because readonly fields can only be set in
            // the constructor.
            fpVK1= new TableColumn(this, "fpVK1");
            fpVK2= new TableColumn(this, "fpVK2");
            fpVK3= new TableColumn(this, "fpVK3");
            fpVK4= new TableColumn(this, "fpVK4");
            fpVK5= new TableColumn(this, "fpVK5");
            fpVK6= new TableColumn(this, "fpVK6");
        }
    }
}
