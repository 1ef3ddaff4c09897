/*
 * Turns the header data of a document object (BelegBase) into one row of a DataTable held in a
 * DataSet, and rebuilds a flat field set from such a row. AddBelegBase creates the table on first
 * use, or reuses it if the DataSet already has it, and then appends one row per call. The
 * constructor reads a chosen row of a table with the same columns back into public fields. Both
 * sides rely on one fixed column layout: dates are strings, flags are 1/0 integers, lookups such
 * as payment type and batch or serial presets are IDs, and the currency is its short code. Any
 * change to a column's name or type has to be made in the name list, the table builder, the row
 * writer and the constructor together, because the constructor casts each cell straight to the
 * type the writer stored.
 */
using System;
using System.Data;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using WaWi.Artikel.Serials;
using WaWi.Belege.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WährungsModul;

namespace WaWi.Belege.ImportExport
{
    /// <summary>
    /// Carries one document header as plain public fields plus the static names and helper needed
    /// to put it into a DataTable and take it out again. An instance exists only when it is built
    /// from a table row; writing goes through the static AddBelegBase, which reads a BelegBase
    /// directly and does not use these fields.
    /// </summary>
    public class BelegBaseXML
    {
        #region	ColNames

        /// <summary>
        /// Column names are taken from the purchase document schema and upper-cased, so the table
        /// built here and the lookups in the constructor use the same spelling. Renaming a schema
        /// column changes the name used here as well, and a table written before that change will
        /// no longer match on import.
        /// </summary>
        public static readonly string ColName_AnschriftID = Fenvito.Dal.Schema.Tables.Einkaufbeleg.AnschriftID.ColumnName.ToUpper();

        public static readonly string ColName_aFakturahinweis = Fenvito.Dal.Schema.Tables.Einkaufbeleg.aFakturahinweis.ColumnName.ToUpper();

        public static readonly string ColName_aLieferantenAnsp = Fenvito.Dal.Schema.Tables.Einkaufbeleg.aLieferantenAnsp.ColumnName.ToUpper();

        public static readonly string ColName_aLieferantenBez = Fenvito.Dal.Schema.Tables.Einkaufbeleg.aLieferantenBez.ColumnName.ToUpper();

        public static readonly string ColName_aLieferantenBez2 = Fenvito.Dal.Schema.Tables.Einkaufbeleg.aLieferantenBez2.ColumnName.ToUpper();

        public static readonly string ColName_aLieferantenBez3 = Fenvito.Dal.Schema.Tables.Einkaufbeleg.aLieferantenBez3.ColumnName.ToUpper();

        public static readonly string ColName_AngebotAblehnungsgrundID = Fenvito.Dal.Schema.Tables.Einkaufbeleg.AngebotAblehnungsgrundID.ColumnName.ToUpper();

        public static readonly string ColName_aNotizen = Fenvito.Dal.Schema.Tables.Einkaufbeleg.aNotizen.ColumnName.ToUpper();

        public static readonly string ColName_aObjektBez = Fenvito.Dal.Schema.Tables.Einkaufbeleg.aObjektBez.ColumnName.ToUpper();

        public static readonly string ColName_bArchiv = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bArchiv.ColumnName.ToUpper();

        public static readonly string ColName_bBestaetigt = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bBestaetigt.ColumnName.ToUpper();

        public static readonly string ColName_bBezahlt = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bBezahlt.ColumnName.ToUpper();

        public static readonly string ColName_bDatevAusgelagert = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bDatevAusgelagert.ColumnName.ToUpper();

        public static readonly string ColName_bDirektLieferung = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bDirektLieferung.ColumnName.ToUpper();

        public static readonly string ColName_BelegID = Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegID.ColumnName.ToUpper();

        public static readonly string ColName_BelegNummer = Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegNummer.ColumnName.ToUpper();

        public static readonly string ColName_BelegNummer2 = Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegNummer2.ColumnName.ToUpper();

        public static readonly string ColName_BelegTyp = Fenvito.Dal.Schema.Tables.Einkaufbeleg.BelegTyp.ColumnName.ToUpper();

        public static readonly string ColName_bGebucht = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bGebucht.ColumnName.ToUpper();

        public static readonly string ColName_bGeschuetzt = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bGeschuetzt.ColumnName.ToUpper();

        public static readonly string ColName_bIsFremdwaehrung = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bIsFremdwaehrung.ColumnName.ToUpper();

        public static readonly string ColName_bKomplettlieferung = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bKomplettlieferung.ColumnName.ToUpper();

        public static readonly string ColName_bKonsignation = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bKonsignation.ColumnName.ToUpper();

        public static readonly string ColName_bRechnungErhalten = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bRechnungErhalten.ColumnName.ToUpper();

        public static readonly string ColName_bVerbucht = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bVerbucht.ColumnName.ToUpper();

        public static readonly string ColName_bVertreterAbgerechnet = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bVertreterAbgerechnet.ColumnName.ToUpper();

        public static readonly string ColName_bVorgangabgeschlossen = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bVorgangabgeschlossen.ColumnName.ToUpper();

        public static readonly string ColName_bWareErhalten = Fenvito.Dal.Schema.Tables.Einkaufbeleg.bWareErhalten.ColumnName.ToUpper();

        public static readonly string ColName_Chance = Fenvito.Dal.Schema.Tables.Einkaufbeleg.Chance.ColumnName.ToUpper();

        public static readonly string ColName_ChargenAddon = Fenvito.Dal.Schema.Tables.Einkaufbeleg.ChargenAddon.ColumnName.ToUpper();

        public static readonly string ColName_dateAUbestAm = Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateAUbestAm.ColumnName.ToUpper();

        public static readonly string ColName_dateAusgang = Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateAusgang.ColumnName.ToUpper();

        public static readonly string ColName_dateBestFaellig = Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateBestFaellig.ColumnName.ToUpper();

        public static readonly string ColName_dateErstellung = Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateErstellung.ColumnName.ToUpper();

        public static readonly string ColName_dateFaellig = Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateFaellig.ColumnName.ToUpper();

        public static readonly string ColName_dateFaellig2 = Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateFaellig2.ColumnName.ToUpper();

        public static readonly string ColName_dateKursVom = Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateKursVom.ColumnName.ToUpper();

        public static readonly string ColName_dateLetzteAenderung = Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateLetzteAenderung.ColumnName.ToUpper();

        public static readonly string ColName_dateLetzteZahlung = Fenvito.Dal.Schema.Tables.Einkaufbeleg.dateLetzteZahlung.ColumnName.ToUpper();

