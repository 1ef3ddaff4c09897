using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WaWi.Belege.Base;
using WaWi.Belege.BaseGUI;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Verkauf;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The types the Neu and Überführen menus of the document lists offer are made in the area whose menu
	/// offers them (their values carried only the project's Lager bit, so BelegController.Erzeuge_Beleg and
	/// Belege.BelegErzeugen threw "Unbekannter Belegtyp").
	/// </summary>
	public class BelegNeuTypTests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;

		public BelegNeuTypTests(WaWiJobsFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Einkauf > Einkaufsbelege, Neu > Einlagerung and Verkauf > Verkaufsbelege, Neu > Einlagerung BS (the right given by
		// hand): each opens its area's document form on a new document of that type.
		[Fact]
		public void NeuMenüMachtDenBelegSeinesBereichs()
		{
			List<BelegBase> geöffnet = new List<BelegBase>();
			using (EinkaufsBelegeFormular einkauf = new EinkaufsBelegeFormular())
			using (VerkaufsBelegeFormular verkauf = new VerkaufsBelegeFormular())
			using (Timer wache = new Timer { Interval = 100 })
			{
				wache.Tick += delegate
				{
					foreach (BelegEditFormularBase form in Application.OpenForms.OfType<BelegEditFormularBase>().Where(f => f.Modal).ToList())
					{
						geöffnet.Add(LizenzMaskenTests.Feld<BelegBase>(form, "beleg"));
						form.Close();
					}
				};
				wache.Start();
				foreach (Form liste in new Form[] { einkauf, verkauf })
				{
					liste.Show();
					// the right given by hand: the list's rights without licence (its HatRecht asks the licence types)
					typeof(WindowsControlLibrary.ZephirBaseForm).GetField("lizenzTypen", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(liste, new CallaTia.LizenzTyp[0]);
				}
				LizenzMaskenTests.Aufrufen(einkauf, "miEinlagerung_Click", null, System.EventArgs.Empty);
				LizenzMaskenTests.Aufrufen(verkauf, "miEinlagerungBS_Click", null, System.EventArgs.Empty);
			}
			Assert.Equal(new[] { BelegTyp.Einlagerung, BelegTyp.Einlagerung_KBS }, geöffnet.Select(b => b.BelegTyp).ToArray());
			Assert.IsType<EinkaufsBeleg>(geöffnet[0]);
			Assert.IsType<VerkaufsBeleg>(geöffnet[1]);
		}
	}
}
