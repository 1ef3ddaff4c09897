using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using EDIFACT.StreamDB;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database with the test user (the StreamDB screens are forms of the logged-in user) and a
	/// streamdb database of its own (lib/EDIFACT/StreamDB/streamdb.sql) into which tests/Data/StreamDB/verkauf.csv
	/// is imported once: two tracks and one album sale of the album "Morgenlicht".
	/// </summary>
	public sealed class StreamDBMandant : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_streamdbtest");
		public readonly string StreamName = "zephir_streamdbdaten_" + Guid.NewGuid().ToString("N").Substring(0, 8);

		public StreamDBMandant()
		{
			db.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", new byte[0x42]));
			db.Conn.nonquery("CREATE DATABASE " + StreamName + " CHARACTER SET utf8mb4");
			DB_Connection con = Verbinden();
			foreach (string statement in System.IO.File.ReadAllText(StreamDbFixture.Quelle("lib/EDIFACT/StreamDB/streamdb.sql")).Split(';'))
				if (statement.Contains("CREATE"))
					con.nonquery(statement.Substring(statement.IndexOf("CREATE")));
			DistributionListImportFormular.Importieren(DistributionListImportFormular.Einlesen(StreamDbFixture.Quelle("tests/Data/StreamDB/verkauf.csv"), con), con);
		}

		/// <summary>
		/// Logs the test user in and gives the StreamDB classes a fresh connection to the streamdb database
		/// (the last StreamDB form closed closes the shared one).
		/// </summary>
		public DB_Connection Verbinden()
		{
			new WindowsControlLibrary.Benutzerverwaltung.User(db.Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");
			StreamDBStatic.OpenForms.Clear();
			StreamDBStatic.StreamDbCon = new DB_Connection(StreamName, "127.0.0.1", 3306, "zephir_test", "zephir_test");
			return StreamDBStatic.StreamDbCon;
		}

		public void Dispose()
		{
			StreamDBStatic.OpenForms.Clear();
			StreamDBStatic.StreamDbCon = null;
			db.Conn.nonquery("DROP DATABASE " + StreamName);
			db.Dispose();
		}
	}

	public class StreamDBTests : IClassFixture<StreamDBMandant>
	{
		private readonly StreamDBMandant mandant;
		private DB_Connection sdb;

		public StreamDBTests(StreamDBMandant Mandant)
		{
			mandant = Mandant;
			sdb = mandant.Verbinden();
		}

		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(form);
		}

		private static object Aufrufen(object form, string name)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		private int IDVon(string sql, string name, object wert) => Convert.ToInt32(sdb.getScalar(sql, new Parameter(name, wert)));

		// Datei > Import > StreamDB > Titel: the screen lists the imported titles; a title chosen, edited and
		// saved is stored with its new name.
		[Fact]
		public void TitelScreenListsImportedTitlesAndSavesAnEdit()
		{
			using (TitleFormular form = new TitleFormular(false))
			{
				form.Show();
				ListView liste = Feld<TitleSuchPanel>(form, "ucTitel").ActiveListView;
				Assert.Equal(2, liste.Items.Count);
				ListViewItem aufbruch = liste.Items.Cast<ListViewItem>().Single(i => i.SubItems[0].Text == "DEX260000001");
				aufbruch.Selected = true;
				Assert.Equal("Aufbruch", form.AktTitel.Title);
				Assert.Equal(1, Feld<ListView>(form, "lvAlben").Items.Count);
				Aufrufen(form, "Bearbeiten");
				Feld<Control>(form, "tbTitel").Text = "Aufbruch (Radio Edit)";
				Assert.True((bool)Aufrufen(form, "Speichern"));
				form.Close();
			}
			// the last StreamDB form closed closes the shared connection
			sdb = mandant.Verbinden();
			Assert.Equal("Aufbruch (Radio Edit)", sdb.gettext("SELECT Title FROM titles WHERE Isrc=@Isrc", new Parameter("Isrc", "DEX260000001")));
		}

		// Datei > Import > StreamDB > Albums: the album of the file is listed with its two titles.
		[Fact]
		public void AlbumScreenListsTheAlbumWithItsTitles()
		{
			using (DistributionAlbumFormular form = new DistributionAlbumFormular(false))
			{
				form.Show();
				ListView liste = Feld<DistributionAlbumSuchPanel>(form, "ucAlbum").ActiveListView;
				Assert.Equal("Morgenlicht", liste.Items.Cast<ListViewItem>().Single().SubItems[1].Text);
				liste.Items[0].Selected = true;
				Assert.Equal(2, Feld<ListView>(form, "lvTitel").Items.Count);
				form.Close();
			}
		}

		// Datei > Import > StreamDB > Artists: a new artist entered with address and bank account is saved into
		// artists, adressen and bankverbindungen and listed in the search.
		[Fact]
		public void ArtistScreenSavesArtistWithAddressAndBankAccount()
		{
			using (ArtistFormular form = new ArtistFormular(false))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbName").Text = "Amsel";
				Feld<Control>(form, "tbVorname").Text = "Jonas";
				Feld<Control>(form, "tbOrt").Text = "Kassel";
				Feld<Control>(form, "tbPlz").Text = "34117";
				Feld<Control>(form, "tbIBAN").Text = "DE02120300000000202051";
				Assert.True((bool)Aufrufen(form, "Speichern"));
				Assert.Contains(form.SuchPanel.ActiveListView.Items.Cast<ListViewItem>(), i => i.Text == "Amsel");
				form.Close();
			}
			sdb = mandant.Verbinden();
			int id = IDVon("SELECT ID FROM artists WHERE Name=@Name", "Name", "Amsel");
			Artist gelesen = new Artist(sdb);
			gelesen.Load(id);
			Assert.Equal("Jonas Amsel", gelesen.VollName);
			Assert.Equal("Kassel", gelesen.Adresse.Ort);
			Assert.Equal("34117", gelesen.Adresse.Plz);
			Assert.Equal("DE02120300000000202051", gelesen.Bankverbindung.IBAN);
		}

		// Datei > Import > StreamDB > Importhistorie: the import of the file is listed once with its rows,
		// quantity and amount; chosen, its three rows are shown.
		[Fact]
		public void ImportHistoryListsTheImportWithItsRows()
		{
			using (ImportHistorieFormular form = new ImportHistorieFormular())
			{
				form.Anzeigen();
				ListViewItem import = form.Importe.Items.Cast<ListViewItem>().Single();
				DistributionImport i = (DistributionImport)import.Tag;
				Assert.Equal(3, i.Zeilen);
				Assert.Equal(16M, i.Menge);
				Assert.Equal(33.84M, i.Summe);
				Assert.Equal(new DateTime(2026, 1, 10), i.VerkaufVon);
				Assert.Equal(new DateTime(2026, 1, 15), i.VerkaufBis);
				form.ZeilenAnzeigen(i);
				Assert.Equal(3, form.Zeilen.Items.Count);
				Assert.Contains(form.Zeilen.Items.Cast<ListViewItem>(), z => ((DistributionItem)z.Tag).TrackName == "Heimweg");
				form.Close();
			}
		}

		// Datei > Import > StreamDB > Auswertung: an artist's share of a title counts the title's sales, the
		// share of an album the album's own sales; each rounded to cents (half a cent up), summed per artist;
		// sales outside the period count nothing.
		[Fact]
		public void EvaluationGivesTheArtistsSharesOfThePeriod()
		{
			Artist artist = new Artist(sdb);
			artist.Name = "Kranich";
			artist.Vorname = "Lena";
			artist.Save();
			ArtistRole rolle = new ArtistRole(sdb);
			rolle.RoleName = "Komponistin";
			rolle.Save();
			int aufbruch = IDVon("SELECT ID FROM titles WHERE Isrc=@Isrc", "Isrc", "DEX260000001");
			int album = IDVon("SELECT ID FROM albums WHERE Barcode=@Barcode", "Barcode", "4012345000028");
			ArtistRoleZuordnung titelAnteil = new ArtistRoleZuordnung(sdb) { ArtistID = artist.ID, RoleID = rolle.ID, TitleID = aufbruch, Prozent = 50M };
			titelAnteil.Save();
			ArtistRoleZuordnung albumAnteil = new ArtistRoleZuordnung(sdb) { ArtistID = artist.ID, RoleID = rolle.ID, AlbumID = album, Prozent = 25M };
			albumAnteil.Save();
			try
			{
				using (StreamDBAuswertungFormular form = new StreamDBAuswertungFormular())
				{
					form.Von = new DateTime(2026, 1, 1);
					form.Bis = new DateTime(2026, 1, 31);
					form.Anzeigen();
					StreamDBAnteil[] anteile = form.Liste.Items.Cast<ListViewItem>().Select(i => i.Tag).OfType<StreamDBAnteil>().ToArray();
					Assert.Equal(2, anteile.Length);
					Assert.Equal(4.95M, anteile.Single(a => a.Album == "").Anteil);
					StreamDBAnteil albumzeile = anteile.Single(a => a.Album == "Morgenlicht");
					Assert.Equal(19.98M, albumzeile.Umsatz);
					Assert.Equal(5.00M, albumzeile.Anteil);
					Assert.Equal("Lena Kranich", albumzeile.Artist);
					Assert.Equal(9.95M, (decimal)form.Liste.Items[form.Liste.Items.Count - 1].Tag);
					form.Close();
				}
				Assert.Empty(StreamDBAnteil.Laden(mandant.Verbinden(), new DateTime(2026, 2, 1), new DateTime(2026, 2, 28)));
			}
			finally
			{
				ArtistRoleZuordnung.Delete(0, 0, artist.ID, 0);
			}
		}

		// Datei > Import > StreamDB > Rollen: a new role entered is saved and listed in the search.
		[Fact]
		public void RoleScreenSavesANewRole()
		{
			using (ArtistRoleFormular form = new ArtistRoleFormular(false))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbRolle").Text = "Produzent";
				Assert.True((bool)Aufrufen(form, "Speichern"));
				Assert.Contains(Feld<ArtistRoleSuchPanel>(form, "ucRollen").ActiveListView.Items.Cast<ListViewItem>(), i => i.Text == "Produzent");
				form.Close();
			}
			sdb = mandant.Verbinden();
			Assert.Equal(1, IDVon("SELECT COUNT(*) FROM artistroles WHERE RoleName=@Name", "Name", "Produzent"));
		}

		// A stored role loaded by its ID, renamed and saved is updated in place, not stored a second time.
		[Fact]
		public void LoadedRoleSavedUnderANewNameIsUpdated()
		{
			ArtistRole rolle = new ArtistRole(sdb);
			rolle.RoleName = "Texterin";
			rolle.Save();
			ArtistRole geladen = new ArtistRole(sdb);
			geladen.Load(rolle.ID);
			geladen.RoleName = "Songtexterin";
			geladen.Save();
			Assert.Equal(rolle.ID, geladen.ID);
			Assert.Equal(0, IDVon("SELECT COUNT(*) FROM artistroles WHERE RoleName=@Name", "Name", "Texterin"));
			Assert.Equal(1, IDVon("SELECT COUNT(*) FROM artistroles WHERE RoleName=@Name", "Name", "Songtexterin"));
		}

		// A distribution list imported again adds no rows: a row equal in content to a stored one (its links
		// to title and album aside) is skipped.
		[Fact]
		public void ReimportedListAddsNoRows()
		{
			string datei = StreamDbFixture.Quelle("tests/Data/StreamDB/verkauf.csv");
			DistributionListImportFormular.Importieren(DistributionListImportFormular.Einlesen(datei, sdb), sdb);
			Assert.Equal(3, Convert.ToInt32(sdb.getScalar("SELECT COUNT(*) FROM distributionlist")));
			Assert.Equal(2, Convert.ToInt32(sdb.getScalar("SELECT COUNT(*) FROM titles")));
		}

		// An assignment names a title or an album, never both and never neither.
		[Fact]
		public void AssignmentNeedsExactlyTitleOrAlbum()
		{
			Assert.Throws<ApplicationException>(() => new ArtistRoleZuordnung(sdb) { ArtistID = 1, TitleID = 1, AlbumID = 1, Prozent = 10M }.Save());
			Assert.Throws<ApplicationException>(() => new ArtistRoleZuordnung(sdb) { ArtistID = 1, Prozent = 10M }.Save());
			Assert.Equal(0, Convert.ToInt32(sdb.getScalar("SELECT COUNT(*) FROM rolezuordnungen WHERE ArtistID=1")));
		}
	}
}
