using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace Fenvito
{
	/// <summary>
	/// Report senden (Hilfe-Menü, Button der Fensterliste): ein Fehler oder eine Anregung mit Betreff und Text.
	/// "Speichern" schreibt den Bericht mit Benutzer, Mandant, Datenbank und Programmversion als Textdatei auf
	/// den Desktop (wie die Fehlerdatei der Fehlerbehandlung), die der Anwender seinem Händler sendet. Es ist
	/// immer nur ein solches Fenster offen (InstanzExistiert).
	/// </summary>
	public class SendBugOrSuggestionDialog : Form
	{
		private static SendBugOrSuggestionDialog instanz;

		private RadioButton rbFehler;
		private RadioButton rbAnregung;
		private Label laBetreff;
		private TextBox tbBetreff;
		private TextBox tbText;
		private Button buSpeichern;
		private Button buAbbrechen;

		/// <summary>
		/// true, solange ein Fenster offen ist.
		/// </summary>
		public static bool InstanzExistiert
		{
			get { return instanz != null && !instanz.IsDisposed; }
		}

		public SendBugOrSuggestionDialog()
		{
			instanz = this;
			Text = Sprachtools.Translate("Report senden");
			ClientSize = new Size(480, 340);

			rbFehler = new RadioButton();
			rbFehler.Text = Sprachtools.Translate("Fehler");
			rbFehler.Checked = true;
			rbFehler.SetBounds(12, 10, 120, 22);
			rbAnregung = new RadioButton();
			rbAnregung.Text = Sprachtools.Translate("Anregung");
			rbAnregung.SetBounds(140, 10, 120, 22);

			laBetreff = new Label();
			laBetreff.Text = Sprachtools.Translate("Betreff");
			laBetreff.SetBounds(12, 40, 80, 20);
			tbBetreff = new TextBox();
			tbBetreff.SetBounds(96, 38, 372, 20);
			tbBetreff.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			tbText = new TextBox();
			tbText.Multiline = true;
			tbText.ScrollBars = ScrollBars.Vertical;
			tbText.SetBounds(12, 66, 456, 228);
			tbText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			buSpeichern = new Button();
			buSpeichern.Text = Sprachtools.Translate("Speichern");
			buSpeichern.SetBounds(292, 304, 84, 26);
			buSpeichern.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buSpeichern.Click += new EventHandler(buSpeichern_Click);
			buAbbrechen = new Button();
			buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
			buAbbrechen.SetBounds(384, 304, 84, 26);
			buAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buAbbrechen.Click += delegate { Close(); };

			Controls.AddRange(new Control[] { rbFehler, rbAnregung, laBetreff, tbBetreff, tbText, buSpeichern, buAbbrechen });
		}

		/// <summary>
		/// Der Bericht als Text: Art, Betreff, Absender und Umgebung, dann der Text.
		/// </summary>
		public string Bericht()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine((rbFehler.Checked ? "Fehler" : "Anregung") + ": " + tbBetreff.Text.Trim());
			sb.AppendLine("Datum: " + DateTime.Now.ToString());
			User user = User.Current;
			if (user != null)
			{
				sb.AppendLine("Benutzer: " + user.VollName.Trim() + " (" + user.Username + ")");
				sb.AppendLine("Mandant: " + user.Mandant.Firma1);
				sb.AppendLine("Datenbank: " + user.Datenbankverbindung.Database + " (" + user.Datenbankverbindung.Server + ":" + user.Datenbankverbindung.Port + ")");
			}
			sb.AppendLine("Version: " + Application.ProductVersion);
			sb.AppendLine();
			sb.AppendLine(tbText.Text);
			return sb.ToString();
		}

		private void buSpeichern_Click(object sender, EventArgs e)
		{
			if (tbText.Text.Trim().Length == 0 && tbBetreff.Text.Trim().Length == 0)
				return;
			try
			{
				string datei = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
					"ZEPHIR Report " + DateTime.Now.ToString("yyyy-MM-dd HHmmss") + ".txt");
				// der Desktop-Ordner fehlt manchem Benutzerverzeichnis (Linux ohne Desktop)
				Directory.CreateDirectory(Path.GetDirectoryName(datei));
				File.WriteAllText(datei, Bericht(), Encoding.UTF8);
				ZephirEvents.Notification(Sprachtools.Translate("Der Bericht wurde als '{0}' gespeichert, bitte senden Sie ihn an Ihren Händler.", datei));
				Close();
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (instanz == this)
				instanz = null;
			base.OnFormClosed(e);
		}
	}
}
