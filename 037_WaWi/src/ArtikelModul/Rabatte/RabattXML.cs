/*
 * Copies discount (Rabatt) records into and out of a DataTable so they can travel inside a
 * DataSet. AddRabatt appends one row per Rabatt object and creates the table with its typed
 * columns on the first call. The constructor reads one row back into plain public fields. Both
 * sides reach cells through the same static column-name strings, so a table written by AddRabatt
 * has the names and column types that the constructor's casts expect. Dates travel as strings and
 * are parsed back, and enum-like values travel as integer IDs that are resolved through GetByID.
 */
using System;
using System.Data;

namespace ArtikelModul.Rabatte
{
	public class RabattXML
	{

		/// <summary>
		/// Table and column names come from the schema definition and are upper-cased once when the
		/// type is initialised. Writer and reader both use these values, so changing one name
		/// changes both sides together.
		/// </summary>
		public static readonly string TableName				= ((DatabaseLibrary.Dal.Table)Fenvito.Dal.Schema.Tables.Rabatte).TableName.ToUpper();
		public static readonly string ColName_RabattID      = Fenvito.Dal.Schema.Tables.Rabatte.RabattID.ColumnName.ToUpper();
		public static readonly string ColName_TechposID     = Fenvito.Dal.Schema.Tables.Rabatte.TechposID.ColumnName.ToUpper();
		public static readonly string ColName_VariantenID   = Fenvito.Dal.Schema.Tables.Rabatte.VariantenID.ColumnName.ToUpper();
		public static readonly string ColName_KundenID      = Fenvito.Dal.Schema.Tables.Rabatte.KundenID.ColumnName.ToUpper();
		public static readonly string ColName_LieferantID   = Fenvito.Dal.Schema.Tables.Rabatte.LieferantID.ColumnName.ToUpper();
        public static readonly string ColName_LieferantenartikelID = Fenvito.Dal.Schema.Tables.Rabatte.LieferantenartikelID.ColumnName.ToUpper();
        public static readonly string ColName_Lieferzeit    = Fenvito.Dal.Schema.Tables.Rabatte.Lieferzeit.ColumnName.ToUpper();
		public static readonly string ColName_LieferzeitWE  = Fenvito.Dal.Schema.Tables.Rabatte.LieferzeitWE.ColumnName.ToUpper();
		public static readonly string ColName_fpPL1         = Fenvito.Dal.Schema.Tables.Rabatte.fpPL1.ColumnName.ToUpper();
		public static readonly string ColName_fpPL2         = Fenvito.Dal.Schema.Tables.Rabatte.fpPL2.ColumnName.ToUpper();
		public static readonly string ColName_fpPL3         = Fenvito.Dal.Schema.Tables.Rabatte.fpPL3.ColumnName.ToUpper();
		public static readonly string ColName_fpPL4         = Fenvito.Dal.Schema.Tables.Rabatte.fpPL4.ColumnName.ToUpper();
		public static readonly string ColName_fpPL5         = Fenvito.Dal.Schema.Tables.Rabatte.fpPL5.ColumnName.ToUpper();
		public static readonly string ColName_fpPL6         = Fenvito.Dal.Schema.Tables.Rabatte.fpPL6.ColumnName.ToUpper();
		public static readonly string ColName_fpAbMenge     = Fenvito.Dal.Schema.Tables.Rabatte.fpAbMenge.ColumnName.ToUpper();
		public static readonly string ColName_aBemerkung    = Fenvito.Dal.Schema.Tables.Rabatte.aBemerkung.ColumnName.ToUpper();
		public static readonly string ColName_dateVon       = Fenvito.Dal.Schema.Tables.Rabatte.dateVon.ColumnName.ToUpper();
		public static readonly string ColName_dateBis       = Fenvito.Dal.Schema.Tables.Rabatte.dateBis.ColumnName.ToUpper();
		public static readonly string ColName_eWaWiBereich  = Fenvito.Dal.Schema.Tables.Rabatte.eWaWiBereich.ColumnName.ToUpper();
		public static readonly string ColName_eRabattTyp    = Fenvito.Dal.Schema.Tables.Rabatte.eRabattTyp.ColumnName.ToUpper();
		public static readonly string ColName_BelegNr       = Fenvito.Dal.Schema.Tables.Rabatte.BelegNr.ColumnName.ToUpper();
		public static readonly string ColName_BelegTyp      = Fenvito.Dal.Schema.Tables.Rabatte.BelegTyp.ColumnName.ToUpper();
        public static readonly string ColName_KalkulationsschemaID = Fenvito.Dal.Schema.Tables.Rabatte.KalkulationsschemaID.ColumnName.ToUpper();
        public static readonly string ColName_aKundenArtikelnummer = Fenvito.Dal.Schema.Tables.Rabatte.aKundenArtikelnummer.ColumnName.ToUpper();
        /// <summary>
        /// Unlike the other names, the currency column name is a fixed string rather than one read
        /// from the schema.
        /// </summary>
        public static readonly string ColName_Waehrung      = "_WAEHRUNG";
		public static readonly string ColName_fpMinBestellwert = Fenvito.Dal.Schema.Tables.Rabatte.fpMinBestellwert.ColumnName.ToUpper();
		
