using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// BackgroundWorker für lange Arbeiten hinter einem Fortschrittsdialog: die Arbeit meldet
	/// Text, Bereich und Stand über SetText/SetMinimum/SetMaximum/SetValue/Increment; der Dialog
	/// hört auf die Ereignisse und zeigt sie im Oberflächen-Thread an. Mit "Abbrechen" im Dialog
	/// wird Aborted true; die Arbeit setzt dann Cancel und hört auf.
	/// </summary>
	public class ZephirBackgroundWorker : BackgroundWorker
	{
		private readonly object sperre = new object();
		private int minimum;
		private int maximum = 100;
		private int wert;
		private string text = "";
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
