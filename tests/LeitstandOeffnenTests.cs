using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge.Auschussgruende;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Strukturen;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client of its own for two production screens that failed at open: Produktion > Fertigungsleitstand
	/// and Produktion > Fertigung > Ausschussgründe, with the test account logged in with all rights.
	/// </summary>
	public sealed class LeitstandOeffnenFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_flsopen");

		public LeitstandOeffnenFixture()
		{
			// the first client as the README makes it (its languages among its rows), the test account a second user with all rights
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

		/// <summary>Makes the test account User.Current again and drops the board settings an earlier client cached.</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
			LeitstandNutzereinstellungen.Reset();
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
			LeitstandNutzereinstellungen.Reset();
		}
	}

	public class LeitstandOeffnenTests : IClassFixture<LeitstandOeffnenFixture>
	{
		private readonly LeitstandOeffnenFixture mandant;

		public LeitstandOeffnenTests(LeitstandOeffnenFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(Form form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		// Produktion > Fertigungsleitstand: the board opens as its menu handler creates it, with the user's stored board
		// settings already read while it is set up (period and wide resource bars); closing it saves the changed period.
		[Fact]
		public void FertigungsleitstandOpensWithUserSettingsAndSavesThemOnClose()
		{
			int userID = User.Current.ID;
			mandant.Db.nonquery("DELETE FROM flsnutzereinstellungen WHERE UserID=@u", new Parameter("u", userID));
			mandant.Db.nonquery("INSERT INTO flsnutzereinstellungen (UserID, warnmeldungen, anzeigeoptionen, scroll, Timer, dateVon, dateBis, Jahr, Monat, WerkbereichID, TimerAn, MonatJahr, ZeitanzeigeModus, RessourceGrossAnsicht, bSucheBeimStart, bAutomatischeSuche) " +
				"VALUES (@u, 0, '0', 2, 5, @von, @bis, 2030, '3', 0, 0, 0, 0, 1, 0, 0)",
				new Parameter("u", userID), new Parameter("von", new DateTime(2030, 3, 1)), new Parameter("bis", new DateTime(2030, 3, 31)));
			LeitstandNutzereinstellungen.Reset();

			using (FLSFein form = new FLSFein(LeitstandNutzereinstellungen.GetNutzereinstellungen(userID).AutomatischeSuche))
			{
				form.Show();
				Application.DoEvents();
				Assert.True(form.Visible);
				Assert.Equal(new DateTime(2030, 3, 1), Feld<ZephirDatePicker>(form, "dtVon").ZephirValue.Date);
				Assert.False(Feld<ToolStripButton>(form, "tsGrößerRes").Visible);
				Assert.True(Feld<ToolStripButton>(form, "tsKleinerRes").Visible);

				Feld<ZephirDatePicker>(form, "dtVon").ZephirValue = new ZephirDate(new DateTime(2030, 4, 1));
				form.Close();
			}
			Assert.Equal(new DateTime(2030, 4, 1), Convert.ToDateTime(mandant.Db.getScalar("SELECT dateVon FROM flsnutzereinstellungen WHERE UserID=@u", new Parameter("u", userID))));
		}

		// The board's time records of chosen orders (FA laden): none chosen gives an empty list, and a machine's record of
		// the order's operation is read with its start and its machine's resource header.
		[Fact]
		public void FertigungsleitstandLoadsTimeRecordsOfOrders()
		{
			Assert.Empty(FLSZeitErfassung.LadeEinträgeFA(new List<int>()));
			int maschine = mandant.Db.InsertValues_ID("maschine", new Parameter("bLeitstand", 1));
			int header = mandant.Db.InsertValues_ID("ressourcenheader", new Parameter("RessourcenID", maschine), new Parameter("TypID", (int)StrukturTyp.Maschine), new Parameter("aNummer", "fls-M1"));
			int fa = mandant.Db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", "93101"), new Parameter("eArt", 1));
			int fap = mandant.Db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", fa), new Parameter("eTyp", 1));
			mandant.Db.InsertValues_ID("flsmaschzeiterfassung", new Parameter("FAPosID", fap), new Parameter("MaschineID", maschine), new Parameter("MitarbeiterID", 1),
				new Parameter("bBearbeiTyp", 0), new Parameter("DateStart", new DateTime(2030, 3, 4, 8, 0, 0)), new Parameter("DateEnde", new DateTime(2030, 3, 4, 9, 0, 0)));

			List<FLSZeitErfassung> erfasst = FLSZeitErfassung.LadeEinträgeFA(new List<int> { fa });
			Assert.Equal(new DateTime(2030, 3, 4, 8, 0, 0), Assert.Single(erfasst).StartZeit);
			Assert.Equal(new[] { header }, FLSZeitErfassung.AufMaschinenObjekteAufteilen(erfasst).Keys);
		}

		// A board entry read back by its ID and saved again keeps the article variant it was made for.
		[Fact]
		public void FertigungsleitstandEntryKeepsItsVariantWhenSaved()
		{
			int tech = mandant.Db.InsertValues_ID("technologie", new Parameter("aTechnologieNummer", "fls-T1"));
			int ag = mandant.Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangNummer", "fls-AG1"));
			int tpos = mandant.Db.InsertValues_ID("techposition", new Parameter("TECHNOLOGIEID", tech), new Parameter("KomponentID", ag));
			int ba = mandant.Db.InsertValues_ID("basisartikel", new Parameter("dateAngelegt", DateTime.Now));
			int variante = mandant.Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("TechnologieID", tech));
			int fa = mandant.Db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", "93102"), new Parameter("eArt", 1), new Parameter("TechnologieID", tech));
			mandant.Db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", fa), new Parameter("TechPosID", tpos), new Parameter("eTyp", 1), new Parameter("aPositionsnummer", "10"));
			int id = mandant.Db.InsertValues_ID("flsressourcenbelegung", new Parameter("FaID", fa), new Parameter("TechPosID", tpos), new Parameter("eZuordnungtyp", 1), new Parameter("VariantenID", variante));

			new flsRessourcenbelegung(id).Save();
			Assert.Equal(variante, Convert.ToInt32(mandant.Db.getScalar("SELECT VariantenID FROM flsressourcenbelegung WHERE FlsRessbelegungID=@id", new Parameter("id", id))));
		}

		private static object Aufrufen(Form form, string name)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		// Produktion > Fertigung > Ausschussgründe: the mask opens as an MDI child as its menu handler opens it (the main
		// window's font makes the layout pass reach its language tabs), a new scrap reason is entered with its code and German name and
		// saved, and reads back.
		[Fact]
		public void AusschussgruendeOpensAsMdiChildAndSaves()
		{
			using (Form hauptfenster = new Form { IsMdiContainer = true, Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel) })
			using (AGFormular form = new AGFormular(mandant.User))
			{
				hauptfenster.Show();
				form.MdiParent = hauptfenster;
				form.Show();
				Application.DoEvents();
				Assert.True(form.Visible);

				Aufrufen(form, "NeuAusführen");
				Application.DoEvents();
				form.Controls.Find("tbCode", true)[0].Text = "K12";
				MehrsprachenTextTab name = (MehrsprachenTextTab)form.Controls.Find("tabSprachenAG", true)[0];
				name.SelectedTab.Controls[0].Text = "Kratzer im Lack";
				Assert.True((bool)Aufrufen(form, "Speichern"));
				Application.DoEvents();

				int id = form.aktAusschussgrund.AusschussgrundID;
				Ausschussgrund gelesen = new Ausschussgrund(mandant.User, id);
				Assert.Equal("K12", gelesen.Code);
				Assert.Equal("Kratzer im Lack", gelesen.Bezeichnung);
			}
		}
	}
}
