using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Modaler Fortschrittsdialog, dessen Arbeit (Workerthread) in einem ZephirBackgroundWorker läuft:
	/// ShowDialog startet sie mit dem Argument des Konstruktors; was sie dem Worker meldet (Text,
	/// Bereich, Stand, Meldungen), zeigt der Dialog. An ihrem Ende schließt er sich selbst: OK, wenn
	/// sie durchlief, Cancel, wenn sie Cancel setzte, der Benutzer abbrach oder ein Fehler kam (Fehler).
	/// Result ist das Ergebnis, das sie in DoWorkEventArgs.Result gab.
	/// </summary>
	public class ProgressDialogBGW : ProgressDialogBasis
	{
		/// <summary>
		/// Die Arbeit des Dialogs.
		/// </summary>
		public delegate void WorkerThread(ZephirBackgroundWorker worker, DoWorkEventArgs e);

		private readonly ZephirBackgroundWorker worker;
		private readonly object argument;
		private Delegate workerthread;
		private object result;
		private Exception fehler;
		private bool gestartet;

		public ProgressDialogBGW()
			: this("", null)
		{
		}

		/// <param name="text">die Beschreibung, die der Dialog zu Beginn zeigt</param>
		/// <param name="argument">DoWorkEventArgs.Argument der Arbeit</param>
		public ProgressDialogBGW(string text, object argument)
		{
			this.argument = argument;
			worker = new ZephirBackgroundWorker();
			worker.DoWork += ArbeitAusführen;
			worker.RunWorkerCompleted += ArbeitBeendet;
			worker.TextChanged += delegate { SetDescription(worker.Text); };
			worker.ValueChanged += delegate
			{
				int minimum = worker.Minimum;
				int maximum = Math.Max(minimum, worker.Maximum);
				int wert = worker.Value;
				Ausführen(delegate
				{
					ProgressBar.Minimum = Math.Min(ProgressBar.Minimum, minimum);
					ProgressBar.Maximum = maximum;
					ProgressBar.Minimum = minimum;
					ProgressBar.Value = Math.Max(minimum, Math.Min(maximum, wert));
				});
			};
			worker.MessageBoxRequested += MeldungZeigen;
			// Ausblenden ohne Hide(): das beendete ShowDialog, während die Arbeit noch läuft.
			worker.HideRequested += delegate { Ausführen(delegate { Opacity = 0; }); };
			if (!string.IsNullOrEmpty(text))
				SetDescription(text);
		}

		/// <summary>
		/// Die Arbeit: ein WorkerThread oder eine Action&lt;ZephirBackgroundWorker, DoWorkEventArgs&gt;.
		/// </summary>
		[Browsable(false)]
		public Delegate Workerthread
		{
			get { return workerthread; }
			set { workerthread = value; }
		}

		[Browsable(false)]
		public ZephirBackgroundWorker Worker
		{
			get { return worker; }
		}

		/// <summary>
		/// DoWorkEventArgs.Result der Arbeit (ohne eigenes Ergebnis das Argument).
		/// </summary>
		[Browsable(false)]
		public object Result
		{
			get { return result; }
		}

		/// <summary>
		/// Der Fehler, mit dem die Arbeit abbrach, sonst null.
		/// </summary>
		[Browsable(false)]
		public Exception Fehler
		{
			get { return fehler; }
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (gestartet)
				return;
			gestartet = true;
			if (workerthread == null)
			{
				CloseDialog(false);
				return;
			}
			worker.RunWorkerAsync(argument);
		}

		protected override void Abbrechen()
		{
			base.Abbrechen();
			worker.Aborted = true;
			if (worker.IsBusy && worker.WorkerSupportsCancellation)
				worker.CancelAsync();
		}

		private void ArbeitAusführen(object sender, DoWorkEventArgs e)
		{
			worker.DoWorkEventArgs = e;
			e.Result = argument;
			WorkerThread wt = workerthread as WorkerThread;
			Action<ZephirBackgroundWorker, DoWorkEventArgs> aktion = workerthread as Action<ZephirBackgroundWorker, DoWorkEventArgs>;
			if (wt != null)
				wt(worker, e);
			else if (aktion != null)
				aktion(worker, e);
			else
			{
				try
				{
					workerthread.DynamicInvoke(worker, e);
				}
				catch (TargetInvocationException ex)
				{
					if (ex.InnerException != null)
						throw ex.InnerException;
					throw;
				}
			}
		}

		private void ArbeitBeendet(object sender, RunWorkerCompletedEventArgs e)
		{
			bool abgebrochen = Aborted || worker.Aborted;
			if (e.Error != null)
			{
				fehler = e.Error;
				abgebrochen = true;
			}
			else if (e.Cancelled)
			{
				abgebrochen = true;
				if (worker.DoWorkEventArgs != null)
					result = worker.DoWorkEventArgs.Result;
			}
			else
				result = e.Result;
			if (fehler != null && !IsDisposed)
				MessageBox.Show(this, fehler.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			if (!IsDisposed)
				CloseDialog(abgebrochen);
		}

		/// <summary>
		/// Zeigt eine Meldung der Arbeit über dem Dialog; die Arbeit wartet, bis sie bestätigt ist.
		/// </summary>
		private void MeldungZeigen(object sender, ZephirBackgroundWorkerMessageEventArgs e)
		{
			MethodInvoker zeigen = delegate
			{
				MessageBox.Show(IsDisposed ? null : this, e.Text, e.Überschrift, MessageBoxButtons.OK, e.Icon);
			};
			if (!IsDisposed && IsHandleCreated && InvokeRequired)
				Invoke(zeigen);
			else
				zeigen();
		}

		/// <summary>
		/// Führt "aktion" im Thread des Dialogs aus (aus der Arbeit heraus über Invoke).
		/// </summary>
		public void InvokeIfRequired(MethodInvoker aktion)
		{
			if (aktion == null)
				return;
			if (InvokeRequired)
			{
				if (!IsDisposed)
					Invoke(aktion);
			}
			else
				aktion();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				worker.Dispose();
			base.Dispose(disposing);
		}
	}
}
