using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The booking chain of 017/013 (Rechnungswesen > Standardbuchung, Vortragsbuchung, OP-Buchung, Einrichtung >
	/// Sitzungen/Kassenbücher, the FIBU export, Belegbuchung) on a set-up client of FiBuMandant.
	/// </summary>
	public class BuchungTests
	{
		/// <summary>
		/// A set-up bookkeeping on the client of FiBuMandant: tax keys, the periods 03/2026 (current) and 04/2026
		/// (follow-up), bank/revenue/customer accounts; the FiBu statics are reset on creation and again on Dispose.
		/// </summary>
		internal sealed class Buchhaltung : IDisposable
		{
			public readonly FiBuMandant M = new FiBuMandant();
			public readonly User User;
			public int März, April, Vst, MwSt;

			public Buchhaltung()
			{
				Vst = M.Db.Conn.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 9), new Parameter("aBezeichnung", "Vorsteuer 19"),
					new Parameter("eSchluesselart", SchlüsselArt.Vorsteuer.ID), new Parameter("fpSteuersatz", 19m), new Parameter("bAktiv", true),
					new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
				MwSt = M.Db.Conn.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 3), new Parameter("aBezeichnung", "MwSt 19"),
					new Parameter("eSchluesselart", SchlüsselArt.Mehrwertsteuer.ID), new Parameter("fpSteuersatz", 19m), new Parameter("bAktiv", true),
					new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
				// the booking chain takes the null tax key as the one of ID 0 (AktStSchl.ID == 0)
				M.Db.Conn.nonquery("UPDATE steuerschluessel SET SteuerschluesselID=0 WHERE Nummer=0");
				M.Db.Conn.nonquery("UPDATE fibuparameter SET StSchlEinkaufID=" + Vst + ", StSchlVerkaufID=" + MwSt + ", bEingerichtet=1, eKontonummern=0");
				M.Db.Conn.nonquery("UPDATE geschaeftsjahr SET eJahrTyp=" + JahrTyp.Aktuell.ID);
				int jahrID = Convert.ToInt32(M.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
				int Periode(int monat, BPStatus status) =>
					M.Db.Conn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", monat),
						new Parameter("Jahr", 2026), new Parameter("Nummer", monat), new Parameter("Quartal", (monat - 1) / 3 + 1),
						new Parameter("aBezeichnung", string.Format("{0:D2}/2026", monat)), new Parameter("eStatus", status.ID),
						new Parameter("bGesperrt", false));
				März = Periode(3, BPStatus.Aktuell);
				April = Periode(4, BPStatus.Folgeperiode);
				M.Db.Conn.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 1), new Parameter("aMatchcode", "1"), new Parameter("NettoTage", "30"), new Parameter("SkontoTage", "0"), new Parameter("SkontoTage2", "0"));
				M.Db.Conn.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1), new Parameter("EKZahlungsbedingungID", 1), new Parameter("VKZahlungsbedingungID", 1));
				M.Db.Conn.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
				M.Db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
					new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2));
				M.Db.Conn.nonquery("UPDATE mandant SET AnschriftID=1, WaehrungID=1, SprachID=1");
				M.Db.Conn.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"),
					new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
				M.Db.Conn.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"),
					new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", 0));
				M.Db.Conn.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1),
					new Parameter("bDefault", true));
				M.Db.Conn.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
				// all role rights (cash books, bookings) for the test user, who logs in again with them
				M.Db.Conn.nonquery("UPDATE user SET blobRollenRechte=?", new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
				M.User.Datenbankverbindung.Close();
				User = new User(M.Db.Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");
				Zurücksetzen();
				Konto(1200, "Bank", KontoFunktion.Geldkonto);
				Konto(8400, "Erlöse 19 % USt", KontoFunktion.KeineUmsatzbuchung);
				Konto(4900, "Sonstige Kosten", KontoFunktion.KeineUmsatzbuchung);
				// the tax keys post their tax to the input-tax and VAT accounts
				M.Db.Conn.nonquery("UPDATE steuerschluessel SET VstKonto=" + Konto(1576, "Vorsteuer 19 %", KontoFunktion.KeineUmsatzbuchung).ID + " WHERE SteuerschluesselID=" + Vst);
				M.Db.Conn.nonquery("UPDATE steuerschluessel SET MwStKonto=" + Konto(1776, "Umsatzsteuer 19 %", KontoFunktion.KeineUmsatzbuchung).ID + " WHERE SteuerschluesselID=" + MwSt);
			}

			/// <summary>A ledger account of the chart, saved as the account screen saves it.</summary>
			public static SachKonto Konto(int nummer, string bezeichnung, KontoFunktion funktion)
			{
				SachKonto konto = new SachKonto();
				konto.KontoNr = nummer;
				konto.Bezeichnung = bezeichnung;
				konto.Funktion = funktion;
				konto.Save_and_LeaveEditmode();
				return konto;
			}

			public static void Zurücksetzen()
			{
				foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel), typeof(MahnwesenEinrichtung),
					typeof(WaWi.Artikel.Lagerverwaltung.LagerEinrichtung), typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung) })
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly)
							f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}

			public void Dispose()
			{
				Zurücksetzen();
				User.Datenbankverbindung.Close();
				M.Dispose();
			}
		}

		internal static T Feld<T>(object form, string name)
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

		internal static object Aufrufen(object form, string name)
		{
			Type t = form.GetType();
			MethodInfo m = null;
			while (m == null && t != null)
			{
				m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				t = t.BaseType;
			}
			return m.Invoke(form, null);
		}

		// Jobs: Rechnungswesen > Belegbuchung > Ausgangsbelege / Eingangsbelege: the form the menu opens lists the
		// customer's unbooked invoice of today (issued after midnight: the day's upper bound) among the outgoing
		// documents, and not among the incoming ones.
		[Fact]
		public void UnbookedInvoiceIsListedForDocumentBookingOfItsSide()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				int kunde = b.M.Db.Conn.InsertValues_ID("kunden", new Parameter("eTyp", (int)GeschäftspartnerTyp.Kunde), new Parameter("Nummer", "10001"),
					new Parameter("aFirm1", "Kunde GmbH"));
				b.M.Db.Conn.InsertValues("einkaufbeleg", new Parameter("BelegTyp", 7), new Parameter("BelegNummer", 4711), new Parameter("GeschaeftspartnerID", kunde),
					new Parameter("fpGesamtwert", 100m), new Parameter("fpSteuerBetrag", 19m), new Parameter("bVerbucht", false),
					new Parameter("dateAusgang", DateTime.Today.AddHours(10)));
				using (BelegVerbuchen.VerkaufbelegverbuchenForm verkauf = new BelegVerbuchen.VerkaufbelegverbuchenForm())
				using (BelegVerbuchen.EinkaufbelegverbuchenForm einkauf = new BelegVerbuchen.EinkaufbelegverbuchenForm())
				{
					BelegVerbuchen.BelegeSuchPanel ausgang = Feld<BelegVerbuchen.BelegeSuchPanel>(verkauf, "ucSuchPanel");
					BelegVerbuchen.BelegeSuchPanel eingang = Feld<BelegVerbuchen.BelegeSuchPanel>(einkauf, "ucSuchPanel");
					ausgang.BelegeLaden("", "");
					eingang.BelegeLaden("", "");
					Assert.Equal(1, ausgang.BelegeListView.ItemCount);
					Assert.Equal(0, eingang.BelegeListView.ItemCount);
				}
			}
		}

		// Job: Rechnungswesen > Einrichtung > Sitzungen: a new session entered in the mask is saved with its number
		// and description in the current period.
		[Fact]
		public void SessionEnteredIsSaved()
		{
			using (Buchhaltung b = new Buchhaltung())
			using (ReWeModul.Sitzung.SitzungFormular form = new ReWeModul.Sitzung.SitzungFormular(b.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "tbSitzung").Text = "17";
				Feld<Control>(form, "tbSitzungBez").Text = "Bankauszüge März";
				Assert.True((bool)Aufrufen(form, "Speichern"));
				Assert.Equal("Bankauszüge März", Convert.ToString(b.M.Db.Conn.getScalar("SELECT aBezeichnung FROM sitzung WHERE Nummer='17'")));
				Assert.Equal(b.März, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT PeriodeID FROM sitzung WHERE Nummer='17'")));
			}
		}

		// Job: Rechnungswesen > Einrichtung > Kassenbücher: a new cash book on a cash account is saved with its
		// number, name, account and opening balance.
		[Fact]
		public void CashBookEnteredIsSaved()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				SachKonto kasse = Buchhaltung.Konto(1000, "Kasse", KontoFunktion.Geldkonto);
				int jahrID = Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
				using (BuchungModul.KassenbuchFormular form = new BuchungModul.KassenbuchFormular(b.User))
				{
					form.Show();
					Aufrufen(form, "Neu");
					Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbKassenbuch").Value = 5;
					Feld<Control>(form, "tbKassenbuchBez").Text = "Hauptkasse";
					Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucSachkonto").Konto = SachKonto.SachKontoLaden(1000);
					Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(form, "cobJahr").SetSelectedValueDBKey(jahrID);
					Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbAnfangsbestand").Value = 500m;
					Assert.True((bool)Aufrufen(form, "Speichern"));
				}
				Assert.Equal("Hauptkasse", Convert.ToString(b.M.Db.Conn.getScalar("SELECT aBezeichnung FROM kassenbuch WHERE Nummer=5")));
				Assert.Equal(kasse.ID, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT KontoID FROM kassenbuch WHERE Nummer=5")));
				Assert.Equal(500m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpAnfangsbestand FROM kassenbuch WHERE Nummer=5")));
			}
		}

		/// <summary>
		/// Enters a booking in the mask of the booking form (debit and credit account, amount, document date and
		/// number, text, session) and runs its field check and its posting (the step after the confirmation).
		/// </summary>
		private static bool Buchen(BuchungModul.StandardbuchungFormular form, ReWeModul.Sitzung.Sitzung sitzung, int soll, int haben, decimal betrag, string belegNr)
		{
			form.Show();
			Aufrufen(form, "Neu");
			Feld<FiBuModul.KontoPicker>(form, "ucKontoSoll").Konto = SachKonto.SachKontoLaden(soll);
			Feld<FiBuModul.KontoPicker>(form, "ucKontoHaben").Konto = SachKonto.SachKontoLaden(haben);
			Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBetrag").Value = betrag;
			Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "tbBelegdatum").Value = new DateTime(2026, 3, 10);
			Feld<Control>(form, "tbBelegNr1").Text = belegNr;
			Feld<Control>(form, "cobBuchText").Text = "Porto";
			Feld<ReWeModul.Sitzung.SitzungPicker>(form, "ucSitzung1").Sitzung = sitzung;
			Assert.True((bool)Aufrufen(form, "FeldCheck"));
			return (bool)Aufrufen(form, "Verbuchen");
		}

		// Job: Rechnungswesen > Standardbuchung: an expense paid from the bank, entered in the mask and booked, is
		// stored as a booking of the session with its debit and credit lines, which balance.
		[Fact]
		public void StandardBookingEnteredIsBooked()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				// an open session of the current period (its row is written when it is made)
				ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(b.User);
				using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(b.User, 0, null))
					Assert.True(Buchen(form, sitzung, 4900, 1200, 250m, "RE-4711"));
				Assert.Equal(sitzung.ID, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT SitzungID FROM buchung WHERE aBelegnr1='RE-4711'")));
				Assert.Equal(250m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=4900")));
				Assert.Equal(250m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1200")));
				// debit and credit of the booking balance
				Assert.Equal(Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang")),
					Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang")));
			}
		}

		// Rule (Rechnungswesen > Standardbuchung under Mono): the form opens with a new booking ready for entry: Neu puts
		// no error mark on a tab page (whose parent is the tab control), and the list's handle, made when the form is
		// shown, does not throw the new booking away; after Verwerfen, Beenden closes it (the empty fields of its
		// hidden tabs don't keep it open).
		[Fact]
		public void BookingFormOpensWithAnEditableNewBooking()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				new ReWeModul.Sitzung.Sitzung(b.User);
				using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(b.User, 0, null))
				{
					form.Show();
					Assert.True(BuchungModul.StandardbuchungFormular.AktuelleBuchung.IsNew);
					Assert.False(Feld<WindowsControlLibrary.BaseControls.ZephirTextBox>(form, "tbBelegNr1").Protected);
					Aufrufen(form, "VerwerfenAusführen");
					form.Close();
					Assert.True(form.IsDisposed);
				}
			}
		}

		// Rechnungswesen > Standardbuchung: a click into the empty Betrag field (left of its 0,00) and 100 typed give 100,00:
		// the click that entered the field leaves it selected as a whole.
		[Fact]
		public void AmountTypedAfterAClickIntoTheEmptyFieldIsTaken()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				new ReWeModul.Sitzung.Sitzung(b.User);
				using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(b.User, 0, null))
				{
					form.Show();
					WindowsControlLibrary.SpecialControls.DecimalTextBox betrag = Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBetrag");
					MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
					IntPtr links = (IntPtr)(betrag.Height / 2 << 16 | 3);
					wndProc.Invoke(betrag, new object[] { Message.Create(betrag.Handle, 0x0201, (IntPtr)1, links) }); // WM_LBUTTONDOWN
					wndProc.Invoke(betrag, new object[] { Message.Create(betrag.Handle, 0x0202, IntPtr.Zero, links) }); // WM_LBUTTONUP
					foreach (char ziffer in "100")
						wndProc.Invoke(betrag, new object[] { Message.Create(betrag.Handle, 0x0102, (IntPtr)ziffer, IntPtr.Zero) }); // WM_CHAR
					Assert.Equal(100m, betrag.Value);
				}
			}
		}

		// Rule (Rechnungswesen > Standardbuchung): a session of the open current period is taken without the warning of a
		// filed VAT return when its field is left, and no error mark of the missing session stays beside it.
		[Fact]
		public void SessionOfTheOpenPeriodIsTakenWithoutVatWarningOrErrorMark()
		{
			using (Buchhaltung b = new Buchhaltung())
			using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(b.User, 0, null))
			using (Timer timer = new Timer { Interval = 100 })
			{
				string gezeigt = null;
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						gezeigt = Meldungen.Text(box);
						box.Close();
					}
				};
				form.Show();
				ReWeModul.Sitzung.SitzungPicker sitzung = Feld<ReWeModul.Sitzung.SitzungPicker>(form, "ucSitzung1");
				sitzung.Sitzung = new ReWeModul.Sitzung.Sitzung(b.User);
				Assert.Equal("", Feld<ErrorProvider>(form, "errorProvider1").GetError(sitzung));
				timer.Start();
				typeof(BuchungModul.StandardbuchungFormular).GetMethod("ucSitzung1_Validated", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(form, new object[] { sitzung, EventArgs.Empty });
				Assert.Null(gezeigt);
			}
		}

		// Rule (Einrichtung > Sitzungen): after one session another one chosen in the list is shown.
		[Fact]
		public void AnotherSessionChosenInTheListIsShown()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				ReWeModul.Sitzung.Sitzung erste = new ReWeModul.Sitzung.Sitzung(b.User);
				ReWeModul.Sitzung.Sitzung zweite = new ReWeModul.Sitzung.Sitzung(b.User);
				using (ReWeModul.Sitzung.SitzungFormular form = new ReWeModul.Sitzung.SitzungFormular(b.User))
				{
					form.Show();
					ListView liste = Feld<WindowsControlLibrary.SitzungSuchPanel>(form, "ucSuchPanel").SitzungListView;
					foreach (ReWeModul.Sitzung.Sitzung sitzung in new[] { erste, zweite })
					{
						// as a click on the row: the selection is cleared, then the row selected
						liste.SelectedItems.Clear();
						liste.Items.Cast<ListViewItem>().Single(i => (int)i.Tag == sitzung.ID).Selected = true;
					}
					Assert.Equal(zweite.ID, Feld<ReWeModul.Sitzung.Sitzung>(form, "aktSitzung").ID);
				}
			}
		}

		// Rule (Einrichtung > Sitzungen): the list switch moves the focus into the session list, and from there on to
		// the list of its bookings.
		[Fact]
		public void ListSwitchMovesFromTheSessionsToTheirBookings()
		{
			using (Buchhaltung b = new Buchhaltung())
			using (ReWeModul.Sitzung.SitzungFormular form = new ReWeModul.Sitzung.SitzungFormular(b.User))
			{
				form.Show();
				WindowsControlLibrary.SitzungSuchPanel suche = Feld<WindowsControlLibrary.SitzungSuchPanel>(form, "ucSuchPanel");
				suche.Listenwechsel();
				Assert.True(suche.SitzungListView.Focused);
				suche.Listenwechsel();
				Assert.True(suche.BuchungListView.Focused);
			}
		}

		// Rule (Einrichtung > Kassenbücher): the list switch moves the focus into the cash book list, and from there
		// back to the search text.
		[Fact]
		public void ListSwitchMovesFromTheCashBooksBackToTheSearchText()
		{
			using (Buchhaltung b = new Buchhaltung())
			using (BuchungModul.KassenbuchFormular form = new BuchungModul.KassenbuchFormular(b.User))
			{
				form.Show();
				WindowsControlLibrary.KassenbuchSuchPanel suche = Feld<WindowsControlLibrary.KassenbuchSuchPanel>(form, "ucSuchPanel");
				suche.Listenwechsel();
				Assert.True(suche.KassenbuchListView.Focused);
				suche.Listenwechsel();
				Assert.True(suche.tbSuchText.Focused);
			}
		}

		// Job: Rechnungswesen > Vortragsbuchung: the opening balance of the bank booked against the carry-forward
		// account is stored as a carry-forward booking.
		[Fact]
		public void CarryForwardBookingIsBooked()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				// the carry-forward accounts of the set-up (ledger, customers, suppliers)
				b.M.Db.Conn.nonquery("UPDATE fibuparameter SET KontoSaldenvortragSK=" + Buchhaltung.Konto(9000, "Saldenvorträge Sachkonten", KontoFunktion.KeineUmsatzbuchung).ID
					+ ", KontoSaldenvortragKu=" + Buchhaltung.Konto(9008, "Saldenvorträge Debitoren", KontoFunktion.KeineUmsatzbuchung).ID
					+ ", KontoSaldenvortragLi=" + Buchhaltung.Konto(9009, "Saldenvorträge Kreditoren", KontoFunktion.KeineUmsatzbuchung).ID);
				Buchhaltung.Zurücksetzen();
				ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(b.User);
				using (BuchungModul.VortragsbuchungFormular form = new BuchungModul.VortragsbuchungFormular())
					Assert.True(Buchen(form, sitzung, 1200, 9000, 1000m, "EB-1"));
				Assert.Equal((int)Herkunft.SALDENVORTRAG, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT eHerkunft FROM buchung WHERE aBelegnr1='EB-1'")));
				Assert.Equal(1000m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1200")));
				Assert.Equal(1000m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=9000")));
			}
		}

		// Rule (a booking deleted, Buchungsvorgang): a booking against a carry-forward account, deleted, takes its
		// turnover back from the expense account, as it was posted.
		[Fact]
		public void DeletedBookingAgainstACarryForwardAccountTakesItsTurnoverBack()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				b.M.Db.Conn.nonquery("UPDATE fibuparameter SET KontoSaldenvortragSK=" + Buchhaltung.Konto(9000, "Saldenvorträge Sachkonten", KontoFunktion.KeineUmsatzbuchung).ID
					+ ", KontoSaldenvortragKu=" + Buchhaltung.Konto(9008, "Saldenvorträge Debitoren", KontoFunktion.KeineUmsatzbuchung).ID
					+ ", KontoSaldenvortragLi=" + Buchhaltung.Konto(9009, "Saldenvorträge Kreditoren", KontoFunktion.KeineUmsatzbuchung).ID);
				Buchhaltung.Zurücksetzen();
				ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(b.User);
				ReWeModul.Buchung.Data.Standardbuchung buchung = new ReWeModul.Buchung.Data.Standardbuchung(b.User)
				{
					KontoSoll = SachKonto.SachKontoLaden(4900), KontoHaben = SachKonto.SachKontoLaden(9000), Betrag = 250m,
					AktStSchl = Steuerschlüssel.SteuerschlüsselLaden(b.User, Steuerschlüssel.NullSchlüsselNummer), Belegnummer1 = "RE-4715", BuchungText = "Porto",
					Belegdatum = new DateTime(2026, 3, 10), SitzungID = sitzung.SitzungID, AktPeriode = sitzung.AktPeriode
				};
				Assert.True(buchung.StandardBuchungVerbuchen());
				Assert.Equal(250m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpUmsatzSollJahr FROM sachkonto WHERE Nummer=4900")));
				new ReWeModul.Buchung.Data.Standardbuchung(b.User, buchung.ID).Delete();
				Assert.Equal(0m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpUmsatzSollJahr FROM sachkonto WHERE Nummer=4900")));
			}
		}

		// Rule (a booking deleted, Buchungsvorgang): the customer turnover of a booking in the last month of the
		// previous year is taken back from the customer account.
		[Fact]
		public void CustomerTurnoverOfTheLastMonthOfThePreviousYearIsTakenBack()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				int jahrID = Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
				int dezember = b.M.Db.Conn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", 12), new Parameter("Jahr", 2025),
					new Parameter("Nummer", 12), new Parameter("Quartal", 4), new Parameter("aBezeichnung", "12/2025"), new Parameter("eStatus", BPStatus.LtzMonVorjahr.ID),
					new Parameter("bGesperrt", false));
				b.M.Db.Conn.InsertValues("kunden", new Parameter("eTyp", (int)GeschäftspartnerTyp.Kunde), new Parameter("Nummer", "10001"),
					new Parameter("aFirm1", "Kunde GmbH"), new Parameter("KontoID", DBNull.Value));
				BuchungPeriode periode = new BuchungPeriode(b.User, dezember);
				PersonKonto konto = PersonKonto.PersonKontoLaden(b.User, 10001, KontoArt.Kunde);
				konto.UmsatzBuchen(119m, KontoSeite.Soll, periode);
				konto.UmsatzLöschen(119m, KontoSeite.Soll, periode);
				Assert.Equal("0.000000/0.000000", Convert.ToString(b.M.Db.Conn.getScalar(
					"SELECT CONCAT(fpUmsatzSollVorjahr,'/',fpUmsatzSollLMVorjahr) FROM personenkonto WHERE PersonenKontoID=" + konto.ID)));
			}
		}

		// Job: Datei > Export > FIBU Datenexport > Export FIBU-Daten: the bookings of the period are read and written
		// as the CSV text the export saves (the file name is asked in a save dialog).
		[Fact]
		public void BookingsAreExportedAsCsv()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(b.User);
				using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(b.User, 0, null))
					Assert.True(Buchen(form, sitzung, 4900, 1200, 250m, "RE-4713"));
				ReWeModul.Buchung.Export.FibuExport export = new ReWeModul.Buchung.Export.FibuExport(false, false, false, true, false, false, false, false,
					new ZephirDate(new DateTime(2026, 3, 1)), new ZephirDate(new DateTime(2026, 3, 31)));
				export.AuslesenInitialisierung(null);
				Assert.Single(export.ListeBuchungen);
				string csv = export.ExportCSV(new WindowsControlLibrary.Misc.ZephirBackgroundWorker(), new System.Text.StringBuilder()).ToString();
				Assert.Contains("*-BUCHUNGEN-*", csv);
				Assert.Contains("RE-4713", csv);
			}
		}

		// Job: Datei > Export > FIBU Datenexport: a period over the turn of the year (May to April) reads the
		// bookings of its months in the new year.
		[Fact]
		public void ExportOverTheTurnOfTheYearReadsItsBookings()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(b.User);
				using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(b.User, 0, null))
					Assert.True(Buchen(form, sitzung, 4900, 1200, 250m, "RE-4714"));
				ReWeModul.Buchung.Export.FibuExport export = new ReWeModul.Buchung.Export.FibuExport(false, false, false, true, false, false, false, false,
					new ZephirDate(new DateTime(2025, 5, 1)), new ZephirDate(new DateTime(2026, 4, 30)));
				export.AuslesenInitialisierung(null);
				Assert.Single(export.ListeBuchungen);
			}
		}

		// Job: Rechnungswesen > OP-Buchung: an open item of a customer settled in full has no rest left and is
		// marked balanced on the settling date.
		[Fact]
		public void OpenItemSettledHasNoRest()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				int kunde = b.M.Db.Conn.InsertValues_ID("kunden", new Parameter("Nummer", 10001), new Parameter("aFirm1", "Müller KG"), new Parameter("AnschriftID", 1),
					new Parameter("eTyp", GeschäftspartnerTyp.Kunde.ID));
				int opID = b.M.Db.Conn.InsertValues_ID("offene_posten", new Parameter("KundenID", kunde), new Parameter("eKontoArt", KontoArt.Kunde.ID),
					new Parameter("aBelegNr1", "AR-1001"), new Parameter("fpUmsatzSoll", 119m), new Parameter("fpRestbetragSoll", 119m),
					new Parameter("eStatus", (int)ReWeModul.Buchung.Data.OPStatus.offen), new Parameter("dateBelegDatum", new DateTime(2026, 3, 10)));
				BuchungModul.OffenePosten op = new BuchungModul.OffenePosten(b.User, opID);
				op.OPAusbuchen(new ZephirDate(new DateTime(2026, 3, 20)));
				Assert.Equal((int)ReWeModul.Buchung.Data.OPStatus.ausgeglichen, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT eStatus FROM offene_posten WHERE OPID=" + opID)));
				Assert.Equal(0m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpRestbetragSoll FROM offene_posten WHERE OPID=" + opID)));
				Assert.Equal(new DateTime(2026, 3, 20), Convert.ToDateTime(b.M.Db.Conn.getScalar("SELECT dateAusgleich FROM offene_posten WHERE OPID=" + opID)));
			}
		}

		// Job: Rechnungswesen > Einrichtung > Kassenbücher: a user's link to a cash book, loaded again and saved
		// unchanged, is written and not taken for a second link of the same user.
		[Fact]
		public void CashBookUserLinkSavedAgainIsWritten()
		{
			using (Buchhaltung b = new Buchhaltung())
			{
				int kb = b.M.Db.Conn.InsertValues_ID("kassenbuch", new Parameter("Nummer", 7), new Parameter("aBezeichnung", "Nebenkasse"));
				int link = b.M.Db.Conn.InsertValues_ID("kassenbuchuser", new Parameter("KassenbuchID", kb), new Parameter("UserID", b.User.ID));
				BuchungModul.Kassenbuchuser kbu = new BuchungModul.Kassenbuchuser(b.User, link);
				kbu.QueryEditmode();
				kbu.Save();
				kbu.LeaveEditmode();
				Assert.Equal(1, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT COUNT(*) FROM kassenbuchuser WHERE KassenbuchID=" + kb + " AND UserID=" + b.User.ID)));
			}
		}

		// Rule: a cash book is kept only on a cash account; on another account it is not saved.
		[Fact]
		public void CashBookOnANonCashAccountIsNotSaved()
		{
			using (Buchhaltung b = new Buchhaltung())
			using (BuchungModul.KassenbuchFormular form = new BuchungModul.KassenbuchFormular(b.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbKassenbuch").Value = 6;
				Feld<Control>(form, "tbKassenbuchBez").Text = "Nebenkasse";
				Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucSachkonto").Konto = SachKonto.SachKontoLaden(4900);
				Assert.False((bool)Aufrufen(form, "Speichern"));
				Assert.Null(b.M.Db.Conn.getScalar("SELECT aBezeichnung FROM kassenbuch WHERE Nummer=6"));
			}
		}
	}
}
