using System;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace DatevModul
{
	/// <summary>
	/// Bearbeiten eines DATEV-Stammsatzes aus der Liste des DATEV-Formulars (Bearbeiten auf der Seite Stammdaten): das
	/// Feld (Kennzeichen und Bezeichnung) wird gezeigt, sein Wert geändert; OK prüft den Satz und speichert ihn.
	/// </summary>
	public class StammdatenEditFormular : Form
	{
		private DatevStammdaten stamm;
		private Label lbFeld;
		private TextBox tbWert;
		private Button buOK;
		private Button buAbbrechen;

		public StammdatenEditFormular(User user, ref DatevStammdaten stamm)
		{
			this.stamm = stamm;

			Text = Sprachtools.Translate("DATEV-Stammdaten bearbeiten");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(360, 100);

			lbFeld = new Label { Left = 8, Top = 10, Width = 344, Text = stamm.Kennzeichen + " " + stamm.KennzeichenBezeichnung };
			tbWert = new TextBox { Left = 8, Top = 32, Width = 344, Text = stamm.Wert };
			buOK = new Button { Left = 196, Top = 66, Width = 75, Text = Sprachtools.Translate("OK") };
			buAbbrechen = new Button { Left = 277, Top = 66, Width = 75, Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel };
			buOK.Click += buOK_Click;
			Controls.AddRange(new Control[] { lbFeld, tbWert, buOK, buAbbrechen });
			AcceptButton = buOK;
			CancelButton = buAbbrechen;
		}

		private void buOK_Click(object sender, EventArgs e)
		{
			stamm.Wert = tbWert.Text;
			string fehler = DatevStammdaten.FelderLängenPrüfen(stamm);
			if (!string.IsNullOrEmpty(fehler) || !DatevStammdaten.PflichtFelderPrüfen(stamm))
			{
				MessageBox.Show(this, string.IsNullOrEmpty(fehler) ? Sprachtools.Translate("Bitte füllen Sie die Pflichtfelder aus.") : fehler, Sprachtools.Translate("Speichern"));
				return;
			}
			stamm.Save();
			DialogResult = DialogResult.OK;
		}
	}
}
