/*
 * Maps the table "techposition" with 14 columns. POSITIONID is the primary key, reached through
 * the field PositionID, and autoInc is set. Besides the key, the strings "TECHNOLOGIEID",
 * "FPMENGEVAR" and "FPMENGEFIX" are upper-case, while every other string repeats its field name
 * exactly.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class TechpositionTable : Table
    {
        public readonly TableColumn PositionID;
        public readonly TableColumn TechnologieID;
        public readonly TableColumn KomponentID;
        public readonly TableColumn fpMengevar;
        public readonly TableColumn fpMengefix;
        public readonly TableColumn fpBenoetigteMenge;
        public readonly TableColumn PosNummer;
        public readonly TableColumn Bemerkung;
        public readonly TableColumn eOptional;
        public readonly TableColumn bKalkSperre;
        public readonly TableColumn bCanEigen;
        public readonly TableColumn bCanFremd;
        public readonly TableColumn xUeberfuehrungsFlag;
        public readonly TableColumn xDruckFlag;

        public TechpositionTable(string alias) : base("techposition", alias)
        {
            this.PositionID = new TableColumn(this, "POSITIONID");
            this.primaryKey = this.PositionID;
            this.autoInc = true;
            this.TechnologieID = new TableColumn(this, "TECHNOLOGIEID");
            // From here on, apart from the two FPMENGE strings, each column string is identical to
            // its field name, including the spelling KomponentID.
            this.KomponentID = new TableColumn(this, "KomponentID");
            this.fpMengevar = new TableColumn(this, "FPMENGEVAR");
            this.fpMengefix = new TableColumn(this, "FPMENGEFIX");
            this.fpBenoetigteMenge = new TableColumn(this, "fpBenoetigteMenge");
            this.PosNummer = new TableColumn(this, "PosNummer");
            this.Bemerkung = new TableColumn(this, "Bemerkung");
            this.eOptional = new TableColumn(this, "eOptional");
            this.bKalkSperre = new TableColumn(this, "bKalkSperre");
            this.bCanEigen = new TableColumn(this, "bCanEigen");
            this.bCanFremd = new TableColumn(this, "bCanFremd");
            this.xUeberfuehrungsFlag = new TableColumn(this, "xUeberfuehrungsFlag");
            this.xDruckFlag = new TableColumn(this, "xDruckFlag");
        }
    }
}
