/*
 * Declares the eigenleistung table. The constructor passes the name and alias to Table, creates
 * EigenleistungID as the autoInc primary key, then ArbeitsgangID, followed by a run of time, scrap
 * and ratio columns. Most time columns are followed by a partner with the WE suffix, and the code
 * declares each pair side by side. Unlike the EDIFACT tables, the column strings here are mostly
 * written in the same mixed case as the field names.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EigenleistungTable : Table
    {
        public readonly TableColumn EigenleistungID;

        public readonly TableColumn ArbeitsgangID;

        public readonly TableColumn fpRuestzeit;

        public readonly TableColumn fpRuestzeitWE;

        public readonly TableColumn fpDurchlaufzeit;

        public readonly TableColumn fpDurchlaufzeitWE;

        public readonly TableColumn fpDurchlaufzeitMasch;

        public readonly TableColumn fpDurchlaufzeitMaschWE;

        public readonly TableColumn fpTransportzeit;

        public readonly TableColumn fpTransportzeitWE;

        public readonly TableColumn fpLiegezeit;

        public readonly TableColumn fpLiegezeitWE;

        public readonly TableColumn fpAusschuss;

        public readonly TableColumn fpAusschussfaktor;

        public readonly TableColumn FaktorLohnTS;

        public readonly TableColumn bTsMaschNetto;

        public readonly TableColumn TsMaschNettoRatioWerktag;

        public readonly TableColumn TsMaschNettoRatioSamstag;

        public readonly TableColumn TsMaschNettoRatioSonntag;

        public readonly TableColumn TsMaschNettoRatioFeiertag;


        public EigenleistungTable( string alias )
          : base( "eigenleistung", alias )
        {
            EigenleistungID = new TableColumn( this, "EIGENLEISTUNGID" );
            primaryKey = EigenleistungID;
            autoInc = true;

            ArbeitsgangID = new TableColumn( this, "ARBEITSGANGID" );

            // Each time value from here on is created together with its WE column, in the same
            // order as the field declarations above.
            fpRuestzeit = new TableColumn( this, "fpRuestzeit" );

            fpRuestzeitWE = new TableColumn( this, "fpRuestzeitWE" );
            
            fpDurchlaufzeit = new TableColumn( this, "fpDurchlaufzeit" );
            
            fpDurchlaufzeitWE = new TableColumn( this, "fpDurchlaufzeitWE" );

            fpDurchlaufzeitMasch = new TableColumn( this, "fpDurchlaufzeitMasch" );

            fpDurchlaufzeitMaschWE = new TableColumn( this, "fpDurchlaufzeitMaschWE" );

            fpTransportzeit = new TableColumn( this, "fpTransportzeit" );

            fpTransportzeitWE = new TableColumn( this, "fpTransportzeitWE" );

            fpLiegezeit = new TableColumn( this, "fpLiegezeit" );

            fpLiegezeitWE = new TableColumn( this, "fpLiegezeitWE" );

            fpAusschuss = new TableColumn( this, "fpAusschuss" );

            fpAusschussfaktor = new TableColumn( this, "fpAusschussfaktor" );

            // The field FaktorLohnTS and its column string faktorLohnTS differ in the case of the
            // first letter. The string passed here is the one handed to TableColumn, so search for
            // both spellings.
            FaktorLohnTS = new TableColumn( this, "faktorLohnTS" );

            bTsMaschNetto = new TableColumn( this, "bTsMaschNetto" );

            // The four ratio fields begin with an upper-case T, while their column strings begin
            // with a lower-case t.
            TsMaschNettoRatioWerktag = new TableColumn( this, "tsMaschNettoRatioWerktag" );
            
            TsMaschNettoRatioSamstag = new TableColumn( this, "tsMaschNettoRatioSamstag" );
            
            TsMaschNettoRatioSonntag = new TableColumn( this, "tsMaschNettoRatioSonntag" );
            
            TsMaschNettoRatioFeiertag = new TableColumn( this, "tsMaschNettoRatioFeiertag" );
            
        }
    }
}
