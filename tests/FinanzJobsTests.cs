using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using Xunit;
using B = Tests.BuchungTests;

namespace Tests
{
	/// <summary>The finance screens on a set-up bookkeeping (BuchungTests.Buchhaltung).</summary>
	public class FinanzJobsTests
	{
		/// <summary>A cash sheet of the cash book on account 1000 with one expense of 119 on office supplies (input-tax key).</summary>
		private static BuchungModul.KassenblattFormular Kassenblatt(B.Buchhaltung b)
		{
			SachKonto kasse = B.Buchhaltung.Konto(1000, "Kasse", KontoFunktion.Geldkonto);
			B.Buchhaltung.Konto(4930, "Bürobedarf", KontoFunktion.Vorst);
			b.M.Db.Conn.nonquery("UPDATE sachkonto SET StSchl=" + b.Vst + " WHERE Nummer=4930");
			int jahrID = Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
			int buchID = b.M.Db.Conn.InsertValues_ID("kassenbuch", new Parameter("Nummer", 1), new Parameter("aBezeichnung", "Hauptkasse"),
				new Parameter("KontoID", kasse.ID), new Parameter("JahrID", jahrID), new Parameter("fpAnfangsbestand", 500m), new Parameter("fpEndbestand", 500m));
			BuchungModul.KassenblattFormular form = new BuchungModul.KassenblattFormular(b.User);
			form.Show();
			// the mask's right given by hand (without its licence it stores nothing)
			new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet(form.PermSet.Rolle, CallaTia.LizenzTyp.Init, false, form);
			form.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(b.User, buchID);
			B.Aufrufen(form, "Neu");
			B.Feld<ComboBox>(form, "cobEinnahmeAusgabe").SelectedItem = ReWeModul.Kassenbuch.EinnahmeAusgabeTyp.Ausgabe;
			Erfassen(form, 4930, 119m);
			return form;
		}

		private static bool Erfassen(BuchungModul.KassenblattFormular form, int konto, decimal betrag)
		{
			B.Feld<SachKontoPicker>(form, "ucGegenkonto").Konto = SachKonto.SachKontoLaden(konto);
			B.Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBetrag").Value = betrag;
			return (bool)B.Aufrufen(form, "BelegErfassen");
		}

		/// <summary>The booking step behind the session dialog (KassenblattVerbuchenVerwaltung) with the session it returns.</summary>
		internal static bool Verbuchen(BuchungModul.KassenblattFormular form, ReWeModul.Sitzung.Sitzung sitzung)
		{
			return (bool)typeof(BuchungModul.KassenblattFormular).GetMethod("Verbuchen", BindingFlags.NonPublic | BindingFlags.Instance, null,
				new[] { typeof(ReWeModul.Sitzung.Sitzung) }, null).Invoke(form, new object[] { sitzung });
		}

