using System;
using System.Windows.Forms;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace VDA
{
	/// <summary>
	/// Dialog vor dem Import der Lieferabrufe (Verkaufsbelegübersicht, Datei > Import > Lieferabrufe VDA4905):
	/// zeigt die gewählte Datei, den Kunden (über Kunden-/Lieferantennummer des Satzes 511 gefunden oder im
	/// Picker gewählt) und die Abrufe mit Häkchen für den Import; OK übernimmt die Häkchen und lässt nur zu,
	/// wenn der Leser keine hindernden Meldungen hat.
	/// </summary>
	public class VDA4905dialog : ZephirDialog, IVDA4905dialog
	{
		private IVDAreader vdaReader;
		private ZephirLabel laDatei;
		private KundenPicker kundenPicker;
		private ZephirListView lvAbrufe;
		private TextBox tbMeldungen;

		public VDA4905dialog()
		{
			InitializeComponent();
			Text = Sprachtools.Translate("Import Lieferabrufe VDA4905");
			kundenPicker.AuswahlGeändert += delegate { if (vdaReader != null && kundenPicker.KundenID != vdaReader.MasterKundenID) KundeWählen(kundenPicker.KundenID); };
			OkButton.Click += delegate { if (!Übernehmen()) DialogResult = DialogResult.None; };
		}

		/// <summary>
		/// Liest den Kunden der Datei (Satz 511) und zeigt dessen Abrufe.
		/// </summary>
		public void Initialize(IVDAreader vdaReader)
		{
			this.vdaReader = vdaReader;
			laDatei.Text = Sprachtools.Translate("Datei") + ": " + vdaReader.FileName + "   " + Sprachtools.Translate("Kunden-Nr.") + ": " + vdaReader.Kundennummer
				+ "   " + Sprachtools.Translate("Lieferanten-Nr.") + ": " + vdaReader.Lieferantennummer;
			KundeWählen(vdaReader.FindeMasterGPbyNummer());
		}

		/// <summary>
		/// Lädt Artikel, Lieferanschriften und letzte Nummern zum (Master-)Kunden und füllt die Liste.
		/// </summary>
		public void KundeWählen(int kundenID)
		{
			if (vdaReader == null)
				return;
			vdaReader.ArtikelDatenLaden(kundenID);
			vdaReader.SendungKundenIDsZuweisen();
			if (kundenID > 0 && kundenPicker.KundenID != kundenID)
				kundenPicker.KundenID = kundenID;
			lvAbrufe.BeginUpdate();
			lvAbrufe.Items.Clear();
			foreach (IVDA4905Ordnungssatz satz in vdaReader.Daten)
			{
				ListViewItem item = new ListViewItem(new string[] { satz.MatNr, satz.AuftrNr.ToString(), satz.WerkKunde + " - " + satz.Abladestelle,
					satz.Artikel == null ? "" : satz.Artikel.Artikelnummer, satz.Artikel == null ? "" : satz.Artikel.Bezeichnung, satz.Liefertermine.Count.ToString() });
				item.Checked = satz.Importieren;
				item.Tag = satz;
				lvAbrufe.Items.Add(item);
			}
			lvAbrufe.EndUpdate();
			string meldungen = "";
			vdaReader.Meldungen(ref meldungen);
			tbMeldungen.Text = meldungen;
		}

		/// <summary>
		/// Übernimmt die Häkchen in die Abrufe; false (und die Meldungen im Textfeld), wenn nicht importiert werden kann.
		/// </summary>
		public bool Übernehmen()
		{
			foreach (ListViewItem item in lvAbrufe.Items)
				((IVDA4905Ordnungssatz)item.Tag).Importieren = item.Checked;
			string meldungen = "";
			bool ok = vdaReader != null && vdaReader.Meldungen(ref meldungen);
			tbMeldungen.Text = meldungen;
			return ok;
		}

		public ListView Liste
		{
			get { return lvAbrufe; }
		}

		public string Meldungen
		{
			get { return tbMeldungen.Text; }
		}

		private void InitializeComponent()
		{
			laDatei = new ZephirLabel();
			kundenPicker = new KundenPicker();
			lvAbrufe = new ZephirListView();
			tbMeldungen = new TextBox();
			SuspendLayout();
			laDatei.Location = new System.Drawing.Point(8, 8);
			laDatei.Size = new System.Drawing.Size(680, 21);
			kundenPicker.Location = new System.Drawing.Point(8, 34);
			kundenPicker.Size = new System.Drawing.Size(400, 21);
			lvAbrufe.Location = new System.Drawing.Point(8, 62);
			lvAbrufe.Size = new System.Drawing.Size(680, 260);
			lvAbrufe.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			lvAbrufe.CheckBoxes = true;
			foreach (string spalte in new string[] { "Sachnummer Kunde", "Bestellnummer", "Werk - Abladestelle", "Artikelnummer", "Bezeichnung", "Termine" })
				lvAbrufe.Columns.Add(Sprachtools.Translate(spalte), 110);
			tbMeldungen.Location = new System.Drawing.Point(8, 328);
			tbMeldungen.Size = new System.Drawing.Size(680, 80);
			tbMeldungen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tbMeldungen.Multiline = true;
			tbMeldungen.ReadOnly = true;
			tbMeldungen.ScrollBars = ScrollBars.Vertical;
			ClientSize = new System.Drawing.Size(696, 460);
			Controls.Add(laDatei);
			Controls.Add(kundenPicker);
			Controls.Add(lvAbrufe);
			Controls.Add(tbMeldungen);
			Name = "VDA4905dialog";
			ResumeLayout(false);
		}
	}
}
