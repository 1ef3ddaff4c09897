using System;
using System.Linq;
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
	/// The tool bar of the record masks (ZephirBaseForm / ZephirBaseForm2): it spans the mask's top above the search
	/// panel, the details stand right of the search, and the shortcuts of its tool tips run the enabled buttons only.
	/// On the countries mask (Datei > Stammdaten > Länder), on a client database of its own.
	/// </summary>
	public class MaskenLeisteTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_leiste");
		private readonly User user;

		public MaskenLeisteTests()
		{
			db.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"));
			db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1));
			db.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			db.Conn.InsertValues("landart", new Parameter("LandArtID", 1), new Parameter("aBezeichnung", "EU"));
			db.Conn.InsertValues("landregion", new Parameter("LandRegionID", 1), new Parameter("aBezeichnung", "Europa"));
			db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 2), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"));
			db.Conn.InsertValues("bundeslandbezeichnung", new Parameter("BundeslandBezeichnungID", 1), new Parameter("aBezeichnungEinzahl", "Bundesland"), new Parameter("aBezeichnungMehrzahl", "Bundesländer"));
			user = new User(db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			user.Datenbankverbindung.Close();
			db.Dispose();
		}

		private static T Feld<T>(Form form, string name) where T : class
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null)
					return (T)f.GetValue(form);
			}
			return (T)(object)form.Controls.Find(name, true)[0];
		}

		private static bool Taste(Form form, Keys taste)
		{
			Message m = new Message();
			object[] args = { m, taste };
			return (bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
		}

		[Fact]
		public void SortedComboBoxKeepsEachTextWithItsValue()
		{
			db.Conn.InsertValues("landart", new Parameter("LandArtID", 3), new Parameter("aBezeichnung", "Drittland"));
			ZephirDBComboBox cob = new ZephirDBComboBox { Nulldatensatzzulassen = false, Sorted = true, Query = "SELECT LandArtID,aBezeichnung FROM landart ORDER BY LandArtID" };
			using (Form form = new Form())
			{
				form.Controls.Add(cob);
				cob.Fill();
				cob.SelectedIndex = 0;
				Assert.Equal("Drittland", cob.Text);
				Assert.Equal(3, Convert.ToInt32(cob.SelectedValue));
			}
		}

		[Fact]
		public void BarSpansTheTopAndShortcutsRunTheEnabledButtons()
		{
			using (LänderFormular form = new LänderFormular())
			{
				form.Size = new System.Drawing.Size(1000, 700);
				form.Show();
				Application.DoEvents();
				ToolStrip leiste = Feld<ToolStrip>(form, "toolStripBase");
				Control suche = Feld<Control>(form, "ucSuchPanel");
				Panel details = Feld<Panel>(form, "panelDetails");
				Assert.Equal(0, leiste.Top);
				Assert.Equal(form.ClientSize.Width, leiste.Width);
				Assert.True(suche.Top >= leiste.Bottom && details.Top >= leiste.Bottom);
				Assert.Equal(form.ClientSize.Width, details.Right);
				Assert.True(details.Left >= suche.Right && details.Width > 0);

				// no country chosen: Bearbeiten is disabled, so F2 starts no edit
				Assert.False(Feld<ToolStripItem>(form, "tsBearbeiten").Enabled);
				Taste(form, Keys.F2);
				Assert.False(form.IstImEditiermodus);

				Assert.True(Taste(form, Keys.Control | Keys.N));
				Assert.True(form.IstImEditiermodus);
				Feld<ZephirTextBox>(form, "tbLand").Text = "Schweiz";
				Feld<ZephirTextBox>(form, "tbKrzZ").Text = "CH";
				foreach (string cob in new[] { "cobArt", "cobSprache", "cobWährung", "cobBundeslandBezeichnungEinz" })
					Feld<ZephirDBComboBox>(form, cob).SelectedIndex = 0;
				Assert.True(Taste(form, Keys.Control | Keys.S));
				Assert.False(form.IstImEditiermodus);
				form.Close();
			}
			Assert.Equal("CH", db.Conn.gettext("SELECT aKrzZeichen FROM land WHERE aLandname='Schweiz'"));
		}
	}
}
