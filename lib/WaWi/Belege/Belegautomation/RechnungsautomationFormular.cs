using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Belegautomation
{
	/// <summary>
	/// Verkauf > Belegautomation > Rechnungsautomation: die Kunden mit offenen (gebuchten, nicht ganz berechneten)
	/// Lieferscheinen im Zeitraum ab/bis, deren offener Betrag den Mindestbetrag erreicht; für die abgehakten stellt "Rechnungen erstellen" je Kunde eine Sammelrechnung
	/// aus (<see cref="Rechnungsautomation"/>), wenn Lizenz und Rolle (Verkaufsbelege) es erlauben. Der Verlauf nennt jede erstellte Rechnung oder den Fehler.
	/// </summary>
	public class RechnungsautomationFormular : WindowsControlLibrary.ZephirBaseForm
	{
		private readonly Rechnungsautomation automation;
		private readonly Panel pnStichtag = new Panel { Dock = DockStyle.Top, Height = 34 };
		private readonly Label lbBis = new Label();
		private readonly WinFormsDateTimePicker dtBis = new WinFormsDateTimePicker();
		private readonly Label lbVon = new Label();
		private readonly WinFormsDateTimePicker dtVon = new WinFormsDateTimePicker();
		private readonly Label lbMindestbetrag = new Label();
		private readonly NumericUpDown nudMindestbetrag = new NumericUpDown();
		private readonly ListView lvKunden = new ListView();
		private readonly TextBox tbVerlauf = new TextBox();
		private readonly Panel pnKnöpfe = new Panel { Dock = DockStyle.Bottom, Height = 34 };
		private readonly Button buAktualisieren = new Button();
		private readonly Button buErstellen = new Button();
		private readonly CheckBox cbDrucken = new CheckBox();

		public RechnungsautomationFormular(User User)
			: base(User, CallaTia.LizenzTyp.WaWi, "11")
		{
			automation = new Rechnungsautomation(User);
			Text = Sprachtools.Translate("Rechnungsautomation");
			Size = new Size(800, 520);

			lbBis.Text = Sprachtools.Translate("Lieferscheine bis");
			lbBis.Location = new Point(8, 8);
			lbBis.Width = 110;
			dtBis.Location = new Point(120, 5);
			dtBis.Width = 130;
			dtBis.Format = DateTimePickerFormat.Short;
			dtBis.ShowCheckBox = true;
			dtBis.Checked = false;
			lbVon.Text = Sprachtools.Translate("ab");
			lbVon.Location = new Point(260, 8);
			lbVon.Width = 30;
			dtVon.Location = new Point(292, 5);
			dtVon.Width = 130;
			dtVon.Format = DateTimePickerFormat.Short;
			dtVon.ShowCheckBox = true;
			dtVon.Checked = false;
			lbMindestbetrag.Text = Sprachtools.Translate("Mindestbetrag");
			lbMindestbetrag.Location = new Point(436, 8);
			lbMindestbetrag.Width = 100;
			nudMindestbetrag.Location = new Point(538, 5);
			nudMindestbetrag.Width = 100;
			nudMindestbetrag.DecimalPlaces = 2;
			nudMindestbetrag.Maximum = 100000000m;
			pnStichtag.Controls.AddRange(new Control[] { lbBis, dtBis, lbVon, dtVon, lbMindestbetrag, nudMindestbetrag });

			lvKunden.Dock = DockStyle.Fill;
			lvKunden.View = View.Details;
			lvKunden.FullRowSelect = true;
			lvKunden.CheckBoxes = true;
			foreach (string spalte in new[] { "Nummer", "Kunde", "Lieferscheine", "Offener Betrag" })
				lvKunden.Columns.Add(Sprachtools.Translate(spalte), 180);

			tbVerlauf.Dock = DockStyle.Bottom;
			tbVerlauf.Height = 120;
			tbVerlauf.Multiline = true;
			tbVerlauf.ReadOnly = true;
			tbVerlauf.ScrollBars = ScrollBars.Vertical;

			buAktualisieren.Text = Sprachtools.Translate("Aktualisieren");
			buAktualisieren.Location = new Point(8, 5);
			buAktualisieren.Width = 110;
			buAktualisieren.Click += delegate { Ausführen(Laden); };
			buErstellen.Text = Sprachtools.Translate("Rechnungen erstellen");
			buErstellen.Location = new Point(126, 5);
			buErstellen.Width = 160;
			buErstellen.Click += delegate { Ausführen(RechnungenErstellen); };
			// Rechnungen ausstellen dürfen nur Benutzer mit dem Recht "Neu" der Verkaufsbelege (und der WaWi-Lizenz)
			buErstellen.Enabled = HatRecht(RoleAccess.New);
			pnKnöpfe.Controls.Add(buAktualisieren);
			pnKnöpfe.Controls.Add(buErstellen);
			// der automatische Druck der ersten Belegautomation (AutoDruckAktiv): jede erstellte Rechnung wird gedruckt
			cbDrucken.Text = Sprachtools.Translate("Rechnungen drucken");
			cbDrucken.Location = new Point(294, 8);
			cbDrucken.Width = 180;
			pnKnöpfe.Controls.Add(cbDrucken);

			Controls.Add(lvKunden);
			Controls.Add(tbVerlauf);
			Controls.Add(pnKnöpfe);
			Controls.Add(pnStichtag);
			Laden();
		}

		public ListView Kunden => lvKunden;

		public string Verlauf => tbVerlauf.Text;

		/// <summary>Liest die Kunden mit offenen Lieferscheinen neu.</summary>
		public void Laden()
		{
			automation.Bis = dtBis.Checked ? dtBis.Value.Date : null;
			automation.Von = dtVon.Checked ? dtVon.Value.Date : null;
			automation.Mindestbetrag = nudMindestbetrag.Value;
			lvKunden.BeginUpdate();
			lvKunden.Items.Clear();
			foreach (RechnungsautomationKunde k in automation.Kunden())
				lvKunden.Items.Add(new ListViewItem(new[] { k.Nummer.ToString(), k.Name, k.Lieferscheine.ToString(), k.OffenerBetrag.ToString("N2") }) { Tag = k.KundenID });
			lvKunden.EndUpdate();
		}

		/// <summary>Stellt den abgehakten Kunden je eine Rechnung aus und liest die Liste neu.</summary>
		public void RechnungenErstellen()
		{
			List<int> kunden = new List<int>();
			foreach (ListViewItem item in lvKunden.Items)
				if (item.Checked)
					kunden.Add((int)item.Tag);
			foreach (int kundenID in kunden)
			{
				try
				{
					BelegBase rechnung = automation.RechnungErstellen(kundenID);
					if (rechnung != null)
					{
						tbVerlauf.AppendText(Sprachtools.Translate("Rechnung") + " " + rechnung.BelegNummer + ": " + rechnung.Geschäftspartner + "\r\n");
						if (cbDrucken.Checked)
							Drucken(rechnung);
					}
				}
				catch (Exception ex)
				{
					tbVerlauf.AppendText(Sprachtools.Translate("Fehler") + " (" + kundenID + "): " + ex.Message + "\r\n");
				}
			}
			Laden();
		}

		/// <summary>Druckt die Rechnung über den Belegdruck des Programms (Schnelldruck); ein verweigerter Druck steht im Verlauf.</summary>
		private void Drucken(BelegBase Rechnung)
		{
			// der Belegdruck meldet seine Fehler (auch den verweigerten Druck des Formularkerns) über ZephirEvents
			// und kehrt zurück: die Meldungen werden gesammelt, ob gedruckt wurde sagt Belegdruck.Ausgedruckt
			Belegdruck druck = new Belegdruck();
			WindowsControlLibrary.Misc.ZephirEvents.BeginCacheEvents();
			try
			{
				druck.Drucken(this, Rechnung, true);
			}
			catch (Exception ex)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
			}
			string meldungen = WindowsControlLibrary.Misc.ZephirEvents.Messages.Trim();
			WindowsControlLibrary.Misc.ZephirEvents.EndCacheEvents(this, false);
			tbVerlauf.AppendText(Sprachtools.Translate("Rechnung") + " " + Rechnung.BelegNummer + " " + (druck.Ausgedruckt ? Sprachtools.Translate("gedruckt") : Sprachtools.Translate("nicht gedruckt") + ": " + meldungen) + "\r\n");
		}

		private static void Ausführen(Action aktion)
		{
			try
			{
				aktion();
			}
			catch (Exception ex)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
			}
		}
	}
}
