/*
 * Describes the bestellungartikelpositionen table for the DatabaseLibrary layer as a Table
 * subclass whose public readonly fields are the handles callers use for its columns. The
 * constructor hands the table name and the caller's alias to the base Table, then creates one
 * TableColumn per column listed, giving each this instance and the column's name as a string. It
 * marks the first column created as primaryKey and sets autoInc. Nothing is changed after
 * construction, because the fields are readonly and the constructor is the only place that assigns
 * them.
 */
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema {
    /// <summary>
    /// Tabelle für Bestellungartikelpositionen. Allgemeine Artikelpositionen einer Bestellung.
    /// </summary>
    public sealed class BestellungartikelpositionenTable : Table {
        /// <summary>
        /// Erzeugt eine Instanz von "BestellungartikelpositionenTable".
        /// </summary>
        /// <param name="alias">Alias des Tabellennamens</param>
        public BestellungartikelpositionenTable(string alias) :
            base("bestellungartikelpositionen", alias) {
            // The base constructor has already run with the table name and alias before this body
            // starts, so this column is handed a table that already has both. A new TableColumn is
            // built for every instance, so two tables made with different aliases each get their
            // own set of column objects.
            BestellungArtikelPositionenID = new TableColumn(this, "BestellungArtikelPositionenID");
            // This has to come after the line above, because the readonly field is still null
            // until it is assigned there. Swapping the two lines would store null as primaryKey.
            primaryKey = BestellungArtikelPositionenID;
            // autoInc is set here and in the delivery-address and text-position tables, but not in
            // BestellunggebindeobjektTable. Whatever the base Table does with the flag applies to
            // this table's key only because of this line.
            autoInc = true;
            // From here on the columns are ordinary, and only the column above is singled out as
            // the key. BestellungID is also a column name in bestellungtextpositionen, so the two
            // tables share that name but each table builds its own TableColumn for it.
            BestellungID = new TableColumn(this, "BestellungID");
            LieferanschriftID = new TableColumn(this, "LieferanschriftID");
            // This string and the next three start with a lowercase letter, while their fields are
            // capitalized. The string, not the field name, is what TableColumn receives, so these
            // four keep their lowercase spelling as column names.
            SteuerschluesselID = new TableColumn(this, "steuerschluesselID");
            KostenkontoID = new TableColumn(this, "kostenkontoID");
            KostenstelleID = new TableColumn(this, "kostenstelleID");
            KostentraegerID = new TableColumn(this, "kostentraegerID");
            ProjektID = new TableColumn(this, "ProjektID");
            VertreterID1 = new TableColumn(this, "VertreterID1");
            VertreterID2 = new TableColumn(this, "VertreterID2");
            // LagerplatzID is a column name in bestellunggebindeobjekt as well.
            // AusgangslagerplatzID further down is a separate column with its own field.
            LagerplatzID = new TableColumn(this, "LagerplatzID");
            ArtikelID = new TableColumn(this, "ArtikelID");
            StuecklisteID = new TableColumn(this, "StuecklisteID");
            LieferantenArtikelstammID = new TableColumn(this, "LieferantenArtikelstammID");
            KundenArtikelStammID = new TableColumn(this, "KundenArtikelStammID");
            // Renaming a field here changes only the C# handle callers use and leaves the column
            // name passed to TableColumn unchanged. Editing the string changes the name given to
            // the column and leaves the field as it is.
            aArtikelNummer = new TableColumn(this, "aArtikelNummer");
            aArtikelNummer2 = new TableColumn(this, "aArtikelNummer2");
            aArtikelbezeichnungSprache = new TableColumn(this, "aArtikelbezeichnungSprache");
            aArtikelbezeichnung2Sprache = new TableColumn(this, "aArtikelbezeichnung2Sprache");
            aKundenartikelnummer = new TableColumn(this, "aKundenartikelnummer");
            aBez1 = new TableColumn(this, "aBez1");
            aBez2 = new TableColumn(this, "aBez2");
            aNotizen = new TableColumn(this, "aNotizen");
            // aZeichnungsnummer and the aVersion column on the next line appear with the same
            // strings in bestellunggebindeobjekt. Each table still creates its own TableColumn
            // bound to itself.
            aZeichnungsnummer = new TableColumn(this, "aZeichnungsnummer");
            aVersion = new TableColumn(this, "aVersion");
            // TableColumn gets only the table and a name, so no type, size or nullability is
            // declared for this column or any other in this constructor. Nothing here restricts
            // what the column may hold.
            fpEinzelPreis = new TableColumn(this, "fpEinzelPreis");
            fpGesamtPreis = new TableColumn(this, "fpGesamtPreis");
            fpRohertrag = new TableColumn(this, "fpRohertrag");
            fpRabatt = new TableColumn(this, "fpRabatt");
            fpMenge = new TableColumn(this, "fpMenge");
            fpAbgerufeneMenge = new TableColumn(this, "fpAbgerufeneMenge");
            fpInRechnung = new TableColumn(this, "fpInRechnung");
            fpRetoureMenge = new TableColumn(this, "fpRetoureMenge");
            fpAbschlagMenge = new TableColumn(this, "fpAbschlagMenge");
            ProzentFuerVertreter2 = new TableColumn(this, "ProzentFuerVertreter2");
            // BelegPosition also exists as a column name in bestellungtextpositionen, with the
            // same spelling.
            BelegPosition = new TableColumn(this, "BelegPosition");
            dateLieferfrist = new TableColumn(this, "dateLieferfrist");
            dateFaellig2 = new TableColumn(this, "dateFaellig2");
            // The string here is fpEKP, while bestellunggebindeobjekt passes fpEkp for its column.
            // The two tables spell this name with different capitals.
            fpEKP = new TableColumn(this, "fpEKP");
            ePositionsTyp = new TableColumn(this, "ePositionsTyp");
            eSerienNrVerw = new TableColumn(this, "eSerienNrVerw");
            eChargenNrVerw = new TableColumn(this, "eChargenNrVerw");
            Lieferfertig = new TableColumn(this, "Lieferfertig");
            LieferfertigIndirekt = new TableColumn(this, "LieferfertigIndirekt");
            aFlNotiz = new TableColumn(this, "aFlNotiz");
            aKurzText = new TableColumn(this, "aKurzText");
            aLangText = new TableColumn(this, "aLangText");
            xTeilsumme = new TableColumn(this, "xTeilsumme");
            xArtikelDruckAnsicht = new TableColumn(this, "xArtikelDruckAnsicht");
            xStuecklistenImportType = new TableColumn(this, "xStuecklistenImportType");
            xStuecklistenImportObjekte = new TableColumn(this, "xStuecklistenImportObjekte");
            bLagerbebucht = new TableColumn(this, "bLagerbebucht");
            LagerbelegeErzeugen = new TableColumn(this, "LagerbelegeErzeugen");
            bBestandsfuehrung = new TableColumn(this, "bBestandsfuehrung");
            bPositionReservieren = new TableColumn(this, "bPositionReservieren");
            bSkonto = new TableColumn(this, "bSkonto");
            bProvision = new TableColumn(this, "bProvision");
            bDirektlieferung = new TableColumn(this, "bDirektlieferung");
            // No link to another table is declared for this ID column or any other in the class.
            // Beyond marking the primary key, the class records only the table and the column
            // names, so any relation between tables is not expressed here.
            VorgaengerArtikelPositionenID = new TableColumn(this, "VorgaengerArtikelPositionenID");
            ZugeordneterGeschaeftspartnerID = new TableColumn(this, "ZugeordneterGeschaeftspartnerID");
            aBelegPositionsNummer = new TableColumn(this, "aBelegPositionsNummer");
            aBelegPositionsNummerAlternativ = new TableColumn(this, "aBelegPositionsNummerAlternativ");
            aKundenpositionsnummer = new TableColumn(this, "aKundenpositionsnummer");
            aLieferantennummer = new TableColumn(this, "aLieferantennummer");
            eAlternativPosition = new TableColumn(this, "eAlternativPosition");
            dateBestLieferfrist = new TableColumn(this, "dateBestLieferfrist");
            AusgangslagerplatzID = new TableColumn(this, "AusgangslagerplatzID");
            fpAufmass = new TableColumn(this, "fpAufmass");
            FolgeVerarbeitungsParentID = new TableColumn(this, "FolgeVerarbeitungsParentID");
            VorgaengerFolgeVerarbeitungsID = new TableColumn(this, "VorgaengerFolgeVerarbeitungsID");
            eFolgeverarbeitungsTyp = new TableColumn(this, "eFolgeverarbeitungsTyp");
            bVerkaufKonsignation = new TableColumn(this, "bVerkaufKonsignation");
            bEinkaufKonsignation = new TableColumn(this, "bEinkaufKonsignation");
            eVkEinheitImEk = new TableColumn(this, "eVkEinheitImEk");
            // Bfix is the only field in this class starting with a capital B, while its string,
            // bfix, stays lowercase. Code refers to the field as Bfix, and the column name passed
            // on remains bfix.
            Bfix = new TableColumn(this, "bfix");
            bRetourePos = new TableColumn(this, "bRetourePos");
            QStGwStID = new TableColumn(this, "QStGwStID");
            QStMwStID = new TableColumn(this, "QStMwStID");
            QStGewinnStID = new TableColumn(this, "QStGewinnStID");
            OrtID = new TableColumn(this, "OrtID");
            fpEinzelGewicht = new TableColumn(this, "fpEinzelGewicht");
            fpEinzelGewichtWE = new TableColumn(this, "fpEinzelGewichtWE");
            SammelkontoEK = new TableColumn(this, "SammelkontoEK");
            SammelkontoVK = new TableColumn(this, "SammelkontoVK");
            // EKFaktorID is also a column of bestellunggebindeobjekt, under the same name.
            EKFaktorID = new TableColumn(this, "EKFaktorID");
            eEinheitModus = new TableColumn(this, "eEinheitModus");
            bEinkauf = new TableColumn(this, "bEinkauf");
            // A column added to this table needs both a readonly field declaration and an
            // assignment in this constructor. A readonly field can be set only in a constructor or
            // an initializer, so a declared but unassigned field stays null for every instance.
            VerknuepfteBestellungArtikelPositionID = new TableColumn(this, "VerknuepfteBestellungArtikelPositionID");
        }
        /// <summary>
        /// BestellungArtikelPositionenID
        /// </summary>
        public readonly TableColumn BestellungArtikelPositionenID;
        /// <summary>
        /// BestellungID
        /// </summary>
        public readonly TableColumn BestellungID;
        /// <summary>
        /// LieferanschriftID
        /// </summary>
        public readonly TableColumn LieferanschriftID;
        /// <summary>
        /// steuerschluesselID
        /// </summary>
        public readonly TableColumn SteuerschluesselID;
        /// <summary>
        /// kostenkontoID
        /// </summary>
        public readonly TableColumn KostenkontoID;
        /// <summary>
        /// kostenstelleID
        /// </summary>
        public readonly TableColumn KostenstelleID;
        /// <summary>
        /// kostentraegerID
        /// </summary>
        public readonly TableColumn KostentraegerID;
        /// <summary>
        /// ProjektID
        /// </summary>
        public readonly TableColumn ProjektID;
        /// <summary>
        /// VertreterID1
        /// </summary>
        public readonly TableColumn VertreterID1;
        /// <summary>
        /// VertreterID2
        /// </summary>
        public readonly TableColumn VertreterID2;
        /// <summary>
        /// LagerplatzID
        /// </summary>
        public readonly TableColumn LagerplatzID;
        /// <summary>
        /// ArtikelID
        /// </summary>
        public readonly TableColumn ArtikelID;
        /// <summary>
        /// StuecklisteID
        /// </summary>
        public readonly TableColumn StuecklisteID;
        /// <summary>
        /// LieferantenArtikelstammID
        /// </summary>
        public readonly TableColumn LieferantenArtikelstammID;
        /// <summary>
        /// KundenArtikelStammID
        /// </summary>
        public readonly TableColumn KundenArtikelStammID;
        /// <summary>
        /// aArtikelNummer
        /// </summary>
        public readonly TableColumn aArtikelNummer;
        /// <summary>
        /// aArtikelNummer2
        /// </summary>
        public readonly TableColumn aArtikelNummer2;
        /// <summary>
        /// aArtikelbezeichnungSprache
        /// </summary>
        public readonly TableColumn aArtikelbezeichnungSprache;
        /// <summary>
        /// aArtikelbezeichnung2Sprache
        /// </summary>
        public readonly TableColumn aArtikelbezeichnung2Sprache;
        /// <summary>
        /// aKundenartikelnummer
        /// </summary>
        public readonly TableColumn aKundenartikelnummer;
        /// <summary>
        /// aBez1
        /// </summary>
        public readonly TableColumn aBez1;
        /// <summary>
        /// aBez2
        /// </summary>
        public readonly TableColumn aBez2;
        /// <summary>
        /// aNotizen
        /// </summary>
        public readonly TableColumn aNotizen;
        /// <summary>
        /// aZeichnungsnummer
        /// </summary>
        public readonly TableColumn aZeichnungsnummer;
        /// <summary>
        /// aVersion
        /// </summary>
        public readonly TableColumn aVersion;
        /// <summary>
        /// fpEinzelPreis
        /// </summary>
        public readonly TableColumn fpEinzelPreis;
        /// <summary>
        /// fpGesamtPreis
        /// </summary>
        public readonly TableColumn fpGesamtPreis;
        /// <summary>
        /// fpRohertrag
        /// </summary>
        public readonly TableColumn fpRohertrag;
        /// <summary>
        /// fpRabatt
        /// </summary>
        public readonly TableColumn fpRabatt;
        /// <summary>
        /// fpMenge
        /// </summary>
        public readonly TableColumn fpMenge;
        /// <summary>
        /// fpAbgerufeneMenge
        /// </summary>
        public readonly TableColumn fpAbgerufeneMenge;
        /// <summary>
        /// fpInRechnung
        /// </summary>
        public readonly TableColumn fpInRechnung;
        /// <summary>
        /// fpRetoureMenge
        /// </summary>
        public readonly TableColumn fpRetoureMenge;
        /// <summary>
        /// fpAbschlagMenge
        /// </summary>
        public readonly TableColumn fpAbschlagMenge;
        /// <summary>
        /// ProzentFuerVertreter2
        /// </summary>
        public readonly TableColumn ProzentFuerVertreter2;
        /// <summary>
        /// BelegPosition
        /// </summary>
        public readonly TableColumn BelegPosition;
        /// <summary>
        /// dateLieferfrist
        /// </summary>
        public readonly TableColumn dateLieferfrist;
        /// <summary>
        /// dateFaellig2
        /// </summary>
        public readonly TableColumn dateFaellig2;
        /// <summary>
        /// fpEKP
        /// </summary>
        public readonly TableColumn fpEKP;
        /// <summary>
        /// ePositionsTyp
        /// </summary>
        public readonly TableColumn ePositionsTyp;
        /// <summary>
        /// eSerienNrVerw
        /// </summary>
        public readonly TableColumn eSerienNrVerw;
        /// <summary>
        /// eChargenNrVerw
        /// </summary>
        public readonly TableColumn eChargenNrVerw;
        /// <summary>
        /// Lieferfertig
        /// </summary>
        public readonly TableColumn Lieferfertig;
        /// <summary>
        /// LieferfertigIndirekt
        /// </summary>
        public readonly TableColumn LieferfertigIndirekt;
        /// <summary>
        /// aFlNotiz
        /// </summary>
        public readonly TableColumn aFlNotiz;
        /// <summary>
        /// aKurzText
        /// </summary>
        public readonly TableColumn aKurzText;
        /// <summary>
        /// aLangText
        /// </summary>
        public readonly TableColumn aLangText;
        /// <summary>
        /// xTeilsumme
        /// </summary>
        public readonly TableColumn xTeilsumme;
        /// <summary>
        /// xArtikelDruckAnsicht
        /// </summary>
        public readonly TableColumn xArtikelDruckAnsicht;
        /// <summary>
        /// xStuecklistenImportType
        /// </summary>
        public readonly TableColumn xStuecklistenImportType;
        /// <summary>
        /// xStuecklistenImportObjekte
        /// </summary>
        public readonly TableColumn xStuecklistenImportObjekte;
        /// <summary>
        /// bLagerbebucht
        /// </summary>
        public readonly TableColumn bLagerbebucht;
        /// <summary>
        /// LagerbelegeErzeugen
        /// </summary>
        public readonly TableColumn LagerbelegeErzeugen;
        /// <summary>
        /// bBestandsfuehrung
        /// </summary>
        public readonly TableColumn bBestandsfuehrung;
        /// <summary>
        /// bPositionReservieren
        /// </summary>
        public readonly TableColumn bPositionReservieren;
        /// <summary>
        /// bSkonto
        /// </summary>
        public readonly TableColumn bSkonto;
        /// <summary>
        /// bProvision
        /// </summary>
        public readonly TableColumn bProvision;
        /// <summary>
        /// bDirektlieferung
        /// </summary>
        public readonly TableColumn bDirektlieferung;
        /// <summary>
        /// VorgaengerArtikelPositionenID
        /// </summary>
        public readonly TableColumn VorgaengerArtikelPositionenID;
        /// <summary>
        /// ZugeordneterGeschaeftspartnerID
        /// </summary>
        public readonly TableColumn ZugeordneterGeschaeftspartnerID;
        /// <summary>
        /// aBelegPositionsNummer
        /// </summary>
        public readonly TableColumn aBelegPositionsNummer;
        /// <summary>
        /// aBelegPositionsNummerAlternativ
        /// </summary>
        public readonly TableColumn aBelegPositionsNummerAlternativ;
        /// <summary>
        /// aKundenpositionsnummer
        /// </summary>
        public readonly TableColumn aKundenpositionsnummer;
        /// <summary>
        /// aLieferantennummer
        /// </summary>
        public readonly TableColumn aLieferantennummer;
        /// <summary>
        /// eAlternativPosition
        /// </summary>
        public readonly TableColumn eAlternativPosition;
        /// <summary>
        /// dateBestLieferfrist
        /// </summary>
        public readonly TableColumn dateBestLieferfrist;
        /// <summary>
        /// AusgangslagerplatzID
        /// </summary>
        public readonly TableColumn AusgangslagerplatzID;
        /// <summary>
        /// fpAufmass
        /// </summary>
        public readonly TableColumn fpAufmass;
        /// <summary>
        /// FolgeVerarbeitungsParentID
        /// </summary>
        public readonly TableColumn FolgeVerarbeitungsParentID;
        /// <summary>
        /// VorgaengerFolgeVerarbeitungsID
        /// </summary>
        public readonly TableColumn VorgaengerFolgeVerarbeitungsID;
        /// <summary>
        /// eFolgeverarbeitungsTyp
        /// </summary>
        public readonly TableColumn eFolgeverarbeitungsTyp;
        /// <summary>
        /// bVerkaufKonsignation
        /// </summary>
        public readonly TableColumn bVerkaufKonsignation;
        /// <summary>
        /// bEinkaufKonsignation
        /// </summary>
        public readonly TableColumn bEinkaufKonsignation;
        /// <summary>
        /// eVkEinheitImEk
        /// </summary>
        public readonly TableColumn eVkEinheitImEk;
        /// <summary>
        /// bfix
        /// </summary>
        public readonly TableColumn Bfix;
        /// <summary>
        /// bRetourePos
        /// </summary>
        public readonly TableColumn bRetourePos;
        /// <summary>
        /// QStGwStID
        /// </summary>
        public readonly TableColumn QStGwStID;
        /// <summary>
        /// QStMwStID
        /// </summary>
        public readonly TableColumn QStMwStID;
        /// <summary>
        /// QStGewinnStID
        /// </summary>
        public readonly TableColumn QStGewinnStID;
        /// <summary>
        /// OrtID
        /// </summary>
        public readonly TableColumn OrtID;
        /// <summary>
        /// fpEinzelGewicht
        /// </summary>
        public readonly TableColumn fpEinzelGewicht;
        /// <summary>
        /// fpEinzelGewichtWE
        /// </summary>
        public readonly TableColumn fpEinzelGewichtWE;
        /// <summary>
        /// SammelkontoEK
        /// </summary>
        public readonly TableColumn SammelkontoEK;
        /// <summary>
        /// SammelkontoVK
        /// </summary>
        public readonly TableColumn SammelkontoVK;
        /// <summary>
        /// EKFaktorID
        /// </summary>
        public readonly TableColumn EKFaktorID;
        /// <summary>
        /// eEinheitModus
        /// </summary>
        public readonly TableColumn eEinheitModus;
        /// <summary>
        /// bEinkauf
        /// </summary>
        public readonly TableColumn bEinkauf;
        /// <summary>
        /// VerknuepfteBestellungArtikelPositionID
        /// </summary>
        public readonly TableColumn VerknuepfteBestellungArtikelPositionID;
    } // class
} // namespace
