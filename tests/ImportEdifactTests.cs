using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Datei > Import (XML, ASCII) and Datei > Export > EDIFACT > Profile, on the first client
	/// as the README makes it (MenueFixture).
	/// </summary>
	public class ImportEdifactTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public ImportEdifactTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		// Datei > Import > XML > XML-Import, Internes Modul "Artikel", Artikelnummer and Bezeichnung under Varianten (where
		// the structure lists them) mapped, Speichern > Daten: each article has the number and name of its record.
		[Fact]
		public void ArticleNumberAndNameMappedUnderVariantsAreStored()
		{
			string datei = Path.Combine(Path.GetTempPath(), "artikel_" + Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(datei, "<artikelliste><artikel><nr>XI-100</nr><name>Schraube M5</name></artikel><artikel><nr>XI-200</nr><name>Mutter M5</name></artikel></artikelliste>");
			using (XMLExport.Dialoge.XMLImportDialog form = new XMLExport.Dialoge.XMLImportDialog(mandant.User))
			using (Timer timer = new Timer { Interval = 100 })
			{
				form.Show();
				WindowsControlLibrary.BaseControls.ZephirComboBox art = Feld<WindowsControlLibrary.BaseControls.ZephirComboBox>(form, "cobArt");
				art.Protected = false;
				art.SelectedIndex = art.FindStringExact("Artikel");
				TreeNode varianten = Feld<TreeView>(form, "trvModul").Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "Varianten");
				foreach (string[] z in new[] { new[] { "Artikelnummer", "nr" }, new[] { "Bezeichnung", "name" } })
					varianten.Nodes.Cast<TreeNode>().First(n => (string)n.Tag == z[0]).Nodes.Add(
						new XMLExport.Komponenten.ExportTreeNode(z[1], typeof(string), XMLExport.Komponenten.Datentypart.Extern, false) { Tag = z[1] });
				// Import > Daten: the file loaded as the dialog loads it
				XMLExport.Verarbeitung.XMLNeu dokument = new XMLExport.Verarbeitung.XMLNeu(datei);
				form.GetType().GetField("dokument", Flags).SetValue(form, dokument);
				form.ShowDocument(dokument.XmlDokument);
				// the warning before the records are made answered with OK
				timer.Tick += delegate
				{
					foreach (Form dlg in Application.OpenForms.OfType<XMLExport.Dialoge.ImportWarnungsDialog>().ToList())
						dlg.DialogResult = DialogResult.OK;
				};
				timer.Start();
				form.GetType().GetMethod("tsSaveDaten_Click", Flags).Invoke(form, new object[] { null, EventArgs.Empty });
			}
			File.Delete(datei);
			Assert.Equal("Mutter M5", mandant.User.Datenbankverbindung.gettext("SELECT aBez FROM varianten WHERE aArtikelNummer='XI-200'"));
			Assert.Equal("Schraube M5", mandant.User.Datenbankverbindung.gettext("SELECT aBez FROM varianten WHERE aArtikelNummer='XI-100'"));
		}

		// Datei > Export > EDIFACT > Profile, Neu on the client with an imported directory, which holds no service segments:
		// the Mapping Editor builds the frame from the service segments the client ships with, and the frame saved gives
		// the recipient fields of its UNB.
		[Fact]
		public void NewFrameProfileIsBuiltFromTheShippedServiceSegmentsAndStored()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			new EDIFACT.Tools.Verzeichnis(db).Einlesen(Path.GetDirectoryName(StreamDbFixture.Quelle("tests/Data/EDIFACT/EDSD.96A")));
			using (EDIFACT.Dialoge.EdifactMappingEditor editor = new EDIFACT.Dialoge.EdifactMappingEditor(mandant.User, EDIFACT.EdifactEnums.Bearbeitungstyp.rahmen))
			using (Timer timer = new Timer { Interval = 100 })
			{
				WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem rahmen = Feld<WindowsControlLibrary.SpecialControls.TreeListView.TreeListView>(editor, "tlvEdifactStruktur").Items[0];
				Assert.Equal(new[] { "S001", "S002", "S003", "S004", "0020", "S005", "0026", "0029", "0031", "0032", "0035" },
					rahmen.Items[1].Items.Cast<WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem>().Select(i => i.Text));
				timer.Tick += delegate
				{
					foreach (EDIFACT.Dialoge.SpeichernDialog dlg in Application.OpenForms.OfType<EDIFACT.Dialoge.SpeichernDialog>().ToList())
						dlg.DialogResult = DialogResult.OK;
				};
				timer.Start();
				Assert.True((bool)editor.GetType().GetMethod("ProfilSpeichern", Flags).Invoke(editor, null));
			}
			string profil = db.gettext("SELECT EDIFACTPROFILID FROM edifactprofil WHERE ATYP='rahmen'");
			Assert.Equal(new[] { "", "" }, EDIFACT.EdifactParser.GetEmpfängerIdentifikation(db, profil));
		}

		// Datei > Export > EDIFACT > Profile, Neu, Nachricht INVOIC D96A on a client with an imported directory: the message's
		// UNH, UNS and UNT are built from the service segments the client ships, as its other segments from the directory.
		[Fact]
		public void NewMessageProfileIsBuiltWithTheShippedServiceSegments()
		{
			string ordner = Path.Combine(Path.GetTempPath(), "edifact_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(ordner);
			File.Copy(StreamDbFixture.Quelle("tests/Data/EDIFACT/EDSD.96A"), Path.Combine(ordner, "EDSD.96A"));
			File.WriteAllLines(Path.Combine(ordner, "INVOIC_D.96A"), new[] { "0010   UNH Message header                            M   1",
				"0020   BGM Beginning of message                      M   1", "0030   UNS Section control                           M   1",
				"0040   UNT Message trailer                           M   1" });
			new EDIFACT.Tools.Verzeichnis(mandant.User.Datenbankverbindung).Einlesen(ordner);
			Directory.Delete(ordner, true);
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (EDIFACT.Dialoge.NachrichtenTypDialog dlg in Application.OpenForms.OfType<EDIFACT.Dialoge.NachrichtenTypDialog>().ToList())
					{
						Feld<ComboBox>(dlg, "cbNachrichtenTyp").SelectedItem = "INVOIC";
						Feld<ComboBox>(dlg, "cbNachrichtenVersion").SelectedItem = "D96A";
						dlg.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				using (EDIFACT.Dialoge.EdifactMappingEditor editor = new EDIFACT.Dialoge.EdifactMappingEditor(mandant.User, EDIFACT.EdifactEnums.Bearbeitungstyp.nachricht))
					Assert.Equal(new[] { "UNH 7", "BGM 2", "UNS 1", "UNT 2" }, Feld<WindowsControlLibrary.SpecialControls.TreeListView.TreeListView>(editor, "tlvEdifactStruktur").Items[0]
						.Items.Cast<WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem>().Select(i => i.Text + " " + i.Items.Count));
			}
		}

		// Datei > Import > ASCII, a script's Zuordnung: a mapping removed and made again for the same target field is stored
		// with the script.
		[Fact]
		public void MappingRemovedAndMadeAgainIsStored()
		{
			Benutzerimport.Base.ImportSkript skript = new Benutzerimport.Base.ImportSkript();
			skript.Importtyp = Benutzerimport.Base.ImportTyp.Orte;
			skript.Speichern();
			skript.NeueFeldzuordnung(0, "Nummer", 1, "Ortsname");
			skript.FeldZuordnungEntfernen("Ortsname");
			skript.NeueFeldzuordnung(1, "Bezeichnung", 1, "Ortsname");
			skript.FeldZuordnungSpeichern();

			Benutzerimport.Base.FeldZuordnung gelesen = new Benutzerimport.Base.ImportSkript(skript.SkriptID).Feldzuordnung.Cast<Benutzerimport.Base.FeldZuordnung>().Single();
			Assert.Equal(new object[] { "Ortsname", 1 }, new object[] { gelesen.Zielfeldnamen, gelesen.Quellfeldindex });
		}

		// A profile with one customer script over a ';'-separated ANSI file of the lines given, its columns mapped to the fields
		// named, as Datei > Import > ASCII saves it.
		private static Benutzerimport.Base.Profil KundenProfil(string name, string zeilen, params string[] ziel)
		{
			string datei = Path.Combine(Path.GetTempPath(), "kunden_" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(datei, zeilen);
			Benutzerimport.Base.ZephirSpalten.GetZephirFelderUndTypen(Benutzerimport.Base.ImportTyp.Kunden);
			System.Collections.ArrayList felder = Benutzerimport.Base.ZephirSpalten.Felder;
			Benutzerimport.Base.Profil profil = new Benutzerimport.Base.Profil();
			profil.QueryEditmode();
			profil.Name = name;
			profil.Speichern();
			profil.NeuesSkript();
			Benutzerimport.Base.ImportSkript skript = profil.AktuellesSkript;
			skript.QueryEditmode();
			skript.Importtyp = Benutzerimport.Base.ImportTyp.Kunden;
			skript.TransferdateiPfad = datei;
			skript.Dateiformat = Benutzerimport.Base.Dateityp.Textdatei;
			skript.Codierung = Benutzerimport.Base.Codierung.ANSI;
			skript.Trennzeichen = ';';
			skript.Speichern();
			for (int i = 0; i < ziel.Length; i++)
				skript.NeueFeldzuordnung(i, "Spalte " + (i + 1), felder.IndexOf(ziel[i]), ziel[i]);
			skript.FeldZuordnungSpeichern();
			return profil;
		}

		// Datei > Import > ASCII, Kunden from a file without the customer number: each row is logged as failed and rolled
		// back, the status counts it failed and not transferred, the progress window closes and the connection leaves the
		// import's transaction.
		[Fact]
		public void CustomerRowsWithoutNumberFailAndLeaveNoTransactionOpen()
		{
			Benutzerimport.Base.Profil profil = KundenProfil("Kunden ohne Nummer", "Brandt KG;Ulm;89073\nKeller GmbH;Aalen;73430\n", "Firma_1", "Ort", "PLZ");
			Benutzerimport.Importklassen.KundenImport import = new Benutzerimport.Importklassen.KundenImport(profil);
			int[] status = null;
			import.fortgeschritten += (max, erfolg, fehl, schritt, aktion) => status = new[] { erfolg, fehl };
			profil.LogEintragAnlegen();
			import.LogMeldungEintragen(import.Scanner(false));
			import.StarteImport();
			File.Delete(profil.AktuellesSkript.TransferdateiPfad);

			Assert.False(mandant.User.Datenbankverbindung.InTransaction);
			Assert.False(WindowsControlLibrary.Misc.ZephirEvents.IsCacheEventsActive);
			Assert.Empty(Application.OpenForms.OfType<WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress>());
			Assert.Equal(2, profil.AktuellerLogEintrag.LogMeldung.Count);
			Assert.Equal(new[] { 0, 2 }, status);
			Assert.Equal("0", mandant.User.Datenbankverbindung.gettext("SELECT COUNT(*) FROM kunden WHERE aFirm1 IN ('Brandt KG', 'Keller GmbH')"));
		}

		// Datei > Import > ASCII (the menu's mode), a profile chosen without choosing its script, Start, Yes: the customers are
		// made and Start ends without "Object reference not set".
		[Fact]
		public void ProfileStartedWithoutChosenScriptEndsWithoutError()
		{
			Benutzerimport.Base.Profil profil = KundenProfil("Kunden mit Nummer", "10701;Adler AG;Bonn\n10702;Berger OHG;Trier\n", "Nummer", "Firma_1", "Ort");
			using (Benutzerimport.Dialoge.Importdialog dialog = new Benutzerimport.Dialoge.Importdialog(mandant.User, WindowsControlLibrary.Interfaces.ImportModus.Benutzeranden))
			using (Timer timer = new Timer { Interval = 100 })
			{
				// the question before the import answered Yes
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.Yes;
				};
				timer.Start();
				dialog.Show();
				ListViewItem zeile = Feld<Benutzerimport.Dialoge.ImportSuchPanel>(dialog, "ucImportSuchPanel").ProfilListView.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == profil.ID);
				zeile.Focused = true;
				zeile.Selected = true;
				dialog.GetType().GetMethod("Start", Flags).Invoke(dialog, null);
			}
			File.Delete(profil.AktuellesSkript.TransferdateiPfad);
			Assert.Equal("Berger OHG", mandant.User.Datenbankverbindung.gettext("SELECT aFirm1 FROM kunden WHERE Nummer=10702"));
		}
	}
}
