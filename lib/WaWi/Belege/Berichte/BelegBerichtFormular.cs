using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Berichte
{
	/// <summary>
	/// Die Maske eines Belegberichts (Bestellübersicht, Auftragsübersicht, offene Auftragspositionen, Lieferliste):
	/// oben der Zeitraum (die Lieferliste: fällig bis), darunter die Zeilen des Berichts, unten "Aktualisieren" und
	/// die Summe des Werts. Die Zeilen liest <see cref="BelegBericht"/>.
	/// </summary>
	public class BelegBerichtFormular : Form
	{
		private readonly BelegBericht bericht;
		private readonly Panel pnZeitraum = new Panel { Dock = DockStyle.Top, Height = 34 };
		private readonly Label lbVon = new Label();
		private readonly Label lbBis = new Label();
		private readonly WinFormsDateTimePicker dtVon = new WinFormsDateTimePicker();
		private readonly WinFormsDateTimePicker dtBis = new WinFormsDateTimePicker();
		private readonly ListView lvListe = new ListView();
		private readonly Panel pnKnöpfe = new Panel { Dock = DockStyle.Bottom, Height = 34 };
		private readonly Button buAktualisieren = new Button();
		private readonly Label lbSumme = new Label();

		public BelegBerichtFormular(User User, BelegBerichtArt Art)
		{
			bericht = new BelegBericht(User, Art);
			Text = Sprachtools.Translate(bericht.Titel);
			Size = new Size(900, 500);

			bool lieferliste = Art == BelegBerichtArt.Lieferliste;
			lbVon.Text = Sprachtools.Translate("Von");
			lbVon.Location = new Point(8, 8);
			lbVon.Width = 40;
			dtVon.Location = new Point(50, 5);
			dtVon.Width = 130;
			dtVon.Format = DateTimePickerFormat.Short;
			dtVon.ShowCheckBox = true;
			dtVon.Checked = false;
			lbBis.Text = Sprachtools.Translate(lieferliste ? "Fällig bis" : "Bis");
			lbBis.Location = new Point(lieferliste ? 8 : 196, 8);
			lbBis.Width = 70;
			dtBis.Location = new Point(lieferliste ? 80 : 270, 5);
			dtBis.Width = 130;
			dtBis.Format = DateTimePickerFormat.Short;
			dtBis.ShowCheckBox = true;
			dtBis.Checked = lieferliste;
			if (!lieferliste)
			{
				pnZeitraum.Controls.Add(lbVon);
				pnZeitraum.Controls.Add(dtVon);
			}
			pnZeitraum.Controls.Add(lbBis);
			pnZeitraum.Controls.Add(dtBis);

			lvListe.Dock = DockStyle.Fill;
			lvListe.View = View.Details;
			lvListe.FullRowSelect = true;
			lvListe.HideSelection = false;
			string[] spalten;
			if (bericht.JeBeleg)
				spalten = new[] { "Belegnummer", "Datum", "Nummer", bericht.Art == BelegBerichtArt.Bestellübersicht ? "Lieferant" : "Kunde", "Menge",
					bericht.Art == BelegBerichtArt.Bestellübersicht ? "Eingegangen" : "Geliefert", "Wert", "Status" };
			else if (lieferliste)
				spalten = new[] { "Nummer", "Kunde", "Belegnummer", "Liefertermin", "Artikelnummer", "Bezeichnung", "Offen", "Bestand", "Lieferbar" };
			else
				spalten = new[] { "Belegnummer", "Datum", "Kunde", "Artikelnummer", "Bezeichnung", "Menge", "Geliefert", "Offen", "Liefertermin", "Wert" };
			foreach (string spalte in spalten)
				lvListe.Columns.Add(Sprachtools.Translate(spalte), 860 / spalten.Length);

			buAktualisieren.Text = Sprachtools.Translate("Aktualisieren");
			buAktualisieren.Location = new Point(8, 5);
			buAktualisieren.Width = 110;
			buAktualisieren.Click += delegate
			{
				try
				{
					Laden();
				}
				catch (Exception ex)
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
				}
			};
			lbSumme.Location = new Point(130, 9);
			lbSumme.Width = 400;
			pnKnöpfe.Controls.Add(buAktualisieren);
			pnKnöpfe.Controls.Add(lbSumme);

			Controls.Add(lvListe);
			Controls.Add(pnKnöpfe);
			Controls.Add(pnZeitraum);
			Laden();
		}

		public BelegBericht Bericht => bericht;

		public ListView Liste => lvListe;

		public DateTimePicker Von => dtVon;

		public DateTimePicker Bis => dtBis;

		/// <summary>Liest den Bericht für den gewählten Zeitraum und füllt die Liste neu.</summary>
		public void Laden()
		{
			bericht.Von = dtVon.Checked ? dtVon.Value.Date : null;
			bericht.Bis = dtBis.Checked ? dtBis.Value.Date : null;
			List<BelegBerichtZeile> zeilen = bericht.Lesen();
			decimal summe = 0m;
			lvListe.BeginUpdate();
			lvListe.Items.Clear();
			foreach (BelegBerichtZeile z in zeilen)
			{
				string[] werte;
				if (bericht.JeBeleg)
					werte = new[] { z.BelegNummer.ToString(), Tag(z.Datum), z.PartnerNummer.ToString(), z.Partner, Zahl(z.Menge), Zahl(z.Geliefert), Zahl(z.Wert), Sprachtools.Translate(z.Status) };
				else if (bericht.Art == BelegBerichtArt.Lieferliste)
					werte = new[] { z.PartnerNummer.ToString(), z.Partner, z.BelegNummer.ToString(), Tag(z.Liefertermin), z.Artikelnummer, z.Bezeichnung, Zahl(z.Offen), Zahl(z.Bestand),
						Sprachtools.Translate(z.Lieferbar ? "ja" : "nein") };
				else
					werte = new[] { z.BelegNummer.ToString(), Tag(z.Datum), z.Partner, z.Artikelnummer, z.Bezeichnung, Zahl(z.Menge), Zahl(z.Geliefert), Zahl(z.Offen), Tag(z.Liefertermin), Zahl(z.Wert) };
				lvListe.Items.Add(new ListViewItem(werte) { Tag = z });
				summe += z.Wert;
			}
			lvListe.EndUpdate();
			lbSumme.Text = Sprachtools.Translate("Anzahl") + ": " + zeilen.Count + (bericht.Art == BelegBerichtArt.Lieferliste ? "" : "   " + Sprachtools.Translate("Wert") + ": " + Zahl(summe));
		}

		private static string Tag(DateTime? datum)
		{
			return datum.HasValue ? datum.Value.ToShortDateString() : "";
		}

		private static string Zahl(decimal wert)
		{
			return wert.ToString("N2");
		}
	}
}