        public static readonly string ColName_eBruttoNetto = Fenvito.Dal.Schema.Tables.Einkaufbeleg.eBruttoNetto.ColumnName.ToUpper();

        public static readonly string ColName_eChargenVorgabe = Fenvito.Dal.Schema.Tables.Einkaufbeleg.eChargenVorgabe.ColumnName.ToUpper();

        public static readonly string ColName_eSerialVorgabe = Fenvito.Dal.Schema.Tables.Einkaufbeleg.eSerialVorgabe.ColumnName.ToUpper();

        public static readonly string ColName_eTypSchluessel = Fenvito.Dal.Schema.Tables.Einkaufbeleg.eTypSchluessel.ColumnName.ToUpper();

        public static readonly string ColName_eZahlungsart = Fenvito.Dal.Schema.Tables.Einkaufbeleg.eZahlungsart.ColumnName.ToUpper();

        public static readonly string ColName_fpBezahlt = Fenvito.Dal.Schema.Tables.Einkaufbeleg.fpBezahlt.ColumnName.ToUpper();

        public static readonly string ColName_fpGesamtgewicht = Fenvito.Dal.Schema.Tables.Einkaufbeleg.fpGesamtgewicht.ColumnName.ToUpper();

        public static readonly string ColName_fpGesamtgewichtWE = Fenvito.Dal.Schema.Tables.Einkaufbeleg.fpGesamtgewichtWE.ColumnName.ToUpper();

        public static readonly string ColName_fpGesamtwert = Fenvito.Dal.Schema.Tables.Einkaufbeleg.fpGesamtwert.ColumnName.ToUpper();

        public static readonly string ColName_fpKurs = Fenvito.Dal.Schema.Tables.Einkaufbeleg.fpKurs.ColumnName.ToUpper();

        public static readonly string ColName_fpProformarechnungsbetrag = Fenvito.Dal.Schema.Tables.Einkaufbeleg.fpProformarechnungsbetrag.ColumnName.ToUpper();

        public static readonly string ColName_fpRabatt = Fenvito.Dal.Schema.Tables.Einkaufbeleg.fpRabatt.ColumnName.ToUpper();

        /// <summary>
        /// This column name is a literal rather than a schema column, so it stays the same even if
        /// the schema changes. It holds the energy surcharge amount written from
        /// Beleg.EnergiekostenZuschlag.
        /// </summary>
        public static readonly string ColName_fpEnergieZuschlag = "FPENERGIEZUSCHLAG";

        public static readonly string ColName_fpSteuerBetrag = Fenvito.Dal.Schema.Tables.Einkaufbeleg.fpSteuerBetrag.ColumnName.ToUpper();

        /// <summary>
        /// The three tax rate columns use literal names with a leading underscore and hold rates
        /// copied from the document's first three tax keys. They do not hold the keys themselves,
        /// so importing gives back percentages, not key objects.
        /// </summary>
        public static readonly string ColName_fpStSchlSatz1 = "_FPSTSCHLSATZ1";

        public static readonly string ColName_fpStSchlSatz2 = "_FPSTSCHLSATZ2";

        public static readonly string ColName_fpStSchlSatz3 = "_FPSTSCHLSATZ3";

        public static readonly string ColName_Kundennummer = Fenvito.Dal.Schema.Tables.Einkaufbeleg.Kundennummer.ColumnName.ToUpper();

        public static readonly string ColName_Positionen = Fenvito.Dal.Schema.Tables.Einkaufbeleg.Positionen.ColumnName.ToUpper();

        public static readonly string ColName_PositionsnummernSchrittweite = Fenvito.Dal.Schema.Tables.Einkaufbeleg.PositionsnummernSchrittweite.ColumnName.ToUpper();

        public static readonly string ColName_SerialAddon = Fenvito.Dal.Schema.Tables.Einkaufbeleg.SerialAddon.ColumnName.ToUpper();

        public static readonly string ColName_Version = Fenvito.Dal.Schema.Tables.Einkaufbeleg.Version.ColumnName.ToUpper();

        /// <summary>
        /// The currency column is a literal name and stores the currency's short code as text; the
        /// constructor turns it back into a Währung with LoadByKurzbez.
        /// </summary>
        public static readonly string ColName_Waehrung = "_WAEHRUNG";

        public static readonly string ColName_ZahlungsBedID = Fenvito.Dal.Schema.Tables.Einkaufbeleg.ZahlungsBedID.ColumnName.ToUpper();

        #endregion	ColNames

        /// <summary>
        /// The instance fields mirror the columns one to one. They are filled only by the
        /// constructor, and every one of them that has a matching column is overwritten there.
        /// Their initial values therefore matter only to code that looks at a field the constructor
        /// does not set.
        /// </summary>
        public int AngebotAblehnungsgrundID;
        public string aFakturahinweis = "";
        public string aLieferantenAnsp = "";
        public string aLieferantenBez = "";
        public string aLieferantenBez2 = "";
        public string aLieferantenBez3 = "";

        public string aNotizen = "";
        public string aObjektBez = "";

        public int AnschriftID;
        public bool bArchiv;
        public bool bBestaetigt;
        public bool bBezahlt;

        public BelegTyp BelegTyp;
        public int BelegID;
        public bool bDatevAusgelagert;

        public bool bDirektLieferung;
        public bool bGebucht;
        public bool bGeschuetzt;
        public bool bIsFremdwaehrung;
        public bool bKomplettlieferung;
        public bool bKonsignation;
        public bool bRechnungErhalten;
        public bool bVerbucht;
        public bool bVertreterAbgerechnet;
        public bool bVorgangabgeschlossen;
        public bool bWareErhalten;

        public int Chance;
        public int ChargenAddon;
        public string BelegNummer2 = "";
        /// <summary>
        /// Every date field starts at DateTime.MinValue, which is the same value the writer uses
        /// for a missing date. After import, MinValue therefore means that the source date was null
        /// when it was exported.
        /// </summary>
        public DateTime dateAUbestAm = DateTime.MinValue;
        public DateTime dateAusgang = DateTime.MinValue;
        public DateTime dateBestFaellig = DateTime.MinValue;
        public DateTime dateErstellung = DateTime.MinValue;
        public DateTime dateFaellig = DateTime.MinValue;
        public DateTime dateFaellig2 = DateTime.MinValue;
        public DateTime dateKursVom = DateTime.MinValue;
        public DateTime dateLetzteAenderung = DateTime.MinValue;
        public DateTime dateLetzteZahlung = DateTime.MinValue;

