using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DatabaseLibrary;
using FiBuModul.Buchungsperiode;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// One client of FiBuMandant (chart SKR 03) with the tax rates 7 and 19 set up and one output-tax key of
	/// 19 % (another chart's 7 % key beside it); each test logs this client in again.
	/// </summary>
	public sealed class FinanzRestFixture : IDisposable
	{
		public readonly FiBuMandant M = new FiBuMandant();

		public FinanzRestFixture()
		{
			M.Db.Conn.InsertValues("steuersatz", new Parameter("fpSatz", 19m));
			M.Db.Conn.InsertValues("steuersatz", new Parameter("fpSatz", 7m));
			M.Db.Conn.InsertValues("steuerschluessel", new Parameter("Nummer", 3), new Parameter("aBezeichnung", "Umsatzsteuer 19%"),
				new Parameter("eSchluesselart", SchlüsselArt.Mehrwertsteuer.ID), new Parameter("fpSteuersatz", 19m), new Parameter("SKRNummer", SachKontoRahmen.SKR03.ID));
			M.Db.Conn.InsertValues("steuerschluessel", new Parameter("Nummer", 2), new Parameter("aBezeichnung", "Umsatzsteuer 7% (SKR 04)"),
				new Parameter("eSchluesselart", SchlüsselArt.Mehrwertsteuer.ID), new Parameter("fpSteuersatz", 7m), new Parameter("SKRNummer", SachKontoRahmen.SKR04.ID));
		}

		public User User => M.User;

		/// <summary>Makes this client's user User.Current again and drops the FiBu statics of earlier clients.</summary>
		public void Anmelden()
		{
			if (User.Current != M.User)
				typeof(User).GetField("current", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, M.User);
			foreach (Type t in new[] { typeof(FiBuParameter), typeof(BuchungPeriode), typeof(Steuerschlüssel) })
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly)
						f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}

		public void Dispose()
		{
			M.Dispose();
		}
	}

	public class FinanzRestTests : IClassFixture<FinanzRestFixture>
	{
		private readonly FinanzRestFixture fx;

		public FinanzRestTests(FinanzRestFixture Fixture)
		{
			fx = Fixture;
			fx.Anmelden();
			fx.M.Db.Conn.nonquery("DELETE FROM skraktualisierung");
			fx.M.Db.Conn.nonquery("DELETE FROM skraktualisierung_hinweise");
		}

		// Job: Datei > Dienste > Sachkontenrahmen aktualisieren

		[Fact]
		public void ChartUpdateIsRecordedAndFindsTheMissingTaxKeysOfItsChart()
		{
			using (SKRAktualisierungFormular form = new SKRAktualisierungFormular(fx.User))
			{
				List<string> fehlend = form.Durchführen("Kontenrahmen 2026", 2026);

				// 19 % output tax stands for SKR 03; the 7 % output key of SKR 04 does not count
				Assert.Equal(new[] { "7;M", "7;V", "19;V" }, fehlend.OrderBy(s => s.Length).ThenBy(s => s).ToArray());
				Assert.Equal("Kontenrahmen 2026", form.AktualisierungenListView.Items[0].Text);
				Assert.Equal(2026, Convert.ToInt32(fx.M.Db.Conn.getScalar("SELECT Jahr FROM skraktualisierung WHERE Bezeichnung='Kontenrahmen 2026'")));
			}
		}

		[Fact]
		public void ChartUpdateWithoutNameIsRefused()
		{
			using (SKRAktualisierungFormular form = new SKRAktualisierungFormular(fx.User))
			{
				Assert.Throws<ApplicationException>(() => form.Durchführen("", 2026));
				Assert.Equal(0, Convert.ToInt32(fx.M.Db.Conn.getScalar("SELECT COUNT(*) FROM skraktualisierung")));
			}
		}

		[Fact]
		public void MissingTaxKeysAreKeptAsNoticesOnceAndListed()
		{
			using (SKRSteuerschlüsselEinfügeDlg dlg = new SKRSteuerschlüsselEinfügeDlg(fx.User))
			{
				Assert.Equal(3, dlg.FehlendeSteuerschlüssel.Count);
				dlg.schließen();
				dlg.schließen();
			}
			Assert.Equal(3, Convert.ToInt32(fx.M.Db.Conn.getScalar("SELECT COUNT(*) FROM skraktualisierung_hinweise WHERE SkrAktualisierungID=0")));

			using (SKRAktualisierungHinweiseDlg dlg = new SKRAktualisierungHinweiseDlg(fx.User))
			{
				Assert.Equal(3, dlg.HinweiseListView.Items.Count);
				Hinweise h = (Hinweise)dlg.HinweiseListView.Items[0].Tag;
				Assert.Equal("Steuerschlüssel", h.name);
				Assert.Null(h.aktualisierung);
				h.löschen(h.id);
			}
			Assert.Equal(2, Convert.ToInt32(fx.M.Db.Conn.getScalar("SELECT COUNT(*) FROM skraktualisierung_hinweise")));
		}

		[Fact]
		public void NoticeOfAnUpdateShowsItsNameAndYear()
		{
			SKRAktualisierung a = SKRAktualisierung.Anlegen(fx.User, "Kontenrahmen 2027", 2027);
			Hinweise neu = new Hinweise { name = "Konto 1590", erklärung = "neu angelegt", aktualisierung = a };
			neu.Speichern();

			using (SKRAktualisierungHinweiseDlg dlg = new SKRAktualisierungHinweiseDlg(fx.User))
			{
				string spalte = dlg.HinweiseListView.Items[0].SubItems[3].Text;
				Assert.StartsWith("Kontenrahmen 2027", spalte);
				Assert.EndsWith("2027", spalte);
			}
		}
			// Job: Rechnungswesen > Kassenbuchung, its search panel: the open sheets of the chosen cash book, all of them
		// with "Alle", and the entries of the chosen sheet.

		[Fact]
		public void CashSheetSearchListsOpenSheetsAndWithAllTheBookedOneToo()
		{
			int jahrID = Convert.ToInt32(fx.M.Db.Conn.getScalar("SELECT GeschaeftsJahrID FROM fibuparameter"));
			int buchID = fx.M.Db.Conn.InsertValues_ID("kassenbuch", new Parameter("Nummer", 7), new Parameter("aBezeichnung", "Nebenkasse"),
				new Parameter("JahrID", jahrID));
			fx.M.Db.Conn.InsertValues("kassenblatt", new Parameter("KassenbuchID", buchID), new Parameter("Nummer", 1), new Parameter("aBezeichnung", "Januar"),
				new Parameter("bVerbucht", true), new Parameter("bAbgeschlossen", true), new Parameter("dateEroeffnet", new DateTime(2026, 1, 2)));
			int offen = fx.M.Db.Conn.InsertValues_ID("kassenblatt", new Parameter("KassenbuchID", buchID), new Parameter("Nummer", 2),
				new Parameter("aBezeichnung", "Februar"), new Parameter("dateEroeffnet", new DateTime(2026, 2, 2)));

			using (BuchungModul.KassenblattFormular form = new BuchungModul.KassenblattFormular(fx.User))
			{
				form.Show();
				form.Kassenbuch = new ReWeModul.Kassenbuch.Kassenbuch(fx.User, buchID);
				BuchungModul.KassenblattSuchPanel panel = Feld<BuchungModul.KassenblattSuchPanel>(form, "ucSuchPanel");
				Assert.Equal(new[] { offen }, panel.KassenblattListView.Items.Cast<System.Windows.Forms.ListViewItem>().Select(i => (int)i.Tag).ToArray());

				Feld<System.Windows.Forms.CheckBox>(panel, "cbAlle").Checked = true;
				Assert.Equal(2, panel.KassenblattListView.Items.Count);
				Assert.Equal("Gebucht", panel.KassenblattListView.Items[0].SubItems[7].Text);
			}
		}

		private static T Feld<T>(object o, string name)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null)
					return (T)f.GetValue(o);
			}
			throw new MissingFieldException(o.GetType().Name, name);
		}
	}
}
