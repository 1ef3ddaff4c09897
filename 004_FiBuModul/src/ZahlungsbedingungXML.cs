/*
 * Moves payment-term records between DataTable rows and plain fields. The constructor reads one
 * row by column name into the public fields, and AddZahlungsbedingung appends a Zahlungsbedingung
 * as a row to a DataSet, creating the table on first use. Both sides look up the same upper-cased
 * names and use matching column types, so a table built by AddZahlungsbedingung can be read back
 * by the constructor. The hidden flag travels as an Int32 of 1 or 0, not as a bool.
 */
using System;
using FiBuModul.Zahlungsbedingungen;
using System.Data;
using DatabaseLibrary.Dal;
using Fenvito.Dal;

namespace FiBuModul
{
	public partial class ZahlungsbedingungXML
	{
		/// <summary>
		/// The schema names are upper-cased once, at type initialisation, and both reading and
		/// writing use these copies.
		/// </summary>
		public static readonly string TableName = Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.TableName.ToUpper();
		public static readonly string ColName_ZBedID = Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.ZBedID.ColumnName.ToUpper();
		public static readonly string ColName_bHidden = Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.bHidden.ColumnName.ToUpper();
		public static readonly string ColName_aMatchcode = Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.aMatchcode.ColumnName.ToUpper();
		public static readonly string ColName_NettoTage = Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.NettoTage.ColumnName.ToUpper();
		public static readonly string ColName_SkontoTage = Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.SkontoTage.ColumnName.ToUpper();
		public static readonly string ColName_fpSkonto = Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.fpSkonto.ColumnName.ToUpper();
		public static readonly string ColName_fpSkonto2 = Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.fpSkonto2.ColumnName.ToUpper();
		public static readonly string ColName_SkontoTage2 = Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.SkontoTage2.ColumnName.ToUpper();
		public static readonly string ColName_aBeschreibung = Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.aBeschreibung.ColumnName.ToUpper();
		public static readonly string ColName_aBezeichnung = Fenvito.Dal.Schema.Tables.Zahlungsbedingungen.aBezeichnung.ColumnName.ToUpper();

		public int ZBedID;
		public bool bHidden;
		public string aMatchcode = "";
		public int NettoTage;
		public int SkontoTage;
		public decimal fpSkonto;
		public decimal fpSkonto2;
		public int SkontoTage2;
		public string aBeschreibung = "";
		public string aBezeichnung = "";

		/// <summary>
		/// The casts are direct, so a DBNull value or a column of another type throws, and an index
		/// beyond the row count throws as well.
		/// </summary>
		public ZahlungsbedingungXML(DataTable dt, int index)
		{
			ZBedID = (int)dt.Rows[index][dt.Columns[ColName_ZBedID]];
			// Only the stored value 1 gives true; for example, 0 or 2 both give false.
			bHidden = 1 == (int)dt.Rows[index][dt.Columns[ColName_bHidden]];
			// Only the matchcode is trimmed; Beschreibung and Bezeichnung are kept exactly as
			// stored.
			aMatchcode = ((string)dt.Rows[index][dt.Columns[ColName_aMatchcode]]).Trim();
			NettoTage = (int)dt.Rows[index][dt.Columns[ColName_NettoTage]];
			SkontoTage = (int)dt.Rows[index][dt.Columns[ColName_SkontoTage]];
			fpSkonto = (decimal)dt.Rows[index][dt.Columns[ColName_fpSkonto]];
			fpSkonto2 = (decimal)dt.Rows[index][dt.Columns[ColName_fpSkonto2]];
			SkontoTage2 = (int)dt.Rows[index][dt.Columns[ColName_SkontoTage2]];
			aBeschreibung = (string)dt.Rows[index][dt.Columns[ColName_aBeschreibung]];
			aBezeichnung = (string)dt.Rows[index][dt.Columns[ColName_aBezeichnung]];
		}

		/// <summary>
		/// Each call adds one row to the same table, so rows accumulate; nothing checks ZBedID, and
		/// adding the same ID twice yields two rows.
		/// </summary>
		public static void AddZahlungsbedingung(DataSet ds, Zahlungsbedingung zahlungsbedingung)
		{
			DataTable dt;
			DataColumn dcZBedID, dcbHidden, dcaMatchcode, dcNettoTage, dcSkontoTage, dcfpSkonto, dcfpSkonto2, dcSkontoTage2, dcaBeschreibung, dcaBezeichnung;

			// An existing table is reused as it is and is expected to already hold all ten
			// columns.
			if (ds.Tables.Contains(TableName) == true)
			{
				dt = ds.Tables[TableName];
				dcZBedID = dt.Columns[ColName_ZBedID];
				dcbHidden = dt.Columns[ColName_bHidden];
				dcaMatchcode = dt.Columns[ColName_aMatchcode];
				dcNettoTage = dt.Columns[ColName_NettoTage];
				dcSkontoTage = dt.Columns[ColName_SkontoTage];
				dcfpSkonto = dt.Columns[ColName_fpSkonto];
				dcfpSkonto2 = dt.Columns[ColName_fpSkonto2];
				dcSkontoTage2 = dt.Columns[ColName_SkontoTage2];
				dcaBeschreibung = dt.Columns[ColName_aBeschreibung];
				dcaBezeichnung = dt.Columns[ColName_aBezeichnung];
			}
			else
			{
				dt = new DataTable(TableName);
				// These column types match the casts in the constructor, Int32 for counts and the
				// flag and decimal for rates, so the rows written here can be read back.
				dcZBedID = dt.Columns.Add(ColName_ZBedID, typeof(Int32));
				dcbHidden = dt.Columns.Add(ColName_bHidden, typeof(Int32));
				dcaMatchcode = dt.Columns.Add(ColName_aMatchcode, typeof(string));
				dcNettoTage = dt.Columns.Add(ColName_NettoTage, typeof(Int32));
				dcSkontoTage = dt.Columns.Add(ColName_SkontoTage, typeof(Int32));
				dcfpSkonto = dt.Columns.Add(ColName_fpSkonto, typeof(decimal));
				dcfpSkonto2 = dt.Columns.Add(ColName_fpSkonto2, typeof(decimal));
				dcSkontoTage2 = dt.Columns.Add(ColName_SkontoTage2, typeof(Int32));
				dcaBeschreibung = dt.Columns.Add(ColName_aBeschreibung, typeof(string));
				dcaBezeichnung = dt.Columns.Add(ColName_aBezeichnung, typeof(string));

				ds.Tables.Add(dt);
			}

			DataRow dr = dt.NewRow();

			dr[dcZBedID] = zahlungsbedingung.ID;
			// The flag is encoded as 1 or 0 to fit the Int32 column and the constructor's check
			// for 1.
			dr[dcbHidden] = zahlungsbedingung.Hidden ? 1 : 0;
			dr[dcaMatchcode] = zahlungsbedingung.Matchcode.Trim();
			dr[dcNettoTage] = zahlungsbedingung.NettoTage;
			dr[dcSkontoTage] = zahlungsbedingung.SkontoTage;
			dr[dcfpSkonto] = zahlungsbedingung.SkontoSatz;
			dr[dcfpSkonto2] = zahlungsbedingung.SkontoSatz2;
			dr[dcSkontoTage2] = zahlungsbedingung.SkontoTage2;
			dr[dcaBeschreibung] = zahlungsbedingung.Beschreibung;
			dr[dcaBezeichnung] = zahlungsbedingung.Bezeichnung;

			// NewRow only creates a row with the table's schema; the row becomes part of the table
			// only through this Add.
			dt.Rows.Add(dr);
		}
	}
}
