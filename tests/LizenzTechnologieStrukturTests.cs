using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArtikelModul.AbcAnalyse;
using DatabaseLibrary;
using FiBuModul.Base;
using GeschäftspartnerModul.AbcAnalyse;
using PersonalModul.Unternehmensstruktur;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client, without a licence (the masks' Bearbeiten/Löschen grey): the Technologien'
	/// Details tree, the Unternehmensstruktur's tree menu and Speichern, and the ABC analyses' Einfügen store nothing; with the
	/// right given by hand they store as before. Records the licence keeps Neu from making are put in by SQL.
	/// </summary>
	public class LizenzTechnologieStrukturTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public LizenzTechnologieStrukturTests(MenueFixture Mandant)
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

		/// <summary>The boxes the step opens (each answered OK), by their text.</summary>
		private static List<string> Boxen(Action Schritt)
		{
			List<string> boxen = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			{
				wache.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						boxen.Add(f.Text);
						f.DialogResult = DialogResult.OK;
					}
				};
				wache.Start();
				Schritt();
			}
			return boxen;
		}

		/// <summary>A menu item chosen as the user can: only where it is lit.</summary>
		private static void Wählen(MenuItem Eintrag)
		{
			if (Eintrag.Enabled)
				Eintrag.PerformClick();
		}

		// Produktion > Arbeitsvorbereitung > Technologien, the Details tree's right-click "Neu nummerieren": with
		// Bearbeiten grey it renumbers nothing (it wrote techposition.PosNummer 30 -> 20); with the right it renumbers.
		[Fact]
		public void TechnologyTreeRenumbersOnlyWhereBearbeitenIsOn()
		{
			int tech = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "BL4-1"), new Parameter("aBezeichnung", "Welle"), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("WerkbereichID", 1));
			Db.InsertValues("varianten", new Parameter("aArtikelNummer", "BL4-1"), new Parameter("TechnologieID", tech),
				new Parameter("BasisArtikelID", Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "BL4-1"), new Parameter("EKFaktorID", 1), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32))));
			int ag = Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-BL4"), new Parameter("aBezeichnung", "Drehen"), new Parameter("bEigenleistbar", 1), new Parameter("fpBearbeitungMengeWE", 32), new Parameter("fpDurchschnittDauerWE", 12));
			Db.InsertValues("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1));
			int zweite = Db.InsertValues_ID("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 30), new Parameter("bCanEigen", 1));
			string nummer = "SELECT PosNummer FROM techposition WHERE POSITIONID=" + zweite;

			using (PPS.Planung.Technologien.TechnologieFormular form = new PPS.Planung.Technologien.TechnologieFormular())
			{
				form.Show();
				PPS.Planung.Technologien.TechnologieSuchPanel suche = Feld<PPS.Planung.Technologien.TechnologieSuchPanel>(form, "technologieSuchPanel");
				suche.SucheBeginnen();
				suche.LvTechnologie.Items.Cast<ListViewItem>().Single(z => (int)z.Tag == tech).Selected = true;
				PPS.Planung.Technologien.Controls.TechnologieTreeView baum = Feld<PPS.Planung.Technologien.Controls.TechnologieTreeView>(form, "technologieTreeView1");
				// the right click builds the menu; its display (Mono's menu loop) is left out, the item is then chosen
				Feld<ContextMenu>(baum, "contextMenuWork").Popup += delegate { throw new OperationCanceledException(); };
				Action rechtsklick = () =>
				{
					System.Drawing.Rectangle zeile = baum.Items[0].Bounds;
					Assert.IsType<OperationCanceledException>(Assert.Throws<TargetInvocationException>(() =>
						Aufrufen(baum, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, zeile.X + 5, zeile.Y + 2, 0))).InnerException);
					Wählen(Feld<MenuItem>(baum, "menuNeuNum"));
				};
				// without the right the tree is protected: the right click shows no menu to choose from
				System.Drawing.Rectangle erste = baum.Items[0].Bounds;
				Assert.Empty(Boxen(() => Aufrufen(baum, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, erste.X + 5, erste.Y + 2, 0))));
				Assert.Equal(30, Convert.ToInt32(Db.getScalar(nummer)));

				// the licence given by hand: the mask's buttons follow its role (all rights) and light Bearbeiten
				typeof(WindowsControlLibrary.ZephirBaseForm).GetField("lizenzTypen", Flags).SetValue(form, new CallaTia.LizenzTyp[0]);
				Aufrufen(form, "UpdateButtons");
				Assert.Empty(Boxen(rechtsklick));
			}
			Assert.Equal(20, Convert.ToInt32(Db.getScalar(nummer)));
		}

		// Management > Unternehmensstruktur, a Bereich clicked: the lit Speichern stores nothing and asks nothing (it went
		// into its save: a Bereich with a type was written back without a lock, aBez rewritten and LeiterID NULL; this one
		// without a type got the save's "Bitte geben Sie einen Typ an") and the tree's right-click "Löschen" deletes nothing;
		// with the right to delete it asks and deletes as before. Neuer Bereich, Neu and Bearbeiten go through the mask's Neu/Bearbeiten, which ask their right.
		[Fact]
		public void CompanyStructureTreeStoresOnlyWithTheRight()
		{
			using (UnternehmensstrukturFormular anlegen = new UnternehmensstrukturFormular(true, false, false))
				anlegen.suchPanel.treeBereiche.InsertNode("Vertrieb BL5", 0);
			string bereich = "SELECT CONCAT_WS(' ', aBez, IFNULL(LeiterID, 'NULL'), VersionHash) FROM bereiche WHERE aBez='Vertrieb BL5'";
			string vorher = Db.gettext(bereich);
			using (UnternehmensstrukturFormular form = new UnternehmensstrukturFormular())
			{
				form.Show();
				BereicheTreeView baum = form.suchPanel.treeBereiche;
				baum.SelectedNode = baum.Nodes.Cast<TreeNode>().Single(n => n.Text == "Vertrieb BL5");
				Aufrufen(form, "treeBereiche_Click", baum, EventArgs.Empty);
				List<string> boxen = Boxen(() =>
				{
					Aufrufen(form, "SchaltflächeDrücken", "Speichern");
					Wählen(Feld<MenuItem>(baum, "menuLöschen"));
				});
				Assert.Empty(boxen);
				Assert.Equal(vorher, Db.gettext(bereich));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "UpdateButtons");
				Assert.Equal(new[] { "Bereich löschen" }, Boxen(() => Wählen(Feld<MenuItem>(baum, "menuLöschen"))));
			}
			Assert.Equal(0, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM bereiche WHERE aBez='Vertrieb BL5'")));
		}

		// Einkauf > Berichte > Lieferanten ABC-Analyse (Marketing's Kunden ABC-Analyse is the same form) and Artikel's
		// ABC-Analyse after an analysis: "Einfügen" asks nothing and writes no grade without the licence (it wrote kunden.aABC
		// '' -> 'C'); with the right it asks and writes the grades as before.
		[Fact]
		public void AbcAnalysesWriteTheGradesOnlyWithTheRight()
		{
			int lieferant = Db.InsertValues_ID("kunden", new Parameter("Nummer", 70133), new Parameter("aFirm1", "Zulieferer BL7"));
			int artikel = Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "BL7-1"), new Parameter("aBez", "Artikel BL7"));
			string noten = "SELECT CONCAT((SELECT aABC FROM kunden WHERE KundenID=" + lieferant + "), '/', (SELECT aABC FROM varianten WHERE VariantenID=" + artikel + "))";
			using (GeschäftspartnerAbcAnalyseForm lieferanten = new GeschäftspartnerAbcAnalyseForm(GeschäftspartnerTyp.Lieferant))
			using (ArtikelAbcAnalyseForm artikelAnalyse = new ArtikelAbcAnalyseForm(WaWiBereich.Verkauf))
			{
				// the analyses' results, as Neu laden leaves them
				Db.nonquery("CREATE TEMPORARY TABLE kundenAbcZuordnung SELECT KundenID, aABC AS oldAbc, 'C' AS newABC FROM kunden WHERE KundenID=" + lieferant);
				Db.nonquery("CREATE TEMPORARY TABLE ArtikelAbcZuordnung SELECT VariantenID AS ArtikelID, aABC AS oldAbc, 'B' AS newABC FROM varianten WHERE VariantenID=" + artikel);
				Action einfügen = () =>
				{
					lieferanten.Übernehmen();
					artikelAnalyse.Übernehmen();
				};
				Assert.Empty(Boxen(einfügen));
				Assert.Equal("/", Db.gettext(noten));

				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, lieferanten);
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, artikelAnalyse);
				Assert.Equal(2, Boxen(einfügen).Count(t => t == "Merkmale übernehmen?"));
				Db.nonquery("DROP TEMPORARY TABLE kundenAbcZuordnung");
				Db.nonquery("DROP TEMPORARY TABLE ArtikelAbcZuordnung");
			}
			Assert.Equal("C/B", Db.gettext(noten));
		}
	}
}
