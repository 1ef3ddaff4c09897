using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Modaler Fortschrittsdialog mit zwei Balken: oben die Arbeitsschritte (Gesamt), darunter der
	/// Fortschritt des aktuellen Schritts (Einzel). Die Arbeit (StartThread) läuft in einem eigenen
	/// Thread und schließt den Dialog mit CloseDialog, sonst schließt er sich an ihrem Ende selbst.
	/// </summary>
	public class ProgressDialog4 : ProgressDialogBasis, IProgressDialogEx
	{
		public delegate void OnStartThread(object sender, ProgressDialog4StartEvent e);

		public event OnStartThread StartThread;

		private readonly Label lbGesamt;
		private readonly ProgressBar barGesamt;
		private Thread arbeit;
		private Exception fehler;
		private volatile bool cancel;
		private object result;

		public ProgressDialog4()
			: this(1, "")
		{
		}

		/// <param name="schritte">Anzahl der Arbeitsschritte (Maximum des Gesamtbalkens)</param>
		/// <param name="titel">Fenstertitel</param>
		public ProgressDialog4(int schritte, string titel)
		{
			zusatzHöhe = 48;
			lbGesamt = new Label();
			barGesamt = new ProgressBar();
			SuspendLayout();
			foreach (Control c in Controls)
				c.Top += zusatzHöhe;
			lbGesamt.SetBounds(12, 10, 376, 20);
			lbGesamt.AutoEllipsis = true;
			barGesamt.SetBounds(12, 32, 376, 20);
			barGesamt.Minimum = 0;
			barGesamt.Maximum = Math.Max(1, schritte);
			Controls.Add(lbGesamt);
			Controls.Add(barGesamt);
			ClientSize = new Size(ClientSize.Width, ClientSize.Height + zusatzHöhe);
			if (!string.IsNullOrEmpty(titel))
				Text = titel;
			ResumeLayout(false);
		}

		public Exception Fehler
		{
			get { return fehler; }
		}

		#region Gesamt und Einzel

		public void SetGesamtMinimum(int minimum)
		{
			Ausführen(delegate
			{
				barGesamt.Minimum = minimum;
				if (barGesamt.Maximum < minimum)
					barGesamt.Maximum = minimum;
				barGesamt.Value = Math.Max(barGesamt.Value, minimum);
			});
		}

		public void SetGesamtMaximum(int maximum)
		{
			Ausführen(delegate
			{
				maximum = Math.Max(maximum, barGesamt.Minimum);
				if (barGesamt.Value > maximum)
					barGesamt.Value = maximum;
				barGesamt.Maximum = maximum;
			});
		}

		public void IncrementGesamt(int wert)
		{
			Ausführen(delegate { barGesamt.Value = Math.Max(barGesamt.Minimum, Math.Min(barGesamt.Maximum, barGesamt.Value + wert)); });
		}

		public void SetGesamtCaption(string text)
		{
			Ausführen(delegate { lbGesamt.Text = text ?? ""; });
		}

		public void SetEinzelMinimum(int minimum)
		{
			SetMinimum(minimum);
		}

		public void SetEinzelMaximum(int maximum)
		{
			SetMaximum(maximum);
		}

		public void IncrementEinzel(int wert)
		{
			Increment(wert);
		}

		public void SetEinzelCaption(string text)
		{
			SetDescription(text);
		}

		public void ResetEinzelProgress()
		{
			Ausführen(delegate { ProgressBar.Value = ProgressBar.Minimum; });
		}

		/// <summary>
		/// Von der Arbeit gesetzt, wenn sie ohne Erfolg aufhört: der Dialog endet mit Cancel.
		/// </summary>
		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}

		/// <summary>
		/// Das Ergebnis, das die Arbeit setzt.
		/// </summary>
		public object Result
		{
			get { return result; }
			set { result = value; }
		}

		public void ShowMessageBox(string meldung)
		{
			ShowMessageBox(meldung, Text, MessageBoxIcon.Information);
		}

		public void ShowMessageBox(string meldung, string überschrift, MessageBoxIcon icon)
		{
			if (IsDisposed)
				return;
			MethodInvoker zeigen = delegate { MessageBox.Show(this, meldung, überschrift, MessageBoxButtons.OK, icon); };
			if (InvokeRequired)
				Invoke(zeigen);
			else
				zeigen();
		}

		public void HideMe()
		{
			Ausführen(delegate { Hide(); });
		}

		#endregion

		#region Arbeit

		public new DialogResult ShowDialog()
		{
			return ShowDialog(null);
		}

		/// <summary>
		/// Zeigt den Dialog, bis die Arbeit fertig ist; ein Fehler der Arbeit wird danach hier
		/// weitergeworfen.
		/// </summary>
		public new DialogResult ShowDialog(IWin32Window besitzer)
		{
			DialogResult ergebnis = besitzer != null ? base.ShowDialog(besitzer) : base.ShowDialog();
			if (arbeit != null)
				arbeit.Join();
			if (fehler != null)
				throw new TargetInvocationException(fehler.Message, fehler);
			return ergebnis;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			OnStartThread handler = StartThread;
			if (handler == null)
			{
				CloseDialog(false);
				return;
			}
			arbeit = new Thread(delegate()
			{
				try
				{
					handler(this, new ProgressDialog4StartEvent(this));
				}
				catch (Exception ex)
				{
					fehler = ex;
				}
				finally
				{
					CloseDialog(fehler != null || cancel);
				}
			});
			arbeit.IsBackground = true;
			arbeit.SetApartmentState(ApartmentState.STA);
			arbeit.Start();
		}

		#endregion
	}
}
