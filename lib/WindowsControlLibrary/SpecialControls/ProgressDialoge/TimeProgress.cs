using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Fortschrittsdialog mit Zeitangabe: verstrichene Zeit und geschätzte Restzeit (aus dem
	/// bisherigen Fortschritt), auf Wunsch mit Abbrechen-Knopf.
	/// </summary>
	public class TimeProgress : ProgressDialogBasis
	{
		private readonly Label lbZeit;
		private readonly System.Windows.Forms.Timer uhr;
		private readonly Stopwatch stoppuhr = new Stopwatch();
		private readonly bool zeigeVerstrichen;
		private readonly bool zeigeRestzeit;

		public TimeProgress()
			: this(true, true, true)
		{
		}

		/// <param name="zeigeVerstrichen">die verstrichene Zeit anzeigen</param>
		/// <param name="zeigeRestzeit">die geschätzte Restzeit anzeigen</param>
		/// <param name="abbrechbar">mit Abbrechen-Knopf</param>
		public TimeProgress(bool zeigeVerstrichen, bool zeigeRestzeit, bool abbrechbar)
		{
			this.zeigeVerstrichen = zeigeVerstrichen;
			this.zeigeRestzeit = zeigeRestzeit;
			lbZeit = new Label();
			lbZeit.SetBounds(12, 88, 290, 20);
			Controls.Add(lbZeit);
			ShowCancelButton = abbrechbar;
			if (!abbrechbar)
				ClientSize = new Size(ClientSize.Width, 112);
			uhr = new System.Windows.Forms.Timer();
			uhr.Interval = 1000;
			uhr.Tick += delegate { ZeitAnzeigen(); };
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			stoppuhr.Reset();
			stoppuhr.Start();
			uhr.Start();
			ZeitAnzeigen();
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			uhr.Stop();
			stoppuhr.Stop();
			base.OnFormClosed(e);
		}

		/// <summary>
		/// Startet die Zeitmessung neu (mit Balken und Texten).
		/// </summary>
		public new void Reset()
		{
			base.Reset();
			stoppuhr.Reset();
			if (Visible)
				stoppuhr.Start();
			ZeitAnzeigen();
		}

		private void ZeitAnzeigen()
		{
			TimeSpan verstrichen = stoppuhr.Elapsed;
			string text = "";
			if (zeigeVerstrichen)
				text = Texte.T("Verstrichen") + ": " + Zeit(verstrichen);
			int gesamt = ProgressBar.Maximum - ProgressBar.Minimum;
			int erledigt = ProgressBar.Value - ProgressBar.Minimum;
			if (zeigeRestzeit && gesamt > 0 && erledigt > 0)
			{
				double rest = verstrichen.TotalSeconds * (gesamt - erledigt) / erledigt;
				if (text.Length > 0)
					text += "   ";
				text += Texte.T("Restzeit") + ": " + Zeit(TimeSpan.FromSeconds(rest));
			}
			lbZeit.Text = text;
		}

		private static string Zeit(TimeSpan t)
		{
			return string.Format("{0:00}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				uhr.Dispose();
			base.Dispose(disposing);
		}
	}
}
