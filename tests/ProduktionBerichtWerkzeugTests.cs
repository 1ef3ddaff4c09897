using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.TreeListView;
using Xunit;

namespace Tests
{
	public class ProduktionBerichtWerkzeugTests : IClassFixture<ProduktionLogistikFixture>
	{
		private readonly ProduktionLogistikFixture mandant;

		public ProduktionBerichtWerkzeugTests(ProduktionLogistikFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			return (T)Objekt.GetType().GetField(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Objekt);
		}

		// Spezialberichte type 1: the panel loads by name; the report finds the orders finished in the period with
		// the chosen work step, saves its rows and reads them back into the panel's lists.
		[Fact]
		public void WorkStepReportFindsFinishedOrdersAndSavesItsRows()
		{
			DB_Connection db = mandant.Db;
			int ag = db.InsertValues_ID("arbeitsgang", new Parameter("AARBEITSGANGNUMMER", "AG-10"), new Parameter("ABEZEICHNUNG", "Fräsen"));
			int tech = db.InsertValues_ID("technologie", new Parameter("aBezeichnung", "Welle"));
			db.InsertValues("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1));
			foreach (DateTime fertig in new[] { new DateTime(2026, 3, 10), new DateTime(2025, 3, 10) })
			{
				int fa = db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", "F" + fertig.Year), new Parameter("TechnologieID", tech),
					new Parameter("eArt", 1), new Parameter("dateFertiggestellt", fertig), new Parameter("dateWunschStart", fertig.AddDays(-3)));
				db.InsertValues("fertigungsauftragsposition", new Parameter("AuftragID", fa), new Parameter("KomponentenID", ag), new Parameter("eTyp", 1),
					new Parameter("aPositionsNummer", "10"), new Parameter("fpIstmenge", 25), new Parameter("fpMengeAGSoll", 3));
			}
			using (Control panel = (Control)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Berichte.BerichtArbeitsgangPanel"))
			{
				ZephirListView übersicht = Feld<ZephirListView>(panel, "lvÜbersicht");
				WindowsControlLibrary.SpecialControls.PPSComponentTreeView einzel = Feld<WindowsControlLibrary.SpecialControls.PPSComponentTreeView>(panel, "tlvEinzelpositionen");
				Type typ = panel.GetType().Assembly.GetType("PPS.Berichte.BerichtArbeitsgang");
				object bericht = Activator.CreateInstance(typ, new object[] { new PPS.Planung.Arbeitsgänge.Arbeitsgang(ag), null, null, new DateTime(2026, 1, 1), new DateTime(2026, 12, 31) });
				Array aufträge = (Array)typ.GetProperty("LightWeightFertigungsaufträge").GetValue(bericht);
				Assert.Equal(1, aufträge.Length);
				object auftrag = aufträge.GetValue(0);
				Assert.Equal("F2026", Feld<string>(auftrag, "Nummer"));
				Assert.Equal(new DateTime(2026, 3, 7), Feld<DateTime>(auftrag, "Von"));
				Assert.Equal(3m, Feld<decimal>(Feld<object>(auftrag, "AGFap"), "MengeAGSoll"));
				System.Collections.IList positionen = (System.Collections.IList)auftrag.GetType().GetMethod("GetAllePositionen").Invoke(auftrag, null);
				Assert.Equal(25m, Feld<WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit>(positionen[0], "IstMenge").Wert);
				Assert.Equal(ag, auftrag.GetType().GetMethod("GetArbeitsgangID").Invoke(auftrag, new object[] { Feld<int>(positionen[0], "ID") }));

				// the panel costs the order's step (KalkuliereAG): the order's node goes into the tree, its executions into the cost object
				object kostenObjekt = Activator.CreateInstance(typ.Assembly.GetType("PPS.Berichte.AGKostenObjekt"));
				Assert.True((bool)panel.GetType().GetMethod("KalkuliereAG", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, new[] { auftrag, kostenObjekt, 1 }));
				Assert.StartsWith("LF2026 (", einzel.Items[0].SubItems[0].Text);
				Assert.Equal(3, Feld<int>(kostenObjekt, "AnzahlDurchführungen")); // a step not made in house counts the planned executions
				einzel.Items.Clear();

				ListViewItem kosten = new ListViewItem(new[] { "Kosten", "AG-10", "12,50 €", "10,00 €", "" });
				kosten.SubItems[2].Tag = 12.5m;
				kosten.SubItems[3].Tag = 10m;
				übersicht.Items.Add(kosten);
				TreeListViewItem fa2026 = new TreeListViewItem(new[] { "L F2026", "Welle", "", "12,50 €", "10,00 €", "", "" }, false);
				fa2026.SubItems[3].Tag = 12.5m;
				einzel.Items.Add(fa2026);
				typ.GetField("LvÜbersicht").SetValue(bericht, übersicht);
				typ.GetField("TlvEinzelpositionen").SetValue(bericht, einzel);
				((WaWi.Berichtsgenerator.SpezialBerichte.SpezialBericht)bericht).Bezeichnung = "AG 10";
				((WaWi.Berichtsgenerator.SpezialBerichte.SpezialBericht)bericht).Save();
				int id = ((WaWi.Berichtsgenerator.SpezialBerichte.SpezialBericht)bericht).ID;
				Assert.Equal(ag, Convert.ToInt32(db.getScalar("SELECT ArbeitsgangID FROM arbeitsgangbericht WHERE PPSBerichtID = " + id)));
				Assert.Equal(2, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM arbeitsgangberichttabelle WHERE PPSBerichtID = " + id)));

				object geladen = Activator.CreateInstance(typ, new object[] { id, übersicht, einzel, new Font("Arial", 8, FontStyle.Bold) });
				Assert.Equal(ag, ((PPS.Planung.Arbeitsgänge.Arbeitsgang)typ.GetField("Arbeitsgang").GetValue(geladen)).ID);
				Assert.Equal(new[] { "Kosten", "AG-10", "12,50 €", "10,00 €" }, new[] { übersicht.Items[0].SubItems[0].Text, übersicht.Items[0].SubItems[1].Text, übersicht.Items[0].SubItems[2].Text, übersicht.Items[0].SubItems[3].Text });
				Assert.Equal(12.5m, übersicht.Items[0].SubItems[2].Tag);
				Assert.Equal(10m, übersicht.Items[0].SubItems[3].Tag);
				Assert.Equal("L F2026", einzel.Items[0].SubItems[0].Text);
				Assert.Equal(12.5m, einzel.Items[0].SubItems[3].Tag);
			}
		}

		// Werkzeuge: the tool's stock panel loads by name; its stock view stays read-only when the mask goes into edit mode.
		[Fact]
		public void ToolStockPanelLoadsByNameAndKeepsStockReadOnly()
		{
			using (Control bestand = (Control)ObjectSupport.ObjectLoader(Dlls.PPS, "PPS.Werkzeugartikel.WerkzeugBestandControl"))
			{
				WaWi.Artikel.Lagerverwaltung.LagerverwaltungControl lager = Feld<WaWi.Artikel.Lagerverwaltung.LagerverwaltungControl>(bestand, "ucLagerverwaltung");
				ZephirDialogHelper.SetEditable(lager.Parent, true);
				Assert.True(lager.Protected);
			}
		}

		/// <summary>An order (or offer) as the order mask stores it: head and main position, on its own routing.</summary>
		private int Auftrag(string Nummer, FertigungsauftragTyp Typ, int Root = 0)
		{
			DB_Connection db = mandant.Db;
			db.nonquery("INSERT IGNORE INTO ppseinheit (EinheitID, KategorieID, fpFaktor, bDefault, aBez) VALUES (1, 1, 1, 1, 'Stück'), (11, 2, 1, 1, 'Minute')");
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
			int tech = db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "W-" + Nummer), new Parameter("aBezeichnung", "Welle"), new Parameter("KopieNummer", 1),
				new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 1));
			int id = db.InsertValues_ID("fertigungsauftrag", new Parameter("TechnologieID", tech), new Parameter("OriginalTechnologieID", tech), new Parameter("aAuftragnummer", Nummer),
				new Parameter("bFertigungsauftragTyp", (int)Typ), new Parameter("root", Root), new Parameter("fpSollmenge", 5m), new Parameter("fpSollmengeWE", 1), new Parameter("fpZusatzmengeWE", 1),
				new Parameter("fpMinSollmengeWE", 1), new Parameter("fpAusschussWE", 1), new Parameter("eStatus", FertigungsauftragStatus.Erstellt.ID),
				new Parameter("eArt", FertigungsauftragArt.Lagerauftrag.ID), new Parameter("Bearbeiter", mandant.User.ID), new Parameter("dateAngelegt", DateTime.Now));
			db.InsertValues("fertigungsauftragsposition", new Parameter("AuftragID", id), new Parameter("OberPositionID", DBNull.Value), new Parameter("KomponentenID", tech),
				new Parameter("eTyp", FAPositionsTyp.Technologie.ID), new Parameter("aPositionsNummer", "1"), new Parameter("fpSollmenge", 5m), new Parameter("fpSollmengeWE", 1),
				new Parameter("fpIstmengeWE", 1), new Parameter("fpMehrarbeitWE", 1), new Parameter("fpNacharbeitWE", 1), new Parameter("fpAusschussWE", 1), new Parameter("fpEingelagertWE", 1),
				new Parameter("fpEntnahmeWE", 1), new Parameter("fpMengeEFWE", 1), new Parameter("fpMengeFFWE", 1), new Parameter("fpMengeLagerWE", 1), new Parameter("fpSeriennrMengeWE", 1),
				new Parameter("fpSollmengeOhneAusschussWE", 1), new Parameter("fpRuestzeitIstWE", 11), new Parameter("fpRuestzeitSollWE", 11), new Parameter("fpSollzeitWE", 11),
				new Parameter("fpIstzeitWE", 11), new Parameter("fpSollzeitMaschineWE", 11), new Parameter("fpIstzeitMaschineWE", 11));
			return id;
		}

