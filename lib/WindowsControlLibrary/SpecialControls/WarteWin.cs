using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Kleines "Bitte warten"-Fenster mit Meldung und Fortschrittsbalken. Startet der Aufrufer timer1, läuft
	/// der Balken um; sonst schaltet die Arbeit progressBar1 selbst weiter. Solange bDenyClosing
	/// gesetzt ist, kann der Benutzer es nicht schließen.
	/// </summary>
	public class WarteWin : Form
	{
		private static WarteWin aktuell;

		public ProgressBar progressBar1;
		public Timer timer1;

		/// <summary>
		/// Verhindert, dass der Benutzer das Fenster schließt.
		/// </summary>
		public bool bDenyClosing = true;

		private readonly Label lbMeldung;

		public WarteWin()
			: this("", false)
		{
		}

		public WarteWin(string meldung)
			: this(meldung, false)
		{
		}

		/// <param name="meldung">der angezeigte Text</param>
		/// <param name="anzeigen">true: das Fenster wird gleich gezeigt; sonst zeigt der Aufrufer es mit Show()</param>
		public WarteWin(string meldung, bool anzeigen)
		{
			lbMeldung = new Label();
			progressBar1 = new ProgressBar();
			timer1 = new Timer();
			SuspendLayout();
			lbMeldung.SetBounds(12, 12, 296, 20);
			lbMeldung.AutoEllipsis = true;
			lbMeldung.Text = meldung ?? "";
			progressBar1.SetBounds(12, 38, 296, 18);
			progressBar1.Step = 1;
			timer1.Interval = 100;
			timer1.Tick += delegate
			{
				if (progressBar1.Value >= progressBar1.Maximum)
					progressBar1.Value = progressBar1.Minimum;
				progressBar1.PerformStep();
			};
			Controls.Add(lbMeldung);
			Controls.Add(progressBar1);
			ClientSize = new Size(320, 68);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ControlBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			Text = Texte.T("Bitte warten...");
			ResumeLayout(false);
			if (anzeigen)
			{
				Show();
				Update();
			}
		}

		/// <summary>
		/// Das Wartefenster, das sich mit SetStatic als das aktuelle gemeldet hat (oder null).
		/// </summary>
		public static WarteWin Aktuell
		{
			get { return aktuell; }
		}

		public void SetStatic()
		{
			aktuell = this;
		}

		public void ReleaseStatic()
		{
			if (aktuell == this)
				aktuell = null;
		}

		public void SetMessage(string meldung)
		{
			lbMeldung.Text = meldung ?? "";
			if (Visible)
				Update();
		}

		public void PerformStep()
		{
			if (progressBar1.Value >= progressBar1.Maximum)
				progressBar1.Value = progressBar1.Minimum;
			progressBar1.PerformStep();
			if (Visible)
				Update();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (bDenyClosing && e.CloseReason == CloseReason.UserClosing)
				e.Cancel = true;
			base.OnFormClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			timer1.Stop();
			ReleaseStatic();
			base.OnFormClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer1.Dispose();
			base.Dispose(disposing);
		}
	}
}
