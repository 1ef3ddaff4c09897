using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Betriebskalender.SchichtModell;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>A client database of its own, made from the shipped schema, with the test account logged in.</summary>
	public sealed class ProduktionLogistikFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_prodlog");

		public ProduktionLogistikFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			datenbank.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Produktion-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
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

	public class ProduktionLogistikTests : IClassFixture<ProduktionLogistikFixture>
	{
		private readonly ProduktionLogistikFixture mandant;

		public ProduktionLogistikTests(ProduktionLogistikFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			return (T)Objekt.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Objekt);
		}

		private long Anzahl(string Sql, params Parameter[] Werte)
		{
			return Convert.ToInt64(mandant.Db.getScalar(Sql, Werte));
		}

		// Arbeitsgänge: the material list's "Neu: Stückliste" is the mask's own entry (miStückliste_Click),
		// once; without a step in edit mode it opens nothing.
		[Fact]
		public void WorkStepMaterialMenuImportsThroughTheMask()
		{
			using (PPS.Planung.Arbeitsgänge.ArbeitsgangFormular form = new PPS.Planung.Arbeitsgänge.ArbeitsgangFormular())
			{
				MenuItem eintrag = Feld<MenuItem>(form, "miStückliste");
				ContextMenu menü = Feld<Control>(form, "lvMaterial").ContextMenu;
				Assert.Same(menü, eintrag.Parent);
				Assert.Single(menü.MenuItems.Cast<MenuItem>().Where(m => m.Text == eintrag.Text));
				eintrag.PerformClick();
				Assert.Empty(Application.OpenForms.Cast<Form>().Where(f => f.Modal));
			}
		}

		// Schichtpläne: a model made with Neu, its week filled in the shift list and saved; Kopieren gives a
		// second model with the same shifts; a model without assignments is deleted with its layout.
		[Fact]
		public void ShiftModelIsMadeCopiedAndDeletedInTheMask()
		{
			// Shift 1 is the standard shift (shown as '0'); the model uses the next one.
			mandant.Db.InsertValues("betriebskalender", new Parameter("BetriebskalendarID", 1), new Parameter("aBezeichnung", "Standard"));
			int früh = mandant.Db.InsertValues_ID("betriebskalender", new Parameter("aBezeichnung", "Früh"), new Parameter("1_Arbeitstag", 1), new Parameter("2_Arbeitstag", 1));
			using (SchichtModellFormular maske = new SchichtModellFormular(mandant.User))
			{
				maske.Show();
				maske.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(maske, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				maske.GetType().GetMethod("buNeu_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(maske, new object[] { null, EventArgs.Empty });
				Feld<TextBox>(maske, "tbBezeichnung").Text = "Tagdienst";
				ListView schichten = Feld<ListView>(maske, "lvSchichten");
				schichten.Items[0].Tag = new[] { früh, früh, 0, 0, 0, 0, 0 };
				Feld<Button>(maske, "buSpeichern").PerformClick();
				SchichtModell modell = maske.GewaehlterSchichtModell;
				Assert.Equal("Tagdienst", new SchichtModell(modell.ID).Bezeichnung);
				Assert.Equal(2, Anzahl("SELECT COUNT(*) FROM modellaufbau WHERE SchichtModellID=? AND SchichtID=?", new Parameter("m", modell.ID), new Parameter("s", früh)));

				Feld<Button>(maske, "buKopieren").PerformClick();
				SchichtModell kopie = maske.GewaehlterSchichtModell;
				Assert.NotEqual(modell.ID, kopie.ID);
				Assert.Equal("Tagdienst", new SchichtModell(kopie.ID).Bezeichnung);
				Assert.Equal(2, Anzahl("SELECT COUNT(*) FROM modellaufbau WHERE SchichtModellID=? AND WochenNummer=1 AND WochenTag IN (1,2)", new Parameter("m", kopie.ID)));
				Assert.Equal("F", schichten.Items[0].SubItems[1].Text);

				// A day cleared in the list (right click: -1) is deleted from the copy's layout on save.
				((int[])schichten.Items[0].Tag)[1] = -1;
				kopie.SetModified();
				Feld<Button>(maske, "buSpeichern").PerformClick();
				Assert.Equal(1, Anzahl("SELECT COUNT(*) FROM modellaufbau WHERE SchichtModellID=?", new Parameter("m", kopie.ID)));
				Assert.Equal(2, Anzahl("SELECT COUNT(*) FROM modellaufbau WHERE SchichtModellID=?", new Parameter("m", modell.ID)));

				kopie.Delete();
				Assert.Equal(0, Anzahl("SELECT COUNT(*) FROM schichtmodell WHERE SchichtModellID=?", new Parameter("m", kopie.ID)));
				Assert.Equal(0, Anzahl("SELECT COUNT(*) FROM modellaufbau WHERE SchichtModellID=?", new Parameter("m", kopie.ID)));
				maske.Close();
			}
		}
	
		// Hilfe > Lizenzdatei: without a key the stand-in gives no C2V and takes no licence file; the screen
		// says so and writes no file.
		[Fact]
		public void LicenceFileScreenReportsTheKeyRefusingC2VAndLicenceFile()
		{
			string datei = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".c2v");
			using (CallaTia.LizenzForm form = new CallaTia.LizenzForm(null))
			{
				Assert.Contains("keine Schlüsselinformation (C2V)", form.C2VSpeichern(datei));
				Assert.False(System.IO.File.Exists(datei));
				Assert.Contains("nicht eingespielt", form.LizenzdateiEinspielen(datei));
			}
		}
	
		// Logistik > Einrichtung: the newer mask; without the VDA licence its VDA tab is gone, and its save
		// writes the delivery-call archive path the VDA import reads (GetLieferabrufArchivPfad).
		[Fact]
		public void LogisticsSetupMaskSavesTheDeliveryCallArchivePath()
		{
			DB_Connection db = mandant.Db;
			int dienst = db.InsertValues_ID("transportdienste", new Parameter("aBezeichnung", "Spedition Süd"));
			int art = db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dienst), new Parameter("aBezeichnung", "Paket"));
			db.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 7), new Parameter("Jahr", DateTime.Today.Year));
			int packer = db.InsertValues_ID("personal", new Parameter("aName", "Packer"), new Parameter("UJahresabschlussID", 7));
			db.nonquery("DELETE FROM logistikeinrichtung");
			db.InsertValues("logistikeinrichtung", new Parameter("TransportDienstID", dienst), new Parameter("TransportArtID", art), new Parameter("PackerID", packer));
			using (Logistik.LogistikEinrichtungFormular form = new Logistik.LogistikEinrichtungFormular())
			{
				Assert.DoesNotContain(Feld<TabPage>(form, "tpVDA"), Feld<TabControl>(form, "tcLogistikeinrichtung").TabPages.Cast<TabPage>());
				MethodInfo schritt(string Name) => typeof(Logistik.LogistikEinrichtungFormular).GetMethod(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
				schritt("Bearbeiten").Invoke(form, null);
				Feld<TextBox>(form, "tbLieferabrufArchivPfad").Text = "L:\\abrufe\\";
				schritt("DatensatzWurdeVerändert").Invoke(form, null);
				Assert.True((bool)schritt("Speichern").Invoke(form, null));
			}
			Assert.Equal("L:\\abrufe\\", Logistik.LogistikEinrichtung.GetLieferabrufArchivPfad());
			Assert.Equal(packer, Logistik.LogistikEinrichtung.StandardPacker().ID);
		}
	
		/// <summary>
		/// A released order (number Nummer, target 100 pieces) with its main position and one work step "10"
		/// (own work, target time 60 min) as the order mask stores them; returns the work step's position ID.
		/// </summary>
		private int EingesteuerterAuftrag(string Nummer)
		{
			DB_Connection db = mandant.Db;
			if (Anzahl("SELECT COUNT(*) FROM ppseinheit") == 0)
			{
				db.InsertValues("ppseinheit", new Parameter("EinheitID", 1), new Parameter("KategorieID", 1), new Parameter("fpFaktor", 1m),
					new Parameter("bDefault", true), new Parameter("aBez", "Stück"), new Parameter("aEinheitenzeichen", "Stk"));
				db.InsertValues("ppseinheit", new Parameter("EinheitID", 11), new Parameter("KategorieID", 2), new Parameter("fpFaktor", 1m),
					new Parameter("bDefault", true), new Parameter("aBez", "Minute"), new Parameter("aEinheitenzeichen", "min"));
				WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
			}
			int tech = db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", Nummer), new Parameter("KopieNummer", 1), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 1));
			int ag = db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-" + Nummer), new Parameter("aBezeichnung", "Biegen"),
				new Parameter("bEigenleistbar", 1), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 1), new Parameter("fpDurchschnittDauerWE", 11));
			db.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", ag), new Parameter("fpRuestzeitWE", 11), new Parameter("fpDurchlaufzeitWE", 11),
				new Parameter("fpDurchlaufzeitMaschWE", 11), new Parameter("fpTransportzeitWE", 11), new Parameter("fpLiegezeitWE", 11));
			int auftrag = db.InsertValues_ID("fertigungsauftrag", new Parameter("TechnologieID", tech), new Parameter("aAuftragnummer", Nummer),
				new Parameter("fpSollmenge", 100m), new Parameter("fpSollmengeWE", 1), new Parameter("fpZusatzmengeWE", 1), new Parameter("fpMinSollmengeWE", 1), new Parameter("fpAusschussWE", 1),
				new Parameter("eStatus", WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert.ID), new Parameter("eArt", WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.ID),
				new Parameter("Bearbeiter", mandant.User.ID), new Parameter("ErstelltVon", mandant.User.ID), new Parameter("dateAngelegt", DateTime.Now));
			int haupt = 0;
			foreach (bool hauptposition in new[] { true, false })
			{
				int id = db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("OberPositionID", hauptposition ? (object)DBNull.Value : haupt),
					new Parameter("KomponentenID", hauptposition ? tech : ag), new Parameter("aPositionsNummer", hauptposition ? "1" : "10"),
					new Parameter("eTyp", (hauptposition ? WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie : WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang).ID),
					new Parameter("fpSollmenge", 100m), new Parameter("fpSollzeit", hauptposition ? 0m : 60m), new Parameter("fpSollmengeWE", 1), new Parameter("fpIstmengeWE", 1), new Parameter("fpMehrarbeitWE", 1),
					new Parameter("fpNacharbeitWE", 1), new Parameter("fpAusschussWE", 1), new Parameter("fpEingelagertWE", 1), new Parameter("fpEntnahmeWE", 1),
					new Parameter("fpMengeEFWE", 1), new Parameter("fpMengeFFWE", 1), new Parameter("fpMengeLagerWE", 1), new Parameter("fpSeriennrMengeWE", 1),
					new Parameter("fpSollmengeOhneAusschussWE", 1), new Parameter("fpRuestzeitIstWE", 11), new Parameter("fpRuestzeitSollWE", 11),
					new Parameter("fpSollzeitWE", 11), new Parameter("fpIstzeitWE", 11), new Parameter("fpSollzeitMaschineWE", 11), new Parameter("fpIstzeitMaschineWE", 11));
				if (hauptposition)
					haupt = id;
				else
					return id;
			}
			return 0;
		}

		// Betriebsdatenerfassung: the quick entry finds the released order's work step and books through the
		// BDE dialog: 40 reported with 2 scrap and 30 min of the worker reach the position (MengenMelden,
		// ZeitErfassen) and its history.
		[Fact]
		public void ShopFloorEntryBooksThroughTheBdeDialog()
		{
			int position = EingesteuerterAuftrag("47110");
			int header = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-B1"), new Parameter("TypID", (int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft));
			int detail = mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m));
			int arbeitskraft = mandant.Db.InsertValues_ID("arbeitskraft", new Parameter("RessourcenHeaderID", header), new Parameter("DetailID", detail));
			using (PPS.Fertigungsaufträge.Schnellerfassung form = new PPS.Fertigungsaufträge.Schnellerfassung())
			{
				form.Eingeben("47110", "10");
				PPS.Fertigungsaufträge.FertigungsauftragPosition fap = form.Position();
				Assert.Equal(position, fap.ID);
				using (PPS.Fertigungsaufträge.BDE.BDEDialog dlg = new PPS.Fertigungsaufträge.BDE.BDEDialog(fap, null, fap.FEAuftrag))
				{
					dlg.Show();
					Feld<PPS.Ressourcen.RessourcenPicker>(dlg, "ucMitarbeiter").Ressource = new PPS.Ressourcen.Mitarbeiter.Arbeitskraft(arbeitskraft);
					Feld<WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl>(dlg, "ucZurückgemeldet").Wert = 40m;
					Feld<WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl>(dlg, "ucAusschuss").Wert = 2m;
					Feld<WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl>(dlg, "ucZeit").Wert = 30m;
					dlg.GetType().GetMethod("buCommit_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
					Assert.Equal(DialogResult.OK, dlg.DialogResult);
				}
			}
			Assert.Equal(38m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpIstmenge FROM fertigungsauftragsposition WHERE PositionID=?", new Parameter("p", position))));
			Assert.Equal(2m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpAusschuss FROM fertigungsauftragsposition WHERE PositionID=?", new Parameter("p", position))));
			Assert.Equal(30m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpIstzeit FROM fertigungsauftragsposition WHERE PositionID=?", new Parameter("p", position))));
			Assert.True(Anzahl("SELECT COUNT(*) FROM arbeitsgangstatus WHERE PositionID=?", new Parameter("p", position)) >= 2);
		}
	
		// Betriebsdatenerfassung: 40 reported, rework and scrap left at their preset 0,1: only the good quantity is booked,
		// no rework or scrap on the position, no rework history row.
		[Fact]
		public void UntouchedReworkAndScrapAreNotBooked()
		{
			int position = EingesteuerterAuftrag("47130");
			int header = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-B2"), new Parameter("TypID", (int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft));
			int arbeitskraft = mandant.Db.InsertValues_ID("arbeitskraft", new Parameter("RessourcenHeaderID", header), new Parameter("DetailID", mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m))));
			PPS.Fertigungsaufträge.FertigungsauftragPosition fap;
			using (PPS.Fertigungsaufträge.Schnellerfassung form = new PPS.Fertigungsaufträge.Schnellerfassung())
			{
				form.Eingeben("47130", "10");
				fap = form.Position();
			}
			using (PPS.Fertigungsaufträge.BDE.BDEDialog dlg = new PPS.Fertigungsaufträge.BDE.BDEDialog(fap, null, fap.FEAuftrag))
			{
				dlg.Show();
				Feld<PPS.Ressourcen.RessourcenPicker>(dlg, "ucMitarbeiter").Ressource = new PPS.Ressourcen.Mitarbeiter.Arbeitskraft(arbeitskraft);
				Feld<WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl>(dlg, "ucZurückgemeldet").Wert = 40m;
				Feld<WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl>(dlg, "ucZeit").Wert = 30m;
				dlg.GetType().GetMethod("buCommit_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
			}
			Assert.Equal(40m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpIstmenge FROM fertigungsauftragsposition WHERE PositionID=?", new Parameter("p", position))));
			Assert.Equal(0, Anzahl("SELECT COUNT(*) FROM fertigungsauftragsposition WHERE AuftragID=(SELECT AuftragID FROM fertigungsauftragsposition WHERE PositionID=?) AND (fpNacharbeit<>0 OR fpAusschuss<>0)", new Parameter("p", position)));
			Assert.Equal(0, Anzahl("SELECT COUNT(*) FROM arbeitsgangstatus WHERE PositionID=? AND eStatus=?", new Parameter("p", position), new Parameter("s", PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Nacharbeit.ID)));
		}
	
		// Maschinen > Aufträge > Zeitmeldung, "Zeiterfassung abschließen" with the right (its dialog in the edit
		// mode), a double-click on a time recording: the BDE dialog books it as the BDE menu does, without a box, and closes
		// (handed no order, it boxed "Object reference not set …" after the commit and stayed open).
		[Fact]
		public void ClosingATimeRecordingBooksAsTheBdeMenuDoes()
		{
			int position = EingesteuerterAuftrag("47150");
			int header = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-B5"), new Parameter("TypID", (int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft));
			int arbeitskraft = mandant.Db.InsertValues_ID("arbeitskraft", new Parameter("RessourcenHeaderID", header), new Parameter("DetailID", mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m))));
			mandant.Db.nonquery("UPDATE fertigungsauftragsposition SET fpSollmengeOhneAusschuss=100 WHERE PositionID=?", new Parameter("p", position));
			mandant.Db.InsertValues("fertigungsauftragpositionzeiterfassung", new Parameter("PositionID", position), new Parameter("Mitarbeiter", arbeitskraft.ToString()), new Parameter("TSLohnSec", 600m));
			PPS.Fertigungsaufträge.FertigungsauftragPosition fap;
			using (PPS.Fertigungsaufträge.Schnellerfassung form = new PPS.Fertigungsaufträge.Schnellerfassung())
			{
				form.Eingeben("47150", "10");
				fap = form.Position();
			}
			System.Collections.Generic.List<string> gesehen = new System.Collections.Generic.List<string>();
			bool gemeldet = false, fertig = false;
			using (PPS.Fertigungsaufträge.BDE.ZeiterfassungAbschließenDlg dlg = new PPS.Fertigungsaufträge.BDE.ZeiterfassungAbschließenDlg(fap, null, null, "47150", true))
			using (Timer timer = new Timer { Interval = 200 })
			{
				// the BDE dialog is filled and OK'd once (its boxes noted and closed); left open after that, it is cancelled
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
						if (f.GetType().Name == "MessageBoxForm")
						{
							gesehen.Add(Meldungen.Text(f));
							f.Close();
						}
						else if (f is PPS.Fertigungsaufträge.BDE.BDEDialog bde && fertig)
						{
							gesehen.Add("BDE-Dialog offen");
							bde.DialogResult = DialogResult.Cancel;
						}
						else if (f is PPS.Fertigungsaufträge.BDE.BDEDialog neu && !gemeldet)
						{
							gemeldet = true;
							Feld<WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl>(neu, "ucZurückgemeldet").Wert = 40m;
							neu.BeginInvoke(new MethodInvoker(delegate
							{
								neu.GetType().GetMethod("buCommit_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(neu, new object[] { null, EventArgs.Empty });
								fertig = true;
							}));
						}
				};
				dlg.Show();
				Feld<ListView>(dlg, "lvZeiterfassung").Items[0].Selected = true;
				timer.Start();
				dlg.GetType().GetMethod("lvZeiterfassung_ItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
				timer.Stop();
			}
			Assert.True(gemeldet);
			Assert.Empty(gesehen);
			Assert.Equal(40m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpIstmenge FROM fertigungsauftragsposition WHERE PositionID=?", new Parameter("p", position))));
			Assert.Equal(0, Anzahl("SELECT COUNT(*) FROM fertigungsauftragpositionzeiterfassung WHERE PositionID=?", new Parameter("p", position)));
		}

		// Betriebsdatenerfassung with rework 0,5, then BDE-Korrektur of the order: the rework row of the history keeps 0,5
		// (arbeitsgangstatus.Positionen holds a quantity), so the reported sums match the work step and no automatic
		// correction is offered ("Bei ein oder mehreren Arbeitsgängen stimmt die Summe …").
		[Fact]
		public void ReworkOfHalfAPieceIsKeptAndTheCorrectionFindsTheSumsMatching()
		{
			int position = EingesteuerterAuftrag("47140");
			// the work step on its step of the order's routing (the correction lists the steps of the routing)
			int techPos = mandant.Db.InsertValues_ID("techposition", new Parameter("TECHNOLOGIEID", mandant.Db.getScalar("SELECT f.TechnologieID FROM fertigungsauftrag f JOIN fertigungsauftragsposition p ON p.AuftragID=f.AuftragID WHERE p.PositionID=?", new Parameter("p", position))),
				new Parameter("KomponentID", mandant.Db.getScalar("SELECT KomponentenID FROM fertigungsauftragsposition WHERE PositionID=?", new Parameter("p", position))), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1));
			mandant.Db.nonquery("UPDATE fertigungsauftragsposition SET TechPosID=? WHERE PositionID=?", new Parameter("t", techPos), new Parameter("p", position));
			int header = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-B3"), new Parameter("TypID", (int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft));
			int arbeitskraft = mandant.Db.InsertValues_ID("arbeitskraft", new Parameter("RessourcenHeaderID", header), new Parameter("DetailID", mandant.Db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m))));
			PPS.Fertigungsaufträge.FertigungsauftragPosition fap;
			using (PPS.Fertigungsaufträge.Schnellerfassung form = new PPS.Fertigungsaufträge.Schnellerfassung())
			{
				form.Eingeben("47140", "10");
				fap = form.Position();
			}
			using (PPS.Fertigungsaufträge.BDE.BDEDialog dlg = new PPS.Fertigungsaufträge.BDE.BDEDialog(fap, null, fap.FEAuftrag))
			{
				dlg.Show();
				Feld<PPS.Ressourcen.RessourcenPicker>(dlg, "ucMitarbeiter").Ressource = new PPS.Ressourcen.Mitarbeiter.Arbeitskraft(arbeitskraft);
				Feld<WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl>(dlg, "ucZurückgemeldet").Wert = 40m;
				Feld<WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl>(dlg, "ucNacharbeit").Wert = 0.5m;
				dlg.GetType().GetMethod("buCommit_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
				Assert.Equal(DialogResult.OK, dlg.DialogResult);
			}
			Assert.Equal(0.5m, Convert.ToDecimal(mandant.Db.getScalar("SELECT Positionen FROM arbeitsgangstatus WHERE PositionID=? AND eStatus=?", new Parameter("p", position),
				new Parameter("s", PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Nacharbeit.ID))));
			bool angeboten = false;
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is PPS.Fertigungsaufträge.BDE.BDEKorrekturArbeitsgangAutoKorrekturDialog).ToList())
					{
						angeboten = true;
						f.Close();
					}
				};
				timer.Start();
				using (PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog korrektur = new PPS.Fertigungsaufträge.BDE.BDEKorrekturDialog(new PPS.Fertigungsaufträge.Fertigungsauftrag(fap.FEAuftrag.ID), false))
					Assert.False(angeboten);
			}
		}
	
		// Materialentnahme-Korrektur: the correction form lists a released order with material whose withdrawal
		// was never booked (no requested start, not scheduled); once it has a requested start it is no longer listed.
		[Fact]
		public void MaterialCorrectionListsReleasedOrdersWithoutBookedWithdrawal()
		{
			int position = EingesteuerterAuftrag("47120");
			int auftrag = Convert.ToInt32(mandant.Db.getScalar("SELECT AuftragID FROM fertigungsauftragsposition WHERE PositionID=?", new Parameter("p", position)));
			mandant.Db.InsertValues("fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("OberPositionID", position), new Parameter("aPositionsNummer", "10.1"),
				new Parameter("eTyp", WindowsControlLibrary.Interfaces.FAPositionsTyp.Material.ID), new Parameter("fpSollmenge", 200m));
			mandant.Db.nonquery("UPDATE fertigungsauftrag SET dateEingesteuert=NOW() WHERE AuftragID=?", new Parameter("a", auftrag));
			Func<bool> gelistet = () =>
			{
				using (PPS.Fertigungsaufträge.MaterialEntnahmeKorrekturForm form = new PPS.Fertigungsaufträge.MaterialEntnahmeKorrekturForm())
					return Feld<ListView>(form, "lvFA").Items.Cast<ListViewItem>().Any(i => (int)i.Tag == auftrag);
			};
			Assert.True(gelistet());
			mandant.Db.nonquery("UPDATE fertigungsauftrag SET dateWunschStart=NOW() WHERE AuftragID=?", new Parameter("a", auftrag));
			Assert.False(gelistet());
		}
	
		// Logistik > Versand: a parcel saved in the mask to a delivery note takes packer and shipping method of the
		// Logistik set-up and the note's delivery address; sent, its shipment carries the method's carrier.
		[Fact]
		public void ParcelTakesTheSetupDefaultsAndTheCarrierOnShipping()
		{
			DB_Connection db = mandant.Db;
			int dienst = db.InsertValues_ID("transportdienste", new Parameter("aBezeichnung", "Paketdienst"));
			int art = db.InsertValues_ID("transportarten", new Parameter("glTransportdienstID", dienst), new Parameter("aBezeichnung", "Express"));
			db.nonquery("DELETE FROM logistikeinrichtung");
			db.InsertValues("logistikeinrichtung", new Parameter("TransportDienstID", dienst), new Parameter("TransportArtID", art), new Parameter("PackerID", 42));
			int anschrift = db.InsertValues_ID("anschrift", new Parameter("aOrt", "Ulm"));
			db.InsertValues("einkaufbeleg", new Parameter("BelegNummer", "7701"), new Parameter("BelegTyp", (int)WindowsControlLibrary.Belege.BelegTyp.Lieferschein),
				new Parameter("StandardlieferanschriftID", anschrift));
			using (WaWi.Pakete.PaketeFormular form = new WaWi.Pakete.PaketeFormular())
			{
				MethodInfo schritt(string Name) => typeof(WaWi.Pakete.PaketeFormular).GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
				schritt("Neu").Invoke(form, null);
				Feld<TextBox>(form, "tbBeleg").Text = "7701";
				Assert.True((bool)schritt("Speichern").Invoke(form, null));
				WaWi.Pakete.Paket paket = Feld<WaWi.Pakete.Paket>(form, "paket");
				Assert.Equal(1, Anzahl("SELECT COUNT(*) FROM pakete WHERE PaketID=? AND PackerID=42 AND TransportArtID=? AND AnschriftID=?",
					new Parameter("p", paket.ID), new Parameter("a", art), new Parameter("s", anschrift)));
				form.GetType().GetMethod("Editiermodus", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(bool) }, null).Invoke(form, new object[] { false });
				// the right to send given by hand: the mask's licence check taken out
				typeof(WindowsControlLibrary.ZephirBaseForm).GetField("lizenzTypen", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new CallaTia.LizenzTyp[0]);
				form.Versenden();
				Assert.Equal(dienst, Convert.ToInt32(db.getScalar("SELECT s.TransportdienstID FROM sendung s JOIN pakete p ON p.SendungID=s.SendungID WHERE p.PaketID=?", new Parameter("p", paket.ID))));
			}
		}
	
		// Logistik > Versand: a click ticks "nur offene Pakete" and the list shows the open parcels only; in the edit mode
		// of a new parcel a click unticks it and the list shows all again.
		[Fact]
		public void OpenParcelsFilterIsTickedAndTheListFollows()
		{
			foreach (bool versendet in new[] { false, true })
				mandant.Db.InsertValues("pakete", new Parameter("BelegID", 7702), new Parameter("bVersendet", versendet));
			using (WaWi.Pakete.PaketeFormular form = new WaWi.Pakete.PaketeFormular())
			{
				CheckBox filter = Feld<CheckBox>(form, "cbNurOffene");
				ListView liste = Feld<ListView>(form, "lvPakete");
				MethodInfo klick = typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
				klick.Invoke(filter, new object[] { EventArgs.Empty });
				Assert.True(filter.Checked);
				Assert.Equal(Anzahl("SELECT COUNT(*) FROM pakete WHERE bVersendet=0"), liste.Items.Count);
				typeof(WaWi.Pakete.PaketeFormular).GetMethod("Neu", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
				klick.Invoke(filter, new object[] { EventArgs.Empty });
				Assert.False(filter.Checked);
				Assert.Equal(Anzahl("SELECT COUNT(*) FROM pakete"), liste.Items.Count);
			}
		}
	
		// Logistik > Fahrtenbuch: a trip entered on the mask with a route and a journey; the route sets its places
		// and the end mileage (start plus distance), the trip is saved with both.
		[Fact]
		public void TripEnteredWithRouteAndJourneyKeepsBoth()
		{
			Logistik.Fuhrpark.Fahrzeug fz = new Logistik.Fuhrpark.Fahrzeug(mandant.User) { Fahrzeugnr = "FZ-8", Marke = "Opel", Kennzeichen = "UL-8", AnfangsKm = 1000m };
			fz.Save();
			Logistik.Tools.Route route = new Logistik.Tools.Route(mandant.User) { aRoute = "UL-M", VonOrt = "Ulm", VonPLZ = "89073", NachOrt = "München", NachPLZ = "80331", Entfernung = 150m };
			route.Save();
			Logistik.Reisen.Reise reise = new Logistik.Reisen.Reise(mandant.User) { Nummer = "R-8", ReiseName = "Kundenbesuch" };
			reise.Save();
			using (Logistik.Fahrtenbücher.FahrtenbuchFormular form = new Logistik.Fahrtenbücher.FahrtenbuchFormular())
			{
				MethodInfo schritt(string Name) => typeof(Logistik.Fahrtenbücher.FahrtenbuchFormular).GetMethod(Name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
				ComboBox fahrzeuge = Feld<ComboBox>(form, "cobFahrzeug");
				fahrzeuge.SelectedItem = fahrzeuge.Items.Cast<object>().First(e => e.ToString().StartsWith("FZ-8"));
				schritt("Neu").Invoke(form, null);
				ComboBox routen = Feld<ComboBox>(form, "cobRoute"), reisen = Feld<ComboBox>(form, "cobReise");
				routen.SelectedItem = routen.Items.Cast<object>().First(e => e.ToString() == "UL-M");
				typeof(Logistik.Fahrtenbücher.FahrtenbuchFormular).GetMethod("cobRoute_SelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
				reisen.SelectedItem = reisen.Items.Cast<object>().First(e => e.ToString().StartsWith("R-8"));
				Feld<ComboBox>(form, "cobNutzung").SelectedIndex = 0;
				Feld<TextBox>(form, "tbFahrerName").Text = "Maier";
				Feld<TextBox>(form, "tbFahrerVorname").Text = "Eva";
				Assert.Equal("München", Feld<TextBox>(form, "tbNachOrt").Text);
				Assert.True((bool)schritt("Speichern").Invoke(form, null));
			}
			Assert.Equal(1, Anzahl("SELECT COUNT(*) FROM fahrtenbuch WHERE FahrzeugID=? AND FahrzeugRouteID=? AND ReiseID=? AND aNachOrt='München' AND fpKmStandEnde=fpKmStandAnfang+150",
				new Parameter("f", fz.ID), new Parameter("r", route.ID), new Parameter("e", reise.ID)));
		}

		// Materialentnahme-Korrektur (DispoLöschen): undoing one order's allocation books a counter-entry for that
		// order's withdrawal only; the withdrawal of another order gets none.
		[Fact]
		public void UndoingAnAllocationCountersThatOrdersWithdrawalsOnly()
		{
			int[] positionen = new[] { "47160", "47161" }.Select(EingesteuerterAuftrag).ToArray();
			int[] auftraege = positionen.Select(p => Convert.ToInt32(mandant.Db.getScalar("SELECT AuftragID FROM fertigungsauftragsposition WHERE PositionID=?", new Parameter("p", p)))).ToArray();
			mandant.Db.nonquery("UPDATE fertigungsauftrag SET eStatus=? WHERE AuftragID=?", new Parameter("s", WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Erstellt.ID), new Parameter("a", auftraege[0]));
			for (int i = 0; i < 2; i++)
				mandant.Db.InsertValues("entnahmeeinlagerungzuo", new Parameter("PositionID", positionen[i]), new Parameter("AuftragID", auftraege[i]), new Parameter("LagerplatzID", 1),
					new Parameter("bEntnahme", true), new Parameter("bDurchgefuehrt", 1), new Parameter("fpMenge", 2m), new Parameter("fpMengeWE", 1), new Parameter("dateEintrag", DateTime.Now));
			PPS.Fertigungsaufträge.Disposition.Programmgesteuert.DispoLöschen.Löschen(new PPS.Fertigungsaufträge.Fertigungsauftrag(auftraege[0]), false, true);
			Assert.Equal(2, Anzahl("SELECT COUNT(*) FROM entnahmeeinlagerungzuo WHERE AuftragID=?", new Parameter("a", auftraege[0])));
			Assert.Equal(1, Anzahl("SELECT COUNT(*) FROM entnahmeeinlagerungzuo WHERE AuftragID=?", new Parameter("a", auftraege[1])));
		}

		// Einlagerungsverwaltung, batch numbers counted by the generator: 25 pieces in steps of 10 get batches of 10, 10
		// and 5, each with a number of its own.
		[Fact]
		public void GeneratedBatchesGetNumbersOfTheirOwn()
		{
			if (Anzahl("SELECT COUNT(*) FROM laufendenummern WHERE aBez='aChargenNr'") == 0)
				mandant.Db.InsertValues("laufendenummern", new Parameter("aBez", "aChargenNr"), new Parameter("aWert", ""));
			var chargen = PPS.Fertigungsaufträge.Lagerverwaltung.NummernvergabeDialog.Chargennummer_Generator("", 25m, 10, false, out _);
			Assert.Equal(new[] { 10m, 10m, 5m }, chargen.Select(c => c.Menge));
			Assert.Equal(3, chargen.Select(c => c.Charge).Distinct().Count());
		}

		// A finished position's withdrawals archived (Entnahmevorschlag.InArchiviertenEintragUmwandeln): only what was copied
		// into the archive leaves the live tables; a suggestion without its material line and a planned withdrawal stay.
		[Fact]
		public void ArchivingRemovesOnlyWhatWasArchived()
		{
			int fap = new Random().Next(1000000, 2000000);
			int material = mandant.Db.InsertValues_ID("techposmatzuordnung", new Parameter("aArtikelbezeichnung", "Blech"));
			foreach (int matPos in new[] { material, 0 })
				mandant.Db.InsertValues("entnahmevorschlag", new Parameter("FapID", fap), new Parameter("MatPosID", matPos), new Parameter("fpMenge", 2m),
					new Parameter("fpMengeWE", 1), new Parameter("LagerplatzID", 1));
			foreach (int status in new[] { 1, 3 })
				mandant.Db.InsertValues("entnahmeeinlagerungzuo", new Parameter("PositionID", fap), new Parameter("bEntnahme", true), new Parameter("bDurchgefuehrt", status),
					new Parameter("fpMenge", 2m), new Parameter("fpMengeWE", 1), new Parameter("entnahmeVorschlagID", DBNull.Value), new Parameter("LagerplatzID", 1), new Parameter("dateEintrag", DateTime.Now));
			Assert.True(PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag.InArchiviertenEintragUmwandeln(fap));
			Assert.Equal(0, Anzahl("SELECT COUNT(*) FROM entnahmevorschlag WHERE FapID=? AND MatPosID=?", new Parameter("f", fap), new Parameter("m", material)));
			Assert.Equal(1, Anzahl("SELECT COUNT(*) FROM entnahmevorschlag WHERE FapID=? AND MatPosID=0", new Parameter("f", fap)));
			Assert.Equal(1, Anzahl("SELECT COUNT(*) FROM entnahmeeinlagerungzuo WHERE PositionID=? AND bDurchgefuehrt=3", new Parameter("f", fap)));
		}
	}
}
