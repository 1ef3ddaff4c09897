/*
 * Maps the table "tabcontrolorder" with four columns created in the constructor; autoInc is not
 * assigned here.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class TabcontrolorderTable : Table
    {
        public readonly TableColumn aTabControlGuid;
        public readonly TableColumn ProfileID;
        public readonly TableColumn Tabindex;
        public readonly TableColumn aTabPage;

        public TabcontrolorderTable(string alias) : base("tabcontrolorder", alias)
        {
            this.aTabControlGuid = new TableColumn(this, "aTabControlGuid");
            this.primaryKey = this.aTabControlGuid;
            this.ProfileID = new TableColumn(this, "ProfileID");
            this.primaryKey = this.ProfileID;
            this.Tabindex = new TableColumn(this, "Tabindex");
            // primaryKey is assigned three times in a row, and each assignment replaces the
            // previous one. After construction it refers to Tabindex, and aTabControlGuid and
            // ProfileID are not held by that field.
            this.primaryKey = this.Tabindex;
            this.aTabPage = new TableColumn(this, "aTabPage");
        }
    }
}
