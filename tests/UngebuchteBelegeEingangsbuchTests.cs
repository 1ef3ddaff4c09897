using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Buchungsperiode;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client as the README makes it: the Rechnungseingangsbuch's total counts a
	/// Lieferantengutschrift against the invoices; "Ungebuchte Belege" of the period and year close counts the closed,
	/// unposted documents the Belegbuchung books, and the Belegbuchung's list reaches the supplier credit note.
	/// </summary>
	public class UngebuchteBelegeEingangsbuchTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;
		private static readonly int jahr = DateTime.Today.Year;

		public UngebuchteBelegeEingangsbuchTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			Db.nonquery("DELETE FROM einkaufbeleg");
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		/// <summary>A closed (bGebucht), unposted document of the type, net amount with 19 % tax, on 15 January.</summary>
		private int Beleg(BelegTyp Typ, int Nummer, int Partner, decimal Netto, int Bearbeiter)
		{
			return Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)Typ), new Parameter("BelegNummer", Nummer), new Parameter("GeschaeftspartnerID", Partner),
				new Parameter("dateAusgang", new DateTime(jahr, 1, 15)), new Parameter("fpGesamtwert", Netto), new Parameter("fpSteuerBetrag", Netto * 0.19m),
				new Parameter("bGebucht", true), new Parameter("bVerbucht", false), new Parameter("BearbeiterID", Bearbeiter));
		}

		private int Partner(int Typ, int Nummer, string Firma)
		{
			return Db.InsertValues_ID("kunden", new Parameter("eTyp", Typ), new Parameter("Nummer", Nummer), new Parameter("aFirm1", Firma), new Parameter("AnschriftID", 1));
		}

		// Einkauf > Rechnungseingangsbuch: "Umsatz der angezeigten Belege" of ER 100 + ER 200 + LG 50 is 250,00 / 47,50 / 297,50
		// (it added the Lieferantengutschrift: 350,00 / 66,50 / 416,50).
		[Fact]
		public void EingangsbuchZiehtDieLieferantengutschriftAb()
		{
			int lieferant = Partner(2, 71581, "Holzwerk Ost");
			Beleg(BelegTyp.Eingangsrechnung, 5001, lieferant, 100m, 0);
			Beleg(BelegTyp.Eingangsrechnung, 5002, lieferant, 200m, 0);
			Beleg(BelegTyp.Lieferantengutschrift, 6001, lieferant, 50m, 0);
			using (WaWiVerbuchen.RechnungsbuchFormular form = new WaWiVerbuchen.RechnungsbuchFormular(mandant.User, WaWi.Rechnungsbücher.VerbuchungsTyp.REEingang))
			{
				form.Show();
				Feld<WaWiVerbuchen.RechnungsSuchPanel>(form, "ucSuchPanel").SucheBeginnen();
				form.Aktualisieren();
				Assert.Equal(3, Feld<WaWiVerbuchen.RechnungsSuchPanel>(form, "ucSuchPanel").BelegAnzahl);
				Assert.Equal(250m, Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbGesamtNetto").Value);
				Assert.Equal(47.5m, Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbGesamtSteuer").Value);
				Assert.Equal(297.5m, Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbGesamtBrutto").Value);
			}
		}

		// Rechnungswesen > Periodenabschluss and Jahresabschluss: a closed, unposted Rechnung (7001, by the user) and
		// Lieferantengutschrift (6003, by another) of January count as "Ungebuchte Belege" (2, of other users 1; they were 0).
		[Fact]
		public void UngebuchteBelegeZählenRechnungUndLieferantengutschrift()
		{
			Beleg(BelegTyp.Rechnung, 7001, Partner(1, 71582, "Regalbau Nord"), 100m, mandant.User.PersID);
			Beleg(BelegTyp.Lieferantengutschrift, 6003, Partner(2, 71583, "Leimwerk Süd"), 50m, mandant.User.PersID + 1);
			int januar = Convert.ToInt32(Db.getScalar("SELECT PeriodeID FROM buchungsperiode WHERE Monat=1 AND Jahr=" + jahr));
			using (PeriodenAbschluss.PeriodenabschlussFormular form = new PeriodenAbschluss.PeriodenabschlussFormular(mandant.User))
			{
				form.Show();
				ListView liste = Feld<WindowsControlLibrary.PeriodenabschlussSuchPanel>(form, "ucSuchPanel").PeriodeListView;
				liste.Items.Cast<ListViewItem>().First(i => (int)i.Tag == januar).Selected = true;
				Application.DoEvents();
				Assert.Equal(januar, form.AusgewähltePeriode.ID);
				Assert.Equal(2, Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbBelegeAll").Value);
				Assert.Equal(1, Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbBelegeUsr").Value);
			}
			using (PeriodenAbschluss.JahresabschlussFormular form = new PeriodenAbschluss.JahresabschlussFormular(mandant.User))
			{
				form.Show();
				Assert.Equal(2, Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbBelegeAll").Value);
				Assert.Equal(1, Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbBelegeUsr").Value);
			}
			Assert.Equal(2, new BuchungPeriode(mandant.User, januar).BelegeAll);
		}

		// Rechnungswesen > Belegbuchung, "alle abgeschlossenen, noch nicht verbuchten Rechnungen, Gutschriften und
		// Proformarechnungen": the list reaches the Lieferantengutschrift (Eingangsgutschrift) and the Proformarechnung (Proforma).
		[Fact]
		public void BelegbuchungListeErreichtLieferantengutschrift()
		{
			int rechnung = Beleg(BelegTyp.Rechnung, 7001, Partner(1, 71584, "Regalbau West"), 100m, 0);
			int gutschrift = Beleg(BelegTyp.Lieferantengutschrift, 6003, Partner(2, 71585, "Leimwerk Ost"), 50m, 0);
			int proforma = Beleg(BelegTyp.Proformarechnung, 7002, Partner(1, 71586, "Regalbau Ost"), 80m, 0);
			Assert.Equal(new[] { rechnung, gutschrift, proforma }.OrderBy(i => i), BelegVerbuchen.BelegBuchung.AlleBelege().Cast<object>().Select(Convert.ToInt32).OrderBy(i => i));
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}
	}
}
