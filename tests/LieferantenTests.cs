using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>A client of its own with the set-up rows a new client brings, the test account logged in.</summary>
	public sealed class LieferantenFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_lieferanten");

		public LieferantenFixture()
		{
			DB_Connection c = datenbank.Conn;
			int jahrID = c.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			c.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2), new Parameter("bEingerichtet", true));
			c.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			c.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Lieferanten-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			c.InsertValues("zahlungsbedingungen", new Parameter("ZBedID", 1), new Parameter("aMatchcode", "1"), new Parameter("NettoTage", "30"), new Parameter("SkontoTage", "0"), new Parameter("SkontoTage2", "0"));
			c.InsertValues("wawieinrichtung", new Parameter("WaWiEinrichtungID", 1), new Parameter("EKZahlungsbedingungID", 1), new Parameter("VKZahlungsbedingungID", 1));
			c.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1));
			for (int pl = 0; pl < 6; pl++)
				c.InsertValues("preisliste", new Parameter("PreisListeID", pl), new Parameter("aBez", "Preisliste " + pl));
			c.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again and drops the statics an earlier client cached.</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			foreach (Type t in new[] { typeof(FiBuModul.FiBuEinrichtung.FiBuParameter), typeof(WaWi.Artikel.Lagerverwaltung.LagerEinrichtung) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
	}

	/// <summary>Einkauf > Lieferanten: the supplier mask lists the suppliers and the supplier's data class saves them.</summary>
	public class LieferantenTests : IClassFixture<LieferantenFixture>
	{
		private readonly LieferantenFixture mandant;

		public LieferantenTests(LieferantenFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		/// <summary>Shows the form, runs the search of its search panel and returns the texts of its list's rows.</summary>
		private static List<string> Angezeigt(Form form)
		{
			form.Show();
			Application.DoEvents();
			WindowsControlLibrary.ZephirBaseForm maske = (WindowsControlLibrary.ZephirBaseForm)form;
			WindowsControlLibrary.SuchPanel panel = (WindowsControlLibrary.SuchPanel)typeof(WindowsControlLibrary.ZephirBaseForm)
				.GetField("suchPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(maske);
			panel.SucheBeginnen();
			Application.DoEvents();
			ListView lv = maske.ActiveListView;
			List<string> texte = new List<string>();
			for (int i = 0; i < lv.Items.Count; i++)
				foreach (ListViewItem.ListViewSubItem s in lv.Items[i].SubItems)
					texte.Add(s.Text.Trim());
			return texte;
		}

		// Einkauf > Lieferanten: the mask opens as the menu handler opens it and lists the supplier. A supplier row
		// carries its supplier type (eLieferantenTyp, which the mask's save always writes); the supplier search
		// lists only suppliers of type Lieferant or Beides.
		[Fact]
		public void SupplierMaskListsSuppliers()
		{
			mandant.Db.InsertValues("kunden", new Parameter("eTyp", 2), new Parameter("eLieferantenTyp", 1), new Parameter("aFirm1", "Lieferant Westwind"), new Parameter("Nummer", 70001));
			using (Form form = new WaWi.Geschäftspartner.LieferantenFormular(FiBuModul.Base.LieferantenTyp.Lieferant, "Lieferanten.AnprechpartnerListView"))
				Assert.Contains("Lieferant Westwind", Angezeigt(form));
		}

		// Einkauf > Lieferanten, new supplier: the data class (created from the default supplier 2, put into edit mode
		// as the mask does) draws a supplier number and is saved and read back with its type and delivery time (with no price
		// list);
		// a manufacturer is not among the suppliers, one of both types is.
		[Fact]
		public void NewSupplierIsSavedAndReadBack()
		{
			// The day value the offer, delivery and confirmation times point at, and the default supplier.
			mandant.Db.InsertValues("tage", new Parameter("TagID", 1), new Parameter("Tag", 14), new Parameter("aTagValue", "2W"));
			mandant.Db.InsertValues("kunden", new Parameter("KundenID", 2), new Parameter("eTyp", 2), new Parameter("eLieferantenTyp", 1), new Parameter("aFirm1", "Lieferantenvorgabe"));
			int[] ids = new int[3];
			FiBuModul.Base.LieferantenTyp[] typen = { FiBuModul.Base.LieferantenTyp.Lieferant, FiBuModul.Base.LieferantenTyp.Hersteller, FiBuModul.Base.LieferantenTyp.Beides };
			for (int i = 0; i < 3; i++)
			{
				WaWi.Geschäftspartner.Lieferant neu = new WaWi.Geschäftspartner.Lieferant();
				neu.QueryEditmode();
				neu.FirmBez1 = "Nordwind " + typen[i];
				neu.LieferantenTyp = typen[i];
				// The price list stays 0, which Save writes as NULL: Load reads it back.
				neu.Angebotsfrist = neu.Lieferzeit = neu.Auftragsbestätigungsfrist = "2W";
				neu.Save();
				neu.LeaveEditmode();
				ids[i] = neu.ID;
			}

			WaWi.Geschäftspartner.Lieferant gelesen = new WaWi.Geschäftspartner.Lieferant(ids[0]);
			Assert.Equal("Nordwind " + FiBuModul.Base.LieferantenTyp.Lieferant, gelesen.FirmBez1);
			Assert.Equal(FiBuModul.Base.LieferantenTyp.Lieferant, gelesen.LieferantenTyp);
			Assert.NotEqual(0, gelesen.Nummer);
			Assert.Equal("2W", gelesen.Lieferzeit);
			int[] lieferanten = WaWi.Geschäftspartner.Lieferant.GetAlleLieferantenIDs(true);
			Assert.Contains(ids[0], lieferanten);
			Assert.DoesNotContain(ids[1], lieferanten);
			Assert.Contains(ids[2], lieferanten);
		}

		// Einkauf > Lieferanten, tab Konditionen: the general condition (no customer) stands right below the list's
		// "Neu" row, or first where the list has none (an earlier change put it above the row of a protected list).
		[Fact]
		public void GeneralConditionStandsBelowTheNewRow()
		{
			int lieferant = mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", 2), new Parameter("eLieferantenTyp", 1), new Parameter("aFirm1", "Konditionen KG"),
				new Parameter("Nummer", 70127), new Parameter("BoniID", mandant.Db.InsertValues_ID("bonitaet")), new Parameter("Lieferzeit", -1), new Parameter("Angebotsfrist", -1),
				new Parameter("Auftragsbestaetigungsfrist", -1));
			mandant.Db.InsertValues("kundenkonditionen", new Parameter("LieferantID", lieferant), new Parameter("fpEKRabatt", 3m));
			using (WaWi.Geschäftspartner.LieferantenFormular form = new WaWi.Geschäftspartner.LieferantenFormular(FiBuModul.Base.LieferantenTyp.Lieferant))
			{
				// the right to read given by hand (the role's, without the licence type): without it the mask loads no tab
				new DatensatzPermSet(form.PermSet.Rolle, CallaTia.LizenzTyp.Init, false, form);
				form.Show();
				Type basis = typeof(WaWi.Geschäftspartner.GeschäftspartnerFormular);
				Func<Type, string, object> feld = (t, name) => t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
				((TabControl)feld(basis, "tcFormular")).SelectedTab = (TabPage)feld(basis, "tabPageKonditionen");
				basis.GetMethod("GeschäftspartnerAusgewählt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { lieferant });
				var liste = (WindowsControlLibrary.SpecialControls.EditableListView)feld(form.GetType(), "elvKonditionen");
				Assert.Equal(liste.Items.IndexOf(liste.NeuItem) + 1, liste.Items.Cast<ListViewItem>().ToList().FindIndex(i => i.Tag != null));
			}
		}

		/// <summary>Puts the default supplier 2 in place where no earlier case has; returns the rows it added.</summary>
		private List<string[]> Vorgabe()
		{
			List<string[]> neu = new List<string[]>();
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM kunden WHERE KundenID=2")) == 0)
			{
				mandant.Db.InsertValues("kunden", new Parameter("KundenID", 2), new Parameter("eTyp", 2), new Parameter("eLieferantenTyp", 1), new Parameter("aFirm1", "Lieferantenvorgabe"));
				neu.Add(new[] { "kunden", "KundenID=2" });
			}
			return neu;
		}

		// Einkauf > Lieferanten, delete: an open appointment of the default supplier 2 is counted for the question
		// before deleting, and it stays the supplier's when the deletion of the default supplier is refused.
		[Fact]
		public void SupplierAppointmentsAreCountedAndKeptWhenItsDeleteIsRefused()
		{
			List<string[]> vorgabe = Vorgabe();
			int termin = mandant.Db.InsertValues_ID("termine", new Parameter("aBetreff", "Lieferantenbesuch"), new Parameter("dateDatum", new DateTime(2026, 3, 2)),
				new Parameter("eTeilnehmerTyp", WindowsControlLibrary.TeilnehmerTyp.LieferantHersteller.ID), new Parameter("TeilnehmerID", 2));
			try
			{
				Assert.Equal(1, new WaWi.Geschäftspartner.Lieferant(2).GetAnzahlTermine());
				Assert.Throws<ApplicationException>(() => WaWi.Geschäftspartner.Geschäftspartner.Delete(2));
				Assert.Equal(2, Convert.ToInt32(mandant.Db.getScalar("SELECT TeilnehmerID FROM termine WHERE TerminID=" + termin)));
			}
			finally
			{
				mandant.Db.DeleteRow("termine", "TerminID=" + termin);
				foreach (string[] zeile in vorgabe)
					mandant.Db.DeleteRow(zeile[0], zeile[1]);
			}
		}

		/// <summary>Creates, saves and returns a new supplier from the default supplier 2, as the mask does; the day value its
		/// times point at is put in place where no earlier case has, and its row added to the given list.</summary>
		private WaWi.Geschäftspartner.Lieferant NeuerLieferant(string name, List<string[]> vorgabe, Action<WaWi.Geschäftspartner.Lieferant> eingabe)
		{
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM tage WHERE TagID=1")) == 0)
			{
				mandant.Db.InsertValues("tage", new Parameter("TagID", 1), new Parameter("Tag", 14), new Parameter("aTagValue", "2W"));
				vorgabe.Add(new[] { "tage", "TagID=1" });
			}
			WaWi.Geschäftspartner.Lieferant neu = new WaWi.Geschäftspartner.Lieferant();
			neu.QueryEditmode();
			neu.FirmBez1 = name;
			neu.Angebotsfrist = neu.Lieferzeit = neu.Auftragsbestätigungsfrist = "2W";
			eingabe(neu);
			neu.Save();
			neu.LeaveEditmode();
			return neu;
		}

		// Einkauf > Lieferanten, new supplier, tab Zuschüsse: the subsidies entered for a new supplier (saved
		// before the supplier, as the mask saves them) are read back with it.
		[Fact]
		public void NewSupplierKeepsItsSubsidies()
		{
			List<string[]> vorgabe = Vorgabe();
			try
			{
				WaWi.Geschäftspartner.Lieferant neu = NeuerLieferant("Zuschuss GmbH", vorgabe, l => { l.Zuschüsse.ZuschussGeplantJahr = 1500m; l.Zuschüsse.Save(); });
				Assert.Equal(1500m, new WaWi.Geschäftspartner.Lieferant(neu.ID).Zuschüsse.ZuschussGeplantJahr);
			}
			finally
			{
				foreach (string[] zeile in vorgabe)
					mandant.Db.DeleteRow(zeile[0], zeile[1]);
			}
		}

		// Einkauf > Lieferanten, delete a supplier that has no orders: only its offers and requests go with
		// it, its invoice stays.
		[Fact]
		public void DeletedSupplierLeavesItsInvoices()
		{
			List<string[]> vorgabe = Vorgabe();
			try
			{
				WaWi.Geschäftspartner.Lieferant neu = NeuerLieferant("Rechnung AG", vorgabe, l => { });
				int rechnung = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("GeschaeftspartnerID", neu.ID),
					new Parameter("BelegTyp", (int)WindowsControlLibrary.Belege.BelegTyp.Lieferantenrechnung));
				new WaWi.Geschäftspartner.Lieferant(neu.ID).Delete();
				Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM kunden WHERE KundenID=" + neu.ID)));
				Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM einkaufbeleg WHERE BelegID=" + rechnung)));
				mandant.Db.DeleteRow("einkaufbeleg", "BelegID=" + rechnung);
			}
			finally
			{
				foreach (string[] zeile in vorgabe)
					mandant.Db.DeleteRow(zeile[0], zeile[1]);
			}
		}

		// Einkauf > Berichte > Lieferanten ABC-Analyse (Pareto, 80/15 % of the turnover) over the number range of one
		// supplier: Übernehmen writes the class of that supplier only; the other supplier keeps its class.
		[Fact]
		public void AbcTransferWritesOnlyTheChosenNumberRange()
		{
			int[] ids = new int[2];
			List<int> belege = new List<int>();
			for (int i = 0; i < 2; i++)
			{
				ids[i] = mandant.Db.InsertValues_ID("kunden", new Parameter("eTyp", 2), new Parameter("eLieferantenTyp", 1), new Parameter("aFirm1", "ABC " + i),
					new Parameter("Nummer", 71001 + i), new Parameter("aABC", "B"));
				belege.Add(mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("GeschaeftspartnerID", ids[i]),
					new Parameter("BelegTyp", (int)WindowsControlLibrary.Belege.BelegTyp.Eingangsrechnung), new Parameter("fpGesamtwert", i == 0 ? 100m : 50m)));
			}
			GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerABCAnalyse analyse = new GeschäftspartnerModul.AbcAnalyse.GeschäftspartnerABCAnalyse();
			try
			{
				analyse.GeschäftspartnerTyp = FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
				analyse.BerechnungsArt = WaWi.Artikel.Auswertung.AbcAnalyse.BerechnungsArt.ProzentualGesamtumsatz;
				analyse.UntergrenzeA = 80m;
				analyse.UntergrenzeB = 15m;
				analyse.NummerVon = analyse.NummerBis = 71001;
				analyse.DeleteTempTable();
				analyse.AnalyseDurchführen();
				analyse.Übernehmen();
				Assert.Equal("A", mandant.Db.getScalar("SELECT aABC FROM kunden WHERE KundenID=" + ids[0]).ToString());
				Assert.Equal("B", mandant.Db.getScalar("SELECT aABC FROM kunden WHERE KundenID=" + ids[1]).ToString());
			}
			finally
			{
				analyse.DeleteTempTable();
				foreach (int beleg in belege)
					mandant.Db.DeleteRow("einkaufbeleg", "BelegID=" + beleg);
				foreach (int id in ids)
					mandant.Db.DeleteRow("kunden", "KundenID=" + id);
			}
		}
	}
}
