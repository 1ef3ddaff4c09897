/*
 * Declares the eigenleistungsubresszuo table with seven columns. The constructor passes the name
 * and alias to Table and sets EigenLeistSubZuOID as the autoInc primary key. It then creates
 * EigenLeistZuOID and RessourcenHeaderID, followed by the four cost columns also found in
 * eigenleistungresszuo.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EigenleistungsubresszuoTable : Table
    {
        public readonly TableColumn EigenLeistSubZuOID;

        public readonly TableColumn EigenLeistZuOID;

        public readonly TableColumn RessourcenHeaderID;

        public readonly TableColumn fpKostenTSMasch;

        public readonly TableColumn fpKostenTSLohn;

        public readonly TableColumn fpKostenTA;

        public readonly TableColumn fpKostenFix;


        public EigenleistungsubresszuoTable( string alias )
          : base( "eigenleistungsubresszuo", alias )
        {
            EigenLeistSubZuOID = new TableColumn( this, "EigenLeistSubZuOID" );
            primaryKey = EigenLeistSubZuOID;
            autoInc = true;

            // The string EigenLeistZuOID matches the primary-key column string of
            // eigenleistungresszuo.
            EigenLeistZuOID = new TableColumn( this, "EigenLeistZuOID" );

            RessourcenHeaderID = new TableColumn( this, "RessourcenHeaderID" );

            fpKostenTSMasch = new TableColumn( this, "fpKostenTSMasch" );
            
            fpKostenTSLohn = new TableColumn( this, "fpKostenTSLohn" );
            
            fpKostenTA = new TableColumn( this, "fpKostenTA" );
            
            fpKostenFix = new TableColumn( this, "fpKostenFix" );
            
        }
    }
}
