/*
 * Declares the eigenleistungbgzuo table. The constructor passes the name and alias to Table, sets
 * BaugruppenZuOID as the autoInc primary key, and creates the remaining columns. These include
 * EigenleistungID, the same column string used as the key in eigenleistung, and fixed and variable
 * quantities, each paired with a WE column.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EigenleistungbgzuoTable : Table
    {
        public readonly TableColumn BaugruppenZuOID;

        public readonly TableColumn EigenleistungID;

        public readonly TableColumn fpMengeVar;

        public readonly TableColumn fpMengeVarWE;

        public readonly TableColumn fpMengeFix;

        public readonly TableColumn fpMengeFixWE;

        public readonly TableColumn TechnologieID;

        public readonly TableColumn aBemerkung;

        public readonly TableColumn eBezug;

        public readonly TableColumn bIsOptional;

        public readonly TableColumn bEigenfertigung;

        public readonly TableColumn bLagerentnahme;

        public readonly TableColumn LagerplatzID;


        public EigenleistungbgzuoTable( string alias )
          : base( "eigenleistungbgzuo", alias )
        {
            // The primary key is created first and assigned right away, since the readonly field
            // is null until this line runs.
            BaugruppenZuOID = new TableColumn( this, "BaugruppenZuOID" );
            primaryKey = BaugruppenZuOID;
            autoInc = true;

            EigenleistungID = new TableColumn( this, "EigenleistungID" );

            fpMengeVar = new TableColumn( this, "fpMengeVar" );

            fpMengeVarWE = new TableColumn( this, "fpMengeVarWE" );
            
            fpMengeFix = new TableColumn( this, "fpMengeFix" );
            
            fpMengeFixWE = new TableColumn( this, "fpMengeFixWE" );

            // The field TechnologieID is passed the column string technologieID, whose first
            // letter is lower case; the two spellings differ.
            TechnologieID = new TableColumn( this, "technologieID" );

            aBemerkung = new TableColumn( this, "aBemerkung" );

            eBezug = new TableColumn( this, "eBezug" );

            bIsOptional = new TableColumn( this, "bIsOptional" );

            bEigenfertigung = new TableColumn( this, "bEigenfertigung" );

            bLagerentnahme = new TableColumn( this, "bLagerentnahme" );

            // LagerplatzID uses the same column string as in eigenleistungbmzuo and
            // einkaufartikelobjekt.
            LagerplatzID = new TableColumn( this, "LagerplatzID" );

        }
    }
}