		// Order mask, Übernehmen > Übernahme: the saved production offer becomes a production order, its resource
		// bookings with it; an order stays as it is.
		[Fact]
		public void TakeOverMakesTheOfferAnOrder()
		{
			DB_Connection db = mandant.Db;
			int angebot = Auftrag("501", FertigungsauftragTyp.Angebot);
			db.InsertValues("ressourcenbelegung", new Parameter("FEAUID", angebot), new Parameter("eFertigungsauftragtyp", (int)FertigungsauftragTyp.Angebot));
			using (PPS.Fertigungsaufträge.FertigungsauftragEditForm edit = new PPS.Fertigungsaufträge.FertigungsauftragEditForm(new PPS.Fertigungsaufträge.Fertigungsauftrag(angebot)))
			{
				Assert.StartsWith("Fertigungsangebot", edit.Text);
				Feld<ToolStripMenuItem>(edit, "miÜbernahme").PerformClick();
				Assert.StartsWith("Fertigungsauftrag", edit.Text);
				Feld<ToolStripMenuItem>(edit, "miÜbernahme").PerformClick();
			}
			Assert.Equal((int)FertigungsauftragTyp.Auftrag, Convert.ToInt32(db.getScalar("SELECT bFertigungsauftragTyp FROM fertigungsauftrag WHERE AuftragID = " + angebot)));
			Assert.Equal((int)FertigungsauftragTyp.Auftrag, Convert.ToInt32(db.getScalar("SELECT eFertigungsauftragtyp FROM ressourcenbelegung WHERE FEAUID = " + angebot)));
		}

