using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using XMLExport.Dialoge;
using XMLExport.Komponenten;
using XMLExport.Verarbeitung;
using Xunit;


namespace Tests
{
	/// <summary>A record the XML export reads through its members (the export takes any class).</summary>
	public class ExportArtikel
	{
		public string Nummer { get; set; }
		public decimal Preis { get; set; }
		public ZephirDate Angelegt { get; set; }
		public ExportStaffel[] Staffel { get; set; }
	}

	public class ExportStaffel
	{
		public int Ab { get; set; }
		public decimal Betrag { get; set; }
	}

	/// <summary>A record with an array of a class and, after it, a single member of that class.</summary>
	public class ExportAuftrag
	{
		public ExportStaffel[] Staffeln { get; set; }
		public ExportStaffel Grundstaffel { get; set; }
	}

	/// <summary>
	/// Datei > Export > XML (XmlExportdialog of 022 with the XMLExport library): the export structure is built
	/// from a class, saved in xmlschema and read back; the data file it writes fits its schema. A client database
	/// of its own, logged in as the test account.
	/// </summary>
	public class XmlExportTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_xml");
		private readonly User user;

		public XmlExportTests()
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

		private static object Aufruf(object o, string methode, params object[] args)
		{
			return o.GetType().GetMethod(methode, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
		}

		private static T Feld<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
		}

		private static string[] Texte(TreeNodeCollection knoten)
		{
			string[] texte = new string[knoten.Count];
			for (int i = 0; i < knoten.Count; i++)
				texte[i] = knoten[i].Text;
			return texte;
		}

		private static void AllesAnkreuzen(TreeNodeCollection knoten)
		{
			foreach (TreeNode k in knoten)
			{
				k.Checked = true;
				AllesAnkreuzen(k.Nodes);
			}
		}

		/// <summary>
		/// The dialog as Neu() leaves it, with the structure of ExportArtikel chosen for the Art "Artikel"
		/// (FindClassStructure with the test class in place of the WaWi class) and carried over (ShiftRight).
		/// </summary>
		private XmlExportdialog DialogMitStruktur(string name)
		{
			XmlExportdialog f = new XmlExportdialog(user);
			typeof(XmlExportdialog).GetField("schema", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, new XSDNeu(user, true));
			Feld<TextBox>(f, "tbName").Text = name;
			Feld<TextBox>(f, "tbDatum").Text = DateTime.Today.ToShortDateString();
			Feld<RichTextBox>(f, "riBeschreibung").Text = "Artikel mit Staffelpreisen";
			Aufruf(f, "ReadFieldInfos", new Metadaten(typeof(ExportArtikel), null), null, 'A');
			Aufruf(f, "InsertRootTreeNode", "Artikel", "Artikel/Artikel");
			AllesAnkreuzen(Feld<TreeView>(f, "trvAuswahl").Nodes);
			Aufruf(f, "ShiftRight", "Artikel");
			return f;
		}

		// Datei > Export > XML: the chosen structure is saved as an export structure, listed by the search
		// panel and comes back into the chosen tree with the same nodes and tags.
		[Fact]
		public void ExportStructureIsSavedListedAndReadBack()
		{
			using (XmlExportdialog f = DialogMitStruktur("Artikelexport"))
			{
				TreeView gewählt = Feld<TreeView>(f, "trvGewählt");
				Assert.Equal(4, gewählt.Nodes[0].Nodes.Count);
				Assert.True((bool)Aufruf(f, "Speichern"));

				XMLSchemaSuchPanel panel = Feld<XMLSchemaSuchPanel>(f, "ucSuchPanel");
				Assert.Single(panel.MusterListView.Items);
				ListViewItem eintrag = panel.MusterListView.Items[0];
				Assert.Equal("Artikelexport", eintrag.Text);

				XSDNeu gelesen = new XSDNeu(user, (int)eintrag.Tag, true);
				Assert.Equal("Artikelexport", gelesen.Name);
				Assert.Equal("Artikel mit Staffelpreisen", gelesen.Beschreibung);
				Assert.Equal(Datenbank.Benutzer, gelesen.Ersteller);
				Assert.Equal(DateTime.Today, gelesen.Datum.Date);

				gewählt.Nodes.Clear();
				Aufruf(f, "FillTrvgewählt", gelesen.exportschema);
				ExportTreeNode artikel = (ExportTreeNode)gewählt.Nodes[0];
				Assert.Equal("Artikel", artikel.Text);
				Assert.Equal("Artikel/Artikel", artikel.Tag);
				string[] texte = Texte(artikel.Nodes);
				Assert.Equal(new[] { "Angelegt", "Nummer", "Preis", "Staffel" }, texte.OrderBy(t => t));
				ExportTreeNode preis = (ExportTreeNode)artikel.Nodes[Array.IndexOf(texte, "Preis")];
				Assert.Equal(typeof(ExportArtikel).FullName + ".PreisA", preis.Tag);
				Assert.Equal(typeof(decimal), preis.dataType);
				Assert.Equal(typeof(DateTime), ((ExportTreeNode)artikel.Nodes[Array.IndexOf(texte, "Angelegt")]).dataType);
				ExportTreeNode staffel = (ExportTreeNode)artikel.Nodes[Array.IndexOf(texte, "Staffel")];
				Assert.Equal(Datentypart.Complex, staffel.type);
				Assert.Equal(new[] { "Ab", "Betrag" }, Texte(staffel.Nodes[0].Nodes).OrderBy(t => t));
			}
		}

