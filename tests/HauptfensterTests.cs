using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Screens the main window's menu opens that came into the build with its handlers
	/// (Logistik > Routen), created as the handler creates them, on a client database of their own.
	/// </summary>
	public sealed class HauptfensterTests : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_hauptfenstertest");
		private readonly User user;

		public HauptfensterTests()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			user = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			user.Datenbankverbindung.Close();
			datenbank.Dispose();
		}

		// Logistik > Routen: the route dialog shows a stored route; the route taken from its fields is
		// saved as the handler saves it and read back.
		[Fact]
		public void RouteDialogShowsAndSavesRoute()
		{
			Logistik.Tools.Route alt = new Logistik.Tools.Route(user) { aRoute = "KA-HD", VonOrt = "Karlsruhe", VonPLZ = "76131", NachOrt = "Heidelberg", NachPLZ = "69117", NachStrasse = "Hauptstraße 1", Entfernung = 58m };
			alt.Save();
			using (Logistik.Fahrtenbücher.EingabeDlg dlg = new Logistik.Fahrtenbücher.EingabeDlg(new Logistik.Tools.Route(user, alt.ID)))
			{
				dlg.Show();
				Assert.Equal("KA-HD", dlg.Route);
				Assert.Equal("Heidelberg", dlg.NachOrt);
				Assert.Equal("69117", dlg.NachPLZ);

				Logistik.Tools.Route route = new Logistik.Tools.Route(user);
				route.aRoute = dlg.Route + "2";
				route.VonOrt = dlg.VonOrt;
				route.VonPLZ = dlg.VonPLZ;
				route.VonStrasse = dlg.VonStrasse;
				route.NachOrt = dlg.NachOrt;
				route.NachPLZ = dlg.NachPLZ;
				route.NachStrasse = dlg.NachStrasse;
				route.Entfernung = dlg.Entfernung;
				route.Save();

				Logistik.Tools.Route gelesen = new Logistik.Tools.Route(user, route.ID);
				Assert.Equal("KA-HD2", gelesen.aRoute);
				Assert.Equal("Karlsruhe", gelesen.VonOrt);
				Assert.Equal("Hauptstraße 1", gelesen.NachStrasse);
				Assert.Equal(58m, gelesen.Entfernung);
				Assert.True(Logistik.Tools.Route.RouteVorhanden("KA-HD2"));
			}
		}

		// Hilfe > Report senden > Speichern: the report is saved also where the user's desktop folder does not exist yet.
		[Fact]
		public void ReportIsSavedWhereTheDesktopFolderIsMissing()
		{
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testfirma"));
			string desktop = Path.Combine(Path.GetTempPath(), "zephir_desktop_" + Guid.NewGuid().ToString("N"));
			string alt = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
			Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop); // Mono's desktop folder
			try
			{
				using (Fenvito.SendBugOrSuggestionDialog dialog = new Fenvito.SendBugOrSuggestionDialog())
				{
					dialog.Show();
					((TextBox)typeof(Fenvito.SendBugOrSuggestionDialog).GetField("tbBetreff", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).Text = "Absturz";
					((Button)typeof(Fenvito.SendBugOrSuggestionDialog).GetField("buSpeichern", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
				}
				Assert.Single(Directory.GetFiles(desktop, "ZEPHIR Report *.txt"));
			}
			finally
			{
				Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", alt);
				if (Directory.Exists(desktop))
					Directory.Delete(desktop, true);
			}
		}

		// The main window logs the activated window for the performance display: one perflog row with the
		// window's type and the action.
		[Fact]
		public void ActivatedWindowIsLoggedInPerflog()
		{
			using (Form fenster = new Form())
				WindowsControlLibrary.Base.ZephirBaseForm2.PerfLogger(fenster, '#');
			Assert.Equal("#", user.Datenbankverbindung.gettext("SELECT aSpare1 FROM perflog WHERE eGroup='PerfLogger' AND aText='System.Windows.Forms.Form' AND UserID=" + user.ID));
		}
	}
}
