using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Mehrsprachigkeit;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Datei > Administration > Sprachen: the language screen (SprachModul) opens with a tab per client language,
	/// and a text entered in a language's tab is saved and read back, on a client database of its own.
	/// </summary>
	public sealed class SprachModulFixture : IDisposable
	{
		public readonly Datenbank Db = new Datenbank("zephir_sprachmodul");
		public User User { get; private set; }
		public int Englisch;

		public SprachModulFixture()
		{
			DB_Connection c = Db.Conn;
			c.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"), new Parameter("csvDefaultCultureNames", "de-DE"));
			c.InsertValues("sprache", new Parameter("glSprachID", 2), new Parameter("aSprache", "Englisch"), new Parameter("ISO639_2B", "eng"), new Parameter("csvDefaultCultureNames", "en-GB"));
			c.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Sprachmandant"), new Parameter("SprachID", 1));
			c.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer));
			c.InsertValues("mandantensprache", new Parameter("MandantenspracheID", 1), new Parameter("SprachID", 1), new Parameter("aBezeichnung", SprachModul.standardSprache), new Parameter("aCultureName", "de-DE"), new Parameter("ISO639_2B", "ger"));
			Anmelden();
		}

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(Db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			if (User != null)
				User.Datenbankverbindung.Close();
			Db.Dispose();
		}
	}

	public class SprachModulTests : IClassFixture<SprachModulFixture>
	{
		private readonly SprachModulFixture f;

		public SprachModulTests(SprachModulFixture Fixture)
		{
			f = Fixture;
			f.Anmelden();
		}

		private static T Feld<T>(object o, string name)
		{
			Type t = o.GetType();
			FieldInfo fi = null;
			while (fi == null && t != null)
			{
				fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)fi.GetValue(o);
		}

		private static object Aufrufen(object o, string name, params object[] args)
		{
			Type t = o.GetType();
			MethodInfo m = null;
			while (m == null && t != null)
			{
				foreach (MethodInfo k in t.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (k.Name == name && k.GetParameters().Length == args.Length)
						m = k;
				t = t.BaseType;
			}
			return m.Invoke(o, args);
		}

		/// <summary>A German master text with its key; every client language gets its (empty) row as a new language does.</summary>
		private int Schlüssel(string text)
		{
			DB_Connection c = f.Db.Conn;
			int key = c.InsertValues_ID("stringkey", new Parameter("aKey", text));
			c.InsertValues("sprachstring", new Parameter("StringKeyID", key), new Parameter("MandantenspracheID", 1), new Parameter("aText", text));
			return key;
		}

		private int NeueSprache(string bezeichnung, string kultur = "en-GB")
		{
			int id = f.Db.Conn.InsertValues_ID("mandantensprache", new Parameter("SprachID", 2), new Parameter("aBezeichnung", @"{""ger"":""" + bezeichnung + @"""}"),
				new Parameter("aCultureName", kultur), new Parameter("ISO639_2B", "eng"));
			// what SpracheNeu does for a new language below its rights check: a row per master text
			Importieren.NeueSpracheErstellen(f.Db.Conn, id);
			return id;
		}

		/// <summary>Opens the screen, selects the language's tab and the key's row, enters the text and saves.</summary>
		private void TextSpeichern(int sprache, string bezeichnung, int key, string text)
		{
			using (SprachModul form = new SprachModul())
			{
				form.Show();
				TabPage tab = null;
				foreach (TabPage p in form.tcSprache.TabPages)
					if (p.Text == bezeichnung)
						tab = p;
				Assert.NotNull(tab);
				Assert.Equal(sprache, ((Sprachpanel)tab.Tag).SpracheHelper.MandSprachID);
				form.tcSprache.SelectedTab = tab;

				ZephirVirtualListView lv = (ZephirVirtualListView)form.sprachSuchPanel.ActiveListView;
				// the rows carry the StringKeyID as tag (the list itself is keyed by SprachStringID)
				int zeile = -1;
				for (int i = 0; i < lv.ItemCount; i++)
					if (key.Equals(lv.Items[i].Tag))
						zeile = i;
				Assert.True(zeile >= 0);
				lv.SelectItem(zeile, true);

				Sprachpanel panel = (Sprachpanel)tab.Tag;
				Assert.Equal(key, panel.SSH2.StringKeyID);
				Assert.Equal(Feld<object>(form, "fremdSprachPanel"), panel);
				panel.tbComment.Text = "Test";
				panel.tbNeueSprache.Text = text;
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
		}

		// Datei > Administration > Sprachen: the screen lists the client's languages as tabs; an English text
		// entered for a key is saved in sprachstring and read back.
		[Fact]
		public void TextEinerNeuenSpracheWirdGespeichert()
		{
			int key = Schlüssel("Speichern unter");
			int englisch = NeueSprache("Englisch Test");

			TextSpeichern(englisch, "Englisch Test", key, "Save as");

			Assert.Equal("Save as", f.Db.Conn.gettext("SELECT aText FROM sprachstring WHERE StringKeyID=@k AND MandantenspracheID=@m",
				new Parameter("k", key), new Parameter("m", englisch)));
			Assert.Equal("Test", f.Db.Conn.gettext("SELECT aComment FROM sprachstring WHERE StringKeyID=@k AND MandantenspracheID=@m",
				new Parameter("k", key), new Parameter("m", englisch)));
			// the German master stays as it was
			Assert.Equal("Speichern unter", f.Db.Conn.gettext("SELECT aText FROM sprachstring WHERE StringKeyID=@k AND MandantenspracheID=1",
				new Parameter("k", key)));
		}

		// Sprachen > Export, then Import: the exported file (bzip2 XML) read back by the import gives the language its
		// texts again (the import finds the language by its culture name).
		[Fact]
		public void ExportierteSpracheWirdWiederEingelesen()
		{
			DB_Connection c = f.Db.Conn;
			int key = Schlüssel("Drucken");
			int sprache = NeueSprache("Amerikanisch", "en-US");
			c.UpdateValues("sprachstring", "StringKeyID=" + key + " AND MandantenspracheID=" + sprache, new Parameter("aText", "Print"));

			string[] vorher = Directory.GetFiles(Application.StartupPath, "*.xml.bz2");
			using (SprachModul form = new SprachModul())
				Aufrufen(form, "Exportieren", new Dictionary<string, int> { { "Amerikanisch", sprache } });
			string datei = Directory.GetFiles(Application.StartupPath, "*.xml.bz2").Except(vorher).Single();
			try
			{
				c.UpdateValues("sprachstring", "MandantenspracheID=" + sprache, new Parameter("aText", ""));
				string name;
				Assert.Equal(sprache, new Importieren().Import(datei, out name));
				Assert.Equal("Amerikanisch", name);
			}
			finally
			{
				File.Delete(datei);
			}
			Assert.Equal("Print", c.gettext("SELECT aText FROM sprachstring WHERE StringKeyID=@k AND MandantenspracheID=@m",
				new Parameter("k", key), new Parameter("m", sprache)));
		}

		/// <summary>Sprachen > Export of one language: the written file (bzip2 XML).</summary>
		private string Exportiert(int sprache, string bezeichnung)
		{
			string[] vorher = Directory.GetFiles(Application.StartupPath, "*.xml.bz2");
			using (SprachModul form = new SprachModul())
				Aufrufen(form, "Exportieren", new Dictionary<string, int> { { bezeichnung, sprache } });
			return Directory.GetFiles(Application.StartupPath, "*.xml.bz2").Except(vorher).Single();
		}

		// A language file written without whitespace between its elements (a text equal to the German one is
		// exported with MaxPixel right before its Text): the import still reads the Text after MaxPixel.
		[Fact]
		public void DateiOhneLeerraumWirdMitDemTextNachMaxPixelEingelesen()
		{
			DB_Connection c = f.Db.Conn;
			int key = Schlüssel("Radio");
			int sprache = NeueSprache("Irisch", "en-IE");
			c.UpdateValues("sprachstring", "StringKeyID=" + key + " AND MandantenspracheID=" + sprache, new Parameter("aText", "Radio"));

			string bz2 = Exportiert(sprache, "Irisch");
			string datei = Path.Combine(Path.GetTempPath(), "sprache_kompakt.xml");
			try
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.Load(new MemoryStream(WindowsControlLibrary.Bzip2.BzipStream.Decompress(File.ReadAllBytes(bz2))));
				using (System.Xml.XmlWriter w = System.Xml.XmlWriter.Create(datei, new System.Xml.XmlWriterSettings { Indent = false }))
					doc.Save(w);
				Assert.Contains("</MaxPixel><Text", File.ReadAllText(datei));

				c.UpdateValues("sprachstring", "MandantenspracheID=" + sprache, new Parameter("aText", ""));
				string name;
				Assert.Equal(sprache, new Importieren().Import(datei, out name));
			}
			finally
			{
				File.Delete(bz2);
				File.Delete(datei);
			}
			Assert.Equal("Radio", c.gettext("SELECT aText FROM sprachstring WHERE StringKeyID=@k AND MandantenspracheID=@m",
				new Parameter("k", key), new Parameter("m", sprache)));
		}

		// Import of a language while a German text (marked unchanged, aTextupdate 1) has a row in another language
		// only: the imported language gets its (empty) row for that text too.
		[Fact]
		public void ImportErgänztDenTextDerNurInEinerAnderenSpracheSteht()
		{
			DB_Connection c = f.Db.Conn;
			int key = Schlüssel("Schließen");
			int sprache = NeueSprache("Australisch", "en-AU");
			c.UpdateValues("sprachstring", "StringKeyID=" + key + " AND MandantenspracheID=" + sprache, new Parameter("aText", "Close"));
			string datei = Exportiert(sprache, "Australisch");
			try
			{
				int neu = Schlüssel("Beenden");
				c.UpdateValues("sprachstring", "StringKeyID=" + neu + " AND MandantenspracheID=1", new Parameter("aTextupdate", 1));
				NeueSprache("Kanadisch", "en-CA");

				string name;
				Assert.Equal(sprache, new Importieren().Import(datei, out name));
				Assert.Equal(1L, Convert.ToInt64(c.getScalar("SELECT COUNT(*) FROM sprachstring WHERE StringKeyID=@k AND MandantenspracheID=@m",
					new Parameter("k", neu), new Parameter("m", sprache))));
			}
			finally
			{
				File.Delete(datei);
			}
		}

		// The check the save runs on every text: a format placeholder of the German text must stay in the translation.
		[Fact]
		public void FehlenderPlatzhalterWirdGemeldet()
		{
			string ohne = "File missing";
			StringErrorHelper fehler = Importieren.Plausi_Scanner_POST("Datei {0} fehlt", ref ohne);
			Assert.NotNull(fehler);
			Assert.Contains("{0}", fehler.Hinweis);

			string mit = "File {0} missing";
			Assert.Null(Importieren.Plausi_Scanner_POST("Datei {0} fehlt", ref mit));
		}
	}
}
