using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace WindowsControlLibrary.SpecialControls.ProgressDialoge
{
	/// <summary>
	/// Modaler Fortschrittsdialog, der die Arbeit (Ereignis StartThread) in einem eigenen Thread
	/// ausführt; die Arbeit meldet über ProgressDialogStartEvent.IProgressDialog und schließt den
	/// Dialog mit CloseDialog, sonst schließt er sich am Ende der Arbeit selbst.
	/// </summary>
	public class ProgressDialog : ProgressDialogBasis
	{
		public delegate void OnStartThread(object sender, ProgressDialogStartEvent pdse);

		/// <summary>
		/// Die Arbeit, die beim Öffnen in einem eigenen Thread startet.
		/// </summary>
		public event OnStartThread StartThread;

		private Thread arbeit;
		private Exception fehler;

		public ProgressDialog()
		{
		}

		/// <summary>
		/// Mit der Beschreibung der Arbeit, die der Dialog über dem Balken zeigt.
		/// </summary>
		public ProgressDialog(string Beschreibung)
		{
			SetDescription(Beschreibung);
		}

		/// <summary>
		/// Der Fehler, mit dem die Arbeit abgebrochen ist (null: keiner).
		/// </summary>
		public Exception Fehler
		{
			get { return fehler; }
		}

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
					handler(this, new ProgressDialogStartEvent(this));
				}
				catch (Exception ex)
				{
					fehler = ex;
				}
				finally
				{
					CloseDialog(fehler != null);
				}
			});
			arbeit.IsBackground = true;
			arbeit.SetApartmentState(ApartmentState.STA);
			arbeit.Start();
		}
	}
}
