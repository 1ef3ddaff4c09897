using System;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;

namespace CallaTia
{
	/// <summary>
	/// Hilfe > Lizenzdatei: zeigt, was die Lizenz meldet (Lizenznummer, Schlüsseltyp, Inhaber, Schlüsselserver,
	/// Ablaufdatum, letzter Fehler). Ohne Schlüssel steht dort "keine Lizenz". "C2V speichern" schreibt die
	/// Schlüsselinformation des Schlüssels in eine Datei (Lizenzen.Get_C2V), "Lizenzdatei einspielen" schreibt
	/// eine Lizenzdatei auf den Schlüssel (Lizenzen.ProgramLicenseFile); ohne Schlüssel weist der Schlüssel beides
	/// ab und der Dialog sagt es.
	/// </summary>
	public partial class LizenzForm : ZephirDialog
	{
		private readonly ListView lvLizenz = new ListView();
		private readonly Button buC2V = new Button();
		private readonly Button buEinspielen = new Button();
		private readonly Lizenz lizenz;

		public LizenzForm(Lizenz Lizenz)
		{
			lizenz = Lizenz;
			Text = Sprachtools.Translate("Lizenzdatei");
			Width = 480;
			Height = 300;
			AbbrechenButton.Visible = false;
			lvLizenz.Dock = DockStyle.Fill;
			lvLizenz.View = View.Details;
			lvLizenz.Columns.Add(Sprachtools.Translate("Eigenschaft"), 160);
			lvLizenz.Columns.Add(Sprachtools.Translate("Wert"), 280);
			Controls.Add(lvLizenz);
			lvLizenz.BringToFront();
			buC2V.Text = Sprachtools.Translate("C2V speichern");
			buC2V.SetBounds(8, 8, 130, 23);
			buC2V.Click += buC2V_Click;
			buEinspielen.Text = Sprachtools.Translate("Lizenzdatei einspielen");
			buEinspielen.SetBounds(144, 8, 150, 23);
			buEinspielen.Click += buEinspielen_Click;
			buttonPanel.Controls.Add(buC2V);
			buttonPanel.Controls.Add(buEinspielen);
			AngabenZeigen();
		}

		private void AngabenZeigen()
		{
			lvLizenz.Items.Clear();
			foreach (string[] zeile in Angaben(lizenz))
				lvLizenz.Items.Add(new ListViewItem(zeile));
		}

		private void buC2V_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = Sprachtools.Translate("Schlüsselinformation") + " (*.c2v)|*.c2v";
				dlg.FileName = "Schluessel.c2v";
				if (dlg.ShowDialog(this) == DialogResult.OK)
					MessageBox.Show(this, C2VSpeichern(dlg.FileName), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void buEinspielen_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = Sprachtools.Translate("Lizenzdatei") + " (*.v2c)|*.v2c|" + Sprachtools.Translate("Alle Dateien") + " (*.*)|*.*";
				if (dlg.ShowDialog(this) == DialogResult.OK)
					MessageBox.Show(this, LizenzdateiEinspielen(dlg.FileName), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Schreibt die Schlüsselinformation (C2V) in die Datei; gibt die Meldung des Dialogs zurück. Liefert der
		/// Schlüssel keine, wird keine Datei geschrieben.
		/// </summary>
		public string C2VSpeichern(string Datei)
		{
			string c2v = Lizenzen.Get_C2V(lizenz);
			if (string.IsNullOrEmpty(c2v))
				return Sprachtools.Translate("Der Lizenzschlüssel liefert keine Schlüsselinformation (C2V): kein Schlüssel gefunden.") + Fehler();
			System.IO.File.WriteAllText(Datei, c2v);
			return Sprachtools.Translate("Die Schlüsselinformation wurde in {0} gespeichert.", Datei);
		}

		/// <summary>
		/// Spielt die Lizenzdatei auf den Schlüssel ein; gibt die Meldung des Dialogs zurück und zeigt danach die
		/// Angaben der Lizenz neu.
		/// </summary>
		public string LizenzdateiEinspielen(string Datei)
		{
			bool eingespielt = Lizenzen.ProgramLicenseFile(lizenz, Datei);
			AngabenZeigen();
			return eingespielt ? Sprachtools.Translate("Die Lizenzdatei wurde eingespielt.")
				: Sprachtools.Translate("Die Lizenzdatei konnte nicht eingespielt werden: kein gültiger Lizenzschlüssel.") + Fehler();
		}

		private static string Fehler()
		{
			string fehler = Lizenzen.Get_LastError();
			return string.IsNullOrEmpty(fehler) ? "" : "\r\n" + fehler;
		}

		/// <summary>Die Angaben der Lizenz, je Zeile Bezeichnung und Wert.</summary>
		public static string[][] Angaben(Lizenz Lizenz)
		{
			bool gültig = Lizenz != null && Lizenz.bValid;
			DateTime ende = Lizenzen.Get_EndDate();
			return new string[][]
			{
				new string[] { Sprachtools.Translate("Lizenz"), gültig ? Sprachtools.Translate("gültig") : Sprachtools.Translate("keine Lizenz") },
				new string[] { Sprachtools.Translate("Lizenznummer"), Lizenzen.Get_LizenzNr(Lizenz) },
				new string[] { Sprachtools.Translate("Schlüsseltyp"), Lizenzen.Get_DongleType(Lizenz) },
				new string[] { Sprachtools.Translate("Inhaber"), gültig ? Lizenz.Owner : "" },
				new string[] { Sprachtools.Translate("Schlüsselserver"), gültig ? Lizenz.KeyServer : "" },
				new string[] { Sprachtools.Translate("Gültig bis"), ende == DateTime.MinValue ? "" : ende.ToShortDateString() },
				new string[] { Sprachtools.Translate("Letzter Fehler"), Lizenzen.Get_LastError() },
			};
		}
	}
}
