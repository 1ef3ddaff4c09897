using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary.Base;
using Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace AnredeModul
{
	using Anrede2 = Stammdaten.Anreden.Anrede;

	/// <summary>
	/// Datei > Stammdaten > Anreden: die Anreden (Tabelle anrede) mit Geschlecht, Brief- und Textanrede, über die
	/// Datenklasse Stammdaten.Anreden.Anrede (die Bezeichnung je Sprache).
	/// </summary>
	public class AnredeFormular : StammdatenListe
	{
		private readonly User user;
		private readonly TextBox tbAnrede;
		private readonly ComboBox cobGeschlecht;
		private readonly TextBox tbBriefanrede;
		private readonly TextBox tbTextanrede;

		public AnredeFormular(User user) : base(CallaTia.LizenzTyp.Standard, "4C", "Anreden", "Anrede", "Geschlecht", "Briefanrede")
		{
			this.user = user;
			tbAnrede = Feld("Anrede", new TextBox());
			cobGeschlecht = Feld("Geschlecht", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
			cobGeschlecht.Items.AddRange(Anrede2.Geschlechter.GetValues());
			tbBriefanrede = Feld("Briefanrede", new TextBox());
			tbTextanrede = Feld("Textanrede", new TextBox());
			Laden();
		}

		protected override IList Zeilen()
		{
			ArrayList zeilen = new ArrayList();
			foreach (IList z in dbConn.getmore("SELECT AnredeID,eGeschlecht,aBriefanrede FROM anrede ORDER BY AnredeID"))
				zeilen.Add(new object[] { z[0], new Anrede2(user, Convert.ToInt32(z[0])).Bezeichnung, Anrede2.Geschlechter.GetByID(Convert.ToInt32(z[1])), z[2] });
			return zeilen;
		}

		protected override void Anzeigen(int ID)
		{
			Anrede2 a = ID == 0 ? null : new Anrede2(user, ID);
			tbAnrede.Text = a == null ? "" : a.Bezeichnung;
			cobGeschlecht.SelectedItem = a == null ? Anrede2.Geschlechter.Mehrzahl : a.Geschlecht;
			tbBriefanrede.Text = a == null ? "" : a.Briefanrede;
			tbTextanrede.Text = a == null ? "" : a.Textanrede;
		}

		protected override int Übernehmen(int ID)
		{
			if (tbAnrede.Text.Trim() == "")
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung ein."));
			Anrede2 a = ID == 0 ? new Anrede2(user) : new Anrede2(user, ID);
			a.Bezeichnung = tbAnrede.Text.Trim();
			a.Geschlecht = (Anrede2.Geschlechter)cobGeschlecht.SelectedItem;
			a.Briefanrede = tbBriefanrede.Text;
			a.Textanrede = tbTextanrede.Text;
			a.Save();
			return a.ID;
		}

		protected override void DatensatzLöschen(int ID)
		{
			new Anrede2(user, ID).Delete();
		}
	}
}
