using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Ein Wartefenster mit laufendem Balken in einem eigenen Oberflächenthread, damit es sich
	/// bewegt, während der Oberflächenthread lädt: StartProgressbar öffnet es, DisposeProgressbar
	/// schließt es; SuspendProgressbar/ResumeProgressbar blenden es für Rückfragen aus und ein.
	/// </summary>
	public static class ProgressDialogAsync
	{
		private static readonly object sperre = new object();
		private static Thread thread;
		private static Form fenster;
		private static Label lbText;
		private static ProgressDialogStatus status = ProgressDialogStatus.DialogNotActive;
		// Monos WinForms verträgt keinen zweiten Oberflächenthread: dort öffnet sich das Fenster im Thread des Aufrufers.
		private static readonly bool einThread = Type.GetType("Mono.Runtime") != null;

		public static ProgressDialogStatus Status
		{
			get { return status; }
		}

		/// <summary>
		/// Öffnet das Wartefenster mittig über dem Besitzer (null: mitten auf dem Bildschirm);
		/// ist es schon offen, wird nur der Text gesetzt.
		/// </summary>
		public static void StartProgressbar(Control besitzer, string text)
		{
			Rectangle bereich = Bereich(besitzer);
			lock (sperre)
			{
				if (fenster != null && status != ProgressDialogStatus.DialogNotActive)
				{
					TextSetzen(text);
					return;
				}
				if (einThread)
				{
					fenster = FensterBauen(text, bereich);
					status = ProgressDialogStatus.running;
					fenster.Show();
					fenster.Update();
					return;
				}
				ManualResetEvent bereit = new ManualResetEvent(false);
				thread = new Thread(delegate()
				{
					Form f = FensterBauen(text, bereich);
					f.Shown += delegate { bereit.Set(); };
					fenster = f;
					Application.Run(f);
				});
				thread.IsBackground = true;
				thread.SetApartmentState(ApartmentState.STA);
				thread.Name = "ProgressDialogAsync";
				status = ProgressDialogStatus.running;
				thread.Start();
				bereit.WaitOne(5000);
			}
		}

		/// <summary>
		/// Schließt das Wartefenster.
		/// </summary>
		public static void DisposeProgressbar()
		{
			Thread alt;
			lock (sperre)
			{
				if (fenster == null)
				{
					status = ProgressDialogStatus.DialogNotActive;
					return;
				}
				status = ProgressDialogStatus.stop;
				Im(delegate { fenster.Close(); });
				alt = thread;
				fenster = null;
				thread = null;
				status = ProgressDialogStatus.DialogNotActive;
			}
			if (alt != null && alt != Thread.CurrentThread)
				alt.Join(2000);
		}

		/// <summary>
		/// Beendet das Wartefenster auch dann, wenn sein Thread nicht mehr reagiert.
		/// </summary>
		public static void KillProgressbarThread()
		{
			Thread alt = thread;
			DisposeProgressbar();
			if (alt != null && alt.IsAlive)
				alt.Interrupt();
		}

		/// <summary>
		/// Blendet das Wartefenster aus (z.B. für eine Rückfrage) und gibt es zurück (null, wenn keins
		/// läuft), damit der Aufrufer es mit ResumeProgressbar wieder einblenden kann.
		/// </summary>
		public static Form SuspendProgressbar()
		{
			lock (sperre)
			{
				if (fenster == null)
					return null;
				status = ProgressDialogStatus.suspended;
				Im(delegate { fenster.Hide(); });
				return fenster;
			}
		}

		/// <summary>
		/// Blendet das Wartefenster wieder ein, mittig über dem Besitzer.
		/// </summary>
		public static void ResumeProgressbar(Form besitzer)
		{
			Rectangle bereich = Bereich(besitzer);
			lock (sperre)
			{
				if (fenster == null)
					return;
				status = ProgressDialogStatus.running;
				Im(delegate
				{
					Mittig(fenster, bereich);
					fenster.Show();
				});
			}
		}

		/// <summary>
		/// Blendet das Wartefenster wieder ein und zeigt dabei den neuen Text.
		/// </summary>
		public static void ResumeProgressbar(Form besitzer, string text)
		{
			TextSetzen(text);
			ResumeProgressbar(besitzer);
		}

		private static void TextSetzen(string text)
		{
			Im(delegate { lbText.Text = text ?? ""; });
		}

		private static void Im(MethodInvoker aktion)
		{
			Form f = fenster;
			if (f == null || f.IsDisposed || !f.IsHandleCreated)
				return;
			if (!f.InvokeRequired)
			{
				aktion();
				return;
			}
			try
			{
				f.BeginInvoke(aktion);
			}
			catch (InvalidOperationException)
			{
			}
		}

		private static Rectangle Bereich(Control besitzer)
		{
			if (besitzer != null && !besitzer.IsDisposed && besitzer.IsHandleCreated && besitzer.Visible)
			{
				try
				{
					return besitzer.RectangleToScreen(besitzer.ClientRectangle);
				}
				catch (InvalidOperationException)
				{
				}
			}
			return Screen.PrimaryScreen.WorkingArea;
		}

		private static void Mittig(Form f, Rectangle bereich)
		{
			f.Location = new Point(bereich.Left + (bereich.Width - f.Width) / 2, bereich.Top + (bereich.Height - f.Height) / 2);
		}

		private static Form FensterBauen(string text, Rectangle bereich)
		{
			Form f = new Form();
			f.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			f.ControlBox = false;
			f.ShowInTaskbar = false;
			f.TopMost = true;
			f.StartPosition = FormStartPosition.Manual;
			f.Text = Texte.T("Bitte warten...");
			f.ClientSize = new Size(320, 64);
			lbText = new Label();
			lbText.SetBounds(10, 8, 300, 20);
			lbText.AutoEllipsis = true;
			lbText.Text = text ?? "";
			ProgressBar balken = new ProgressBar();
			balken.SetBounds(10, 32, 300, 18);
			balken.Style = ProgressBarStyle.Marquee;
			balken.MarqueeAnimationSpeed = 30;
			f.Controls.Add(lbText);
			f.Controls.Add(balken);
			Mittig(f, bereich);
			return f;
		}
	}
}