        public ZahlungsArt eZahlungsart;
        public BruttoNetto eBruttoNetto;
        public ChargenVorgabe	eChargenVorgabe;

        public SerialVorgabe	eSerialVorgabe;
        /// <summary>
        /// Starts as Unknown. The constructor replaces it with the cast integer from the row,
        /// whatever that number is.
        /// </summary>
        public TypSchlüssel	eTypSchluessel = TypSchlüssel.Unknown;
        public decimal fpBezahlt;
        public decimal fpGesamtgewicht;
        public int fpGesamtgewichtWE;
        public decimal fpGesamtwert;
        /// <summary>
        /// The exchange rate starts at one, the neutral rate. The constructor replaces it with the
        /// stored fpKurs value.
        /// </summary>
        public decimal fpKurs = decimal.One;
        public decimal fpProformarechnungsbetrag;
        public decimal fpRabatt;

        public decimal fpSteuerBetrag;
        public decimal fpEnergieZuschlag;

        /// <summary>
        /// Field initializers run before the constructor body, so this reads the financial
        /// accounting parameters each time an instance is created. The value is then replaced by
        /// the _FPSTSCHLSATZ1 cell. The call still has to succeed, because an exception here aborts
        /// construction before any row data is read.
        /// </summary>
        public decimal fpStSchlSatz1 = FiBuParameter.GetFibuParameter().SteuerschlüsselVerkauf.Steuersatz;
        public decimal fpStSchlSatz2;
        public decimal fpStSchlSatz3;

        public int Kundennummer;
        public int Positionen;
        public int PositionsnummernSchrittweite;

        public int SerialAddon;
        public int StandardlieferanschriftID;
        /// <summary>
        /// Also evaluated before the constructor body, so User.Current and its Mandant must be
        /// available whenever an instance is created. The result is then replaced by the currency
        /// loaded from the row's short code.
        /// </summary>
        public Währung Waehrung = User.Current.Mandant.Währung;
        public int Version;
        public int ZahlungsBedID;

        /// <summary>
        /// Stored as long to match the long column the writer creates. The direct cast in the
        /// constructor needs the cell to be a boxed long; an int cell would not unbox to long.
        /// </summary>
        public long BelegNummer;

