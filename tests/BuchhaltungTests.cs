using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using Xunit;

namespace Tests
{
	public class BuchhaltungTests
	{
		static readonly FieldInfo Einrichtung = typeof(AuswertungModul.AuswertungEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic);

		/// <summary>
		/// The client of FiBuMandant with the booking periods 03/2026 (current) and 04/2026 (follow-up); the
		/// evaluation settings of an earlier database are dropped.
		/// </summary>
		static (int März, int April) Perioden(FiBuMandant m)
		{
			Einrichtung.SetValue(null, null);
			int jahrID = Convert.ToInt32(m.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
			int Periode(int monat, BPStatus status) =>
				m.Db.Conn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", monat),
					new Parameter("Jahr", 2026), new Parameter("Nummer", monat), new Parameter("Quartal", (monat - 1) / 3 + 1),
					new Parameter("aBezeichnung", string.Format("{0:D2}/2026", monat)), new Parameter("eStatus", status.ID),
					new Parameter("bGesperrt", false));
			return (Periode(3, BPStatus.Aktuell), Periode(4, BPStatus.Folgeperiode));
		}

		// Job: Rechnungswesen > Auswertungen > Summen- und Saldenliste (the trial balance's search panel; the
		// booking classes wait on WaWi's Beleg classes, so the posting is written as the booking's rows)

