/*
 * Maps the zahlungsartjeland table as a sealed Table subclass whose constructor passes the table
 * name and alias to the base and builds its two columns, ZahlungsartID and LandID.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    //-------------------- Table ZAHLUNGSARTJELAND -------------------

    public sealed class ZahlungsartjelandTable : Table
    {
        public ZahlungsartjelandTable(string alias) : base("zahlungsartjeland", alias)
        {
            ZahlungsartID = new TableColumn(this, "ZahlungsartID");
            base.primaryKey = ZahlungsartID;
            LandID = new TableColumn(this, "LandID");
            base.primaryKey = LandID;
        }

        public readonly TableColumn ZahlungsartID;
        public readonly TableColumn LandID;
    }
}
