using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using Terminal.Steuerelemente;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Interfaces;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for Produktion > Planungslisten > Agenda (036 AgendaFormTerminal): one
	/// released production order of a routing, with scheduled work steps, made from the shipped schema.
	/// </summary>
	public sealed class AgendaFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_agenda");
		// the production set-up is read once per process (first loader's connection): this client reads its own, and leaves none behind
		private static readonly FieldInfo ppsEinrichtung = typeof(PPS.Einrichtung.PPSEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic);

		public AgendaFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			Anmelden();
			ppsEinrichtung.SetValue(null, null);
			DateTime heute = Db.GetDate();
			int werk = Db.InsertValues_ID("werkbereich", new Parameter("aWerkBereichNummer", "W1"), new Parameter("aMatchCode", "Dreherei"));
			Db.InsertValues("bereiche", new Parameter("WerkbereichID", werk), new Parameter("aBez", "Dreherei"), new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", 1));
			int tech = Db.InsertValues_ID("technologie", new Parameter("aTechnologienummer", "T-100"), new Parameter("aBezeichnung", "Welle"));
			Db.InsertValues("varianten", new Parameter("TechnologieID", tech), new Parameter("aBeschr", "Welle 20 mm"), new Parameter("aArtikelNummer2", "W-20"));
			AuftragID = Auftrag("4711", tech, FertigungsauftragStatus.Eingesteuert.ID);
			Schritt(AuftragID, "10", "Drehen", werk, 0, heute, heute.AddDays(1));
			Schritt(AuftragID, "20", "Entgraten", werk, 0, heute.AddDays(-6), heute.AddDays(-5));
			Schritt(AuftragID, "30", "Prüfen", werk, PPS.Fertigungsaufträge.Enum.ArbeitsgangStatus.Fertiggestellt.ID, heute, heute.AddDays(1));
			// an order not yet released: its step stays off the agenda
			Schritt(Auftrag("4712", tech, FertigungsauftragStatus.Erstellt.ID), "10", "Sägen", werk, 0, heute, heute.AddDays(1));
		}

		public User User { get; private set; }

		public DB_Connection Db => User.Datenbankverbindung;

		public int AuftragID { get; }

		private int Auftrag(string nummer, int tech, int status)
		{
			return Db.InsertValues_ID("fertigungsauftrag", new Parameter("aAuftragNummer", nummer), new Parameter("TechnologieID", tech),
				new Parameter("OriginalTechnologieID", tech), new Parameter("eArt", FertigungsauftragArt.Kundenauftrag.ID), new Parameter("eStatus", status),
				new Parameter("aZeichnungsNummer", "Z-" + nummer), new Parameter("fpSollmenge", 50m));
		}

		/// <summary>A work step of the order, scheduled (fine scheduling) from start to end.</summary>
		private void Schritt(int auftrag, string nummer, string bezeichnung, int werk, int status, DateTime start, DateTime ende)
		{
			int ag = Db.InsertValues_ID("arbeitsgang", new Parameter("aArbeitsgangnummer", "AG-" + bezeichnung), new Parameter("aBezeichnung", bezeichnung),
				new Parameter("WerkbereichID", werk));
			int fap = Db.InsertValues_ID("fertigungsauftragsposition", new Parameter("AuftragID", auftrag), new Parameter("KomponentenID", ag),
				new Parameter("eTyp", FAPositionsTyp.Arbeitsgang.ID), new Parameter("aPositionsNummer", nummer), new Parameter("eStatus", status),
				new Parameter("fpSollmenge", 50m), new Parameter("fpIstmenge", 0m));
			Db.InsertValues("terminierterag", new Parameter("auftragid", auftrag), new Parameter("fapid", fap),
				new Parameter("dateStart", start), new Parameter("dateEnde", ende));
		}

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			ppsEinrichtung.SetValue(null, null);
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class AgendaTests : IClassFixture<AgendaFixture>
	{
		private readonly AgendaFixture mandant;

		public AgendaTests(AgendaFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		private static T Feld<T>(object form, string name)
		{
			return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		/// <summary>The rows of the agenda's list (blank separator rows left out): AG-Nummer, AG-Bezeichnung, FA-Nummer.</summary>
		private static ListViewItem[] Zeilen(AgendaFormTerminal form)
		{
			return Feld<ListView>(form, "lvAgenda").Items.Cast<ListViewItem>().Where(i => i.Tag != null).ToArray();
		}

		// Produktion > Planungslisten > Agenda: the agenda opens and lists the released order's work step scheduled in
		// today's range, with order number, routing, work area and quantity; a finished step and an unreleased order's
		// step are not listed. Its overview (the row's activation) lists the order's work steps.
		[Fact]
		public void AgendaListsTheScheduledWorkStepOfAReleasedOrder()
		{
			using (AgendaFormTerminal form = new AgendaFormTerminal())
			{
				form.Show();
				Application.DoEvents();
				ListViewItem[] zeilen = Zeilen(form);
				ListViewItem zeile = Assert.Single(zeilen);
				Assert.Equal(mandant.AuftragID, (int)zeile.Tag);
				Assert.Equal(FertigungsauftragArt.Kundenauftrag.Kürzel + " 4711", zeile.SubItems[0].Text);
				Assert.Contains(zeile.SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "Drehen");
				Assert.Contains(zeile.SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "T-100");
				Assert.Contains(zeile.SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "Dreherei");
				Assert.Contains(zeile.SubItems.Cast<ListViewItem.ListViewSubItem>(), s => s.Text == "10");
			}
			using (var dlg = new PPS.Planung.Kapazitätsplanung.Grobterminierung.Controls.UebersichtDialog(mandant.AuftragID, true))
			{
				ListView lv = (ListView)dlg.Controls.Find("lvArbeitsgänge", true)[0];
				Assert.Equal(new[] { "Drehen", "Entgraten", "Prüfen" }, lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray());
			}
		}

		// Überfällige Arbeitsgänge: a step that ended before the range comes in only with the button down, in red;
		// the step of the range stays black.
		[Fact]
		public void OverdueStepIsListedInRedOnlyWhenAsked()
		{
			using (AgendaFormTerminal form = new AgendaFormTerminal())
			{
				form.Show();
				Application.DoEvents();
				Assert.DoesNotContain(Zeilen(form), z => z.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == "Entgraten"));
				Feld<CheckBox>(form, "cbUeberfällig").Checked = true;
				ListViewItem[] zeilen = Zeilen(form);
				Assert.Equal(2, zeilen.Length);
				ListViewItem überfällig = zeilen.Single(z => z.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == "Entgraten"));
				Assert.Equal(System.Drawing.Color.Red, überfällig.ForeColor);
				Assert.NotEqual(System.Drawing.Color.Red, zeilen.Single(z => z != überfällig).ForeColor);
			}
		}

		// The order search field: "f 4711" finds the order by its number without the kind's letter; another number
		// empties the list.
		[Fact]
		public void OrderSearchFiltersTheList()
		{
			using (AgendaFormTerminal form = new AgendaFormTerminal())
			{
				form.Show();
				Application.DoEvents();
				TextBox tb = Feld<TextBox>(form, "tbAuftrag");
				tb.Text = "9999";
				Assert.Empty(Zeilen(form));
				tb.Text = "f 4711";
				Assert.Single(Zeilen(form));
			}
		}
	}
}
