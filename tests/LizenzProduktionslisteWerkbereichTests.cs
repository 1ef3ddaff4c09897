using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client, without a licence: Produktionsliste's "Produzieren", Bedarfsliste's Bestellen and
	/// Preisanfrage and the Werkbereiche tree's drop store nothing without the right of their mask; with the right given by hand
	/// they work as before. Records the licence keeps Neu from making are put in by SQL.
	/// </summary>
	public class LizenzProduktionslisteWerkbereichTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public LizenzProduktionslisteWerkbereichTests(MenueFixture Mandant)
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

		/// <summary>The modal forms and the texts of the boxes the step opens, each answered by Antwort.</summary>
		private static List<string> Geöffnet(Action Schritt, DialogResult Antwort)
		{
			List<string> geöffnet = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			{
				wache.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
					{
						geöffnet.Add(f.GetType().Name == "MessageBoxForm" ? Meldungen.Text(f) : f.GetType().Name);
						f.DialogResult = Antwort;
					}
				};
				wache.Start();
				Schritt();
			}
			return geöffnet;
		}

		// Produktion > Produktionsliste, an open order of a production article with a certified routing: without the right of
		// the mask (Produktionsliste, role 50) "Produzieren" is grey in the tool bar and the list menu, and F11 and the menu item
		// make no order (they made one); with the right given by hand it makes the order as before (the routing chooser, with
		// nothing to choose for the one in-house step, closes itself as it is shown, and a watch may or may not see it). Einkauf >
		// Bedarfsliste, an order's direct article: Bestellen and Preisanfrage are grey in the tool bar and the list menu and go into
		// no document (they asked for the supplier and stored); with the right they are lit and go on to the supplier's question.
		[Fact]
		public void ProducingAndOrderingFromTheListsOnlyWithTheRight()
		{
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
			int wb = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereichID();
			int tech = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "BS1-1"), new Parameter("aBezeichnung", "Pumpe"), new Parameter("fpLosgroesse", 1),
				new Parameter("fpLosgroesseWE", 32), new Parameter("WerkbereichID", wb), new Parameter("eStatus", 1), new Parameter("Bearbeiter", 1));
			int ag = Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-BS1"), new Parameter("aBezeichnung", "Montieren"), new Parameter("bEigenleistbar", 1),
				new Parameter("WerkbereichID", wb), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 32), new Parameter("fpDurchschnittDauerWE", 12));
			Db.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", ag), new Parameter("fpRuestzeitWE", 12), new Parameter("fpDurchlaufzeitWE", 12),
				new Parameter("fpDurchlaufzeitMaschWE", 12), new Parameter("fpTransportzeitWE", 12), new Parameter("fpLiegezeitWE", 12));
			Db.InsertValues("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1),
				new Parameter("fpMengeVar", 1), new Parameter("fpBenoetigteMenge", 1));
			int basis = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "BS1-1"), new Parameter("eArtikelTyp", (int)WaWi.Artikel.Artikelstamm.ArtikelTyp.Produktionsartikel),
				new Parameter("fpFaktorVKzuPPS", 1m), new Parameter("EKFaktorID", 1), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32));
			int variante = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "BS1-1"), new Parameter("aBez", "Pumpe"), new Parameter("TechnologieID", tech));
			int auftrag = Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Auftragsbestätigung), new Parameter("BelegNummer", 144),
				new Parameter("GeschaeftspartnerID", 1), new Parameter("aLieferantenBez", "Kunde AG"), new Parameter("dateAusgang", DateTime.Today),
				new Parameter("ZahlungsBedID", 1), new Parameter("WaehrungID", 1));
			Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", auftrag), new Parameter("ArtikelID", variante), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
				new Parameter("fpMenge", 10m), new Parameter("fpAbgerufeneMenge", 0m), new Parameter("dateLieferfrist", DateTime.Today), new Parameter("aBelegPositionsNummer", "1"),
				new Parameter("EKFaktorID", 1));
			string aufträge = "SELECT COUNT(*) FROM fertigungsauftrag";
			using (PPS.Fertigungsaufträge.ProduktionbedarfListen.ProduktionsListenForm form = new PPS.Fertigungsaufträge.ProduktionbedarfListen.ProduktionsListenForm())
			{
				form.Show();
				Feld<TabControl>(form, "tabControl").SelectedTab = Feld<TabPage>(form, "tabUnabhängig");
				// the menu item reloads the list: the position chosen again
				Action wählen = () => Feld<ListView>(form, "lvErgebnisse").Items.Cast<ListViewItem>()
					.Single(z => ((PPS.Fertigungsaufträge.ProduktionbedarfListen.ArtikelBestandsbedingung)z.Tag).ArtikelID == variante).Selected = true;
				wählen();
				ToolStripItem produzieren = Feld<ToolStripItem>(form, "tsProduzieren");
				MenuItem eintrag = Feld<MenuItem>(form, "miProduzieren2");
				Aufrufen(form, "UpdateButtons");
				Assert.False(produzieren.Enabled || eintrag.Enabled);
				Message taste = new Message();
				Assert.Empty(Geöffnet(() =>
				{
					Aufrufen(form, "ProcessCmdKey", taste, WindowsControlLibrary.Misc.ZephirTastenBelegung.GetKey(WindowsControlLibrary.Misc.ZephirKeyActions.Produzieren));
					Aufrufen(form, "miProduzieren_Click", eintrag, EventArgs.Empty);
				}, DialogResult.Cancel));
				Assert.Equal(0, Convert.ToInt32(Db.getScalar(aufträge)));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				wählen();
				Aufrufen(form, "UpdateButtons");
				Assert.True(produzieren.Enabled && eintrag.Enabled);
				Assert.Contains("Fertigungsauftrag K 1 angelegt", Geöffnet(() => Aufrufen(form, "Produzieren"), DialogResult.OK));
			}
			Assert.Equal(1, Convert.ToInt32(Db.getScalar(aufträge)));

			int beleg = Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Auftrag), new Parameter("Belegnummer", 1441), new Parameter("aLieferantenBez", "Kunde AG"));
			Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", beleg), new Parameter("bEinkauf", true), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel),
				new Parameter("fpMenge", 7m), new Parameter("fpAbgerufeneMenge", 0m), new Parameter("EKFaktorID", 1), new Parameter("aArtikelnummer", ""), new Parameter("aBez1", "Sonderteil BS1"),
				new Parameter("ArtikelID", DBNull.Value), new Parameter("LagerplatzID", DBNull.Value), new Parameter("StuecklisteID", DBNull.Value));
			string belege = "SELECT COUNT(*) FROM einkaufbeleg";
			int vorher = Convert.ToInt32(Db.getScalar(belege));
			using (WaWi.Belege.Bedarfsliste.BedarfsFormular form = new WaWi.Belege.Bedarfsliste.BedarfsFormular(mandant.User))
			{
				form.Show();
				Feld<ComboBox>(form, "cobAuswertungsart").SelectedItem = WaWi.Belege.Bedarfsliste.ArtikelBedarfsAlgorithmus.NurNachAufträgen;
				Feld<CheckBox>(form, "cbDirektartikelAnzeigen").Checked = true;
				Aufrufen(form, "Anzeigen");
				Feld<ListView>(form, "lvBedarf").Items.Cast<ListViewItem>().Single(z => ((WaWi.Belege.Bedarfsliste.Einkaufsvorschlag)z.Tag).Bez1 == "Sonderteil BS1").Selected = true;
				ToolStripItem bestellen = Feld<ToolStripItem>(form, "tsBestellen");
				ToolStripItem anfrage = Feld<ToolStripItem>(form, "tsPreisanfrage");
				MenuItem[] einträge = { Feld<MenuItem>(form, "miBestellen"), Feld<MenuItem>(form, "miPreisanfrageSchranke") };
				Action beide = () =>
				{
					Aufrufen(form, "OnToolstripItemClick", new ToolStripItemClickedEventArgs(bestellen));
					Aufrufen(form, "OnToolstripItemClick", new ToolStripItemClickedEventArgs(anfrage));
				};
				Aufrufen(form, "UpdateButtons");
				Assert.False(bestellen.Enabled || anfrage.Enabled || einträge.Any(m => m.Enabled));
				Assert.Empty(Geöffnet(beide, DialogResult.Cancel));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "UpdateButtons");
				Assert.True(bestellen.Enabled && anfrage.Enabled && einträge.All(m => m.Enabled));
				// "alle überspringen": the article without a supplier is not taken over
				Assert.Equal(new[] { "ZephirNichtMehrAnzeigenDlg", "ZephirNichtMehrAnzeigenDlg" }, Geöffnet(beide, DialogResult.Cancel));
			}
			Assert.Equal(vorher, Convert.ToInt32(Db.getScalar(belege)));
		}

		// Produktion > Ressourcen > Werkbereiche outside the edit mode: without the right of Bearbeiten the tree takes no drop
		// (a Bereich dropped onto another moved below it), without the right of Löschen its own "Löschen" is off (it deleted
		// at once); with them the drop moves the Bereich as before.
		[Fact]
		public void WorkAreaDragMovesABereichOnlyWithTheRight()
		{
			string darunter = "SELECT COUNT(*) FROM bereiche a JOIN bereiche b ON a.lft > b.lft AND a.rgt < b.rgt WHERE a.aBez LIKE '%Halle BS2%' AND b.aBez LIKE '%Lager BS2%'";
			using (PPS.Organisationseinheiten.WerkbereichFormular form = new PPS.Organisationseinheiten.WerkbereichFormular())
			{
				BereicheTreeView baum = Feld<PPS.Organisationseinheiten.WerkbereichSuchPanel>(form, "ucSuchPanel").treeBereiche;
				baum.InsertBereich("Halle BS2", 0);
				baum.InsertBereich("Lager BS2", 0);
			}
			using (PPS.Organisationseinheiten.WerkbereichFormular form = new PPS.Organisationseinheiten.WerkbereichFormular())
			{
				form.Show();
				BereicheTreeView baum = Feld<PPS.Organisationseinheiten.WerkbereichSuchPanel>(form, "ucSuchPanel").treeBereiche;
				TreeNode quelle = baum.SelectedNode = baum.Nodes.Cast<TreeNode>().Single(n => n.Text == "Halle BS2");
				Aufrufen(form, "WerkbereichTreeView_GotFocus", baum, EventArgs.Empty);
				Assert.False(baum.AllowDrop || baum.löschbar);

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "UpdateButtons");
				Aufrufen(form, "WerkbereichTreeView_GotFocus", baum, EventArgs.Empty);
				Assert.True(baum.AllowDrop && baum.löschbar);
				TreeNode ziel = baum.Nodes.Cast<TreeNode>().Single(n => n.Text == "Lager BS2");
				Point punkt = baum.PointToScreen(new Point(ziel.Bounds.X + 2, ziel.Bounds.Y + 2));
				Assert.Empty(Geöffnet(() => Aufrufen(baum, "OnDragDrop", new DragEventArgs(new DataObject(quelle), 0, punkt.X, punkt.Y, DragDropEffects.Move, DragDropEffects.Move)), DialogResult.OK));
			}
			Assert.Equal(1, Convert.ToInt32(Db.getScalar(darunter)));
		}
	}
}
