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
	/// <summary>
	/// Verkauf > Kasse and Rechnungswesen > Kassenbuchung make, change, close and delete receipts, sheets and
	/// sessions only with their mask's right. A document opened read-only sends, repairs and marks paid nothing.
	/// </summary>
	public class LizenzKasseBelegTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public LizenzKasseBelegTests(WaWiJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object ziel, string name)
		{
			for (Type t = ziel.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(ziel);
			}
			throw new MissingFieldException(ziel.GetType().Name, name);
		}

		private static object Aufrufen(object ziel, string name, params object[] argumente)
		{
			for (Type t = ziel.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null,
					argumente.Select(a => a.GetType()).ToArray(), null);
				if (m != null)
					return m.Invoke(ziel, argumente);
			}
			throw new MissingMethodException(ziel.GetType().Name, name);
		}

		/// <summary>Runs Aktion while a timer answers each message box with Yes and cancels each other dialog, noting its name.</summary>
		private static List<string> MitAntworten(Action Aktion)
		{
			List<string> dialoge = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
						if (f.GetType().Name == "MessageBoxForm")
							f.DialogResult = DialogResult.Yes;
						else
						{
							dialoge.Add(f.GetType().Name);
							f.DialogResult = DialogResult.Cancel;
						}
				};
				timer.Start();
				Aktion();
			}
			return dialoge;
		}

		private string Wert(string Sql, int ID)
		{
			return Convert.ToString(mandant.Db.getScalar(Sql, new Parameter("id", ID)));
		}

		// Without the licence: the Kasse's receipt is shown unlocked; Beleg abschließen, Bon abschl. and Sitzung abschl.
		// store nothing; in the Kassenbuchung, Neues Kassenblatt, Beleg erfassen, Speichern, Beleg löschen and Verbuchen neither.
		[Fact]
		public void KasseAndKassenbuchungStoreNothingWithoutTheRight()
		{
			int konto = mandant.Db.InsertValues_ID("sachkonto", new Parameter("Nummer", 1000), new Parameter("aBezeichnung", "Kasse"), new Parameter("SKRNummer", 3), new Parameter("eFunktion", 3));
			object jahr = mandant.Db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter");
			int[] bücher = new int[2];
			for (int i = 0; i < 2; i++)
				bücher[i] = mandant.Db.InsertValues_ID("kassenbuch", new Parameter("Nummer", 61 + i), new Parameter("aBezeichnung", "Kasse BL6"), new Parameter("KontoID", konto),
					new Parameter("JahrID", jahr), new Parameter("fpAnfangsbestand", 20m), new Parameter("fpEndbestand", 20m));
			foreach (FiBuModul.Base.BPStatus status in new[] { FiBuModul.Base.BPStatus.Aktuell, FiBuModul.Base.BPStatus.Folgeperiode })
				mandant.Db.InsertValues("buchungsperiode", new Parameter("JahrID", jahr), new Parameter("Monat", DateTime.Today.Month),
					new Parameter("Jahr", DateTime.Today.Year), new Parameter("Nummer", DateTime.Today.Month), new Parameter("eStatus", status.ID));
			mandant.Anmelden();
			ReWeModul.Kassenbuch.Kassenblatt sitzung;
			using (BelegeModul.Kasse.KassensitzungEröffnenDlg dlg = new BelegeModul.Kasse.KassensitzungEröffnenDlg())
			{
				dlg.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, bücher[0]);
				typeof(BelegeModul.Kasse.KassensitzungEröffnenDlg).GetField("kassenbuchungRecht", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(dlg, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("2A", CallaTia.LizenzTyp.Init, false));
				Assert.True(dlg.SitzungEröffnen());
				sitzung = dlg.Kassensitzung;
			}

			// Verkauf > Kasse: a receipt with a line, then an empty one (Sitzung abschl. asks for a total of 0)
			List<string> dialoge = new List<string>();
			for (int i = 0; i < 2; i++)
			{
				BelegBase bon = null;
				MitAntworten(() => bon = (BelegBase)Aufrufen(new ReWeModul.Kasse.KassenbelegErstellung(sitzung), "BelegErzeugen"));
				bon.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
				bon.Save();
				if (i == 0)
				{
					new WaWi.Belege.Allgemein.Lieferanschrift(bon).Save();
					int ba = mandant.Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "BL6"), new Parameter("EKFaktorID", mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m))), new Parameter("fpVKMenge", 1m));
					int artikel = mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", "BL6"), new Parameter("aBez", "Dachlatte"), new Parameter("fpPL1", 2.5m));
					BasisArtikelPosition pos = new BasisArtikelPosition(bon, PositionsTyp.Artikel) { Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(artikel), Menge = 2m, EinzelPreis = 5m };
					bon.Positionen.Add(pos);
					pos.Save();
					bon.Save();
				}
				using (ReWeModul.Kasse.KassenBelegEditFormular form = new ReWeModul.Kasse.KassenBelegEditFormular(bon, sitzung))
				{
					form.Show();
					Assert.False(bon.Editiermodus);
					Assert.False(Feld<ToolStripButton>(form, "tsBonAbschließen").Enabled || Feld<ToolStripButton>(form, "tsSitzungAbschließen").Enabled);
					Assert.Equal(0L, Convert.ToInt64(Wert("SELECT VersionHash FROM einkaufbeleg WHERE BelegID=?", bon.ID)) >> 32);
					dialoge.AddRange(MitAntworten(() =>
					{
						Feld<ToolStripMenuItem>(form, "miAbschließen").PerformClick();
						Aufrufen(form, i == 0 ? "BonAbschließen" : "Sitzungsabschluss");
					}));
					form.LeaveEditmode();
				}
				Assert.Equal("0", Wert("SELECT bGebucht FROM einkaufbeleg WHERE BelegID=?", bon.ID));
			}
			Assert.Empty(dialoge);
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM kassenbeleg WHERE KassenblattID=?", sitzung.ID));
			Assert.Equal("0", Wert("SELECT bAbgeschlossen FROM kassenblatt WHERE KassenblattID=?", sitzung.ID));

			// Rechnungswesen > Kassenbuchung
			int eintrag = mandant.Db.InsertValues_ID("kassenbeleg", new Parameter("KassenblattID", sitzung.ID), new Parameter("fpEinnahmen", 5m));
			using (BuchungModul.KassenblattFormular form = new BuchungModul.KassenblattFormular(mandant.User))
			{
				form.Show();
				form.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, bücher[1]);
				dialoge.AddRange(MitAntworten(() => Aufrufen(form, "Neu")));
				Assert.Equal("0", Wert("SELECT COUNT(*) FROM kassenblatt WHERE KassenbuchID=?", bücher[1]));

				form.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, bücher[0]);
				typeof(BuchungModul.KassenblattFormular).GetField("aktKassenblatt", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new ReWeModul.Kassenbuch.Kassenblatt(mandant.User, sitzung.ID));
				Feld<WindowsControlLibrary.BaseControls.ZephirTextBox>(form, "tbBezeichnung").Text = "BL6";
				Feld<FiBuModul.Sachkonto.SachKontoPicker>(form, "ucGegenkonto").Konto = FiBuModul.Sachkonto.SachKonto.SachKontoLaden(1000);
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbBetrag").Value = 7m;
				dialoge.AddRange(MitAntworten(() =>
				{
					Assert.False((bool)Aufrufen(form, "BelegErfassen"));
					Assert.False((bool)Aufrufen(form, "Speichern"));
					Assert.False((bool)Aufrufen(form, "Verbuchen"));
				}));
				typeof(BuchungModul.KassenblattFormular).GetField("aktBeleg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new ReWeModul.Kassenbuch.Kassenbeleg(mandant.User, eintrag));
				Assert.False((bool)Aufrufen(form, "BelegLöschen"));
			}
			Assert.Empty(dialoge);
			Assert.Equal("1", Wert("SELECT COUNT(*) FROM kassenbeleg WHERE KassenblattID=?", sitzung.ID));
			Assert.Equal("0", Wert("SELECT bVerbucht FROM kassenblatt WHERE KassenblattID=?", sitzung.ID));
			Assert.Equal("", Wert("SELECT aBezeichnung FROM kassenblatt WHERE KassenblattID=?", sitzung.ID));
		}

		// Verkaufsbelege, a Proformarechnung with a payment opened read-only (no licence): Senden, Belegüberführungsstatus
		// reparieren and VK-Preise aktualisieren are off, Senden and Proformarechnung bezahlt (Yes) store nothing.
		[Fact]
		public void ReadOnlyDocumentSendsAndMarksPaidNothing()
		{
			BelegBase proforma = Belege.BelegErzeugen(BelegTyp.Proformarechnung);
			proforma.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
			proforma.Bearbeiter = mandant.User;
			proforma.Save();
			proforma.LeaveEditmode();
			int sendungen = Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM sendung"));
			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(BelegController.BelegLaden(proforma.ID)))
			{
				form.Show();
				Assert.False(Feld<ToolStripButton>(form, "tsSenden").Enabled);
				Assert.False(Feld<ToolStripMenuItem>(form, "miReparieren").Enabled);
				Assert.False(Feld<ToolStripMenuItem>(form, "miVkPreiseAktualisieren").Enabled);
				form.Beleg.BereitsBezahlt = 5m;
				MitAntworten(() =>
				{
					Aufrufen(form, "BelegSenden");
					Feld<ToolStripMenuItem>(form, "miProformaBezahlt").PerformClick();
				});
			}
			Assert.Equal("0", Wert("SELECT bBezahlt FROM einkaufbeleg WHERE BelegID=?", proforma.ID));
			Assert.Equal(sendungen, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM sendung")));
		}
	}
}