		// The export's data file: each record is one element of its Art with the chosen members in the order
		// of the structure, an array as its repeated element; the file is valid against the XSD the dialog
		// writes for the same structure.
		[Fact]
		public void ExportedDataFileIsValidAgainstItsSchema()
		{
			string xsd = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xsd");
			string xml = Path.ChangeExtension(xsd, ".xml");
			try
			{
				using (XmlExportdialog f = DialogMitStruktur("Artikelexport"))
				{
					Aufruf(f, "SetSchema", false);
					Feld<XSDNeu>(f, "schema").SaveSchemaExt(xsd);

					TreeNode wurzel = Feld<TreeView>(f, "trvGewählt").Nodes[0];
					ExportTreeNode[] knoten = new ExportTreeNode[wurzel.Nodes.Count];
					wurzel.Nodes.CopyTo(knoten, 0);
					XMLNeu datei = new XMLNeu("Test", "Artikelexport", xml, xsd);
					datei.BuildXMLElement(new ExportArtikel { Nummer = "A-1", Preis = 12.5M, Angelegt = new ZephirDate(2026, 3, 1),
						Staffel = new[] { new ExportStaffel { Ab = 10, Betrag = 11.9M }, new ExportStaffel { Ab = 50, Betrag = 10.75M } } },
						typeof(ExportArtikel), knoten, "Artikel");
					datei.BuildXMLElement(new ExportArtikel { Nummer = "B-2", Preis = 3M }, typeof(ExportArtikel), knoten, "Artikel");
					datei.BeendeDokument();
				}

				XmlReaderSettings settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
				settings.Schemas.Add(null, xsd);
				int fehler = 0;
				settings.ValidationEventHandler += (s, e) => fehler++;
				XmlDocument doc = new XmlDocument();
				using (XmlReader r = XmlReader.Create(xml, settings))
					doc.Load(r);
				Assert.Equal(0, fehler);

				XmlNodeList artikel = doc.SelectNodes("/Artikelexport/Artikel");
				Assert.Equal(2, artikel.Count);
				Assert.Equal("12.5", artikel[0].SelectSingleNode("Preis").InnerText);
				Assert.Equal("2026-03-01T00:00:00", artikel[0].SelectSingleNode("Angelegt").InnerText);
				Assert.Equal("10.75", artikel[0].SelectNodes("Staffel/StaffelElement")[1].SelectSingleNode("Betrag").InnerText);
				Assert.Null(artikel[1].SelectSingleNode("Staffel"));
			}
			finally
			{
				File.Delete(xsd);
				File.Delete(xml);
			}
		}

