/*
 * Declares the edifactschnittstelle table as a Table subclass. Its constructor passes the fixed
 * table name and the caller's alias to the base, then builds one TableColumn per column, each
 * bound to this instance.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EdifactschnittstelleTable : Table
    {
        public readonly TableColumn EdifactschnittstelleID;

        public readonly TableColumn SchnittstellenID;

        public readonly TableColumn aNachrichtentyp;

        public readonly TableColumn aNachrichtenversion;


        public EdifactschnittstelleTable( string alias )
          : base( "edifactschnittstelle", alias )
        {
            EdifactschnittstelleID = new TableColumn( this, "EDIFACTSCHNITTSTELLEID" );
            // The primary key is assigned only after its column exists, because the readonly field
            // is still null before this point.
            primaryKey = EdifactschnittstelleID;
            autoInc = true;

            SchnittstellenID = new TableColumn( this, "SCHNITTSTELLENID" );

            aNachrichtentyp = new TableColumn( this, "ANACHRICHTENTYP" );
            
            aNachrichtenversion = new TableColumn( this, "ANACHRICHTENVERSION" );
            
        }
    }
}
