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
using Zahlungsverkehr;

namespace Tests
{
	/// <summary>The client of FiBuMandant with its currency and a supplier; one per class.</summary>
	public sealed class ZahlungsverkehrBearbeitungMandant : IDisposable
	{
		public readonly FiBuMandant M = new FiBuMandant();
		public readonly User User;
		public readonly int LieferantID;

		public ZahlungsverkehrBearbeitungMandant()
		{
			M.Db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2));
			M.Db.Conn.nonquery("UPDATE mandant SET WaehrungID=1, SprachID=1");
			M.Db.Conn.nonquery("UPDATE fibuparameter SET bEingerichtet=1");
			LieferantID = M.Db.Conn.InsertValues_ID("kunden", new Parameter("Nummer", "70001"), new Parameter("aFirm1", "Lieferant"),
				new Parameter("eTyp", GeschäftspartnerTyp.Lieferant.ID));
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

		/// <summary>An open supplier invoice of 500 (transfer), due net <paramref name="tageFällig"/> days from today, with
		/// a discount of 10 until <paramref name="tageSkonto"/> days from today.</summary>
		public int OffenerPosten(string belegNr, int tageFällig, int tageSkonto)
		{
			DateTime heute = DateTime.Today;
			return M.Db.Conn.InsertValues_ID("offene_posten", new Parameter("KundenID", LieferantID), new Parameter("eStatus", 1),
				new Parameter("WaehrungID", 1), new Parameter("fpKurs", 1m), new Parameter("fpRestbetragHaben", 500m), new Parameter("fpRestbetragSoll", 0m),
				new Parameter("aBelegNr1", belegNr), new Parameter("dateBelegDatum", heute.AddDays(-20)),
				new Parameter("dateFaelligOhneSK", heute.AddDays(tageFällig)), new Parameter("dateFaelligMitSK1", heute.AddDays(tageSkonto)),
				new Parameter("dateFaelligMitSK2", heute.AddDays(tageSkonto)), new Parameter("fpSkontoBetrag1", 10m),
				new Parameter("eZahlungsart", ZahlungsArt.Überweisung.ID), new Parameter("eKontoArt", KontoArt.Lieferant.ID));
		}

