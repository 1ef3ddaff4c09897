/*
 * Declares the einkaufartikelobjekt table. The constructor passes the name and alias to Table,
 * sets EinkaufArtikelObjektID as the autoInc primary key, and creates five further columns. These
 * are two other article-object IDs, a position ID, a quantity and a storage location.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EinkaufartikelobjektTable : Table
    {
        public readonly TableColumn EinkaufArtikelObjektID;

        public readonly TableColumn BestellungArtikelObjektID;

        public readonly TableColumn VorgaengerArtikelObjektID;

        public readonly TableColumn EinkaufArtikelPositionenID;

        public readonly TableColumn fpMenge;

        public readonly TableColumn LagerplatzID;


        public EinkaufartikelobjektTable( string alias )
          : base( "einkaufartikelobjekt", alias )
        {
            EinkaufArtikelObjektID = new TableColumn( this, "EinkaufArtikelObjektID" );
            primaryKey = EinkaufArtikelObjektID;
            autoInc = true;

            // BestellungArtikelObjektID and VorgaengerArtikelObjektID are two separate ID columns;
            // both are created here only as plain columns.
            BestellungArtikelObjektID = new TableColumn( this, "BestellungArtikelObjektID" );

            VorgaengerArtikelObjektID = new TableColumn( this, "VorgaengerArtikelObjektID" );

            EinkaufArtikelPositionenID = new TableColumn( this, "EinkaufArtikelPositionenID" );

            fpMenge = new TableColumn( this, "fpMenge" );

            // LagerplatzID uses the same column string as in eigenleistungbgzuo and
            // eigenleistungbmzuo.
            LagerplatzID = new TableColumn( this, "LagerplatzID" );

        }
    }
}
