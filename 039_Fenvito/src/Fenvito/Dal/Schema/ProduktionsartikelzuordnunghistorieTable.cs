/*
 * Describes the produktionsartikelzuordnunghistorie table with 19 columns. The constructor creates
 * the ID column first, makes it primaryKey, sets autoInc to true, then creates the remaining 18
 * columns in declaration order. VariantenID uses the same column string as in
 * ProduktionsartikelzuordnungTable, but the two classes are defined independently here.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    public sealed class ProduktionsartikelzuordnunghistorieTable : Table
    {
        public readonly TableColumn ProduktionsartikelzuordnunghistorieID;
        public readonly TableColumn VariantenID;
        public readonly TableColumn Position;
        public readonly TableColumn aUsername;
        public readonly TableColumn aEditiergrund;
        public readonly TableColumn dateErstellt;
        public readonly TableColumn fpMinbestand;
        public readonly TableColumn fpNormbestand;
        public readonly TableColumn fpMaxbestand;
        public readonly TableColumn fpBestand;
        public readonly TableColumn fpBestellt;
        public readonly TableColumn fpVerfuegt;
        public readonly TableColumn fpAbrufAuftraege;
        public readonly TableColumn fpAbrufBestellungen;
        public readonly TableColumn fpInProduktion;
        public readonly TableColumn fpReserviert;
        public readonly TableColumn aPPSEinheit;
        public readonly TableColumn aVKEinheit;
        public readonly TableColumn fpFaktorVKzuPPS;

        /// <summary>
        /// Each call builds a new set of TableColumn objects for this instance, identified by the
        /// given alias.
        /// </summary>
        public ProduktionsartikelzuordnunghistorieTable(string alias) : base("produktionsartikelzuordnunghistorie", alias)
        {
            this.ProduktionsartikelzuordnunghistorieID = new TableColumn(this, "ProduktionsartikelzuordnunghistorieID");
            // primaryKey can only receive the ID column because that column was created on the
            // previous line. Moving this assignment up would leave primaryKey null.
            this.primaryKey = this.ProduktionsartikelzuordnunghistorieID;
            this.autoInc = true;
            // Every column string from here on matches its field name character for character. A
            // renamed field still needs its string checked separately.
            this.VariantenID = new TableColumn(this, "VariantenID");
            this.Position = new TableColumn(this, "Position");
            this.aUsername = new TableColumn(this, "aUsername");
            this.aEditiergrund = new TableColumn(this, "aEditiergrund");
            this.dateErstellt = new TableColumn(this, "dateErstellt");
            // The eleven fp columns from fpMinbestand through fpReserviert are each registered as
            // separate TableColumn instances. No grouping or relation between them is expressed in
            // this class.
            this.fpMinbestand = new TableColumn(this, "fpMinbestand");
            this.fpNormbestand = new TableColumn(this, "fpNormbestand");
            this.fpMaxbestand = new TableColumn(this, "fpMaxbestand");
            this.fpBestand = new TableColumn(this, "fpBestand");
            this.fpBestellt = new TableColumn(this, "fpBestellt");
            this.fpVerfuegt = new TableColumn(this, "fpVerfuegt");
            this.fpAbrufAuftraege = new TableColumn(this, "fpAbrufAuftraege");
            this.fpAbrufBestellungen = new TableColumn(this, "fpAbrufBestellungen");
            this.fpInProduktion = new TableColumn(this, "fpInProduktion");
            this.fpReserviert = new TableColumn(this, "fpReserviert");
            // aPPSEinheit, aVKEinheit and fpFaktorVKzuPPS finish the list, so all 19 declared
            // fields are assigned by the end of the constructor.
            this.aPPSEinheit = new TableColumn(this, "aPPSEinheit");
            this.aVKEinheit = new TableColumn(this, "aVKEinheit");
            this.fpFaktorVKzuPPS = new TableColumn(this, "fpFaktorVKzuPPS");
        }
    }
}
