/*
 * Declares the "basisartikel_bilder" table with three columns. BasisArtikelBildID is primaryKey
 * with autoInc on, and BasisArtikelID uses the same string as the key column of BasisartikelTable.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class BasisartikelBilderTable : Table
    {
        public readonly TableColumn BasisArtikelBildID;
        public readonly TableColumn BasisArtikelID;
        public readonly TableColumn bLobbild;

        public BasisartikelBilderTable(string alias) : base("basisartikel_bilder", alias)
        {
            BasisArtikelBildID = new TableColumn(this, "BasisArtikelBildID");
            primaryKey = BasisArtikelBildID;
            autoInc = true;
            BasisArtikelID = new TableColumn(this, "BasisArtikelID");
            // The field bLobbild receives the all-capitals string "BLOBBILD".
            bLobbild = new TableColumn(this, "BLOBBILD");
        }
    }
}
