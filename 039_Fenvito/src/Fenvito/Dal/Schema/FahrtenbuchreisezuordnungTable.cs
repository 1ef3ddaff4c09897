/*
 * Represents the fahrtenbuchreisezuordnung table as a DatabaseLibrary Table subclass. The
 * constructor passes the fixed table name and the alias to the base, creates
 * FahrtenbuchReiseZuordnungID and registers it as primaryKey with autoInc set. It then creates
 * nine further columns, each bound to this instance and kept in a public readonly field. Its
 * ReiseID column carries the same name as the key of FahrtenbuchreiseTable.
 */
namespace Fenvito.Dal.Schema {
    public sealed class FahrtenbuchreisezuordnungTable : DatabaseLibrary.Dal.Table {
        public readonly DatabaseLibrary.Dal.TableColumn FahrtenbuchReiseZuordnungID;
        public readonly DatabaseLibrary.Dal.TableColumn ReiseID;
        public readonly DatabaseLibrary.Dal.TableColumn AnschriftVonID;
        public readonly DatabaseLibrary.Dal.TableColumn AnschriftNachID;
        public readonly DatabaseLibrary.Dal.TableColumn NutzungsID;
        public readonly DatabaseLibrary.Dal.TableColumn fpEntfernung;
        public readonly DatabaseLibrary.Dal.TableColumn DatetimeFahrtzeit;
        public readonly DatabaseLibrary.Dal.TableColumn aBemerkungen;
        public readonly DatabaseLibrary.Dal.TableColumn Sequence;
        public readonly DatabaseLibrary.Dal.TableColumn FahrzeugRouteID;

        public FahrtenbuchreisezuordnungTable(string alias) : base("fahrtenbuchreisezuordnung", alias) {
            FahrtenbuchReiseZuordnungID = new DatabaseLibrary.Dal.TableColumn(this, "FahrtenbuchReiseZuordnungID");
            // This must follow the creation of the column, or primaryKey would receive the
            // still-null readonly field.
            primaryKey = FahrtenbuchReiseZuordnungID;
                        autoInc = true;
            ReiseID = new DatabaseLibrary.Dal.TableColumn(this, "ReiseID");
            AnschriftVonID = new DatabaseLibrary.Dal.TableColumn(this, "AnschriftVonID");
            AnschriftNachID = new DatabaseLibrary.Dal.TableColumn(this, "AnschriftNachID");
            NutzungsID = new DatabaseLibrary.Dal.TableColumn(this, "NutzungsID");
            fpEntfernung = new DatabaseLibrary.Dal.TableColumn(this, "fpEntfernung");
            // The field DatetimeFahrtzeit is given the lowercase string datetimeFahrtzeit.
            DatetimeFahrtzeit = new DatabaseLibrary.Dal.TableColumn(this, "datetimeFahrtzeit");
            aBemerkungen = new DatabaseLibrary.Dal.TableColumn(this, "aBemerkungen");
            // Sequence is a plain column; this class sets no ordering or uniqueness on it.
            Sequence = new DatabaseLibrary.Dal.TableColumn(this, "Sequence");
            FahrzeugRouteID = new DatabaseLibrary.Dal.TableColumn(this, "FahrzeugRouteID");
        }
    }
}
