using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace EDIFACT.StreamDB
{
	/// <summary>
	/// One import of distribution lists: the rows of distributionlist stamped with one DateImportiert
	/// (DistributionItem.Save stamps the day of the first save), their number, quantity and amount,
	/// and the span of their report and sales dates.
	/// </summary>
	public class DistributionImport
	{
		public DateTime Importdatum;
		public int Zeilen;
		public decimal Menge;
		public decimal Summe;
		public DateTime? ReportVon;
		public DateTime? ReportBis;
		public DateTime? VerkaufVon;
		public DateTime? VerkaufBis;

		/// <summary>
		/// All imports, newest first.
		/// </summary>
		public static List<DistributionImport> Laden(DB_Connection streamdbcon)
		{
			if (streamdbcon == null)
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Importhistorie: Keine gültige Datenbankverbindung übergeben."));
			List<DistributionImport> liste = new List<DistributionImport>();
			using (IDataReaderEx rd = streamdbcon.getResultReaderEx("SELECT DateImportiert, COUNT(*) AS Zeilen, SUM(Quantity) AS Menge, SUM(Subtotal) AS Summe, " +
				"MIN(ReportDate) AS ReportVon, MAX(ReportDate) AS ReportBis, MIN(SalesDate) AS VerkaufVon, MAX(SalesDate) AS VerkaufBis " +
				"FROM distributionlist WHERE DateImportiert IS NOT NULL GROUP BY DateImportiert ORDER BY DateImportiert DESC"))
			{
				while (rd.Read())
				{
					DistributionImport i = new DistributionImport();
					i.Importdatum = Convert.ToDateTime(rd["DateImportiert"]);
					i.Zeilen = Convert.ToInt32(rd["Zeilen"]);
					i.Menge = Convert.ToDecimal(rd["Menge"]);
					i.Summe = Convert.ToDecimal(rd["Summe"]);
					i.ReportVon = Datum(rd["ReportVon"]);
					i.ReportBis = Datum(rd["ReportBis"]);
					i.VerkaufVon = Datum(rd["VerkaufVon"]);
					i.VerkaufBis = Datum(rd["VerkaufBis"]);
					liste.Add(i);
				}
			}
			return liste;
		}

		/// <summary>
		/// The rows of this import.
		/// </summary>
		public List<DistributionItem> Zeilenliste(DB_Connection streamdbcon)
		{
			List<int> ids = new List<int>();
			using (IDataReaderEx rd = streamdbcon.getResultReaderEx("SELECT ID FROM distributionlist WHERE DateImportiert=@Datum ORDER BY ID", new Parameter("Datum", Importdatum)))
				while (rd.Read())
					ids.Add(rd.GetInt32("ID"));
			List<DistributionItem> items = new List<DistributionItem>();
			foreach (int id in ids)
			{
				DistributionItem item = new DistributionItem(streamdbcon);
				item.Load(id);
				items.Add(item);
			}
			return items;
		}

		private static DateTime? Datum(object wert)
		{
			return wert == null || wert is DBNull ? null : Convert.ToDateTime(wert);
		}
	}

	/// <summary>
	/// Datei > Import > StreamDB > Importhistorie: the imports of distribution lists (one a day of
	/// import), newest first; the rows of the chosen import below.
	/// </summary>
	public class ImportHistorieFormular : Form
	{
		private DB_Connection streamdbcon;
		private ZephirButton buAktualisieren;
		private ZephirListView lvImporte;
		private ZephirListView lvZeilen;

		public ImportHistorieFormular()
		{
			InitializeComponent();
			if (StreamDBStatic.StreamDbCon == null)
				StreamDBStatic.StreamDbCon = new DB_Connection("streamdb", User.Current.Datenbankverbindung.Server, User.Current.Datenbankverbindung.Port, User.Current.Datenbankverbindung.User, User.Current.Datenbankverbindung.Password);
			StreamDBStatic.OpenForms.Add(this);
			streamdbcon = StreamDBStatic.StreamDbCon;
			Load += delegate { Anzeigen(); };
		}

		public ListView Importe
		{
			get { return lvImporte; }
		}

		public ListView Zeilen
		{
			get { return lvZeilen; }
		}

		/// <summary>
		/// Fills the list of imports.
		/// </summary>
		public void Anzeigen()
		{
			try
			{
				lvImporte.BeginUpdate();
				lvImporte.Items.Clear();
				lvZeilen.Items.Clear();
				foreach (DistributionImport i in DistributionImport.Laden(streamdbcon))
				{
					ListViewItem item = new ListViewItem(new string[] { i.Importdatum.ToShortDateString(), i.Zeilen.ToString(), i.Menge.ToString("0.##"),
						i.Summe.ToString("0.00"), Spanne(i.ReportVon, i.ReportBis), Spanne(i.VerkaufVon, i.VerkaufBis) });
					item.Tag = i;
					lvImporte.Items.Add(item);
				}
				lvImporte.EndUpdate();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// Lists the rows of the chosen import.
		/// </summary>
		public void ZeilenAnzeigen(DistributionImport import)
		{
			lvZeilen.BeginUpdate();
			lvZeilen.Items.Clear();
			foreach (DistributionItem d in import.Zeilenliste(streamdbcon))
			{
				ListViewItem item = new ListViewItem(new string[] { d.ReportDate == null ? "" : d.ReportDate.ToString(), d.SalesDate == null ? "" : d.SalesDate.ToString(),
					d.Isrc, d.Barcode, d.TrackName, d.AlbumName, d.ArtistName, d.PartnerName, d.DeliveryCountry, d.Quantity.ToString(), d.Price.ToString("0.00"), d.Subtotal.ToString("0.00") });
				item.Tag = d;
				lvZeilen.Items.Add(item);
			}
			lvZeilen.EndUpdate();
		}

		private static string Spanne(DateTime? von, DateTime? bis)
		{
			if (von == null)
				return "";
			return von.Value.ToShortDateString() + (bis == null || bis == von ? "" : " - " + bis.Value.ToShortDateString());
		}

		private void lvImporte_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lvImporte.SelectedItems.Count != 1)
				return;
			try
			{
				ZeilenAnzeigen((DistributionImport)lvImporte.SelectedItems[0].Tag);
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			if (StreamDBStatic.OpenForms.Contains(this))
			{
				StreamDBStatic.OpenForms.Remove(this);
				if (StreamDBStatic.OpenForms.Count == 0)
				{
					StreamDBStatic.StreamDbCon.Close();
					StreamDBStatic.StreamDbCon = null;
				}
			}
			base.OnClosed(e);
		}

		private void InitializeComponent()
		{
			buAktualisieren = new ZephirButton();
			lvImporte = new ZephirListView();
			lvZeilen = new ZephirListView();
			SuspendLayout();
			buAktualisieren.Location = new System.Drawing.Point(8, 11);
			buAktualisieren.Size = new System.Drawing.Size(90, 23);
			buAktualisieren.Text = Sprachtools.Translate("Aktualisieren");
			buAktualisieren.Click += delegate { Anzeigen(); };
			lvImporte.Location = new System.Drawing.Point(8, 42);
			lvImporte.Size = new System.Drawing.Size(884, 170);
			lvImporte.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lvImporte.View = View.Details;
			lvImporte.FullRowSelect = true;
			lvImporte.GridLines = true;
			lvImporte.HideSelection = false;
			lvImporte.MultiSelect = false;
			foreach (string spalte in new string[] { "Import", "Zeilen", "Menge", "Summe", "Berichtszeitraum", "Verkaufszeitraum" })
				lvImporte.Columns.Add(Sprachtools.Translate(spalte), 120);
			lvImporte.SelectedIndexChanged += new EventHandler(lvImporte_SelectedIndexChanged);
			lvZeilen.Location = new System.Drawing.Point(8, 220);
			lvZeilen.Size = new System.Drawing.Size(884, 292);
			lvZeilen.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvZeilen.View = View.Details;
			lvZeilen.FullRowSelect = true;
			lvZeilen.GridLines = true;
			foreach (string spalte in new string[] { "Bericht", "Verkauf", "ISRC", "Barcode", "Titel", "Album", "Artist", "Partner", "Land", "Menge", "Preis", "Summe" })
				lvZeilen.Columns.Add(Sprachtools.Translate(spalte), 72);
			ClientSize = new System.Drawing.Size(900, 520);
			Controls.Add(buAktualisieren);
			Controls.Add(lvImporte);
			Controls.Add(lvZeilen);
			Name = "ImportHistorieFormular";
			Text = Sprachtools.Translate("StreamDB - Importhistorie");
			ResumeLayout(false);
		}
	}
}
