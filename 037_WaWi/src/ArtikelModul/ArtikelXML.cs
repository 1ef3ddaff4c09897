/*
 * Converts article variants and their prices between domain objects and rows of a DataSet, using
 * two parallel classes. ArtikelXML handles the variant master data table, which is named after the
 * schema's variant table. ArtikelPreiseXML handles a separate "_VARIANTENPREISE" table, linked to
 * it through the variant ID column. Each static Add method creates its table with typed columns on
 * the first call for a given DataSet and reuses it afterwards, appending one row per call. Each
 * constructor reads one row back by index. Flags are stored as 1/0 integers, missing measurements
 * as 0, and action-price dates as strings.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using DatabaseLibrary;
using WindowsControlLibrary;

using WaWi.Artikel.Rabatte;

namespace WaWi.Artikel
{
	using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
	/// <summary>
	/// Holds one variant row. Its fields mirror the columns of the variant table one to one, except
	/// the price object and the graduated price list, which the constructor does not fill.
	/// </summary>
	public class ArtikelXML
	{
		#region Spalten-Definition
		/// <summary>
		/// Schema table name, upper-cased. AddArtikel checks the DataSet for exactly this name to
		/// decide whether to reuse the table or create it.
		/// </summary>
		public static readonly string TableName = Fenvito.Dal.Schema.Tables.Varianten.TableName.ToUpper();

		#region Spaltennamen
		/// <summary>
		/// Column names come from the shared schema definition, upper-cased. AddArtikel uses the
		/// same strings to create the columns and the constructor uses them to look columns up, so
		/// both sides match whenever the table was built by AddArtikel.
		/// </summary>
		public static readonly string ColName_VariantenID = Fenvito.Dal.Schema.Tables.Varianten.VariantenID.ColumnName.ToUpper();
		public static readonly string ColName_BasisArtikelID = Fenvito.Dal.Schema.Tables.Varianten.BasisArtikelID.ColumnName.ToUpper();
		public static readonly string ColName_aArtikelNummer = Fenvito.Dal.Schema.Tables.Varianten.aArtikelNummer.ColumnName.ToUpper();
		public static readonly string ColName_aArtikelNummer2 = Fenvito.Dal.Schema.Tables.Varianten.aArtikelNummer2.ColumnName.ToUpper();
		public static readonly string ColName_aAddon = Fenvito.Dal.Schema.Tables.Varianten.aAddon.ColumnName.ToUpper();
		public static readonly string ColName_aBez = Fenvito.Dal.Schema.Tables.Varianten.aBez.ColumnName.ToUpper();
		public static readonly string ColName_aBeschr = Fenvito.Dal.Schema.Tables.Varianten.aBeschr.ColumnName.ToUpper();
		public static readonly string ColName_aBarcode = Fenvito.Dal.Schema.Tables.Varianten.aBarcode.ColumnName.ToUpper();
		public static readonly string ColName_bLoeschsperre = Fenvito.Dal.Schema.Tables.Varianten.bLoeschsperre.ColumnName.ToUpper();
		public static readonly string ColName_fpGewicht = Fenvito.Dal.Schema.Tables.Varianten.fpGewicht.ColumnName.ToUpper();
		public static readonly string ColName_fpGewichtWE = Fenvito.Dal.Schema.Tables.Varianten.fpGewichtWE.ColumnName.ToUpper();
		public static readonly string ColName_fpLaenge = Fenvito.Dal.Schema.Tables.Varianten.fpLaenge.ColumnName.ToUpper();
		public static readonly string ColName_fpLaengeWE = Fenvito.Dal.Schema.Tables.Varianten.fpLaengeWE.ColumnName.ToUpper();
		public static readonly string ColName_fpBreite = Fenvito.Dal.Schema.Tables.Varianten.fpBreite.ColumnName.ToUpper();
		public static readonly string ColName_fpBreiteWE = Fenvito.Dal.Schema.Tables.Varianten.fpBreiteWE.ColumnName.ToUpper();
		public static readonly string ColName_fpHoehe = Fenvito.Dal.Schema.Tables.Varianten.fpHoehe.ColumnName.ToUpper();
		public static readonly string ColName_fpHoeheWE = Fenvito.Dal.Schema.Tables.Varianten.fpHoeheWE.ColumnName.ToUpper();
		public static readonly string ColName_TechnologieID = Fenvito.Dal.Schema.Tables.Varianten.TechnologieID.ColumnName.ToUpper();
		public static readonly string ColName_bGebinde = Fenvito.Dal.Schema.Tables.Varianten.bGebinde.ColumnName.ToUpper();
		#endregion

		#endregion

		public int VariantenID;
		public int BasisArtikelID;
		/// <summary>
		/// True only when the stored integer is exactly 1; AddArtikel writes 1 or 0.
		/// </summary>
		public bool bLoeschsperre;
		public decimal fpGewicht;
		/// <summary>
		/// Unit ID for the weight. It is 0 when the variant had no weight or no current unit at
		/// write time, and the other WE fields follow the same rule.
		/// </summary>
		public int fpGewichtWE;
		public decimal fpLaenge;
		public int fpLaengeWE;
		public decimal fpBreite;
		public int fpBreiteWE;
		public decimal fpHoehe;
		public int fpHoeheWE;
		public int TechnologieID;
		public bool bGebinde;
		/// <summary>
		/// Not set by the constructor, so it stays null until the caller assigns it.
		/// </summary>
		public ArtikelPreiseXML ArtikelPreiseXML;
		public string aArtikelNummer = "";
		public string aArtikelNummer2 = "";
		public string aAddon = "";
		public string aBez = "";
		public string aBeschr = "";
		public string aBarcode = "";
		/// <summary>
		/// Starts as an empty list, and the constructor adds no entries.
		/// </summary>
		public List<RabattXML> StaffelPreiseXML = new List<RabattXML>();

		/// <summary>
		/// Initialisierung vorhandener Artikel-Varianten
		/// </summary>
		public ArtikelXML( DataTable dt, int index )
		{
			// Each read casts the boxed cell directly, so a DBNull or a differently typed column
			// throws InvalidCastException. The index must be a valid row position in dt.Rows.
			this.VariantenID = (int)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_VariantenID ] ];
			this.BasisArtikelID = (int)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_BasisArtikelID ] ];
			// Both article numbers and the description are trimmed on read, while addon, name and
			// barcode are taken exactly as stored.
			this.aArtikelNummer = ( (string)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_aArtikelNummer ] ] ).Trim();
			this.aArtikelNummer2 = ( (string)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_aArtikelNummer2 ] ] ).Trim();
			this.aAddon = (string)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_aAddon ] ];
			this.aBez = (string)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_aBez ] ];
			this.aBeschr = ( (string)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_aBeschr ] ] ).Trim();
			this.aBarcode = (string)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_aBarcode ] ];
			// Any stored value other than 1, for example 0 or 2, yields false.
			this.bLoeschsperre = 1 == (int)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_bLoeschsperre ] ];
			this.fpGewicht = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_fpGewicht ] ];
			this.fpGewichtWE = (int)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_fpGewichtWE ] ];
			this.fpLaenge = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_fpLaenge ] ];
			this.fpLaengeWE = (int)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_fpLaengeWE ] ];
			this.fpBreite = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_fpBreite ] ];
			this.fpBreiteWE = (int)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_fpBreiteWE ] ];
			this.fpHoehe = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_fpHoehe ] ];
			this.fpHoeheWE = (int)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_fpHoeheWE ] ];
			this.TechnologieID = (int)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_TechnologieID ] ];
			this.bGebinde = 1 == (int)dt.Rows[ index ][ dt.Columns[ ArtikelXML.ColName_bGebinde ] ];
		}

		/// <summary>
		/// Appends one row for the given variant and creates the table on first use. No duplicate
		/// check is made, so calling it twice for the same variant adds two rows.
		/// </summary>
		public static void AddArtikel( DataSet ds, Artikel variante )
		{
			DataTable dt;
			DataColumn dcVariantenID, dcBasisArtikelID, dcaArtikelNummer, dcaArtikelNummer2, dcaAddon, dcaBez, dcaBeschr, dcaBarcode, dcbLoeschsperre, dcfpGewicht, dcfpGewichtWE, dcfpLaenge, dcfpLaengeWE, dcfpBreite, dcfpBreiteWE, dcfpHoehe, dcfpHoeheWE, dcTechnologieID, dcbGebinde;

			// In the reuse branch, column objects are fetched by name from the existing table,
			// which is expected to have the layout created in the else branch.
			if( ds.Tables.Contains( ArtikelXML.TableName ) )
			{
				// Tabellen-Definition
				dt = ds.Tables[ ArtikelXML.TableName ];
				dcVariantenID = dt.Columns[ ArtikelXML.ColName_VariantenID ];
				dcBasisArtikelID = dt.Columns[ ArtikelXML.ColName_BasisArtikelID ];
				dcaArtikelNummer = dt.Columns[ ArtikelXML.ColName_aArtikelNummer ];
				dcaArtikelNummer2 = dt.Columns[ ArtikelXML.ColName_aArtikelNummer2 ];
				dcaAddon = dt.Columns[ ArtikelXML.ColName_aAddon ];
				dcaBez = dt.Columns[ ArtikelXML.ColName_aBez ];
				dcaBeschr = dt.Columns[ ArtikelXML.ColName_aBeschr ];
				dcaBarcode = dt.Columns[ ArtikelXML.ColName_aBarcode ];
				dcbLoeschsperre = dt.Columns[ ArtikelXML.ColName_bLoeschsperre ];
				dcfpGewicht = dt.Columns[ ArtikelXML.ColName_fpGewicht ];
				dcfpGewichtWE = dt.Columns[ ArtikelXML.ColName_fpGewichtWE ];
				dcfpLaenge = dt.Columns[ ArtikelXML.ColName_fpLaenge ];
				dcfpLaengeWE = dt.Columns[ ArtikelXML.ColName_fpLaengeWE ];
				dcfpBreite = dt.Columns[ ArtikelXML.ColName_fpBreite ];
				dcfpBreiteWE = dt.Columns[ ArtikelXML.ColName_fpBreiteWE ];
				dcfpHoehe = dt.Columns[ ArtikelXML.ColName_fpHoehe ];
				dcfpHoeheWE = dt.Columns[ ArtikelXML.ColName_fpHoeheWE ];
				dcTechnologieID = dt.Columns[ ArtikelXML.ColName_TechnologieID ];
				dcbGebinde = dt.Columns[ ArtikelXML.ColName_bGebinde ];
			}
			else
			{
				// On the first call for this DataSet, columns are created with explicit types.
				// These are the types the constructor casts to on read, with booleans kept as int.
				dt = new DataTable( ArtikelXML.TableName );
				dcVariantenID = dt.Columns.Add( ArtikelXML.ColName_VariantenID, typeof( int ) );
				dcBasisArtikelID = dt.Columns.Add( ArtikelXML.ColName_BasisArtikelID, typeof( int ) );
				dcaArtikelNummer = dt.Columns.Add( ArtikelXML.ColName_aArtikelNummer, typeof( string ) );
				dcaArtikelNummer2 = dt.Columns.Add( ArtikelXML.ColName_aArtikelNummer2, typeof( string ) );
				dcaAddon = dt.Columns.Add( ArtikelXML.ColName_aAddon, typeof( string ) );
				dcaBez = dt.Columns.Add( ArtikelXML.ColName_aBez, typeof( string ) );
				dcaBeschr = dt.Columns.Add( ArtikelXML.ColName_aBeschr, typeof( string ) );
				dcaBarcode = dt.Columns.Add( ArtikelXML.ColName_aBarcode, typeof( string ) );
				dcbLoeschsperre = dt.Columns.Add( ArtikelXML.ColName_bLoeschsperre, typeof( int ) );
				dcfpGewicht = dt.Columns.Add( ArtikelXML.ColName_fpGewicht, typeof( decimal ) );
				dcfpGewichtWE = dt.Columns.Add( ArtikelXML.ColName_fpGewichtWE, typeof( int ) );
				dcfpLaenge = dt.Columns.Add( ArtikelXML.ColName_fpLaenge, typeof( decimal ) );
				dcfpLaengeWE = dt.Columns.Add( ArtikelXML.ColName_fpLaengeWE, typeof( int ) );
				dcfpBreite = dt.Columns.Add( ArtikelXML.ColName_fpBreite, typeof( decimal ) );
				dcfpBreiteWE = dt.Columns.Add( ArtikelXML.ColName_fpBreiteWE, typeof( int ) );
				dcfpHoehe = dt.Columns.Add( ArtikelXML.ColName_fpHoehe, typeof( decimal ) );
				dcfpHoeheWE = dt.Columns.Add( ArtikelXML.ColName_fpHoeheWE, typeof( int ) );
				dcTechnologieID = dt.Columns.Add( ArtikelXML.ColName_TechnologieID, typeof( int ) );
				dcbGebinde = dt.Columns.Add( ArtikelXML.ColName_bGebinde, typeof( int ) );

				// The table joins the DataSet only after all columns exist. The next call then
				// finds it via Contains and takes the reuse branch.
				ds.Tables.Add( dt );
			}

			// Anhängen eines neuen Datensatzes an Artikel-Tabelle
			DataRow dr = dt.NewRow();
			// variante.BasisArtikel must be non-null, because its ID is read directly.
			dr[ dcVariantenID ] = variante.ID;
			dr[ dcBasisArtikelID ] = variante.BasisArtikel.ID;
			// The name is trimmed on write but not on read, while the description is trimmed on
			// read but not on write; the article numbers are trimmed in both directions.
			dr[ dcaArtikelNummer ] = variante.Artikelnummer.Trim();
			dr[ dcaArtikelNummer2 ] = variante.Artikelnummer2.Trim();
			dr[ dcaAddon ] = variante.Addon;
			dr[ dcaBez ] = variante.Bezeichnung.Trim();
			dr[ dcaBeschr ] = variante.Beschreibung;
			dr[ dcaBarcode ] = variante.Barcode;
			dr[ dcbLoeschsperre ] = variante.Löschsperre ? 1 : 0;
			// A missing measurement is stored as value 0. Its unit column gets 0 both when the
			// measurement is missing and when it has no current unit, so a weight object without a
			// unit writes its Wert but unit 0.
			dr[ dcfpGewicht ] = ( variante.Gewicht == null ) ? 0 : variante.Gewicht.Wert;
			dr[ dcfpGewichtWE ] = ( variante.Gewicht == null || variante.Gewicht.AktEinheit == null ) ? 0 : variante.Gewicht.AktEinheit.ID;
			dr[ dcfpLaenge ] = ( variante.Länge == null ) ? 0 : variante.Länge.Wert;
			dr[ dcfpLaengeWE ] = ( variante.Länge == null || variante.Länge.AktEinheit == null ) ? 0 : variante.Länge.AktEinheit.ID;
			dr[ dcfpBreite ] = ( variante.Breite == null ) ? 0 : variante.Breite.Wert;
			dr[ dcfpBreiteWE ] = ( variante.Breite == null || variante.Breite.AktEinheit == null ) ? 0 : variante.Breite.AktEinheit.ID;
			dr[ dcfpHoehe ] = ( variante.Höhe == null ) ? 0 : variante.Höhe.Wert;
			dr[ dcfpHoeheWE ] = ( variante.Höhe == null || variante.Höhe.AktEinheit == null ) ? 0 : variante.Höhe.AktEinheit.ID;
			dr[ dcTechnologieID ] = variante.TechnologieID;
			dr[ dcbGebinde ] = variante.Gebindeverwaltung ? 1 : 0;

			// The row is attached to the table only after every column value has been set.
			dt.Rows.Add( dr );
		}
	}

	/// <summary>
	/// Price companion to ArtikelXML, kept in its own table and keyed by the same variant ID column
	/// name.
	/// </summary>
	public class ArtikelPreiseXML
	{
		#region Spalten-Definition
		/// <summary>
		/// A fixed literal rather than a name taken from the schema, so it differs from the variant
		/// table name and both tables can sit in the same DataSet.
		/// </summary>
		public static readonly string TableName = "_VARIANTENPREISE";

		#region Spaltennamen
		public static readonly string ColName_VariantenID = Fenvito.Dal.Schema.Tables.Varianten.VariantenID.ColumnName.ToUpper();
		public static readonly string ColName_fpPL1 = Fenvito.Dal.Schema.Tables.Varianten.fpPL1.ColumnName.ToUpper();
		public static readonly string ColName_fpPL2 = Fenvito.Dal.Schema.Tables.Varianten.fpPL2.ColumnName.ToUpper();
		public static readonly string ColName_fpPL3 = Fenvito.Dal.Schema.Tables.Varianten.fpPL3.ColumnName.ToUpper();
		public static readonly string ColName_fpPL4 = Fenvito.Dal.Schema.Tables.Varianten.fpPL4.ColumnName.ToUpper();
		public static readonly string ColName_fpPL5 = Fenvito.Dal.Schema.Tables.Varianten.fpPL5.ColumnName.ToUpper();
		public static readonly string ColName_fpPL6 = Fenvito.Dal.Schema.Tables.Varianten.fpPL6.ColumnName.ToUpper();
		public static readonly string ColName_fpEKPManuell = Fenvito.Dal.Schema.Tables.Varianten.fpEKPManuell.ColumnName.ToUpper();
		public static readonly string ColName_fpAktionspreis = Fenvito.Dal.Schema.Tables.Varianten.fpAktionspreis.ColumnName.ToUpper();
		public static readonly string ColName_dateAPGueltigVon = Fenvito.Dal.Schema.Tables.Varianten.dateAPGueltigVon.ColumnName.ToUpper();
		public static readonly string ColName_dateAPGueltigBis = Fenvito.Dal.Schema.Tables.Varianten.dateAPGueltigBis.ColumnName.ToUpper();
		#endregion

		#endregion

		public int VariantenID;
		public decimal fpPL1;
		public decimal fpPL2;
		public decimal fpPL3;
		public decimal fpPL4;
		public decimal fpPL5;
		public decimal fpPL6;
		public decimal fpEKPManuell;
		public decimal fpAktionspreis;
		/// <summary>
		/// Defaults to MinValue until the constructor overwrites it from the stored string.
		/// </summary>
		public DateTime dateAPGueltigVon = DateTime.MinValue;
		public DateTime dateAPGueltigBis = DateTime.MinValue;

		public ArtikelPreiseXML( DataTable dt, int index )
		{
			// As in ArtikelXML, direct casts throw on DBNull or on mismatched column types.
			this.VariantenID = (int)dt.Rows[ index ][ dt.Columns[ ArtikelPreiseXML.ColName_VariantenID ] ];
			this.fpPL1 = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelPreiseXML.ColName_fpPL1 ] ];
			this.fpPL2 = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelPreiseXML.ColName_fpPL2 ] ];
			this.fpPL3 = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelPreiseXML.ColName_fpPL3 ] ];
			this.fpPL4 = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelPreiseXML.ColName_fpPL4 ] ];
			this.fpPL5 = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelPreiseXML.ColName_fpPL5 ] ];
			this.fpPL6 = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelPreiseXML.ColName_fpPL6 ] ];
			this.fpEKPManuell = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelPreiseXML.ColName_fpEKPManuell ] ];
			this.fpAktionspreis = (decimal)dt.Rows[ index ][ dt.Columns[ ArtikelPreiseXML.ColName_fpAktionspreis ] ];
			// Dates are held as strings in the table and parsed with Convert.ToDateTime, which
			// uses the current culture. The cell must contain a parseable string, and a DBNull
			// cell fails the string cast.
			this.dateAPGueltigVon = Convert.ToDateTime( (string)dt.Rows[index][ dt.Columns[ ArtikelPreiseXML.ColName_dateAPGueltigVon ] ] );
			this.dateAPGueltigBis = Convert.ToDateTime( (string)dt.Rows[index][ dt.Columns[ ArtikelPreiseXML.ColName_dateAPGueltigBis ] ] );
		}

		/// <summary>
		/// Appends one price row for the variant, with three flags selecting which price groups are
		/// written. Unselected groups are stored as 0 rather than left out, so the row cannot
		/// distinguish an unselected price from a real zero.
		/// </summary>
		public static void AddArtikelPreise( DataSet ds, Artikel variante, bool ekp, bool vkp, bool aktionspreis )
		{
			// When all three flags are false nothing happens, not even table creation, so the
			// DataSet may have no price table afterwards.
			if( !ekp && !vkp && !aktionspreis ) return;

			DataTable dt;
			DataColumn dcVariantenID, dcfpPL1, dcfpPL2, dcfpPL3, dcfpPL4, dcfpPL5, dcfpPL6, dcfpEKPManuell, dcfpAktionspreis, dcdateAPGueltigVon, dcdateAPGueltigBis;

			// The reuse and creation branches mirror those in AddArtikel, and the column types
			// created here are the ones the constructor casts to.
			if( ds.Tables.Contains( ArtikelPreiseXML.TableName ) )
			{
				// Tabellen-Definition
				dt = ds.Tables[ ArtikelPreiseXML.TableName ];
				dcVariantenID = dt.Columns[ ArtikelPreiseXML.ColName_VariantenID ];
				dcfpPL1 = dt.Columns[ ArtikelPreiseXML.ColName_fpPL1 ];
				dcfpPL2 = dt.Columns[ ArtikelPreiseXML.ColName_fpPL2 ];
				dcfpPL3 = dt.Columns[ ArtikelPreiseXML.ColName_fpPL3 ];
				dcfpPL4 = dt.Columns[ ArtikelPreiseXML.ColName_fpPL4 ];
				dcfpPL5 = dt.Columns[ ArtikelPreiseXML.ColName_fpPL5 ];
				dcfpPL6 = dt.Columns[ ArtikelPreiseXML.ColName_fpPL6 ];
				dcfpEKPManuell = dt.Columns[ ArtikelPreiseXML.ColName_fpEKPManuell ];
				dcfpAktionspreis = dt.Columns[ ArtikelPreiseXML.ColName_fpAktionspreis ];
				dcdateAPGueltigVon = dt.Columns[ ArtikelPreiseXML.ColName_dateAPGueltigVon ];
				dcdateAPGueltigBis = dt.Columns[ ArtikelPreiseXML.ColName_dateAPGueltigBis ];
			}
			else
			{
				dt = new DataTable( ArtikelPreiseXML.TableName );
				dcVariantenID = dt.Columns.Add( ArtikelPreiseXML.ColName_VariantenID, typeof( int ) );
				dcfpPL1 = dt.Columns.Add( ArtikelPreiseXML.ColName_fpPL1, typeof( decimal ) );
				dcfpPL2 = dt.Columns.Add( ArtikelPreiseXML.ColName_fpPL2, typeof( decimal ) );
				dcfpPL3 = dt.Columns.Add( ArtikelPreiseXML.ColName_fpPL3, typeof( decimal ) );
				dcfpPL4 = dt.Columns.Add( ArtikelPreiseXML.ColName_fpPL4, typeof( decimal ) );
				dcfpPL5 = dt.Columns.Add( ArtikelPreiseXML.ColName_fpPL5, typeof( decimal ) );
				dcfpPL6 = dt.Columns.Add( ArtikelPreiseXML.ColName_fpPL6, typeof( decimal ) );
				dcfpEKPManuell = dt.Columns.Add( ArtikelPreiseXML.ColName_fpEKPManuell, typeof( decimal ) );
				dcfpAktionspreis = dt.Columns.Add( ArtikelPreiseXML.ColName_fpAktionspreis, typeof( decimal ) );
				dcdateAPGueltigVon = dt.Columns.Add( ArtikelPreiseXML.ColName_dateAPGueltigVon, typeof( string ) );
				dcdateAPGueltigBis = dt.Columns.Add( ArtikelPreiseXML.ColName_dateAPGueltigBis, typeof( string ) );

				// Added only after all columns exist, so later calls reuse this table instead of
				// creating a second one with the same name.
				ds.Tables.Add( dt );
			}

			// Anhängen eines neuen Datensatzes an Varianten-Preise-Tabelle
			DataRow dr = dt.NewRow();
			// The variant ID is always written, regardless of flags, so the row can be matched to
			// its variant row.
			dr[ dcVariantenID ] = variante.ID;
			// Price lists 1 to 6 come from PreisListe positions 0 to 5, so the list needs at least
			// six entries when vkp is true.
			dr[ dcfpPL1 ] = vkp ? variante.PreisListe[ 0 ] : 0;
			dr[ dcfpPL2 ] = vkp ? variante.PreisListe[ 1 ] : 0;
			dr[ dcfpPL3 ] = vkp ? variante.PreisListe[ 2 ] : 0;
			dr[ dcfpPL4 ] = vkp ? variante.PreisListe[ 3 ] : 0;
			dr[ dcfpPL5 ] = vkp ? variante.PreisListe[ 4 ] : 0;
			dr[ dcfpPL6 ] = vkp ? variante.PreisListe[ 5 ] : 0;
			// The manual purchase price is controlled only by ekp and the action price only by
			// aktionspreis, independently of the list prices.
			dr[ dcfpEKPManuell ] = ekp ? variante.EKPmanuell : 0;
			dr[ dcfpAktionspreis ] = aktionspreis ? variante.Aktionspreis : 0;
			// Only the date part is written, converted by DbTools.DateTimeToDBValue, and without
			// aktionspreis both columns get the converted DateTime.MinValue. For example, vkp true
			// with ekp and aktionspreis false gives the six list prices, EKP 0, action price 0 and
			// both dates as the converted MinValue.
			dr[ dcdateAPGueltigVon ] = ( aktionspreis && variante.AktionspreisGültigVon != null ) ? DbTools.DateTimeToDBValue( variante.AktionspreisGültigVon.Date ) : DbTools.DateTimeToDBValue( System.DateTime.MinValue );
			dr[ dcdateAPGueltigBis ] = ( aktionspreis && variante.AktionspreisGültigBis != null ) ? DbTools.DateTimeToDBValue( variante.AktionspreisGültigBis.Date ) : DbTools.DateTimeToDBValue( System.DateTime.MinValue );

			// The row is added only after every column, including both date strings, has been
			// filled.
			dt.Rows.Add( dr );
		}
	}
}
