using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;


namespace Tests
{
	/// <summary>
	/// Screens whose designer code asks a ComponentResourceManager for images: they open with the .resx beside them
	/// (images left out, so null; image lists as blank placeholders with as many images as the designer names).
	/// </summary>
	public class FormularRessourcenTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_resx");
		private readonly User user;

		public FormularRessourcenTests()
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
		public void FormWithIconResourceOpens()
		{
			using (FormularModul.Info form = new FormularModul.Info())
			{
				form.Show();
				Assert.NotNull(form.Icon);
				form.Close();
			}
		}

		[Fact]
		public void FormWithImageListAndKeyNamesOpens()
		{
			using (Fenvito.NummernEinrichtungFormular form = new Fenvito.NummernEinrichtungFormular(user))
			{
				form.Show();
				ImageList liste = (ImageList)form.GetType().GetField("imageList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
				Assert.Equal(21, liste.Images.Count);
				form.Close();
			}
		}
	}
}
