using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>The callers that compare a document's type with a member of BelegTyp reach the type the document carries.</summary>
	public class BelegTypMitgliederTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public BelegTypMitgliederTests(WaWiJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Einkauf > Einkaufsbelege: the tabs Preisanfragen and Bestellungen stay chosen and list their documents
		// (they jumped back to "Belege": EK_Preisanfrage/EK_Bestellung had values no document carries).
		[Fact]
		public void EinkaufsreiterZeigenPreisanfragenUndBestellungen()
		{
			int lieferant = Partner(2, 71541, "Furnierwerk Ahl");
			BelegBase anfrage = Hauptbeleg(BelegTyp.Preisanfrage, lieferant, "BY-1");
			BelegBase bestellung = Hauptbeleg(BelegTyp.Bestellung, lieferant, "BY-2");
			using (WaWi.Belege.Einkauf.EinkaufsBelegeFormular liste = new WaWi.Belege.Einkauf.EinkaufsBelegeFormular())
			{
				liste.Show();
				WaWi.Belege.BaseGUI.BelegeSuchPanelBase suche = Feld<WaWi.Belege.Einkauf.EinkaufsBelegeSuchPanel>(liste, "ucSuchPanel");
				TabControl reiter = suche.tabControl;
				reiter.SelectedIndex = reiter.TabPages.IndexOfKey("tabPageBestellungen");
				Warten(() => suche.BestellungsListView.ItemCount > 0);
				Assert.Equal("tabPageBestellungen", reiter.SelectedTab.Name);
				Assert.Contains(bestellung.ID, Enumerable.Range(0, suche.BestellungsListView.ItemCount).Select(i => (int)suche.BestellungsListView.Items[i].Tag));
				reiter.SelectedIndex = reiter.TabPages.IndexOfKey("tabPagePreisanfragen");
				Warten(() => suche.PreisanfrageListView.ItemCount > 1);
				Assert.Equal("tabPagePreisanfragen", reiter.SelectedTab.Name);
				Assert.Contains(anfrage.ID, Enumerable.Range(0, suche.PreisanfrageListView.ItemCount).Select(i => (int)suche.PreisanfrageListView.Items[i].Tag));
			}
		}

		// "Staffeln einfügen..." is lit on an Angebot's and a Preisanfrage's article line; an Auftrag's head
		// shows "AB bis" and "bestätigt zum"; a Rechnung qualifies for the e-invoice of its print.
		[Fact]
		public void AngebotAuftragUndRechnungErreichenIhrenTyp()
		{
			foreach (BelegTyp typ in new[] { BelegTyp.Angebot, BelegTyp.Preisanfrage })
			{
				BelegBase beleg = Hauptbeleg(typ, Partner(typ == BelegTyp.Angebot ? 1 : 2, typ == BelegTyp.Angebot ? 71542 : 71543, "Staffelkunde " + typ), "BY-" + typ);
				using (Form form = typ == BelegTyp.Angebot ? (Form)new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(beleg) : new WaWi.Belege.Einkauf.EinkaufsBelegEditFormular(beleg))
				{
					LizenzMaskenTests.RechtGeben(form);
					form.Show();
					Feld<ListView>(form, "lvPositionen").Items[0].Selected = true;
					Application.DoEvents();
					form.GetType().GetMethod("UpdateButtons", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
					Assert.True(Feld<MenuItem>(form, "miStaffelnEinfügen").Enabled, typ.TypName());
				}
			}
			BelegBase auftrag = Hauptbeleg(BelegTyp.Auftrag, Partner(1, 71544, "Tischlerei Bode"), "BY-3");
			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(auftrag))
			{
				form.Show();
				Assert.Equal("AB bis", Feld<Control>(form, "laFällig2").Text);
				Assert.Equal("bestätigt zum", Feld<Control>(form, "labestFällig").Text);
			}
			BelegBase rechnung = Belege.BelegErzeugen(BelegTyp.Rechnung);
			rechnung.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Partner(1, 71545, "Tischlerei Saal"));
			rechnung.Save();
			Belegdruck druck = new Belegdruck { ElekRechnung = true };
			druck.Zugferd = new WaWi.Belege.UBLXML.ZugferdXMLExport(mandant.User, rechnung, WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung(), false);
			typeof(Belegdruck).GetField("beleg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(druck, rechnung);
			Assert.True(druck.ElektronischeRechnungMöglich);
		}

		// An Eingangsrechnung with a payment term shows "Fällig mit Skonto" in its head (Lieferantenrechnung, a key of
		// BelegTypen.map, compared through BelegTypen.Map); a Preisanfrage takes the supplier's contact for offers (AngebotLieferant); an
		// Angebot's lines show no invoice remainder (VK_Angebot, a key of the list's dictVisiFilter).
		[Fact]
		public void EingangsrechnungPreisanfrageUndAngebotZeigenIhreFelder()
		{
			int lieferant = Partner(2, 71548, "Sägewerk Kunz");
			mandant.Db.nonquery("INSERT IGNORE INTO anrede (AnredeID, aAnrede) VALUES (1, 'Herr')");
			mandant.Db.nonquery("INSERT IGNORE INTO titel (TitelID, aTitel) VALUES (1, '')");
			int ansp = mandant.Db.InsertValues_ID("ansprechpartner", new Parameter("KundenID", lieferant), new Parameter("AnredeID", 1), new Parameter("TitelID", 1),
				new Parameter("aVName", "Jan"), new Parameter("aName", "Kunz"), new Parameter("bAngebot", true));
			BelegBase anfrage = Belege.BelegErzeugen(BelegTyp.Preisanfrage);
			Assert.Equal(ansp, anfrage.AP_für_Belegtyp_ermitteln(WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(lieferant))?.ID);
			BelegBase angebot = Hauptbeleg(BelegTyp.Angebot, Partner(1, 71546, "Tischlerei Wendt"), "BY-6");
			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(angebot))
			{
				form.Show();
				WaWi.Belege.BaseGUI.BelegPositionenListView positionen = Feld<WaWi.Belege.BaseGUI.BelegPositionenListView>(form, "lvPositionen");
				Assert.Equal(WaWi.Belege.BaseGUI.BelegPositionenListView.Marker, positionen.Items[0].SubItems[Feld<ColumnHeader>(positionen, "chRechnungsrestMenge").Index].Text);
			}
			BelegBase rechnung = Belege.BelegErzeugen(BelegTyp.Eingangsrechnung);
			rechnung.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Partner(2, 71547, "Leimwerk Pohl"));
			rechnung.Save();
			Assert.NotNull(rechnung.Zahlungsbedingung);
			using (WaWi.Belege.Einkauf.EinkaufsBelegEditFormular form = new WaWi.Belege.Einkauf.EinkaufsBelegEditFormular(rechnung))
			{
				form.Show();
				Assert.Equal("Fällig mit Skonto", Feld<Control>(form, "labestFällig").Text);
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

		/// <summary>A partner of the type (1 customer, 2 supplier) that may be sold to.</summary>
		private int Partner(int Typ, int Nummer, string Firma)
		{
			return mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", Typ), new Parameter("Nummer", Nummer), new Parameter("aFirm1", Firma), new Parameter("AnschriftID", 1),
				new Parameter("BoniID", mandant.Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))), new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));
		}

		/// <summary>A main document of the type with one line of 100 pieces of a new article, as the form saves them.</summary>
		private BelegBase Hauptbeleg(BelegTyp Typ, int Partner, string Artikelnummer)
		{
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			int ba = mandant.Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", Artikelnummer), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1m));
			int v = mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", Artikelnummer), new Parameter("aBez", "Leisten"));
			BelegBase beleg = Belege.BelegErzeugen(Typ);
			beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Partner);
			beleg.Bearbeiter = mandant.User;
			beleg.Save();
			BasisArtikelPosition pos = new BasisArtikelPosition(beleg, PositionsTyp.Artikel);
			pos.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(v);
			pos.Menge = 100m;
			pos.EinzelPreis = 2m;
			beleg.Positionen.Add(pos);
			pos.Save();
			beleg.Save();
			return beleg;
		}

		/// <summary>Lets the form's timers and events run until the condition holds (at most 5 s).</summary>
		private static void Warten(Func<bool> Bedingung)
		{
			for (int i = 0; i < 50 && !Bedingung(); i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
		}
	}
}
