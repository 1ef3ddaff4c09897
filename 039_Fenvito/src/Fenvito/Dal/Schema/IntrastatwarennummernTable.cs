// ReSharper disable All
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Sealed schema mapping for the "intrastatwarennummern" table, built per alias like the other
    /// table classes here, with WarenNummernID as its auto-increment primary key.
    /// </summary>
    public sealed class IntrastatwarennummernTable : Table
    {
        public readonly TableColumn WarenNummernID;
        public readonly TableColumn aWarenNummer;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn bEigenmasse;
        public readonly TableColumn aBesMasseinheit;
        public readonly TableColumn VersionHash;
        public readonly TableColumn dateDatumVon;
        public readonly TableColumn dateDatumBis;
        
        public IntrastatwarennummernTable(string alias) : base("intrastatwarennummern", alias)
        {
            WarenNummernID = new TableColumn(this, "WarenNummernID");
            // This is set only once the key column exists, since the field would otherwise still
            // be null.
            primaryKey = WarenNummernID;
            autoInc = true;
            aWarenNummer = new TableColumn(this, "aWarenNummer");
            aBeschreibung = new TableColumn(this, "aBeschreibung");
            bEigenmasse = new TableColumn(this, "bEigenmasse");
            aBesMasseinheit = new TableColumn(this, "aBesMasseinheit");
            VersionHash = new TableColumn(this, "VersionHash");
            // dateDatumVon and dateDatumBis are two separate columns, and this mapping holds no
            // rule tying one to the other.
            dateDatumVon = new TableColumn(this, "dateDatumVon");
            dateDatumBis = new TableColumn(this, "dateDatumBis");
        }
    }
}
