using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Gemeinsames Fenster der Fortschrittsdialoge: Beschreibung, Detailzeile, Fortschrittsbalken
	/// und Abbrechen-Knopf. Alle Meldungen dürfen aus jedem Thread kommen; läuft die Arbeit im
	/// Oberflächenthread, zeichnet der Dialog sich bei jeder Meldung neu und nimmt den Abbruch an.
	/// </summary>
	public class ProgressDialogBasis : Form, IProgressDialog
	{
		private readonly Label lbBeschreibung;
		private readonly Label lbDetail;
		private readonly ProgressBar progressBar;
		private readonly Button buAbbrechen;
		private volatile bool abgebrochen;
		private bool schließenErlaubt;
		private bool showCancelButton = true;

		/// <summary>
		/// Höhe, die abgeleitete Dialoge über den gemeinsamen Zeilen einfügen.
		/// </summary>
		protected int zusatzHöhe;

		public ProgressDialogBasis()
		{
			lbBeschreibung = new Label();
			lbDetail = new Label();
			progressBar = new ProgressBar();
			buAbbrechen = new Button();
			SuspendLayout();
			lbBeschreibung.SetBounds(12, 10, 376, 20);
			lbBeschreibung.AutoEllipsis = true;
			lbDetail.SetBounds(12, 32, 376, 20);
			lbDetail.AutoEllipsis = true;
			progressBar.SetBounds(12, 56, 376, 20);
			progressBar.Step = 1;
			buAbbrechen.SetBounds(313, 84, 75, 23);
			buAbbrechen.Text = Texte.T("Abbrechen");
			buAbbrechen.Click += delegate { Abbrechen(); };
			Controls.AddRange(new Control[] { lbBeschreibung, lbDetail, progressBar, buAbbrechen });
			ClientSize = new Size(400, 116);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = Texte.T("Bitte warten...");
			ResumeLayout(false);
			// the handle belongs to the thread that makes the dialog from the start: work handed over from another thread
			// before the dialog is shown waits for it (InvokeRequired), instead of running in that thread
			CreateHandle();
		}

		#region Eigenschaften

		/// <summary>
		/// Der Fortschrittsbalken selbst.
		/// </summary>
		[Browsable(false)]
		public ProgressBar ProgressBar
		{
			get { return progressBar; }
		}

		[DefaultValue(true)]
		public bool ShowCancelButton
		{
			get { return showCancelButton; }
			set
			{
				showCancelButton = value;
				Ausführen(delegate
				{
					buAbbrechen.Visible = value;
					ClientSize = new Size(ClientSize.Width, (value ? 116 : 86) + zusatzHöhe);
				});
			}
		}

		/// <summary>
		/// Der Benutzer hat abgebrochen.
		/// </summary>
		[Browsable(false)]
		public bool Aborted
		{
			get
			{
				NachrichtenVerarbeiten();
				return abgebrochen;
			}
		}

		/// <summary>
		/// Wie Aborted; lässt sich auch von der Arbeit setzen, um abzubrechen.
		/// </summary>
		[Browsable(false)]
		public bool IsAborting
		{
			get { return Aborted; }
			set { abgebrochen = value; }
		}

		#endregion

		#region Meldungen

		public void SetMinimum(int minimum)
		{
			Ausführen(delegate
			{
				progressBar.Minimum = minimum;
				if (progressBar.Maximum < minimum)
					progressBar.Maximum = minimum;
				if (progressBar.Value < minimum)
					progressBar.Value = minimum;
			});
		}

		public void SetMaximum(int maximum)
		{
			Ausführen(delegate
			{
				maximum = Math.Max(maximum, progressBar.Minimum);
				if (progressBar.Value > maximum)
					progressBar.Value = maximum;
				progressBar.Maximum = maximum;
			});
		}

		public void SetRange(int minimum, int maximum)
		{
			Ausführen(delegate
			{
				progressBar.Minimum = 0;
				progressBar.Value = 0;
				progressBar.Maximum = Math.Max(minimum, maximum);
				progressBar.Minimum = minimum;
				progressBar.Value = minimum;
			});
		}

		public void SetValue(int wert)
		{
			Ausführen(delegate { progressBar.Value = Begrenzen(wert); });
		}

		public void SetStep(int schritt)
		{
			Ausführen(delegate { progressBar.Step = schritt; });
		}

		public void PerformStep()
		{
			Ausführen(delegate { progressBar.Value = Begrenzen(progressBar.Value + progressBar.Step); });
		}

		public void Increment(int wert)
		{
			Ausführen(delegate { progressBar.Value = Begrenzen(progressBar.Value + wert); });
		}

		/// <summary>
		/// Setzt die Beschreibung (obere Zeile).
		/// </summary>
		public void SetText(string text)
		{
			SetDescription(text);
		}

		public void SetDescription(string text)
		{
			Ausführen(delegate { lbBeschreibung.Text = text ?? ""; });
		}

		/// <summary>
		/// Setzt die Detailzeile unter der Beschreibung.
		/// </summary>
		public void SetDetailDescription(string text)
		{
			Ausführen(delegate { lbDetail.Text = text ?? ""; });
		}

		/// <summary>
		/// Setzt Balken, Texte und Abbruch zurück.
		/// </summary>
		public void Reset()
		{
			abgebrochen = false;
			Ausführen(delegate
			{
				progressBar.Value = progressBar.Minimum;
				lbBeschreibung.Text = "";
				lbDetail.Text = "";
				buAbbrechen.Enabled = true;
			});
		}

		public void CloseDialog()
		{
			CloseDialog(false);
		}

		/// <summary>
		/// Schließt den Dialog; abgebrochen setzt das Ergebnis Cancel, sonst OK.
		/// </summary>
		public void CloseDialog(bool abgebrochen)
		{
			if (abgebrochen)
				this.abgebrochen = true;
			Ausführen(delegate
			{
				schließenErlaubt = true;
				DialogResult = this.abgebrochen ? DialogResult.Cancel : DialogResult.OK;
				Close();
			});
		}

		private int Begrenzen(int wert)
		{
			return Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, wert));
		}

		#endregion

		#region Thread und Anzeige

		/// <summary>
		/// Führt die Änderung im Oberflächenthread aus; aus diesem selbst sofort mit Neuzeichnen.
		/// </summary>
		protected void Ausführen(MethodInvoker aktion)
		{
			if (IsDisposed)
				return;
			if (InvokeRequired)
			{
				try
				{
					BeginInvoke(aktion);
				}
				catch (InvalidOperationException)
				{
				}
				return;
			}
			aktion();
			if (Visible)
			{
				Update();
				NachrichtenVerarbeiten();
			}
		}

		/// <summary>
		/// Läuft die Arbeit im Oberflächenthread, werden hier Klicks auf Abbrechen angenommen.
		/// </summary>
		private void NachrichtenVerarbeiten()
		{
			if (!InvokeRequired && Visible && !Modal && showCancelButton && !abgebrochen)
				Application.DoEvents();
		}

		protected virtual void Abbrechen()
		{
			abgebrochen = true;
			buAbbrechen.Enabled = false;
			lbDetail.Text = Texte.T("Wird abgebrochen...");
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.UserClosing && !schließenErlaubt && Modal)
			{
				// Schließen durch den Benutzer heißt abbrechen; die Arbeit schließt den Dialog.
				e.Cancel = true;
				Abbrechen();
			}
			base.OnFormClosing(e);
		}

		#endregion
	}
}
