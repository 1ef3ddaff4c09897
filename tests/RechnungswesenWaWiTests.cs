using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Sachkonto;
using WaWi.Belege.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Rechnungswesen and Warenwirtschaft masks on the first client, whose bookkeeping is set up here
	/// (Rechnungswesen > Einrichtung > Finanzbuchhaltung) where a mask needs it.
	/// </summary>
	public class RechnungswesenWaWiTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public RechnungswesenWaWiTests(MenueFixture Mandant)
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

		private static object Aufrufen(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(Name, Flags | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(Objekt, null);
			}
			throw new MissingMethodException(Objekt.GetType().Name, Name);
		}

		/// <summary>Rechnungswesen > Einrichtung > Finanzbuchhaltung, Speichern (once for the class's client).</summary>
		private void FiBuEinrichten()
		{
			if (Convert.ToInt32(Db.getScalar("SELECT bEingerichtet FROM fibuparameter")) == 1)
				return;
			using (Form form = new FiBuModul.FiBuEinrichtungDialog(mandant.User, false))
			{
				form.Show();
				Assert.True((bool)Aufrufen(form, "Speichern"));
			}
		}

		/// <summary>Runs Aktion while a timer notes the text of each message box and answers it (OK/Yes), and of each
		/// dialog of the given type (answered OK).</summary>
		internal static List<string> Meldungen(Action Aktion, Type Dialog = null)
		{
			List<string> texte = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
						if (f.GetType().Name == "MessageBoxForm")
						{
							texte.Add(Tests.Meldungen.Text(f));
							f.DialogResult = DialogResult.Yes;
						}
						else if (Dialog != null && Dialog.IsInstanceOfType(f) && f.Modal)
							f.DialogResult = DialogResult.OK;
				};
				timer.Start();
				Aktion();
			}
			return texte;
		}

		// Rechnungswesen > Kassenbuchung: the sheet's Bezeichnung and Kommentar are typed and stored; once the sheet is
		// posted, "auch abgeschlossene Kassenblätter" (clicked) lists it again, Suchbegriffe takes typing. Datei > Export >
		// DATEV: Berater-Nr., Mandantennummer, DFV-Kennzeichen and Datenart take input, and Neu stores them with the export.
		[Fact]
		public void KassenbuchungUndDatevNehmenIhreEingaben()
		{
			FiBuEinrichten();
			int kassenbuch = Db.InsertValues_ID("kassenbuch", new Parameter("Nummer", 1), new Parameter("aBezeichnung", "Hauptkasse"),
				new Parameter("JahrID", Convert.ToInt32(Db.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"))),
				new Parameter("KontoID", SachKonto.SachKontoLaden(1000).ID), new Parameter("fpAnfangsbestand", 500m), new Parameter("fpEndbestand", 500m));
			using (BuchungModul.KassenblattFormular form = new BuchungModul.KassenblattFormular(mandant.User))
			{
				form.Show();
				// the mask's right given by hand (without its licence it stores nothing)
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet(form.PermSet.Rolle, CallaTia.LizenzTyp.Init, false, form);
				Aufrufen(form, "UpdateButtons");
				form.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(mandant.User, kassenbuch);
				Feld<Button>(form, "buNeu").PerformClick();
				ZephirTextBox bezeichnung = Feld<ZephirTextBox>(form, "tbBezeichnung"), kommentar = Feld<ZephirTextBox>(form, "tbKommentar");
				Assert.False(bezeichnung.Protected || kommentar.Protected);
				bezeichnung.Text = "Blatt Dezember";
				kommentar.Text = "Ladenkasse";
				Feld<Button>(form, "buSpeichern").PerformClick();
				Assert.Equal("Blatt Dezember|Ladenkasse", Db.gettext("SELECT CONCAT(aBezeichnung, '|', aKommentar) FROM kassenblatt"));

				Assert.True(FinanzJobsTests.Verbuchen(form, new ReWeModul.Sitzung.Sitzung(mandant.User)));
				BuchungModul.KassenblattSuchPanel suche = Feld<BuchungModul.KassenblattSuchPanel>(form, "ucSuchPanel");
				Assert.Equal(0, suche.KassenblattListView.Items.Count);
				Assert.False(Feld<ZephirTextBox>(suche, "tbSuchText").Protected);
				typeof(CheckBox).GetMethod("OnClick", Flags).Invoke(Feld<ZephirCheckBox>(suche, "cbAlle"), new object[] { EventArgs.Empty });
				Assert.Equal(1, suche.KassenblattListView.Items.Count);
			}

			using (Datev.DatevFormular form = new Datev.DatevFormular(null))
			{
				form.Show();
				ZephirTextBox berater = Feld<ZephirTextBox>(form, "tbBeraterNr"), dfv = Feld<ZephirTextBox>(form, "tbDFV");
				WindowsControlLibrary.SpecialControls.IntegerTextBox mandantNr = Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbMandant");
				ZephirComboBox datenart = Feld<ZephirComboBox>(form, "cobDatenart");
				Assert.False(berater.Protected || dfv.Protected || mandantNr.Protected || datenart.Protected);
				berater.Text = "1234567";
				dfv.Text = "AB";
				mandantNr.Value = 42;
				datenart.SelectedItem = Datev.DatevSchema.StammKonten;
				Aufrufen(form, "Neu");
			}
			Assert.Equal("1234567 AB 42", Db.gettext("SELECT CONCAT(BeraterNr, ' ', aDFVKennzeichen, ' ', MandantenNr) FROM dateveinrichtung"));
			Assert.True(Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM datevstammdaten")) > 0);
		}

		// Rechnungswesen > Zahlungsverkehr > Bearbeitung: an open item whose supplier has bank accounts is shown without a
		// box (nothing is saved outside the edit mode); in the edit mode another account chosen (the supplier is saved, no
		// box either) is stored with the item by Speichern.
		[Fact]
		public void OffenerPostenMitBankverbindungWirdOhneMeldungGezeigt()
		{
			FiBuEinrichten();
			int liste = Db.InsertValues_ID("bankverbindungen", new Parameter("BankVerbindungenID", DBNull.Value));
			Db.InsertValues("bankverbindung", new Parameter("BankVerbindungenID", liste), new Parameter("aKontonummer", "1111"), new Parameter("aIBAN", "DE02120300000000202051"), new Parameter("bStandard", true));
			int zweites = Db.InsertValues_ID("bankverbindung", new Parameter("BankVerbindungenID", liste), new Parameter("aKontonummer", "2222"), new Parameter("aIBAN", "DE02500105170137075030"), new Parameter("bStandard", false));
			int lieferant = Db.InsertValues_ID("kunden", new Parameter("Nummer", 70101), new Parameter("aFirm1", "Holz Berger"), new Parameter("eTyp", 2), new Parameter("BankverbindungenID", liste));
			int op = Db.InsertValues_ID("offene_posten", new Parameter("KundenID", lieferant), new Parameter("eStatus", 1), new Parameter("WaehrungID", 1), new Parameter("fpKurs", 1m),
				new Parameter("fpRestbetragHaben", 500m), new Parameter("fpRestbetragSoll", 0m), new Parameter("aBelegNr1", "ER-1"), new Parameter("dateBelegDatum", DateTime.Today.AddDays(-20)),
				new Parameter("dateFaelligOhneSK", DateTime.Today.AddDays(10)), new Parameter("dateFaelligMitSK1", DateTime.Today), new Parameter("dateFaelligMitSK2", DateTime.Today),
				new Parameter("eZahlungsart", FiBuModul.Base.ZahlungsArt.Überweisung.ID), new Parameter("eKontoArt", FiBuModul.Base.KontoArt.Lieferant.ID));
			List<string> meldungen = Meldungen(() =>
			{
				using (Zahlungsverkehr.ZahlungsverkehrFormular form = new Zahlungsverkehr.ZahlungsverkehrFormular(mandant.User))
				{
					form.Show();
					Application.DoEvents();
					Feld<Zahlungsverkehr.ZahlungsverkehrSuchPanel>(form, "ucSuchPanel").OPListView.FindByTag(op).Selected = true;
					Application.DoEvents();
					Aufrufen(form, "BearbeitenAusführen");
					ComboBox konten = Feld<ComboBox>(Feld<Control>(form, "ucBankverbindung"), "cobBankverbindung");
					konten.SelectedItem = konten.Items.Cast<WindowsControlLibrary.BankenControls.KontenControls.Bankverbindung>().Single(b => b.ID == zweites);
					// and a reference typed, which enables Speichern
					Feld<TextBoxBase>(form, "tbVZ4").Text = "Rechnung ER-1";
					form.DatensatzWurdeVerändert(null, EventArgs.Empty);
					Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				}
			}, typeof(Zahlungsverkehr.ZahlVerkehrEinrichtung));
			Assert.Empty(meldungen);
			Assert.Equal(zweites, Convert.ToInt32(Db.getScalar("SELECT BankVerbindungID FROM offene_posten WHERE OPID=" + op)));
		}

		// Rechnungswesen > Einrichtung > Anlagekategorien, Neu: the Sachkonto picker's search ("...") takes the account
		// chosen in its list, as typing its number does.
		[Fact]
		public void SachkontoSucheÜbernimmtDasGewählteKonto()
		{
			FiBuEinrichten();
			int kasse = SachKonto.SachKontoLaden(1000).ID;
			using (AnlagenBuchhaltung.Kategorien.KategorienForm form = new AnlagenBuchhaltung.Kategorien.KategorienForm(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				SachKontoPicker picker = Feld<SachKontoPicker>(form, "ucAnlagekonto");
				SachKontoFormular dialog = null;
				using (Timer timer = new Timer { Interval = 100 })
				{
					// the search dialog: the account chosen in its list, OK
					timer.Tick += delegate
					{
						foreach (SachKontoFormular suche in Application.OpenForms.OfType<SachKontoFormular>().Where(f => f.Modal).ToList())
						{
							ListViewItem zeile = Feld<FiBuModul.KontoSuchPanel>(suche, "ucSuchPanel").SachKontoListView.FindByTag(kasse);
							if (zeile == null)
								continue;
							zeile.Selected = true;
							suche.DialogResult = DialogResult.OK;
							dialog = suche;
						}
					};
					timer.Start();
					Feld<Button>(picker, "buSuchen").PerformClick();
				}
				// the picker leaves the closed dialog to the garbage collector: its delayed search (a timer) would run in the next test
				dialog.Dispose();
				Assert.Equal(1000, picker.Konto.KontoNr);
				Assert.Equal(kasse, picker.Konto.ID);
			}
		}

		// Rechnungswesen > Einrichtung > Quellensteuer > Quellensteuerschlüssel: Neu, Speichern stores the new key with
		// the Maximumbetrag the mask proposes (its field's upper limit); no half-made key row stays.
		[Fact]
		public void QuellensteuerschlüsselSpeichertVorgeschlagenenMaximumbetrag()
		{
			FiBuEinrichten();
			int vorher = Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM steuerschluessel"));
			using (FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselDialog form = new FiBuModul.Steuerschlüssel.Quellensteuerschlüssel.QuellenSteuerschlüsselDialog(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Neu");
				Feld<Control>(form, "cobSchlNummer").Text = "7";
				Feld<Control>(form, "tbBezeichnung").Text = "Quellensteuer Dienstleistung";
				Feld<SachKontoPicker>(form, "ucVerkaufKonto").Konto = SachKonto.SachKontoLaden(1776);
				Feld<SachKontoPicker>(form, "ucEinkaufKonto").Konto = SachKonto.SachKontoLaden(1576);
				Meldungen(() => Assert.True((bool)Aufrufen(form, "SpeichernAusführen")));
			}
			Assert.Equal(vorher + 1, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM steuerschluessel")));
			Assert.Equal(9999999999999.99m, Convert.ToDecimal(Db.getScalar("SELECT fpMaxBetrag FROM steuerschluessel WHERE aBezeichnung='Quellensteuer Dienstleistung'")));
		}

		// Datei > Export > DATEV, Buchungsstapel, Neu: a booking (AR-1, D10000/8400 1.190,00 with 19 %) is one row of the
		// stack (its amount, Soll/Haben, Konto, Gegenkonto and DATEV key), not a row of each of its lines.
		[Fact]
		public void DatevBuchungsstapelHatEineZeileJeBuchung()
		{
			ZahlungsverkehrBuchungTests.Rechnung(mandant, 10000, "AR-1", 1190m, FiBuModul.Base.ZahlungsArt.Lastschrift);
			Db.nonquery("UPDATE buchung SET bDatevAktiv=1, DatevSteuerschluessel=3 WHERE aBelegNr1='AR-1'");
			FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().DatevSchnittstelle = FiBuModul.FiBuEinrichtung.DatevSchnittstelle.alleBuchungen;
			using (Datev.DatevFormular form = new Datev.DatevFormular(null))
			{
				form.Show();
				Feld<ZephirComboBox>(form, "cobDatenart").SelectedItem = Datev.DatevSchema.Bewegungsdaten;
				Feld<ZephirTextBox>(form, "tbBeraterNr").Text = "1234567";
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbMandant").Value = 42;
				Meldungen(() => Aufrufen(form, "Neu"));
			}
			Assert.Equal("10000 8400 1190.000000 S 3", Db.gettext("SELECT GROUP_CONCAT(CONCAT(Konto, ' ', Gegenkonto, ' ', fpUmsatz, ' ', SollHabenKennzeichen, ' ', Buchungsschluessel)) FROM datevbewegungsdaten"));
		}

		// Verkauf > Einrichtung, Speichern: the Vertreter settlement period is stored and is the set-up's current one
		// (Verkauf > Vertreter > Belege importieren finds it and asks no more); a further Speichern adds no period.
		[Fact]
		public void VerkaufEinrichtungVerknüpftAbrechnungsperiode()
		{
			// the units the mask shows (weight unit) are this client's
			WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.Neuladen();
			// the set-up as a (new) start of the program reads it: the second time with the period stored by the first
			FieldInfo cache = typeof(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic);
			for (int i = 0; i < 2; i++)
			{
				cache.SetValue(null, null);
				using (WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular form = new WaWi.Belege.WaWiEinrichtung.WaWiEinrichtungFormular(mandant.User, EinkaufVerkauf.Verkauf))
				{
					form.Show();
					Aufrufen(form, "Bearbeiten");
					Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				}
			}
			Assert.Equal(1, Convert.ToInt32(Db.getScalar("SELECT COUNT(*) FROM vertreterprovisionberechnungperiode")));
			Assert.Equal(Convert.ToInt32(Db.getScalar("SELECT provisionberechnungperiodeID FROM vertreterprovisionberechnungperiode")),
				Convert.ToInt32(Db.getScalar("SELECT AktPeriodeID FROM wawieinrichtung")));
			cache.SetValue(null, null);
			Assert.NotNull(WaWi.Belege.WaWiEinrichtung.WaWiEinrichtung.GetEinrichtung().AktBerechnungPeriode);
		}

		// Belegstruktur anzeigen on a line of a Bestellung lists its follow-up documents (Wareneingang, Eingangsrechnung),
		// and on a line of an Auftrag (Lieferschein, Rechnung), as it does on a Wareneingang.
		[Fact]
		public void BelegstrukturZeigtFolgebelegeVonBestellungUndAuftrag()
		{
			FiBuEinrichten();
			foreach (var (typ, partnerTyp, folge, rechnung) in new[] { (BelegTyp.Bestellung, 2, BelegTyp.Wareneingang, BelegTyp.Eingangsrechnung), (BelegTyp.Auftrag, 1, BelegTyp.Lieferschein, BelegTyp.Rechnung) })
			{
				BelegBase beleg = Belege.BelegErzeugen(typ);
				beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(Db.InsertValues_ID("kunden", new Parameter("eTyp", partnerTyp),
					new Parameter("Nummer", 80000 + partnerTyp), new Parameter("aFirm1", "Partner " + partnerTyp), new Parameter("AnschriftID", 1),
					new Parameter("BoniID", Db.InsertValues_ID("bonitaet", new Parameter("fpKreditLimit", 1000000m))), new Parameter("Lieferzeit", -1),
					new Parameter("Angebotsfrist", -1), new Parameter("Auftragsbestaetigungsfrist", -1)));
				beleg.Bearbeiter = mandant.User;
				beleg.Save();
				int ekf = Db.InsertValues_ID("einkauffaktor", new Parameter("fpEKMenge", 1m), new Parameter("fpFaktorEkZuVk", 1m));
				int ba = Db.InsertValues_ID("basisartikel", new Parameter("aMatchCode", "BS-" + partnerTyp), new Parameter("EKFaktorID", ekf), new Parameter("fpVKMenge", 1m));
				BasisArtikelPosition pos = new BasisArtikelPosition(beleg, PositionsTyp.Artikel);
				pos.Artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", "BS-" + partnerTyp), new Parameter("aBez", "Latten")));
				pos.Menge = 10m;
				pos.EinzelPreis = 2m;
				beleg.Positionen.Add(pos);
				pos.Save();
				beleg.Save();
				BelegBase zweiter = new Belegüberführung().Komplettüberführung(null, beleg, folge, false, false, beleg.Belegcontroller, null);
				BelegBase dritter = new Belegüberführung().Komplettüberführung(null, zweiter, rechnung, false, false, zweiter.Belegcontroller, null);
				beleg.LeaveEditmode();

				using (WaWi.Belege.BaseGUI.BelegstrukturFormular struktur = new WaWi.Belege.BaseGUI.BelegstrukturFormular(BelegController.BelegLaden(beleg.ID)))
				{
					int[] folgebelege = Feld<ListView>(struktur, "lvFolgebelege").Items.Cast<ListViewItem>().Select(i => (int)i.Tag).ToArray();
					Assert.Contains(zweiter.ID, folgebelege);
					Assert.Contains(dritter.ID, folgebelege);
				}
			}
		}
	}
}
