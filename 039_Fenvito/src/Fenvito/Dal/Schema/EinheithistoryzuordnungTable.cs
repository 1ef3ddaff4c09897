/*
 * Declares the einheithistoryzuordnung table with only the HistoryID and EinheitID columns. The
 * constructor assigns neither primaryKey nor autoInc, so both keep whatever value the base Table
 * gives them.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EinheithistoryzuordnungTable : Table
    {
        public readonly TableColumn HistoryID;

        public readonly TableColumn EinheitID;


        public EinheithistoryzuordnungTable( string alias )
          : base( "einheithistoryzuordnung", alias )
        {
            HistoryID = new TableColumn( this, "HistoryID" );

            EinheitID = new TableColumn( this, "EinheitID" );

        }
    }
}
