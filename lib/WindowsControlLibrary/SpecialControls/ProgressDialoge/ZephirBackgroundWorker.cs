using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace WaWi.JALRONO
{
	/// <summary>
	/// Der Hintergrundarbeiter eines ProgressDialogBGW. Die Arbeit (ProgressDialogBGW.Workerthread)
	/// bekommt ihn und meldet über ihn Texte und Fortschritt an den Dialog, fragt mit Aborted, ob der
	/// Benutzer abgebrochen hat, und setzt Cancel, wenn sie scheitert (der Dialog endet dann mit Cancel).
	/// </summary>
	public class ZephirBackgroundWorker : BackgroundWorker, IProgressDialogEx
	{
		private readonly ProgressDialogBasis dialog;
		private volatile bool cancel;
		private DoWorkEventArgs doWorkEventArgs;

		public ZephirBackgroundWorker()
			: this(null)
		{
		}

		/// <param name="dialog">der Dialog, der den Fortschritt zeigt (null: keiner)</param>
		public ZephirBackgroundWorker(ProgressDialogBasis dialog)
		{
			this.dialog = dialog;
			WorkerReportsProgress = true;
			WorkerSupportsCancellation = true;
		}

		/// <summary>
		/// Der Dialog, der den Fortschritt zeigt.
		/// </summary>
		public ProgressDialogBasis Dialog
		{
			get { return dialog; }
		}

		/// <summary>
		/// Die Argumente des laufenden DoWork (Argument, Result, Cancel).
		/// </summary>
		public DoWorkEventArgs DoWorkEventArgs
		{
			get { return doWorkEventArgs; }
			set
			{
				doWorkEventArgs = value;
				if (value != null && cancel)
					value.Cancel = true;
			}
		}

		/// <summary>
		/// Die Arbeit ist gescheitert oder abgebrochen: der Dialog endet mit Cancel.
		/// </summary>
		public bool Cancel
		{
			get { return cancel || (doWorkEventArgs != null && doWorkEventArgs.Cancel); }
			set
			{
				cancel = value;
				if (doWorkEventArgs != null)
					doWorkEventArgs.Cancel = value;
			}
		}

		/// <summary>
		/// Der Benutzer hat abgebrochen (Abbrechen im Dialog oder CancelAsync).
		/// </summary>
		public bool Aborted
		{
			get { return CancellationPending || (dialog != null && dialog.Aborted); }
		}

		#region Fortschritt

		public void SetMinimum(int minimum)
		{
			if (dialog != null)
				dialog.SetMinimum(minimum);
		}

		public void SetMaximum(int maximum)
		{
			if (dialog != null)
				dialog.SetMaximum(maximum);
		}

		public void SetValue(int wert)
		{
			if (dialog != null)
				dialog.SetValue(wert);
		}

		public void SetStep(int schritt)
		{
			if (dialog != null)
				dialog.SetStep(schritt);
		}

		public void PerformStep()
		{
			if (dialog != null)
				dialog.PerformStep();
		}

		public void Increment(int wert)
		{
			if (dialog != null)
				dialog.Increment(wert);
		}

		public void SetText(string text)
		{
			if (dialog != null)
				dialog.SetText(text);
		}

		/// <summary>
		/// Schließt den Dialog; abgebrochen lässt ihn mit Cancel enden.
		/// </summary>
		public void CloseDialog(bool abgebrochen)
		{
			if (abgebrochen)
				Cancel = true;
			if (dialog != null)
				dialog.CloseDialog(abgebrochen);
		}

		// Der Dialog hat einen Balken: Gesamt ist die Beschreibung, Einzel Balken und Detailzeile.
		public void SetGesamtMinimum(int minimum)
		{
		}

		public void SetGesamtMaximum(int maximum)
		{
		}

		public void IncrementGesamt(int wert)
		{
		}

		public void SetGesamtCaption(string text)
		{
			SetText(text);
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
			if (dialog != null)
				dialog.SetDetailDescription(text);
		}

		public void ResetEinzelProgress()
		{
			if (dialog != null)
				dialog.SetValue(dialog.ProgressBar.Minimum);
		}

		#endregion

		#region Meldungen

		public void ShowMessageBox(string meldung)
		{
			ShowMessageBox(meldung, "", MessageBoxIcon.Information);
		}

		/// <summary>
		/// Zeigt eine Meldung über dem Dialog (im Oberflächenthread) und wartet auf sie.
		/// </summary>
		public void ShowMessageBox(string meldung, string titel, MessageBoxIcon symbol)
		{
			if (dialog == null || dialog.IsDisposed || !dialog.IsHandleCreated)
			{
				MessageBox.Show(meldung, titel, MessageBoxButtons.OK, symbol);
				return;
			}
			dialog.InvokeIfRequired(new MethodInvoker(delegate
			{
				MessageBox.Show(dialog, meldung, titel, MessageBoxButtons.OK, symbol);
			}));
		}

		public void HideMe()
		{
			if (dialog != null && !dialog.IsDisposed && dialog.IsHandleCreated)
				dialog.InvokeIfRequired(new MethodInvoker(dialog.Hide));
		}

		#endregion
	}
}
