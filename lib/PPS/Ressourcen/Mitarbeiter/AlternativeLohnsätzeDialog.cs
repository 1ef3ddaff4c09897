using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Ressourcen.Mitarbeiter
{
	/// <summary>
	/// Ein alternativer Lohnsatz (Mehrarbeit/Unterauslastung) der Arbeitskraft, in der Tabelle ihres Personals
	/// (wie PersonalModul.AlternativeLohnDialog). Der Index der Methoden ist die Listenposition minus eins.
	/// </summary>
	public class AlternativeLohnsätzeDialog : ZephirDialog
	{
		private readonly Arbeitskraft arbeitskraft;
		private readonly ZephirComboBox cobTyp = new ZephirComboBox();
		private readonly DecimalTextBox tbLohnkosten = new DecimalTextBox();
		private readonly DecimalTextBox tbFaktor = new DecimalTextBox();
		private readonly DecimalTextBox tbVerrechnung = new DecimalTextBox();
		private readonly ZephirTextBox tbBemerkung = new ZephirTextBox();

		public AlternativeLohnsätzeDialog(Arbeitskraft Arbeitskraft)
		{
			arbeitskraft = Arbeitskraft;
			Text = Sprachtools.Translate("Alternativer Lohnsatz");
			ClientSize = new Size(400, 200);
			cobTyp.DropDownStyle = ComboBoxStyle.DropDownList;
			cobTyp.Items.Add(Sprachtools.Translate("Mehrarbeit"));
			cobTyp.Items.Add(Sprachtools.Translate("Unterauslastung"));
			cobTyp.SelectedIndex = 0;
			Zeile(0, "Art", cobTyp);
			Zeile(1, "Lohnkosten", tbLohnkosten);
			Zeile(2, "VK-Faktor", tbFaktor);
			Zeile(3, "Verrechnungssatz", tbVerrechnung);
			Zeile(4, "Bemerkung", tbBemerkung);
		}

		private void Zeile(int Nr, string Beschriftung, Control Feld)
		{
			ZephirLabel l = new ZephirLabel();
			l.Text = Sprachtools.Translate(Beschriftung);
			l.Location = new Point(8, 12 + Nr * 28);
			l.Size = new Size(120, 21);
			Feld.Location = new Point(130, 10 + Nr * 28);
			Feld.Size = new Size(250, 21);
			Controls.Add(l);
			Controls.Add(Feld);
		}

		private ZephirDataTable Tabelle
		{
			get { return arbeitskraft.AlternativeLohnkostenTabelle; }
		}

		private ZephirDataRow Zeile(int Index)
		{
			int i = 0;
			if (Tabelle != null)
				foreach (ZephirDataRow zdr in Tabelle)
					if (i++ == Index + 1)
						return zdr;
			return null;
		}

		/// <summary>Füllt die Felder aus dem Lohnsatz an Index.</summary>
		public void DialogdatenLaden(int Index)
		{
			ZephirDataRow zdr = Zeile(Index);
			if (zdr == null)
				return;
			cobTyp.SelectedIndex = zdr.GetInt32("etyp") == 1 ? 1 : 0;
			tbLohnkosten.Value = zdr.GetDecimal("fpLohnkosten");
			tbFaktor.Value = zdr.GetDecimal("fpVKFaktor");
			tbVerrechnung.Value = zdr.GetDecimal("fpVKPreis");
			tbBemerkung.Text = zdr.GetString("aBezeichnung");
		}

		/// <summary>Schreibt die Felder in den Lohnsatz an Index und speichert die Tabelle.</summary>
		public void DialogdatenÜberschreiben(int Index)
		{
			ZephirDataRow zdr = Zeile(Index);
			if (zdr == null)
				return;
			Schreiben(zdr);
		}

		/// <summary>Hängt einen neuen Lohnsatz mit den Feldern an und speichert die Tabelle.</summary>
		public void DatenZuweisen()
		{
			if (Tabelle == null || arbeitskraft.Personal == null)
				return;
			ZephirDataRow zdr = Tabelle.AddDataRow();
			zdr["PersID"] = arbeitskraft.Personal.ID;
			Schreiben(zdr);
		}

		private void Schreiben(ZephirDataRow zdr)
		{
			zdr["fpLohnkosten"] = tbLohnkosten.Value;
			zdr["fpVKFaktor"] = tbFaktor.Value;
			zdr["fpVKPreis"] = tbVerrechnung.Value;
			zdr["aBezeichnung"] = tbBemerkung.Text;
			zdr["etyp"] = cobTyp.SelectedIndex;
			Tabelle.Update();
		}
	}
}
