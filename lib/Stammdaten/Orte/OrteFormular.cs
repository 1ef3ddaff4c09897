using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

namespace Stammdaten.Orte
{
	/// <summary>
	/// Datei > Stammdaten > Orte: die Orte (Tabelle ort) mit Postleitzahl, Vorwahl, Land und Bundesland (die des gewählten
	/// Landes), über die Datenklasse Ort. Als Auswahl (OrtePicker) zeigt sie die Orte eines Landes, die mit dem Suchtext beginnen
	/// (Name oder PLZ); ein Doppelklick übernimmt den gewählten Ort (Ort) und schließt mit OK. Das Intervall der
	/// Quellensteuerorte, das der Picker mitgibt, filtert die Liste nicht.
	/// </summary>
	public class OrteFormular : StammdatenListe
	{
		private readonly bool auswahl;
		private readonly string suchtext;
		private readonly int landID;
		private readonly TextBox tbOrt;
		private readonly TextBox tbPLZ;
		private readonly TextBox tbVorwahl;
		private readonly ComboBox cobLand;
		private readonly ComboBox cobBundesland;
		private Ort ort;

		public OrteFormular() : this(false, "", 0, -1)
		{
		}

		public OrteFormular(bool Auswahl, string Suchtext, int LandID, int Berechnungsintervall) : base(CallaTia.LizenzTyp.Standard, "4C", "Orte", "Ort", "PLZ", "Vorwahl")
		{
			auswahl = Auswahl;
			suchtext = Suchtext ?? "";
			landID = LandID;
			tbOrt = Feld("Ort", new TextBox());
			tbPLZ = Feld("PLZ", new TextBox());
			tbVorwahl = Feld("Vorwahl", new TextBox());
			cobLand = Feld("Land", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value" });
			cobLand.Items.Add(new DictionaryEntry(0, ""));
			foreach (IList z in dbConn.getmore("SELECT LandID,aLandname FROM land ORDER BY aLandname"))
				cobLand.Items.Add(new DictionaryEntry(System.Convert.ToInt32(z[0]), "" + z[1]));
			cobBundesland = Feld("Bundesland", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Value" });
			// die Bundesländer des gewählten Landes
			cobLand.SelectedIndexChanged += delegate
			{
				cobBundesland.Items.Clear();
				cobBundesland.Items.Add(new DictionaryEntry(0, ""));
				foreach (IList z in dbConn.getmore("SELECT BundID,aBundname FROM bundesland WHERE LandID=@land ORDER BY aBundname", new Parameter("land", Schlüssel(cobLand))))
					cobBundesland.Items.Add(new DictionaryEntry(System.Convert.ToInt32(z[0]), "" + z[1]));
				cobBundesland.SelectedIndex = 0;
			};
			if (auswahl)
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

		/// <summary>Der gewählte (oder zuletzt gespeicherte) Ort.</summary>
		public Ort Ort => ort;

		protected override IList Zeilen()
		{
			string sql = "SELECT OrtID,aOrt,aPLZ,aVorwahl FROM ort WHERE (aOrt LIKE @such OR aPLZ LIKE @such)";
			if (landID > 0)
				sql += " AND LandID=@land";
			return dbConn.getmore(sql + " ORDER BY aOrt,aPLZ", new Parameter("such", suchtext.Replace("%", "\\%").Replace("_", "\\_") + "%"), new Parameter("land", landID));
		}

		protected override void Anzeigen(int ID)
		{
			ort = ID == 0 ? null : new Ort(ID);
			tbOrt.Text = ort == null ? "" : ort.Ortsname;
			tbPLZ.Text = ort == null ? "" : ort.PLZ;
			tbVorwahl.Text = ort == null ? "" : ort.Vorwahl;
			int land = ort == null ? landID : ort.LandID;
			Wählen(cobLand, land);
			Wählen(cobBundesland, ort == null ? 0 : ort.BundeslandID);
		}

		private static void Wählen(ComboBox cob, int schlüssel)
		{
			cob.SelectedIndex = 0;
			foreach (DictionaryEntry e in cob.Items)
				if ((int)e.Key == schlüssel)
					cob.SelectedItem = e;
		}

		private static int Schlüssel(ComboBox cob)
		{
			return cob.SelectedItem == null ? 0 : (int)((DictionaryEntry)cob.SelectedItem).Key;
		}

		protected override int Übernehmen(int ID)
		{
			Ort o = ID == 0 ? new Ort() : new Ort(ID);
			if (!o.IsNew)
				o.QueryEditmode();
			o.Ortsname = tbOrt.Text.Trim();
			o.PLZ = tbPLZ.Text.Trim();
			o.Vorwahl = tbVorwahl.Text.Trim();
			o.LandID = Schlüssel(cobLand);
			o.BundeslandID = Schlüssel(cobBundesland);
			o.Save();
			o.LeaveEditmode();
			return o.ID;
		}

		protected override void DatensatzLöschen(int ID)
		{
			Ort o = new Ort(ID);
			o.Delete();
			o.LeaveEditmode();
		}
	}
}
