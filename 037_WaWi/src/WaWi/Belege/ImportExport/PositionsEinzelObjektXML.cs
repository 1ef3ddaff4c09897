/*
 * Converts single article objects of order article positions (serial, batch, drawing number,
 * dates, purchase price, quantity, storage location) to and from rows of a DataTable named after
 * the upper-cased Bestellungartikelobjekt table. The static AddPositionsEinzelObjekt appends one
 * row per object, creating the table with typed columns on the first call, and takes the position
 * and variant IDs from its caller rather than from the object. The constructor reads one row back
 * by index; it depends on the writer's column types, in particular on the three dates being stored
 * as strings produced by DbTools.DateTimeToDBValue and parsed back with Convert.ToDateTime. Column
 * lookups on both sides use the shared ColName_ constants.
 */
using System;
using System.Data;
using System.Linq;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using Schema = Fenvito.Dal.Schema;
using WaWi.Artikel;
using WaWi.Belege;
using WaWi.Belege.Base;
using WaWi.Belege.Serials;
using WaWi.Artikel.Lagerverwaltung;

namespace WaWi.Belege.ImportExport
{
	public class PositionsEinzelObjektXML
	{
		#region fields

		public int BestellungArtikelObjektID;
		public int BestellungArtikelPositionenID;
		public int VariantenID;
		public string aSerial = "";
		public int EtikettenProCharge = 0;
		public string aCharge = "";
		public decimal fpEKP = 0.0m;
		public decimal fpVKP = 0.0m;
		public string aZeichnungsnummer = "";
		public string aVersion = "";
		public string aBezeichnung = "";
		public string aBemerkungen = "";
		/// <summary>
		/// The three date fields start at DateTime.MinValue, the same value
		/// AddPositionsEinzelObjekt writes when the object has no date.
		/// </summary>
		public DateTime dateHerstellung = DateTime.MinValue;
		public DateTime dateVerfall = DateTime.MinValue;
		public DateTime dateEinkauf = DateTime.MinValue;
		public decimal fpMenge = 0.0m;
		/// <summary>
		/// Zero is the value written when the object has no Lagerplatz.
		/// </summary>
		public int LagerplatzID = 0;

        #endregion

        public static readonly string TableName = Schema.Tables.Bestellungartikelobjekt.TableName.ToUpper();

		public static readonly string ColName_BestellungArtikelObjektID = Schema.Tables.Bestellungartikelobjekt.BestellungArtikelObjektID.ColumnName.ToUpper();
		public static readonly string ColName_BestellungArtikelPositionenID = Schema.Tables.Bestellungartikelobjekt.BestellungArtikelPositionenID.ColumnName.ToUpper();
		public static readonly string ColName_VariantenID = Schema.Tables.Bestellungartikelobjekt.VariantenID.ColumnName.ToUpper();
		public static readonly string ColName_aSerial = Schema.Tables.Bestellungartikelobjekt.aSerial.ColumnName.ToUpper();
		public static readonly string ColName_aCharge = Schema.Tables.Bestellungartikelobjekt.aCharge.ColumnName.ToUpper();
		public static readonly string ColName_EtikettenProCharge = Schema.Tables.Bestellungartikelobjekt.EtikettenProCharge.ColumnName.ToUpper();
		public static readonly string ColName_aZeichnungsnummer = Schema.Tables.Bestellungartikelobjekt.aZeichnungsnummer.ColumnName.ToUpper();
		public static readonly string ColName_aVersion = Schema.Tables.Bestellungartikelobjekt.aVersion.ColumnName.ToUpper();
		public static readonly string ColName_aBezeichnung = Schema.Tables.Bestellungartikelobjekt.aBezeichnung.ColumnName.ToUpper();
		public static readonly string ColName_aBemerkungen = Schema.Tables.Bestellungartikelobjekt.aBemerkungen.ColumnName.ToUpper();
		public static readonly string ColName_dateHerstellung = Schema.Tables.Bestellungartikelobjekt.dateHerstellung.ColumnName.ToUpper();
		public static readonly string ColName_dateVerfall = Schema.Tables.Bestellungartikelobjekt.dateVerfall.ColumnName.ToUpper();
		public static readonly string ColName_dateEinkauf = Schema.Tables.Bestellungartikelobjekt.dateEinkauf.ColumnName.ToUpper();
		public static readonly string ColName_fpEKP = Schema.Tables.Bestellungartikelobjekt.fpEKP.ColumnName.ToUpper();
		public static readonly string ColName_fpMenge = Schema.Tables.Bestellungartikelobjekt.fpMenge.ColumnName.ToUpper();
		public static readonly string ColName_LagerplatzID = Schema.Tables.Bestellungartikelobjekt.LagerplatzID.ColumnName.ToUpper();

