/*
 * Maps the einkauftextpositionen table for the DatabaseLibrary data layer as a sealed Table
 * subclass. The constructor hands the fixed table name and a caller-chosen alias to the base, then
 * creates one TableColumn per column, each bound to this instance by passing this. The column
 * objects sit in public readonly fields, so they cannot be replaced once construction ends.
 */
namespace Fenvito.Dal.Schema {
    public sealed class EinkauftextpositionenTable : DatabaseLibrary.Dal.Table {
        public readonly DatabaseLibrary.Dal.TableColumn EinkaufTextPositionenID;
        public readonly DatabaseLibrary.Dal.TableColumn BestellungTextPositionenID;
        public readonly DatabaseLibrary.Dal.TableColumn BelegID;
        public readonly DatabaseLibrary.Dal.TableColumn BelegPosition;
        public readonly DatabaseLibrary.Dal.TableColumn xDruckansicht;
        public readonly DatabaseLibrary.Dal.TableColumn eFormatPositionsTyp;
        public readonly DatabaseLibrary.Dal.TableColumn aBezeichnung;
        public readonly DatabaseLibrary.Dal.TableColumn aText;

        public EinkauftextpositionenTable(string alias) : base("einkauftextpositionen", alias) {
            EinkaufTextPositionenID = new DatabaseLibrary.Dal.TableColumn(this, "EinkaufTextPositionenID");
            // The key is assigned only after its column object exists; placed before the previous
            // statement, it would store null, because the readonly field is still unset at that
            // point.
            primaryKey = EinkaufTextPositionenID;
                        autoInc = true;
            BestellungTextPositionenID = new DatabaseLibrary.Dal.TableColumn(this, "BestellungTextPositionenID");
            BelegID = new DatabaseLibrary.Dal.TableColumn(this, "BelegID");
            BelegPosition = new DatabaseLibrary.Dal.TableColumn(this, "BelegPosition");
            xDruckansicht = new DatabaseLibrary.Dal.TableColumn(this, "xDruckansicht");
            eFormatPositionsTyp = new DatabaseLibrary.Dal.TableColumn(this, "eFormatPositionsTyp");
            aBezeichnung = new DatabaseLibrary.Dal.TableColumn(this, "aBezeichnung");
            aText = new DatabaseLibrary.Dal.TableColumn(this, "aText");
        }
    }
}
