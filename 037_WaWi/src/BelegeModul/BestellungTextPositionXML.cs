/*
 * Maps the text positions of an order to and from rows of an ADO.NET DataTable named after the
 * schema table bestellungtextpositionen in upper case. AddBestellungTextPosition appends one row
 * built from a BestellungTextPosition and creates the table with its seven columns on first use.
 * The constructor reads one row back into public fields. Both directions use the same column name
 * constants, so they stay aligned. The format type is stored as its integer ID and turned back
 * into a FormatPositionsTyp through GetByID.
 */
using System;
using System.Data;
using DatabaseLibrary;
using WindowsControlLibrary;
using Fenvito.Dal.Schema;

namespace BelegeModul
{
    public class BestellungTextPositionXML: IPositionXML
    {
        #region Table-/ColumnNames
        /// <summary>
        /// All names are upper-cased from the schema, so every read and write in this class goes
        /// through these constants rather than literal names.
        /// </summary>
        public static readonly string TableName = Fenvito.Dal.Schema.Tables.Bestellungtextpositionen.TableName.ToUpper();		
        
		
        public static readonly string ColName_BestellungTextPositionenID = Fenvito.Dal.Schema.Tables.Bestellungtextpositionen.BestellungTextPositionenID.ColumnName.ToUpper();		
		
        public static readonly string ColName_BestellungID = Fenvito.Dal.Schema.Tables.Bestellungtextpositionen.BestellungID.ColumnName.ToUpper();		
		
        public static readonly string ColName_QuellBelegID = Fenvito.Dal.Schema.Tables.Bestellungtextpositionen.QuellBelegID.ColumnName.ToUpper();		
		
        public static readonly string ColName_BelegPosition = Fenvito.Dal.Schema.Tables.Bestellungtextpositionen.BelegPosition.ColumnName.ToUpper();		
		
        public static readonly string ColName_eFormatPositionsTyp = Fenvito.Dal.Schema.Tables.Bestellungtextpositionen.eFormatPositionsTyp.ColumnName.ToUpper();		
		
        public static readonly string ColName_aBezeichnung = Fenvito.Dal.Schema.Tables.Bestellungtextpositionen.aBezeichnung.ColumnName.ToUpper();		
		
        public static readonly string ColName_aText = Fenvito.Dal.Schema.Tables.Bestellungtextpositionen.aText.ColumnName.ToUpper();		
        #endregion
	
        public int BestellungTextPositionenID;
        public int BestellungID;
        public int QuellBelegID;


        private int __BelegPosition;
        /// <summary>
        /// Only the constructor sets the backing field, so the position is read-only after loading.
        /// </summary>
        public int BelegPosition { get { return __BelegPosition; } }
        /// <summary>
        /// The only constructor overwrites these initial values from the row.
        /// </summary>
        public FormatPositionsTyp eFormatPositionsTyp = FormatPositionsTyp.NurText;
        public string aBezeichnung = "";
        public string aText = "";

        public BestellungTextPositionXML(DataTable dt, int index) 
		{
			// Each cell is unboxed with a direct cast, so a DBNull or differently typed value
			// throws an InvalidCastException instead of falling back to a default.
			BestellungTextPositionenID = (int)dt.Rows[index][dt.Columns[ColName_BestellungTextPositionenID]];
			BestellungID = (int)dt.Rows[index][dt.Columns[ColName_BestellungID]];
			QuellBelegID = (int)dt.Rows[index][dt.Columns[ColName_QuellBelegID]];
			__BelegPosition = (int)dt.Rows[index][dt.Columns[ColName_BelegPosition]];
			eFormatPositionsTyp = FormatPositionsTyp.GetByID((int)dt.Rows[index][dt.Columns[ColName_eFormatPositionsTyp]]);
			aBezeichnung = (string)dt.Rows[index][dt.Columns[ColName_aBezeichnung]];
			aText = (string)dt.Rows[index][dt.Columns[ColName_aText]];
		}
		
		
        public static void AddBestellungTextPosition(DataSet ds, BestellungTextPosition textpos) 
		{
			DataColumnCollection clmns;
			// A DataSet holds this table at most once; later calls reuse its existing columns and
			// only add a row.
			if (ds.Tables.Contains(TableName)) 
			{
				clmns = ds.Tables[TableName].Columns;
			} 
			else 
			{
				var dt = new DataTable(TableName);
				
				clmns = dt.Columns;
					
				clmns.Add(ColName_BestellungTextPositionenID, typeof(int));
					
				clmns.Add(ColName_BestellungID, typeof(int));
					
				clmns.Add(ColName_QuellBelegID, typeof(int));
					
				clmns.Add(ColName_BelegPosition, typeof(int));
					
				clmns.Add(ColName_eFormatPositionsTyp, typeof(int));
					
				clmns.Add(ColName_aBezeichnung, typeof(string));
					
				clmns.Add(ColName_aText, typeof(string));
					
				ds.Tables.Add(dt);
			}
			
			// NewRow gives a row with the table's schema that is not yet part of it; the Add at
			// the end attaches it.
			DataRow row = ds.Tables[TableName].NewRow();
			
			row[clmns[ColName_BestellungTextPositionenID]] = textpos.ID;
			
			row[clmns[ColName_BestellungID]] = textpos.Beleg.ID;
			
			row[clmns[ColName_QuellBelegID]] = textpos.QuellBelegID;
			
			row[clmns[ColName_BelegPosition]] = textpos.BelegPosition;
			
			// Only the integer ID of the format type is stored, matching the GetByID lookup in the
			// constructor.
			row[clmns[ColName_eFormatPositionsTyp]] = textpos.FormatPositionsTyp.ID;
			
			row[clmns[ColName_aBezeichnung]] = textpos.Bezeichnung;
			
			// The text column receives the position's Rtf content, which the constructor later
			// reads back into aText.
			row[clmns[ColName_aText]] = textpos.Rtf;
			
			ds.Tables[TableName].Rows.Add(row);
		}
    }
}
