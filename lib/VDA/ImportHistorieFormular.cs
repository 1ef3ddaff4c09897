using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace VDA
{
	/// <summary>
	/// History of the VDA 4905 call-off imports (Datei > Import > Lieferabrufe VDA4905 Historie): the
	/// rows of vda4905importhistorie imported in the chosen period, newest first, with the quantity
	/// before and after each call-off.
	/// </summary>
	public class ImportHistorieFormular : Form
	{
		private ZephirLabel laVon;
		private ZephirDatePicker dpVon;
		private ZephirLabel laBis;
		private ZephirDatePicker dpBis;
		private ZephirButton buAnzeigen;
		private ZephirListView lvHistorie;

		public ImportHistorieFormular()
		{
			InitializeComponent();
			dpVon.Value = DateTime.Today.AddDays(-30);
			dpBis.Value = DateTime.Today;
			Load += delegate { Anzeigen(); };
		}

		/// <summary>
		/// Fills the list with the rows of the chosen period.
		/// </summary>
		public void Anzeigen()
		{
			try
			{
				List<VDA4905ImportHistorie> historie = VDA4905ImportHistorie.Laden(dpVon.Value, dpBis.Value, 0);
				lvHistorie.BeginUpdate();
				lvHistorie.Items.Clear();
				foreach (VDA4905ImportHistorie h in historie)
				{
					ListViewItem item = new ListViewItem(new string[] { h.Importdatum.ToString("g"), h.KundenID.ToString(), h.Werk, h.Abladestelle,
						h.BestNr, h.Sachnummer, h.Lieferdatum.ToShortDateString(), h.MengeAlt.ToString("0.###"), h.MengeNeu.ToString("0.###"),
						Sprachtools.Translate(h.Geändert ? "geändert" : "neu"), h.DFÜNummer.ToString(), h.DFÜDatum.ToShortDateString() });
					item.Tag = h;
					lvHistorie.Items.Add(item);
				}
				lvHistorie.EndUpdate();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		public ListView Liste
		{
			get { return lvHistorie; }
		}

		private void InitializeComponent()
		{
			laVon = new ZephirLabel();
			dpVon = new ZephirDatePicker();
			laBis = new ZephirLabel();
			dpBis = new ZephirDatePicker();
			buAnzeigen = new ZephirButton();
			lvHistorie = new ZephirListView();
			SuspendLayout();
			laVon.Location = new System.Drawing.Point(8, 12);
			laVon.Size = new System.Drawing.Size(70, 21);
			laVon.Text = Sprachtools.Translate("Import von");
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
			lvHistorie.Location = new System.Drawing.Point(8, 42);
			lvHistorie.Size = new System.Drawing.Size(884, 470);
			lvHistorie.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvHistorie.View = View.Details;
			lvHistorie.FullRowSelect = true;
			lvHistorie.GridLines = true;
			foreach (string spalte in new string[] { "Import", "Kunde", "Werk", "Abladestelle", "Bestellnummer", "Sachnummer", "Liefertermin",
				"Menge alt", "Menge neu", "Art", "DFÜ-Nummer", "DFÜ-Datum" })
				lvHistorie.Columns.Add(Sprachtools.Translate(spalte), 75);
			ClientSize = new System.Drawing.Size(900, 520);
			Controls.Add(laVon);
			Controls.Add(dpVon);
			Controls.Add(laBis);
			Controls.Add(dpBis);
			Controls.Add(buAnzeigen);
			Controls.Add(lvHistorie);
			Name = "ImportHistorieFormular";
			Text = Sprachtools.Translate("Lieferabrufe VDA4905 Historie");
			ResumeLayout(false);
		}
	}
}
