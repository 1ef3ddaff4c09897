/*
 * Converts base article images to and from a DataSet table. AddBasisartikelImage adds one row per
 * call with the article ID and the image bytes as Base64 text, and it creates the table on first
 * use. The constructor reads the row at a given index and decodes the Base64 text back to bytes.
 * Both sides use the same static table and column names, which are the upper-cased schema names,
 * so a table written by one can be read by the other.
 */
using System;
using System.Data;
using Fenvito.Dal;
using Schema = Fenvito.Dal.Schema;
using WaWi.Artikel.Artikelstamm;

namespace WaWi.Artikel
{
	public class BasisartikelImageXML
	{
		public int     BasisArtikelID;
		public byte[]	bLobbild; 

		public BasisartikelImageXML(DataTable dt, int index)
		{
			// The index must be a valid row index, and the image cell must hold a valid Base64
			// string, or the cast or the decoding throws.
			BasisArtikelID =(int)dt.Rows[index][dt.Columns[ColName_BasisArtikelID]];
			bLobbild =Convert.FromBase64String((string)dt.Rows[index][dt.Columns[ColName_bLobbild]]);
		}

		public static readonly string TableName           = Schema.Tables.BasisartikelBilder.TableName.ToUpper();
		public static readonly string ColName_BasisArtikelID = Schema.Tables.BasisartikelBilder.BasisArtikelID.ColumnName.ToUpper();
		public static readonly string ColName_bLobbild      = Schema.Tables.BasisartikelBilder.bLobbild.ColumnName.ToUpper();	

		public static void AddBasisartikelImage(DataSet ds, BasisArtikel basisartikel)
		{
			// An article without image data adds no row, and if the table does not exist yet, it
			// is not created.
			if(basisartikel.ImageData==null) return;

			System.Data.DataTable dt;
			DataColumn dc_BasisartikelIDColumn, dc_BasisartikelImage;
			if (ds.Tables.Contains(TableName))
			{
				// Zeilen in bestehende Tabelle einfügen
				dt=ds.Tables[TableName];
				dc_BasisartikelIDColumn =dt.Columns[ColName_BasisArtikelID];
				dc_BasisartikelImage =dt.Columns[ColName_bLobbild];
			}
			else
			{
				// Neue Tabelle erstellen
				dt=new System.Data.DataTable(TableName);
				dc_BasisartikelIDColumn=dt.Columns.Add(ColName_BasisArtikelID, typeof(Int32));
				dc_BasisartikelImage	=dt.Columns.Add(ColName_bLobbild, typeof(string));
				
				ds.Tables.Add(dt);
			}

			System.Data.DataRow dr=dt.NewRow();
			dr[dc_BasisartikelIDColumn]=basisartikel.ID;
			dr[dc_BasisartikelImage]=Convert.ToBase64String(basisartikel.ImageData);
			dt.Rows.Add(dr);
		}

	}
}
