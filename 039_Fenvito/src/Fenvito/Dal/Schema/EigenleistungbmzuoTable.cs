/*
 * Declares the eigenleistungbmzuo table with twenty-one columns. The constructor passes the name
 * and alias to Table and makes BetriebsmittelZuOID the autoInc primary key. It then creates the
 * link column EigenleistungID, the quantity and WE pairs, and article columns such as the
 * supplier, delivery time, purchase price, article number, catalogue article and storage location.
 * Field declarations and constructor assignments follow the same order, which differs from the
 * quantity order used in eigenleistungbgzuo.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EigenleistungbmzuoTable : Table
    {
        public readonly TableColumn BetriebsmittelZuOID;

        public readonly TableColumn EigenleistungID;

        public readonly TableColumn fpMengeVar;

        public readonly TableColumn fpMengeFix;

        public readonly TableColumn fpMengeFixWE;

        public readonly TableColumn fpMengeVarWE;

        public readonly TableColumn VariantenID;

        public readonly TableColumn aBemerkung;

        public readonly TableColumn bIsOptional;

        public readonly TableColumn eBezug;

        public readonly TableColumn aArtikelbezeichnung;

        public readonly TableColumn LieferantID;

        public readonly TableColumn fpLieferzeit;

        public readonly TableColumn fpLieferzeitWE;

        public readonly TableColumn fpEKP;

        public readonly TableColumn bDirektArtikel;

        public readonly TableColumn aArtikelnummer;

        public readonly TableColumn KatalogArtikelID;

        public readonly TableColumn fpMaterialFaktor;

        public readonly TableColumn LagerplatzID;

        public readonly TableColumn bKundenbeistellung;


        public EigenleistungbmzuoTable( string alias )
          : base( "eigenleistungbmzuo", alias )
        {
            // The key column must exist before it is stored in primaryKey; at this point the
            // readonly field is still null.
            BetriebsmittelZuOID = new TableColumn( this, "BetriebsmittelZuOID" );
            primaryKey = BetriebsmittelZuOID;
            autoInc = true;

            EigenleistungID = new TableColumn( this, "EigenleistungID" );

            fpMengeVar = new TableColumn( this, "fpMengeVar" );

            fpMengeFix = new TableColumn( this, "fpMengeFix" );

            // Here the fixed quantity's WE column comes before the variable one's, whereas
            // eigenleistungbgzuo creates the variable pair first.
            fpMengeFixWE = new TableColumn( this, "fpMengeFixWE" );
            
            fpMengeVarWE = new TableColumn( this, "fpMengeVarWE" );
            
            VariantenID = new TableColumn( this, "VariantenID" );

            aBemerkung = new TableColumn( this, "aBemerkung" );

            bIsOptional = new TableColumn( this, "bIsOptional" );

            eBezug = new TableColumn( this, "eBezug" );

            aArtikelbezeichnung = new TableColumn( this, "aArtikelbezeichnung" );

            LieferantID = new TableColumn( this, "LieferantID" );

            // fpLieferzeit is paired with fpLieferzeitWE, following the same value-plus-WE pattern
            // as the quantity columns.
            fpLieferzeit = new TableColumn( this, "fpLieferzeit" );

            fpLieferzeitWE = new TableColumn( this, "fpLieferzeitWE" );

            fpEKP = new TableColumn( this, "fpEKP" );

            bDirektArtikel = new TableColumn( this, "bDirektArtikel" );

            aArtikelnummer = new TableColumn( this, "aArtikelnummer" );

            // KatalogArtikelID and LagerplatzID are created only as plain columns; this class
            // declares no link between them and other tables.
            KatalogArtikelID = new TableColumn( this, "KatalogArtikelID" );

            fpMaterialFaktor = new TableColumn( this, "fpMaterialFaktor" );

            LagerplatzID = new TableColumn( this, "LagerplatzID" );

            bKundenbeistellung = new TableColumn( this, "bKundenbeistellung" );

        }
    }
}
