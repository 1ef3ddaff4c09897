using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>A client of its own for the planning board's options, the test account logged in.</summary>
	public sealed class LeitstandEFOptionenFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_lefoptionen");

		public LeitstandEFOptionenFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account User.Current again and drops the board's cached settings of an earlier client.</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			LeitstandEFNutzereinstellungen.Reset();
			LeitstandEFGlobaleEinstellungen.Reset();
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			LeitstandEFNutzereinstellungen.Reset();
			LeitstandEFGlobaleEinstellungen.Reset();
		}
	}

	/// <summary>
	/// Planning board > Einstellungen (LeitstandEFOptionenDialog): the dialog shows the user's and the viewers' (ID 0)
	/// stored options and writes them back on OK.
	/// </summary>
	public class LeitstandEFOptionenTests : IClassFixture<LeitstandEFOptionenFixture>
	{
		private readonly LeitstandEFOptionenFixture mandant;

		public LeitstandEFOptionenTests(LeitstandEFOptionenFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static CheckBox Feld(Form form, string name)
		{
			return (CheckBox)typeof(LeitstandEFOptionenDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private void Speichern(int userID, int anzeigeoptionen, int warnmeldungen)
		{
			mandant.Db.nonquery("DELETE FROM lefnutzereinstellungen WHERE UserID=@id", new Parameter("id", userID));
			mandant.Db.InsertValues("lefnutzereinstellungen", new Parameter("UserID", userID), new Parameter("anzeigeoptionen", anzeigeoptionen), new Parameter("warnmeldungen", warnmeldungen), new Parameter("scroll", 3));
		}

		// The dialog opens on the stored options; a changed one is saved on OK and read back.
		[Fact]
		public void OptionChangedIsSavedAndReadBack()
		{
			int id = User.Current.ID;
			// stored bits mean "switched off": 4 = Bearbeitungstyp off
			Speichern(id, 4, 0);
			using (LeitstandEFOptionenDialog dlg = new LeitstandEFOptionenDialog())
			{
				dlg.Show();
				Assert.False(Feld(dlg, "cbAllBearbTyp1").Checked);
				Assert.True(Feld(dlg, "cbAllPosNum1").Checked);
				Feld(dlg, "cbAllPosNum1").Checked = false;
				dlg.DialogResult = DialogResult.OK;
				dlg.Close();
			}
			LeitstandEFNutzereinstellungen.Reset();
			LeitstandEFNutzereinstellungen us = LeitstandEFNutzereinstellungen.GetNutzereinstellungen(id);
			Assert.False(us.PositionAnzeigen);
			Assert.False(us.BearbeitungstypAnzeigen);
			Assert.True(us.ArtikelBezeichnungAnzeigen);
			Assert.Equal(3, us.ScrollSpeed);
		}

		// The viewers' messages (user 0) are saved in their own row; the user's row keeps its own; Cancel writes nothing.
		[Fact]
		public void ViewerMessagesSavedApartAndCancelKeepsRows()
		{
			int id = User.Current.ID;
			Speichern(id, 0, 0);
			Speichern(0, 0, 0);
			using (LeitstandEFOptionenDialog dlg = new LeitstandEFOptionenDialog())
			{
				dlg.Show();
				Feld(dlg, "cbMKritisch").Checked = false;
				dlg.DialogResult = DialogResult.OK;
				dlg.Close();
			}
			using (LeitstandEFOptionenDialog dlg = new LeitstandEFOptionenDialog())
			{
				dlg.Show();
				Assert.False(Feld(dlg, "cbMKritisch").Checked);
				Feld(dlg, "cbAllPfeil1").Checked = false;
				dlg.DialogResult = DialogResult.Cancel;
				dlg.Close();
			}
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT warnmeldungen FROM lefnutzereinstellungen WHERE UserID=0")));
			Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT warnmeldungen FROM lefnutzereinstellungen WHERE UserID=@id", new Parameter("id", id))));
			Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT anzeigeoptionen FROM lefnutzereinstellungen WHERE UserID=@id", new Parameter("id", id))));
		}
	}
}
