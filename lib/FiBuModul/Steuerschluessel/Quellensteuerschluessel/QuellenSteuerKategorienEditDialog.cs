using System;
using System.Drawing;
using System.Windows.Forms;
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
	/// <summary>
	/// Bearbeitet eine Quellensteuerkategorie (Nummer, Bezeichnung, Steuersatz, Intervall, Dienstleistung). Hat
	/// die Kategorie schon einen Quellensteuerschlüssel (SchlüsselVergeben), bleibt ihr Steuersatz fest. Mit OK
	/// stehen die Werte in der Kategorie (gespeichert wird vom Aufrufer); Veränderung sagt, ob sich etwas geändert hat.
	/// </summary>
	public class QuellenSteuerKategorienEditDialog : ZephirBaseDialog
	{
		private readonly QuellenSteuerschlüsselKategorie kategorie;
		private readonly ZephirTextBox tbNummer = new ZephirTextBox();
		private readonly ZephirTextBox tbBezeichnung = new ZephirTextBox();
		private readonly DecimalTextBox tbSteuersatz = new DecimalTextBox();
		private readonly ZephirComboBox cobIntervall = new ZephirComboBox();
		private readonly ZephirCheckBox cbDienstleistung = new ZephirCheckBox();
		private bool veränderung;

		public QuellenSteuerKategorienEditDialog(QuellenSteuerschlüsselKategorie Kategorie, bool SchlüsselVergeben)
		{
			kategorie = Kategorie;
			Text = Sprachtools.Translate("Quellensteuerkategorie");
			ClientSize = new Size(460, 220);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;

			int y = 16;
			foreach (Control[] zeile in new Control[][] {
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Nummer") }, tbNummer },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Bezeichnung") }, tbBezeichnung },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Steuersatz %") }, tbSteuersatz },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Intervall") }, cobIntervall } })
			{
				zeile[0].Location = new Point(16, y + 3);
				zeile[0].Size = new Size(130, 16);
				zeile[1].Location = new Point(154, y);
				zeile[1].Size = new Size(290, 21);
				Controls.AddRange(zeile);
				y += 28;
			}
			cbDienstleistung.Text = Sprachtools.Translate("Dienstleistung");
			cbDienstleistung.Location = new Point(154, y);
			cbDienstleistung.Size = new Size(290, 20);
			Controls.Add(cbDienstleistung);

			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(272, 184), Size = new Size(80, 24) };
			Button abbrechen = new Button { Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel, Location = new Point(364, 184), Size = new Size(80, 24) };
			ok.Click += ok_Click;
			Controls.Add(ok);
			Controls.Add(abbrechen);
			AcceptButton = ok;
			CancelButton = abbrechen;

			cobIntervall.DropDownStyle = ComboBoxStyle.DropDownList;
			cobIntervall.Items.AddRange(Abrechnungsintervall.GetValues());
			tbNummer.Text = kategorie.Nummer;
			tbBezeichnung.Text = kategorie.Bezeichnung;
			tbSteuersatz.Value = kategorie.Steuersatz;
			cobIntervall.SelectedItem = kategorie.QStintervall;
			cbDienstleistung.Checked = kategorie.Dienstleistung;
			tbSteuersatz.Enabled = !SchlüsselVergeben;
		}

		/// <summary>
		/// Ob mit OK etwas an der Kategorie geändert wurde.
		/// </summary>
		public bool Veränderung
		{
			get { return veränderung; }
		}

		private void ok_Click(object sender, EventArgs e)
		{
			Abrechnungsintervall intervall = cobIntervall.SelectedItem as Abrechnungsintervall ?? kategorie.QStintervall;
			veränderung = tbNummer.Text != kategorie.Nummer || tbBezeichnung.Text != kategorie.Bezeichnung || tbSteuersatz.Value != kategorie.Steuersatz
				|| intervall != kategorie.QStintervall || cbDienstleistung.Checked != kategorie.Dienstleistung;
			if (veränderung)
				kategorie.Ismodified = true;
			kategorie.Nummer = tbNummer.Text;
			kategorie.Bezeichnung = tbBezeichnung.Text;
			kategorie.Steuersatz = tbSteuersatz.Value;
			kategorie.QStintervall = intervall;
			kategorie.Dienstleistung = cbDienstleistung.Checked;
		}
	}
}
