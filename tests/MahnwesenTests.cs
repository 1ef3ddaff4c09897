using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Rechnungswesen > Mahnwesen > Kunden / Lieferanten (MahnwesenModul.MahnwesenFormular) on a client of FiBuMandant with
	/// one customer and one overdue open invoice item.
	/// </summary>
	public class MahnwesenTests
	{
		private sealed class Mahnmandant : IDisposable
		{
			public readonly FiBuMandant M = new FiBuMandant();
			public readonly User User;
			public readonly int KundenID, OPID;

			public Mahnmandant(bool vorschlag, GeschäftspartnerTyp typ = null)
			{
				M.Db.Conn.nonquery("UPDATE fibuparameter SET bEingerichtet=1, MaxMahnStufe=3");
				M.Db.Conn.InsertValues("anschrift", new Parameter("AnschriftID", 1), new Parameter("aOrt", "Karlsruhe"));
				M.Db.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"),
					new Parameter("fpKurs", 1m), new Parameter("NachkommaStellen", 2));
				M.Db.Conn.nonquery("UPDATE mandant SET AnschriftID=1, WaehrungID=1, SprachID=1");
				M.Db.Conn.nonquery("UPDATE user SET blobRollenRechte=?", new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0xFF, 256).ToArray()));
				KundenID = M.Db.Conn.InsertValues_ID("kunden", new Parameter("Nummer", 10001), new Parameter("aFirm1", "Säumig GmbH"),
					new Parameter("eTyp", (typ ?? GeschäftspartnerTyp.Kunde).ID), new Parameter("eStatus", 1), new Parameter("AnschriftID", 1), new Parameter("WaehrungID", 1));
				OPID = M.Db.Conn.InsertValues_ID("offene_posten", new Parameter("KundenID", KundenID), new Parameter("eOPTyp", (typ == GeschäftspartnerTyp.Lieferant ? OPTyp.Gutschrift : OPTyp.Rechnung).ID),
					new Parameter("eStatus", 1), new Parameter("eZahlungsart", 0), new Parameter("aBelegNr1", "RE-4711"),
					new Parameter("dateBelegDatum", DateTime.Today.AddDays(-60)), new Parameter("dateFaelligohneSK", DateTime.Today.AddDays(-30)),
					new Parameter("fpUmsatzSoll", 119m), new Parameter("fpRestbetragSoll", 119m), new Parameter("fpKurs", 1m), new Parameter("WaehrungID", 1),
					new Parameter("MahnStufe", vorschlag ? 1 : 0), new Parameter("bMahnVorschlag", vorschlag), new Parameter("bMahnStatus", vorschlag));
				M.User.Datenbankverbindung.Close();
				User = new User(M.Db.Name, "127.0.0.1", 3306, "", "zephir_test", "zephir_test");
				Zurücksetzen();
				// the letter texts of the levels 0 and 1, as the dunning set-up saves them
				for (int nr = 0; nr <= 1; nr++)
				{
					MahnStufe stufe = new MahnStufe(User, nr);
					stufe.MahnText[1] = @"{\rtf1 Bitte begleichen Sie den offenen Betrag.}";
					stufe.Save();
				}
			}

			public static void Zurücksetzen()
			{
				foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel), typeof(MahnwesenEinrichtung) })
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
						if (!f.IsLiteral && !f.IsInitOnly)
							f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
			}

			public void Dispose()
			{
				Zurücksetzen();
				User.Datenbankverbindung.Close();
				M.Dispose();
			}
		}

		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			FieldInfo f = null;
			while (f == null && t != null)
			{
				f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				t = t.BaseType;
			}
			return (T)f.GetValue(form);
		}

		private static object Aufrufen(object form, string name, params object[] args)
		{
			MethodInfo m = typeof(MahnwesenModul.MahnwesenFormular).GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
				.First(x => x.Name == name && x.GetParameters().Length == args.Length);
			return m.Invoke(form, args);
		}

		private static T PanelFeld<T>(MahnwesenModul.MahnwesenFormular form, string name)
		{
			object panel = Feld<object>(form, "ucSuchPanel");
			FieldInfo f = panel.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
			return (T)(f != null ? f.GetValue(panel) : panel.GetType().GetProperty(name).GetValue(panel));
		}

		// Job: Rechnungswesen > Mahnwesen > Kunden: the form opens on the dunning proposal, which lists the customer of
		// an overdue open item; choosing the customer lists the item.
		[Fact]
		public void OverdueItemOfCustomerIsListed()
		{
			using (Mahnmandant m = new Mahnmandant(false))
			using (MahnwesenModul.MahnwesenFormular form = new MahnwesenModul.MahnwesenFormular(m.User, GeschäftspartnerTyp.Kunde))
			{
				form.Show();
				Application.DoEvents();
				ListView kunden = PanelFeld<ListView>(form, "lvMahnvorschlagKunden");
				Assert.Contains(kunden.Items.Cast<ListViewItem>(), i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(t => t.Text == "Säumig GmbH"));
				Aufrufen(form, "MahnVorschlagAusgewählt", m.KundenID);
				ListView ops = PanelFeld<ListView>(form, "VorschlagOPListView");
				Assert.Contains(ops.Items.Cast<ListViewItem>(), i => Convert.ToInt32(i.Tag) == m.OPID);
			}
		}

		// Job: Rechnungswesen > Mahnwesen > Kunden on a client that has no dunning text stored: choosing the proposed
		// customer shows the proposal with an empty dunning text.
		[Fact]
		public void ProposalWithoutDunningTextOpens()
		{
			using (Mahnmandant m = new Mahnmandant(true))
			{
				m.M.Db.Conn.nonquery("DELETE FROM mahnstufe");
				using (MahnwesenModul.MahnwesenFormular form = new MahnwesenModul.MahnwesenFormular(m.User, GeschäftspartnerTyp.Kunde))
				{
					form.Show();
					Application.DoEvents();
					Aufrufen(form, "MahnVorschlagAusgewählt", m.KundenID);
					Assert.Equal("", Feld<RichTextBox>(form, "riMahntext").Text);
				}
			}
		}

		// Job: Rechnungswesen > Mahnwesen > Lieferanten: the supplier form lists the supplier of an overdue credit note
		// and no customer.
		[Fact]
		public void SupplierFormListsSuppliersOnly()
		{
			using (Mahnmandant m = new Mahnmandant(false, GeschäftspartnerTyp.Lieferant))
			using (MahnwesenModul.LieferantenMahnwesenFormular form = new MahnwesenModul.LieferantenMahnwesenFormular())
			{
				form.Show();
				Application.DoEvents();
				Assert.Contains(PanelFeld<ListView>(form, "lvMahnvorschlagKunden").Items.Cast<ListViewItem>(), i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(t => t.Text == "Säumig GmbH"));
			}
			using (Mahnmandant m = new Mahnmandant(false))
			using (MahnwesenModul.LieferantenMahnwesenFormular form = new MahnwesenModul.LieferantenMahnwesenFormular())
			{
				form.Show();
				Application.DoEvents();
				Assert.Empty(PanelFeld<ListView>(form, "lvMahnvorschlagKunden").Items);
			}
		}

		// An item not yet due is not proposed: the customer stays off the list and the item keeps level 0.
		[Fact]
		public void ItemNotYetDueIsNotProposed()
		{
			using (Mahnmandant m = new Mahnmandant(false))
			{
				m.M.Db.Conn.UpdateValues("offene_posten", "OPID=" + m.OPID, new Parameter("dateFaelligohneSK", DateTime.Today.AddDays(10)));
				using (MahnwesenModul.MahnwesenFormular form = new MahnwesenModul.MahnwesenFormular(m.User, GeschäftspartnerTyp.Kunde))
				{
					form.Show();
					Application.DoEvents();
					Assert.Empty(PanelFeld<ListView>(form, "lvMahnvorschlagKunden").Items);
				}
				Assert.Equal(0, Convert.ToInt32(m.M.Db.Conn.getScalar("SELECT MahnStufe FROM offene_posten WHERE OPID=" + m.OPID)));
			}
		}

		// Job: Rechnungswesen > Mahnwesen > Kunden: the dunning run on the proposal tab makes the letter for the
		// customer and raises the level of its items by one (the step after the printed letter is confirmed).
		[Fact]
		public void DunningRunRaisesLevel()
		{
			using (Mahnmandant m = new Mahnmandant(true))
			using (MahnwesenModul.MahnwesenFormular form = new MahnwesenModul.MahnwesenFormular(m.User, GeschäftspartnerTyp.Kunde))
			{
				form.Show();
				TabControl reiter = PanelFeld<TabControl>(form, "tabControl1");
				reiter.SelectedTab = PanelFeld<TabPage>(form, "tabVorschlag");
				Application.DoEvents();
				Assert.Contains(PanelFeld<ListView>(form, "lvMahnvorschlagKunden").Items.Cast<ListViewItem>(), i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(t => t.Text == "Säumig GmbH"));
				Aufrufen(form, "MahnVorschlagAusgewählt", m.KundenID);
				object vorschlag = Feld<object>(form, "aktVorschlag");
				object panel = Feld<object>(form, "ucSuchPanel");
				IList ops = (IList)panel.GetType().GetMethod("OPList", new[] { typeof(int), typeof(bool) }).Invoke(panel, new object[] { m.KundenID, true });
				MahnwesenModul.Mahnung mahnung = new MahnwesenModul.Mahnung(m.User, (MahnwesenModul.MahnVorschlag)vorschlag, ops);
				Aufrufen(form, "UpdateKundeOP", Feld<object>(form, "aktFirma"), mahnung);
				Assert.Equal(2, Convert.ToInt32(m.M.Db.Conn.getScalar("SELECT MahnStufe FROM offene_posten WHERE OPID=" + m.OPID)));
			}
		}

		// Job: Rechnungswesen > Mahnwesen > Kunden: opening the form recomputes the open items; an item deferred to a
		// date still ahead keeps its deferral flag.
		[Fact]
		public void DeferredItemKeepsDeferral()
		{
			using (Mahnmandant m = new Mahnmandant(false))
			{
				m.M.Db.Conn.UpdateValues("offene_posten", "OPID=" + m.OPID, new Parameter("bStunden", true), new Parameter("dateNeuFaellig", DateTime.Today.AddDays(10)));
				MahnwesenModul.MahnVorschlag.UpdateOP(m.User, GeschäftspartnerTyp.Kunde);
				Assert.True(Convert.ToBoolean(m.M.Db.Conn.getScalar("SELECT bStunden FROM offene_posten WHERE OPID=" + m.OPID)));
			}
		}

		// A stored proposal that is loaded and saved again keeps its contact person for dunning.
		[Fact]
		public void SavedProposalKeepsContactPerson()
		{
			using (Mahnmandant m = new Mahnmandant(true))
			{
				m.M.Db.Conn.InsertValues("anrede", new Parameter("AnredeID", 1), new Parameter("aAnrede", "Frau"));
				m.M.Db.Conn.InsertValues("titel", new Parameter("TitelID", 1), new Parameter("aTitel", ""));
				int ansp = m.M.Db.Conn.InsertValues_ID("ansprechpartner", new Parameter("KundenID", m.KundenID), new Parameter("AnschriftID", 1),
					new Parameter("AnredeID", 1), new Parameter("TitelID", 1), new Parameter("aVName", "Eva"), new Parameter("aName", "Berg"), new Parameter("Nummer", 1), new Parameter("bMahnung", 1));
				m.M.Db.Conn.InsertValues("mahnvorschlag", new Parameter("MVorschlagID", m.KundenID), new Parameter("KundenID", m.KundenID),
					new Parameter("dateAktMahn", DateTime.Today), new Parameter("dateZahlungsziel", DateTime.Today.AddDays(14)), new Parameter("dateLtzBuch", DateTime.Today),
					new Parameter("AnspID", ansp), new Parameter("AnschriftID", 1), new Parameter("Mahnstufe", 1), new Parameter("aFirma", "Säumig GmbH"),
					new Parameter("fpBetrag", 119m), new Parameter("fpZinsen", 0m), new Parameter("AnzahlOP", 1), new Parameter("fpGebuehr", 0m),
					new Parameter("bMahnstatus", true), new Parameter("aText", ""));
				MahnwesenModul.MahnVorschlag vorschlag = new MahnwesenModul.MahnVorschlag(m.User, WaWi.Geschäftspartner.Geschäftspartner.CreateGeschäftspartner(m.KundenID));
				vorschlag.QueryEditmode();
				vorschlag.Save();
				vorschlag.LeaveEditmode();
				Assert.Equal(ansp, Convert.ToInt32(m.M.Db.Conn.getScalar("SELECT AnspID FROM mahnvorschlag WHERE KundenID=" + m.KundenID)));
			}
		}
	}
}