		// Discarding edits of a structure right after saving it (saving refills the list, so nothing is selected)
		// brings back the saved name and chosen tree; the structure shown can then be exported but not saved.
		[Fact]
		public void DiscardingEditsAfterSavingReloadsTheSavedStructure()
		{
			using (XmlExportdialog f = DialogMitStruktur("Artikelexport"))
			{
				Assert.True((bool)Aufruf(f, "Speichern"));
				Assert.Empty(Feld<XMLSchemaSuchPanel>(f, "ucSuchPanel").MusterListView.SelectedItems);
				TreeView gewählt = Feld<TreeView>(f, "trvGewählt");
				gewählt.Nodes[0].Nodes[0].Remove();
				Feld<TextBox>(f, "tbName").Text = "Geändert";

				Aufruf(f, "Verwerfen");

				Assert.Equal("Artikelexport", Feld<TextBox>(f, "tbName").Text);
				Assert.Equal(4, gewählt.Nodes[0].Nodes.Count);
				Assert.True(Feld<ToolStripSplitButton>(f, "tsExport").Enabled);
				Assert.False(typeof(WindowsControlLibrary.Base.ZephirBaseForm2).GetField("tsSpeichern", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f) is ToolStripButton speichern && speichern.Enabled);
			}
		}

		// A second Art with the same class structure gets its own full branch below its own root; the first
		// Art's branch stays as it was.
		[Fact]
		public void SecondArtWithTheSameStructureGetsItsOwnBranch()
		{
			using (XmlExportdialog f = DialogMitStruktur("Artikelexport"))
			{
				TreeView auswahl = Feld<TreeView>(f, "trvAuswahl");
				auswahl.Nodes.Clear();
				Aufruf(f, "ReadFieldInfos", new Metadaten(typeof(ExportArtikel), null), null, 'A');
				Aufruf(f, "InsertRootTreeNode", "Lagerartikel", "Lager/Lagerartikel");
				AllesAnkreuzen(auswahl.Nodes);
				Aufruf(f, "ShiftRight", "Lagerartikel");

				TreeView gewählt = Feld<TreeView>(f, "trvGewählt");
				foreach (TreeNode wurzel in gewählt.Nodes)
				{
					string[] texte = Texte(wurzel.Nodes);
					Assert.Equal(new[] { "Angelegt", "Nummer", "Preis", "Staffel" }, texte.OrderBy(t => t));
					TreeNode staffel = wurzel.Nodes[Array.IndexOf(texte, "Staffel")];
					Assert.Single(staffel.Nodes);
					Assert.Equal(new[] { "Ab", "Betrag" }, Texte(staffel.Nodes[0].Nodes).OrderBy(t => t));
				}
				Assert.Equal(new[] { "Artikel", "Lagerartikel" }, Texte(gewählt.Nodes));
			}
		}

		// A member of an array's element type that follows the array is offered too: reading the array's
		// elements does not leave their type marked as a recursion.
		[Fact]
		public void MemberOfTheArraysElementTypeAfterTheArrayIsOffered()
		{
			using (XmlExportdialog f = new XmlExportdialog(user))
			{
				Aufruf(f, "ReadFieldInfos", new Metadaten(typeof(ExportAuftrag), null), null, 'A');
				TreeNodeCollection knoten = Feld<TreeView>(f, "trvAuswahl").Nodes;
				Assert.Equal(new[] { "Grundstaffel", "Staffeln" }, Texte(knoten).OrderBy(t => t));
				foreach (TreeNode k in knoten)
					Assert.Equal(new[] { "Ab", "Betrag" }, Texte(k.Text == "Staffeln" ? k.Nodes[0].Nodes : k.Nodes).OrderBy(t => t));
			}
		}

		// A structure without a name is refused and not stored; deleting a saved one removes its row.
		[Fact]
		public void StructureWithoutNameIsNotStoredAndDeleteRemovesIt()
		{
			XSDNeu ohneName = new XSDNeu(user, true) { Name = " " };
			Assert.Throws<ArgumentException>(() => ohneName.Save());
			Assert.Equal("0", db.Conn.gettext("SELECT COUNT(*) FROM xmlschema"));

			XSDNeu schema = new XSDNeu(user, false) { Name = "Import Artikel" };
			schema.Save();
			using (XMLSchemaSuchPanel panel = new XMLSchemaSuchPanel { User = user, IsExport = true })
			{
				panel.SucheBeginnen();
				Assert.Empty(panel.MusterListView.Items);
				panel.IsExport = false;
				panel.SucheBeginnen();
				Assert.Single(panel.MusterListView.Items);
			}
			schema.Delete();
			Assert.Equal("0", db.Conn.gettext("SELECT COUNT(*) FROM xmlschema"));
		}
	}
}