		// Job: Rechnungswesen > Kassenbuchung: an expense of the sheet takes the input-tax key of its account and the tax
		// in its gross amount; booked in a session, it is a booking of the cash entry (net, input tax, cash) and the sheet
		// and entry are marked booked.
		[Fact]
		public void CashSheetIsBookedWithTax()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			using (BuchungModul.KassenblattFormular form = Kassenblatt(b))
			{
				Assert.Equal(b.Vst, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT SteuerschluesselID FROM kassenbeleg")));
				Assert.Equal(19m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpSteuerBetrag FROM kassenbeleg")));
				Assert.True(Verbuchen(form, new ReWeModul.Sitzung.Sitzung(b.User)));
				int beleg = Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT KassenbelegID FROM kassenbeleg"));
				Assert.Equal(beleg, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT KassenbelegID FROM buchung WHERE eHerkunft=" + (int)Herkunft.Kasse)));
				Assert.Equal(100m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=4930")));
				Assert.Equal(19m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1576")));
				Assert.Equal(119m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1000")));
				Assert.Equal(1, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT bVerbucht FROM kassenbeleg")));
				Assert.Equal(1, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT bVerbucht FROM kassenblatt")));
			}
		}

		// Rule (Standardbuchung): the booking of a cash entry (which has no second document number) is shown with its
		// document date, tax key and clerk.
		[Fact]
		public void CashBookingIsShownInTheBookingForm()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			using (BuchungModul.KassenblattFormular kasse = Kassenblatt(b))
			{
				Assert.True(Verbuchen(kasse, new ReWeModul.Sitzung.Sitzung(b.User)));
				int buchung = Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT BuchungID FROM buchung WHERE eHerkunft=" + (int)Herkunft.Kasse));
				using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(b.User, 0, null))
				{
					form.Show();
					typeof(BuchungModul.StandardbuchungFormular).GetMethod("BuchungAusgewählt", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(form, new object[] { buchung });
					Assert.Equal(Convert.ToDateTime(b.M.Db.Conn.getScalar("SELECT dateBelegDatum FROM buchung WHERE BuchungID=" + buchung)).Date,
						B.Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "tbBelegdatum").Value.Date);
					Assert.Equal(b.Vst, B.Feld<FiBuModul.SteuerschlüsselPicker>(form, "ucStSchl1").StSchlID);
					Assert.Equal("zephir_test", B.Feld<Control>(form, "tbBearbeiter").Text);
				}
			}
		}

		// Rule: an entry selected before booking is changed (its tax follows the new account's key: none on a
		// revenue account without tax key) or deleted; once the sheet is booked it is not deleted.
		[Fact]
		public void CashEntryIsEditedOrDeletedOnlyUntilBooked()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			using (BuchungModul.KassenblattFormular form = Kassenblatt(b))
			{
				ListView belege = B.Feld<ListView>(form, "lvBelege");
				belege.Items[0].Selected = true;
				Assert.True(Erfassen(form, 8400, 50m));
				Assert.Equal(1, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT COUNT(*) FROM kassenbeleg")));
				Assert.Equal(0m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpSteuerBetrag FROM kassenbeleg")));
				Assert.Equal(450m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpEndbestand FROM kassenblatt")));
				belege.Items[0].Selected = true;
				Assert.True((bool)B.Aufrufen(form, "BelegLöschen"));
				Assert.Equal(0, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT COUNT(*) FROM kassenbeleg")));
				Assert.True(Erfassen(form, 4930, 119m));
				Assert.True(Verbuchen(form, new ReWeModul.Sitzung.Sitzung(b.User)));
				belege.Items[0].Selected = true;
				Assert.False((bool)B.Aufrufen(form, "BelegLöschen"));
				Assert.Equal(1, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT COUNT(*) FROM kassenbeleg")));
			}
		}

		// Job: Umsatzsteuer-Voranmeldung, quarterly as the set-up files it: the return of the first quarter sums the
		// bookings of January to March on the accounts of its layout (not April's), is saved with its interval and is
		// opened again from the list with its saved amounts.
		[Fact]
		public void QuarterlyReturnSumsItsThreeMonthsAndIsReopened()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			{
				DB_Connection db = b.M.Db.Conn;
				int jahrID = Convert.ToInt32(db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
				foreach (int monat in new[] { 1, 2 })
					db.InsertValues("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", monat), new Parameter("Jahr", 2026), new Parameter("Quartal", 1));
				db.nonquery("UPDATE buchungsperiode SET bGesperrt=Quartal=1");
				db.nonquery("UPDATE fibuparameter SET eUSTVoranmeldung=" + Abrechnungsintervall.Vierteljährliche.ID);
				db.nonquery("UPDATE sachkonto SET bUSTVA=1 WHERE Nummer=8400");
				// the return names the client's tax office
				db.nonquery("UPDATE mandant SET BUFANr='2613'");
				db.InsertValues("finanzaemter", new Parameter("BUFA_Nr", "2613"), new Parameter("Finanzamtsname", "Karlsruhe-Stadt"));
				int position = db.InsertValues_ID("ustpositionen", new Parameter("aBezeichnung", "Umsätze"), new Parameter("UstPosition", "1"), new Parameter("UStZeile", 20),
					new Parameter("UStSpalte", 1), new Parameter("Kennzahl", 81), new Parameter("Jahr", 2026), new Parameter("eTyp", 0), new Parameter("eSKR", SachKontoRahmen.SKR03.ID));
				db.nonquery("INSERT INTO ustvakontozuordnung (UStID, SkID) SELECT " + position + ", SachkontoID FROM sachkonto WHERE Nummer=8400");
				foreach (var (monat, betrag) in new[] { (1, 100m), (3, 1000m), (4, 500m) })
				{
					int buchung = db.InsertValues_ID("buchung", new Parameter("PeriodeID", db.getScalar("SELECT PeriodeID FROM buchungsperiode WHERE Monat=" + monat)));
					db.nonquery("INSERT INTO buchungsvorgang (BuchungID, KontoID, Konto, eKontoArtKonto, fpUmsatzHaben) SELECT " + buchung + ", SachkontoID, 8400, "
						+ KontoArt.Sachkonto.ID + ", " + betrag + " FROM sachkonto WHERE Nummer=8400");
				}
				B.Buchhaltung.Zurücksetzen();
				using (var form = new PeriodenAbschluss.UStVAFormular(b.User))
				{
					form.Show();
					LizenzMaskenTests.RechtGeben(form);
					Assert.Equal(Abrechnungsintervall.Vierteljährliche, form.Intervall);
					form.PeriodeID = 202601;
					form.Berechnen();
					Assert.Equal(1100m, form.Meldung.UstVAListPos.Single(x => x.Kennzahl == 81).Betrag);
					form.Speichern();
				}
				Assert.Equal("1/3", Convert.ToString(db.getScalar("SELECT CONCAT(Periode,'/',eTyp) FROM ustva")));
				using (var form = new PeriodenAbschluss.UStVAFormular(b.User))
				{
					form.Show();
					B.Feld<ListView>(form, "lvMeldungen").Items[0].Selected = true;
					Assert.False(form.Meldung.IsNew);
					Assert.Equal(1100m, form.Meldung.UstVAListPos.Single(x => x.Kennzahl == 81).Betrag);
				}
			}
		}

		// Job: Sachkonten: the tax key, the automatic-account and balance-carry-over flags entered on the mask are saved
		// with the account.
		[Fact]
		public void LedgerAccountKeepsTaxKeyAndFlags()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			{
				using (SachKontoFormular form = new SachKontoFormular(b.User))
				{
					form.Show();
					FiBuTests.Freigeben(form, "tsNeu");
					B.Aufrufen(form, "Neu");
					B.Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbNummer").Value = 4930;
					B.Feld<Control>(form, "tbBezeichnung").Text = "Bürobedarf";
					B.Feld<FiBuModul.SteuerschlüsselPicker>(form, "ucStSchl").Steuerschlüssel = new FiBuModul.Steuerschlüssel.Steuerschlüssel(b.User, b.Vst);
					B.Feld<CheckBox>(form, "cbAutomatik").Checked = true;
					B.Feld<CheckBox>(form, "cbSaldoübernahme").Checked = true;
					Assert.True((bool)B.Aufrufen(form, "Speichern"));
				}
				Assert.Equal(b.Vst + "/1/1", Convert.ToString(b.M.Db.Conn.getScalar("SELECT CONCAT(StSchl,'/',bDatevAutomatikkonto,'/',bSaldouebernahme) FROM sachkonto WHERE Nummer=4930")));
			}
		}

		// Rule: the decimal places of production quantities, sales prices and times are read as settings of their own;
		// production prices without one take those of unit prices.
		[Fact]
		public void ProductionSalesAndTimeDecimalsAreOwnSettings()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("zephireinrichtung", new Parameter("MengenangabenNKS", 3), new Parameter("EinzelpreiseNKS", 2),
					new Parameter("MengenangabenNKS_PPS", 4), new Parameter("EinzelpreiseNKS_VK", 3), new Parameter("ZeitangabenNKS", 1));
				var e = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung(m.User);
				Assert.Equal(new[] { 3, 4, 2, 3, 1 }, new[] { e.MengenangabenNKS, e.MengenAngabenNKS_PPS, e.EinzelpreiseNKS_PPS, e.EinzelpreiseNKS_VK, e.ZeitangabenNKS });
			}
		}

		// Job: Datei > Stammdaten > Orte: a place saved with its country and a federal state of that country keeps the
		// state and shows it again.
		[Fact]
		public void PlaceKeepsItsFederalState()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("land", new Parameter("LandID", 1), new Parameter("aLandname", "Deutschland"));
				int bw = m.Db.Conn.InsertValues_ID("bundesland", new Parameter("LandID", 1), new Parameter("aBundname", "Baden-Württemberg"));
				using (Stammdaten.Orte.OrteFormular form = new Stammdaten.Orte.OrteFormular())
				{
					typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
					B.Feld<TextBox>(form, "tbOrt").Text = "Karlsruhe";
					B.Feld<ComboBox>(form, "cobLand").SelectedIndex = 1;
					B.Feld<ComboBox>(form, "cobBundesland").SelectedIndex = 1;
					form.Speichern();
					Assert.Equal(bw, Convert.ToInt32(m.Db.Conn.getScalar("SELECT BundID FROM ort WHERE aOrt='Karlsruhe'")));
					Assert.Equal("Baden-Württemberg", B.Feld<ComboBox>(form, "cobBundesland").Text);
				}
			}
		}

		// Job: Datei > Dienste > Customizing > Dynamische Steuerelemente: Neu, the control's place and caption entered,
		// then Speichern saves a new dynamic control.
		[Fact]
		public void NewDynamicControlIsSaved()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (Fenvito.Customizing.DynSynapseForm form = new Fenvito.Customizing.DynSynapseForm(m.User))
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				form.Neu();
				TextBox[] ort = B.Feld<TextBox[]>(form, "tbOrt");
				ort[1].Text = "KundenMaske";
				ort[4].Text = "lbHinweis";
				B.Feld<TextBox>(form, "tbBeschriftung").Text = "Nur Vorkasse";
				form.Speichern();
				Assert.Equal("KundenMaske/lbHinweis/Nur Vorkasse", Convert.ToString(m.Db.Conn.getScalar("SELECT CONCAT(aFormular,'/',aName,'/',aBeschriftung) FROM dynsynapse")));
				Assert.Single(form.Liste.Items);
			}
		}

		// Job: Datei > Export > FIBU Datenexport > Export Buchungen: the screen reads and offers the bookings alone.
		[Fact]
		public void BookingExportOffersBookingsAlone()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			using (ReWeModul.Buchung.Export.BuchungenExportFormular form = new ReWeModul.Buchung.Export.BuchungenExportFormular(CallaTia.LizenzTyp.FiBu, "28"))
			{
				Assert.False(B.Feld<CheckBox>(form, "cbGeschäftsPartner").Checked || B.Feld<CheckBox>(form, "cbZahlungen").Checked || B.Feld<CheckBox>(form, "cbSteuerSchlüssel").Checked);
				Assert.Equal(new[] { "tpBuchungen" }, B.Feld<TabControl>(form, "tcFiBuDaten").TabPages.Cast<TabPage>().Select(t => t.Name));
			}
		}