		public void Dispose()
		{
			Zurücksetzen();
			User.Datenbankverbindung.Close();
			M.Dispose();
		}
	}

	/// <summary>
	/// The payment screen of 020 (Rechnungswesen > Zahlungsverkehr > Bearbeitung): proposals from open items.
	/// </summary>
	public class ZahlungsverkehrBearbeitungTests : IClassFixture<ZahlungsverkehrBearbeitungMandant>
	{
		private readonly ZahlungsverkehrBearbeitungMandant m;

		public ZahlungsverkehrBearbeitungTests(ZahlungsverkehrBearbeitungMandant m)
		{
			this.m = m;
			// the statics of the payment chain belong to this class's client
			new User(m.M.Db.Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");
			ZahlungsverkehrBearbeitungMandant.Zurücksetzen();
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

		private decimal Wert(string spalte, int opID)
		{
			return Convert.ToDecimal(m.M.Db.Conn.getScalar("SELECT " + spalte + " FROM offene_posten WHERE OPID=@id", new Parameter("id", opID)));
		}

		// Job: Rechnungswesen > Zahlungsverkehr > Bearbeitung: the screen opens as the main window builds it; its set-up
		// dialog (confirmed with OK) saves the settings and makes the proposal of the due open item (amount less the
		// discount still open, reference text), which the screen then lists.
		[Fact]
		public void DueOpenItemIsProposedSavedAndListed()
		{
			int opID = m.OffenerPosten("RE-4711", -5, 3);
			using (Timer bestätigen = new Timer { Interval = 100 })
			{
				// the set-up dialog the constructor shows (modal): confirmed with OK
				bestätigen.Tick += (s, e) =>
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
						if (f is ZahlVerkehrEinrichtung && f.Modal)
							f.DialogResult = DialogResult.OK;
				};
				bestätigen.Start();
				using (ZahlungsverkehrFormular form = new ZahlungsverkehrFormular(m.User))
				{
					bestätigen.Stop();
					form.Show();
					Application.DoEvents();

					Assert.Equal(490m, Wert("fpZahlungsBetrag", opID));
					Assert.Equal(10m, Wert("fpSkontoAbzug", opID));
					Assert.Contains("ZB 490", Convert.ToString(m.M.Db.Conn.getScalar("SELECT CONCAT(aVerwZweck1, aVerwZweck2) FROM offene_posten WHERE OPID=@id", new Parameter("id", opID))));
					Assert.Equal(1, Convert.ToInt32(m.M.Db.Conn.getScalar("SELECT COUNT(*) FROM zahlverkehreinrichtung")));

					ZahlungsverkehrSuchPanel panel = Feld<ZahlungsverkehrSuchPanel>(form, "ucSuchPanel");
					Assert.Contains(panel.OPListView.Items.Cast<ListViewItem>(), i => (int)i.Tag == opID);
					form.Close();
				}
			}
		}

		// Rule: a discount whose deadline has passed is not taken (ImmerSkontoAbzug off): the proposal is the whole
		// remainder; a discount still open is taken off.
		[Fact]
		public void ExpiredDiscountIsNotTakenOff()
		{
			int abgelaufen = m.OffenerPosten("RE-1", -5, -1);
			int offen = m.OffenerPosten("RE-2", -5, 2);
			ZahlParameter p = ZahlParameter.GetZahlungsParameter(m.User);
			p.QueryEditmode();
			p.Save();
			p.LeaveEditmode();
			Assert.Equal(500m, Wert("fpZahlungsBetrag", abgelaufen));
			Assert.Equal(0m, Wert("fpSkontoAbzug", abgelaufen));
			Assert.Equal(490m, Wert("fpZahlungsBetrag", offen));
		}

		// Job: Rechnungswesen > Zahlungsverkehr > Bearbeitung: Bearbeiten on a proposed open item, Verw.-Zweck 4 changed,
		// Speichern: the reference is saved, and no box asks again whether to save it.
		[Fact]
		public void ChangedReferenceOfAProposedItemIsSaved()
		{
			int opID = m.OffenerPosten("RE-7", -5, 3);
			int gefragt = 0;
			using (Timer antworten = new Timer { Interval = 100 })
			{
				// the set-up dialog the constructor shows: OK; a box asking to save: Yes, from the fourth on No
				antworten.Tick += (s, e) =>
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
						if (f is ZahlVerkehrEinrichtung && f.Modal)
							f.DialogResult = DialogResult.OK;
						else if (f.GetType().Name == "MessageBoxForm" && Meldungen.Text(f).StartsWith("Sollen die Änderungen"))
							f.DialogResult = ++gefragt > 3 ? DialogResult.No : DialogResult.Yes;
				};
				antworten.Start();
				using (ZahlungsverkehrFormular form = new ZahlungsverkehrFormular(m.User))
				{
					form.Show();
					Application.DoEvents();
					Feld<ZahlungsverkehrSuchPanel>(form, "ucSuchPanel").OPListView.FindByTag(opID).Selected = true;
					form.GetType().GetMethod("BearbeitenAusführen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
					// typed by the user
					Feld<TextBoxBase>(form, "tbVZ4").Text = "Rechnung sieben";
					Feld<TextBoxBase>(form, "tbVZ4").Modified = true;
					form.DatensatzWurdeVerändert(null, EventArgs.Empty);
					form.GetType().GetMethod("SpeichernAusführen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
					form.Close();
				}
			}
			Assert.Equal("Rechnung sieben", Convert.ToString(m.M.Db.Conn.getScalar("SELECT aVerwZweck4 FROM offene_posten WHERE OPID=@id", new Parameter("id", opID))));
			Assert.Equal(0, gefragt);
		}

		// Rule: in the DTAUS C record, extension type 01 carries the second name line of the payee (the partner of the
		// position), type 03 that of the ordering party (the client).
		[Fact]
		public void DtausSecondNamesStandUnderTheirOwnPartTypes()
		{
			ReWeModul.Buchung.Data.Zahlung zahlung = new ReWeModul.Buchung.Data.Zahlung(m.User, ZahlungsArt.Überweisung);
			zahlung.BLZ = 10020030;
			zahlung.KontoNr = 1234567;
			zahlung.Firmenname = "Testmandant";
			zahlung.Firmenname2 = "Werk Nord";
			ReWeModul.Buchung.Data.Zahlungsposition position = new ReWeModul.Buchung.Data.Zahlungsposition(m.User, zahlung);
			position.BLZ = 50010060;
			position.KontoNr = 7654321;
			position.Firmenname = "Lieferant";
			position.Firmenname2 = "Abteilung Einkauf";
			position.Betrag = 490m;
			position.VZweck1 = "RE-4711";

			string satz = new Zahlungsverkehr.DTAUS.DatensatzC(zahlung, position).Satz.ToString();

			Assert.Contains("01ABTEILUNG EINKAUF", satz);
			Assert.Contains("03WERK NORD", satz);
		}

		// Job: Rechnungswesen > Zahlungsverkehr > Bearbeitung: the set-up dialog shows the currency saved before, and OK
		// keeps it.
		[Fact]
		public void SavedCurrencyIsShownAndKeptByTheSetUpDialog()
		{
			m.M.Db.Conn.nonquery("INSERT IGNORE INTO waehrung (WaehrungID, aWaehrung, aKuerzel, fpKurs, NachkommaStellen) VALUES (2, 'Dollar', 'USD', 1.1, 2)");
			// the settings row, made on first use
			ZahlParameter.GetZahlungsParameter(m.User);
			try
			{
				m.M.Db.Conn.nonquery("UPDATE zahlverkehreinrichtung SET waehrungID=2");
				using (ZahlVerkehrEinrichtung dialog = new ZahlVerkehrEinrichtung(m.User))
				{
					Assert.Equal("USD", Feld<Control>(dialog, "cobWährung").Text);
					Assert.True(dialog.Speichern());
					dialog.ZahlParameter.LeaveEditmode();
				}
				Assert.Equal(2, Convert.ToInt32(m.M.Db.Conn.getScalar("SELECT waehrungID FROM zahlverkehreinrichtung")));
			}
			finally
			{
				m.M.Db.Conn.nonquery("UPDATE zahlverkehreinrichtung SET waehrungID=1");
			}
		}

		// Rule: the DTAUS amount field holds whole cents, whatever the regional setting groups thousands with.
		[Fact]
		public void DtausAmountIsWholeCentsUnderAnyRegionalSetting()
		{
			System.Globalization.CultureInfo vorher = System.Threading.Thread.CurrentThread.CurrentCulture;
			try
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");
				System.Text.StringBuilder satz = new System.Text.StringBuilder();
				Zahlungsverkehr.Bearbeiten.DatensatzHelper.BetragToString(satz, 11, false, 1234.5m);
				Assert.Equal("00000123450", satz.ToString());
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = vorher;
			}
		}
	}
}
