using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// "Auftrag jetzt" mit rechter Maustaste: zeigt die Zuordnungen des Auftrags (oder der Angebotsposition) der aktuellen
	/// Zuordnung zum Abhaken und den Zeitpunkt, auf den sie gelegt werden (Vorgabe: jetzt). List sind die abgehakten.
	/// </summary>
	public class LeitstandEFFindenDialog : ZephirDialog
	{
		private WinFormsDateTimePicker dtpZeit;
		private ListView lvZuordnungen;

		public IList<LEFzuordnung> List;
		public DateTime ZeitLokal;

		public LeitstandEFFindenDialog(LeitstandEinzelfertigungFormular form, LEFzuordnung aktuelle)
		{
			Text = Sprachtools.Translate("Zuordnungen finden");
			dtpZeit = new WinFormsDateTimePicker();
			dtpZeit.Format = DateTimePickerFormat.Custom;
			dtpZeit.CustomFormat = "dd.MM.yyyy HH:mm";
			dtpZeit.Dock = DockStyle.Top;
			dtpZeit.Value = DateTime.Now;
			lvZuordnungen = new ListView();
			lvZuordnungen.View = View.Details;
			lvZuordnungen.CheckBoxes = true;
			lvZuordnungen.FullRowSelect = true;
			lvZuordnungen.Dock = DockStyle.Fill;
			foreach (string spalte in new string[] { "Auftrag", "Arbeitsgang", "Bezeichnung", "Start", "Ende" })
				lvZuordnungen.Columns.Add(Sprachtools.Translate(spalte), 110);
			Controls.Add(lvZuordnungen);
			Controls.Add(dtpZeit);
			lvZuordnungen.BringToFront();
			ClientSize = new System.Drawing.Size(560, 320);
			AcceptButton = OkButton;
			CancelButton = AbbrechenButton;

			IList<LEFzuordnung> zuordnungen = new List<LEFzuordnung>();
			if (aktuelle != null && aktuelle.FertigungsauftragID > 0)
				zuordnungen = LEFzuordnung.LadeEinträgeFA(aktuelle.FertigungsauftragID, null, form, form.NutzerEinstellungen, true);
			else if (aktuelle != null && aktuelle.WaWiAngebotPositionID > 0)
				zuordnungen = LEFzuordnung.LadeEinträgeBelegPosition(aktuelle.WaWiAngebotPositionID, null, form, form.NutzerEinstellungen, true);
			foreach (LEFzuordnung z in zuordnungen)
			{
				ListViewItem lvi = new ListViewItem(new string[] { z.FertigungsauftragVolleNummer, z.ArbeitsgangNummer, z.Bezeichnung,
					z.StartZeitUTC.ToLocalTime().ToString("g"), z.EndeZeitUTC.ToLocalTime().ToString("g") });
				lvi.Tag = z;
				lvi.Checked = true;
				lvZuordnungen.Items.Add(lvi);
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				ZeitLokal = dtpZeit.Value;
				List = new List<LEFzuordnung>();
				foreach (ListViewItem lvi in lvZuordnungen.CheckedItems)
					List.Add((LEFzuordnung)lvi.Tag);
			}
			base.OnClosing(e);
		}
	}
}
