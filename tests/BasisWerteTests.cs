using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The values the masks show and store: a new record takes no value of the record shown before,
	/// a date field gives a date, the invoice books show their document number.
	/// </summary>
	public class BasisWerteTests
	{
		// Rechnungswesen > Einrichtung > Steuerschlüssel MwSt: Neu after an input-tax key with its accounts shows none of
		// them (Speichern takes the accounts from these pickers into the new key).
		[Fact]
		public void NewTaxKeyTakesNoAccountOfTheKeyShownBefore()
		{
			using (FiBuMandant m = new FiBuMandant())
			{
				int vst = m.Db.Conn.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 519), new Parameter("aBezeichnung", "Vorsteuer 19 %"),
					new Parameter("eSchluesselart", SchlüsselArt.Vorsteuer.ID), new Parameter("fpSteuersatz", 19m), new Parameter("bAktiv", true),
					new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID), new Parameter("KostenKonto", BuchungTests.Buchhaltung.Konto(3400, "Wareneingang", KontoFunktion.KeineUmsatzbuchung).ID),
					new Parameter("VstKonto", BuchungTests.Buchhaltung.Konto(1576, "Vorsteuer 19 %", KontoFunktion.KeineUmsatzbuchung).ID),
					new Parameter("SkontoKonto", BuchungTests.Buchhaltung.Konto(3735, "Erhaltene Skonti", KontoFunktion.KeineUmsatzbuchung).ID));
				using (SteuerschlüsselDialog dialog = new SteuerschlüsselDialog(m.User))
				{
					dialog.Show();
					ListView liste = BuchungTests.Feld<FiBuModul.SteuerschlüsselSuchPanel>(dialog, "ucSuchPanel").SteuerschlüsselListView;
					liste.Items.Cast<ListViewItem>().First(i => (int)i.Tag == vst).Selected = true;
					string[] konten = { "ucKostenKonto", "ucVstKonto", "ucSkontoKonto" };
					Assert.All(konten, k => Assert.NotNull(BuchungTests.Feld<SachKontoPicker>(dialog, k).Konto));
					BuchungTests.Aufrufen(dialog, "Neu");
					Assert.All(konten, k => Assert.Null(BuchungTests.Feld<SachKontoPicker>(dialog, k).Konto));
				}
			}
		}

		// Rechnungswesen > Standardbuchung: the document date field holds the time of day its value came with (Neu fills
		// it from the server clock; a day typed or picked keeps that time); the booking stores the day, so a booking at
		// 15:00 on the last day of March is not outside a query up to 31 March.
		[Fact]
		public void BookingDateIsStoredAsItsDay()
		{
			using (BuchungTests.Buchhaltung b = new BuchungTests.Buchhaltung())
			{
				ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(b.User);
				using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(b.User, 0, null))
				{
					form.Show();
					BuchungTests.Aufrufen(form, "Neu");
					BuchungTests.Feld<FiBuModul.KontoPicker>(form, "ucKontoSoll").Konto = SachKonto.SachKontoLaden(4900);
					BuchungTests.Feld<FiBuModul.KontoPicker>(form, "ucKontoHaben").Konto = SachKonto.SachKontoLaden(1200);
					BuchungTests.Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBetrag").Value = 80m;
					BuchungTests.Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "tbBelegdatum").Value = new DateTime(2026, 3, 31, 15, 0, 0);
					BuchungTests.Feld<Control>(form, "tbBelegNr1").Text = "RE-0331";
					BuchungTests.Feld<Control>(form, "cobBuchText").Text = "Porto";
					BuchungTests.Feld<ReWeModul.Sitzung.SitzungPicker>(form, "ucSitzung1").Sitzung = sitzung;
					Assert.True((bool)BuchungTests.Aufrufen(form, "FeldCheck"));
					Assert.True((bool)BuchungTests.Aufrufen(form, "Verbuchen"));
				}
				Assert.Equal(new DateTime(2026, 3, 31), Convert.ToDateTime(b.M.Db.Conn.getScalar("SELECT dateBelegDatum FROM buchung WHERE aBelegnr1='RE-0331'")));
			}
		}

		// Verkauf > Rechnungsausgangsbuch (Einkauf > Rechnungseingangsbuch, the same form): the Belegnummer box is not
		// covered by its caption, so the number it is given shows from its left edge.
		[Fact]
		public void InvoiceBookNumberIsNotCoveredByItsCaption()
		{
			using (MenueFixture m = new MenueFixture())
			using (Form buch = new WaWiVerbuchen.RechnungsbuchFormular(m.User, WaWi.Rechnungsbücher.VerbuchungsTyp.REAusgang))
			{
				buch.Show();
				TextBox nummer = BuchungTests.Feld<TextBox>(buch, "tbBelegNr");
				Point links = new Point(nummer.Left + 2, nummer.Top + nummer.Height / 2);
				Assert.Same(nummer, nummer.Parent.GetChildAtPoint(links));
			}
		}
	}
}
