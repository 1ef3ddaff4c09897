/*
 * Describes the vda4905importhistorie table. The constructor passes the table name and alias to
 * Table and creates sixteen columns, each bound to this instance. ImportHistorieID is set as
 * primary key with autoInc true, and the other fields are plain columns built in declaration
 * order. Because every field is readonly and created here, each instance built with a different
 * alias holds its own set of column objects.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class Vda4905importhistorieTable : Table {
        public readonly TableColumn ImportHistorieID;
        public readonly TableColumn KundenID;
        public readonly TableColumn VariantenID;
        public readonly TableColumn BestellungartikelPositionenID;
        public readonly TableColumn aSachnummer;
        public readonly TableColumn fpMengeNeu;
        public readonly TableColumn fpMengeNeuWE;
        public readonly TableColumn fpMengeAlt;
        public readonly TableColumn fpMengeAltWE;
        public readonly TableColumn eTyp;
        public readonly TableColumn aBestNr;
        public readonly TableColumn dateLiefer;
        public readonly TableColumn dateImport;
        public readonly TableColumn dateDFUe;
        public readonly TableColumn DFUeNr;
        public readonly TableColumn aWerk;
        public readonly TableColumn aAblst;
        public Vda4905importhistorieTable(string alias) : base("vda4905importhistorie", alias) {
            ImportHistorieID = new TableColumn(this, "ImportHistorieID");
            // This assignment must come after the key column is created, or primaryKey would
            // receive the field's null default.
            primaryKey = ImportHistorieID;
            autoInc = true;
            // From here on every column string matches its field name exactly, so renaming a field
            // does not change the column it maps to.
            KundenID = new TableColumn(this, "KundenID");
            VariantenID = new TableColumn(this, "VariantenID");
            BestellungartikelPositionenID = new TableColumn(this, "BestellungartikelPositionenID");
            aSachnummer = new TableColumn(this, "aSachnummer");
            // Four quantity columns follow, fpMengeNeu, fpMengeNeuWE, fpMengeAlt and fpMengeAltWE,
            // each a separate column object with its name passed unchanged.
            fpMengeNeu = new TableColumn(this, "fpMengeNeu");
            fpMengeNeuWE = new TableColumn(this, "fpMengeNeuWE");
            fpMengeAlt = new TableColumn(this, "fpMengeAlt");
            fpMengeAltWE = new TableColumn(this, "fpMengeAltWE");
            eTyp = new TableColumn(this, "eTyp");
            aBestNr = new TableColumn(this, "aBestNr");
            dateLiefer = new TableColumn(this, "dateLiefer");
            dateImport = new TableColumn(this, "dateImport");
            dateDFUe = new TableColumn(this, "dateDFUe");
            DFUeNr = new TableColumn(this, "DFUeNr");
            aWerk = new TableColumn(this, "aWerk");
            aAblst = new TableColumn(this, "aAblst");
        }
    }
}
