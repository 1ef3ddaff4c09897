using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using DatabaseLibrary.Misc;
using WährungsModul;
using WindowsControlLibrary;
using WindowsControlLibrary.BankenControls.KontenControls;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.SpecialControls;
using Xunit;


namespace Tests
{
	/// <summary>
	/// A client database of its own made from schema.sql, with one user (rights to read in role "41").
	/// </summary>
	public sealed class BibliothekFixture : IDisposable
	{
		private readonly Datenbank Datenbank = new Datenbank("zephir_libtest");
		public string Name => Datenbank.Name;
		public DB_Connection Conn => Datenbank.Conn;

		public BibliothekFixture()
		{
			byte[] rechte = new byte[0x42];
			rechte[0x41] = (byte)(RoleAccess.List | RoleAccess.Read);
			Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", rechte));
		}

		public User Anmelden() => new User(Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");

		public void Dispose()
		{
			Datenbank.Dispose();
		}
	}

	/// <summary>
	/// Faults of the libraries written so far, each tested the way the first commit's callers use the class.
	/// </summary>
	public class LibraryFaultTests : IClassFixture<BibliothekFixture>
	{
		private readonly BibliothekFixture db;

		public LibraryFaultTests(BibliothekFixture Fixture)
		{
			db = Fixture;
		}

		/// <summary>A picker on the code field, built like SteuerschlüsselPicker (base(false), tbCode, Suchen).</summary>
		private class CodePicker : BasePicker
		{
			public int Geladen = -1;
			public bool Gesucht;

			public CodePicker() : base(false)
			{
			}

			public override int DatensatzID
			{
				get { return Geladen; }
				set { Geladen = value; tbCode.Value = value; }
			}

			public override bool Protected
			{
				get { return base.Protected; }
				set { base.Protected = value; tbCode.Protected = value; }
			}

			public void Eingeben(string Code)
			{
				tbCode.Text = Code;
				typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(tbCode, new object[] { new CancelEventArgs() });
			}

			public void SucheKlicken() => buSuchen.PerformClick();

			protected override void PickerValidating() => Geladen = tbCode.Value;

			protected override bool Suchen()
			{
				Gesucht = true;
				return true;
			}
		}

		[Fact]
		public void PickerOnCodeFieldLoadsTypedCodeAndSearches()
		{
			using (Form form = new Form())
			{
				CodePicker picker = new CodePicker();
				form.Controls.Add(picker);
				form.Show();

				picker.DatensatzID = 7;
				picker.Protected = true;
				picker.Protected = false;
				picker.Eingeben("12");
				picker.SucheKlicken();

				Assert.Equal(12, picker.Geladen);
				Assert.True(picker.Gesucht);
				form.Close();
			}
		}

		[Fact]
		public void NewListRowCarriesTagAndOneSubitemPerColumn()
		{
			ZephirListView lv = new ZephirListView();
			lv.Columns.Add("Nummer");
			lv.Columns.Add("Bezeichnung");
			lv.Columns.Add("Stand");

			ListViewItem zeile = lv.InsertNewItem(42);
			zeile.SubItems[0].Text = "K-42";
			ListViewItem zweite = lv.CreateNewItem("Bericht");
			zweite.SubItems[2].Text = "neu";

			Assert.Equal(2, lv.Items.Count);
			Assert.Equal(42, lv.Items[0].Tag);
			Assert.Equal("K-42", lv.Items[0].Text);
			Assert.Equal(3, lv.Items[0].SubItems.Count);
			Assert.True(lv.Items[0].Selected);
			Assert.Same(zweite, lv.FindByTag("Bericht"));
		}

		[Fact]
		public void DocumentTypeCodesAreThoseTheCallersWriteIntoSql()
		{
			Assert.Equal(BelegTyp.Rechnung, (BelegTyp)536870917);
			Assert.Equal(BelegTyp.Angebot, (BelegTyp)(-2147483647));
			Assert.Equal(BelegTyp.Auftrag, (BelegTyp)(-2147483646));
			Assert.Equal(BelegTyp.Eingangsrechnung, (BelegTyp)1610612741);
			Assert.Equal(BelegTyp.Lieferschein, (BelegTyp)4);
			Assert.Equal(BelegTyp.Gutschrift, (BelegTyp)7);
			Assert.Equal(BelegTyp.Preisanfrage, (BelegTyp)(-1073741823));
			Assert.Equal(BelegTyp.Bestellung, (BelegTyp)(-1073741822));
			Assert.True(BelegTypen.IsVerkaufbeleg((BelegTyp)536870917));
			Assert.True(BelegTypen.IsEinkaufbeleg((BelegTyp)1610612741));
			Assert.True(BelegTypen.IsHauptbeleg((BelegTyp)(-2147483646)));
			Assert.False(BelegTypen.IsHauptbeleg((BelegTyp)4));
		}

