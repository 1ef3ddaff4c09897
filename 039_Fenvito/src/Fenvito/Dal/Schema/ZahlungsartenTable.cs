/*
 * Maps the zahlungsarten table as a sealed Table subclass: the constructor passes the table name
 * and alias to the base, creates three columns and registers ZahlungsartID, built first, as the
 * primary key.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    //-------------------- Table ZAHLUNGSARTEN -------------------

    public sealed class ZahlungsartenTable : Table
    {
        public ZahlungsartenTable(string alias) : base("zahlungsarten", alias)
        {
            ZahlungsartID = new TableColumn(this, "ZahlungsartID");
            base.primaryKey = ZahlungsartID;
            aBez = new TableColumn(this, "aBez");
            bStandard = new TableColumn(this, "bStandard");
        }

        public readonly TableColumn ZahlungsartID;
        public readonly TableColumn aBez;
        public readonly TableColumn bStandard;
    }
}
