using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Belege;
using Xunit;

namespace Tests
{
	/// <summary>A document's type is shown by its BelegTypen.TypName, not by the alias Mono's ToString picks.</summary>
	public class BelegTypAnzeigeTests : IClassFixture<MenueFixture>
	{
		private readonly MenueFixture mandant;

		public BelegTypAnzeigeTests(MenueFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		// Verkauf > Kunden, tab Belege: an Auftrag, a Gutschrift and a Wareneingang of the partner show "Auftrag", "Gutschrift" and
		// "Wareneingang" (ToString gave Verkaufbestellung, KG, LieferscheinLieferant).
		[Fact]
		public void KundenBelegeZeigenDenTypNamen()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			db.InsertValues("kunden", new Parameter("KundenID", 159), new Parameter("eTyp", 1), new Parameter("aFirm1", "Belegtyp GmbH"),
				new Parameter("Nummer", 10159), new Parameter("BoniID", db.InsertValues_ID("bonitaet")));
			BelegTyp[] typen = { BelegTyp.Auftrag, BelegTyp.Gutschrift, BelegTyp.Wareneingang };
			for (int i = 0; i < typen.Length; i++)
				db.InsertValues("einkaufbeleg", new Parameter("GeschaeftspartnerID", 159), new Parameter("BelegTyp", (int)typen[i]), new Parameter("BelegNummer", i + 1),
					new Parameter("BelegNummer2", (i + 1).ToString()), new Parameter("dateAusgang", DateTime.Today.AddDays(-i)), new Parameter("fpGesamtwert", 10m));
			using (WaWi.Geschäftspartner.KundenFormular form = new WaWi.Geschäftspartner.KundenFormular())
			{
				// the right to read given by hand (the role's, without the licence type): without it the mask loads no tab
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet(form.PermSet.Rolle, CallaTia.LizenzTyp.Init, false, form);
				form.Show();
				Feld<TabControl>(form, "tcFormular").SelectedTab = Feld<TabPage>(form, "tabPageBelege");
				typeof(WaWi.Geschäftspartner.GeschäftspartnerFormular).GetMethod("GeschäftspartnerAusgewählt", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { 159 });
				Application.DoEvents();
				ListView belege = Feld<WaWi.Geschäftspartner.BelegInfoSuchPanel>(form, "ucBelege").lvBelege;
				Assert.Equal(new[] { "Auftrag", "Gutschrift", "Wareneingang" }, typen.Select(t => t.TypName()));
				Assert.Equal(typen.Select(t => t.TypName()), belege.Items.Cast<ListViewItem>().Select(i => i.Text));
			}
		}

		private static T Feld<T>(object Objekt, string Name)
		{
			for (Type t = Objekt.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(Objekt);
			}
			throw new MissingFieldException(Objekt.GetType().Name, Name);
		}
	}
}
