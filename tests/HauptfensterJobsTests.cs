using System;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the main-window jobs of Logistik (consignment) and the serial search the
	/// window opens for a stock object, made from the shipped schema; the test account is logged in (User.Current).
	/// </summary>
	public sealed class HauptfensterJobsFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_hauptfensterjobs");

		public HauptfensterJobsFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
			{
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
				// The purchase factors are cached statically with the client of the test class that loaded them first:
				// they are read anew from this one, whose new factors take the same IDs.
				WaWi.Artikel.Artikelstamm.EinkaufsFaktor.Reset();
			}
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class HauptfensterJobsTests : IClassFixture<HauptfensterJobsFixture>
	{
		private readonly HauptfensterJobsFixture mandant;

		public HauptfensterJobsTests(HauptfensterJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.Db;

		private int Bestand(int LagerTyp, string Artikelnummer, decimal Menge)
		{
			int bereich = Db.InsertValues_ID("lagerbereich", new Parameter("aBez", "Bereich " + Artikelnummer), new Parameter("eTyp", LagerTyp),
				new Parameter("LagerOrtID", Db.InsertValues_ID("lagerort", new Parameter("aBez", "Lager " + Artikelnummer))));
			int platz = Db.InsertValues_ID("lagerplatz", new Parameter("LagerbereichID", bereich), new Parameter("aBez", "Platz " + Artikelnummer));
			int variante = Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", Artikelnummer), new Parameter("aBez", "Artikel " + Artikelnummer));
			return Db.InsertValues_ID("lagervariante", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", platz), new Parameter("fpBestand", Menge));
		}

		// Logistik > Konsignationsauskunft: the stock of a customer consignment store is listed, that of a normal store is not.
		[Fact]
		public void ConsignmentInfoListsConsignmentStockOnly()
		{
			int konsignation = Bestand(WaWi.Artikel.Lagerverwaltung.LagerTyp.Kundenkonsignationslager.ID, "K-100", 7m);
			int normal = Bestand(WaWi.Artikel.Lagerverwaltung.LagerTyp.Normal.ID, "N-100", 3m);
			using (WaWi.Belege.Konsignation.Konsignationsauskunft form = new WaWi.Belege.Konsignation.Konsignationsauskunft(mandant.User))
			{
				form.Show();
				ListViewItem gefunden = null;
				foreach (ListViewItem item in form.Liste.Items)
				{
					Assert.NotEqual(normal, (int)item.Tag);
					if ((int)item.Tag == konsignation)
						gefunden = item;
				}
				Assert.NotNull(gefunden);
				Assert.Equal("K-100", gefunden.SubItems[3].Text);
				Assert.Equal("7", gefunden.SubItems[5].Text);
			}
		}

		// Logistik > Konsignationsmeldung: the screen opens as the handler opens it (licence type Advanced, role "01")
		// and shows the sales list read from the client (empty here).
		[Fact]
		public void ConsignmentReportScreenOpens()
		{
			using (WaWi.Belege.Konsignation.KonsignationsFormular form = new WaWi.Belege.Konsignation.KonsignationsFormular(CallaTia.LizenzTyp.Advanced, "01"))
			{
				form.Show();
				// the sales list as its refresh reads it (below the progress dialog): no delivery notes, no error
				WaWi.Belege.Konsignation.Konsignationsliste liste = new WaWi.Belege.Konsignation.Konsignationsliste((WaWi.Geschäftspartner.Kunden)null, null, null, new ZephirDate(DateTime.Today));
				WaWi.Belege.Konsignation.ThreadSteuerelementDaten daten = new WaWi.Belege.Konsignation.ThreadSteuerelementDaten();
				liste.AuslesenVerkauf(new WindowsControlLibrary.Misc.ZephirBackgroundWorker(), new System.ComponentModel.DoWorkEventArgs(daten));
				Assert.False(daten.fehler, string.Join(" ", daten.meldungen));
				Type t = typeof(WaWi.Belege.Konsignation.KonsignationsFormular);
				const System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				t.GetField("aktLieferscheinliste", privat).SetValue(form, liste);
				t.GetMethod("ListViewLieferscheinlisteFüllen", privat).Invoke(form, null);
				Assert.Contains("Keine Lieferscheinpositionen gefunden", ((Control)t.GetField("gbLieferscheinliste", privat).GetValue(form)).Text);
			}
		}

		// The main window's serial search for a stock object: the form lists the object's serial, and on closing
		// tells the caller under the caller's ID.
		[Fact]
		public void SerialSearchForStockObjectListsItAndNotifiesOnClose()
		{
			string serie = "SN-" + new Random().Next(10000, 99999);
			int platz = Db.InsertValues_ID("lagerplatz", new Parameter("LagerbereichID", Db.InsertValues_ID("lagerbereich", new Parameter("LagerOrtID", Db.InsertValues_ID("lagerort")))));
			int id = Db.InsertValues_ID("lagereinzelobjekte", new Parameter("VariantenID", 41), new Parameter("aSeriennummer", serie),
				new Parameter("aChargenNummer", "CH1"), new Parameter("fpMenge", 1m), new Parameter("LagerplatzID", platz));
			Db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", 42), new Parameter("aSeriennummer", serie),
				new Parameter("aChargenNummer", "CH1"), new Parameter("fpMenge", 1m), new Parameter("LagerplatzID", platz));
			Guid kennung = Guid.NewGuid();
			Guid gemeldet = Guid.Empty;
			WaWi.Artikel.Serials.SerialSuchFormular frm = new WaWi.Artikel.Serials.SerialSuchFormular(mandant.User, false, false);
			frm.CloseNotificationID = kennung;
			frm.CloseNotification += (s, e) => gemeldet = e.Guid;
			frm.LagerSuche(new WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt(id));
			frm.Show();
			ListView lv = frm.SuchPanel.SerialListView;
			Assert.Single(lv.Items);
			Assert.Equal(id, ((WaWi.Artikel.Lagerverwaltung.LagerEinzelobjekt)lv.Items[0].Tag).ID);
			frm.Close();
			Assert.Equal(kennung, gemeldet);
		}

		// Standardlager-Korrektur (Tower): a stock-kept goods article whose storage variant on the Tower place has the same
		// number as that place gets the Tower place as its default location, like every other article.
		[Fact]
		public void StandardStoreCorrectionMovesArticleWhoseStorageVariantIdEqualsThePlaceId()
		{
			int ort = Db.InsertValues_ID("lagerort", new Parameter("aBez", "Tower"));
			int bereich = Db.InsertValues_ID("lagerbereich", new Parameter("LagerOrtID", ort), new Parameter("aBez", "Tower-Regal"));
			int platz = 9001;
			Db.InsertValues("lagerplatz", new Parameter("LagerplatzID", platz), new Parameter("LagerbereichID", bereich), new Parameter("LagerortID", ort));
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("bBestandfuehrung", true), new Parameter("eArtikelTyp", WaWi.Artikel.Artikelstamm.ArtikelTyp.Warenartikel.ID));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "T-1"), new Parameter("aBez", "Turmartikel"));
			Db.InsertValues("lagervariante", new Parameter("LagerVarianteID", platz), new Parameter("VariantenID", variante), new Parameter("LagerplatzID", platz));
			using (Timer timer = new Timer { Interval = 100 })
			{
				// the job's question answered Yes, its closing message confirmed
				timer.Tick += delegate
				{
					foreach (Form box in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<Form>(Application.OpenForms), f => f.GetType().Name == "MessageBoxForm")))
						box.DialogResult = DialogResult.Yes;
				};
				timer.Start();
				WaWi.Artikel.Artikelstamm.AlveRio_StdLager_Korrektur.Start(null);
			}
			Assert.Equal(platz, Convert.ToInt32(Db.getScalar("SELECT DefaultLagerplatzID FROM varianten WHERE VariantenID=" + variante)));
		}

		// Datei > Import > ZEPHIR Projekt: the entry switches the reminder timer off while the import form is open; where the
		// form cannot be built (the connection to the server is lost), the timer runs again.
		[Fact]
		public void ImportFormThatCannotBeBuiltLeavesTheReminderTimerRunning()
		{
			User getrennt = new User(Db.Database, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			getrennt.Datenbankverbindung.Close();
			Type t = typeof(Fenvito.MandantList).Assembly.GetType("Fenvito.MainWindow");
			object fenster = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
			GC.SuppressFinalize(fenster);
			t.GetField("user").SetValue(fenster, getrennt);
			try
			{
				Assert.Throws<System.Reflection.TargetInvocationException>(() =>
					t.GetMethod("miImport_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(fenster, new object[] { null, EventArgs.Empty }));
				Assert.True(WindowsControlLibrary.Misc.TimerThreadManager.TimerIsEnabled);
			}
			finally
			{
				WindowsControlLibrary.Misc.TimerThreadManager.EnableTimer();
				mandant.Anmelden();
			}
		}

		// Datei > Import > Rotomat-Datenabgleich: the screen opens as the handler opens it and reads the client's
		// articles with their drawing numbers, the list the Rotomat file is matched against.
		[Fact]
		public void RotomatMatchReadsArticlesWithDrawingNumbers()
		{
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", "ZN-4711"));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "R-1"), new Parameter("aBez", "Welle"));
			using (Import.Module.RotomatImporter form = new Import.Module.RotomatImporter())
			{
				form.Show();
				const System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
				Type t = typeof(Import.Module.RotomatImporter);
				t.GetMethod("Verarbeite_Artikelliste", privat).Invoke(form, null);
				var varianten = (System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>>)t.GetField("dictVarianten", privat).GetValue(form);
				Assert.Equal(new[] { "Welle", "", "R-1", "", "ZN-4711" }, varianten[variante]);
			}
		}

		// The Rotomat file can name the same drawing number on the same bin twice (the pre-match counts such
		// pairs as duplicates): the pre-match goes on to the end and saves the drawing-number mapping.
		[Fact]
		public void RotomatPreMatchTakesTheSameDrawingNumberAndBinTwice()
		{
			string zn = "ZN-" + new Random().Next(10000, 99999);
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", zn));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "R-" + zn), new Parameter("aBez", "Welle"));
			string ordner = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rotomat_" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(ordner);
			try
			{
				using (Import.Module.RotomatImporter form = new Import.Module.RotomatImporter())
				{
					form.Show();
					const System.Reflection.BindingFlags privat = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
					Type t = typeof(Import.Module.RotomatImporter);
					t.GetMethod("Verarbeite_Artikelliste", privat).Invoke(form, null);
					var znListen = (System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<int>>)t.GetField("dictZnArtIdList", privat).GetValue(form);
					string schlüssel = null;
					foreach (var paar in znListen)
						if (paar.Value.Count == 1 && paar.Value[0] == variante)
							schlüssel = paar.Key;
					Assert.NotNull(schlüssel);

					string datei = System.IO.Path.Combine(ordner, "Rotomat.csv");
					System.IO.File.WriteAllLines(datei, new[] { "itemid;bin;qty;x;date", schlüssel + ";R01;3;x;2024-01-01", schlüssel + ";R01;2;x;2024-01-02" });
					System.Data.DataTable mapping = new System.Data.DataTable("ZNrArtID");
					System.Data.DataColumn dcZnr = mapping.Columns.Add("Zeichnungsnummer", typeof(string));
					t.GetField("dcZeichnungsnummer", privat).SetValue(form, dcZnr);
					t.GetField("dcVariantenID", privat).SetValue(form, mapping.Columns.Add("ArtikelID", typeof(int)));
					t.GetField("dcBez1", privat).SetValue(form, mapping.Columns.Add("Bez1", typeof(string)));
					t.GetField("dcMultipleChoice", privat).SetValue(form, mapping.Columns.Add("MultipleChoice", typeof(bool)));
					mapping.PrimaryKey = new[] { dcZnr };
					t.GetField("dtZNrArtikelMapping", privat).SetValue(form, mapping);
					t.GetField("fnImportDatei", privat).SetValue(form, datei);
					string mappingDatei = System.IO.Path.Combine(ordner, "Mapping.xml");
					t.GetField("fnZNrArtIDMapping", privat).SetValue(form, mappingDatei);

					t.GetMethod("Verarbeite_RotomatListe", privat).Invoke(form, null);

					var treffer = (System.Collections.Generic.SortedDictionary<string, string>)t.GetField("dictFullHits", privat).GetValue(form);
					Assert.Single(treffer);
					Assert.Equal(variante, (int)mapping.Rows.Find(schlüssel)["ArtikelID"]);
					Assert.True(System.IO.File.Exists(mappingDatei));
				}
			}
			finally
			{
				System.IO.Directory.Delete(ordner, true);
			}
		}
	}
}
