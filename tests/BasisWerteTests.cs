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
	/// The values the masks show and store (issue 58 N3-N5): a new record takes no value of the record shown before,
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
	}
}
