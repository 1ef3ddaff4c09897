using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The function keys do what the masks' captions name (F2 Speichern/Buchen/OK, F4 Bearbeiten, F7 Neu).
	/// </summary>
	public class FunktionstastenTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public FunktionstastenTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Rechnungswesen > OP-Buchung: D 10004, the open item of 119,00 chosen, Sachkonto 1000, Betrag 119,00, then F2
		// ("Buchen-F2", its questions answered Yes): the payment is booked on the chosen open item, which is paid.
		[Fact]
		public void F2BooksThePaymentOnTheChosenOpenItem()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			using (Form form = new FiBuModul.FiBuEinrichtungDialog(mandant.User, false))
			{
				form.Show();
				Assert.True((bool)form.GetType().GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			}
			ReWeModul.Sitzung.Sitzung sitzung = new ReWeModul.Sitzung.Sitzung(mandant.User);
			int rechnung = db.InsertValues_ID("buchung", new Parameter("aBuchungText", "Rechnung RE-11"), new Parameter("SitzungID", sitzung.SitzungID), new Parameter("PeriodeID", sitzung.AktPeriode.ID));
			int kunde = db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("Nummer", 10004), new Parameter("aFirm1", "Glaserei Brandt"),
				new Parameter("KontoID", db.InsertValues_ID("personenkonto", new Parameter("fpUmsatzSollJahr", 119m))));
			int op = db.InsertValues_ID("offene_posten", new Parameter("KundenID", kunde), new Parameter("eKontoArt", FiBuModul.Base.KontoArt.Kunde.ID),
				new Parameter("aBelegNr1", "RE-11"), new Parameter("fpUmsatzSoll", 119m), new Parameter("fpRestbetragSoll", 119m),
				new Parameter("eStatus", (int)ReWeModul.Buchung.Data.OPStatus.offen), new Parameter("dateBelegDatum", DateTime.Today), new Parameter("dateFaelligohneSK", DateTime.Today),
				new Parameter("WaehrungID", db.getScalar("SELECT WaehrungID FROM mandant")), new Parameter("fpKurs", 1m), new Parameter("BuchungID", rechnung));
			using (BuchungModul.StandardbuchungFormular form = new BuchungModul.StandardbuchungFormular(mandant.User, FiBuModul.Base.Herkunft.Sonstiges, sitzung))
			using (Timer ja = new Timer { Interval = 100 })
			{
				ja.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						box.DialogResult = DialogResult.Yes;
				};
				ja.Start();
				form.Show();
				BuchungTests.Feld<TabControl>(form, "tcFormular").SelectedTab = BuchungTests.Feld<TabPage>(form, "tabOP");
				BuchungTests.Feld<FiBuModul.KontoPicker>(form, "ucPersKonto").Konto = FiBuModul.Base.PersonKonto.PersonKontoLaden(mandant.User, 10004, FiBuModul.Base.KontoArt.Kunde);
				BuchungTests.Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucSachkonto").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(1000);
				BuchungTests.Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbZahlungsbetrag").Value = 119m;
				BuchungTests.Feld<ReWeModul.Buchung.GUI.OffenePostenSuchPanel>(form, "opSuchPanel").OPListView.Items[0].Selected = true;
				object[] taste = { new Message(), Keys.F2 };
				Assert.True((bool)typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, taste));
			}
			Assert.Equal("0 0.000000", db.gettext("SELECT CONCAT(eStatus, ' ', fpRestbetragSoll) FROM offene_posten WHERE OPID=" + op));
		}
	}
}
