using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Belege.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client without a licence: Datei > Dienste > Lageranalyse, the Umsatzsteuererklärung's Anlage
	/// UR, a refused save in Management > Aufgaben, Löschen in QMS > Prüfmittel.
	/// </summary>
	public class LageranalyseUStAufgabenTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public LageranalyseUStAufgabenTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, Flags | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		private static object Aufrufen(object Objekt, string Name, params object[] Argumente)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(Flags | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == Name && x.GetParameters().Length == Argumente.Length);
				if (m != null)
					return m.Invoke(Objekt, Argumente);
			}
			throw new MissingMethodException(Objekt.GetType().Name, Name);
		}

		/// <summary>
		/// Runs Aktion while a timer notes the text of each message box and answers it with Antwort (OK where it asks nothing
		/// else), and chooses the account Konto in the account picker (OK).
		/// </summary>
		private static List<string> Beantworten(Action Aktion, DialogResult Antwort = DialogResult.Yes, int Konto = 0)
		{
			List<string> texte = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
						if (f is FiBuModul.Sachkonto.SachKontoFormular)
						{
							ListViewItem zeile = Feld<FiBuModul.KontoSuchPanel>(f, "ucSuchPanel").SachKontoListView.FindByTag(Konto);
							if (zeile == null)
								continue;
							zeile.Selected = true;
							f.DialogResult = DialogResult.OK;
						}
						else if (f.GetType().Name == "MessageBoxForm")
						{
							texte.Add(Meldungen.Text(f));
							MessageBoxButtons knöpfe = (MessageBoxButtons)f.GetType().GetField("msgbox_buttons", Flags).GetValue(f);
							f.DialogResult = knöpfe == MessageBoxButtons.OK ? DialogResult.OK : Antwort;
						}
				};
				timer.Start();
				Aktion();
				// the account picker's search starts 500 ms after its text is set: it runs here, while the test's database stands
				for (DateTime ende = DateTime.Now.AddMilliseconds(Konto == 0 ? 100 : 700); DateTime.Now < ende; )
					Application.DoEvents();
			}
			return texte;
		}

		// Datei > Dienste > Lageranalyse: Bestellt/Verfügt-Analyse and Lager-Analyse run on the first client without
		// documents and with a customer order (4) and a purchase order (6) of a stock article (10 in store): they boxed "Field
		// 'RefLagerplanungID' doesn't have a default value", then "Unknown column 'b.fpRetoureEK'". The analyses read the
		// variant's totals that the bookings keep (they read the article's, which nothing writes, and listed the orders and the
		// stock as inconsistent): after the bookings nothing is listed; a total broken by hand is listed, and the repair (what
		// "Bestellt/Verfügt reparieren" runs) writes it back. The purchase order's delivery check (run on each save) finds the
		// stock (it found 0).
		[Fact]
		public void StockAnalysesRunWithoutAndWithOrders()
		{
			using (Form hauptfenster = new Form { IsMdiContainer = true })
			using (LagerModul.Konsistenzcheck.LagerKonsistenzForm form = new LagerModul.Konsistenzcheck.LagerKonsistenzForm(mandant.User) { MdiParent = hauptfenster })
			{
				hauptfenster.Show();
				form.Show();
				Func<string, string> analyse = knopf => string.Join(" | ", Beantworten(() => Aufrufen(form, "OnToolbarButtonClick", new ToolBarButtonClickEventArgs(Feld<ToolBarButton>(form, knopf)))));
				Assert.Equal("Es wurden:\r   0 inkonsistente Bestellt/Verfügt Mengen gefunden.", analyse("buBVAnalyse"));
				Assert.Equal("Es wurden:\r   0 inkonsistente Lagermengen\r   0 inkonsistente Artikellagermengen gefunden.", analyse("buRefresh"));

				int ba = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "BQ1-1"), new Parameter("fpVKMenge", 1m), new Parameter("bBestandfuehrung", true),
					new Parameter("EKFaktorID", Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m), new Parameter("EkEinheitID", 32))));
				WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", "BQ1-1"), new Parameter("aBez", "Dachlatte")));
				Lagerverwaltung.Ein_lagern(artikel, LagerManager.GetLagerPlatz(1), null, PositionsTyp.Artikel, new EinkaufDaten(2m, 0),
					new Bewegungsobjekt("Zugang", "1", 1, 0, Bewegungsbereich.Lagerkorrektur), 10m, null, Option.Normal, LEOTyp.Bestand);
				Beleg(BelegTyp.Auftrag, 1, 11401, artikel, 4m);
				int bestellung = Beleg(BelegTyp.Bestellung, 2, 71401, artikel, 6m);
				Assert.Equal("Es wurden:\r   0 inkonsistente Bestellt/Verfügt Mengen gefunden.", analyse("buBVAnalyse"));
				Assert.Equal("Es wurden:\r   0 inkonsistente Lagermengen\r   0 inkonsistente Artikellagermengen gefunden.", analyse("buRefresh"));
				Lagerverwaltung.UpdateBelegeLieferbarkeit(bestellung);
				Assert.Equal("10.000000/1", Convert.ToString(Db.getScalar("SELECT CONCAT(p.lieferfertig, '/', b.bLieferfertig) FROM bestellungartikelpositionen p JOIN einkaufbeleg b ON b.BelegID=p.BestellungID WHERE b.BelegID=" + bestellung)));

				Db.nonquery("UPDATE varianten SET fpBestellt=0, fpBestand=7 WHERE VariantenID=" + artikel.VariantenID);
				Assert.Equal("Es wurden:\r   1 inkonsistente Bestellt/Verfügt Mengen gefunden.", analyse("buBVAnalyse"));
				// Bestellt Soll/Ist, Verfügt Soll/Ist
				Assert.Equal(new[] { "BQ1-1 6.0000 0.0000 0.0000 0.0000" }, Feld<ListView>(form, "lvVerfuegtBestellt").Items.Cast<ListViewItem>()
					.Select(z => string.Join(" ", new[] { 0, 2, 3, 4, 5 }.Select(i => z.SubItems[i].Text.Replace(',', '.')))).ToArray());
				form.lko.KorrigiereBestelltVerfügtAbweichnungen();
				Assert.Equal("6.000000/4.000000", Convert.ToString(Db.getScalar("SELECT CONCAT(fpBestellt, '/', fpVerfuegt) FROM varianten WHERE VariantenID=" + artikel.VariantenID)));
				Assert.Equal("Es wurden:\r   0 inkonsistente Bestellt/Verfügt Mengen gefunden.", analyse("buBVAnalyse"));
				// the variant's total 7 against the movements, the objects and the places (10); Details ▸ Reparieren ▸ Aktuellen Eintrag
				// with the right given by hand
				Assert.Equal("Es wurden:\r   1 inkonsistente Lagermengen\r   0 inkonsistente Artikellagermengen gefunden.", analyse("buRefresh"));
				LagerModul.Konsistenzcheck.LagerInkonsistenzAnzeigeObjekt zeile = (LagerModul.Konsistenzcheck.LagerInkonsistenzAnzeigeObjekt)Feld<ListView>(form, "lvAnalyse").Items[0].Tag;
				Assert.Equal("7 10 10 10", string.Format("{0:0} {1:0} {2:0} {3:0}", zeile.MengeArtikel, zeile.MengeLBW, zeile.MengeLEO, zeile.MengeLV));
				using (WaWi.Artikel.Lagerverwaltung.Konsistenzcheck.DetailsLagerkonsistenzForm details = new WaWi.Artikel.Lagerverwaltung.Konsistenzcheck.DetailsLagerkonsistenzForm(new List<object> { zeile }, mandant.User) { MdiParent = hauptfenster })
				{
					details.Show();
					new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, details);
					Feld<ListView>(details, "lvValues").Items[0].Selected = true;
					Beantworten(() => Aufrufen(details, "miCurrent_Click", null, EventArgs.Empty), DialogResult.No);
				}
				Assert.Equal(10m, Convert.ToDecimal(Db.getScalar("SELECT fpBestand FROM varianten WHERE VariantenID=" + artikel.VariantenID)));
			}
		}

		// Datei > Dienste > Lageranalyse: a row whose stock objects, article and movements agree (10) while the variant's stock
		// (Menge laut Lager) says 7 is keyed for the variant's stock, and the reverse for the stock objects (the keys were swapped).
		[Fact]
		public void StockAnalysisKeysTheSourceThatDiffers()
		{
			using (LagerModul.Konsistenzcheck.LagerKonsistenzForm form = new LagerModul.Konsistenzcheck.LagerKonsistenzForm(mandant.User))
			{
				Func<decimal, decimal, object> schlüssel = (leo, lv) => Aufrufen(form, "GetRepairKey",
					new LagerModul.Konsistenzcheck.LagerInkonsistenzAnzeigeObjekt { MengeLEO = leo, MengeLV = lv, MengeArtikel = 10m, MengeLBW = 10m });
				Assert.Equal(LagerModul.Konsistenzcheck.Lagerkonsistenz.LK_LV, schlüssel(10m, 7m));
				Assert.Equal(LagerModul.Konsistenzcheck.Lagerkonsistenz.LK_LEO, schlüssel(7m, 10m));
			}
		}

		// Rechnungswesen > Einrichtung > Auswertungsaufbau > Umsatzsteuer > Umsatzsteuererklärung, tab "Anlage UR": Neu
		// makes a position as on the first tab (it boxed "Object reference not set…" and left an empty row); the account
		// linked to it is listed and taken out again (the list read UStEID); its name is listed as a name, not as JSON.
		[Fact]
		public void AnnexUrPositionIsMadeAndListsItsAccounts()
		{
			int konto = Convert.ToInt32(Db.getScalar("SELECT SachKontoID FROM sachkonto WHERE SKRNummer=3 AND Nummer=8400"));
			int positionen = Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM ustpositionen"));
			using (FiBuModul.UStAufbauFormular form = new FiBuModul.UStAufbauFormular(mandant.User, FiBuModul.Base.UStVoranmeldungArt.Jährliche))
			{
				form.Show();
				FiBuModul.UStSuchPanel panel = Feld<FiBuModul.UStSuchPanel>(form, "ucSuchPanel");
				Feld<TabControl>(panel, "tabControl1").SelectedTab = Feld<TabPage>(panel, "tabUR");
				Assert.Empty(Beantworten(() => Aufrufen(form, "Neu")));
				Feld<IntegerTextBox>(form, "tbKZ").Value = 177;
				Feld<Control>(form, "tbBezeichnung").Text = "Umsaetze 19 Prozent";
				Feld<Control>(form, "cobPosition").Text = "Lieferungen und sonstige Leistungen";
				Assert.Empty(Beantworten(() => Assert.True((bool)Aufrufen(form, "SpeichernAusführen"))));
				int position = form.AusgewähltePosition.ID;
				Assert.Equal(positionen + 1, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM ustpositionen")));
				Assert.Equal((int)FiBuModul.AuswertungsAufbau.Umsatzsteuer.PositionsTyp.AnlageUR, Convert.ToInt32(Db.getScalar("SELECT eTyp FROM ustpositionen WHERE UStID=" + position)));

				Aufrufen(form, "Bearbeiten");
				EditableListView konten = Feld<EditableListView>(form, "lvKonten");
				Assert.Empty(Beantworten(() => Aufrufen(form, "KontoHinzufügen"), DialogResult.Yes, konto));
				Assert.Equal(position, Convert.ToInt32(Db.getScalar("SELECT AnlageUR FROM sachkonto WHERE SachKontoID=" + konto)));
				Assert.Equal(new[] { "8400" }, konten.Items.Cast<ListViewItem>().Where(z => z.Tag != null).Select(z => z.Text).ToArray());
				konten.FindByTag(konto).Selected = true;
				Beantworten(() => Aufrufen(form, "KontoEntfernen"));
				Assert.Equal(0, Convert.ToInt32(Db.getScalar("SELECT AnlageUR FROM sachkonto WHERE SachKontoID=" + konto)));
				Assert.Empty(konten.Items.Cast<ListViewItem>().Where(z => z.Tag != null));

				panel.SucheBeginnen();
				Assert.Equal("Umsaetze 19 Prozent", panel.UStListView.FindByTag(position).SubItems[1].Text);
			}
		}

		// Management > Aufgaben: a task saved without a Bearbeiter (the default's), Speichern again: the refused save
		// ("Bitte wählen Sie den zuständigen Bearbeiter aus.") leaves the task unlocked.
		[Fact]
		public void RefusedTaskSaveLeavesNoLock()
		{
			using (ProjektModul.Aufgaben.AufgabenFormular form = new ProjektModul.Aufgaben.AufgabenFormular())
			{
				form.Show();
				Feld<TextBox>(form, "tbBezeichnung").Text = "Regal aufbauen";
				form.Speichern();
				int aufgabe = form.AktuelleID;
				Exception fehler = Record.Exception(() => form.Speichern());
				Assert.Contains("Bearbeiter", fehler?.Message);
				Assert.Equal(0L, Convert.ToInt64(Db.getScalar("SELECT Versionhash >> 32 FROM aufgaben WHERE AufgabenID=" + aufgabe)));
			}
		}

		// QMS > Prüfmittel, a test item chosen, Löschen, Yes: the mask is empty and Bearbeiten and Löschen are grey; F4
		// boxes nothing (Bearbeiten stayed lit and boxed "Object reference not set…").
		[Fact]
		public void DeletedTestItemLeavesTheButtonsOfAnEmptyMask()
		{
			int id = Db.InsertValues_ID("pruefmittel", new Parameter("aNummer", "PM-140"), new Parameter("aBez", "Messschieber"), new Parameter("dateAngelegtAm", DateTime.Today));
			using (QMModul.OBRAVO.PrüfmittelFormular form = new QMModul.OBRAVO.PrüfmittelFormular(false))
			{
				form.Show();
				WindowsControlLibrary.SuchPanel liste = Feld<WindowsControlLibrary.SuchPanel>(form, "ucPrüfmittelListe");
				liste.SucheBeginnen();
				liste.ActiveListView.FindByTag(id).Selected = true;
				Assert.True(Feld<ToolStripButton>(form, "tsBearbeiten").Enabled);
				Beantworten(() => Aufrufen(form, "Löschen"));
				Assert.Equal(0, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM pruefmittel WHERE PruefmittelID=" + id)));
				Assert.Equal("", Feld<Control>(form, "tbBezeichnung").Text);
				Assert.False(Feld<ToolStripButton>(form, "tsBearbeiten").Enabled);
				Assert.False(Feld<ToolStripButton>(form, "tsLöschen").Enabled);
				Assert.Empty(Beantworten(() => Aufrufen(form, "ProcessCmdKey", new Message(), Keys.F4)));
			}
		}

		private int Beleg(BelegTyp Typ, int PartnerTyp, int Nummer, WaWi.Artikel.Artikelstamm.Artikel Artikel, decimal Menge)
		{
			int partner = Db.InsertValues_ID("kunden", new Parameter("eTyp", PartnerTyp), new Parameter("Nummer", Nummer), new Parameter("aFirm1", "Partner " + Nummer), new Parameter("ZBedID", 1),
				new Parameter("AnschriftID", 1), new Parameter("BoniID", Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))), new Parameter("Lieferzeit", -1),
				new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));
			BelegBase beleg = Belege.BelegErzeugen(Typ);
			beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(partner);
			beleg.Bearbeiter = mandant.User;
			beleg.Save();
			BasisArtikelPosition pos = new BasisArtikelPosition(beleg, PositionsTyp.Artikel) { Artikel = Artikel, Menge = Menge, EinzelPreis = 5m };
			beleg.Positionen.Add(pos);
			pos.Save();
			beleg.Save();
			pos.Lagerplanung_buchen(true);
			return beleg.ID;
		}
	}
}
