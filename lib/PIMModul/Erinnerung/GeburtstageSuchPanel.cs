using System;
using System.Collections;
using System.Windows.Forms;

using DatabaseLibrary;

using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace PIMModul.Erinnerung
{
	/// <summary>
	/// Geburtstage der aktiven Mitarbeiter (Tabelle personal) in den nächsten Tagen, nächster zuerst;
	/// die Zeilen tragen die PersID im Tag.
	/// </summary>
	public class GeburtstageSuchPanel : SuchPanel
	{
		private ZephirNumericUpDown nudTage;
		private ZephirLabel laTage;
		private ZephirLabel laErgebnis;
		private ZephirListView lvGeburtstage;
		private ColumnHeader chDatum;
		private ColumnHeader chName;
		private ColumnHeader chVorname;
		private ColumnHeader chAlter;

		public GeburtstageSuchPanel()
		{
			InitializeComponent();
			if (User.Current == null)
				return;
			lvGeburtstage.SetColumnTypes(ZephirColumnTypes.String, ZephirColumnTypes.String, ZephirColumnTypes.String, ZephirColumnTypes.Text);
			SucheBeginnen();
		}

		public override ZephirListView ActiveListView
		{
			get { return lvGeburtstage; }
		}

		public override void SuchfeldFokussieren()
		{
			nudTage.Focus();
		}

		public override void SucheBeginnen()
		{
			if (dbConn == null)
				return;
			DateTime heute = DateTime.Today;
			int tage = (int)nudTage.Value;
			ArrayList treffer = new ArrayList();
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT PersID, aName, aVName, dateGeburtstag FROM personal WHERE bMitarbeiternochaktiv=1 AND dateGeburtstag IS NOT NULL"))
			{
				while (rd.Read())
				{
					DateTime geb = rd.GetDateTime("dateGeburtstag");
					DateTime nächster = NächsterGeburtstag(geb, heute);
					if ((nächster - heute).TotalDays > tage)
						continue;
					ListViewItem lvi = new ListViewItem(new string[] { nächster.ToShortDateString(), rd.GetString("aName"), rd.GetString("aVName"), (nächster.Year - geb.Year).ToString() });
					lvi.Tag = rd.GetInt32("PersID");
					treffer.Add(new object[] { nächster, lvi });
				}
			}
			treffer.Sort(new TerminVergleich());
			lvGeburtstage.BeginUpdate();
			lvGeburtstage.Items.Clear();
			foreach (object[] t in treffer)
				lvGeburtstage.Items.Add((ListViewItem)t[1]);
			lvGeburtstage.EndUpdate();
			DisplayResultStatus(laErgebnis, treffer.Count);
		}

		/// <summary>
		/// Die Bedingung (" AND ...") auf dateGeburtstag für Geburtstage von Von bis Bis (Datenbankwerte
		/// des ins Jahr von Heute verschobenen Fensters, DayOffset Tage verschoben).
		/// </summary>
		public static string GetZeitBedingung(string Von, string Bis, DateTime Heute, int DayOffset)
		{
			string jahrestag = "DATE_ADD(DATE_ADD(dateGeburtstag, INTERVAL " + Heute.Year.ToString() + "-YEAR(dateGeburtstag) YEAR), INTERVAL " + DayOffset.ToString() + " DAY)";
			return " AND dateGeburtstag IS NOT NULL AND " + jahrestag + " BETWEEN " + Von + " AND " + Bis;
		}

		/// <summary>Der nächste Geburtstag ab heute (am 29.2. Geborene in anderen Jahren am 28.2.).</summary>
		public static DateTime NächsterGeburtstag(DateTime geburtstag, DateTime heute)
		{
			int jahr = heute.Year;
			DateTime d = new DateTime(jahr, geburtstag.Month, Math.Min(geburtstag.Day, DateTime.DaysInMonth(jahr, geburtstag.Month)));
			if (d < heute)
			{
				jahr++;
				d = new DateTime(jahr, geburtstag.Month, Math.Min(geburtstag.Day, DateTime.DaysInMonth(jahr, geburtstag.Month)));
			}
			return d;
		}

		private class TerminVergleich : IComparer
		{
			public int Compare(object x, object y)
			{
				return ((DateTime)((object[])x)[0]).CompareTo((DateTime)((object[])y)[0]);
			}
		}

		private void nudTage_ValueChanged(object sender, EventArgs e)
		{
			SucheBeginnen();
		}

		private void InitializeComponent()
		{
			this.laTage = new ZephirLabel();
			this.nudTage = new ZephirNumericUpDown();
			this.laErgebnis = new ZephirLabel();
			this.lvGeburtstage = new ZephirListView();
			this.chDatum = new ColumnHeader();
			this.chName = new ColumnHeader();
			this.chVorname = new ColumnHeader();
			this.chAlter = new ColumnHeader();
			Panel kopf = new Panel();
			this.SuspendLayout();

			this.laTage.Location = new System.Drawing.Point(8, 10);
			this.laTage.Size = new System.Drawing.Size(120, 18);
			this.laTage.Text = Sprachtools.Translate("Nächste Tage:");
			this.nudTage.Location = new System.Drawing.Point(130, 8);
			this.nudTage.Size = new System.Drawing.Size(60, 20);
			this.nudTage.Minimum = 0;
			this.nudTage.Maximum = 366;
			this.nudTage.Value = 14;
			this.nudTage.ValueChanged += new EventHandler(this.nudTage_ValueChanged);
			this.laErgebnis.Location = new System.Drawing.Point(8, 36);
			this.laErgebnis.Size = new System.Drawing.Size(240, 18);

			this.chDatum.Text = Sprachtools.Translate("Geburtstag");
			this.chDatum.Width = 90;
			this.chName.Text = Sprachtools.Translate("Name");
			this.chName.Width = 180;
			this.chVorname.Text = Sprachtools.Translate("Vorname");
			this.chVorname.Width = 160;
			this.chAlter.Text = Sprachtools.Translate("Alter");
			this.chAlter.Width = 60;
			this.lvGeburtstage.Columns.AddRange(new ColumnHeader[] { this.chDatum, this.chName, this.chVorname, this.chAlter });
			this.lvGeburtstage.Dock = DockStyle.Fill;
			this.lvGeburtstage.FullRowSelect = true;
			this.lvGeburtstage.HideSelection = false;
			this.lvGeburtstage.MultiSelect = false;
			this.lvGeburtstage.View = View.Details;

			kopf.Dock = DockStyle.Top;
			kopf.Height = 60;
			kopf.Controls.AddRange(new Control[] { this.laTage, this.nudTage, this.laErgebnis });
			this.Controls.Add(this.lvGeburtstage);
			this.Controls.Add(kopf);
			this.Name = "GeburtstageSuchPanel";
			this.ResumeLayout(false);
		}
	}
}
