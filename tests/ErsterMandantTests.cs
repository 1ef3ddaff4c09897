using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Sachkonto;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>
	/// What the rows of erster_mandant.sql that the program reads by a fixed name or ID let a user do on the first client
	/// as the README makes it (a client of its own: the bookkeeping gets set up here).
	/// </summary>
	public class ErsterMandantTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public ErsterMandantTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Rechnungswesen > Einrichtung > Finanzbuchhaltung saves with the chart's default tax keys (19 sales, 519
		// purchase); then Sachkonten > Neu makes an account with the chart's null tax key.
		[Fact]
		public void BookkeepingSetupSavesAndAnAccountIsMade()
		{
			using (Form form = new FiBuModul.FiBuEinrichtungDialog(mandant.User, false))
			{
				form.Show();
				Assert.True((bool)form.GetType().GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			}
			DB_Connection db = mandant.User.Datenbankverbindung;
			Assert.Equal("19 519", db.gettext("SELECT CONCAT(v.Nummer, ' ', e.Nummer) FROM fibuparameter f JOIN steuerschluessel v ON v.SteuerschluesselID=f.StSchlVerkaufID "
				+ "JOIN steuerschluessel e ON e.SteuerschluesselID=f.StSchlEinkaufID WHERE f.FiBuParameterID=1 AND f.bEingerichtet=1"));
			SachKonto konto = new SachKonto();
			konto.KontoNr = 1200;
			konto.Bezeichnung = "Bank";
			Assert.Equal(0, konto.Steuerschlüssel.StSchlNr);
			konto.Save_and_LeaveEditmode();
			Assert.Equal("Bank", new SachKonto(konto.ID).Bezeichnung);
			// a second account 1200 of the chart is refused by the database, as the save expects
			SachKonto zweites = new SachKonto();
			zweites.KontoNr = 1200;
			Assert.Throws<ApplicationException>(() => zweites.Save_and_LeaveEditmode());
		}

		// What a new user does first: the invoice book opens on the shipped evaluation period; a cash entry takes
		// an account of the chart as counter account (its null tax key), and one on an account without a tax key is refused
		// without leaving an empty entry; the post book's contact is saved with the contact type it names; a customer's
		// contact saved without salutation and title loads again; after Personal > Einrichtung has saved the booking month
		// it offers, an attendance of today is saved.
		[Fact]
		public void NewClientOpensBooksCashPostContactsAndAttendance()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			Func<object, string, object> feld = (o, n) => o.GetType().GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
			Func<object, string, object> aufrufen = (o, n) => o.GetType().GetMethod(n, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(o, null);
			using (Form buch = new WaWiVerbuchen.RechnungsbuchFormular(mandant.User, WaWi.Rechnungsbücher.VerbuchungsTyp.REAusgang))
				Assert.Equal(DateTime.Today.Year, ((WaWiVerbuchen.RechnungsSuchPanel)feld(buch, "ucSuchPanel")).Periode.JahrAnfang);

			int kassenbuch = db.InsertValues_ID("kassenbuch", new Parameter("Nummer", 1), new Parameter("aBezeichnung", "Hauptkasse"), new Parameter("JahrID", 1),
				new Parameter("KontoID", SachKonto.SachKontoLaden(1000).ID), new Parameter("fpAnfangsbestand", 500m), new Parameter("fpEndbestand", 500m));
			db.InsertValues("sachkonto", new Parameter("Nummer", 4930), new Parameter("aBezeichnung", "Bürobedarf"), new Parameter("SKRNummer", 3), new Parameter("StSchl", DBNull.Value));
			using (BuchungModul.KassenblattFormular kasse = new BuchungModul.KassenblattFormular(mandant.User))
			{
				kasse.Show();
				// the mask's right given by hand (without its licence it stores nothing)
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet(kasse.PermSet.Rolle, CallaTia.LizenzTyp.Init, false, kasse);
				kasse.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, kassenbuch);
				aufrufen(kasse, "Neu");
				foreach (int nummer in new[] { 8400, 4930 })
				{
					((SachKontoPicker)feld(kasse, "ucGegenkonto")).Konto = SachKonto.SachKontoLaden(nummer);
					((WindowsControlLibrary.SpecialControls.DecimalTextBox)feld(kasse, "tbBetrag")).Value = 119m;
					Assert.Equal(nummer == 8400, (bool)aufrufen(kasse, "BelegErfassen"));
				}
			}
			Assert.Equal("S 8400", db.gettext("SELECT GROUP_CONCAT(aGegenkontoNr) FROM kassenbeleg"));

			WaWi.Geschäftspartner.MarketingModul.Kontakt kontakt = new WaWi.Geschäftspartner.MarketingModul.Kontakt(mandant.User) { Firma = "Meier GmbH", Kontaktart = "E-Mail" };
			kontakt.Save();
			Assert.Equal("E-Mail", new WaWi.Geschäftspartner.MarketingModul.Kontakt(mandant.User, kontakt.ID).Kontaktart);

			int kunde = db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("Nummer", 10001), new Parameter("aFirm1", "Muster GmbH"),
				new Parameter("AnschriftID", db.InsertValues_ID("anschrift", new Parameter("LandID", 1))));
			WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner ansprechpartner = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(new WaWi.Geschäftspartner.Kunden(kunde))
				{ Vorname = "Eva", Nachname = "Berg" };
			ansprechpartner.Save();
			Assert.Equal("Berg", new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(mandant.User, ansprechpartner.ID).Nachname);

			using (Form einrichtung = new PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog(mandant.User, true))
				Assert.True((bool)aufrufen(einrichtung, "Speichern"));
			int persID = db.InsertValues_ID("personal", new Parameter("Nummer", 1), new Parameter("aName", "Muster"), new Parameter("bMitarbeiternochaktiv", true),
				new Parameter("SchichtModellSetID", db.InsertValues_ID("schichtmodellset")));
			PersonalModul.Personal personal = new PersonalModul.Personal(persID);
			using (Form anwesenheit = new PersonalModul.Arbeitszeiterfassung.AnwesenheitDialog(new PersonalModul.Arbeitszeiterfassung.Anwesenheit(personal), personal))
			using (Timer timer = new Timer { Interval = 200 })
			{
				int ticks = 0;
				timer.Tick += delegate
				{
					// asked whether to go on although the day is no regular working day: yes
					foreach (Form frage in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						frage.DialogResult = DialogResult.Yes;
					if (++ticks == 1)
					{
						((DateTimePicker)feld(anwesenheit, "ucUhrzeitVon")).Value = DateTime.Today.AddHours(8);
						((DateTimePicker)feld(anwesenheit, "ucUhrzeitBis")).Value = DateTime.Today.AddHours(16);
						// clicked after this tick, so that the timer answers the question OK asks
						anwesenheit.BeginInvoke((MethodInvoker)((Button)feld(anwesenheit, "buOK")).PerformClick);
					}
					else if (ticks == 30)
						anwesenheit.DialogResult = DialogResult.Cancel;
				};
				timer.Start();
				Assert.Equal(DialogResult.OK, anwesenheit.ShowDialog());
			}
			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM anwesenheit WHERE PersID=@PersID", new Parameter("PersID", persID))));
		}

		// Rechnungswesen > Auswertungen > Kennzahlen: the figures sum the January bookings of the accounts with a
		// category and a balance position: the chart's revenue account 8400 as shipped, and a cost account 4200 made on the
		// Sachkonten mask, which the figures' check names as without category until its category and the profit-and-loss
		// position 2151 are chosen on the mask: 100,00 revenue less 219,00 costs is the ordinary and the operating result.
		[Fact]
		public void KeyFiguresFollowTheBookingsOfTheChartAndOfAnAccountMadeOnTheMask()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			Func<object, string, object> feld = (o, n) => o.GetType().GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
			Func<object, string, object> aufrufen = (o, n) => o.GetType().GetMethod(n, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(o, null);
			Action<int, int, decimal, decimal> buchen = (buchung, nummer, soll, haben) => db.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung),
				new Parameter("KontoID", SachKonto.SachKontoLaden(nummer).ID), new Parameter("Konto", nummer), new Parameter("fpUmsatzSoll", soll), new Parameter("fpUmsatzHaben", haben));
			using (SachKontoFormular form = new SachKontoFormular(mandant.User))
			{
				form.Show();
				FiBuTests.Freigeben(form, "tsNeu");
				aufrufen(form, "Neu");
				((WindowsControlLibrary.SpecialControls.IntegerTextBox)feld(form, "tbNummer")).Value = 4200;
				((Control)feld(form, "tbBezeichnung")).Text = "Raumkosten";
				Assert.True((bool)aufrufen(form, "Speichern"));
				int januar = db.InsertValues_ID("buchung", new Parameter("PeriodeID", 1), new Parameter("eStapelKennzeichen", 1));
				buchen(januar, 4200, 219m, 0m);
				buchen(januar, 1000, 100m, 219m);
				buchen(januar, 8400, 0m, 100m);
				Assert.Contains("4200 Raumkosten", SachKonto.KennzahlenKonsistenzprüfung());
				FiBuTests.Freigeben(form, "tsBearbeiten");
				aufrufen(form, "Bearbeiten");
				((ComboBox)feld(form, "cobKategorie")).SelectedItem = FiBuModul.Base.KontenKategorie.Aufwendungen_Sonstige;
				((FiBuModul.BilanzPicker)feld(form, "ucBilanzPassiva")).BilanzPositionID = 2151;
				Assert.True((bool)aufrufen(form, "Speichern"));
			}
			Assert.Equal("", SachKonto.KennzahlenKonsistenzprüfung());
			AuswertungModul.FormelSuchPanel figuren = new AuswertungModul.FormelSuchPanel { User = mandant.User };
			foreach (int kennzahl in new[] { 101, 110 })
			{
				figuren.SucheBeginnen(new AuswertungModul.Kennzahlen(mandant.User, kennzahl), 1, 1, new FiBuModul.FiBuEinrichtung.GeschaeftsJahr(mandant.User, 1));
				Assert.Equal((-119m).ToString("n2"), figuren.KennzahlFormelListView.Items[0].SubItems[1].Text);
			}
		}

		// Rechnungswesen > Auswertungen > Gewinn- und Verlustrechnung of 01 on a fresh client: the shipped
		// revenue account 8400 and expense account 2150 carry their lines, so the month's bookings show as 1. Umsatzerlöse
		// 100,00 and 8. sonstige betriebliche Aufwendungen -219,00, the result -119,00, also in the program's culture.
		[Fact]
		public void ProfitAndLossOfAMonthShowsItsBookingsOnAFreshClient()
		{
			System.Globalization.CultureInfo kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = DbTools.CI_de_DE;
			try
			{
				using (MenueFixture frisch = new MenueFixture())
				{
					DB_Connection db = frisch.User.Datenbankverbindung;
					int januar = db.InsertValues_ID("buchung", new Parameter("PeriodeID", 1), new Parameter("eStapelKennzeichen", 1));
					foreach (var (nummer, soll, haben) in new[] { (8400, 0m, 100m), (2150, 219m, 0m) })
						db.InsertValues("buchungsvorgang", new Parameter("BuchungID", januar), new Parameter("KontoID", SachKonto.SachKontoLaden(nummer).ID), new Parameter("Konto", nummer),
							new Parameter("eKontoArtKonto", FiBuModul.Base.KontoArt.Sachkonto.ID), new Parameter("fpUmsatzSoll", soll), new Parameter("fpUmsatzHaben", haben));
					AuswertungModul.GuVRechnung guv = new AuswertungModul.GuVRechnung(frisch.User, new FiBuModul.Buchungsperiode.BuchungPeriode(frisch.User, 1), null, -1, -1);
					Assert.Equal(new[] { 100m, -219m, -119m }, new[] { guv.Z1, guv.Z8, guv.Z20 });
				}
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
			}
		}

		// Produktion > Ressourcen > Werkbereiche, Werkzeuge, Arbeitskraftgruppen > Neu (the licence keeps them off, so
		// run as the masks run them): a new area gets the type the area mask looks up by name, and a tool and a worker
		// group are made in the type trees the code opens by number.
		[Fact]
		public void AreaToolAndWorkerGroupAreMadeOnFirstClient()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			using (PPS.Organisationseinheiten.WerkbereichFormular form = new PPS.Organisationseinheiten.WerkbereichFormular())
			{
				form.Show();
				PersonalModul.Unternehmensstruktur.Bereich bereich = ((PPS.Organisationseinheiten.WerkbereichSuchPanel)form.GetType()
					.GetField("ucSuchPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).treeBereiche.InsertBereich("Halle 1", 0);
				bereich.typID = Convert.ToInt32(db.getSingleColumn("Select BereicheTypID from bereichetyp where aBezeichnung = \"Werkbereich\"")[0]);
				new PPS.Organisationseinheiten.Werkbereich(bereich);
				bereich.Save();
			}
			PPS.Ressourcen.Werkzeug.Werkzeug werkzeug = new PPS.Ressourcen.Werkzeug.Werkzeug
				{ Bezeichnung = "Bohrer", Werkbereich = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereich() };
			werkzeug.Save();
			werkzeug.LeaveEditmode();
			PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe gruppe = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe { Bezeichnung = "Frühschicht" };
			gruppe.Save();
			gruppe.LeaveEditmode();
			Assert.Contains("Halle 1", db.gettext("SELECT GROUP_CONCAT(b.aBez) FROM bereiche b JOIN bereichetyp t ON t.BereicheTypID=b.typID JOIN werkbereich w ON w.WerkbereichID=b.WerkbereichID"));
			Assert.Equal("Bohrer", new PPS.Ressourcen.Werkzeug.Werkzeug(werkzeug.ID).Bezeichnung);
			Assert.Equal("Frühschicht", new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe(gruppe.ID).Bezeichnung);
		}

		// Produktion: a routing and its work step saved on the first client take the standard work area 1 (the area
		// Werkbereich.GetStandardwerkbereichID gives), which loads; an order made from the routing gets the pre-costing that
		// Einsteuern begins with.
		[Fact]
		public void RoutingTakesWorkAreaOneAndItsOrderIsPreCosted()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			EinheitenTabelle.Neuladen();
			int wb = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereichID();
			int tech = db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "FA-100"), new Parameter("aBezeichnung", "Gehaeuse"),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("WerkbereichID", wb), new Parameter("eStatus", 1), new Parameter("Bearbeiter", 1));
			int basis = db.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", 1), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32), new Parameter("fpVKMenge", 1));
			db.InsertValues("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "FA-100"), new Parameter("TechnologieID", tech));
			int ag = db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-10"), new Parameter("aBezeichnung", "Fraesen"), new Parameter("bEigenleistbar", 1),
				new Parameter("WerkbereichID", wb), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 32), new Parameter("fpDurchschnittDauerWE", 12));
			db.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", ag), new Parameter("fpRuestzeit", 10), new Parameter("fpRuestzeitWE", 12), new Parameter("fpDurchlaufzeit", 5),
				new Parameter("fpDurchlaufzeitWE", 12), new Parameter("fpDurchlaufzeitMaschWE", 12), new Parameter("fpTransportzeitWE", 12), new Parameter("fpLiegezeitWE", 12));
			db.InsertValues("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1),
				new Parameter("fpMengeVar", 1), new Parameter("fpBenoetigteMenge", 1));
			Assert.Equal("Werkbereich", new PPS.Planung.Arbeitsgänge.Arbeitsgang(ag).Werkbereich.Bezeichnung);
			Einheit stück = EinheitenTabelle.GetEinheitByID(32);
			PPS.Fertigungsaufträge.Fertigungsauftrag auftrag = new PPS.Fertigungsaufträge.Fertigungsauftrag { Bearbeiter = mandant.User,
				Sollmenge = new WertEinheit(10m, stück), Zusatzmenge = new WertEinheit(0m, stück) };
			auftrag.CreateFertigungsauftrag(new PPS.Planung.Technologien.Technologie(tech), false, false, false);
			Assert.NotNull(PPS.Planung.Technologien.Kalkulation.KalkulationForm.CreateKalkulation(auftrag, auftrag.MengeGesamt, auftrag.Technologie, false, null));
		}

		// Datei > Stammdaten > Kategorien: an article category made first does not take the customer categories' root,
		// so a customer category goes in below that root.
		[Fact]
		public void ArticleAndCustomerCategoriesKeepTheirRoots()
		{
			Kategorie.GetRoot(mandant.User, KategorienTyp.ArtikelKategorien).AddChild("Schrauben");
			Kategorie.GetRoot(mandant.User, KategorienTyp.KundenKategorien).AddChild("Großkunden");
			Assert.Equal(new[] { "Kundenkategorien", "Großkunden" },
				Kategorie.GetListe(mandant.User, KategorienTyp.KundenKategorien, -1).Cast<Kategorie>().Select(k => k.Bezeichnung));
		}

		// Rechnungswesen > Auswertungen > Umsatzsteuererklärung of the current year lists the ELSTER fields of the form
		// USt2A in the order of their lines.
		[Fact]
		public void VatReturnOfTheYearListsItsFieldsInLineOrder()
		{
			int[] zeilen = new PeriodenAbschluss.UStErklärung(mandant.User, DateTime.Today.Year).UStEListPos.Cast<FiBuModul.ElsterPosition>().Select(p => p.Zeile).ToArray();
			Assert.NotEmpty(zeilen);
			Assert.Equal(zeilen.OrderBy(z => z), zeilen);
		}

		// Einkauf > Einrichtung saves with the weight unit the set-up offers (kg when none is set yet) and a payment method
		// of its lists, and opens again (a NULL payment method could not be read back); Produktion > Einrichtung opens and
		// closes (without the licence it loads nothing).
		[Fact]
		public void PurchaseSetupSavesItsWeightUnitAndProductionSetupCloses()
		{
			using (Form form = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(mandant.User, WaWi.Belege.Base.EinkaufVerkauf.Einkauf))
			{
				form.Show();
				form.GetType().GetMethod("Bearbeiten", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				Assert.True((bool)form.GetType().GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			}
			Assert.Equal(19, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT GewichtsEinheitID FROM wawieinrichtung WHERE WaWiEinrichtungID=1")));
			using (Form wieder = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(mandant.User, WaWi.Belege.Base.EinkaufVerkauf.Einkauf))
				Assert.Equal(0, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT eEKZahlungsart FROM wawieinrichtung WHERE WaWiEinrichtungID=1")));
			Exception fehler = null;
			System.Threading.ThreadExceptionEventHandler merken = (s, e) => fehler = e.Exception;
			Application.ThreadException += merken;
			using (Form form = new PPS.Einrichtung.PPSEinrichtungForm())
			{
				form.Show();
				form.Close();
			}
			Application.ThreadException -= merken;
			Assert.Null(fehler);
		}
	}
}
