using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DatabaseLibrary.Misc;

namespace DatabaseLibrary.MsSQL
{
	/// <summary>
	/// Asks for the login to a database server: server, port, database, user and password, filled in
	/// with the given values. OK closes with DialogResult.OK.
	/// </summary>
	public class ConnectionDialog : Form
	{
		private readonly TextBox tbServer = new TextBox();
		private readonly TextBox tbPort = new TextBox();
		private readonly TextBox tbDatabase = new TextBox();
		private readonly TextBox tbLogin = new TextBox();
		private readonly TextBox tbPassword = new TextBox();

		public ConnectionDialog(string Server, string Login, string Password, string Database)
		{
			this.Text = Sprachtools2.Translate("Datenbankverbindung");
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(320, 200);

			int y = 12;
			this.AddRow(Sprachtools2.Translate("Server"), this.tbServer, Server, ref y);
			this.AddRow(Sprachtools2.Translate("Port"), this.tbPort, "", ref y);
			this.AddRow(Sprachtools2.Translate("Datenbank"), this.tbDatabase, Database, ref y);
			this.AddRow(Sprachtools2.Translate("Benutzer"), this.tbLogin, Login, ref y);
			this.AddRow(Sprachtools2.Translate("Passwort"), this.tbPassword, Password, ref y);
			this.tbPassword.UseSystemPasswordChar = true;

			Button ok = new Button { Text = Sprachtools2.Translate("OK"), DialogResult = DialogResult.OK, Location = new Point(152, y + 4), Size = new Size(75, 23) };
			Button cancel = new Button { Text = Sprachtools2.Translate("Abbrechen"), DialogResult = DialogResult.Cancel, Location = new Point(233, y + 4), Size = new Size(75, 23) };
			this.Controls.Add(ok);
			this.Controls.Add(cancel);
			this.AcceptButton = ok;
			this.CancelButton = cancel;
			this.ClientSize = new Size(320, y + 40);
		}

		private void AddRow(string Caption, TextBox Box, string Value, ref int Y)
		{
			this.Controls.Add(new Label { Text = Caption, Location = new Point(12, Y + 3), Size = new Size(90, 20) });
			Box.Location = new Point(108, Y);
			Box.Size = new Size(200, 20);
			Box.Text = Value ?? "";
			this.Controls.Add(Box);
			Y += 28;
		}

		public string Server => this.tbServer.Text.Trim();
		public string Database => this.tbDatabase.Text.Trim();
		public string Login => this.tbLogin.Text.Trim();
		public string Password => this.tbPassword.Text;

		/// <summary>
		/// The port typed in; empty or not a number gives 0 (the server's default port).
		/// </summary>
		public uint Port
		{
			get
			{
				uint p;
				return uint.TryParse(this.tbPort.Text.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out p) ? p : 0;
			}
		}
	}
}
