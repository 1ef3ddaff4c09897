/*
 * Declares the edifactsegment table. The constructor hands the table name and alias to Table,
 * creates each column bound to this instance, and sets EdifactsegmentsID as the autoInc primary
 * key.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EdifactsegmentTable : Table
    {
        public readonly TableColumn EdifactsegmentsID;

        public readonly TableColumn aVersion;

        public readonly TableColumn aTag;

        public readonly TableColumn bLobsegment;


        public EdifactsegmentTable( string alias )
          : base( "edifactsegment", alias )
        {
            EdifactsegmentsID = new TableColumn( this, "EDIFACTSEGMENTSID" );
            // The field name EdifactsegmentsID carries a plural s, and its column string does the
            // same.
            primaryKey = EdifactsegmentsID;
            autoInc = true;

            aVersion = new TableColumn( this, "AVERSION" );
            
            aTag = new TableColumn( this, "ATAG" );
            
            bLobsegment = new TableColumn( this, "BLOBSEGMENT" );
            
        }
    }
}
