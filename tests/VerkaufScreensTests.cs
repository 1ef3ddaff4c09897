using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the sales, purchasing and post screens, made from the shipped schema, with the
	/// test account as its one user, logged in (User.Current).
	/// </summary>
	public sealed class VerkaufScreensFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_verkaufscreens");

		public VerkaufScreensFixture()
		{
			// the client's currency, standard payment terms (ID 1) and the WaWi set-up naming them
			datenbank.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Verkauf-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			datenbank.Conn.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 1), new Parameter("aMatchcode", "1"), new Parameter("NettoTage", "30"), new Parameter("SkontoTage", "0"), new Parameter("SkontoTage2", "0"));
			datenbank.Conn.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1), new Parameter("EKZahlungsbedingungID", 1), new Parameter("VKZahlungsbedingungID", 1));
			// the payment kind "none" the set-up's payment-kind lists offer (zahlungsarten, for the client's country)
			datenbank.Conn.InsertValues("zahlungsarten", new Parameter("ZahlungsartID", 0), new Parameter("aBez", "Keine Angabe"), new Parameter("bStandard", true));
			datenbank.Conn.InsertValues("zahlungsartjeland", new Parameter("ZahlungsartID", 0), new Parameter("LandID", 1));
			datenbank.Conn.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			datenbank.Conn.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			datenbank.Conn.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", 1));
			datenbank.Conn.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1), new Parameter("bDefault", true));
			datenbank.Conn.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			// the tax year, bookkeeping parameters and price list a document form reads
			int jahr = datenbank.Conn.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(DateTime.Today.Year, 1, 1)), new Parameter("dateEnde", new DateTime(DateTime.Today.Year, 12, 31)));
			datenbank.Conn.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID), new Parameter("GeschaeftsJahrID", jahr), new Parameter("Nachkomma", 2));
			datenbank.Conn.InsertValues("preisliste", new Parameter("PreisListeID", 0), new Parameter("aBez", "Preisliste 1"));
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat((byte)0xFF, 256))));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			// the FiBu parameters, periods and tax keys a new document reads are cached statically with the
			// connection of the test class that loaded them first: read them anew from this client
			foreach (Type t in new[] { typeof(FiBuModul.FiBuEinrichtung.FiBuParameter), typeof(FiBuModul.Buchungsperiode.BuchungPeriode),
				typeof(FiBuModul.Steuerschlüssel.Steuerschlüssel) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			// the document settings are cached statically: later tests read their own client's
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
	}

	/// <summary>
	/// The screens of Verkauf/Einkauf > Verträge, the invoice books, Post > Postbücher and its set-up, Marketing >
	/// Aktionen, Datei > Dienste > Kreditlimit anpassen and Service > Lizenzverwaltung, each created as its menu handler
	/// creates it, then the rules they rest on.
	/// </summary>
	public class VerkaufScreensTests : IClassFixture<VerkaufScreensFixture>
	{
		private readonly VerkaufScreensFixture mandant;

		public VerkaufScreensTests(VerkaufScreensFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(form);
		}

		private static object Aufrufen(object form, string name, params object[] argumente)
		{
			Type[] typen = Array.ConvertAll(argumente, a => a.GetType());
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, typen, null);
				if (m != null)
					return m.Invoke(form, argumente);
			}
			throw new MissingMethodException(form.GetType().Name, name);
		}

		/// <summary>Counts and closes every message box shown (a save prompt would otherwise wait for an answer).</summary>
		private static Timer MeldungenSchließen(Action gezählt)
		{
			Timer schließer = new Timer { Interval = 100 };
			schließer.Tick += (o, e) =>
			{
				foreach (Form offen in Application.OpenForms)
					if (offen.GetType().Name.Contains("MessageBox"))
					{
						gezählt();
						offen.Close();
						return;
					}
			};
			schließer.Start();
			return schließer;
		}

		private int KundeMitBonität(int typ, decimal limit)
		{
			int boni = mandant.Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", limit));
			return mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", typ), new Parameter("BoniID", boni), new Parameter("aFirm1", "Firma " + typ));
		}

		// Marketing > Aktionen: an action entered in the mask is saved and listed by the search panel.
		[Fact]
		public void ActionEnteredIsSavedAndListed()
		{
			string bez = "Frühjahr-" + Guid.NewGuid().ToString("N").Substring(0, 6);
			using (AktionenModul.AktionenFormular form = new AktionenModul.AktionenFormular())
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbBezeichnung").Text = bez;
				Feld<ComboBox>(form, "cobTyp").SelectedItem = AktionenModul.AktionsTyp.Brief;
				Feld<CheckBox>(form, "cbAnsprechpartner").Checked = true;
				Assert.True((bool)Aufrufen(form, "Speichern"));
				ListView lv = Feld<AktionenModul.AktionenSuchPanel>(form, "ucSuchPanel").AktionenListView;
				Assert.Contains(bez, System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<ListViewItem>(lv.Items), i => i.Text));
			}
			Assert.Equal(AktionenModul.AktionsTyp.Brief.ID, Convert.ToInt32(mandant.Db.getScalar("SELECT eTyp FROM aktionen WHERE aBezeichnung=@b", new Parameter("b", bez))));
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT bAnsprechpartner FROM aktionen WHERE aBezeichnung=@b", new Parameter("b", bez))));
		}

		// Datei > Dienste > Kreditlimit anpassen: the customers' credit limits change, the suppliers' stay.
		[Fact]
		public void CreditLimitIsSetForCustomersOnly()
		{
			int kunde = KundeMitBonität(1, 1000m);
			int lieferant = KundeMitBonität(2, 500m);
			using (WaWi.KreditlimitDlg dlg = new WaWi.KreditlimitDlg())
			{
				dlg.Show();
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(dlg, "tbKreditlimit").Value = 2500m;
				Assert.True((int)Aufrufen(dlg, "KreditlimitAnpassen") >= 1);
			}
			Assert.Equal(2500m, Convert.ToDecimal(mandant.Db.getScalar("SELECT b.fpKreditLimit FROM bonitaet b JOIN kunden k ON k.BoniID=b.BoniID WHERE k.KundenID=@id", new Parameter("id", kunde))));
			Assert.Equal(500m, Convert.ToDecimal(mandant.Db.getScalar("SELECT b.fpKreditLimit FROM bonitaet b JOIN kunden k ON k.BoniID=b.BoniID WHERE k.KundenID=@id", new Parameter("id", lieferant))));
		}

		// Service > Lizenzverwaltung: the mask opens with its search over the licences and saves when the counts fit.
		[Fact]
		public void LicenceAdministrationListsAndSaves()
		{
			int kunde = KundeMitBonität(1, 0m);
			mandant.Db.InsertValues("lizenzverwaltung", new Parameter("KundenID", kunde), new Parameter("aZPVersion", "4.2"), new Parameter("dateDatum", DateTime.Today));
			using (KundenModul.Lizenzverwaltung form = new KundenModul.Lizenzverwaltung(mandant.User))
			{
				form.Show();
				KundenModul.LizenzSuchPanel panel = Feld<KundenModul.LizenzSuchPanel>(form, "ucLizenzSuchPanel");
				panel.SucheBeginnen();
				Assert.Contains(System.Linq.Enumerable.Cast<ListViewItem>(panel.LizenzListView.Items), i => i.SubItems[2].Text == "4.2");
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
		}

		// Verkauf/Einkauf > Verträge: a new contract entered in the mask is saved with its number and name.
		[Theory]
		[InlineData(2)]
		[InlineData(1)]
		public void ContractEnteredIsSaved(int BereichID)
		{
			FiBuModul.Base.WaWiBereich Bereich = BereichID == 1 ? FiBuModul.Base.WaWiBereich.Einkauf : FiBuModul.Base.WaWiBereich.Verkauf;
			// the set-up is kept process-wide: read it from this client
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			string nr = new Random().Next(100000, 999999).ToString();
			using (WaWi.Belege.Verträge.VerträgeFormular form = new WaWi.Belege.Verträge.VerträgeFormular(Bereich))
			{
				form.Show();
				// the mask's LizenzTyp FastChange has no key here, so its Neu stays off: the test begins behind that check
				((ToolStripItem)typeof(WindowsControlLibrary.Base.ZephirBaseForm2).GetField("tsNeu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Enabled = true;
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbNummer").Text = nr;
				Feld<Control>(form, "tbBezeichnung").Text = "Wartung " + Bereich;
				Feld<ComboBox>(form, "cobBelegTyp").SelectedIndex = 0;
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Equal("Wartung " + Bereich, mandant.Db.getScalar("SELECT aBezeichnung FROM vertraege WHERE aNummer=@nr", new Parameter("nr", nr)));
		}

		// Verkauf > Verträge, a search text with the search field "Nummer" chosen: only the contract whose number holds the
		// text is listed, not the one whose name holds it.
		[Fact]
		public void ContractSearchInNumberFieldListsOnlyNumberMatches()
		{
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			string kennung = "K" + new Random().Next(100000, 999999).ToString();
			foreach (string[] vertrag in new[] { new[] { kennung, "Wartung" }, new[] { "N" + kennung.Substring(1), kennung } })
				mandant.Db.InsertValues("vertraege", new Parameter("aNummer", vertrag[0]), new Parameter("aBezeichnung", vertrag[1]),
					new Parameter("eWaWiBereich", FiBuModul.Base.WaWiBereich.Verkauf.ID), new Parameter("bAktiv", true), new Parameter("ePeriodenTyp", 3));
			using (WaWi.Belege.Verträge.VerträgeFormular form = new WaWi.Belege.Verträge.VerträgeFormular(FiBuModul.Base.WaWiBereich.Verkauf))
			{
				form.Show();
				WaWi.Belege.Verträge.VerträgeSuchPanel panel = Feld<WaWi.Belege.Verträge.VerträgeSuchPanel>(form, "ucSuchPanel");
				Feld<Control>(panel, "tbSuchText").Text = kennung;
				Feld<ComboBox>(panel, "cobSuchort").SelectedItem = "Nummer";
				panel.SucheBeginnen();
				Assert.Single(panel.VerträgeListView.Items);
				Assert.Equal(kennung, panel.VerträgeListView.Items[0].Text);
			}
		}

		// Rule (Verträge): an end before the start is marked, and the mark goes once the end is put right (the mask takes
		// the marks away by disposing its error provider).
		[Fact]
		public void ContractEndBeforeStartIsMarkedUntilPutRight()
		{
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			using (WaWi.Belege.Verträge.VerträgeFormular form = new WaWi.Belege.Verträge.VerträgeFormular(FiBuModul.Base.WaWiBereich.Verkauf))
			{
				form.Show();
				WindowsControlLibrary.FenvitoDatePicker ende = Feld<WindowsControlLibrary.FenvitoDatePicker>(form, "dateEnde");
				Feld<WindowsControlLibrary.FenvitoDatePicker>(form, "dateStart").FenvitoValue = new FenvitoDate(new DateTime(2026, 3, 1));
				foreach (int monat in new[] { 2, 4 })
				{
					ende.FenvitoValue = new FenvitoDate(new DateTime(2026, monat, 1));
					Aufrufen(form, "dateEnde_Validating", ende, new System.ComponentModel.CancelEventArgs());
					Assert.Equal(monat == 2, Feld<ErrorProvider>(form, "errorProvider1").GetError(ende) != "");
				}
			}
		}

		// A contract number with letters is refused while the numbering is numeric: nothing is saved.
		[Fact]
		public void AlphanumericContractNumberIsRefused()
		{
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			using (WaWi.Belege.Verträge.VerträgeFormular form = new WaWi.Belege.Verträge.VerträgeFormular(FiBuModul.Base.WaWiBereich.Verkauf))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbNummer").Text = "A12";
				Feld<Control>(form, "tbBezeichnung").Text = "Miete";
				Assert.False((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM vertraege WHERE aNummer='A12'")));
		}

		// Einkauf > Rechnungseingangsbuch, Verkauf > Rechnungsausgangsbuch: the book lists the invoices of its period and
		// totals them, a credit note of the sales book against the invoices.
		[Fact]
		public void InvoiceBookListsAndTotalsItsPeriod()
		{
			int periode = mandant.Db.InsertValues_ID("wawiauswertungsperiode", new Parameter("aBezeichnung", "2026"), new Parameter("JahrAnfang", 2026), new Parameter("MonatAnfang", 1), new Parameter("JahrEnde", 2026), new Parameter("MonatEnde", 12));
			mandant.Db.nonquery("UPDATE wawieinrichtung SET WaWiAuswertungsPeriodeID=@p", new Parameter("p", periode));
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			int kunde = KundeMitBonität(1, 0m);
			foreach (object[] beleg in new object[][] { new object[] { WindowsControlLibrary.Belege.BelegTyp.CO_AR_INVOICE, 100m, 19m }, new object[] { WindowsControlLibrary.Belege.BelegTyp.CO_AR_CREDIT, 50m, 9.5m } })
				mandant.Db.InsertValues("einkaufbeleg", new Parameter("BelegTyp", (int)beleg[0]), new Parameter("GeschaeftspartnerID", kunde), new Parameter("dateAusgang", new DateTime(2026, 3, 2)),
					new Parameter("fpGesamtwert", beleg[1]), new Parameter("fpSteuerBetrag", beleg[2]), new Parameter("belegNummer", (int)(decimal)beleg[1]));
			using (WaWiVerbuchen.RechnungsbuchFormular form = new WaWiVerbuchen.RechnungsbuchFormular(mandant.User, WaWi.Rechnungsbücher.VerbuchungsTyp.REAusgang))
			{
				form.Show();
				WaWiVerbuchen.RechnungsSuchPanel panel = Feld<WaWiVerbuchen.RechnungsSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				Assert.Equal(2, panel.BelegAnzahl);
				Assert.Equal(119m - 59.5m, panel.GesamtBrutto);
			}
		}

		// Post > Postbücher: a new entry entered in the mask is saved (toolbar path, no second "save?" prompt), read back
		// and listed by the search panel.
		[Fact]
		public void PostEntryEnteredInMaskIsSavedAndListed()
		{
			Postbuch1();
			string betreff = "Anfrage " + Guid.NewGuid().ToString("N").Substring(0, 6);
			int meldungen = 0;
			using (Timer schließer = MeldungenSchließen(() => meldungen++))
			using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<ComboBox>(form, "cobAdresstyp").SelectedItem = WaWi.Postbuch.PostAdresstyp.Sonstige;
				Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(form, "cobDokumenttyp").SetSelectedValueDBKey(1);
				Feld<Control>(form, "tbFirma").Text = "Muster GmbH";
				Feld<Control>(form, "tbBetreff").Text = betreff;
				Aufrufen(form, "DatensatzWurdeVerändert");
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.Equal(0, meldungen);
				Assert.False(Feld<bool>(form, "editiermodus"));
				WaWi.Postbuch.PostSuchPanel panel = Feld<WaWi.Postbuch.PostSuchPanel>(form, "ucSuchPanel");
				int id = Convert.ToInt32(mandant.Db.getScalar("SELECT PosteintragID FROM posteintraege WHERE aBetreff=@b", new Parameter("b", betreff)));
				Assert.Equal(betreff, panel.PostbuchListView.FindByTag(id).SubItems[5].Text);
			}
			Assert.Equal("Muster GmbH", mandant.Db.getScalar("SELECT aFirma FROM posteintraege WHERE aBetreff=@b", new Parameter("b", betreff)));
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT postbuchID FROM posteintraege WHERE aBetreff=@b", new Parameter("b", betreff))));
		}

		// Post > Postbücher: a new entry thrown away in the mask takes its reserved row out of the table and the list.
		[Fact]
		public void NewPostEntryDiscardedLeavesNoRow()
		{
			Postbuch1();
			int meldungen = 0;
			using (Timer schließer = MeldungenSchließen(() => meldungen++))
			using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				int id = Feld<WaWi.Postbuch.Postbucheintrag>(form, "aktEintrag").ID;
				Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM posteintraege WHERE PosteintragID=@id", new Parameter("id", id))));
				WaWi.Postbuch.PostSuchPanel panel = Feld<WaWi.Postbuch.PostSuchPanel>(form, "ucSuchPanel");
				Assert.NotNull(panel.PostbuchListView.FindByTag(id));
				Aufrufen(form, "VerwerfenAusführen");
				Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM posteintraege WHERE PosteintragID=@id", new Parameter("id", id))));
				Assert.Null(panel.PostbuchListView.FindByTag(id));
			}
			Assert.Equal(0, meldungen);
		}

		// Post > Postbücher, Weiterleiten: with the entry loaded for forwarding, the mask's document control holds all of
		// the entry's attachments (the forward copies each of them), not only the one selected.
		[Fact]
		public void PostEntryLoadedForForwardingHoldsAllAttachments()
		{
			Postbuch1();
			WaWi.Postbuch.Postbucheintrag eintrag = new WaWi.Postbuch.Postbucheintrag(mandant.User);
			eintrag.Postbuch = new WaWi.Postbuch.Postbuch(mandant.User, 1);
			eintrag.Dokumenttyp = 1;
			eintrag.Firma = "Muster GmbH";
			eintrag.Betreff = "Anhänge";
			eintrag.Save();
			foreach (string datei in new[] { "Angebot.pdf", "Plan.dwg" })
				mandant.Db.InsertValues("postbuchdokumente", new Parameter("DOKUMENTENID", eintrag.ID), new Parameter("ADATEINAME", datei), new Parameter("APFAD", datei));
			using (Timer schließer = MeldungenSchließen(() => { }))
			using (PostbuchModul.PostbuchFormular form = new PostbuchModul.PostbuchFormular(mandant.User))
			{
				form.Show();
				WaWi.Postbuch.PostSuchPanel panel = Feld<WaWi.Postbuch.PostSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				panel.PostbuchListView.SetFocusSelection(panel.PostbuchListView.FindByTag(eintrag.ID), true);
				// what Weiterleiten does before it copies the attachments
				typeof(PostbuchModul.PostbuchFormular).GetField("bearbeiten", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true);
				Aufrufen(form, "MaskenLaden");
				DatabaseLibrary.ZephirDataTable anhänge = Assert.IsAssignableFrom<DatabaseLibrary.ZephirDataTable>(Feld<WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocControl>(form, "docControl1").DocDataTable);
				Assert.Equal(2, anhänge.RowCount);
			}
		}

		// Post > Einrichtung > Postbuch: a post book's name changed in the set-up mask is saved.
		[Fact]
		public void PostBookRenamedInSetupIsSaved()
		{
			Postbuch1();
			int bereich = mandant.Db.InsertValues_ID("bereiche", new Parameter("aBez", "Einkauf"), new Parameter("lft", 3), new Parameter("rgt", 4), new Parameter("root", 3));
			int id = mandant.Db.InsertValues_ID("postbuecher", new Parameter("BereichID", bereich), new Parameter("aBezeichnung", "Einkauf"), new Parameter("Nummer", 2));
			using (PostbuchModul.PostEinrichtungFormular form = new PostbuchModul.PostEinrichtungFormular(mandant.User))
			{
				form.Show();
				ListView lv = Feld<WaWi.Postbuch.PostEinrichtungSuchPanel>(form, "ucSuchPanel").PostbücherListView;
				System.Linq.Enumerable.First(System.Linq.Enumerable.Cast<ListViewItem>(lv.Items), i => (int)i.Tag == id).Selected = true;
				Aufrufen(form, "Bearbeiten");
				Feld<Control>(form, "tbBezeichnung").Text = "Einkauf Nord";
				Aufrufen(form, "DatensatzWurdeVerändert");
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Contains("Einkauf Nord", (string)mandant.Db.getScalar("SELECT aBezeichnung FROM postbuecher WHERE PostbuchID=@id", new Parameter("id", id)));
		}

		// Lizenzverwaltung: more terminal licences than WaWi licences are refused, and the terminal field is marked.
		[Fact]
		public void MoreTerminalThanWaWiLicencesAreRefused()
		{
			using (KundenModul.Lizenzverwaltung form = new KundenModul.Lizenzverwaltung(mandant.User))
			{
				form.Show();
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "itbHP_WaWi").Value = 5;
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "itbHP_Terminal").Value = 7;
				Assert.False((bool)Aufrufen(form, "CheckLizenzen"));
				Assert.NotEqual("", Feld<ErrorProvider>(form, "errorProvider1").GetError(Feld<Control>(form, "itbHP_Terminal")));
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "itbHP_Terminal").Value = 5;
				Assert.True((bool)Aufrufen(form, "CheckLizenzen"));
			}
		}

		// Post > Einrichtung > Postbuch: a second post book in an area that has one is refused.
		[Fact]
		public void SecondPostBookInAreaIsRefused()
		{
			Postbuch1();
			int id = mandant.Db.InsertValues_ID("postbuecher", new Parameter("BereichID", 1), new Parameter("aBezeichnung", "Zweites"), new Parameter("Nummer", 3));
			using (PostbuchModul.PostEinrichtungFormular form = new PostbuchModul.PostEinrichtungFormular(mandant.User))
			{
				form.Show();
				ListView lv = Feld<WaWi.Postbuch.PostEinrichtungSuchPanel>(form, "ucSuchPanel").PostbücherListView;
				System.Linq.Enumerable.First(System.Linq.Enumerable.Cast<ListViewItem>(lv.Items), i => (int)i.Tag == id).Selected = true;
				Aufrufen(form, "Bearbeiten");
				Feld<Control>(form, "tbBezeichnung").Text = "Zweites Postbuch";
				Aufrufen(form, "DatensatzWurdeVerändert");
				Assert.False((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Equal("Zweites", mandant.Db.getScalar("SELECT aBezeichnung FROM postbuecher WHERE PostbuchID=@id", new Parameter("id", id)));
		}

		/// <summary>The general post book (ID 1, all rights for every user) in area 1, and the document type letter.</summary>
		private void Postbuch1()
		{
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM bereiche WHERE BereicheID=1")) == 0)
				mandant.Db.InsertValues("bereiche", new Parameter("BereicheID", 1), new Parameter("aBez", "Verwaltung"), new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", 1));
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM postbuecher WHERE PostbuchID=1")) == 0)
				mandant.Db.InsertValues("postbuecher", new Parameter("PostbuchID", 1), new Parameter("BereichID", 1), new Parameter("aBezeichnung", "Allgemein"), new Parameter("Nummer", 1), new Parameter("Soforteintrag", 2));
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM postdokumenttyp")) == 0)
				mandant.Db.InsertValues("postdokumenttyp", new Parameter("PostdokumenttypID", 1), new Parameter("aBezeichnung", "Brief"));
		}

		// Einkauf > Einrichtung: a deadline changed in the mask is saved (the price-request deadline from its own box);
		// a second change is thrown away by Verwerfen, the stored value stays and is shown again.
		[Fact]
		public void EinrichtungSpeichertFristUndVerwirftOhneSpeichern()
		{
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			using (WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular form = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(mandant.User, WaWi.Belege.Base.EinkaufVerkauf.Einkauf))
			{
				form.Show();
				Aufrufen(form, "Bearbeiten");
				Feld<CheckBox>(form, "cbPreisanfragefrist").Checked = true;
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbPreisanfragefrist").Value = 5;
				Feld<CheckBox>(form, "cbBestellbestätigungsfrist").Checked = false;
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.Equal(5, Convert.ToInt32(mandant.Db.getScalar("SELECT PreisanfrageBestaetigungsfrist FROM wawieinrichtung")));

				Aufrufen(form, "Bearbeiten");
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbPreisanfragefrist").Value = 9;
				Aufrufen(form, "VerwerfenAusführen");
				Assert.Equal(5, Convert.ToInt32(mandant.Db.getScalar("SELECT PreisanfrageBestaetigungsfrist FROM wawieinrichtung")));
				Assert.Equal(5, Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbPreisanfragefrist").Value);
			}
		}

		// Verkauf > Einrichtung: a month of 13 in the Vertreter settlement period is refused as an input error (one message,
		// Speichern returns false, no period is stored) instead of ending the save with an exception.
		[Fact]
		public void EinrichtungLehntMonat13AlsEingabefehlerAb()
		{
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			int perioden = Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM vertreterprovisionberechnungperiode"));
			int meldungen = 0;
			using (Timer schließer = MeldungenSchließen(() => meldungen++))
			using (WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular form = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(mandant.User, WaWi.Belege.Base.EinkaufVerkauf.Verkauf))
			{
				form.Show();
				Aufrufen(form, "Bearbeiten");
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbMonatBis").Value = 13;
				Assert.False((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.Equal(1, meldungen);
				Aufrufen(form, "VerwerfenAusführen");
			}
			Assert.Equal(perioden, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM vertreterprovisionberechnungperiode")));
		}

		// Verkauf > Provisionsgruppen: a group without Bezeichnung is refused, one with it is saved; in edit mode its rates
		// list takes new rates.
		[Fact]
		public void ProvisionsgruppeBrauchtBezeichnung()
		{
			using (ProvisionsgruppenModul.ProvisionsgruppenFormular form = new ProvisionsgruppenModul.ProvisionsgruppenFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Assert.False((bool)Aufrufen(form, "Speichern"));
				Feld<TextBox>(form, "tbBezeichnung").Text = "Innendienst";
				Assert.True((bool)Aufrufen(form, "Speichern"));
				Assert.Equal("Innendienst", mandant.Db.getScalar("SELECT aBezeichnung FROM provisionsgruppen ORDER BY ProvisionsgruppenID DESC LIMIT 1"));
				Assert.False(Feld<WindowsControlLibrary.SpecialControls.EditableListView>(form, "lvProvisionsgruppenEintrag").Protected);
			}
		}

		// Verkauf > Verkaufsbelege, a document: "Belegstruktur anzeigen" of the lines' right-click menu and of Abschließen
		// opens the document structure.
		[Fact]
		public void BelegstrukturÖffnetAusZeilenmenüUndAbschließen()
		{
			WaWi.Belege.Base.BelegBase auftrag = WaWi.Belege.Base.Belege.BelegErzeugen(WindowsControlLibrary.Belege.BelegTyp.Auftrag);
			auftrag.Save();
			auftrag.LeaveEditmode();
			int geöffnet = 0;
			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(auftrag))
			using (Timer schließer = new Timer { Interval = 100 })
			{
				schließer.Tick += (o, e) =>
				{
					foreach (Form offen in Application.OpenForms)
						if (offen is WaWi.Belege.BaseGUI.BelegstrukturFormular)
						{
							geöffnet++;
							offen.Close();
							return;
						}
				};
				form.Show();
				schließer.Start();
				Feld<MenuItem>(form, "miVorbelegeKontextmenü2").PerformClick();
				Feld<ToolStripMenuItem>(form, "miVorbelege").PerformClick();
			}
			Assert.Equal(2, geöffnet);
		}
	}
}
