/*
 * Describes the database table "buchung" for the DatabaseLibrary data layer as one readonly
 * TableColumn per column, each created in the constructor from the owning table and the column's
 * name. The constructor first builds BuchungID, makes it the primary key and sets autoInc, then
 * creates the remaining columns in declaration order. Query code reaches columns through these
 * fields on an instance built with an alias, so the string passed to each TableColumn, not the
 * field name, decides which database column is meant. The class adds no members besides these
 * fields and the constructor.
 */
using DatabaseLibrary.Dal;


namespace Fenvito.Dal.Schema
{

    /// <summary>
    /// Sealed, so the column set cannot be extended by subclassing; a new column needs both a field
    /// here and a matching creation line in the constructor, or the field stays null.
    /// </summary>
    public sealed class BuchungTable : Table
    {

        /// <summary>
        /// Every field is readonly and assigned exactly once in the constructor, and in this class
        /// each column string matches its field name exactly.
        /// </summary>
        public readonly TableColumn BuchungID;
        public readonly TableColumn EUBuchungID;
        public readonly TableColumn BearbeiterID;
        public readonly TableColumn UrBelegID;
        /// <summary>
        /// The Steuerschluessel IDs are declared in the order 3, 2, 1, while the fp groups below
        /// run 1 to 3; the constructor follows the same order, and order has no effect on which
        /// column a field maps to.
        /// </summary>
        public readonly TableColumn SteuerschluesselID3;
        public readonly TableColumn SteuerschluesselID2;
        public readonly TableColumn SteuerschluesselID1;
        public readonly TableColumn fpSteuersatz1;
        public readonly TableColumn fpSteuersatz2;
        public readonly TableColumn fpSteuersatz3;
        public readonly TableColumn fpStSchlWert1;
        public readonly TableColumn fpStSchlWert2;
        public readonly TableColumn fpStSchlWert3;
        public readonly TableColumn fpSteuerBetrag1;
        public readonly TableColumn fpSteuerBetrag2;
        public readonly TableColumn fpSteuerBetrag3;
        public readonly TableColumn PeriodeID;
        public readonly TableColumn KontoSollID;
        /// <summary>
        /// KontoSoll and KontoSollID, like KontoHaben and KontoHabenID, are separate columns, and
        /// nothing in this class keeps the two values of a pair in step.
        /// </summary>
        public readonly TableColumn KontoSoll;
        public readonly TableColumn KontoHabenID;
        public readonly TableColumn KontoHaben;
        public readonly TableColumn fpBetrag;
        public readonly TableColumn dateAktDatum;
        public readonly TableColumn dateBelegDatum;
        public readonly TableColumn aBuchungText;
        public readonly TableColumn eHerkunft;
        public readonly TableColumn aBelegNr1;
        public readonly TableColumn aUrsprungsBelegNr1;
        public readonly TableColumn aBelegNr2;
        public readonly TableColumn eKontoArtHaben;
        public readonly TableColumn eKontoArtSoll;
        public readonly TableColumn SitzungID;
        public readonly TableColumn eStapelKennzeichen;
        public readonly TableColumn bSOLLBesteuerung;
        public readonly TableColumn bGedruckt;
        public readonly TableColumn bPeriodischVerbuchen;
        public readonly TableColumn Nummer;
        public readonly TableColumn bDatevAktiv;
        public readonly TableColumn bDatevAusgelagert; // Um DATEV-Exporte vornehmen zu können
        public readonly TableColumn Kostenstelle;
        public readonly TableColumn Kostentraeger;
        public readonly TableColumn DatevSteuerschluessel;
        public readonly TableColumn fpSkonto;
        public readonly TableColumn WaehrungID; // Fremdwährung
        public readonly TableColumn fpKurs; // Fremdwährung
        public readonly TableColumn KassenbelegID;
        /// <summary>
        /// This class only names the VersionHash column; it neither computes nor checks a hash.
        /// </summary>
        public readonly TableColumn VersionHash;
        public readonly TableColumn fpBetragQStGewinn;
        public readonly TableColumn fpBetragQStMwSt;
        public readonly TableColumn fpBetragQStGwSt;
        public readonly TableColumn SammelkontoEK;
        public readonly TableColumn SammelkontoVK;
        public readonly TableColumn aFakturaNotizen;
        public readonly TableColumn OPBuchungID;
        public readonly TableColumn ZahlungID;




