using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Sachkonto;
using WindowsControlLibrary.KategorienControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// What the rows of erster_mandant.sql that the program reads by a fixed name or ID let a user do on the first client
	/// as the README makes it (a client of its own: the bookkeeping gets set up here).
	/// </summary>
	public class ErsterMandantTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public ErsterMandantTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Rechnungswesen > Einrichtung > Finanzbuchhaltung saves with the chart's default tax keys (19 sales, 519
		// purchase); then Sachkonten > Neu makes an account with the chart's null tax key.
		[Fact]
		public void BookkeepingSetupSavesAndAnAccountIsMade()
		{
			using (Form form = new FiBuModul.FiBuEinrichtungDialog(mandant.User, false))
			{
				form.Show();
				Assert.True((bool)form.GetType().GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			}
			DB_Connection db = mandant.User.Datenbankverbindung;
			Assert.Equal("19 519", db.gettext("SELECT CONCAT(v.Nummer, ' ', e.Nummer) FROM fibuparameter f JOIN steuerschluessel v ON v.SteuerschluesselID=f.StSchlVerkaufID "
				+ "JOIN steuerschluessel e ON e.SteuerschluesselID=f.StSchlEinkaufID WHERE f.FiBuParameterID=1 AND f.bEingerichtet=1"));
			SachKonto konto = new SachKonto();
			konto.KontoNr = 1200;
			konto.Bezeichnung = "Bank";
			Assert.Equal(0, konto.Steuerschlüssel.StSchlNr);
			konto.Save_and_LeaveEditmode();
			Assert.Equal("Bank", new SachKonto(konto.ID).Bezeichnung);
		}

		// Produktion > Ressourcen > Werkbereiche, Werkzeuge, Arbeitskraftgruppen > Neu (the licence keeps them off, so
		// run as the masks run them): a new area gets the type the area mask looks up by name, and a tool and a worker
		// group are made in the type trees the code opens by number.
		[Fact]
		public void AreaToolAndWorkerGroupAreMadeOnFirstClient()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			using (PPS.Organisationseinheiten.WerkbereichFormular form = new PPS.Organisationseinheiten.WerkbereichFormular())
			{
				form.Show();
				PersonalModul.Unternehmensstruktur.Bereich bereich = ((PPS.Organisationseinheiten.WerkbereichSuchPanel)form.GetType()
					.GetField("ucSuchPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).treeBereiche.InsertBereich("Halle 1", 0);
				bereich.typID = Convert.ToInt32(db.getSingleColumn("Select BereicheTypID from bereichetyp where aBezeichnung = \"Werkbereich\"")[0]);
				new PPS.Organisationseinheiten.Werkbereich(bereich);
				bereich.Save();
			}
			PPS.Ressourcen.Werkzeug.Werkzeug werkzeug = new PPS.Ressourcen.Werkzeug.Werkzeug
				{ Bezeichnung = "Bohrer", Werkbereich = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereich() };
			werkzeug.Save();
			werkzeug.LeaveEditmode();
			PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe gruppe = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe { Bezeichnung = "Frühschicht" };
			gruppe.Save();
			gruppe.LeaveEditmode();
			Assert.Contains("Halle 1", db.gettext("SELECT b.aBez FROM bereiche b JOIN bereichetyp t ON t.BereicheTypID=b.typID JOIN werkbereich w ON w.WerkbereichID=b.WerkbereichID"));
			Assert.Equal("Bohrer", new PPS.Ressourcen.Werkzeug.Werkzeug(werkzeug.ID).Bezeichnung);
			Assert.Equal("Frühschicht", new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe(gruppe.ID).Bezeichnung);
		}

		// Datei > Stammdaten > Kategorien: an article category made first does not take the customer categories' root,
		// so a customer category goes in below that root.
		[Fact]
		public void ArticleAndCustomerCategoriesKeepTheirRoots()
		{
			Kategorie.GetRoot(mandant.User, KategorienTyp.ArtikelKategorien).AddChild("Schrauben");
			Kategorie.GetRoot(mandant.User, KategorienTyp.KundenKategorien).AddChild("Großkunden");
			Assert.Equal(new[] { "Kundenkategorien", "Großkunden" },
				Kategorie.GetListe(mandant.User, KategorienTyp.KundenKategorien, -1).Cast<Kategorie>().Select(k => k.Bezeichnung));
		}

		// Rechnungswesen > Auswertungen > Umsatzsteuererklärung of the current year lists the ELSTER fields of the form
		// USt2A in the order of their lines.
		[Fact]
		public void VatReturnOfTheYearListsItsFieldsInLineOrder()
		{
			int[] zeilen = new PeriodenAbschluss.UStErklärung(mandant.User, DateTime.Today.Year).UStEListPos.Cast<FiBuModul.ElsterPosition>().Select(p => p.Zeile).ToArray();
			Assert.NotEmpty(zeilen);
			Assert.Equal(zeilen.OrderBy(z => z), zeilen);
		}

		// Einkauf > Einrichtung saves with the weight unit the set-up offers (kg when none is set yet) and a payment method
		// of its lists, and opens again (a NULL payment method could not be read back); Produktion > Einrichtung opens and
		// closes (without the licence it loads nothing).
		[Fact]
		public void PurchaseSetupSavesItsWeightUnitAndProductionSetupCloses()
		{
			using (Form form = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(mandant.User, WaWi.Belege.Base.EinkaufVerkauf.Einkauf))
			{
				form.Show();
				form.GetType().GetMethod("Bearbeiten", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
				Assert.True((bool)form.GetType().GetMethod("Speichern", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null));
			}
			Assert.Equal(19, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT GewichtsEinheitID FROM wawieinrichtung WHERE WaWiEinrichtungID=1")));
			using (Form wieder = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(mandant.User, WaWi.Belege.Base.EinkaufVerkauf.Einkauf))
				Assert.Equal(0, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT eEKZahlungsart FROM wawieinrichtung WHERE WaWiEinrichtungID=1")));
			Exception fehler = null;
			System.Threading.ThreadExceptionEventHandler merken = (s, e) => fehler = e.Exception;
			Application.ThreadException += merken;
			using (Form form = new PPS.Einrichtung.PPSEinrichtungForm())
			{
				form.Show();
				form.Close();
			}
			Application.ThreadException -= merken;
			Assert.Null(fehler);
		}
	}
}
