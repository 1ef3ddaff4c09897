using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A set-up bookkeeping (SKR03, all role rights) for the VAT return: ELSTER fields of the form USt2A, return layout
	/// positions (ustpositionen eTyp 1) and accounts assigned to them (sachkonto.UStEID); each test empties layout,
	/// accounts, periods, bookings and returns (Neu) and reads the FiBu statics anew.
	/// </summary>
	public sealed class UStErklaerungFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_usterklaerung");
		private readonly int jahrID;

		public UStErklaerungFixture()
		{
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			jahrID = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)),
				new Parameter("eJahrTyp", JahrTyp.Aktuell.ID));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2), new Parameter("bEingerichtet", true), new Parameter("eKontonummern", 0));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "USt-Erklärung-Test"), new Parameter("BUFANr", "2613"),
				new Parameter("aSteuerNr", "35/081/50815"));
			db.InsertValues("finanzaemter", new Parameter("BUFA_Nr", "2613"), new Parameter("Finanzamtsname", "Karlsruhe-Stadt"));
			db.InsertValues("elstereinrichtung", new Parameter("ElsterEinrichtungID", 1), new Parameter("bIsTestsendung", true));
		}

		public User User { get; private set; }

		public DB_Connection Db => datenbank.Conn;

		public void Neu()
		{
			foreach (string tabelle in new[] { "elsternummern", "ustpositionen", "ustva", "ustvapositionen", "buchungsperiode", "buchung", "buchungsvorgang", "sachkonto" })
				Db.nonquery("DELETE FROM " + tabelle);
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			Zurücksetzen();
		}

		private static void Zurücksetzen()
		{
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel), typeof(PeriodenAbschluss.Elster.ElsterEinrichtung) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		/// <summary>An ELSTER field of the form USt2A of the year (format U: whole euros; P: cents, digits only).</summary>
		public void Feld(int jahr, int nummer, int zeile, int feld, string format = "U")
		{
			Db.InsertValues("elsternummern", new Parameter("Zuordnungsnummer", nummer), new Parameter("Beschreibungstext", "Feld " + nummer),
				new Parameter("Jahr", jahr), new Parameter("Vordruck", "USt2A"), new Parameter("Zeile", zeile), new Parameter("Feld", feld), new Parameter("Format", format));
		}

		/// <summary>A return layout position (eTyp 1) of line and column and a VAT-relevant account assigned to it.</summary>
		public int Konto(int nummer, int zeile, int spalte, int kennzahl)
		{
			int ustID = Db.InsertValues_ID("ustpositionen", new Parameter("aBezeichnung", "Umsätze"), new Parameter("UStZeile", zeile), new Parameter("UStSpalte", spalte),
				new Parameter("Kennzahl", kennzahl), new Parameter("eTyp", 1), new Parameter("eSKR", SachKontoRahmen.SKR03.ID));
			Db.InsertValues("sachkonto", new Parameter("Nummer", nummer), new Parameter("aBezeichnung", "Konto " + nummer), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID),
				new Parameter("bUSTVA", true), new Parameter("UStEID", ustID));
			return ustID;
		}

		/// <summary>A booking of a period of the year with the amount in credit on the account (a sale); eHerkunft 4: year-end closing.</summary>
		public void Haben(int jahr, int monat, int konto, decimal betrag, int herkunft = 0)
		{
			int periode = Db.InsertValues_ID("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", monat), new Parameter("Jahr", jahr),
				new Parameter("Nummer", monat), new Parameter("aBezeichnung", string.Format("{0:D2}/{1}", monat, jahr)), new Parameter("bGesperrt", false));
			int buchung = Db.InsertValues_ID("buchung", new Parameter("PeriodeID", periode), new Parameter("aBuchungText", "Verkauf"), new Parameter("eHerkunft", herkunft));
			Db.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("Konto", konto), new Parameter("eKontoArtKonto", KontoArt.Sachkonto.ID),
				new Parameter("fpUmsatzHaben", betrag));
		}

		public void Dispose()
		{
			Zurücksetzen();
			User?.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	/// <summary>Rechnungswesen > Auswertungen > Umsatzsteuer > Umsatzsteuererklärung and the ELSTER file of the return.</summary>
	public class UStErklaerungTests : IClassFixture<UStErklaerungFixture>
	{
		private readonly UStErklaerungFixture m;

		public UStErklaerungTests(UStErklaerungFixture fixture)
		{
			m = fixture;
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static object Aufrufen(object form, string name)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		// Job: the form opens as the menu handler opens it, lists the years of the booking periods, computes the return
		// of the chosen year from the sales booked on the accounts of its layout and saves it as the yearly return.
		[Fact]
		public void ReturnOfAYearWithABookedSaleIsComputedAndSaved()
		{
			m.Neu();
			m.Feld(2026, 3003302, 33, 2);
			m.Konto(8400, 33, 2, 81);
			m.Haben(2026, 3, 8400, 1000m);
			using (var form = new PeriodenAbschluss.UStErklärungFormular(m.User))
			{
				form.Show();
				ComboBox jahr = Feld<ComboBox>(form, "cobKalenderjahr");
				Assert.Equal(new object[] { "2026" }, jahr.Items.Cast<object>().ToArray());
				jahr.Text = "2026";
				Aufrufen(form, "Neu");
				ListViewItem zeile = Feld<ListView>(form, "lvPositionen").Items.Cast<ListViewItem>().Single();
				Assert.Equal("1000", zeile.SubItems[Feld<ColumnHeader>(form, "chWert").Index].Text);
				Assert.Equal("81", zeile.SubItems[Feld<ColumnHeader>(form, "chKZ").Index].Text);
				Assert.True((bool)Aufrufen(form, "Speichern"));
				form.Close();
			}
			Assert.Equal(UStVoranmeldungArt.Jährliche.ID, Convert.ToInt32(m.Db.getScalar("SELECT eTyp FROM ustva WHERE Jahr=2026")));
			Assert.Equal("1000", Convert.ToString(m.Db.getScalar("SELECT aBezeichnung FROM ustvapositionen WHERE Kennzahl=3003302 AND UStZeile=33 AND UStSpalte=2")));
		}

		// Rule: the return of the year chosen is computed, not edited: Beenden closes the form without asking to save.
		[Fact]
		public void ReturnOfTheYearChosenClosesWithoutAskingToSave()
		{
			m.Neu();
			m.Haben(2026, 3, 8400, 1000m);
			string gefragt = null;
			using (var form = new PeriodenAbschluss.UStErklärungFormular(m.User))
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						gefragt = Meldungen.Text(box);
						box.DialogResult = DialogResult.No;
					}
				};
				form.Show();
				timer.Start();
				// the year chosen by the user in the list
				ComboBox jahr = Feld<ComboBox>(form, "cobKalenderjahr");
				jahr.SelectedIndex = 0;
				typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(jahr, new object[] { EventArgs.Empty });
				Aufrufen(form, "Neu");
				form.Close();
				Assert.True(form.IsDisposed);
			}
			Assert.Null(gefragt);
		}

		// Rule: a value typed into a field that fails its format check keeps the editor (validation is cancelled) and
		// leaves the field's value as it was.
		[Fact]
		public void ValueFailingTheFormatCheckKeepsTheEditor()
		{
			m.Neu();
			m.Feld(2026, 3003302, 33, 2);
			m.Haben(2026, 3, 8400, 1000m);
			using (var form = new PeriodenAbschluss.UStErklärungFormular(m.User))
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.OK;
				};
				form.Show();
				timer.Start();
				ComboBox jahr = Feld<ComboBox>(form, "cobKalenderjahr");
				jahr.Text = "2026";
				Aufrufen(form, "Neu");
				ListViewItem zeile = Feld<ListView>(form, "lvPositionen").Items.Cast<ListViewItem>().Single();
				string vorher = zeile.SubItems[Feld<ColumnHeader>(form, "chWert").Index].Text;
				zeile.Selected = true;
				Aufrufen(form, "Bearbeiten");
				TextBox editor = Feld<TextBox>(form, "textBox");
				editor.Text = "zwölf";
				var prüfung = new System.ComponentModel.CancelEventArgs();
				form.GetType().GetMethod("OnTextBoxValidating", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { editor, prüfung });
				Assert.True(prüfung.Cancel);
				Assert.Equal(vorher, zeile.SubItems[Feld<ColumnHeader>(form, "chWert").Index].Text);
				form.Close();
			}
		}

		// Rule: a field sums only the sales of its year on VAT-relevant accounts and leaves year-end closing bookings
		// out; for 2005 the total Kz 28 (3006001) is the sum of the turnover fields, listed before it.
		[Fact]
		public void FieldsSumTheirYearWithoutClosingBookingsAndTheTotalAddsThem()
		{
			m.Neu();
			m.Feld(2005, 3003302, 33, 2);
			m.Feld(2005, 3004402, 44, 2);
			m.Feld(2005, 3006001, 60, 1);
			m.Konto(8400, 33, 2, 81);
			m.Konto(8300, 44, 2, 86);
			m.Haben(2005, 3, 8400, 1000m);
			m.Haben(2005, 12, 8400, 70m, 4);
			m.Haben(2006, 1, 8400, 500m);
			m.Haben(2005, 6, 8300, 200m);
			var erklärung = new PeriodenAbschluss.UStErklärung(m.User, 2005);
			ElsterPosition[] felder = erklärung.UStEListPos.Cast<ElsterPosition>().ToArray();
			Assert.Equal("1000", felder.Single(p => p.ID == 3003302).Umsatz);
			Assert.Equal("200", felder.Single(p => p.ID == 3004402).Umsatz);
			Assert.Equal("1200", felder.Single(p => p.ID == 3006001).Umsatz);
			Assert.Equal(1, felder.Single(p => p.ID == 3006001).UstPositionID);
		}

		// Rule: under the program's German culture a field takes the ELSTER form of its format: U whole euros, 1000,50
		// rounded up; P the cents as digits, without the comma.
		[Fact]
		public void FieldsTakeTheElsterFormOfTheirFormat()
		{
			m.Neu();
			m.Feld(2026, 3003302, 33, 2);
			m.Feld(2026, 3004402, 44, 2, "P");
			m.Konto(8400, 33, 2, 81);
			m.Konto(8300, 44, 2, 86);
			m.Haben(2026, 3, 8400, 1000.50m);
			m.Haben(2026, 6, 8300, 70.25m);
			System.Globalization.CultureInfo kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = DbTools.CI_de_DE;
			try
			{
				ElsterPosition[] felder = new PeriodenAbschluss.UStErklärung(m.User, 2026).UStEListPos.Cast<ElsterPosition>().ToArray();
				Assert.Equal("1001", felder.Single(p => p.ID == 3003302).Umsatz);
				Assert.Equal("7025", felder.Single(p => p.ID == 3004402).Umsatz);
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
			}
		}

		// Rule: the ELSTER file of the return (the transmission itself needs ERiC, which is not here) carries each
		// filled field as E<Zuordnungsnummer> and the test mark, and is written under the ELSTER folder.
		[Fact]
		public void ElsterFileOfTheReturnCarriesItsFields()
		{
			m.Neu();
			m.Feld(2026, 3003302, 33, 2);
			m.Feld(2026, 3004402, 44, 2);
			m.Konto(8400, 33, 2, 81);
			m.Haben(2026, 3, 8400, 1000m);
			var erklärung = new PeriodenAbschluss.UStErklärung(m.User, 2026);
			var datei = new PeriodenAbschluss.Elster.ElsterXML(m.User, erklärung, "2613081508150", "", true, false, false, "");
			try
			{
				Assert.Equal(0, datei.rc);
				Assert.Equal("UStE_2026", datei.datenartversion);
				Assert.Contains("<E3003302>1000</E3003302>", datei.elsterxml);
				Assert.DoesNotContain("E3004402", datei.elsterxml);
				Assert.Contains("<Testmerker>", datei.elsterxml);
				Assert.Equal(datei.elsterxml, File.ReadAllText(datei.pathkomplett));
			}
			finally
			{
				File.Delete(datei.pathkomplett);
			}
		}

		// Error path: without the ERiC library the ELSTER transfer does not open and says that ericapi.dll cannot be
		// loaded (nothing is sent); the return saved before it stays.
		[Fact]
		public void ElsterTransferRefusesWithoutERiC()
		{
			m.Neu();
			m.Feld(2005, 3003302, 33, 2);
			m.Konto(8400, 33, 2, 81);
			m.Haben(2005, 3, 8400, 1000m);
			var erklärung = new PeriodenAbschluss.UStErklärung(m.User, 2005);
			erklärung.Save();
			ApplicationException ex = Assert.Throws<ApplicationException>(() => new PeriodenAbschluss.Elster.ElsterFormular(m.User, null, erklärung, null));
			Assert.Contains("ericapi", ex.Message);
			Assert.Equal(1, Convert.ToInt32(m.Db.getScalar("SELECT COUNT(*) FROM ustva WHERE Jahr=2005")));
		}

		// Rule: a position of the return saved again (once more, or after loading it) keeps its one row and takes the
		// new value.
		[Fact]
		public void PositionSavedAgainKeepsItsRow()
		{
			m.Neu();
			var erklärung = new PeriodenAbschluss.UStErklärung(m.User, 2026);
			erklärung.Save();
			var position = new PeriodenAbschluss.UStVoranmeldungpositionen(erklärung.ID) { Kennzahl = 3003302, UStZeile = 33, UStSpalte = 2, Bezeichnung = "1000" };
			position.Save();
			position.Bezeichnung = "1200";
			position.Save();
			var geladen = new PeriodenAbschluss.UStVoranmeldungpositionen(m.User, position.ID) { Bezeichnung = "1500" };
			geladen.Save();
			Assert.Equal("1500", Convert.ToString(m.Db.getScalar("SELECT GROUP_CONCAT(aBezeichnung) FROM ustvapositionen")));
		}
	}
}
