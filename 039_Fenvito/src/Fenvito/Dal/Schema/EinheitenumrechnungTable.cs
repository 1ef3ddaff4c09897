/*
 * Declares the einheitenumrechnung table. The constructor passes the name and alias to Table, sets
 * EinheitenumrechnungID as the autoInc primary key, and creates the quantity, factor and
 * direction-flag columns. It then adds two unit columns, each followed by a mode column, for the
 * EK and VK sides.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EinheitenumrechnungTable : Table
    {
        public readonly TableColumn EinheitenumrechnungID;

        public readonly TableColumn aBezeichnung;

        public readonly TableColumn fpMengeEK;

        public readonly TableColumn fpMengeVK;

        public readonly TableColumn fpFaktor;

        public readonly TableColumn bFaktorVkZuEk;

        public readonly TableColumn EkEinheitID;

        public readonly TableColumn eEkEinheitModus;

        public readonly TableColumn VkEinheitID;

        public readonly TableColumn eVkEinheitModus;


        public EinheitenumrechnungTable( string alias )
          : base( "einheitenumrechnung", alias )
        {
            EinheitenumrechnungID = new TableColumn( this, "EinheitenumrechnungID" );
            primaryKey = EinheitenumrechnungID;
            autoInc = true;

            aBezeichnung = new TableColumn( this, "aBezeichnung" );

            fpMengeEK = new TableColumn( this, "fpMengeEK" );

            fpMengeVK = new TableColumn( this, "fpMengeVK" );

            fpFaktor = new TableColumn( this, "fpFaktor" );

            bFaktorVkZuEk = new TableColumn( this, "bFaktorVkZuEk" );

            // EkEinheitID and VkEinheitID are each created next to a mode column, the same pairing
            // as EinheitID and eEinheitModus in einheit.
            EkEinheitID = new TableColumn( this, "EkEinheitID" );

            eEkEinheitModus = new TableColumn( this, "eEkEinheitModus" );

            VkEinheitID = new TableColumn( this, "VkEinheitID" );

            eVkEinheitModus = new TableColumn( this, "eVkEinheitModus" );

        }
    }
}