		[Fact]
		public void PositionTypesJoinArticleAndSupplierArticle()
		{
			Assert.Equal(10, (int)PositionsTyp.Artikel);
			Assert.Equal(50, (int)PositionsTyp.Lieferantenartikel);
		}

		[Fact]
		public void HandedOverTokenAloneReleasesTheDocumentLock()
		{
			DataRowLocker2 locker = new DataRowLocker2(null, null, null, 0);
			Assert.False(locker.QueryEditmode());
			WindowsControlLibrary.Base.Helper.Token alt = locker.Token, neu = new WindowsControlLibrary.Base.Helper.Token();
			Assert.True(locker.SetToken(neu));
			Assert.False(locker.LeaveEditmode(alt));
			Assert.True(locker.LeaveEditmode(neu));
		}

		[Fact]
		public void OnlyInvoicesAreInvoiceDocuments()
		{
			foreach (BelegTyp typ in new[] { BelegTyp.Rechnung, BelegTyp.Eingangsrechnung, BelegTyp.Proformarechnung, BelegTyp.VKR, BelegTyp.ER })
				Assert.True(BelegTypen.IsRechnungsbeleg(typ), typ.ToString());
			foreach (BelegTyp typ in new[] { BelegTyp.Lieferschein, BelegTyp.Lieferantengutschrift, BelegTyp.Einlagerung, BelegTyp.Umlagerung,
				BelegTyp.Kommissionierung, BelegTyp.Wareneingang, BelegTyp.Auftrag })
				Assert.False(BelegTypen.IsRechnungsbeleg(typ), typ.ToString());
		}

		[Fact]
		public void RateTowardsClientCurrencyIsTheInverse()
		{
			Währung dollar = new Währung(db.Conn);
			dollar.Kurs = 0.8m;

			Assert.Equal(1.25m, dollar.KursmandantenWährung);
			Assert.Equal(1m, Math.Round(dollar.KursmandantenWährung * dollar.FremdwährungsKurs, 10));
		}

		[Fact]
		public void LoginMakesUsersConnectionCurrentForLogAndReports()
		{
			// the login list's connection is opened and done with before the user logs in
			DB_Connection mandantenliste = new DB_Connection(db.Name, "127.0.0.1", 3306, "zephir_test", "zephir_test");
			if (ConnectionHelper.CurrentDBConnection == null)
				ConnectionHelper.CurrentDBConnection = mandantenliste;
			mandantenliste.Close();

			User user = db.Anmelden();

			Assert.Same(user.Datenbankverbindung, ConnectionHelper.CurrentDBConnection);
			Assert.True(LogHelper.AddDatabaseLog("Test", DateTime.Now, "Anmeldung", null, null));
			Assert.Equal(user.ID, Convert.ToInt32(db.Conn.getScalar("SELECT UserID FROM perflog WHERE aText='Anmeldung'")));
			Assert.NotNull(ZephirDataTable.GetZdt("perflog"));
		}

		[Fact]
		public void ProgramVersionSwitchesOnTheCodeWrittenForIt()
		{
			User user = db.Anmelden();

			// the highest version the code gates on is 2.2.13 (PPSEinrichtung.NotizInDB: >= 2021300)
			Assert.True(user.ClientVersion > 2021300);
			Version v = typeof(User).Assembly.GetName().Version;
			Assert.Equal("2.2.14", string.Format(WindowsControlLibrary.Mandanten.Mandant.VersionFormatString, v.Major, v.Minor, v.Build));
		}

		[Fact]
		public void CopiedAccountTakesNextFreeNumberOfItsChart()
		{
			db.Conn.nonquery("INSERT INTO sachkonto (Nummer, SKRNummer) VALUES (1000,3),(1001,3),(1003,3),(5000,3),(1002,4)");
			LaufendeNummer.Minimum = true;
			LaufendeNummer kopie = new LaufendeNummer(db.Conn, false, "sachkonto", "Nummer", " AND t1.SKRNummer = 3", false, "1000");
			LaufendeNummer.Minimum = false;
			LaufendeNummer neu = new LaufendeNummer(db.Conn, false, "sachkonto", "Nummer", "SKRNummer=3", false);

			Assert.Equal("1002", kopie.Nummer);
			Assert.Equal("5001", neu.Nummer);
		}

