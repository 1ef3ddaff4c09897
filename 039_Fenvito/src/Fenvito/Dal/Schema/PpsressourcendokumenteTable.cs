/*
 * Describes the ppsressourcendokumente table: the constructor registers the table name and alias
 * with the Table base, then creates one TableColumn per column. ID is assigned as primaryKey and
 * autoInc is set to true. The column list and strings are identical to those in
 * ProjektdokumenteTable; only the table name differs.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class PpsressourcendokumenteTable : Table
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

        /// <summary>
        /// The alias is the only per-instance input; each call creates a fresh set of 17
        /// TableColumn objects bound to this instance.
        /// </summary>
        public PpsressourcendokumenteTable(string alias) : base("ppsressourcendokumente", alias)
        {
            this.Id = new TableColumn(this, "ID");
            // Id must be constructed on the line above before this assignment. Reversing the two
            // lines would store a null reference in primaryKey.
            this.primaryKey = this.Id;
            this.autoInc = true;
            // Column strings from DOKUMENTENID through DATERUNTO are written in upper case, while
            // the field names use mixed case.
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
            // The last three column strings switch back to mixed case, matching their field names
            // exactly.
            this.aZielVerzeichnis = new TableColumn(this, "aZielVerzeichnis");
            this.aPcName = new TableColumn(this, "aPcName");
            this.aUser = new TableColumn(this, "aUser");
        }
    }
}
