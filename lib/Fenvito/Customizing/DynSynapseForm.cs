using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Fenvito.Customizing
{
	/// <summary>
	/// Datei > Dienste > Customizing > Dynamische Steuerelemente: die dynamischen Steuerelemente, die Benutzer auf
	/// Masken gesetzt haben (Tabelle dynsynapse: Formular, Reiter, Typ, Name), mit Beschriftung und der Synapse, die
	/// das Steuerelement auslöst (Bibliothek, Klasse, ein- oder ausgeschaltet); gelöscht verschwindet es von der Maske.
	/// Angelegt werden sie auf der Maske selbst (dynamisches Feld) oder hier mit Neu (Modul, Formular, Reiter, Typ, Name).
	/// </summary>
	public class DynSynapseForm : StammdatenListe
	{
		private readonly TextBox[] tbOrt;
		private readonly TextBox tbBeschriftung;
		private readonly TextBox tbPfad;
		private readonly TextBox tbKlasse;
		private readonly TextBox tbBeschreibung;
		private readonly CheckBox cbEnabled;

		public DynSynapseForm(User user) : base(CallaTia.LizenzTyp.Customizing, "40", "Dynamische Steuerelemente", "Formular", "Reiter", "Name")
		{
			tbOrt = new[] { Feld("Modul", new TextBox()), Feld("Formular", new TextBox()), Feld("Reiter", new TextBox()), Feld("Typ", new TextBox()), Feld("Name", new TextBox()) };
			tbBeschriftung = Feld("Beschriftung", new TextBox());
			tbPfad = Feld("Bibliothek", new TextBox());
			tbKlasse = Feld("Klasse", new TextBox());
			tbBeschreibung = Feld("Beschreibung", new TextBox { Multiline = true, Height = 60 });
			cbEnabled = Feld("Synapse eingeschaltet", new CheckBox());
			Laden();
		}

		protected override IList Zeilen()
		{
			return dbConn.getmore("SELECT DynSynapseID,aFormular,aKartei,aName FROM dynsynapse ORDER BY aFormular,aKartei,TabIndex");
		}

		protected override void Anzeigen(int ID)
		{
			foreach (TextBox tb in tbOrt)
				tb.Text = "";
			tbBeschriftung.Text = tbPfad.Text = tbKlasse.Text = tbBeschreibung.Text = "";
			cbEnabled.Checked = false;
			foreach (IList z in dbConn.getmore("SELECT aModul,aFormular,aKartei,aTyp,aName,aBeschriftung,aPfad,aKlasse,aBeschreibung,bSynapseEnabled FROM dynsynapse WHERE DynSynapseID=?", new Parameter("id", ID)))
			{
				for (int i = 0; i < tbOrt.Length; i++)
					tbOrt[i].Text = "" + z[i];
				tbBeschriftung.Text = "" + z[5];
				tbPfad.Text = "" + z[6];
				tbKlasse.Text = "" + z[7];
				tbBeschreibung.Text = "" + z[8];
				cbEnabled.Checked = Convert.ToBoolean(z[9]);
			}
		}

		protected override int Übernehmen(int ID)
		{
			Parameter[] werte = {
				new Parameter("aModul", tbOrt[0].Text.Trim()), new Parameter("aFormular", tbOrt[1].Text.Trim()), new Parameter("aKartei", tbOrt[2].Text.Trim()),
				new Parameter("aTyp", tbOrt[3].Text.Trim()), new Parameter("aName", tbOrt[4].Text.Trim()),
				new Parameter("aBeschriftung", tbBeschriftung.Text.Trim()), new Parameter("aPfad", tbPfad.Text.Trim()),
				new Parameter("aKlasse", tbKlasse.Text.Trim()), new Parameter("aBeschreibung", tbBeschreibung.Text),
				new Parameter("bSynapseEnabled", cbEnabled.Checked) };
			if (ID == 0)
				return dbConn.InsertValues_ID("dynsynapse", werte);
			dbConn.UpdateValues("dynsynapse", "DynSynapseID=" + ID, werte);
			return ID;
		}

		protected override void DatensatzLöschen(int ID)
		{
			dbConn.nonquery("DELETE FROM dynsynapse WHERE DynSynapseID=?", new Parameter("id", ID));
		}
	}
}
