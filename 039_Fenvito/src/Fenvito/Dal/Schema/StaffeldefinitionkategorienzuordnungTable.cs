/*
 * Declares the staffeldefinitionkategorienzuordnung table, which has two ID columns and nothing
 * else. Both are assigned to primaryKey in the order shown, and the constructor never sets
 * autoInc.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class StaffeldefinitionkategorienzuordnungTable : Table
    {
        public readonly TableColumn StaffeldefinitionID;
        public readonly TableColumn KategorienID;

        public StaffeldefinitionkategorienzuordnungTable(string alias)
            : base("staffeldefinitionkategorienzuordnung", alias)
        {
            StaffeldefinitionID = new TableColumn(this, "StaffeldefinitionID");
            primaryKey = StaffeldefinitionID;
            KategorienID= new TableColumn(this, "KategorienID");
            primaryKey = KategorienID;
        }
    }
}