        /// <summary>
        /// Reads the row at position Index of DT into the fields. Each cell is unboxed with a
        /// direct cast, so the table must carry exactly the types AddBelegBase writes: int, long,
        /// decimal and string. A DBNull cell, a column with another type, a missing column or an
        /// Index outside the row count makes construction throw. Nothing is caught, so the caller
        /// gets a half-built object only if it catches the exception itself.
        /// </summary>
        public BelegBaseXML (DataTable DT, int Index)
        {
            this.BelegID = ((int)DT.Rows[Index][DT.Columns[ColName_BelegID]]);
            this.AnschriftID = ((int)DT.Rows[Index][DT.Columns[ColName_AnschriftID]]);
            this.ZahlungsBedID = ((int)DT.Rows[Index][DT.Columns[ColName_ZahlungsBedID]]);
            // The currency is looked up by the short code stored as text. The lookup's result, and
            // how it handles an unknown code, are decided inside Währung.LoadByKurzbez, not here.
            this.Waehrung = Währung.LoadByKurzbez((string)DT.Rows[Index][DT.Columns[ColName_Waehrung]], true);
            this.AngebotAblehnungsgrundID = ((int)DT.Rows[Index][DT.Columns[ColName_AngebotAblehnungsgrundID]]);
            this.Chance = ((int)DT.Rows[Index][DT.Columns[ColName_Chance]]);
            this.BelegNummer = ((long)DT.Rows[Index][DT.Columns[ColName_BelegNummer]]);
            this.BelegNummer2 = ((string)DT.Rows[Index][DT.Columns[ColName_BelegNummer2]]);
            // The enum is cast straight from the stored integer with no range check, so an unknown
            // number becomes a BelegTyp value that has no name.
            this.BelegTyp = (BelegTyp)((int)DT.Rows[Index][DT.Columns[ColName_BelegTyp]]);
            // These three rates overwrite the value set by the field initializer. Slots 2 and 3
            // come back as zero when the source document had fewer tax keys, because the writer
            // stores zero there.
            this.fpStSchlSatz1 = ((decimal)DT.Rows[Index][DT.Columns[ColName_fpStSchlSatz1]]);
            this.fpStSchlSatz2 = ((decimal)DT.Rows[Index][DT.Columns[ColName_fpStSchlSatz2]]);
            this.fpStSchlSatz3 = ((decimal)DT.Rows[Index][DT.Columns[ColName_fpStSchlSatz3]]);
            this.fpRabatt = ((decimal)DT.Rows[Index][DT.Columns[ColName_fpRabatt]]);
            this.fpEnergieZuschlag = ((decimal)DT.Rows[Index][DT.Columns[ColName_fpEnergieZuschlag]]);
            this.fpSteuerBetrag = ((decimal)DT.Rows[Index][DT.Columns[ColName_fpSteuerBetrag]]);
            this.fpGesamtwert = ((decimal)DT.Rows[Index][DT.Columns[ColName_fpGesamtwert]]);
            // Dates were written as strings by DbTools.DateTimeToDBValue and are parsed here by
            // Convert.ToDateTime, which uses the current culture. The reading side has to be able
            // to parse whatever text format the writer produced. Only the date part was written,
            // so times of day come back as midnight.
            this.dateAusgang = Convert.ToDateTime((string)DT.Rows[Index][DT.Columns[ColName_dateAusgang]]);
            this.dateFaellig = Convert.ToDateTime((string)DT.Rows[Index][DT.Columns[ColName_dateFaellig]]);
            this.dateFaellig2 = Convert.ToDateTime((string)DT.Rows[Index][DT.Columns[ColName_dateFaellig2]]);
            this.dateLetzteAenderung = Convert.ToDateTime((string)DT.Rows[Index][DT.Columns[ColName_dateLetzteAenderung]]);
            this.dateErstellung = Convert.ToDateTime((string)DT.Rows[Index][DT.Columns[ColName_dateErstellung]]);
            this.Version = ((int)DT.Rows[Index][DT.Columns[ColName_Version]]);
            // Payment type and gross/net mode are stored as IDs and turned back into objects
            // through their GetByID lookups.
            this.eZahlungsart = ZahlungsArt.GetByID((int)DT.Rows[Index][DT.Columns[ColName_eZahlungsart]]);
            this.eBruttoNetto = BruttoNetto.GetByID((int)DT.Rows[Index][DT.Columns[ColName_eBruttoNetto]]);
            this.aNotizen = ((string)DT.Rows[Index][DT.Columns[ColName_aNotizen]]);
            this.aLieferantenBez = ((string)DT.Rows[Index][DT.Columns[ColName_aLieferantenBez]]);
            this.aLieferantenBez2 = ((string)DT.Rows[Index][DT.Columns[ColName_aLieferantenBez2]]);
            this.aLieferantenBez3 = ((string)DT.Rows[Index][DT.Columns[ColName_aLieferantenBez3]]);
            this.aLieferantenAnsp = ((string)DT.Rows[Index][DT.Columns[ColName_aLieferantenAnsp]]);
            this.Kundennummer = ((int)DT.Rows[Index][DT.Columns[ColName_Kundennummer]]);
            this.aFakturahinweis = (string)DT.Rows[Index][DT.Columns[ColName_aFakturahinweis]];
            this.aObjektBez = (string)DT.Rows[Index][DT.Columns[ColName_aObjektBez]];
            this.Positionen = ((int)DT.Rows[Index][DT.Columns[ColName_Positionen]]);
            // A flag counts as set only when the cell is exactly 1. The writer stores only 1 or 0,
            // but a foreign table with 2 or -1 in this column would read as false, not true.
            this.bArchiv = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bArchiv]]);
            this.bGebucht = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bGebucht]]);
            this.bBestaetigt = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bBestaetigt]]);
            this.bRechnungErhalten = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bRechnungErhalten]]);
            this.bWareErhalten = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bWareErhalten]]);
            this.bVorgangabgeschlossen = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bVorgangabgeschlossen]]);
            this.bVerbucht = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bVerbucht]]);
            this.bDatevAusgelagert = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bDatevAusgelagert]]);
            this.bVertreterAbgerechnet = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bVertreterAbgerechnet]]);
            this.bKomplettlieferung = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bKomplettlieferung]]);
            this.bKonsignation = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bKonsignation]]);
            this.bDirektLieferung = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bDirektLieferung]]);
            this.bGeschuetzt = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bGeschuetzt]]);
            this.bBezahlt = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bBezahlt]]);
            this.fpProformarechnungsbetrag = ((decimal)DT.Rows[Index][DT.Columns[ColName_fpProformarechnungsbetrag]]);
            this.fpBezahlt = ((decimal)DT.Rows[Index][DT.Columns[ColName_fpBezahlt]]);
            this.dateLetzteZahlung = Convert.ToDateTime((string)DT.Rows[Index][DT.Columns[ColName_dateLetzteZahlung]]);
            // The writer stores 0 when the source had no batch preset. That 0 is passed to GetByID
            // here as it is, so its result decides what a missing preset becomes after import. The
            // same applies to the serial preset below.
            this.eChargenVorgabe = ChargenVorgabe.GetByID((int)DT.Rows[Index][DT.Columns[ColName_eChargenVorgabe]]);
            this.ChargenAddon = ((int)DT.Rows[Index][DT.Columns[ColName_ChargenAddon]]);
            this.eSerialVorgabe = SerialVorgabe.GetByID((int)DT.Rows[Index][DT.Columns[ColName_eSerialVorgabe]]);
            this.SerialAddon = ((int)DT.Rows[Index][DT.Columns[ColName_SerialAddon]]);
            this.bIsFremdwaehrung = (1 == (int)DT.Rows[Index][DT.Columns[ColName_bIsFremdwaehrung]]);
            this.fpKurs = ((decimal)DT.Rows[Index][DT.Columns[ColName_fpKurs]]);
            this.dateKursVom = Convert.ToDateTime((string)DT.Rows[Index][DT.Columns[ColName_dateKursVom]]);
            this.dateAUbestAm = Convert.ToDateTime((string)DT.Rows[Index][DT.Columns[ColName_dateAUbestAm]]);
            this.PositionsnummernSchrittweite = ((int)DT.Rows[Index][DT.Columns[ColName_PositionsnummernSchrittweite]]);
            this.fpGesamtgewicht = ((decimal)DT.Rows[Index][DT.Columns[ColName_fpGesamtgewicht]]);
            // The "WE" column holds the ID of the weight unit, not a weight. It pairs with
            // fpGesamtgewicht, which holds the number in that unit.
            this.fpGesamtgewichtWE = ((int)DT.Rows[Index][DT.Columns[ColName_fpGesamtgewichtWE]]);
            this.dateBestFaellig = Convert.ToDateTime((string)DT.Rows[Index][DT.Columns[ColName_dateBestFaellig]]);
            // Cast straight from the stored integer, the same way as BelegTyp, with no check that
            // the number is a defined TypSchlüssel value.
            this.eTypSchluessel = (TypSchlüssel)((int)DT.Rows[Index][DT.Columns[ColName_eTypSchluessel]]);
        }

        /// <summary>
        /// The table name is the upper-cased schema table name. AddBelegBase uses it to decide
        /// whether the DataSet already holds the table.
        /// </summary>
        public static readonly string TableName = Fenvito.Dal.Schema.Tables.Einkaufbeleg.TableName.ToUpper();

        /// <summary>
        /// Appends one row describing Beleg to the table named TableName in DS, creating the table
        /// and adding it to DS on the first call. Calling it several times with the same DataSet
        /// adds one row per document, in call order, and the constructor's Index then selects among
        /// them. When Fakturahinweis is false, the invoice note column is written as an empty
        /// string instead of the document's text.
        /// </summary>
        public static void AddBelegBase (DataSet DS, BelegBase Beleg, bool Fakturahinweis)
        {
            DataTable DT;
            // One local per column, so each value below is assigned by its DataColumn object
            // rather than by a name lookup on every write. Both branches of the if must set every
            // one of these locals, or the compiler rejects the later uses.
            DataColumn	Col_BelegID, Col_AnschriftID, Col_ZahlungsBedID, Col_Waehrung, Col_AngebotAblehnungsgrundID, Col_Chance, Col_BelegNummer, Col_BelegNummer2, Col_BelegTyp, Col_fpStSchlSatz1, Col_fpStSchlSatz2, Col_fpStSchlSatz3, Col_fpRabatt, Col_fpEnergieZuschlag, Col_fpSteuerBetrag, Col_fpGesamtwert, Col_dateAusgang, Col_dateFaellig, Col_dateFaellig2, Col_dateLetzteAenderung, Col_dateErstellung, Col_Version, Col_eZahlungsart, Col_eBruttoNetto, Col_aNotizen, Col_aLieferantenBez, Col_aLieferantenBez2, Col_aLieferantenBez3, Col_aLieferantenAnsp, Col_Kundennummer, Col_aFakturahinweis, Col_aObjektBez, Col_Positionen, Col_bArchiv, Col_bGebucht, Col_bBestaetigt, Col_bRechnungErhalten, Col_bWareErhalten, Col_bVorgangabgeschlossen, Col_bVerbucht, Col_bDatevAusgelagert, Col_bVertreterAbgerechnet, Col_bKomplettlieferung, Col_bKonsignation, Col_bDirektLieferung, Col_bGeschuetzt, Col_bBezahlt, Col_fpProformarechnungsbetrag, Col_fpBezahlt, Col_dateLetzteZahlung, Col_eChargenVorgabe, Col_ChargenAddon, Col_eSerialVorgabe, Col_SerialAddon, Col_bIsFremdwaehrung, Col_fpKurs, Col_dateKursVom, Col_dateAUbestAm, Col_PositionsnummernSchrittweite, Col_fpGesamtgewicht, Col_fpGesamtgewichtWE, Col_dateBestFaellig, Col_eTypSchluessel;

            // Reuse branch: the existing table is assumed to have every column under these exact
            // names. If a column is missing, the indexer returns null, and writing through that
            // null column in the row block below throws. The row is then not added.
            if (DS.Tables.Contains(BelegBaseXML.TableName))
            {
                DT = DS.Tables[BelegBaseXML.TableName];
                Col_BelegID = DT.Columns[BelegBaseXML.ColName_BelegID];
                Col_AnschriftID = DT.Columns[BelegBaseXML.ColName_AnschriftID];
                Col_ZahlungsBedID = DT.Columns[BelegBaseXML.ColName_ZahlungsBedID];
                Col_Waehrung = DT.Columns[BelegBaseXML.ColName_Waehrung];
                Col_AngebotAblehnungsgrundID = DT.Columns[BelegBaseXML.ColName_AngebotAblehnungsgrundID];
                Col_Chance = DT.Columns[BelegBaseXML.ColName_Chance];
                Col_BelegNummer = DT.Columns[BelegBaseXML.ColName_BelegNummer];
                Col_BelegNummer2 = DT.Columns[BelegBaseXML.ColName_BelegNummer2];
                Col_BelegTyp = DT.Columns[BelegBaseXML.ColName_BelegTyp];
                Col_fpStSchlSatz1 = DT.Columns[BelegBaseXML.ColName_fpStSchlSatz1];
                Col_fpStSchlSatz2 = DT.Columns[BelegBaseXML.ColName_fpStSchlSatz2];
                Col_fpStSchlSatz3 = DT.Columns[BelegBaseXML.ColName_fpStSchlSatz3];
                Col_fpRabatt = DT.Columns[BelegBaseXML.ColName_fpRabatt];
                Col_fpEnergieZuschlag = DT.Columns[BelegBaseXML.ColName_fpEnergieZuschlag];
                Col_fpSteuerBetrag = DT.Columns[BelegBaseXML.ColName_fpSteuerBetrag];
                Col_fpGesamtwert = DT.Columns[BelegBaseXML.ColName_fpGesamtwert];
                Col_dateAusgang = DT.Columns[BelegBaseXML.ColName_dateAusgang];
                Col_dateFaellig = DT.Columns[BelegBaseXML.ColName_dateFaellig];
                Col_dateFaellig2 = DT.Columns[BelegBaseXML.ColName_dateFaellig2];
                Col_dateLetzteAenderung = DT.Columns[BelegBaseXML.ColName_dateLetzteAenderung];
                Col_dateErstellung = DT.Columns[BelegBaseXML.ColName_dateErstellung];
                Col_Version = DT.Columns[BelegBaseXML.ColName_Version];
                Col_eZahlungsart = DT.Columns[BelegBaseXML.ColName_eZahlungsart];
                Col_eBruttoNetto = DT.Columns[BelegBaseXML.ColName_eBruttoNetto];
                Col_aNotizen = DT.Columns[BelegBaseXML.ColName_aNotizen];
                Col_aLieferantenBez = DT.Columns[BelegBaseXML.ColName_aLieferantenBez];
                Col_aLieferantenBez2 = DT.Columns[BelegBaseXML.ColName_aLieferantenBez2];
                Col_aLieferantenBez3 = DT.Columns[BelegBaseXML.ColName_aLieferantenBez3];
                Col_aLieferantenAnsp = DT.Columns[BelegBaseXML.ColName_aLieferantenAnsp];
                Col_Kundennummer = DT.Columns[BelegBaseXML.ColName_Kundennummer];
                Col_aFakturahinweis = DT.Columns[BelegBaseXML.ColName_aFakturahinweis];
                Col_aObjektBez = DT.Columns[BelegBaseXML.ColName_aObjektBez];
                Col_Positionen = DT.Columns[BelegBaseXML.ColName_Positionen];
                Col_bArchiv = DT.Columns[BelegBaseXML.ColName_bArchiv];
                Col_bGebucht = DT.Columns[BelegBaseXML.ColName_bGebucht];
                Col_bBestaetigt = DT.Columns[BelegBaseXML.ColName_bBestaetigt];
                Col_bRechnungErhalten = DT.Columns[BelegBaseXML.ColName_bRechnungErhalten];
                Col_bWareErhalten = DT.Columns[BelegBaseXML.ColName_bWareErhalten];
                Col_bVorgangabgeschlossen = DT.Columns[BelegBaseXML.ColName_bVorgangabgeschlossen];
                Col_bVerbucht = DT.Columns[BelegBaseXML.ColName_bVerbucht];
                Col_bDatevAusgelagert = DT.Columns[BelegBaseXML.ColName_bDatevAusgelagert];
                Col_bVertreterAbgerechnet = DT.Columns[BelegBaseXML.ColName_bVertreterAbgerechnet];
                Col_bKomplettlieferung = DT.Columns[BelegBaseXML.ColName_bKomplettlieferung];
                Col_bKonsignation = DT.Columns[BelegBaseXML.ColName_bKonsignation];
                Col_bDirektLieferung = DT.Columns[BelegBaseXML.ColName_bDirektLieferung];
                Col_bGeschuetzt = DT.Columns[BelegBaseXML.ColName_bGeschuetzt];
                Col_bBezahlt = DT.Columns[BelegBaseXML.ColName_bBezahlt];
                Col_fpProformarechnungsbetrag = DT.Columns[BelegBaseXML.ColName_fpProformarechnungsbetrag];
                Col_fpBezahlt = DT.Columns[BelegBaseXML.ColName_fpBezahlt];
                Col_dateLetzteZahlung = DT.Columns[BelegBaseXML.ColName_dateLetzteZahlung];
                Col_eChargenVorgabe = DT.Columns[BelegBaseXML.ColName_eChargenVorgabe];
                Col_ChargenAddon = DT.Columns[BelegBaseXML.ColName_ChargenAddon];
                Col_eSerialVorgabe = DT.Columns[BelegBaseXML.ColName_eSerialVorgabe];
                Col_SerialAddon = DT.Columns[BelegBaseXML.ColName_SerialAddon];
                Col_bIsFremdwaehrung = DT.Columns[BelegBaseXML.ColName_bIsFremdwaehrung];
                Col_fpKurs = DT.Columns[BelegBaseXML.ColName_fpKurs];
                Col_dateKursVom = DT.Columns[BelegBaseXML.ColName_dateKursVom];
                Col_dateAUbestAm = DT.Columns[BelegBaseXML.ColName_dateAUbestAm];
                Col_PositionsnummernSchrittweite = DT.Columns[BelegBaseXML.ColName_PositionsnummernSchrittweite];
                Col_fpGesamtgewicht = DT.Columns[BelegBaseXML.ColName_fpGesamtgewicht];
                Col_fpGesamtgewichtWE = DT.Columns[BelegBaseXML.ColName_fpGesamtgewichtWE];
                Col_dateBestFaellig = DT.Columns[BelegBaseXML.ColName_dateBestFaellig];
                Col_eTypSchluessel = DT.Columns[BelegBaseXML.ColName_eTypSchluessel];
            }
            else {
                // Creation branch: the column types chosen here are the ones the constructor casts
                // to. Dates are strings, flags are int, BelegNummer is long and amounts, rates and
                // weights are decimal.
                DT = new DataTable(BelegBaseXML.TableName);

                Col_BelegID = DT.Columns.Add(BelegBaseXML.ColName_BelegID, typeof(int));
                Col_AnschriftID = DT.Columns.Add(BelegBaseXML.ColName_AnschriftID, typeof(int));
                Col_ZahlungsBedID = DT.Columns.Add(BelegBaseXML.ColName_ZahlungsBedID, typeof(int));
                Col_Waehrung = DT.Columns.Add(BelegBaseXML.ColName_Waehrung, typeof(string));
                Col_AngebotAblehnungsgrundID = DT.Columns.Add(BelegBaseXML.ColName_AngebotAblehnungsgrundID, typeof(int));
                Col_Chance = DT.Columns.Add(BelegBaseXML.ColName_Chance, typeof(int));
                Col_BelegNummer = DT.Columns.Add(BelegBaseXML.ColName_BelegNummer, typeof(long));
                Col_BelegNummer2 = DT.Columns.Add(BelegBaseXML.ColName_BelegNummer2, typeof(string));
                Col_BelegTyp = DT.Columns.Add(BelegBaseXML.ColName_BelegTyp, typeof(int));
                Col_fpStSchlSatz1 = DT.Columns.Add(BelegBaseXML.ColName_fpStSchlSatz1, typeof(decimal));
                Col_fpStSchlSatz2 = DT.Columns.Add(BelegBaseXML.ColName_fpStSchlSatz2, typeof(decimal));
                Col_fpStSchlSatz3 = DT.Columns.Add(BelegBaseXML.ColName_fpStSchlSatz3, typeof(decimal));
                Col_fpRabatt = DT.Columns.Add(BelegBaseXML.ColName_fpRabatt, typeof(decimal));
                Col_fpEnergieZuschlag = DT.Columns.Add(BelegBaseXML.ColName_fpEnergieZuschlag, typeof(decimal));
                Col_fpSteuerBetrag = DT.Columns.Add(BelegBaseXML.ColName_fpSteuerBetrag, typeof(decimal));
                Col_fpGesamtwert = DT.Columns.Add(BelegBaseXML.ColName_fpGesamtwert, typeof(decimal));
                Col_dateAusgang = DT.Columns.Add(BelegBaseXML.ColName_dateAusgang, typeof(string));
                Col_dateFaellig = DT.Columns.Add(BelegBaseXML.ColName_dateFaellig, typeof(string));
                Col_dateFaellig2 = DT.Columns.Add(BelegBaseXML.ColName_dateFaellig2, typeof(string));
                Col_dateLetzteAenderung = DT.Columns.Add(BelegBaseXML.ColName_dateLetzteAenderung, typeof(string));
                Col_dateErstellung = DT.Columns.Add(BelegBaseXML.ColName_dateErstellung, typeof(string));
                Col_Version = DT.Columns.Add(BelegBaseXML.ColName_Version, typeof(int));
                Col_eZahlungsart = DT.Columns.Add(BelegBaseXML.ColName_eZahlungsart, typeof(int));
                Col_eBruttoNetto = DT.Columns.Add(BelegBaseXML.ColName_eBruttoNetto, typeof(int));
                Col_aNotizen = DT.Columns.Add(BelegBaseXML.ColName_aNotizen, typeof(string));
                Col_aLieferantenBez = DT.Columns.Add(BelegBaseXML.ColName_aLieferantenBez, typeof(string));
                Col_aLieferantenBez2 = DT.Columns.Add(BelegBaseXML.ColName_aLieferantenBez2, typeof(string));
                Col_aLieferantenBez3 = DT.Columns.Add(BelegBaseXML.ColName_aLieferantenBez3, typeof(string));
                Col_aLieferantenAnsp = DT.Columns.Add(BelegBaseXML.ColName_aLieferantenAnsp, typeof(string));
                Col_Kundennummer = DT.Columns.Add(BelegBaseXML.ColName_Kundennummer, typeof(int));
                Col_aFakturahinweis = DT.Columns.Add(BelegBaseXML.ColName_aFakturahinweis, typeof(string));
                Col_aObjektBez = DT.Columns.Add(BelegBaseXML.ColName_aObjektBez, typeof(string));
                Col_Positionen = DT.Columns.Add(BelegBaseXML.ColName_Positionen, typeof(int));
                Col_bArchiv = DT.Columns.Add(BelegBaseXML.ColName_bArchiv, typeof(int));
                Col_bGebucht = DT.Columns.Add(BelegBaseXML.ColName_bGebucht, typeof(int));
                Col_bBestaetigt = DT.Columns.Add(BelegBaseXML.ColName_bBestaetigt, typeof(int));
                Col_bRechnungErhalten = DT.Columns.Add(BelegBaseXML.ColName_bRechnungErhalten, typeof(int));
                Col_bWareErhalten = DT.Columns.Add(BelegBaseXML.ColName_bWareErhalten, typeof(int));
                Col_bVorgangabgeschlossen = DT.Columns.Add(BelegBaseXML.ColName_bVorgangabgeschlossen, typeof(int));
                Col_bVerbucht = DT.Columns.Add(BelegBaseXML.ColName_bVerbucht, typeof(int));
                Col_bDatevAusgelagert = DT.Columns.Add(BelegBaseXML.ColName_bDatevAusgelagert, typeof(int));
                Col_bVertreterAbgerechnet = DT.Columns.Add(BelegBaseXML.ColName_bVertreterAbgerechnet, typeof(int));
                Col_bKomplettlieferung = DT.Columns.Add(BelegBaseXML.ColName_bKomplettlieferung, typeof(int));
                Col_bKonsignation = DT.Columns.Add(BelegBaseXML.ColName_bKonsignation, typeof(int));
                Col_bDirektLieferung = DT.Columns.Add(BelegBaseXML.ColName_bDirektLieferung, typeof(int));
                Col_bGeschuetzt = DT.Columns.Add(BelegBaseXML.ColName_bGeschuetzt, typeof(int));
                Col_bBezahlt = DT.Columns.Add(BelegBaseXML.ColName_bBezahlt, typeof(int));
                Col_fpProformarechnungsbetrag = DT.Columns.Add(BelegBaseXML.ColName_fpProformarechnungsbetrag, typeof(decimal));
                Col_fpBezahlt = DT.Columns.Add(BelegBaseXML.ColName_fpBezahlt, typeof(decimal));
                Col_dateLetzteZahlung = DT.Columns.Add(BelegBaseXML.ColName_dateLetzteZahlung, typeof(string));
                Col_eChargenVorgabe = DT.Columns.Add(BelegBaseXML.ColName_eChargenVorgabe, typeof(int));
                Col_ChargenAddon = DT.Columns.Add(BelegBaseXML.ColName_ChargenAddon, typeof(int));
                Col_eSerialVorgabe = DT.Columns.Add(BelegBaseXML.ColName_eSerialVorgabe, typeof(int));
                Col_SerialAddon = DT.Columns.Add(BelegBaseXML.ColName_SerialAddon, typeof(int));
                Col_bIsFremdwaehrung = DT.Columns.Add(BelegBaseXML.ColName_bIsFremdwaehrung, typeof(int));
                Col_fpKurs = DT.Columns.Add(BelegBaseXML.ColName_fpKurs, typeof(decimal));
                Col_dateKursVom = DT.Columns.Add(BelegBaseXML.ColName_dateKursVom, typeof(string));
                Col_dateAUbestAm = DT.Columns.Add(BelegBaseXML.ColName_dateAUbestAm, typeof(string));
                Col_PositionsnummernSchrittweite = DT.Columns.Add(BelegBaseXML.ColName_PositionsnummernSchrittweite, typeof(int));
                Col_fpGesamtgewicht = DT.Columns.Add(BelegBaseXML.ColName_fpGesamtgewicht, typeof(decimal));
                Col_fpGesamtgewichtWE = DT.Columns.Add(BelegBaseXML.ColName_fpGesamtgewichtWE, typeof(int));
                Col_dateBestFaellig = DT.Columns.Add(BelegBaseXML.ColName_dateBestFaellig, typeof(string));
                Col_eTypSchluessel = DT.Columns.Add(BelegBaseXML.ColName_eTypSchluessel, typeof(int));

                // The table is added to DS only after all columns exist. Later calls with the same
                // DataSet then take the reuse branch.
                DS.Tables.Add(DT);
            }

            // NewRow takes the table's current columns, but the row stays detached until Rows.Add
            // at the end. If any value below throws, nothing is appended and the table is left
            // unchanged.
            DataRow DR = DT.NewRow();

            DR[Col_BelegID] = Beleg.ID;
            // A document without an address is written as ID 0, not DBNull, so the constructor's
            // int cast still succeeds.
            DR[Col_AnschriftID] = (Beleg.Anschrift == null ? 0 : Beleg.Anschrift.ID);
            DR[Col_ZahlungsBedID] = Beleg.Zahlungsbedingung.ID;
            // Without its own currency the document is exported with the short code of the current
            // user's Mandant currency. The import therefore cannot tell "no currency" apart from
            // "Mandant currency".
            DR[Col_Waehrung] = (Beleg.Währung == null ? User.Current.Mandant.Währung.Kurzbez : Beleg.Währung.Kurzbez);
            // The column named for the offer rejection reason is filled from
            // Beleg.AngebotsStatusID, and the constructor reads it back into
            // AngebotAblehnungsgrundID.
            DR[Col_AngebotAblehnungsgrundID] = Beleg.AngebotsStatusID;
            DR[Col_Chance] = Beleg.Chance;
            DR[Col_BelegNummer] = Beleg.BelegNummer;
            DR[Col_BelegNummer2] = Beleg.BelegNummer2;
            DR[Col_BelegTyp] = (int)Beleg.BelegTyp;
            // The first tax rate falls back to the default sales tax key rate from the financial
            // parameters, while slots 2 and 3 fall back to zero. The length test runs before the
            // index, so a short array never indexes past its end. Example: with one key at 19, the
            // row gets 19, 0, 0; with an empty array it gets the default sales rate, 0, 0.
            DR[Col_fpStSchlSatz1] = (Beleg.Steuerschlüssel.Length > 0 && Beleg.Steuerschlüssel[0] != null ? Beleg.Steuerschlüssel[0].Steuersatz : FiBuParameter.GetFibuParameter().SteuerschlüsselVerkauf.Steuersatz);
            DR[Col_fpStSchlSatz2] = (Beleg.Steuerschlüssel.Length > 1 && Beleg.Steuerschlüssel[1] != null ? Beleg.Steuerschlüssel[1].Steuersatz : decimal.Zero);
            DR[Col_fpStSchlSatz3] = (Beleg.Steuerschlüssel.Length > 2 && Beleg.Steuerschlüssel[2] != null ? Beleg.Steuerschlüssel[2].Steuersatz : decimal.Zero);
            DR[Col_fpRabatt] = Beleg.BelegRabatt;
            DR[Col_fpEnergieZuschlag] = Beleg.EnergiekostenZuschlag;
            DR[Col_fpSteuerBetrag] = Beleg.SteuerBetrag;
            DR[Col_fpGesamtwert] = Beleg.Gesamtwert;
            // A null date is written as the DB text of DateTime.MinValue; otherwise only .Date is
            // written. A document dated at 14:30 is therefore exported as midnight of that day.
            // The same pattern is used for every date column below.
            DR[Col_dateAusgang] = (Beleg.BelegDatum == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(Beleg.BelegDatum.Date));
            DR[Col_dateFaellig] = (Beleg.FälligkeitsDatum == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(Beleg.FälligkeitsDatum.Date));
            DR[Col_dateFaellig2] = (Beleg.FälligkeitsDatum2 == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(Beleg.FälligkeitsDatum2.Date));
            DR[Col_dateLetzteAenderung] = (Beleg.Geändert == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(Beleg.Geändert.Date));
            DR[Col_dateErstellung] = (Beleg.Erstellt == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(Beleg.Erstellt.Date));
            DR[Col_Version] = Beleg.Version;
            DR[Col_eZahlungsart] = Beleg.Zahlungsart.ID;
            DR[Col_eBruttoNetto] = Beleg.BruttoNetto.ID;
            DR[Col_aNotizen] = Beleg.Notizen;
            DR[Col_aLieferantenBez] = Beleg.LieferantenBez;
            DR[Col_aLieferantenBez2] = Beleg.LieferantenBez2;
            DR[Col_aLieferantenBez3] = Beleg.LieferantenBez3;
            DR[Col_aLieferantenAnsp] = Beleg.LieferantenAnsp;
            // The supplier number goes into the column named Kundennummer, and the constructor
            // reads it into the field of that name.
            DR[Col_Kundennummer] = Beleg.Lieferantennummer;
            // The invoice note is written only on request; otherwise the cell is an empty string,
            // not DBNull, so the constructor's string cast still works.
            DR[Col_aFakturahinweis] = (Fakturahinweis == true ? Beleg.Fakturahinweis : "");
            DR[Col_aObjektBez] = Beleg.ObjektBezeichnung;
            // Stores how many article lines the document has when it is exported; the lines
            // themselves are not part of this row.
            DR[Col_Positionen] = Beleg.ArtikelPositionen.Count;
            // Flags are written as 1 or 0 to match the int columns. The constructor turns only 1
            // back into true.
            DR[Col_bArchiv] = (Beleg.Archiv == true ? 1 : 0);
            // The Abgeschlossen flag is written to the bGebucht column, so on import it arrives in
            // the field bGebucht.
            DR[Col_bGebucht] = (Beleg.Abgeschlossen == true ? 1 : 0);
            DR[Col_bBestaetigt] = (Beleg.Bestätigt == true ? 1 : 0);
            DR[Col_bRechnungErhalten] = (Beleg.RechnungErhalten == true ? 1 : 0);
            DR[Col_bWareErhalten] = (Beleg.WareErhalten == true ? 1 : 0);
            DR[Col_bVorgangabgeschlossen] = (Beleg.VorgangAbgeschlossen == true ? 1 : 0);
            DR[Col_bVerbucht] = (Beleg.Verbucht == true ? 1 : 0);
            DR[Col_bDatevAusgelagert] = (Beleg.DatevAusgelagert == true ? 1 : 0);
            DR[Col_bVertreterAbgerechnet] = (Beleg.VertreterAbgerechnet == true ? 1 : 0);
            DR[Col_bKomplettlieferung] = (Beleg.KomplettLieferung == true ? 1 : 0);
            DR[Col_bKonsignation] = (Beleg.Konsignation == true ? 1 : 0);
            DR[Col_bDirektLieferung] = (Beleg.DirektLieferung == true ? 1 : 0);
            DR[Col_bGeschuetzt] = (Beleg.Geschützt == true ? 1 : 0);
            DR[Col_bBezahlt] = (Beleg.Bezahlt == true ? 1 : 0);
            DR[Col_fpProformarechnungsbetrag] = Beleg.ProformarechnungBetrag;
            DR[Col_fpBezahlt] = Beleg.BereitsBezahlt;
            DR[Col_dateLetzteZahlung] = (Beleg.LetzteZahlung == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(Beleg.LetzteZahlung.Date));
            // A missing batch preset is written as 0 so the int column never holds DBNull. The
            // serial preset below follows the same rule.
            DR[Col_eChargenVorgabe] = (Beleg.ChargenVorgabe == null ? 0 : Beleg.ChargenVorgabe.ID);
            DR[Col_ChargenAddon] = Beleg.ChargenAddon;
            DR[Col_eSerialVorgabe] = (Beleg.SerialVorgabe == null ? 0 : Beleg.SerialVorgabe.ID);
            DR[Col_SerialAddon] = Beleg.SerialAddon;
            DR[Col_bIsFremdwaehrung] = (Beleg.IsFremdwährung == true ? 1 : 0);
            DR[Col_fpKurs] = Beleg.Kurs;
            DR[Col_dateKursVom] = (Beleg.KursDatum == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(Beleg.KursDatum.Date));
            DR[Col_dateAUbestAm] = (Beleg.AUbestätigtAm == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(Beleg.AUbestätigtAm.Date));
            DR[Col_PositionsnummernSchrittweite] = Beleg.PositionsnummernSchrittweite;
            // Weight value and unit ID are written as a pair. If either the weight object or its
            // unit is null, both become zero. A value without a known unit is therefore dropped
            // rather than exported with unit 0.
            DR[Col_fpGesamtgewicht] = (Beleg.Gesamtgewicht == null || Beleg.Gesamtgewicht.AktEinheit == null ? decimal.Zero : Beleg.Gesamtgewicht.Wert);
            DR[Col_fpGesamtgewichtWE] = (Beleg.Gesamtgewicht == null || Beleg.Gesamtgewicht.AktEinheit == null ? 0 : Beleg.Gesamtgewicht.AktEinheit.ID);
            DR[Col_dateBestFaellig] = (Beleg.FälligkeitsDatumBestätigt == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(Beleg.FälligkeitsDatumBestätigt.Date));
            // The enum is stored as its integer value. The constructor casts that integer straight
            // back to TypSchlüssel.
            DR[Col_eTypSchluessel] = (int)Beleg.TypSchlüssel;

            // Attaches the fully filled row. It becomes the last row of the table, so its index
            // equals the table's row count before this call.
            DT.Rows.Add(DR);
        }
    }
}
