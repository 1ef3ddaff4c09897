using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.ImportExport.Kardex;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// A client database of its own for the record locks: tools and worker groups, made from the
	/// shipped schema, with the test account logged in and a second account that can hold a lock.
	/// </summary>
	public sealed class DatensatzsperreFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_sperre");

		public DatensatzsperreFixture()
		{
			datenbank.Conn.InsertValues("user", new Parameter("aUserName", "zephir_test"));
			ZweiterID = datenbank.Conn.InsertValues_ID("user", new Parameter("aUserName", "meier"), new Parameter("aVName", "Anna"), new Parameter("aName", "Meier"));
			datenbank.Conn.InsertValues("waehrung", new Parameter("WaehrungID", 1), new Parameter("aWaehrung", "Euro"), new Parameter("aKuerzel", "EUR"), new Parameter("fpKurs", 1), new Parameter("NachkommaStellen", 2), new Parameter("dateAktDatum", DateTime.Today), new Parameter("dateRefDatum", DateTime.Today));
			datenbank.Conn.InsertValues("mandant", new Parameter("MandID", 1), new Parameter("aFirm1", "Sperre-Test"), new Parameter("SprachID", 1), new Parameter("WaehrungID", 1));
			// the roots of the type trees of tools (2) and worker groups (7)
			foreach (int typ in new[] { 2, 7 })
				datenbank.Conn.InsertValues("strukturtyp", new Parameter("StrukturTypID", typ), new Parameter("aBezeichnung", "Typ " + typ),
					new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", typ), new Parameter("bLoeschsperre", true));
			datenbank.Conn.InsertValues("werkbereich", new Parameter("WerkBereichID", 1), new Parameter("aWerkBereichNummer", "W1"), new Parameter("aMatchCode", "Werk"),
				new Parameter("dateErstelltAm", DateTime.Today), new Parameter("bStandardwerkbereich", true));
			datenbank.Conn.InsertValues("bereiche", new Parameter("WerkbereichID", 1), new Parameter("aBez", "Werk"), new Parameter("lft", 1), new Parameter("rgt", 2), new Parameter("root", 1));
			// the helper store with the consignment area's default place the store search needs (erster_mandant.sql)
			datenbank.Conn.InsertValues("lagerort", new Parameter("LagerOrtID", 1), new Parameter("aNummer", "0"), new Parameter("aBez", "Hilfslager"), new Parameter("eTyp", -1));
			datenbank.Conn.InsertValues("lagerbereich", new Parameter("LagerbereichID", 203), new Parameter("LagerOrtID", 1), new Parameter("aNummer", "7"),
				new Parameter("eTyp", LagerTyp.Lieferantenkonsignationslager.ID));
			datenbank.Conn.InsertValues("lagerplatz", new Parameter("LagerplatzID", 203), new Parameter("LagerbereichID", 203), new Parameter("LagerortID", 1), new Parameter("bDefault", true));
			Anmelden();
		}

		public User User { get; private set; }

		public int ZweiterID { get; private set; }

		/// <summary>Makes the test account of this client User.Current again (another test class may have logged in since).</summary>
		public void Anmelden()
		{
			if (User == null || User.Current != User)
				User = new User(datenbank.Name, Datenbank.Server, Datenbank.Port, "", Datenbank.Benutzer, Datenbank.Passwort);
		}

		public void Dispose()
		{
			User.Datenbankverbindung.Close();
			datenbank.Dispose();
		}
	}

	public class DatensatzsperreTests : IClassFixture<DatensatzsperreFixture>
	{
		private readonly DatensatzsperreFixture mandant;

		public DatensatzsperreTests(DatensatzsperreFixture Mandant)
		{
			mandant = Mandant;
			mandant.Anmelden();
		}

		/// <summary>A new tool with the subtype and plant area the tool mask sets before saving.</summary>
		private static PPS.Ressourcen.Werkzeug.Werkzeug NeuesWerkzeug()
		{
			PPS.Ressourcen.Werkzeug.Werkzeug wz = new PPS.Ressourcen.Werkzeug.Werkzeug();
			wz.UnterTyp = new WindowsControlLibrary.Strukturen.Struktur(User.Current, (int)WindowsControlLibrary.Strukturen.StrukturTyp.Werkzeuge);
			wz.Werkbereich = PPS.Organisationseinheiten.Werkbereich.GetStandardwerkbereich();
			return wz;
		}

		// Produktion > Ressourcen > Werkzeuge: a tool, reloaded after taking the lock, keeps it: it saves, is
		// reloaded free, and is taken into edit mode and saved again.
		[Fact]
		public void ToolIsEditedSavedReloadedAndEditedAgain()
		{
			PPS.Ressourcen.Werkzeug.Werkzeug wz = NeuesWerkzeug();
			Assert.True(wz.Editiermodus);
			wz.Bezeichnung = "Bohrer";
			wz.Save();
			wz.LeaveEditmode();

			PPS.Ressourcen.Werkzeug.Werkzeug gelesen = new PPS.Ressourcen.Werkzeug.Werkzeug(wz.ID);
			Assert.Equal("Bohrer", gelesen.Bezeichnung);
			Assert.False(gelesen.Editiermodus);
			Assert.False(gelesen.QueryEditmode());
			Assert.True(gelesen.Editiermodus);
			gelesen.Bezeichnung = "Fräser";
			gelesen.Save();
			gelesen.LeaveEditmode();

			Assert.Equal("Fräser", new PPS.Ressourcen.Werkzeug.Werkzeug(wz.ID).Bezeichnung);
		}

		// Produktion > Ressourcen > Arbeitskraftgruppen: the same for a worker group.
		[Fact]
		public void WorkerGroupIsEditedSavedReloadedAndEditedAgain()
		{
			PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe gruppe = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe();
			Assert.True(gruppe.Editiermodus);
			gruppe.Bezeichnung = "Frühschicht";
			gruppe.Save();
			gruppe.LeaveEditmode();

			PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe gelesen = new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe(gruppe.ID);
			Assert.Equal("Frühschicht", gelesen.Bezeichnung);
			Assert.False(gelesen.Editiermodus);
			Assert.False(gelesen.QueryEditmode());
			gelesen.Bezeichnung = "Spätschicht";
			gelesen.Save();
			gelesen.LeaveEditmode();

			Assert.Equal("Spätschicht", new PPS.Ressourcen.Mitarbeiter.ArbeitskraftGruppe(gruppe.ID).Bezeichnung);
		}

		// Rule: while a second user holds the tool's lock, edit mode is refused with his name and the tool cannot
		// be saved; once he has saved and left it, the tool is taken into edit mode and reloaded (true).
		[Fact]
		public void SecondUsersLockRefusesEditMode()
		{
			PPS.Ressourcen.Werkzeug.Werkzeug wz = NeuesWerkzeug();
			wz.Save();
			wz.LeaveEditmode();
			PPS.Ressourcen.Werkzeug.Werkzeug gelesen = new PPS.Ressourcen.Werkzeug.Werkzeug(wz.ID);
			DataRowLocker fremd = new DataRowLocker(new User(mandant.User, mandant.ZweiterID), "RessourcenHeader", "RessourcenHeaderID", gelesen.RessourcenHeaderID);
			Assert.False(fremd.QueryEditmode());

			ApplicationException ex = Assert.Throws<ApplicationException>(() => gelesen.QueryEditmode());
			Assert.Contains("Anna Meier", ex.Message);
			Assert.False(new PPS.Ressourcen.Werkzeug.Werkzeug(wz.ID).Editiermodus);
			Assert.Throws<ApplicationException>(() => gelesen.Save());

			fremd.Modify_and_LeaveEditmode();
			Assert.True(gelesen.QueryEditmode());
		}

		// Produktion > Ressourcen > Werkzeuge, Löschen: the tool's detail row and its image go with it.
		[Fact]
		public void DeletedToolLeavesNoDetailOrImageRow()
		{
			PPS.Ressourcen.Werkzeug.Werkzeug wz = NeuesWerkzeug();
			wz.Save();
			wz.LeaveEditmode();
			DB_Connection db = mandant.User.Datenbankverbindung;
			db.InsertValues("werkzeug_bild", new Parameter("WerkzeugID", wz.ID));
			string detail = db.gettext("SELECT DetailID FROM werkzeug WHERE WerkzeugID=@id", new Parameter("id", wz.ID));

			new PPS.Ressourcen.Werkzeug.Werkzeug(wz.ID).Delete();

			Assert.Equal("0", db.gettext("SELECT COUNT(*) FROM werkzeug_bild WHERE WerkzeugID=@id", new Parameter("id", wz.ID)));
			Assert.Equal("0", db.gettext("SELECT COUNT(*) FROM ressourcendetaildatensatz WHERE RessourcenDetailID=@id", new Parameter("id", detail)));
		}

		private static T Feld<T>(object form, string name)
		{
			Type t = form.GetType();
			while (t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
				t = t.BaseType;
			return (T)t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		private static void Aufrufen(object form, string name, params object[] args)
		{
			Type t = form.GetType();
			while (t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
				t = t.BaseType;
			t.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args.Length == 0 ? null : args);
		}

		// Lager > Bestandsabgleich Kardex > Einrichtung, whose Speicherabfrage answers without asking: a lock of
		// the user left by an earlier session does not stop Bearbeiten, the mask closed in edit mode leaves no lock and no
		// change, and reopened, Bearbeiten works again.
		[Fact]
		public void KardexSetupClosedInEditModeIsEditedAgain()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			db.nonquery("DELETE FROM postgresqlverbindung");
			db.InsertValues("postgresqlverbindung", new Parameter("PostgresqlverbindungID", MsSQLEinrichtung.MsSQL_EinrichtungID),
				new Parameter("VersionHash", ((ulong)(uint)mandant.User.ID << 32) | 1));
			// a new start of the program: the set-up is read anew
			typeof(MsSQLEinrichtung).GetField("einrichtung", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			for (int i = 0; i < 2; i++)
			{
				using (MsSQLEinrichtungsFormular form = new MsSQLEinrichtungsFormular(mandant.User))
				{
					form.Show();
					Aufrufen(form, "BearbeitenAusführen");
					Assert.True(form.IstImEditiermodus);
					Control passwort = Feld<Control>(form, "tbPasswort");
					passwort.Focus();
					passwort.Text = "geheim";
					form.Close();
				}
				Assert.Equal(0L, Convert.ToInt64(db.getScalar("SELECT VersionHash >> 32 FROM postgresqlverbindung")));
				// the typed password is discarded: the shared set-up reopens without changes (Speichern off)
				Assert.False(MsSQLEinrichtung.GetEinrichtung().Modified);
			}
		}

		// Lager > Lager: a store another user saved since the mask loaded it is not saved over: Speichern is
		// refused with a message, the mask shows the stored values, and the other user's street stays.
		[Fact]
		public void StoreSavedMeanwhileIsNotSavedOver()
		{
			DB_Connection db = mandant.User.Datenbankverbindung;
			int anschrift = db.InsertValues_ID("anschrift", new Parameter("aStrasse", "Industriestr. 7"));
			int id = db.InsertValues_ID("lagerort", new Parameter("AnschriftID", anschrift), new Parameter("aNummer", "7"),
				new Parameter("aBez", "Lager Nord"), new Parameter("eTyp", 1), new Parameter("VersionHash", 1));
			using (LagerFormular form = new LagerFormular())
			using (Timer timer = new Timer { Interval = 100 })
			{
				string gezeigt = null;
				timer.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						gezeigt = Meldungen.Text(box);
						box.Close();
					}
				};
				form.Show();
				form.GetType().GetField("dsPermSet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(form, new WindowsControlLibrary.Benutzerverwaltung.DatensatzPermSet("", CallaTia.LizenzTyp.Init, false));
				TreeView baum = Feld<TreeView>(form, "tvLager");
				baum.SelectedNode = baum.Nodes.Cast<TreeNode>().First(k => ((Lager)k.Tag).ID == id);
				// the other user (another mask) changes the street and saves
				Lager anderes = new Lager(id);
				anderes.QueryEditmode();
				anderes.Anschrift.Straße = "Industriestr. 7a";
				anderes.Save();
				anderes.LeaveEditmode();

				Feld<TextBox>(form, "tbBezeichnung").Text = "Lager Nord Z";
				timer.Start();
				Aufrufen(form, "buSpeichern_Click", null, EventArgs.Empty);
				Assert.Contains("anderen Benutzer", gezeigt);
				Assert.Equal("Lager Nord", Feld<TextBox>(form, "tbBezeichnung").Text);
				Assert.Equal("Industriestr. 7a", Feld<TextBox>(form, "tbStraße").Text);
			}
			Assert.Equal("Lager Nord", db.getScalar("SELECT aBez FROM lagerort WHERE LagerOrtID=?", new Parameter("id", id)));
			Assert.Equal("Industriestr. 7a", db.getScalar("SELECT aStrasse FROM anschrift WHERE AnschriftID=?", new Parameter("id", anschrift)));
		}
	}
}