		[Fact]
		public void SavedRunningNumberIsUsedUpAtOnce()
		{
			LaufendeNummer erste = new LaufendeNummer(db.Conn, true, "edifacttransaktionen", "edifacttransaktionen.aNummer", "1");
			erste.Save();
			LaufendeNummer zweite = new LaufendeNummer(db.Conn, true, "edifacttransaktionen", "edifacttransaktionen.aNummer", "1");

			Assert.Equal("1", erste.Nummer);
			Assert.Equal("2", zweite.Nummer);
		}

		[Fact]
		public void PermissionSetAsksForLicenceAndBecomesFormsSet()
		{
			db.Anmelden();
			LizenzTyp konsignation = (LizenzTyp)17003827;
			using (ZephirBaseForm form = new ZephirBaseForm())
			{
				DatensatzPermSet ohneLizenz = new DatensatzPermSet("41", LizenzTyp.Init, false, form);

				Assert.Same(ohneLizenz, form.PermSet);
				Assert.True(ohneLizenz.Read);
				Assert.False(ohneLizenz.Edit);
				// no key here: a set that needs a licence grants nothing, with or without role
				Assert.False(new DatensatzPermSet("41", konsignation, false, form).Read);
				Assert.False(new DatensatzPermSet(null, konsignation, false).Edit);
			}
		}

		[Fact]
		public void ComboBoxInLanguageModeShowsTranslatedTexts()
		{
			db.Anmelden();
			db.Conn.nonquery("INSERT INTO fehlzeitarten (FArtID, aName) VALUES (1, 'Urlaub'), (2, 'Krankheit')");
			MethodInfo setzen = typeof(Sprachtools).GetMethod("BenutzerTexteSetzen", BindingFlags.Static | BindingFlags.NonPublic);
			setzen.Invoke(null, new object[] { new Dictionary<string, string> { { "Urlaub", "Holiday" } } });
			try
			{
				ZephirDBComboBox cob = new ZephirDBComboBox { SprachModus = SprachModus.Ja, Nulldatensatzzulassen = false };
				cob.Query = "SELECT FArtID,aName FROM fehlzeitarten ORDER BY FArtID";
				using (Form form = new Form())
				{
					form.Controls.Add(cob);
					cob.Fill();

					Assert.Equal("Holiday", cob.GetItemText(cob.Items[0]));
					Assert.Equal("Krankheit", cob.GetItemText(cob.Items[1]));
				}
			}
			finally
			{
				setzen.Invoke(null, new object[] { null });
			}
		}

		[Fact]
		public void WaitWindowAskedToShowIsShown()
		{
			using (WarteWin gleich = new WarteWin("Bitte warten...", true))
			using (WarteWin später = new WarteWin("Bitte warten...", false))
			{
				Assert.True(gleich.Visible);
				Assert.False(später.Visible);
				gleich.bDenyClosing = false;
				gleich.Close();
			}
		}

		[Fact]
		public void IbanPickerShowsBic()
		{
			BankverbindungIBANPicker picker = new BankverbindungIBANPicker();
			ComboBox cob = (ComboBox)picker.Controls["cobBankverbindung"];
			Bankverbindung konto = (Bankverbindung)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Bankverbindung));
			konto.IBAN = "DE02120300000000202051";
			konto.SWIFT = "BYLADEM1001";
			cob.Items.Add(konto);

			Assert.Equal("DE02120300000000202051 (BYLADEM1001)", cob.GetItemText(konto));
		}

