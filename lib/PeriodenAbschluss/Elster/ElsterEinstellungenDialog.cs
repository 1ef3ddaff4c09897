using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace PeriodenAbschluss.Elster
{
	/// <summary>
	/// Die ELSTER-Einstellungen (stand nirgends): Testsendung, Schlüssel erzeugen (authentifizierte Übermittlung),
	/// Bescheid abholen und E-Mail (nur bei der Umsatzsteuererklärung, nicht bei Voranmeldung und ZM) und das
	/// Arbeitsverzeichnis. OK speichert sie in der ElsterEinrichtung (elstereinrichtung, Satz 1).
	/// </summary>
	public class ElsterEinstellungenDialog : Form
	{
		private readonly ElsterEinrichtung einrichtung;
		private readonly CheckBox cbTestsendung;
		private readonly CheckBox cbSchlüssel;
		private readonly CheckBox cbBescheid;
		private readonly TextBox tbEmail;

		public ElsterEinstellungenDialog(User User, bool Voranmeldung, bool ZMeldung, string Verzeichnis)
		{
			einrichtung = ElsterEinrichtung.GetEinrichtung();
			bool erklärung = !Voranmeldung && !ZMeldung;
			this.Text = Sprachtools.Translate("ELSTER-Einstellungen");
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ClientSize = new System.Drawing.Size(420, 190);
			cbTestsendung = new CheckBox { Text = Sprachtools.Translate("Testsendung"), Left = 12, Top = 12, Width = 300, Checked = einrichtung.IsTestsendung };
			cbSchlüssel = new CheckBox { Text = Sprachtools.Translate("Authentifiziert senden (Zertifikat)"), Left = 12, Top = 38, Width = 300, Checked = einrichtung.SchlüsselErzeugen };
			cbBescheid = new CheckBox { Text = Sprachtools.Translate("Bescheiddaten abholen"), Left = 12, Top = 64, Width = 300, Checked = einrichtung.BescheidAbholen, Enabled = erklärung };
			Label laEmail = new Label { Text = Sprachtools.Translate("E-Mail"), Left = 12, Top = 94, Width = 80 };
			tbEmail = new TextBox { Left = 96, Top = 90, Width = 310, Text = einrichtung.Email, Enabled = erklärung };
			Label laVerzeichnis = new Label { Text = Verzeichnis, Left = 12, Top = 122, Width = 396, AutoEllipsis = true };
			Button buOK = new Button { Text = "OK", Left = 236, Top = 154, Width = 80 };
			Button buAbbrechen = new Button { Text = Sprachtools.Translate("Abbrechen"), Left = 326, Top = 154, Width = 80, DialogResult = DialogResult.Cancel };
			buOK.Click += delegate
			{
				try
				{
					Speichern();
					this.DialogResult = DialogResult.OK;
				}
				catch (Exception ex)
				{
					ZephirEvents.Notification(ex);
				}
			};
			this.Controls.AddRange(new Control[] { cbTestsendung, cbSchlüssel, cbBescheid, laEmail, tbEmail, laVerzeichnis, buOK, buAbbrechen });
			this.AcceptButton = buOK;
			this.CancelButton = buAbbrechen;
		}

		/// <summary>Übernimmt die Eingaben in die ElsterEinrichtung und speichert sie.</summary>
		public void Speichern()
		{
			einrichtung.IsTestsendung = cbTestsendung.Checked;
			einrichtung.SchlüsselErzeugen = cbSchlüssel.Checked;
			einrichtung.BescheidAbholen = cbBescheid.Checked;
			einrichtung.Email = tbEmail.Text.Trim();
			einrichtung.Save();
		}
	}
}
