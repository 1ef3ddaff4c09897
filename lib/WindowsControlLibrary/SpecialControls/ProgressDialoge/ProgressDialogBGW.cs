using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace WaWi.JALRONO
{
	/// <summary>
	/// Modaler Fortschrittsdialog, dessen Arbeit (Workerthread) in einem BackgroundWorker läuft:
	/// ShowDialog startet sie mit dem Argument des Konstruktors, sie meldet über den
	/// ZephirBackgroundWorker und der Dialog schließt sich an ihrem Ende selbst: OK, wenn sie
	/// durchlief, Cancel, wenn sie Cancel setzte, der Benutzer abbrach oder ein Fehler kam (Fehler).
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
			worker = new ZephirBackgroundWorker(this);
			worker.DoWork += ArbeitAusführen;
			worker.RunWorkerCompleted += ArbeitBeendet;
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
			if (worker.Cancel)
				e.Cancel = true;
		}

		private void ArbeitBeendet(object sender, RunWorkerCompletedEventArgs e)
		{
			bool abgebrochen = worker.Cancel || Aborted;
			if (e.Error != null)
			{
				fehler = e.Error;
				abgebrochen = true;
			}
			else if (e.Cancelled)
				abgebrochen = true;
			else
				result = e.Result;
			if (e.Error == null && e.Cancelled && worker.DoWorkEventArgs != null)
				result = worker.DoWorkEventArgs.Result;
			if (fehler != null && !IsDisposed)
				MessageBox.Show(this, fehler.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			if (!IsDisposed)
				CloseDialog(abgebrochen);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				worker.Dispose();
			base.Dispose(disposing);
		}
	}
}
