/*
 * Maps the database table "stuecklisten" onto a Table subclass. The constructor passes that name
 * and the caller's alias to the base, then builds one TableColumn per column, each bound to this
 * instance through the first constructor argument. Callers reach the columns through readonly
 * fields, which are assigned only in the constructor and cannot be replaced afterwards.
 * StuecklistenID is made the primary key and autoInc is set; every other column is a plain mapped
 * column.
 */
using DatabaseLibrary;
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// Sealed, so the column set declared here cannot be extended by subclassing.
    /// </summary>
    public sealed class StuecklistenTable : Table
    {
        public readonly TableColumn StuecklistenID;
        public readonly TableColumn aNummer;
        public readonly TableColumn aBezeichnung;
        public readonly TableColumn aBemerkung;
        public readonly TableColumn dateDatum;
        public readonly TableColumn bNeu;
        public readonly TableColumn KostentraegerID;
        public readonly TableColumn KostenstelleID;
        public readonly TableColumn StSchlVK;
        public readonly TableColumn PreislisteID;
        public readonly TableColumn fpEKpreis;
        public readonly TableColumn fpNetto;
        public readonly TableColumn fpLohnkostensatz;
        public readonly TableColumn DeziLohnminutenSumme;
        public readonly TableColumn fpGesamtlohnkosten;
        public readonly TableColumn BaseStklstID;
        public readonly TableColumn ImportOptionen;
        public readonly TableColumn ImportObjekte;
        public readonly TableColumn TexteID;
        public readonly TableColumn GruppeID;
        public readonly TableColumn ChargenAddon;
        public readonly TableColumn SerialAddon;
        public readonly TableColumn eChargenVorgabe;
        public readonly TableColumn eSerialVorgabe;
        public readonly TableColumn aZeichnungsNummer;
        public readonly TableColumn aZeichnungsVersion;
        public readonly TableColumn dateZeichnungsDatum;
        public readonly TableColumn VersionsNummer;
        public readonly TableColumn VersionHash;

        /// <summary>
        /// The alias goes to the base unchanged, and each instance creates its own TableColumn
        /// objects, so two instances built with different aliases hold distinct column objects.
        /// </summary>
        public StuecklistenTable(string alias) : base("stuecklisten", alias)
        {
            // The key column is created before it is assigned to primaryKey; reading the readonly
            // field any earlier in the constructor would give null.
            this.StuecklistenID = new TableColumn(this, "StuecklistenID");
            this.primaryKey = this.StuecklistenID;
            this.autoInc = true;
            this.aNummer = new TableColumn(this, "aNummer");
            this.aBezeichnung = new TableColumn(this, "aBezeichnung");
            this.aBemerkung = new TableColumn(this, "aBemerkung");
            this.dateDatum = new TableColumn(this, "dateDatum");
            this.bNeu = new TableColumn(this, "bNeu");
            this.KostentraegerID = new TableColumn(this, "KostentraegerID");
            this.KostenstelleID = new TableColumn(this, "KostenstelleID");
            // The field StSchlVK differs from the column string "StSchl_VK". Only the string is
            // handed to TableColumn, so renaming the field leaves the mapping as it is, while
            // changing the string does not.
            this.StSchlVK = new TableColumn(this, "StSchl_VK");
            this.PreislisteID = new TableColumn(this, "PreislisteID");
            this.fpEKpreis = new TableColumn(this, "fpEKpreis");
            this.fpNetto = new TableColumn(this, "fpNetto");
            this.fpLohnkostensatz = new TableColumn(this, "fpLohnkostensatz");
            // The string starts with a lower-case d while the field is DeziLohnminutenSumme; the
            // string is kept exactly as written.
            this.DeziLohnminutenSumme = new TableColumn(this, "deziLohnminutenSumme");
            this.fpGesamtlohnkosten = new TableColumn(this, "fpGesamtlohnkosten");
            this.BaseStklstID = new TableColumn(this, "BaseStklstID");
            this.ImportOptionen = new TableColumn(this, "ImportOptionen");
            this.ImportObjekte = new TableColumn(this, "ImportObjekte");
            this.TexteID = new TableColumn(this, "TexteID");
            this.GruppeID = new TableColumn(this, "GruppeID");
            this.ChargenAddon = new TableColumn(this, "ChargenAddon");
            this.SerialAddon = new TableColumn(this, "SerialAddon");
            this.eChargenVorgabe = new TableColumn(this, "eChargenVorgabe");
            this.eSerialVorgabe = new TableColumn(this, "eSerialVorgabe");
            this.aZeichnungsNummer = new TableColumn(this, "aZeichnungsNummer");
            this.aZeichnungsVersion = new TableColumn(this, "aZeichnungsVersion");
            this.dateZeichnungsDatum = new TableColumn(this, "dateZeichnungsDatum");
            this.VersionsNummer = new TableColumn(this, "VersionsNummer");
            this.VersionHash = new TableColumn(this, "VersionHash");
        }
    }
}
