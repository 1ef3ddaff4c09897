using System;
using System.IO;
using System.Linq;
using DatabaseLibrary;
using EDIFACT.StreamDB;
using Xunit;


namespace Tests
{
	/// <summary>
	/// A streamdb database of its own (lib/EDIFACT/StreamDB/streamdb.sql), set as the connection the
	/// StreamDB classes share, dropped afterwards.
	/// </summary>
	public sealed class StreamDbFixture : IDisposable
	{
		public readonly string Name = "zephir_streamdb_" + Guid.NewGuid().ToString("N").Substring(0, 8);
		public readonly DB_Connection Conn;

		public StreamDbFixture()
		{
			using (DB_Connection root = new DB_Connection("", "127.0.0.1", 3306, "zephir_test", "zephir_test"))
				root.nonquery("CREATE DATABASE " + Name + " CHARACTER SET utf8mb4");
			Conn = new DB_Connection(Name, "127.0.0.1", 3306, "zephir_test", "zephir_test");
			foreach (string statement in File.ReadAllText(Quelle("lib/EDIFACT/StreamDB/streamdb.sql")).Split(';'))
				if (statement.Contains("CREATE"))
					Conn.nonquery(statement.Substring(statement.IndexOf("CREATE")));
			StreamDBStatic.StreamDbCon = Conn;
		}

		/// <summary>A file of the checkout, found from the test assembly's folder upwards.</summary>
		public static string Quelle(string pfad)
		{
			for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, pfad)))
					return Path.Combine(d.FullName, pfad);
			throw new FileNotFoundException(pfad);
		}

		public void Dispose()
		{
			StreamDBStatic.StreamDbCon = null;
			Conn.nonquery("DROP DATABASE " + Name);
			Conn.Dispose();
		}
	}

	public class StreamDbImportTests : IClassFixture<StreamDbFixture>
	{
		private readonly DB_Connection db;

		public StreamDbImportTests(StreamDbFixture fixture)
		{
			db = fixture.Conn;
		}

		private int Anzahl(string tabelle) => Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM " + tabelle));

		// Datei > Import > StreamDB (the import of TitleFormular/DistributionAlbumFormular): a distribution
		// list file is read and saved; each title and album is stored once and the titles are
		// assigned to the album of their barcode.
		[Fact]
		public void DistributionListImportStoresTitlesAlbumAndAssignments()
		{
			string datei = StreamDbFixture.Quelle("tests/Data/Import/distributionsliste.csv");
			DistributionItemList liste = DistributionListImportFormular.Einlesen(datei, db);
			DistributionListImportFormular.Importieren(liste, db);

			Assert.Equal(3, Anzahl("distributionlist"));
			Assert.Equal(2, Anzahl("titles"));
			Assert.Equal(1, Anzahl("albums"));
			Assert.Equal(5.94M, Convert.ToDecimal(db.getScalar("SELECT SUM(Subtotal) FROM distributionlist")));
			DistributionAlbum album = DistributionAlbum.Load("4012345000011");
			Assert.Equal("Nachtfahrt", album.AlbumName);
			Assert.Equal(2, album.AlbumTitel.Count);
			DistributionTitle kehre = DistributionTitle.Load("DEX120000002");
			Assert.Equal("Kehre", kehre.Title);
			Assert.Contains(album.AlbumTitel.Values, z => z.TitleID == kehre.ID);

			// Imported again: the titles and the album are found in the central lists, not stored twice.
			DistributionListImportFormular.Importieren(DistributionListImportFormular.Einlesen(datei, db), db);
			Assert.Equal(2, Anzahl("titles"));
			Assert.Equal(1, Anzahl("albums"));
			Assert.Equal(2, Anzahl("albumtitlezuordnungen"));
		}
	}
}

namespace Tests
{
	public class VdaHistorieTests : IClassFixture<MandantFixture>
	{
		private readonly MandantFixture mandant;

		public VdaHistorieTests(MandantFixture mandant)
		{
			this.mandant = mandant;
		}

		// Datei > Import > Lieferabrufe VDA4905 Historie: the rows a call-off import stores are listed
		// for the chosen import period, newest first.
		[Fact]
		public void CallOffHistoryScreenListsTheImportedRowsOfThePeriod()
		{
			mandant.Anmelden();
			DateTime heute = DateTime.Today;
			VDA.VDA4905ImportHistorie.Save(new System.Collections.Generic.List<VDA.VDA4905ImportHistorie> {
				new VDA.VDA4905ImportHistorie(7, 11, 101, "A-4711", "5500123", null, null, heute.AddDays(40), heute.AddDays(-90), heute.AddDays(-91), 17, false, "W1", "T3"),
				new VDA.VDA4905ImportHistorie(7, 11, 101, "A-4711", "5500123", null, null, heute.AddDays(14), heute.AddHours(8), heute.AddDays(-1), 18, true, "W1", "T3"),
				new VDA.VDA4905ImportHistorie(7, 12, 102, "A-4712", "5500123", null, null, heute.AddDays(21), heute.AddHours(7), heute.AddDays(-1), 18, false, "W1", "T3") });

			using (VDA.ImportHistorieFormular f = new VDA.ImportHistorieFormular())
			{
				f.Anzeigen();
				Assert.Equal(2, f.Liste.Items.Count);
				VDA.VDA4905ImportHistorie neueste = (VDA.VDA4905ImportHistorie)f.Liste.Items[0].Tag;
				Assert.Equal("A-4711", neueste.Sachnummer);
				Assert.True(neueste.Geändert);
				Assert.Equal(18, neueste.DFÜNummer);
				Assert.Equal(heute.AddDays(14), neueste.Lieferdatum);
			}
		}
	}
}

