/*
 * Describes the arbeitskraft table under the caller's alias. The constructor creates
 * ARBEITSKRAFTID, makes it primaryKey and sets autoInc to true, then builds seventeen more
 * TableColumn fields for reference IDs, remarks, cost and price figures and the bLeitstand flag.
 * Each field is readonly and bound to this instance.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ArbeitskraftTable : Table
    {
        public ArbeitskraftTable(string alias) : base("arbeitskraft", alias)
        {
            ArbeitskraftID = new TableColumn(this, "ARBEITSKRAFTID");
            this.primaryKey = this.ArbeitskraftID;
            this.autoInc = true;
            // PersID, LeiharbeiterID and LieferantID use mixed-case strings, while UNTERTYPID
            // through DETAILID are upper case; each string is passed exactly as written.
            PersID = new TableColumn(this, "PersID");
            LeiharbeiterID = new TableColumn(this, "LeiharbeiterID");
            LieferantID = new TableColumn(this, "LieferantID");
            UntertypID = new TableColumn(this, "UNTERTYPID");
            TeamID = new TableColumn(this, "TEAMID");
            EinsatzortID = new TableColumn(this, "EINSATZORTID");
            DetailID = new TableColumn(this, "DETAILID");
            // RessourcenHeaderID is also a column of ArbeitskraftgruppeTable, with the same
            // string.
            RessourcenHeaderID = new TableColumn(this, "RessourcenHeaderID");
            aBemerkung = new TableColumn(this, "ABEMERKUNG");
            aBemerkunghistory = new TableColumn(this, "ABEMERKUNGHISTORY");
            // The three fp columns use upper-case strings like the remark columns before them, for
            // example FPVKFAKTOR for fpVkfaktor.
            fpVkfaktor = new TableColumn(this, "FPVKFAKTOR");
            fpLohnkosten = new TableColumn(this, "FPLOHNKOSTEN");
            fpVkpreis = new TableColumn(this, "FPVKPREIS");
            KostentraegerID = new TableColumn(this, "KOSTENTRAEGERID");
            KostenstelleID = new TableColumn(this, "KOSTENSTELLEID");
            EinheitLohnID = new TableColumn(this, "EinheitLohnID");
            bLeitstand = new TableColumn(this, "bLeitstand");
        }
        public readonly TableColumn ArbeitskraftID;
        public readonly TableColumn PersID;
        public readonly TableColumn LeiharbeiterID;
        public readonly TableColumn LieferantID;
        public readonly TableColumn UntertypID;
        public readonly TableColumn TeamID;
        public readonly TableColumn EinsatzortID;
        public readonly TableColumn DetailID;
        public readonly TableColumn RessourcenHeaderID;
        public readonly TableColumn aBemerkung;
        public readonly TableColumn aBemerkunghistory;
        public readonly TableColumn fpVkfaktor;
        public readonly TableColumn fpLohnkosten;
        public readonly TableColumn fpVkpreis;
        public readonly TableColumn KostentraegerID;
        public readonly TableColumn KostenstelleID;
        public readonly TableColumn EinheitLohnID;
        public readonly TableColumn bLeitstand;
    }
}
