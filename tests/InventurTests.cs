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

		/// <summary>
		/// Runs <paramref name="Schritt"/>, which shows a dialog T modally; the dialog is handed to <paramref name="Eingeben"/>, which closes it.
		/// Returns the number of message boxes shown meanwhile (each closed).
		/// </summary>
		private static int MitDialog<T>(Action Schritt, Action<T> Eingeben) where T : Form
		{
			int boxen = 0;
			bool gesehen = false;
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += (o, e) =>
				{
					foreach (Form offen in Application.OpenForms)
					{
						if (offen is T dialog && dialog.Visible && !gesehen)
						{
							gesehen = true;
							Eingeben(dialog);
							return;
						}
						if (offen.GetType().Name.Contains("MessageBox"))
						{
							boxen++;
							offen.Close();
							return;
						}
					}
				};
				timer.Start();
				Schritt();
			}
			Assert.True(gesehen);
			return boxen;
		}

		/// <summary>The mask with the count loaded and its Zähllisten tab shown, the first count list selected.</summary>
		private InventurFormular MaskeMitZähllisten(Inventur inventur)
		{
			InventurFormular form = new InventurFormular(mandant.User);
			form.Show();
			form.InventurLaden(inventur.InventurID);
			Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabPageZähllisten");
			Feld<ListView>(form, "lvZähllisten").Items[0].Selected = true;
			return form;
		}

		/// <summary>A count list of a running count double-clicked in the mask, Ist-Menge 2 and the dialog's entries, OK; the boxes shown.</summary>
		private int ZähllisteErfassen(Inventur inventur, Action<ZähllisteDlg> Eingeben)
		{
			using (InventurFormular form = MaskeMitZähllisten(inventur))
				return MitDialog<ZähllisteDlg>(() => { Aufrufen(form, "Bearbeiten"); Aufrufen(form, "lvZähllisten_ItemActivate", null, EventArgs.Empty); }, dialog =>
				{
					dialog.SetIstMenge(0, 2m);
					Eingeben(dialog);
					Feld<Button>(dialog, "buOK").PerformClick();
				});
		}

		// Lager > Inventur, Zähllisten, a count list double-clicked: Ist-Menge 2, Zähler, Zähldatum 26.12.2026, OK stores the count with its
		// counter and date, without a box.
		[Fact]
		public void CountListStoresItsCounterAndDate()
		{
			ArtikelMitBestand(805, 3m);
			const int zähler = 2; // not the standard worker (1)
			mandant.Db.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 1), new Parameter("Jahr", 2026));
			mandant.Db.InsertValues("personal", new Parameter("PersID", zähler), new Parameter("aName", "Zähler"), new Parameter("UJahresabschlussID", 1));
			Inventur inventur = NeueInventur("Zähler");
			Zählliste liste = ZähllisteFür(inventur, 805);
			Assert.Equal(0, ZähllisteErfassen(inventur, dialog =>
			{
				Feld<PersonalModul.PersonalPicker>(dialog, "ucZähler").DatensatzID = zähler;
				Feld<DateTimePicker>(dialog, "dtZähldatum").Value = new DateTime(2026, 12, 26);
			}));
			Assert.Equal(zähler + " 2026-12-26", Convert.ToString(mandant.Db.getScalar("SELECT CONCAT(ZaehlerID, ' ', DATE(dateDatum)) FROM zaehlliste WHERE ZaehllisteID=" + liste.ZähllisteID)));
			Assert.Equal(2m, InventurVariante.Auflisten(mandant.User, liste)[0].IstMenge);
		}

		// The same dialog, "17.12.2026" typed into Zähldatum (a click into its day first): the count list holds 17.12.2026.
		[Fact]
		public void CountDateTypedWithItsDotsIsTakenAsTyped()
		{
			System.Globalization.CultureInfo kultur = System.Threading.Thread.CurrentThread.CurrentCulture;
			System.Threading.Thread.CurrentThread.CurrentCulture = DbTools.CI_de_DE;
			try
			{
				ArtikelMitBestand(806, 3m);
				Inventur inventur = NeueInventur("Getippt");
				Zählliste liste = ZähllisteFür(inventur, 806);
				ZähllisteErfassen(inventur, dialog =>
				{
					DateTimePicker datum = Feld<DateTimePicker>(dialog, "dtZähldatum");
					datum.Focus();
					Application.DoEvents();
					Aufrufen(datum, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 8, datum.Height / 2, 0));
					Aufrufen(datum, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 8, datum.Height / 2, 0));
					foreach (char c in "17.12.2026")
					{
						Aufrufen(datum, "OnKeyDown", new KeyEventArgs(c == '.' ? Keys.OemPeriod : Keys.D0 + (c - '0')));
						Aufrufen(datum, "OnKeyPress", new KeyPressEventArgs(c));
					}
				});
				Assert.Equal(new DateTime(2026, 12, 17), Convert.ToDateTime(mandant.Db.getScalar("SELECT dateDatum FROM zaehlliste WHERE ZaehllisteID=" + liste.ZähllisteID)));
			}
			finally
			{
				System.Threading.Thread.CurrentThread.CurrentCulture = kultur;
			}
		}

		// Speichern while the Zähllisten tab is shown keeps the count's Bearbeiter (a user).
		[Fact]
		public void SaveOnTheCountListTabKeepsTheBearbeiter()
		{
			ArtikelMitBestand(807, 3m);
			Inventur inventur = NeueInventur("Bearbeiter");
			inventur.BearbeiterID = mandant.User.UserID;
			inventur.Save();
			ZähllisteFür(inventur, 807);
			using (InventurFormular form = MaskeMitZähllisten(inventur))
				Assert.True((bool)Aufrufen(form, "Speichern"));
			Assert.Equal(mandant.User.UserID, new Inventur(mandant.User, inventur.InventurID).BearbeiterID);
		}

		// Lager > Inventur > Selektion, a double-click on a stored "Letzte Einlagerung" row: it opens with that entry and its dates, without a
		// box.
		[Fact]
		public void LastStockInRowOpensWithItsEntryAndDates()
		{
			Inventur inventur = NeueInventur("Einlagerung");
			inventur.Status = StatusTyp.Bearbeitung;
			inventur.Save();
			mandant.Db.InsertValues("zuordnungselektionsvorgabe", new Parameter("InventurID", inventur.InventurID), new Parameter("eArt", (int)VorgArt.Einlagerungszeitpunkt),
				new Parameter("aVon", new DateTime(2026, 12, 16).ToString()), new Parameter("aBis", new DateTime(2026, 12, 17).ToString()),
				new Parameter("bAlleLager", true), new Parameter("aLagerVon", "alle"), new Parameter("aLagerBis", "alle"));
			object auswahl = null;
			DateTime[] daten = null;
			using (InventurFormular form = new InventurFormular(mandant.User))
			{
				form.Show();
				form.InventurLaden(inventur.InventurID);
				Feld<ListView>(form, "lvZusammenfassung").Items[1].Selected = true;
				Aufrufen(form, "Bearbeiten"); // behind the licence (the double-click edits only with it)
				Assert.Equal(0, MitDialog<Selektion>(() => Aufrufen(form, "lvZusammenfassung_ItemBearbeiten", null, null), dialog =>
				{
					auswahl = Feld<ComboBox>(dialog, "cobAuswahl").SelectedItem;
					daten = new[] { "ucDateTimeVon", "ucDateTimeBis" }.Select(n => Feld<WindowsControlLibrary.BaseControls.ZephirDateTimePicker>(dialog, n).Value.Date).ToArray();
					dialog.Close();
				}));
			}
			Assert.Equal("Letzte Einlagerung", auswahl);
			Assert.Equal(new[] { new DateTime(2026, 12, 16), new DateTime(2026, 12, 17) }, daten);
		}
		// Lager > Inventur, Differenzliste: two articles sold per 1 and per 2 units; each row's value is divided by its own unit
		// (10 x 2.00 / 1 + 4 x 3.00 / 2 = 26.00), not the whole sum by one row's unit.
		[Fact]
		public void DifferenceTotalsDivideEachArticleByItsOwnSalesUnit()
		{
			Inventur inventur = NeueInventur("Verkaufseinheiten");
			foreach (var a in new[] { new { Id = 810, Vk = 1m, Menge = 10m, Wert = 2m }, new { Id = 811, Vk = 2m, Menge = 4m, Wert = 3m } })
			{
				mandant.Db.InsertValues("basisartikel", new Parameter("BasisArtikelID", a.Id), new Parameter("fpVKMenge", a.Vk));
				mandant.Db.InsertValues("varianten", new Parameter("VariantenID", a.Id), new Parameter("BasisArtikelID", a.Id), new Parameter("aArtikelNummer", "INV-" + a.Id));
				mandant.Db.InsertValues("inventurvariante", new Parameter("InventurID", inventur.InventurID), new Parameter("VariantenID", a.Id),
					new Parameter("fpSollMenge", a.Menge), new Parameter("fpSollWert", a.Wert), new Parameter("fpIstMenge", a.Menge), new Parameter("fpIstWert", a.Wert));
			}
			using (InventurFormular form = new InventurFormular(mandant.User))
			{
				form.Show();
				form.InventurLaden(inventur.InventurID);
				Aufrufen(form, "LvDifferenzlisteLaden");
				Assert.Equal(26m.ToString("n2"), Feld<Control>(form, "tbSollwert").Text);
				Assert.Equal(26m.ToString("n2"), Feld<Control>(form, "tbIstwert").Text);
			}
		}

		// Lager > Inventur, the search panel with "Bearbeiter" chosen: a count edited by "Prüfer" is found by "Prüf".
		[Fact]
		public void SearchByBearbeiterFindsTheCount()
		{
			int prüfer = mandant.Db.InsertValues_ID("user", new Parameter("aUserName", "pruefer"), new Parameter("aName", "Prüfer"), new Parameter("aVName", "Paul"));
			Inventur inventur = new Inventur(mandant.User);
			inventur.Bezeichnung = "Bearbeitersuche";
			inventur.BearbeiterID = prüfer;
			inventur.Save();
			using (InventurFormular form = new InventurFormular(mandant.User))
			{
				form.Show();
				InventurSuchPanel panel = Feld<InventurSuchPanel>(form, "inventurSuchPanel");
				panel.GetType().GetMethod("SucheBeginnen", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string), typeof(string) }, null)
					.Invoke(panel, new object[] { "Prüf", "Bearbeiter" });
				Assert.NotNull(panel.InventurListView.FindByTag(inventur.InventurID));
			}
		}
		// Lager > Inventur, a count at zero stock selected by Warengruppe: an article of that group with no stock at all is taken
		// as an entry without a storage place.
		[Fact]
		public void ZeroStockCountByGroupTakesTheArticleWithoutStock()
		{
			int gruppe = mandant.Db.InsertValues_ID("kategorien", new Parameter("aBez", "Nullbestand"));
			mandant.Db.InsertValues("basisartikel", new Parameter("BasisArtikelID", 812), new Parameter("bBestandfuehrung", true), new Parameter("fpVKMenge", 1m));
			mandant.Db.InsertValues("varianten", new Parameter("VariantenID", 812), new Parameter("BasisArtikelID", 812), new Parameter("aArtikelNummer", "INV-812"));
			mandant.Db.InsertValues("artikelkategorienzuordnung", new Parameter("KategorienID", gruppe), new Parameter("BasisArtikelID", 812));
			Inventur inventur = NeueInventur("Nullbestand");
			inventur.InventurBeiNullbestand = true;
			InventurAuswahl auswahl = new InventurAuswahl(inventur);
			auswahl.AuswahlArt = VorgArt.Warengruppe;
			auswahl.AuswahlVonInt = gruppe;
			auswahl.LagerVon = "alle";
			auswahl.LagerBis = "alle";
			auswahl.Selektion(true);
			Assert.Contains(812, auswahl.ArtikelOhneLagerplatz.Cast<int>());
		}
		// A count set to book shortages at the largest purchase price, loaded again (as the mask opens it) and its count settings
		// saved: it keeps "größter EKP" (loading did not read it, so saving wrote back "kleinster EKP").
		[Fact]
		public void LoadedCountKeepsItsShortageBasis()
		{
			Inventur inventur = NeueInventur("Fehlmengen");
			inventur.Fehlmengenbasis = WaWi.Artikel.Inventur.Fehlmengenbasis.GroessterEKP;
			inventur.RahmenwerteSpeichern();

			Inventur geladen = new Inventur(mandant.User, inventur.InventurID);
			geladen.RahmenwerteSpeichern();

			Assert.Equal(WaWi.Artikel.Inventur.Fehlmengenbasis.GroessterEKP, geladen.Fehlmengenbasis);
			Assert.Equal((int)WaWi.Artikel.Inventur.Fehlmengenbasis.GroessterEKP,
				Convert.ToInt32(mandant.Db.getScalar("SELECT eFehlmengenwert FROM inventur WHERE InventurID=" + inventur.InventurID)));
		}

		// Lager > Inventur, a running count whose article got 1 more in stock meanwhile: Abschluss, "wirklich abschließen?" OK, the
		// stock-change warning answered No, then Speichern: the count is still running and has no close date (it kept the time of the
		// refused close).
		[Fact]
		public void DeclinedCloseStoresNoCloseDate()
		{
			ArtikelMitBestand(830, 4m);
			Inventur inventur = new Inventur(mandant.User);
			inventur.Bezeichnung = "Abschluss abgelehnt";
			inventur.BearbeiterID = mandant.User.UserID;
			inventur.Save();
			using (InventurFormular form = new InventurFormular(mandant.User))
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.OfType<Form>().ToList())
						if (box.GetType().Name == "MessageBoxForm")
							box.DialogResult = Meldungen.Text(box).Contains("geändert") ? DialogResult.No : DialogResult.OK;
				};
				form.Show();
				form.InventurLaden(inventur.InventurID);
				form.indexArt = VorgArt.Artikelnummer;
				form.auswahl1 = "INV-830";
				form.auswahl2 = "INV-830";
				form.HinzuLvZusammenfassung();
				Aufrufen(form, "Starten");
				DateTime abschlussVorher = form.aktInventur.abschluss;
				Lagerverwaltung.Ein_lagern(WaWi.Artikel.Artikelstamm.Artikel.Load(830), LagerManager.GetLagerPlatz(InventurFixture.Platz), null,
					WindowsControlLibrary.Belege.PositionsTyp.Artikel, new EinkaufDaten(2m, 0), new Bewegungsobjekt("Zugang", "2", 2, 0, Bewegungsbereich.Lagerkorrektur),
					1m, null, Option.Normal, LEOTyp.Bestand);

				timer.Start();
				Aufrufen(form, "Abschluss");
				timer.Stop();
				Assert.Equal(StatusTyp.Laufend, form.aktInventur.Status);
				Assert.Equal(abschlussVorher, form.aktInventur.abschluss);
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
			Assert.NotEqual("1", Convert.ToString(mandant.Db.getScalar("SELECT dateAbschluss >= dateStart FROM inventur WHERE InventurID=" + inventur.InventurID)));
		}

		// Lager > Inventur, Art "Lagerbuchung", the source place chosen for an article with 5 in stock that has two stock rows on that
		// place: the place is listed once with 5 (each stock row added all objects of the place: 10).
		[Fact]
		public void PlaceWithTwoStockRowsShowsItsStockOnce()
		{
			WaWi.Artikel.Artikelstamm.Artikel artikel = ArtikelMitBestand(831, 5m);
			mandant.Db.InsertValues("lagervariante", new Parameter("VariantenID", 831), new Parameter("LagerplatzID", InventurFixture.Platz));
			using (ListView auswahl = new ListView())
			using (WaWi.Artikel.Inventur.LagerAuswahlFormular form = new WaWi.Artikel.Inventur.LagerAuswahlFormular(mandant.User, artikel, auswahl))
			{
				Assert.Single(form.lvLagerauswahl.Items);
				Assert.Equal(5m, ((WaWi.Artikel.Inventur.UmlagerungLagervariante)form.lvLagerauswahl.Items[0].Tag).menge);
			}
		}
	}
}
