using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace EDIFACT.StreamDB
{
	/// <summary>
	/// Imports a distribution list (the sales report of a distributor, one row a sale) into the
	/// streamdb database: the file's first line names the columns (ReportDate, SalesDate, Quantity,
	/// Price, Subtotal, Isrc, Barcode, CDBabySku, AlbumName, ArtistName, TrackName, PartnerName,
	/// TransactionType, DeliveryCountry; case, blanks and underscores do not count), the fields are
	/// separated by tabs, semicolons or commas. OK saves the rows through DistributionItemList.Save,
	/// which skips rows already imported and files titles and albums.
	/// </summary>
	public class DistributionListImportFormular : ZephirDialog
	{
		private ZephirLabel laDatei;
		private ZephirTextBox tbDatei;
		private ZephirButton buDatei;
		private ListView lvVorschau;
		private DistributionItemList liste;

		public DistributionListImportFormular()
		{
			InitializeComponent();
			this.OkButton.Click += new EventHandler(OkButton_Click);
		}

		/// <summary>
		/// Reads the file into a new list over the connection; the rows are not saved yet.
		/// </summary>
		public static DistributionItemList Einlesen(string datei, DB_Connection streamdbcon)
		{
			DistributionItemList liste = new DistributionItemList(streamdbcon);
			string[] zeilen = File.ReadAllLines(datei, Encoding.UTF8);
			if (zeilen.Length == 0)
				return liste;
			char trenner = zeilen[0].IndexOf('\t') >= 0 ? '\t' : zeilen[0].IndexOf(';') >= 0 ? ';' : ',';
			string[] kopf = Felder(zeilen[0], trenner);
			for (int z = 1; z < zeilen.Length; z++)
			{
				if (zeilen[z].Trim().Length == 0)
					continue;
				string[] felder = Felder(zeilen[z], trenner);
				DistributionItem item = new DistributionItem(streamdbcon);
				for (int i = 0; i < kopf.Length && i < felder.Length; i++)
					Setzen(item, kopf[i].Replace(" ", "").Replace("_", "").ToLowerInvariant(), felder[i]);
				item.SetModified();
				// New rows all have ID 0, so they are keyed by their line until saved.
				liste.Items.Add(-z, item);
			}
			return liste;
		}

		/// <summary>
		/// Saves the list against the lists already stored.
		/// </summary>
		public static void Importieren(DistributionItemList liste, DB_Connection streamdbcon)
		{
			DistributionItemList zentral = new DistributionItemList(streamdbcon);
			zentral.Load();
			DistributionTitleList titel = new DistributionTitleList(streamdbcon);
			titel.Load();
			DistributionAlbumList alben = new DistributionAlbumList(streamdbcon);
			alben.Load();
			liste.Save(zentral, titel, alben);
		}

		private static string[] Felder(string zeile, char trenner)
		{
			string[] felder = zeile.Split(trenner);
			for (int i = 0; i < felder.Length; i++)
				felder[i] = felder[i].Trim().Trim('"').Trim();
			return felder;
		}

		private static void Setzen(DistributionItem item, string spalte, string wert)
		{
			switch (spalte)
			{
				case "reportdate": item.ReportDate = Datum(wert); break;
				case "salesdate": item.SalesDate = Datum(wert); break;
				case "quantity": item.Quantity = (int)Zahl(wert); break;
				case "price": item.Price = Zahl(wert); break;
				case "subtotal": item.Subtotal = Zahl(wert); break;
				case "isrc": item.Isrc = wert; break;
				case "barcode": item.Barcode = wert; break;
				case "cdbabysku": item.Cdbabysku = wert; break;
				case "albumname": item.AlbumName = wert; break;
				case "artistname": item.ArtistName = wert; break;
				case "trackname": item.TrackName = wert; break;
				case "partnername": item.PartnerName = wert; break;
				case "transactiontype": item.TransactionType = wert; break;
				case "deliverycountry": item.DeliveryCountry = wert; break;
			}
		}

		private static ZephirDate Datum(string wert)
		{
			DateTime d;
			if (DateTime.TryParseExact(wert, new string[] { "yyyy-MM-dd", "dd.MM.yyyy", "MM/dd/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
				return new ZephirDate(d);
			return null;
		}

		/// <summary>
		/// A decimal with point or comma ("0.99", "0,99"); empty or unreadable text is 0.
		/// </summary>
		private static decimal Zahl(string wert)
		{
			decimal d;
			if (wert.IndexOf('.') < 0)
				wert = wert.Replace(',', '.');
			return decimal.TryParse(wert, NumberStyles.Number, CultureInfo.InvariantCulture, out d) ? d : 0M;
		}

		private void buDatei_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = Sprachtools.Translate("Distributionslisten") + " (*.csv;*.txt)|*.csv;*.txt|" + Sprachtools.Translate("Alle Dateien") + " (*.*)|*.*";
				if (ofd.ShowDialog(this) != DialogResult.OK)
					return;
				tbDatei.Text = ofd.FileName;
			}
			try
			{
				liste = Einlesen(tbDatei.Text, StreamDBStatic.StreamDbCon);
				lvVorschau.Items.Clear();
				foreach (DistributionItem item in liste.Items.Values)
					lvVorschau.Items.Add(new ListViewItem(new string[] { item.SalesDate == null ? "" : item.SalesDate.ToString(), item.Isrc, item.TrackName,
						item.AlbumName, item.ArtistName, item.Quantity.ToString(), item.Subtotal.ToString("0.00") }));
			}
			catch (Exception ex)
			{
				liste = null;
				MessageBox.Show(this, ex.Message);
			}
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			if (liste == null)
				return;
			try
			{
				Importieren(liste, StreamDBStatic.StreamDbCon);
				MessageBox.Show(this, Sprachtools.Translate("{0} Zeilen der Distributionsliste wurden eingelesen.", liste.Items.Count));
				Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message);
			}
		}

		private void InitializeComponent()
		{
			laDatei = new ZephirLabel();
			tbDatei = new ZephirTextBox();
			buDatei = new ZephirButton();
			lvVorschau = new ListView();
			SuspendLayout();
			laDatei.Location = new System.Drawing.Point(8, 12);
			laDatei.Size = new System.Drawing.Size(60, 21);
			laDatei.Text = Sprachtools.Translate("Datei");
			tbDatei.Location = new System.Drawing.Point(70, 12);
			tbDatei.Size = new System.Drawing.Size(480, 21);
			tbDatei.ReadOnly = true;
			buDatei.Location = new System.Drawing.Point(556, 11);
			buDatei.Size = new System.Drawing.Size(30, 23);
			buDatei.Text = "...";
			buDatei.Click += new EventHandler(buDatei_Click);
			lvVorschau.Location = new System.Drawing.Point(8, 42);
			lvVorschau.Size = new System.Drawing.Size(578, 300);
			lvVorschau.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvVorschau.View = View.Details;
			lvVorschau.FullRowSelect = true;
			lvVorschau.GridLines = true;
			foreach (string spalte in new string[] { "Verkauf", "ISRC", "Titel", "Album", "Artist", "Menge", "Summe" })
				lvVorschau.Columns.Add(Sprachtools.Translate(spalte), 80);
			ClientSize = new System.Drawing.Size(594, 390);
			Controls.Add(laDatei);
			Controls.Add(tbDatei);
			Controls.Add(buDatei);
			Controls.Add(lvVorschau);
			Text = Sprachtools.Translate("Distributionsliste importieren");
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
