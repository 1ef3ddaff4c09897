/*
 * Declares the staffeldefinition table. The constructor hands the fixed table name and the
 * caller's alias to Table, then creates four columns and makes StaffeldefinitionID the
 * auto-increment key.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class StaffeldefinitionTable : Table
    {
        public readonly TableColumn StaffeldefinitionID;
        public readonly TableColumn aNummer;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn VersionHash;

        public StaffeldefinitionTable(string alias)
            : base("staffeldefinition", alias)
        {
            StaffeldefinitionID = new TableColumn(this, "StaffeldefinitionID");
            // This runs after the column is built; assigned any earlier, primaryKey would receive
            // null, because the readonly field starts unset.
            primaryKey = StaffeldefinitionID;
            autoInc = true;
            aNummer= new TableColumn(this, "aNummer");
            aBezeichnung= new TableColumn(this, "aBezeichnung");
            VersionHash= new TableColumn(this, "VersionHash");
        }
    }
}
