/*
 * Describes the maschine table to the data access layer. The constructor passes "maschine" and the
 * alias to the Table base class. It then creates one readonly TableColumn per database column,
 * each owned by this instance. MaschinenID is made the auto-increment primary key. The column
 * strings mix all-upper-case names with mixed-case ones, so a field name cannot be used to work
 * out its column string.
 */
using System;

namespace Fenvito.Dal.Schema
{
    /*** Table Maschine  ***/
    public sealed class MaschineTable : DatabaseLibrary.Dal.Table
    {
        /// <summary>
        /// MaschinenID is the key column; its column string is written in upper case as
        /// "MASCHINENID".
        /// </summary>
        public readonly DatabaseLibrary.Dal.TableColumn MaschinenID;
        public readonly DatabaseLibrary.Dal.TableColumn RessourcenHeaderID;
        public readonly DatabaseLibrary.Dal.TableColumn SchichtModellSetID;
        public readonly DatabaseLibrary.Dal.TableColumn BildID;
        public readonly DatabaseLibrary.Dal.TableColumn UntertypID;
        public readonly DatabaseLibrary.Dal.TableColumn DetailID;
        public readonly DatabaseLibrary.Dal.TableColumn WartungID;
        public readonly DatabaseLibrary.Dal.TableColumn KostentraegerID;
        public readonly DatabaseLibrary.Dal.TableColumn KostenstelleID;
        public readonly DatabaseLibrary.Dal.TableColumn aSeriennummer;
        public readonly DatabaseLibrary.Dal.TableColumn aBemerkung;
        public readonly DatabaseLibrary.Dal.TableColumn aBemerkunghistory;
        public readonly DatabaseLibrary.Dal.TableColumn LangtextID;
        public readonly DatabaseLibrary.Dal.TableColumn fpLaufzeitTageProJahr;
        public readonly DatabaseLibrary.Dal.TableColumn fpRuestenStundenProTag;
        public readonly DatabaseLibrary.Dal.TableColumn fpBearbeitenStundenProTag;
        public readonly DatabaseLibrary.Dal.TableColumn fpFlaechenBedarf;
        public readonly DatabaseLibrary.Dal.TableColumn fpStromRuesten;
        public readonly DatabaseLibrary.Dal.TableColumn fpStromBearbeiten;
        public readonly DatabaseLibrary.Dal.TableColumn fpSonstKostenStundeRuesten;
        public readonly DatabaseLibrary.Dal.TableColumn fpSonstKostenStundeBearbeiten;
        public readonly DatabaseLibrary.Dal.TableColumn fpSonstKostenJahr;
        public readonly DatabaseLibrary.Dal.TableColumn AnlagenGutID;
        public readonly DatabaseLibrary.Dal.TableColumn fpInstandhaltungKostenJahr;
        public readonly DatabaseLibrary.Dal.TableColumn NutzungsdauerKalkulatorisch;
        public readonly DatabaseLibrary.Dal.TableColumn NutzungsdauerBilanziell;
        public readonly DatabaseLibrary.Dal.TableColumn Anschaffungsjahr;
        public readonly DatabaseLibrary.Dal.TableColumn fpAnschaffungskosten;
        public readonly DatabaseLibrary.Dal.TableColumn fpWiederbeschaffungskosten;
        public readonly DatabaseLibrary.Dal.TableColumn fpSchrottwert;
        public readonly DatabaseLibrary.Dal.TableColumn fpZinssatz;
        public readonly DatabaseLibrary.Dal.TableColumn bArchiv;
        public readonly DatabaseLibrary.Dal.TableColumn dateStillgelegt;
        public readonly DatabaseLibrary.Dal.TableColumn bLeitstand;

