using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using InventurModul;
using PPS.Fertigungsaufträge.Auschussgruende;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>A client of its own with the first client's rows (README section 4) and the test account logged in.</summary>
	public sealed class ProduktionInventurFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_prodinv");

		public ProduktionInventurFixture()
		{
			foreach (string sql in Datenbank.Anweisungen(Datenbank.SchemaDatei("erster_mandant.sql")))
				if (sql.TrimStart().StartsWith("INSERT") && !sql.Contains("mandanten.mandanten"))
					datenbank.Conn.nonquery(sql);
			datenbank.Conn.InsertValues("user", new Parameter("UserID", 2), new Parameter("aUserName", Datenbank.Benutzer), new Parameter("aName", "Test"),
				new Parameter("eTyp", 0), new Parameter("dateAngelegt", DateTime.Now), new Parameter("Rechte_UsrGrpMnd", 7),
				new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			EinheitenTabelle.Neuladen();
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class ProduktionInventurTests : IClassFixture<ProduktionInventurFixture>
	{
		private readonly ProduktionInventurFixture mandant;

		public ProduktionInventurTests(ProduktionInventurFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object objekt, string name)
		{
			return (T)objekt.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(objekt);
		}

		private decimal Wert(string sql, int id)
		{
			return Convert.ToDecimal(mandant.Db.getScalar(sql, new Parameter("id", id)));
		}

		// Produktion > Betriebsdatenerfassung, set-up and run time of 12/30 min on work step 10 and 6/20 min on
		// step 20 of a released order: the main position (the BDE tab's "Summe" row) holds their sums, 18 and 50 min.
		[Fact]
		public void BookedTimesOfTheWorkStepsAddUpInTheMainPosition()
		{
			DB_Connection db = mandant.Db;
			int tech = db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "BC1"), new Parameter("KopieNummer", 1), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 32));
			int auftrag = db.InsertValues_ID("fertigungsauftrag", new Parameter("TechnologieID", tech), new Parameter("aAuftragnummer", "11401"), new Parameter("fpSollmenge", 10m),
				new Parameter("fpSollmengeWE", 32), new Parameter("fpZusatzmengeWE", 32), new Parameter("fpMinSollmengeWE", 32), new Parameter("fpAusschussWE", 32),
				new Parameter("eStatus", WindowsControlLibrary.Interfaces.FertigungsauftragStatus.Eingesteuert.ID), new Parameter("eArt", WindowsControlLibrary.Interfaces.FertigungsauftragArt.Lagerauftrag.ID),
				new Parameter("Bearbeiter", mandant.User.ID), new Parameter("ErstelltVon", mandant.User.ID), new Parameter("dateAngelegt", DateTime.Now));
			int haupt = 0;
			foreach (string nummer in new[] { "1", "10", "20" })
			{
				int ag = db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "BC1-" + nummer), new Parameter("bEigenleistbar", 1));
				int id = db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("OberPositionID", haupt == 0 ? (object)DBNull.Value : haupt),
					new Parameter("KomponentenID", haupt == 0 ? tech : ag), new Parameter("aPositionsNummer", nummer),
					new Parameter("eTyp", (haupt == 0 ? WindowsControlLibrary.Interfaces.FAPositionsTyp.Technologie : WindowsControlLibrary.Interfaces.FAPositionsTyp.Arbeitsgang).ID),
					new Parameter("fpSollmenge", 10m), new Parameter("fpSollmengeWE", 32), new Parameter("fpIstmengeWE", 32), new Parameter("fpMehrarbeitWE", 32),
					new Parameter("fpNacharbeitWE", 32), new Parameter("fpAusschussWE", 32), new Parameter("fpEingelagertWE", 32), new Parameter("fpEntnahmeWE", 32),
					new Parameter("fpMengeEFWE", 32), new Parameter("fpMengeFFWE", 32), new Parameter("fpMengeLagerWE", 32), new Parameter("fpSeriennrMengeWE", 32),
					new Parameter("fpSollmengeOhneAusschussWE", 32), new Parameter("fpRuestzeitIstWE", 12), new Parameter("fpRuestzeitSollWE", 12),
					new Parameter("fpSollzeitWE", 12), new Parameter("fpIstzeitWE", 12), new Parameter("fpSollzeitMaschineWE", 12), new Parameter("fpIstzeitMaschineWE", 12));
				if (haupt == 0)
					haupt = id;
			}
			int header = db.InsertValues_ID("ressourcenheader", new Parameter("aNummer", "AK-BC1"), new Parameter("TypID", (int)WindowsControlLibrary.Strukturen.StrukturTyp.Arbeitskraft));
			int arbeitskraft = db.InsertValues_ID("arbeitskraft", new Parameter("RessourcenHeaderID", header), new Parameter("DetailID", db.InsertValues_ID("ressourcendetaildatensatz", new Parameter("fpStueckkosten", 0m))));

			foreach (var buchung in new[] { new { Position = "10", Rüsten = 12m, Zeit = 30m }, new { Position = "20", Rüsten = 6m, Zeit = 20m } })
			{
				PPS.Fertigungsaufträge.FertigungsauftragPosition fap;
				using (PPS.Fertigungsaufträge.Schnellerfassung form = new PPS.Fertigungsaufträge.Schnellerfassung())
				{
					form.Eingeben("11401", buchung.Position);
					fap = form.Position();
				}
				using (PPS.Fertigungsaufträge.BDE.BDEDialog dlg = new PPS.Fertigungsaufträge.BDE.BDEDialog(fap, null, fap.FEAuftrag))
				{
					dlg.Show();
					Feld<PPS.Ressourcen.RessourcenPicker>(dlg, "ucMitarbeiter").Ressource = new PPS.Ressourcen.Mitarbeiter.Arbeitskraft(arbeitskraft);
					Feld<EinheitenControl>(dlg, "ucRüstzeit").Wert = buchung.Rüsten;
					Feld<EinheitenControl>(dlg, "ucZeit").Wert = buchung.Zeit;
					dlg.GetType().GetMethod("buCommit_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
					Assert.Equal(DialogResult.OK, dlg.DialogResult);
				}
			}
			Assert.Equal(18m, Wert("SELECT fpRuestzeitIst FROM fertigungsauftragsposition WHERE PositionID=?", haupt));
			Assert.Equal(50m, Wert("SELECT fpIstzeit FROM fertigungsauftragsposition WHERE PositionID=?", haupt));
		}

		// Produktion > Fertigung > Ausschussgründe, KRATZ (no text) viewed, then VERS: VERS's text stands on its
		// language page (the text tab stayed on "+", blank and grey in Bearbeiten); loading and saving VERS keeps its aText.
		[Fact]
		public void ReasonShowsAndKeepsItsOwnTextAfterAReasonWithoutText()
		{
			DB_Connection db = mandant.Db;
			int name1 = MehrsprachenText("Kratzer"), name2 = MehrsprachenText("Verschmutzung"), text2 = MehrsprachenText("Oberflaeche verschmutzt");
			int kratz = db.InsertValues_ID("ausschussgrund", new Parameter("aCode", "KRATZ"), new Parameter("aBez", "Kratzer"), new Parameter("TexteID", name1));
			int vers = db.InsertValues_ID("ausschussgrund", new Parameter("aCode", "VERS"), new Parameter("aBez", "Verschmutzung"), new Parameter("TexteID", name2),
				new Parameter("spAGTexteID", text2), new Parameter("aText", "Oberflaeche verschmutzt"));
			using (AGFormular form = new AGFormular(mandant.User))
			{
				form.Show();
				ListView liste = Feld<AusschussgruendeSuchPanel>(form, "AGSuchPanel").AuschussgrundeListView;
				MehrsprachenTextTab text = (MehrsprachenTextTab)form.Controls.Find("tabSprachenAGText", true)[0];
				foreach (int id in new[] { kratz, vers })
				{
					liste.SelectedItems.Clear();
					liste.Items.Cast<ListViewItem>().First(li => (int)li.Tag == id).Selected = true;
					Application.DoEvents();
				}
				Assert.NotSame(text.tabPageNeu, text.SelectedTab);
				Assert.Equal("Oberflaeche verschmutzt", text.SelectedTab.Controls[0].Text.Trim());
			}
			new Ausschussgrund(mandant.User, vers).Save();
			Assert.Equal("Oberflaeche verschmutzt", db.getScalar("SELECT aText FROM ausschussgrund WHERE AusschussgrundID=?", new Parameter("id", vers)));
		}

		private int MehrsprachenText(string text)
		{
			MehrsprachenText mt = new MehrsprachenText(mandant.User, 0);
			mt.Texte[0].Text = text;
			mt.Save();
			return mt.ID;
		}

		// Lager > Inventur, Selektion "Letzte Einlagerung" 15.12.-17.12.2026 selects the article stocked in on
		// 17.12.2026 at 10:00 (the bis day is included).
		[Fact]
		public void LastStockInSelectionIncludesTheBisDay()
		{
			DB_Connection db = mandant.Db;
			int basis = db.InsertValues_ID("basisartikel", new Parameter("bBestandfuehrung", true));
			int variante = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "H6-2"), new Parameter("aBez", "Eingelagert am bis-Tag"));
			int lagervariante = db.InsertValues_ID("lagervariante", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", 2), new Parameter("fpBestand", 5m));
			db.InsertValues("lagerbewegung", new Parameter("VariantenID", variante), new Parameter("LagerplatzID", 2), new Parameter("fpMenge", 5m),
				new Parameter("bBewegungTyp", 1), new Parameter("dateBewegDatum", new DateTime(2026, 12, 17, 10, 0, 0)));
			InventurAuswahl auswahl = new InventurAuswahl(new WaWi.Artikel.Inventur.Inventur(mandant.User) { InventurBeiNullbestand = true });
			auswahl.AuswahlArt = VorgArt.Einlagerungszeitpunkt;
			auswahl.AuswahlVonInt = (int)new DateTime(2026, 12, 15).ToOADate();
			auswahl.AuswahlBisInt = (int)new DateTime(2026, 12, 17).ToOADate();
			auswahl.LagerVon = "alle";
			auswahl.LagerBis = "alle";
			auswahl.Selektion(true);
			Assert.True(auswahl.ArtikelIDList.ContainsKey(lagervariante));
		}
	}
}
