using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
	/// <summary>On the first client: Management > Aufgaben numbers new tasks without a gap.</summary>
	public class LaufnummerAufgabenTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public LaufnummerAufgabenTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Management > Aufgaben: three new tasks saved one after the other get 1, 2, 3 (they got 1, 3, 5: the task's save
		// stored its number + 1 in the range, from which the next number counted on once more).
		[Fact]
		public void NewTasksAreNumberedWithoutGaps()
		{
			using (ProjektModul.Aufgaben.AufgabenFormular form = new ProjektModul.Aufgaben.AufgabenFormular())
			{
				form.Show();
				TextBox bezeichnung = (TextBox)typeof(ProjektModul.Aufgaben.AufgabenFormular).GetField("tbBezeichnung", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				foreach (string text in new[] { "Regal aufbauen", "Lager streichen", "Tor reparieren" })
				{
					form.Neu();
					bezeichnung.Text = text;
					form.Speichern();
				}
				Assert.Equal("Regal aufbauen 1, Lager streichen 2, Tor reparieren 3", Convert.ToString(mandant.User.Datenbankverbindung.getScalar(
					"SELECT GROUP_CONCAT(aBezeichnung, ' ', AufgabenNummer ORDER BY AufgabenID SEPARATOR ', ') FROM aufgaben")));
			}
		}
	}
}