		[Fact]
		public void TrialBalanceShowsDebitAndCreditOfABooking()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (AuswertungModul.SummenSaldenSuchPanel panel = new AuswertungModul.SummenSaldenSuchPanel())
			{
				var (märz, april) = Perioden(m);
				m.Db.Conn.nonquery("UPDATE geschaeftsjahr SET eJahrTyp=?", new Parameter("eJahrTyp", JahrTyp.Aktuell.ID));
				foreach (var (nummer, bezeichnung) in new[] { (1200, "Bank"), (8400, "Erlöse 19 % USt") })
					m.Db.Conn.InsertValues("sachkonto", new Parameter("Nummer", nummer), new Parameter("aBezeichnung", bezeichnung),
						new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID), new Parameter("KontoKlasse", nummer / 1000));
				int buchung = m.Db.Conn.InsertValues_ID("buchung", new Parameter("PeriodeID", märz),
					new Parameter("dateBelegDatum", new DateTime(2026, 3, 10)));
				m.Db.Conn.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("Konto", 1200),
					new Parameter("eKontoArtKonto", KontoArt.Sachkonto.ID), new Parameter("GegenKonto", 8400), new Parameter("fpUmsatzSoll", 119m));
				m.Db.Conn.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("Konto", 8400),
					new Parameter("eKontoArtKonto", KontoArt.Sachkonto.ID), new Parameter("GegenKonto", 1200), new Parameter("fpUmsatzHaben", 119m));

				panel.User = m.User;
				((RadioButton)panel.Controls.Find("raSachkonten", true)[0]).Checked = true;
				panel.PeriodeVon.BuchPeriode = new BuchungPeriode(m.User, märz);
				panel.PeriodeBis.BuchPeriode = new BuchungPeriode(m.User, april);
				panel.SucheBeginnen();

				System.Data.DataTable liste = panel.DataSet.Tables[0];
				Assert.Equal(2, liste.Rows.Count);
				Assert.Equal(1200, liste.Rows[0]["Konto"]);
				Assert.Equal(119m, liste.Rows[0]["Soll"]);
				Assert.Equal(119m, liste.Rows[0]["SaldoSoll"]);
				Assert.Equal(8400, liste.Rows[1]["Konto"]);
				Assert.Equal(119m, liste.Rows[1]["Haben"]);
				Assert.Equal(119m, liste.Rows[1]["SaldoHaben"]);
			}
		}

		// Job: Rechnungswesen > Einrichtung > Auswertung (the screen's data class)

		[Fact]
		public void EvaluationSettingsSavedAreReadBack()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				Perioden(m);
				AuswertungModul.AuswertungEinrichtung einrichtung = AuswertungModul.AuswertungEinrichtung.GetEinrichtung(m.User);
				einrichtung.SummenSaldenListe = true;
				einrichtung.AuswertungsBereich = AuswertungModul.AuswertungsBereich.Journal;
				einrichtung.Save();

				Einrichtung.SetValue(null, null);
				AuswertungModul.AuswertungEinrichtung wieder = AuswertungModul.AuswertungEinrichtung.GetEinrichtung(m.User);
				Assert.True(wieder.SummenSaldenListe);
				Assert.False(wieder.BWA);
				Assert.Equal(AuswertungModul.AuswertungsBereich.Journal, wieder.AuswertungsBereich);
			}
		}

		// Job: Rechnungswesen > Einrichtung > Anlagenbuchhaltung

		[Fact]
		public void FixedAssetSetupEnteredIsSavedAndChangedLater()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				FieldInfo einmal = typeof(AnlagenBuchhaltung.AbuEinrichtung.AbuParameter).GetField("staticParameter", BindingFlags.Static | BindingFlags.NonPublic);
				einmal.SetValue(null, null);
				using (AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog dialog = new AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog(m.User))
				{
					LizenzMaskenTests.RechtGeben(dialog);
					((NumericUpDown)dialog.Controls.Find("nudAfaDegressiv", true)[0]).Value = 25;
					((NumericUpDown)dialog.Controls.Find("nudBetragGwG", true)[0]).Value = 800;
					dialog.Speichern();
					dialog.Bearbeiten();
					((NumericUpDown)dialog.Controls.Find("nudZinssatz", true)[0]).Value = 6.5m;
					dialog.Speichern();
				}

				einmal.SetValue(null, null);
				AnlagenBuchhaltung.AbuEinrichtung.AbuParameter parameter = AnlagenBuchhaltung.AbuEinrichtung.AbuParameter.GetAbuParameter(m.User);
				Assert.Equal(25m, parameter.AfaDegressiv);
				Assert.Equal(800m, parameter.BetragGwG);
				Assert.Equal(6.5m, parameter.KalkulatorischerZinssatz);
				einmal.SetValue(null, null);
			}
		}

		// Einrichtung > Anlagenbuchhaltung: a rate typed after Bearbeiten and saved with a click on Speichern (the field not
		// left) is stored.
		[Fact]
		public void FixedAssetSetupStoresRateTypedBeforeSaving()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				FieldInfo einmal = typeof(AnlagenBuchhaltung.AbuEinrichtung.AbuParameter).GetField("staticParameter", BindingFlags.Static | BindingFlags.NonPublic);
				einmal.SetValue(null, null);
				using (AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog dialog = new AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog(m.User))
				{
					LizenzMaskenTests.RechtGeben(dialog);
					dialog.Show();
					TextBox eingabe = dialog.Controls.Find("nudZinssatz", true)[0].Controls.OfType<TextBox>().First();
					foreach (string zins in new[] { "7", "8" })
					{
						dialog.Bearbeiten();
						eingabe.SelectAll();
						eingabe.SelectedText = zins;
						dialog.Speichern();
					}
				}

				einmal.SetValue(null, null);
				Assert.Equal(8m, AnlagenBuchhaltung.AbuEinrichtung.AbuParameter.GetAbuParameter(m.User).KalkulatorischerZinssatz);
				einmal.SetValue(null, null);
			}
		}

		// Job: Rechnungswesen > Auswertungen > Zusammenfassende Meldung

		[Fact]
		public void EcSalesListSumsDeliveriesPerCustomerOfTheQuarter()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				var (märz, april) = Perioden(m);
				m.Db.Conn.InsertValues("sachkonto", new Parameter("Nummer", 8125), new Parameter("aBezeichnung", "Steuerfreie innergem. Lieferungen"),
					new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID), new Parameter("UStSpalte", 1), new Parameter("UStZeile", 21), new Parameter("bUSTVA", true));
				m.Db.Conn.InsertValues("kunden", new Parameter("Nummer", 10001), new Parameter("aFirm1", "Client SARL"), new Parameter("UST", "FR12345678901"));
				foreach (var (periode, betrag) in new[] { (märz, 1000m), (märz, 500m), (april, 700m) })
				{
					int buchung = m.Db.Conn.InsertValues_ID("buchung", new Parameter("PeriodeID", periode), new Parameter("dateBelegDatum", new DateTime(2026, 3, 10)));
					m.Db.Conn.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("Konto", 8125),
						new Parameter("eKontoArtKonto", KontoArt.Sachkonto.ID), new Parameter("GegenKonto", 10001),
						new Parameter("eKontoArtGegenKonto", KontoArt.Kunde.ID), new Parameter("fpUmsatzHaben", betrag));
				}

				using (PeriodenAbschluss.ZMeldungFormular form = new PeriodenAbschluss.ZMeldungFormular(m.User))
				{
					((NumericUpDown)form.Controls.Find("nudJahr", true)[0]).Value = 2026;
					((ComboBox)form.Controls.Find("cobZeitraum", true)[0]).SelectedIndex = 1;
					form.Anzeigen();

					System.Data.DataTable liste = form.Meldung.DataTable;
					Assert.Single(liste.Rows);
					Assert.Equal("FR12345678901", liste.Rows[0]["UStIdNr"]);
					Assert.Equal(1500m, liste.Rows[0]["Betrag"]);
				}
			}
		}

		// Job: Rechnungswesen > Periodenabschluss > Periodenabschluss (the screen's list of open periods and
		// its "close period" action)

		[Fact]
		public void ClosedPeriodLeavesTheListOfOpenPeriods()
		{
			using (FiBuMandant m = new FiBuMandant())
			using (WindowsControlLibrary.PeriodenabschlussSuchPanel panel = new WindowsControlLibrary.PeriodenabschlussSuchPanel())
			{
				var (märz, _) = Perioden(m);
				panel.User = m.User;
				panel.SucheBeginnen();
				Assert.Equal(new[] { "03/2026", "04/2026" }, Bezeichnungen(panel.PeriodeListView));

				new BuchungPeriode(m.User, märz).PeriodeAbschliessen();
				panel.SucheBeginnen();

				Assert.Equal(new[] { "04/2026", "05/2026" }, Bezeichnungen(panel.PeriodeListView));
			}
		}

		// Rules: period close

		[Fact]
		public void CurrentPeriodClosedIsLockedAsPreviousAndTheFollowUpBecomesCurrent()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int märz = Perioden(m).März;
				new BuchungPeriode(m.User, märz).PeriodeAbschliessen();

				BuchungPeriode geschlossen = new BuchungPeriode(m.User, märz);
				Assert.Equal(BPStatus.Vorperiode, geschlossen.PeriodeStatus);
				Assert.True(geschlossen.Gesperrt);
				Assert.NotNull(geschlossen.DatumPeriodenAbschluss);
				Assert.Equal(4, BuchungPeriode.GetAktBuchungsPeriode().Monat);
				Assert.Equal(5, BuchungPeriode.GetFolgeBuchungsPeriode().Monat);
			}
		}

		[Fact]
		public void EarlierPeriodClosedIsOnlyLockedAndTheCurrentStays()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int märz = Perioden(m).März;
				new BuchungPeriode(m.User, märz).PeriodeAbschliessen();
				new BuchungPeriode(m.User, märz).PeriodeEntsperren();
				Assert.False(new BuchungPeriode(m.User, märz).Gesperrt);

				new BuchungPeriode(m.User, märz).PeriodeAbschliessen();

				BuchungPeriode periode = new BuchungPeriode(m.User, märz);
				Assert.True(periode.Gesperrt);
				Assert.Equal(BPStatus.Vorperiode, periode.PeriodeStatus);
				Assert.Equal(4, BuchungPeriode.GetAktBuchungsPeriode().Monat);
			}
		}

		static string[] Bezeichnungen(ListView liste)
		{
			string[] namen = new string[liste.Items.Count];
			for (int i = 0; i < namen.Length; i++)
				namen[i] = liste.Items[i].SubItems[1].Text;
			return namen;
		}
	}
}
