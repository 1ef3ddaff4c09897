using System;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace WaWi
{
	/// <summary>
	/// Datei > Dienste > Kreditlimit anpassen: setzt das Kreditlimit (bonitaet.fpKreditLimit) aller Kunden oder aller
	/// Lieferanten mit Bonitätsdaten auf den eingegebenen Wert.
	/// </summary>
	public class KreditlimitDlg : ZephirBaseDialog
	{
		private readonly ComboBox cobTyp = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly DecimalTextBox tbKreditlimit = new DecimalTextBox();

		public KreditlimitDlg()
		{
			Text = Sprachtools.Translate("Kreditlimit anpassen");
			ClientSize = new Size(320, 120);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;

			Label laTyp = new Label { Text = Sprachtools.Translate("Geschäftspartner"), Location = new Point(16, 19), Size = new Size(110, 20) };
			cobTyp.Items.Add(GeschäftspartnerTyp.Kunde);
			cobTyp.Items.Add(GeschäftspartnerTyp.Lieferant);
			cobTyp.SelectedIndex = 0;
			cobTyp.Location = new Point(130, 16);
			cobTyp.Size = new Size(174, 23);
			Label laLimit = new Label { Text = Sprachtools.Translate("Neues Kreditlimit"), Location = new Point(16, 51), Size = new Size(110, 20) };
			tbKreditlimit.Location = new Point(130, 48);
			tbKreditlimit.Size = new Size(174, 23);
			Controls.AddRange(new Control[] { laTyp, cobTyp, laLimit, tbKreditlimit });

			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 86), Size = new Size(80, 24) };
			Button abbrechen = new Button { Text = Sprachtools.Translate("Abbrechen"), DialogResult = DialogResult.Cancel, Location = new Point(224, 86), Size = new Size(80, 24) };
			Controls.Add(ok);
			Controls.Add(abbrechen);
			AcceptButton = ok;
			CancelButton = abbrechen;
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			if (DialogResult == DialogResult.OK)
			{
				int anzahl = KreditlimitAnpassen();
				MessageBox.Show(Sprachtools.Translate("Das Kreditlimit von {0} {1} wurde auf {2:N2} gesetzt.", anzahl, ((GeschäftspartnerTyp)cobTyp.SelectedItem).Plural, tbKreditlimit.Value),
					Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>Schreibt das eingegebene Kreditlimit in die Bonitätsdaten aller Geschäftspartner des gewählten Typs; gibt ihre Anzahl zurück.</summary>
		private int KreditlimitAnpassen()
		{
			return KreditlimitSetzen(User.Current.Datenbankverbindung, (GeschäftspartnerTyp)cobTyp.SelectedItem, tbKreditlimit.Value);
		}

		/// <summary>Setzt fpKreditLimit der Bonitätsdaten aller Geschäftspartner des Typs; gibt die Anzahl der angepassten zurück.</summary>
		public static int KreditlimitSetzen(DB_Connection dbConn, GeschäftspartnerTyp Typ, decimal Kreditlimit)
		{
			return dbConn.nonquery("UPDATE bonitaet b JOIN kunden k ON k.BoniID=b.BoniID SET b.fpKreditLimit=@limit WHERE k.eTyp=@typ",
				new Parameter("limit", Kreditlimit), new Parameter("typ", (int)Typ));
		}
	}
}
