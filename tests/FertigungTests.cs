using System;
using System.Linq;
using System.Windows.Forms;
using DatabaseLibrary;
using Disposition.Verbrauchsgesteuert;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The production and disposition jobs, on the production tests' client database.
	/// </summary>
	[Collection("Produktion")]
	public class FertigungTests
	{
		private readonly ProduktionFixture mandant;

		public FertigungTests(ProduktionFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private int Variante(string nummer, string bezeichnung)
		{
			return mandant.Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", nummer), new Parameter("aBez", bezeichnung));
		}

		private void Bewegung(int variantenID, string nummer, decimal menge, int typ, DateTime datum)
		{
			mandant.Db.InsertValues("lagerbewegung", new Parameter("VariantenID", variantenID), new Parameter("aArtikelnummer", nummer),
				new Parameter("fpMenge", menge), new Parameter("bBewegungTyp", typ), new Parameter("dateBewegDatum", datum));
		}

		// Einkauf > Disposition: the wizard opens as the menu handler creates it and its second page lists the
		// stock withdrawals of the article per month, with their sum and monthly mean.
		[Fact]
		public void DispositionListsTheMonthlyWithdrawalsOfAnArticle()
		{
			string nr = "DSP" + new Random().Next(10000, 99999);
			int id = Variante(nr, "Schraube M6");
			DateTime von = new DateTime(2025, 1, 1);
			Bewegung(id, nr, 4m, 0, von.AddDays(3));
			Bewegung(id, nr, 6m, 0, von.AddDays(20));
			Bewegung(id, nr, 5m, 0, von.AddMonths(2).AddDays(1));
			using (VerbrauchDispoFormular form = new VerbrauchDispoFormular(mandant.User))
			{
				form.Show();
				form.Von = von;
				form.Perioden = 3;
				form.Artikelnummer = nr;
				form.VerbrauchAnzeigen();
				ArtikelObjekte a = Assert.Single(form.Artikel);
				Assert.Equal(id, a.ArtID);
				Assert.Equal("Schraube M6", a.BezObjekt);
				Assert.Equal(new[] { 10m, 0m, 5m }, a.PeriodenMengenObjekt.Select(m => decimal.Round(m, 2)).ToArray());
				ListView lv = (ListView)form.Controls.Find("lvVerbrauch", true)[0];
				ListViewItem item = Assert.Single(lv.Items.Cast<ListViewItem>());
				Assert.Equal(nr, item.Text);
				Assert.Equal(15m, decimal.Parse(item.SubItems[5].Text));
				Assert.Equal(5m, decimal.Parse(item.SubItems[6].Text));
			}
		}

		// Disposition counts only withdrawals (bBewegungTyp 0) inside the months asked for; receipts and
		// withdrawals before or after them are left out.
		[Fact]
		public void DispositionLeavesOutReceiptsAndMovementsOutsideThePeriod()
		{
			string nr = "DSQ" + new Random().Next(10000, 99999);
			int id = Variante(nr, "Mutter M6");
			DateTime von = new DateTime(2025, 4, 1);
			Bewegung(id, nr, 7m, 0, von.AddDays(2));
			Bewegung(id, nr, 100m, 1, von.AddDays(2));
			Bewegung(id, nr, 9m, 0, von.AddDays(-1));
			Bewegung(id, nr, 11m, 0, von.AddMonths(2));
			ArtikelObjekte a = Assert.Single(VerbrauchDispoFormular.VerbrauchErmitteln(von, 2, nr));
			Assert.Equal(7m, decimal.Round(a.SummenObjekt, 2));
			Assert.Empty(VerbrauchDispoFormular.VerbrauchErmitteln(von.AddYears(1), 2, nr));
		}
	}
}
