using System;
using System.Collections;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using Stammdaten;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using DatabaseLibrary.Base;

namespace Fenvito.Dienste
{
	/// <summary>
	/// Datei > Profile verwalten: die Oberflächenprofile (Tabelle profiles), die User.Profile beim Anmelden liest:
	/// das Profil eines Benutzers, sonst das Standardprofil (bDefault; es gibt eines). Je Profil Bezeichnung,
	/// Beschreibung, Benutzer (leer: für alle), Mandantensprache, Suchverzögerung, allgemeiner Text und
	/// E-Mail-Signatur; ein geschütztes Profil (bProtected) wird nicht gelöscht.
	/// </summary>
	public class ProfileFormular : StammdatenListe
	{
		private readonly TextBox tbBezeichnung;
		private readonly TextBox tbBeschreibung;
		private readonly ComboBox cobBenutzer;
		private readonly ComboBox cobSprache;
		private readonly NumericUpDown nudSuchverzögerung;
		private readonly CheckBox cbStandard;
		private readonly CheckBox cbGeschützt;
		private readonly TextBox tbAllgText;
		private readonly TextBox tbSignatur;

		private class Eintrag
		{
			public int ID;
			public string Text;
			public override string ToString() { return Text; }
		}

		public ProfileFormular(User user) : base("Profile verwalten", "Bezeichnung", "Benutzer", "Standard")
		{
			tbBezeichnung = Feld("Bezeichnung", new TextBox());
			tbBeschreibung = Feld("Beschreibung", new TextBox { Multiline = true, Height = 48 });
			cobBenutzer = Feld("Benutzer", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
			cobSprache = Feld("Mandantensprache", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
			nudSuchverzögerung = Feld("Suchverzögerung (ms)", new WindowsControlLibrary.BaseControls.ZephirNumericUpDown { Minimum = 0, Maximum = 10000, Increment = 100 });
			cbStandard = Feld("Standardprofil", new CheckBox());
			cbGeschützt = Feld("Geschützt", new CheckBox());
			tbAllgText = Feld("Allgemeiner Text", new TextBox { Multiline = true, Height = 48 });
			tbSignatur = Feld("E-Mail-Signatur", new TextBox { Multiline = true, Height = 48 });

			cobBenutzer.Items.Add(new Eintrag { ID = 0, Text = Sprachtools.Translate("(alle Benutzer)") });
			foreach (IList z in dbConn.getmore("SELECT UserID, aUserName FROM user ORDER BY aUserName"))
				cobBenutzer.Items.Add(new Eintrag { ID = Convert.ToInt32(z[0]), Text = "" + z[1] });
			cobSprache.Items.Add(new Eintrag { ID = 0, Text = Sprachtools.Translate("(Mandantensprache)") });
			foreach (IList z in dbConn.getmore("SELECT MandantenspracheID, aBezeichnung FROM mandantensprache ORDER BY aBezeichnung"))
				cobSprache.Items.Add(new Eintrag { ID = Convert.ToInt32(z[0]), Text = new ZJson(user.ISO639_2B, "" + z[1]).GetString() });
			Laden();
		}

		private static void Wähle(ComboBox Box, int ID)
		{
			Box.SelectedIndex = 0;
			foreach (Eintrag e in Box.Items)
				if (e.ID == ID)
					Box.SelectedItem = e;
		}

		private static int GewählteID(ComboBox Box)
		{
			return Box.SelectedItem is Eintrag e ? e.ID : 0;
		}

		protected override IList Zeilen()
		{
			return dbConn.getmore("SELECT p.ProfileID, p.aBezeichnung, IFNULL(u.aUserName, ''), IF(p.bDefault = 1, 'x', '') FROM profiles p"
				+ " LEFT JOIN user u ON u.UserID = p.UserID ORDER BY p.aBezeichnung, p.ProfileID");
		}

		protected override void Anzeigen(int ID)
		{
			tbBezeichnung.Text = tbBeschreibung.Text = tbAllgText.Text = tbSignatur.Text = "";
			Wähle(cobBenutzer, 0);
			Wähle(cobSprache, 0);
			nudSuchverzögerung.Value = 0;
			cbStandard.Checked = cbGeschützt.Checked = false;
			foreach (IList z in dbConn.getmore("SELECT aBezeichnung, aBeschreibung, UserID, MandSprachID, SearchDelay, bDefault, bProtected, aAllgText, aEmailSignatur FROM profiles WHERE ProfileID = @id",
				new Parameter("id", ID)))
			{
				tbBezeichnung.Text = "" + z[0];
				tbBeschreibung.Text = "" + z[1];
				Wähle(cobBenutzer, z[2] is DBNull || z[2] == null ? 0 : Convert.ToInt32(z[2]));
				Wähle(cobSprache, z[3] is DBNull || z[3] == null ? 0 : Convert.ToInt32(z[3]));
				nudSuchverzögerung.Value = Math.Min(nudSuchverzögerung.Maximum, z[4] is DBNull || z[4] == null ? 0 : Convert.ToInt32(z[4]));
				cbStandard.Checked = !(z[5] is DBNull) && Convert.ToBoolean(z[5]);
				cbGeschützt.Checked = !(z[6] is DBNull) && Convert.ToBoolean(z[6]);
				tbAllgText.Text = "" + z[7];
				tbSignatur.Text = "" + z[8];
			}
		}

		protected override int Übernehmen(int ID)
		{
			if (tbBezeichnung.Text.Trim() == "")
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Bitte geben Sie eine Bezeichnung ein."));
			Parameter[] werte =
			{
				new Parameter("aBezeichnung", tbBezeichnung.Text.Trim()), new Parameter("aBeschreibung", tbBeschreibung.Text),
				new Parameter("UserID", GewählteID(cobBenutzer)), new Parameter("MandSprachID", GewählteID(cobSprache)),
				new Parameter("SearchDelay", (int)nudSuchverzögerung.Value), new Parameter("bDefault", cbStandard.Checked),
				new Parameter("bProtected", cbGeschützt.Checked), new Parameter("aAllgText", tbAllgText.Text),
				new Parameter("aEmailSignatur", tbSignatur.Text), new Parameter("dateModified", dbConn.GetDateTime()),
			};
			if (ID == 0)
			{
				ID = dbConn.InsertValues_ID("profiles", werte);
				dbConn.nonquery("UPDATE profiles SET dateCreated = dateModified WHERE ProfileID = @id", new Parameter("id", ID));
			}
			else
				dbConn.UpdateValues("profiles", "ProfileID=" + ID, werte);
			// Es gibt ein Standardprofil: das zuletzt dazu gemachte.
			if (cbStandard.Checked)
				dbConn.nonquery("UPDATE profiles SET bDefault = 0 WHERE ProfileID <> @id", new Parameter("id", ID));
			return ID;
		}

		protected override void DatensatzLöschen(int ID)
		{
			if (Convert.ToInt32(dbConn.getScalar("SELECT COUNT(*) FROM profiles WHERE ProfileID = @id AND bProtected = 1", new Parameter("id", ID))) > 0)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Ein geschütztes Profil kann nicht gelöscht werden."));
			dbConn.nonquery("DELETE FROM profiles WHERE ProfileID = @id", new Parameter("id", ID));
		}
	}
}
