using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AnlagenBuchhaltung.AbuEinrichtung;
using DatabaseLibrary;
using FiBuModul.AuswertungsAufbau.Quellensteuer;
using Logistik.Fahrtenbücher;
using WaWi.Belege.Verkauf;
using WaWi.Belege.WaWiEinrichtung;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;
using static Tests.LizenzMaskenTests;

namespace Tests
{
	/// <summary>
	/// On the first client, without a licence: the project's masks whose own buttons
	/// stored without their right (Elektronische Rechnung, Routen, Quellensteuer layout, Anlagenbuchhaltung set-up,
	/// Einheiten, Kategorien) have them grey and store nothing; with the right given by hand they store as before.
	/// </summary>
	public class LizenzEigeneMaskenTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public LizenzEigeneMaskenTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		private string Wert(string Sql)
		{
			return Convert.ToString(Db.getScalar(Sql));
		}

		[Fact]
		public void OwnButtonsOfProjectMasksStoreOnlyWithTheRight()
		{
			// Verkauf > Elektronische Rechnung: without the licence of the sales documents' export items it does not open
			Assert.Single(RechnungswesenWaWiTests.Meldungen(() =>
				Assert.Throws<CallaTia.LicenseException>(() => new ElektronischeRechnungExportForm(mandant.User, WaWiEinrichtung.GetEinrichtung()))));

			// Logistik > Routen: Neu and Bearbeiten open no dialog, Löschen deletes nothing
			int route = Db.InsertValues_ID("fahrzeugroute", new Parameter("aRoute", "BS3"), new Parameter("fpEntfernung", 12m));
			string routen = "SELECT GROUP_CONCAT(aRoute) FROM fahrzeugroute";
			using (RoutenFormular form = new RoutenFormular())
			{
				form.Show();
				Assert.False(Feld<Button>(form, "buNeu").Enabled || Feld<Button>(form, "buBearbeiten").Enabled || Feld<Button>(form, "buLöschen").Enabled);
				Assert.Empty(Geöffnet(() => Aufrufen(form, "Bearbeiten", new Logistik.Tools.Route(mandant.User))));
				Assert.Empty(Geöffnet(() => Aufrufen(form, "Bearbeiten", new Logistik.Tools.Route(mandant.User, route))));
				form.Routen.Items[0].Selected = true;
				RechnungswesenWaWiTests.Meldungen(() => Aufrufen(form, "Löschen"));
				Assert.Equal("BS3", Wert(routen));
				RechtGeben(form);
				Assert.Equal(new[] { "EingabeDlg" }, Geöffnet(() => Aufrufen(form, "Bearbeiten", new Logistik.Tools.Route(mandant.User, route))));
				RechnungswesenWaWiTests.Meldungen(() => Aufrufen(form, "Löschen"));
			}
			Assert.Equal("", Wert(routen));

			// Rechnungswesen > Einrichtung > Auswertungsaufbau > Quellensteuer: no position made, changed, deleted or assigned
			string positionen = "SELECT CONCAT(COUNT(*), '/', SUM(Kennzahl), '/', (SELECT COUNT(*) FROM qstkontozuordnung)) FROM ustpositionen";
			int position;
			using (QStAufbauFormular form = new QStAufbauFormular(mandant.User, false))
			{
				form.Show();
				position = Db.InsertValues_ID("ustpositionen", new Parameter("eTyp", (int)FiBuModul.AuswertungsAufbau.Umsatzsteuer.PositionsTyp.Quellensteuer),
					new Parameter("Jahr", form.Jahr), new Parameter("eSKR", FiBuModul.FiBuEinrichtung.FiBuParameter.GetFibuParameter().SKR.ID), new Parameter("Kennzahl", 7),
					new Parameter("aBezeichnung", "BS3"));
				int konto = Convert.ToInt32(Db.getScalar("SELECT SachKontoID FROM sachkonto WHERE Nummer=8400 AND SKRNummer=3"));
				Db.InsertValues("qstkontozuordnung", new Parameter("UStID", position), new Parameter("SkID", konto));
				Assert.DoesNotContain(new[] { "buNeu", "buSpeichern", "buLöschen", "buKontoZuordnen", "buKontoEntfernen" }, b => Feld<Button>(form, b).Enabled);
				string vorher = Wert(positionen);
				form.PositionNeu();
				form.PositionAuswählen(position);
				Feld<NumericUpDown>(form, "tbKZ").Value = 9;
				foreach (Action schritt in new Action[] { form.PositionSpeichern, () => form.KontoZuordnen(8300), () => form.KontoEntfernen(konto), form.PositionLöschen })
					schritt();
				Assert.Equal(vorher, Wert(positionen));
				RechtGeben(form);
				form.PositionSpeichern();
				Assert.Equal("9", Wert("SELECT Kennzahl FROM ustpositionen WHERE UStID=" + position));
				form.KontoEntfernen(konto);
				form.PositionLöschen();
			}
			Assert.Equal("0/0", Wert("SELECT CONCAT(COUNT(*), '/', (SELECT COUNT(*) FROM qstkontozuordnung WHERE UStID=" + position + ")) FROM ustpositionen WHERE UStID=" + position));

			// Rechnungswesen > Einrichtung > Auswertungsaufbau > BWA: Konto zuordnen gives the account no position
			string bwa = "SELECT BWA FROM sachkonto WHERE Nummer=8400 AND SKRNummer=3";
			string bwaVorher = Wert(bwa);
			using (FiBuModul.BWAaufbauFormular form = new FiBuModul.BWAaufbauFormular(mandant.User))
			{
				form.Show();
				Feld<FiBuModul.AuswertungsAufbau.BWA.BWATreeView>(form, "tvBWA").InsertNode("BS3", 0);
				Feld<TextBox>(form, "tbKonto").Text = "8400";
				Assert.False(Feld<Button>(form, "buZuordnen").Enabled);
				Aufrufen(form, "KontoZuordnen");
				Assert.Equal(bwaVorher, Wert(bwa));
				RechtGeben(form);
				Aufrufen(form, "KontoZuordnen");
				Assert.NotEqual(bwaVorher, Wert(bwa));
			}

			// Rechnungswesen > Einrichtung > Anlagenbuchhaltung: Bearbeiten takes no lock, Speichern stores nothing
			FieldInfo einmal = typeof(AbuParameter).GetField("staticParameter", BindingFlags.Static | BindingFlags.NonPublic);
			Db.InsertValues("abuparameter", new Parameter("AbuParameterID", 1), new Parameter("fpBetragGwg", 800m), new Parameter("VersionHash", 1));
			string abu = "SELECT CONCAT(CAST(fpBetragGwg AS SIGNED), '/', VersionHash) FROM abuparameter";
			einmal.SetValue(null, null);
			using (AbuEinrichtungDialog form = new AbuEinrichtungDialog(mandant.User))
			{
				form.Show();
				Assert.False(Feld<Button>(form, "buBearbeiten").Enabled || Feld<Button>(form, "buSpeichern").Enabled);
				form.Bearbeiten();
				Feld<NumericUpDown>(form, "nudBetragGwG").Value = 900;
				form.Speichern();
				Assert.Equal("800/1", Wert(abu));
				RechtGeben(form);
				form.Bearbeiten();
				Assert.NotEqual("800/1", Wert(abu));
				Feld<NumericUpDown>(form, "nudBetragGwG").Value = 900;
				form.Speichern();
			}
			einmal.SetValue(null, null);
			Assert.StartsWith("900/", Wert(abu));

			// Datei > Stammdaten > Einheiten and Kategorien: no unit stored, no category made, renamed or deleted
			string stammdaten = "SELECT CONCAT((SELECT COUNT(*) FROM ppseinheit), '/', (SELECT GROUP_CONCAT(aBez ORDER BY KategorienID) FROM kategorien))";
			string stand = Wert(stammdaten);
			using (EinheitenEditDialog form = new EinheitenEditDialog())
			{
				Assert.False(Feld<Button>(form, "buNeu").Enabled || Feld<Button>(form, "buSpeichern").Enabled);
				Feld<TextBox>(form, "tbBezeichnung").Text = "BS3";
				form.Speichern();
				Assert.Equal(stand, Wert(stammdaten));
				RechtGeben(form);
				form.Speichern();
			}
			Assert.NotEqual(stand, Wert(stammdaten));
			Db.nonquery("DELETE FROM ppseinheit WHERE aBez='BS3'");
			using (KategorienEditDialog form = new KategorienEditDialog(mandant.User))
			{
				Assert.DoesNotContain(form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>(), b => b.Enabled);
				form.Neu("BS3");
				Assert.Equal(stand, Wert(stammdaten));
				RechtGeben(form);
				form.Neu("BS3");
				form.GetType().GetField("dsPermSet", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, new DatensatzPermSet("4C", CallaTia.LizenzTyp.Standard, false));
				form.Umbenennen("BS3 neu");
				form.Löschen();
				Assert.EndsWith(",BS3", Wert(stammdaten));
				RechtGeben(form);
				form.Löschen();
			}
			Assert.Equal(stand, Wert(stammdaten));
		}