		// Job: Rechnungswesen > Auswertungen > Kontenblätter prints, as the cost-centre account sheets do, the chosen
		// account of the periods, or without a choice all ledger accounts from the first to the last.
		[Fact]
		public void AccountSheetsPrintTheChosenOrAllAccounts()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			using (AuswertungModul.KontenblätterFormular form = new AuswertungModul.KontenblätterFormular(b.User))
			{
				form.Show();
				object Wert(string name) => ((System.Collections.ArrayList)B.Aufrufen(form, "DruckParameter")).Cast<FormularModul.FormParam>().Single(p => p.name == name).val;
				Assert.Equal(new object[] { b.März, 1200, 8400 }, new[] { Wert("PeriodeID1"), Wert("KontoID1"), Wert("KontoID2") });
				ListView konten = B.Feld<AuswertungModul.KontenSuchPanel>(form, "ucSuchPanel").SachKontoListView;
				konten.Items.Cast<ListViewItem>().Single(i => i.Text == "4900").Selected = true;
				Assert.Equal(new object[] { 4900, 4900 }, new[] { Wert("KontoID1"), Wert("KontoID2") });
			}
		}

		// Rule: an account number typed into the ledger-account picker (the cash entry's contra account) finds the
		// account of that number.
		[Fact]
		public void AccountNumberTypedIntoPickerFindsItsAccount()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			using (SachKontoPicker picker = new SachKontoPicker { User = b.User })
			{
				B.Feld<TextBox>(picker, "tbNummer").Text = "8400";
				Assert.True(picker.ValidateAndAcceptChanges());
				Assert.Equal("Erlöse 19 % USt", picker.Konto.Bezeichnung);
			}
		}

		// Job: Management > Aufgaben: a task entered with assignee, project, start and end dates and planned hours keeps them
		// (a new task is created with the default assignee and then given the one chosen).
		[Fact]
		public void TaskKeepsAssigneeProjectDateAndHours()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("kategorien", new Parameter("KategorienID", 7), new Parameter("aBez", "Aufgaben"), new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", 7));
				m.Db.Conn.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 1), new Parameter("Jahr", 2026));
				m.Db.Conn.InsertValues("personal", new Parameter("PersID", 1), new Parameter("aName", "Bearbeiter"), new Parameter("UJahresabschlussID", 1));
				m.Db.Conn.InsertValues("personal", new Parameter("PersID", 2), new Parameter("aName", "Meier"), new Parameter("aVName", "Anna"), new Parameter("UJahresabschlussID", 1),
					new Parameter("bMitarbeiternochaktiv", true));
				int projekt = m.Db.Conn.InsertValues_ID("projekte", new Parameter("Nummer", 20), new Parameter("aBezeichnung", "Messe"));
				using (ProjektModul.Aufgaben.AufgabenFormular form = new ProjektModul.Aufgaben.AufgabenFormular())
				{
					form.Show();
					B.Feld<TextBox>(form, "tbBezeichnung").Text = "Stand aufbauen";
					B.Feld<ComboBox>(form, "cobBearbeiter").SelectedIndex = 1;
					B.Feld<ComboBox>(form, "cobProjekt").SelectedIndex = 1;
					DateTimePicker start = B.Feld<DateTimePicker>(form, "dtStart");
					start.Value = new DateTime(2026, 3, 2);
					start.Checked = true;
					B.Feld<DateTimePicker>(form, "dtAbschluss").Value = new DateTime(2026, 3, 6);
					B.Feld<DateTimePicker>(form, "dtAbschluss").Checked = true;
					B.Feld<NumericUpDown>(form, "numStunden").Value = 12.5m;
					form.Speichern();
					ProjektModul.Aufgaben.Aufgabe a = new ProjektModul.Aufgaben.Aufgabe(form.AktuelleID);
					Assert.Equal(new object[] { 2, projekt, new DateTime(2026, 3, 2), new DateTime(2026, 3, 6), 12.5m },
						new object[] { a.Bearbeiter.ID, a.Projekt.ID, a.Start.Date, a.Abschluss.Date, a.StundenSoll });
				}
			}
		}

		// Job: Datei > Dienste > Mehrwertsteuerumstellung: the changeover of the normal rate (19 to 16) makes the new
		// input-tax key under the key number given, with the new input-tax account created as a copy of the old one, and
		// makes them the set-up's standard key and account.
		[Fact]
		public void VatChangeoverMakesNewKeyWithNewAccount()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			{
				b.M.Db.Conn.nonquery("UPDATE fibuparameter SET KontoVorsteuer=(SELECT SachkontoID FROM sachkonto WHERE Nummer=1576)");
				B.Buchhaltung.Zurücksetzen();
				var umstellung = new WaWi.MehrwertsteuerUmstellung.Mehrwertsteuerumstellung(false, FiBuParameter.GetFibuParameter())
				{
					AlterSteuersatz = 19m, NeuerSteuersatz = 16m, StSchlNrEinkaufNeu = 508, VorsteuerAlt = 1576, VorsteuerNeu = 1575
				};
				umstellung.ÜbernehmenInFiBu();
				DB_Connection db = b.M.Db.Conn;
				int konto = Convert.ToInt32(db.getScalar("SELECT SachkontoID FROM sachkonto WHERE Nummer=1575"));
				Assert.Equal("Vorsteuer 16%", Convert.ToString(db.getScalar("SELECT aBezeichnung FROM sachkonto WHERE Nummer=1575")));
				Assert.Equal("16.000000/" + konto, Convert.ToString(db.getScalar("SELECT CONCAT(fpSteuersatz,'/',VstKonto) FROM steuerschluessel WHERE Nummer=508")));
				Assert.Equal(db.getScalar("SELECT CONCAT(SteuerschluesselID,'/',VstKonto) FROM steuerschluessel WHERE Nummer=508"),
					db.getScalar("SELECT CONCAT(StSchlEinkaufID,'/',KontoVorsteuer) FROM fibuparameter"));
			}
		}
	}
}