        /// <summary>
        /// Every cell is cast to a fixed type, so a DBNull or a value of another type in any of the
        /// sixteen columns throws InvalidCastException.
        /// </summary>
        public PositionsEinzelObjektXML(DataTable dt, int index)
		{
			this.BestellungArtikelObjektID = (int)dt.Rows[index][dt.Columns[ColName_BestellungArtikelObjektID]];
			this.BestellungArtikelPositionenID = (int)dt.Rows[index][dt.Columns[ColName_BestellungArtikelPositionenID]];
			// The variant ID read here is the one the caller passed to AddPositionsEinzelObjekt,
			// not a value held by the object.
			this.VariantenID = (int)dt.Rows[index][dt.Columns[ColName_VariantenID]];
			this.aSerial = (String)dt.Rows[index][dt.Columns[ColName_aSerial]];
			this.EtikettenProCharge = (int)dt.Rows[index][dt.Columns[ColName_EtikettenProCharge]];
			this.aCharge = (String)dt.Rows[index][dt.Columns[ColName_aCharge]];
			this.aZeichnungsnummer = (String)dt.Rows[index][dt.Columns[ColName_aZeichnungsnummer]];
			this.aVersion = (String)dt.Rows[index][dt.Columns[ColName_aVersion]];
			this.aBezeichnung = (String)dt.Rows[index][dt.Columns[ColName_aBezeichnung]];
			this.aBemerkungen = (String)dt.Rows[index][dt.Columns[ColName_aBemerkungen]];
			// The date columns are typed string, hence the cast to String before parsing;
			// Convert.ToDateTime parses with the current culture, so the stored text must be in a
			// form that culture accepts.
			this.dateHerstellung = Convert.ToDateTime((String)dt.Rows[index][dt.Columns[ColName_dateHerstellung]]);
			this.dateVerfall = Convert.ToDateTime((String)dt.Rows[index][dt.Columns[ColName_dateVerfall]]);
			this.dateEinkauf = Convert.ToDateTime((String)dt.Rows[index][dt.Columns[ColName_dateEinkauf]]);
			// These casts need the cells to hold decimal values, as the writer's decimal-typed
			// columns give them.
			this.fpEKP = (decimal)dt.Rows[index][dt.Columns[ColName_fpEKP]];
			this.fpMenge = (decimal)dt.Rows[index][dt.Columns[ColName_fpMenge]];
			this.LagerplatzID = (int)dt.Rows[index][dt.Columns[ColName_LagerplatzID]];
		}