		// Order mask, Drucken > Sammeldruck: the sub-orders are printed before the order, and each one's print status is saved.
		[Fact]
		public void CollectivePrintTakesSubOrdersFirstAndSavesTheirStatus()
		{
			int haupt = Auftrag("601", FertigungsauftragTyp.Auftrag);
			int unter = Auftrag("602", FertigungsauftragTyp.Auftrag, haupt);
			System.Collections.Generic.List<string> gedruckt = new System.Collections.Generic.List<string>();
			using (PPS.Fertigungsaufträge.FertigungsauftragEditForm edit = new PPS.Fertigungsaufträge.FertigungsauftragEditForm(new PPS.Fertigungsaufträge.Fertigungsauftrag(haupt)))
			{
				Func<PPS.Fertigungsaufträge.Fertigungsauftrag, bool> schonGedruckt = a => a.LohnscheinGedruckt;
				Action<PPS.Fertigungsaufträge.Fertigungsauftrag> drucken = a => { gedruckt.Add(a.AuftragNummer.ToString()); a.LohnscheinGedruckt = true; };
				typeof(PPS.Fertigungsaufträge.FertigungsauftragEditForm).GetMethod("Sammeldruck", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(edit, new object[] { Feld<PPS.Fertigungsaufträge.Fertigungsauftrag>(edit, "aktAuftrag"), schonGedruckt, "", drucken });
				Assert.True(Feld<CheckBox>(edit, "cbLohnschein").Checked);
			}
			Assert.Equal(new[] { "602", "601" }, gedruckt);
			Assert.Equal(2, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM fertigungsauftrag WHERE bLohnschein = 1 AND AuftragID IN (" + haupt + "," + unter + ")")));
		}
	}
}
