/*
 * Describes the vda4913datensatz table with seven columns and vda4913datensatzID as its
 * auto-increment primary key.
 */
using DatabaseLibrary.Dal;
namespace Fenvito.Dal.Schema {
    public sealed class Vda4913datensatzTable : Table {
        public readonly TableColumn Vda4913datensatzID;
        public readonly TableColumn KundeID;
        public readonly TableColumn VerladungID;
        public readonly TableColumn aKundenbez;
        public readonly TableColumn UEnum;
        public readonly TableColumn DtUebertragung;
        public readonly TableColumn aDaten;
        public Vda4913datensatzTable(string alias) : base("vda4913datensatz", alias) {
            // The column string begins lower-case while the field begins upper-case, and only the
            // string reaches TableColumn.
            Vda4913datensatzID = new TableColumn(this, "vda4913datensatzID");
            primaryKey = Vda4913datensatzID;
            autoInc = true;
            KundeID = new TableColumn(this, "KundeID");
            VerladungID = new TableColumn(this, "VerladungID");
            aKundenbez = new TableColumn(this, "aKundenbez");
            // Field and string differ in case here too: UEnum is bound to "uEnum", and
            // DtUebertragung to "dtUebertragung".
            UEnum = new TableColumn(this, "uEnum");
            DtUebertragung = new TableColumn(this, "dtUebertragung");
            aDaten = new TableColumn(this, "aDaten");
        }
    }
}
