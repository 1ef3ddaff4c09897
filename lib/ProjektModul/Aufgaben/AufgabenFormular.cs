using System.Collections;
using System.Windows.Forms;
using Stammdaten;
using WindowsControlLibrary.Globalization;

namespace ProjektModul.Aufgaben
{
	/// <summary>
	/// Management > Aufgaben: die Aufgaben (Tabelle aufgaben) mit Nummer, Bezeichnung, Beschreibung, Status, Priorität
	/// und Fortschritt, über die Datenklasse Aufgabe. Als Auswahl (AufgabenPicker) übernimmt ein Doppelklick die
	/// gewählte Aufgabe (Aufgabe) und schließt mit OK.
	/// </summary>
	public class AufgabenFormular : StammdatenListe
	{
		private readonly TextBox tbBezeichnung;
		private readonly TextBox tbBeschreibung;
		private readonly ComboBox cobStatus;
		private readonly ComboBox cobPriorität;
		private readonly NumericUpDown numFortschritt;
		private Aufgabe aufgabe;

		public AufgabenFormular() : this(false)
		{
		}

		public AufgabenFormular(bool Picker) : base("Aufgaben", "Nummer", "Bezeichnung", "Status")
		{
			tbBezeichnung = Feld("Bezeichnung", new TextBox());
			tbBeschreibung = Feld("Beschreibung", new TextBox { Multiline = true, Height = 80 });
			cobStatus = Feld("Status", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
			cobStatus.Items.AddRange(AufgabenStatus.GetValues());
			cobPriorität = Feld("Priorität", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
			cobPriorität.Items.AddRange(AufgabenPriorität.GetValues());
			numFortschritt = Feld("Fortschritt (%)", new NumericUpDown { Maximum = 100 });
			if (Picker)
				lvListe.DoubleClick += delegate
				{
					if (lvListe.SelectedItems.Count == 1)
					{
						DialogResult = DialogResult.OK;
						Close();
					}
				};
			Laden();
		}

		/// <summary>Die gewählte (oder zuletzt gespeicherte) Aufgabe.</summary>
		public Aufgabe Aufgabe => aufgabe;

		/// <summary>Wählt die Aufgabe mit der Nummer in der Liste (leer oder unbekannt: keine).</summary>
		public void VorauswahlSetzen(string Nummer)
		{
			foreach (ListViewItem item in lvListe.Items)
				if (item.Text == (Nummer ?? "").Trim())
				{
					item.Selected = true;
					item.EnsureVisible();
					return;
				}
		}

		protected override IList Zeilen()
		{
			ArrayList zeilen = new ArrayList();
			foreach (IList z in dbConn.getmore("SELECT AufgabenID,AufgabenNummer,aBezeichnung,eStatus FROM aufgaben ORDER BY AufgabenNummer"))
				zeilen.Add(new object[] { z[0], z[1], z[2], AufgabenStatus.GetByID(System.Convert.ToInt32(z[3])) });
			return zeilen;
		}

		protected override void Anzeigen(int ID)
		{
			aufgabe = ID == 0 ? null : new Aufgabe(ID);
			tbBezeichnung.Text = aufgabe == null ? "" : aufgabe.Bezeichnung;
			tbBeschreibung.Text = aufgabe == null ? "" : aufgabe.Beschreibung;
			cobStatus.SelectedItem = aufgabe == null ? AufgabenStatus.Neu : aufgabe.Aufgabenstatus;
			cobPriorität.SelectedItem = aufgabe == null ? AufgabenPriorität.Normal : aufgabe.Aufgabenpriorität;
			numFortschritt.Value = aufgabe == null ? 0 : aufgabe.Fortschritt;
		}

		protected override int Übernehmen(int ID)
		{
			Aufgabe a = ID == 0 ? new Aufgabe() : new Aufgabe(ID);
			if (!a.IsNew)
				a.QueryEditmode();
			a.Bezeichnung = tbBezeichnung.Text.Trim();
			a.Beschreibung = tbBeschreibung.Text;
			a.Aufgabenstatus = (AufgabenStatus)cobStatus.SelectedItem;
			a.Aufgabenpriorität = (AufgabenPriorität)cobPriorität.SelectedItem;
			a.Fortschritt = (int)numFortschritt.Value;
			a.Save();
			a.LeaveEditmode();
			return a.ID;
		}

		protected override void DatensatzLöschen(int ID)
		{
			Aufgabe a = new Aufgabe(ID);
			a.QueryEditmode();
			a.Delete();
			a.LeaveEditmode();
		}
	}
}
