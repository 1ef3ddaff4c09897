using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Logistik.Fahrtenbücher;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>A client database of its own (material slips, log book, routes, journeys), made from the shipped schema.</summary>
	public sealed class MaterialscheinFahrtenFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_matfahrt");

		public MaterialscheinFahrtenFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Fahrten-Test"), new Parameter("SprachID", 1));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class MaterialscheinFahrtenTests : IClassFixture<MaterialscheinFahrtenFixture>
	{
		private readonly MaterialscheinFahrtenFixture mandant;

		public MaterialscheinFahrtenTests(MaterialscheinFahrtenFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Name);
		}

		private object Wert(string Sql, params Parameter[] Werte) => mandant.Db.getScalar(Sql, Werte);

		/// <summary>A saved trip of the vehicle from Ulm to Mannheim (addresses of its own), with usage, driver and remark.</summary>
		private int Fahrt(int Fahrzeug, int Nutzung, string Fahrer, string Bemerkung, DateTime Abfahrt)
		{
			int von = mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Ulm"), new Parameter("aPLZ", "89073"));
			int nach = mandant.Db.InsertValues_ID("anschrift", new Parameter("aOrt", "Mannheim"), new Parameter("aPLZ", "68159"));
			return mandant.Db.InsertValues_ID("fahrtenbuch", new Parameter("FahrzeugID", Fahrzeug), new Parameter("NutzungsID", Nutzung), new Parameter("aFahrerName", Fahrer),
				new Parameter("aFahrerVorname", "Eva"), new Parameter("aBemerkungen", Bemerkung), new Parameter("AnschriftVonID", von), new Parameter("AnschriftNachID", nach),
				new Parameter("aVonOrt", "Ulm"), new Parameter("aNachOrt", "Mannheim"), new Parameter("fpEntfernung", 160m),
				new Parameter("datetimeAbfahrt", Abfahrt), new Parameter("datetimeAnkunft", Abfahrt.AddMinutes(95)));
		}

		// Produktion > Fertigung > Materialscheine: a slip is made for an order of a routing with material (through
		// Materialentnahmeschein, once); "Entnahmen..." opens the overview of the chosen material position with its
		// article, nothing planned yet; planning the position proposes its withdrawal, which is then booked.
		[Fact]
		public void SlipIsMadeAndItsMaterialOverviewOpens()
		{
			DB_Connection db = mandant.Db;
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 1), new Parameter("KategorieID", 1), new Parameter("fpFaktor", 1m), new Parameter("bDefault", true), new Parameter("aBez", "Stück"));
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 11), new Parameter("KategorieID", 2), new Parameter("fpFaktor", 1m), new Parameter("bDefault", true), new Parameter("aBez", "Minute"));
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", db.InsertValues_ID("anschrift", new Parameter("aOrt", "Ulm"))), new Parameter("aNummer", "1"), new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Regal"),
				new Parameter("bDefault", true), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Normal.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1), new Parameter("Nummer", 1), new Parameter("bDefault", true));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 2), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "2"), new Parameter("aBez", "Konsignation"),
				new Parameter("bDefault", true), new Parameter("eTyp", WaWi.Artikel.Lagerverwaltung.LagerTyp.Lieferantenkonsignationslager.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 2), new Parameter("LagerbereichID", 2), new Parameter("LagerortID", 1), new Parameter("Nummer", 2), new Parameter("bDefault", true));
			// the customer's and the supplier's provision store, which a withdrawal looks into (the first client's areas 201, 202)
			foreach (int typ in new[] { WaWi.Artikel.Lagerverwaltung.LagerTyp.Kundenbeistelllager.ID, WaWi.Artikel.Lagerverwaltung.LagerTyp.Lieferantenbeistelllager.ID })
			{
				db.InsertValues("lagerbereich", new Parameter("LagerbereichID", typ), new Parameter("LagerOrtID", 1), new Parameter("aNummer", typ.ToString()), new Parameter("eTyp", typ));
				db.InsertValues("lagerplatz", new Parameter("LagerplatzID", typ), new Parameter("LagerbereichID", typ), new Parameter("LagerortID", 1), new Parameter("Nummer", typ), new Parameter("bDefault", true));
			}
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1));
			int tech = db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "T-1"), new Parameter("aBezeichnung", "Gehäuse"), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 1));
			int ekf = db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1), new Parameter("EkEinheitID", 1));
			db.InsertValues("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "Gehäuse"), new Parameter("EKFaktorID", ekf))),
				new Parameter("aArtikelNummer", "T-1"), new Parameter("TechnologieID", tech));
			int blech = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "Blech"), new Parameter("EKFaktorID", ekf), new Parameter("fpFaktorVKzuPPS", 1m),
				new Parameter("bBestandfuehrung", true))), new Parameter("aArtikelNummer", "M-1"));
			int ag = db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-1"), new Parameter("aBezeichnung", "Biegen"), new Parameter("bEigenleistbar", 1),
				new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 1), new Parameter("fpDurchschnittDauerWE", 11));
			db.InsertValues("eigenleistung", new Parameter("ArbeitsgangID", ag), new Parameter("fpRuestzeitWE", 11), new Parameter("fpDurchlaufzeitWE", 11), new Parameter("fpDurchlaufzeitMaschWE", 11),
				new Parameter("fpTransportzeitWE", 11), new Parameter("fpLiegezeitWE", 11));
			int pos = db.InsertValues_ID("techposition", new Parameter("TechnologieID", tech), new Parameter("KomponentID", ag), new Parameter("PosNummer", 10), new Parameter("bCanEigen", 1));
			db.InsertValues("techposmatzuordnung", new Parameter("OberTechnologieID", tech), new Parameter("TechnologieID", DBNull.Value), new Parameter("TechPosID", pos), new Parameter("VariantenID", blech),
				new Parameter("fpMengeVar", 2), new Parameter("fpMengeVarWE", 1), new Parameter("fpMengeFixWE", 1), new Parameter("fpLieferzeitWE", 11), new Parameter("fpEntnommenWE", 1), new Parameter("bLagerentnahme", true));
			db.InsertValues("lagereinzelobjekte", new Parameter("VariantenID", blech), new Parameter("LagerplatzID", 1), new Parameter("fpMenge", 10m));
			db.InsertValues("lagervariante", new Parameter("VariantenID", blech), new Parameter("LagerplatzID", 1), new Parameter("fpBestand", 10m));
			int jahr = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(DateTime.Today.Year, 1, 1)), new Parameter("dateEnde", new DateTime(DateTime.Today.Year, 12, 31)));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID), new Parameter("GeschaeftsJahrID", jahr), new Parameter("Nachkomma", 2));
			foreach (Type t in new[] { typeof(FiBuModul.FiBuEinrichtung.FiBuParameter), typeof(FiBuModul.Buchungsperiode.BuchungPeriode), typeof(FiBuModul.Steuerschlüssel.Steuerschlüssel) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			PPS.Fertigungsaufträge.Fertigungsauftrag auftrag = new PPS.Fertigungsaufträge.Fertigungsauftrag();
			auftrag.Bearbeiter = mandant.User;
			auftrag.Sollmenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(5m, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(1));
			auftrag.Zusatzmenge = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0m, WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(1));
			auftrag.CreateFertigungsauftrag(new PPS.Planung.Technologien.Technologie(tech), false, false, false);
			auftrag.Save();
			auftrag.LeaveEditmode();
			db.nonquery("UPDATE fertigungsauftragsposition SET fpSollmenge=IF(eTyp=@t, 10, 5) WHERE AuftragID=@a", new Parameter("t", WindowsControlLibrary.Interfaces.FAPositionsTyp.Material.ID), new Parameter("a", auftrag.ID));
			db.nonquery("UPDATE techposmatzuordnung SET LagerplatzID=1");
			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular form = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular())
			{
				form.Show();
				form.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				string schein = form.NeuerSchein(Convert.ToString(db.getScalar("SELECT aAuftragNummer FROM fertigungsauftrag WHERE AuftragID=@a", new Parameter("a", auftrag.ID))));
				Assert.Equal("1", schein);
				form.Scheine.Items[0].Selected = true;
				form.Material.Items[0].Selected = true;
				using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeHauptDialog dlg = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeHauptDialog(
					new PPS.Fertigungsaufträge.Fertigungsauftrag(auftrag.ID), (int)form.Material.Items[0].Tag, null))
				{
					dlg.Show();
					Assert.Equal("M-1", Feld<TextBox>(dlg, "tbArtikelnummer").Text);
					Assert.False(Feld<Button>(dlg, "buOK").Enabled);
				}
			}
			Assert.Equal(1, Convert.ToInt32(Wert("SELECT COUNT(*) FROM materialentnahmeschein WHERE AuftragID=@a AND Bearbeiter=@u", new Parameter("a", auftrag.ID), new Parameter("u", mandant.User.ID))));
			// planning the position for a withdrawal finds its routing material (an order position type compared with a
			// routing position type by ID) and proposes the target quantity from the routing's store
			PPS.Fertigungsaufträge.Fertigungsauftrag geplant = new PPS.Fertigungsaufträge.Fertigungsauftrag(auftrag.ID);
			Assert.True(PPS.Fertigungsaufträge.Disposition.Programmgesteuert.AutoDispo.Disponieren(geplant,
				geplant.GetPosition(Convert.ToInt32(Wert("SELECT PositionID FROM fertigungsauftragsposition WHERE AuftragID=@a AND eTyp=@t", new Parameter("a", auftrag.ID), new Parameter("t", WindowsControlLibrary.Interfaces.FAPositionsTyp.Material.ID)))), null, true));
			Assert.Equal(10m, Convert.ToDecimal(Wert("SELECT MAX(FPMENGE) FROM entnahmevorschlag WHERE VARID=@v", new Parameter("v", blech))));
			// the overview's "Hinzufügen": 4 entered in the row of place 1 and OK books the withdrawal through the slip
			PPS.Fertigungsaufträge.FertigungsauftragPosition material = geplant.GetPosition(Convert.ToInt32(Wert("SELECT PositionID FROM fertigungsauftragsposition WHERE AuftragID=@a AND eTyp=@t",
				new Parameter("a", auftrag.ID), new Parameter("t", WindowsControlLibrary.Interfaces.FAPositionsTyp.Material.ID))));
			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog dlg = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialEntnahmeDialog(geplant, material, material.TechPosMatzuordnung, null,
				new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0m, material.SollMenge.AktEinheit)))
			{
				dlg.Show();
				WindowsControlLibrary.SpecialControls.EditableListView bestand = Feld<PPS.Fertigungsaufträge.Lagerverwaltung.MaterialBewegungObjektMengenControl>(dlg, "ucBewegungsMengen").LVMaterialEntnahmeMengen;
				bestand.Items[bestand.NeuItem.Index == 0 ? 1 : 0].Selected = true;
				bestand.GetType().GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bestand, new object[] { EventArgs.Empty });
				Feld<WindowsControlLibrary.SpecialControls.Einheiten.EinheitenControl>(bestand, "ecBewegungsmenge").Wert = 4m;
				bestand.GetType().GetMethod("ecBewegungsmengeValidieren", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(bestand, null);
				Feld<Button>(dlg, "buOK").PerformClick();
				if (dlg.Visible)
					dlg.Close();
			}
			// 4 of the 10 on place 1 are split off and bound to the material position; 6 stay in stock
			Assert.Equal(6m, Convert.ToDecimal(Wert("SELECT fpMenge FROM lagereinzelobjekte WHERE VariantenID=@v AND FapID IS NULL", new Parameter("v", blech))));
			Assert.Equal(4m, Convert.ToDecimal(Wert("SELECT fpMenge FROM lagereinzelobjekte WHERE VariantenID=@v AND FapID=@p", new Parameter("v", blech), new Parameter("p", material.ID))));
		}

		// Logistik > Routen: a route entered in the route dialog is saved and listed; opened again, its distance and
		// destination are changed and the same row is updated.
		[Fact]
		public void RouteIsEnteredListedAndEdited()
		{
			using (RoutenFormular form = new RoutenFormular())
			{
				using (EingabeDlg dlg = new EingabeDlg("Stuttgart", "70173", "Industriestr. 5", "Mannheim", "68159", "Hafenweg 2"))
				{
					Feld<TextBox>(dlg, "tbRoute").Text = "Werk Nord";
					Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(dlg, "tbEntfernung").Value = 133.5m;
					form.Speichern(new Logistik.Tools.Route(mandant.User), dlg);
				}
				Assert.Equal(new[] { "Werk Nord", "70173", "Stuttgart", "68159", "Mannheim" }, form.Routen.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text));
				Logistik.Tools.Route route = new Logistik.Tools.Route(mandant.User, (int)form.Routen.Items[0].Tag);
				using (EingabeDlg dlg = new EingabeDlg(route))
				{
					Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(dlg, "tbEntfernung").Value = 140m;
					Feld<WindowsControlLibrary.AnschriftControls.AnschriftsFeld>(dlg, "ucAnschNach").tbOrt.Text = "Mannheim-Hafen";
					form.Speichern(route, dlg);
				}
				Assert.Single(form.Routen.Items);
			}
			Assert.Equal(140m, Convert.ToDecimal(Wert("SELECT fpEntfernung FROM fahrzeugroute WHERE aRoute='Werk Nord' AND aNachOrt='Mannheim-Hafen' AND aVonStrasse='Industriestr. 5'")));
		}

		// Fahrtenbuch > Auswertung: the log-book evaluation keeps the trips of the chosen usages, of the chosen driver
		// and with the search text in the chosen field; the list then shows only the vehicle's trips that pass.
		[Fact]
		public void EvaluationKeepsTripsOfUsageDriverAndText()
		{
			Logistik.Fuhrpark.Fahrzeug fz = new Logistik.Fuhrpark.Fahrzeug(mandant.User) { Fahrzeugnr = "FZ-A", Marke = "Opel", Kennzeichen = "UL-A", AnfangsKm = 1000m };
			fz.Save();
			DateTime tag = new DateTime(2026, 3, 2, 8, 0, 0);
			int messe = Fahrt(fz.ID, Logistik.Tools.NutzungsArt.Geschäftlich.ID, "Maier", "Messe", tag);
			Fahrt(fz.ID, Logistik.Tools.NutzungsArt.Geschäftlich.ID, "Maier", "Kunde", tag.AddDays(1));
			Fahrt(fz.ID, Logistik.Tools.NutzungsArt.Privat.ID, "Schulz", "Messe", tag.AddDays(2));
			using (FahrtenbuchFormular form = new FahrtenbuchFormular())
			using (AuswertungsConfigDlg dlg = new AuswertungsConfigDlg(fz.ID, Logistik.Tools.Auswertungstyp.Fahrtenbuch))
			{
				Feld<CheckBox>(dlg, "cbPrivat").Checked = false;
				Feld<CheckBox>(dlg, "cbTextFilter").Checked = true;
				Feld<TextBox>(dlg, "tbTextFilter").Text = "messe";
				Feld<RadioButton>(dlg, "rbInfo").Checked = true;
				dlg.GetType().GetMethod("AuswertungsConfigDlg_Closing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, new System.ComponentModel.CancelEventArgs() });
				ComboBox fahrzeuge = Feld<ComboBox>(form, "cobFahrzeug");
				fahrzeuge.SelectedItem = fahrzeuge.Items.Cast<object>().First(e => e.ToString().StartsWith("FZ-A"));
				form.FahrtenLaden(f => FahrtenbuchFormular.Passt(dlg, f));
				ListView liste = Feld<ListView>(form, "lvFahrten");
				Assert.Equal(new[] { messe }, liste.Items.Cast<ListViewItem>().Select(i => (int)i.Tag));
				form.FahrtenLaden();
				Assert.Equal(3, liste.Items.Count);
			}
		}

		// Fahrtenbuch > Auswertung, Steuerbetrachtung confirmed as preselected: the private trips of the whole year are
		// listed, from January to December.
		[Fact]
		public void TaxEvaluationAsPreselectedCoversTheWholeYear()
		{
			Logistik.Fuhrpark.Fahrzeug fz = new Logistik.Fuhrpark.Fahrzeug(mandant.User) { Fahrzeugnr = "FZ-S", Marke = "Opel", Kennzeichen = "UL-S", AnfangsKm = 1000m };
			fz.Save();
			int jahr = DateTime.Now.Year - 1;
			int märz = Fahrt(fz.ID, Logistik.Tools.NutzungsArt.Privat.ID, "Maier", "", new DateTime(jahr, 3, 2, 8, 0, 0));
			int dezember = Fahrt(fz.ID, Logistik.Tools.NutzungsArt.Privat.ID, "Maier", "", new DateTime(jahr, 12, 2, 8, 0, 0));
			using (FahrtenbuchFormular form = new FahrtenbuchFormular())
			using (AuswertungSteuerDlg dlg = new AuswertungSteuerDlg())
			{
				ComboBox fahrzeuge = Feld<ComboBox>(form, "cobFahrzeug");
				fahrzeuge.SelectedItem = fahrzeuge.Items.Cast<object>().First(e => e.ToString().StartsWith("FZ-S"));
				form.FahrtenLaden(f => f.Nutzungsid == Logistik.Tools.NutzungsArt.Privat.ID && f.Abfahrt.Year == dlg.Jahr
					&& f.Abfahrt.Month >= dlg.VonMonat && f.Abfahrt.Month <= dlg.BisMonat);
				ListView liste = Feld<ListView>(form, "lvFahrten");
				Assert.Equal(new[] { märz, dezember }, liste.Items.Cast<ListViewItem>().Select(i => (int)i.Tag).OrderBy(i => i));
			}
		}

		// Logistik > Reisen: in editing, a log-book trip becomes the journey's next leg (its places, distance and
		// driving time); a leg is dropped again; outside editing nothing is added.
		[Fact]
		public void JourneyTakesTripsAsLegsOnlyWhileEdited()
		{
			int fahrt = Fahrt(0, Logistik.Tools.NutzungsArt.Geschäftlich.ID, "Maier", "", new DateTime(2026, 4, 1, 9, 0, 0));
			Logistik.Reisen.Reise reise = new Logistik.Reisen.Reise(mandant.User) { Nummer = "R-9", ReiseName = "Hafen" };
			reise.Save();
			using (Logistik.Reisen.ReiseFormular form = new Logistik.Reisen.ReiseFormular())
			{
				form.Show();
				ListView reisen = Feld<ListView>(form, "lvReisen");
				reisen.Items.Cast<ListViewItem>().First(i => (int)i.Tag == reise.ID).Selected = true;
				Assert.False(form.EtappeHinzufügen(fahrt));
				typeof(WindowsControlLibrary.ZephirBaseForm).GetMethod("Editiermodus", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(bool) }, null).Invoke(form, new object[] { true });
				Assert.True(form.EtappeHinzufügen(fahrt));
				Assert.True(form.EtappeHinzufügen(fahrt));
				Assert.True(form.EtappeEntfernen((int)form.Etappen.Items[0].Tag));
				Assert.Equal(new[] { "2", "89073 Ulm", "68159 Mannheim" }, form.Etappen.Items.Cast<ListViewItem>().Single().SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text));
			}
			Assert.Equal("01:35:00", Convert.ToString(Wert("SELECT TIME(datetimeFahrtzeit) FROM fahrtenbuchreisezuordnung WHERE ReiseID=@r AND fpEntfernung=160", new Parameter("r", reise.ID))));
		}
	}
}
