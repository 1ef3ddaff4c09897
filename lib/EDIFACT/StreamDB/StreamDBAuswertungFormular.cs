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
	/// One share of an artist in the sales of a period: an assignment of rolezuordnungen (artist, role,
	/// title or album, percentage) with the quantity and amount (Subtotal) of the distributionlist rows
	/// of its title (TitleID) or album (AlbumID) sold in the period, and the artist's part of it.
	/// </summary>
	public class StreamDBAnteil
	{
		public int ArtistID;
		public string Artist = "";
		public string Rolle = "";
		public string Titel = "";
		public string Album = "";
		public decimal Prozent;
		public decimal Menge;
		public decimal Umsatz;

		/// <summary>
		/// The artist's part: the amount times the percentage, rounded to cents (half a cent up).
		/// </summary>
		public decimal Anteil
		{
			get { return Math.Round(Umsatz * Prozent / 100M, 2, MidpointRounding.AwayFromZero); }
		}

		/// <summary>
		/// The shares of the rows sold from von to bis (both days included), by artist and title/album.
		/// </summary>
		public static List<StreamDBAnteil> Laden(DB_Connection streamdbcon, DateTime von, DateTime bis)
		{
			if (streamdbcon == null)
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Auswertung: Keine gültige Datenbankverbindung übergeben."));
			List<StreamDBAnteil> liste = new List<StreamDBAnteil>();
			using (IDataReaderEx rd = streamdbcon.getResultReaderEx(
				"SELECT z.ArtistID, a.Name, a.Vorname, r.RoleName, t.Title, al.AlbumName, z.Prozent, SUM(d.Quantity) AS Menge, SUM(d.Subtotal) AS Umsatz " +
				"FROM rolezuordnungen z JOIN distributionlist d ON ((z.TitleID <> 0 AND d.TitleID = z.TitleID) OR (z.AlbumID <> 0 AND d.AlbumID = z.AlbumID)) " +
				"LEFT JOIN artists a ON a.ID = z.ArtistID LEFT JOIN artistroles r ON r.ID = z.RoleID " +
				"LEFT JOIN titles t ON t.ID = z.TitleID LEFT JOIN albums al ON al.ID = z.AlbumID " +
				"WHERE d.SalesDate >= @Von AND d.SalesDate <= @Bis " +
				"GROUP BY z.ID, z.ArtistID, a.Name, a.Vorname, r.RoleName, t.Title, al.AlbumName, z.Prozent ORDER BY a.Name, a.Vorname, t.Title, al.AlbumName",
				new Parameter("Von", von.Date), new Parameter("Bis", bis.Date)))
			{
				while (rd.Read())
				{
					StreamDBAnteil a = new StreamDBAnteil();
					a.ArtistID = rd.GetNullsafeInt("ArtistID");
					string vorname = Text(rd["Vorname"]);
					a.Artist = (vorname + " " + Text(rd["Name"])).Trim();
					a.Rolle = Text(rd["RoleName"]);
					a.Titel = Text(rd["Title"]);
					a.Album = Text(rd["AlbumName"]);
					a.Prozent = Convert.ToDecimal(rd["Prozent"]);
					a.Menge = Convert.ToDecimal(rd["Menge"]);
					a.Umsatz = Convert.ToDecimal(rd["Umsatz"]);
					liste.Add(a);
				}
			}
			return liste;
		}

		private static string Text(object wert)
		{
			return wert == null || wert is DBNull ? "" : wert.ToString();
		}
	}

	/// <summary>
	/// Datei > Import > StreamDB > Auswertung: the artists' shares in the sales of a period (the
	/// imported distribution lists with the percentages of the role assignments), with a sum per artist.
	/// </summary>
	public class StreamDBAuswertungFormular : Form
	{
		private DB_Connection streamdbcon;
		private ZephirLabel laVon;
		private ZephirDatePicker dpVon;
		private ZephirLabel laBis;
		private ZephirDatePicker dpBis;
		private ZephirButton buAnzeigen;
		private ZephirListView lvAuswertung;

		public StreamDBAuswertungFormular()
		{
			InitializeComponent();
			dpVon.Value = new DateTime(DateTime.Today.Year, 1, 1);
			dpBis.Value = DateTime.Today;
			if (StreamDBStatic.StreamDbCon == null)
				StreamDBStatic.StreamDbCon = new DB_Connection("streamdb", User.Current.Datenbankverbindung.Server, User.Current.Datenbankverbindung.Port, User.Current.Datenbankverbindung.User, User.Current.Datenbankverbindung.Password);
			StreamDBStatic.OpenForms.Add(this);
			streamdbcon = StreamDBStatic.StreamDbCon;
			Load += delegate { Anzeigen(); };
		}

		public DateTime Von
		{
			get { return dpVon.Value; }
			set { dpVon.Value = value; }
		}

		public DateTime Bis
		{
			get { return dpBis.Value; }
			set { dpBis.Value = value; }
		}

		public ListView Liste
		{
			get { return lvAuswertung; }
		}

		/// <summary>
		/// Fills the list: the shares of each artist, then a line with the artist's sum.
		/// </summary>
		public void Anzeigen()
		{
			try
			{
				lvAuswertung.BeginUpdate();
				lvAuswertung.Items.Clear();
				List<StreamDBAnteil> anteile = StreamDBAnteil.Laden(streamdbcon, dpVon.Value, dpBis.Value);
				for (int i = 0; i < anteile.Count; i++)
				{
					StreamDBAnteil a = anteile[i];
					ListViewItem item = new ListViewItem(new string[] { a.Artist, a.Rolle, a.Titel, a.Album, a.Menge.ToString("0.##"), a.Umsatz.ToString("0.00"),
						a.Prozent.ToString("0.00"), a.Anteil.ToString("0.00") });
					item.Tag = a;
					lvAuswertung.Items.Add(item);
					if (i == anteile.Count - 1 || anteile[i + 1].ArtistID != a.ArtistID)
					{
						decimal summe = 0M;
						foreach (StreamDBAnteil b in anteile)
							if (b.ArtistID == a.ArtistID)
								summe += b.Anteil;
						ListViewItem summenzeile = new ListViewItem(new string[] { a.Artist, Sprachtools.Translate("Summe"), "", "", "", "", "", summe.ToString("0.00") });
						summenzeile.Font = new System.Drawing.Font(lvAuswertung.Font, System.Drawing.FontStyle.Bold);
						summenzeile.Tag = summe;
						lvAuswertung.Items.Add(summenzeile);
					}
				}
				lvAuswertung.EndUpdate();
			}
			catch (Exception ex)
			{
				lvAuswertung.EndUpdate();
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
			laVon = new ZephirLabel();
			dpVon = new ZephirDatePicker();
			laBis = new ZephirLabel();
			dpBis = new ZephirDatePicker();
			buAnzeigen = new ZephirButton();
			lvAuswertung = new ZephirListView();
			SuspendLayout();
			laVon.Location = new System.Drawing.Point(8, 12);
			laVon.Size = new System.Drawing.Size(70, 21);
			laVon.Text = Sprachtools.Translate("Verkauf von");
			dpVon.Location = new System.Drawing.Point(80, 12);
			dpVon.Size = new System.Drawing.Size(100, 21);
			laBis.Location = new System.Drawing.Point(190, 12);
			laBis.Size = new System.Drawing.Size(30, 21);
			laBis.Text = Sprachtools.Translate("bis");
			dpBis.Location = new System.Drawing.Point(222, 12);
			dpBis.Size = new System.Drawing.Size(100, 21);
			buAnzeigen.Location = new System.Drawing.Point(332, 11);
			buAnzeigen.Size = new System.Drawing.Size(90, 23);
			buAnzeigen.Text = Sprachtools.Translate("Anzeigen");
			buAnzeigen.Click += delegate { Anzeigen(); };
			lvAuswertung.Location = new System.Drawing.Point(8, 42);
			lvAuswertung.Size = new System.Drawing.Size(884, 470);
			lvAuswertung.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvAuswertung.View = View.Details;
			lvAuswertung.FullRowSelect = true;
			lvAuswertung.GridLines = true;
			foreach (string spalte in new string[] { "Artist", "Rolle", "Titel", "Album", "Menge", "Umsatz", "Prozent", "Anteil" })
				lvAuswertung.Columns.Add(Sprachtools.Translate(spalte), 105);
			ClientSize = new System.Drawing.Size(900, 520);
			Controls.Add(laVon);
			Controls.Add(dpVon);
			Controls.Add(laBis);
			Controls.Add(dpBis);
			Controls.Add(buAnzeigen);
			Controls.Add(lvAuswertung);
			Name = "StreamDBAuswertungFormular";
			Text = Sprachtools.Translate("StreamDB - Auswertung");
			ResumeLayout(false);
		}
	}
}
