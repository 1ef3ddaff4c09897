using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace Fenvito.Customizing
{
	/// <summary>
	/// Datei > Dienste > Customizing > Synapsen: die Synapsen (Tabelle synapse), die Synapsen.Ausführen an einem
	/// Schritt (Methode) eines Formulars aufruft: Modul, Formular, Methode, Bibliothek (Pfad) und Klasse, ein- oder
	/// ausgeschaltet.
	/// </summary>
	public class SynapseForm : StammdatenListe
	{
		private readonly TextBox tbModul;
		private readonly TextBox tbFormular;
		private readonly TextBox tbMethode;
		private readonly TextBox tbPfad;
		private readonly TextBox tbKlasse;
		private readonly TextBox tbBeschreibung;
		private readonly CheckBox cbEnabled;

		public SynapseForm(User user) : base(CallaTia.LizenzTyp.Customizing, "40", "Synapsen", "Formular", "Methode", "Klasse")
		{
			tbModul = Feld("Modul", new TextBox());
			tbFormular = Feld("Formular", new TextBox());
			tbMethode = Feld("Methode", new TextBox());
			tbPfad = Feld("Bibliothek", new TextBox());
			tbKlasse = Feld("Klasse", new TextBox());
			tbBeschreibung = Feld("Beschreibung", new TextBox { Multiline = true, Height = 60 });
			cbEnabled = Feld("Eingeschaltet", new CheckBox());
			Laden();
		}

		protected override IList Zeilen()
		{
			return dbConn.getmore("SELECT SynapseID,aFormular,aMethode,aKlasse FROM synapse ORDER BY aFormular,aMethode,SynapseID");
		}

		protected override void Anzeigen(int ID)
		{
			tbModul.Text = tbFormular.Text = tbMethode.Text = tbPfad.Text = tbKlasse.Text = tbBeschreibung.Text = "";
			cbEnabled.Checked = true;
			foreach (IList z in dbConn.getmore("SELECT aModul,aFormular,aMethode,aPfad,aKlasse,aBeschreibung,bEnabled FROM synapse WHERE SynapseID=?", new Parameter("id", ID)))
			{
				tbModul.Text = "" + z[0];
				tbFormular.Text = "" + z[1];
				tbMethode.Text = "" + z[2];
				tbPfad.Text = "" + z[3];
				tbKlasse.Text = "" + z[4];
				tbBeschreibung.Text = "" + z[5];
				cbEnabled.Checked = Convert.ToBoolean(z[6]);
			}
		}

		protected override int Übernehmen(int ID)
		{
			if (tbFormular.Text.Trim() == "" || tbMethode.Text.Trim() == "" || tbKlasse.Text.Trim() == "")
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Formular, Methode und Klasse müssen angegeben werden."));
			Parameter[] werte =
			{
				new Parameter("aModul", tbModul.Text.Trim()), new Parameter("aFormular", tbFormular.Text.Trim()),
				new Parameter("aMethode", tbMethode.Text.Trim()), new Parameter("aPfad", tbPfad.Text.Trim()),
				new Parameter("aKlasse", tbKlasse.Text.Trim()), new Parameter("aBeschreibung", tbBeschreibung.Text),
				new Parameter("bEnabled", cbEnabled.Checked),
			};
			if (ID == 0)
				return dbConn.InsertValues_ID("synapse", werte);
			dbConn.UpdateValues("synapse", "SynapseID=" + ID, werte);
			return ID;
		}

		protected override void DatensatzLöschen(int ID)
		{
			dbConn.nonquery("DELETE FROM synapse WHERE SynapseID=?", new Parameter("id", ID));
		}
	}
}
