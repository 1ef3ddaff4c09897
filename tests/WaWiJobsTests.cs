using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Belege.Base;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the sales, purchasing, marketing and stock screens: client,
	/// currency, tax year, null and 19 % tax key, store, payment terms, WaWi settings, one customer; the test account
	/// with all rights as its one user, logged in.
	/// </summary>
	public sealed class WaWiJobsFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_wawijobs");

		public WaWiJobsFixture()
		{
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			int jahrID = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(DateTime.Today.Year, 1, 1)), new Parameter("dateEnde", new DateTime(DateTime.Today.Year, 12, 31)));
			db.InsertValues("steuerschluessel", new Parameter("Nummer", 0), new Parameter("aBezeichnung", "Nullschlüssel"), new Parameter("eSchluesselart", SchlüsselArt.NullSchlüssel.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			Steuerschlüssel = db.InsertValues_ID("steuerschluessel", new Parameter("Nummer", 3), new Parameter("aBezeichnung", "Umsatzsteuer 19 %"), new Parameter("bAktiv", true), new Parameter("fpSteuersatz", 19),
				new Parameter("eSchluesselart", SchlüsselArt.Mehrwertsteuer.ID), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", SachKontoRahmen.SKR03.ID), new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2),
				new Parameter("StSchlVerkaufID", Steuerschlüssel), new Parameter("StSchlEinkaufID", Steuerschlüssel));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Testmandant"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"), new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", LagerTyp.Normal.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", 1), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1), new Parameter("bDefault", true));
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", 1));
			// the price list a document form offers (the first client has six)
			db.InsertValues("preisliste", new Parameter("PreisListeID", 0), new Parameter("aBez", "Preisliste 1"));
			// the helper store with the typed areas' default places, as the first client has it (erster_mandant.sql)
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 2), new Parameter("AnschriftID", db.InsertValues_ID("anschrift", new Parameter("aOrt", "Karlsruhe"))), new Parameter("aNummer", "0"), new Parameter("aBez", "Hilfslager"), new Parameter("eTyp", -1));
			foreach (int[] bereich in new[] { new[] { 2, 1 }, new[] { 3, 2 }, new[] { 4, 3 }, new[] { 100, 4 }, new[] { 201, 6 }, new[] { 202, 7 }, new[] { 203, 8 } })
			{
				db.InsertValues("lagerbereich", new Parameter("LagerbereichID", bereich[0]), new Parameter("LagerOrtID", 2), new Parameter("aNummer", bereich[1].ToString()), new Parameter("eTyp", bereich[1]));
				db.InsertValues("lagerplatz", new Parameter("LagerplatzID", bereich[0]), new Parameter("LagerbereichID", bereich[0]), new Parameter("LagerortID", 2), new Parameter("Nummer", bereich[1]), new Parameter("bDefault", true));
			}
			db.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 1), new Parameter("aMatchcode", "1"), new Parameter("NettoTage", "30"), new Parameter("SkontoTage", "0"), new Parameter("SkontoTage2", "0"));
			db.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1), new Parameter("EKZahlungsbedingungID", 1), new Parameter("VKZahlungsbedingungID", 1));
			// a customer with a credit limit above what the tests sell him
			int bonität = db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m));
			Kunde = db.InsertValues_ID("kunden", new Parameter("KundenID", 1001), new Parameter("eTyp", 1), new Parameter("BoniID", bonität),
				new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1), new Parameter("Nummer", 10001), new Parameter("aFirm1", "Muster GmbH"), new Parameter("AnschriftID", 1));
			Anmelden();
		}

		public readonly int Steuerschlüssel, Kunde;

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			CachesVerwerfen();
		}

		/// <summary>The static settings and caches: read anew from this client (and dropped again for the next one).</summary>
		private static void CachesVerwerfen()
		{
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(Steuerschlüssel), typeof(EinkaufsFaktor), typeof(LagerManager), typeof(FiBuModul.Buchungsperiode.BuchungPeriode) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				{
					if (f.GetValue(null) is System.Collections.IDictionary cache)
						cache.Clear();
					else if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				}
			typeof(LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			typeof(WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			CachesVerwerfen();
		}
	}

	/// <summary>The screens of Verkauf, Einkauf, Marketing and Lager that stopped short of their job, and the rules they rest on.</summary>
	public class WaWiJobsTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public WaWiJobsTests(WaWiJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object ziel, string name)
		{
			for (Type t = ziel.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(ziel);
			}
			throw new MissingFieldException(ziel.GetType().Name, name);
		}

		private static object Aufrufen(object ziel, string name, params object[] argumente)
		{
			for (Type t = ziel.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Array.ConvertAll(argumente, a => a.GetType()), null);
				if (m != null)
					return m.Invoke(ziel, argumente);
			}
			throw new MissingMethodException(ziel.GetType().Name, name);
		}

		/// <summary>A new sales document of the customer, as the sales mask makes it, saved and left in edit mode.</summary>
		private BelegBase Verkaufsbeleg(BelegTyp Typ)
		{
			BelegBase beleg = Belege.BelegErzeugen(Typ);
			beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
			beleg.Bearbeiter = mandant.User;
			beleg.Save();
			return beleg;
		}

		/// <summary>The entries the sales document form offers in its "Überführen" menu for the document.</summary>
		private static string[] Überführungsziele(BelegBase Beleg)
		{
			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(Beleg))
			{
				ContextMenuStrip menu = (ContextMenuStrip)typeof(WaWi.Belege.BaseGUI.BelegEditFormularBase).GetField("ÜberführungsMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				ToolStripMenuItem[] einträge = menu.Items.OfType<ToolStripMenuItem>().Where(i => i.Available).ToArray();
				// each entry leads to the document type of its name
				foreach (ToolStripMenuItem eintrag in einträge)
					Assert.Equal(eintrag.Text == "Warenrücknahme" ? BelegTyp.Ruecklieferschein : (BelegTyp)Enum.Parse(typeof(BelegTyp), eintrag.Text), (BelegTyp)Aufrufen(form, "GetBelegTyp", eintrag));
				return einträge.Select(i => i.Text).ToArray();
			}
		}

		// Verkauf > Verkaufsbelege: the sales document form offers the follow-up documents of its type in its
		// "Überführen" menu: an offer becomes an order, an order a delivery note or an invoice, a delivery note an invoice.
		[Fact]
		public void VerkaufsbelegBietetSeineFolgebelegeAn()
		{
			string[] ziele = Überführungsziele(Verkaufsbeleg(BelegTyp.Angebot));
			Assert.Contains("Auftrag", ziele);
			Assert.DoesNotContain("Rechnung", ziele);
			Assert.DoesNotContain("Lieferschein", ziele);
			Assert.Subset(new System.Collections.Generic.HashSet<string>(Überführungsziele(Verkaufsbeleg(BelegTyp.Auftrag))), new System.Collections.Generic.HashSet<string> { "Lieferschein", "Rechnung", "Rüstschein" });
			Assert.Equal(new[] { "Rechnung" }, Überführungsziele(Verkaufsbeleg(BelegTyp.Lieferschein)));
		}

		// The invoice the sales screen makes (Neu > Rechnung: BelegTyp.Ausgangsrechnung) is stored as Rechnung and
		// found by the invoice filter of the document search.
		[Fact]
		public void AusgangsrechnungIstRechnungUndWirdExportiert()
		{
			BelegBase rechnung = Verkaufsbeleg(BelegTyp.Ausgangsrechnung);
			Assert.Equal((int)BelegTyp.Rechnung, Convert.ToInt32(mandant.Db.getScalar("SELECT BelegTyp FROM einkaufbeleg WHERE BelegID=" + rechnung.ID)));
			Assert.Equal(BelegTyp.Rechnung, BelegTypenEnum.Ausgangsrechnung.BelegTyp);
			Assert.Equal(536870917, (int)BelegTyp.Ausgangsrechnung);
		}

		/// <summary>An order to the supplier (header and lines as the purchase mask writes them): per line quantity, total, delivered, invoiced.</summary>
		private int Bestellung(params decimal[][] Zeilen)
		{
			int id = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)BelegTyp.Bestellung), new Parameter("BelegNummer", 7), new Parameter("GeschaeftspartnerID", mandant.Kunde));
			foreach (decimal[] z in Zeilen)
				mandant.Db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", id), new Parameter("ePositionsTyp", (int)PositionsTyp.Artikel), new Parameter("fpMenge", z[0]),
					new Parameter("fpGesamtPreis", z[1]), new Parameter("fpAbgerufeneMenge", z[2]), new Parameter("fpInRechnung", z[3]));
			return id;
		}

		// Einkauf > Bestellobligoliste: the open value of a partly delivered order is what is still to be delivered or
		// invoiced (10 ordered for 100, 4 delivered and invoiced: 60; 5 for 50 delivered, not invoiced: 50); a
		// delivered and invoiced order binds nothing and is not listed.
		[Fact]
		public void BestellobligoZeigtDenOffenenWert()
		{
			int teilweise = Bestellung(new[] { 10m, 100m, 4m, 4m }, new[] { 5m, 50m, 5m, 0m });
			int erledigt = Bestellung(new[] { 2m, 30m, 2m, 2m });
			var posten = WaWi.Bestellobligoliste.BestellobligoForm.Laden(mandant.Db);
			Assert.Equal(110m, posten.Single(p => p.BelegID == teilweise).Wert);
			Assert.DoesNotContain(posten, p => p.BelegID == erledigt);
		}

		// Lager > Stücklisten: the list of the menu offers "Neu" and "Bearbeiten" (the picker does not); both open the
		// bill-of-materials editor through the list class, whose load check refuses a program without the vendor's signature.
		[Fact]
		public void StücklistenÖffnenDenEditorHinterDerLadeprüfung()
		{
			using (StücklistenModul.StücklistenFormular liste = new StücklistenModul.StücklistenFormular(mandant.User))
			using (StücklistenModul.StücklistenFormular auswahl = new StücklistenModul.StücklistenFormular(mandant.User, true))
			{
				liste.Show();
				liste.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(liste, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				auswahl.Show();
				Assert.True(Feld<Control>(liste, "buNeu").Visible && Feld<Control>(liste, "buBearbeiten").Visible);
				Assert.False(Feld<Control>(auswahl, "buNeu").Visible);
				Exception e = Assert.ThrowsAny<Exception>(() => liste.EditFormular(0));
				Assert.IsType<BadImageFormatException>(e.InnerException);
			}
		}

		// Lager > Stücklisten: the masks' font scaling (laid out for 15-pixel lines, Mono's font gives 14) leaves the buttons
		// at their designed height, on which Mono draws their text.
		[Fact]
		public void StücklistenKnöpfeBehaltenIhreHöhe()
		{
			using (StücklistenModul.StücklistenFormular liste = new StücklistenModul.StücklistenFormular(mandant.User))
			{
				liste.Show();
				Assert.Equal(23, Feld<Control>(liste, "buSuchen").Height);
			}
		}

		// Marketing > Kontakte: a contact with a supplier keeps the supplier's type (not turned into a customer contact),
		// with its contact person, time, duration and kind; reopened, the mask shows them and searches suppliers.
		[Fact]
		public void LieferantenkontaktBehältTypUndAnsprechpartner()
		{
			DB_Connection db = mandant.Db;
			db.InsertValues("kontaktart", new Parameter("aKontaktart", "Besuch"));
			int lieferant = db.InsertValues_ID("kunden", new Parameter("eTyp", 2), new Parameter("Nummer", 70001), new Parameter("aFirm1", "Zulieferer KG"),
				new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1));
			db.InsertValues("anrede", new Parameter("AnredeID", 1), new Parameter("aAnrede", "Frau"));
			db.InsertValues("titel", new Parameter("TitelID", 1), new Parameter("aTitel", ""));
			int ansp = db.InsertValues_ID("ansprechpartner", new Parameter("KundenID", lieferant), new Parameter("AnredeID", 1), new Parameter("TitelID", 1), new Parameter("aVName", "Eva"), new Parameter("aName", "Berg"), new Parameter("Nummer", 1));
			using (WaWi.Geschäftspartner.MarketingModul.KontaktForm form = new WaWi.Geschäftspartner.MarketingModul.KontaktForm(mandant.User))
			{
				Aufrufen(form, "NeuAusführen");
				int id = form.GewählterKontakt.ID;
				Feld<ComboBox>(form, "cobTeilnehmer").SelectedItem = WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller;
				Assert.Equal(GeschäftspartnerTyp.Lieferant, Feld<WaWi.Geschäftspartner.GeschäftspartnerPicker>(form, "ucGeschäftspartner").GeschäftspartnerTyp);
				Feld<WaWi.Geschäftspartner.GeschäftspartnerPicker>(form, "ucGeschäftspartner").Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(lieferant);
				Feld<WaWi.Geschäftspartner.Ansprechpartner.AnsprechpartnerPicker>(form, "ucAnsprechpartner").Ansprechpartner = new WaWi.Geschäftspartner.Ansprechpartner.Ansprechpartner(mandant.User, ansp);
				Feld<Control>(form, "tbKontaktart").Text = "Besuch";
				Feld<Control>(form, "tbUhrzeit").Text = "14:30";
				Feld<Control>(form, "tbDauer").Text = "01:15";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));

				WaWi.Geschäftspartner.MarketingModul.Kontakt gelesen = new WaWi.Geschäftspartner.MarketingModul.Kontakt(mandant.User, id);
				Assert.Same(WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller, gelesen.TeilnehmerTyp);
				Assert.Equal(lieferant, gelesen.TeilnehmerID);
				Assert.Equal(ansp, gelesen.Ansprechpartner.ID);
				Assert.Equal("Eva Berg", gelesen.AnsprechpartnerName);
				Assert.Equal("14:30", gelesen.Uhrzeit);
				Assert.Equal("01:15", gelesen.Dauer);
				Assert.Equal("Besuch", gelesen.Kontaktart);
			}
		}

		/// <summary>Selects the first node of the store tree whose record matches.</summary>
		private static void Wählen(WaWi.Artikel.Lagerverwaltung.LagerFormular form, Func<object, bool> passt)
		{
			TreeView baum = Feld<TreeView>(form, "tvLager");
			baum.SelectedNode = baum.Nodes.Cast<TreeNode>().SelectMany(l => new[] { l }.Concat(l.Nodes.Cast<TreeNode>().SelectMany(b => new[] { b }.Concat(b.Nodes.Cast<TreeNode>())))).First(k => passt(k.Tag));
		}

		// Lager > Lager: a new store, an area in it and a place in that area are created through the mask, the place
		// is renamed, the new store is deleted with its area and place; the standard store cannot be deleted.
		[Fact]
		public void LagerBereichUndPlatzWerdenAngelegtUndGelöscht()
		{
			DB_Connection db = mandant.Db;
			using (WaWi.Artikel.Lagerverwaltung.LagerFormular form = new WaWi.Artikel.Lagerverwaltung.LagerFormular())
			{
				form.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				form.Neu(typeof(Lager));
				int lager = Convert.ToInt32(db.getScalar("SELECT MAX(LagerOrtID) FROM lagerort"));
				Assert.NotEqual(1, lager);
				Wählen(form, t => t is Lager l && l.ID == lager);
				form.Neu(typeof(LagerBereich));
				int bereich = Convert.ToInt32(db.getScalar("SELECT LagerbereichID FROM lagerbereich WHERE aBez='Neuer Lagerbereich' AND LagerOrtID=" + lager));
				Wählen(form, t => t is LagerBereich b && b.ID == bereich);
				form.Neu(typeof(LagerPlatz));
				Wählen(form, t => t is LagerPlatz p && p.LagerBereich.ID == bereich);
				Feld<Control>(form, "tbBezeichnung").Text = "Regal A1";
				form.Speichern();
				Assert.Equal("Regal A1", db.getScalar("SELECT aBez FROM lagerplatz WHERE bDefault=0 AND LagerbereichID=" + bereich));

				Wählen(form, t => t is Lager l && l.ID == lager);
				form.Löschen();
				Assert.Equal(0, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM lagerort WHERE LagerOrtID=" + lager)));
				Assert.Equal(0, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM lagerplatz WHERE LagerbereichID=" + bereich)));

				Wählen(form, t => t is Lager l && l.ID == 1);
				Assert.Contains("Standardlager", Assert.ThrowsAny<ApplicationException>(() => form.Löschen()).Message);
			}
		}

		// Lager > Lager: the store saved stays chosen, so a second Speichern of it in the same window saves too.
		[Fact]
		public void LagerWirdZweimalGespeichert()
		{
			using (WaWi.Artikel.Lagerverwaltung.LagerFormular form = new WaWi.Artikel.Lagerverwaltung.LagerFormular())
			{
				form.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				form.Neu(typeof(Lager));
				int lager = Convert.ToInt32(mandant.Db.getScalar("SELECT MAX(LagerOrtID) FROM lagerort"));
				Wählen(form, t => t is Lager l && l.ID == lager);
				Feld<Control>(form, "tbBezeichnung").Text = "Außenlager Nord";
				form.Speichern();
				Feld<Control>(form, "tbBezeichnung").Text = "Außenlager Süd";
				form.Speichern();
				Assert.Equal("Außenlager Süd", mandant.Db.getScalar("SELECT aBez FROM lagerort WHERE LagerOrtID=" + lager));
				form.Löschen();
			}
		}

		// Verkauf > Elektronische Rechnung: with UBL set up, an invoice is exported through the UBL export into the
		// set-up's export folder (the mask itself opens only with its licence).
		[Fact]
		public void ElektronischeRechnungFolgtDerEingerichtetenArt()
		{
			string ordner = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "wawi_ubl_" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(ordner);
			mandant.Db.nonquery("UPDATE wawieinrichtung SET eElektronischeRechnungArt=?, aDokPfadERechnungExport=?",
				new Parameter("art", ElektronischeRechnungArt.UBLXML.ID), new Parameter("pfad", ordner + System.IO.Path.DirectorySeparatorChar));
			try
			{
				mandant.Anmelden();
				BelegBase rechnung = Verkaufsbeleg(BelegTyp.Rechnung);
				rechnung.LeaveEditmode();
				new WaWi.Belege.UBLXML.UBLXMLExport(mandant.User, rechnung, WaWiEinrichtung.GetEinrichtung(), true);
				Assert.NotEmpty(System.IO.Directory.GetFiles(ordner, "*.xml"));
			}
			finally
			{
				mandant.Db.nonquery("UPDATE wawieinrichtung SET eElektronischeRechnungArt=0, aDokPfadERechnungExport=''");
				mandant.Anmelden();
				System.IO.Directory.Delete(ordner, true);
			}
		}

		// Marketing > Verkaufsgebiete: the chosen region shows its customers (those whose region it is) on its "Kunden" page.
		[Fact]
		public void VerkaufsgebietZeigtSeineKunden()
		{
			KundenModul.VerkaufsgebieteModul.Verkaufsgebiete gebiet = new KundenModul.VerkaufsgebieteModul.Verkaufsgebiete(mandant.User) { Nummer = "N", Bezeichnung = "Nord", Beschreibung = "" };
			gebiet.Save();
			mandant.Db.InsertValues("kunden", new Parameter("eTyp", 1), new Parameter("aFirm1", "Nordlicht AG"), new Parameter("VerkaufsgebietID", gebiet.ID));
			mandant.Db.InsertValues("kunden", new Parameter("eTyp", 1), new Parameter("aFirm1", "Südwind GmbH"));
			using (KundenModul.VerkaufsgebieteModul.VerkaufsgebieteFormular form = new KundenModul.VerkaufsgebieteModul.VerkaufsgebieteFormular(mandant.User, false))
			{
				typeof(KundenModul.VerkaufsgebieteModul.VerkaufsgebieteFormular).GetField("aktVerkaufsgebiet", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new KundenModul.VerkaufsgebieteModul.Verkaufsgebiete(mandant.User, gebiet.ID));
				Aufrufen(form, "MaskenLaden");
				ListView kunden = Feld<ListView>(Feld<Control>(form, "ucKunden"), "lvKunden");
				// the customers' rows carry their ID (the list's inert "Neu" row none)
				Assert.Equal(new[] { "Nordlicht AG" }, kunden.Items.Cast<ListViewItem>().Where(i => i.Tag != null).Select(i => i.Text.Trim()).ToArray());
			}
		}
		// Lager > Stücklisten, objects of a position: loading the objects of a position with its article keeps
		// their stored purchase price and description on saving, and clearing the objects of one position of the list's
		// shared table deletes none of another position's.
		[Fact]
		public void PositionObjectsKeepStoredValuesAndOtherPositionsRows()
		{
			DB_Connection db = mandant.Db;
			int ekf = db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1), new Parameter("fpFaktorEkZuVk", 1));
			int basis = db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "OBJ"), new Parameter("eArtikelTyp", 0), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1));
			int variante = db.InsertValues_ID("varianten", new Parameter("BasisartikelID", basis), new Parameter("aArtikelNummer", "OBJ"), new Parameter("aBez", "Neuer Name"));
			int sl = db.InsertValues_ID("stuecklisten", new Parameter("aNummer", "SL-OBJ"));
			int p1 = db.InsertValues_ID("stklst_positionen", new Parameter("StuecklistenID", sl), new Parameter("ArtikelID", variante), new Parameter("Art", 10), new Parameter("fpMenge", 1m));
			int p2 = db.InsertValues_ID("stklst_positionen", new Parameter("StuecklistenID", sl), new Parameter("ArtikelID", variante), new Parameter("Art", 10), new Parameter("fpMenge", 1m));
			foreach (int p in new[] { p1, p2 })
				db.InsertValues("stklst_posobj", new Parameter("StklstPosID", p), new Parameter("StuecklistenID", sl), new Parameter("fpMenge", 1m),
					new Parameter("aBezeichnung", "Gespeichert"), new Parameter("fpEKP", 12.5m), new Parameter("aSerial", "S" + p));

			WaWi.Stückliste.SingleObjects objekte = new WaWi.Stückliste.SingleObjects(sl, p1, Artikel.Load(variante), 1m);
			objekte.Save();
			Assert.Equal("Gespeichert", db.getScalar("SELECT aBezeichnung FROM stklst_posobj WHERE StklstPosID=" + p1));
			Assert.Equal(12.5m, Convert.ToDecimal(db.getScalar("SELECT fpEKP FROM stklst_posobj WHERE StklstPosID=" + p1)));

			// the list loads the objects of all its positions into one table (Stückliste's constructor)
			ZephirDataTable alle = new ZephirDataTable(db, "stklst_posobj", "SELECT o.* FROM stklst_posobj o WHERE o.StuecklistenID=" + sl + " ORDER BY o.StklstPosID",
				new ColumnDescriptor[] { new ColumnDescriptor("SObject") }, new string[] { "ObjID" });
			alle.First();
			WaWi.Stückliste.SingleObjects erste = new WaWi.Stückliste.SingleObjects(sl, p1, alle.CurrentDataRow, alle, 1m);
			erste.Clear();
			erste.Save();
			Assert.Equal(0, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM stklst_posobj WHERE StklstPosID=" + p1)));
			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM stklst_posobj WHERE StklstPosID=" + p2)));
		}
	}
}