        /// <summary>
        /// The table name is fixed as "buchung" and only the alias comes from the caller, so two
        /// instances with different aliases describe the same table under separate names.
        /// </summary>
        public BuchungTable(string alias) : base("buchung", alias)
        {


            // BuchungID must exist before primaryKey is set: assigning it one line earlier would
            // hand the base class a null reference, because the readonly field is still at its
            // default.
            BuchungID = new TableColumn(this, "BuchungID");
            this.primaryKey = this.BuchungID;
            // autoInc is set together with the key; this class never assigns BuchungID values
            // itself.
            this.autoInc = true;

            // Each remaining column takes this instance as its owner, so it is tied to this object
            // and its alias rather than to any other BuchungTable.
            EUBuchungID = new TableColumn(this, "EUBuchungID");
            BearbeiterID = new TableColumn(this, "BearbeiterID");
            UrBelegID = new TableColumn(this, "UrBelegID");
            SteuerschluesselID3 = new TableColumn(this, "SteuerschluesselID3");
            SteuerschluesselID2 = new TableColumn(this, "SteuerschluesselID2");
            SteuerschluesselID1 = new TableColumn(this, "SteuerschluesselID1");
            fpSteuersatz1 = new TableColumn(this, "fpSteuersatz1");
            fpSteuersatz2 = new TableColumn(this, "fpSteuersatz2");
            fpSteuersatz3 = new TableColumn(this, "fpSteuersatz3");
            fpStSchlWert1 = new TableColumn(this, "fpStSchlWert1");
            fpStSchlWert2 = new TableColumn(this, "fpStSchlWert2");
            fpStSchlWert3 = new TableColumn(this, "fpStSchlWert3");
            fpSteuerBetrag1 = new TableColumn(this, "fpSteuerBetrag1");
            fpSteuerBetrag2 = new TableColumn(this, "fpSteuerBetrag2");
            fpSteuerBetrag3 = new TableColumn(this, "fpSteuerBetrag3");
            PeriodeID = new TableColumn(this, "PeriodeID");
            KontoSollID = new TableColumn(this, "KontoSollID");
            KontoSoll = new TableColumn(this, "KontoSoll");
            KontoHabenID = new TableColumn(this, "KontoHabenID");
            KontoHaben = new TableColumn(this, "KontoHaben");
            fpBetrag = new TableColumn(this, "fpBetrag");
            dateAktDatum = new TableColumn(this, "dateAktDatum");
            dateBelegDatum = new TableColumn(this, "dateBelegDatum");
            aBuchungText = new TableColumn(this, "aBuchungText");
            eHerkunft = new TableColumn(this, "eHerkunft");
            aBelegNr1 = new TableColumn(this, "aBelegNr1");
            aUrsprungsBelegNr1 = new TableColumn(this, "aUrsprungsBelegNr1");
            aBelegNr2 = new TableColumn(this, "aBelegNr2");
            eKontoArtHaben = new TableColumn(this, "eKontoArtHaben");
            eKontoArtSoll = new TableColumn(this, "eKontoArtSoll");
            SitzungID = new TableColumn(this, "SitzungID");
            eStapelKennzeichen = new TableColumn(this, "eStapelKennzeichen");
            bSOLLBesteuerung = new TableColumn(this, "bSOLLBesteuerung");
            bGedruckt = new TableColumn(this, "bGedruckt");
            bPeriodischVerbuchen = new TableColumn(this, "bPeriodischVerbuchen");
            Nummer = new TableColumn(this, "Nummer");
            bDatevAktiv = new TableColumn(this, "bDatevAktiv");
            bDatevAusgelagert = new TableColumn(this, "bDatevAusgelagert");
            Kostenstelle = new TableColumn(this, "Kostenstelle");
            Kostentraeger = new TableColumn(this, "Kostentraeger");
            DatevSteuerschluessel = new TableColumn(this, "DatevSteuerschluessel");
            fpSkonto = new TableColumn(this, "fpSkonto");
            WaehrungID = new TableColumn(this, "WaehrungID");
            fpKurs = new TableColumn(this, "fpKurs");
            KassenbelegID = new TableColumn(this, "KassenbelegID");
            VersionHash = new TableColumn(this, "VersionHash");
            fpBetragQStGewinn = new TableColumn(this, "fpBetragQStGewinn");
            fpBetragQStMwSt = new TableColumn(this, "fpBetragQStMwSt");
            fpBetragQStGwSt = new TableColumn(this, "fpBetragQStGwSt");
            SammelkontoEK = new TableColumn(this, "SammelkontoEK");
            SammelkontoVK = new TableColumn(this, "SammelkontoVK");
            aFakturaNotizen = new TableColumn(this, "aFakturaNotizen");
            OPBuchungID = new TableColumn(this, "OPBuchungID");
            // Any column added later must be created before the constructor ends, since a readonly
            // field left unassigned here stays null for the life of the object.
            ZahlungID = new TableColumn(this, "ZahlungID");
        }
    }

}