namespace Tests
{
	public class AsciiImportRegelTests : IClassFixture<MandantFixture>
	{
		private readonly MandantFixture mandant;

		public AsciiImportRegelTests(MandantFixture mandant)
		{
			this.mandant = mandant;
		}

		// Datei > Import > ASCII: a rule set (script) of an import profile is stored with its field
		// mappings and read back (a second mapping to the same target field replaces the first), and
		// Check names what a script still lacks.
		[Fact]
		public void ImportScriptKeepsItsFieldMappingsAndNamesWhatIsMissing()
		{
			mandant.Anmelden();

			Benutzerimport.Base.ImportSkript skript = new Benutzerimport.Base.ImportSkript();
			skript.Importtyp = Benutzerimport.Base.ImportTyp.Orte;
			skript.TransferdateiPfad = StreamDbFixture.Quelle("tests/Data/Import/orte.csv");
			skript.Trennzeichen = ';';
			skript.Codierung = Benutzerimport.Base.Codierung.ANSI;
			skript.Speichern();
			skript.NeueFeldzuordnung(0, "Ort", 0, "Ortsname");
			skript.NeueFeldzuordnung(1, "PLZ", 1, "Postleitzahl");
			skript.NeueFeldzuordnung(3, "PLZ neu", 1, "Postleitzahl");
			skript.FeldZuordnungSpeichern();

			Benutzerimport.Base.ImportSkript gelesen = new Benutzerimport.Base.ImportSkript(skript.SkriptID);
			Assert.Equal(Benutzerimport.Base.ImportTyp.Orte, gelesen.Importtyp);
			Assert.Equal(';', (char)gelesen.Trennzeichen);
			Assert.Equal(2, gelesen.Feldzuordnung.Count);
			Assert.Contains(gelesen.Feldzuordnung.Cast<Benutzerimport.Base.FeldZuordnung>(), f => f.Zielfeldnamen == "Postleitzahl" && f.Quellfeldindex == 3);
			gelesen.Check();
			Assert.All(gelesen.Pflichtfelder, p => Assert.Equal("OK", p));

			Benutzerimport.Base.ImportSkript leer = new Benutzerimport.Base.ImportSkript();
			leer.Check();
			Assert.Equal(new[] { "Keine Art ausgewählt.", "Keine Transferdatei ausgewählt.", "Kein Trennungszeichen ausgewählt.",
				"Keine Codierung ausgewählt.", "Keine Feldzuordnung vorhanden." }, leer.Pflichtfelder);
		}
	}
}

namespace Tests
{
	public class DatevAuslagerungTests : IClassFixture<MandantFixture>
	{
		private readonly MandantFixture mandant;

		public DatevAuslagerungTests(MandantFixture mandant)
		{
			this.mandant = mandant;
		}

		// Datei > Export > DATEV: a posting staged for the export is stored with its fields; once
		// written out it and its source posting count as exported and are not staged again.
		[Fact]
		public void StagedPostingIsStoredAndMarkedExportedWithItsPosting()
		{
			DB_Connection db = mandant.Anmelden().Datenbankverbindung;
			int buchungID = db.InsertValues_ID("buchung", new Parameter("bDatevAusgelagert", false));

			Datev.DatevBewegungsdaten bewegung = new Datev.DatevBewegungsdaten();
			bewegung.Konto = 8400;
			bewegung.Gegenkonto = 10000;
			bewegung.Umsatz = 119.00M;
			bewegung.Buchungsschlüssel = 3;
			bewegung.Belegfeld1 = "RE-1001";
			bewegung.Buchungstext = "Rechnung 1001";
			bewegung.WährungsKZUmsatz = "EUR";
			bewegung.Datum = new ZephirDate(2024, 3, 15);
			bewegung.BuchungID = buchungID;
			Assert.True(Datev.DatevBewegungsdaten.PflichtFelderPrüfen(bewegung));
			Assert.Equal("", Datev.DatevBewegungsdaten.FelderLängenPrüfen(bewegung));
			bewegung.Save();

			Datev.DatevBewegungsdaten.Save_Ausgelagert(new System.Collections.Generic.List<Datev.DatevBewegungsdaten> { bewegung });

			Datev.DatevBewegungsdaten gelesen = new Datev.DatevBewegungsdaten(bewegung.ID);
			Assert.True(gelesen.Ausgelagert);
			Assert.Equal(119.00M, gelesen.Umsatz);
			Assert.Equal(8400, gelesen.Konto);
			Assert.Equal("RE-1001", gelesen.Belegfeld1);
			Assert.Equal(new ZephirDate(2024, 3, 15), gelesen.Datum);
			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT bDatevAusgelagert FROM buchung WHERE BuchungID=@ID", new Parameter("ID", buchungID))));

			// A posting without counter account is not complete for DATEV.
			gelesen.Gegenkonto = 0;
			Assert.False(Datev.DatevBewegungsdaten.PflichtFelderPrüfen(gelesen));
		}
	}
}

