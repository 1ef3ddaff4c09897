/*
 * Describes the fertigungsdokumente table. The constructor passes the fixed name and alias to
 * Table, creates the ID column and makes it the auto-increment primary key. It then builds the
 * sixteen remaining columns, each from a literal name.
 */
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;

namespace Fenvito.Dal.Schema
{
    public sealed class FertigungsdokumenteTable : Table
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

        public FertigungsdokumenteTable(string alias)
            : base("fertigungsdokumente", alias)
        {
            // The field Id maps to the upper-case name ID. Every string up to DATERUNTO is upper
            // case, so the literals follow no single convention and must be copied exactly.
            Id = new TableColumn(this, "ID");
            primaryKey = Id;
            autoInc = true;
            DokumentenID = new TableColumn(this, "DOKUMENTENID");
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
            // The last three names switch back to mixed case; keep each literal exactly as
            // written.
            aZielVerzeichnis = new TableColumn(this, "aZielVerzeichnis");
            aPcName = new TableColumn(this, "aPcName");
            aUser = new TableColumn(this, "aUser");
        }
    }
}
