using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.BugReporterDialoge
{
	/// <summary>
	/// Zeigt einen Fehler: eine Meldung für den Anwender und auf Wunsch die Einzelheiten der Ausnahme (zum Kopieren
	/// für eine Fehlermeldung). Mit <see cref="ExitOnButtonClick"/> (Vorgabe) beendet das Schließen das Programm,
	/// für Fehler, nach denen es nicht sicher weiterlaufen kann.
	/// </summary>
	public class ErrorDialog : Form
	{
		protected readonly Label laMeldung = new Label();
		protected readonly TextBox tbDetails = new TextBox();
		protected readonly Button buOK = new Button();
		protected readonly Button buDetails = new Button();
		protected readonly Button buKopieren = new Button();
		private readonly Exception ausnahme;
		private bool exitOnButtonClick = true;

		public ErrorDialog(Exception ausnahme) : this(ausnahme, "Fehler", null) {}

		public ErrorDialog(Exception ausnahme, string meldung) : this(ausnahme, "Fehler", meldung) {}

		public ErrorDialog(Exception ausnahme, string titel, string meldung)
		{
			this.ausnahme = ausnahme;
			Text = string.IsNullOrEmpty(titel) ? "Fehler" : titel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(480, 150);

			laMeldung.SetBounds(12, 12, 456, 90);
			laMeldung.Text = string.IsNullOrEmpty(meldung) ? (ausnahme == null ? "" : ausnahme.Message) : meldung;
			tbDetails.Multiline = true;
			tbDetails.ReadOnly = true;
			tbDetails.ScrollBars = ScrollBars.Both;
			tbDetails.WordWrap = false;
			tbDetails.SetBounds(12, 150, 456, 200);
			tbDetails.Visible = false;
			tbDetails.Text = Details(ausnahme);
			buDetails.Text = "Details >>";
			buDetails.SetBounds(12, 112, 100, 26);
			buDetails.Click += delegate { DetailsUmschalten(); };
			buKopieren.Text = "Kopieren";
			buKopieren.SetBounds(118, 112, 100, 26);
			buKopieren.Click += delegate { try { Clipboard.SetText(laMeldung.Text + "\r\n\r\n" + tbDetails.Text); } catch (Exception) {} };
			buOK.Text = "OK";
			buOK.DialogResult = DialogResult.OK;
			buOK.SetBounds(368, 112, 100, 26);
			Controls.AddRange(new Control[] { laMeldung, buDetails, buKopieren, buOK, tbDetails });
			AcceptButton = buOK;
			CancelButton = buOK;
		}

		/// <summary>Die gezeigte Ausnahme.</summary>
		public Exception Ausnahme
		{
			get { return ausnahme; }
		}

		/// <summary>true: nach dem Schließen des Dialogs wird das Programm beendet.</summary>
		public bool ExitOnButtonClick
		{
			get { return exitOnButtonClick; }
			set { exitOnButtonClick = value; }
		}

		/// <summary>Die Meldung, der Typ, die Aufrufliste und die inneren Ausnahmen.</summary>
		public static string Details(Exception ausnahme)
		{
			if (ausnahme == null)
				return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (Exception e = ausnahme; e != null; e = e.InnerException) {
				if (sb.Length > 0)
					sb.Append("\r\n--- innere Ausnahme ---\r\n");
				sb.Append(e.GetType().FullName).Append(": ").Append(e.Message).Append("\r\n").Append(e.StackTrace);
			}
			return sb.ToString();
		}

		private void DetailsUmschalten()
		{
			tbDetails.Visible = !tbDetails.Visible;
			buDetails.Text = tbDetails.Visible ? "Details <<" : "Details >>";
			ClientSize = new Size(ClientSize.Width, tbDetails.Visible ? tbDetails.Bottom + 12 : tbDetails.Top);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);
			if (exitOnButtonClick)
				Environment.Exit(1);
		}
	}
}
