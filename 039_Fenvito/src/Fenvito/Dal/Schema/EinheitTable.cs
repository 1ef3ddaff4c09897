/*
 * Declares the einheit table. The constructor passes the name and alias to Table, sets EinheitID
 * as the autoInc primary key, and adds the columns aBez, PpsEinheitID and eEinheitModus.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EinheitTable : Table
    {
        public readonly TableColumn EinheitID;

        public readonly TableColumn aBez;

        public readonly TableColumn PpsEinheitID;

        public readonly TableColumn eEinheitModus;


        public EinheitTable( string alias )
          : base( "einheit", alias )
        {
            EinheitID = new TableColumn( this, "EinheitID" );
            primaryKey = EinheitID;
            autoInc = true;

            aBez = new TableColumn( this, "aBez" );

            // The column strings here match the field names exactly, including case.
            PpsEinheitID = new TableColumn( this, "PpsEinheitID" );

            eEinheitModus = new TableColumn( this, "eEinheitModus" );

        }
    }
}
