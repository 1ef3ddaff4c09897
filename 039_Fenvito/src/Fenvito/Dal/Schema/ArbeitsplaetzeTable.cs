/*
 * Describes the arbeitsplaetze table under the caller's alias. ArbeitsplatzID is created first,
 * assigned as primaryKey and autoInc is set to true; nine further TableColumn fields follow,
 * ending with VersionHash.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ArbeitsplaetzeTable : Table
    {
        public ArbeitsplaetzeTable(string alias) : base("arbeitsplaetze", alias)
        {
            ArbeitsplatzID = new TableColumn(this, "ArbeitsplatzID");
            this.primaryKey = this.ArbeitsplatzID;
            this.autoInc = true;
            Nummer = new TableColumn(this, "Nummer");
            aMatchCode = new TableColumn(this, "aMatchCode");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            BereicheID = new TableColumn(this, "BereicheID");
            aRaum = new TableColumn(this, "aRaum");
            eStatus = new TableColumn(this, "eStatus");
            // Here aBemerkung is passed in mixed case, unlike the ABEMERKUNG string in
            // ArbeitskraftTable; each table keeps the exact spelling it passes.
            aBemerkung = new TableColumn(this, "aBemerkung");
            bMehrfachBelegbar = new TableColumn(this, "bMehrfachBelegbar");
            VersionHash = new TableColumn(this, "VersionHash");
        }
        public readonly TableColumn ArbeitsplatzID;
        public readonly TableColumn Nummer;
        public readonly TableColumn aMatchCode;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn BereicheID;
        public readonly TableColumn aRaum;
        public readonly TableColumn eStatus;
        public readonly TableColumn aBemerkung;
        public readonly TableColumn bMehrfachBelegbar;
        public readonly TableColumn VersionHash;
    }
}
