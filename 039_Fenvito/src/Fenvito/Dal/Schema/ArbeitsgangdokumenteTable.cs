/*
 * Describes the arbeitsgangdokumente table under the caller's alias. The constructor creates the
 * ID column first, makes it the primaryKey and sets autoInc to true, then builds the remaining
 * sixteen TableColumn fields. Every field is readonly, so these constructor assignments are the
 * only ones it ever gets.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ArbeitsgangdokumenteTable : Table
    {
        public ArbeitsgangdokumenteTable(string alias) : base("arbeitsgangdokumente", alias)
        {
            // Field Id maps to the upper-case string ID; it is created before primaryKey is
            // assigned because the readonly field is null until this line runs.
            Id = new TableColumn(this, "ID");
            this.primaryKey = this.Id;
            this.autoInc = true;
            DokumentenID = new TableColumn(this, "DokumentenID");
            // From here most column strings are upper case, for example APFAD for aPfad, while the
            // last three, aZielVerzeichnis, aPcName and aUser, keep mixed case; each string is
            // passed exactly as written.
            aPfad = new TableColumn(this, "APFAD");
            aDateiname = new TableColumn(this, "ADATEINAME");
            aVerzeichnis = new TableColumn(this, "AVERZEICHNIS");
            aTyp = new TableColumn(this, "ATYP");
            dateErstellt = new TableColumn(this, "DATEERSTELLT");
            dateGeaendert = new TableColumn(this, "DATEGEAENDERT");
            fpGroesse = new TableColumn(this, "FPGROESSE");
            bMove = new TableColumn(this, "BMOVE");
            aQuelle = new TableColumn(this, "AQUELLE");
            aBeschreibung = new TableColumn(this, "ABESCHREIBUNG");
            dateRunat = new TableColumn(this, "DATERUNAT");
            dateRunto = new TableColumn(this, "DATERUNTO");
            aZielVerzeichnis = new TableColumn(this, "aZielVerzeichnis");
            aPcName = new TableColumn(this, "aPcName");
            aUser = new TableColumn(this, "aUser");
        }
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
    }
}
