using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client as the README makes it: Produktion > Fertigungsauftrag > Nachkalkulation charges
	/// a worker and a machine of the same ID each at its own rates; Lager > Berichte > Verkaufsstatistik shows the averages
	/// to the cent.
	/// </summary>
	public class KalkulationStatistikTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public KalkulationStatistikTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
			EinheitenTabelle.Neuladen();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static T Feld<T>(object Ziel, string Name)
		{
			for (Type t = Ziel.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Ziel);
			}
			throw new MissingFieldException(Name);
		}

		// Produktion > Fertigungsauftrag > Nachkalkulation, an order whose work step has the machine M-1 (0,20 EUR/min) and
		// the worker AK-1 (0,40 EUR/min), both of ID 1, and a report of 30 min by both: the machine costs 6,00 and the worker
		// 12,00 (the machine was charged at the worker's rates, 12,00).
		[Fact]
		public void NachkalkulationBerechnetMaschineUndArbeitskraftGleicherIDMitIhrenSätzen()
		{
			int wb = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereichID();
			int tech = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "NK-100"), new Parameter("aBezeichnung", "Welle"),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("WerkbereichID", wb), new Parameter("eStatus", 1), new Parameter("Bearbeiter", 1));
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", 1), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32), new Parameter("fpVKMenge", 1));
			Db.InsertValues("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "NK-100"), new Parameter("TechnologieID", tech));
			int ag = Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-10"), new Parameter("aBezeichnung", "Drehen"), new Parameter("bEigenleistbar", 1),
				new Parameter("WerkbereichID", wb), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 32), new Parameter("fpDurchschnittDauerWE", 12));
			int eigenleistung = Db.InsertValues_ID("eigenleistung", new Parameter("ArbeitsgangID", ag), new Parameter("fpRuestzeitWE", 12),
				new Parameter("fpDurchlaufzeit", 3), new Parameter("fpDurchlaufzeitWE", 12), new Parameter("fpDurchlaufzeitMaschWE", 12), new Parameter("fpTransportzeitWE", 12), new Parameter("fpLiegezeitWE", 12));
			Db.InsertValues("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1),
				new Parameter("fpMengeVar", 1), new Parameter("fpBenoetigteMenge", 1));
			// the worker AK-1 is the employee 7 (its number P7)
			int pers = Db.InsertValues_ID("personal", new Parameter("Nummer", 7), new Parameter("aName", "Kraft"));
			foreach (var (typ, nummer, tabelle, kostenTSMasch, kostenTSLohn) in new[] { (3, "M-1", "maschine", 0.2m, 0m), (4, "AK-1", "arbeitskraft", 0m, 0.4m) })
			{
				int kopf = Db.InsertValues_ID("ressourcenheader", new Parameter("TypID", typ), new Parameter("aNummer", nummer), new Parameter("aBezeichnung", nummer), new Parameter("dateAngelegtAm", DateTime.Today));
				int ressource = Db.InsertValues_ID(tabelle, new Parameter("RessourcenHeaderID", kopf), new Parameter("DetailID", Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m))));
				Assert.Equal(1, ressource);
				if (typ == 4)
					Db.nonquery("UPDATE arbeitskraft SET PersID=@p WHERE ArbeitskraftID=@a", new Parameter("p", pers), new Parameter("a", ressource));
				Db.nonquery("UPDATE ressourcenheader SET RessourcenID=@r WHERE RessourcenHeaderID=@k", new Parameter("r", ressource), new Parameter("k", kopf));
				Db.InsertValues("eigenleistungresszuo", new Parameter("EigenleistungID", eigenleistung), new Parameter("RessourcenheaderID", kopf), new Parameter("fpKostenTSMasch", kostenTSMasch),
					new Parameter("fpKostenTSLohn", kostenTSLohn), new Parameter("bEinrichter", false), new Parameter("bBearbeiter", true), new Parameter("AnzahlRessourcen", 1));
			}
			Einheit stück = EinheitenTabelle.GetEinheitByID(32);
			Fertigungsauftrag auftrag = new Fertigungsauftrag { Bearbeiter = mandant.User, Sollmenge = new WertEinheit(1m, stück), Zusatzmenge = new WertEinheit(0m, stück) };
			auftrag.CreateFertigungsauftrag(new PPS.Planung.Technologien.Technologie(tech), false, false, false);
			auftrag.Save();
			string meldung = "";
			Assert.True(Fertigungsauftrag.CreateVorkalkulation(auftrag, ref meldung), meldung);
			auftrag.Save();
			// a report of 30 min by the worker and the machine on the work step
			int position = Convert.ToInt32(Db.getScalar("SELECT PositionID FROM fertigungsauftragsposition WHERE AuftragID=@id AND eTyp=@typ",
				new Parameter("id", auftrag.ID), new Parameter("typ", FAPositionsTyp.Arbeitsgang.ID)));
			Db.InsertValues("arbeitsgangstatus", new Parameter("PositionID", position), new Parameter("ARBEITSKRAFTID", 1), new Parameter("MaschinenID", 1),
				new Parameter("eStatus", ArbeitsgangStatus.Zeiterfassung.ID), new Parameter("dateEintrag", DateTime.Now), new Parameter("Positionen", 30m), new Parameter("PositionenWE", 12),
				new Parameter("PoolSize", 1), new Parameter("bBDEEingabe", true));

			using (PPS.Fertigungsaufträge.Kalkulation.NachKalkulationDialog dialog = new PPS.Fertigungsaufträge.Kalkulation.NachKalkulationDialog(new Fertigungsauftrag(auftrag.ID), false))
			{
				TreeListView liste = Feld<TreeListView>(dialog, "tlvNachKalkulation");
				int nummer = Feld<ColumnHeader>(dialog, "chNummer").Index;
				Func<TreeListViewItemCollection, System.Collections.Generic.IEnumerable<TreeListViewItem>> alle = null;
				alle = items => items.Cast<TreeListViewItem>().SelectMany(i => new[] { i }.Concat(alle(i.Items)));
				Assert.Equal(6m, decimal.Round((decimal)alle(liste.Items).Single(i => i.SubItems[nummer].Text == "M-1").Tag, 2));
				Assert.Equal(12m, decimal.Round((decimal)alle(liste.Items).Single(i => i.SubItems[nummer].Text == "P7").Tag, 2));
			}
		}

		// Produktion > Fertigungsauftrag > Nachkalkulation, an order of two work steps whose pre-calculation lacks the second
		// one, answered "Yes" to a new pre-calculation: each step is listed once and the order total is the sum of the two
		// (the first step was listed twice and its costs added twice).
		[Fact]
		public void NachkalkulationNachNeuerVorkalkulationZähltJedenArbeitsgangEinmal()
		{
			int wb = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereichID();
			int tech = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "NK-200"), new Parameter("aBezeichnung", "Achse"),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("WerkbereichID", wb), new Parameter("eStatus", 1), new Parameter("Bearbeiter", 1));
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("EKFaktorID", 1), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32), new Parameter("fpVKMenge", 1));
			Db.InsertValues("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "NK-200"), new Parameter("TechnologieID", tech));
			foreach (int pos in new[] { 10, 20 })
			{
				int ag = Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-2" + pos), new Parameter("aBezeichnung", "Schritt " + pos), new Parameter("bEigenleistbar", 1),
					new Parameter("WerkbereichID", wb), new Parameter("fpFixeKosten", 5m), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 32), new Parameter("fpDurchschnittDauerWE", 12));
				Db.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", ag), new Parameter("fpRuestzeitWE", 12), new Parameter("fpDurchlaufzeit", 3), new Parameter("fpDurchlaufzeitWE", 12),
					new Parameter("fpDurchlaufzeitMaschWE", 12), new Parameter("fpTransportzeitWE", 12), new Parameter("fpLiegezeitWE", 12));
				Db.InsertValues("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", pos), new Parameter("bCanEigen", 1),
					new Parameter("fpMengeVar", 1), new Parameter("fpBenoetigteMenge", 1));
			}
			Einheit stück = EinheitenTabelle.GetEinheitByID(32);
			Fertigungsauftrag auftrag = new Fertigungsauftrag { Bearbeiter = mandant.User, Sollmenge = new WertEinheit(1m, stück), Zusatzmenge = new WertEinheit(0m, stück) };
			auftrag.CreateFertigungsauftrag(new PPS.Planung.Technologien.Technologie(tech), false, false, false);
			auftrag.Save();
			string meldung = "";
			Assert.True(Fertigungsauftrag.CreateVorkalkulation(auftrag, ref meldung), meldung);
			auftrag.Save();
			// the pre-calculation loses its entry of the second work step
			Db.nonquery("DELETE FROM kalkaggrundlagen WHERE KalkulationID=@k ORDER BY KalkAGGrundlagenID DESC LIMIT 1", new Parameter("k", auftrag.VorkalkulationID));

			using (Timer ja = new Timer { Interval = 100 })
			{
				ja.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
						if (f.GetType().Name == "MessageBoxForm")
							f.DialogResult = DialogResult.Yes;
						else if (f.Modal && f.GetType().Name == "EventLogWindow")
							f.Close();
				};
				ja.Start();
				using (PPS.Fertigungsaufträge.Kalkulation.NachKalkulationDialog dialog = new PPS.Fertigungsaufträge.Kalkulation.NachKalkulationDialog(new Fertigungsauftrag(auftrag.ID), false))
				{
					ja.Stop();
					TreeListView liste = Feld<TreeListView>(dialog, "tlvNachKalkulation");
					Assert.Equal(2, liste.Items.Count);
					Assert.Equal(10m, Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(dialog, "dtbGesamtSoll").Value);
				}
			}
		}

		// Lager > Berichte > Verkaufsstatistik, an article sold this year 7 times for 17,50: "Durchschnittspreis (Lfd. Jahr)"
		// shows 2,50 (it showed 3,00).
		[Fact]
		public void VerkaufsstatistikZeigtDenDurchschnittDesJahresAufDenCent()
		{
			int ekf = Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 32));
			int ba = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "VS-7"), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1));
			int v = Db.InsertValues_ID("varianten", new Parameter("BasisartikelID", ba), new Parameter("aArtikelNummer", "VS-7"), new Parameter("aBez", "Statistikartikel"));
			int beleg = Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Rechnung), new Parameter("BelegNummer", 7),
				new Parameter("dateAusgang", new DateTime(DateTime.Today.Year, 1, 15)));
			int bap = Db.InsertValues_ID("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("ArtikelID", v),
				new Parameter("eAlternativPosition", 0), new Parameter("fpMenge", 7m));
			Db.InsertValues("einkaufartikelpositionen", new Parameter("BelegID", beleg), new Parameter("BestellungArtikelPositionenID", bap),
				new Parameter("fpMenge", 7m), new Parameter("fpGesamtPreis", 17.5m));
			using (WaWi.Artikel.VerkaufStatistik.VerkaufStatistikFormular form = new WaWi.Artikel.VerkaufStatistik.VerkaufStatistikFormular())
			{
				form.Show();
				form.GetType().GetMethod("Neuladen", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(form, null);
				ListViewItem item = Feld<ListView>(form, "lvArtikelliste").Items.Cast<ListViewItem>().Single(i => i.SubItems[Feld<ColumnHeader>(form, "chArtikelNr").Index].Text == "VS-7");
				Assert.Equal(2.5m, decimal.Parse(item.SubItems[Feld<ColumnHeader>(form, "chAverageLfd").Index].Text));
			}
		}
	}
}
