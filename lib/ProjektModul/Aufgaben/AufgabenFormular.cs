using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using PersonalModul;
using Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.KategorienControls;

namespace ProjektModul.Aufgaben
{
	/// <summary>
	/// Management > Aufgaben: die Aufgaben (Tabelle aufgaben) mit Nummer, Bezeichnung, Beschreibung, Status, Priorität,
	/// Fortschritt, Bearbeiter (Personal), Projekt, Start, Abschluss und Soll-Stunden, über die Datenklasse Aufgabe; die Liste zeigt
	/// die Aufgaben, die Aufgabensuche findet (Suchbegriffe in Nummer, Bezeichnung oder Beschreibung, abgeschlossene auf Wunsch). Als Auswahl (AufgabenPicker) übernimmt ein Doppelklick die
	/// gewählte Aufgabe (Aufgabe) und schließt mit OK.
	/// </summary>
	public class AufgabenFormular : StammdatenListe
	{
		private readonly TextBox tbBezeichnung;
		private readonly TextBox tbBeschreibung;
		private readonly ComboBox cobStatus;
		private readonly ComboBox cobPriorität;
		private readonly NumericUpDown numFortschritt;
		private readonly ComboBox cobBearbeiter;
		private readonly ComboBox cobProjekt;
		private readonly DateTimePicker dtStart;
		private readonly DateTimePicker dtAbschluss;
		private readonly NumericUpDown numStunden;
		private readonly TextBox tbSuche = new TextBox { Width = 200 };
		private readonly ComboBox cobSuchfeld = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 };
		private readonly CheckBox cbAbgeschlossene = new CheckBox { Text = Sprachtools.Translate("Abgeschlossene anzeigen"), Checked = true, AutoSize = true };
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
			numFortschritt = Feld("Fortschritt (%)", new WindowsControlLibrary.BaseControls.ZephirNumericUpDown { Maximum = 100 });
			cobBearbeiter = Feld("Bearbeiter", Auswahl("SELECT PersID, CONCAT(aName,' ',aVName) FROM personal WHERE PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 ORDER BY aName, aVName"));
			cobProjekt = Feld("Projekt", Auswahl("SELECT ProjektID, aBezeichnung FROM projekte ORDER BY aBezeichnung"));
			dtStart = Feld("Start", new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker { ShowCheckBox = true, Format = DateTimePickerFormat.Short });
			dtAbschluss = Feld("Abschluss", new WindowsControlLibrary.BaseControls.WinFormsDateTimePicker { ShowCheckBox = true, Format = DateTimePickerFormat.Short });
			numStunden = Feld("Stunden (Soll)", new NumericUpDown { Maximum = 100000, DecimalPlaces = 2 });
			// die Suche über der Liste: Suchbegriffe in den gewählten Feldern, abgeschlossene Aufgaben ein- oder ausgeblendet
			cobSuchfeld.Items.AddRange(AufgabenSuchfelder.GetValues());
			cobSuchfeld.SelectedIndex = 0;
			Button buSuchen = new Button { Text = Sprachtools.Translate("Suchen") };
			buSuchen.Click += delegate { Laden(); };
			tbSuche.KeyDown += (sender, e) => { if (e.KeyCode == Keys.Enter) Laden(); };
			FlowLayoutPanel pnSuche = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
			pnSuche.Controls.AddRange(new Control[] { tbSuche, cobSuchfeld, cbAbgeschlossene, buSuchen });
			Controls.Add(pnSuche);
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

		/// <summary>Eine Auswahlliste (ID, Text) mit leerem Eintrag vorn.</summary>
		private ComboBox Auswahl(string Sql)
		{
			ComboBox cob = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value" };
			cob.Items.Add(new DictionaryEntry(0, ""));
			foreach (IList z in dbConn.getmore(Sql))
				cob.Items.Add(new DictionaryEntry(Convert.ToInt32(z[0]), "" + z[1]));
			return cob;
		}

		private static void Wählen(ComboBox cob, int ID)
		{
			cob.SelectedIndex = 0;
			foreach (DictionaryEntry e in cob.Items)
				if ((int)e.Key == ID)
					cob.SelectedItem = e;
		}

		private static int Schlüssel(ComboBox cob) => cob.SelectedItem == null ? 0 : (int)((DictionaryEntry)cob.SelectedItem).Key;

		private static void Datum(DateTimePicker dt, ZephirDate wert)
		{
			dt.Value = wert == null ? DateTime.Today : wert.Date;
			dt.Checked = wert != null;
		}

		private static ZephirDate Datum(DateTimePicker dt) => dt.Checked ? new ZephirDate(dt.Value.Date) : null;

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
			string sql = new Aufgabensuche().Suchen(tbSuche.Text, (AufgabenSuchfelder)cobSuchfeld.SelectedItem, null, null, null, null, null, null,
				false, cbAbgeschlossene.Checked, Kategorie.GetRoot(User.Current, KategorienTyp.AufgabenKategorien));
			using (IDataReader dr = dbConn.getResultReader(sql))
				while (dr.Read())
					zeilen.Add(new object[] { dr["AufgabenID"], dr["AufgabenNummer"], dr["aBezeichnung"], AufgabenStatus.GetByID(System.Convert.ToInt32(dr["eStatus"])) });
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
			Wählen(cobBearbeiter, aufgabe?.Bearbeiter == null ? 0 : aufgabe.Bearbeiter.ID);
			Wählen(cobProjekt, aufgabe?.Projekt == null ? 0 : aufgabe.Projekt.ID);
			Datum(dtStart, aufgabe?.Start);
			Datum(dtAbschluss, aufgabe?.Abschluss);
			numStunden.Value = aufgabe == null ? 0 : aufgabe.StundenSoll;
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
			a.Bearbeiter = Schlüssel(cobBearbeiter) == 0 ? null : new Personal(Schlüssel(cobBearbeiter));
			a.Projekt = Schlüssel(cobProjekt) == 0 ? null : new Projekt(Schlüssel(cobProjekt));
			a.Start = Datum(dtStart);
			a.Abschluss = Datum(dtAbschluss);
			a.StundenSoll = numStunden.Value;
			bool neu = a.IsNew;
			try
			{
				a.Save();
				// eine neue Aufgabe wird mit dem Standardbearbeiter angelegt (Aufgabe.GetSaveFields); der gewählte folgt
				if (neu && a.Bearbeiter != null)
					a.Save();
			}
			finally
			{
				// auch ein abgelehntes Speichern gibt die Sperre zurück
				a.LeaveEditmode();
			}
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
