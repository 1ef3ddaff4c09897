/*
 * Builds two DataSets from one Stichprobe. The first is a one-row summary with its number, date,
 * Prüfer and the counts of all, in-order and faulty measurements. The second has one row per
 * Messwert with its number, formatted actual value and result. Everything is computed in the
 * constructor through Init and then Fill, and the properties only return the prepared DataSets.
 */
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using QMModul.OBRAVO;
using QMModul.QDE;
using WindowsControlLibrary;
using PersonalModul;
using WindowsControlLibrary.Misc;

namespace QMModul.Drucken
{
	/// <summary>
	/// Summary description for StichprobeDruck.
	/// </summary>
	public class StichprobeDruck
	{
		#region Variablen
		private Stichprobe stichprobe;
		private DataSet dsMesswerte;
		private DataSet dsStichprobe;
		private DataTable dtMesswerte;
		private DataTable dtStichprobe;
		#endregion

		#region Konstruktor
		public StichprobeDruck (Stichprobe Stichprobe)
		{
			stichprobe = Stichprobe;
			dsStichprobe = new DataSet("Stichprobe");
			dtStichprobe = new DataTable("Stichprobe");
			dsMesswerte = new DataSet("Messwerte");
			dtMesswerte = new DataTable("Messwerte");
			dsStichprobe.Tables.Add(dtStichprobe);
			dsMesswerte.Tables.Add(dtMesswerte);

			InitStichprobenTable();
			InitMesswertTable();
		}
		#endregion
		#region Methoden
		private void FillMesswertTable()
		{
			// Both branches below assign this, so every row gets the value of its own Messwert.
			string istwert = "";
			foreach (Messwert mw in stichprobe.Messwerte)
			{
				// Attributive values are already text, while variable values are numeric and
				// formatted with NKSMinAnzeige.
				if (mw.Attributiv)
				{
					istwert = mw.IstWertAttributiv;
				} else
				{
					istwert = WindowsControlLibrary.Misc.Format.NKSMinAnzeige(mw.IstWertVariabel);
				}
				dtMesswerte.Rows.Add(
			new object[] {mw.Nummer.ToString(),istwert,mw.Ergebnis.ToString()
									 })
          ;				
			}
		}

		private void FillStichprobenTable()
		{
			// The in-order count is derived, not read: for example, 10 Messwerte with
			// Statistik.Fehler 3 gives io = 7.
			int messwerte = stichprobe.Messwerte.Count;
			int fehler = stichprobe.Statistik.Fehler;
			int io = messwerte - fehler;
			
			// A missing Prüfer becomes an empty string. Values follow the column order of
			// InitStichprobenTable, and the three counts go into its int columns.
			dtStichprobe.Rows.Add(
			new object[] {stichprobe.Nummer.ToString(),stichprobe.Datum.ToShortDateString(),stichprobe.Prüfer == null ? "" : stichprobe.Prüfer.VollName,
			             messwerte,io,
						 fehler
						 })
          ;

		}
		private void InitMesswertTable()
		{
			dtMesswerte.Columns.Add ("Nummer",typeof(string));
			dtMesswerte.Columns.Add ("Messwert",typeof(string));
			dtMesswerte.Columns.Add ("Ergebnis",typeof(string));
			FillMesswertTable();
		}

		private void InitStichprobenTable()
		{
			dtStichprobe.Columns.Add ("Nummer",typeof(string));
			dtStichprobe.Columns.Add ("Datum",typeof(string));
			dtStichprobe.Columns.Add ("Prüfer",typeof(string));
			dtStichprobe.Columns.Add ("Messwerte",typeof(int));
			dtStichprobe.Columns.Add ("MesswerteIO",typeof(int));
			dtStichprobe.Columns.Add ("MesswerteNIO",typeof(int));
			FillStichprobenTable();
		}
		#endregion

		#region Properties
		public DataSet Messwerte
		{
			get
			{
				return dsMesswerte;
			}
		}

		public DataSet Stichproben
		{
			get
			{
				return dsStichprobe;
			}
		}
		#endregion
	}
}
