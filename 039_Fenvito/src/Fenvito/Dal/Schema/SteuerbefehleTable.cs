/*
 * Declares the steuerbefehle table. The constructor passes the name and alias to Table, makes the
 * CCID column the auto-increment key, and then creates six more columns.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class SteuerbefehleTable : Table
    {
        public readonly TableColumn CcID;
        public readonly TableColumn aName;
        public readonly TableColumn aBaseCC;
        public readonly TableColumn Codepage;
        public readonly TableColumn TCodes;
        public readonly TableColumn TBeschreibung;
        public readonly TableColumn TDruckerzuordnung;

        public SteuerbefehleTable(string alias)
            : base("steuerbefehle", alias)
        {
            // The field is named CcID but its column string is CCID. Below, TCodes, TBeschreibung
            // and TDruckerzuordnung map to strings that start with a lower-case t. Renaming a
            // field leaves its column string unchanged.
            CcID = new TableColumn(this, "CCID");
            primaryKey = CcID;
            autoInc = true;
            aName = new TableColumn(this, "aName");
            aBaseCC = new TableColumn(this, "aBaseCC");
            Codepage = new TableColumn(this, "Codepage");
            TCodes = new TableColumn(this, "tCodes");
            TBeschreibung = new TableColumn(this, "tBeschreibung");
            TDruckerzuordnung = new TableColumn(this, "tDruckerzuordnung");
        }
    }
}