		// Rechnungswesen > Einrichtung > Finanzbuchhaltung on a new client (opens in edit mode): the account typed into
		// Kundenskonti and saved at once (Ctrl+S), without leaving the field, is stored
		[Fact]
		public void AccountTypedIntoPickerIsSavedWithoutLeavingTheField()
		{
			using (MenueFixture mandant = new MenueFixture())
			using (FiBuModul.FiBuEinrichtungDialog form = new FiBuModul.FiBuEinrichtungDialog(mandant.User, false))
			{
				Func<string, object> feld = n => form.GetType().GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				form.Show();
				((TabControl)feld("tcFormular")).SelectedTab = (TabPage)feld("tpSKR");
				Control nummer = ((Control)feld("ucKuSkonti")).Controls["tbNummer"];
				nummer.Focus();
				nummer.Text = "8731";
				Assert.True((bool)typeof(ZephirBaseForm).GetMethod("SpeichernAusführen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
				Assert.Equal("8731", mandant.User.Datenbankverbindung.gettext(
					"SELECT s.Nummer FROM fibuparameter f JOIN sachkonto s ON s.SachkontoID=f.KontoKuSkonti WHERE f.bEingerichtet=1"));
			}
		}

		// Post > Postbücher, Datum emptied by Delete: the date it hides picked in the calendar is shown and taken; a click into
		// the field after a box gives it the focus, so the digits typed next go into it
		[Fact]
		public void DateHiddenByEmptyFieldIsTakenFromTheCalendarAndClickAfterBoxFocusesIt()
		{
			using (Form form = new Form())
			{
				ZephirDatePicker datum = new ZephirDatePicker();
				form.Controls.Add(datum);
				form.Show();
				datum.DateValue = new DateTime(2026, 12, 15);
				datum.Empty();
				MonthCalendar kalender = (MonthCalendar)typeof(DateTimePicker).GetField("month_calendar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(datum);
				typeof(MonthCalendar).GetMethod("OnDateSelected", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(kalender, new object[] { new DateRangeEventArgs(new DateTime(2026, 12, 15), new DateTime(2026, 12, 15)) });

				Assert.Equal(new DateTime(2026, 12, 15), datum.DateValue);
				Assert.Equal("15.12.2026", datum.Text);

				// the field is the form's ActiveControl; a box takes the focus and closes; then a click into the field
				form.ActiveControl = datum;
				using (Form box = new Form())
				{
					Button ok = new Button();
					box.Controls.Add(ok);
					box.Show();
					ok.Focus();
				}
				Assert.False(datum.Focused);
				typeof(DateTimePicker).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(datum, new object[] { Message.Create(datum.Handle, 0x0201, (IntPtr)1, (IntPtr)((8 << 16) | 10)) });
				Assert.True(datum.Focused);
			}
		}

		// Datei > Export > DATEV, Datenart dropped down: Down, Down and Enter take the second entry; the first entry's tab shown by
		// the mask left the focus and the list, so the next Down went to the tabs
		[Fact]
		public void ArrowKeysMoveInAnOpenListAndEnterTakesTheEntry()
		{
			using (MenueFixture mandant = new MenueFixture())
			using (Datev.DatevFormular form = new Datev.DatevFormular(null))
			{
				form.Show();
				ZephirComboBox datenart = (ZephirComboBox)form.GetType().GetField("cobDatenart", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				form.ActiveControl = datenart;
				datenart.DroppedDown = true;
				MethodInfo taste = typeof(TermineTests).GetMethod("Taste", BindingFlags.Static | BindingFlags.NonPublic);
				Func<Control, Control> fokus = null;
				fokus = c => c.Focused ? c : c.Controls.Cast<Control>().Select(fokus).FirstOrDefault(f => f != null);
				foreach (Keys k in new[] { Keys.Down, Keys.Down, Keys.Return })
					taste.Invoke(null, new object[] { fokus(form), k });

				Assert.Equal(Datev.DatevSchema.StammDebKred, datenart.SelectedItem);
				Assert.True(datenart.Focused);
			}
		}

		// Produktion > BDE-Korrektur, an order with scrap reported as KRATZ: its row chosen, BRUCH chosen as Ausschussgrund and the
		// changes taken are stored without a box; the code sets the reason's ID as the box's item, which its list of codes does not
		// hold: that leaves the selection, as on .NET, where Mono's box chose none
		[Fact]
		public void ScrapReasonChangedInShopFloorCorrectionIsStored()
		{
			using (MenueFixture mandant = new MenueFixture())
			{
				DB_Connection conn = mandant.User.Datenbankverbindung;
				conn.nonquery("INSERT INTO ausschussgrund (AusschussgrundID, aCode, TexteID) VALUES (1, 'KRATZ', 9001), (2, 'BRUCH', 9002)");
				conn.nonquery("INSERT INTO sprachtext (TexteID, SprachID, aText) VALUES (9001, 1, 'Kratzer'), (9002, 1, 'Bruch')");
				int tech = conn.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "47110"), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32));
				int ag = conn.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-1"), new Parameter("bEigenleistbar", 1), new Parameter("fpBearbeitungMengeWE", 32));
				conn.InsertValues("varianten", new Parameter("TechnologieID", tech), new Parameter("BasisArtikelID", conn.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", 1), new Parameter("fpVKMenge", 1m))));
				conn.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", ag));
				int schritt = conn.InsertValues_ID("techposition", new Parameter("TECHNOLOGIEID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10));
				int auftrag = conn.InsertValues_ID("fertigungsauftrag", new Parameter("TechnologieID", tech), new Parameter("aAuftragnummer", "47110"), new Parameter("fpSollmenge", 10m),
					new Parameter("fpSollmengeWE", 32), new Parameter("fpZusatzmengeWE", 32), new Parameter("fpMinSollmengeWE", 32), new Parameter("fpAusschussWE", 32),
					new Parameter("eStatus", WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert.ID), new Parameter("eArt", WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.ID));
				int position = 0;
				foreach (bool haupt in new[] { true, false })
				{
					position = conn.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("OberPositionID", haupt ? (object)DBNull.Value : position),
						new Parameter("KomponentenID", haupt ? tech : ag), new Parameter("TechPosID", haupt ? 0 : schritt), new Parameter("fpSollmenge", 10m),
						new Parameter("eTyp", (haupt ? WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie : WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang).ID));
					conn.nonquery("UPDATE fertigungsauftragsposition SET fpSollmengeWE=32, fpIstmengeWE=32, fpMehrarbeitWE=32, fpNacharbeitWE=32, fpAusschussWE=32, fpEingelagertWE=32, " +
						"fpEntnahmeWE=32, fpMengeEFWE=32, fpMengeFFWE=32, fpMengeLagerWE=32, fpSeriennrMengeWE=32, fpSollmengeOhneAusschussWE=32, fpRuestzeitIstWE=12, " +
						"fpRuestzeitSollWE=12, fpSollzeitWE=12, fpIstzeitWE=12, fpSollzeitMaschineWE=12, fpIstzeitMaschineWE=12");
				}
				// 10 reported, 2 of them scrap (KRATZ)
				conn.nonquery("UPDATE fertigungsauftragsposition SET fpIstmenge=8, fpAusschuss=2 WHERE PositionID=?", new Parameter("p", position));
				int meldung = 0;
				foreach (PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus status in new[] { PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Zurückgemeldet, PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Ausschuss })
					meldung = conn.InsertValues_ID("arbeitsgangstatus", new Parameter("PositionID", position), new Parameter("eStatus", status.ID), new Parameter("dateEintrag", DateTime.Now),
						new Parameter("Positionen", meldung == 0 ? 10m : 2m), new Parameter("PositionenWE", 32), new Parameter("bBDEEingabe", true), new Parameter("AusschussgrundID", meldung == 0 ? 0 : 1));

				using (PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog dlg = new PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog(new PPS.Fertigungsaufträge.Fertigungsauftrag(auftrag), false))
				{
					Func<string, object> feld = n => dlg.GetType().GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg);
					dlg.Show();
					ListView liste = (ListView)feld("lvMeldungen");
					liste.Items.Cast<ListViewItem>().Single(i => (i.Tag as PPS.Fertigungsaufträge.FertigungsauftragHistory)?.AusschussgrundID == 1).Selected = true;
					ZephirComboBox grund = (ZephirComboBox)feld("cbAusschussgrund");
					grund.SelectedItem = "BRUCH";
					Assert.Equal("BRUCH", grund.Text);
					((Button)feld("OkButton")).PerformClick();
				}
				Assert.Equal(2, Convert.ToInt32(conn.getScalar("SELECT AusschussgrundID FROM arbeitsgangstatus WHERE ArbeitsgangstatusID=?", new Parameter("m", meldung))));
			}
		}

		[Fact]
		public void AddressFieldCountryIsChosenAndReadByItsID()
		{
			User user = db.Anmelden();
			int land = db.Conn.InsertValues_ID("land", new Parameter("aLandname", "Österreich"));
			using (WindowsControlLibrary.AnschriftControls.AnschriftsFeld feld = new WindowsControlLibrary.AnschriftControls.AnschriftsFeld())
			{
				feld.User = user;
				WindowsControlLibrary.AnschriftControls.Anschrift anschrift = new WindowsControlLibrary.AnschriftControls.Anschrift(user);
				anschrift.LandID = land;
				feld.Anschrift = anschrift;
				Assert.Equal(land, feld.cobLand.SelectedID);
				feld.cobLand.SelectedID = 0;
				Assert.Equal(0, feld.Anschrift.LandID);
			}
		}
	}
}
