using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Kostenstelle;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using FiBuModul.Steuerschlüssel.Quellensteuerschlüssel;
using FiBuModul.Zahlungsbedingungen;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own (Datenbank, from schema.sql) with one user and the FiBu parameter row of
	/// a client with chart SKR 03 and business year 2026; the user is logged in (User.Current) and the
	/// cached parameters and periods of an earlier database are dropped.
	/// </summary>
	public sealed class FiBuMandant : IDisposable
	{
		public readonly Datenbank Db = new Datenbank("zephir_fibutest");
		public readonly User User;

		public FiBuMandant()
		{
			Db.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", new byte[0x100]));
			int jahrID = Db.Conn.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)),
				new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			Db.Conn.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2));
			Db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "FiBu-Test"));
			Db.Conn.InsertValues("steuerschluessel", new Parameter("Nummer", 0), new Parameter("aBezeichnung", "Nullschlüssel"),
				new Parameter("eSchluesselart", SchlüsselArt.NullSchlüssel.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel), typeof(MahnwesenEinrichtung) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			User = new User(Db.Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			Db.Dispose();
		}
	}

	public class FiBuTests
	{
		// Jobs: Rechnungswesen > Einrichtung > …

		[Fact]
		public void LedgerAccountSavedIsFoundByNumber()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				SachKonto konto = new SachKonto();
				konto.KontoNr = 1200;
				konto.Bezeichnung = "Bank";
				konto.Funktion = KontoFunktion.Geldkonto;
				konto.OPKonto = true;
				konto.Save_and_LeaveEditmode();

				SachKonto gefunden = SachKonto.SachKontoLaden(1200);

				Assert.Equal(konto.ID, gefunden.ID);
				Assert.Equal("Bank", gefunden.Bezeichnung);
				Assert.Equal(KontoFunktion.Geldkonto, gefunden.Funktion);
				Assert.True(gefunden.OPKonto);
				Assert.Equal(SachKontoRahmen.SKR03.ID, gefunden.SKRNummer);
				Assert.Throws<ApplicationException>(() => SachKonto.SachKontoLaden(1300));
			}
		}

		// Rule (Datei > Dienste > Mehrwertsteuerumstellung copies an account under a new number): the copy keeps the
		// name, function and plan values of its source.
		[Fact]
		public void LedgerAccountCopiedUnderANewNumberKeepsItsData()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				SachKonto konto = new SachKonto();
				konto.KontoNr = 8400;
				konto.Bezeichnung = "Erlöse 19 % USt";
				konto.Funktion = KontoFunktion.Mehrwertst;
				konto.PlanMonat = 500m;
				konto.PlanJahr = 6000m;
				konto.Save_and_LeaveEditmode();

				SachKonto kopie = new SachKonto(SachKonto.SachKontoLaden(8400));
				kopie.KontoNr = 8410;
				kopie.Save_and_LeaveEditmode();

				SachKonto gelesen = SachKonto.SachKontoLaden(8410);
				Assert.Equal("Erlöse 19 % USt", gelesen.Bezeichnung);
				Assert.Equal(KontoFunktion.Mehrwertst, gelesen.Funktion);
				Assert.Equal(new[] { 500m, 6000m }, new[] { gelesen.PlanMonat, gelesen.PlanJahr });
			}
		}

		[Fact]
		public void TaxKeyRateAppliedToAmount()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Steuerschlüssel schlüssel = new Steuerschlüssel(m.User);
				schlüssel.StSchlNr = 7;
				schlüssel.Schlüsselart = SchlüsselArt.Mehrwertsteuer;
				schlüssel.Bezeichnung = "MwSt 19 %";
				schlüssel.Steuersatz = 19;
				schlüssel.MaxBetrag = 1000000;
				schlüssel.Save();

				Steuerschlüssel geladen = Steuerschlüssel.SteuerschlüsselLaden(m.User, 7);

				Assert.Equal("MwSt 19 %", geladen.Bezeichnung);
				Assert.Equal(38.00m, QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(200m, geladen));
				Assert.Equal(2.47m, QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(12.99m, geladen));
			}
		}

		// A tax key picker that allows no null key refuses the key with ID 0 and keeps the key it had.
		[Fact]
		public void NullKeyRefusedByThePickerLeavesTheKeyItHad()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (FiBuModul.SteuerschlüsselPicker picker = new FiBuModul.SteuerschlüsselPicker())
			{
				m.Db.Conn.nonquery("UPDATE steuerschluessel SET SteuerschluesselID=0 WHERE Nummer=0");
				Steuerschlüssel schlüssel = new Steuerschlüssel(m.User) { StSchlNr = 7, Schlüsselart = SchlüsselArt.Mehrwertsteuer, Bezeichnung = "MwSt 19 %", Steuersatz = 19 };
				schlüssel.Save();
				picker.User = m.User;
				picker.Steuerschlüssel = Steuerschlüssel.SteuerschlüsselLaden(m.User, 7);

				Assert.Throws<ArgumentException>(() => picker.Steuerschlüssel = new Steuerschlüssel(m.User, 0));
				Assert.Equal(Steuerschlüssel.SteuerschlüsselLaden(m.User, 7).ID, picker.StSchlID);
			}
		}

		// Einrichtung > Finanzbuchhaltung, Einstellung Kontokennzeichen: the letters of customer and supplier accounts follow it.
		[Fact]
		public void AccountLettersFollowTheLetterSetting()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				FiBuParameter parameter = FiBuParameter.GetFibuParameter(m.User);
				parameter.KennzeichenEinstellung = KennzeichenEinstellung.DebitorKreditor;
				Assert.Equal("D/K", KontoArt.Kunde.Bezeichnung + "/" + KontoArt.Lieferant);
				parameter.KennzeichenEinstellung = KennzeichenEinstellung.KundeLieferant;
				Assert.Equal("K/L", KontoArt.Kunde.Bezeichnung + "/" + KontoArt.Lieferant);
			}
		}

		[Fact]
		public void PaymentTermSavedIsFoundByNumber()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Zahlungsbedingung neu = new Zahlungsbedingung(m.User);
				neu.Bezeichnung_Text = "14 Tage 2 %, 30 Tage netto";
				neu.NettoTage = 30;
				neu.SkontoTage = 14;
				neu.SkontoSatz = 2;
				neu.Save();

				Zahlungsbedingung gefunden = new Zahlungsbedingung(m.User, neu.Matchcode);

				Assert.Equal(neu.ID, gefunden.ID);
				Assert.Equal(30, gefunden.NettoTage);
				Assert.Equal(14, gefunden.SkontoTage);
				Assert.Equal(2m, gefunden.SkontoSatz);
			}
		}

		// A copy of a payment term keeps the second discount period and rate.
		[Fact]
		public void PaymentTermCopyKeepsTheSecondDiscount()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Zahlungsbedingung neu = new Zahlungsbedingung(m.User);
				neu.Bezeichnung_Text = "10 Tage 3 %, 20 Tage 1,5 %, 30 Tage netto";
				neu.NettoTage = 30;
				neu.SkontoTage2 = 20;
				neu.SkontoSatz2 = 1.5m;
				neu.Save();

				Zahlungsbedingung kopie = new Zahlungsbedingung(new Zahlungsbedingung(m.User, neu.Matchcode));

				Assert.Equal(20, kopie.SkontoTage2);
				Assert.Equal(1.5m, kopie.SkontoSatz2);
			}
		}

		[Fact]
		public void CostCentreSavedIsFoundByNumberAndKind()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Kostenstelle kst = new Kostenstelle(m.User, KstKtrTyp.Kostenstelle);
				kst.Nummer = 100;
				kst.Bezeichnung = "Verwaltung";
				kst.Save();

				Kostenstelle gefunden = Kostenstelle.KostenstelleLaden(m.User, 100, KstKtrTyp.Kostenstelle);

				Assert.Equal(kst.ID, gefunden.ID);
				Assert.Equal("Verwaltung", gefunden.Bezeichnung);
				Assert.True(gefunden.Aktiv);
				Assert.ThrowsAny<Exception>(() => Kostenstelle.KostenstelleLaden(m.User, 100, KstKtrTyp.Kostenträger));
			}
		}

		// Rechnungswesen > Einrichtung > Kostenbereiche, Bearbeiten, a cost centre of the area, Löschen (Entf), Yes:
		// the cost centre leaves the area (its KostenbereichID cleared) and a reload lists it no more; the mask saved a SachKonto
		// loaded by the cost centre's ID, unchanged ("… nicht im Bearbeitungsmodus").
		[Fact]
		public void CostCentreRemovedFromItsAreaLeavesIt()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (FiBuModul.Kostenstelle.Kostenbereiche.KostenbereichFormular form = new FiBuModul.Kostenstelle.Kostenbereiche.KostenbereichFormular(m.User))
			using (Timer ja = new Timer { Interval = 100 })
			{
				FiBuModul.Kostenbereich bereich = new FiBuModul.Kostenbereich(m.User);
				bereich.Save();
				bereich.LeaveEditmode();
				Kostenstelle kst = new Kostenstelle(m.User, KstKtrTyp.Kostenstelle) { KostenbereichID = bereich.ID };
				kst.Save();
				form.Show();
				form.GetType().GetMethod("BereichAusgewählt", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { bereich.ID });
				Freigeben(form, "tsBearbeiten");
				Maske(form, "Bearbeiten");
				ListView liste = (ListView)Feld(form, "lvKostenstellen");
				liste.Items.Cast<ListViewItem>().Single(i => kst.ID.Equals(i.Tag)).Selected = true;
				ja.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.Yes;
				};
				ja.Start();
				Freigeben(form, "tsLöschen");
				Maske(form, "Löschen");
				Assert.Equal(1L, Convert.ToInt64(m.User.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM kostenstelle WHERE KostenstelleID=@id AND KostenbereichID IS NULL", new Parameter("id", kst.ID))));
				Maske(form, "MaskenLaden");
				Assert.DoesNotContain(kst.ID, liste.Items.Cast<ListViewItem>().Select(i => i.Tag));
			}
		}

		[Fact]
		public void LedgerAccountEnteredInAccountScreenIsSaved()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (SachKontoFormular form = new SachKontoFormular(m.User))
			{
				Freigeben(form, "tsNeu");
				Maske(form, "Neu");
				((WindowsControlLibrary.SpecialControls.IntegerTextBox)Feld(form, "tbNummer")).Value = 8400;
				Feld(form, "tbBezeichnung").Text = "Erlöse 19 %";
				Assert.True((bool)Maske(form, "Speichern"));

				Assert.Equal("Erlöse 19 %", SachKonto.SachKontoLaden(8400).Bezeichnung);
				Assert.Equal(8400, form.AusgewähltesSachKonto.KontoNr);
			}
		}

		[Fact]
		public void CostAreaSavedIsFoundByNumber()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				FiBuModul.Kostenbereich bereich = new FiBuModul.Kostenbereich(m.User);
				bereich.Bezeichnung = "Fertigung";
				bereich.Gemeinkostenfaktor = 1.25m;
				bereich.Save();

				FiBuModul.Kostenbereich gefunden = FiBuModul.Kostenbereich.KostenbereichLaden(m.User, bereich.Nummer.ToString());

				Assert.Equal(bereich.ID, gefunden.ID);
				Assert.Equal("Fertigung", gefunden.Bezeichnung);
				Assert.Equal(1.25m, gefunden.Gemeinkostenfaktor);
			}
		}

		[Fact]
		public void DatevKeySavedIsFoundByNumber()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				FiBuModul.Datevschlüssel.Datevschlüssel schlüssel = new FiBuModul.Datevschlüssel.Datevschlüssel(m.User)
				{
					DstSchlNr = 9, Bezeichnung = "Umsatzsteuer 19 %", Steuersatz = 19
				};
				schlüssel.SaveNeu();

				FiBuModul.Datevschlüssel.Datevschlüssel gefunden = FiBuModul.Datevschlüssel.Datevschlüssel.DatevschlüsselLaden(m.User, 9);

				Assert.Equal(schlüssel.ID, gefunden.ID);
				Assert.Equal(19m, gefunden.Steuersatz);
				Assert.Throws<ApplicationException>(() => FiBuModul.Datevschlüssel.Datevschlüssel.DatevschlüsselLaden(m.User, 8));
			}
		}

		[Fact]
		public void WithholdingRestrictionSavedIsListedForItsKind()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("steuerschluessel", new Parameter("Nummer", 901), new Parameter("aBezeichnung", "QSt MwSt 15 %"),
					new Parameter("eSchluesselart", SchlüsselArt.QuellensteuerMwSt.ID), new Parameter("fpSteuersatz", 15), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
				Steuerschlüssel schlüssel = Steuerschlüssel.SteuerschlüsselLaden(m.User, 901);
				QuellenSteuerschlüsselRestriktion neu = new QuellenSteuerschlüsselRestriktion(SchlüsselArt.QuellensteuerMwSt)
				{
					SteuerregelungKunde = Steuerregelung.GroßerSteuerzahler,
					SteuerregelungLieferant = Steuerregelung.AllgemeineRegelung,
					Qstschlüssel = schlüssel
				};
				neu.Speichern();

				QuellenSteuerschlüsselRestriktion gefunden = Assert.Single(QuellenSteuerschlüsselRestriktion.SteuerrestriktionenLaden(SchlüsselArt.QuellensteuerMwSt));

				Assert.Equal(Steuerregelung.GroßerSteuerzahler, gefunden.SteuerregelungKunde);
				Assert.Equal(schlüssel.ID, gefunden.QstschlüsselID);
				Assert.Empty(QuellenSteuerschlüsselRestriktion.SteuerrestriktionenLaden(SchlüsselArt.QuellensteuerGwSt));
				Assert.True(gefunden.ExistiertDuplikat(Steuerregelung.AllgemeineRegelung, Steuerregelung.GroßerSteuerzahler));
			}
		}

		// Licence: without a FiBu licence the account mask offers neither Neu nor, with an account shown, Bearbeiten and Löschen.
		[Fact]
		public void AccountMaskOffersNoRecordStepsWithoutLicence()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (SachKontoFormular form = new SachKontoFormular(m.User))
			{
				Freigeben(form, "tsNeu");
				Maske(form, "Neu");
				((WindowsControlLibrary.SpecialControls.IntegerTextBox)Feld(form, "tbNummer")).Value = 8400;
				Feld(form, "tbBezeichnung").Text = "Erlöse 19 %";
				Assert.True((bool)Maske(form, "Speichern"));
				foreach (string knopf in new[] { "tsNeu", "tsBearbeiten", "tsLöschen" })
					Assert.False(((System.Windows.Forms.ToolStripItem)typeof(WindowsControlLibrary.Base.ZephirBaseForm2).GetField(knopf, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Enabled, knopf);
			}
		}

		[Fact]
		public void BankEnteredInBankScreenIsSaved()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (BankenModul.BankenFormular form = new BankenModul.BankenFormular())
			{
				Freigeben(form, "tsNeu");
				Maske(form, "Neu");
				Feld(form, "tbBLZ").Text = "37040044";
				Feld(form, "tbName").Text = "Commerzbank Köln";
				Feld(form, "tbSWIFT").Text = "COBADEFFXXX";
				Assert.True((bool)Maske(form, "Speichern"));

				Assert.Equal("Commerzbank Köln", m.Db.Conn.getScalar("SELECT aBankname FROM bank WHERE aBLZ='37040044'"));
				Assert.Equal(form.Bank.ID, new WindowsControlLibrary.BankenControls.Bank(form.Bank.ID).ID);
			}
		}

		[Fact]
		public void TaxOfficeEnteredInTaxOfficeScreenIsSaved()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (FiBuModul.FinanzamtFormular form = new FiBuModul.FinanzamtFormular())
			{
				Freigeben(form, "tsNeu");
				Maske(form, "Neu");
				Feld(form, "tbBUFA_Nr").Text = "5214";
				Feld(form, "tbFinanzamtsname").Text = "Köln-Altstadt";
				Feld(form, "tbOrt").Text = "Köln";
				Assert.True((bool)Maske(form, "Speichern"));

				Assert.Equal("Köln-Altstadt", m.Db.Conn.getScalar("SELECT Finanzamtsname FROM finanzaemter WHERE FinanzamtID=@id",
					new Parameter("@id", form.FinanzamtID)));
			}
		}

		/// <summary>Runs a protected action of a mask (Neu, Speichern …), as its toolbar button does.</summary>
		/// <summary>The licence check of a strip mask's button passed as a licence would (the tests begin behind it).</summary>
		internal static void Freigeben(System.Windows.Forms.Form form, string knopf) =>
			((System.Windows.Forms.ToolStripItem)typeof(WindowsControlLibrary.Base.ZephirBaseForm2).GetField(knopf, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Enabled = true;

		private static object Maske(System.Windows.Forms.Form form, string aktion) =>
			form.GetType().GetMethod(aktion, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(form, null);

		private static System.Windows.Forms.Control Feld(System.Windows.Forms.Form form, string name) =>
			form.Controls.Find(name, true)[0];

		// Rules: tax and discount arithmetic

		[Fact]
		public void WithholdingTaxNeedsMinimumBaseAndIsCappedAtMaximum()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Steuerschlüssel schlüssel = new Steuerschlüssel { Steuersatz = 10, MinBetrag = 100, MinBetragsFaktor = 1, MaxBetrag = 50 };

				Assert.Equal(0m, QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(99.99m, schlüssel));
				Assert.Equal(10m, QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(100m, schlüssel));
				Assert.Equal(50m, QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(800m, schlüssel));
				Assert.Equal(0m, QuellenSteuerschlüsselRestriktion.Steuerbetragausgeben(800m, null));
			}
		}

		[Fact]
		public void WithholdingBaseTakesDiscountThenSurchargeAndTheKeysBasis()
		{
			Steuerschlüssel netto = new Steuerschlüssel { Berechnungsbasis = Berechnungsbasis.Nettobetrag };
			Steuerschlüssel brutto = new Steuerschlüssel { Berechnungsbasis = Berechnungsbasis.Bruttobetrag };
			Steuerschlüssel steuer = new Steuerschlüssel { Berechnungsbasis = Berechnungsbasis.Steuerbetrag };

			Assert.Equal(94.5m, QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(netto, 100m, BruttoNetto.Netto, 10, 5, 19, 2));
			Assert.Equal(112.46m, QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(brutto, 100m, BruttoNetto.Netto, 10, 5, 19, 2));
			Assert.Equal(19m, QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(steuer, 119m, BruttoNetto.Brutto, 0, 0, 19, 2));
			Assert.Equal(0m, QuellenSteuerschlüsselRestriktion.BasisbetragAusgeben(null, 119m, BruttoNetto.Brutto, 0, 0, 19, 2));
		}

		[Fact]
		public void DueDateByDaysOrFixedDayOfMonth()
		{
			ZephirDate märz20 = new ZephirDate(new DateTime(2026, 3, 20));

			Assert.Equal(new DateTime(2026, 4, 19), Zahlungsbedingung.Fälligkeitsdatumausrechnen(märz20, 30, false, false).Date);
			Assert.Equal(new DateTime(2026, 4, 15), Zahlungsbedingung.Fälligkeitsdatumausrechnen(märz20, 15, true, false).Date);
			Assert.Equal(new DateTime(2026, 3, 25), Zahlungsbedingung.Fälligkeitsdatumausrechnen(märz20, 25, true, false).Date);
			Assert.Equal(new DateTime(2026, 4, 25), Zahlungsbedingung.Fälligkeitsdatumausrechnen(märz20, 25, true, true).Date);
			Assert.Equal(new DateTime(2026, 2, 28), Zahlungsbedingung.Fälligkeitsdatumausrechnen(new ZephirDate(new DateTime(2026, 2, 10)), 30, true, false).Date);
			Assert.Equal(märz20.Date, Zahlungsbedingung.Fälligkeitsdatumausrechnen(märz20, 0, true, true).Date);
		}

		// Rules: error paths of the tax keys

		[Fact]
		public void TaxKeyWhoseNumberDoesNotFitItsKindIsNotSaved()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Steuerschlüssel schlüssel = new Steuerschlüssel(m.User);
				schlüssel.StSchlNr = 520;
				schlüssel.Schlüsselart = SchlüsselArt.Mehrwertsteuer;
				schlüssel.Steuersatz = 7;

				Assert.Throws<ZephirIllegalOperationException>(() => schlüssel.Save());
			}
		}

		// An import key (Datei > Import, a document's rate that no key has) that cannot be made, here of an input tax key
		// of a block at the start of its range (500, 501), is refused and the row its copy made is gone again.
		[Fact]
		public void ImportKeyThatCannotBeMadeLeavesNoRow()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int vorsteuer = 0;
				foreach (int nummer in new[] { 500, 501 })
					vorsteuer = m.Db.Conn.InsertValues_ID("steuerschluessel", new Parameter("Nummer", nummer), new Parameter("aBezeichnung", "Vorsteuer " + nummer),
						new Parameter("eSchluesselart", SchlüsselArt.Vorsteuer.ID), new Parameter("fpSteuersatz", 19), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));

				Assert.Throws<ApplicationException>(() => Steuerschlüssel.CreateImportSchlüssel(vorsteuer, 7m));
				Assert.Equal(3, Convert.ToInt32(m.Db.Conn.getScalar("SELECT COUNT(*) FROM steuerschluessel")));
			}
		}

		// Rules: period checks

		[Fact]
		public void BookingKindFollowsPeriodStatusLockAndYearEnd()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int Periode(int monat, BPStatus status, bool gesperrt, Jahresabschluss abschluss) =>
					m.Db.Conn.InsertValues_ID("buchungsperiode", new Parameter("Monat", monat), new Parameter("Jahr", 2026),
						new Parameter("Nummer", monat), new Parameter("eStatus", status.ID), new Parameter("bGesperrt", gesperrt),
						new Parameter("eJahresabschluss", abschluss.ID));

				Assert.Equal(BuchungsArt.alleBuchungen, new BuchungPeriode(m.User, Periode(3, BPStatus.Aktuell, false, Jahresabschluss.Kein)).BuchungsArt);
				Assert.Equal(BuchungsArt.JahresabschlussErforderlich, new BuchungPeriode(m.User, Periode(4, BPStatus.Folgeperiode, true, Jahresabschluss.Kein)).BuchungsArt);
				Assert.Equal(BuchungsArt.nurUmbuchung, new BuchungPeriode(m.User, Periode(1, BPStatus.Vorperiode, true, Jahresabschluss.Vorläufig)).BuchungsArt);
				Assert.Equal(BuchungsArt.keineBuchung, new BuchungPeriode(m.User, Periode(2, BPStatus.Vorperiode, false, Jahresabschluss.Endgültig)).BuchungsArt);
			}
		}

		[Fact]
		public void FollowUpPeriodOfDecemberIsJanuaryLockedPastTheYearEnd()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				m.Db.Conn.InsertValues("buchungsperiode", new Parameter("Monat", 12), new Parameter("Jahr", 2026), new Parameter("Nummer", 12),
					new Parameter("eStatus", BPStatus.Aktuell.ID), new Parameter("bGesperrt", false));

				BuchungPeriode.GetAktBuchungsPeriode().SetFolgePeriode();
				BuchungPeriode folge = new BuchungPeriode(m.User, BPStatus.Folgeperiode);

				Assert.Equal(1, folge.Monat);
				Assert.Equal(2027, folge.Jahr);
				Assert.Equal(1, folge.Quartal);
				Assert.True(folge.Gesperrt);
				Assert.Equal(BuchungsArt.JahresabschlussErforderlich, folge.BuchungsArt);
			}
		}
	}
}
