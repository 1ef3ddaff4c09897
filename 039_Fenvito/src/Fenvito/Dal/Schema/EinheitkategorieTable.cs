/*
 * Declares the einheitkategorie table. The constructor sets KategorieID as primaryKey but, unlike
 * most tables here, never assigns autoInc, so it keeps the base Table's value.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EinheitkategorieTable : Table
    {
        public readonly TableColumn KategorieID;

        public readonly TableColumn aBezeichnung;


        public EinheitkategorieTable( string alias )
          : base( "einheitkategorie", alias )
        {
            KategorieID = new TableColumn( this, "KATEGORIEID" );
            primaryKey = KategorieID;

            aBezeichnung = new TableColumn( this, "ABEZEICHNUNG" );

        }
    }
}
