using System;
using System.Windows.Forms;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung
{
	/// <summary>
	/// Asks where a bar of the fine-scheduling board is split (ZeichnenPanel, "Aufteilen"): a time between the bar's start
	/// and end, offered in local time, given back in UTC (TrennDate) for feinzuordnung.Aufteilen.
	/// </summary>
	public class FLSBelegungAufteilen : Form
	{
		private readonly WinFormsDateTimePicker dtpTrennung = new WinFormsDateTimePicker();
		private readonly Label laTrennung = new Label();
		private readonly Label laZeitraum = new Label();
		private readonly Button buOK = new Button();
		private readonly Button buAbbrechen = new Button();
		private readonly feinzuordnung zuordnung;

		public FLSBelegungAufteilen(feinzuordnung zuordnung)
		{
			this.zuordnung = zuordnung;
			Text = Sprachtools.Translate("Belegung aufteilen");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new System.Drawing.Size(340, 130);
			DateTime start = zuordnung.StartZeit.ToLocalTime();
			DateTime ende = zuordnung.EndeZeit.ToLocalTime();
			laZeitraum.Text = Sprachtools.Translate("Belegung von {0} bis {1}", start.ToString("g"), ende.ToString("g"));
			laZeitraum.SetBounds(10, 10, 320, 20);
			laTrennung.Text = Sprachtools.Translate("Aufteilen am");
			laTrennung.SetBounds(10, 42, 100, 20);
			dtpTrennung.Format = DateTimePickerFormat.Custom;
			dtpTrennung.CustomFormat = "dd.MM.yyyy HH:mm";
			dtpTrennung.SetBounds(115, 40, 215, 22);
			if (ende > start)
			{
				dtpTrennung.MinDate = start;
				dtpTrennung.MaxDate = ende;
				dtpTrennung.Value = start.AddTicks((ende - start).Ticks / 2);
			}
			buOK.Text = Sprachtools.Translate("OK");
			buOK.SetBounds(170, 92, 75, 28);
			buOK.Click += new EventHandler(buOK_Click);
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.SetBounds(255, 92, 75, 28);
			buAbbrechen.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { laZeitraum, laTrennung, dtpTrennung, buOK, buAbbrechen });
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
		}

		/// <summary>The chosen split time (UTC, as the board keeps its bars).</summary>
		public DateTime TrennDate { get; private set; }

		private void buOK_Click(object sender, EventArgs e)
		{
			DateTime trenn = dtpTrennung.Value.ToUniversalTime();
			if (trenn <= zuordnung.StartZeit || trenn >= zuordnung.EndeZeit)
			{
				MessageBox.Show(this, Sprachtools.Translate("Der Zeitpunkt muss innerhalb der Belegung liegen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			TrennDate = trenn;
			DialogResult = DialogResult.OK;
		}
	}
}
