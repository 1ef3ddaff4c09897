using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Fenvito.Customizing;
using Fenvito.Customizing.MenuConfig;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;


namespace Tests
{
	/// <summary>
	/// Datei > Dienste > Customizing > Dynamisches Menü (DynMenuForm, 019) on a client database of its own made from
	/// schema.sql, logged in as the test account, with a main window whose menu has Datei > Stammdaten.
	/// </summary>
	public class CustomizingMenuTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_dynmenu");
		private readonly User user;
		private readonly Form hauptfenster = new Form();
		private readonly MenuItem datei;

		public CustomizingMenuTests()
		{
			db.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"));
			db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1));
			db.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer));
			user = new User(db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			datei = new MenuItem("&Datei", new[] { new MenuItem("&Benutzer"), new MenuItem("&Stammdaten", new[] { new MenuItem("&Länder") }), new MenuItem("&Beenden") });
			hauptfenster.Menu = new MainMenu(new[] { datei });
			ZephirBaseForm.MainWindow = hauptfenster;
		}

		public void Dispose()
		{
			ZephirBaseForm.MainWindow = null;
			hauptfenster.Dispose();
			user.Datenbankverbindung.Close();
			db.Dispose();
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static object Aufrufen(object form, string name)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		[Fact]
		public void MenuEntrySavedInDynamicMenuIsInsertedBelowItsPath()
		{
			using (DynMenuForm form = new DynMenuForm(user))
			{
				Aufrufen(form, "Neu");
				Feld<TextBox>(form, "tbMenuPath").Text = "Datei/Stammdaten";
				Feld<TextBox>(form, "tbText").Text = "Preislisten";
				Feld<RadioButton>(form, "rbUnderneath").Checked = true;
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}

			Assert.Equal("Datei/Stammdaten", db.Conn.gettext("SELECT aMenuPath FROM dynmenu WHERE aText='Preislisten'"));
			// each closing of the mask loads the menu anew
			for (int i = 0; i < 3; i++)
				DynamicMenu.LoadMenu(hauptfenster.Menu);
			Assert.Equal(new[] { "&Benutzer", "&Stammdaten", "Preislisten", "&Beenden" }, datei.MenuItems.Cast<MenuItem>().Select(m => m.Text));
		}

		[Fact]
		public void MenuEntryIsInsertedBelowTheSubmenuItsPathNames()
		{
			MenuItem benutzer = datei.MenuItems[0];
			benutzer.MenuItems.Add(new MenuItem("&Länder"));
			db.Conn.InsertValues("dynmenu", new Parameter("DynMenuID", 1), new Parameter("aMenuPath", "Datei/Stammdaten/Länder"), new Parameter("bUnderneath", 1),
				new Parameter("aText", "Preislisten"), new Parameter("aDll", ""), new Parameter("aClass", ""));

			DynamicMenu.LoadMenu(hauptfenster.Menu);

			Assert.Equal(new[] { "&Länder", "Preislisten" }, datei.MenuItems[1].MenuItems.Cast<MenuItem>().Select(m => m.Text));
			Assert.Equal(new[] { "&Länder" }, benutzer.MenuItems.Cast<MenuItem>().Select(m => m.Text));
		}
	}
}
