/*
 * Declares the steuerschluessel table, the widest of these schemas. The constructor hands the
 * fixed table name and the caller's alias to Table, builds the SteuerschluesselID column and makes
 * it the auto-increment key, then creates the other twenty-seven columns. The columns are created
 * in the same order as the fields are declared, and every column receives this as its owning
 * table. Callers reach a column through its readonly field. Each field is set exactly once here
 * and cannot change afterwards.
 */
namespace Fenvito.Dal.Schema
{
    using DatabaseLibrary.Dal;

    public sealed class SteuerschluesselTable : Table
    {
        /// <summary>
        /// There are twenty-eight readonly columns. A new column needs a field here and a matching
        /// constructor line, or its field stays null.
        /// </summary>
        public readonly TableColumn SteuerschluesselID;
        public readonly TableColumn Nummer;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn ErloesKonto;
        public readonly TableColumn KostenKonto;
        public readonly TableColumn MwStKonto;
        public readonly TableColumn VstKonto;
        public readonly TableColumn MwStNFKonto;
        public readonly TableColumn SkontoKonto;
        public readonly TableColumn eKontenrahmenart;
        public readonly TableColumn eSchluesselart;
        public readonly TableColumn dateV;
        public readonly TableColumn fpSteuersatz;
        public readonly TableColumn bAktiv;
        public readonly TableColumn NummerOriginal;
        public readonly TableColumn KostenstelleID;
        public readonly TableColumn KostentraegerID;
        public readonly TableColumn VersionHash;
        public readonly TableColumn SKRNummer;
        public readonly TableColumn SteuerVerkaufskonto;
        public readonly TableColumn SteuerEinkaufskonto;
        public readonly TableColumn Befreiungskonto;
        public readonly TableColumn eBerechnungsbasis;
        public readonly TableColumn fpMaxBetrag;
        public readonly TableColumn fpMinBetrag;
        public readonly TableColumn fpMinBetragsFaktor;
        public readonly TableColumn aBeschreibung;
        public readonly TableColumn OrtID;

        public SteuerschluesselTable(string alias)
            : base("steuerschluessel", alias)
        {
            // The key column is built first so that primaryKey refers to an existing object.
            // primaryKey and autoInc are then set before any other column is created.
            SteuerschluesselID = new TableColumn(this, "SteuerschluesselID");
            primaryKey = SteuerschluesselID;
            autoInc = true;
            Nummer = new TableColumn(this, "Nummer");
            aBezeichnung= new TableColumn(this, "aBezeichnung");
            ErloesKonto= new TableColumn(this, "ErloesKonto");
            KostenKonto= new TableColumn(this, "KostenKonto");
            MwStKonto= new TableColumn(this, "MwStKonto");
            VstKonto= new TableColumn(this, "VstKonto");
            MwStNFKonto= new TableColumn(this, "MwStNFKonto");
            SkontoKonto = new TableColumn(this, "SkontoKonto");
            eKontenrahmenart= new TableColumn(this, "eKontenrahmenart");
            // This column string, eSchluesselart, is also used by SteuerrestriktionenTable. The
            // two are independent TableColumn instances.
            eSchluesselart= new TableColumn(this, "eSchluesselart");
            // The field is named dateV but its column string is DATEV. Code refers to the field,
            // and the string is what is bound to this table.
            dateV= new TableColumn(this, "DATEV");
            fpSteuersatz= new TableColumn(this, "fpSteuersatz");
            bAktiv= new TableColumn(this, "bAktiv");
            NummerOriginal= new TableColumn(this, "NummerOriginal");
            // KostenstelleID and KostentraegerID appear with the same strings in
            // StklstPositionenTable, each as its own column object.
            KostenstelleID= new TableColumn(this, "KostenstelleID");
            KostentraegerID= new TableColumn(this, "KostentraegerID");
            // The VersionHash column string also appears in StaffeldefinitionTable.
            VersionHash= new TableColumn(this, "VersionHash");
            SKRNummer= new TableColumn(this, "SKRNummer");
            SteuerVerkaufskonto= new TableColumn(this, "SteuerVerkaufskonto");
            SteuerEinkaufskonto= new TableColumn(this, "SteuerEinkaufskonto");
            Befreiungskonto = new TableColumn(this, "Befreiungskonto");
            eBerechnungsbasis = new TableColumn(this, "eBerechnungsbasis");
            fpMaxBetrag = new TableColumn(this, "fpMaxBetrag");
            fpMinBetrag = new TableColumn(this, "fpMinBetrag");
            fpMinBetragsFaktor = new TableColumn(this, "fpMinBetragsFaktor");
            aBeschreibung = new TableColumn(this, "aBeschreibung");
            // OrtID is the last column created, which matches the declaration order above.
            OrtID = new TableColumn(this, "OrtID");
        }
    }
}
