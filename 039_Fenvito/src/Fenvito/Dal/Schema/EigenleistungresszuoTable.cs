/*
 * Declares the eigenleistungresszuo table. The constructor passes the name and alias to Table,
 * sets EigenLeistZuOID as the autoInc primary key, and creates the remaining fourteen columns.
 * These include EigenleistungID and RessourcenHeaderID, four cost columns, and flag and e-prefixed
 * columns. The key's column string EigenLeistZuOID reappears as an ordinary column in
 * eigenleistungsubresszuo, and its four cost column strings reappear there unchanged.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EigenleistungresszuoTable : Table
    {
        public readonly TableColumn EigenLeistZuOID;

        public readonly TableColumn EigenleistungID;

        public readonly TableColumn RessourcenHeaderID;

        public readonly TableColumn aKurztext;

        public readonly TableColumn fpKostenTSMasch;

        public readonly TableColumn fpKostenTSLohn;

        public readonly TableColumn fpKostenTA;

        public readonly TableColumn fpKostenFix;

        public readonly TableColumn bIsTeam;

        public readonly TableColumn eRole;

        public readonly TableColumn bEinrichter;

        public readonly TableColumn bBearbeiter;

        public readonly TableColumn AnzahlRessourcen;

        public readonly TableColumn eAttrib;

        public readonly TableColumn eVerwendungsart;


        public EigenleistungresszuoTable( string alias )
          : base( "eigenleistungresszuo", alias )
        {
            // The primary key is set right after the column is built, because before that the
            // readonly field is null.
            EigenLeistZuOID = new TableColumn( this, "EigenLeistZuOID" );
            primaryKey = EigenLeistZuOID;
            autoInc = true;

            // EigenleistungID uses the same column string as in eigenleistungbgzuo and
            // eigenleistungbmzuo.
            EigenleistungID = new TableColumn( this, "EigenleistungID" );
            
            RessourcenHeaderID = new TableColumn( this, "RessourcenHeaderID" );

            aKurztext = new TableColumn( this, "aKurztext" );

            // The four cost columns created from here on have the same strings in
            // eigenleistungsubresszuo, so renaming one here does not rename it there.
            fpKostenTSMasch = new TableColumn( this, "fpKostenTSMasch" );

            fpKostenTSLohn = new TableColumn( this, "fpKostenTSLohn" );

            fpKostenTA = new TableColumn( this, "fpKostenTA" );

            fpKostenFix = new TableColumn( this, "fpKostenFix" );

            bIsTeam = new TableColumn( this, "bIsTeam" );

            eRole = new TableColumn( this, "eRole" );

            bEinrichter = new TableColumn( this, "bEinrichter" );

            bBearbeiter = new TableColumn( this, "bBearbeiter" );

            AnzahlRessourcen = new TableColumn( this, "AnzahlRessourcen" );

            eAttrib = new TableColumn( this, "eAttrib" );

            eVerwendungsart = new TableColumn( this, "eVerwendungsart" );

        }
    }
}
