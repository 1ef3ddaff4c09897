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
	/// The record lock of a document, a production order and the fixed-asset set-up is given back when their
	/// window closes, and Personal > Einrichtung keeps what was typed when an absence type is added.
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

		// Verkauf > Verkaufsbelege: a delivery note opened (its form locks it where the right to edit is given: by hand, the
		// licence's part; without it the form takes no lock) and closed without a change leaves it unlocked.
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
				// the right to edit given by hand (the role's, without the licence type), the document loaded with it
				new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet(form.PermSet.Rolle, CallaTia.LizenzTyp.Init, false, form);
				form.Laden(BelegController.BelegLaden(beleg.ID));
				form.Show();
				Application.DoEvents();
				Assert.Equal(mandant.User.ID, Sperre(mandant.Db, "einkaufbeleg", "BelegID", beleg.ID));
				// closed in the edit mode, the form asks whether the empty document is to be deleted: No
				using (Timer nein = new Timer { Interval = 100 })
				{
					nein.Tick += delegate
					{
						foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
							box.DialogResult = DialogResult.No;
					};
					nein.Start();
					form.Close();
				}
			}
			Assert.Equal(0L, Sperre(mandant.Db, "einkaufbeleg", "BelegID", beleg.ID));
		}

		// Produktion > Fertigungsaufträge, Neu > Auftrag, a routing, Sollmenge 6, Speichern: the order stays locked while its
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

		// Rechnungswesen > Einrichtung > Anlagenbuchhaltung: Bearbeiten, Betrag GWG 800 -> 900, window X: nothing is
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
				LizenzMaskenTests.RechtGeben(dialog);
				dialog.Show();
				dialog.Bearbeiten();
				((NumericUpDown)dialog.Controls.Find("nudBetragGwG", true)[0]).Value = 900;
				dialog.Close();
			}
			einmal.SetValue(null, null);
			Assert.Equal(0L, Sperre(mandant.Db, "abuparameter", "AbuParameterID", 1));
			Assert.Equal(800m, Convert.ToDecimal(mandant.Db.getScalar("SELECT fpBetragGwg FROM abuparameter")));
		}

		// Personal > Einrichtung: Bearbeiten, "verfallen am" typed 30.12., an absence type added (its dialog cancelled):
		// the typed date stays and Speichern stores it.
		[Fact]
		public void StaffSetupKeepsTypedDateWhenAnAbsenceTypeIsAdded()
		{
			DateTime gespeichert = new DateTime(DateTime.Today.Year + 1, 12, 31), getippt = gespeichert.AddDays(-1);
			mandant.Db.nonquery("DELETE FROM personaleinrichtung");
			// the first monthly and yearly closing a new client has (erster_mandant.sql)
			if (Convert.ToInt32(mandant.Db.getScalar("SELECT COUNT(*) FROM pmonatsabschluss")) == 0)
			{
				mandant.Db.InsertValues("pmonatsabschluss", new Parameter("PMonatsabschlussID", 0), new Parameter("Jahr", 0), new Parameter("Monat", "0"));
				mandant.Db.InsertValues("ujahresabschluss", new Parameter("UJahresabschlussID", 0), new Parameter("Jahr", 0));
			}
			mandant.Db.InsertValues("personaleinrichtung", new Parameter("EinrichtungID", 1), new Parameter("bVerfallRest", true), new Parameter("dateVerfall", gespeichert));
			typeof(PersonalModul.PersonalEinrichtung.PersonalEinrichtung).GetField("personaleinrichtung", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			using (Timer abbrechen = new Timer { Interval = 100 })
			using (PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog dialog = new PersonalModul.PersonalEinrichtung.PersonalEinrichtungDialog(mandant.User, true))
			{
				abbrechen.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.OfType<PersonalModul.PersonalEinrichtung.Fehlzeitart.FehlzeitartDialog>().ToList())
						f.DialogResult = DialogResult.Cancel;
				};
				dialog.Show();
				ZephirDatePicker verfall = Feld<ZephirDatePicker>(dialog, "ucdateVerfallen");
				verfall.ZephirValue = new ZephirDate(getippt);
				abbrechen.Start();
				Aufrufen(dialog, "FehlzeitartNeu");
				Assert.Equal(getippt, verfall.ZephirValue.Date);
				Assert.True((bool)Aufrufen(dialog, "SpeichernAusführen"));
			}
			Assert.Equal(getippt, Convert.ToDateTime(mandant.Db.getScalar("SELECT dateVerfall FROM personaleinrichtung")));
		}
	}
}
