/*
 * Describes the fertigungsauftragsucheinstellungen table with the same Table pattern. Unlike the
 * other table classes here, its constructor sets neither primaryKey nor autoInc, so both keep
 * whatever value the base class gives them. It creates UserID, the two search columns, the article
 * and customer references, the seven columns from Erstellt to Archiviert, Art, aMin and aMax, and
 * the three date columns.
 */
using DatabaseLibrary.Dal;
using Fenvito.Dal.Schema;

namespace Fenvito.Dal.Schema
{
    public sealed class FertigungsauftragsucheinstellungenTable : Table
    {
        public readonly TableColumn UserID;
        public readonly TableColumn aSuchstring;
        public readonly TableColumn aSuchfeld;
        public readonly TableColumn ArtikelID;
        public readonly TableColumn KundeID;
        public readonly TableColumn Erstellt;
        public readonly TableColumn Terminiert;
        public readonly TableColumn Disponiert;
        public readonly TableColumn Eingesteuert;
        public readonly TableColumn Ausgesteuert;
        public readonly TableColumn Abgeschlossen;
        public readonly TableColumn Archiviert;
        public readonly TableColumn Art;
        public readonly TableColumn aMin;
        public readonly TableColumn aMax;
        public readonly TableColumn dateLiefernbis;
        public readonly TableColumn dateEinsteuernbis;
        public readonly TableColumn dateFertigbis;

        public FertigungsauftragsucheinstellungenTable(string alias)
            : base("fertigungsauftragsucheinstellungen", alias)
        {
            // No primaryKey assignment follows this first column, so UserID is treated by the base
            // class like any other column.
            UserID = new TableColumn(this, "UserID");
            aSuchstring = new TableColumn(this, "aSuchstring");
            aSuchfeld = new TableColumn(this, "aSuchfeld");
            // From here the database names start in lower case, such as artikelID, kundeID and
            // erstellt, while the fields are capitalised; the lower-case strings are what
            // TableColumn receives.
            ArtikelID = new TableColumn(this, "artikelID");
            KundeID = new TableColumn(this, "kundeID");
            Erstellt = new TableColumn(this, "erstellt");
            Terminiert = new TableColumn(this, "terminiert");
            Disponiert = new TableColumn(this, "disponiert");
            Eingesteuert = new TableColumn(this, "eingesteuert");
            Ausgesteuert = new TableColumn(this, "ausgesteuert");
            Abgeschlossen = new TableColumn(this, "abgeschlossen");
            Archiviert = new TableColumn(this, "archiviert");
            Art = new TableColumn(this, "art");
            aMin = new TableColumn(this, "aMin");
            aMax = new TableColumn(this, "aMax");
            dateLiefernbis = new TableColumn(this, "dateLiefernbis");
            dateEinsteuernbis = new TableColumn(this, "dateEinsteuernbis");
            dateFertigbis = new TableColumn(this, "dateFertigbis");
        }
    }
}
