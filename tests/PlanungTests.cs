using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The single-part planning board's time models (Fertigungsleitstand Einzelfertigung): the time-model dialog
	/// and its day panels, on the production tests' client database.
	/// </summary>
	[Collection("Produktion")]
	public class PlanungTests
	{
		private readonly ProduktionFixture mandant;

		public PlanungTests(ProduktionFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Finden<T>(Control c, string name) where T : Control
		{
			return (T)c.Controls.Find(name, true)[0];
		}

		private static void Zeitraum(LeitstandEFZeitmodellPanel panel, int vonStunde, int bisStunde, int anzahl)
		{
			Finden<DateTimePicker>(panel, "dtpVon").Value = DateTime.Today.AddHours(vonStunde);
			Finden<DateTimePicker>(panel, "dtpBis").Value = DateTime.Today.AddHours(bisStunde);
			Finden<NumericUpDown>(panel, "nudAnzahl").Value = anzahl;
		}

		// The board's time-model dialog: a model named and given 3 workers from 8 to 16 on weekdays is saved
		// with its four day rows, the weekday's intervals read back from the database.
		[Fact]
		public void TimeModelEnteredInDialogIsSaved()
		{
			string name = "ZM" + new Random().Next(10000, 99999);
			using (LeitstandEFZeitmodellDialog dlg = new LeitstandEFZeitmodellDialog())
			{
				dlg.Show();
				dlg.Init();
				Finden<Control>(dlg, "tbBezeichnung").Text = name;
				typeof(LeitstandEFZeitmodellDialog).GetMethod("tbBezeichnung_Leave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { null, null });
				LeitstandEFZeitmodellPanel wochentag = Finden<LeitstandEFZeitmodellPanel>(dlg, "ucWochentag");
				dlg.Select(wochentag);
				Zeitraum(wochentag, 8, 16, 3);
				wochentag.Neu();
				dlg.DialogResult = DialogResult.OK;
				CancelEventArgs e = new CancelEventArgs();
				typeof(LeitstandEFZeitmodellDialog).GetMethod("OnClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { e });
				Assert.False(e.Cancel);
			}
			Assert.Equal(4L, Convert.ToInt64(mandant.Db.getScalar("SELECT COUNT(*) FROM lefzeitmodell WHERE aBezeichnung=?", new Parameter("n", name))));
			Assert.True(LEFzeitmodell.BezeichnungVorhanden(name));
			LEFzeitmodell modell;
			Assert.True(LEFzeitmodell.GetLEFzeitmodell(name, out modell));
			string zeiten = Convert.ToString(mandant.Db.getScalar(
				"SELECT GROUP_CONCAT(CONCAT(e.anfangMinute, '-', e.endeMinute, ':', e.anzahl) ORDER BY e.anfangMinute SEPARATOR ';') FROM lefzeitmodelleintrag e JOIN lefzeitmodell m ON m.LEFzeitmodellID=e.LEFzeitmodellID WHERE m.aBezeichnung=? AND m.eTyp=?",
				new Parameter("n", name), new Parameter("t", (int)LEFzeitmodellTyp.WOCHENTAG)));
			Assert.Equal("0-480:0;480-960:3;960-0:0", zeiten);
		}

		// A model without a name is not saved: the dialog refuses to close with OK.
		[Fact]
		public void TimeModelWithoutNameIsRefused()
		{
			using (LeitstandEFZeitmodellDialog dlg = new LeitstandEFZeitmodellDialog())
			{
				dlg.Show();
				dlg.Init();
				Assert.True(Finden<LeitstandEFZeitmodellPanel>(dlg, "ucWochentag").Protected);
				dlg.DialogResult = DialogResult.OK;
				CancelEventArgs e = new CancelEventArgs();
				typeof(LeitstandEFZeitmodellDialog).GetMethod("OnClosing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { e });
				Assert.True(e.Cancel);
			}
		}

		// The day's intervals stay gap-free: an overlapping interval splits the day, one with the neighbours' count
		// merges with them, and deleting an interval gives its span back to the one before.
		[Fact]
		public void DayIntervalsAreSplitAndMerged()
		{
			LEFzeitmodellTag tag = new LEFzeitmodellTag();
			using (Form f = new Form())
			using (LeitstandEFZeitmodellPanel panel = new LeitstandEFZeitmodellPanel())
			{
				f.Controls.Add(panel);
				f.Show();
				panel.LefZeitmodellTag = tag;
				Zeitraum(panel, 8, 16, 3);
				panel.Neu();
				Assert.Equal(new[] { "0-8:0", "8-16:3", "16-24:0" }, Intervalle(tag));
				Zeitraum(panel, 12, 20, 3);
				panel.Neu();
				Assert.Equal(new[] { "0-8:0", "8-20:3", "20-24:0" }, Intervalle(tag));
				ListView lv = Finden<ListView>(panel, "lvZeiten");
				lv.Items[1].Selected = true;
				Assert.True(panel.LöschenEnabled);
				panel.Löschen();
				Assert.Equal(new[] { "0-24:0" }, Intervalle(tag));
			}
		}

		// A validity period saved inside another model's period splits that one: it keeps the days before and after.
		[Fact]
		public void ValidityInsideAnotherPeriodSplitsIt()
		{
			foreach (string name in new[] { "GueltigA", "GueltigB" })
				mandant.Db.nonquery("INSERT INTO lefzeitmodell (aBezeichnung, eTyp) VALUES (?, ?)", new Parameter("n", name), new Parameter("t", (int)LEFzeitmodellTyp.WOCHENTAG));
			try
			{
				Gültigkeit("GueltigA", new DateTime(2091, 1, 1), new DateTime(2091, 12, 31));
				Gültigkeit("GueltigB", new DateTime(2091, 6, 1), new DateTime(2091, 6, 30));
				Assert.Equal("GueltigA 2091-01-01 2091-05-31;GueltigB 2091-06-01 2091-06-30;GueltigA 2091-07-01 2091-12-31", Convert.ToString(mandant.Db.getScalar(
					"SELECT GROUP_CONCAT(CONCAT_WS(' ', aLEFzeitmodellBezeichnung, DATE(dateVon), DATE(dateBis)) ORDER BY dateVon SEPARATOR ';') FROM lefzeitmodellgueltigkeit WHERE aLEFzeitmodellBezeichnung LIKE 'Gueltig_'")));
			}
			finally
			{
				mandant.Db.nonquery("DELETE FROM lefzeitmodellgueltigkeit WHERE aLEFzeitmodellBezeichnung LIKE 'Gueltig_'");
				mandant.Db.nonquery("DELETE FROM lefzeitmodell WHERE aBezeichnung LIKE 'Gueltig_'");
			}
		}

		private static void Gültigkeit(string name, DateTime von, DateTime bis)
		{
			Type typ = typeof(LEFzeitmodell).Assembly.GetType(typeof(LEFzeitmodell).Namespace + ".LEFzeitmodellGueltigkeit");
			object gültigkeit = Activator.CreateInstance(typ);
			LEFzeitmodell modell;
			LEFzeitmodell.GetLEFzeitmodell(name, out modell);
			typ.GetProperty("Bis").SetValue(gültigkeit, bis);
			typ.GetProperty("Von").SetValue(gültigkeit, von);
			typ.GetProperty("LEFzeitmodell").SetValue(gültigkeit, modell);
			Assert.True((bool)typ.GetMethod("Save").Invoke(gültigkeit, null));
		}

		private static string[] Intervalle(LEFzeitmodellTag tag)
		{
			return tag.Select(a => a.von.Hour + "-" + (a.bis.Date > a.von.Date ? 24 : a.bis.Hour) + ":" + a.Anzahl).ToArray();
		}
	}
}
