using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client, without a licence (the masks' Neu/Bearbeiten grey): the Technologien'
	/// Details tree, the Arbeitsgänge' supplier price list and the services Materialentnahme-Korrektur,
	/// Baugruppenreferenzkorrektur and Lageranalyse ▸ Details take no row, store and lock nothing; with the right given by hand
	/// they work as before. Records the licence keeps Neu from making are put in by SQL.
	/// </summary>
	public class LizenzBaumDiensteTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public LizenzBaumDiensteTests(MenueFixture Mandant)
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

		/// <summary>The modal forms and boxes the step opens, each answered by Antwort (Cancel where it gives none).</summary>
		private static List<string> Geöffnet(Action Schritt, Func<Form, DialogResult> Antwort = null)
		{
			List<string> geöffnet = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			{
				wache.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
					{
						geöffnet.Add(f.GetType().Name);
						f.DialogResult = Antwort?.Invoke(f) ?? DialogResult.Cancel;
					}
				};
				wache.Start();
				Schritt();
			}
			return geöffnet;
		}

		/// <summary>A menu item chosen as the user can: only where it is lit.</summary>
		private static void Wählen(MenuItem Eintrag)
		{
			if (Eintrag.Enabled)
				Eintrag.PerformClick();
		}

		// Produktion > Arbeitsvorbereitung > Technologien, the Details tree: without the right it shows no "Neu" row and Einfg
		// adds none (it showed one and Einfg added another); with the right (no technology chosen, Bearbeiten grey) the menu key's
		// menu has "Neu nummerieren" grey as the right click's (it was lit) and "Alle aufklappen" on the "Neu" row expands without
		// a box (it boxed "Specified cast is not valid." and left the tree hidden).
		[Fact]
		public void TechnologyTreeTakesNoRowWithoutTheRightAndExpandsItsNewRow()
		{
			using (PPS.Planung.Technologien.TechnologieFormular form = new PPS.Planung.Technologien.TechnologieFormular())
			{
				form.Show();
				PPS.Planung.Technologien.Controls.TechnologieTreeView baum = Feld<PPS.Planung.Technologien.Controls.TechnologieTreeView>(form, "technologieTreeView1");
				Aufrufen(baum, "OnKeyDown", new KeyEventArgs(Keys.Insert));
				Assert.Empty(baum.Items);

				// the licence given by hand: the empty mask (its role's right is the user's) shows the "Neu" row again
				typeof(ZephirBaseForm).GetField("lizenzTypen", Flags).SetValue(form, new CallaTia.LizenzTyp[0]);
				Aufrufen(form, "UpdateButtons");
				baum.Empty();
				Assert.Same(baum.NeuItem, baum.Items.Cast<object>().Single());
				baum.NeuItem.Focused = true;
				// the menu key builds the menu; its display (Mono's menu loop) is left out, the items are then chosen
				Feld<ContextMenu>(baum, "contextMenuWork").Popup += delegate { throw new OperationCanceledException(); };
				Assert.IsType<OperationCanceledException>(Assert.Throws<TargetInvocationException>(() =>
					Aufrufen(baum, "OnKeyDown", new KeyEventArgs(Keys.Apps))).InnerException);
				Assert.False(Feld<MenuItem>(baum, "menuNeuNum").Enabled);
				Assert.Empty(Geöffnet(() => Wählen(Feld<MenuItem>(baum, "menuAufklappen2"))));
				Assert.True(baum.Visible);
			}
		}

		// Produktion > Arbeitsvorbereitung > Arbeitsgänge, a step with a Fremdleistung article, Bearbeiten grey: the supplier
		// price list's "Staffeln importieren" opens no choice and goes into no save (it opened the choice and saved the tiers);
		// in the edit mode, with the right given by hand, it goes the way it went before.
		[Fact]
		public void SupplierPriceTiersAreImportedOnlyWhereTheListTakesNewRows()
		{
			int artikel = Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "BP4-FL"), new Parameter("aBez", "Verzinken"),
				new Parameter("BasisArtikelID", Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "BP4-FL"), new Parameter("EKFaktorID", 1), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32))));
			int ag = Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-BP4"), new Parameter("aBezeichnung", "Verzinken"), new Parameter("bEigenleistbar", 1),
				new Parameter("bFremd", 1), new Parameter("fremdleistungArtikelID", artikel), new Parameter("fpBearbeitungMengeWE", 32), new Parameter("fpDurchschnittDauerWE", 12));
			int staffel = Db.InsertValues_ID("staffeldefinition", new Parameter("aNummer", "ST-BP4"), new Parameter("aBezeichnung", "Staffel"));
			Db.InsertValues("staffeldefinitioneneintrag", new Parameter("StaffeldefinitionID", staffel), new Parameter("fpAbMenge", 10m), new Parameter("fpVK1", 4.5m));
			string stufen = "SELECT COUNT(*) FROM rabatte WHERE VariantenID=" + artikel;
			Func<Form, DialogResult> wählen = f =>
			{
				ArtikelModul.Staffeldefinitionen.StaffeldefinitionenSuchPanel panel = Feld<ArtikelModul.Staffeldefinitionen.StaffeldefinitionenSuchPanel>(f, "staffeldefinitionenSuchPanel");
				panel.StaffeldefinitionListView.Items.Cast<ListViewItem>().Single(z => Convert.ToInt32(z.Tag) == staffel).Selected = true;
				return DialogResult.OK;
			};
			using (PPS.Planung.Arbeitsgänge.ArbeitsgangFormular form = new PPS.Planung.Arbeitsgänge.ArbeitsgangFormular())
			{
				form.Show();
				PPS.Planung.Arbeitsgänge.ArbeitsgangSuchPanel suche = Feld<PPS.Planung.Arbeitsgänge.ArbeitsgangSuchPanel>(form, "ucSuchPanel");
				suche.SucheBeginnen();
				suche.ActiveListView.Items.Cast<ListViewItem>().Single(z => (int)z.Tag == ag).Selected = true;
				Feld<TabControl>(form, "tabControl").SelectedTab = Feld<TabPage>(form, "tabFremd");
				Application.DoEvents();
				WaWi.Artikel.Rabatte.RabatteControl liste = Feld<WaWi.Artikel.Rabatte.RabatteControl>(form, "ucFremdleistungsanbieterliste");
				Assert.True(liste.Protected);
				Action importieren = () => Aufrufen(liste, "miImport_Click", null, EventArgs.Empty);
				Assert.Empty(Geöffnet(importieren, wählen));
				Assert.Equal(0, Convert.ToInt32(Db.getScalar(stufen)));

				typeof(ZephirBaseForm).GetField("lizenzTypen", Flags).SetValue(form, new CallaTia.LizenzTyp[0]);
				Aufrufen(form, "UpdateButtons");
				Aufrufen(form, "Bearbeiten");
				Assert.False(liste.Protected);
				// the tab's own licence (FillStamm asks PPSProjektwirtschaft for it) given by hand
				Feld<TabPage>(form, "tabFremd").Enabled = true;
				// as before: the choice opens, and Rabatt.Save refuses the new tier, as this list gives it no supplier
				List<string> offen = new List<string>();
				Assert.Contains("Lieferant", Assert.Throws<TargetInvocationException>(() => Geöffnet(importieren, f => { offen.Add(f.GetType().Name); return wählen(f); })).InnerException.Message);
				Assert.Equal(new[] { "StaffeldefinitionenFormular" }, offen);
				Aufrufen(form, "Editiermodus", false);
			}
			Assert.Equal(0, Convert.ToInt32(Db.getScalar(stufen)));
		}

		// Datei > Dienste: Materialentnahme-Korrektur's "Korrigieren", Baugruppenreferenzkorrektur's OK and Lageranalyse ▸
		// Details' "Reparieren ▸ Aktuellen Eintrag / Alle" are grey without the right their masks' Bearbeiten asks and, clicked,
		// store and ask nothing (they corrected the order, copied the routing and went into the repair); with the right given by
		// hand they are lit and act as before.
		[Fact]
		public void ServicesStoreOnlyWithTheRightOfTheirMask()
		{
			// the units of this client (the routing's copy reads its lot size's unit), not of a class before
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
			int tech = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "BP5-1"), new Parameter("aBezeichnung", "Baugruppe"), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("WerkbereichID", 1));
			Db.InsertValues("varianten", new Parameter("aArtikelNummer", "BP5-1"), new Parameter("TechnologieID", tech),
				new Parameter("BasisArtikelID", Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "BP5-1"), new Parameter("EKFaktorID", 1), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32))));
			int auftrag = Db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", "5139"), new Parameter("TechnologieID", tech), new Parameter("OriginalTechnologieID", tech),
				new Parameter("eStatus", WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert.ID), new Parameter("eArt", WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.ID),
				new Parameter("fpSollmenge", 5m), new Parameter("fpSollmengeWE", 32), new Parameter("fpZusatzmengeWE", 32), new Parameter("fpMinSollmengeWE", 32), new Parameter("fpAusschussWE", 32),
				new Parameter("Bearbeiter", mandant.User.ID), new Parameter("ErstelltVon", mandant.User.ID), new Parameter("dateAngelegt", DateTime.Today), new Parameter("dateEingesteuert", DateTime.Today));
			Db.InsertValues("fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("KomponentenID", tech), new Parameter("eTyp", 6), new Parameter("aPositionsNummer", "1"),
				new Parameter("fpSollmenge", 5m), new Parameter("fpSollmengeWE", 32));
			int zuordnung = Db.InsertValues_ID("techposmatzuordnung", new Parameter("OberTechnologieID", tech), new Parameter("TechnologieID", tech));
			string stand = "SELECT CONCAT(IFNULL((SELECT dateWunschStart FROM fertigungsauftrag WHERE AuftragID=" + auftrag + "), '-'), '/', " +
				"(SELECT TechnologieID FROM techposmatzuordnung WHERE TechPosMatZuordnungID=" + zuordnung + "))";
			string vorher = Convert.ToString(Db.getScalar(stand));

			using (Form haupt = new Form { IsMdiContainer = true })
			using (PPS.Fertigungsaufträge.MaterialEntnahmeKorrekturForm korrektur = new PPS.Fertigungsaufträge.MaterialEntnahmeKorrekturForm())
			using (PPS.Planung.Technologien.BaugruppenreferenzkorrekturDialog referenzen = new PPS.Planung.Technologien.BaugruppenreferenzkorrekturDialog())
			using (WaWi.Artikel.Lagerverwaltung.Konsistenzcheck.DetailsLagerkonsistenzForm details = new WaWi.Artikel.Lagerverwaltung.Konsistenzcheck.DetailsLagerkonsistenzForm(
				new List<object> { new LagerModul.Konsistenzcheck.LagerInkonsistenzAnzeigeObjekt { MengeArtikel = 5, MengeLBW = 3 } }, mandant.User))
			using (Form anderes = new Form { Text = "Artikel" })
			{
				haupt.Show();
				korrektur.Show();
				referenzen.Show();
				details.MdiParent = haupt;
				details.Show();
				// a window besides the analysis: each repair, where it runs, boxes "Bitte schließen Sie das Fenster" (and stops)
				anderes.MdiParent = haupt;
				anderes.Show();
				ListView aufträge = Feld<ListView>(korrektur, "lvFA");
				aufträge.Items.Cast<ListViewItem>().Single(z => (int)z.Tag == auftrag).Selected = true;
				Feld<ListView>(details, "lvValues").Items[0].Selected = true;
				Button korrigieren = Feld<Button>(korrektur, "buKorrigieren");
				Button ok = Feld<Button>(referenzen, "buOK");
				ToolStripItem reparieren = Feld<ToolStripItem>(details, "tsReparieren");
				Action ausführen = () =>
				{
					Aufrufen(korrektur, "buKorrigieren_Click", null, EventArgs.Empty);
					Aufrufen(referenzen, "buOK_Click", null, EventArgs.Empty);
					Aufrufen(details, "miCurrent_Click", null, EventArgs.Empty);
					Aufrufen(details, "miAll_Click", null, EventArgs.Empty);
				};
				Assert.False(korrigieren.Enabled || ok.Enabled || reparieren.Enabled);
				Assert.Empty(Geöffnet(ausführen));
				Assert.Equal(vorher, Convert.ToString(Db.getScalar(stand)));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, korrektur);
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, referenzen);
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, details);
				aufträge.Items.Cast<ListViewItem>().Single(z => (int)z.Tag == auftrag).Selected = false;
				aufträge.Items.Cast<ListViewItem>().Single(z => (int)z.Tag == auftrag).Selected = true;
				Aufrufen(referenzen, "UpdateButtons");
				Aufrufen(details, "UpdateButtons");
				Assert.True(korrigieren.Enabled && ok.Enabled && reparieren.Enabled);
				Assert.Equal(new[] { "MessageBoxForm", "MessageBoxForm" }, Geöffnet(ausführen, f => DialogResult.OK));
			}
			string nachher = Convert.ToString(Db.getScalar(stand));
			Assert.NotEqual(vorher.Split('/')[0], nachher.Split('/')[0]);
			Assert.NotEqual(tech.ToString(), nachher.Split('/')[1]);
		}
	}
}
