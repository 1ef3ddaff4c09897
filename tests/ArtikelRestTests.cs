using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.ImportExport.Kardex;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for these article and stock tests: the test account logged in and the
	/// client row; the Kardex set-up (Lager > Bestandsabgleich Kardex > Einrichtung) keeps its one row in postgresqlverbindung.
	/// </summary>
	public sealed class ArtikelRestFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_artikelrest");

		public ArtikelRestFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Artikel-Test"), new Parameter("SprachID", 1));
			Anmelden();
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class ArtikelRestTests : IClassFixture<ArtikelRestFixture>
	{
		private readonly ArtikelRestFixture mandant;

		public ArtikelRestTests(ArtikelRestFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(form);
		}

		private static object Aufrufen(object form, string name)
		{
			return form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(form, null);
		}

		// Lager > Bestandsabgleich Kardex > Einrichtung: the server, database and account entered in the mask are saved
		// in the set-up row and read back by the set-up class.
		[Fact]
		public void KardexSetupEnteredInMaskIsSaved()
		{
			using (MsSQLEinrichtungsFormular form = new MsSQLEinrichtungsFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "Bearbeiten");
				Feld<Control>(form, "tbServer").Text = "10.0.0.7";
				Feld<Control>(form, "tbDatenbank").Text = "kardex";
				Feld<Control>(form, "tbBenutzer").Text = "lager";
				Feld<Control>(form, "tbPasswort").Text = "geheim";
				Assert.True((bool)Aufrufen(form, "Speichern"));
				Aufrufen(form, "Verwerfen");
			}
			Assert.Equal("kardex", mandant.Db.getScalar("SELECT aDatenbank FROM postgresqlverbindung WHERE PostgresqlverbindungID=?",
				new Parameter("id", MsSQLEinrichtung.MsSQL_EinrichtungID)));
			MsSQLEinrichtung gelesen = new MsSQLEinrichtung(mandant.User);
			Assert.Equal("10.0.0.7", gelesen.ServerIP);
			Assert.Equal("lager", gelesen.Benutzer);
			Assert.Equal("geheim", gelesen.Passwort);
		}

		// Bearbeiten after Verwerfen starts from the stored set-up: a server address typed and discarded is
		// not saved with the next change.
		[Fact]
		public void KardexSetupDiscardedServerIsNotSavedWithTheNextChange()
		{
			mandant.Db.nonquery("DELETE FROM postgresqlverbindung");
			mandant.Db.InsertValues("postgresqlverbindung", new Parameter("PostgresqlverbindungID", MsSQLEinrichtung.MsSQL_EinrichtungID),
				new Parameter("aServerIP", "kardex.local"), new Parameter("aUser", "lagerkdx"), new Parameter("VersionHash", 1));
			using (MsSQLEinrichtungsFormular form = new MsSQLEinrichtungsFormular(mandant.User))
			{
				form.Show();
				Aufrufen(form, "BearbeitenAusführen");
				Feld<Control>(form, "tbServer").Text = "kardex.localZZ";
				Aufrufen(form, "VerwerfenAusführen");
				Aufrufen(form, "BearbeitenAusführen");
				Feld<Control>(form, "tbBenutzer").Text = "lagerkdx3";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
			}
			MsSQLEinrichtung gelesen = new MsSQLEinrichtung(mandant.User);
			Assert.Equal("kardex.local", gelesen.ServerIP);
			Assert.Equal("lagerkdx3", gelesen.Benutzer);
		}

		// Without a set-up row, loading writes one with empty values at once, so the next load finds it.
		[Fact]
		public void KardexSetupWithoutRowIsWrittenEmpty()
		{
			mandant.Db.nonquery("DELETE FROM postgresqlverbindung");
			MsSQLEinrichtung neu = new MsSQLEinrichtung(mandant.User);
			Assert.False(neu.IsNew);
			Assert.Equal(1, Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM postgresqlverbindung WHERE PostgresqlverbindungID=?",
				new Parameter("id", MsSQLEinrichtung.MsSQL_EinrichtungID))));
			MsSQLEinrichtung gelesen = new MsSQLEinrichtung(mandant.User);
			Assert.False(gelesen.IsNew);
			Assert.Equal("", gelesen.ServerIP);
			Assert.False(gelesen.AutomatischerAbgleich);
		}

		// The daily reconciliation keeps only the time of day of its stored time.
		[Fact]
		public void KardexReconciliationTimeKeepsTimeOfDay()
		{
			MsSQLEinrichtung einrichtung = new MsSQLEinrichtung(mandant.User);
			einrichtung.QueryEditmode();
			einrichtung.AutomatischerAbgleich = true;
			einrichtung.AbgleichZeit = new TimeSpan(14, 30, 0);
			einrichtung.Save();
			einrichtung.LeaveEditmode();
			MsSQLEinrichtung gelesen = new MsSQLEinrichtung(mandant.User);
			Assert.True(gelesen.AutomatischerAbgleich);
			Assert.Equal(new TimeSpan(14, 30, 0), gelesen.AbgleichZeit);
		}

		// Artikel > Umrechnung (Einheitenumrechnung): the direction swapped with the button is dropped again when the dialog is
		// cancelled.
		[Fact]
		public void UnitConversionCancelledKeepsItsDirection()
		{
			WaWi.Artikel.Artikelstamm.Einheitenumrechnung umrechnung = new WaWi.Artikel.Artikelstamm.Einheitenumrechnung(mandant.User);
			using (WaWi.Artikel.Artikelstamm.EinheitenUmrechnungDlg dlg = new WaWi.Artikel.Artikelstamm.EinheitenUmrechnungDlg(umrechnung))
			{
				dlg.Show();
				dlg.GetType().GetMethod("buFaktorEkVkBezugÄndern_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, EventArgs.Empty });
				dlg.DialogResult = DialogResult.Cancel;
				dlg.Close();
			}
			Assert.False(umrechnung.bFaktorLagerZuEk);
		}

		// Artikel search with a matchcode range: a bound with a brace is searched as typed; the query's String.Format
		// passes no longer read it as a placeholder (FormatException).
		[Fact]
		public void ArticleSearchTakesBraceInMatchcodeRange()
		{
			DB_Connection db = mandant.Db;
			int basis = db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""), new Parameter("aMatchcode", "{B"));
			db.InsertValues("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "MC-1"), new Parameter("aAddon", ""));
			WaWi.Artikel.Artikelstamm.Artikelsuche.ArtikelSuche suche = new WaWi.Artikel.Artikelstamm.Artikelsuche.ArtikelSuche(WaWi.Artikel.Artikelstamm.Artikelsuche.ResultColumns.BasisArtikelID);
			suche.ArtikelSuchfelder = ArtikelModul.Suche.ArtikelSuchfelder.AlleFelder;
			suche.VorauswahlTreffen(null, null, null, null, "{A", "{C", null, null, null, null);
			Assert.Contains(basis, db.getSingleColumn(suche.GetQueryString(true)).Cast<object>().Select(Convert.ToInt32));
		}

		// Reststück card: the constructor writes the row at once; a picture set afterwards is saved with Save.
		[Fact]
		public void RemnantPictureIsSavedWithThePiece()
		{
			DB_Connection db = mandant.Db;
			WaWi.Artikel.Artikelstamm.Artikel artikel = WaWi.Artikel.Artikelstamm.Artikel.Load(db.InsertValues_ID("varianten",
				new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""))), new Parameter("aArtikelNummer", "RS-1"), new Parameter("aBez", "Blech")));
			WaWi.Artikel.Reststückverwaltung.Reststück rs = new WaWi.Artikel.Reststückverwaltung.Reststück(artikel, true, null);
			rs.ImageData = new byte[] { 1, 2, 3 };
			rs.Save();
			Assert.Equal(1, Convert.ToInt32(db.getScalar("SELECT COUNT(*) FROM reststuecke_bilder WHERE ReststueckID=@id", new Parameter("id", rs.ID))));
		}

		// Technology position from an article with a customer price (a rule without supplier): the catalogue
		// supplier without tiers still gets its catalogue price as tier on the position.
		[Fact]
		public void CatalogueSupplierGetsTierBesideCustomerPrice()
		{
			DB_Connection db = mandant.Db;
			int v = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""))), new Parameter("aArtikelNummer", "TP-1"));
			db.InsertValues("rabatte", new Parameter("VariantenID", v), new Parameter("KundenID", 5), new Parameter("LieferantID", null), new Parameter("fpPL1", 9m));
			db.InsertValues("lieferantenartikelstamm", new Parameter("VariantenID", v), new Parameter("LieferantID", 7), new Parameter("fpPreis", 12m));
			WaWi.Artikel.Rabatte.RabattCollection.ArtikelRabatteZuTechnologiePositionsRabattenKopieren(v, 44, false);
			Assert.Equal(12m, Convert.ToDecimal(db.getScalar("SELECT fpPL1 FROM rabatte WHERE TechPosID=44 AND LieferantID=7")));
		}

		// Artikel > Kopieren: the prices of a technology position stay with that position; the new variant gets the
		// article's own price only.
		[Fact]
		public void ArticleCopyLeavesTechnologyPositionPricesBehind()
		{
			DB_Connection db = mandant.Db;
			int basis = db.InsertValues_ID("basisartikel", new Parameter("aZeichnungsnummer", ""));
			int alt = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "KOP-1"));
			int neu = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", basis), new Parameter("aArtikelNummer", "KOP-2"));
			db.InsertValues("rabatte", new Parameter("VariantenID", alt), new Parameter("LieferantenartikelID", null), new Parameter("TechPosID", null), new Parameter("MatEigenleistungID", null), new Parameter("ProjektID", null), new Parameter("fpPL1", 10m));
			db.InsertValues("rabatte", new Parameter("VariantenID", alt), new Parameter("LieferantenartikelID", null), new Parameter("TechPosID", 45), new Parameter("MatEigenleistungID", null), new Parameter("ProjektID", null), new Parameter("fpPL1", 8m));
			WaWi.Artikel.Rabatte.RabattCollection.ArtikelRabatteKopieren(alt, neu);
			Assert.Equal(10m, Convert.ToDecimal(db.getScalar("SELECT SUM(fpPL1) FROM rabatte WHERE VariantenID=" + neu)));
		}

		// Tier prices of a material position: switching to the next direct-article position (material, then its
		// description, then its ID) leaves the previous position's description as it is; a new description of the
		// position shown renames that position's prices.
		[Fact]
		public void MaterialPositionSwitchKeepsThePreviousDescription()
		{
			DB_Connection db = mandant.Db;
			db.InsertValues("rabatte", new Parameter("MatEigenleistungID", 31), new Parameter("VariantenID", null), new Parameter("aArtikelBez", "Winkel"), new Parameter("fpPL1", 2m));
			db.InsertValues("rabatte", new Parameter("MatEigenleistungID", 32), new Parameter("VariantenID", null), new Parameter("aArtikelBez", "Lasche"), new Parameter("fpPL1", 3m));
			using (WaWi.Artikel.Rabatte.Ansichten.MaterialStaffelpreiseControl control = new WaWi.Artikel.Rabatte.Ansichten.MaterialStaffelpreiseControl())
			{
				control.Material = null;
				control.MaterialBezeichnung = "Winkel";
				control.EigenleistungID = 31;
				control.Material = null;
				control.MaterialBezeichnung = "Lasche";
				control.EigenleistungID = 32;
				control.MaterialBezeichnung = "Lasche lang";
			}
			Assert.Equal("Winkel", db.getScalar("SELECT aArtikelBez FROM rabatte WHERE MatEigenleistungID=31"));
			Assert.Equal("Lasche lang", db.getScalar("SELECT aArtikelBez FROM rabatte WHERE MatEigenleistungID=32"));
		}
	}
}
