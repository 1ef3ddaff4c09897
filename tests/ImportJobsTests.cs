using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database with the test account and one client row, for the import and export screens of the Datei menu.
	/// </summary>
	public sealed class ImportJobsFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_importjobs");

		public ImportJobsFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			datenbank.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", new DateTime(2026, 1, 1)));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Import-Test"), new Parameter("SprachID", 1),
				new Parameter("WaehrungID", 1));
			// the FiBu set-up the DATEV screen loads: fiscal year, parameters (SKR 03) and the null tax key (ID 0)
			int jahrID = datenbank.Conn.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			datenbank.Conn.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2));
			datenbank.Conn.InsertValues("steuerschluessel", new Parameter("Nummer", 0), new Parameter("aBezeichnung", "Nullschlüssel"),
				new Parameter("eSchluesselart", WindowsControlLibrary.Belege.SchlüsselArt.NullSchlüssel.ID), new Parameter("SKRNummer", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID));
			datenbank.Conn.nonquery("UPDATE steuerschluessel SET SteuerschluesselID=0 WHERE Nummer=0");
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			Zurücksetzen();
		}

		/// <summary>
		/// The FiBu parameters, periods, tax keys, the DATEV set-up and the purchase factors are cached statically with the
		/// connection of the test class that loaded them first: they are read anew from the client logged in.
		/// </summary>
		private static void Zurücksetzen()
		{
			foreach (Type t in new[] { typeof(FiBuModul.FiBuEinrichtung.FiBuParameter), typeof(FiBuModul.Buchungsperiode.BuchungPeriode),
				typeof(FiBuModul.Steuerschlüssel.Steuerschlüssel), typeof(Datev.DatevEinrichtung) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			WaWi.Artikel.Artikelstamm.EinkaufsFaktor.Reset();
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			// later classes read them from their own client
			Zurücksetzen();
		}
	}

	/// <summary>
	/// Datei > Import (ASCII, XML, ZEPHIR project, technology) and Datei > Export (DATEV, EDIFACT transactions), each screen
	/// created as its menu handler creates it and its import or export run.
	/// </summary>
	public class ImportJobsTests : IClassFixture<ImportJobsFixture>
	{
		private readonly ImportJobsFixture mandant;

		public ImportJobsTests(ImportJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static FieldInfo FeldInfo(Type t, string name)
		{
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return f;
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)FeldInfo(form.GetType(), name).GetValue(form);
		}

		private static object Aufruf(object form, string name, params object[] args)
		{
			Type t = form.GetType();
			MethodInfo m = null;
			while (m == null && t != null)
			{
				m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return m.Invoke(form, args);
		}

		private static string Datei(string name)
		{
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
		}

		#region EDIFACT

		private static string Feldx(string id, string wert)
		{
			return "<field id=\"" + id + "\"><description/><condition>M</condition><repeatition>1</repeatition><type>an</type><minlength>0</minlength><maxlength>35</maxlength><mapping>" +
				System.Security.SecurityElement.Escape(wert) + "</mapping><occurrence/></field>";
		}

		private static string Gruppe(string id, string felder)
		{
			return "<composite id=\"" + id + "\"><description/><condition>M</condition><repeatition>1</repeatition><occurrence/>" + felder + "</composite>";
		}

		private static string Segment(string tag, string inhalt, string zuordnung = "")
		{
			return "<segment tag=\"" + tag + "\"><description/><condition>M</condition><repeatition>1</repeatition><mapping>" + zuordnung + "</mapping><occurrence/>" + inhalt + "</segment>";
		}

		private static string Profil(string wurzel, string name, string version, string struktur)
		{
			return "<" + wurzel + "><name>" + name + "</name><version>" + version + "</version><description/><text/><structure>" + struktur + "</structure></" + wurzel + ">";
		}

		private int ProfilAnlegen(string name, string typ, string xml)
		{
			return mandant.Db.InsertValues_ID("edifactprofil", new Parameter("ANAME", name), new Parameter("ATYP", typ),
				new Parameter("BLOBPROFIL", System.Text.Encoding.UTF8.GetBytes(xml)));
		}

		// Datei > Export > EDIFACT > Transaktionen: the dialog lists the transaction, loads it with its stored interchange,
		// shows the message and exports it to the transaction's file; the transaction is then marked exported.
		[Fact]
		public void EdifactTransactionExported()
		{
			int nachricht = ProfilAnlegen("Bestellantwort", "message", Profil("message", "ORDRSP", "D96A",
				Segment("UNH", Feldx("0062", "1") + Gruppe("S009", Feldx("0065", "ORDRSP") + Feldx("0052", "D") + Feldx("0054", "96A") + Feldx("0051", "UN"))) +
				Segment("BGM", Gruppe("C002", Feldx("1001", "231")) + Feldx("1004", "AB-5")) +
				Segment("UNT", Feldx("0074", "3") + Feldx("0062", "1"))));
			int rahmen = ProfilAnlegen("Rahmen Bestellantwort", "rahmen", Profil("rahmen", "", "",
				Segment("UNB", Gruppe("S001", Feldx("0001", "UNOC") + Feldx("0002", "3")) + Gruppe("S002", Feldx("0004", "ICH")) +
					Gruppe("S003", Feldx("0010", "4000000000001") + Feldx("0007", "14"))) +
				Segment("Nachricht", "", nachricht.ToString()) +
				Segment("UNZ", Feldx("0036", "1") + Feldx("0020", "9"))));
			int kunde = mandant.Db.InsertValues_ID("kunden", new Parameter("Nummer", 10099), new Parameter("aFirm1", "Empfänger AG"));
			int ta = mandant.Db.InsertValues_ID("edifacttransaktionen", new Parameter("ANUMMER", "9"), new Parameter("ABEZEICHNUNG", "Transaktion9"),
				new Parameter("DATEERSTELLDATUM", DateTime.Today), new Parameter("PROFIL", rahmen.ToString()), new Parameter("KUNDE", kunde.ToString()),
				new Parameter("ASTATUS", "D"));
			mandant.Db.InsertValues("edifactnachrichten", new Parameter("PROFIL", nachricht.ToString()), new Parameter("TRANSAKTION", ta.ToString()),
				new Parameter("AOBJEKT", ""), new Parameter("NUMMER", 1));
			string datei = Path.Combine(Path.GetTempPath(), "edifact_export_" + ta + ".edi");

			using (EDIFACT.EdifactExportDialog form = new EDIFACT.EdifactExportDialog(mandant.User))
			{
				form.Show();
				EDIFACT.TreeListViewColumnIndex spalten = Feld<EDIFACT.TreeListViewColumnIndex>(form, "tlvColInd");
				System.Xml.XmlDocument doc = EDIFACT.EdifactParser.InsertNachrichtenInProfil(EDIFACT.EdifactParser.ProfilLaden(mandant.Db, rahmen.ToString()), nachricht.ToString(), 0, spalten);
				WindowsControlLibrary.SpecialControls.TreeListView.TreeListViewItem baum = EDIFACT.EdifactParser.EdifactStrukturAusProfil(mandant.Db, doc, spalten, true, "0");
				mandant.Db.UpdateValues("edifacttransaktionen", "EDIFACTTRANSAKTIONENID=" + ta,
					new Parameter("BLOBINTERCHANGE", EDIFACT.EdifactParser.XMLProfilErzeugen(mandant.Db, "transaktion", baum, spalten)));

				EDIFACT.Controls.TransaktionenSuchPanel panel = Feld<EDIFACT.Controls.TransaktionenSuchPanel>(form, "transaktionenSuchPanel1");
				panel.SucheBeginnen();
				foreach (ListViewItem lvi in panel.LvTransaktion.Items)
					if (ta.Equals(lvi.Tag))
						lvi.Selected = true;
				Assert.Equal("Transaktion9", Feld<TextBox>(form, "tbTaBezeichnung").Text);
				Assert.Equal("Entwurf", Feld<TextBox>(form, "tbTaStatus").Text);

				Aufruf(form, "TabEdifactLaden");
				Assert.Equal("UNB+UNOC:3+ICH+4000000000001:14'\nUNH+1+ORDRSP:D:96A:UN'\nBGM+231+AB-5'\nUNT+3+1'\nUNZ+1+9'\n",
					Feld<TextBoxBase>(form, "tbEdifactNachricht").Text.Replace("\r\n", "\n"));

				// the export is offered in edit mode (it saves the transaction's new status)
				Aufruf(form, "Bearbeiten");
				Feld<TextBox>(form, "tbTaDateiname").Text = datei;
				Aufruf(form, "Exportieren");
			}
			Assert.Equal("UNB+UNOC:3+ICH+4000000000001:14'UNH+1+ORDRSP:D:96A:UN'BGM+231+AB-5'UNT+3+1'UNZ+1+9'", File.ReadAllText(datei));
			File.Delete(datei);
			Assert.Equal("E", mandant.Db.getScalar("SELECT ASTATUS FROM edifacttransaktionen WHERE EDIFACTTRANSAKTIONENID=@I", new Parameter("I", ta)).ToString());
		}

		#endregion

		#region XML

		private static string Quelle(string pfad)
		{
			for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, pfad)))
					return Path.Combine(d.FullName, pfad);
			throw new FileNotFoundException(pfad);
		}

		/// <summary>A member node of the mapping tree with the external element dropped on it (as the dialog's drag and drop leaves it).</summary>
		/// <summary>The supplier the catalogue files name (ID 9001).</summary>
		private void Lieferant()
		{
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM kunden WHERE KundenID=9001")) == 0)
				mandant.Db.InsertValues("kunden", new Parameter("KundenID", 9001), new Parameter("Nummer", 70009), new Parameter("eTyp", 2), new Parameter("aFirm1", "Schraubenhandel"), new Parameter("DatevNr", 0));
		}

		private static XMLExport.Komponenten.ExportTreeNode Zuordnung(string member, Type typ, string element)
		{
			XMLExport.Komponenten.ExportTreeNode knoten = new XMLExport.Komponenten.ExportTreeNode(member, typ, XMLExport.Komponenten.Datentypart.Simple, false) { Tag = member };
			knoten.Nodes.Add(new XMLExport.Komponenten.ExportTreeNode(element, typ, XMLExport.Komponenten.Datentypart.Extern, false) { Tag = element });
			return knoten;
		}

		// Datei > Import > XML > XML-Import: the XML file is loaded into the dialog's data tree, and each of its records
		// becomes a supplier catalogue article through the mapping of its elements onto the article's members (what the
		// dialog's "Speichern > Daten" does after its warning).
		[Fact]
		public void XmlCatalogueImported()
		{
			Lieferant();
			System.Collections.Generic.List<object> angelegt = new System.Collections.Generic.List<object>();
			using (XMLExport.Dialoge.XMLImportDialog form = new XMLExport.Dialoge.XMLImportDialog(mandant.User))
			{
				form.Show();
				TreeView modul = Feld<TreeView>(form, "trvModul");
				modul.Nodes.Clear();
				modul.Nodes.Add(Zuordnung("Bestellnummer", typeof(string), "bestellnummer"));
				modul.Nodes.Add(Zuordnung("Bezeichnung1", typeof(string), "text"));
				modul.Nodes.Add(Zuordnung("Einkaufspreis", typeof(decimal), "preis"));
				modul.Nodes.Add(Zuordnung("LieferantenID", typeof(int), "lieferant"));

				form.ShowDocument(new XMLExport.Verarbeitung.XMLNeu(Quelle("tests/Data/Import/lieferantenkatalog.xml")).XmlDokument);
				TreeView daten = Feld<TreeView>(form, "trvImportDaten");
				Assert.Equal(2, daten.Nodes[0].Nodes.Count);
				foreach (XMLExport.Komponenten.ExportTreeNode satz in daten.Nodes[0].Nodes)
					angelegt.Add(new XMLExport.Verarbeitung.ObjektErsteller("Lieferantenkatalog", modul.Nodes, satz, mandant.User).Objekt);
			}
			WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog zweiter = new WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog(((DatabaseLibrary.Base.IDatensatz)angelegt[1]).ID);
			Assert.Equal("XB-101", zweiter.Bestellnummer);
			Assert.Equal("Mutter M6", zweiter.Bezeichnung1);
			Assert.Equal(0.12m, zweiter.Einkaufspreis);
			Assert.Equal(9001, zweiter.LieferantenID);
		}

		// A record without the mapped element leaves the member as it is; an art the dialog does not offer is refused.
		[Fact]
		public void XmlImportSkipsMissingElementsAndRefusesUnknownArt()
		{
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
			doc.LoadXml("<katalog><artikel><bestellnummer>XB-200</bestellnummer><lieferant>9001</lieferant></artikel></katalog>");
			Lieferant();
			using (XMLExport.Dialoge.XMLImportDialog form = new XMLExport.Dialoge.XMLImportDialog(mandant.User))
			{
				form.Show();
				form.ShowDocument(doc);
				TreeNode satz = Feld<TreeView>(form, "trvImportDaten").Nodes[0].Nodes[0];
				TreeView modul = new TreeView();
				modul.Nodes.Add(Zuordnung("Bestellnummer", typeof(string), "bestellnummer"));
				modul.Nodes.Add(Zuordnung("Bezeichnung1", typeof(string), "text"));
				modul.Nodes.Add(Zuordnung("LieferantenID", typeof(int), "lieferant"));
				WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog lk = (WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog)
					new XMLExport.Verarbeitung.ObjektErsteller("Lieferantenkatalog", modul.Nodes, (XMLExport.Komponenten.ExportTreeNode)satz, mandant.User).Objekt;
				Assert.Equal("XB-200", new WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog(lk.ID).Bestellnummer);
				Assert.Equal(new WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog().Bezeichnung1, lk.Bezeichnung1);
				Assert.Throws<ArgumentException>(() => new XMLExport.Verarbeitung.ObjektErsteller("Rechnung", modul.Nodes, (XMLExport.Komponenten.ExportTreeNode)satz, mandant.User));
			}
		}

		#endregion

		#region ZEPHIR project

		// Datei > Import > ZEPHIR Projekt: the set-up file (Stammdaten\ConfigFile.iza beside the program) ends at its first
		// empty line, as the rows were counted; a row after it no longer overruns the table and the screen opens.
		[Fact]
		public void ProjectImportSetupEndsAtItsFirstEmptyLine()
		{
			string config = Path.Combine(Application.StartupPath, "Stammdaten", "ConfigFile.iza");
			System.Text.Encoding ansi = System.Text.Encoding.GetEncoding(1252);
			string vorher = File.Exists(config) ? File.ReadAllText(config, ansi) : null;
			Directory.CreateDirectory(Path.GetDirectoryName(config));
			File.WriteAllText(config, "art.txt=Artikel=art.str=Benötigt Keine\r\n\r\nsak.txt=Sachkonten=sak.str=Benötigt Keine\r\n", ansi);
			try
			{
				using (Import.ImportFromular form = new Import.ImportFromular(mandant.User))
				{
					string[,] zeilen = Feld<string[,]>(form, "configfile");
					Assert.Equal(1, zeilen.GetLength(0));
					Assert.Equal("art.txt", zeilen[0, 0]);
				}
			}
			finally
			{
				if (vorher == null)
					File.Delete(config);
				else
					File.WriteAllText(config, vorher, ansi);
			}
		}

		#endregion

		#region DATEV

		/// <summary>A booking of the client from Soll to Haben with its period and session (as Standardbuchung loads it).</summary>
		private int Buchung(DateTime datum, string belegNr, string text, int soll, int haben, decimal betrag)
		{
			int periode = mandant.Db.InsertValues_ID("buchungsperiode", new Parameter("Monat", datum.Month), new Parameter("Jahr", datum.Year), new Parameter("Nummer", datum.Month),
				new Parameter("aBezeichnung", datum.ToString("MM/yyyy")));
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM sitzung WHERE SitzungID=7")) == 0)
				mandant.Db.InsertValues("sitzung", new Parameter("SitzungID", 7), new Parameter("aBezeichnung", "DATEV"), new Parameter("dateAnfang", datum));
			return mandant.Db.InsertValues_ID("buchung", new Parameter("PeriodeID", periode), new Parameter("SitzungID", 7), new Parameter("dateBelegDatum", datum),
				new Parameter("aBelegNr1", belegNr), new Parameter("aBuchungText", text), new Parameter("bDatevAktiv", 1),
				new Parameter("KontoSoll", soll), new Parameter("KontoHaben", haben), new Parameter("fpBetrag", betrag));
		}

		private static Datev.Datev Auslagerung()
		{
			return new Datev.Datev(Datev.DatevSchema.Bewegungsdaten, FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter());
		}

		// Datei > Export > DATEV: a booking of the period becomes a staging record (the form's DATEV export), the form's
		// export worker writes the booking batch (header with adviser and client, column titles, one line a record),
		// which is saved as the form saves it, and the record and the booking are then marked exported.
		[Fact]
		public void DatevBookingBatchWritten()
		{
			mandant.Db.nonquery("DELETE FROM dateveinrichtung");
			mandant.Db.InsertValues("dateveinrichtung", new Parameter("DatevEinrichtungID", 1), new Parameter("BeraterNr", 1001), new Parameter("MandantenNr", 42),
				new Parameter("eKontonummern", 4), new Parameter("dateDatumVon", 20260101), new Parameter("dateDatumBis", 20261231),
				new Parameter("Jahr", 20260101), new Parameter("aDokumentenPfad", Path.GetTempPath()), new Parameter("DatevFormatKz", "EXTF"), new Parameter("VersionsNummer", 700));
			int buchung = Buchung(new DateTime(2026, 3, 5), "RE-1", "Rechnung 1", 10000, 8400, 119m);
			mandant.Db.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("Konto", 10000), new Parameter("GegenKonto", 8400),
				new Parameter("fpUmsatzSoll", 119m), new Parameter("Nummer", 1));

			string datei = Path.Combine(Path.GetTempPath(), "EXTF_Buchungen_" + buchung + ".csv");
			using (Datev.DatevFormular form = new Datev.DatevFormular(null))
			{
				form.Show();
				Feld<ComboBox>(form, "cobDatenart").SelectedItem = Datev.DatevSchema.Bewegungsdaten;
				Datev.Datev datev = Feld<Datev.Datev>(form, "datev");
				System.Collections.IList sätze = datev.CreateBewegung(new ReWeModul.Buchung.Data.Standardbuchung(mandant.User, buchung), 0, false);
				Assert.Single(sätze);

				DatevModul.ThreadSteuerelementDaten daten = new DatevModul.ThreadSteuerelementDaten
				{
					datenart = Datev.DatevFormular.datenart.Bewegungsdaten, datenartzahl = Datev.DatevSchema.Bewegungsdaten.ID, gebucht = 1, splitbuchungen = 1,
					datumvon = new ZephirDate(2026, 1, 1), datumbis = new ZephirDate(2026, 12, 31), anzahldaten = 1
				};
				System.ComponentModel.DoWorkEventArgs e = new System.ComponentModel.DoWorkEventArgs(daten);
				Aufruf(form, "BewegungsdatenAuslagern", new WindowsControlLibrary.Misc.ZephirBackgroundWorker(), e);
				daten = (DatevModul.ThreadSteuerelementDaten)e.Result;
				Assert.False(daten.fehler, string.Join("\n", daten.meldungen));

				// written as savefiledialogAufrufen writes it
				File.WriteAllText(datei, daten.dateiinhalt[0].ToString(), System.Text.Encoding.Default);
				Datev.DatevBewegungsdaten.Save_Ausgelagert(daten.bewegungsdaten);
			}
			string[] zeilen = File.ReadAllText(datei, System.Text.Encoding.Default).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
			File.Delete(datei);
			// header, column titles and the records of the year staged so far (other tests of the class stage theirs too)
			Assert.True(zeilen.Length >= 3);
			Assert.StartsWith("\"EXTF\";700;21;\"Buchungsstapel\";13;", zeilen[0]);
			Assert.Contains(";1001;42;20260101;4;20260101;20261231;", zeilen[0]);
			Assert.StartsWith("Umsatz (ohne Soll/Haben-Kz);Soll/Haben-Kennzeichen;", zeilen[1]);
			Assert.Contains("119,00;\"S\";\"\";;;\"\";10000;8400;;0503;\"RE-1\";\"\";;\"Rechnung 1\";\"\";\"\";;\"\";;", zeilen);
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT bAusgelagert FROM datevbewegungsdaten WHERE BuchungID=@B", new Parameter("B", buchung))));
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT bDatevAusgelagert FROM buchung WHERE BuchungID=@B", new Parameter("B", buchung))));
		}

		// A booking is one record from its Soll to its Haben account, not one of each line (its line on the credit side of
		// 70001 gives no "H" record); a split line (no counter account) is left to CreateSplitbuchung, with the split flag.
		[Fact]
		public void DatevCreditLineAndSplitLineAreStagedApart()
		{
			int buchung = Buchung(new DateTime(2026, 4, 9), "ER-7", "Eingangsrechnung 7", 3400, 70001, 80m);
			mandant.Db.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("Konto", 70001), new Parameter("GegenKonto", 3400),
				new Parameter("fpUmsatzHaben", 80m), new Parameter("Nummer", 1));
			mandant.Db.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("Konto", 1576), new Parameter("GegenKonto", 0),
				new Parameter("fpUmsatzSoll", 30m), new Parameter("Nummer", 2));
			ReWeModul.Buchung.Data.Standardbuchung sb = new ReWeModul.Buchung.Data.Standardbuchung(mandant.User, buchung);
			Datev.Datev datev = Auslagerung();

			Datev.DatevBewegungsdaten satz = (Datev.DatevBewegungsdaten)Assert.Single(datev.CreateBewegung(sb, 0, false));
			Assert.Equal(0, satz.Splitbuchung);
			Assert.StartsWith("80,00;\"S\";\"\";;;\"\";3400;70001;;0904;\"ER-7\";", datev.BuchungsStapeldatensatzzeile(new Datev.DatevBewegungsdaten(satz.ID)).ToString());

			Datev.DatevBewegungsdaten split = (Datev.DatevBewegungsdaten)Assert.Single(datev.CreateSplitbuchung(sb, 0));
			Assert.Equal(30m, split.Umsatz);
			Assert.Equal(1576, split.Konto);
			Assert.Equal(1, split.Splitbuchung);
		}

		// Staging anew (AuslagerungLöschen) takes out only the records of the range not yet exported; exported ones and
		// those of other dates stay.
		[Fact]
		public void DatevRestagingKeepsExportedAndOtherRecords()
		{
			int Satz(int datum, bool ausgelagert) => mandant.Db.InsertValues_ID("datevbewegungsdaten", new Parameter("dateDatum", datum), new Parameter("Konto", 1200),
				new Parameter("Gegenkonto", 8400), new Parameter("fpUmsatz", 10m), new Parameter("bAusgelagert", ausgelagert), new Parameter("eDatenTyp", Datev.DatevSchema.Bewegungsdaten.ID));
			int offen = Satz(20250110, false), exportiert = Satz(20250111, true), später = Satz(20250210, false);
			Datev.Datev datev = Auslagerung();

			Assert.Equal(1, datev.GetCount(Datev.DatevSchema.Bewegungsdaten, 20250101, 20250131, 0, 0));
			datev.AuslagerungLöschen(Datev.DatevSchema.Bewegungsdaten, 20250101, 20250131, 0, 0);

			int Da(int id) => Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM datevbewegungsdaten WHERE DatevBewegungsdatenID=@I", new Parameter("I", id)));
			Assert.Equal(0, Da(offen));
			Assert.Equal(1, Da(exportiert));
			Assert.Equal(1, Da(später));
		}

		// The checks of the record editor: a record needs account, counter account, date, amount and currency; a document
		// number longer than the 12 places of the field is reported.
		[Fact]
		public void DatevRecordChecksRefuseMissingAndOverlongFields()
		{
			Datev.DatevBewegungsdaten b = new Datev.DatevBewegungsdaten { Konto = 1200, Gegenkonto = 8400, Datum = new ZephirDate(2026, 5, 2), Umsatz = 5m,
				Belegfeld1 = "RE-2026-000001", Belegfeld2 = "", Buchungstext = "", KOST1 = "", KOST2 = "", UStIDNummer = "", WährungsKZBasiswährung = "", WährungsKZUmsatz = "" };
			Assert.False(Datev.DatevBewegungsdaten.PflichtFelderPrüfen(b));
			b.WährungsKZUmsatz = "EUR";
			Assert.True(Datev.DatevBewegungsdaten.PflichtFelderPrüfen(b));
			Assert.Contains("Die Rechnungsnummer ist zu lang (max. 12 - stellig).", Datev.DatevBewegungsdaten.FelderLängenPrüfen(b));
			b.Belegfeld1 = "RE-1";
			Assert.Equal("", Datev.DatevBewegungsdaten.FelderLängenPrüfen(b));
		}

		#endregion
	}
}
