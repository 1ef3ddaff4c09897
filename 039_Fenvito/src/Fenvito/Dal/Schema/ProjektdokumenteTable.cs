/*
 * Describes the projektdokumente table with the same 17 columns as PpsressourcendokumenteTable;
 * only the table name string differs. ID is assigned as primaryKey and autoInc is true. A column
 * changed in one of these two classes is not changed in the other, since each keeps its own
 * strings.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ProjektdokumenteTable : Table
    {
        public readonly TableColumn Id;
        public readonly TableColumn DokumentenID;
        public readonly TableColumn aPfad;
        public readonly TableColumn aDateiname;
        public readonly TableColumn aVerzeichnis;
        public readonly TableColumn aTyp;
        public readonly TableColumn dateErstellt;
        public readonly TableColumn dateGeaendert;
        public readonly TableColumn fpGroesse;
        public readonly TableColumn bMove;
        public readonly TableColumn aQuelle;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn dateRunat;
        public readonly TableColumn dateRunto;
        public readonly TableColumn aZielVerzeichnis;
        public readonly TableColumn aPcName;
        public readonly TableColumn aUser;

        public ProjektdokumenteTable(string alias) : base("projektdokumente", alias)
        {
            // The ID column is created before primaryKey refers to it. Otherwise primaryKey would
            // hold null.
            this.Id = new TableColumn(this, "ID");
            this.primaryKey = this.Id;
            this.autoInc = true;
            // Strings from DOKUMENTENID through DATERUNTO are upper case, unlike the mixed-case
            // field names.
            this.DokumentenID = new TableColumn(this, "DOKUMENTENID");
            this.aPfad = new TableColumn(this, "APFAD");
            this.aDateiname = new TableColumn(this, "ADATEINAME");
            this.aVerzeichnis = new TableColumn(this, "AVERZEICHNIS");
            this.aTyp = new TableColumn(this, "ATYP");
            this.dateErstellt = new TableColumn(this, "DATEERSTELLT");
            this.dateGeaendert = new TableColumn(this, "DATEGEAENDERT");
            this.fpGroesse = new TableColumn(this, "FPGROESSE");
            this.bMove = new TableColumn(this, "BMOVE");
            this.aQuelle = new TableColumn(this, "AQUELLE");
            this.aBeschreibung = new TableColumn(this, "ABESCHREIBUNG");
            this.dateRunat = new TableColumn(this, "DATERUNAT");
            this.dateRunto = new TableColumn(this, "DATERUNTO");
            // The final three strings are mixed case and match their field names.
            this.aZielVerzeichnis = new TableColumn(this, "aZielVerzeichnis");
            this.aPcName = new TableColumn(this, "aPcName");
            this.aUser = new TableColumn(this, "aUser");
        }
    }
}
