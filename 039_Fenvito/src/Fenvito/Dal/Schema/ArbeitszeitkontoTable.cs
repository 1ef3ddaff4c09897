/*
 * Describes the arbeitszeitkonto table under the caller's alias. ArbeitszeitkontoID is made
 * primaryKey, but unlike ArbeitskraftTable autoInc is not set, so the flag keeps whatever value
 * Table gives it. The remaining eleven columns cover PersID, LeiharbID, the five fp hour figures,
 * Jahr, Monat, bJahresabschluss and Druckversion.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ArbeitszeitkontoTable : Table
    {
        public ArbeitszeitkontoTable(string alias) : base("arbeitszeitkonto", alias)
        {
            ArbeitszeitkontoID = new TableColumn(this, "ArbeitszeitkontoID");
            this.primaryKey = this.ArbeitszeitkontoID;
            PersID = new TableColumn(this, "PersID");
            // The string is LeiharbID here, while AnwesenheitTable and ArbeitshistorieTable use
            // LeihArbID; each is passed exactly as written.
            LeiharbID = new TableColumn(this, "LeiharbID");
            fpUeberstundenVortrag = new TableColumn(this, "fpUeberstundenVortrag");
            fpSollstundenMonat = new TableColumn(this, "fpSollstundenMonat");
            fpIststundenMonat = new TableColumn(this, "fpIststundenMonat");
            fpFehlstundenMonat = new TableColumn(this, "fpFehlstundenMonat");
            fpStundendifferenz = new TableColumn(this, "fpStundendifferenz");
            // Jahr and Monat are two separate columns rather than one date column.
            Jahr = new TableColumn(this, "Jahr");
            Monat = new TableColumn(this, "Monat");
            bJahresabschluss = new TableColumn(this, "bJahresabschluss");
            Druckversion = new TableColumn(this, "Druckversion");
        }
        public readonly TableColumn ArbeitszeitkontoID;
        public readonly TableColumn PersID;
        public readonly TableColumn LeiharbID;
        public readonly TableColumn fpUeberstundenVortrag;
        public readonly TableColumn fpSollstundenMonat;
        public readonly TableColumn fpIststundenMonat;
        public readonly TableColumn fpFehlstundenMonat;
        public readonly TableColumn fpStundendifferenz;
        public readonly TableColumn Jahr;
        public readonly TableColumn Monat;
        public readonly TableColumn bJahresabschluss;
        public readonly TableColumn Druckversion;
    }
}
