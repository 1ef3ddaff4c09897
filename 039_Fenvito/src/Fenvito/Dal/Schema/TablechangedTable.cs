/*
 * Maps the table "tablechanged" with four columns; TableName is the primary key, and autoInc is
 * not assigned.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class TablechangedTable : Table
    {
        public readonly TableColumn TableName;
        public readonly TableColumn UserID;
        public readonly TableColumn NVersion;
        public readonly TableColumn DatetimeChanged;

        public TablechangedTable(string alias) : base("tablechanged", alias)
        {
            this.TableName = new TableColumn(this, "TableName");
            this.primaryKey = this.TableName;
            this.UserID = new TableColumn(this, "UserID");
            // The fields NVersion and DatetimeChanged start upper-case, while their column strings
            // "nVersion" and "datetimeChanged" start lower-case; the strings are the names handed
            // to TableColumn.
            this.NVersion = new TableColumn(this, "nVersion");
            this.DatetimeChanged = new TableColumn(this, "datetimeChanged");
        }
    }
}
