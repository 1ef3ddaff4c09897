/*
 * Converts order text positions to and from rows of a DataTable whose name and column names are
 * the upper-cased names of the Bestellungtextpositionen table. The static
 * AddBestellungTextPosition appends one row per text position to a DataSet, creating the table and
 * its typed columns on the first call; the constructor reads one row back by index into public
 * fields. Reading works only on a table built this way, because each cell is looked up by the same
 * ColName_ constants and cast to the type the writer gave its column.
 */
using System;
using System.Data;
using System.Linq;
using Schema = Fenvito.Dal.Schema;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WaWi.Belege.Base;

namespace WaWi.Belege.ImportExport
{
	public class BestellungTextPositionXML : IPositionXML
	{
		#region fields

		public int BestellungTextPositionenID;
		public int BestellungID;
		public int QuellBelegID;
		/// <summary>
		/// Set only by the constructor and exposed through the read-only BelegPosition property.
		/// </summary>
		private int belegPosition;
		public int BelegPosition
		{
			get { return belegPosition; }
		}
		public WindowsControlLibrary.Belege.FormatPositionsTyp eFormatPositionsTyp = WindowsControlLibrary.Belege.FormatPositionsTyp.NurText;

		public string aBezeichnung = "";
		public string aText = "";

		#endregion


		/// <summary>
		/// Reader and writer both take names from these upper-cased constants, so a row written by
		/// AddBestellungTextPosition is found again by the constructor under the same keys.
		/// </summary>
		public static readonly string TableName = Schema.Tables.Bestellungtextpositionen.TableName.ToUpper();

		public static readonly string ColName_BestellungTextPositionenID = Schema.Tables.Bestellungtextpositionen.BestellungTextPositionenID.ColumnName.ToUpper();
		public static readonly string ColName_BestellungID = Schema.Tables.Bestellungtextpositionen.BestellungID.ColumnName.ToUpper();
		public static readonly string ColName_QuellBelegID = Schema.Tables.Bestellungtextpositionen.QuellBelegID.ColumnName.ToUpper();
		public static readonly string ColName_BelegPosition = Schema.Tables.Bestellungtextpositionen.BelegPosition.ColumnName.ToUpper();
		public static readonly string ColName_eFormatPositionsTyp = Schema.Tables.Bestellungtextpositionen.eFormatPositionsTyp.ColumnName.ToUpper();

		public static readonly string ColName_aBezeichnung = Schema.Tables.Bestellungtextpositionen.aBezeichnung.ColumnName.ToUpper();
		public static readonly string ColName_aText = Schema.Tables.Bestellungtextpositionen.aText.ColumnName.ToUpper();


		public BestellungTextPositionXML(DataTable dt, int index)
		{
			// Each cell is cast directly, so a DBNull or a differently typed value throws
			// InvalidCastException, and an index at or past the row count throws.
			this.BestellungTextPositionenID = (int)dt.Rows[index][dt.Columns[ColName_BestellungTextPositionenID]];
			this.BestellungID = (int)dt.Rows[index][dt.Columns[ColName_BestellungID]];
			this.QuellBelegID = (int)dt.Rows[index][dt.Columns[ColName_QuellBelegID]];
			this.belegPosition = (int)dt.Rows[index][dt.Columns[ColName_BelegPosition]];
			// The format type is stored as its integer ID and turned back into a
			// FormatPositionsTyp through GetByID.
			this.eFormatPositionsTyp = WindowsControlLibrary.Belege.FormatPositionsTyp.GetByID((int)dt.Rows[index][dt.Columns[ColName_eFormatPositionsTyp]]);

			this.aBezeichnung = (String)dt.Rows[index][dt.Columns[ColName_aBezeichnung]];
			// Receives the RTF content that AddBestellungTextPosition writes from textpos.Rtf.
			this.aText = (String)dt.Rows[index][dt.Columns[ColName_aText]];
		}


		public static void AddBestellungTextPosition(DataSet ds, BestellungTextPosition textpos)
		{
			DataTable table;
			DataColumn tbl_BestellungTextPositionenID;
			DataColumn tbl_BestellungID;
			DataColumn tbl_QuellBelegID;
			DataColumn tbl_BelegPosition;
			DataColumn tbl_eFormatPositionsTyp;

			DataColumn tbl_aBezeichnung;
			DataColumn tbl_aText;


			// An existing table is reused as it is, so it must already hold all seven columns; a
			// missing one gives a null DataColumn and the later row assignment through it fails.
			if (ds.Tables.Contains(TableName))
			{
				table = ds.Tables[TableName];
				tbl_BestellungTextPositionenID = table.Columns[ColName_BestellungTextPositionenID];
				tbl_BestellungID = table.Columns[ColName_BestellungID];
				tbl_QuellBelegID = table.Columns[ColName_QuellBelegID];
				tbl_BelegPosition = table.Columns[ColName_BelegPosition];
				tbl_eFormatPositionsTyp = table.Columns[ColName_eFormatPositionsTyp];

				tbl_aBezeichnung = table.Columns[ColName_aBezeichnung];
				tbl_aText = table.Columns[ColName_aText];
			}
			else
			{
				table = new DataTable(TableName);
				tbl_BestellungTextPositionenID = table.Columns.Add(ColName_BestellungTextPositionenID, typeof(int));
				tbl_BestellungID = table.Columns.Add(ColName_BestellungID, typeof(int));
				tbl_QuellBelegID = table.Columns.Add(ColName_QuellBelegID, typeof(int));
				tbl_BelegPosition = table.Columns.Add(ColName_BelegPosition, typeof(int));
				tbl_eFormatPositionsTyp = table.Columns.Add(ColName_eFormatPositionsTyp, typeof(int));

				tbl_aBezeichnung = table.Columns.Add(ColName_aBezeichnung, typeof(string));
				tbl_aText = table.Columns.Add(ColName_aText, typeof(string));

				// Once the table is in the DataSet, later calls take the branch above and append
				// to the same table.
				ds.Tables.Add(table);
			}

			DataRow row = table.NewRow();
			row[tbl_BestellungTextPositionenID] = textpos.ID;
			// The order ID is taken from the position's owning Beleg, not stored on the position
			// itself.
			row[tbl_BestellungID] = textpos.Beleg.ID;
			row[tbl_QuellBelegID] = textpos.QuellBelegID;
			row[tbl_BelegPosition] = textpos.BelegPosition;
			row[tbl_eFormatPositionsTyp] = textpos.FormatPositionsTyp.ID;

			row[tbl_aBezeichnung] = textpos.Bezeichnung;
			row[tbl_aText] = textpos.Rtf;
			// Rows.Add appends without checking for an existing row with the same ID, so calling
			// this twice for one position writes two rows.
			table.Rows.Add(row);
		}
	}
}
