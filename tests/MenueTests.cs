using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The first client as the README makes it (schema.sql, then the rows of erster_mandant.sql without its entry in the
	/// list of clients), with the test account as a second user; the set-ups' statics are reset before and after, so that
	/// they load this client's rows.
	/// </summary>
	public sealed class MenueFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_menue");
		public User User { get; private set; }

		public MenueFixture()
		{
			foreach (string sql in Datenbank.Anweisungen(Datenbank.SchemaDatei("erster_mandant.sql")))
				if ((sql.TrimStart().StartsWith("INSERT") || sql.TrimStart().StartsWith("UPDATE")) && !sql.Contains("mandanten.mandanten"))
					datenbank.Conn.nonquery(sql);
			datenbank.Conn.InsertValues("user", new Parameter("UserID", 2), new Parameter("aUserName", Datenbank.Benutzer), new Parameter("aName", "Test"),
				new Parameter("eTyp", 0), new Parameter("dateAngelegt", DateTime.Now), new Parameter("Rechte_UsrGrpMnd", 7),
				new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0x3F, 256).ToArray()));
			Zurücksetzen();
			Anmelden();
		}

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
			{
				Zurücksetzen();
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			}
		}

		private static void Zurücksetzen()
		{
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(FiBuModul.Steuerschlüssel.Steuerschlüssel),
				typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung), typeof(WaWi.Artikel.Lagerverwaltung.LagerEinrichtung), typeof(Datev.DatevEinrichtung),
				typeof(PersonalModul.PersonalEinrichtung.PersonalEinrichtung) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			foreach (FieldInfo cache in typeof(WaWi.Artikel.Lagerverwaltung.LagerManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				(cache.GetValue(null) as System.Collections.IDictionary)?.Clear();
		}

		public void Dispose()
		{
			Zurücksetzen();
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	/// <summary>
	/// Menu entries of the main window on the first client: its bookkeeping parameters and set-up rows are there, so the
	/// FiBu masks load them instead of resetting the bookkeeping (which recursed without end and crashed the process).
	/// </summary>
	public class MenueTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public MenueTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// The first client's bookkeeping loads as not yet set up (SKR 03, 4|5-digit accounts) in the current business year
		// with its first period current and the second following, without being reset (its one parameter row stays).
		[Fact]
		public void FirstClientBookkeepingLoadsWithoutReset()
		{
			FiBuParameter parameter = FiBuParameter.GetFibuParameter(mandant.User);
			Assert.Equal(SachKontoRahmen.SKR03, parameter.SKR);
			Assert.Equal(Kontonummern.S4P5, parameter.Kontonummern);
			Assert.False(parameter.Eingerichtet);
			Assert.Equal(new DateTime(DateTime.Today.Year, 1, 1), parameter.DateBeginnJahr);
			Assert.Equal(1, BuchungPeriode.GetAktBuchungsPeriode().Monat);
			Assert.Equal(2, BuchungPeriode.GetFolgeBuchungsPeriode().Monat);
			Assert.Equal(1, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM fibuparameter")));
		}

		// Rechnungswesen > Einrichtung > Buchhaltungseinrichtung and Marketing > Adressen open on the first client; the
		// addresses say (in a message box, answered by a timer) that the bookkeeping is still to be set up.
		[Fact]
		public void FiBuSetupAndAddressesOpenOnFirstClient()
		{
			List<string> meldungen = new List<string>();
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						meldungen.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
						f.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				using (Form einrichtung = new FiBuModul.FiBuEinrichtungDialog(mandant.User, false))
				using (Form adressen = new WaWi.Geschäftspartner.MarketingModul.AdressenFormular(mandant.User))
				{
					einrichtung.Show();
					adressen.Show();
					Application.DoEvents();
					Assert.True(einrichtung.Visible && adressen.Visible);
				}
				timer.Stop();
			}
			Assert.Contains(meldungen, m => m.Contains("Richten Sie bitte die Finanzbuchhaltung"));
			Assert.Equal(1, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM fibuparameter")));
		}

		// Einkauf > Einrichtung: the purchase set-up (wawieinrichtung, row 1 of the first client) saves a changed value;
		// the DATEV set-up (Datei > Export > DATEV) loads its row 1.
		[Fact]
		public void PurchaseSetupSavesOnFirstClient()
		{
			var einrichtung = WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung();
			einrichtung.QueryEditmode();
			einrichtung.BestellBestätigungsFrist = 14;
			einrichtung.Save();
			einrichtung.LeaveEditmode();
			Assert.Equal(14, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT BestellBestaetigungsFrist FROM wawieinrichtung WHERE WaWiEinrichtungID=1")));
			Assert.NotNull(Datev.DatevEinrichtung.GetEinrichtung());
		}

		// Personal > Einrichtung opens on the first client: its first monthly and yearly closing are not yet set (row 0 of
		// pmonatsabschluss and ujahresabschluss), which the dialog reads.
		[Fact]
		public void StaffSetupOpensOnFirstClient()
		{
			Assert.True(PersonalModul.PersonalEinrichtung.Monatsabschluss.Monatsabschluss.ErstabschlussFestlegen);
			Assert.Equal(0, PersonalModul.PersonalEinrichtung.Jahresabschluss.Jahresabschluss.LetzterJahresabschluss());
			using (Form einrichtung = new PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog(mandant.User))
			{
				einrichtung.Show();
				Application.DoEvents();
				Assert.True(einrichtung.Visible);
			}
		}

		// Verkauf > Kunden before the bookkeeping is set up: after the hint the mask opens at its own size, its record tabs
		// beside the search panel (it stood at a form's default 300 x 300, the search panel's width).
		[Fact]
		public void CustomerMaskOpensAtItsSizeBeforeBookkeeping()
		{
			using (Form form = new WaWi.Geschäftspartner.KundenFormular())
			{
				form.Show();
				Application.DoEvents();
				Control karten = (Control)typeof(WaWi.Geschäftspartner.GeschäftspartnerFormular).GetField("tcFormular", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
				Assert.True(karten.Width > 300);
			}
		}

		// Marketing > Adressen: a customer with a sales territory, chosen while the first tab (not Marketing) is shown, keeps
		// that territory when the mask writes its values back.
		[Fact]
		public void AddressKeepsSalesTerritoryChosenOnAnotherTab()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			int gebiet = db.InsertValues_ID("verkaufsgebiete", new Parameter("Nummer", "S1"), new Parameter("aBezeichnung", "Sued"));
			int kunde = db.InsertValues_ID("kunden", new Parameter("eTyp", 1), new Parameter("Nummer", 90001), new Parameter("aFirm1", "Suedwind KG"),
				new Parameter("VerkaufsgebietID", gebiet));
			Type formular = typeof(WaWi.Geschäftspartner.GeschäftspartnerFormular);
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
						f.DialogResult = DialogResult.OK;
				};
				timer.Start();
				using (Form adressen = new WaWi.Geschäftspartner.MarketingModul.AdressenFormular(mandant.User))
				{
					adressen.Show();
					Application.DoEvents();
					// the right to read given by hand (no licence here)
					new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, adressen);
					formular.GetMethod("GeschäftspartnerAusgewählt", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(adressen, new object[] { kunde });
					formular.GetMethod("OnSave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(adressen, null);
					WaWi.Geschäftspartner.Geschäftspartner partner = (WaWi.Geschäftspartner.Geschäftspartner)formular.GetField("kunde", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(adressen);
					Assert.Equal(kunde, partner.ID);
					Assert.Equal(gebiet, partner.VerkaufsGebietID);
				}
				timer.Stop();
			}
		}

		/// <summary>Creates and shows each form while a timer answers message boxes; returns their texts.</summary>
		private static List<string> Öffnen(params Func<Form>[] Formulare)
		{
			List<string> meldungen = new List<string>();
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						meldungen.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
						f.DialogResult = DialogResult.OK;
					}
				};
				timer.Start();
				foreach (Func<Form> formular in Formulare)
					using (Form f = formular())
					{
						f.Show();
						Application.DoEvents();
						Assert.True(f.Visible, f.GetType().Name);
					}
				timer.Stop();
			}
			return meldungen;
		}

		// Lager > Artikel, Staffeldefinitionen, Berichte > ABC-Analyse Artikel nach Verkauf and Einrichtung open on the first
		// client (its default place: Hauptlager, default area and place; six price lists); the storage set-up saves a price
		// list's name and keeps its default place.
		[Fact]
		public void StorageMasksOpenAndSetupSavesOnFirstClient()
		{
			Öffnen(() => new WaWi.Artikel.Artikelstamm.ArtikelFormular(false, "", "", false, false, 0),
				() => new WaWi.Artikel.Staffeldefinitionen.StaffeldefinitionenFormular(mandant.User),
				() => new ArtikelModul.AbcAnalyse.ArtikelAbcAnalyseForm(WaWiBereich.Verkauf),
				() => new WaWi.Artikel.Lagerverwaltung.LagereinrichtungFormular(mandant.User));
			var einrichtung = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung();
			Assert.Equal(1, einrichtung.Standardlager.ID);
			einrichtung.QueryEditmode();
			einrichtung.Preislisten[0] = "Endkunden";
			einrichtung.Save();
			einrichtung.LeaveEditmode();
			Assert.Equal("Endkunden", mandant.User.Datenbankverbindung.gettext("SELECT aBez FROM preisliste WHERE PreisListeID=0"));
			Assert.Equal(1, Convert.ToInt32(mandant.User.Datenbankverbindung.getScalar("SELECT StandardlagerID FROM lagereinrichtung WHERE LagerEinrichtungID=1")));
		}

		// Management > Unternehmensstruktur and Rechnungswesen > Einrichtung > Anlagekategorien open on the roots of their
		// trees (bereiche 0, anlagenkategorien 1); a new area and a new category go in below the roots.
		[Fact]
		public void TreeMasksOpenAndInsertBelowTheirRootsOnFirstClient()
		{
			Öffnen(() => new PersonalModul.Unternehmensstruktur.UnternehmensstrukturFormular(),
				() => new AnlagenBuchhaltung.Kategorien.KategorienForm(mandant.User));
			using (var form = new PersonalModul.Unternehmensstruktur.UnternehmensstrukturFormular(true, false, false))
				form.suchPanel.treeBereiche.InsertNode("Vertrieb", 0);
			new AnlagenBuchhaltung.Kategorien.Kategorie(mandant.User, 1).AddChild("Fuhrpark");
			DatabaseLibrary.DB_Connection c = mandant.User.Datenbankverbindung;
			// the new area follows the root's first child, the standard work area 1
			Assert.Equal(6, Convert.ToInt32(c.getScalar("SELECT rgt FROM bereiche WHERE BereicheID=0")));
			Assert.Equal(4, Convert.ToInt32(c.getScalar("SELECT lft FROM bereiche WHERE aBez LIKE '%Vertrieb%'")));
			Assert.Equal(4, Convert.ToInt32(c.getScalar("SELECT rgt FROM anlagenkategorien WHERE KategorieID=1")));
			Assert.Equal(2, Convert.ToInt32(c.getScalar("SELECT lft FROM anlagenkategorien WHERE aKategorieName LIKE '%Fuhrpark%'")));
		}

		// Post > Postbücher and Post > Einrichtung > Postbuch open on the general post book (postbuecher 1 of the root area),
		// which saves a new name.
		[Fact]
		public void PostBookMasksOpenAndBookSavesOnFirstClient()
		{
			Öffnen(() => new PostbuchModul.PostbuchFormular(mandant.User), () => new PostbuchModul.PostEinrichtungFormular(mandant.User));
			var postbuch = new WaWi.Postbuch.Postbuch(mandant.User, 1);
			postbuch.QueryEditmode();
			postbuch.Bezeichnung = "Hauptpost";
			postbuch.Save();
			postbuch.LeaveEditmode();
			Assert.Contains("Hauptpost", mandant.User.Datenbankverbindung.gettext("SELECT aBezeichnung FROM postbuecher WHERE PostbuchID=1"));
		}
	}
}