namespace Tests
{
	public class XmlImportModulTests : IClassFixture<MandantFixture>
	{
		private readonly MandantFixture mandant;

		public XmlImportModulTests(MandantFixture mandant)
		{
			this.mandant = mandant;
		}

		// Datei > Import > XML > XML-Import, a structure, "Internes Modul" > "Artikel": the article's members are listed
		// within seconds; the walk over their types reached the MySqlConnector connection behind the database connection
		// (DB_Connection.RealConnection) and through its callbacks' reflection types never ended.
		[Fact]
		public void InternalArticleModuleIsListedWithinSeconds()
		{
			WindowsControlLibrary.Benutzerverwaltung.User user = mandant.Anmelden();
			using (XMLExport.Dialoge.XMLImportDialog form = new XMLExport.Dialoge.XMLImportDialog(user))
			{
				WindowsControlLibrary.BaseControls.ZephirComboBox art = (WindowsControlLibrary.BaseControls.ZephirComboBox)typeof(XMLExport.Dialoge.XMLImportDialog)
					.GetField("cobArt", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
				System.Windows.Forms.TreeView modul = (System.Windows.Forms.TreeView)typeof(XMLExport.Dialoge.XMLImportDialog)
					.GetField("trvModul", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
				art.Protected = false;
				System.Threading.Thread wahl = new System.Threading.Thread(() => art.SelectedIndex = art.FindStringExact("Artikel"));
				wahl.Start();
				bool fertig = wahl.Join(TimeSpan.FromSeconds(30));
				if (!fertig)
					wahl.Abort();
				Assert.True(fertig);
				Assert.Contains(modul.Nodes.Cast<System.Windows.Forms.TreeNode>(), n => (string)n.Tag == "Hersteller");
			}
		}

		// Datei > Import > XML > XML-Import: a data file whose root element has no children is shown as that root
		// alone (no entry that the import would take for a record), and a structure whose sequence holds a choice
		// lists its elements.
		[Fact]
		public void EmptyDataFileAndStructureWithAChoiceAreShown()
		{
			WindowsControlLibrary.Benutzerverwaltung.User user = mandant.Anmelden();
			using (XMLExport.Dialoge.XMLImportDialog form = new XMLExport.Dialoge.XMLImportDialog(user))
			{
				System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
				doc.LoadXml("<Artikelexport/>");
				form.ShowDocument(doc);
				System.Windows.Forms.TreeView daten = (System.Windows.Forms.TreeView)typeof(XMLExport.Dialoge.XMLImportDialog)
					.GetField("trvImportDaten", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
				System.Windows.Forms.TreeNode wurzel = Assert.Single(daten.Nodes.Cast<System.Windows.Forms.TreeNode>());
				Assert.Equal("Artikelexport", wurzel.Text);
				Assert.Empty(wurzel.Nodes);

				System.Xml.Schema.XmlSchemaSequence folge = new System.Xml.Schema.XmlSchemaSequence();
				folge.Items.Add(new System.Xml.Schema.XmlSchemaElement { Name = "Nummer", SchemaTypeName = new System.Xml.XmlQualifiedName("string", "http://www.w3.org/2001/XMLSchema") });
				System.Xml.Schema.XmlSchemaChoice wahl = new System.Xml.Schema.XmlSchemaChoice();
				wahl.Items.Add(new System.Xml.Schema.XmlSchemaElement { Name = "EAN", SchemaTypeName = new System.Xml.XmlQualifiedName("string", "http://www.w3.org/2001/XMLSchema") });
				folge.Items.Add(wahl);
				folge.Items.Add(new System.Xml.Schema.XmlSchemaElement { Name = "Preis", SchemaTypeName = new System.Xml.XmlQualifiedName("decimal", "http://www.w3.org/2001/XMLSchema") });
				XMLExport.Komponenten.ExportTreeNode artikel = new XMLExport.Komponenten.ExportTreeNode();
				form.BuildXmlSchemaElements(new System.Xml.Schema.XmlSchemaComplexType { Particle = folge }, artikel, null, false);
				Assert.Equal(new[] { "Nummer", "Preis" }, artikel.Nodes.Cast<System.Windows.Forms.TreeNode>().Select(n => (string)n.Tag));
			}
		}
	}
}
