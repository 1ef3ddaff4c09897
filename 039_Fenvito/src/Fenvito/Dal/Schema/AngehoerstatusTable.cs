/*
 * Describes the two-column table "angehoerstatus", setting AngehoerStatusID as primaryKey and
 * making no autoInc assignment.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class AngehoerstatusTable : Table
    {
        public readonly TableColumn AngehoerStatusID;
        public readonly TableColumn aStatus;

        public AngehoerstatusTable(string alias) : base("angehoerstatus", alias)
        {
            AngehoerStatusID = new TableColumn(this, "AngehoerStatusID");
            primaryKey = AngehoerStatusID;
            aStatus = new TableColumn(this, "aStatus");
        }
    }
}
