using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using ReWeModul.Buchung.Data;
using ReWeModul.Sitzung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The payment screens of 020 (Rechnungswesen > Zahlungsverkehr > Buchung) on the client of FiBuMandant.
	/// </summary>
	public class ZahlungsverkehrTests
	{
		/// <summary>
		/// The client of FiBuMandant with its currency; the FiBu statics are reset on creation and again on Dispose.
		/// </summary>
		private sealed class Zahlungsmandant : IDisposable
		{
			public readonly FiBuMandant M = new FiBuMandant();
			public readonly User User;

			public Zahlungsmandant()
			{
				M.Db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
					new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2));
				M.Db.Conn.nonquery("UPDATE mandant SET WaehrungID=1, SprachID=1");
				M.Db.Conn.nonquery("UPDATE fibuparameter SET bEingerichtet=1");
				M.User.Datenbankverbindung.Close();
				User = new User(M.Db.Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");
				Zurücksetzen();
			}

			public static void Zurücksetzen()
			{
				foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel), typeof(MahnwesenEinrichtung) })
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly)
							f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}

			/// <summary>A payment of the payment screen (origin ZV), saved as its data class saves it.</summary>
			public Zahlung Zahlung(decimal betrag, string datei, bool verbucht)
			{
				Zahlung z = new Zahlung(User, ZahlungsArt.Überweisung);
				z.Herkunft = Herkunft.Zahlung;
				z.GesamtBetrag = betrag;
				z.Dateiname = datei;
				z.DatumFällig = new ZephirDate(new DateTime(2026, 3, 20));
				z.Verbucht = verbucht;
				z.Save();
				return z;
			}

			public void Dispose()
			{
				Zurücksetzen();
				User.Datenbankverbindung.Close();
				M.Dispose();
			}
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

		// Job: Rechnungswesen > Zahlungsverkehr > Buchung: a saved open payment is listed by the form, and selecting
		// it loads its amount, file name and number into the mask.
		[Fact]
		public void SavedPaymentIsListedAndLoaded()
		{
			using (Zahlungsmandant m = new Zahlungsmandant())
			{
				Zahlung z = m.Zahlung(350.80m, "DTAUS0.TXT", false);
				Assert.Equal(350.80m, new Zahlung(m.User, z.ID).GesamtBetrag);
				using (Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular form = new Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular(m.User))
				{
					form.Show();
					Zahlungsverkehr.ZahlungSuchPanel panel = Feld<Zahlungsverkehr.ZahlungSuchPanel>(form, "ucSuchPanel");
					Assert.Single(panel.ZahlungListView.Items);
					Assert.Equal(z.ID, (int)panel.ZahlungListView.Items[0].Tag);
					panel.ZahlungListView.Items[0].Selected = true;
					Application.DoEvents();
					Assert.Equal(350.80m, Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbGesamtbetrag").Value);
					Assert.Equal("DTAUS0.TXT", Feld<Control>(form, "tbDateiname").Text);
					Assert.Equal(z.Nummer.Nummer, Feld<Control>(form, "tbZahlungNr").Text);
				}
			}
		}

		// A payment already posted is not offered for posting again: the open list leaves it out.
		[Fact]
		public void PostedPaymentIsNotListedAsOpen()
		{
			using (Zahlungsmandant m = new Zahlungsmandant())
			{
				Zahlung offen = m.Zahlung(100m, "OFFEN.TXT", false);
				m.Zahlung(250.50m, "GEBUCHT.TXT", true);
				using (Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular form = new Zahlungsverkehr.Verbuchen.ZahlungVerbuchenFormular(m.User))
				{
					form.Show();
					Zahlungsverkehr.ZahlungSuchPanel panel = Feld<Zahlungsverkehr.ZahlungSuchPanel>(form, "ucSuchPanel");
					Assert.Single(panel.ZahlungListView.Items);
					Assert.Equal(offen.ID, (int)panel.ZahlungListView.Items[0].Tag);
				}
			}
		}
	}

	/// <summary>
	/// Rechnungswesen > Zahlungsverkehr > Buchung on the first client (Rechnungswesen > Einrichtung > Finanzbuchhaltung saved):
	/// a run's payment booked as the mask's Buchen books it (Zahlung.Verbuchen).
	/// </summary>
	public class ZahlungsverkehrBuchungTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public ZahlungsverkehrBuchungTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		/// <summary>FiBu set up (once); customer <paramref name="nummer"/> paying by <paramref name="art"/>, and its invoice
		/// D<paramref name="nummer"/>/8400 with key 19 booked in a new session of the current period (Standardbuchung, Buchen).</summary>
		internal static Sitzung Rechnung(MenueFixture mandant, int nummer, string belegNr, decimal betrag, ZahlungsArt art)
		{
			User user = mandant.User;
			if (Convert.ToInt32(user.Datenbankverbindung.getScalar("SELECT bEingerichtet FROM fibuparameter")) == 0)
				using (Form form = new FiBuModul.FiBuEinrichtungDialog(user, false))
				{
					form.Show();
					Assert.True((bool)BuchungTests.Aufrufen(form, "Speichern"));
				}
			user.Datenbankverbindung.InsertValues("kunden", new Parameter("Nummer", nummer), new Parameter("eTyp", GeschäftspartnerTyp.Kunde.ID),
				new Parameter("aFirm1", "Kunde " + nummer), new Parameter("eZahlungsart", art.ID), new Parameter("KontoID", DBNull.Value));
			Sitzung sitzung = new Sitzung(user);
			Standardbuchung rechnung = new Standardbuchung(user)
			{
				KontoSoll = PersonKonto.PersonKontoLaden(user, nummer, KontoArt.Kunde), KontoHaben = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(8400),
				Betrag = betrag, AktStSchl = Steuerschlüssel.SteuerschlüsselLaden(user, 19), Belegnummer1 = belegNr, BuchungText = "Rechnung " + belegNr,
				Belegdatum = new DateTime(sitzung.AktPeriode.Jahr, sitzung.AktPeriode.Monat, 15), SitzungID = sitzung.SitzungID, AktPeriode = sitzung.AktPeriode
			};
			Assert.True(rechnung.StandardBuchungVerbuchen());
			return sitzung;
		}

		// Zahlungsverkehr > Einrichtung (Weiter), Bearbeitung > Lastschrift of AR-1 (D10000/8400 1.190,00), then Buchung of
		// that payment, Sachkonto 1250: the collection is booked Soll 1250 / Haben 10000 and the open item is settled.
		[Fact]
		public void LastschriftWirdAlsEinzugGebucht()
		{
			Sitzung sitzung = Rechnung(mandant, 10000, "AR-1", 1190m, ZahlungsArt.Lastschrift);
			DB_Connection db = mandant.User.Datenbankverbindung;
			Zahlungsverkehr.ZahlParameter p = Zahlungsverkehr.ZahlParameter.GetZahlungsParameter(mandant.User);
			p.QueryEditmode();
			p.Save();
			p.LeaveEditmode();
			// the Lastschrift run: the payment, its position and the item's assignment, the item locked for the run
			BuchungModul.OffenePosten op = new BuchungModul.OffenePosten(mandant.User, Convert.ToInt32(db.getScalar("SELECT OPID FROM offene_posten WHERE aBelegNr1='AR-1'")));
			Assert.Equal(-1190m, op.ZahlungsBetrag);
			Zahlung zahlung = new Zahlung(mandant.User, ZahlungsArt.Lastschrift);
			zahlung.QueryEditmode();
			zahlung.Währung = WährungsModul.Währung.GetByID(mandant.User.Mandant.WährungID);
			Zahlungsposition position = new Zahlungsposition(mandant.User, zahlung)
				{ Betrag = 1190m, KundenNummer = op.KontoNr, KundenOrt = "", VZweck1 = "AR-1", VZweck2 = "", VZweck3 = "", VZweck4 = "" };
			new OPZahlungZuordnung(mandant.User, position, op);
			position.Save();
			zahlung.GesamtBetrag = 1190m;
			zahlung.Herkunft = Herkunft.Zahlung;
			zahlung.Save();
			db.nonquery("UPDATE offene_posten SET bZVSammel=1, bZahlungGesperrt=1 WHERE OPID=" + op.ID);

			zahlung.Verbuchen(sitzung, FiBuModul.Sachkonto.SachKonto.SachKontoLaden(1250), new DateTime(sitzung.AktPeriode.Jahr, sitzung.AktPeriode.Monat, 20), "LS-1", "Lastschrift");
			zahlung.LeaveEditmode();
			Assert.Equal("1250 10000 1190.000000", db.gettext("SELECT CONCAT(KontoSoll, ' ', KontoHaben, ' ', fpBetrag) FROM buchung WHERE ZahlungID=" + zahlung.ID));
			Assert.Equal("0 0.000000 0.000000", db.gettext("SELECT CONCAT(eStatus, ' ', fpRestbetragSoll, ' ', fpRestbetragHaben) FROM offene_posten WHERE OPID=" + op.ID));
		}

		// Zahlungsverkehr > Buchung, Buchen with a document date in the future and outside the session's period: No to
		// the question about the future date stops the posting, even when the period question would be answered Yes.
		[Fact]
		public void DeclinedFutureDateStopsThePosting()
		{
			Sitzung sitzung = Rechnung(mandant, 10001, "AR-2", 119m, ZahlungsArt.Lastschrift);
			List<string> gefragt = new List<string>();
			using (Timer antworten = new Timer { Interval = 100 })
			using (Zahlungsverkehr.ZahlungVerbuchenVerwaltung dialog = new Zahlungsverkehr.ZahlungVerbuchenVerwaltung(mandant.User, DateTime.Today.AddYears(1), "LS-2"))
			{
				// the user declines the future date; any other question is answered Yes
				antworten.Tick += (s, e) =>
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
						if (f.GetType().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None)
						{
							string text = Meldungen.Text(f);
							gefragt.Add(text);
							f.DialogResult = text.StartsWith("Das Belegdatum ist größer") ? DialogResult.No : DialogResult.Yes;
						}
				};
				antworten.Start();
				dialog.Show();
				typeof(Zahlungsverkehr.ZahlungVerbuchenVerwaltung).GetField("aktSitzung", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dialog, sitzung);
				typeof(Zahlungsverkehr.ZahlungVerbuchenVerwaltung).GetField("sammelKonto", BindingFlags.NonPublic | BindingFlags.Instance)
					.SetValue(dialog, FiBuModul.Sachkonto.SachKonto.SachKontoLaden(1250));
				Assert.False(dialog.Speichern());
			}
			Assert.Contains(gefragt, t => t.StartsWith("Das Belegdatum ist größer"));
		}
	}
}