		// Quellensteuer layout: Zeile and Spalte typed and saved with a click on Speichern (the field not left) are
		// stored as typed, in a new position (3/1) and after choosing it again (5/4).
		[Fact]
		public void TypedLineAndColumnAreStoredWhenSpeichernIsClicked()
		{
			using (QStAufbauFormular form = new QStAufbauFormular(mandant.User, false))
			{
				form.Show();
				RechtGeben(form);
				Action<string, string> tippen = (zeile, spalte) =>
				{
					foreach (var (feld, text) in new[] { ("tbZeile", zeile), ("tbSpalte", spalte) })
					{
						TextBox eingabe = Feld<NumericUpDown>(form, feld).Controls.OfType<TextBox>().First();
						eingabe.SelectAll();
						eingabe.SelectedText = text;
					}
					form.PositionSpeichern();
				};
				form.PositionNeu();
				int id = form.PositionID;
				Feld<TextBox>(form, "tbOberposition").Text = "BT3";
				tippen("3", "1");
				string gespeichert = "SELECT CONCAT(UStZeile, '/', UStSpalte) FROM ustpositionen WHERE UStID=" + id;
				Assert.Equal("3/1", Wert(gespeichert));
				form.PositionAuswählen(id);
				tippen("5", "4");
				Assert.Equal("5/4", Wert(gespeichert));
				form.PositionLöschen();
			}
		}
	}
}
