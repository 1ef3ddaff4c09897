using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// BackgroundWorker für lange Arbeiten hinter einem Fortschrittsdialog: die Arbeit meldet
	/// Text, Bereich und Stand über SetText/SetMinimum/SetMaximum/SetValue/Increment; der Dialog
	/// hört auf die Ereignisse und zeigt sie im Oberflächen-Thread an. Mit "Abbrechen" im Dialog
	/// wird Aborted true; die Arbeit setzt dann Cancel und hört auf.
	/// Als IProgressDialogEx an Arbeiten übergeben, die einen Fortschrittsdialog erwarten: es gibt
	/// nur einen Balken, Gesamt- und Einzelfortschritt gehen beide auf ihn und den Text.
	/// </summary>
	public class ZephirBackgroundWorker : BackgroundWorker, IProgressDialogEx
	{
		private readonly object sperre = new object();
		private int minimum;
		private int maximum = 100;
		private int wert;
		private string text = "";
		private string gesamtText = "";
		private string einzelText = "";
		private int gesamtMinimum;
		private int gesamtMaximum;
		private int gesamtWert;
		private int schrittweite = 1;
		private bool aborted;

		/// <summary>
		/// Der Text hat sich geändert (sender: der Worker).
		/// </summary>
		public event EventHandler TextChanged;

		/// <summary>
		/// Bereich oder Stand haben sich geändert.
		/// </summary>
		public event EventHandler ValueChanged;

		/// <summary>
		/// Die Arbeit möchte eine Meldung anzeigen (der Dialog zeigt sie als MessageBox).
		/// </summary>
		public event EventHandler<ZephirBackgroundWorkerMessageEventArgs> MessageBoxRequested;

		/// <summary>
		/// Die Arbeit möchte den Dialog ausblenden (HideMe).
		/// </summary>
		public event EventHandler HideRequested;

		public ZephirBackgroundWorker()
		{
			WorkerReportsProgress = true;
			WorkerSupportsCancellation = true;
		}

		/// <summary>
		/// Die Argumente des laufenden DoWork (damit die Arbeit Result und Cancel setzen kann).
		/// </summary>
		public DoWorkEventArgs DoWorkEventArgs { get; set; }

		/// <summary>
		/// true, wenn der Benutzer abgebrochen hat.
		/// </summary>
		public bool Aborted
		{
			get { lock (sperre) return aborted || CancellationPending; }
			set { lock (sperre) aborted = value; }
		}

		/// <summary>
		/// Von der Arbeit gesetzt, wenn sie wegen des Abbruchs aufgehört hat.
		/// </summary>
		public bool Cancel
		{
			get { return DoWorkEventArgs != null && DoWorkEventArgs.Cancel; }
			set
			{
				if (DoWorkEventArgs != null)
					DoWorkEventArgs.Cancel = value;
				if (value)
					Aborted = true;
			}
		}

		/// <summary>
		/// Das Ergebnis der Arbeit (DoWorkEventArgs.Result).
		/// </summary>
		public object Result
		{
			get { return DoWorkEventArgs != null ? DoWorkEventArgs.Result : null; }
			set
			{
				if (DoWorkEventArgs != null)
					DoWorkEventArgs.Result = value;
			}
		}

		public string Text
		{
			get { lock (sperre) return text; }
		}

		public int Minimum
		{
			get { lock (sperre) return minimum; }
		}

		public int Maximum
		{
			get { lock (sperre) return maximum; }
		}

		public int Value
		{
			get { lock (sperre) return wert; }
		}

		/// <summary>
		/// Der Stand in Prozent des Bereichs.
		/// </summary>
		public int Prozent
		{
			get
			{
				lock (sperre)
				{
					if (maximum <= minimum)
						return 0;
					return (int)Math.Max(0, Math.Min(100, (wert - minimum) * 100L / (maximum - minimum)));
				}
			}
		}

		public void SetText(string text)
		{
			lock (sperre)
				this.text = text ?? "";
			if (TextChanged != null)
				TextChanged(this, EventArgs.Empty);
		}

		public void SetMinimum(int minimum)
		{
			lock (sperre)
			{
				this.minimum = minimum;
				if (wert < minimum)
					wert = minimum;
			}
			Melden();
		}

		public void SetMaximum(int maximum)
		{
			lock (sperre)
			{
				this.maximum = maximum;
				if (wert > maximum)
					wert = maximum;
			}
			Melden();
		}

		public void SetValue(int wert)
		{
			lock (sperre)
				this.wert = Math.Max(minimum, Math.Min(maximum, wert));
			Melden();
		}

		public void Increment(int schritt)
		{
			lock (sperre)
				wert = Math.Min(maximum, wert + schritt);
			Melden();
		}

		public void SetStep(int schritt)
		{
			lock (sperre)
				schrittweite = schritt;
		}

		public void PerformStep()
		{
			int schritt;
			lock (sperre)
				schritt = schrittweite;
			Increment(schritt);
		}

		/// <summary>
		/// Die Arbeit ist an ihrem Ende: der Balken steht voll (abgebrochen: Cancel). Den Dialog
		/// schließt er selbst, sobald die Arbeit zurückkehrt.
		/// </summary>
		public void CloseDialog(bool abgebrochen)
		{
			if (abgebrochen)
				Cancel = true;
			else
				SetValue(Maximum);
		}

		#region Gesamt und Einzel (ein Balken)

		// Der Balken zeigt den Einzelfortschritt; der Arbeitsschritt (Gesamt) steht vor dem Text.

		public void SetGesamtMinimum(int minimum)
		{
			lock (sperre)
			{
				gesamtMinimum = minimum;
				gesamtWert = Math.Max(gesamtWert, minimum);
			}
			TextZusammensetzen();
		}

		public void SetGesamtMaximum(int maximum)
		{
			lock (sperre)
			{
				gesamtMaximum = maximum;
				gesamtWert = Math.Min(gesamtWert, maximum);
			}
			TextZusammensetzen();
		}

		public void IncrementGesamt(int wert)
		{
			lock (sperre)
				gesamtWert = Math.Min(gesamtMaximum, gesamtWert + wert);
			TextZusammensetzen();
		}

		public void SetGesamtCaption(string text)
		{
			lock (sperre)
				gesamtText = text ?? "";
			TextZusammensetzen();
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
			lock (sperre)
				einzelText = text ?? "";
			TextZusammensetzen();
		}

		public void ResetEinzelProgress()
		{
			SetValue(Minimum);
		}

		/// <summary>
		/// Text = "Arbeitsschritt (n/m): Einzeltext", soweit gesetzt.
		/// </summary>
		private void TextZusammensetzen()
		{
			string gesamt;
			string einzel;
			lock (sperre)
			{
				gesamt = gesamtText;
				if (gesamtMaximum > gesamtMinimum)
					gesamt = (gesamt + " (" + gesamtWert + "/" + gesamtMaximum + ")").Trim();
				einzel = einzelText;
			}
			SetText(gesamt.Length == 0 ? einzel : einzel.Length == 0 ? gesamt : gesamt + ": " + einzel);
		}

		#endregion

		public void HideMe()
		{
			if (HideRequested != null)
				HideRequested(this, EventArgs.Empty);
		}

		public void ShowMessageBox(string meldung)
		{
			ShowMessageBox(meldung, "", MessageBoxIcon.Information);
		}

		/// <summary>
		/// Bittet den Dialog, eine Meldung anzuzeigen; ohne Dialog erscheint sie direkt.
		/// </summary>
		public void ShowMessageBox(string text, string überschrift, MessageBoxIcon icon)
		{
			ZephirBackgroundWorkerMessageEventArgs args = new ZephirBackgroundWorkerMessageEventArgs(text, überschrift, icon);
			if (MessageBoxRequested != null)
				MessageBoxRequested(this, args);
			else
				MessageBox.Show(text, überschrift, MessageBoxButtons.OK, icon);
		}

		protected override void OnDoWork(DoWorkEventArgs e)
		{
			DoWorkEventArgs = e;
			base.OnDoWork(e);
		}

		private void Melden()
		{
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
			if (IsBusy)
				ReportProgress(Prozent);
		}
	}

	/// <summary>
	/// Eine Meldung, die die Arbeit eines ZephirBackgroundWorker anzeigen möchte.
	/// </summary>
	public class ZephirBackgroundWorkerMessageEventArgs : EventArgs
	{
		public ZephirBackgroundWorkerMessageEventArgs(string text, string überschrift, MessageBoxIcon icon)
		{
			Text = text;
			Überschrift = überschrift;
			Icon = icon;
		}

		public string Text { get; private set; }
		public string Überschrift { get; private set; }
		public MessageBoxIcon Icon { get; private set; }
	}
}
