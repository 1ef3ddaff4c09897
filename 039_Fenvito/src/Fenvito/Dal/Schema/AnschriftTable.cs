/*
 * Describes the table "anschrift": the constructor forwards the fixed name and alias to Table,
 * creates eight TableColumn fields, sets AnschriftID as primaryKey and sets autoInc to true.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class AnschriftTable : Table
    {
        public readonly TableColumn AnschriftID;
        public readonly TableColumn BundeslandID;
        public readonly TableColumn LandID;
        public readonly TableColumn aPostfach;
        public readonly TableColumn aStrasse;
        public readonly TableColumn aPLZ;
        public readonly TableColumn aOrt;
        public readonly TableColumn aBundesland;

        public AnschriftTable(string alias) : base("anschrift", alias)
        {
            AnschriftID = new TableColumn(this, "AnschriftID");
            primaryKey = AnschriftID;
            autoInc = true;
            // BundeslandID and aBundesland are two distinct columns, each with its own
            // TableColumn.
            BundeslandID = new TableColumn(this, "BundeslandID");
            LandID = new TableColumn(this, "LandID");
            aPostfach = new TableColumn(this, "aPostfach");
            aStrasse = new TableColumn(this, "aStrasse");
            aPLZ = new TableColumn(this, "aPLZ");
            aOrt = new TableColumn(this, "aOrt");
            aBundesland = new TableColumn(this, "aBundesland");
        }
    }
}
