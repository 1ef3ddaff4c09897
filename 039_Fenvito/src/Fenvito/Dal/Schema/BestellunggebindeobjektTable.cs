using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema {
    /// <summary>
    /// Tabelle für Bestellunggebindeobjekt. Bestellungen, Gebindeobjekte
    /// </summary>
    public sealed class BestellunggebindeobjektTable : Table {
        /// <summary>
        /// Erzeugt eine Instanz von "BestellunggebindeobjektTable".
        /// </summary>
        /// <param name="alias">Alias des Tabellennamens</param>
        public BestellunggebindeobjektTable(string alias) :
            base("bestellunggebindeobjekt", alias) {
            // The key column comes first so the next line can register it as primaryKey.
            BestellungGebindeObjektID = new TableColumn(this, "BestellungGebindeObjektID");
            // Unlike the other order tables in this schema, this one never sets autoInc, so the
            // key keeps whatever default the base class gives it. Inserts that rely on the flag
            // handle BestellungGebindeObjektID differently from the auto-incremented tables.
            primaryKey = BestellungGebindeObjektID;
            // BestellungGebindePositionenID holds the ID of the container position this object
            // belongs to. This class defines no foreign key for it.
            BestellungGebindePositionenID = new TableColumn(this, "BestellungGebindePositionenID");
            VariantenID = new TableColumn(this, "VariantenID");
            LieferantID = new TableColumn(this, "LieferantID");
            HerstellerID = new TableColumn(this, "HerstellerID");
            // aSerial and aCharge are kept per object, so one container position can own several
            // rows with different serial or batch values.
            aSerial = new TableColumn(this, "aSerial");
            aCharge = new TableColumn(this, "aCharge");
            aZeichnungsnummer = new TableColumn(this, "aZeichnungsnummer");
            aVersion = new TableColumn(this, "aVersion");
            aBezeichnung = new TableColumn(this, "aBezeichnung");
            aBemerkungen = new TableColumn(this, "aBemerkungen");
            dateHerstellung = new TableColumn(this, "dateHerstellung");
            dateVerfall = new TableColumn(this, "dateVerfall");
            dateEinkauf = new TableColumn(this, "dateEinkauf");
            // Here the column is spelled fpEkp, while the article position table uses fpEKP. Each
            // table's string must match its own database column.
            fpEkp = new TableColumn(this, "fpEkp");
            fpMenge = new TableColumn(this, "fpMenge");
            LagerplatzID = new TableColumn(this, "LagerplatzID");
            EKFaktorID = new TableColumn(this, "EKFaktorID");
            EtikettenProCharge = new TableColumn(this, "EtikettenProCharge");
            // bRetoureObjekt is the last column assigned. A new readonly field has to be assigned
            // in this constructor as well.
            bRetoureObjekt = new TableColumn(this, "bRetoureObjekt");
        }
        /// <summary>
        /// BestellungGebindeObjektID
        /// </summary>
        public readonly TableColumn BestellungGebindeObjektID;
        /// <summary>
        /// BestellungGebindePositionenID
        /// </summary>
        public readonly TableColumn BestellungGebindePositionenID;
        /// <summary>
        /// VariantenID
        /// </summary>
        public readonly TableColumn VariantenID;
        /// <summary>
        /// LieferantID
        /// </summary>
        public readonly TableColumn LieferantID;
        /// <summary>
        /// HerstellerID
        /// </summary>
        public readonly TableColumn HerstellerID;
        /// <summary>
        /// aSerial
        /// </summary>
        public readonly TableColumn aSerial;
        /// <summary>
        /// aCharge
        /// </summary>
        public readonly TableColumn aCharge;
        /// <summary>
        /// aZeichnungsnummer
        /// </summary>
        public readonly TableColumn aZeichnungsnummer;
        /// <summary>
        /// aVersion
        /// </summary>
        public readonly TableColumn aVersion;
        /// <summary>
        /// aBezeichnung
        /// </summary>
        public readonly TableColumn aBezeichnung;
        /// <summary>
        /// aBemerkungen
        /// </summary>
        public readonly TableColumn aBemerkungen;
        /// <summary>
        /// dateHerstellung
        /// </summary>
        public readonly TableColumn dateHerstellung;
        /// <summary>
        /// dateVerfall
        /// </summary>
        public readonly TableColumn dateVerfall;
        /// <summary>
        /// dateEinkauf
        /// </summary>
        public readonly TableColumn dateEinkauf;
        /// <summary>
        /// fpEkp
        /// </summary>
        public readonly TableColumn fpEkp;
        /// <summary>
        /// fpMenge
        /// </summary>
        public readonly TableColumn fpMenge;
        /// <summary>
        /// LagerplatzID
        /// </summary>
        public readonly TableColumn LagerplatzID;
        /// <summary>
        /// EKFaktorID
        /// </summary>
        public readonly TableColumn EKFaktorID;
        /// <summary>
        /// EtikettenProCharge
        /// </summary>
        public readonly TableColumn EtikettenProCharge;
        /// <summary>
        /// bRetoureObjekt
        /// </summary>
        public readonly TableColumn bRetoureObjekt;
    } // class
} // namespace
