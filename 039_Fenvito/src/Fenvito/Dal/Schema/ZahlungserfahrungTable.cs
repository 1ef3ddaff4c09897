/*
 * Maps the zahlungserfahrung table as a sealed Table subclass with the key column
 * ZahlungserfahrungID, registered as primary key once built, and one further column, aBez.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    //-------------------- Table ZAHLUNGSERFAHRUNG -------------------

    public sealed class ZahlungserfahrungTable : Table
    {
        public ZahlungserfahrungTable(string alias) : base("zahlungserfahrung", alias)
        {
            ZahlungserfahrungID = new TableColumn(this, "ZahlungserfahrungID");
            base.primaryKey = ZahlungserfahrungID;
            aBez = new TableColumn(this, "aBez");
        }

        public readonly TableColumn ZahlungserfahrungID;
        public readonly TableColumn aBez;
    }
}
