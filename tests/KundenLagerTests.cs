using System;
using System.Reflection;
using System.Windows.Forms;
using WaWi.Artikel.Lagerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Lager > Lager and Verkauf > Kunden on the first client (issue 61 R5, R7): the masks made under Xvfb and their steps
	/// run behind the licence check of their buttons.
	/// </summary>
	public class KundenLagerTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public KundenLagerTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(form);
			}
			throw new MissingFieldException(name);
		}

		// R7 Lager > Lager > Neues Lager: the new store keeps the name Lager() gives it ("Lager #" and its number) and is
		// the chosen node afterwards.
		[Fact]
		public void NewStoreKeepsItsOwnNameAndIsChosen()
		{
			using (LagerFormular form = new LagerFormular())
			{
				form.Show();
				form.Neu(typeof(Lager));
				int lager = Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT MAX(LagerOrtID) FROM lagerort"));
				string nummer = Convert.ToString(mandant.User.Datenbankverbindung.getScalar("SELECT aNummer FROM lagerort WHERE LagerOrtID=" + lager));
				Assert.Equal("Lager #" + nummer, mandant.User.Datenbankverbindung.getScalar("SELECT aBez FROM lagerort WHERE LagerOrtID=" + lager));
				TreeNode gewählt = Feld<TreeView>(form, "tvLager").SelectedNode;
				Assert.True(gewählt != null && gewählt.Tag is Lager l && l.ID == lager, gewählt == null ? "nichts gewählt" : gewählt.Text);
				Assert.Equal("Lager #" + nummer, Feld<Control>(form, "tbBezeichnung").Text);
			}
		}
	}
}
