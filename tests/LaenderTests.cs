using System;
using DatabaseLibrary;
using Stammdaten.Länder;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;


namespace Tests
{
	/// <summary>
	/// Datei > Stammdaten > Länder (LänderFormular): its data classes Land and Bundesland on a client database of
	/// its own made from schema.sql, logged in as the test account.
	/// </summary>
	public class LaenderTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_laender");
		private readonly User user;

		public LaenderTests()
		{
			db.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"));
			db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1));
			db.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer));
			user = new User(db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			user.Datenbankverbindung.Close();
			db.Dispose();
		}

		[Fact]
		public void CountryWithStateIsSavedAndReadBack()
		{
			Land land = new Land { DruckFlags = 0x01, Ländername = "Österreich", KurzZeichen = "A", Vorwahl = "0043", SpracheID = 1, WährungID = 2 };
			land.Save();
			Bundesland bundesland = new Bundesland(land) { Name = "Tirol" };
			bundesland.Save();

			Land gelesen = new Land(land.ID);
			Assert.Equal("Österreich", gelesen.Ländername);
			Assert.Equal("A", gelesen.KurzZeichen);
			Assert.Equal("0043", gelesen.Vorwahl);
			Assert.Equal(2, gelesen.WährungID);
			Assert.Equal(0x01, gelesen.DruckFlags);
			Assert.Equal("Tirol", new Bundesland(gelesen, bundesland.ID).Name);
			Assert.Equal(land.ID, Convert.ToInt32(db.Conn.gettext("SELECT LandID FROM bundesland WHERE BundID=" + bundesland.ID)));

			using (LänderSuchPanel panel = new LänderSuchPanel())
			{
				panel.BundesländerAuflisten(gelesen);
				Assert.Equal("Tirol", panel.BundesländerListView.Items[0].Text);
			}
		}
	}
}
