/*
 * Declares the status table with a StatusID key column and an aStatus column. It sets primaryKey
 * but leaves autoInc as the base class has it.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class StatusTable : Table
    {
        public readonly TableColumn StatusID;
        public readonly TableColumn aStatus;

        public StatusTable(string alias)
            : base("status", alias)
        {
            StatusID = new TableColumn(this, "StatusID");
            primaryKey = StatusID;
            aStatus = new TableColumn(this, "aStatus");
        }
    }
}
