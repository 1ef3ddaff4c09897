/*
 * Flattens one Prüfauftrag into two DataSets of display strings. One DataSet holds a single header
 * row for the order, and the other holds one row per Prüfanweisung of its Prüfplan. All work
 * happens in the constructor: each Init method adds its columns and then calls its Fill method, so
 * both tables are complete before the Positionen and Prüfauftrag properties hand them out. The
 * Fill methods are private and run only from there, so later changes to the Prüfauftrag are not
 * reflected in the tables.
 */
using System;
using System.Data;
using QMModul.OBRAVO;

using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;

namespace QMModul.Drucken
{
	/// <summary>
	/// Summary description for PrüfauftragDruck.
	/// </summary>
	public class PrüfauftragDruck
	{
		private Prüfauftrag prüfauftrag;
		private DataSet dsPositionen;
		private DataSet dsPrüfauftrag;
		private DataTable dtPositionen;
		private DataTable dtPrüfauftrag;

		#region Konstruktor
		public PrüfauftragDruck (Prüfauftrag Auftrag)
		{
			prüfauftrag = Auftrag;
			// Each DataSet holds exactly one table with the same name, and the properties return
			// the DataSets, not the tables.
			dsPrüfauftrag = new DataSet("Pruefauftrag");
			dsPositionen = new DataSet("Positionen");
			dtPrüfauftrag = new DataTable("Pruefauftrag");
			dtPositionen = new DataTable("Positionen");
			dsPrüfauftrag.Tables.Add(dtPrüfauftrag);
			dsPositionen.Tables.Add(dtPositionen);

			// Columns must exist before rows are added, because Rows.Add with an object array maps
			// values to columns by position.
			InitPrüfauftragTable();
			InitPositionenTable();
		}
		#endregion
		
		#region Methoden
		private void FillPositionenDataTable()
		{
			string attributiveingabe;
			string pruefmittel;
			string pruefort;
			string einheit;
			string sollwert;
			foreach (Prüfanweisung anweisung in prüfauftrag.Prüfplan.Anweisungen)
			{
				// Missing Prüfmittel, Prüfort or Einheit become "-", so these cells show a dash
				// instead of being empty.
				attributiveingabe = anweisung.Attributiv ? "attributiv" : "variabel";
				pruefmittel = anweisung.Prüfmittel != null ? anweisung.Prüfmittel.Bezeichnung : "-";
				pruefort = anweisung.Prüfort != null ? anweisung.Prüfort.Bezeichnung : "-";
				einheit = anweisung.Einheit != "" && anweisung.Einheit != null ? anweisung.Einheit : "-";
				// Attributive instructions carry their target as text in SollwertAttr, while
				// variable ones carry a number that is formatted with NKSMinAnzeige, as are
				// SpUmfang, UGW and OGW.
				sollwert = (anweisung.Attributiv) ? anweisung.SollwertAttr : WindowsControlLibrary.Misc.Format.NKSMinAnzeige(anweisung.Sollwert);
				
				// The array order must match the column order in InitPositionenTable; for example,
				// einheit is third because "Einheit" is the third column added.
				dtPositionen.Rows.Add(
			new object[] {anweisung.Nummer,     
			             anweisung.Merkmal,
			             einheit,
			             attributiveingabe,
			             WindowsControlLibrary.Misc.Format.NKSMinAnzeige(anweisung.SpUmfang),
			             sollwert,
			             WindowsControlLibrary.Misc.Format.NKSMinAnzeige(anweisung.UGW),
			             WindowsControlLibrary.Misc.Format.NKSMinAnzeige(anweisung.OGW),
			             anweisung.Frequenz,
			             pruefmittel,
			             pruefort});
			}
		}

		private void FillPrüfauftragDataTable()
		{
			string pruefer;
			// A missing Prüfer prints as "-". Bearbeiter has no such fallback, so it must be set
			// before this object is built.
			pruefer = (prüfauftrag.Prüfer != null) ? prüfauftrag.Prüfer.VollName : "-";
			dtPrüfauftrag.Rows.Add(
			new object[] {prüfauftrag.Nummer,     
			             prüfauftrag.Bezeichnung,
			             prüfauftrag.Bearbeiter.VollName,
			             ZephirDate.ToShortDateString(prüfauftrag.GültigVon),
			             ZephirDate.ToShortDateString(prüfauftrag.GültigBis),
			             prüfauftrag.Version.ToString(),
						 pruefer})
          ;
		}

		private void InitPositionenTable()
		{
			dtPositionen.Columns.Add ("Nummer",typeof(string));
			dtPositionen.Columns.Add ("Merkmal",typeof(string));
			dtPositionen.Columns.Add ("Einheit",typeof(string));
			dtPositionen.Columns.Add ("Prüfart",typeof(string));
			dtPositionen.Columns.Add ("Prüfumfang",typeof(string));
			dtPositionen.Columns.Add ("Sollwert",typeof(string));
			dtPositionen.Columns.Add ("UGW",typeof(string));
			dtPositionen.Columns.Add ("OGW",typeof(string));
			dtPositionen.Columns.Add ("Frequenz",typeof(string));
			dtPositionen.Columns.Add ("Prüfmittel",typeof(string));
			dtPositionen.Columns.Add ("Prüfort",typeof(string));
			FillPositionenDataTable();
		}

		private void InitPrüfauftragTable()
		{
			dtPrüfauftrag.Columns.Add ("Nummer",typeof(string));
			dtPrüfauftrag.Columns.Add ("Bezeichnung",typeof(string));
			dtPrüfauftrag.Columns.Add ("Bearbeiter",typeof(string));
			dtPrüfauftrag.Columns.Add ("gültig von",typeof(string));
			dtPrüfauftrag.Columns.Add ("gültig bis",typeof(string));
			// Version is the only column of this table not typed as string.
			dtPrüfauftrag.Columns.Add ("Version", typeof(int));
			dtPrüfauftrag.Columns.Add ("Prüfer", typeof(string));
			FillPrüfauftragDataTable();
		}
		#endregion

		#region Properties

		public System.Data.DataSet Positionen
		{
			get
			{
				return dsPositionen;
			}
		}

		public System.Data.DataSet Prüfauftrag
		{
			get
			{
				return dsPrüfauftrag;
			}
		}
		#endregion
	}
}
