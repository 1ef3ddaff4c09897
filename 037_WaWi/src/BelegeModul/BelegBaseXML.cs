/*
 * Copies the values of one purchase document object (BelegBase) into a flat DataTable row, and
 * reads such a row back into public fields. AddBelegBase finds or creates a table named after the
 * Einkaufbeleg schema table inside a DataSet and appends one row per call. The constructor takes a
 * table and a row index and fills every field from that row. Both sides share the ColName_
 * constants and a fixed storage convention: booleans as int 1 or 0, dates as strings, the currency
 * as its Kurzbez, and enum-wrapper values as their integer IDs. The constructor unboxes each cell
 * with a direct cast, so a column type changed in AddBelegBase must be changed in the constructor
 * as well.
 */
using WindowsControlLibrary.Base;
using System;
using System.Data;
using ArtikelModul;
using DatabaseLibrary;
using Fenvito.Dal;
using WindowsControlLibrary.Benutzerverwaltung;
using WährungsModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;

namespace BelegeModul
{
	/// <summary>
	/// Holds one document's values as plain public fields, one for each column that AddBelegBase
	/// writes. The initializers are only starting values: the constructor overwrites every field
	/// that has a matching column. A table read back through this class must have exactly the
	/// column names and CLR types that AddBelegBase creates.
	/// </summary>
	public class BelegBaseXML
	{
		/// <summary>
		/// Upper-cased name of the Einkaufbeleg schema table. AddBelegBase uses it to find an
		/// existing table in the DataSet or to name a new one. The constructor takes the table as a
		/// parameter and does not check this name.
		/// </summary>
		public static readonly string TableName								= ((DatabaseLibrary.Dal.Table)Schema.Tables.Einkaufbeleg).TableName.ToUpper();
		/// <summary>
		/// Column names are taken from the schema columns and upper-cased, so AddBelegBase and the
		/// constructor always use the same spelling for both writing and lookup.
		/// </summary>
		public static readonly string ColName_BelegID						= Schema.Tables.Einkaufbeleg.BelegID.ColumnName.ToUpper();
		public static readonly string ColName_AnschriftID					= Schema.Tables.Einkaufbeleg.AnschriftID.ColumnName.ToUpper();
		public static readonly string ColName_ZahlungsBedID					= Schema.Tables.Einkaufbeleg.ZahlungsBedID.ColumnName.ToUpper();
		/// <summary>
		/// This name does not come from a schema column. The table stores the currency as its
		/// Kurzbez string under this name, and the constructor turns it back into a Währung with
		/// LoadByKurzbez.
		/// </summary>
		public static readonly string ColName_Waehrung						= "_Waehrung".ToUpper();
		public static readonly string ColName_AngebotAblehnungsgrundID		= Schema.Tables.Einkaufbeleg.AngebotAblehnungsgrundID.ColumnName.ToUpper();
		public static readonly string ColName_Chance						= Schema.Tables.Einkaufbeleg.Chance.ColumnName.ToUpper();
		public static readonly string ColName_BelegNummer					= Schema.Tables.Einkaufbeleg.BelegNummer.ColumnName.ToUpper();
		public static readonly string ColName_BelegNummer2					= Schema.Tables.Einkaufbeleg.BelegNummer2.ColumnName.ToUpper();
		public static readonly string ColName_BelegTyp						= Schema.Tables.Einkaufbeleg.BelegTyp.ColumnName.ToUpper();
		/// <summary>
		/// These three tax-rate names are literal, not schema columns. AddBelegBase fills them from
		/// the first three entries of the document's Steuerschlüssel array.
		/// </summary>
		public static readonly string ColName_fpStSchlSatz1					= "_fpStSchlSatz1".ToUpper();
		public static readonly string ColName_fpStSchlSatz2					= "_fpStSchlSatz2".ToUpper();
		public static readonly string ColName_fpStSchlSatz3					= "_fpStSchlSatz3".ToUpper();
		public static readonly string ColName_fpRabatt						= Schema.Tables.Einkaufbeleg.fpRabatt.ColumnName.ToUpper();
		public static readonly string ColName_fpSteuerBetrag				= Schema.Tables.Einkaufbeleg.fpSteuerBetrag.ColumnName.ToUpper();
		public static readonly string ColName_fpGesamtwert					= Schema.Tables.Einkaufbeleg.fpGesamtwert.ColumnName.ToUpper();
		public static readonly string ColName_dateAusgang					= Schema.Tables.Einkaufbeleg.dateAusgang.ColumnName.ToUpper();
		public static readonly string ColName_dateFaellig					= Schema.Tables.Einkaufbeleg.dateFaellig.ColumnName.ToUpper();
		public static readonly string ColName_dateFaellig2					= Schema.Tables.Einkaufbeleg.dateFaellig2.ColumnName.ToUpper();
		public static readonly string ColName_dateLetzteAenderung			= Schema.Tables.Einkaufbeleg.dateLetzteAenderung.ColumnName.ToUpper();
		public static readonly string ColName_dateErstellung				= Schema.Tables.Einkaufbeleg.dateErstellung.ColumnName.ToUpper();
		public static readonly string ColName_Version						= Schema.Tables.Einkaufbeleg.Version.ColumnName.ToUpper();
		public static readonly string ColName_eZahlungsart					= Schema.Tables.Einkaufbeleg.eZahlungsart.ColumnName.ToUpper();
		public static readonly string ColName_eBruttoNetto					= Schema.Tables.Einkaufbeleg.eBruttoNetto.ColumnName.ToUpper();
		public static readonly string ColName_aNotizen						= Schema.Tables.Einkaufbeleg.aNotizen.ColumnName.ToUpper();
		public static readonly string ColName_aLieferantenBez				= Schema.Tables.Einkaufbeleg.aLieferantenBez.ColumnName.ToUpper();
		public static readonly string ColName_aLieferantenBez2				= Schema.Tables.Einkaufbeleg.aLieferantenBez2.ColumnName.ToUpper();
		public static readonly string ColName_aLieferantenBez3				= Schema.Tables.Einkaufbeleg.aLieferantenBez3.ColumnName.ToUpper();
		public static readonly string ColName_aLieferantenAnsp				= Schema.Tables.Einkaufbeleg.aLieferantenAnsp.ColumnName.ToUpper();
		public static readonly string ColName_Kundennummer					= Schema.Tables.Einkaufbeleg.Kundennummer.ColumnName.ToUpper();
		public static readonly string ColName_aFakturahinweis				= Schema.Tables.Einkaufbeleg.aFakturahinweis.ColumnName.ToUpper();
		public static readonly string ColName_aObjektBez					= Schema.Tables.Einkaufbeleg.aObjektBez.ColumnName.ToUpper();
		public static readonly string ColName_Positionen					= Schema.Tables.Einkaufbeleg.Positionen.ColumnName.ToUpper();
		public static readonly string ColName_bArchiv						= Schema.Tables.Einkaufbeleg.bArchiv.ColumnName.ToUpper();
		public static readonly string ColName_bGebucht						= Schema.Tables.Einkaufbeleg.bGebucht.ColumnName.ToUpper();
		public static readonly string ColName_bBestaetigt					= Schema.Tables.Einkaufbeleg.bBestaetigt.ColumnName.ToUpper();
		public static readonly string ColName_bRechnungErhalten				= Schema.Tables.Einkaufbeleg.bRechnungErhalten.ColumnName.ToUpper();
		public static readonly string ColName_bWareErhalten					= Schema.Tables.Einkaufbeleg.bWareErhalten.ColumnName.ToUpper();
		public static readonly string ColName_bVorgangabgeschlossen			= Schema.Tables.Einkaufbeleg.bVorgangabgeschlossen.ColumnName.ToUpper();
		public static readonly string ColName_bVerbucht						= Schema.Tables.Einkaufbeleg.bVerbucht.ColumnName.ToUpper();
		public static readonly string ColName_bDatevAusgelagert				= Schema.Tables.Einkaufbeleg.bDatevAusgelagert.ColumnName.ToUpper();
		public static readonly string ColName_bVertreterAbgerechnet			= Schema.Tables.Einkaufbeleg.bVertreterAbgerechnet.ColumnName.ToUpper();
		public static readonly string ColName_bKomplettlieferung			= Schema.Tables.Einkaufbeleg.bKomplettlieferung.ColumnName.ToUpper();
		public static readonly string ColName_bDirektLieferung				= Schema.Tables.Einkaufbeleg.bDirektLieferung.ColumnName.ToUpper();
		public static readonly string ColName_bGeschuetzt					= Schema.Tables.Einkaufbeleg.bGeschuetzt.ColumnName.ToUpper();
		public static readonly string ColName_bBezahlt						= Schema.Tables.Einkaufbeleg.bBezahlt.ColumnName.ToUpper();
		public static readonly string ColName_fpProformarechnungsbetrag		= Schema.Tables.Einkaufbeleg.fpProformarechnungsbetrag.ColumnName.ToUpper();
		public static readonly string ColName_fpBezahlt						= Schema.Tables.Einkaufbeleg.fpBezahlt.ColumnName.ToUpper();
		public static readonly string ColName_dateLetzteZahlung				= Schema.Tables.Einkaufbeleg.dateLetzteZahlung.ColumnName.ToUpper();
		public static readonly string ColName_eChargenVorgabe				= Schema.Tables.Einkaufbeleg.eChargenVorgabe.ColumnName.ToUpper();
		public static readonly string ColName_ChargenAddon					= Schema.Tables.Einkaufbeleg.ChargenAddon.ColumnName.ToUpper();
		public static readonly string ColName_eSerialVorgabe				= Schema.Tables.Einkaufbeleg.eSerialVorgabe.ColumnName.ToUpper();
		public static readonly string ColName_SerialAddon					= Schema.Tables.Einkaufbeleg.SerialAddon.ColumnName.ToUpper();
		public static readonly string ColName_bIsFremdwaehrung				= Schema.Tables.Einkaufbeleg.bIsFremdwaehrung.ColumnName.ToUpper();
		public static readonly string ColName_fpKurs						= Schema.Tables.Einkaufbeleg.fpKurs.ColumnName.ToUpper();
		public static readonly string ColName_dateKursVom					= Schema.Tables.Einkaufbeleg.dateKursVom.ColumnName.ToUpper();
		public static readonly string ColName_dateAUbestAm					= Schema.Tables.Einkaufbeleg.dateAUbestAm.ColumnName.ToUpper();
		public static readonly string ColName_PositionsnummernSchrittweite	= Schema.Tables.Einkaufbeleg.PositionsnummernSchrittweite.ColumnName.ToUpper();
		public static readonly string ColName_fpGesamtgewicht				= Schema.Tables.Einkaufbeleg.fpGesamtgewicht.ColumnName.ToUpper();
		public static readonly string ColName_fpGesamtgewichtWE				= Schema.Tables.Einkaufbeleg.fpGesamtgewichtWE.ColumnName.ToUpper();
		public static readonly string ColName_dateBestFaellig				= Schema.Tables.Einkaufbeleg.dateBestFaellig.ColumnName.ToUpper();
		public static readonly string ColName_eTypSchluessel				= Schema.Tables.Einkaufbeleg.eTypSchluessel.ColumnName.ToUpper();
		
