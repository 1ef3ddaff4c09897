using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.SpecialControls;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The Nummernkreise grid after Verwerfen, the order list's double-click without Bearbeiten, a table
	/// named with its alias (the stocktaking's transfer).
	/// </summary>
	[Collection("Produktion")]
	public class BibliothekRasterTests : IClassFixture<InventurFixture>
	{
		private readonly InventurFixture mandant;
		private readonly ProduktionFixture produktion;

		public BibliothekRasterTests(InventurFixture Mandant, ProduktionFixture Produktion)
		{
			mandant = Mandant;
			produktion = Produktion;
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
			for (Type t = ziel.GetType(); ; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (m != null)
					return m.Invoke(ziel, argumente);
			}
		}

		// Datei > Administration > Nummernkreise: Bearbeiten, Auftrag 777, Verwerfen, Bearbeiten, 888 typed into that cell, F2:
		// 888 is stored (the grid's field stayed on the row Verwerfen removed).
		[Fact]
		public void ValueTypedAfterVerwerfenIsStored()
		{
			mandant.Db.InsertValues("laufendenummern", new Parameter("aBez", "Auftrag"), new Parameter("aBeschreibung", "Auftrag"),
				new Parameter("aWert", "500"), new Parameter("eKategorie", (int)NummernKategorie.VerkaufAuftrag));
			using (Fenvito.NummernEinrichtungFormular form = new Fenvito.NummernEinrichtungFormular(mandant.User))
			{
				form.Show();
				FenvitoHyperGrid lv = Feld<FenvitoHyperGrid>(form, "lvVKBelegnummern");
				// a click into the value cell lands in the grid's field where it is shown, else on the row (which shows the field)
				Action<string> tippen = wert =>
				{
					if (!lv.ColumnControls[1].Visible)
						lv.Items[0].Selected = true;
					lv.ColumnControls[1].Text = wert;
				};
				Aufrufen(form, "Bearbeiten");
				tippen("777");
				Aufrufen(form, "VerwerfenAusführen");
				Aufrufen(form, "Bearbeiten");
				tippen("888");
				Aufrufen(form, "SpeichernAusführen");
			}
			Assert.Equal("888", mandant.Db.gettext("SELECT aWert FROM laufendenummern WHERE aBez='Auftrag'"));
		}

		// Produktion > Fertigungsaufträge, without the PPS licence (Bearbeiten grey): a double-click (or Enter) on an order
		// opens no order mask for editing.
		[Fact]
		public void DoubleClickOnOrderOpensNothingWhereBearbeitenIsOff()
		{
			produktion.Anmelden();
			// the order list's client set-up and an order of a routing, as FertigungsauftragTests make them
			FertigungsauftragTests auftragTests = new FertigungsauftragTests(produktion);
			Func<string, object[], object> hilfe = (name, argumente) => typeof(FertigungsauftragTests).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance,
				null, Array.ConvertAll(argumente, a => a.GetType()), null).Invoke(auftragTests, argumente);
			string nummer = "FD-" + Guid.NewGuid().ToString("N").Substring(0, 8);
			int id = (int)hilfe("AuftragAnlegen", new object[] { hilfe("TechnologieAnlegen", new object[] { nummer }), nummer, 5m });
			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				form.Show();
				FertigungsauftragSuchPanel panel = Feld<FertigungsauftragSuchPanel>(form, "ucSuchPanel");
				panel.SucheBeginnen();
				ToolTipVirtualListView liste = panel.AufträgeListView;
				for (int i = 0; i < liste.ItemCount; i++)
					if (Equals(liste.Items2[i].Tag, id))
						liste.SelectedIndices.Add(i);
				Application.DoEvents();
				Assert.Equal(id, form.GewählterAuftrag.ID);
				Assert.False(Feld<ToolStripItem>(form, "tsBearbeiten").Enabled);
				Aufrufen(form, "AufträgeListView_ItemActivate", liste, EventArgs.Empty);
				Assert.Empty(Feld<System.Collections.Generic.SortedList<int, FertigungsauftragEditForm>>(form, "formList") ?? new System.Collections.Generic.SortedList<int, FertigungsauftragEditForm>());
			}
		}

		// Lager > Inventur, Art "Lagerbuchung": 2 of an article to move from its place to a second one, Start, Abschluss: the
		// transfer is booked (Start wrote the source's stocktaking mark to "LagerVariante lv" as one name and showed "Fehler beim
		// Setzen des Inventurflags aufgetreten.") and the source's stock row is unmarked again (Abschluss cleared a count's marks).
		[Fact]
		public void StocktakingTransferIsBooked()
		{
			mandant.Db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 20), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1));
			int ekFaktor = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			mandant.Db.InsertValues("basisartikel", new Parameter("BasisArtikelID", 820), new Parameter("bBestandfuehrung", true), new Parameter("EKFaktorID", ekFaktor));
			mandant.Db.InsertValues("varianten", new Parameter("VariantenID", 820), new Parameter("BasisArtikelID", 820), new Parameter("aArtikelNummer", "UML-820"));
			Lagerverwaltung.Ein_lagern(WaWi.Artikel.Artikelstamm.Artikel.Load(820), LagerManager.GetLagerPlatz(InventurFixture.Platz), null, WindowsControlLibrary.Belege.PositionsTyp.Artikel,
				new EinkaufDaten(2m, 0), new Bewegungsobjekt("Zugang", "1", 1, 0, Bewegungsbereich.Lagerkorrektur), 5m, null, Option.Normal, LEOTyp.Bestand);
			WaWi.Artikel.Inventur.Inventur inventur = new WaWi.Artikel.Inventur.Inventur(mandant.User) { Bezeichnung = "Umlagerung", BearbeiterID = mandant.User.UserID, Art = WaWi.Artikel.Inventur.Art.Lagerbuchung };
			inventur.Save();
			new WaWi.Artikel.Inventur.ZuordnungLagerbuchungselektion(mandant.User) { InventurID = inventur.InventurID, artikelID = 820, ausgangsLagerOrtID = 1, ausgangsLOBereichID = 1,
				ausgangsLOPlatzID = InventurFixture.Platz, ziellagerOrtID = 1, zielLOBereichID = 1, zielLOPlatzID = 20, menge = 5m, umlagerungsmenge = 2m }.Insert();

			using (InventurModul.InventurFormular form = new InventurModul.InventurFormular(mandant.User))
			using (Timer timer = new Timer { Interval = 100 })
			{
				// "Möchten Sie die Inventur wirklich abschließen?" answered OK
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.OfType<Form>().ToList())
						if (box.GetType().Name == "MessageBoxForm" && Meldungen.Text(box).Contains("abschließen"))
							box.DialogResult = DialogResult.OK;
				};
				form.Show();
				form.InventurLaden(inventur.InventurID);
				timer.Start();
				Aufrufen(form, "Starten");
				Aufrufen(form, "Abschluss");
			}
			Assert.Equal(3m, Lagerplanung.Bestand(820, LagerManager.GetLagerPlatz(InventurFixture.Platz)));
			Assert.Equal(2m, Lagerplanung.Bestand(820, LagerManager.GetLagerPlatz(20)));
			Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT bInventur FROM lagervariante WHERE VariantenID=820 AND LagerplatzID=" + InventurFixture.Platz)));
		}
	}
}
