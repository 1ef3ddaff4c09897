using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Fenvito.Dal.Schema;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;


namespace Tests
{
	/// <summary>
	/// The administration and master-data screens (Datei > Benutzer, Gruppen, Administration, Stammdaten; the
	/// licence screens), each on a client database of its own made from schema.sql, logged in as the test account.
	/// </summary>
	public class AdminTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_admin");
		private readonly User user;

		public AdminTests()
		{
			db.Conn.InsertValues("sprache", new Parameter("glSprachID", 1), new Parameter("aSprache", "Deutsch"), new Parameter("ISO639_2B", "ger"));
			db.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1));
			db.Conn.InsertValues("user", new Parameter("aUserName", Datenbank.Benutzer), new Parameter("Rechte_UsrGrpMnd", 1));
			user = new User(db.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			EinheitenTabelle.Neuladen();
		}

		public void Dispose()
		{
			user.Datenbankverbindung.Close();
			EinheitenTabelle.Neuladen();
			db.Dispose();
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static void Aufrufen(object form, string name)
		{
			form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		// --- Datei > Benutzer / Gruppen ---------------------------------------------------------------

		[Fact]
		public void UserCreatedInUserAdministrationLogsIn()
		{
			string name = "zt_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			try
			{
				using (BenutzerverwaltungsFormular form = new BenutzerverwaltungsFormular(user))
				{
					Feld<TextBox>(form, "tbBenutzername").Text = name;
					Feld<TextBox>(form, "tbKennwort").Text = "Kennwort1";
					Feld<TextBox>(form, "tbName").Text = "Berg";
					form.Speichern();
					}

				User neu = new User(db.Name, Datenbank.Server, Datenbank.Port, "", name, "Kennwort1");
				Assert.Equal(name, neu.Username);
				Assert.Equal("Berg", neu.Nachname);
				neu.Datenbankverbindung.Close();
			}
			finally
			{
				db.Conn.nonquery("DROP USER IF EXISTS " + "'" + name + "'");
			}
		}

		[Fact]
		public void GroupRightsGivenToAUserGrantExactlyThoseRoles()
		{
			using (GruppenverwaltungsFormular form = new GruppenverwaltungsFormular(user))
			{
				Feld<TextBox>(form, "tbName").Text = "Einkauf";
				Feld<RollenRechteListe>(form, "ucRechte").SetRecht("08", RoleAccess.Read, true);
				Feld<RollenRechteListe>(form, "ucRechte").SetRecht("08", RoleAccess.Write, true);
				form.Speichern();
				Assert.Equal("Einkauf", Feld<ListView>(form, "lvGruppen").Items[0].Text);
			}
			string name = "zt_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			try
			{
				using (BenutzerverwaltungsFormular form = new BenutzerverwaltungsFormular(user))
				{
					Feld<TextBox>(form, "tbBenutzername").Text = name;
					Feld<TextBox>(form, "tbKennwort").Text = "Kennwort1";
					Feld<ComboBox>(form, "cobGruppe").SelectedIndex = 0;
					Aufrufen(form, "GruppenrechteÜbernehmen");
					form.Speichern();
				}
			}
			finally
			{
				db.Conn.nonquery("DROP USER IF EXISTS " + "'" + name + "'");
			}
			User mitGruppe = new User(user, Convert.ToInt32(db.Conn.getScalar("SELECT UserID FROM user WHERE aUserName=?", new Parameter("aUserName", name))));

			Assert.True(mitGruppe.RolePermission("08", RoleAccess.ReadWrite));
			Assert.False(mitGruppe.RolePermission("08", RoleAccess.Delete));
			Assert.False(mitGruppe.RolePermission("09", RoleAccess.Read));
		}

		[Theory]
		[InlineData("", "Kennwort1")]
		[InlineData("mit Leerzeichen", "Kennwort1")]
		[InlineData("x'; DROP USER x", "Kennwort1")]
		[InlineData("ohneKennwort", "")]
		public void UserWithoutValidNameOrPasswordIsRefused(string name, string kennwort)
		{
			Benutzer b = new Benutzer(db.Conn) { Benutzername = name, Kennwort = kennwort };

			Assert.Throws<ZephirIllegalOperationException>(() => b.Save());
			Assert.Equal(1, Convert.ToInt32(db.Conn.getScalar("SELECT COUNT(*) FROM user")));
		}

		[Fact]
		public void UserNameTakenTwiceIsRefused()
		{
			Benutzer b = new Benutzer(db.Conn) { Benutzername = Datenbank.Benutzer, Kennwort = "x" };

			Assert.Throws<ZephirIllegalOperationException>(() => b.Save());
		}

		// --- Datei > Stammdaten > Einheiten -------------------------------------------------------------

		[Fact]
		public void UnitSavedInUnitsDialogIsReadBack()
		{
			using (EinheitenEditDialog form = new EinheitenEditDialog())
			{
				LizenzMaskenTests.RechtGeben(form);
				form.Neu();
				Feld<TextBox>(form, "tbBezeichnung").Text = "Palette";
				Feld<TextBox>(form, "tbZeichen").Text = "Pal";
				Feld<TextBox>(form, "tbFaktor").Text = (2.5m).ToString();
				Feld<ComboBox>(form, "cobKategorie").SelectedItem = EinheitKategorie.Menge;
				form.Speichern();
			}
			EinheitenTabelle.Neuladen();

			Einheit e = EinheitenTabelle.GetEinheitByBezeichnung("Palette");
			Assert.NotNull(e);
			Assert.True(e.ID > 0);
			Assert.Equal("Pal", e.Einheitenzeichen);
			Assert.Equal(2.5m, e.Faktor);
			Assert.Same(EinheitKategorie.Menge, e.Kategorie);
		}

		[Theory]
		[InlineData("", "1")]
		[InlineData("Kiste", "0")]
		[InlineData("Kiste", "abc")]
		public void UnitWithoutNameOrPositiveFactorIsNotSaved(string bezeichnung, string faktor)
		{
			using (EinheitenEditDialog form = new EinheitenEditDialog())
			{
				LizenzMaskenTests.RechtGeben(form);
				Feld<TextBox>(form, "tbBezeichnung").Text = bezeichnung;
				Feld<TextBox>(form, "tbFaktor").Text = faktor;
				Assert.Throws<ZephirIllegalOperationException>(() => form.Speichern());
			}
			Assert.Equal(0, Convert.ToInt32(db.Conn.getScalar("SELECT COUNT(*) FROM ppseinheit")));
		}

		// --- Datei > Administration > Nummernkreise -----------------------------------------------------

		[Fact]
		public void NumberRangeSetInSetupHandsOutTheNextNumber()
		{
			db.Conn.InsertValues("laufendenummern", new Parameter("aBez", "Bestellung"), new Parameter("aBeschreibung", "Bestellungen"),
				new Parameter("aWert", "7"), new Parameter("eKategorie", (int)NummernKategorie.Einkauf));
			// the setup's data class (the form itself needs the images of its image list, which are missing)
			Fenvito.StammEinrichtung einrichtung = Fenvito.StammEinrichtung.GetAktuelleEinrichtung();
			Laufnummer kreis = Array.Find(einrichtung.LaufendeNummern, l => l.Bezeichnung == "Bestellung");
			Assert.Equal("7", kreis.Nummer);
			Assert.True(einrichtung.QueryEditmode());
			kreis.Nummer = "500";
			einrichtung.SetModified();
			einrichtung.Save();
			Assert.False(einrichtung.Modified);

			Assert.Equal("501", Laufnummer.GetLaufendeNummer("Bestellung", Tables.Kontaktadressen, Tables.Kontaktadressen.aName));
			Assert.Equal("502", Laufnummer.GetLaufendeNummer("Bestellung", Tables.Kontaktadressen, Tables.Kontaktadressen.aName));
		}

		[Fact]
		public void NumberRangeMadeOnDemandIsListedAndItsChangeSavedInSetup()
		{
			Laufnummer.SetNummer("10000", "Kunde");
			using (Fenvito.NummernEinrichtungFormular form = new Fenvito.NummernEinrichtungFormular(user))
			{
				form.Show();
				WindowsControlLibrary.SpecialControls.FenvitoHyperGrid lv = Feld<WindowsControlLibrary.SpecialControls.FenvitoHyperGrid>(form, "lvWaWi");
				Assert.Equal("Kunde", lv.Items[0].Text);
				Aufrufen(form, "Bearbeiten");
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabPageWaWi");
				lv.Items[0].Selected = true;
				lv.ColumnControls[2].Text = "8";
				Assert.True(Feld<ToolBarButton>(form, "buSpeichern").Enabled);
				CheckBox alpha = (CheckBox)lv.ColumnControls[3];
				alpha.Checked = true;
				alpha.Checked = false;
				Aufrufen(form, "SpeichernAusführen");
			}

			Assert.Equal("0 8", db.Conn.gettext("SELECT CONCAT(bAlpha, ' ', maxlen) FROM laufendenummern WHERE aBez='Kunde'"));
		}

		// --- Datei > Administration > Zephir Einrichtung ---------------------------------------------------

		[Fact]
		public void DecimalPlacesSetInZephirSetupAreUsedByTheProgram()
		{
			using (WindowsControlLibrary.Mandanten.ZephirEinrichtungFormular form = new WindowsControlLibrary.Mandanten.ZephirEinrichtungFormular())
			{
				Feld<NumericUpDown>(form, "nudMengen").Value = 3;
				Feld<NumericUpDown>(form, "nudMengenMin").Value = 1;
				Feld<NumericUpDown>(form, "nudEinzelpreise").Value = 4;
				Aufrufen(form, "Speichern");
			}

			WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung einrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung.GetEinrichtung(user);
			Assert.Equal(4, einrichtung.EinzelpreiseNKS);
			Assert.Equal(3, einrichtung.MengenangabenNKS);
			Assert.Equal(1, Convert.ToInt32(db.Conn.getScalar("SELECT COUNT(*) FROM zephireinrichtung")));
		}

		// --- Datei > Stammdaten > Anreden, Orte, Rohstoffpreise, Textbausteine; My Avenue > MyAdress -------

		[Fact]
		public void SalutationSavedIsReadBack()
		{
			int id;
			using (AnredeModul.AnredeFormular form = new AnredeModul.AnredeFormular(user))
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Feld<TextBox>(form, "tbAnrede").Text = "Frau";
				Feld<ComboBox>(form, "cobGeschlecht").SelectedItem = Stammdaten.Anreden.Anrede.Geschlechter.Weiblich;
				Feld<TextBox>(form, "tbBriefanrede").Text = "Sehr geehrte Frau";
				form.Speichern();
				id = form.AktuelleID;
				Assert.Equal("Frau", form.Liste.Items[0].Text);
			}

			Stammdaten.Anreden.Anrede a = new Stammdaten.Anreden.Anrede(user, id);
			Assert.Equal("Frau", a.Bezeichnung);
			Assert.Equal(Stammdaten.Anreden.Anrede.Geschlechter.Weiblich, a.Geschlecht);
			Assert.Equal("Sehr geehrte Frau", a.Briefanrede);
		}

		// A new salutation taken into edit mode and then discarded leaves no row behind.
		[Fact]
		public void NewSalutationDiscardedInEditModeLeavesNoRow()
		{
			AnredeModul.Anrede anrede = new AnredeModul.Anrede(user);
			anrede.QueryEditmode();
			anrede.Reject();
			Assert.Equal("0", db.Conn.gettext("SELECT COUNT(*) FROM anrede WHERE AnredeID=" + anrede.ID));
		}

		[Fact]
		public void PlaceSavedIsFoundByTheSelectionOfItsCountry()
		{
			db.Conn.InsertValues("land", new Parameter("LandID", 1), new Parameter("aLandname", "Deutschland"));
			db.Conn.InsertValues("land", new Parameter("LandID", 2), new Parameter("aLandname", "Österreich"));
			db.Conn.InsertValues("ort", new Parameter("LandID", 2), new Parameter("aOrt", "Linz"), new Parameter("aPLZ", "4020"));
			using (Stammdaten.Orte.OrteFormular form = new Stammdaten.Orte.OrteFormular())
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Feld<TextBox>(form, "tbOrt").Text = "Lindau";
				Feld<TextBox>(form, "tbPLZ").Text = "88131";
				Feld<ComboBox>(form, "cobLand").SelectedIndex = 1;
				form.Speichern();
			}

			using (Stammdaten.Orte.OrteFormular auswahl = new Stammdaten.Orte.OrteFormular(true, "Lin", 1, -1))
			{
				Assert.Single(auswahl.Liste.Items);
				auswahl.Wählen((int)auswahl.Liste.Items[0].Tag);
				Assert.Equal("Lindau", auswahl.Ort.Ortsname);
				Assert.Equal("88131", auswahl.Ort.PLZ);
				Assert.Equal(1, auswahl.Ort.LandID);
			}
			using (Stammdaten.Orte.OrteFormular alle = new Stammdaten.Orte.OrteFormular(true, "", 0, -1))
				Assert.Equal(2, alle.Liste.Items.Count);
		}

		// Datei > Stammdaten > Währungen: a currency changed on the mask and saved keeps its stored intermediate rounding.
		[Fact]
		public void CurrencySavedOnTheMaskKeepsItsIntermediateRounding()
		{
			db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
				new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2), new Parameter("ZwischenRunden", "4"), new Parameter("dateAktDatum", new DateTime(2026, 12, 1)));
			WährungsModul.Währung.CacheDataFromDB_Währung = false;
			using (WährungsModul.WährungsFormular form = new WährungsModul.WährungsFormular(user))
			{
				form.Show();
				Application.DoEvents();
				Feld<WindowsControlLibrary.WährungsSuchPanel>(form, "ucSuchPanel").WährungsListView.Items[0].Selected = true;
				typeof(ZephirBaseForm).GetMethod("BearbeitenAusführen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
				Feld<WindowsControlLibrary.BaseControls.ZephirTextBox>(form, "tbBezeichnung").Text = "Euro (EWU)";
				Assert.True((bool)typeof(ZephirBaseForm).GetMethod("SpeichernAusführen", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null));
				form.Close();
			}

			Assert.Equal("4", db.Conn.gettext("SELECT ZwischenRunden FROM waehrung WHERE aWaehrung='Euro (EWU)'"));
		}

		[Fact]
		public void RawMaterialPriceSavedIsReadBackWithDateOfChange()
		{
			using (Stammdaten.Rohstoffpreise.RohstoffpreiseForm form = new Stammdaten.Rohstoffpreise.RohstoffpreiseForm())
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Feld<TextBox>(form, "tbBezeichnung").Text = "Kupfer";
				Feld<TextBox>(form, "tbWert").Text = (812.5m).ToString();
				Feld<TextBox>(form, "tbProKilogramm").Text = "100";
				Feld<TextBox>(form, "tbAufschlag").Text = (3.456m).ToString();
				form.Speichern();
			}

			Stammdaten.Rohstoffpreise.Rohstoffpreis r = new Stammdaten.Rohstoffpreise.Rohstoffpreis("Kupfer");
			Assert.Equal(812.5m, r.Wert);
			Assert.Equal(100m, r.ProKilogramm);
			Assert.Equal(3.46m, r.Aufschlag);
			Assert.Equal(DateTime.Today, r.LetzteÄnderung.Date);
		}

		[Fact]
		public void RawMaterialPriceWithoutNumberIsNotSaved()
		{
			using (Stammdaten.Rohstoffpreise.RohstoffpreiseForm form = new Stammdaten.Rohstoffpreise.RohstoffpreiseForm())
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Feld<TextBox>(form, "tbBezeichnung").Text = "Zinn";
				Feld<TextBox>(form, "tbWert").Text = "viel";
				Assert.Throws<ZephirIllegalOperationException>(() => form.Speichern());
			}
			Assert.Equal(0, Convert.ToInt32(db.Conn.getScalar("SELECT COUNT(*) FROM rohstoffpreise")));
		}

		[Fact]
		public void TextModuleSavedIsHandedOutByTheSelection()
		{
			using (Textmodul.TextModulFormular form = new Textmodul.TextModulFormular(user))
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Feld<TextBox>(form, "tbNummer").Text = "10";
				Feld<TextBox>(form, "tbBezeichnung").Text = "Gruß";
				Feld<RichTextBox>(form, "riText").Text = "Mit freundlichen Grüßen";
				form.Speichern();
			}

			using (Textmodul.TextModulFormular auswahl = new Textmodul.TextModulFormular(user, true))
			{
				Assert.Equal("Gruß", auswahl.Liste.Items[0].SubItems[2].Text);
				auswahl.Wählen((int)auswahl.Liste.Items[0].Tag);
				Assert.Contains("Mit freundlichen Gr", auswahl.SelectedRtf);
			}
		}

		// Textbausteine: a text module without a name is refused, as the sibling masks refuse theirs.
		[Fact]
		public void TextModuleWithoutNameIsNotSaved()
		{
			using (Textmodul.TextModulFormular form = new Textmodul.TextModulFormular(user))
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Assert.Throws<ZephirIllegalOperationException>(() => form.Speichern());
			}
			Assert.Equal(0, Convert.ToInt32(db.Conn.getScalar("SELECT COUNT(*) FROM textmodul")));
		}

		[Fact]
		public void PrivateContactAddressIsSeenOnlyByItsOwner()
		{
			using (Stammdaten.Kontaktadressen.KontaktadressenFormular form = new Stammdaten.Kontaktadressen.KontaktadressenFormular())
			{
				Feld<TextBox>(form, "tbName").Text = "Berg";
				Feld<TextBox>(form, "tbOrt").Text = "Linz";
				Feld<CheckBox>(form, "cbPrivat").Checked = true;
				form.Speichern();
				Assert.Single(form.Liste.Items);
				Stammdaten.Kontaktadressen.Kontaktadressen k = new Stammdaten.Kontaktadressen.Kontaktadressen(form.AktuelleID);
				Assert.Equal("Linz", k.Anschrift.Ort);
				Assert.Equal(user.UserID, k.UserID);
			}
			db.Conn.nonquery("UPDATE kontaktadressen SET UserID=UserID+1");
			using (Stammdaten.Kontaktadressen.KontaktadressenFormular form = new Stammdaten.Kontaktadressen.KontaktadressenFormular())
				Assert.Empty(form.Liste.Items);
		}

		// --- Datei > Administration > Dokumentenpfade; Datei > Stammdaten > Kategorien --------------------------

		[Fact]
		public void DocumentPathSavedIsUsedForTheArea()
		{
			using (WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPathFormular form = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPathFormular(user))
			{
				Feld<System.Collections.Generic.Dictionary<string, TextBox>>(form, "felder")["Kunden"].Text = @"\\server\kunden";
				form.Speichern();
			}

			WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad pfad = new WindowsControlLibrary.SpecialControls.Dokumentenverwaltung.DocPfad(user);
			// with the system's separator (Mono takes a "\" as part of a name)
			Assert.Equal(@"\\server\kunden\".Replace('\\', System.IO.Path.DirectorySeparatorChar), pfad.Kunde);
			Assert.Equal("", pfad.Lieferanten);
		}

		[Fact]
		public void CategoryTreeKeepsChildrenUnderTheirParentAndDeletesThemTogether()
		{
			using (KategorienEditDialog form = new KategorienEditDialog(user))
			{
				LizenzMaskenTests.RechtGeben(form);
				form.Neu("Metall");
				form.Neu("Schrauben");
				int schrauben = ((WindowsControlLibrary.KategorienControls.Kategorie)form.Baum.SelectedNode.Tag).ID;
				Assert.Equal("Metall", form.Baum.SelectedNode.Parent.Text);
				form.Wählen(((WindowsControlLibrary.KategorienControls.Kategorie)form.Baum.Nodes[0].Tag).ID);
				form.Neu("Holz");
				Assert.Equal(2, form.Baum.Nodes[0].Nodes.Count);

				form.Wählen(((WindowsControlLibrary.KategorienControls.Kategorie)form.Baum.Nodes[0].Nodes[0].Tag).ID);
				form.Löschen();
				Assert.Single(form.Baum.Nodes[0].Nodes);
				Assert.Equal("Holz", form.Baum.Nodes[0].Nodes[0].Text);
				Assert.Null(db.Conn.getScalar("SELECT KategorienID FROM kategorien WHERE KategorienID=?", new Parameter("id", schrauben)));
			}
			WindowsControlLibrary.KategorienControls.Kategorie wurzel = new WindowsControlLibrary.KategorienControls.Kategorie(user, 1);
			Assert.Equal(1, wurzel.Left);
			Assert.Equal(4, wurzel.Right);
		}

		// At the dialog's own size every button stands in the button row, wide enough for its text.
		[Fact]
		public void CategoryDialogShowsAllButtonsAtItsSize()
		{
			using (KategorienEditDialog form = new KategorienEditDialog(user))
			{
				form.Show();
				Application.DoEvents();
				Control reihe = form.Controls.OfType<FlowLayoutPanel>().Single();
				foreach (Button b in reihe.Controls.OfType<Button>())
				{
					Assert.True(reihe.ClientRectangle.Contains(b.Bounds), b.Text);
					Assert.True(b.Width >= b.PreferredSize.Width, b.Text);
				}
			}
		}

		[Fact]
		public void RenamedCategoryAndTheOnesBelowItAreFoundByTheirNewPath()
		{
			int metall, schrauben;
			using (KategorienEditDialog form = new KategorienEditDialog(user))
			{
				LizenzMaskenTests.RechtGeben(form);
				form.Neu("Metall");
				form.Neu("Schrauben");
				schrauben = ((WindowsControlLibrary.KategorienControls.Kategorie)form.Baum.SelectedNode.Tag).ID;
				metall = ((WindowsControlLibrary.KategorienControls.Kategorie)form.Baum.SelectedNode.Parent.Tag).ID;
				form.Wählen(metall);
				form.Umbenennen("Stahl");
			}

			WindowsControlLibrary.KategorienControls.KategorienTyp typ = WindowsControlLibrary.KategorienControls.KategorienTyp.ArtikelKategorien;
			Assert.Equal(new[] { metall, schrauben }, WindowsControlLibrary.KategorienControls.Kategorie.GetListeIDs("Artikelkategorien / Stahl", typ));
			Assert.Equal(new[] { schrauben }, WindowsControlLibrary.KategorienControls.Kategorie.GetListeIDs("Artikelkategorien / Stahl / Schrauben", typ));
		}

		// --- Datei > Dienste > Customizing > Synapsen ------------------------------------------------------

		[Fact]
		public void SynapseSavedIsEnteredForItsFormAndStepAndNeedsAClass()
		{
			using (Fenvito.Customizing.SynapseForm form = new Fenvito.Customizing.SynapseForm(user))
			{
				typeof(Stammdaten.StammdatenListe).GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				Feld<TextBox>(form, "tbFormular").Text = "KundenFormular";
				Feld<TextBox>(form, "tbMethode").Text = "Speichern";
				Assert.Throws<ZephirIllegalOperationException>(() => form.Speichern());
				Feld<TextBox>(form, "tbKlasse").Text = "Plugins.Pruefung";
				Feld<TextBox>(form, "tbPfad").Text = "Plugins.dll";
				Feld<CheckBox>(form, "cbEnabled").Checked = false;
				form.Speichern();
			}

			Assert.Equal(0, Convert.ToInt32(db.Conn.getScalar("SELECT bEnabled FROM synapse WHERE aFormular='KundenFormular' AND aMethode='Speichern' AND aKlasse='Plugins.Pruefung'")));
			Assert.Equal(1, Convert.ToInt32(db.Conn.getScalar("SELECT COUNT(*) FROM synapse")));
		}

		// --- Datei > Dienste > Registry Exportieren ---------------------------------------------------------

		[Fact]
		public void SettingsExportedFromTheRegistryCarryTheirSubkeysAndValues()
		{
			// Mono keeps key names in lower case
			string unter = "test" + Guid.NewGuid().ToString("N").Substring(0, 8);
			string datei = System.IO.Path.GetTempFileName();
			try
			{
				using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Fenvito.RegistryHelper.RegistryHelper.Schlüssel + "\\" + unter))
				{
					key.SetValue("Drucker", "Lager\\Etiketten");
					key.SetValue("Kopien", 2, Microsoft.Win32.RegistryValueKind.DWord);
				}
				new Fenvito.RegistryHelper.RegistryHelper().Exportieren(datei);

				string text = System.IO.File.ReadAllText(datei, System.Text.Encoding.Default);
				Assert.StartsWith("REGEDIT4", text);
				Assert.Contains("[HKEY_CURRENT_USER\\Software\\Valnefen\\ZEPHIR\\" + unter + "]\r\n", text);
				Assert.Contains("\"Drucker\"=\"Lager\\\\Etiketten\"\r\n", text);
				Assert.Contains("\"Kopien\"=dword:00000002\r\n", text);
			}
			finally
			{
				Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Fenvito.RegistryHelper.RegistryHelper.Schlüssel + "\\" + unter, false);
				System.IO.File.Delete(datei);
			}
		}

		// --- Lizenzen, Lizenzdatei, Info ----------------------------------------------------------------

		[Fact]
		public void LicenceScreensReportNoLicenceWithoutKey()
		{
			using (LizenzForm form = new LizenzForm(null))
				Assert.Equal("keine Lizenz", LizenzForm.Angaben(null)[0][1]);
			using (LizenzManagement form = new LizenzManagement(null))
				Assert.Empty(form.LizenzenListView.Items);
			using (LicenseLocker form = new LicenseLocker())
			{
				form.Init();
				Assert.Empty(form.LizenzenListView.Items);
			}
			Assert.True(Lizenzen.GetLicenseLock((int)LizenzTyp.WaWi));
			using (Fenvito.AboutDialog about = new Fenvito.AboutDialog("", Lizenzen.LizenzNr, ""))
				Assert.Contains("Version", about.Info);
		}
	}
}
