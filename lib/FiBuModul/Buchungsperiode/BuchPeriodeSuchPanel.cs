using System;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Buchungsperiode
{
	/// <summary>
	/// Die Buchungsperioden (Tabelle buchungsperiode), nach Jahr und Nummer; der Tag jeder Zeile ist die PeriodeID.
	/// </summary>
	public class BuchPeriodeSuchPanel : SuchPanel
	{
		private ZephirListView lvPerioden;
		private ColumnHeader chJahr;
		private ColumnHeader chMonat;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chStatus;
		private ColumnHeader chGesperrt;
		private Label lbErgebnis;
		private int displayMax = 5000;

		public BuchPeriodeSuchPanel()
		{
			lvPerioden = new ZephirListView();
			chJahr = new ColumnHeader { Text = Sprachtools.Translate("Jahr"), Width = 60 };
			chMonat = new ColumnHeader { Text = Sprachtools.Translate("Monat"), Width = 60 };
			chBezeichnung = new ColumnHeader { Text = Sprachtools.Translate("Bezeichnung"), Width = 160 };
			chStatus = new ColumnHeader { Text = Sprachtools.Translate("Status"), Width = 110 };
			chGesperrt = new ColumnHeader { Text = Sprachtools.Translate("Gesperrt"), Width = 70 };
			lvPerioden.Columns.AddRange(new[] { chJahr, chMonat, chBezeichnung, chStatus, chGesperrt });
			lvPerioden.View = View.Details;
			lvPerioden.FullRowSelect = true;
			lvPerioden.MultiSelect = false;
			lvPerioden.HideSelection = false;
			lvPerioden.Dock = DockStyle.Fill;
			lbErgebnis = new Label { Dock = DockStyle.Bottom, Height = 18 };
			Controls.Add(lvPerioden);
			Controls.Add(lbErgebnis);
		}

		/// <summary>
		/// Höchstzahl der angezeigten Perioden.
		/// </summary>
		public int DisplayMax
		{
			get { return displayMax; }
			set { displayMax = value; }
		}

		public ZephirListView PeriodeListView
		{
			get { return lvPerioden; }
		}

		public override ZephirListView ActiveListView
		{
			get { return lvPerioden; }
		}

		public override void SucheBeginnen()
		{
			if (dbConn == null && User != null)
				dbConn = User.Datenbankverbindung;
			if (dbConn == null)
				return;
			lvPerioden.BeginUpdate();
			lvPerioden.Items.Clear();
			int anzahl = 0;
			using (IDataReaderEx rd = dbConn.getResultReaderEx("SELECT PeriodeID, Jahr, Monat, aBezeichnung, eStatus, bGesperrt FROM buchungsperiode ORDER BY Jahr, Nummer"))
			{
				while (rd.Read() && anzahl < displayMax)
				{
					ListViewItem lvi = new ListViewItem(new string[lvPerioden.Columns.Count]);
					lvi.SubItems[chJahr.Index].Text = rd.GetInt32("Jahr").ToString();
					lvi.SubItems[chMonat.Index].Text = rd.GetString("Monat");
					lvi.SubItems[chBezeichnung.Index].Text = rd.GetString("aBezeichnung");
					lvi.SubItems[chStatus.Index].Text = BPStatus.GetByID(rd.GetInt32("eStatus")).Bezeichnung;
					lvi.SubItems[chGesperrt.Index].Text = rd.GetBoolean("bGesperrt") ? Sprachtools.Translate("ja") : "";
					lvi.Tag = rd.GetInt32("PeriodeID");
					lvPerioden.Items.Add(lvi);
					anzahl++;
				}
			}
			lvPerioden.EndUpdate();
			DisplayResultStatus(lbErgebnis, anzahl);
		}

		public override void SuchfeldFokussieren()
		{
			lvPerioden.Focus();
		}

		public override void Listenwechsel()
		{
			EnsureListViewSelected(lvPerioden);
			lvPerioden.Focus();
		}
	}
}
