using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using InventurModul;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Misc;
using Xunit;
using Inventur = WaWi.Artikel.Inventur.Inventur;
using StatusTyp = WaWi.Artikel.Inventur.StatusTyp;

namespace Tests
{
	/// <summary>
	/// A client database of its own for Lager > Inventur: one store with its default area and place, the store
	/// settings row, the price lists and the FiBu year an article loads; the test account (all role rights) logged in.
	/// </summary>
	public sealed class InventurFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_inventur");

		public const int Platz = 1;

		public InventurFixture()
		{
			DB_Connection db = datenbank.Conn;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			db.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Inventur-Test"), new Parameter("AnschriftID", 1), new Parameter("SprachID", 1));
			db.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("AnschriftID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Hauptlager"), new Parameter("eTyp", 1));
			db.InsertValues("lagerbereich", new Parameter("LagerbereichID", 1), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "1"),
				new Parameter("aBez", "Regal"), new Parameter("bDefault", true), new Parameter("eTyp", LagerTyp.Normal.ID));
			db.InsertValues("lagerplatz", new Parameter("LagerplatzID", Platz), new Parameter("LagerbereichID", 1), new Parameter("LagerortID", 1),
				new Parameter("bDefault", true));
			int nr = 4;
			foreach (LagerTyp typ in new[] { LagerTyp.Lieferantenbeistelllager, LagerTyp.Kundenbeistelllager })
			{
				db.InsertValues("lagerbereich", new Parameter("LagerbereichID", nr), new Parameter("LagerOrtID", 1), new Parameter("aNummer", nr.ToString()),
					new Parameter("aBez", typ.ToString()), new Parameter("eTyp", typ.ID));
				db.InsertValues("lagerplatz", new Parameter("LagerplatzID", nr), new Parameter("LagerbereichID", nr), new Parameter("LagerortID", 1),
					new Parameter("bDefault", true));
				nr++;
			}
			db.InsertValues("lagereinrichtung", new Parameter("LagerEinrichtungID", 1), new Parameter("StandardlagerID", Platz));
			db.InsertValues("preisliste", new Parameter("PreisListeID", 0), new Parameter("aBez", "Endkunden"));
			db.InsertValues("preisliste", new Parameter("PreisListeID", 1), new Parameter("aBez", "Händler"));
			int jahrID = db.InsertValues_ID("geschaeftsjahr", new Parameter("dateBeginn", new DateTime(2026, 1, 1)), new Parameter("dateEnde", new DateTime(2026, 12, 31)));
			db.InsertValues("fibuparameter", new Parameter("FiBuParameterID", 1), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.SachKontoRahmen.SKR03.ID),
				new Parameter("GeschaeftsJahrID", jahrID), new Parameter("Nachkomma", 2));
			FiBuParameterVergessen();
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>The stock settings and the store cache are static: dropped and read anew from this client.</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			typeof(LagerEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			foreach (FieldInfo cache in typeof(LagerManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				(cache.GetValue(null) as System.Collections.IDictionary)?.Clear();
		}

		private static void FiBuParameterVergessen()
		{
			foreach (FieldInfo f in typeof(FiBuModul.FiBuEinrichtung.FiBuParameter).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly)
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		public void Dispose()
		{
			FiBuParameterVergessen();
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class InventurTests : IClassFixture<InventurFixture>
	{
		private readonly InventurFixture mandant;

		public InventurTests(InventurFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		/// <summary>The progress the count's workers report to; no window, nothing aborted.</summary>
		private sealed class Fortschritt : IProgressDialogEx
		{
			public bool Aborted => false;
			public void SetMinimum(int minimum) { }
			public void SetMaximum(int maximum) { }
			public void SetStep(int schritt) { }
			public void PerformStep() { }
			public void Increment(int wert) { }
			public void SetText(string text) { }
			public void CloseDialog(bool abgebrochen) { }
			public void SetGesamtMinimum(int minimum) { }
			public void SetGesamtMaximum(int maximum) { }
			public void IncrementGesamt(int wert) { }
			public void SetGesamtCaption(string text) { }
			public void SetEinzelMinimum(int minimum) { }
			public void SetEinzelMaximum(int maximum) { }
			public void IncrementEinzel(int wert) { }
			public void SetEinzelCaption(string text) { }
			public void ResetEinzelProgress() { }
			public void ShowMessageBox(string meldung) { throw new InvalidOperationException(meldung); }
			public void ShowMessageBox(string meldung, string überschrift, MessageBoxIcon icon) { throw new InvalidOperationException(meldung); }
			public bool Cancel { get; set; }
			public object Result { get; set; }
			public void HideMe() { }
		}

		/// <summary>An article with stock kept, booked into the store's default place.</summary>
		private WaWi.Artikel.Artikelstamm.Artikel ArtikelMitBestand(int id, decimal menge)
		{
			int ekFaktor = mandant.Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
			mandant.Db.InsertValues("basisartikel", new Parameter("BasisArtikelID", id), new Parameter("bBestandfuehrung", true), new Parameter("EKFaktorID", ekFaktor),
				new Parameter("fpVKMenge", 1m));
			mandant.Db.InsertValues("varianten", new Parameter("VariantenID", id), new Parameter("BasisArtikelID", id), new Parameter("aArtikelNummer", "INV-" + id),
				new Parameter("aBez", "Zählartikel " + id));
			WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(id);
			Lagerverwaltung.Ein_lagern(artikel, LagerManager.GetLagerPlatz(InventurFixture.Platz), null, WindowsControlLibrary.Belege.PositionsTyp.Artikel,
				new EinkaufDaten(2m, 0), new Bewegungsobjekt("Zugang", "1", 1, 0, Bewegungsbereich.Lagerkorrektur), menge, null, Option.Normal, LEOTyp.Bestand);
			return artikel;
		}

		/// <summary>
		/// Starts a count of one article as the form does (selection by article number, saved into count positions) and
		/// puts its positions into one count list; returns the list.
		/// </summary>
		private Zählliste ZähllisteFür(Inventur inventur, int variantenID)
		{
			InventurAuswahl auswahl = new InventurAuswahl(inventur);
			auswahl.AuswahlArt = VorgArt.Artikelnummer;
			auswahl.AuswahlVonString = "INV-" + variantenID;
			auswahl.AuswahlBisString = "INV-" + variantenID;
			auswahl.LagerVon = "alle";
			auswahl.LagerBis = "alle";
			auswahl.Selektion(true);
			auswahl.SelektionVereinen();
			Assert.True(auswahl.Save(new Fortschritt()));

			List<InventurVariante> positionen = InventurVariante.Auflisten(mandant.User, inventur);
			Assert.Single(positionen);
			ZähllistenOption option = new ZähllistenOption { art = ZähllistenAuswahlArt.Anzahl, anzahl = 1 };
			Zählliste liste = new Zählliste(mandant.User, option, positionen[0], inventur.InventurID);
			liste.Nummer = "1";
			liste.Insert();
			liste.SetZählistenID(null);
			return liste;
		}

		private Inventur NeueInventur(string bezeichnung)
		{
			Inventur inventur = new Inventur(mandant.User);
			inventur.Bezeichnung = bezeichnung;
			inventur.start = DateTime.Now;
			inventur.Status = StatusTyp.Laufend;
			inventur.Save();
			return inventur;
		}

		// Lager > Inventur: a count list gets the counted quantity, the count is booked (the lists as the form lists them) and the
		// stock moves to it.
		[Fact]
		public void CountedQuantityBookedMovesTheStock()
		{
			ArtikelMitBestand(801, 10m);
			Inventur inventur = NeueInventur("Jahresinventur");
			Zählliste liste = ZähllisteFür(inventur, 801);

			InventurVariante position = InventurVariante.Auflisten(mandant.User, liste)[0];
			Assert.Equal(10m, position.SollMenge);
			position.IstMenge = 7m;
			position.Save(true);

			Zählliste.AlleZähllisten(mandant.User, inventur.InventurID)[0].Abschliessen(new Fortschritt(), false);

			Assert.Equal(7m, Lagerplanung.Bestand(801, LagerManager.GetLagerPlatz(InventurFixture.Platz)));
			Assert.Equal(7m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpIstMenge FROM inventurvariante WHERE InventurID=" + inventur.InventurID)));
		}

		// Difference quantities: more counted than booked books the surplus in; a position counted as booked moves nothing.
		[Fact]
		public void SurplusIsBookedInAndNoDifferenceMovesNothing()
		{
			ArtikelMitBestand(802, 4m);
			ArtikelMitBestand(803, 5m);
			Inventur inventur = NeueInventur("Differenzen");
			Zählliste mehr = ZähllisteFür(inventur, 802);
			InventurVariante position = InventurVariante.Auflisten(mandant.User, mehr)[0];
			position.IstMenge = 6m;
			position.Save(true);
			Inventur inventur2 = NeueInventur("Ohne Differenz");
			Zählliste gleich = ZähllisteFür(inventur2, 803);
			int bewegungen = Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM lagerbewegung WHERE VariantenID=803"));

			Zählliste.AlleZähllisten(mandant.User, inventur.InventurID)[0].Abschliessen(new Fortschritt(), false);
			Zählliste.AlleZähllisten(mandant.User, inventur2.InventurID)[0].Abschliessen(new Fortschritt(), false);

			LagerPlatz platz = LagerManager.GetLagerPlatz(InventurFixture.Platz);
			Assert.Equal(6m, Lagerplanung.Bestand(802, platz));
			Assert.Equal(5m, Lagerplanung.Bestand(803, platz));
			Assert.Equal(bewegungen, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM lagerbewegung WHERE VariantenID=803")));
		}

		// A closed count refuses changes: discarding it leaves its selection filters in place; one still in Bearbeitung drops them.
		[Fact]
		public void ClosedCountKeepsItsSelectionsWhenDiscarded()
		{
			Inventur fertig = NeueInventur("Abgeschlossen");
			fertig.Status = StatusTyp.Fertig;
			fertig.Save();
			Inventur offen = new Inventur(mandant.User);
			offen.Bezeichnung = "Offen";
			offen.Save();
			foreach (Inventur inventur in new[] { fertig, offen })
				mandant.Db.InsertValues("zuordnungselektionsvorgabe", new Parameter("InventurID", inventur.InventurID), new Parameter("aVon", "INV-1"));

			new Inventur(mandant.User, fertig.InventurID).Verwerfen();
			new Inventur(mandant.User, offen.InventurID).Verwerfen();

			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM zuordnungselektionsvorgabe WHERE InventurID=" + fertig.InventurID)));
			Assert.Equal(0, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM zuordnungselektionsvorgabe WHERE InventurID=" + offen.InventurID)));
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
		}

		private static object Aufrufen(object form, string name, params object[] argumente)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(form, argumente);
		}

		// Lager > Inventur, the mask: a count in Bearbeitung is listed and loaded, a selection filter added, the count started
		// (selection saved, one standard count list), the counted quantity entered in the count list's dialog and the count
		// closed: the stock moves to the counted quantity and the count is Fertig (the methods below the questions asked).
		[Fact]
		public void FormStartsCountAndBooksTheCountedQuantity()
		{
			ArtikelMitBestand(804, 8m);
			Inventur inventur = new Inventur(mandant.User);
			inventur.Bezeichnung = "Maske";
			inventur.BearbeiterID = mandant.User.UserID;
			inventur.Save();
			using (InventurFormular form = new InventurFormular(mandant.User))
			{
				form.Show();
				Assert.NotNull(Feld<InventurSuchPanel>(form, "inventurSuchPanel").InventurListView.FindByTag(inventur.InventurID));
				form.InventurLaden(inventur.InventurID);
				form.indexArt = VorgArt.Artikelnummer;
				form.auswahl1 = "INV-804";
				form.auswahl2 = "INV-804";
				form.HinzuLvZusammenfassung();

				Aufrufen(form, "Starten");
				Assert.Equal(StatusTyp.Laufend, new Inventur(mandant.User, inventur.InventurID).Status);
				Zählliste liste = Zählliste.AlleZähllisten(mandant.User, inventur.InventurID)[0];
				ZähllisteDlg dialog = new ZähllisteDlg(liste, true, form.aktInventur);
				Assert.Equal(1, dialog.AnzahlPositionen);
				dialog.SetIstMenge(0, 5m);
				dialog.Speichern();
				dialog.Dispose();

				form.GetType().GetMethod("loadTabPage", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(TabPage) }, null)
					.Invoke(form, new object[] { Feld<TabPage>(form, "tabPageZähllisten") });
				Aufrufen(form, "AbschlussInventur", new ZephirBackgroundWorker(), new System.ComponentModel.DoWorkEventArgs(null));
				form.aktInventur.Status = StatusTyp.Fertig;
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			Assert.Equal(5m, Lagerplanung.Bestand(804, LagerManager.GetLagerPlatz(InventurFixture.Platz)));
			Assert.Equal(StatusTyp.Fertig, new Inventur(mandant.User, inventur.InventurID).Status);
		}
	}
}
