using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AnlagenBuchhaltung.AnlagenGüter;
using DatabaseLibrary;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Rechnungswesen and Verkauf: the fixed-asset plan after saving, the sales invoice book's totals under its
	/// filter, and the tax keys' Löschen and lock question.
	/// </summary>
	public class AnlagenplanRechnungsbuchSteuerschluesselTests
	{
		private static T Feld<T>(object form, string name)
		{
			for (Type t = form.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(form);
			}
			throw new MissingFieldException(form.GetType().Name, name);
		}

		/// <summary>Runs the step while a timer answers the program's message boxes with the given button and keeps their texts.</summary>
		private static List<string> Antworten(Action Schritt, DialogResult Antwort)
		{
			List<string> texte = new List<string>();
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
						if (f.GetType().Name == "MessageBoxForm")
						{
							texte.Add(Meldungen.Text(f));
							f.DialogResult = Antwort;
						}
						else if (f.Modal && f.GetType().Name == "EventLogWindow")
							f.Close();
				};
				timer.Start();
				Schritt();
			}
			return texte;
		}

		// Rechnungswesen > Anlagenbuchhaltung: a new asset (1.200,00 over 3 years, Erinnerungswert 1,00) entered with the
		// tab Abschreibung open and saved there shows the plan of the saved asset: it ends at the Erinnerungswert 1,00.
		[Fact]
		public void PlanShownAfterSavingANewAssetIsThatOfTheSavedAsset()
		{
			using (RechnungswesenFixture mandant = new RechnungswesenFixture())
			using (AnlagenGutForm form = new AnlagenGutForm(mandant.User))
			{
				form.Show();
				Antworten(() => BuchungTests.Aufrufen(form, "Neu"), DialogResult.OK);
				Feld<ComboBox>(form, "cobNutzer").SelectedItem = NutzerTyp.Benutzer;
				Feld<WindowsControlLibrary.SpecialControls.EditableComboBox>(form, "cobKategorie").SetSelectedValueDBKey(2);
				Feld<Control>(form, "tbInventarNr").Text = "A-108";
				Feld<Control>(form, "tbBezeichnung").Text = "Schreibtisch";
				Feld<WindowsControlLibrary.BaseControls.ZephirDatePicker>(form, "DateKaufdatum").ZephirValue = new ZephirDate(new DateTime(2026, 1, 10));
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbEinkaufspreis").Value = 1200m;
				Antworten(() => Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabAbschreibung"), DialogResult.OK);
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbNutzungsd").Value = 3;
				Feld<RadioButton>(form, "raLinear").Checked = true;
				Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbErinnerungsRestwert").Value = 1m;
				Antworten(() => Assert.True((bool)BuchungTests.Aufrufen(form, "SpeichernAusführen")), DialogResult.OK);
				ListViewItem letztesJahr = Feld<AnlagenBuchhaltung.Abschreibungsplan.AbschreibungsplanControl>(form, "ucAbschreibungsplan").Zeilen.Cast<ListViewItem>().Last();
				Assert.Equal(1m.ToString("N2"), letztesJahr.SubItems[8].Text);
			}
		}

		// Rechnungswesen > Anlagenbuchhaltung: Neu, Nutzungsdauer 4, "nach Leistung" and then "linear" chosen: the asset is
		// depreciated linearly; "keine Abschreibung" and then "linear": the AfA-Satz linear shows 25,00 again.
		[Fact]
		public void LinearChosenAfterAnotherMethodIsTakenWithItsRate()
		{
			using (RechnungswesenFixture mandant = new RechnungswesenFixture())
			using (AnlagenGutForm form = new AnlagenGutForm(mandant.User))
			{
				form.Show();
				Antworten(() => BuchungTests.Aufrufen(form, "Neu"), DialogResult.OK);
				Antworten(() => Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabAbschreibung"), DialogResult.OK);
				Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbNutzungsd").Value = 4;
				form.GetType().GetMethod("tbNutzungsd_Validated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
				Feld<RadioButton>(form, "raLeistung").Checked = true;
				Feld<RadioButton>(form, "raLinear").Checked = true;
				Assert.Equal(AbschreibungsMethode.linear, form.AktAnlagengut.AbschreibungsMethode);
				Feld<RadioButton>(form, "raKeineAbschreibung").Checked = true;
				Feld<RadioButton>(form, "raLinear").Checked = true;
				Assert.Equal(25m, Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbAfaSatzLinear").Value);
			}
		}

		// Verkauf > Rechnungsausgangsbuch: an invoice of 119,00 closed and one of 59,50 not; "Nicht abgeschlossen" ticked:
		// the totals under "Umsatz der angezeigten Belege" are those of the one listed invoice (59,50, 1 Beleg); unticked, both.
		[Fact]
		public void TotalsFollowTheFilterNotClosed()
		{
			using (MenueFixture frisch = new MenueFixture())
			{
				DB_Connection db = frisch.User.Datenbankverbindung;
				int kunde = db.InsertValues_ID("kunden", new Parameter("Nummer", 10001), new Parameter("aFirm1", "Meier GmbH"), new Parameter("eTyp", 1));
				foreach (var (nummer, netto, steuer, gebucht) in new[] { (1, 100m, 19m, true), (2, 50m, 9.5m, false) })
					db.InsertValues("einkaufbeleg", new Parameter("BelegTyp", (int)WindowsControlLibrary.Belege.BelegTyp.CO_AR_INVOICE), new Parameter("GeschaeftspartnerID", kunde),
						new Parameter("dateAusgang", new DateTime(DateTime.Today.Year, 1, 15)), new Parameter("fpGesamtwert", netto), new Parameter("fpSteuerBetrag", steuer),
						new Parameter("belegNummer", nummer), new Parameter("bGebucht", gebucht));
				using (WaWiVerbuchen.RechnungsbuchFormular form = new WaWiVerbuchen.RechnungsbuchFormular(frisch.User, WaWi.Rechnungsbücher.VerbuchungsTyp.REAusgang))
				{
					form.Show();
					CheckBox nichtAbgeschlossen = Feld<CheckBox>(Feld<WaWiVerbuchen.RechnungsSuchPanel>(form, "ucSuchPanel"), "cbNichtVerbucht");
					nichtAbgeschlossen.Checked = true;
					Assert.Equal(59.5m, Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbGesamtBrutto").Value);
					Assert.Equal(1, Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbBelegAnzahl").Value);
					nichtAbgeschlossen.Checked = false;
					Assert.Equal(178.5m, Feld<WindowsControlLibrary.SpecialControls.DecimalTextBox>(form, "tbGesamtBrutto").Value);
					Assert.Equal(2, Feld<WindowsControlLibrary.SpecialControls.IntegerTextBox>(form, "tbBelegAnzahl").Value);
				}
			}
		}

		// Rechnungswesen > Einrichtung > Steuerschlüssel MwSt on the first client: Löschen, Yes, of key 2 "Umsatzsteuer 7 %"
		// (account 8300 carries it, a booking line names it) is refused with the program's message, and the key and the
		// account's key stay; key 1 "Umsatzsteuer 16 %", which nothing uses, is deleted.
		[Fact]
		public void KeyInUseIsNotDeletedAndAnUnusedKeyIs()
		{
			using (MenueFixture frisch = new MenueFixture())
			{
				DB_Connection db = frisch.User.Datenbankverbindung;
				Func<int, int> schlüssel = nummer => Convert.ToInt32(db.getScalar("SELECT SteuerschluesselID FROM steuerschluessel WHERE SKRNummer=3 AND Nummer=" + nummer));
				int siebenProzent = schlüssel(2), sechzehnProzent = schlüssel(1);
				db.InsertValues("buchungsvorgang", new Parameter("BuchungID", db.InsertValues_ID("buchung", new Parameter("PeriodeID", 1))), new Parameter("Konto", 8300),
					new Parameter("KontoID", SachKonto.SachKontoLaden(8300).ID), new Parameter("fpUmsatzHaben", 100m), new Parameter("SteuerschluesselID", siebenProzent));
				using (SteuerschlüsselDialog dialog = new SteuerschlüsselDialog(frisch.User))
				{
					dialog.Show();
					ListView liste = Feld<FiBuModul.SteuerschlüsselSuchPanel>(dialog, "ucSuchPanel").SteuerschlüsselListView;
					Func<int, List<string>> löschen = id =>
					{
						liste.Items.Cast<ListViewItem>().First(i => (int)i.Tag == id).Selected = true;
						FiBuTests.Freigeben(dialog, "tsLöschen");
						return Antworten(() => BuchungTests.Aufrufen(dialog, "Löschen"), DialogResult.Yes);
					};
					Assert.Contains("Der Steuerschlüssel kann nicht gelöscht werden, da er bereits verwendet wird.", löschen(siebenProzent));
					Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM steuerschluessel WHERE SteuerschluesselID=" + siebenProzent)));
					Assert.Equal(siebenProzent, Convert.ToInt32(db.getScalar("SELECT StSchl FROM sachkonto WHERE SKRNummer=3 AND Nummer=8300")));
					löschen(sechzehnProzent);
					Assert.Equal(0, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM steuerschluessel WHERE SteuerschluesselID=" + sechzehnProzent)));
				}
			}
		}

		// Rechnungswesen > Einrichtung > Steuerschlüssel MwSt: Neu, Mehrwertsteuer, Nr. 3, 19 %, Erlöskonto 8400 and MwSt.
		// Konto 1776 but no MwSt. NF and Skontokonto, Speichern, No to "… Soll die Sperre aktiviert werden?": the mask stays in
		// its edit mode and the key is not stored.
		[Fact]
		public void NoToTheLockQuestionStoresNothing()
		{
			using (MenueFixture frisch = new MenueFixture())
			using (SteuerschlüsselDialog dialog = new SteuerschlüsselDialog(frisch.User))
			{
				dialog.Show();
				BuchungTests.Aufrufen(dialog, "Neu");
				ComboBox art = Feld<ComboBox>(dialog, "cobSchlüsselart");
				art.SelectedIndex = WindowsControlLibrary.Belege.SchlüsselArt.Mehrwertsteuer.ID;
				dialog.GetType().GetMethod("cobSchlüsselart_Leave", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dialog, new object[] { art, EventArgs.Empty });
				Feld<Control>(dialog, "cobSchlNummer").Text = "3";
				Feld<Control>(dialog, "cobStSatz").Text = "19";
				Feld<Control>(dialog, "tbBezeichnung").Text = "Umsatzsteuer 19 % Filiale";
				Feld<SachKontoPicker>(dialog, "ucErlöskonto").Konto = SachKonto.SachKontoLaden(8400);
				Feld<SachKontoPicker>(dialog, "ucMwStKonto").Konto = SachKonto.SachKontoLaden(1776);
				FiBuTests.Freigeben(dialog, "tsSpeichern");
				bool gespeichert = true;
				List<string> gefragt = Antworten(() => gespeichert = (bool)BuchungTests.Aufrufen(dialog, "SpeichernAusführen"), DialogResult.No);
				Assert.Contains(gefragt, t => t.Contains("Soll die Sperre aktiviert werden?"));
				Assert.False(gespeichert);
				Assert.True(Feld<bool>(dialog, "editiermodus"));
				Assert.Equal(0, Convert.ToInt32(frisch.User.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM steuerschluessel WHERE aBezeichnung='Umsatzsteuer 19 % Filiale'")));
			}
		}
	}
}
