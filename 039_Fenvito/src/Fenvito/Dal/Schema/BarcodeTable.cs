/*
 * Describes the "barcode" table through ten TableColumn fields, which the constructor creates in
 * declaration order. BarcodeID serves as primaryKey with autoInc on, and every other column is
 * created after it.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class BarcodeTable : Table
    {
        public readonly TableColumn BarcodeID;
        public readonly TableColumn BasisartikelID;
        public readonly TableColumn KundenID;
        public readonly TableColumn CodeUnique;
        public readonly TableColumn Code;
        public readonly TableColumn eTyp;
        public readonly TableColumn Flags;
        public readonly TableColumn VersionHash;
        public readonly TableColumn HerstellerID;
        public readonly TableColumn bMandant;

        public BarcodeTable(string alias) : base("barcode", alias)
        {
            BarcodeID = new TableColumn(this, "BarcodeID");
            primaryKey = BarcodeID;
            autoInc = true;
            BasisartikelID = new TableColumn(this, "BasisartikelID");
            KundenID = new TableColumn(this, "KundenID");
            // The field CodeUnique is given the string "Code_Unique", with an underscore. Anything
            // that matches on the column text must use that spelling, not the field name.
            CodeUnique = new TableColumn(this, "Code_Unique");
            Code = new TableColumn(this, "Code");
            eTyp = new TableColumn(this, "eTyp");
            Flags = new TableColumn(this, "Flags");
            VersionHash = new TableColumn(this, "VersionHash");
            HerstellerID = new TableColumn(this, "HerstellerID");
            bMandant = new TableColumn(this, "bMandant");
        }
    }
}
