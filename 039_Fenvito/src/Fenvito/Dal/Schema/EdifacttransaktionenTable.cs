/*
 * Declares the edifacttransaktionen table with twelve columns. The constructor passes the name and
 * alias to Table and creates each column in field order. EdifacttransaktionenID is set as the
 * primary key with autoInc. As in the other EDIFACT tables, the column strings are written in
 * upper case, while several tables further on use mixed case.
 */
using DatabaseLibrary.Dal;
using Npgsql;
using NpgsqlTypes;

namespace Fenvito.Dal.Schema
{
    public sealed class EdifacttransaktionenTable : Table
    {
        public readonly TableColumn EdifacttransaktionenID;

        public readonly TableColumn aNummer;

        public readonly TableColumn aBezeichnung;

        public readonly TableColumn dateErstelldatum;

        public readonly TableColumn Profil;

        public readonly TableColumn Kunde;

        public readonly TableColumn aStatus;

        public readonly TableColumn dateExportdatum;

        public readonly TableColumn aDateiname;

        public readonly TableColumn bLobinterchange;

        public readonly TableColumn aLog;

        public readonly TableColumn Versionhash;


        public EdifacttransaktionenTable( string alias )
          : base( "edifacttransaktionen", alias )
        {
            EdifacttransaktionenID = new TableColumn( this, "EDIFACTTRANSAKTIONENID" );
            // The primary key must be set after the column is created, because the readonly field
            // holds null until it is assigned in this constructor.
            primaryKey = EdifacttransaktionenID;
            autoInc = true;

            aNummer = new TableColumn( this, "ANUMMER" );
            
            aBezeichnung = new TableColumn( this, "ABEZEICHNUNG" );
            
            dateErstelldatum = new TableColumn( this, "DATEERSTELLDATUM" );
            
            // Profil and Kunde carry no type prefix, unlike most fields here; their column strings
            // are the plain names in upper case.
            Profil = new TableColumn( this, "PROFIL" );

            Kunde = new TableColumn( this, "KUNDE" );

            aStatus = new TableColumn( this, "ASTATUS" );
            
            dateExportdatum = new TableColumn( this, "DATEEXPORTDATUM" );
            
            aDateiname = new TableColumn( this, "ADATEINAME" );
            
            bLobinterchange = new TableColumn( this, "BLOBINTERCHANGE" );
            
            aLog = new TableColumn( this, "ALOG" );
            
            // Versionhash also has no prefix; it is the last column created in this constructor.
            Versionhash = new TableColumn( this, "VERSIONHASH" );
            
        }
    }
}
