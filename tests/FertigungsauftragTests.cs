// The production-order screens stand in 034's item group pps-fa-form (built with -p:WaWiKern=true -p:PPSFA=true
// -p:PPSFAForm=true); these tests compile only with them: build the tests with -p:DefineConstants=PPSFAFORM and the
// three properties. This guard goes when the group is folded into the default build.
#if PPSFAFORM
using System;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Produktion > Fertigung > Fertigungsaufträge: the order list (FertigungsauftragFormular) and the order data class,
	/// on the production tests' client database.
	/// </summary>
	[Collection("Produktion")]
	public class FertigungsauftragTests
	{
		private readonly ProduktionFixture mandant;

		public FertigungsauftragTests(ProduktionFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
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

		/// <summary>A routing (technology) for an article number, with one material position, as the order takes it.</summary>
		private int TechnologieAnlegen(string nummer)
		{
			mandant.Db.InsertValues("technologie", new Parameter("aTechnologienummer", nummer), new Parameter("aBezeichnung", "Gehäuse " + nummer),
				new Parameter("bArchiv", 0));
			int techID = Convert.ToInt32(mandant.Db.getScalar("SELECT MAX(TechnologieID) FROM technologie"));
			mandant.Db.InsertValues("techposmatzuordnung", new Parameter("OberTechnologieID", techID));
			return techID;
		}

		// Produktion > Fertigung > Fertigungsaufträge: an order made from an article's routing is saved with its quantity
		// and routing, and the order list finds it.
		[Fact]
		public void OrderFromArticleIsSavedAndListed()
		{
			string nummer = "FA-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int techID = TechnologieAnlegen(nummer);

			Fertigungsauftrag auftrag = new Fertigungsauftrag();
			auftrag.Technologie = new Technologie(techID);
			auftrag.Sollmenge = new WertEinheit(25m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.Zusatzmenge = new WertEinheit(0m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.Save();

			Assert.False(auftrag.IsNew);
			Assert.Equal(techID, Convert.ToInt32(mandant.Db.getScalar("SELECT TechnologieID FROM fertigungsauftrag WHERE AuftragID=@id", new Parameter("id", auftrag.ID))));
			Assert.Equal(25m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpSollmenge FROM fertigungsauftrag WHERE AuftragID=@id", new Parameter("id", auftrag.ID))));

			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				form.Show();
				FertigungsauftragSuchPanel panel = Feld<FertigungsauftragSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				ToolTipVirtualListView liste = panel.AufträgeListView;
				bool gefunden = false;
				for (int i = 0; i < liste.ItemCount; i++)
					gefunden |= Equals(liste.Items2[i].Tag, auftrag.ID);
				Assert.True(gefunden);
			}
		}

		// Rule: the order's total quantity is its target plus its additional quantity.
		[Fact]
		public void TotalQuantityIsTargetPlusAdditional()
		{
			Fertigungsauftrag auftrag = new Fertigungsauftrag();
			auftrag.Sollmenge = new WertEinheit(100m, EinheitenTabelle.GetEinheitByID(1));
			auftrag.Zusatzmenge = new WertEinheit(5m, EinheitenTabelle.GetEinheitByID(1));
			Assert.Equal(105m, auftrag.MengeGesamt.Wert);
		}

		// Rule: a new order is a stock order in status "Erstellt", not yet released.
		[Fact]
		public void NewOrderStartsCreatedAsStockOrder()
		{
			Fertigungsauftrag auftrag = new Fertigungsauftrag();
			Assert.Equal(FertigungsauftragStatus.Erstellt, auftrag.Status);
			Assert.Equal(FertigungsauftragArt.Lagerauftrag, auftrag.Art);
			Assert.True(auftrag.IsNew);
		}
	}
}
#endif
