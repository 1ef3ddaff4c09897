/*
 * Declares the selektionsvorgaben table. Name and alias go to the Table base, nine TableColumn
 * objects are bound to this instance, and SelektionsvorgabeID is made primary key with autoInc.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class SelektionsvorgabenTable : Table
    {
        public readonly TableColumn SelektionsvorgabeID;

        public readonly TableColumn aName;

        public readonly TableColumn eArt;

        public readonly TableColumn aVon;

        public readonly TableColumn fpVon;

        public readonly TableColumn aBis;

        public readonly TableColumn fpBis;

        public readonly TableColumn eVerknuepfung;

        public readonly TableColumn bAlleLager;

        public SelektionsvorgabenTable(String alias)
            : base("selektionsvorgaben", alias)
        {
            // Only the key column string is upper case; the other eight match their field names
            // exactly.
            SelektionsvorgabeID = new TableColumn(this, "SELEKTIONSVORGABEID");
            primaryKey = SelektionsvorgabeID;
            autoInc = true;
            aName = new TableColumn(this, "aName");
            eArt = new TableColumn(this, "eArt");
            // aVon and aBis, like fpVon and fpBis, are separate columns; nothing here ties a Von
            // column to its Bis column.
            aVon = new TableColumn(this, "aVon");
            fpVon = new TableColumn(this, "fpVon");
            aBis = new TableColumn(this, "aBis");
            fpBis = new TableColumn(this, "fpBis");
            eVerknuepfung = new TableColumn(this, "eVerknuepfung");
            bAlleLager = new TableColumn(this, "bAlleLager");
        }
    }
}
