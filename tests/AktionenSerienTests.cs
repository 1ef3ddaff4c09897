using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Marketing > Aktionen (template, report, customer, contact person, "Durchführen") and Lager > Serien-/Chargennummern
	/// (search by serial or batch, article and place), on the sales screens' client.
	/// </summary>
	public class AktionenSerienTests : IClassFixture<VerkaufScreensFixture>
	{
		private readonly VerkaufScreensFixture mandant;

		public AktionenSerienTests(VerkaufScreensFixture Mandant)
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

		private static object Aufrufen(object form, string name)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(form, null);
			}
			throw new MissingMethodException(name);
		}

		/// <summary>A customer with a contact person (who takes post) and the contact's e-mail address.</summary>
		private (int kunde, int ansp) KundeMitAnsprechpartner(string mail)
		{
			mandant.Db.nonquery("INSERT IGNORE INTO anrede (AnredeID, aAnrede) VALUES (1, 'Frau')");
			mandant.Db.nonquery("INSERT IGNORE INTO titel (TitelID, aTitel) VALUES (1, '')");
			int anschrift = mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Ulm"));
			int kunde = mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("Nummer", new Random().Next(20000, 29999)),
				new Parameter("aFirm1", "Aktion GmbH"), new Parameter("AnschriftID", anschrift));
			int ansp = mandant.Db.InsertValues_ID("ansprechpartner", new Parameter("KundenID", kunde), new Parameter("AnschriftID", anschrift),
				new Parameter("AnredeID", 1), new Parameter("TitelID", 1),
				new Parameter("aVName", "Eva"), new Parameter("aName", "Berg"), new Parameter("Nummer", 1), new Parameter("aEMail", mail), new Parameter("bPost", 1));
			return (kunde, ansp);
		}

		// Marketing > Aktionen: template, report, customer and contact person entered in the mask are saved and shown again.
		[Fact]
		public void ActionWithTemplateReportCustomerAndContactIsSavedAndShown()
		{
			var (kunde, ansp) = KundeMitAnsprechpartner("eva@aktion.example");
			int vorlage = mandant.Db.InsertValues_ID("vorlagen", new Parameter("aName", "Rundschreiben"), new Parameter("Timestamp", DateTime.Now));
			WaWi.Berichtsgenerator.BenutzerReport bericht = new WaWi.Berichtsgenerator.BenutzerReport(WindowsControlLibrary.Berichtsgenerator.Modul.Geschäftspartner) { Bezeichnung = "Kundenliste" };
			bericht.Save();
			string bez = "Messe-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (AktionenModul.AktionenFormular form = new AktionenModul.AktionenFormular())
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbBezeichnung").Text = bez;
				Feld<ComboBox>(form, "cobTyp").SelectedItem = AktionenModul.AktionsTyp.Brief;
				Feld<WindowsControlLibrary.BaseControls.ZephirComboBox>(form, "cobVorlage").SelectedID = vorlage;
				Feld<WaWi.Aktionen.BerichtePicker>(form, "ucBericht").Bericht = new WaWi.Berichtsgenerator.BenutzerReport(bericht.ID);
				Feld<WaWi.Geschäftspartner.KundenPicker>(form, "ucKunde").KundenID = kunde;
				Feld<WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerPicker>(form, "ucAnsprechpartner").AnspID = ansp;
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			var zeile = mandant.Db.getSingleRow_Raw("SELECT vorlageID, BenutzerReportID, KundeID, AnspID FROM aktionen WHERE aBezeichnung=@b", new Parameter("b", bez));
			Assert.Equal(new[] { vorlage, bericht.ID, kunde, ansp }, zeile.Cast<object>().Take(4).Select(Convert.ToInt32));

			using (AktionenModul.AktionenFormular form = new AktionenModul.AktionenFormular())
			{
				form.Show();
				ListView lv = Feld<AktionenModul.AktionenSuchPanel>(form, "ucSuchPanel").AktionenListView;
				lv.Items.Cast<ListViewItem>().First(i => i.Text == bez).Selected = true;
				Assert.Equal("Rundschreiben", Feld<ComboBox>(form, "cobVorlage").Text);
				Assert.Equal("Kundenliste", Feld<WaWi.Aktionen.BerichtePicker>(form, "ucBericht").BerichtePickerTextfeld.Text);
				Assert.Equal(kunde, Feld<WaWi.Geschäftspartner.KundenPicker>(form, "ucKunde").KundenID);
				Assert.Equal(ansp, Feld<WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerPicker>(form, "ucAnsprechpartner").AnspID);
				// without a licence key the mask grants no edit right: "Durchführen" stays off
				Assert.False(Feld<Button>(form, "buDurchführen").Enabled);
			}
		}

		// Durchführen of an e-mail action: the contact person replaces the customer as the recipient, the mail opens
		// with subject and text; a letter without a template is refused.
		[Fact]
		public void RunningAnActionMailsTheContactAndALetterNeedsATemplate()
		{
			var (kunde, ansp) = KundeMitAnsprechpartner("eva@aktion.example");
			AktionenModul.Aktion aktion = new AktionenModul.Aktion(WindowsControlLibrary.Berichtsgenerator.Modul.Geschäftspartner)
			{
				Bezeichnung = "Mailing", Aktionstyp = AktionenModul.AktionsTyp.EMail,
				Kunde = WaWi.Geschäftspartner.Geschäftspartner.GetGeschäftspartner(kunde),
				AnspPartner = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(mandant.User, ansp)
			};
			aktion.Save();
			aktion.LeaveEditmode();
			List<string> empfänger = null;
			string betreff = null;
			Timer schließer = new Timer { Interval = 100 };
			schließer.Tick += (o, e) =>
			{
				Form mail = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is FormularModul.EMail);
				if (mail == null)
					return;
				empfänger = ((FormularModul.EMail)mail).EmpfängerListe.Select(k => k.EMail).ToList();
				betreff = WaWi.Postbuch.Post.Betreff;
				mail.Close();
			};
			schließer.Start();
			using (AktionenModul.AktionenFormular form = new AktionenModul.AktionenFormular())
			{
				form.Show();
				Feld<AktionenModul.AktionenSuchPanel>(form, "ucSuchPanel").AktionenListView.Items.Cast<ListViewItem>().First(i => (int)i.Tag == aktion.ID).Selected = true;
				Feld<TextBox>(form, "tbBetreff").Text = "Neuheiten";
				Feld<TextBox>(form, "tbNachricht").Text = "Besuchen Sie uns.";
				Aufrufen(form, "Durchführen");
			}
			schließer.Stop();
			Assert.Equal(new[] { "eva@aktion.example" }, empfänger);
			Assert.Equal("Neuheiten", betreff);

			ApplicationException fehler = Assert.Throws<ApplicationException>(() => aktion.Durchführen(null, aktion.Kunde, null, AktionenModul.AktionsTyp.Brief,
				null, "", "", "", "", "", false));
			Assert.Contains("nicht alle Angaben", fehler.Message);
		}

		// Marketing > Aktionen: a customer without an e-mail address of his own is written to the first contact person
		// who has one, and that one is the recipient's contact person, not the customer's first contact.
		[Fact]
		public void CustomerWithoutMailIsWrittenToTheContactWithMail()
		{
			var (kunde, _) = KundeMitAnsprechpartner("");
			int mitMail = mandant.Db.InsertValues_ID("ansprechpartner", new Parameter("KundenID", kunde),
				new Parameter("AnschriftID", mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Ulm"))), new Parameter("AnredeID", 1),
				new Parameter("TitelID", 1), new Parameter("aVName", "Jan"), new Parameter("aName", "Kern"), new Parameter("Nummer", 2),
				new Parameter("aEMail", "jan@aktion.example"), new Parameter("bPost", 1));

			WaWi.Aktionen.KontaktObjekt empfänger = new WaWi.Aktionen.KontaktObjekt(WaWi.Geschäftspartner.Geschäftspartner.GetGeschäftspartner(kunde),
				WindowsControlLibrary.dokumentTyp.Email);
			Assert.Equal("jan@aktion.example", empfänger.EMail);
			Assert.Equal(mitMail, empfänger.AnsprechpartnerID);
		}

		private int Variante(string nummer) =>
			mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", mandant.Db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""))),
				new Parameter("aArtikelNummer", nummer), new Parameter("aBez", "Pumpe " + nummer));

		private int Objekt(int variante, int platz, string serie, string charge, decimal menge) =>
			mandant.Db.InsertValues_ID("lagereinzelobjekte", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", platz),
				new Parameter("aSeriennummer", serie), new Parameter("aChargenNummer", charge), new Parameter("fpMenge", menge), new Parameter("aBezeichnung", "Pumpe"));

		private static string[] Serien(SerialSuchPanel panel) =>
			panel.SerialListView.Items.Cast<ListViewItem>().Select(i => ((LagerEinzelobjekt)i.Tag).Serial).OrderBy(s => s).ToArray();

		// Lager > Serien-/Chargennummern: the stock objects are found by batch number over all articles, by article,
		// and by place; the chosen object comes back on OK. Empty objects are not listed.
		[Fact]
		public void SerialSearchFindsByBatchArticleAndPlace()
		{
			string ch = "CH-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			int a = Variante("P-" + ch), b = Variante("Q-" + ch);
			int platz2 = mandant.Db.InsertValues_ID("lagerplatz", new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1), new Parameter("aBez", "Fach 2"));
			int sn1 = Objekt(a, 1, ch + "-1", ch, 1m);
			Objekt(a, platz2, ch + "-2", ch, 1m);
			Objekt(b, 1, ch + "-3", ch, 1m);
			Objekt(b, 1, ch + "-4", ch, 0m);
			using (SerialSuchFormular form = new SerialSuchFormular(mandant.User, true, false, true))
			{
				form.Show();
				SerialSuchPanel panel = form.SuchPanel;
				Feld<ComboBox>(panel, "cobSuchort").SelectedItem = SerialSuchArt.Chargennummer;
				panel.SucheBeginnen(ch, "", "");
				Assert.Equal(new[] { ch + "-1", ch + "-2", ch + "-3" }, Serien(panel));

				form.LagerSuche(WaWi.Artikel.Artikelstamm.Artikel.Load(a), "", ch, "");
				Assert.Equal(new[] { ch + "-1", ch + "-2" }, Serien(panel));

				panel.ucLager.Lagerplatz = LagerManager.GetLagerPlatz(1);
				panel.SucheBeginnen();
				Assert.Equal(new[] { ch + "-1" }, Serien(panel));

				panel.SerialListView.Items[0].Selected = true;
				form.DialogResult = DialogResult.OK;
				form.Close();
				Assert.Equal(sn1, form.LagereinzelObjekt.ID);
			}
		}

		// Lager > Serien-/Chargennummern: the details of one chosen object show its drawing number and version; with two
		// objects chosen the details are empty, those two boxes too (they kept the first object's values)
		[Fact]
		public void SerialDetailsAreEmptiedWithTwoObjectsChosen()
		{
			string ch = "ZN-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			int a = Variante("P-" + ch);
			foreach (string serie in new[] { ch + "-1", ch + "-2" })
				mandant.Db.nonquery("UPDATE lagereinzelobjekte SET aZeichnungsnummer = @z, aVersion = 'V2' WHERE LagerObjektID = @id",
					new Parameter("z", ch), new Parameter("id", Objekt(a, 1, serie, ch, 1m)));
			using (SerialSuchFormular form = new SerialSuchFormular(mandant.User, true, false, true))
			{
				form.Show();
				SerialSuchPanel panel = form.SuchPanel;
				Feld<ComboBox>(panel, "cobSuchort").SelectedItem = SerialSuchArt.Chargennummer;
				panel.SucheBeginnen(ch, "", "");
				Assert.Equal(2, panel.SerialListView.Items.Count);
				SerialAnzeigePanel anzeige = Feld<SerialAnzeigePanel>(form, "ucAnzeige");
				panel.SerialListView.Items[0].Selected = true;
				Assert.Equal(ch, Feld<Control>(anzeige, "tbZN").Text);
				Assert.Equal("V2", Feld<Control>(anzeige, "tbV").Text);
				panel.SerialListView.Items[1].Selected = true;
				Assert.Equal("", Feld<Control>(anzeige, "tbSeriennummer").Text);
				Assert.Equal("", Feld<Control>(anzeige, "tbZN").Text);
				Assert.Equal("", Feld<Control>(anzeige, "tbV").Text);
				form.Close();
			}
		}

		// A stock object whose supplier and manufacturer are no longer in the customer table (the objects' lists of a
		// document line show both names): the names are empty (the supplier's threw a NullReferenceException)
		[Fact]
		public void StockObjectWithDeletedSupplierHasEmptyNames()
		{
			int id = Objekt(Variante("L-" + Guid.NewGuid().ToString("N").Substring(0, 6)), 1, "SN-L", "", 1m);
			mandant.Db.nonquery("UPDATE lagereinzelobjekte SET LieferantID = 999999, HerstellerID = 999998 WHERE LagerObjektID = @id", new Parameter("id", id));
			LagerEinzelobjekt leo = new LagerEinzelobjekt(id);
			Assert.Equal("", leo.LieferantenBezeichnung);
			Assert.Equal("", leo.HerstellerBezeichnung);
		}

		// Lager > Serien-/Chargennummern, Drucken: a serial's purchase and production dates are those of its own inbound
		// movements, not the earliest ones of another serial of the same article
		[Fact]
		public void SerialPrintTakesTheDatesOfThePrintedSerial()
		{
			int basis = mandant.Db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""));
			int variante = mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "DR-" + basis));
			foreach ((string serie, DateTime einkauf, DateTime herstellung) in new[] { ("A", new DateTime(2026, 1, 5), new DateTime(2026, 1, 6)),
				("B", new DateTime(2026, 3, 10), new DateTime(2026, 3, 11)) })
			{
				mandant.Db.InsertValues("lagerbewegung", new Parameter("VariantenID", variante), new Parameter("aSeriennummer", serie), new Parameter("aChargennummer", ""),
					new Parameter("bBewegungTyp", 1), new Parameter("BelegID", 1), new Parameter("FEAuftragID", null), new Parameter("dateBewegDatum", einkauf));
				mandant.Db.InsertValues("lagerbewegung", new Parameter("VariantenID", variante), new Parameter("aSeriennummer", serie), new Parameter("aChargennummer", ""),
					new Parameter("bBewegungTyp", 1), new Parameter("FEAuftragID", 1), new Parameter("dateBewegDatum", herstellung));
			}
			Type typ = typeof(SerialSuchPanel).Assembly.GetType("WaWi.Artikel.Serials.Printobjekt");
			object druck = Activator.CreateInstance(typ, true);
			foreach ((string name, object wert) in new (string, object)[] { ("Artikelid", basis), ("Serial", "B"), ("Charge", ""), ("Zeichnung", "") })
				typ.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(druck, wert);
			typ.GetMethod("SQL_query").Invoke(druck, null);
			Assert.Equal(new DateTime(2026, 3, 10), (DateTime)typ.GetProperty("EKDatum").GetValue(druck));
			Assert.Equal(new DateTime(2026, 3, 11), (DateTime)typ.GetProperty("Herstellt").GetValue(druck));
		}

		// A customer report (as an action's) joining the offers-to-orders table (tmp_belege_an_au) with a condition on the
		// offer's value: that table is built in two passes and the condition is taken only in the first; the table is back in
		// design mode afterwards, under its own alias (it stayed in create mode, with the alias "b").
		[Fact]
		public void OffersToOrdersTableIsBackInDesignModeAfterItsTwoPasses()
		{
			int tabelle = mandant.Db.InsertValues_ID("tabelle", new Parameter("aTabellenName", "tmp_belege_an_au"), new Parameter("aBezeichnung", "Angebote zu Auftraegen"),
				new Parameter("aAlias", "anau"));
			mandant.Db.InsertValues("datenbankfelder", new Parameter("TabelleID", tabelle), new Parameter("eTyp", 5), new Parameter("aFeld", "fpBelegPreisAN"),
				new Parameter("aBezeichnung", "fpBelegPreisAN"));
			// the catalogue is cached statically per program run: read it from this client, and again after
			FieldInfo katalog = typeof(WaWi.Berichtsgenerator.BenutzerlistenTabelle).GetField("tabellen", BindingFlags.Static | BindingFlags.NonPublic);
			katalog.SetValue(null, null);
			try
			{
				WaWi.Berichtsgenerator.BenutzerReport bericht = new WaWi.Berichtsgenerator.BenutzerReport(WindowsControlLibrary.Berichtsgenerator.Modul.Kunden);
				WaWi.Berichtsgenerator.TableJoin tj = new WaWi.Berichtsgenerator.TableJoin(bericht);
				tj.Tabelle = Array.Find(WaWi.Berichtsgenerator.BenutzerlistenTabelle.ListTables(false), t => t.Table.TableName == "tmp_belege_an_au").CreateAlias("anau");
				WaWi.Berichtsgenerator.FilterCondition bedingung = new WaWi.Berichtsgenerator.FilterCondition(bericht)
				{
					BenutzerlistenFeld = (WaWi.Berichtsgenerator.BoundBenutzerlistenFeld)Array.Find(WaWi.Berichtsgenerator.BenutzerlistenFeld.ListBoundFields(tj),
						f => f.TableColumn.ColumnName == "fpBelegPreisAN"),
					ConditionType = Fenvito.Berichtsgenerator.ConditionType.Gleich,
					Von = "10"
				};
				Fenvito.Dal.Schema.TmpTable tmp = (Fenvito.Dal.Schema.TmpTable)tj.Tabelle.Table;
				tmp.Create(new WaWi.Berichtsgenerator.FilterConditionCollection(new[] { bedingung }));
				Assert.Equal(WaWi.Berichtsgenerator.OpMode.Design, tmp.opmode);
				Assert.Equal("anau", tmp.Alias);
			}
			finally
			{
				katalog.SetValue(null, null);
			}
		}
	}
}
