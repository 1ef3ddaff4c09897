using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>Produktion > Produktionsliste, Bearbeiten → proposal dialog → Produzieren: the type of the production order it stores
	/// (fertigungsauftrag.bFertigungsauftragTyp: 1 order, 0 offer), on a first client.</summary>
	public class ProduktionsvorschlagTypTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;
		private DB_Connection Db => mandant.User.Datenbankverbindung;

		public ProduktionsvorschlagTypTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			EinheitenTabelle.Neuladen();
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

		/// <summary>A production article with a certified routing of one work step, and a document of the type with one open line of 3, committed in the main store.</summary>
		private int Bedarf(string nummer, BelegTyp belegTyp, long belegNummer)
		{
			int wb = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereichID();
			int tech = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", nummer), new Parameter("aBezeichnung", "Welle " + nummer),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("WerkbereichID", wb), new Parameter("eStatus", 1), new Parameter("Bearbeiter", 1));
			int ag = Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-" + nummer), new Parameter("aBezeichnung", "Drehen"), new Parameter("bEigenleistbar", 1),
				new Parameter("WerkbereichID", wb), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 32), new Parameter("fpDurchschnittDauerWE", 12));
			Db.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", ag), new Parameter("fpRuestzeit", 10), new Parameter("fpRuestzeitWE", 12),
				new Parameter("fpDurchlaufzeit", 5), new Parameter("fpDurchlaufzeitWE", 12), new Parameter("fpDurchlaufzeitMaschWE", 12), new Parameter("fpTransportzeitWE", 12), new Parameter("fpLiegezeitWE", 12));
			Db.InsertValues("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1),
				new Parameter("fpMengeVar", 1), new Parameter("fpBenoetigteMenge", 1));
			int faktor = Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m), new Parameter("EkEinheitID", 32));
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "Welle " + nummer), new Parameter("eArtikelTyp", (int)ArtikelTyp.Produktionsartikel),
				new Parameter("fpFaktorVKzuPPS", 1m), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32), new Parameter("fpVKMenge", 1), new Parameter("EKFaktorID", faktor));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", nummer), new Parameter("aBez", "Welle " + nummer),
				new Parameter("TechnologieID", tech));
			int beleg = Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)belegTyp), new Parameter("BelegNummer", belegNummer),
				new Parameter("GeschaeftspartnerID", 1), new Parameter("Kundennummer", "10001"), new Parameter("aLieferantenBez", "Kunde AG"), new Parameter("dateAusgang", DateTime.Today),
				new Parameter("AnschriftID", 1), new Parameter("ZahlungsBedID", 1), new Parameter("WaehrungID", 1), new Parameter("DefaultLagerplatzID", 1));
			Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("ArtikelID", variante), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
				new Parameter("fpMenge", 3m), new Parameter("fpAbgerufeneMenge", 0m), new Parameter("dateLieferfrist", DateTime.Today), new Parameter("aBelegPositionsNummer", "1"), new Parameter("EKFaktorID", faktor), new Parameter("LagerplatzID", 1));
			// the quantity the line commits in the main store (place 1), as the sales documents book it
			Db.InsertValues("lagervariante", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", 1), new Parameter("fpVerfuegt", 3m));
			return variante;
		}

		/// <summary>Bearbeiten on the article's row of the tab, in the proposal dialog the line taken over (arrow) and Produzieren; the
		/// routing chooser confirmed. Returns the types stored for the orders made from the article's routing.</summary>
		private string Produzieren(ProduktionsListenForm form, string tab, int variante)
		{
			TabControl tabs = Feld<TabControl>(form, "tabControl");
			tabs.SelectedTab = Feld<TabPage>(form, tab);
			// the search without the filter "erstellt ab" (with it only the orders' stock planning counts; the tab of orders is the first one shown)
			Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "dateVon").ZephirValue = null;
			form.GetType().GetMethod("Anzeigen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
			ListView lv = Feld<ListView>(form, "lvBedarf");
			ListViewItem zeile = lv.Items.Cast<ListViewItem>().Single(i => ((ProduktionsvorschlagPPS)i.Tag).ArtikelID == variante);
			zeile.Selected = true;
			bool produziert = false;
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
						if (f is ProduktionvorschlagDialog dialog && !produziert)
						{
							produziert = true;
							dialog.BeginInvoke(new MethodInvoker(delegate
							{
								Feld<ListView>(dialog, "lvAufträge").Items[0].Selected = true;
								Feld<Button>(dialog, "buHinzufügen").PerformClick();
								Feld<Button>(dialog, "buProduzieren").PerformClick();
							}));
						}
						else if (f is PPS.Planung.Technologien.Kalkulation.Controls.TechnologieChoozerDialog wahl && wahl.Visible)
							wahl.DialogResult = DialogResult.OK;
				};
				timer.Start();
				form.GetType().GetMethod("Bearbeiten", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
				timer.Stop();
			}
			Assert.True(produziert);
			return Convert.ToString(Db.getScalar("SELECT GROUP_CONCAT(f.bFertigungsauftragTyp) FROM fertigungsauftrag f JOIN varianten v ON v.TechnologieID=f.OriginalTechnologieID WHERE v.VariantenID=@v",
				new Parameter("v", variante)));
		}

		// Produktion > Produktionsliste, Bearbeiten → Produzieren: an order's need (tab Fertigungsaufträge) makes a production order (1),
		// an offer's need (tab Fertigungsangebote) a production offer (0).
		[Fact]
		public void AuftragWirdFertigungsauftragUndAngebotFertigungsangebot()
		{
			int auftrag = Bedarf("PV-A", BelegTyp.Auftrag, 4801);
			int angebot = Bedarf("PV-B", BelegTyp.Angebot, 4802);
			using (ProduktionsListenForm form = new ProduktionsListenForm())
			{
				form.Show();
				Assert.Equal("1", Produzieren(form, "tabAufträge", auftrag));
				Assert.Equal("0", Produzieren(form, "tabPageAngebote", angebot));
			}
		}
	}
}
