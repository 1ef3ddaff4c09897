using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Issue 158 CA3 on the first client as the README makes it: the Rechnungseingangsbuch's total counts a
	/// Lieferantengutschrift against the invoices.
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

		// CA3 Einkauf > Rechnungseingangsbuch: "Umsatz der angezeigten Belege" of ER 100 + ER 200 + LG 50 is 250,00 / 47,50 / 297,50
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
