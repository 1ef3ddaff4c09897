using System;
using System.Windows.Forms;
using DatabaseLibrary;
using Mehrsprachigkeit;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The language screen (Datei > Administration > Sprachen): its search panel lists a language's texts beside the
	/// German ones, on a client database of its own made from schema.sql.
	/// </summary>
	public class SprachTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_sprache");
		private readonly User user;

		public SprachTests()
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

		private int Text(int key, int sprache, string text)
		{
			return db.Conn.InsertValues_ID("sprachstring", new Parameter("StringKeyID", key), new Parameter("MandantenspracheID", sprache), new Parameter("aText", text));
		}

		private static System.Collections.Generic.List<string> Texte(ListViewItem lvi)
		{
			System.Collections.Generic.List<string> l = new System.Collections.Generic.List<string>();
			foreach (ListViewItem.ListViewSubItem s in lvi.SubItems)
				l.Add(s.Text);
			return l;
		}

		[Fact]
		public void Suche_zeigt_die_Texte_der_ausgewaehlten_Sprache()
		{
			int deutsch = db.Conn.InsertValues_ID("mandantensprache", new Parameter("SprachID", 1), new Parameter("aBezeichnung", @"{""ger"":""Deutsch - Standard""}"));
			int englisch = db.Conn.InsertValues_ID("mandantensprache", new Parameter("SprachID", 2), new Parameter("aBezeichnung", @"{""ger"":""Englisch""}"));
			int k1 = db.Conn.InsertValues_ID("stringkey", new Parameter("aKey", "Speichern"));
			int k2 = db.Conn.InsertValues_ID("stringkey", new Parameter("aKey", "Verwerfen"));
			Text(k1, deutsch, "Speichern");
			Text(k1, englisch, "Save");
			Text(k2, deutsch, "Verwerfen");
			Text(k2, englisch, "Discard");

			using (SprachSuchPanel panel = new SprachSuchPanel())
			{
				Assert.Equal(deutsch, panel.DeutschID);
				panel.MandantenspracheID = englisch;
				panel.AusgeSprache = "Englisch";
				panel.ztbSuchen.Text = "Save";
				panel.SucheBeginnen();

				ZephirVirtualListView lv = (ZephirVirtualListView)panel.ActiveListView;
				Assert.Equal(1, lv.ItemCount);
				ListViewItem lvi = lv.Items[0];
				Assert.Equal(k1, (int)lvi.Tag);
				Assert.Contains("Speichern", Texte(lvi));
				Assert.Contains("Save", Texte(lvi));
			}
		}
	}
}