		/// <summary>
		/// obj supplies the object's own values, while bestellungArtikelPositionenID and
		/// variantenID are written as given and become the link from this row to its article
		/// position and variant.
		/// </summary>
		public static void AddPositionsEinzelObjekt(DataSet ds, PositionsEinzelObjekt obj, int bestellungArtikelPositionenID, int variantenID)
		{

			DataTable table;
			DataColumn tbl_BestellungArtikelObjektID;
			DataColumn tbl_BestellungArtikelPositionenID;
			DataColumn tbl_VariantenID;
			DataColumn tbl_aSerial;
			DataColumn tbl_aCharge;
			DataColumn tbl_EtikettenProCharge;
			DataColumn tbl_aZeichnungsnummer;
			DataColumn tbl_aVersion;
			DataColumn tbl_aBezeichnung;
			DataColumn tbl_aBemerkungen;
			DataColumn tbl_dateHerstellung;
			DataColumn tbl_dateVerfall;
			DataColumn tbl_dateEinkauf;
			DataColumn tbl_fpEKP;
			DataColumn tbl_fpMenge;
			DataColumn tbl_LagerplatzID;


			// An existing table is used without checking its columns; if one of the sixteen is
			// absent, its DataColumn is null and the assignment to it below fails.
			if (ds.Tables.Contains(TableName))
			{
				table = ds.Tables[TableName];
				tbl_BestellungArtikelObjektID = table.Columns[ColName_BestellungArtikelObjektID];
				tbl_BestellungArtikelPositionenID = table.Columns[ColName_BestellungArtikelPositionenID];
				tbl_VariantenID = table.Columns[ColName_VariantenID];
				tbl_aSerial = table.Columns[ColName_aSerial];
				tbl_aCharge = table.Columns[ColName_aCharge];
				tbl_EtikettenProCharge = table.Columns[ColName_EtikettenProCharge];
				tbl_aZeichnungsnummer = table.Columns[ColName_aZeichnungsnummer];
				tbl_aVersion = table.Columns[ColName_aVersion];
				tbl_aBezeichnung = table.Columns[ColName_aBezeichnung];
				tbl_aBemerkungen = table.Columns[ColName_aBemerkungen];
				tbl_dateHerstellung = table.Columns[ColName_dateHerstellung];
				tbl_dateVerfall = table.Columns[ColName_dateVerfall];
				tbl_dateEinkauf = table.Columns[ColName_dateEinkauf];
				tbl_fpEKP = table.Columns[ColName_fpEKP];
				tbl_fpMenge = table.Columns[ColName_fpMenge];
				tbl_LagerplatzID = table.Columns[ColName_LagerplatzID];
			}
			else
			{
				table = new DataTable(TableName);
				// Column order does not matter to the reader, which looks every column up by name.
				tbl_BestellungArtikelObjektID = table.Columns.Add(ColName_BestellungArtikelObjektID, typeof(int));
				tbl_BestellungArtikelPositionenID = table.Columns.Add(ColName_BestellungArtikelPositionenID, typeof(int));
				tbl_VariantenID = table.Columns.Add(ColName_VariantenID, typeof(int));
				tbl_aSerial = table.Columns.Add(ColName_aSerial, typeof(string));
				tbl_aCharge = table.Columns.Add(ColName_aCharge, typeof(string));
				tbl_EtikettenProCharge = table.Columns.Add(ColName_EtikettenProCharge, typeof(int));
				tbl_aZeichnungsnummer = table.Columns.Add(ColName_aZeichnungsnummer, typeof(string));
				tbl_aVersion = table.Columns.Add(ColName_aVersion, typeof(string));
				tbl_aBezeichnung = table.Columns.Add(ColName_aBezeichnung, typeof(string));
				tbl_aBemerkungen = table.Columns.Add(ColName_aBemerkungen, typeof(string));
				// Dates are kept as strings rather than DateTime columns; the constructor parses
				// them back with Convert.ToDateTime.
				tbl_dateHerstellung = table.Columns.Add(ColName_dateHerstellung, typeof(string));
				tbl_dateVerfall = table.Columns.Add(ColName_dateVerfall, typeof(string));
				tbl_dateEinkauf = table.Columns.Add(ColName_dateEinkauf, typeof(string));
				tbl_fpEKP = table.Columns.Add(ColName_fpEKP, typeof(decimal));
				tbl_fpMenge = table.Columns.Add(ColName_fpMenge, typeof(decimal));
				tbl_LagerplatzID = table.Columns.Add(ColName_LagerplatzID, typeof(int));

				ds.Tables.Add(table);
			}

			DataRow row = table.NewRow();
			// The object's own ID is copied, so rows carry the IDs that the objects had when they
			// were written.
			row[tbl_BestellungArtikelObjektID] = obj.BestellungArtikelObjektID;
			row[tbl_BestellungArtikelPositionenID] = bestellungArtikelPositionenID;
			row[tbl_VariantenID] = variantenID;
			row[tbl_aSerial] = obj.Serial;
			row[tbl_aCharge] = obj.Charge;
			row[tbl_EtikettenProCharge] = obj.EtikettenProCharge;
			row[tbl_aZeichnungsnummer] = obj.Zeichnungsnummer;
			row[tbl_aVersion] = obj.Version;
			row[tbl_aBezeichnung] = obj.Bezeichnung;
			row[tbl_aBemerkungen] = obj.Bemerkungen;
			// A missing date is written as the DB value of DateTime.MinValue; otherwise .Date
			// drops the time, so a production time of 14:30 on a given day is stored as midnight
			// of that day.
			row[tbl_dateHerstellung] = (obj.HerstellungsDatum == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(obj.HerstellungsDatum.Date));
			row[tbl_dateVerfall] = (obj.VerfallsDatum == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(obj.VerfallsDatum.Date));
			row[tbl_dateEinkauf] = (obj.EinkaufsDatum == null ? DbTools.DateTimeToDBValue(DateTime.MinValue) : DbTools.DateTimeToDBValue(obj.EinkaufsDatum.Date));
			row[tbl_fpEKP] = obj.EKP;
			row[tbl_fpMenge] = obj.Menge;
			// A missing storage location is written as 0, matching the field's default.
			row[tbl_LagerplatzID] = (obj.Lagerplatz == null ? 0 : obj.Lagerplatz.ID);
			// No check for an existing row with the same object ID is made, so each call appends a
			// new row even for an object written before.
			table.Rows.Add(row);
		}
	}
}
