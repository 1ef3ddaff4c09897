using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.AuswertungsAufbau.Quellensteuer;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using PeriodenAbschluss.Quellensteuer;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A Colombian client (chart PUC 98) with the periods 03 and 04/2026, places and ledger accounts, for the
	/// withholding-tax layouts and returns; the FiBu statics are reset for its own database on creation and on Dispose.
	/// </summary>
	public sealed class QuellensteuerMandant : IDisposable
	{
		public readonly Datenbank Db = new Datenbank("zephir_qsttest");
		public User User;
		public int März, April;

		public QuellensteuerMandant()
		{
			Db.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			int jahrID = Db.Conn.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			Db.Conn.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.KolumbienPuc98.ID),
				new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2));
			Db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "QSt-Test"), new Parameter("BUFANr", "1101"));
			int Periode(int monat) =>
				Db.Conn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", monat), new Parameter("Jahr", 2026),
					new Parameter("Nummer", monat), new Parameter("Quartal", (monat - 1) / 3 + 1), new Parameter("aBezeichnung", string.Format("{0:D2}/2026", monat)));
			März = Periode(3);
			April = Periode(4);
			Anmelden();
		}

		/// <summary>Logs in on this client again when another class logged in since, and reads the FiBu statics anew.</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(Db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			Zurücksetzen();
		}

		public static void Zurücksetzen()
		{
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		public int Ort(string name)
		{
			return Db.Conn.InsertValues_ID("ort", new Parameter("aOrt", name), new Parameter("aPLZ", "110111"));
		}

		/// <summary>A ledger account of the Colombian chart (no sub-account).</summary>
		public int Konto(int nummer)
		{
			Db.Conn.nonquery("INSERT INTO sachkonto (Nummer, aBezeichnung, SKRNummer, SubSachKontoID) VALUES (@Nummer, @Bez, @SKR, NULL)",
				new Parameter("Nummer", nummer), new Parameter("Bez", "Konto " + nummer), new Parameter("SKR", SachKontoRahmen.KolumbienPuc98.ID));
			return Convert.ToInt32(Db.Conn.getScalar("SELECT SachKontoID FROM sachkonto WHERE Nummer=@Nummer", new Parameter("Nummer", nummer)));
		}

		/// <summary>A booking line on the account: Haben minus Soll is its turnover; origin 4 is left out of the returns.</summary>
		public void Buchen(int periodeID, int kontoID, int kontoNr, decimal haben, int ortID, int herkunft = 0)
		{
			int buchungID = Db.Conn.InsertValues_ID("buchung", new Parameter("PeriodeID", periodeID), new Parameter("eHerkunft", herkunft));
			Db.Conn.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchungID), new Parameter("KontoID", kontoID), new Parameter("Konto", kontoNr),
				new Parameter("eKontoArtKonto", KontoArt.Sachkonto.ID), new Parameter("fpUmsatzHaben", haben), new Parameter("OrtID", ortID));
		}

		/// <summary>A position of the GwSt layout of the place, saved with its account through QStPosition.</summary>
		public QStPosition GwStPosition(int ortID, int kennzahl, int zeile, int spalte, int kontoID)
		{
			QStPosition p = new QStPosition(User, 2026, SachKontoRahmen.KolumbienPuc98, ortID);
			p.Kennzahl = kennzahl;
			p.Zeile = zeile;
			p.Spalte = spalte;
			p.Bezeichnung = "ICA";
			p.QstPosition = 1;
			p.Save();
			p.Save(p.ID, kontoID);
			return p;
		}

		public void Dispose()
		{
			Zurücksetzen();
			User.Datenbankverbindung.Close();
			Db.Dispose();
		}
	}

	/// <summary>
	/// Rechnungswesen > Einrichtung > Auswertungsaufbau > Quellensteuer (QSt Gewinn und MwSt, QSt GwSt) and
	/// Rechnungswesen > Auswertungen > Quellensteuer (QStmeldung GwSt, QStmeldung GwSt Jährlich).
	/// </summary>
	public class QuellensteuerTests : IClassFixture<QuellensteuerMandant>
	{
		private readonly QuellensteuerMandant m;

		public QuellensteuerTests(QuellensteuerMandant M)
		{
			m = M;
			m.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static void Maske(QStAufbauFormular form, int kz, int zeile, int spalte, string oberposition, string bezeichnung)
		{
			Feld<NumericUpDown>(form, "tbKZ").Value = kz;
			Feld<NumericUpDown>(form, "tbZeile").Value = zeile;
			Feld<NumericUpDown>(form, "tbSpalte").Value = spalte;
			Feld<TextBox>(form, "tbOberposition").Text = oberposition;
			Feld<TextBox>(form, "tbBezeichnung").Text = bezeichnung;
		}

		// Rechnungswesen > Einrichtung > Quellensteuerschlüssel: a key saved (the mask out of its edit mode) takes no
		// choice in Art, Schlüsselnummer, Steuersatz and Berechnungsbasis; Bearbeiten of the key no one uses frees them.
		[Fact]
		public void SchlüssellistenNurImEditiermodusWählbar()
		{
			m.Konto(236540);
			m.Konto(240840);
			using (FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselDialog form = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselDialog(m.User))
			{
				form.Show();
				BuchungTests.Aufrufen(form, "Neu");
				Feld<Control>(form, "cobSchlNummer").Text = "7";
				Feld<Control>(form, "tbBezeichnung").Text = "Retencion servicios";
				Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucVerkaufKonto").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(240840);
				Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucEinkaufKonto").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(236540);
				RechnungswesenWaWiTests.Meldungen(() => Assert.True((bool)BuchungTests.Aufrufen(form, "SpeichernAusführen")));
				string[] listen = { "cobSchlüsselart", "cobSchlNummer", "cobStSatz", "cobBerechnungsbasis" };
				Assert.All(listen, l => Assert.True(Feld<WindowsControlLibrary.BaseControls.ZephirComboBox>(form, l).Protected));
				BuchungTests.Aufrufen(form, "Bearbeiten");
				Assert.All(listen, l => Assert.False(Feld<WindowsControlLibrary.BaseControls.ZephirComboBox>(form, l).Protected));
			}
		}

		// Rechnungswesen > Einrichtung > Quellensteuerschlüssel: a saved key (Quellensteuer Gewinn), Bearbeiten, Art
		// changed to Quellensteuer MwSt, Verwerfen: the stored Art is shown again, and a later Bearbeiten, a new name and
		// Speichern keep it (eSchluesselart stays Gewinn).
		[Fact]
		public void DiscardedChangeShowsAndKeepsTheStoredKey()
		{
			m.Konto(236545);
			m.Konto(240845);
			using (FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselDialog form = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselDialog(m.User))
			{
				form.Show();
				BuchungTests.Aufrufen(form, "Neu");
				Feld<Control>(form, "cobSchlNummer").Text = "8";
				Feld<Control>(form, "tbBezeichnung").Text = "Retencion honorarios";
				Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucVerkaufKonto").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(240845);
				Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucEinkaufKonto").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(236545);
				RechnungswesenWaWiTests.Meldungen(() => Assert.True((bool)BuchungTests.Aufrufen(form, "SpeichernAusführen")));
				ComboBox art = Feld<ComboBox>(form, "cobSchlüsselart");
				Assert.Equal(0, art.SelectedIndex);
				BuchungTests.Aufrufen(form, "Bearbeiten");
				art.SelectedIndex = 1;
				form.DatensatzWurdeVerändert(null, EventArgs.Empty);
				BuchungTests.Aufrufen(form, "VerwerfenAusführen");
				Assert.Equal(0, art.SelectedIndex);
				BuchungTests.Aufrufen(form, "Bearbeiten");
				Feld<Control>(form, "tbBezeichnung").Text = "Retencion honorarios 2026";
				form.DatensatzWurdeVerändert(null, EventArgs.Empty);
				RechnungswesenWaWiTests.Meldungen(() => Assert.True((bool)BuchungTests.Aufrufen(form, "SpeichernAusführen")));
			}
			Assert.Equal(WindowsControlLibrary.Belege.SchlüsselArt.QuellensteuerGewinn.ID, Convert.ToInt32(m.Db.Conn.getScalar("SELECT eSchluesselart FROM steuerschluessel WHERE aBezeichnung='Retencion honorarios 2026'")));
		}

		// Job: Einrichtung > Auswertungsaufbau > Quellensteuer > QSt Gewinn und MwSt: a position of type
		// Quellensteuer is saved with its account in qstkontozuordnung.
		[Fact]
		public void ProfitAndVatLayoutPositionSavedWithItsAccount()
		{
			int konto = m.Konto(236505);
			int id;
			using (QStAufbauFormular form = new QStAufbauFormular(m.User, false))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.Jahr = 2026;
				form.PositionNeu();
				id = form.PositionID;
				Maske(form, 31, 27, 1, "Retención renta", "Honorarios");
				form.PositionSpeichern();
				form.KontoZuordnen(236505);
				Assert.Contains(Feld<ListView>(form, "lvPositionen").Items.Cast<ListViewItem>(), i => (int)i.Tag == id && i.SubItems[4].Text == "Honorarios");
			}
			using (IDataReaderEx dr = m.Db.Conn.getResultReaderEx("SELECT * FROM ustpositionen WHERE UStID=" + id))
			{
				Assert.True(dr.Read());
				Assert.Equal((int)FiBuModul.AuswertungsAufbau.Umsatzsteuer.PositionsTyp.Quellensteuer, dr.GetInt32("eTyp"));
				Assert.Equal(31, dr.GetInt32("Kennzahl"));
				Assert.Equal(27, dr.GetInt32("UStZeile"));
				Assert.Equal(2026, dr.GetInt32("Jahr"));
				Assert.Equal("Retención renta", dr.GetString("aBezeichnung"));
				Assert.Equal(SachKontoRahmen.KolumbienPuc98.ID, dr.GetInt32("eSKR"));
			}
			Assert.Equal(konto, Convert.ToInt32(m.Db.Conn.getScalar("SELECT SkID FROM qstkontozuordnung WHERE UStID=" + id)));
		}

		// Job: Einrichtung > Auswertungsaufbau > Quellensteuer > QSt GwSt: a position of the place's layout is saved
		// with its account in qstgwstkontozuordnung; a second name under the same parent gets its number, a new
		// parent the next one.
		[Fact]
		public void GwStLayoutPositionsSavedPerPlaceWithParentNumbers()
		{
			int ort = m.Ort("Cali");
			int konto = m.Konto(236801);
			int erste, zweite, dritte;
			using (QStAufbauFormular form = new QStAufbauFormular(m.User, true))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.OrtID = ort;
				form.Jahr = 2026;
				form.PositionNeu();
				erste = form.PositionID;
				Maske(form, 8, 8, 1, "Liquidación privada", "Impuesto de industria y comercio");
				form.PositionSpeichern();
				form.KontoZuordnen(236801);
				form.PositionNeu();
				zweite = form.PositionID;
				Maske(form, 9, 9, 1, "Liquidación privada", "Avisos y tableros");
				form.PositionSpeichern();
				form.PositionNeu();
				dritte = form.PositionID;
				Maske(form, 20, 20, 1, "Pago", "Total a pagar");
				form.PositionSpeichern();
				Assert.Equal(3, Feld<ListView>(form, "lvPositionen").Items.Count);
			}
			using (IDataReaderEx dr = m.Db.Conn.getResultReaderEx("SELECT * FROM qstpositionen WHERE QStID=" + erste))
			{
				Assert.True(dr.Read());
				Assert.Equal(ort, dr.GetInt32("OrtID"));
				Assert.Equal(2026, dr.GetInt32("Jahr"));
				Assert.Equal(8, dr.GetInt32("QStZeile"));
				Assert.Equal(1, dr.GetInt32("QStSpalte"));
				Assert.Equal("1", dr.GetString("QstPosition"));
			}
			Assert.Equal("Impuesto de industria y comercio", new QStPosition(m.User, erste).Detailliert);
			Assert.Equal("1", m.Db.Conn.getScalar("SELECT QstPosition FROM qstpositionen WHERE QStID=" + zweite).ToString());
			Assert.Equal("2", m.Db.Conn.getScalar("SELECT QstPosition FROM qstpositionen WHERE QStID=" + dritte).ToString());
			Assert.Equal(konto, Convert.ToInt32(m.Db.Conn.getScalar("SELECT SkID FROM qstgwstkontozuordnung WHERE QStID=" + erste)));
		}

		// Rule: one account is assigned to a position once only.
		[Fact]
		public void AccountAssignedTwiceToAPositionIsRefused()
		{
			int ort = m.Ort("Pereira");
			int konto = m.Konto(413501);
			QStPosition p = m.GwStPosition(ort, 8, 8, 1, konto);
			ApplicationException ex = Assert.Throws<ApplicationException>(() => p.Save(p.ID, konto));
			Assert.Contains("schon vergeben", ex.Message);
		}

		// Job: Auswertungen > Quellensteuer > QStmeldung GwSt: the monthly return of a place sums the period's
		// bookings of the accounts per layout line (places of the same name count, other places, other periods and
		// origin 4 do not); the payable amount is rows 8 and up of column 1 plus 15 % of row 8; saved and listed.
		[Fact]
		public void MonthlyGwStReturnSumsThePeriodsBookingsPerLayoutLine()
		{
			int bogotá = m.Ort("Bogotá"), bogotá2 = m.Ort("Bogotá"), tunja = m.Ort("Tunja");
			int ingresos = m.Konto(414001), avisos = m.Konto(414002);
			m.GwStPosition(bogotá, 1, 8, 1, ingresos);
			m.GwStPosition(bogotá, 2, 9, 1, avisos);
			m.GwStPosition(bogotá, 3, 2, 2, ingresos);
			m.Buchen(m.März, ingresos, 414001, 1000m, bogotá);
			m.Buchen(m.März, ingresos, 414001, 100m, bogotá2);
			m.Buchen(m.März, avisos, 414002, 200m, bogotá);
			m.Buchen(m.März, ingresos, 414001, 5000m, tunja);
			m.Buchen(m.April, ingresos, 414001, 7000m, bogotá);
			m.Buchen(m.März, ingresos, 414001, 9000m, bogotá, 4);
			int id;
			using (QStMeldungFormular form = new QStMeldungFormular(m.User, false))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.OrtID = bogotá;
				Feld<NumericUpDown>(form, "nudJahr").Value = 2026;
				Feld<NumericUpDown>(form, "nudPeriode").Value = 3;
				form.Berechnen();
				QStMeldung meldung = form.Meldung;
				Assert.Equal(1100m, meldung.QstListPos.Single(p => p.QStZeile == 8).Betrag);
				Assert.Equal(200m, meldung.QstListPos.Single(p => p.QStZeile == 9).Betrag);
				Assert.Equal(1100m, meldung.QstListPos.Single(p => p.QStZeile == 2 && p.QStSpalte == 2).Betrag);
				Assert.Equal(1100m + 165m + 200m, meldung.QStZahllast);
				form.MeldungSpeichern();
				id = meldung.ID;
				Assert.Contains(Feld<ListView>(form, "lvMeldungen").Items.Cast<ListViewItem>(), i => (int)i.Tag == id);
			}
			using (IDataReaderEx dr = m.Db.Conn.getResultReaderEx("SELECT * FROM qstmeldung WHERE QStMeldungID=" + id))
			{
				Assert.True(dr.Read());
				Assert.Equal(1465m, dr.GetDecimal("fpQStZahllast"));
				Assert.Equal(Abrechnungsintervall.Monatliche.ID, dr.GetInt32("eTyp"));
				Assert.Equal(3, dr.GetInt32("Periode"));
				Assert.Equal(bogotá, dr.GetInt32("OrtID"));
			}
			Assert.Equal(3, Convert.ToInt32(m.Db.Conn.getScalar("SELECT COUNT(*) FROM qstmeldungpositionen WHERE QStMeldungID=" + id)));
			Assert.Equal(1100m, new QStMeldung(m.User, id).QstListPos.Single(p => p.QStZeile == 8).Betrag);
		}

		// Job: Auswertungen > Quellensteuer > QStmeldung GwSt Jährlich: the yearly return sums all periods of the year.
		[Fact]
		public void YearlyGwStReturnSumsAllPeriodsOfTheYear()
		{
			int ort = m.Ort("Medellín");
			int konto = m.Konto(415001);
			m.GwStPosition(ort, 1, 8, 1, konto);
			m.Buchen(m.März, konto, 415001, 300m, ort);
			m.Buchen(m.April, konto, 415001, 200m, ort);
			int id;
			using (QStMeldungFormular form = new QStMeldungFormular(m.User, true))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.OrtID = ort;
				Feld<NumericUpDown>(form, "nudJahr").Value = 2026;
				form.Berechnen();
				Assert.Equal(500m, form.Meldung.QstListPos.Single().Betrag);
				Assert.Equal(575m, form.Meldung.QStZahllast);
				form.MeldungSpeichern();
				id = form.Meldung.ID;
			}
			using (IDataReaderEx dr = m.Db.Conn.getResultReaderEx("SELECT * FROM qstmeldung WHERE QStMeldungID=" + id))
			{
				Assert.True(dr.Read());
				Assert.Equal(575m, dr.GetDecimal("fpQStZahllast"));
				Assert.Equal(Abrechnungsintervall.Jährliche.ID, dr.GetInt32("eTyp"));
				Assert.Equal(2026, dr.GetInt32("Periode"));
			}
		}

		// Rule: a two-monthly return takes the months of its interval number (period 2: March and April).
		[Fact]
		public void TwoMonthlyReturnSumsTheMonthsOfItsInterval()
		{
			int ort = m.Ort("Cartagena");
			int konto = m.Konto(416001);
			m.GwStPosition(ort, 1, 9, 1, konto);
			m.Buchen(m.März, konto, 416001, 40m, ort);
			m.Buchen(m.April, konto, 416001, 60m, ort);
			using (QStMeldungFormular form = new QStMeldungFormular(m.User, false))
			{
				form.Show();
				LizenzMaskenTests.RechtGeben(form);
				form.OrtID = ort;
				Feld<ComboBox>(form, "cobIntervall").SelectedItem = Abrechnungsintervall.Zweimonatlich;
				Feld<NumericUpDown>(form, "nudJahr").Value = 2026;
				Feld<NumericUpDown>(form, "nudPeriode").Value = 2;
				form.Berechnen();
				Assert.Equal(100m, form.Meldung.QStZahllast);
			}
			Assert.Equal("5,6", QStMeldung.Monatsliste(Abrechnungsintervall.Zweimonatlich, 3));
			Assert.Equal("5,6,7,8", QStMeldung.Monatsliste(Abrechnungsintervall.Viermonatlich, 2));
			Assert.Equal("", QStMeldung.Monatsliste(Abrechnungsintervall.Monatliche, 2));
		}

		// Rule: a place without a layout gets no return, and the header row inserted for it is deleted again.
		[Fact]
		public void ReturnOfAPlaceWithoutLayoutIsRefusedAndLeavesNoHeader()
		{
			int ort = m.Ort("Pasto");
			Assert.ThrowsAny<ZephirException>(() => new QStMeldung(m.User, 2026, BerichtigungsArtQStGwSt.Keine, SachKontoRahmen.KolumbienPuc98, new Stammdaten.Orte.Ort(ort)));
			Assert.Equal(0, Convert.ToInt32(m.Db.Conn.getScalar("SELECT COUNT(*) FROM qstmeldung WHERE OrtID=" + ort)));
		}

		// Job: a saved monthly GwSt return opened again has the payable amount it was saved with (row 8 plus 15 %).
		[Fact]
		public void SavedGwStReturnLoadsWithItsPayableAmount()
		{
			int ort = m.Ort("Neiva");
			int konto = m.Konto(417001);
			m.GwStPosition(ort, 1, 8, 1, konto);
			m.Buchen(m.März, konto, 417001, 1000m, ort);
			QStMeldung meldung = new QStMeldung(m.User, new BuchungPeriode(m.User, m.März), BerichtigungsArtQStGwSt.Keine, SachKontoRahmen.KolumbienPuc98, new Stammdaten.Orte.Ort(ort));
			meldung.Save();
			Assert.Equal(1150m, new QStMeldung(m.User, meldung.ID).QStZahllast);
		}
	}
}
