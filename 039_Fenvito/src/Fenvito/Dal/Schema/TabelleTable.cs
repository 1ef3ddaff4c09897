/*
 * Maps the table "tabelle" with four columns; TabelleID is the primary key with autoInc set, and
 * the other three columns are created after it.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class TabelleTable : Table
    {
        public readonly TableColumn TabelleID;
        public readonly TableColumn aTabellenName;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn aAlias;

        public TabelleTable(string alias) : base("tabelle", alias)
        {
            // TabelleID is assigned to primaryKey right after it is created; moving that
            // assignment above the creation would assign null, because the readonly field is still
            // unset at that point.
            this.TabelleID = new TableColumn(this, "TabelleID");
            this.primaryKey = this.TabelleID;
            this.autoInc = true;
            this.aTabellenName = new TableColumn(this, "aTabellenName");
            this.aBezeichnung = new TableColumn(this, "aBezeichnung");
            this.aAlias = new TableColumn(this, "aAlias");
        }
    }
}
