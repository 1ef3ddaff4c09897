/*
 * Declares the schnittstellendefinition table. The constructor gives name and alias to Table,
 * builds four TableColumn objects bound to this instance, and marks SchnittstellendefinitionID as
 * primary key with autoInc.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class SchnittstellendefinitionTable : Table
    {
        public readonly TableColumn SchnittstellendefinitionID;

        public readonly TableColumn aBezeichner;

        public readonly TableColumn aInternebezeichnung;

        public readonly TableColumn aBeschreibung;

        public SchnittstellendefinitionTable(String alias)
            : base("schnittstellendefinition", alias)
        {
            // All four column strings are upper-case forms of the field names.
            SchnittstellendefinitionID = new TableColumn(this, "SCHNITTSTELLENDEFINITIONID");
            primaryKey = SchnittstellendefinitionID;
            autoInc = true;
            aBezeichner = new TableColumn(this, "ABEZEICHNER");
            aInternebezeichnung = new TableColumn(this, "AINTERNEBEZEICHNUNG");
            aBeschreibung = new TableColumn(this, "ABESCHREIBUNG");
        }
    }
}
