/*
 * Describes the table "anlagengutdokumente": the constructor forwards that fixed name and the
 * alias to Table, creates a TableColumn for each of the 17 fields, sets Id as primaryKey and sets
 * autoInc to true.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class AnlagengutdokumenteTable : Table
    {
        public readonly TableColumn Id;
        public readonly TableColumn DokumentenId;
        public readonly TableColumn aPfad;
        public readonly TableColumn aDateiName;
        public readonly TableColumn aVerzeichnis;
        public readonly TableColumn aTyp;
        public readonly TableColumn dateErstellt;
        public readonly TableColumn dateGeaendert;
        public readonly TableColumn fpGroesse;
        public readonly TableColumn bMove;
        public readonly TableColumn aQuelle;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn dateRunAt;
        public readonly TableColumn dateRunTo;
        public readonly TableColumn aZielVerzeichnis;
        public readonly TableColumn aPcName;
        public readonly TableColumn aUser;

        public AnlagengutdokumenteTable(string alias) : base("anlagengutdokumente", alias)
        {
            // The key column is named "Id" rather than after the table, so code looking for a
            // table-specific key name will not find one here.
            Id = new TableColumn(this, "Id");
            primaryKey = Id;
            autoInc = true;
            // DokumentenId is a separate column from the key Id; both are plain TableColumn
            // objects.
            DokumentenId = new TableColumn(this, "DokumentenId");
            aPfad = new TableColumn(this, "aPfad");
            aDateiName = new TableColumn(this, "aDateiName");
            aVerzeichnis = new TableColumn(this, "aVerzeichnis");
            aTyp = new TableColumn(this, "aTyp");
            dateErstellt = new TableColumn(this, "dateErstellt");
            dateGeaendert = new TableColumn(this, "dateGeaendert");
            fpGroesse = new TableColumn(this, "fpGroesse");
            bMove = new TableColumn(this, "bMove");
            aQuelle = new TableColumn(this, "aQuelle");
            aBeschreibung = new TableColumn(this, "aBeschreibung");
            dateRunAt = new TableColumn(this, "dateRunAt");
            dateRunTo = new TableColumn(this, "dateRunTo");
            aZielVerzeichnis = new TableColumn(this, "aZielVerzeichnis");
            aPcName = new TableColumn(this, "aPcName");
            // All 17 columns pass string names identical to their field names, so a column can be
            // found by searching for either.
            aUser = new TableColumn(this, "aUser");
        }
    }
}
