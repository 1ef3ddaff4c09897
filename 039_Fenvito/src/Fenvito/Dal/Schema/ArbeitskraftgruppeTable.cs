/*
 * Describes the arbeitskraftgruppe table under the caller's alias, with ARBEITSKRAFTGRUPPENID as
 * primaryKey and autoInc set to true, followed by eight more TableColumn fields.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ArbeitskraftgruppeTable : Table
    {
        public ArbeitskraftgruppeTable(string alias) : base("arbeitskraftgruppe", alias)
        {
            ArbeitskraftgruppenID = new TableColumn(this, "ARBEITSKRAFTGRUPPENID");
            this.primaryKey = this.ArbeitskraftgruppenID;
            this.autoInc = true;
            RessourcenHeaderID = new TableColumn(this, "RessourcenHeaderID");
            // The fp columns map to upper-case strings, for example FPPRODUKTIVITAT for
            // fpProduktivitat, so the field and its string must be kept in step by hand if either
            // changes.
            fpProduktivitat = new TableColumn(this, "FPPRODUKTIVITAT");
            fpSolloutput = new TableColumn(this, "FPSOLLOUTPUT");
            fpIstoutput = new TableColumn(this, "FPISTOUTPUT");
            OrganisationsebeneID = new TableColumn(this, "ORGANISATIONSEBENEID");
            // aBemerkung and aBemerkunghistory repeat the upper-case strings of ArbeitskraftTable,
            // while eStatus after them is mixed case.
            aBemerkung = new TableColumn(this, "ABEMERKUNG");
            aBemerkunghistory = new TableColumn(this, "ABEMERKUNGHISTORY");
            eStatus = new TableColumn(this, "eStatus");
        }
        public readonly TableColumn ArbeitskraftgruppenID;
        public readonly TableColumn RessourcenHeaderID;
        public readonly TableColumn fpProduktivitat;
        public readonly TableColumn fpSolloutput;
        public readonly TableColumn fpIstoutput;
        public readonly TableColumn OrganisationsebeneID;
        public readonly TableColumn aBemerkung;
        public readonly TableColumn aBemerkunghistory;
        public readonly TableColumn eStatus;
    }
}
