/*
 * Describes the table "anlagenkategorien": the constructor forwards the fixed name and alias to
 * Table, creates ten TableColumn fields, sets KategorieID as primaryKey and sets autoInc to true.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class AnlagenkategorienTable : Table
    {
        public readonly TableColumn KategorieID;
        public readonly TableColumn KategorieNr;
        public readonly TableColumn aKategorieName;
        public readonly TableColumn bDefault;
        public readonly TableColumn Lft;
        public readonly TableColumn Rgt;
        public readonly TableColumn Root;
        public readonly TableColumn AnlageKontoID;
        public readonly TableColumn AbschrKontoID;
        public readonly TableColumn VersionHash;

        public AnlagenkategorienTable(string alias) : base("anlagenkategorien", alias)
        {
            KategorieID = new TableColumn(this, "KategorieID");
            primaryKey = KategorieID;
            autoInc = true;
            KategorieNr = new TableColumn(this, "KategorieNr");
            aKategorieName = new TableColumn(this, "aKategorieName");
            bDefault = new TableColumn(this, "bDefault");
            // The fields Lft, Rgt and Root are capitalised, but the names passed are lowercase
            // "lft", "rgt" and "root"; renaming a field leaves the passed string as it is.
            Lft = new TableColumn(this, "lft");
            Rgt = new TableColumn(this, "rgt");
            Root = new TableColumn(this, "root");
            AnlageKontoID = new TableColumn(this, "AnlageKontoID");
            AbschrKontoID = new TableColumn(this, "AbschrKontoID");
            VersionHash = new TableColumn(this, "VersionHash");
        }
    }
}
