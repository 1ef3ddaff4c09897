/*
 * Maps the werkzeug table for the data access layer as a sealed Table subclass. The constructor
 * passes the fixed table name and a caller's alias to the base. It then builds the key column and
 * registers it as primary key with the auto-increment flag on. After that it creates one
 * TableColumn per remaining column, each bound to this instance and a column name string and held
 * in a public readonly field.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    //-------------------- Table WERKZEUG -------------------

    public sealed class WerkzeugTable : Table
    {
        /// <summary>
        /// Every instance has the table name werkzeug but carries its own alias, so several
        /// instances with different aliases can exist side by side, each with its own set of
        /// columns bound to it.
        /// </summary>
        public WerkzeugTable(string alias) : base("werkzeug", alias)
        {
            // WerkzeugID is constructed first because the next statement stores it as primaryKey;
            // assigning primaryKey before this line would hand the base a null reference.
            WerkzeugID = new TableColumn(this, "WERKZEUGID");
            base.primaryKey = WerkzeugID;
            // The base's autoInc flag is turned on for this table together with the primary key;
            // no column construction below depends on it.
            base.autoInc = true;
            // The strings passed here are the column names given to the base, and their casing
            // differs from the field names in places; renaming a field leaves the string, and so
            // the mapped column, unchanged.
            RessourcenHeaderID = new TableColumn(this, "RessourcenHeaderID");
            WartungID = new TableColumn(this, "WARTUNGID");
            UntertypID = new TableColumn(this, "UNTERTYPID");
            DetailID = new TableColumn(this, "DETAILID");
            AnlagegutID = new TableColumn(this, "AnlagegutID");
            fpInstandhaltungKostenJahr = new TableColumn(this, "fpInstandhaltungKostenJahr");
            NutzungsdauerKalkulatorisch = new TableColumn(this, "NutzungsdauerKalkulatorisch");
            NutzungsdauerBilanziell = new TableColumn(this, "NutzungsdauerBilanziell");
            Anschaffungsjahr = new TableColumn(this, "Anschaffungsjahr");
            fpAnschaffungskosten = new TableColumn(this, "fpAnschaffungskosten");
            fpZinssatz = new TableColumn(this, "fpZinssatz");
            fpAnschaffungsjahr = new TableColumn(this, "fpAnschaffungsjahr");
            fpSchrottwert = new TableColumn(this, "fpSchrottwert");
            fpBearbeitenStundenProTag = new TableColumn(this, "fpBearbeitenStundenProTag");
            fpFlaechenBedarf = new TableColumn(this, "fpFlaechenBedarf");
            fpRuestenStundenProTag = new TableColumn(this, "fpRuestenStundenProTag");
            fpSonstKostenJahr = new TableColumn(this, "fpSonstKostenJahr");
            fpSonstKostenStundeBearbeiten = new TableColumn(this, "fpSonstKostenStundeBearbeiten");
            fpSonstKostenStundeRuesten = new TableColumn(this, "fpSonstKostenStundeRuesten");
            fpStromBearbeiten = new TableColumn(this, "fpStromBearbeiten");
            fpStromRuesten = new TableColumn(this, "fpStromRuesten");
            fpLaufzeitTageProJahr = new TableColumn(this, "fpLaufzeitTageProJahr");
            fpWiederbeschaffungskosten = new TableColumn(this, "fpWiederbeschaffungskosten");
            LagerplatzID = new TableColumn(this, "LagerplatzID");
            // From here through FPVORLAUFBEREITSTELLUNGZEIT the column strings are all upper case
            // while the fields use mixed case; field name and string are independent, and only the
            // string names the column.
            aBemerkung = new TableColumn(this, "ABEMERKUNG");
            aBemerkunghistory = new TableColumn(this, "ABEMERKUNGHISTORY");
            aSeriennummer = new TableColumn(this, "ASERIENNUMMER");
            Version = new TableColumn(this, "VERSION");
            VorlaufbestellungzeiteID = new TableColumn(this, "VORLAUFBESTELLUNGZEITEID");
            VorlaufbereitstellungzeiteID = new TableColumn(this, "VORLAUFBEREITSTELLUNGZEITEID");
            fpVorlaufbestellungzeit = new TableColumn(this, "FPVORLAUFBESTELLUNGZEIT");
            fpVorlaufbereitstellungzeit = new TableColumn(this, "FPVORLAUFBEREITSTELLUNGZEIT");
            dateStillgelegt = new TableColumn(this, "dateStillgelegt");
            bStillgelegt = new TableColumn(this, "bStillgelegt");
            FachZahl = new TableColumn(this, "FachZahl");
            eVerwendungsart = new TableColumn(this, "eVerwendungsart");
        }

        /// <summary>
        /// Each column is a readonly field, so it can be assigned only in the constructor above;
        /// adding a column needs both a declaration here and a matching construction there, or the
        /// field stays null.
        /// </summary>
        public readonly TableColumn WerkzeugID;
        public readonly TableColumn RessourcenHeaderID;
        public readonly TableColumn WartungID;
        public readonly TableColumn UntertypID;
        public readonly TableColumn DetailID;
        public readonly TableColumn AnlagegutID;
        public readonly TableColumn fpInstandhaltungKostenJahr;
        public readonly TableColumn NutzungsdauerKalkulatorisch;
        public readonly TableColumn NutzungsdauerBilanziell;
        public readonly TableColumn Anschaffungsjahr;
        public readonly TableColumn fpAnschaffungskosten;
        public readonly TableColumn fpZinssatz;
        public readonly TableColumn fpAnschaffungsjahr;
        public readonly TableColumn fpSchrottwert;
        public readonly TableColumn fpBearbeitenStundenProTag;
        public readonly TableColumn fpFlaechenBedarf;
        public readonly TableColumn fpRuestenStundenProTag;
        public readonly TableColumn fpSonstKostenJahr;
        public readonly TableColumn fpSonstKostenStundeBearbeiten;
        public readonly TableColumn fpSonstKostenStundeRuesten;
        public readonly TableColumn fpStromBearbeiten;
        public readonly TableColumn fpStromRuesten;
        public readonly TableColumn fpLaufzeitTageProJahr;
        public readonly TableColumn fpWiederbeschaffungskosten;
        public readonly TableColumn LagerplatzID;
        public readonly TableColumn aBemerkung;
        public readonly TableColumn aBemerkunghistory;
        public readonly TableColumn aSeriennummer;
        public readonly TableColumn Version;
        public readonly TableColumn VorlaufbestellungzeiteID;
        public readonly TableColumn VorlaufbereitstellungzeiteID;
        public readonly TableColumn fpVorlaufbestellungzeit;
        public readonly TableColumn fpVorlaufbereitstellungzeit;
        public readonly TableColumn dateStillgelegt;
        public readonly TableColumn bStillgelegt;
        public readonly TableColumn FachZahl;
        public readonly TableColumn eVerwendungsart;
    }
}
