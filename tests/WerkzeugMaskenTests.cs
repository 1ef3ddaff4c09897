using System.Linq;
using System.Windows.Forms;
using WindowsControlLibrary;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The tool masks without an edit mode (Duplikatsprüfung, Mehrfachkalkulation and its catalogue twin,
	/// PDF-Export Stücklisten, Export FIBU-Daten and Export Buchungen, the project import) take their input after the
	/// load, where the base's load protection had locked it; their storing buttons keep their right.
	/// </summary>
	public class WerkzeugMaskenTests : IClassFixture<MenueFixture>
	{
		public WerkzeugMaskenTests(MenueFixture Mandant)
		{
			Mandant.Anmelden();
			this.mandant = Mandant;
		}

		private readonly MenueFixture mandant;

		private static string[] Geschützt(Form Maske, params string[] Felder)
		{
			return Felder.Where(f => LizenzMaskenTests.Feld<IProtectableControl>(Maske, f).Protected).ToArray();
		}

		// each mask shown as the menu opens it: its fields that choose what to read, show or export are open (Übernehmen
		// stays grey without the right); the import's error text and automatic paths stay protected, also after Einrichten
		[Fact]
		public void ToolMasksTakeTheirInputWithoutEditMode()
		{
			using (DublettenModul.DublettenFormular form = new DublettenModul.DublettenFormular())
			{
				form.Show();
				Assert.Empty(Geschützt(form, "cobTabelle", "picklieferant"));
			}
			using (ArtikelModul.Kalkulation.MehrfachKalkulationsForm form = new ArtikelModul.Kalkulation.MehrfachKalkulationsForm())
			using (Fenvito.Mehrfachkalk katalog = new Fenvito.Mehrfachkalk())
			{
				form.Show();
				katalog.Show();
				Assert.Empty(Geschützt(form, "cobBericht", "cobKalkulationsart", "tbWert", "cobSchema", "cobAnwendung").Concat(Geschützt(katalog, "cobBericht", "tbWert")));
				Assert.False(LizenzMaskenTests.Feld<Control>(katalog, "cobSchema").Enabled || LizenzMaskenTests.Feld<Button>(form, "buÜbernehmen").Enabled);
			}
			using (WaWi.Belege.BaseGUI.SpezialDruckForm form = new WaWi.Belege.BaseGUI.SpezialDruckForm(CallaTia.LizenzTyp.Standard, "18"))
			{
				form.Show();
				Assert.Empty(Geschützt(form, "ucGeschäftspartner", "dateBeleg", "dateFällig", "ztbBelegFilter", "ucFormular", "ztbAusgabepfad"));
			}
			using (ReWeModul.Buchung.Export.FibuExportFormular form = new ReWeModul.Buchung.Export.FibuExportFormular(CallaTia.LizenzTyp.FiBu, "28"))
			using (ReWeModul.Buchung.Export.BuchungenExportFormular buchungen = new ReWeModul.Buchung.Export.BuchungenExportFormular(CallaTia.LizenzTyp.FiBu, "28"))
			{
				form.Show();
				buchungen.Show();
				Assert.Empty(Geschützt(form, "dpZeitraumVon", "dpZeitraumBis", "cbZahlungen", "cbBuchungsVorgänge").Concat(Geschützt(buchungen, "dpZeitraumVon", "cbSplitbuchungen")));
			}
			using (Import.ImportFromular form = new Import.ImportFromular(mandant.User))
			{
				form.Show();
				LizenzMaskenTests.Aufrufen(form, "SpeichernAusführen");
				Assert.Equal(new[] { "tbErrorText", "tbPfadStruk" }, Geschützt(form, "cbAuswahl", "cbLF", "cbFremdw", "tbPfadTrans", "tbErrorText", "tbPfadStruk"));
			}
		}
	}
}
