using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// On the first client, without a licence: the masks the project wrote for the first commit's menu
	/// (Kalkulationsumstellung, Mehrfachkalkulation, Lager, Materialscheine, Betriebsdatenerfassung, Schichtpläne, and the
	/// small master-data masks, Stücklisten, Terminal, EDIFACT Verzeichnis-Import) carry the licence and role of their
	/// first-commit siblings: their storing buttons are grey and their paths store, make and lock
	/// nothing; with the right given by hand they store as before.
	/// </summary>
	public class LizenzMaskenTests : IClassFixture<MenueFixture>
	{
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
		private readonly MenueFixture mandant;

		public LizenzMaskenTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private DB_Connection Db => mandant.User.Datenbankverbindung;

		internal static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, Flags | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}

		internal static object Aufrufen(object Objekt, string Name, params object[] Argumente)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(Flags | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == Name && x.GetParameters().Length == Argumente.Length);
				if (m != null)
					return m.Invoke(Objekt, Argumente);
			}
			throw new MissingMethodException(Objekt.GetType().Name, Name);
		}

		/// <summary>The right given by hand: the mask's rights without licence and role.</summary>
		internal static void RechtGeben(Form Maske)
		{
			if (Maske is WindowsControlLibrary.ZephirBaseForm)
				new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false, Maske);
			else
				Maske.GetType().GetField("dsPermSet", Flags).SetValue(Maske, new DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
		}

		/// <summary>The modal forms the step opens, each cancelled.</summary>
		internal static List<string> Geöffnet(Action Schritt)
		{
			List<string> geöffnet = new List<string>();
			using (Timer wache = new Timer { Interval = 100 })
			{
				wache.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
					{
						geöffnet.Add(f.GetType().Name);
						f.DialogResult = DialogResult.Cancel;
					}
				};
				wache.Start();
				Schritt();
			}
			return geöffnet;
		}

		private string Wert(string Sql)
		{
			return Convert.ToString(Db.getScalar(Sql));
		}

		[Fact]
		public void ProjectMasksStoreOnlyWithTheRightOfTheirFirstCommitSiblings()
		{
			// Datei > Dienste > Kalkulationsumstellung: an article with manual EKP that its default supplier lists stays as it is
			int ba = Db.InsertValues_ID("basisartikel", new Parameter("eEKPSchema", WaWi.Artikel.Artikelstamm.EkpSchema.EkpManuell.ID), new Parameter("DefaultLieferantID", 77));
			int v = Db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", ba), new Parameter("aArtikelNummer", "BP6-1"), new Parameter("fpEKPManuell", 8m));
			int las = Db.InsertValues_ID("lieferantenartikelstamm", new Parameter("VariantenID", v), new Parameter("LieferantID", 77), new Parameter("WaehrungID", 1), new Parameter("fpPreis", 0m));
			string umgestellt = "SELECT CONCAT(CAST(fpPreis AS SIGNED), '/', (SELECT eEKPSchema FROM basisartikel WHERE BasisArtikelID=" + ba + ")) FROM lieferantenartikelstamm WHERE LieferantenArtikelstammID=" + las;
			using (Fenvito.Stamm2Katalog form = new Fenvito.Stamm2Katalog())
			{
				form.Show();
				Assert.False(Feld<Button>(form, "buUmstellen").Enabled);
				Assert.Equal(0, (int)Aufrufen(form, "Umstellen"));
			}
			Assert.Equal("0/3", Wert(umgestellt));

			// Lager > Mehrfachkalkulation and its catalogue twin: Übernehmen grey (with the right both store as before: LagerJobsTests)
			using (ArtikelModul.Kalkulation.MehrfachKalkulationsForm form = new ArtikelModul.Kalkulation.MehrfachKalkulationsForm())
			using (Fenvito.Mehrfachkalk katalog = new Fenvito.Mehrfachkalk())
			{
				Assert.False(Feld<Button>(form, "buÜbernehmen").Enabled);
				Assert.False(Feld<Button>(katalog, "buÜbernehmen").Enabled);
			}

			// Lager > Lager: no store made, renamed or deleted
			string lager = "SELECT CONCAT(COUNT(*), '/', GROUP_CONCAT(aBez ORDER BY LagerOrtID)) FROM lagerort";
			string vorher = Wert(lager);
			using (LagerFormular form = new LagerFormular())
			{
				form.Show();
				TreeView baum = Feld<TreeView>(form, "tvLager");
				baum.SelectedNode = baum.Nodes[0];
				Assert.False(Feld<Button>(form, "buNeuesLager").Enabled || Feld<Button>(form, "buSpeichern").Enabled || Feld<Button>(form, "buLöschen").Enabled);
				form.Neu(typeof(Lager));
				Feld<Control>(form, "tbBezeichnung").Text = "Umbenannt";
				form.Speichern();
				form.Löschen();
				Assert.Equal(vorher, Wert(lager));
				RechtGeben(form);
				form.Neu(typeof(Lager));
			}
			Assert.NotEqual(vorher, Wert(lager));

			// Produktion > Fertigung > Materialscheine: no slip
			int technologie = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "T-61396"), new Parameter("KopieNummer", 1));
			int auftrag = Db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", "61396"), new Parameter("TechnologieID", technologie),
				new Parameter("eStatus", 3), new Parameter("fpSollmenge", 10m));
			int position = Db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("aPositionsNummer", "10"),
				new Parameter("eTyp", 1), new Parameter("fpSollmenge", 10m));
			string scheine = "SELECT COUNT(*) FROM materialentnahmeschein WHERE AuftragID=" + auftrag;
			using (PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular form = new PPS.Fertigungsaufträge.Lagerverwaltung.MaterialentnahmeFormular())
			{
				Assert.False(Feld<Button>(form, "buNeu").Enabled || Feld<Button>(form, "buEntnehmen").Enabled || Feld<Button>(form, "buÜbersicht").Enabled);
				Assert.Null(form.NeuerSchein("61396"));
				Assert.Equal("0", Wert(scheine));
				RechtGeben(form);
				Assert.NotNull(form.NeuerSchein("61396"));
			}
			Assert.Equal("1", Wert(scheine));

			// Produktion > Fertigung > Betriebsdatenerfassung: the booking dialog opens only with the right
			using (PPS.Fertigungsaufträge.Schnellerfassung form = new PPS.Fertigungsaufträge.Schnellerfassung())
			{
				form.Show();
				Assert.False(Feld<Button>(form, "buBuchen").Enabled);
				form.Eingeben("61396", "10");
				Assert.Empty(Geöffnet(() => form.Buchen()));
				RechtGeben(form);
				Assert.Equal(new[] { "BDEDialog" }, Geöffnet(() => form.Buchen()));
			}
			Assert.Equal("0", Wert("SELECT CAST(COALESCE(fpIstmenge, 0) AS SIGNED) FROM fertigungsauftragsposition WHERE PositionID=" + position));

			// Personal > Schichtplanung > Schichtpläne: a chosen model is not locked, Neu makes none
			Betriebskalender.SchichtModell.SchichtModell modell = new Betriebskalender.SchichtModell.SchichtModell();
			modell.Save();
			modell.LeaveEditmode();
			string modelle = "SELECT CONCAT(COUNT(*), '/', (SELECT VersionHash >> 32 FROM schichtmodell WHERE SchichtModellID=" + modell.ID + ")) FROM schichtmodell";
			using (Betriebskalender.SchichtModell.SchichtModellFormular form = new Betriebskalender.SchichtModell.SchichtModellFormular(mandant.User))
			{
				form.Show();
				ListView liste = Feld<ListView>(form, "lvSchichtModelle");
				liste.Items.Cast<ListViewItem>().Single(z => (int)z.Tag == modell.ID).Selected = true;
				Assert.False(Feld<Button>(form, "buNeu").Enabled || Feld<Button>(form, "buKopieren").Enabled || Feld<Button>(form, "buSpeichern").Enabled);
				Aufrufen(form, "buNeu_Click", null, EventArgs.Empty);
				Aufrufen(form, "buKopieren_Click", null, EventArgs.Empty);
				Assert.Equal("1/0", Wert(modelle));
				RechtGeben(form);
				Aufrufen(form, "buNeu_Click", null, EventArgs.Empty);
				Assert.StartsWith("2/", Wert(modelle));
				Aufrufen(form, "buLöschen_Click", null, EventArgs.Empty);
			}
			Assert.Equal("1/0", Wert(modelle));

			// the other masks the first commit's menu opens so: Anreden, Orte, Rohstoffpreise, Textbausteine (as Sprachen/Länder),
			// Synapsen, Dynamische Steuerelemente (as Dynamisches Menü), Formulare, Formulartor (as Nadeldrucker): Speichern and
			// Löschen grey, Speichern stores nothing; Stücklisten: Neu grey, no editor; Terminal: nothing booked; EDIFACT
			// Verzeichnis-Import: Einlesen grey and enters nothing
			string stammdaten = "SELECT CONCAT_WS('/', (SELECT COUNT(*) FROM anrede), (SELECT COUNT(*) FROM ort), (SELECT COUNT(*) FROM rohstoffpreise),"
				+ " (SELECT COUNT(*) FROM textmodul), (SELECT COUNT(*) FROM synapse), (SELECT COUNT(*) FROM dynsynapse), (SELECT COUNT(*) FROM formulare),"
				+ " (SELECT COUNT(*) FROM formulartor_subrpt), (SELECT COUNT(*) FROM edifactsegment))";
			vorher = Wert(stammdaten);
			foreach (Func<Stammdaten.StammdatenListe> maske in new Func<Stammdaten.StammdatenListe>[] { () => new AnredeModul.AnredeFormular(mandant.User),
				() => new Stammdaten.Orte.OrteFormular(), () => new Stammdaten.Rohstoffpreise.RohstoffpreiseForm(), () => new Textmodul.TextModulFormular(mandant.User),
				() => new Fenvito.Customizing.SynapseForm(mandant.User), () => new Fenvito.Customizing.DynSynapseForm(mandant.User),
				() => new FormularModul.FormularVerwaltung(mandant.User), () => new FormularModul.Formulartor(mandant.User) })
				using (Stammdaten.StammdatenListe form = maske())
				{
					Assert.False(Feld<Button>(form, "buSpeichern").Enabled || Feld<Button>(form, "buLöschen").Enabled, form.Text);
					form.Speichern();
				}
			using (StücklistenModul.StücklistenFormular form = new StücklistenModul.StücklistenFormular(mandant.User))
			{
				Assert.False(Feld<Control>(form, "buNeu").Enabled);
				Assert.Null(form.EditFormular(0));
			}
			using (Terminal.TerminalOptionenForm form = new Terminal.TerminalOptionenForm(true))
			{
				Assert.False(Feld<Control>(form, "buRüsten").Enabled || Feld<Control>(form, "buBDE").Enabled);
				form.AuftragWählen("61396", "10");
				Assert.Null(form.Buchen(Terminal.Steuerelemente.Zeitart.TA));
			}
			using (EDIFACT.Tools.VerzeichnisseEintragenDialog form = new EDIFACT.Tools.VerzeichnisseEintragenDialog(mandant.User, System.IO.Path.GetTempPath()))
			{
				Assert.False(Feld<Control>(form, "OkButton").Enabled);
				Assert.Null(form.Einlesen());
			}
			Assert.Equal(vorher, Wert(stammdaten));
			Assert.Equal("0", Wert("SELECT COUNT(*) FROM fertigungsauftragpositionzeiterfassung"));
		}
	}
}