		public int											BelegID					= 0;
		public int											AnschriftID				= 0;
		public int											ZahlungsBedID			= 0;
		/// <summary>
		/// This initializer runs on every construction, before the constructor body replaces the
		/// value from the row. Creating an instance therefore needs User.Current.Mandant to be
		/// available, even though the value read here is discarded.
		/// </summary>
		public Währung										Waehrung				= User.Current.Mandant.Währung;
		public int											AngebotAblehnungsgrundID= 0;
		public int											Chance					= 0;
		public long											BelegNummer				= 0L;
		public string										BelegNummer2			= "";		
		public BelegTyp										BelegTyp				= BelegTyp.None;
		/// <summary>
		/// The default of 19 matches the rate AddBelegBase writes when the first tax key is missing
		/// or null. The second and third rates fall back to 0 in the same way.
		/// </summary>
		public decimal										fpStSchlSatz1			= (decimal)19;
		public decimal										fpStSchlSatz2			= (decimal)0;
		public decimal										fpStSchlSatz3			= (decimal)0;
		public decimal										fpRabatt				= (decimal)0;
		public decimal										fpSteuerBetrag			= (decimal)0;
		public decimal										fpGesamtwert			= (decimal)0;
		/// <summary>
		/// DateTime.MinValue stands for "no date" here. AddBelegBase writes MinValue through
		/// DbTools.DateTimeToDBValue whenever the matching document date is null.
		/// </summary>
		public DateTime										dateAusgang				= DateTime.MinValue;
		public DateTime										dateFaellig				= DateTime.MinValue;
		public DateTime										dateFaellig2			= DateTime.MinValue;
		public DateTime										dateLetzteAenderung		= DateTime.MinValue;
		public DateTime										dateErstellung			= DateTime.MinValue;
		public int											Version					= (int)0;
		/// <summary>
		/// This field has no initializer and is set only by the constructor, through
		/// ZahlungsArt.GetByID with the stored integer ID.
		/// </summary>
		public ZahlungsArt									eZahlungsart;
		public BruttoNetto									eBruttoNetto;
		public string										aNotizen				= "";
		public string										aLieferantenBez			= "";
		public string										aLieferantenBez2		= "";
		public string										aLieferantenBez3		= "";
		public string										aLieferantenAnsp		= "";
		public int											Kundennummer			= 0;
		public string										aFakturahinweis			= "";
		public string										aObjektBez				= "";
		public int											Positionen				= 0;
		public bool											bArchiv					= false;
		public bool											bGebucht				= false;
		public bool											bBestaetigt				= false;
		public bool											bRechnungErhalten		= false;
		public bool											bWareErhalten			= false;
		public bool											bVorgangabgeschlossen	= false;
		public bool											bVerbucht				= false;
		public bool											bDatevAusgelagert		= false;
		public bool											bVertreterAbgerechnet	= false;
		public bool											bKomplettlieferung		= false;
		public bool											bDirektLieferung		= false;
		public bool											bGeschuetzt				= false;
		public bool											bBezahlt				= false;
		public decimal										fpProformarechnungsbetrag	= (decimal)0;
		public decimal										fpBezahlt				= (decimal)0;
		public DateTime										dateLetzteZahlung		= DateTime.MinValue;
		public ChargenVorgabe								eChargenVorgabe;
		public int											ChargenAddon			= 0;
		public SerialVorgabe								eSerialVorgabe;
		public int											SerialAddon				= 0;
		public int											StandardlieferanschriftID = 0;
		public bool											bIsFremdwaehrung		= false;
		/// <summary>
		/// The exchange rate defaults to 1. The constructor overwrites it with the stored fpKurs.
		/// </summary>
		public decimal										fpKurs					= (decimal)1;
		public DateTime										dateKursVom				= DateTime.MinValue;
		public DateTime										dateAUbestAm			= DateTime.MinValue;
		public int											PositionsnummernSchrittweite = 0;
		public decimal										fpGesamtgewicht			= (decimal)0;
		/// <summary>
		/// Despite the fp prefix, this field is an int. It holds the ID of the weight unit
		/// (Gesamtgewicht.AktEinheit.ID), or 0 when no weight or unit was set.
		/// </summary>
		public int											fpGesamtgewichtWE		= (int)0;
		public DateTime										dateBestFaellig			= DateTime.MinValue;
		/// <summary>
		/// The default is the enum value -1. The constructor replaces it with the stored integer.
		/// </summary>
		public TypSchlüssel									eTypSchluessel			= (TypSchlüssel)(-1);