        /// <summary>
        /// The constructor only builds column objects and sets the key flags; it runs no queries
        /// itself.
        /// </summary>
        public MaschineTable(String alias) : base("maschine", alias)
        {
            // The key column is created first so that primaryKey can refer to a non-null object on
            // the next line.
            MaschinenID = new DatabaseLibrary.Dal.TableColumn(this, "MASCHINENID");
            // If the two lines were swapped, primaryKey would be null, since MaschinenID is still
            // unset at that point.
            primaryKey = MaschinenID;
            // autoInc is set to true for this table, the same as in most of the other table
            // classes here.
            autoInc = true;
            RessourcenHeaderID = new DatabaseLibrary.Dal.TableColumn(this, "RessourcenHeaderID");
            SchichtModellSetID = new DatabaseLibrary.Dal.TableColumn(this, "SchichtModellSetID");
            // From BildID through aBemerkunghistory the column strings are entirely upper case,
            // for example aSeriennummer maps to "ASERIENNUMMER". The fields themselves keep mixed
            // case.
            BildID = new DatabaseLibrary.Dal.TableColumn(this, "BILDID");
            UntertypID = new DatabaseLibrary.Dal.TableColumn(this, "UNTERTYPID");
            DetailID = new DatabaseLibrary.Dal.TableColumn(this, "DETAILID");
            WartungID = new DatabaseLibrary.Dal.TableColumn(this, "WARTUNGID");
            KostentraegerID = new DatabaseLibrary.Dal.TableColumn(this, "KOSTENTRAEGERID");
            KostenstelleID = new DatabaseLibrary.Dal.TableColumn(this, "KOSTENSTELLEID");
            aSeriennummer = new DatabaseLibrary.Dal.TableColumn(this, "ASERIENNUMMER");
            aBemerkung = new DatabaseLibrary.Dal.TableColumn(this, "ABEMERKUNG");
            aBemerkunghistory = new DatabaseLibrary.Dal.TableColumn(this, "ABEMERKUNGHISTORY");
            // From here on the strings return to mixed case and match the field names, apart from
            // the line for AnlagenGutID.
            LangtextID = new DatabaseLibrary.Dal.TableColumn(this, "LangtextID");
            fpLaufzeitTageProJahr = new DatabaseLibrary.Dal.TableColumn(this, "fpLaufzeitTageProJahr");
            fpRuestenStundenProTag = new DatabaseLibrary.Dal.TableColumn(this, "fpRuestenStundenProTag");
            fpBearbeitenStundenProTag = new DatabaseLibrary.Dal.TableColumn(this, "fpBearbeitenStundenProTag");
            fpFlaechenBedarf = new DatabaseLibrary.Dal.TableColumn(this, "fpFlaechenBedarf");
            fpStromRuesten = new DatabaseLibrary.Dal.TableColumn(this, "fpStromRuesten");
            fpStromBearbeiten = new DatabaseLibrary.Dal.TableColumn(this, "fpStromBearbeiten");
            fpSonstKostenStundeRuesten = new DatabaseLibrary.Dal.TableColumn(this, "fpSonstKostenStundeRuesten");
            fpSonstKostenStundeBearbeiten = new DatabaseLibrary.Dal.TableColumn(this, "fpSonstKostenStundeBearbeiten");
            fpSonstKostenJahr = new DatabaseLibrary.Dal.TableColumn(this, "fpSonstKostenJahr");
            // AnlagenGutID maps to "anlagenGutID", which starts with a lower-case a.
            AnlagenGutID = new DatabaseLibrary.Dal.TableColumn(this, "anlagenGutID");
            fpInstandhaltungKostenJahr = new DatabaseLibrary.Dal.TableColumn(this, "fpInstandhaltungKostenJahr");
            NutzungsdauerKalkulatorisch = new DatabaseLibrary.Dal.TableColumn(this, "NutzungsdauerKalkulatorisch");
            NutzungsdauerBilanziell = new DatabaseLibrary.Dal.TableColumn(this, "NutzungsdauerBilanziell");
            Anschaffungsjahr = new DatabaseLibrary.Dal.TableColumn(this, "Anschaffungsjahr");
            fpAnschaffungskosten = new DatabaseLibrary.Dal.TableColumn(this, "fpAnschaffungskosten");
            fpWiederbeschaffungskosten = new DatabaseLibrary.Dal.TableColumn(this, "fpWiederbeschaffungskosten");
            fpSchrottwert = new DatabaseLibrary.Dal.TableColumn(this, "fpSchrottwert");
            fpZinssatz = new DatabaseLibrary.Dal.TableColumn(this, "fpZinssatz");
            bArchiv = new DatabaseLibrary.Dal.TableColumn(this, "bArchiv");
            dateStillgelegt = new DatabaseLibrary.Dal.TableColumn(this, "dateStillgelegt");
            // Each new column needs both a field and a line here. Without this line the readonly
            // field stays null.
            bLeitstand = new DatabaseLibrary.Dal.TableColumn(this, "bLeitstand");
        }
    }
}
