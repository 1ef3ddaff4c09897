using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Technologien;
using WaWi.Belege.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Issue 82 AE: the record lock of a document, a production order and the fixed-asset set-up is given back when their
	/// window closes.
	/// </summary>
	[Collection("Produktion")]
	public class DatensatzsperreAETests : IClassFixture<WaWiJobsFixture>
	{
		private readonly WaWiJobsFixture mandant;
		private readonly ProduktionFixture produktion;

		public DatensatzsperreAETests(WaWiJobsFixture Mandant, ProduktionFixture Produktion)
		{
			mandant = Mandant;
			produktion = Produktion;
			mandant.Anmelden();
		}

		private static T Feld<T>(object ziel, string name)
		{
			for (Type t = ziel.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (f != null)
					return (T)f.GetValue(ziel);
			}
			throw new MissingFieldException(ziel.GetType().Name, name);
		}

		private static object Aufrufen(object ziel, string name)
		{
			for (Type t = ziel.GetType(); ; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
					return m.Invoke(ziel, null);
			}
		}

		private long Sperre(DB_Connection db, string tabelle, string spalte, int id)
		{
			return Convert.ToInt64(db.getScalar("SELECT VersionHash >> 32 FROM " + tabelle + " WHERE " + spalte + "=?", new Parameter("id", id)));
		}

		// AE1 Verkauf > Verkaufsbelege: a delivery note opened (its form locks it) and closed without a change leaves it unlocked.
		[Fact]
		public void DocumentFormClosedGivesItsLockBack()
		{
			BelegBase beleg = Belege.BelegErzeugen(BelegTyp.Lieferschein);
			beleg.Geschäftspartner = WaWi.Geschäftspartner.Geschäftspartner.GeschäftspartnerLaden(mandant.Kunde);
			beleg.Bearbeiter = mandant.User;
			beleg.Save();
			beleg.LeaveEditmode();
			using (WaWi.Belege.Verkauf.VerkaufsBelegEditFormular form = new WaWi.Belege.Verkauf.VerkaufsBelegEditFormular(BelegController.BelegLaden(beleg.ID)))
			{
				form.Show();
				Application.DoEvents();
				Assert.Equal(mandant.User.ID, Sperre(mandant.Db, "einkaufbeleg", "BelegID", beleg.ID));
				form.Close();
			}
			Assert.Equal(0L, Sperre(mandant.Db, "einkaufbeleg", "BelegID", beleg.ID));
		}

		// AE2 Produktion > Fertigungsaufträge, Neu > Auftrag, a routing, Sollmenge 6, Speichern: the order stays locked while its
		// window is open; closed, it is unlocked.
		[Fact]
		public void ProductionOrderSavedAndClosedIsUnlocked()
		{
			produktion.Anmelden();
			// the order list's client set-up (units, stock, book-keeping settings) and a routing, as FertigungsauftragTests make them
			FertigungsauftragTests auftragTests = new FertigungsauftragTests(produktion);
			int techID = (int)typeof(FertigungsauftragTests).GetMethod("TechnologieAnlegen", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null)
				.Invoke(auftragTests, new object[] { "FL-" + Guid.NewGuid().ToString("N").Substring(0, 8) });
			using (FertigungsauftragFormular form = new FertigungsauftragFormular())
			{
				form.Show();
				Aufrufen(form, "NeuLagerauftrag");
				FertigungsauftragEditForm edit = Feld<System.Collections.Generic.SortedList<int, FertigungsauftragEditForm>>(form, "formList").Values[0];
				Feld<TechnologiePicker>(edit, "ucTechnologie").Technologie = new Technologie(techID);
				Feld<EinheitenControl>(edit, "ucSollmenge").Wert = 6m;
				Assert.True((bool)Aufrufen(edit, "SpeichernAusführen"));
				int id = Feld<Fertigungsauftrag>(edit, "aktAuftrag").ID;
				Assert.Equal(produktion.User.ID, Sperre(produktion.Db, "fertigungsauftrag", "AuftragID", id));
				edit.Close();
				Assert.Equal(0L, Sperre(produktion.Db, "fertigungsauftrag", "AuftragID", id));
			}
		}

		// AE3 Rechnungswesen > Einrichtung > Anlagenbuchhaltung: Bearbeiten, Betrag GWG 800 -> 900, window X: nothing is
		// stored and no lock stays.
		[Fact]
		public void FixedAssetSetupClosedInEditModeLeavesNoLock()
		{
			mandant.Db.nonquery("DELETE FROM abuparameter");
			mandant.Db.InsertValues("abuparameter", new Parameter("AbuParameterID", 1), new Parameter("fpBetragGwg", 800m), new Parameter("VersionHash", 1));
			FieldInfo einmal = typeof(AnlagenBuchhaltung.AbuEinrichtung.AbuParameter).GetField("staticParameter", BindingFlags.Static | BindingFlags.NonPublic);
			einmal.SetValue(null, null);
			using (AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog dialog = new AnlagenBuchhaltung.AbuEinrichtung.AbuEinrichtungDialog(mandant.User))
			{
				dialog.Show();
				dialog.Bearbeiten();
				((NumericUpDown)dialog.Controls.Find("nudBetragGwG", true)[0]).Value = 900;
				dialog.Close();
			}
			einmal.SetValue(null, null);
			Assert.Equal(0L, Sperre(mandant.Db, "abuparameter", "AbuParameterID", 1));
			Assert.Equal(800m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpBetragGwg FROM abuparameter")));
		}
	}
}