		/// <summary>
		/// Snapshot of one discount row; the constructor fills each field from the column with the
		/// matching ColName_ constant.
		/// </summary>
		public int RabattID;
		public int TechposID;
		public int VariantenID;
		public int KundenID;
		public int LieferantID;
		public int LieferantenartikelID;
		public decimal Lieferzeit;
		public int LieferzeitWE;
		public decimal fpPL1;
		public decimal fpPL2;
		public decimal fpPL3;
		public decimal fpPL4;
		public decimal fpPL5;
		public decimal fpPL6;
		public decimal fpAbMenge;
		/// <summary>
		/// These initial values are always replaced, because the only constructor assigns every
		/// field.
		/// </summary>
		public string aBemerkung = "";
		public DateTime dateVon = DateTime.MinValue;
		public DateTime dateBis = DateTime.MinValue;
		public FiBuModul.Base.WaWiBereich eWaWiBereich = FiBuModul.Base.WaWiBereich.Verkauf;
		public RabattTyp eRabattTyp = RabattTyp.FestpreisAbMenge;
		public long BelegNr;
		public BelegeModul.BelegTyp BelegTyp;
        public int KalkulationsschemaID;
        public string aKundenArtikelnummer = "";
		public WährungsModul.Währung Waehrung;
		public decimal fpMinBestellwert;

