using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using KundenModul.VerkaufsgebieteModul;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the sales, purchasing and marketing tests, made from the shipped schema,
	/// with the test account as its one user, logged in (User.Current).
	/// </summary>
	public sealed class VerkaufFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_verkauftest");

		public VerkaufFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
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

	[CollectionDefinition("Verkauf")]
	public class VerkaufCollection : ICollectionFixture<VerkaufFixture>
	{
	}

	[Collection("Verkauf")]
	public class VerkaufTests
	{
		private readonly VerkaufFixture mandant;

		public VerkaufTests(VerkaufFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static object Aufrufen(object Objekt, string Methode)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(Methode, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(Objekt, null);
			}
			throw new MissingMethodException(Objekt.GetType().Name, Methode);
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			return (T)Objekt.GetType().GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Objekt);
		}

		// Marketing > Verkaufsgebiete: a new region entered in the form gets its number, is saved and listed by the search.
		[Fact]
		public void VerkaufsgebietWirdImFormularAngelegtUndGefunden()
		{
			using (VerkaufsgebieteFormular form = new VerkaufsgebieteFormular(mandant.User, false))
			{
				Aufrufen(form, "NeuAusführen");
				Verkaufsgebiete neu = form.GewähltesVerkaufsgebiet;
				Assert.NotNull(neu);
				Assert.True(neu.IsNew);
				string nummer = Feld<ZephirTextBox>(form, "tbNummer").Text;
				Assert.NotEqual("", nummer);
				Feld<ZephirTextBox>(form, "tbBezeichnung").Text = "Nord";
				Feld<ZephirTextBox>(form, "tbBeschreibung").Text = "Hamburg, Bremen, Kiel";
				Assert.True((bool)Aufrufen(form, "SpeichernAusführen"));
				Assert.False(form.IstImEditiermodus);

				Verkaufsgebiete gelesen = new Verkaufsgebiete(mandant.User, neu.ID);
				Assert.Equal("Nord", gelesen.Bezeichnung);
				Assert.Equal("Hamburg, Bremen, Kiel", gelesen.Beschreibung);
				Assert.Equal(nummer, gelesen.Nummer);

				VerkaufsgebieteSuchPanel suche = Feld<VerkaufsgebieteSuchPanel>(form, "suchPanel");
				suche.SucheBeginnen();
				Assert.Contains(suche.VerkaufsgebieteListView.Items.Cast<ListViewItem>(), i => (int)i.Tag == neu.ID && i.SubItems[1].Text == "Nord");
			}
		}

		// Einkauf > Berichte > Bestellobligoliste: open purchase orders with their supplier and the sum they bind;
		// closed, archived and invoiced orders and other documents stay out.
		[Fact]
		public void BestellobligolisteZeigtOffeneBestellungen()
		{
			DB_Connection db = mandant.Db;
			int lieferant = db.InsertValues_ID("kunden", new Parameter("Nummer", 70001), new Parameter("eTyp", 2), new Parameter("aFirm1", "Stahl Meier"));
			int bestellung = (int)WindowsControlLibrary.Belege.BelegTyp.Bestellung;
			Func<int, decimal, Parameter[]> beleg = (nr, wert) => new[] { new Parameter("GeschaeftspartnerID", lieferant),
				new Parameter("BelegNummer", nr), new Parameter("BelegTyp", bestellung), new Parameter("fpGesamtwert", wert) };
			int offen1 = db.InsertValues_ID("einkaufbeleg", beleg(501, 1200.50m));
			int offen2 = db.InsertValues_ID("einkaufbeleg", beleg(502, 99.50m));
			foreach (var (id, wert) in new[] { (offen1, 1200.50m), (offen2, 99.50m) }) // one line each, nothing delivered or invoiced yet
				db.InsertValues("bestellungartikelpositionen", new Parameter("BestellungID", id), new Parameter("fpMenge", 1), new Parameter("fpGesamtPreis", wert));
			int abgeschlossen = db.InsertValues_ID("einkaufbeleg", beleg(503, 5000m));
			db.nonquery("UPDATE einkaufbeleg SET bVorgangabgeschlossen=1 WHERE BelegID=" + abgeschlossen);
			int berechnet = db.InsertValues_ID("einkaufbeleg", beleg(504, 7000m));
			db.nonquery("UPDATE einkaufbeleg SET bRechnungErhalten=1 WHERE BelegID=" + berechnet);
			db.InsertValues_ID("einkaufbeleg", new Parameter("GeschaeftspartnerID", lieferant), new Parameter("BelegNummer", 505),
				new Parameter("BelegTyp", (int)WindowsControlLibrary.Belege.BelegTyp.Eingangsrechnung), new Parameter("fpGesamtwert", 300m));

			using (WaWi.Bestellobligoliste.BestellobligoForm form = new WaWi.Bestellobligoliste.BestellobligoForm(mandant.User))
			{
				Assert.Equal(new[] { offen1, offen2 }, form.Posten.Select(p => p.BelegID).ToArray());
				Assert.All(form.Posten, p => Assert.Equal("Stahl Meier", p.Lieferant));
				Assert.Equal("70001", form.Posten[0].LieferantNummer);
				Assert.Equal(1300m, form.Summe);
				Assert.Equal(2, Feld<ListView>(form, "lvBestellungen").Items.Count);
			}
		}

		// A region started with "Neu" and thrown away leaves no row behind; the next one gets the next number.
		[Fact]
		public void VerworfenesNeuesVerkaufsgebietWirdEntfernt()
		{
			using (VerkaufsgebieteFormular form = new VerkaufsgebieteFormular(mandant.User, false))
			{
				Aufrufen(form, "NeuAusführen");
				int id = form.GewähltesVerkaufsgebiet.ID;
				Assert.Equal(1L, Convert.ToInt64(mandant.Db.getScalar("SELECT COUNT(*) FROM verkaufsgebiete WHERE verkaufsgebietID=" + id)));
				Aufrufen(form, "VerwerfenAusführen");
				Assert.Null(form.GewähltesVerkaufsgebiet);
				Assert.Equal(0L, Convert.ToInt64(mandant.Db.getScalar("SELECT COUNT(*) FROM verkaufsgebiete WHERE verkaufsgebietID=" + id)));
				Assert.Throws<DatabaseLibrary.Base.ZephirConsistencyException>(() => new Verkaufsgebiete(mandant.User, id));
			}
		}

		// Region numbers run on: after one is saved, the next new region gets the following number.
		[Fact]
		public void VerkaufsgebieteBekommenFortlaufendeNummern()
		{
			Verkaufsgebiete erstes = new Verkaufsgebiete(mandant.User);
			erstes.Bezeichnung = "Süd";
			erstes.Beschreibung = "";
			erstes.Save();
			Verkaufsgebiete zweites = new Verkaufsgebiete(mandant.User);
			Assert.Equal(int.Parse(erstes.Nummer) + 1, int.Parse(zweites.Nummer));
			zweites.Reject();
		}
	}
}
