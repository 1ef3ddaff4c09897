/*
 * Maps the table "technologiedokumente" with 17 columns. ID is the primary key, reached through
 * the field Id, and autoInc is set. Most column strings are upper-case forms of their field names,
 * and the last three are spelled in mixed case.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    public sealed class TechnologiedokumenteTable : Table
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

        public TechnologiedokumenteTable(string alias) : base("technologiedokumente", alias)
        {
            // The field Id differs from the string "ID" only in case; changing the string would
            // change the column this field addresses.
            this.Id = new TableColumn(this, "ID");
            this.primaryKey = this.Id;
            this.autoInc = true;
            // The upper-case strings run from here through "DATERUNTO". Only the strings matter
            // for the mapping, so a field can be renamed without touching them.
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
            // These three columns get mixed-case strings identical to their field names, unlike
            // the columns above.
            this.aZielVerzeichnis = new TableColumn(this, "aZielVerzeichnis");
            this.aPcName = new TableColumn(this, "aPcName");
            this.aUser = new TableColumn(this, "aUser");
        }
    }
}
