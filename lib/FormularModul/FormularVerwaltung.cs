using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace FormularModul
{
	/// <summary>
	/// Datei > Administration > Formulare: die Formulare (Tabelle formulare) über die Datenklasse Formulare. Die
	/// FormularID setzt Tools.EncodeID aus Modul, Maske, Untermaske und Variante zusammen; dazu Bezeichnung und
	/// Matchcode. "Vorlage laden" liest eine Berichtsdatei über den Formular-Kernel (Kernel.LoadFormularFromDatei:
	/// komprimierte Vorlage, Dateiname, Steuercodes; ohne gültige Programmsignatur verweigert der Kernel das),
	/// "Sprachen" pflegt die Bezeichnung in weiteren Sprachen (FormularSprachvariantenDlg).
	/// </summary>
	public class FormularVerwaltung : StammdatenListe
	{
		private readonly User user;
		private readonly ComboBox cobModul;
		private readonly NumericUpDown nudMaske;
		private readonly NumericUpDown nudSubMaske;
		private readonly NumericUpDown nudVariante;
		private readonly TextBox tbBezeichnung;
		private readonly TextBox tbMatchcode;
		private readonly TextBox tbDatei;
		private Formulare formular;

		public FormularVerwaltung(User user) : base(CallaTia.LizenzTyp.Small, "45", "Formulare", "Formular", "Modul", "Maske / Variante", "Datei")
		{
			this.user = user;
			cobModul = Feld("Modul", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
			cobModul.Items.AddRange(ModulNummer.GetValues());
			nudMaske = Feld("Maske", new WindowsControlLibrary.BaseControls.ZephirNumericUpDown { Maximum = 127 });
			nudSubMaske = Feld("Untermaske", new WindowsControlLibrary.BaseControls.ZephirNumericUpDown { Maximum = 63 });
			nudVariante = Feld("Variante", new WindowsControlLibrary.BaseControls.ZephirNumericUpDown { Maximum = 1023 });
			tbBezeichnung = Feld("Bezeichnung", new TextBox());
			tbMatchcode = Feld("Matchcode", new TextBox());
			tbDatei = Feld("Vorlage", new TextBox { ReadOnly = true });
			Button buVorlage = Feld("", new Button { Text = Sprachtools.Translate("Vorlage laden...") });
			buVorlage.Click += delegate
			{
				using (OpenFileDialog dlg = new OpenFileDialog { Filter = Sprachtools.Translate("Berichte") + " (*.rpt)|*.rpt|*.*|*.*" })
					if (dlg.ShowDialog(this) == DialogResult.OK)
						VorlageLaden(dlg.FileName);
			};
			Button buSprachen = Feld("", new Button { Text = Sprachtools.Translate("Sprachen...") });
			buSprachen.Click += delegate
			{
				using (FormularSprachvariantenDlg dlg = new FormularSprachvariantenDlg(formular, tbBezeichnung.Text))
					dlg.ShowDialog(this);
			};
			Laden();
		}

		/// <summary>Das angezeigte Formular.</summary>
		public Formulare Formular => formular;

		protected override IList Zeilen()
		{
			ArrayList zeilen = new ArrayList();
			foreach (IList z in dbConn.getmore("SELECT FormularID,aName,aFilename FROM formulare ORDER BY FormularID"))
			{
				int id = Convert.ToInt32(z[0]);
				int modul, maske, subMaske, variante;
				Tools.DecodeID(id, out modul, out maske, out subMaske, out variante);
				ModulNummer m = ModulNummer.GetByID(modul);
				zeilen.Add(new object[] { id, z[1], m == null ? modul.ToString() : m.ToString(), maske + "." + subMaske + " / " + variante, z[2] });
			}
			return zeilen;
		}

		protected override void Anzeigen(int ID)
		{
			formular = ID == 0 ? new Formulare(user) : new Formulare(user, ID);
			int modul, maske, subMaske, variante;
			Tools.DecodeID(ID, out modul, out maske, out subMaske, out variante);
			cobModul.SelectedItem = ID == 0 ? null : ModulNummer.GetByID(modul);
			nudMaske.Value = maske;
			nudSubMaske.Value = subMaske;
			nudVariante.Value = variante;
			tbBezeichnung.Text = formular.Bezeichnung;
			tbMatchcode.Text = formular.Matchcode;
			tbDatei.Text = formular.Dateiname;
		}

		protected override int Übernehmen(int ID)
		{
			if (cobModul.SelectedItem == null)
			{
				MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie das Modul des Formulars."), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return ID;
			}
			int neueID = Tools.EncodeID((ModulNummer)cobModul.SelectedItem, (int)nudMaske.Value, (int)nudSubMaske.Value, (int)nudVariante.Value);
			if (neueID != ID && Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM formulare WHERE FormularID=@id", new Parameter("id", neueID))) > 0)
			{
				MessageBox.Show(this, Sprachtools.Translate("Für dieses Modul, diese Maske und Variante steht schon ein Formular."), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return ID;
			}
			formular.ID = neueID;
			formular.Bezeichnung = tbBezeichnung.Text.Trim();
			formular.Matchcode = tbMatchcode.Text.Trim();
			formular.Speichern();
			// Modul, Maske oder Variante geändert: das Formular steht jetzt unter der neuen ID
			if (ID != 0 && ID != neueID)
				DatensatzLöschen(ID);
			return neueID;
		}

		protected override void DatensatzLöschen(int ID)
		{
			dbConn.nonquery("DELETE FROM formulare WHERE FormularID=@id", new Parameter("id", ID));
		}

		/// <summary>
		/// Liest die Vorlage aus der Datei in das angezeigte Formular (gespeichert wird mit Speichern).
		/// </summary>
		public void VorlageLaden(string Datei)
		{
			try
			{
				Formulare f = formular;
				new Kernel(user).LoadFormularFromDatei(ref f, Datei, formular.ID);
				formular = f;
				tbDatei.Text = formular.Dateiname;
			}
			catch (Exception e)
			{
				MessageBox.Show(this, Sprachtools.Translate("Die Vorlage konnte nicht geladen werden:") + "\r\n" + (e.InnerException ?? e).Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
