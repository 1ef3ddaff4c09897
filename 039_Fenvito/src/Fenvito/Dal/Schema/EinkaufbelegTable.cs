/*
 * Describes the einkaufbeleg table to the Table base class. The constructor passes the table name
 * and the caller's alias to the base. It then builds one TableColumn for each column, giving it
 * this table and the column's exact name, and keeps each one in a readonly field so other code can
 * name a column through a typed member instead of a string. BelegID is also set as the primary
 * key, and autoInc is switched on. No other logic runs here: the state is fixed once construction
 * ends, and every instance owns its own column objects.
 */
using System;
using DatabaseLibrary.Dal;

namespace Fenvito.Dal.Schema
{
    /// <summary>
    /// The class is sealed, so no subclass can add columns to it, and a table with more columns
    /// needs its own Table subclass. Its members are only column handles; other code names a column
    /// through one of these fields rather than writing its name as a string.
    /// </summary>
    public sealed class EinkaufbelegTable:Table
    {

        // columns

        public readonly TableColumn BelegID;
        /// <summary>
        /// Each column field is readonly and is assigned only in the constructor, so it holds the
        /// same TableColumn for the whole life of its EinkaufbelegTable. Two instances made with
        /// different aliases each hold their own column objects.
        /// </summary>
        public readonly TableColumn AnschriftID;
        public readonly TableColumn GeschaeftspartnerID;
        /// <summary>
        /// StSchlID1 to StSchlID3 form a set numbered 1 to 3. fpStSchlWert1 to 3 and
        /// fpStSchlSteuerBetrag1 to 3 further down use the same numbering, so extending the set
        /// means adding a field and a constructor line in each of the three groups.
        /// </summary>
        public readonly TableColumn StSchlID1;
        public readonly TableColumn StSchlID2;
        public readonly TableColumn StSchlID3;
        /// <summary>
        /// The numbering is not uniform. The first DefaultKostenstelleID and the first
        /// DefaultKostentraegerID carry no digit, while DefaultVertreterID1 does, so new column
        /// names must be copied exactly and not inferred from a pattern.
        /// </summary>
        public readonly TableColumn DefaultKostenstelleID;
        public readonly TableColumn DefaultKostenstelleID2;
        public readonly TableColumn DefaultKostenstelleID3;
        public readonly TableColumn DefaultKostentraegerID;
        public readonly TableColumn DefaultKostentraegerID2;
        public readonly TableColumn DefaultKostentraegerID3;
        public readonly TableColumn DefaultProjektID;
        public readonly TableColumn DefaultLagerplatzID;
        public readonly TableColumn DefaultVertreterID1;
        public readonly TableColumn DefaultVertreterID2;
        public readonly TableColumn ZahlungsBedID;
        public readonly TableColumn BearbeiterID;
        public readonly TableColumn WaehrungID;
        public readonly TableColumn AnspID;
        public readonly TableColumn AngebotAblehnungsgrundID;
        public readonly TableColumn Chance;
        public readonly TableColumn BelegNummer;
        public readonly TableColumn BelegNummer2;
        public readonly TableColumn BelegTyp;
        /// <summary>
        /// These are numbered 1 to 3 to line up by suffix with StSchlID1 to StSchlID3. Nothing in
        /// this class ties the sets together beyond the shared numbers.
        /// </summary>
        public readonly TableColumn fpStSchlWert1;
        public readonly TableColumn fpStSchlWert2;
        public readonly TableColumn fpStSchlWert3;
        public readonly TableColumn fpStSchlSteuerBetrag1;
        public readonly TableColumn fpStSchlSteuerBetrag2;
        public readonly TableColumn fpStSchlSteuerBetrag3;
        public readonly TableColumn fpRabatt;
        public readonly TableColumn fpSteuerBetrag;
        public readonly TableColumn fpGesamtwert;
        public readonly TableColumn fpRohgewinn;
        public readonly TableColumn dateAusgang;
        public readonly TableColumn dateFaellig;
        public readonly TableColumn dateFaellig2;
        public readonly TableColumn dateLetzteAenderung;
        public readonly TableColumn dateErstellung;
        public readonly TableColumn Druckstatus;
        public readonly TableColumn Version;
        public readonly TableColumn eZahlungsart;
        public readonly TableColumn eBruttoNetto;
        public readonly TableColumn aNotizen;
        public readonly TableColumn aLieferantenBez;
        public readonly TableColumn aLieferantenBez2;
        public readonly TableColumn aLieferantenBez3;
        public readonly TableColumn aLieferantenAnsp;
        public readonly TableColumn Kundennummer;
        public readonly TableColumn aFakturahinweis;
        public readonly TableColumn aObjektBez;
        public readonly TableColumn ProzentFuerVertreter2;
        public readonly TableColumn VersionHash;
        public readonly TableColumn Preisliste;
        public readonly TableColumn Positionen;
        public readonly TableColumn bArchiv;
        public readonly TableColumn bGebucht;
        public readonly TableColumn bBestaetigt;
        public readonly TableColumn bRechnungErhalten;
        public readonly TableColumn bWareErhalten;
        public readonly TableColumn bVorgangabgeschlossen;
        public readonly TableColumn bVerbucht;
        public readonly TableColumn bDatevAusgelagert;
        public readonly TableColumn bVertreterAbgerechnet;
        public readonly TableColumn bLieferfertig;
        public readonly TableColumn bLieferfertigIndirekt;
        public readonly TableColumn bKomplettlieferung;
        public readonly TableColumn bDirektLieferung;
        public readonly TableColumn bGeschuetzt;
        public readonly TableColumn bBezahlt;
        public readonly TableColumn fpProformarechnungsbetrag;
        public readonly TableColumn fpBezahlt;
        public readonly TableColumn fpRueckgeld;
        public readonly TableColumn dateLetzteZahlung;
        public readonly TableColumn xDefaultArtikelDruckAnsichtVorbeleg;
        public readonly TableColumn xDefaultArtikelDruckAnsicht;
        public readonly TableColumn xBelegdruckeinstellungen;
        public readonly TableColumn eChargenVorgabe;
        /// <summary>
        /// The field name starts with a capital letter, but the constructor passes the lower-case
        /// string chargenAddon. The same holds for SerialAddon and Bfix, so the string, not the
        /// field name, is the column name the table receives.
        /// </summary>
        public readonly TableColumn ChargenAddon;
        public readonly TableColumn eSerialVorgabe;
        public readonly TableColumn SerialAddon;
        public readonly TableColumn StandardlieferanschriftID;
        public readonly TableColumn bIsFremdwaehrung;
        public readonly TableColumn fpKurs;
        public readonly TableColumn dateKursVom;
        public readonly TableColumn dateAUbestAm;
        public readonly TableColumn PositionsnummernSchrittweite;
        public readonly TableColumn fpGesamtgewicht;
        public readonly TableColumn fpGesamtgewichtWE;
        public readonly TableColumn dateBestFaellig;
        public readonly TableColumn BetreuerID;
        public readonly TableColumn eTypSchluessel;
        public readonly TableColumn VertragID;
        public readonly TableColumn Token;
        public readonly TableColumn Bfix;
        public readonly TableColumn bKonsignation;
        public readonly TableColumn FixeLieferanschriftID;
        public readonly TableColumn fpBetragQStGwSt;
        public readonly TableColumn fpBetragQStGewinn;
        public readonly TableColumn fpBetragQStMwSt;
        public readonly TableColumn OrtID;
        public readonly TableColumn eUBLXMLExportstatus;
        /// <summary>
        /// RechnungGeschaeftspartnerID and RechnungAnsprechID are separate columns alongside
        /// GeschaeftspartnerID and AnspID. Each is created on its own, and this class links none of
        /// them to another.
        /// </summary>
        public readonly TableColumn RechnungGeschaeftspartnerID;
        public readonly TableColumn RechnungAnsprechID;
        /// <summary>
        /// This is the last declared field. The constructor assigns every field in this same
        /// declaration order, so a missing or misspelt column shows up when the two lists are
        /// compared side by side.
        /// </summary>
        public readonly TableColumn aRechnungAnspBez;

