using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client on the Colombian chart (PUC 98) with the business years 2025 and 2026 and a few postings: capital paid in
	/// 12/2025; in 03/2026 a sale on credit, its payment, wages paid in cash, office equipment bought, a loan received, a
	/// transfer from the bank to the till and a memorandum entry.
	/// </summary>
	public sealed class KapitalflussFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_kapitalfluss");
		public User User { get; private set; }
		public readonly int Jahr2026;

		public KapitalflussFixture()
		{
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			int jahr2025 = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2025, 1, 1)), new Parameter("dateEnde", new DateTime(2025, 12, 31)),
				new Parameter("eJahrTyp", JahrTyp.Vorjahr.ID));
			Jahr2026 = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)),
				new Parameter("eJahrTyp", JahrTyp.Aktuell.ID));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.KolumbienPuc98.ID),
				new Parameter("GeschaeftsJahrID", Jahr2026), new Parameter("Nachkomma", 2), new Parameter("bEingerichtet", true), new Parameter("eKontonummern", 0));
			db.InsertValues("steuerschluessel", new Parameter("Nummer", 0), new Parameter("aBezeichnung", "Nullschlüssel"),
				new Parameter("eSchluesselart", SchlüsselArt.NullSchlüssel.ID), new Parameter("SKRNummer", SachKontoRahmen.KolumbienPuc98.ID));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Bogotá"));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Peso"), new Parameter("aKuerzel", "COP"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Kapitalfluss-Test"), new Parameter("AnschriftID", 1),
				new Parameter("WaehrungID", 1), new Parameter("SprachID", 1));

			int dez2025 = Periode(jahr2025, 2025, 12, BPStatus.Vorperiode);
			int märz = Periode(Jahr2026, 2026, 3, BPStatus.Aktuell);
			Periode(Jahr2026, 2026, 4, BPStatus.Folgeperiode);

			Buchen(dez2025, 111005, "Bancos", 310505, "Capital suscrito", 1000m);
			Buchen(märz, 130505, "Clientes", 413505, "Ventas", 500m);
			Buchen(märz, 111005, "Bancos", 130505, "Clientes", 300m);
			Buchen(märz, 510506, "Sueldos", 110505, "Caja", 200m);
			Buchen(märz, 152405, "Equipo de oficina", 111005, "Bancos", 400m);
			Buchen(märz, 111005, "Bancos", 210505, "Bancos nacionales", 1000m);
			Buchen(märz, 110505, "Caja", 111005, "Bancos", 100m);
			Buchen(märz, 830500, "Bienes recibidos en arrendamiento", 890500, "Deudoras de control por contra", 50m);

			Anmelden();
		}

		/// <summary>Logs in to this client (anew when another test class logged in since) with the FiBu statics read from it.</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			Zurücksetzen();
		}

		private int Periode(int jahrID, int jahr, int monat, BPStatus status)
		{
			return datenbank.Conn.InsertValues_ID("buchungsperiode", new Parameter("JahrID", jahrID), new Parameter("Monat", monat),
				new Parameter("Jahr", jahr), new Parameter("Nummer", monat), new Parameter("Quartal", (monat - 1) / 3 + 1),
				new Parameter("aBezeichnung", string.Format("{0:D2}/{1}", monat, jahr)), new Parameter("eStatus", status.ID), new Parameter("bGesperrt", false));
		}

		private int Konto(int nummer, string bezeichnung)
		{
			object id = datenbank.Conn.getScalar("SELECT SachKontoID FROM sachkonto WHERE Nummer=?", new Parameter("Nummer", nummer));
			return id != null ? Convert.ToInt32(id) : datenbank.Conn.InsertValues_ID("sachkonto", new Parameter("Nummer", nummer),
				new Parameter("aBezeichnung", bezeichnung), new Parameter("SKRNummer", SachKontoRahmen.KolumbienPuc98.ID));
		}

		/// <summary>A posting as the booking chain stores it: the booking and one movement on each of its two ledger accounts.</summary>
		private void Buchen(int periode, int soll, string sollName, int haben, string habenName, decimal betrag)
		{
			int sollID = Konto(soll, sollName), habenID = Konto(haben, habenName);
			int buchung = datenbank.Conn.InsertValues_ID("buchung", new Parameter("PeriodeID", periode), new Parameter("KontoSollID", sollID),
				new Parameter("KontoSoll", soll), new Parameter("KontoHabenID", habenID), new Parameter("KontoHaben", haben), new Parameter("fpBetrag", betrag),
				new Parameter("eKontoArtSoll", KontoArt.Sachkonto.ID), new Parameter("eKontoArtHaben", KontoArt.Sachkonto.ID), new Parameter("eStapelKennzeichen", 1));
			foreach ((int konto, int nr, int gegen, int gegenNr, decimal s, decimal h) in new[] { (sollID, soll, habenID, haben, betrag, 0m), (habenID, haben, sollID, soll, 0m, betrag) })
				datenbank.Conn.InsertValues("buchungsvorgang", new Parameter("BuchungID", buchung), new Parameter("KontoID", konto), new Parameter("Konto", nr),
					new Parameter("eKontoArtKonto", KontoArt.Sachkonto.ID), new Parameter("GegenKontoID", gegen), new Parameter("GegenKonto", gegenNr),
					new Parameter("eKontoArtGegenKonto", KontoArt.Sachkonto.ID), new Parameter("fpUmsatzSoll", s), new Parameter("fpUmsatzHaben", h));
		}

		/// <summary>The FiBu and evaluation settings are cached statically: read them anew from this client.</summary>
		public static void Zurücksetzen()
		{
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel), typeof(AuswertungModul.AuswertungEinrichtung) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		public void Dispose()
		{
			Zurücksetzen();
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	/// <summary>Rechnungswesen > Auswertungen > Kapitalflussrechnung and Finanzlage (AuswertungModul.Bilanz.BilanzStartFormular).</summary>
	public class KapitalflussTests : IClassFixture<KapitalflussFixture>
	{
		private readonly KapitalflussFixture m;

		public KapitalflussTests(KapitalflussFixture fixture)
		{
			m = fixture;
			m.Anmelden();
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

		/// <summary>
		/// Opens the form in its mode, chooses the business year 2026 and runs its print step "druck" (the preview itself
		/// stops at the report engine's check, which reports through a notification); returns the form's name and the
		/// business years the step took.
		/// </summary>
		private (string Name, GeschaeftsJahr Jahr, GeschaeftsJahr Vorjahr) Drucken(bool finanzlage, bool kapitalfluss, string druck)
		{
			using (AuswertungModul.Bilanz.BilanzStartFormular form = new AuswertungModul.Bilanz.BilanzStartFormular(m.User, finanzlage, kapitalfluss))
			{
				form.Show();
				Feld<RadioButton>(form, "raJahr").Checked = true;
				Feld<ComboBox>(form, "cobAuswertungsart").SelectedItem = AuswertungModul.AuswertungsArt.Einfach;
				WindowsControlLibrary.SpecialControls.EditableComboBox jahr = Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(form, "cobJahr");
				jahr.SelectedIndex = Enumerable.Range(0, jahr.Items.Count).First(i => { jahr.SelectedIndex = i; return jahr.GetSelectedValueDBKey() == m.Jahr2026; });
				form.GetType().GetMethod(druck, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(form, null);
				return (form.Name, Feld<GeschaeftsJahr>(form, "jahr"), Feld<GeschaeftsJahr>(form, "jahrV"));
			}
		}

		private static decimal Summe(DataTable dt, string spalte, Func<DataRow, bool> auswahl)
		{
			return dt.Rows.Cast<DataRow>().Where(auswahl).Sum(r => (decimal)r[spalte]);
		}

		// Job: Rechnungswesen > Auswertungen > Kapitalflussrechnung: the form offers the direct and the indirect statement
		// of the chosen year with the year before; both split the year's change of cash and cash equivalents (+700) into
		// operating (+100), investing (-400) and financing (+1000) activities, the year before holds the capital paid in.
		[Fact]
		public void CashFlowStatementsSplitTheChangeOfCashByActivity()
		{
			var druck = Drucken(false, true, "DruckenKapitalDirektEinfach");
			Assert.Equal("Kapitalflussrechnung", druck.Name);
			Assert.Equal(m.Jahr2026 - 1, druck.Vorjahr.ID);
			bool skr98 = FiBuParameter.GetFibuParameter().SKR98Eingestellt;
			List<DataSet> daten = new[] { true, false }.Select(direkt => new AuswertungModul.Bilanz.Kapitalfluss_Kolumbien("2026", "2025",
				druck.Jahr.ErstePeriodeID, druck.Jahr.LetztePeriodeID, druck.Vorjahr.ErstePeriodeID, druck.Vorjahr.LetztePeriodeID,
				AuswertungModul.AuswertungsBereich.Alle, false, skr98, direkt).DS).ToList();
			foreach (DataSet ds in daten)
			{
				DataTable dt = ds.Tables["Kapitalfluss"];
				Assert.Equal(700m, (decimal)ds.Tables["Kopf"].Rows[0]["Zahlungsmittel1"]);
				Assert.Equal(700m, Summe(dt, "Wert1", r => true));
				Assert.Equal(new[] { 100m, -400m, 1000m }, new[] { 1, 2, 3 }.Select(a => Summe(dt, "Wert1", r => (int)r["Abschnitt"] == a)));
				Assert.Equal(1000m, Summe(dt, "Wert2", r => (int)r["Abschnitt"] == 3));
				Assert.DoesNotContain(dt.Rows.Cast<DataRow>(), r => r["Nummer"].ToString().StartsWith("11") || (int)r["Klasse"] == 8);
			}
			// direct: the payments by counter account; indirect: the result first, then the changes of the other accounts
			Assert.Equal(new[] { 130505L, 152405L, 210505L, 310505L, 510506L }, daten[0].Tables["Kapitalfluss"].Rows.Cast<DataRow>().Select(r => (long)r["Nummer"]));
			DataRow ergebnis = daten[1].Tables["Kapitalfluss"].Rows[0];
			Assert.Equal(300m, (decimal)ergebnis["Wert1"]);
			Assert.Equal(-200m, Summe(daten[1].Tables["Kapitalfluss"], "Wert1", r => (long)r["Nummer"] == 130505));
		}

		// Job: Rechnungswesen > Auswertungen > Finanzlage: the financial position of the year lists the asset, liability
		// and equity accounts with the year's result in equity, so that assets equal liabilities and equity; unlike the
		// balance sheet it leaves out the memorandum accounts.
		[Fact]
		public void FinancialPositionBalancesWithTheResultAndLeavesOutMemorandumAccounts()
		{
			var druck = Drucken(true, false, "Drucken");
			Assert.Equal("Finanzlage", druck.Name);
			DataTable dt = new AuswertungModul.Bilanz.Bilanz_Kolumbien(true, druck.Jahr.ErstePeriodeID, druck.Jahr.LetztePeriodeID, -1, -1,
				AuswertungModul.AuswertungsBereich.Alle, true, true, FiBuParameter.GetFibuParameter().SKR98Eingestellt).DS.Tables["Bilanz"];
			Assert.Equal(1300m, Summe(dt, "Wert1", r => (int)r["Klasse"] == 1));
			Assert.Equal(1300m, Summe(dt, "Wert1", r => (int)r["Klasse"] == 2 || (int)r["Klasse"] == 3));
			Assert.Equal(300m, (decimal)dt.Rows.Cast<DataRow>().Single(r => (long)r["Nummer"] == 0)["Wert1"]);
			Assert.DoesNotContain(dt.Rows.Cast<DataRow>(), r => (int)r["Klasse"] >= 4);
			DataTable bilanz = new AuswertungModul.Bilanz.Bilanz_Kolumbien(true, 0, int.MaxValue, -1, -1, AuswertungModul.AuswertungsBereich.Alle, false, true, true).DS.Tables["Bilanz"];
			Assert.Contains(bilanz.Rows.Cast<DataRow>(), r => (long)r["Nummer"] == 830500);
		}
	}
}
