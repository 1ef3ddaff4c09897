/*
 * Describes the einkaufgebindeobjekt table. The constructor passes the table name and alias to the
 * Table base, creates one TableColumn for each column in a readonly field, and marks
 * EinkaufGebindeObjektID as the primary key.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class EinkaufgebindeobjektTable:Table
    {

        // columns

        public readonly TableColumn EinkaufGebindeObjektID;
        public readonly TableColumn BestellungGebindeObjektID;
        public readonly TableColumn VorgaengerGebindeObjektID;
        public readonly TableColumn EinkaufArtikelPositionenID;
        public readonly TableColumn fpMenge;
        public readonly TableColumn LagerplatzID;

        public EinkaufgebindeobjektTable(string alias):base("einkaufgebindeobjekt", alias)
        {

            EinkaufGebindeObjektID = new TableColumn(this, "EinkaufGebindeObjektID");
            // Unlike the einkaufbeleg table, this constructor does not assign autoInc, so it keeps
            // the value the base class gives it.
            primaryKey = EinkaufGebindeObjektID;
            BestellungGebindeObjektID = new TableColumn(this, "BestellungGebindeObjektID");
            VorgaengerGebindeObjektID = new TableColumn(this, "VorgaengerGebindeObjektID");
            EinkaufArtikelPositionenID = new TableColumn(this, "EinkaufArtikelPositionenID");
            fpMenge = new TableColumn(this, "fpMenge");
            LagerplatzID = new TableColumn(this, "LagerplatzID");
        }
    }
}