        /// <summary>
        /// The table name einkaufbeleg is fixed here, while alias comes from the caller and is
        /// passed on unchanged. The base constructor runs before this body, so the base part of the
        /// object already exists when each TableColumn receives this.
        /// </summary>
        public EinkaufbelegTable(string alias):base("einkaufbeleg", alias)
        {

            // BelegID must be created before the next line, because primaryKey takes the field's
            // current value. If the two lines were swapped, primaryKey would be given the field's
            // default null.
            BelegID = new TableColumn(this, "BelegID");
            // primaryKey, inherited from Table, is assigned the BelegID column. No other column in
            // this table is assigned to it.
            primaryKey = BelegID;
            // autoInc, also inherited, is set to true here, whereas the einkaufgebindeobjekt table
            // below leaves it unassigned.
            autoInc = true;
            // Each remaining line passes this and a column name string. The string is the name
            // handed to the table, and the field name is what callers use, so the two can be
            // changed independently.
            AnschriftID = new TableColumn(this, "AnschriftID");
            GeschaeftspartnerID = new TableColumn(this, "GeschaeftspartnerID");
            StSchlID1 = new TableColumn(this, "StSchlID1");
            StSchlID2 = new TableColumn(this, "StSchlID2");
            StSchlID3 = new TableColumn(this, "StSchlID3");
            DefaultKostenstelleID = new TableColumn(this, "DefaultKostenstelleID");
            DefaultKostenstelleID2 = new TableColumn(this, "DefaultKostenstelleID2");
            DefaultKostenstelleID3 = new TableColumn(this, "DefaultKostenstelleID3");
            DefaultKostentraegerID = new TableColumn(this, "DefaultKostentraegerID");
            DefaultKostentraegerID2 = new TableColumn(this, "DefaultKostentraegerID2");
            DefaultKostentraegerID3 = new TableColumn(this, "DefaultKostentraegerID3");
            DefaultProjektID = new TableColumn(this, "DefaultProjektID");
            DefaultLagerplatzID = new TableColumn(this, "DefaultLagerplatzID");
            DefaultVertreterID1 = new TableColumn(this, "DefaultVertreterID1");
            DefaultVertreterID2 = new TableColumn(this, "DefaultVertreterID2");
            ZahlungsBedID = new TableColumn(this, "ZahlungsBedID");
            BearbeiterID = new TableColumn(this, "BearbeiterID");
            WaehrungID = new TableColumn(this, "WaehrungID");
            AnspID = new TableColumn(this, "AnspID");
            AngebotAblehnungsgrundID = new TableColumn(this, "AngebotAblehnungsgrundID");
            Chance = new TableColumn(this, "Chance");
            BelegNummer = new TableColumn(this, "BelegNummer");
            BelegNummer2 = new TableColumn(this, "BelegNummer2");
            BelegTyp = new TableColumn(this, "BelegTyp");
            fpStSchlWert1 = new TableColumn(this, "fpStSchlWert1");
            fpStSchlWert2 = new TableColumn(this, "fpStSchlWert2");
            fpStSchlWert3 = new TableColumn(this, "fpStSchlWert3");
            fpStSchlSteuerBetrag1 = new TableColumn(this, "fpStSchlSteuerBetrag1");
            fpStSchlSteuerBetrag2 = new TableColumn(this, "fpStSchlSteuerBetrag2");
            fpStSchlSteuerBetrag3 = new TableColumn(this, "fpStSchlSteuerBetrag3");
            fpRabatt = new TableColumn(this, "fpRabatt");
            fpSteuerBetrag = new TableColumn(this, "fpSteuerBetrag");
            fpGesamtwert = new TableColumn(this, "fpGesamtwert");
            fpRohgewinn = new TableColumn(this, "fpRohgewinn");
            dateAusgang = new TableColumn(this, "dateAusgang");
            dateFaellig = new TableColumn(this, "dateFaellig");
            dateFaellig2 = new TableColumn(this, "dateFaellig2");
            dateLetzteAenderung = new TableColumn(this, "dateLetzteAenderung");
            dateErstellung = new TableColumn(this, "dateErstellung");
            Druckstatus = new TableColumn(this, "Druckstatus");
            Version = new TableColumn(this, "Version");
            eZahlungsart = new TableColumn(this, "eZahlungsart");
            eBruttoNetto = new TableColumn(this, "eBruttoNetto");
            aNotizen = new TableColumn(this, "aNotizen");
            aLieferantenBez = new TableColumn(this, "aLieferantenBez");
            aLieferantenBez2 = new TableColumn(this, "aLieferantenBez2");
            aLieferantenBez3 = new TableColumn(this, "aLieferantenBez3");
            aLieferantenAnsp = new TableColumn(this, "aLieferantenAnsp");
            Kundennummer = new TableColumn(this, "Kundennummer");
            aFakturahinweis = new TableColumn(this, "aFakturahinweis");
            aObjektBez = new TableColumn(this, "aObjektBez");
            ProzentFuerVertreter2 = new TableColumn(this, "ProzentFuerVertreter2");
            VersionHash = new TableColumn(this, "VersionHash");
            Preisliste = new TableColumn(this, "Preisliste");
            Positionen = new TableColumn(this, "Positionen");
            bArchiv = new TableColumn(this, "bArchiv");
            bGebucht = new TableColumn(this, "bGebucht");
            bBestaetigt = new TableColumn(this, "bBestaetigt");
            bRechnungErhalten = new TableColumn(this, "bRechnungErhalten");
            bWareErhalten = new TableColumn(this, "bWareErhalten");
            bVorgangabgeschlossen = new TableColumn(this, "bVorgangabgeschlossen");
            bVerbucht = new TableColumn(this, "bVerbucht");
            bDatevAusgelagert = new TableColumn(this, "bDatevAusgelagert");
            bVertreterAbgerechnet = new TableColumn(this, "bVertreterAbgerechnet");
            bLieferfertig = new TableColumn(this, "bLieferfertig");
            bLieferfertigIndirekt = new TableColumn(this, "bLieferfertigIndirekt");
            bKomplettlieferung = new TableColumn(this, "bKomplettlieferung");
            bDirektLieferung = new TableColumn(this, "bDirektLieferung");
            bGeschuetzt = new TableColumn(this, "bGeschuetzt");
            bBezahlt = new TableColumn(this, "bBezahlt");
            fpProformarechnungsbetrag = new TableColumn(this, "fpProformarechnungsbetrag");
            fpBezahlt = new TableColumn(this, "fpBezahlt");
            fpRueckgeld = new TableColumn(this, "fpRueckgeld");
            dateLetzteZahlung = new TableColumn(this, "dateLetzteZahlung");
            xDefaultArtikelDruckAnsichtVorbeleg = new TableColumn(this, "xDefaultArtikelDruckAnsichtVorbeleg");
            xDefaultArtikelDruckAnsicht = new TableColumn(this, "xDefaultArtikelDruckAnsicht");
            xBelegdruckeinstellungen = new TableColumn(this, "xBelegdruckeinstellungen");
            eChargenVorgabe = new TableColumn(this, "eChargenVorgabe");
            // This passes the lower-case string chargenAddon although the field is ChargenAddon.
            // Renaming the field does not change this string.
            ChargenAddon = new TableColumn(this, "chargenAddon");
            eSerialVorgabe = new TableColumn(this, "eSerialVorgabe");
            // Like chargenAddon above, this string starts in lower case: serialAddon.
            SerialAddon = new TableColumn(this, "serialAddon");
            StandardlieferanschriftID = new TableColumn(this, "StandardlieferanschriftID");
            bIsFremdwaehrung = new TableColumn(this, "bIsFremdwaehrung");
            fpKurs = new TableColumn(this, "fpKurs");
            dateKursVom = new TableColumn(this, "dateKursVom");
            dateAUbestAm = new TableColumn(this, "dateAUbestAm");
            PositionsnummernSchrittweite = new TableColumn(this, "PositionsnummernSchrittweite");
            fpGesamtgewicht = new TableColumn(this, "fpGesamtgewicht");
            fpGesamtgewichtWE = new TableColumn(this, "fpGesamtgewichtWE");
            dateBestFaellig = new TableColumn(this, "dateBestFaellig");
            BetreuerID = new TableColumn(this, "BetreuerID");
            eTypSchluessel = new TableColumn(this, "eTypSchluessel");
            VertragID = new TableColumn(this, "VertragID");
            Token = new TableColumn(this, "Token");
            // Bfix is the only field in the b-prefixed group that is capitalised. Its string stays
            // lower-case, bfix, like the other b columns.
            Bfix = new TableColumn(this, "bfix");
            bKonsignation = new TableColumn(this, "bKonsignation");
            FixeLieferanschriftID = new TableColumn(this, "FixeLieferanschriftID");
            fpBetragQStGwSt = new TableColumn(this, "fpBetragQStGwSt");
            fpBetragQStGewinn = new TableColumn(this, "fpBetragQStGewinn");
            fpBetragQStMwSt = new TableColumn(this, "fpBetragQStMwSt");
            OrtID = new TableColumn(this, "OrtID");
            eUBLXMLExportstatus = new TableColumn(this, "eUBLXMLExportstatus");
            RechnungGeschaeftspartnerID = new TableColumn(this, "RechnungGeschaeftspartnerID");
            RechnungAnsprechID = new TableColumn(this, "RechnungAnsprechID");
            // This is the last assignment, and after it every declared field holds a column. A
            // readonly field left unset here would stay null for good, since nothing else may
            // assign it.
            aRechnungAnspBez = new TableColumn(this, "aRechnungAnspBez");
        }
    }
}
