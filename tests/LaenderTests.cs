using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Stammdaten.Länder;
using WindowsControlLibrary.BaseControls;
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

		private static T Feld<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		private static object Aktion(Form form, string aktion)
		{
			return typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod(aktion, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		[Fact]
		public void FormShowsCountryAndSavesNewOne()
		{
			db.Conn.InsertValues("landart", new Parameter("LandArtID", 1), new Parameter("aBezeichnung", "EU"));
			db.Conn.InsertValues("landregion", new Parameter("LandRegionID", 1), new Parameter("aBezeichnung", "Europa"));
			db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 2), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"));
			db.Conn.InsertValues("bundeslandbezeichnung", new Parameter("BundeslandBezeichnungID", 1), new Parameter("aBezeichnungEinzahl", "Bundesland"), new Parameter("aBezeichnungMehrzahl", "Bundesländer"));
			Land österreich = new Land { DruckFlags = 0x01, Ländername = "Österreich", KurzZeichen = "A", Vorwahl = "0043", SpracheID = 1, WährungID = 2, ArtID = 1, RegionID = 1, BundeslandBezeichnungID = 1 };
			österreich.Save();

			using (LänderFormular form = new LänderFormular())
			{
				form.Show();
				Application.DoEvents();
				LänderSuchPanel panel = Feld<LänderSuchPanel>(form, "ucSuchPanel");
				Assert.Equal("Österreich", panel.LänderListView.Items[0].Text);
				panel.LänderListView.Items[0].Selected = true;
				Assert.Equal("Österreich", Feld<ZephirTextBox>(form, "tbLand").Text);
				Assert.Equal("0043", Feld<ZephirTextBox>(form, "tbVorwahl").Text);
				Assert.Equal("EUR", Feld<ZephirDBComboBox>(form, "cobWährung").Text);

				Aktion(form, "NeuAusführen");
				Feld<ZephirTextBox>(form, "tbLand").Text = "Schweiz";
				Feld<ZephirTextBox>(form, "tbKrzZ").Text = "CH";
				Feld<ZephirTextBox>(form, "tbVorwahl").Text = "0041";
				foreach (string cob in new[] { "cobArt", "cobSprache", "cobWährung", "cobBundeslandBezeichnungEinz" })
					Feld<ZephirDBComboBox>(form, cob).SelectedIndex = 0;
				Assert.True((bool)Aktion(form, "SpeichernAusführen"));
				form.Close();
			}

			int id = Convert.ToInt32(db.Conn.gettext("SELECT LandID FROM land WHERE aLandname='Schweiz'"));
			Land schweiz = new Land(id);
			Assert.Equal("CH", schweiz.KurzZeichen);
			Assert.Equal("0041", schweiz.Vorwahl);
			Assert.Equal(2, schweiz.WährungID);
			Assert.Equal(1, schweiz.RegionID);
			Assert.Equal(0x01, schweiz.DruckFlags);
		}
	}
}
