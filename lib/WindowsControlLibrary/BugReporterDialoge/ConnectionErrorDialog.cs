using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsControlLibrary.BugReporterDialoge
{
	/// <summary>
	/// Die Verbindung zur Datenbank ist fehlgeschlagen: zeigt den Fehler und die Verbindungsdaten zum Ändern.
	/// OK heißt "mit den geänderten Daten noch einmal versuchen", Abbrechen gibt auf.
	/// </summary>
	public class ConnectionErrorDialog : ErrorDialog
	{
		private readonly TextBox tbServer = new TextBox();
		private readonly TextBox tbPort = new TextBox();
		private readonly TextBox tbLogin = new TextBox();
		private readonly TextBox tbPassword = new TextBox();
		private readonly TextBox tbDatabase = new TextBox();
		private readonly Button buAbbrechen = new Button();

		/// <param name="ziel">Wohin die Verbindung gehen sollte, z.B. "zur Mandanten-Datenbank".</param>
		public ConnectionErrorDialog(Exception ausnahme, string ziel, string server, uint port, string login, string password, string database)
			: base(ausnahme, "Verbindungsfehler", "Die Verbindung " + ziel + " konnte nicht hergestellt werden:\r\n" + (ausnahme == null ? "" : ausnahme.Message))
		{
			ExitOnButtonClick = false;
			laMeldung.Height = 60;
			string[] namen = { "Server", "Port", "Benutzer", "Kennwort", "Datenbank" };
			TextBox[] felder = { tbServer, tbPort, tbLogin, tbPassword, tbDatabase };
			for (int i = 0; i < felder.Length; i++) {
				Label la = new Label();
				la.Text = namen[i];
				la.SetBounds(12, 78 + i * 26, 90, 20);
				felder[i].SetBounds(108, 76 + i * 26, 360, 20);
				Controls.Add(la);
				Controls.Add(felder[i]);
			}
			tbPassword.UseSystemPasswordChar = true;
			tbServer.Text = server ?? "";
			tbPort.Text = port.ToString();
			tbLogin.Text = login ?? "";
			tbPassword.Text = password ?? "";
			tbDatabase.Text = database ?? "";
			int y = 76 + felder.Length * 26 + 8;
			buOK.Text = "Wiederholen";
			buOK.Top = y;
			buDetails.Top = y;
			buKopieren.Top = y;
			buAbbrechen.Text = "Abbrechen";
			buAbbrechen.DialogResult = DialogResult.Cancel;
			buAbbrechen.SetBounds(buOK.Left - 106, y, 100, 26);
			Controls.Add(buAbbrechen);
			CancelButton = buAbbrechen;
			tbDetails.Top = y + 38;
			ClientSize = new Size(ClientSize.Width, y + 38);
		}

		public string Server { get { return tbServer.Text.Trim(); } }

		public string Port { get { return tbPort.Text.Trim(); } }

		public string Login { get { return tbLogin.Text.Trim(); } }

		public string Password { get { return tbPassword.Text; } }

		public string Database { get { return tbDatabase.Text.Trim(); } }
	}
}
