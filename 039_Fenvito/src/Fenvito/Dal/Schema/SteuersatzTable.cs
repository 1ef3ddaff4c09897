/*
 * Declares the steuersatz table: an auto-increment StSatzID key and a single fpSatz column.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class SteuersatzTable : Table
    {
        public readonly TableColumn StSatzID;
        public readonly TableColumn fpSatz;

        public SteuersatzTable(string alias)
            : base("steuersatz", alias)
        {
            StSatzID = new TableColumn(this, "StSatzID");
            primaryKey = StSatzID;
            autoInc = true;
            fpSatz = new TableColumn(this, "fpSatz");
        }
    }
}
