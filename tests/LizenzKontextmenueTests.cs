using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client, without a licence (the masks' Bearbeiten grey): context menus,
	/// a choice dialog's double-click, a first load and an overview open, lock, delete or offer nothing that Bearbeiten
	/// would not. Records the licence keeps Neu from making are put in by SQL.
	/// </summary>
	public class LizenzKontextmenueTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public LizenzKontextmenueTests(MenueFixture Mandant)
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

		private static void Aufrufen(object Objekt, string Name, params object[] Argumente)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(Flags | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == Name && x.GetParameters().Length == Argumente.Length);
				if (m != null)
				{
					m.Invoke(Objekt, Argumente);
					return;
				}
			}
			throw new MissingMethodException(Objekt.GetType().Name, Name);
		}

		/// <summary>The modal forms and boxes the step opens (each is cancelled), with the row's VersionHash seen meanwhile.</summary>
		private List<string> Geöffnet(Action Schritt, string VersionHash)
		{
			List<string> geöffnet = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			{
				wache.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						geöffnet.Add(f.GetType().Name + " VersionHash " + Db.getScalar(VersionHash));
						f.DialogResult = DialogResult.Cancel;
					}
				};
				wache.Start();
				Schritt();
			}
			return geöffnet;
		}

		// Produktion > Ressourcen > Maschinen > Aufträge > Zeitmeldung, "Fertigungsauftrag öffnen" and "Zeiterfassung abschließen", and Produktion >
		// Fertigungsleitstand > Zuordnungen, "Auftrag löschen", without the PPS licence: no order form opens, the order stays
		// unlocked, the assignment stays (they opened L 4 editable and locked, and asked to delete the assignment).
		[Fact]
		public void ContextMenusOpenAndDeleteNothingWhereBearbeitenIsOff()
		{
			int tech = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "KM-1"), new Parameter("aBezeichnung", "Welle"), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("WerkbereichID", 1));
			int kopie = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "KM-1"), new Parameter("aBezeichnung", "Welle"), new Parameter("KopieNummer", 1), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32), new Parameter("WerkbereichID", 1));
			int variante = Db.InsertValues_ID("varianten", new Parameter("aArtikelNummer", "KM-1"), new Parameter("TechnologieID", tech),
				new Parameter("BasisArtikelID", Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "KM-1"), new Parameter("EKFaktorID", 1), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32))));
			int ag = Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-KM"), new Parameter("aBezeichnung", "Drehen"), new Parameter("bEigenleistbar", 1), new Parameter("fpBearbeitungMengeWE", 32), new Parameter("fpDurchschnittDauerWE", 12));
			int techPos = Db.InsertValues_ID("techposition", new Parameter("TechnologieID", kopie), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1));
			int auftrag = Db.InsertValues_ID("fertigungsauftrag", new Parameter("TechnologieID", kopie), new Parameter("OriginalTechnologieID", tech), new Parameter("aAuftragnummer", 4),
				new Parameter("fpSollmenge", 10m), new Parameter("fpSollmengeWE", 32), new Parameter("fpZusatzmengeWE", 32), new Parameter("fpMinSollmengeWE", 32), new Parameter("fpAusschussWE", 32),
				new Parameter("eStatus", 1), new Parameter("eArt", 1), new Parameter("Bearbeiter", mandant.User.ID), new Parameter("ErstelltVon", mandant.User.ID), new Parameter("dateAngelegt", DateTime.Now), new Parameter("WerkbereichID", 1));
			Func<int, int, int, string, int, int> position = (typ, komponente, ober, nummer, pos) => Db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", auftrag),
				new Parameter("OberPositionID", ober), new Parameter("KomponentenID", komponente), new Parameter("eTyp", typ), new Parameter("aPositionsNummer", nummer), new Parameter("TechPosID", pos),
				new Parameter("fpSollmenge", 10m), new Parameter("fpSollmengeWE", 32), new Parameter("fpIstmengeWE", 32), new Parameter("fpMehrarbeitWE", 32), new Parameter("fpNacharbeitWE", 32),
				new Parameter("fpAusschussWE", 32), new Parameter("fpEingelagertWE", 32), new Parameter("fpEntnahmeWE", 32), new Parameter("fpMengeEFWE", 32), new Parameter("fpMengeFFWE", 32),
				new Parameter("fpMengeLagerWE", 32), new Parameter("fpSeriennrMengeWE", 32), new Parameter("fpSollmengeOhneAusschussWE", 32), new Parameter("fpRuestzeitIstWE", 12),
				new Parameter("fpRuestzeitSollWE", 12), new Parameter("fpSollzeitWE", 12), new Parameter("fpIstzeitWE", 12), new Parameter("fpSollzeitMaschineWE", 12), new Parameter("fpIstzeitMaschineWE", 12));
			int schritt = position(1, ag, position(2, kopie, 0, "1", 0), "1.10", techPos);
			int header = Db.InsertValues_ID("ressourcenheader", new Parameter("TypID", 3), new Parameter("aNummer", "M-KM"), new Parameter("aBezeichnung", "Drehmaschine"), new Parameter("dateAngelegtAm", DateTime.Today), new Parameter("WerkbereichID", 1));
			int maschine = Db.InsertValues_ID("maschine", new Parameter("RessourcenHeaderID", header), new Parameter("DETAILID", Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m))));
			Db.nonquery("UPDATE ressourcenheader SET RessourcenID=@m WHERE RessourcenHeaderID=@k", new Parameter("m", maschine), new Parameter("k", header));
			Db.InsertValues("fertigungsauftragpositionzeiterfassung", new Parameter("PositionID", schritt), new Parameter("Maschine", maschine.ToString()), new Parameter("datetimeStartTSMaschine", DateTime.Now), new Parameter("TSMaschSec", 3600m));
			Db.InsertValues("flsressourcenbelegung", new Parameter("FaID", auftrag), new Parameter("TechPosID", techPos), new Parameter("NettoMinuten", 60), new Parameter("aBezeichnung", "AG-KM"), new Parameter("eZuordnungtyp", 1), new Parameter("VariantenID", variante));
			string sperre = "SELECT VersionHash FROM fertigungsauftrag WHERE AuftragID=" + auftrag;

			List<string> geöffnet;
			using (PPS.Ressourcen.MaschinenFormular form = new PPS.Ressourcen.MaschinenFormular())
			{
				form.Show();
				Feld<PPS.Ressourcen.Maschinen.MaschinenSuchPanel>(form, "ucMaschine").MaschinenListView.Items.Cast<ListViewItem>().Single(z => z.Text == "M-KM").Selected = true;
				Feld<TabControl>(form, "tabControl2").SelectedTab = Feld<TabPage>(form, "tabPageAuftraege");
				Feld<WindowsControlLibrary.SpecialControls.ZephirVirtualListView>(form, "vlvZeiterfassung").SetSelection(0, false);
				geöffnet = Geöffnet(() => Aufrufen(form, "miFAöffnen_Click", null, EventArgs.Empty), sperre);
				// "Zeiterfassung abschließen" from the menu (it locked the order and opened its dialog)
				geöffnet.AddRange(Geöffnet(() => Aufrufen(form, "miZEabschließen_Click", new MenuItem(), EventArgs.Empty), sperre));
			}
			LeitstandNutzereinstellungen.Reset();
			using (FLSFein form = new FLSFein(false))
			{
				form.Show();
				Aufrufen(form, "LadeVorhandeZuordnungen");
				Feld<TabControl>(form, "tabControlTop").SelectedTab = Feld<TabPage>(form, "tabVorrat");
				Feld<ListView>(form, "lvZuordungen").Items[0].Selected = true;
				geöffnet.AddRange(Geöffnet(() => Aufrufen(form, "miAuftragAusschließen_Click", null, EventArgs.Empty), sperre));
			}
			Assert.Empty(geöffnet);
			Assert.Equal(0L, Convert.ToInt64(Db.getScalar(sperre)));
			Assert.Equal(1, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM flsressourcenbelegung WHERE FaID=" + auftrag)));
		}

		// Post > Postbücher > Weiterleiten, the choice of the target postbook: a double-click chooses the book as OK does and
		// leaves it unlocked (it put the book into the edit mode and locked it).
		[Fact]
		public void PostbookChoiceDoubleClickChoosesAndEditsNothing()
		{
			int buch = Db.InsertValues_ID("postbuecher", new Parameter("aBezeichnung", "Einkauf Post H5"), new Parameter("Nummer", 5));
			using (PostbuchModul.PostEinrichtungFormular wahl = new PostbuchModul.PostEinrichtungFormular(mandant.User, true, ""))
			{
				wahl.Show();
				WaWi.Postbuch.PostEinrichtungSuchPanel bücher = Feld<WaWi.Postbuch.PostEinrichtungSuchPanel>(wahl, "ucSuchPanel");
				bücher.SucheBeginnen();
				bücher.PostbücherListView.FindByTag(buch).Selected = true;
				Aufrufen(bücher.PostbücherListView, "OnItemActivate", EventArgs.Empty);
				Assert.Equal(0L, Convert.ToInt64(Db.getScalar("SELECT VersionHash FROM postbuecher WHERE PostbuchID=" + buch)));
				Assert.Equal(DialogResult.OK, wahl.DialogResult);
				Assert.Equal(buch, wahl.aktPostbuch.ID);
			}
		}

		// Lager > Inventur, the first inventory clicked after the mask opens: Start/Abschluss and the three Vorgabe buttons
		// are grey, as after any other click (they were lit while Bearbeiten was grey).
		[Fact]
		public void FirstStocktakingClickedLightsNoStartOrVorgabe()
		{
			int inventur = Db.InsertValues_ID("inventur", new Parameter("aBezeichnung", "Jahresinventur"), new Parameter("BearbeiterID", mandant.User.ID), new Parameter("StandardLagerplatzID", 1));
			using (InventurModul.InventurFormular form = new InventurModul.InventurFormular(mandant.User))
			{
				form.Show();
				Feld<InventurModul.InventurSuchPanel>(form, "inventurSuchPanel").InventurListView.FindByTag(inventur).Selected = true;
				Application.DoEvents();
				Assert.False(Feld<ToolBarButton>(form, "buBearbeiten").Enabled);
				Assert.Equal(new[] { false, false, false, false }, new[] { Feld<ToolBarButton>(form, "buStartAbschluss").Enabled, Feld<Button>(form, "buVorgabeHinzu").Enabled,
					Feld<Button>(form, "buSpeichernVorgabe").Enabled, Feld<Button>(form, "buLöschenVorgabe").Enabled });
			}
		}

		// Produktion > Arbeitsvorbereitung > Verantwortungsbereiche without the Technologien licence: Bearbeiten
		// stays grey on a row and its double-click opens no routing form and locks nothing (it opened RA-500 editable, locked).
		[Fact]
		public void ResponsibilityOverviewOpensNoRoutingWhereBearbeitenIsOff()
		{
			int tech = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "RA-500"), new Parameter("aBezeichnung", "Rahmen"), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32),
				new Parameter("WerkbereichID", 1), new Parameter("Bearbeiter", mandant.User.ID), new Parameter("dateAngelegtAm", DateTime.Now));
			Db.InsertValues("varianten", new Parameter("aArtikelNummer", "RA-500"), new Parameter("TechnologieID", tech),
				new Parameter("BasisArtikelID", Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "RA-500"), new Parameter("EKFaktorID", 1), new Parameter("PPSEinheitID", 32), new Parameter("VkEinheitID", 32))));
			Db.InsertValues("verantwortungsbereich", new Parameter("TechnologieID", tech), new Parameter("BearbeiterID", mandant.User.ID), new Parameter("aTaetigkeit", "Pruefen"));
			string sperre = "SELECT VERSIONHASH FROM technologie WHERE TECHNOLOGIEID=" + tech;
			using (PPS.Planung.Technologien.Verantwortungsbereich.VerantwortungsBereichÜbersicht form = new PPS.Planung.Technologien.Verantwortungsbereich.VerantwortungsBereichÜbersicht())
			{
				form.Show();
				ListView liste = Feld<ListView>(form, "lvVerantwortBereiche");
				liste.Items.Cast<ListViewItem>().Single(z => Equals(z.Tag, tech)).Selected = true;
				Application.DoEvents();
				Assert.False(Feld<ToolStripItem>(form, "tsBearbeiten").Enabled);
				Assert.Empty(Geöffnet(() => Aufrufen(liste, "OnItemActivate", EventArgs.Empty), sperre));
			}
			Assert.Equal(0L, Convert.ToInt64(Db.getScalar(sperre)));
		}
	}
}
