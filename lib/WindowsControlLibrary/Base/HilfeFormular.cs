using System;
using System.Diagnostics;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace WindowsControlLibrary.Base
{
	/// <summary>
	/// Zeigt eine Hilfe- bzw. Vorschaudatei (PDF) an: Dateiname und Titel, "Öffnen" übergibt die Datei dem
	/// Anzeigeprogramm des Systems. Mit Sofort = true geschieht das gleich beim Anzeigen.
	/// </summary>
	public class HilfeFormular : Form
	{
		private readonly string datei;
		private readonly bool öffnen;

		public HilfeFormular(string Datei, string Titel, bool Sofort)
		{
			datei = Datei;
			öffnen = Sofort;
			this.Text = string.IsNullOrEmpty(Titel) ? Sprachtools.Translate("Vorschau") : Titel;
			this.ClientSize = new System.Drawing.Size(480, 90);
			this.StartPosition = FormStartPosition.CenterParent;
			Label laDatei = new Label { Text = Datei, Left = 8, Top = 12, Width = 464, AutoEllipsis = true };
			Button buÖffnen = new Button { Text = Sprachtools.Translate("Öffnen"), Left = 304, Top = 52, Width = 80 };
			Button buSchließen = new Button { Text = Sprachtools.Translate("Schließen"), Left = 392, Top = 52, Width = 80, DialogResult = DialogResult.Cancel };
			buÖffnen.Click += delegate { Öffnen(); };
			this.Controls.AddRange(new Control[] { laDatei, buÖffnen, buSchließen });
			this.CancelButton = buSchließen;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (öffnen)
				Öffnen();
		}

		private void Öffnen()
		{
			try
			{
				Process.Start(datei);
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}
	}
}
