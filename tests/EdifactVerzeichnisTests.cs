using System;
using System.IO;
using System.Linq;
using System.Xml;
using DatabaseLibrary;
using EDIFACT.Tools;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;


namespace Tests
{
	/// <summary>
	/// Datei > Export > EDIFACT > Verzeichnis-Import (EDIFACT.Tools.VerzeichnisseEintragenDialog): the UN/EDIFACT
	/// directories of tests/Data/EDIFACT (code lists, segments, the ORDERS segment table) are entered into a client
	/// database of its own made from schema.sql, logged in as the test account.
	/// </summary>
	public class EdifactVerzeichnisTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_edi");
		private readonly User user;

		public EdifactVerzeichnisTests()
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

		private XmlDocument Blob(string sql, params Parameter[] parameter)
		{
			XmlDocument doc = new XmlDocument();
			using (DataReaderEx rd = db.Conn.getResultReaderEx(sql, parameter))
			{
				Assert.True(rd.Read());
				doc.LoadXml(System.Text.Encoding.UTF8.GetString((byte[])rd.GetValue(0)));
			}
			return doc;
		}

		private string Anzahl(string tabelle) => db.Conn.gettext("SELECT COUNT(*) FROM " + tabelle);

		// The dialog enters two code lists, two segments and one message of directory D96A; entered again, each
		// stays once.
		[Fact]
		public void DirectoryImportEntersCodeListsSegmentsAndMessage()
		{
			string ordner = Path.GetDirectoryName(StreamDbFixture.Quelle("tests/Data/EDIFACT/EDSD.96A"));
			using (VerzeichnisseEintragenDialog dlg = new VerzeichnisseEintragenDialog(user, ordner))
			{
				dlg.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(dlg, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Verzeichnis v = dlg.Einlesen();
				Assert.Equal(2, v.Codelisten);
				Assert.Equal(2, v.Segmente);
				Assert.Equal(1, v.Nachrichten);
				Assert.Single(dlg.Protokoll.Items);
				dlg.Einlesen();
			}
			Assert.Equal("2", Anzahl("edifactqualifier"));
			Assert.Equal("2", Anzahl("edifactsegment"));
			Assert.Equal("1", Anzahl("edifactmessage"));

			XmlDocument codes = Blob("SELECT BLOBQUALIFIER FROM edifactqualifier WHERE ACODE = @c AND AVERSION = @v", new Parameter("c", "1001"), new Parameter("v", "D96A"));
			XmlNodeList werte = codes.SelectNodes("/qualifier/values/value");
			Assert.Equal(2, werte.Count);
			Assert.Equal("221", werte[1].Attributes["id"].Value);
			Assert.Equal("Blanket order", werte[1].FirstChild.InnerText);
		}

		// A segment holds name, version, description, text and its structure: a composite with its components
		// (a coded element, one with a code list, is a qualifier) and a plain data element with its format.
		[Fact]
		public void SegmentStructureKnowsCompositesQualifiersAndFormats()
		{
			Verzeichnis v = new Verzeichnis(db.Conn);
			v.Einlesen(Path.GetDirectoryName(StreamDbFixture.Quelle("tests/Data/EDIFACT/EDSD.96A")));

			XmlDocument bgm = Blob("SELECT BLOBSEGMENT FROM edifactsegment WHERE ATAG = @t AND AVERSION = @v", new Parameter("t", "BGM"), new Parameter("v", "D96A"));
			XmlNode kopf = bgm.DocumentElement;
			Assert.Equal("BEGINNING OF MESSAGE", kopf.ChildNodes[2].InnerText);
			Assert.StartsWith("To indicate the type and function of a message and to transmit", kopf.ChildNodes[3].InnerText);
			XmlNode struktur = kopf.ChildNodes[4];
			Assert.Equal("structure", struktur.Name);
			XmlNode c002 = struktur.ChildNodes[0];
			Assert.Equal("composite", c002.Name);
			Assert.Equal("C002", c002.Attributes[0].Value);
			Assert.Equal(new[] { "C", "1" }, new[] { c002.ChildNodes[1].InnerText, c002.ChildNodes[2].InnerText });
			Assert.Equal("qualifier", c002.ChildNodes[3].Name);
			Assert.Equal("field", c002.ChildNodes[4].Name);
			XmlNode nummer = struktur.ChildNodes[1];
			Assert.Equal("1004", nummer.Attributes["id"].Value);
			Assert.Equal(new[] { "C", "1", "an", "1", "35" }, new[] { nummer.ChildNodes[1].InnerText, nummer.ChildNodes[2].InnerText,
				nummer.ChildNodes[3].InnerText, nummer.ChildNodes[4].InnerText, nummer.ChildNodes[5].InnerText });
		}

		// The segment table of a message becomes its structure: segment groups nest as the box lines of the table
		// show, and a line that closes two groups returns to the top level.
		[Fact]
		public void MessageSegmentTableNestsSegmentGroups()
		{
			new Verzeichnis(db.Conn).Einlesen(Path.GetDirectoryName(StreamDbFixture.Quelle("tests/Data/EDIFACT/EDSD.96A")));

			XmlDocument orders = Blob("SELECT BLOBMESSAGE FROM edifactmessage WHERE ATYP = @t AND AVERSION = @v", new Parameter("t", "ORDERS"), new Parameter("v", "D96A"));
			Assert.Equal("ORDERS", orders.DocumentElement.ChildNodes[0].ChildNodes[0].Value);
			Assert.Equal("D96A", orders.DocumentElement.ChildNodes[1].ChildNodes[0].Value);
			XmlNode struktur = orders.DocumentElement.ChildNodes[4];
			Assert.Equal("UNH BGM DTM SG1 SG2 UNT", string.Join(" ", Array.ConvertAll(Kinder(struktur), k => k.Attributes[0].Value)));
			XmlNode sg2 = struktur.ChildNodes[4];
			Assert.Equal("2", sg2.Attributes["number"].Value);
			Assert.Equal(new[] { "C", "99" }, new[] { sg2.ChildNodes[0].InnerText, sg2.ChildNodes[1].InnerText });
			XmlNode sg3 = sg2.ChildNodes[5];
			Assert.Equal("segmentgroup", sg3.Name);
			Assert.Equal("CTA COM", string.Join(" ", Array.ConvertAll(Kinder(sg3), k => k.Attributes[0].Value)));
		}

		private static XmlNode[] Kinder(XmlNode knoten)
		{
			System.Collections.Generic.List<XmlNode> kinder = new System.Collections.Generic.List<XmlNode>();
			foreach (XmlNode k in knoten.ChildNodes)
				if (k.Name == "segment" || k.Name == "segmentgroup")
					kinder.Add(k);
			return kinder.ToArray();
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				System.Reflection.FieldInfo f = t.GetField(Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		// Datei > Export > EDIFACT > Transaktionen, Neu, "..." of Profil-Rahmen: the frame profiles are listed (the
		// message profile not), the one chosen with OK stands in the picker and is stored with the transaction.
		[Fact]
		public void FrameProfileIsChosenInThePickerAndStoredWithTheTransaction()
		{
			int rahmen = db.Conn.InsertValues_ID("edifactprofil", new Parameter("ANAME", "Rahmen Handel"), new Parameter("ATYP", "rahmen"),
				new Parameter("BLOBPROFIL", System.Text.Encoding.UTF8.GetBytes("<rahmen><name>Rahmen Handel</name><structure><segment tag=\"UNB\">"
					+ "<composite id=\"S001\"><field id=\"0001\"><mapping>UNOC</mapping></field><field id=\"0002\"><mapping>3</mapping></field><field id=\"0080\"><mapping></mapping></field></composite>"
					+ "<composite id=\"S002\"><field id=\"0004\"><mapping></mapping></field></composite>"
					+ "<composite id=\"S003\"><field id=\"0010\"><mapping></mapping></field><field id=\"0007\"><mapping></mapping></field></composite></segment></structure></rahmen>")));
			db.Conn.InsertValues("edifactprofil", new Parameter("ANAME", "Bestellung"), new Parameter("ATYP", "ORDERS"));
			int gelistet = -1;
			// what the program's window would box as an unexpected error
			Exception fehler = null;
			System.Threading.ThreadExceptionEventHandler merken = (s, e) => fehler = fehler ?? e.Exception;
			System.Windows.Forms.Application.ThreadException += merken;
			try
			{
				using (EDIFACT.EdifactExportDialog form = new EDIFACT.EdifactExportDialog(user))
				using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
				{
					form.Show();
					Assert.True((bool)typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod("SchaltflächeDrücken", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
						.Invoke(form, new object[] { "Neu" }));
					EDIFACT.ProfilPicker picker = Feld<EDIFACT.ProfilPicker>(form, "profilPicker1");
					timer.Tick += delegate
					{
						foreach (EDIFACT.Dialoge.EdifactProfilDialog liste in System.Windows.Forms.Application.OpenForms.OfType<EDIFACT.Dialoge.EdifactProfilDialog>().ToList())
						{
							timer.Stop();
							gelistet = Feld<EDIFACT.EdifactProfilSuchPanel>(liste, "edifactProfilSuchPanel1").ActiveListView.Items.Count;
							liste.DialogResult = System.Windows.Forms.DialogResult.OK;
						}
					};
					timer.Start();
					Feld<System.Windows.Forms.Button>(picker, "buSuchen").PerformClick();
					Assert.Null(fehler);
					Assert.Equal(1, gelistet);
					Assert.Equal(rahmen.ToString(), picker.Nummer);
					Assert.Equal("Rahmen Handel", picker.ProfilName);
					Assert.True((bool)typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod("SchaltflächeDrücken", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
						.Invoke(form, new object[] { "Speichern" }));
				}
			}
			finally
			{
				System.Windows.Forms.Application.ThreadException -= merken;
			}
			Assert.Equal(rahmen.ToString(), db.Conn.gettext("SELECT PROFIL FROM edifacttransaktionen"));
		}
	}
}
