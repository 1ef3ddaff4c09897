using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>VK-Preise aktualisieren inside a document, the contact of an invoice made by Überführen, a cash sale at Verkauf > Kasse.</summary>
	public class BelegeKasseTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public BelegeKasseTests(WaWiJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Angebot, Abschließen > VK-Preise aktualisieren, Yes: the sales article line takes the raised price list price.
		[Fact]
		public void VkPreiseAktualisierenNimmtDenPreislistenpreis()
		{
			int artikel = Artikel("VK-1");
			BelegBase angebot = Beleg(BelegTyp.Angebot, mandant.Kunde, 0, artikel);
			mandant.Db.nonquery("UPDATE varianten SET fpPL1 = 3 WHERE VariantenID=" + artikel);
			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(angebot))
			{
				form.Show();
				MitAntworten(() => typeof(WaWi.Belege.BaseGUI.BelegEditFormularBase).GetMethod("miArtikelVKPaktualisieren_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty }));
			}
			Assert.Equal(3m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpEinzelpreis FROM bestellungartikelpositionen WHERE BestellungID=" + angebot.ID)));
		}

		// Lieferschein > Überführen > Rechnung and Wareneingang > Eingangsrechnung: the invoice keeps the order's contact
		// (none of the partner's contacts is marked for invoices).
		[Fact]
		public void RechnungAusLieferscheinBehältDenKontakt()
		{
			mandant.Db.nonquery("INSERT IGNORE INTO anrede (AnredeID, aAnrede) VALUES (1, 'Frau')");
			mandant.Db.nonquery("INSERT IGNORE INTO titel (TitelID, aTitel) VALUES (1, '')");
			// the receivables and payables accounts the transfer books the partners' lines on
			mandant.Db.nonquery("UPDATE fibuparameter SET KontoForderungen=" + mandant.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1400), new Parameter("SKRNummer", 3))
				+ ", KontoVerbindlichkeiten=" + mandant.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1600), new Parameter("SKRNummer", 3)));
			mandant.Anmelden();
			int lieferant = mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", 2), new Parameter("Nummer", 70201), new Parameter("aFirm1", "Holzhandel Berger"), new Parameter("AnschriftID", 1),
				new Parameter("BoniID", mandant.Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))), new Parameter("Lieferzeit", -1));
			foreach (var (partner, typen) in new[] { (mandant.Kunde, new[] { BelegTyp.Auftrag, BelegTyp.Lieferschein, BelegTyp.Rechnung }),
				(lieferant, new[] { BelegTyp.Bestellung, BelegTyp.Wareneingang, BelegTyp.Eingangsrechnung }) })
			{
				int ansp = mandant.Db.InsertValues_ID("ansprechpartner", new Parameter("KundenID", partner), new Parameter("AnredeID", 1), new Parameter("TitelID", 1), new Parameter("aVName", "Petra"), new Parameter("aName", "Weber"));
				BelegBase beleg = Beleg(typen[0], partner, ansp, Artikel("KO-" + partner));
				for (int i = 1; i < typen.Length; i++)
					beleg = new Belegüberführung().Komplettüberführung(null, beleg, typen[i], false, false, beleg.Belegcontroller, null);
				Assert.Equal(ansp, Convert.ToInt32(mandant.Db.getScalar("SELECT AnspID FROM einkaufbeleg WHERE BelegID=" + beleg.ID)));
				Assert.Equal("Frau Petra Weber", mandant.Db.getScalar("SELECT aLieferantenAnsp FROM einkaufbeleg WHERE BelegID=" + beleg.ID));
			}
		}

		// Verkauf > Kasse, Kassenbuch chosen: the receipt of a cash book whose template has no customer opens without a
		// box, its Kunde field takes a number, and with an article it is paid and closed as a cash sale.
		[Fact]
		public void KassenbonOhneVorlagenkundeWirdVerkauft()
		{
			int konto = mandant.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1000), new Parameter("aBezeichnung", "Kasse"), new Parameter("SKRNummer", 3), new Parameter("eFunktion", 3));
			int buch = mandant.Db.InsertValues_ID("kassenbuch", new Parameter("Nummer", 1), new Parameter("aBezeichnung", "Ladenkasse"), new Parameter("KontoID", konto),
				new Parameter("JahrID", mandant.Db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter")), new Parameter("fpAnfangsbestand", 20m), new Parameter("fpEndbestand", 20m));
			foreach (FiBuModul.Base.BPStatus status in new[] { FiBuModul.Base.BPStatus.Aktuell, FiBuModul.Base.BPStatus.Folgeperiode })
				mandant.Db.InsertValues("buchungsperiode", new Parameter("JahrID", mandant.Db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter")), new Parameter("Monat", DateTime.Today.Month),
					new Parameter("Jahr", DateTime.Today.Year), new Parameter("Nummer", DateTime.Today.Month), new Parameter("eStatus", status.ID));
			mandant.Anmelden();
			ReWeModul.Kassenbuch.Kassenblatt sitzung;
			using (BelegeModul.Kasse.KassensitzungEröffnenDlg dlg = new BelegeModul.Kasse.KassensitzungEröffnenDlg())
			{
				dlg.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, buch);
				typeof(BelegeModul.Kasse.KassensitzungEröffnenDlg).GetField("kassenbuchungRecht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(dlg, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("2A", CallaTia.LizenzTyp.Init, false));
				Assert.True(dlg.SitzungEröffnen());
				sitzung = dlg.Kassensitzung;
			}
			BelegBase bon = null;
			List<string> meldungen = MitAntworten(() => bon = (BelegBase)typeof(ReWeModul.Kasse.KassenbelegErstellung).GetMethod("BelegErzeugen", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(new ReWeModul.Kasse.KassenbelegErstellung(sitzung), null));
			Assert.Empty(meldungen);
			using (ReWeModul.Kasse.KassenBelegEditFormular form = new ReWeModul.Kasse.KassenBelegEditFormular(bon, sitzung))
			{
				form.Show();
				// the mask's right given by hand, the receipt loaded with it (without its licence the form gives the lock back)
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet(form.PermSet.Rolle, CallaTia.LizenzTyp.Init, false, form);
				form.Laden(bon);
				Control kunde = (Control)typeof(WaWi.Belege.BaseGUI.BelegEditFormularBase).GetField("ucGeschäftspartner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				Assert.True(kunde.Controls["tbNummer"].Width > 0);
			}
			bon.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
			bon.Save();
			// the delivery address the Logistik tab gives a document without one (a cash receipt is no main document)
			new WaWi.Belege.Allgemein.Lieferanschrift(bon).Save();
			BasisArtikelPosition pos = new BasisArtikelPosition(bon, PositionsTyp.Artikel) { Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(Artikel("KA-1")), Menge = 2m, EinzelPreis = 5m };
			bon.Positionen.Add(pos);
			pos.Save();
			ReWeModul.Kasse.KassenBelegEditFormular.BonInKassenblattEintragen(sitzung, bon, 11.9m, 0m);
			using (IDataReaderEx dr = mandant.Db.getResultReaderEx("SELECT GeschaeftspartnerID, eZahlungsart FROM einkaufbeleg WHERE BelegID=" + bon.ID))
			{
				Assert.True(dr.Read());
				Assert.Equal(mandant.Kunde, dr.GetInt32("GeschaeftspartnerID"));
				Assert.Equal(FiBuModul.Base.ZahlungsArt.Bar.ID, dr.GetInt32("eZahlungsart"));
			}
			Assert.True(BelegController.BelegLaden(bon.ID).Abgeschlossen);
		}

		private int Artikel(string Nummer)
		{
			int ekf = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			int ba = mandant.Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", Nummer), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1m));
			return mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", Nummer), new Parameter("aBez", "Dachlatte"), new Parameter("fpPL1", 2.5m));
		}

		/// <summary>A document of the partner with its contact (0: none) and one line of 10 pieces at 2,50, as the form saves them.</summary>
		private BelegBase Beleg(BelegTyp Typ, int Partner, int Ansp, int Artikel)
		{
			BelegBase beleg = Belege.BelegErzeugen(Typ);
			beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Partner);
			if (Ansp != 0)
				beleg.Ansprechpartner = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(mandant.User, Ansp);
			beleg.Bearbeiter = mandant.User;
			beleg.Save();
			BasisArtikelPosition pos = new BasisArtikelPosition(beleg, PositionsTyp.Artikel) { Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(Artikel), Menge = 10m, EinzelPreis = 2.5m };
			beleg.Positionen.Add(pos);
			pos.Save();
			beleg.Save();
			return beleg;
		}

		/// <summary>Runs Aktion while a timer answers each message box with Yes and notes its text.</summary>
		private static List<string> MitAntworten(Action Aktion)
		{
			List<string> meldungen = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						meldungen.Add(Meldungen.Text(box));
						box.DialogResult = DialogResult.Yes;
					}
				};
				timer.Start();
				Aktion();
			}
			return meldungen;
		}
	}
}
