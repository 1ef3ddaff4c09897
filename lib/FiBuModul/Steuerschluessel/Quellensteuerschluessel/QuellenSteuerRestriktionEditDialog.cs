using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
	/// <summary>
	/// Bearbeitet eine Quellensteuer-Restriktion: für welche Steuerregelung von Kunde und Lieferant welcher
	/// Quellensteuerschlüssel der Art gilt. Mit OK stehen die Werte in der Restriktion (gespeichert wird vom
	/// Aufrufer); Veränderung sagt, ob sich etwas geändert hat.
	/// </summary>
	public class QuellenSteuerRestriktionEditDialog : ZephirBaseDialog
	{
		private readonly QuellenSteuerschlüsselRestriktion restriktion;
		private readonly ZephirComboBox cobKunde = new ZephirComboBox();
		private readonly ZephirComboBox cobLieferant = new ZephirComboBox();
		private readonly ZephirComboBox cobSchlüssel = new ZephirComboBox();
		private readonly ZephirCheckBox cbBefreit = new ZephirCheckBox();
		private bool veränderung;

		public QuellenSteuerRestriktionEditDialog(QuellenSteuerschlüsselRestriktion Restriktion)
		{
			restriktion = Restriktion;
			Text = Sprachtools.Translate("Quellensteuer-Restriktion");
			ClientSize = new Size(460, 200);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;

			int y = 16;
			foreach (Control[] zeile in new Control[][] {
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Steuerregelung Kunde") }, cobKunde },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Steuerregelung Lieferant") }, cobLieferant },
				new Control[] { new ZephirLabel { Text = Sprachtools.Translate("Quellensteuerschlüssel") }, cobSchlüssel } })
			{
				zeile[0].Location = new Point(16, y + 3);
				zeile[0].Size = new Size(160, 16);
				zeile[1].Location = new Point(184, y);
				zeile[1].Size = new Size(260, 21);
				((ComboBox)zeile[1]).DropDownStyle = ComboBoxStyle.DropDownList;
				Controls.AddRange(zeile);
				y += 28;
			}
			cbBefreit.Text = Sprachtools.Translate("Lieferant befreit");
			cbBefreit.Location = new Point(184, y);
			cbBefreit.Size = new Size(260, 20);
			Controls.Add(cbBefreit);

			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(272, 160), Size = new Size(80, 24) };
			Button abbrechen = new Button { Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel, Location = new Point(364, 160), Size = new Size(80, 24) };
			ok.Click += ok_Click;
			Controls.Add(ok);
			Controls.Add(abbrechen);
			AcceptButton = ok;
			CancelButton = abbrechen;

			cobKunde.Items.AddRange(Steuerregelung.GetValues());
			cobLieferant.Items.AddRange(Steuerregelung.GetValues());
			cobKunde.SelectedItem = restriktion.SteuerregelungKunde;
			cobLieferant.SelectedItem = restriktion.SteuerregelungLieferant;
			cbBefreit.Checked = restriktion.QStBefreitLieferant;
			if (User.Current != null && restriktion.Schlüsselart != null)
			{
				foreach (string id in User.Current.Datenbankverbindung.getSingleColumn("SELECT SteuerschluesselID FROM steuerschluessel WHERE eSchluesselart=@art ORDER BY Nummer",
					new Parameter("@art", restriktion.Schlüsselart.ID)))
				{
					Steuerschlüssel schlüssel = new Steuerschlüssel(User.Current, int.Parse(id));
					cobSchlüssel.Items.Add(schlüssel);
					if (schlüssel.ID == restriktion.QstschlüsselID)
						cobSchlüssel.SelectedItem = schlüssel;
				}
			}
		}

		/// <summary>
		/// Ob mit OK etwas an der Restriktion geändert wurde.
		/// </summary>
		public bool Veränderung
		{
			get { return veränderung; }
		}

		private void ok_Click(object sender, EventArgs e)
		{
			Steuerregelung kunde = cobKunde.SelectedItem as Steuerregelung;
			Steuerregelung lieferant = cobLieferant.SelectedItem as Steuerregelung;
			Steuerschlüssel schlüssel = cobSchlüssel.SelectedItem as Steuerschlüssel;
			if (kunde == null || lieferant == null || schlüssel == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie beide Steuerregelungen und den Quellensteuerschlüssel."));
				DialogResult = DialogResult.None;
				return;
			}
			veränderung = kunde != restriktion.SteuerregelungKunde || lieferant != restriktion.SteuerregelungLieferant
				|| schlüssel.ID != restriktion.QstschlüsselID || cbBefreit.Checked != restriktion.QStBefreitLieferant;
			restriktion.SteuerregelungKunde = kunde;
			restriktion.SteuerregelungLieferant = lieferant;
			restriktion.Qstschlüssel = schlüssel;
			restriktion.QStBefreitLieferant = cbBefreit.Checked;
		}
	}
}
