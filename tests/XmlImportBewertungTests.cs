using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Berichtsgenerator.SpezialBerichte;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.SpecialControls.TreeListView;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Datei > Import > XML > XML-Import and Produktion > Spezialberichte > Fertigungsaufträge Bewertung,
	/// on the first client as the README makes it (MenueFixture).
	/// </summary>
	public class XmlImportBewertungTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;
		private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

		public XmlImportBewertungTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}

		// Datei > Import > XML > XML-Import, Internes Modul "Artikel", Speichern > Daten: the imported article is not left
		// locked by the importing user.
		[Fact]
		public void ImportedArticleIsLeftUnlocked()
		{
			string datei = Path.Combine(Path.GetTempPath(), "artikel_" + Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(datei, "<artikelliste><artikel><nr>XS-100</nr></artikel></artikelliste>");
			using (XMLExport.Dialoge.XMLImportDialog form = new XMLExport.Dialoge.XMLImportDialog(mandant.User))
			using (Timer timer = new Timer { Interval = 100 })
			{
				form.Show();
				WindowsControlLibrary.BaseControls.ZephirComboBox art = Feld<WindowsControlLibrary.BaseControls.ZephirComboBox>(form, "cobArt");
				art.Protected = false;
				art.SelectedIndex = art.FindStringExact("Artikel");
				TreeNode varianten = Feld<TreeView>(form, "trvModul").Nodes.Cast<TreeNode>().Single(n => (string)n.Tag == "Varianten");
				varianten.Nodes.Cast<TreeNode>().First(n => (string)n.Tag == "Artikelnummer").Nodes.Add(
					new XMLExport.Komponenten.ExportTreeNode("nr", typeof(string), XMLExport.Komponenten.Datentypart.Extern, false) { Tag = "nr" });
				XMLExport.Verarbeitung.XMLNeu dokument = new XMLExport.Verarbeitung.XMLNeu(datei);
				form.GetType().GetField("dokument", Flags).SetValue(form, dokument);
				form.ShowDocument(dokument.XmlDokument);
				timer.Tick += delegate
				{
					foreach (Form dlg in Application.OpenForms.OfType<XMLExport.Dialoge.ImportWarnungsDialog>().ToList())
						dlg.DialogResult = DialogResult.OK;
				};
				timer.Start();
				form.GetType().GetMethod("tsSaveDaten_Click", Flags).Invoke(form, new object[] { null, EventArgs.Empty });
			}
			File.Delete(datei);
			Assert.Equal(0L, Convert.ToInt64(mandant.User.Datenbankverbindung.getScalar(
				"SELECT b.VersionHash >> 32 FROM basisartikel b JOIN varianten v ON v.BasisArtikelID=b.BasisArtikelID WHERE v.aArtikelNummer='XS-100'")));
		}

		// Produktion > Spezialberichte > Fertigungsaufträge Bewertung, von = bis = the day: a withdrawal for the work step
		// made at 00:03:52 of that day is the feedback's material line.
		[Fact]
		public void WithdrawalOfTheBisDayIsAMaterialLine()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			DateTime tag = DateTime.Today;
			int ag = db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-BD4"), new Parameter("aBezeichnung", "Drehen"));
			int fa = db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragnummer", "BD4"), new Parameter("eStatus", FertigungsauftragStatus.Eingesteuert.ID),
				new Parameter("eArt", FertigungsauftragArt.Lagerauftrag.ID));
			int position = db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", fa), new Parameter("KomponentenID", ag), new Parameter("TechPosID", 1),
				new Parameter("eTyp", FAPositionsTyp.Arbeitsgang.ID), new Parameter("aPositionsNummer", "1.10"));
			int variante = db.InsertValues_ID("varianten", new Parameter("BasisArtikelID", 1), new Parameter("aArtikelNummer", "STAHL-BD4"), new Parameter("aBez", "Rundstahl"));
			int material = db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", fa), new Parameter("OberPositionID", position),
				new Parameter("KomponentenID", variante), new Parameter("eTyp", FAPositionsTyp.Material.ID), new Parameter("fpSollmenge", 4m), new Parameter("fpSollmengeWE", 32));
			db.InsertValues("arbeitsgangstatus", new Parameter("PositionID", position), new Parameter("dateEintrag", tag.AddHours(10)), new Parameter("Sollmenge", 4m),
				new Parameter("SollmengeWE", 32), new Parameter("Istmenge", 4m), new Parameter("IstmengeWE", 32), new Parameter("AusschussWE", 32));
			db.InsertValues("entnahmeeinlagerungzuo", new Parameter("PositionID", material), new Parameter("AuftragID", fa), new Parameter("bEntnahme", true),
				new Parameter("bDurchgefuehrt", true), new Parameter("fpMenge", 4m), new Parameter("fpMengeWE", 32), new Parameter("dateEintrag", tag.Add(new TimeSpan(0, 3, 52))));

			using (var form = new SpezialBerichteFormular(CallaTia.LizenzTyp.FeaturePlus, "55"))
			using (Timer timer = new Timer { Interval = 100 })
			{
				form.Show();
				SpezialBerichteÜbersichtPanel übersicht = Feld<SpezialBerichteÜbersichtPanel>(form, "ppsBerichteSuchPanel");
				foreach (ListViewItem i in übersicht.LVBerichtstypen.Items)
					i.Selected = i.Text == "Bewertung von Fertigungsaufträgen";
				Application.DoEvents();
				var panel = (PPS.Berichte.BerichtBewertungFertigungsauftragPanel)Feld<Panel>(form, "panelBericht").Controls[0];
				Feld<ZephirDatePicker>(panel, "dateVon").ZephirValue = new ZephirDate(tag);
				Feld<ZephirDatePicker>(panel, "dateBis").ZephirValue = new ZephirDate(tag);
				// the report's name is not asked for: it is not saved
				timer.Tick += delegate
				{
					foreach (Form dlg in Application.OpenForms.OfType<PPS.Berichte.BerichtBezeichnungEingabeDialog>().ToList())
						dlg.DialogResult = DialogResult.Cancel;
				};
				timer.Start();
				panel.BerichtErstellen();
				TreeListViewItem rückmeldung = Feld<TreeListView>(panel, "tlvUebersicht").Items[0].Items[0];
				Assert.Equal("Material (STAHL-BD4)", Assert.Single(rückmeldung.Items.Cast<TreeListViewItem>()).SubItems[Feld<ColumnHeader>(panel, "chPosition").Index].Text);
			}
		}
	}
}
