using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WindowsControlLibrary.Änderungsverfolgung
{
	/// <summary>
	/// Übersicht über alle Änderungen eines Moduls (oder aller Module) in einem Zeitraum, aus der Tabelle history
	/// und den Zuordnungstabellen der Module.
	/// </summary>
	public class ÄnderungsübersichtFormular : Form
	{
		private readonly HistoryModul modul;
		private readonly WinFormsDateTimePicker dtpVon = new WinFormsDateTimePicker();
		private readonly WinFormsDateTimePicker dtpBis = new WinFormsDateTimePicker();
		private readonly Button buAnzeigen = new Button();
		private readonly ListView lvÄnderungen = new ListView();

		/// <param name="modul">Das Modul; null für alle Module.</param>
		public ÄnderungsübersichtFormular(HistoryModul modul)
		{
			this.modul = modul;
			Text = "Änderungsübersicht" + (modul == null ? "" : " - " + modul.Bezeichnung);
			StartPosition = FormStartPosition.CenterParent;
			Size = new Size(820, 520);
			dtpVon.Format = dtpBis.Format = DateTimePickerFormat.Short;
			dtpVon.SetBounds(8, 8, 120, 20);
			dtpBis.SetBounds(136, 8, 120, 20);
			dtpVon.Value = DateTime.Today.AddDays(-30);
			dtpBis.Value = DateTime.Today;
			buAnzeigen.Text = "Anzeigen";
			buAnzeigen.SetBounds(264, 7, 90, 23);
			buAnzeigen.Click += delegate { Füllen(); };
			lvÄnderungen.View = View.Details;
			lvÄnderungen.FullRowSelect = true;
			lvÄnderungen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvÄnderungen.SetBounds(8, 38, 788, 432);
			lvÄnderungen.Columns.Add("Zeit", 130);
			lvÄnderungen.Columns.Add("Modul", 110);
			lvÄnderungen.Columns.Add("Datensatz", 80);
			lvÄnderungen.Columns.Add("Benutzer", 80);
			lvÄnderungen.Columns.Add("Art", 100);
			lvÄnderungen.Columns.Add("Feld", 120);
			lvÄnderungen.Columns.Add("Wert", 160);
			Controls.AddRange(new Control[] { dtpVon, dtpBis, buAnzeigen, lvÄnderungen });
			Load += delegate { Füllen(); };
		}

		private void Füllen()
		{
			List<HistoryModul> module = new List<HistoryModul>();
			if (modul != null)
				module.Add(modul);
			else
				module.AddRange(HistoryModul.GetValues());
			lvÄnderungen.BeginUpdate();
			lvÄnderungen.Items.Clear();
			foreach (HistoryModul m in module) {
				string sql = "SELECT h.dateZeit, z." + m.ObjektSpalte + " AS DatensatzID, h.UserID, h.eStatus, h.aFeld, h.aWert FROM history h JOIN " +
					m.Zuordnungstabelle + " z ON z.HistoryID=h.HistoryID WHERE h.dateZeit>=@von AND h.dateZeit<@bis ORDER BY h.dateZeit";
				try {
					using (IDataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx(sql,
						new Parameter("von", dtpVon.Value.Date), new Parameter("bis", dtpBis.Value.Date.AddDays(1)))) {
						while (dr.Read()) {
							ListViewItem lvi = new ListViewItem(dr.GetDateTime("dateZeit").ToString("g"));
							lvi.SubItems.Add(m.Bezeichnung);
							lvi.SubItems.Add(dr.GetNullsafeInt("DatensatzID").ToString());
							lvi.SubItems.Add(dr.GetNullsafeInt("UserID").ToString());
							lvi.SubItems.Add(((History.Status)dr.GetInt32("eStatus")).ToString());
							lvi.SubItems.Add(dr.GetNullsafeString("aFeld"));
							lvi.SubItems.Add(dr.GetNullsafeString("aWert"));
							lvÄnderungen.Items.Add(lvi);
						}
					}
				}
				catch (Exception ex) {
					// a module whose assignment table is missing in this database shows no rows
					System.Diagnostics.Trace.WriteLine("Änderungsübersicht " + m.Bezeichnung + ": " + ex.Message);
				}
			}
			lvÄnderungen.EndUpdate();
		}
	}
}
