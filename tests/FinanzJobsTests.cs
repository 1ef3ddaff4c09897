using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Sachkonto;
using Xunit;
using B = Tests.BuchungTests;

namespace Tests
{
	/// <summary>The finance screens of issue 35 (section D) on a set-up bookkeeping (BuchungTests.Buchhaltung).</summary>
	public class FinanzJobsTests
	{
		/// <summary>A cash sheet of the cash book on account 1000 with one expense of 119 on office supplies (input-tax key).</summary>
		private static BuchungModul.KassenblattFormular Kassenblatt(B.Buchhaltung b)
		{
			SachKonto kasse = B.Buchhaltung.Konto(1000, "Kasse", KontoFunktion.Geldkonto);
			B.Buchhaltung.Konto(4930, "Bürobedarf", KontoFunktion.Vorst);
			b.M.Db.Conn.nonquery("UPDATE sachkonto SET StSchl=" + b.Vst + " WHERE Nummer=4930");
			int jahrID = Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
			int buchID = b.M.Db.Conn.InsertValues_ID("kassenbuch", new Parameter("Nummer", 1), new Parameter("aBezeichnung", "Hauptkasse"),
				new Parameter("KontoID", kasse.ID), new Parameter("JahrID", jahrID), new Parameter("fpAnfangsbestand", 500m), new Parameter("fpEndbestand", 500m));
			BuchungModul.KassenblattFormular form = new BuchungModul.KassenblattFormular(b.User);
			form.Show();
			form.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(b.User, buchID);
			B.Aufrufen(form, "Neu");
			B.Feld<ComboBox>(form, "cobEinnahmeAusgabe").SelectedItem = ReWeModul.Kassenbuch.EinnahmeAusgabeTyp.Ausgabe;
			Erfassen(form, 4930, 119m);
			return form;
		}

		private static bool Erfassen(BuchungModul.KassenblattFormular form, int konto, decimal betrag)
		{
			B.Feld<SachKontoPicker>(form, "ucGegenkonto").Konto = SachKonto.SachKontoLaden(konto);
			B.Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBetrag").Value = betrag;
			return (bool)B.Aufrufen(form, "BelegErfassen");
		}

		/// <summary>The booking step behind the session dialog (KassenblattVerbuchenVerwaltung) with the session it returns.</summary>
		internal static bool Verbuchen(BuchungModul.KassenblattFormular form, ReWeModul.Sitzung.Sitzung sitzung)
		{
			return (bool)typeof(BuchungModul.KassenblattFormular).GetMethod("Verbuchen", BindingFlags.NonPublic | BindingFlags.Instance, null,
				new[] { typeof(ReWeModul.Sitzung.Sitzung) }, null).Invoke(form, new object[] { sitzung });
		}

		// D1 Job: Rechnungswesen > Kassenbuchung: an expense of the sheet takes the input-tax key of its account and the tax
		// in its gross amount; booked in a session, it is a booking of the cash entry (net, input tax, cash) and the sheet
		// and entry are marked booked.
		[Fact]
		public void CashSheetIsBookedWithTax()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			using (BuchungModul.KassenblattFormular form = Kassenblatt(b))
			{
				Assert.Equal(b.Vst, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT SteuerschluesselID FROM kassenbeleg")));
				Assert.Equal(19m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpSteuerBetrag FROM kassenbeleg")));
				Assert.True(Verbuchen(form, new ReWeModul.Sitzung.Sitzung(b.User)));
				int beleg = Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT KassenbelegID FROM kassenbeleg"));
				Assert.Equal(beleg, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT KassenbelegID FROM buchung WHERE eHerkunft=" + (int)Herkunft.Kasse)));
				Assert.Equal(100m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=4930")));
				Assert.Equal(19m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzSoll) FROM buchungsvorgang WHERE Konto=1576")));
				Assert.Equal(119m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT SUM(fpUmsatzHaben) FROM buchungsvorgang WHERE Konto=1000")));
				Assert.Equal(1, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT bVerbucht FROM kassenbeleg")));
				Assert.Equal(1, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT bVerbucht FROM kassenblatt")));
			}
		}

		// D1 Rule: an entry selected before booking is changed (its tax follows the new account's key: none on a
		// revenue account without tax key) or deleted; once the sheet is booked it is not deleted.
		[Fact]
		public void CashEntryIsEditedOrDeletedOnlyUntilBooked()
		{
			using (B.Buchhaltung b = new B.Buchhaltung())
			using (BuchungModul.KassenblattFormular form = Kassenblatt(b))
			{
				ListView belege = B.Feld<ListView>(form, "lvBelege");
				belege.Items[0].Selected = true;
				Assert.True(Erfassen(form, 8400, 50m));
				Assert.Equal(1, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT COUNT(*) FROM kassenbeleg")));
				Assert.Equal(0m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpSteuerBetrag FROM kassenbeleg")));
				Assert.Equal(450m, Convert.ToDecimal(b.M.Db.Conn.getScalar("SELECT fpEndbestand FROM kassenblatt")));
				belege.Items[0].Selected = true;
				Assert.True((bool)B.Aufrufen(form, "BelegLöschen"));
				Assert.Equal(0, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT COUNT(*) FROM kassenbeleg")));
				Assert.True(Erfassen(form, 4930, 119m));
				Assert.True(Verbuchen(form, new ReWeModul.Sitzung.Sitzung(b.User)));
				belege.Items[0].Selected = true;
				Assert.False((bool)B.Aufrufen(form, "BelegLöschen"));
				Assert.Equal(1, Convert.ToInt32(b.M.Db.Conn.getScalar("SELECT COUNT(*) FROM kassenbeleg")));
			}
		}
	}
}
