using System;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace Mainproject.Support
{
	/// <summary>
	/// Laufende Transaktionen (Datei > Dienste): die offenen InnoDB-Transaktionen des Servers mit Benutzer,
	/// IP, Rechner und Dauer, wie das Hauptfenster sie aus "SHOW ENGINE INNODB STATUS" und dbverbindungen
	/// liest; darunter der Statustext des Servers. Der Hinweis steht, solange keine Transaktion einem
	/// Benutzer zugeordnet ist.
	/// </summary>
	public class TransactionDlg : ZephirDialog
	{
		public Label lbHinweis;
		public ListView listView;
		private TextBox tbLog;

		public TransactionDlg()
		{
			this.Text = Sprachtools.Translate("Laufende Transaktionen");
			this.ClientSize = new Size(640, 420);
			this.AbbrechenButton.Visible = false;
			this.AcceptButton = this.OkButton;

			this.lbHinweis = new Label();
			this.lbHinweis.Dock = DockStyle.Top;
			this.lbHinweis.Height = 24;
			this.lbHinweis.TextAlign = ContentAlignment.MiddleLeft;
			this.lbHinweis.Text = Sprachtools.Translate("Es gibt keine laufende Transaktion eines angemeldeten Benutzers.");

			this.listView = new ListView();
			this.listView.Dock = DockStyle.Top;
			this.listView.Height = 180;
			this.listView.View = View.Details;
			this.listView.FullRowSelect = true;
			this.listView.Columns.Add(Sprachtools.Translate("Benutzer"), 140);
			this.listView.Columns.Add(Sprachtools.Translate("IP"), 120);
			this.listView.Columns.Add(Sprachtools.Translate("Rechner"), 160);
			this.listView.Columns.Add(Sprachtools.Translate("Aktiv seit"), 120);

			this.tbLog = new TextBox();
			this.tbLog.Dock = DockStyle.Fill;
			this.tbLog.Multiline = true;
			this.tbLog.ReadOnly = true;
			this.tbLog.ScrollBars = ScrollBars.Both;
			this.tbLog.WordWrap = false;

			this.Controls.Add(this.tbLog);
			this.Controls.Add(this.listView);
			this.Controls.Add(this.lbHinweis);
			this.tbLog.BringToFront();
		}

		/// <summary>
		/// Der Statustext des Servers (SHOW ENGINE INNODB STATUS).
		/// </summary>
		public string InnoDB_Log
		{
			get { return tbLog.Text; }
			set { tbLog.Text = (value ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n"); }
		}
	}
}