		/// <summary>
		/// Reads row index of dt into the fields, one cell at a time, looking up each column by
		/// name. Every cell is unboxed with a direct cast, so the cast throws if the cell is DBNull
		/// or holds a different CLR type. For example, an int cast fails on a boxed long, and any
		/// cast fails on a string column. An index outside dt.Rows also throws, and so does a
		/// missing column, because the name lookup then yields no column.
		/// </summary>
		public BelegBaseXML(DataTable dt, int index)
		{
			BelegID					= (int)dt.Rows[index][dt.Columns[ColName_BelegID]];
			AnschriftID				= (int)dt.Rows[index][dt.Columns[ColName_AnschriftID]];
			ZahlungsBedID			= (int)dt.Rows[index][dt.Columns[ColName_ZahlungsBedID]];
			// The Kurzbez string written by AddBelegBase is resolved to a Währung object again
			// here.
			Waehrung				= Währung.LoadByKurzbez((string)dt.Rows[index][dt.Columns[ColName_Waehrung]], true);
			AngebotAblehnungsgrundID= (int)dt.Rows[index][dt.Columns[ColName_AngebotAblehnungsgrundID]];
			Chance					= (int)dt.Rows[index][dt.Columns[ColName_Chance]];
			// The cast to long works only because AddBelegBase creates this column as
			// typeof(long). An int column here would make the unboxing fail.
			BelegNummer				= (long)dt.Rows[index][dt.Columns[ColName_BelegNummer]];
			BelegNummer2			= (string)dt.Rows[index][dt.Columns[ColName_BelegNummer2]];
			// The stored value is unboxed as int first and then converted to the enum. Casting the
			// boxed object straight to BelegTyp would work only if the cell held that exact enum
			// type.
			this.BelegTyp			= (BelegTyp)(int)dt.Rows[index][dt.Columns[ColName_BelegTyp]];
			fpStSchlSatz1			= (decimal)dt.Rows[index][dt.Columns[ColName_fpStSchlSatz1]];
			fpStSchlSatz2			= (decimal)dt.Rows[index][dt.Columns[ColName_fpStSchlSatz2]];
			fpStSchlSatz3			= (decimal)dt.Rows[index][dt.Columns[ColName_fpStSchlSatz3]];
			fpRabatt				= (decimal)dt.Rows[index][dt.Columns[ColName_fpRabatt]];
			fpSteuerBetrag			= (decimal)dt.Rows[index][dt.Columns[ColName_fpSteuerBetrag]];
			fpGesamtwert			= (decimal)dt.Rows[index][dt.Columns[ColName_fpGesamtwert]];

			// Date cells hold strings, and Convert.ToDateTime parses them with the current
			// culture. The text written by DbTools.DateTimeToDBValue must therefore be readable
			// under the culture in effect when the row is read. Only the date part was written, so
			// a document changed at 14:30 reads back with a time of midnight.
			dateAusgang				= Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateAusgang]]);
			dateFaellig				= Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateFaellig]]);
			dateFaellig2			= Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateFaellig2]]);
			dateLetzteAenderung		= Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateLetzteAenderung]]);
			dateErstellung			= Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateErstellung]]);
			Version					= (int)dt.Rows[index][dt.Columns[ColName_Version]];
			// Payment type and gross/net mode were stored as the IDs of their wrapper objects, and
			// GetByID maps those IDs back to the objects.
			eZahlungsart			= ZahlungsArt.GetByID((int)dt.Rows[index][dt.Columns[ColName_eZahlungsart]]);
			eBruttoNetto			= BruttoNetto.GetByID((int)dt.Rows[index][dt.Columns[ColName_eBruttoNetto]]);
			aNotizen				= (string)dt.Rows[index][dt.Columns[ColName_aNotizen]];
			aLieferantenBez			= (string)dt.Rows[index][dt.Columns[ColName_aLieferantenBez]];
			aLieferantenBez2		= (string)dt.Rows[index][dt.Columns[ColName_aLieferantenBez2]];
			aLieferantenBez3		= (string)dt.Rows[index][dt.Columns[ColName_aLieferantenBez3]];
			aLieferantenAnsp		= (string)dt.Rows[index][dt.Columns[ColName_aLieferantenAnsp]];
			// This column is filled from the document's Lieferantennummer in AddBelegBase, despite
			// its name.
			Kundennummer			= (int)dt.Rows[index][dt.Columns[ColName_Kundennummer]];
			aFakturahinweis			= (string)dt.Rows[index][dt.Columns[ColName_aFakturahinweis]];
			aObjektBez				= (string)dt.Rows[index][dt.Columns[ColName_aObjektBez]];
			Positionen				= (int)dt.Rows[index][dt.Columns[ColName_Positionen]];
			// A flag is true only when the stored int equals exactly 1, so 0 and any other value
			// read as false. AddBelegBase writes only 1 or 0.
			bArchiv					= 1 == (int)dt.Rows[index][dt.Columns[ColName_bArchiv]];
			// This column is written from the document's Abgeschlossen property, not from a
			// property with the same name.
			bGebucht				= 1 == (int)dt.Rows[index][dt.Columns[ColName_bGebucht]];
			bBestaetigt				= 1 == (int)dt.Rows[index][dt.Columns[ColName_bBestaetigt]];
			bRechnungErhalten		= 1 == (int)dt.Rows[index][dt.Columns[ColName_bRechnungErhalten]];
			bWareErhalten			= 1 == (int)dt.Rows[index][dt.Columns[ColName_bWareErhalten]];
			bVorgangabgeschlossen	= 1 == (int)dt.Rows[index][dt.Columns[ColName_bVorgangabgeschlossen]];
			bVerbucht				= 1 == (int)dt.Rows[index][dt.Columns[ColName_bVerbucht]];
			bDatevAusgelagert		= 1 == (int)dt.Rows[index][dt.Columns[ColName_bDatevAusgelagert]];
			bVertreterAbgerechnet	= 1 == (int)dt.Rows[index][dt.Columns[ColName_bVertreterAbgerechnet]];
			bKomplettlieferung		= 1 == (int)dt.Rows[index][dt.Columns[ColName_bKomplettlieferung]];
			bDirektLieferung		= 1 == (int)dt.Rows[index][dt.Columns[ColName_bDirektLieferung]];
			bGeschuetzt				= 1 == (int)dt.Rows[index][dt.Columns[ColName_bGeschuetzt]];
			bBezahlt				= 1 == (int)dt.Rows[index][dt.Columns[ColName_bBezahlt]];
			// The cell must hold a decimal. AddBelegBase casts the pro-forma amount to decimal
			// before storing it.
			fpProformarechnungsbetrag=(decimal)dt.Rows[index][dt.Columns[ColName_fpProformarechnungsbetrag]];
			fpBezahlt				= (decimal)dt.Rows[index][dt.Columns[ColName_fpBezahlt]];
			dateLetzteZahlung		= Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateLetzteZahlung]]);
			// The stored ID is 0 when the document had no batch setting, and GetByID then receives
			// 0. The serial setting on the following lines is handled in the same way.
			eChargenVorgabe			= ChargenVorgabe.GetByID((int)dt.Rows[index][dt.Columns[ColName_eChargenVorgabe]]);
			ChargenAddon			= (int)dt.Rows[index][dt.Columns[ColName_ChargenAddon]];
			eSerialVorgabe			= SerialVorgabe.GetByID((int)dt.Rows[index][dt.Columns[ColName_eSerialVorgabe]]);
			SerialAddon				= (int)dt.Rows[index][dt.Columns[ColName_SerialAddon]];
			bIsFremdwaehrung		= 1 == (int)dt.Rows[index][dt.Columns[ColName_bIsFremdwaehrung]];
			fpKurs					= (decimal)dt.Rows[index][dt.Columns[ColName_fpKurs]];
			// The exchange-rate date and the confirmation date follow the same string-to-date rule
			// as the other dates, so they also lose their time of day.
			dateKursVom				= Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateKursVom]]);
			dateAUbestAm			= Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateAUbestAm]]);
			PositionsnummernSchrittweite	= (int)dt.Rows[index][dt.Columns[ColName_PositionsnummernSchrittweite]];
			fpGesamtgewicht			= (decimal)dt.Rows[index][dt.Columns[ColName_fpGesamtgewicht]];
			// The weight value and its unit ID are read separately. Both are 0 when the document
			// had no weight or no unit.
			fpGesamtgewichtWE		= (int)dt.Rows[index][dt.Columns[ColName_fpGesamtgewichtWE]];
			dateBestFaellig			= Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateBestFaellig]]);
			// The type key goes back through int to the enum, like BelegTyp.
			eTypSchluessel			= (TypSchlüssel)(int)dt.Rows[index][dt.Columns[ColName_eTypSchluessel]];
		}

		/// <summary>
		/// Appends one row describing beleg to the table named TableName in ds, creating the table
		/// first if ds does not have it yet. Repeated calls on the same DataSet add rows to the
		/// same table: three calls give three rows, which the constructor reads back with index 0,
		/// 1 and 2. When fakturahinweis is false, the Fakturahinweis column gets an empty string
		/// instead of the document's text. Zahlungsbedingung, Steuerschlüssel and ArtikelPositionen
		/// are read directly, so they must be non-null.
		/// </summary>
		public static void AddBelegBase(DataSet ds, BelegBase beleg, bool fakturahinweis)
		{
			// Each column object is resolved once, by lookup in the existing table or by creation
			// in a new one. The row assignments below can then use column objects the same way in
			// both cases.
			DataTable					dt;
			DataColumn					dc_BelegID;
			DataColumn					dc_AnschriftID;
			DataColumn					dc_ZahlungsBedID;
			DataColumn					dc_Waehrung;
			DataColumn					dc_AngebotAblehnungsgrundID;
			DataColumn					dc_Chance;
			DataColumn					dc_BelegNummer;
			DataColumn					dc_BelegNummer2;
			DataColumn					dc_BelegTyp;
			DataColumn					dc_fpStSchlSatz1;
			DataColumn					dc_fpStSchlSatz2;
			DataColumn					dc_fpStSchlSatz3;
			DataColumn					dc_fpRabatt;
			DataColumn					dc_fpSteuerBetrag;
			DataColumn					dc_fpGesamtwert;
			DataColumn					dc_dateAusgang;
			DataColumn					dc_dateFaellig;
			DataColumn					dc_dateFaellig2;
			DataColumn					dc_dateLetzteAenderung;
			DataColumn					dc_dateErstellung;
			DataColumn					dc_Version;
			DataColumn					dc_eZahlungsart;
			DataColumn					dc_eBruttoNetto;
			DataColumn					dc_aNotizen;
			DataColumn					dc_aLieferantenBez;
			DataColumn					dc_aLieferantenBez2;
			DataColumn					dc_aLieferantenBez3;
			DataColumn					dc_aLieferantenAnsp;
			DataColumn					dc_Kundennummer;
			DataColumn					dc_aFakturahinweis;
			DataColumn					dc_aObjektBez;
			DataColumn					dc_Positionen;
			DataColumn					dc_bArchiv;
			DataColumn					dc_bGebucht;
			DataColumn					dc_bBestaetigt;
			DataColumn					dc_bRechnungErhalten;
			DataColumn					dc_bWareErhalten;
			DataColumn					dc_bVorgangabgeschlossen;
			DataColumn					dc_bVerbucht;
			DataColumn					dc_bDatevAusgelagert;
			DataColumn					dc_bVertreterAbgerechnet;
			DataColumn					dc_bKomplettlieferung;
			DataColumn					dc_bDirektLieferung;
			DataColumn					dc_bGeschuetzt;
			DataColumn					dc_bBezahlt;
			DataColumn					dc_fpProformarechnungsbetrag;
			DataColumn					dc_fpBezahlt;
			DataColumn					dc_dateLetzteZahlung;
			DataColumn					dc_eChargenVorgabe;
			DataColumn					dc_ChargenAddon;
			DataColumn					dc_eSerialVorgabe;
			DataColumn					dc_SerialAddon;
			DataColumn					dc_bIsFremdwaehrung;
			DataColumn					dc_fpKurs;
			DataColumn					dc_dateKursVom;
			DataColumn					dc_dateAUbestAm;
			DataColumn					dc_PositionsnummernSchrittweite;
			DataColumn					dc_fpGesamtgewicht;
			DataColumn					dc_fpGesamtgewichtWE;
			DataColumn					dc_dateBestFaellig;
			DataColumn					dc_eTypSchluessel;

			// Wenn es diese Tabelle noch nicht gibt, jetzt erstellen
			if (ds.Tables.Contains(TableName))
			{
				// An existing table is used as it is, and each column is fetched by name. If that
				// table lacks one of these columns, the lookup yields no column, and writing the
				// row below then throws.
				dt=ds.Tables[TableName];

				dc_BelegID					= dt.Columns[ColName_BelegID];
				dc_AnschriftID				= dt.Columns[ColName_AnschriftID];
				dc_ZahlungsBedID			= dt.Columns[ColName_ZahlungsBedID];
				dc_Waehrung					= dt.Columns[ColName_Waehrung];
				dc_AngebotAblehnungsgrundID	= dt.Columns[ColName_AngebotAblehnungsgrundID];
				dc_Chance					= dt.Columns[ColName_Chance];
				dc_BelegNummer				= dt.Columns[ColName_BelegNummer];
				dc_BelegNummer2				= dt.Columns[ColName_BelegNummer2];
				dc_BelegTyp					= dt.Columns[ColName_BelegTyp];
				dc_fpStSchlSatz1			= dt.Columns[ColName_fpStSchlSatz1];
				dc_fpStSchlSatz2			= dt.Columns[ColName_fpStSchlSatz2];
				dc_fpStSchlSatz3			= dt.Columns[ColName_fpStSchlSatz3];
				dc_fpRabatt					= dt.Columns[ColName_fpRabatt];
				dc_fpSteuerBetrag			= dt.Columns[ColName_fpSteuerBetrag];
				dc_fpGesamtwert				= dt.Columns[ColName_fpGesamtwert];
				dc_dateAusgang				= dt.Columns[ColName_dateAusgang];
				dc_dateFaellig				= dt.Columns[ColName_dateFaellig];
				dc_dateFaellig2				= dt.Columns[ColName_dateFaellig2];
				dc_dateLetzteAenderung		= dt.Columns[ColName_dateLetzteAenderung];
				dc_dateErstellung			= dt.Columns[ColName_dateErstellung];
				dc_Version					= dt.Columns[ColName_Version];
				dc_eZahlungsart				= dt.Columns[ColName_eZahlungsart];
				dc_eBruttoNetto				= dt.Columns[ColName_eBruttoNetto];
				dc_aNotizen					= dt.Columns[ColName_aNotizen];
				dc_aLieferantenBez			= dt.Columns[ColName_aLieferantenBez];
				dc_aLieferantenBez2			= dt.Columns[ColName_aLieferantenBez2];
				dc_aLieferantenBez3			= dt.Columns[ColName_aLieferantenBez3];
				dc_aLieferantenAnsp			= dt.Columns[ColName_aLieferantenAnsp];
				dc_Kundennummer				= dt.Columns[ColName_Kundennummer];
				dc_aFakturahinweis			= dt.Columns[ColName_aFakturahinweis];
				dc_aObjektBez				= dt.Columns[ColName_aObjektBez];
				dc_Positionen				= dt.Columns[ColName_Positionen];
				dc_bArchiv					= dt.Columns[ColName_bArchiv];
				dc_bGebucht					= dt.Columns[ColName_bGebucht];
				dc_bBestaetigt				= dt.Columns[ColName_bBestaetigt];
				dc_bRechnungErhalten		= dt.Columns[ColName_bRechnungErhalten];
				dc_bWareErhalten			= dt.Columns[ColName_bWareErhalten];
				dc_bVorgangabgeschlossen	= dt.Columns[ColName_bVorgangabgeschlossen];
				dc_bVerbucht				= dt.Columns[ColName_bVerbucht];
				dc_bDatevAusgelagert		= dt.Columns[ColName_bDatevAusgelagert];
				dc_bVertreterAbgerechnet	= dt.Columns[ColName_bVertreterAbgerechnet];
				dc_bKomplettlieferung		= dt.Columns[ColName_bKomplettlieferung];
				dc_bDirektLieferung			= dt.Columns[ColName_bDirektLieferung];
				dc_bGeschuetzt				= dt.Columns[ColName_bGeschuetzt];
				dc_bBezahlt					= dt.Columns[ColName_bBezahlt];
				dc_fpProformarechnungsbetrag= dt.Columns[ColName_fpProformarechnungsbetrag];
				dc_fpBezahlt				= dt.Columns[ColName_fpBezahlt];
				dc_dateLetzteZahlung		= dt.Columns[ColName_dateLetzteZahlung];
				dc_eChargenVorgabe			= dt.Columns[ColName_eChargenVorgabe];
				dc_ChargenAddon				= dt.Columns[ColName_ChargenAddon];
				dc_eSerialVorgabe			= dt.Columns[ColName_eSerialVorgabe];
				dc_SerialAddon				= dt.Columns[ColName_SerialAddon];
				dc_bIsFremdwaehrung			= dt.Columns[ColName_bIsFremdwaehrung];
				dc_fpKurs					= dt.Columns[ColName_fpKurs];
				dc_dateKursVom				= dt.Columns[ColName_dateKursVom];
				dc_dateAUbestAm				= dt.Columns[ColName_dateAUbestAm];
				dc_PositionsnummernSchrittweite	= dt.Columns[ColName_PositionsnummernSchrittweite];
				dc_fpGesamtgewicht			= dt.Columns[ColName_fpGesamtgewicht];
				dc_fpGesamtgewichtWE		= dt.Columns[ColName_fpGesamtgewichtWE];
				dc_dateBestFaellig			= dt.Columns[ColName_dateBestFaellig];
				dc_eTypSchluessel			= dt.Columns[ColName_eTypSchluessel];
			}
			else
			{
				// The CLR types chosen here must match the casts in the constructor: int, long,
				// decimal and string. Dates are stored as string and flags as int.
				dt						= new DataTable(TableName);
				dc_BelegID				= dt.Columns.Add(ColName_BelegID,						typeof(int)		);
				dc_AnschriftID			= dt.Columns.Add(ColName_AnschriftID,					typeof(int)		);
				dc_ZahlungsBedID		= dt.Columns.Add(ColName_ZahlungsBedID,					typeof(int)		);
				// The currency column is a string because only the Kurzbez is stored, not the
				// Währung object.
				dc_Waehrung				= dt.Columns.Add(ColName_Waehrung,						typeof(string)	);
				dc_AngebotAblehnungsgrundID=dt.Columns.Add(ColName_AngebotAblehnungsgrundID,	typeof(int)		);
				dc_Chance				= dt.Columns.Add(ColName_Chance,						typeof(int)		);
				// The document number is the only long column. It must stay long, or reading with
				// the constructor's (long) cast breaks.
				dc_BelegNummer			= dt.Columns.Add(ColName_BelegNummer,					typeof(long)	);
				dc_BelegNummer2			= dt.Columns.Add(ColName_BelegNummer2,					typeof(string)	);
				dc_BelegTyp				= dt.Columns.Add(ColName_BelegTyp,						typeof(int)		);
				dc_fpStSchlSatz1		= dt.Columns.Add(ColName_fpStSchlSatz1,					typeof(decimal)	);
				dc_fpStSchlSatz2		= dt.Columns.Add(ColName_fpStSchlSatz2,					typeof(decimal)	);
				dc_fpStSchlSatz3		= dt.Columns.Add(ColName_fpStSchlSatz3,					typeof(decimal)	);

				dc_fpRabatt				= dt.Columns.Add(ColName_fpRabatt,						typeof(decimal)	);
				dc_fpSteuerBetrag		= dt.Columns.Add(ColName_fpSteuerBetrag,				typeof(decimal)	);
				dc_fpGesamtwert			= dt.Columns.Add(ColName_fpGesamtwert,					typeof(decimal)	);
				// Dates are kept as text produced by DbTools.DateTimeToDBValue, not as DateTime,
				// which is why the constructor parses them with Convert.ToDateTime.
				dc_dateAusgang			= dt.Columns.Add(ColName_dateAusgang,					typeof(string)	);
				dc_dateFaellig			= dt.Columns.Add(ColName_dateFaellig,					typeof(string)	);
				dc_dateFaellig2			= dt.Columns.Add(ColName_dateFaellig2,					typeof(string)	);
				dc_dateLetzteAenderung	= dt.Columns.Add(ColName_dateLetzteAenderung,			typeof(string)	);
				dc_dateErstellung		= dt.Columns.Add(ColName_dateErstellung,				typeof(string)	);
				dc_Version				= dt.Columns.Add(ColName_Version,						typeof(int)		);
				dc_eZahlungsart			= dt.Columns.Add(ColName_eZahlungsart,					typeof(int)		);
				dc_eBruttoNetto			= dt.Columns.Add(ColName_eBruttoNetto,					typeof(int)		);
				dc_aNotizen				= dt.Columns.Add(ColName_aNotizen,						typeof(string)	);
				dc_aLieferantenBez		= dt.Columns.Add(ColName_aLieferantenBez,				typeof(string)	);
				dc_aLieferantenBez2		= dt.Columns.Add(ColName_aLieferantenBez2,				typeof(string)	);
				dc_aLieferantenBez3		= dt.Columns.Add(ColName_aLieferantenBez3,				typeof(string)	);
				dc_aLieferantenAnsp		= dt.Columns.Add(ColName_aLieferantenAnsp,				typeof(string)	);
				dc_Kundennummer			= dt.Columns.Add(ColName_Kundennummer,					typeof(int)		);
				dc_aFakturahinweis		= dt.Columns.Add(ColName_aFakturahinweis,				typeof(string)	);
				dc_aObjektBez			= dt.Columns.Add(ColName_aObjektBez,					typeof(string)	);
				dc_Positionen			= dt.Columns.Add(ColName_Positionen,					typeof(int)		);
				// Flags are int columns rather than bool. The row assignments write 1 or 0, and
				// the constructor compares with 1.
				dc_bArchiv				= dt.Columns.Add(ColName_bArchiv,						typeof(int)		);
				dc_bGebucht				= dt.Columns.Add(ColName_bGebucht,						typeof(int)		);
				dc_bBestaetigt			= dt.Columns.Add(ColName_bBestaetigt,					typeof(int)		);
				dc_bRechnungErhalten	= dt.Columns.Add(ColName_bRechnungErhalten,				typeof(int)		);
				dc_bWareErhalten		= dt.Columns.Add(ColName_bWareErhalten,					typeof(int)		);
				dc_bVorgangabgeschlossen= dt.Columns.Add(ColName_bVorgangabgeschlossen,			typeof(int)		);
				dc_bVerbucht			= dt.Columns.Add(ColName_bVerbucht,						typeof(int)		);
				dc_bDatevAusgelagert	= dt.Columns.Add(ColName_bDatevAusgelagert,				typeof(int)		);
				dc_bVertreterAbgerechnet= dt.Columns.Add(ColName_bVertreterAbgerechnet,			typeof(int)		);
				dc_bKomplettlieferung	= dt.Columns.Add(ColName_bKomplettlieferung,			typeof(int)		);
				dc_bDirektLieferung		= dt.Columns.Add(ColName_bDirektLieferung,				typeof(int)		);
				dc_bGeschuetzt			= dt.Columns.Add(ColName_bGeschuetzt,					typeof(int)		);
				dc_bBezahlt				= dt.Columns.Add(ColName_bBezahlt,						typeof(int)		);
				dc_fpProformarechnungsbetrag=dt.Columns.Add(ColName_fpProformarechnungsbetrag,	typeof(decimal)	);
				dc_fpBezahlt			= dt.Columns.Add(ColName_fpBezahlt,						typeof(decimal)	);
				dc_dateLetzteZahlung	= dt.Columns.Add(ColName_dateLetzteZahlung,				typeof(string)	);
				dc_eChargenVorgabe		= dt.Columns.Add(ColName_eChargenVorgabe,				typeof(int)		);
				dc_ChargenAddon			= dt.Columns.Add(ColName_ChargenAddon,					typeof(int)		);
				dc_eSerialVorgabe		= dt.Columns.Add(ColName_eSerialVorgabe,				typeof(int)		);
				dc_SerialAddon			= dt.Columns.Add(ColName_SerialAddon,					typeof(int)		);
				dc_bIsFremdwaehrung		= dt.Columns.Add(ColName_bIsFremdwaehrung,				typeof(int)		);
				dc_fpKurs				= dt.Columns.Add(ColName_fpKurs,						typeof(decimal)	);
				dc_dateKursVom			= dt.Columns.Add(ColName_dateKursVom,					typeof(string)	);
				dc_dateAUbestAm			= dt.Columns.Add(ColName_dateAUbestAm,					typeof(string)	);
				dc_PositionsnummernSchrittweite=dt.Columns.Add(ColName_PositionsnummernSchrittweite,typeof(int)	);
				dc_fpGesamtgewicht		= dt.Columns.Add(ColName_fpGesamtgewicht,				typeof(decimal)	);
				// The weight unit is stored as its integer ID, next to the decimal weight value in
				// the previous column.
				dc_fpGesamtgewichtWE	= dt.Columns.Add(ColName_fpGesamtgewichtWE,				typeof(int)		);
				dc_dateBestFaellig		= dt.Columns.Add(ColName_dateBestFaellig,				typeof(string)	);
				dc_eTypSchluessel		= dt.Columns.Add(ColName_eTypSchluessel,				typeof(int)		);

				// The table is added to the DataSet only after all columns exist. The next call on
				// the same DataSet then finds it and reuses it.
				ds.Tables.Add(dt);
			}
			
			// NewRow creates a row with this table's schema, but the row does not belong to the
			// table until dt.Rows.Add at the end.
			DataRow row						= dt.NewRow();
			row[dc_BelegID]					= beleg.ID;
			// A document without an address stores 0 as the address ID.
			row[dc_AnschriftID]				= beleg.Anschrift==null ? 0 : beleg.Anschrift.ID;
			// The payment terms are read without a null check, so a document without payment terms
			// makes this line throw.
			row[dc_ZahlungsBedID]			= beleg.Zahlungsbedingung.ID;
			// A document without a currency stores the Kurzbez of the current user's Mandant
			// currency instead.
			row[dc_Waehrung]				= beleg.Währung==null ? User.Current.Mandant.Währung.Kurzbez : beleg.Währung.Kurzbez;
			row[dc_AngebotAblehnungsgrundID]= beleg.AngebotsStatusID;
			row[dc_Chance]					= beleg.Chance;
			row[dc_BelegNummer]				= beleg.BelegNummer;
			row[dc_BelegNummer2]			= beleg.BelegNummer2;
			row[dc_BelegTyp]				= (int)beleg.BelegTyp;

			// The three tax rates come from the first three Steuerschlüssel entries. A missing or
			// null entry gives 19 for the first slot and 0 for the others. An array holding one
			// key of 7 writes 7, 0, 0, and an empty array writes 19, 0, 0. Steuerschlüssel itself
			// must be non-null because its Length is read.
			row[dc_fpStSchlSatz1]			= beleg.Steuerschlüssel.Length>0 && beleg.Steuerschlüssel[0]!=null ? beleg.Steuerschlüssel[0].Steuersatz : (decimal)19;
			row[dc_fpStSchlSatz2]			= beleg.Steuerschlüssel.Length>1 && beleg.Steuerschlüssel[1]!=null ? beleg.Steuerschlüssel[1].Steuersatz :  (decimal)0;
			row[dc_fpStSchlSatz3]			= beleg.Steuerschlüssel.Length>2 && beleg.Steuerschlüssel[2]!=null ? beleg.Steuerschlüssel[2].Steuersatz :  (decimal)0;

			row[dc_fpRabatt]				= beleg.BelegRabatt;
			row[dc_fpSteuerBetrag]			= beleg.SteuerBetrag;
			row[dc_fpGesamtwert]			= beleg.Gesamtwert;
			// A null date writes the converted DateTime.MinValue. Otherwise only .Date is passed
			// on, so the time of day is dropped before conversion. The same pattern is used for
			// every date column of the row.
			row[dc_dateAusgang]				= beleg.BelegDatum==null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(beleg.BelegDatum.Date);
			row[dc_dateFaellig]				= beleg.FälligkeitsDatum==null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(beleg.FälligkeitsDatum.Date);
			row[dc_dateFaellig2]			= beleg.FälligkeitsDatum2==null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(beleg.FälligkeitsDatum2.Date);
			row[dc_dateLetzteAenderung]		= beleg.Geändert==null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(beleg.Geändert.Date);
			row[dc_dateErstellung]			= beleg.Erstellt==null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(beleg.Erstellt.Date);
			row[dc_Version]					= beleg.Version;
			// Payment type and gross/net mode are cast to EnumWrapper, and only their ID is
			// stored. The constructor maps that ID back with GetByID.
			row[dc_eZahlungsart]			= ((EnumWrapper)beleg.Zahlungsart).ID;
			row[dc_eBruttoNetto]			= ((EnumWrapper)beleg.BruttoNetto).ID;
			row[dc_aNotizen]				= beleg.Notizen;
			row[dc_aLieferantenBez]			= beleg.LieferantenBez;
			row[dc_aLieferantenBez2]		= beleg.LieferantenBez2;
			row[dc_aLieferantenBez3]		= beleg.LieferantenBez3;
			row[dc_aLieferantenAnsp]		= beleg.LieferantenAnsp;
			// The supplier number is stored in the Kundennummer column.
			row[dc_Kundennummer]			= beleg.Lieferantennummer;
			// The fakturahinweis parameter decides whether the text is written. When it is false,
			// the column gets an empty string rather than DBNull, so the constructor's string cast
			// still works.
			row[dc_aFakturahinweis]			=  fakturahinweis ? beleg.Fakturahinweis : "";
			row[dc_aObjektBez]				= beleg.ObjektBezeichnung;
			// Only the number of article positions is written here. The positions themselves are
			// not part of this row.
			row[dc_Positionen]				= beleg.ArtikelPositionen.Count;
			// Each flag becomes 1 or 0, the only values the constructor's comparison with 1
			// expects.
			row[dc_bArchiv]					= (beleg.Archiv				? 1 : 0);
			// The bGebucht column is filled from the document's Abgeschlossen property.
			row[dc_bGebucht]				= (beleg.Abgeschlossen		? 1 : 0);
			row[dc_bBestaetigt]				= (beleg.Bestätigt			? 1 : 0);
			row[dc_bRechnungErhalten]		= (beleg.RechnungErhalten		? 1 : 0);
			row[dc_bWareErhalten]			= (beleg.WareErhalten			? 1 : 0);
			row[dc_bVorgangabgeschlossen]	= (beleg.VorgangAbgeschlossen	? 1 : 0);
			row[dc_bVerbucht]				= (beleg.Verbucht				? 1 : 0);
			row[dc_bDatevAusgelagert]		= (beleg.DatevAusgelagert		? 1 : 0);
			row[dc_bVertreterAbgerechnet]	= (beleg.VertreterAbgerechnet	? 1 : 0);
			row[dc_bKomplettlieferung]		= (beleg.KomplettLieferung	? 1 : 0);
			row[dc_bDirektLieferung]		= (beleg.DirektLieferung		? 1 : 0);
			row[dc_bGeschuetzt]				= (beleg.Geschützt			? 1 : 0);
			row[dc_bBezahlt]				= (beleg.Bezahlt				? 1 : 0);
			// The pro-forma amount is cast to decimal to match the column type and the
			// constructor's (decimal) cast.
			row[dc_fpProformarechnungsbetrag]=(decimal)beleg.ProformarechnungBetrag;
			row[dc_fpBezahlt]				= beleg.BereitsBezahlt;
			row[dc_dateLetzteZahlung]		= beleg.LetzteZahlung==null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(beleg.LetzteZahlung.Date);
			// A missing batch setting is written as ID 0. The serial setting two lines below uses
			// the same rule.
			row[dc_eChargenVorgabe]			= beleg.ChargenVorgabe==null ? 0 : beleg.ChargenVorgabe.ID;
			row[dc_ChargenAddon]			= beleg.ChargenAddon;
			row[dc_eSerialVorgabe]			= beleg.SerialVorgabe==null ? 0 : beleg.SerialVorgabe.ID;
			row[dc_SerialAddon]				= beleg.SerialAddon;
			row[dc_bIsFremdwaehrung]		= (beleg.IsFremdwährung		? 1 : 0);
			row[dc_fpKurs]					= beleg.Kurs;
			row[dc_dateKursVom]				= beleg.KursDatum==null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(beleg.KursDatum.Date);
			row[dc_dateAUbestAm]			= beleg.AUbestätigtAm==null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(beleg.AUbestätigtAm.Date);
			row[dc_PositionsnummernSchrittweite]=beleg.PositionsnummernSchrittweite;
			// The weight value and the unit ID use the same condition. They are both 0 whenever
			// the weight or its unit is missing, so a weight without a unit is stored as 0 rather
			// than as a bare number.
			row[dc_fpGesamtgewicht]			= beleg.Gesamtgewicht==null || beleg.Gesamtgewicht.AktEinheit==null ? 0 : beleg.Gesamtgewicht.Wert;
			row[dc_fpGesamtgewichtWE]		= beleg.Gesamtgewicht==null || beleg.Gesamtgewicht.AktEinheit==null ? 0 : beleg.Gesamtgewicht.AktEinheit.ID;
			row[dc_dateBestFaellig]			= beleg.FälligkeitsDatumBestätigt==null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(beleg.FälligkeitsDatumBestätigt.Date);
			// The type key is stored as its integer value, so that it fits the int column.
			row[dc_eTypSchluessel]			= (int)beleg.TypSchlüssel;

			// Only now does the row become part of the table. The constructor can then read it
			// back at index dt.Rows.Count - 1.
			dt.Rows.Add(row);
		}
	}
}
