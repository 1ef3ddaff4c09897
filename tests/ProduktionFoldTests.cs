using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;
using Xunit.Abstractions;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the production screens that came into the build with the fold,
	/// made from the shipped schema, with the test account logged in.
	/// </summary>
	public sealed class ProduktionFoldFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_ppsfold");

		public ProduktionFoldFixture()
		{
			// all rights on every role (the BDE correction opens only with the write right on role 56)
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat((byte)0xFF, 256))));
			datenbank.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "PPS-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			// the roots of the type trees of tools (2), machines (3) and worker groups (7), as every client has them
			foreach (int typ in new[] { 2, 3, 7 })
				datenbank.Conn.InsertValues("strukturtyp", new Parameter("StrukturTypID", typ), new Parameter("aBezeichnung", "Typ " + typ),
					new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", typ), new Parameter("bLoeschsperre", true));
			// the default plant area, where new resources go
			datenbank.Conn.InsertValues("werkbereich", new Parameter("WerkBereichID", 1), new Parameter("aWerkBereichNummer", "W1"), new Parameter("aMatchCode", "Werk"),
				new Parameter("dateErstelltAm", DateTime.Today), new Parameter("bStandardwerkbereich", true));
			datenbank.Conn.InsertValues("bereiche", new Parameter("WerkbereichID", 1), new Parameter("aBez", "Werk"), new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", 1));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since) and
		/// drops the units an earlier client cached.</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class ProduktionFoldTests : IClassFixture<ProduktionFoldFixture>
	{
		private readonly ProduktionFoldFixture mandant;
		private readonly ITestOutputHelper aus;

		public ProduktionFoldTests(ProduktionFoldFixture Mandant, ITestOutputHelper Aus)
		{
			mandant = Mandant;
			aus = Aus;
			mandant.Anmelden();
		}

		/// <summary>Creates the screen as its menu handler does, shows it under Xvfb and closes it again.</summary>
		private static void Öffnen(Func<Form> Neu)
		{
			using (Form form = Neu())
			{
				form.Show();
				Application.DoEvents();
				Assert.True(form.Visible);
			}
		}

		// Produktion > Ressourcen > Werkzeuge: a new tool is stored at once with the next running number and read
		// back; the tool mask opens.
		[Fact]
		public void NewToolIsStoredWithItsNumberAndReadBack()
		{
			PPS.Ressourcen.Werkzeug.Werkzeug wz = new PPS.Ressourcen.Werkzeug.Werkzeug();
			Assert.True(wz.ID > 0);
			Assert.NotEqual("", wz.Nummer);
			PPS.Ressourcen.Werkzeug.Werkzeug gelesen = new PPS.Ressourcen.Werkzeug.Werkzeug(wz.ID);
			Assert.Equal(wz.Nummer, gelesen.Nummer);
			Assert.NotEqual(wz.Nummer, new PPS.Ressourcen.Werkzeug.Werkzeug().Nummer);
			Öffnen(() => new PPS.Ressourcen.Werkzeug.WerkzeugeFormular());
		}

		// Produktion > Ressourcen > Werkzeuge: a tool without a number is refused before anything is written.
		[Fact]
		public void ToolWithoutNumberIsRefused()
		{
			PPS.Ressourcen.Werkzeug.Werkzeug wz = new PPS.Ressourcen.Werkzeug.Werkzeug();
			wz.Nummer = "";
			ApplicationException ex = Assert.Throws<ApplicationException>(() => wz.Save());
			Assert.Contains("Nummer", ex.Message);
		}

		// Produktion > Ressourcen > Arbeitskraftgruppen
		[Fact]
		public void WorkerGroupMaskOpens()
		{
			Öffnen(() => new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppeFormular());
		}

		/// <summary>Opens a list's context menu as a right click does; its visible entries.</summary>
		private static string[] Rechtsklick(Control Liste)
		{
			Liste.ContextMenu.GetType().GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Liste.ContextMenu, new object[] { EventArgs.Empty });
			return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(System.Linq.Enumerable.Cast<MenuItem>(Liste.ContextMenu.MenuItems), m => m.Visible), m => m.Text));
		}

		// Arbeitskraftgruppen: right clicks in the group list, the member list (which drops Bearbeiten) and the group
		// list again show each list the mask's entries once, and the group list gets back what the member list dropped.
		[Fact]
		public void WorkerGroupListsShowTheMaskEntriesOnceEach()
		{
			using (PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppeFormular form = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppeFormular())
			{
				form.Show();
				Application.DoEvents();
				PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppenSuchpanel panel = (PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppenSuchpanel)form.GetType()
					.GetField("arbeitskraftGruppenSuchPanel1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				string[] gruppen = { "Neu", "-", "Bearbeiten", "-", "Löschen", "-", "Spalten anpassen" };
				Assert.Equal(gruppen, Rechtsklick(panel.ArbeitskraftGruppenListView));
				Assert.Equal(new[] { "Neu", "Löschen", "-", "Spalten anpassen" }, Rechtsklick(panel.ArbeitskraftListView));
				Assert.Equal(gruppen, Rechtsklick(panel.ArbeitskraftGruppenListView));
			}
		}

		// Produktion > Ressourcen > Arbeitskraftgruppen: a team saved as blocked is read back blocked, with its
		// specification Team kept apart from the resource status.
		[Fact]
		public void WorkerGroupKeepsItsResourceStatus()
		{
			PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe gruppe = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe();
			gruppe.SpStatus = PPS.Ressourcen.Mitarbeiter.SpezifikationStatus.Team;
			gruppe.StatusRessource = PPS.Enumerations.RessourcenStatus.Gesperrt;
			gruppe.Save();
			gruppe.LeaveEditmode();

			PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe gelesen = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe(gruppe.ID);
			Assert.Equal(PPS.Enumerations.RessourcenStatus.Gesperrt.ID, gelesen.StatusRessource.ID);
			Assert.Equal(PPS.Ressourcen.Mitarbeiter.SpezifikationStatus.Team.ID, gelesen.SpStatus.ID);
		}

		// Produktion > Ressourcen > Arbeitskräfte: a new worker for an employee is stored with the status and wage
		// cost entered before its first save.
		[Fact]
		public void NewWorkerIsStoredWithItsEnteredValues()
		{
			mandant.Db.nonquery("INSERT IGNORE INTO strukturtyp (StrukturTypID, aBezeichnung, lft, rgt, root, bLoeschsperre) VALUES (4, 'Typ 4', 1, 2, 4, 1)");
			mandant.Db.nonquery("INSERT IGNORE INTO ujahresabschluss (UJahresabschlussID, Jahr) VALUES (1, 2024)");
			int pers = mandant.Db.InsertValues_ID("personal", new Parameter("aName", "Huber"), new Parameter("aVName", "Eva"), new Parameter("UJahresabschlussID", 1),
				new Parameter("BereichID", mandant.Db.getScalar("SELECT MIN(BereicheID) FROM bereiche WHERE WerkbereichID=1")), new Parameter("bMitarbeiternochaktiv", 1));
			PPS.Ressourcen.Mitarbeiter.Arbeitskraft ak = new PPS.Ressourcen.Mitarbeiter.Arbeitskraft();
			ak.Personal = new PersonalModul.Personal(pers);
			ak.UnterTyp = new WindowsControlLibrary.Strukturen.Struktur(User.Current, 4);
			ak.StatusRessource = PPS.Enumerations.RessourcenStatus.Gesperrt;
			ak.Kostenobjekt.KostenTPLohn = 0.75m;
			ak.Save();
			ak.LeaveEditmode();

			PPS.Ressourcen.Mitarbeiter.Arbeitskraft gelesen = new PPS.Ressourcen.Mitarbeiter.Arbeitskraft(ak.ID);
			Assert.Equal(PPS.Enumerations.RessourcenStatus.Gesperrt.ID, gelesen.StatusRessource.ID);
			Assert.Equal(0.75m, gelesen.Kostenobjekt.KostenTPLohn);
		}

		// Leitstand: a temporary worker who left yesterday counts as left also while the list of leavers is not cached.
		[Fact]
		public void TemporaryWorkerWhoLeftCountsAsLeft()
		{
			int leih = mandant.Db.InsertValues_ID("leiharbeiter", new Parameter("aName", "Meier"), new Parameter("dateEintritt", DateTime.Today.AddYears(-1)),
				new Parameter("dateAustritt", DateTime.Today.AddDays(-1)));
			int ak = mandant.Db.InsertValues_ID("arbeitskraft", new Parameter("LeiharbeiterID", leih));
			PPS.Ressourcen.Mitarbeiter.Arbeitskraft.CacheDataFromDB_Ausgeschieden = false;
			Assert.True(PPS.Ressourcen.Mitarbeiter.Arbeitskraft.ArbeitskraftAusgeschieden(ak));
		}

		// Produktion > Ressourcen > Arbeitskräfte, tab Planung: the week from Monday 29 December 2025 has its Thursday
		// in 2026 and is calendar week 1.
		[Fact]
		public void WeekPickerShowsWeekOneForTheWeekAcrossNewYear()
		{
			using (PPS.Ressourcen.Kapazitätsübersicht.WochenPicker picker = new PPS.Ressourcen.Kapazitätsübersicht.WochenPicker())
			{
				picker.GetType().GetMethod("DateBerechnung", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(picker, new object[] { new DateTime(2025, 12, 31) });
				Control kw = (Control)picker.GetType().GetField("lbKw", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(picker);
				Assert.EndsWith(": 1", kw.Text);
			}
		}

		// Produktion > Ressourcen > Maschinen: a machine chosen in the list is loaded into the mask (whose Änderungen
		// button enables its first drop-down entry then).
		[Fact]
		public void MachineChosenInTheListIsLoaded()
		{
			int kopf = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("TypID", 3), new Parameter("aNummer", "M-100"), new Parameter("aBezeichnung", "Drehbank"), new Parameter("dateAngelegtAm", DateTime.Today));
			int detail = mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m));
			int maschine = mandant.Db.InsertValues_ID("maschine", new Parameter("RessourcenHeaderID", kopf), new Parameter("DETAILID", detail), new Parameter("bArchiv", 0));
			mandant.Db.nonquery("UPDATE ressourcenheader SET RessourcenID=@m WHERE RessourcenHeaderID=@k", new Parameter("m", maschine), new Parameter("k", kopf));
			using (PPS.Ressourcen.MaschinenFormular form = new PPS.Ressourcen.MaschinenFormular())
			{
				form.Show();
				Application.DoEvents();
				ListView liste = ((PPS.Ressourcen.Maschinen.MaschinenSuchPanel)form.GetType().GetField("ucMaschine", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).MaschinenListView;
				liste.Items[0].Selected = true;
				Assert.Equal("Drehbank", ((Control)form.GetType().GetField("tbBezeichnung", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Text);
			}
		}

		// Produktion > Ressourcen > Maschinen: the mask put its own Kopieren into the base's field, so the base's Kopieren
		// on the bar did nothing; each Kopieren of the bar now starts the copy of the chosen machine (its question; the
		// copy itself starts a new machine, which the licence keeps off here).
		[Fact]
		public void EachKopierenOfTheMachineBarCopies()
		{
			int kopf = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("TypID", 3), new Parameter("aNummer", "M-200"), new Parameter("aBezeichnung", "Fräse"), new Parameter("dateAngelegtAm", DateTime.Today));
			int detail = mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m));
			int maschine = mandant.Db.InsertValues_ID("maschine", new Parameter("RessourcenHeaderID", kopf), new Parameter("DETAILID", detail), new Parameter("bArchiv", 0));
			mandant.Db.nonquery("UPDATE ressourcenheader SET RessourcenID=@m WHERE RessourcenHeaderID=@k", new Parameter("m", maschine), new Parameter("k", kopf));
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
			List<string> gefragt = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			using (PPS.Ressourcen.MaschinenFormular form = new PPS.Ressourcen.MaschinenFormular())
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						gefragt.Add(Meldungen.Text(box));
						box.DialogResult = DialogResult.No;
					}
				};
				timer.Start();
				form.Show();
				Application.DoEvents();
				((PPS.Ressourcen.Maschinen.MaschinenSuchPanel)form.GetType().GetField("ucMaschine", flags).GetValue(form)).MaschinenListView.Items[0].Selected = true;
				ToolBar leiste = (ToolBar)typeof(WindowsControlLibrary.ZephirBaseForm).GetField("toolBar", flags).GetValue(form);
				List<ToolBarButton> kopieren = leiste.Buttons.Cast<ToolBarButton>().Where(b => b.Text == "Kopieren").ToList();
				foreach (ToolBarButton b in kopieren)
					typeof(ToolBar).GetMethod("OnButtonClick", flags).Invoke(leiste, new object[] { new ToolBarButtonClickEventArgs(b) });
				// Meldungen starts Bearbeiten: like Bearbeiten, it stays off without the licence
				Assert.False(((ToolBarButton)form.GetType().GetField("buMaschMeldung", flags).GetValue(form)).Enabled);
				Assert.NotEmpty(kopieren);
				Assert.Equal(Enumerable.Repeat("Wollen Sie die aktuelle Maschine kopieren?", kopieren.Count), gefragt);
			}
			mandant.Db.nonquery("DELETE FROM maschine WHERE MASCHINENID=@m", new Parameter("m", maschine));
		}

		// Technologien, inactive resources: the dialog opens (its designer code switches off the select-all entries
		// before they were ever added) and its list offers "alle auswählen" and "alle abwählen" once.
		[Fact]
		public void InactiveResourcesDialogOffersSelectAllOnce()
		{
			using (PPS.Planung.Technologien.InaktiveRessourcenLöschenDialog dlg = new PPS.Planung.Technologien.InaktiveRessourcenLöschenDialog(new List<PPS.Planung.Technologien.PositionenUndCollections.TechnologiePositionRessourcenWrapper>()))
			{
				Control liste = (Control)dlg.GetType().GetField("lvPositionen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dlg);
				Assert.Equal(new[] { "Spalten anpassen", "alle auswählen", "alle abwählen" }, Rechtsklick(liste));
			}
		}

		// QMS > Prüfmittel: a test equipment item saved in edit mode is read back with number and name; the mask opens.
		[Fact]
		public void TestEquipmentIsSavedAndReadBack()
		{
			QMModul.OBRAVO.Prüfmittel pm = new QMModul.OBRAVO.Prüfmittel();
			pm.Bezeichnung = "Messschieber";
			pm.Save();
			pm.LeaveEditmode();
			QMModul.OBRAVO.Prüfmittel gelesen = new QMModul.OBRAVO.Prüfmittel(pm.ID);
			Assert.Equal("Messschieber", gelesen.Bezeichnung);
			Assert.Equal(pm.Nummer, gelesen.Nummer);
			Öffnen(() => new QMModul.OBRAVO.PrüfmittelFormular(false));
		}

		// QMS > Prüfmittel: a new item saved in the mask is listed at once (its save reloads the list through Neuladen).
		[Fact]
		public void SavedTestEquipmentIsListedAtOnce()
		{
			using (QMModul.OBRAVO.PrüfmittelFormular form = new QMModul.OBRAVO.PrüfmittelFormular(false))
			{
				form.Show();
				Application.DoEvents();
				BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
				typeof(QMModul.OBRAVO.PrüfmittelFormular).GetMethod("Neu", flags).Invoke(form, null);
				((Control)typeof(QMModul.OBRAVO.PrüfmittelFormular).GetField("tbBezeichnung", flags).GetValue(form)).Text = "Bügelmessschraube";
				Assert.True((bool)typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod("SpeichernAusführen", flags).Invoke(form, null));
				int id = form.AktPrüfmittel.ID;
				ListViewItem zeile = ((WindowsControlLibrary.SuchPanel)typeof(QMModul.OBRAVO.PrüfmittelFormular).GetField("ucPrüfmittelListe", flags).GetValue(form)).ActiveListView.FindByTag(id);
				Assert.NotNull(zeile);
				Assert.Contains("Bügelmessschraube", zeile.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(t => t.Text));
			}
		}

		// Produktion > Ressourcen > Maschinenpools / Arbeitskraftpools: the pool mask opens for both pool types.
		[Fact]
		public void PoolMasksOpen()
		{
			Öffnen(() => new PPS.Ressourcen.Pool.ResPoolFormular(PPS.Ressourcen.Pool.PoolTyp.MaschinenPool));
			Öffnen(() => new PPS.Ressourcen.Pool.ResPoolFormular(PPS.Ressourcen.Pool.PoolTyp.LohnPool));
		}

		// Produktion > Ressourcen > Arbeitskräfte
		[Fact]
		public void WorkerMaskOpens()
		{
			Öffnen(() => new PPS.Ressourcen.Mitarbeiter.ArbeitskraftFormular());
		}

		// Produktion > Ressourcen > Ressourcenkarten
		[Fact]
		public void ResourceCardDialogOpens()
		{
			Öffnen(() => new PPS.Ressourcen.RessLaufkarten.RessLaufkartenDialog());
		}

		// Produktion > Arbeitsvorbereitung > Verantwortungsbereiche
		[Fact]
		public void ResponsibilityAreasOpen()
		{
			Öffnen(() => new PPS.Planung.Technologien.Verantwortungsbereich.VerantwortungsBereichÜbersicht());
		}

		// Produktion > Fertigung > Einlagerungsverwaltung
		[Fact]
		public void StockEntryOfOrdersOpens()
		{
			Öffnen(() => new PPS.Fertigungsaufträge.Lagerverwaltung.EinlagerungsverwaltungFormular());
		}

		// Produktion > Fertigung > Materialentnahme-Korrektur (and Datei > Dienste)
		[Fact]
		public void MaterialWithdrawalCorrectionOpens()
		{
			Öffnen(() => new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeKorrekturFormular());
		}

		// QMS > Prüfpläne / Prüfaufträge: the masks open in normal mode (their data classes: ProduktionJobsTests).
		[Fact]
		public void TestPlanAndTestOrderMasksOpen()
		{
			Öffnen(() => new QMModul.OBRAVO.PrüfplanFormular(QMModul.OBRAVO.PlanFensterModus.Normal));
			Öffnen(() => new QMModul.OBRAVO.PrüfauftragFormular(QMModul.OBRAVO.PlanFensterModus.Normal));
		}

		// Datei > Dienste > PPS-Migration, PPS-Korrektur, Alte Fertigungsaufträge löschen, Korrektur Fremdleistungspositionen
		[Fact]
		public void ProductionServicesOpen()
		{
			Öffnen(() => new PPS.PPS_MigrationForm());
			Öffnen(() => new PPS.Korrektur.PPSKorrektur());
			Öffnen(() => new PPS.Fertigungsaufträge.FertigungsaufträgeLöschenDlg());
			Öffnen(() => new PPS.Planung.Technologien.FremdleistungenkorrekturDialog());
		}
		// Produktion > Arbeitsvorbereitung > Technologien
		[Fact]
		public void TechnologyMaskOpens()
		{
			Öffnen(() => new PPS.Planung.Technologien.TechnologieFormular());
		}

		// Produktion > Fertigung > BDE-Korrektur (the user holds the write right on role 56)
		[Fact]
		public void ShopFloorCorrectionOpens()
		{
			Öffnen(() => new PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog());
		}

		// Produktion > Fertigung > BDE-Korrektur: each time and quantity stands under its column's caption (Soll, Ist,
		// Aktuell) and right of its row's caption, in that row; no button covers a field.
		[Fact]
		public void ShopFloorCorrectionShowsValuesUnderTheirCaptions()
		{
			using (Form form = new PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog())
			{
				form.Show();
				Application.DoEvents();
				Func<Control, System.Drawing.Rectangle> ort = c => c.RectangleToScreen(c.ClientRectangle);
				// the part of a control one sees: inside each of its containers
				Func<Control, System.Drawing.Rectangle> sichtbar = c =>
				{
					System.Drawing.Rectangle r = ort(c);
					for (Control p = c.Parent; p != null; p = p.Parent)
						r.Intersect(p.RectangleToScreen(p.ClientRectangle));
					return r;
				};
				Func<string, Control> feld = name => (Control)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				string[] spalten = { "Soll", "Ist", "Akt" }, köpfe = { "Soll", "Ist", "Aktuell" };
				foreach (string gruppe in new[] { "groupBox1", "groupBox2" })
					foreach (string zeile in gruppe == "groupBox1" ? new[] { "Rüst", "Arbeiter", "Maschine" } : new[] { "Gutmenge", "Ausbring", "Nacharbeit", "Ausschuss" })
						for (int i = 0; i < 3; i++)
						{
							System.Drawing.Rectangle wert = ort(feld("uc" + spalten[i] + zeile)), links = ort(feld("la" + zeile));
							System.Drawing.Rectangle kopf = ort(Alle(feld(gruppe)).Find(c => c is Label && c.Text == köpfe[i]));
							Assert.True(kopf.Bottom <= wert.Top && wert.Left <= kopf.Left && kopf.Left < wert.Right, zeile + " " + köpfe[i] + ": " + kopf + " / " + wert);
							Assert.True(links.Right <= wert.Left && links.Top < wert.Bottom && wert.Top < links.Bottom, zeile + " " + köpfe[i] + ": " + links + " / " + wert);
						}
				List<Control> felder = Alle(form).FindAll(c => c.Visible && (c is WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl || c is ComboBox || c is TextBoxBase || c is ListView));
				foreach (Control knopf in Alle(form).FindAll(c => c is Button && c.Visible && !(c.Parent is WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl)))
					foreach (Control f in felder)
						Assert.False(sichtbar(knopf).IntersectsWith(sichtbar(f)), knopf.Text + " " + sichtbar(knopf) + " / " + f.Name + " " + sichtbar(f));
			}
		}

		private static List<Control> Alle(Control Wurzel)
		{
			List<Control> alle = new List<Control>();
			foreach (Control c in Wurzel.Controls)
			{
				alle.Add(c);
				alle.AddRange(Alle(c));
			}
			return alle;
		}

		// Produktion > Grobplanung: a rough plan of an order is saved with its dates and type and read back; the mask opens.
		[Fact]
		public void RoughPlanIsSavedAndReadBack()
		{
			int auftrag = mandant.Db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", "GP-1"), new Parameter("eStatus", 3), new Parameter("fpSollmenge", 10m));
			PPS.Planung.Kapazitätsplanung.GrobplanungDK plan = new PPS.Planung.Kapazitätsplanung.GrobplanungDK(auftrag, PPS.Planung.Kapazitätsplanung.Planungstyp.rückwärts);
			plan.Start = new DateTime(2026, 3, 2);
			plan.Ende = new DateTime(2026, 3, 20);
			plan.Save();
			PPS.Planung.Kapazitätsplanung.GrobplanungDK gelesen = new PPS.Planung.Kapazitätsplanung.GrobplanungDK(plan.ID);
			Assert.Equal(new DateTime(2026, 3, 2), gelesen.Start);
			Assert.Equal(new DateTime(2026, 3, 20), gelesen.Ende);
			Assert.Equal(PPS.Planung.Kapazitätsplanung.Planungstyp.rückwärts, gelesen.Typ);
			Öffnen(() => new PPS.Planung.Kapazitätsplanung.Grobplanung());
		}

		// Grobplanung: a position read back with its predecessor is saved again with that one predecessor (the save
		// inserted the stored dependency a second time, which the table's key refused).
		[Fact]
		public void RoughPlanPositionIsSavedAgainWithItsPredecessor()
		{
			DateTime tag = new DateTime(2026, 3, 2);
			int pos = mandant.Db.InsertValues_ID("GrobplanungPositionen", new Parameter("PosNr", 1), new Parameter("dateStart", tag), new Parameter("dateEnde", tag), new Parameter("dateRZEnde", tag), new Parameter("dateDZStart", tag));
			mandant.Db.InsertValues("GrobplanungAbhaengigePositionen", new Parameter("techPosID", 7), new Parameter("posID", pos));
			new PPS.Planung.Kapazitätsplanung.GrobplanungPosition(pos, true).Save();
			Assert.Equal("7", Convert.ToString(mandant.Db.getScalar("SELECT GROUP_CONCAT(TechPosID) FROM GrobplanungAbhaengigePositionen WHERE PosID=?", new Parameter("p", pos))));
		}

		// Arbeitsgänge: a step's time object copied for editing keeps its net ratios and labour share, so the
		// unchanged copy counts as identical.
		[Fact]
		public void CopiedTimeObjectKeepsRatiosAndLabourShare()
		{
			PPS.Planung.Zeitobjekt zeit = new PPS.Planung.Zeitobjekt();
			zeit.TSMaschNettoEnabled = true;
			zeit.TPmaschNettoRatioWerktag = 0.5m;
			zeit.FaktorLohnTS = 50;
			PPS.Planung.Zeitobjekt kopie = new PPS.Planung.Zeitobjekt(zeit);
			Assert.True(kopie.IsIdentical(zeit));
			Assert.Equal(50, kopie.FaktorLohnTS);
		}

		// Produktion > Einrichtung: the production set-up mask (the PPS.Einrichtung copy) opens.
		[Fact]
		public void ProductionSetupOpens()
		{
			Öffnen(() => new PPS.Einrichtung.PPSEinrichtungForm());
		}

		// Datei > Dienste > PPS-Korrektur: Reparieren deletes the reservations of a finished order that the list sums, and
		// keeps the order's other planning rows of that article.
		[Fact]
		public void CorrectionRepairKeepsPlanningRowsThatAreNoReservation()
		{
			int variante = mandant.Db.InsertValues_ID("varianten", new Parameter("aBez", "Korrekturteil"), new Parameter("aArtikelNummer", "K-1"));
			int auftrag = mandant.Db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", "K-1"), new Parameter("fpSollmenge", 5m),
				new Parameter("eStatus", WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Abgeschlossen.ID));
			foreach (var typ in new[] { WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.Reserviert, WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.Verfügt })
				mandant.Db.InsertValues("lagerplanung", new Parameter("VariantenID", variante), new Parameter("FertigungsAuftragID", auftrag),
					new Parameter("ePlanungstyp", typ.ID), new Parameter("fpMenge", 2m));
			using (Form form = new PPS.Korrektur.PPSKorrektur())
			{
				form.Show();
				Application.DoEvents();
				BindingFlags privat = BindingFlags.NonPublic | BindingFlags.Instance;
				form.GetType().GetMethod("FillMaterialReservierungenListView", privat).Invoke(form, new object[] { null, null, null });
				ListView liste = (ListView)form.GetType().GetField("lvMaterialReservierungen", privat).GetValue(form);
				Assert.Single(liste.Items);
				liste.Items[0].Selected = true;
				form.GetType().GetMethod("RepairSelectedMaterialReservierungen", privat).Invoke(form, null);
			}
			Assert.Equal(WaWi.Artikel.Lagerverwaltung.Lagerplanung.LagerplanungsTyp.Verfügt.ID,
				Convert.ToInt32(mandant.Db.getScalar("SELECT GROUP_CONCAT(ePlanungstyp) FROM lagerplanung WHERE FertigungsAuftragID=" + auftrag)));
		}
	}
}
