using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema {
    /// <summary>
    /// Tabelle für Bestellungtextpositionen. Textpositionen einer Bestellung.
    /// </summary>
    public sealed class BestellungtextpositionenTable : Table {
        /// <summary>
        /// Erzeugt eine Instanz von "BestellungtextpositionenTable".
        /// </summary>
        /// <param name="alias">Alias des Tabellennamens</param>
        public BestellungtextpositionenTable(string alias) :
            base("bestellungtextpositionen", alias) {
            // The key is created first so it can be stored as primaryKey on the next line.
            BestellungTextPositionenID = new TableColumn(this, "BestellungTextPositionenID");
            primaryKey = BestellungTextPositionenID;
            // The database generates the key because autoInc is set, as in the article position
            // table.
            autoInc = true;
            // BestellungID is used with the same name in the article position table, so both kinds
            // of position can be selected for one order with the same column name.
            BestellungID = new TableColumn(this, "BestellungID");
            QuellBelegID = new TableColumn(this, "QuellBelegID");
            // BelegPosition also exists in the article position table. Both columns are declared,
            // but nothing here keeps their values unique across the two tables.
            BelegPosition = new TableColumn(this, "BelegPosition");
            xDruckAnsicht = new TableColumn(this, "xDruckAnsicht");
            eFormatPositionsTyp = new TableColumn(this, "eFormatPositionsTyp");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            aText = new TableColumn(this, "aText");
            TextBausteinID = new TableColumn(this, "TextBausteinID");
            eVertragsstatus = new TableColumn(this, "eVertragsstatus");
        }
        /// <summary>
        /// BestellungTextPositionenID
        /// </summary>
        public readonly TableColumn BestellungTextPositionenID;
        /// <summary>
        /// BestellungID
        /// </summary>
        public readonly TableColumn BestellungID;
        /// <summary>
        /// QuellBelegID
        /// </summary>
        public readonly TableColumn QuellBelegID;
        /// <summary>
        /// BelegPosition
        /// </summary>
        public readonly TableColumn BelegPosition;
        /// <summary>
        /// xDruckAnsicht
        /// </summary>
        public readonly TableColumn xDruckAnsicht;
        /// <summary>
        /// eFormatPositionsTyp
        /// </summary>
        public readonly TableColumn eFormatPositionsTyp;
        /// <summary>
        /// aBezeichnung
        /// </summary>
        public readonly TableColumn aBezeichnung;
        /// <summary>
        /// aText
        /// </summary>
        public readonly TableColumn aText;
        /// <summary>
        /// TextBausteinID
        /// </summary>
        public readonly TableColumn TextBausteinID;
        /// <summary>
        /// eVertragsstatus
        /// </summary>
        public readonly TableColumn eVertragsstatus;
    } // class
} // namespace
