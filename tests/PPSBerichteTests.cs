using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Berichtsgenerator.SpezialBerichte;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the production reports: the test account with every right, the client row
	/// and the units of quantities and times the production orders keep.
	/// </summary>
	public sealed class PPSBerichteFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_ppsberichte");

		public PPSBerichteFixture()
		{
			DB_Connection db = datenbank.Conn;
			byte[] rechte = new byte[0x100];
			for (int i = 0; i < rechte.Length; i++)
				rechte[i] = 0xFF;
			db.InsertValues("user", new Parameter("aUserName", "zephir_test"), new Parameter("blobRollenRechte", rechte));
			db.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1),
				new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			db.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Bericht-Produktion GmbH"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 1), new Parameter("KategorieID", 1), new Parameter("fpFaktor", 1m),
				new Parameter("bDefault", true), new Parameter("aBez", "Stück"), new Parameter("aEinheitenzeichen", "Stk"));
			db.InsertValues("ppseinheit", new Parameter("EinheitID", 11), new Parameter("KategorieID", 2), new Parameter("fpFaktor", 1m),
				new Parameter("bDefault", true), new Parameter("aBez", "Minute"), new Parameter("aEinheitenzeichen", "min"));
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

	/// <summary>
	/// Produktion > Berichte > Spezialberichte with the production report types: choosing a type shows its panel
	/// (034_PPS, PPS.Berichte) and the panel's report is built from a seeded, released production order.
	/// </summary>
	public class PPSBerichteTests : IClassFixture<PPSBerichteFixture>
	{
		private readonly PPSBerichteFixture mandant;

		public PPSBerichteTests(PPSBerichteFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object o, string name)
		{
			Type t = o.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(o);
		}

		/// <summary>
		/// A released stock order of a routing (its own copy) with its main position and one work step position;
		/// gives the ID of the work step position.
		/// </summary>
		private int AuftragAnlegen(string nummer, out int auftragID)
		{
			int tech = mandant.Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", nummer), new Parameter("aBezeichnung", "Welle " + nummer),
				new Parameter("KopieNummer", 1), new Parameter("fpLosgroesse", 1), new Parameter("fpLosgroesseWE", 1));
			int ag = mandant.Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-" + nummer), new Parameter("aBezeichnung", "Drehen"),
				new Parameter("bEigenleistbar", 1), new Parameter("fpBearbeitungMenge", 1), new Parameter("fpBearbeitungMengeWE", 1));
			auftragID = mandant.Db.InsertValues_ID("fertigungsauftrag", new Parameter("TechnologieID", tech), new Parameter("OriginalTechnologieID", tech),
				new Parameter("aAuftragnummer", nummer), new Parameter("fpSollmenge", 12m), new Parameter("fpSollmengeWE", 1), new Parameter("fpZusatzmengeWE", 1),
				new Parameter("fpMinSollmengeWE", 1), new Parameter("fpAusschussWE", 1),
				new Parameter("eStatus", FertigungsauftragStatus.Eingesteuert.ID), new Parameter("eArt", FertigungsauftragArt.Lagerauftrag.ID),
				new Parameter("Bearbeiter", mandant.User.ID), new Parameter("ErstelltVon", mandant.User.ID), new Parameter("dateAngelegt", DateTime.Now));
			int haupt = mandant.Db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", auftragID), new Parameter("OberPositionID", DBNull.Value),
				new Parameter("KomponentenID", tech), new Parameter("eTyp", FAPositionsTyp.Technologie.ID), new Parameter("aPositionsNummer", "1"),
				new Parameter("fpSollmenge", 12m), new Parameter("fpSollmengeWE", 1), new Parameter("fpIstmenge", 5m), new Parameter("fpIstmengeWE", 1));
			return mandant.Db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", auftragID), new Parameter("OberPositionID", haupt),
				new Parameter("KomponentenID", ag), new Parameter("eTyp", FAPositionsTyp.Arbeitsgang.ID), new Parameter("aPositionsNummer", "1.10"),
				new Parameter("fpSollmenge", 12m), new Parameter("fpSollmengeWE", 1), new Parameter("fpIstmengeWE", 1));
		}

		/// <summary>Opens the form, chooses the report type <paramref name="bezeichnung"/> and gives the panel it shows.</summary>
		private static BerichtPanel TypWählen(SpezialBerichteFormular form, string bezeichnung)
		{
			form.Show();
			SpezialBerichteÜbersichtPanel übersicht = Feld<SpezialBerichteÜbersichtPanel>(form, "ppsBerichteSuchPanel");
			foreach (ListViewItem i in übersicht.LVBerichtstypen.Items)
				i.Selected = i.Text == bezeichnung;
			Application.DoEvents();
			Panel bereich = Feld<Panel>(form, "panelBericht");
			Assert.Single(bereich.Controls);
			return (BerichtPanel)bereich.Controls[0];
		}

		/// <summary>Answers the name dialog of saving a report with <paramref name="name"/> (empty: cancel).</summary>
		private static Timer NamenGeben(string name)
		{
			Timer t = new Timer { Interval = 100 };
			t.Tick += (o, e) =>
			{
				foreach (Form offen in Application.OpenForms)
					if (offen is PPS.Berichte.BerichtBezeichnungEingabeDialog dialog)
					{
						dialog.DefaultValue = name;
						dialog.DialogResult = name.Length > 0 ? DialogResult.OK : DialogResult.Cancel;
						return;
					}
					else if (offen.GetType().Name.Contains("MessageBox"))
					{
						Console.Error.WriteLine("MessageBox: " + offen.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(offen));
						offen.Close();
						return;
					}
			};
			t.Start();
			return t;
		}

		// Produktion > Berichte > Spezialberichte, type "Fertigungsaufträge": the panel lists the released order of a
		// customer's sales order due in the period (order number, document, customer, article from the routing, target
		// and actual quantity); an order of the same document in status "created" is not listed.
		[Fact]
		public void ProductionOrdersReportListsTheReleasedOrderOfTheDocument()
		{
			string nummer = new Random().Next(100000, 499999).ToString();
			DateTime heute = DateTime.Today;
			int kunde = mandant.Db.InsertValues_ID("kunden", new Parameter("Nummer", 4711), new Parameter("aFirm1", "Maschinenbau Kraus"));
			int beleg = mandant.Db.InsertValues_ID("einkaufbeleg", new Parameter("BelegTyp", (int)WindowsControlLibrary.Belege.BelegTyp.Auftrag),
				new Parameter("BelegNummer", 815), new Parameter("GeschaeftspartnerID", kunde), new Parameter("dateFaellig", heute));
			int auftrag, erstellt;
			AuftragAnlegen(nummer, out auftrag);
			AuftragAnlegen((int.Parse(nummer) + 500000).ToString(), out erstellt);
			mandant.Db.nonquery("UPDATE fertigungsauftrag SET eStatus=@s WHERE AuftragID=@id", new Parameter("s", FertigungsauftragStatus.Erstellt.ID), new Parameter("id", erstellt));
			foreach (int fa in new[] { auftrag, erstellt })
				mandant.Db.InsertValues("feauftragbelegzuordnung", new Parameter("FeAuftragID", fa), new Parameter("WaWiBelegID", beleg), new Parameter("KundenID", kunde));

			using (NamenGeben(""))
			using (var form = new SpezialBerichteFormular(CallaTia.LizenzTyp.FeaturePlus, "55"))
			{
				var panel = Assert.IsType<PPS.Berichte.BerichtFertigungsauftragPanel>(TypWählen(form, "Fertigungsaufträge"));
				Feld<ZephirDateTimePicker>(panel, "dateVon").ZephirValue = new ZephirDate(heute.AddDays(-1));
				Feld<ZephirDateTimePicker>(panel, "dateBis").ZephirValue = new ZephirDate(heute.AddDays(1));
				panel.BerichtErstellen();
				ListView liste = Feld<ListView>(panel, "auftragübersichtListView1");
				ListViewItem zeile = Assert.Single(liste.Items.Cast<ListViewItem>());
				Func<string, string> zelle = spalte => zeile.SubItems[Feld<ColumnHeader>(liste, spalte).Index].Text;
				Assert.Equal("L " + nummer, zelle("chFANr"));
				Assert.EndsWith(" 815", zelle("chAuftragNummer"));
				Assert.Equal("4711", zelle("chKunde"));
				Assert.Equal("Maschinenbau Kraus", zelle("chBezeichnung"));
				Assert.Equal(nummer, zelle("chArtikel"));
				Assert.Equal("12", zelle("chSollmenge"));
				Assert.Equal("5", zelle("chIstMenge"));
			}
		}

		// Produktion > Berichte > Spezialberichte, type "Bewertung von Fertigungsaufträgen": the feedback of a work step
		// in the period is listed under its work step and the report is saved with its choice; read back by its number
		// it has the period, and a feedback outside the period is not listed.
		[Fact]
		public void OrderRatingReportListsTheFeedbackOfThePeriodAndIsSaved()
		{
			string nummer = new Random().Next(100000, 999999).ToString();
			int auftrag;
			int position = AuftragAnlegen(nummer, out auftrag);
			DateTime heute = DateTime.Today;
			mandant.Db.InsertValues("arbeitsgangstatus", new Parameter("PositionID", position), new Parameter("dateEintrag", heute.AddHours(9)),
				new Parameter("Sollmenge", 12m), new Parameter("SollmengeWE", 1), new Parameter("Istmenge", 7m), new Parameter("IstmengeWE", 1),
				new Parameter("Ausschuss", 1m), new Parameter("AusschussWE", 1));
			mandant.Db.InsertValues("arbeitsgangstatus", new Parameter("PositionID", position), new Parameter("dateEintrag", heute.AddDays(-10)),
				new Parameter("Sollmenge", 12m), new Parameter("SollmengeWE", 1), new Parameter("Istmenge", 3m), new Parameter("IstmengeWE", 1),
				new Parameter("AusschussWE", 1));

			using (NamenGeben("Bewertung " + nummer))
			using (var form = new SpezialBerichteFormular(CallaTia.LizenzTyp.FeaturePlus, "55"))
			{
				var panel = Assert.IsType<PPS.Berichte.BerichtBewertungFertigungsauftragPanel>(TypWählen(form, "Bewertung von Fertigungsaufträgen"));
				Feld<ZephirDatePicker>(panel, "dateVon").ZephirValue = new ZephirDate(heute.AddDays(-1));
				Feld<ZephirDatePicker>(panel, "dateBis").ZephirValue = new ZephirDate(heute);
				panel.BerichtErstellen();
				TreeListView baum = Feld<TreeListView>(panel, "tlvUebersicht");
				Assert.Single(baum.Items);
				Assert.Equal("Drehen", baum.Items[0].SubItems[Feld<ColumnHeader>(panel, "chBez").Index].Text);
				Assert.Single(baum.Items[0].Items);
				Assert.StartsWith(7m.ToString("n2"), baum.Items[0].Items[0].SubItems[Feld<ColumnHeader>(panel, "chIstmenge").Index].Text);
			}

			int bericht = Convert.ToInt32(mandant.Db.getScalar("SELECT PPSBerichtID FROM ppsbericht WHERE aBezeichnung=@b", new Parameter("b", "Bewertung " + nummer)));
			var gelesen = new PPS.Berichte.BewertungFertigungsauftragBericht(bericht);
			Assert.Same(SpezialBerichtTyp.FertigungsuafträgeBewertungBericht, gelesen.Typ);
			Assert.Equal(heute.AddDays(-1), gelesen.VonDatum.Date);
			Assert.Null(gelesen.fertigungsauftrag);
		}
	}
}
