using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
	/// <summary>
	/// Eingabe eines Zeitraums eines Einzeltags im Optionen-Dialog: von, bis (Minuten ab Mitternacht) und Anzahl
	/// der Arbeitskräfte; Aktualisiere() zeigt die vorher gesetzten Werte.
	/// </summary>
	public class LeitstandEFZeitraumDialog : ZephirDialog
	{
		private DateTimePicker dtpVon;
		private DateTimePicker dtpBis;
		private NumericUpDown nudAnzahl;

		public int Von;
		public int Bis;
		public int Anzahl;

		public LeitstandEFZeitraumDialog()
		{
			Text = Sprachtools.Translate("Zeitraum");
			dtpVon = Zeitfeld(8);
			dtpBis = Zeitfeld(34);
			nudAnzahl = new ZephirNumericUpDown();
			nudAnzahl.Maximum = 10000;
			nudAnzahl.SetBounds(100, 60, 70, 22);
			int y = 10;
			foreach (string text in new string[] { "von", "bis", "Anzahl" })
			{
				ZephirLabel la = new ZephirLabel();
				la.Text = Sprachtools.Translate(text);
				la.SetBounds(8, y, 88, 20);
				Controls.Add(la);
				y += 26;
			}
			Controls.Add(dtpVon);
			Controls.Add(dtpBis);
			Controls.Add(nudAnzahl);
			ClientSize = new System.Drawing.Size(260, 132);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			AcceptButton = OkButton;
			CancelButton = AbbrechenButton;
		}

		private DateTimePicker Zeitfeld(int y)
		{
			WinFormsDateTimePicker dtp = new WinFormsDateTimePicker();
			dtp.Format = DateTimePickerFormat.Custom;
			dtp.CustomFormat = "HH:mm";
			dtp.ShowUpDown = true;
			dtp.SetBounds(100, y, 70, 22);
			dtp.Value = DateTime.Today;
			return dtp;
		}

		/// <summary>
		/// Zeigt Von, Bis und Anzahl in den Feldern.
		/// </summary>
		public void Aktualisiere()
		{
			dtpVon.Value = DateTime.Today.AddMinutes(Von);
			dtpBis.Value = DateTime.Today.AddMinutes(Bis);
			nudAnzahl.Value = Math.Max(0, Math.Min(nudAnzahl.Maximum, Anzahl));
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				Von = dtpVon.Value.Hour * 60 + dtpVon.Value.Minute;
				Bis = dtpBis.Value.Hour * 60 + dtpBis.Value.Minute;
				Anzahl = (int)nudAnzahl.Value;
			}
			base.OnClosing(e);
		}
	}
}
