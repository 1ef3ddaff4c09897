using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Lager angleichen: die Zuordnungen eines Auftrags auf Ablagen füllen die Lücke zwischen dem Ende der vorigen und dem
	/// Start der nächsten Zuordnung. Die Liste zeigt alte und neue Zeiten; OK speichert die geänderten.
	/// </summary>
	public class LeitstandEFLagerAngleichenDialog : ZephirDialog
	{
		private ListView lvZuordnungen;
		private readonly List<LEFzuordnung> liste;

		public LeitstandEFLagerAngleichenDialog(IList<LEFzuordnung> zuordnungen)
		{
			Text = Sprachtools.Translate("Lager angleichen");
			liste = LEFzuordnung.QuickSort(zuordnungen, LEFsortierung.STARTZEIT);
			lvZuordnungen = new ListView();
			lvZuordnungen.View = View.Details;
			lvZuordnungen.FullRowSelect = true;
			lvZuordnungen.Dock = DockStyle.Fill;
			foreach (string spalte in new string[] { "Arbeitsgang", "Bezeichnung", "Start", "Ende", "neuer Start", "neues Ende" })
				lvZuordnungen.Columns.Add(Sprachtools.Translate(spalte), 100);
			for (int i = 0; i < liste.Count; i++)
			{
				LEFzuordnung z = liste[i];
				DateTime start, ende;
				NeueZeiten(i, out start, out ende);
				lvZuordnungen.Items.Add(new ListViewItem(new string[] { z.ArbeitsgangNummer, z.Bezeichnung,
					z.StartZeitUTC.ToLocalTime().ToString("g"), z.EndeZeitUTC.ToLocalTime().ToString("g"),
					start.ToLocalTime().ToString("g"), ende.ToLocalTime().ToString("g") }));
			}
			Controls.Add(lvZuordnungen);
			lvZuordnungen.BringToFront();
			ClientSize = new System.Drawing.Size(640, 280);
			AcceptButton = OkButton;
			CancelButton = AbbrechenButton;
		}

		/// <summary>
		/// Start und Ende (UTC) der i-ten Zuordnung nach dem Angleichen: eine Ablage reicht vom Ende der vorigen bis zum
		/// Start der nächsten Zuordnung (ohne Nachbarn bleibt die Zeit), alle anderen bleiben.
		/// </summary>
		private void NeueZeiten(int i, out DateTime start, out DateTime ende)
		{
			LEFzuordnung z = liste[i];
			start = z.StartZeitUTC;
			ende = z.EndeZeitUTC;
			if (z.LefAblageID <= 0)
				return;
			if (i > 0)
				start = liste[i - 1].EndeZeitUTC;
			if (i < liste.Count - 1)
				ende = liste[i + 1].StartZeitUTC;
			if (ende < start)
				ende = start;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				List<DateTime[]> zeiten = new List<DateTime[]>();
				for (int i = 0; i < liste.Count; i++)
				{
					DateTime start, ende;
					NeueZeiten(i, out start, out ende);
					zeiten.Add(new DateTime[] { start, ende });
				}
				for (int i = 0; i < liste.Count; i++)
				{
					LEFzuordnung z = liste[i];
					if (z.StartZeitUTC == zeiten[i][0] && z.EndeZeitUTC == zeiten[i][1])
						continue;
					z.SetStartZeitUTC(zeiten[i][0], LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
					z.SetEndeZeitUTC(zeiten[i][1], LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
					z.Save();
				}
			}
			base.OnClosing(e);
		}
	}
}