		/// <summary>
		/// Reads row number index of dt. An index outside the row range, a missing column, or a
		/// cell whose stored type differs from the cast (DBNull included) throws, since unboxing
		/// needs the exact type. The column types that AddRabatt creates match these casts one for
		/// one.
		/// </summary>
		public RabattXML(DataTable dt, int index)
		{
			RabattID 			= (int)dt.Rows[index][dt.Columns[ColName_RabattID]];
			TechposID 			= (int)dt.Rows[index][dt.Columns[ColName_TechposID]];
			VariantenID 		= (int)dt.Rows[index][dt.Columns[ColName_VariantenID]];
			KundenID 			= (int)dt.Rows[index][dt.Columns[ColName_KundenID]];
			LieferantID		 	= (int)dt.Rows[index][dt.Columns[ColName_LieferantID]];
			LieferantenartikelID= (int)dt.Rows[index][dt.Columns[ColName_LieferantenartikelID]];
            Lieferzeit 			= (decimal)dt.Rows[index][dt.Columns[ColName_Lieferzeit]];
			LieferzeitWE 		= (int)dt.Rows[index][dt.Columns[ColName_LieferzeitWE]];
			fpPL1 				= (decimal)dt.Rows[index][dt.Columns[ColName_fpPL1]];
			fpPL2 				= (decimal)dt.Rows[index][dt.Columns[ColName_fpPL2]];
			fpPL3				= (decimal)dt.Rows[index][dt.Columns[ColName_fpPL3]];
			fpPL4 				= (decimal)dt.Rows[index][dt.Columns[ColName_fpPL4]];
			fpPL5 				= (decimal)dt.Rows[index][dt.Columns[ColName_fpPL5]];
			fpPL6 				= (decimal)dt.Rows[index][dt.Columns[ColName_fpPL6]];
			fpAbMenge 			= (decimal)dt.Rows[index][dt.Columns[ColName_fpAbMenge]];
			aBemerkung 			= (string)dt.Rows[index][dt.Columns[ColName_aBemerkung]];
            
            // AddRabatt stores dates as text through DbTools.DateTimeToDBValue, so they are parsed
            // back here with Convert.ToDateTime under the current culture.
            dateVon				= Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateVon]]);
			dateBis				= Convert.ToDateTime((string)dt.Rows[index][dt.Columns[ColName_dateBis]]);

			// Integer IDs are turned back into their wrapper objects through the GetByID lookups.
			eWaWiBereich		= FiBuModul.Base.WaWiBereich.GetByID((int)dt.Rows[index][dt.Columns[ColName_eWaWiBereich]]);
			eRabattTyp			= RabattTyp.GetByID((int)dt.Rows[index][dt.Columns[ColName_eRabattTyp]]);
			BelegNr 			= (long)dt.Rows[index][dt.Columns[ColName_BelegNr]];
			// BelegTyp is stored as the plain int of the enum and cast straight back.
			BelegTyp			= (BelegeModul.BelegTyp)((int)dt.Rows[index][dt.Columns[ColName_BelegTyp]]);
			KalkulationsschemaID= (int)dt.Rows[index][dt.Columns[ColName_KalkulationsschemaID]];
			aKundenArtikelnummer = (string)dt.Rows[index][dt.Columns[ColName_aKundenArtikelnummer]];
			// The currency is stored by its short name and reloaded from it through LoadByKurzbez.
			Waehrung			= WährungsModul.Währung.LoadByKurzbez((string)dt.Rows[index][dt.Columns[ColName_Waehrung]], false);
			fpMinBestellwert	= (decimal)dt.Rows[index][dt.Columns[ColName_fpMinBestellwert]];
		}

		/// <summary>
		/// Appends one row describing rabatt to the table named TableName in ds. If ds does not
		/// hold that table yet, it is first created with all 26 typed columns. Repeated calls with
		/// the same ds add further rows to the same table, and nothing here checks for a duplicate
		/// RabattID.
		/// </summary>
		public static void AddRabatt(DataSet ds, Rabatt rabatt)
		{
			DataTable dt;
			
			#region DataTable.Columns laden
			DataColumn colRabattID;
			DataColumn colTechposID;
			DataColumn colVariantenID;
			DataColumn colKundenID;
			DataColumn colLieferantID;
			DataColumn colLieferantenartikelID;
			DataColumn colLieferzeit;
			DataColumn colLieferzeitWE;
			DataColumn colfpPL1;
			DataColumn colfpPL2;
			DataColumn colfpPL3;
			DataColumn colfpPL4;
			DataColumn colfpPL5;
			DataColumn colfpPL6;
			DataColumn colfpAbMenge;
			DataColumn colaBemerkung;
			DataColumn coldateVon;
			DataColumn coldateBis;
			DataColumn coleWaWiBereich;
			DataColumn coleRabattTyp;
			DataColumn colBelegNr;
			DataColumn colBelegTyp;
			DataColumn colKalkulationsschemaID;
			DataColumn colaKundenArtikelnummer;
			DataColumn colWaehrung;
			DataColumn colMinBestellwert;

			// When the table already exists, its columns are looked up by name. The column
			// collection returns null for a missing name, and the row assignments below then fail,
			// so an existing table must carry every column.
			if(ds.Tables.Contains(TableName))
			{
				dt = ds.Tables[TableName];
				colRabattID = dt.Columns[ColName_RabattID];
				colTechposID = dt.Columns[ColName_TechposID];
				colVariantenID = dt.Columns[ColName_VariantenID];
				colKundenID = dt.Columns[ColName_KundenID];
				colLieferantID = dt.Columns[ColName_LieferantID];
				colLieferantenartikelID = dt.Columns[ColName_LieferantenartikelID];
				colLieferzeit = dt.Columns[ColName_Lieferzeit];
				colLieferzeitWE = dt.Columns[ColName_LieferzeitWE];
				colfpPL1 = dt.Columns[ColName_fpPL1];
				colfpPL2 = dt.Columns[ColName_fpPL2];
				colfpPL3 = dt.Columns[ColName_fpPL3];
				colfpPL4 = dt.Columns[ColName_fpPL4];
				colfpPL5 = dt.Columns[ColName_fpPL5];
				colfpPL6 = dt.Columns[ColName_fpPL6];
				colfpAbMenge = dt.Columns[ColName_fpAbMenge];
				colaBemerkung = dt.Columns[ColName_aBemerkung];
				coldateVon = dt.Columns[ColName_dateVon];
				coldateBis = dt.Columns[ColName_dateBis];
				coleWaWiBereich = dt.Columns[ColName_eWaWiBereich];
				coleRabattTyp = dt.Columns[ColName_eRabattTyp];
				colBelegNr = dt.Columns[ColName_BelegNr];
				colBelegTyp = dt.Columns[ColName_BelegTyp];
				colKalkulationsschemaID = dt.Columns[ColName_KalkulationsschemaID];
				colaKundenArtikelnummer = dt.Columns[ColName_aKundenArtikelnummer];
				colWaehrung = dt.Columns[ColName_Waehrung];
				colMinBestellwert = dt.Columns[ColName_fpMinBestellwert];
			}
			else
			{
				//neue Table anlegen
				dt = new DataTable(TableName);
				// These types define what the constructor's casts expect: IDs and enum IDs as int,
				// BelegNr as long, amounts as decimal, and dates, texts and currency as string.
				colRabattID = dt.Columns.Add(ColName_RabattID, typeof(int));
				colTechposID = dt.Columns.Add(ColName_TechposID, typeof(int));
				colVariantenID = dt.Columns.Add(ColName_VariantenID, typeof(int));
				colKundenID = dt.Columns.Add(ColName_KundenID, typeof(int));
				colLieferantID = dt.Columns.Add(ColName_LieferantID, typeof(int));
				colLieferantenartikelID = dt.Columns.Add(ColName_LieferantenartikelID, typeof(int));
				colLieferzeit = dt.Columns.Add(ColName_Lieferzeit, typeof(decimal));
				colLieferzeitWE = dt.Columns.Add(ColName_LieferzeitWE, typeof(int));
				colfpPL1 = dt.Columns.Add(ColName_fpPL1, typeof(decimal));
				colfpPL2 = dt.Columns.Add(ColName_fpPL2, typeof(decimal));
				colfpPL3 = dt.Columns.Add(ColName_fpPL3, typeof(decimal));
				colfpPL4 = dt.Columns.Add(ColName_fpPL4, typeof(decimal));
				colfpPL5 = dt.Columns.Add(ColName_fpPL5, typeof(decimal));
				colfpPL6 = dt.Columns.Add(ColName_fpPL6, typeof(decimal));
				colfpAbMenge = dt.Columns.Add(ColName_fpAbMenge, typeof(decimal));
				colaBemerkung = dt.Columns.Add(ColName_aBemerkung, typeof(string));
				coldateVon = dt.Columns.Add(ColName_dateVon, typeof(string));
				coldateBis = dt.Columns.Add(ColName_dateBis, typeof(string));
				coleWaWiBereich = dt.Columns.Add(ColName_eWaWiBereich, typeof(int));
				coleRabattTyp = dt.Columns.Add(ColName_eRabattTyp, typeof(int));
				colBelegNr = dt.Columns.Add(ColName_BelegNr, typeof(long));
				colBelegTyp = dt.Columns.Add(ColName_BelegTyp, typeof(int));
				colKalkulationsschemaID = dt.Columns.Add(ColName_KalkulationsschemaID, typeof(int));
				colaKundenArtikelnummer = dt.Columns.Add(ColName_aKundenArtikelnummer, typeof(string));
				colWaehrung = dt.Columns.Add(ColName_Waehrung, typeof(string));
				colMinBestellwert = dt.Columns.Add(ColName_fpMinBestellwert, typeof(decimal));
				// The table is registered in ds only after all its columns exist, so a later call
				// finds it complete through the Contains branch.
				ds.Tables.Add(dt);
			}
			#endregion

			// The row stays detached until the final Rows.Add, so a failing assignment leaves the
			// table unchanged.
			DataRow row = dt.NewRow();

			// VariantenID receives ArtikelID and TechposID receives TechnologiePositionsID. The
			// constructor reads them back under the column names, not under the Rabatt property
			// names.
			row[colRabattID] 			= rabatt.ID;
			row[colTechposID]			= rabatt.TechnologiePositionsID;
			row[colVariantenID] 		= rabatt.ArtikelID;
			row[colKundenID] 			= rabatt.KundenID;
			row[colLieferantID]			= rabatt.LieferantID;
			row[colLieferantenartikelID]= rabatt.lieferantenartikelID;
			// A missing Lieferzeit is written as 0 for both the value and its unit. A Lieferzeit
			// without an AktEinheit writes its value and 0 for the unit.
			row[colLieferzeit] 			= rabatt.Lieferzeit == null ? 0 : rabatt.Lieferzeit.Wert;
			row[colLieferzeitWE]		= rabatt.Lieferzeit == null || rabatt.Lieferzeit.AktEinheit == null ? 0 : rabatt.Lieferzeit.AktEinheit.ID;
			// Preisliste positions 0 to 5 map to fpPL1 to fpPL6, so Preisliste must hold at least
			// six entries.
			row[colfpPL1]				= rabatt.Preisliste[0];
			row[colfpPL2]				= rabatt.Preisliste[1];
			row[colfpPL3]				= rabatt.Preisliste[2];
			row[colfpPL4]				= rabatt.Preisliste[3];
			row[colfpPL5]				= rabatt.Preisliste[4];
			row[colfpPL6]				= rabatt.Preisliste[5];
			row[colfpAbMenge] 			= rabatt.Menge;
			row[colaBemerkung]			= rabatt.Bemerkung;
			// Only the date part is kept, and a null date is written as the DB text for
			// DateTime.MinValue.
			row[coldateVon] 			= rabatt.DateVon == null ? DatabaseLibrary.DbTools.DateTimeToDBValue(DateTime.MinValue) : DatabaseLibrary.DbTools.DateTimeToDBValue(rabatt.DateVon.Date);
			row[coldateBis] 			= rabatt.DateBis == null ? DatabaseLibrary.DbTools.DateTimeToDBValue(DateTime.MinValue) : DatabaseLibrary.DbTools.DateTimeToDBValue(rabatt.DateBis.Date);
			// WaWiBereich is cast to EnumWrapper to obtain its ID, which the constructor turns
			// back through WaWiBereich.GetByID.
			row[coleWaWiBereich]		= ((WindowsControlLibrary.Base.EnumWrapper)rabatt.WaWiBereich).ID;
			row[coleRabattTyp]			= rabatt.RabattTyp.ID;
			// The BelegNr column holds PreisQuelle, and the BelegTyp column holds QuellBelegTyp as
			// an int.
			row[colBelegNr] 			= rabatt.PreisQuelle;
			row[colBelegTyp] 			= (int)rabatt.QuellBelegTyp;
			row[colKalkulationsschemaID]= rabatt.KalkulationsschemaID;
			// A null customer article number is stored as an empty string, which keeps the
			// constructor's string cast valid.
			row[colaKundenArtikelnummer]= rabatt.KundenArtikelnummer == null ? "" : rabatt.KundenArtikelnummer;
			row[colWaehrung]			= rabatt.Währung;
			row[colMinBestellwert]		= rabatt.MindestBestellwert;

			// The new row becomes the last row, so its index for the constructor is Rows.Count - 1
			// right after this call.
			dt.Rows.Add(row);
		}
	}

}
