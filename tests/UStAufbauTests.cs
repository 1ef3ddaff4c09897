using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A set-up bookkeeping (business year 2026, SKR03, all role rights) for the VAT / withholding-tax layouts and
	/// returns; each test empties layouts, accounts, bookings and returns (Neu) and reads the FiBu statics anew.
	/// </summary>
	public sealed class UStAufbauFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_ustaufbau");

		public UStAufbauFixture()
		{
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			int jahrID = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)),
				new Parameter("eJahrTyp", JahrTyp.Aktuell.ID));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2), new Parameter("bEingerichtet", true), new Parameter("eKontonummern", 0));
			// the return names the client's tax office
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "USt-Test"), new Parameter("BUFANr", "2613"));
			db.InsertValues("finanzaemter", new Parameter("BUFA_Nr", "2613"), new Parameter("Finanzamtsname", "Karlsruhe-Stadt"));
		}

		public User User { get; private set; }

		public DB_Connection Db => datenbank.Conn;

		/// <summary>Empties layouts, accounts, periods, bookings and returns; logs in anew with the FiBu statics of this client.</summary>
		public void Neu()
		{
			foreach (string tabelle in new[] { "ustpositionen", "ustvakontozuordnung", "qstkontozuordnung", "ustva", "ustvapositionen", "buchungsperiode",
				"buchung", "buchungsvorgang", "sachkonto" })
				Db.nonquery("DELETE FROM " + tabelle);
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			Zurücksetzen();
		}

		private static void Zurücksetzen()
		{
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		public void Dispose()
		{
			Zurücksetzen();
			User?.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	/// <summary>
	/// Rechnungswesen > Einrichtung > Auswertungsaufbau > Umsatzsteuer > Umsatzsteuervoranmeldung and Auswertungen >
	/// Quellensteuer > QStmeldung Gewinn und MwSt, created as their menu handlers create them.
	/// </summary>
	public class UStAufbauTests : IClassFixture<UStAufbauFixture>
	{
		private readonly UStAufbauFixture m;

		public UStAufbauTests(UStAufbauFixture fixture)
		{
			m = fixture;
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

		private static object Aufrufen(object form, string name)
		{
			Type t = form.GetType();
			MethodInfo mi = null;
			while (mi == null && t != null)
			{
				mi = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				t = t.BaseType;
			}
			return mi.Invoke(form, null);
		}

		/// <summary>A layout position (eTyp: 0 pre-return, 4 withholding tax) of a year under the main position given.</summary>
		private int Position(int typ, int jahr, string oberposition, int hauptposition, int zeile, int spalte, int kennzahl)
		{
			return m.Db.InsertValues_ID("ustpositionen", new Parameter("aBezeichnung", oberposition), new Parameter("UstPosition", hauptposition.ToString()),
				new Parameter("UStZeile", zeile), new Parameter("UStSpalte", spalte), new Parameter("Kennzahl", kennzahl), new Parameter("Jahr", jahr),
				new Parameter("eTyp", typ), new Parameter("eSKR", SachKontoRahmen.SKR03.ID));
		}

		private int Konto(int nummer, string bezeichnung)
		{
			return m.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", nummer), new Parameter("aBezeichnung", bezeichnung), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
		}

		private int Periode(int monat, BPStatus status)
		{
			int jahrID = Convert.ToInt32(m.Db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
			return m.Db.InsertValues_ID("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", monat), new Parameter("Jahr", 2026),
				new Parameter("Nummer", monat), new Parameter("Quartal", (monat - 1) / 3 + 1), new Parameter("aBezeichnung", string.Format("{0:D2}/2026", monat)),
				new Parameter("eStatus", status.ID), new Parameter("bGesperrt", false));
		}

		/// <summary>A booking of the period: the amount in credit on the account (as a revenue or tax booking leaves it).</summary>
		private void Haben(int periode, int kontoID, int konto, decimal betrag)
		{
			int buchung = m.Db.InsertValues_ID("buchung", new Parameter("PeriodeID", periode), new Parameter("aBuchungText", "Test"));
			m.Db.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("KontoID", kontoID), new Parameter("Konto", konto),
				new Parameter("eKontoArtKonto", KontoArt.Sachkonto.ID), new Parameter("fpUmsatzHaben", betrag));
		}

		// Job: Rechnungswesen > Einrichtung > Auswertungsaufbau > Umsatzsteuer > Umsatzsteuervoranmeldung: the screen
		// lists the years of the pre-return layout (not those of the withholding-tax one), the latest chosen; a position
		// entered under a main position of the list is saved into that year and is listed.
		[Fact]
		public void PreReturnLayoutPositionIsSaved()
		{
			m.Neu();
			Position(0, 2025, "Umsätze", 1, 20, 1, 81);
			Position(0, 2026, "Umsätze", 1, 20, 1, 81);
			Position(4, 2027, "Gewinn", 1, 10, 1, 1);
			using (var form = new FiBuModul.AuswertungsAufbau.Umsatzsteuer.UStVAAufbauFormular(m.User, FiBuParameter.GetFibuParameter()))
			{
				form.Show();
				var suche = Feld<FiBuModul.AuswertungsAufbau.Umsatzsteuer.UStVASuchPanel>(form, "ucSuchPanel");
				Assert.Equal(new object[] { 2025, 2026 }, suche.cobSuchFelder.Items.Cast<object>().ToArray());
				Assert.Equal(2026, suche.cobSuchFelder.SelectedItem);
				Assert.Equal(2, suche.lvUSTListView.Items.Count);
				Aufrufen(form, "Neu");
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbKZ").Value = 48;
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbZeile").Value = 30;
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbSpalte").Value = 1;
				Feld<Control>(form, "tbBezeichnung").Text = "Steuerfreie Umsätze mit Vorsteuerabzug";
				Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(form, "cobPosition").SetSelectedValueDBKey(1);
				Assert.Equal("Umsätze", Feld<Control>(form, "cobPosition").Text);
				Assert.True((bool)Aufrufen(form, "Speichern"));
				int id = form.AusgewähltePosition.ID;
				Assert.Equal("1/2026/30/1/Umsätze", Convert.ToString(m.Db.getScalar(
					"SELECT CONCAT(UstPosition,'/',Jahr,'/',UStZeile,'/',UStSpalte,'/',aBezeichnung) FROM ustpositionen WHERE eTyp=0 AND Kennzahl=48 AND UStID=" + id)));
				Assert.NotNull(suche.lvUSTListView.FindByTag(id));
			}
		}

		// Rule: an account of a pre-return position edited (Bearbeiten, another account chosen in the account list)
		// is replaced: the position keeps the chosen account only.
		[Fact]
		public void EditedAccountOfAPreReturnPositionReplacesTheOldOne()
		{
			m.Neu();
			int position = Position(0, 2026, "Umsätze", 1, 21, 1, 86);
			int alt = Konto(8300, "Erlöse 7 %"), neu = Konto(8310, "Erlöse 7 % innergemeinschaftlich");
			// the accounts' null key, which the account list loads with the chosen account
			m.Db.InsertValues("steuerschluessel", new Parameter("Nummer", 0), new Parameter("eSchluesselart", WindowsControlLibrary.Belege.SchlüsselArt.NullSchlüssel.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			m.Db.InsertValues("ustvakontozuordnung", new Parameter("UStID", position), new Parameter("SkID", alt));
			using (var form = new FiBuModul.AuswertungsAufbau.Umsatzsteuer.UStVAAufbauFormular(m.User, FiBuParameter.GetFibuParameter()))
			using (Timer timer = new Timer { Interval = 100 })
			{
				form.Show();
				Feld<FiBuModul.AuswertungsAufbau.Umsatzsteuer.UStVASuchPanel>(form, "ucSuchPanel").lvUSTListView.FindByTag(position).Selected = true;
				Aufrufen(form, "Bearbeiten");
				Feld<WindowsControlLibrary.SpecialControls.EditableListView>(form, "lvKonten").FindByTag(alt).Selected = true;
				// the account list opens on the old account: the new one is searched and chosen
				timer.Tick += delegate
				{
					foreach (FiBuModul.Sachkonto.SachKontoFormular f in Application.OpenForms.OfType<FiBuModul.Sachkonto.SachKontoFormular>().ToList())
					{
						FiBuModul.KontoSuchPanel suche = Feld<FiBuModul.KontoSuchPanel>(f, "ucSuchPanel");
						ListViewItem zeile = suche.SachKontoListView.FindByTag(neu);
						if (zeile == null)
						{
							suche.VorauswahlSetzen("8310", true);
							continue;
						}
						zeile.Selected = true;
						f.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				Aufrufen(form, "KontoBearbeiten");
				// the account list's search timer (500 ms after its text is set) runs here, while the database stands
				for (DateTime ende = DateTime.Now.AddMilliseconds(700); DateTime.Now < ende; )
					Application.DoEvents();
			}
			Assert.Equal(new[] { neu }, m.Db.getSingleColumn_Int32("SELECT SkID FROM ustvakontozuordnung WHERE UStID=" + position).ToArray());
		}

		// Job: Rechnungswesen > Auswertungen > Quellensteuer > QStmeldung Gewinn und MwSt: the return of a period sums
		// the bookings of that period on the accounts of the withholding-tax layout and is saved as such.
		[Fact]
		public void WithholdingTaxReturnSumsItsPeriodAndIsSaved()
		{
			m.Neu();
			int märz = Periode(3, BPStatus.Aktuell);
			int april = Periode(4, BPStatus.Folgeperiode);
			int erlöse = Konto(8400, "Erlöse");
			int mwst = Konto(1776, "Umsatzsteuer");
			m.Db.InsertValues("qstkontozuordnung", new Parameter("UStID", Position(4, 2026, "Gewinn", 1, 20, 1, 81)), new Parameter("SkID", erlöse));
			m.Db.InsertValues("qstkontozuordnung", new Parameter("UStID", Position(4, 2026, "MwSt", 2, 20, 2, 0)), new Parameter("SkID", mwst));
			Haben(märz, erlöse, 8400, 1000m);
			Haben(märz, mwst, 1776, 190m);
			Haben(april, erlöse, 8400, 500m);
			using (var form = new PeriodenAbschluss.UStVAFormular(m.User, UStVoranmeldungSteuerart.Quellensteuer))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.PeriodeID = märz;
				form.Berechnen();
				Assert.Equal(1000m, form.Meldung.UstVAListPos.Single(x => x.UStZeile == 20 && x.UStSpalte == 1).Betrag);
				Assert.Equal(190m, form.Meldung.UstVAListPos.Single(x => x.UStZeile == 20 && x.UStSpalte == 2).Betrag);
				form.Speichern();
				Assert.Single(Feld<ListView>(form, "lvMeldungen").Items);
			}
			Assert.Equal(UStVoranmeldungSteuerart.Quellensteuer.ID, Convert.ToInt32(m.Db.getScalar("SELECT eSteuerart FROM ustva WHERE Periode=3")));
			Assert.Equal(190m, Convert.ToDecimal(m.Db.getScalar("SELECT fpBetrag FROM ustvapositionen WHERE UStZeile=20 AND UStSpalte=2")));
			// the VAT pre-return screen lists only the VAT returns
			using (var form = new PeriodenAbschluss.UStVAFormular(m.User))
				Assert.Empty(Feld<ListView>(form, "lvMeldungen").Items);
		}

		// Job: the yearly withholding-tax return of a year sums the bookings of that year only, not those of the year before.
		[Fact]
		public void YearlyWithholdingTaxReturnSumsOnlyItsYear()
		{
			m.Neu();
			int märz = Periode(3, BPStatus.Aktuell);
			int vorjahr = m.Db.InsertValues_ID("buchungsperiode", new Parameter("JahrID", Convert.ToInt32(m.Db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"))),
				new Parameter("Monat", 12), new Parameter("Jahr", 2025), new Parameter("Nummer", 12), new Parameter("Quartal", 4), new Parameter("aBezeichnung", "12/2025"),
				new Parameter("eStatus", BPStatus.Vorperiode.ID), new Parameter("bGesperrt", true));
			int erlöse = Konto(8400, "Erlöse");
			m.Db.InsertValues("qstkontozuordnung", new Parameter("UStID", Position(4, 2026, "Gewinn", 1, 20, 1, 81)), new Parameter("SkID", erlöse));
			Haben(märz, erlöse, 8400, 1000m);
			Haben(vorjahr, erlöse, 8400, 700m);
			using (var form = new PeriodenAbschluss.UStVAFormular(m.User, UStVoranmeldungSteuerart.Quellensteuer))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.Intervall = Abrechnungsintervall.Jährliche;
				form.PeriodeID = 2026 * 100 + 1;
				form.Berechnen();
				Assert.Equal(1000m, form.Meldung.UstVAListPos.Single(x => x.UStZeile == 20 && x.UStSpalte == 1).Betrag);
				form.Close();
			}
		}

		// Rule: the VAT pre-return sums only the accounts marked for it (bUSTVA), the withholding-tax return every
		// account of its layout.
		[Fact]
		public void OnlyAccountsMarkedForThePreReturnCountInIt()
		{
			m.Neu();
			int märz = Periode(3, BPStatus.Aktuell);
			int erlöse = Konto(8400, "Erlöse");
			m.Db.InsertValues("ustvakontozuordnung", new Parameter("UStID", Position(0, 2026, "Umsätze", 1, 20, 1, 81)), new Parameter("SkID", erlöse));
			m.Db.InsertValues("qstkontozuordnung", new Parameter("UStID", Position(4, 2026, "Gewinn", 1, 20, 1, 81)), new Parameter("SkID", erlöse));
			Haben(märz, erlöse, 8400, 1000m);
			using (var form = new PeriodenAbschluss.UStVAFormular(m.User))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.PeriodeID = märz;
				form.Berechnen();
				Assert.Equal(0m, form.Meldung.UstVAListPos.Single(x => x.UStZeile == 20 && x.UStSpalte == 1).Betrag);
				form.Close();
			}
			using (var form = new PeriodenAbschluss.UStVAFormular(m.User, UStVoranmeldungSteuerart.Quellensteuer))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.PeriodeID = märz;
				form.Berechnen();
				Assert.Equal(1000m, form.Meldung.UstVAListPos.Single(x => x.UStZeile == 20 && x.UStSpalte == 1).Betrag);
				form.Close();
			}
			// a return computed and not saved leaves no header row when the screen closes
			Assert.Equal(0, Convert.ToInt32(m.Db.getScalar("SELECT COUNT(*) FROM ustva")));
		}

		// Rule: a return is refused when no layout of its year or an earlier one stands (a later one does not count),
		// and its header row is deleted again.
		[Fact]
		public void ReturnWithoutLayoutOfItsYearIsRefused()
		{
			m.Neu();
			int märz = Periode(3, BPStatus.Aktuell);
			Position(4, 2027, "Gewinn", 1, 20, 1, 81);
			using (var form = new PeriodenAbschluss.UStVAFormular(m.User, UStVoranmeldungSteuerart.Quellensteuer))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.PeriodeID = märz;
				Assert.ThrowsAny<ZephirException>(() => form.Berechnen());
			}
			Assert.Equal(0, Convert.ToInt32(m.Db.getScalar("SELECT COUNT(*) FROM ustva")));
		}
	}
}
