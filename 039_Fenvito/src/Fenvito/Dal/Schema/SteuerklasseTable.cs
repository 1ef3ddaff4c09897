/*
 * Declares the steuerklasse table: a SteuerklasseID key column and an aSteuerklasse column, with
 * no autoInc setting.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class SteuerklasseTable : Table
    {
        public readonly TableColumn SteuerklasseID;
        public readonly TableColumn aSteuerklasse;

        public SteuerklasseTable(string alias)
            : base("steuerklasse", alias)
        {
            SteuerklasseID = new TableColumn(this, "SteuerklasseID");
            primaryKey = SteuerklasseID;
            aSteuerklasse= new TableColumn(this, "aSteuerklasse");
        }
    }
}
