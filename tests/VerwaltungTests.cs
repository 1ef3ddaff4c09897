using System;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Windows.Forms;
using CallaTia;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.SpecialControls.Einheiten;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Datei > Benutzer, Gruppen, Mandanten and Stammdaten > Einheiten on the first client as the README makes it
	/// (schema.sql, then the rows of erster_mandant.sql), with the test account as a second user holding the admin bits.
	/// </summary>
	public class VerwaltungTests : IDisposable
	{
		private readonly Datenbank db = new Datenbank("zephir_verwaltung");
		private readonly User user;

		public VerwaltungTests()
		{
			foreach (string sql in Datenbank.Anweisungen(Datenbank.SchemaDatei("erster_mandant.sql")))
				if ((sql.TrimStart().StartsWith("INSERT") || sql.TrimStart().StartsWith("UPDATE")) && !sql.Contains("mandanten.mandanten"))
					db.Conn.nonquery(sql);
			db.Conn.InsertValues("user", new Parameter("UserID", 2), new Parameter("aUserName", Datenbank.Benutzer), new Parameter("Rechte_UsrGrpMnd", 7),
				new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0x3F, 256).ToArray()));
			user = Anmelden(Datenbank.Benutzer, Datenbank.Passwort);
			EinheitenTabelle.Neuladen();
		}

		public void Dispose()
		{
			user.Datenbankverbindung.Close();
			EinheitenTabelle.Neuladen();
			db.Dispose();
		}

		private User Anmelden(string name, string kennwort) => new User(db.Name, Datenbank.Server, Datenbank.Port, "", name, kennwort);

		private static T Feld<T>(object form, string name) => (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

		private static void Aufrufen(object form, string name, params object[] werte) =>
			form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, werte);

		private static void BenutzerAnlegen(User admin, string name, bool verwalter)
		{
			using (BenutzerverwaltungsFormular form = new BenutzerverwaltungsFormular(admin))
			{
				Feld<TextBox>(form, "tbBenutzername").Text = name;
				Feld<TextBox>(form, "tbKennwort").Text = "Kennwort1";
				Feld<CheckBox>(form, "cbBenutzerverwaltung").Checked = verwalter;
				form.Speichern();
			}
		}

		[Fact]
		public void UserGivenTheAdminBitGetsHisServerAccountAndCreatesUsersHimself()
		{
			string zweiter = "zt_" + Guid.NewGuid().ToString("N").Substring(0, 8), dritter = "zt_" + Guid.NewGuid().ToString("N").Substring(0, 8);
			try
			{
				BenutzerAnlegen(user, zweiter, true);
				Assert.Equal(1, Convert.ToInt32(db.Conn.getScalar("SELECT COUNT(*) FROM mysql.user WHERE User=?", new Parameter("User", zweiter))));

				User admin = Anmelden(zweiter, "Kennwort1");
				Assert.True(admin.Rechte.Permission(Access.Users));
				BenutzerAnlegen(admin, dritter, false);
				admin.Datenbankverbindung.Close();

				User neu = Anmelden(dritter, "Kennwort1");
				Assert.False(neu.Rechte.Permission(Access.Users));
				neu.Datenbankverbindung.Close();
			}
			finally
			{
				db.Conn.nonquery("DROP USER IF EXISTS '" + zweiter + "', '" + dritter + "'");
			}
		}

		[Fact]
		public void UsersAndGroupsAreNotChangedByAUserWithoutTheAdminBit()
		{
			db.Conn.nonquery("UPDATE user SET Rechte_UsrGrpMnd=4 WHERE UserID=2");
			User ohne = Anmelden(Datenbank.Benutzer, Datenbank.Passwort);

			Assert.Throws<SecurityException>(() => BenutzerAnlegen(ohne, "zt_nie", false));
			using (GruppenverwaltungsFormular form = new GruppenverwaltungsFormular(ohne))
			{
				Feld<TextBox>(form, "tbName").Text = "Einkauf";
				Assert.Throws<SecurityException>(() => form.Speichern());
			}
			Assert.Equal(2, Convert.ToInt32(db.Conn.getScalar("SELECT COUNT(*) FROM user")));
			Assert.Equal(0, Convert.ToInt32(db.Conn.getScalar("SELECT COUNT(*) FROM benutzergruppen")));
			ohne.Datenbankverbindung.Close();
		}

		[Fact]
		public void UnitsSavedGetIdsApartFromTheStandardUnits()
		{
			using (EinheitenEditDialog form = new EinheitenEditDialog())
			{
				LizenzMaskenTests.RechtGeben(form);
				for (int i = 1; i <= 5; i++)
				{
					form.Neu();
					Feld<TextBox>(form, "tbBezeichnung").Text = "Gebinde" + i;
					Feld<ComboBox>(form, "cobKategorie").SelectedItem = EinheitKategorie.Menge;
					form.Speichern();
				}
				Assert.Equal(21, form.EinheitenListView.Items.Count);
			}
			EinheitenTabelle.Neuladen();

			for (int i = 1; i <= 5; i++)
				Assert.True(EinheitenTabelle.GetEinheitByBezeichnung("Gebinde" + i).ID > 32);
			Assert.Equal("Millimeter", EinheitenTabelle.GetEinheitByID(4).Bezeichnung);
			Assert.Equal("Stück", EinheitenTabelle.GetEinheitByID((int)EinheitenTabelle.Enun.Stück).Bezeichnung);
		}

		[Fact]
		public void ClientsAddressFederalStateAndDefaultAccountAreSavedAndReadBack()
		{
			using (Mandantenverwaltung form = new Mandantenverwaltung(user, true))
			{
				AnschriftsFeld anschrift = Feld<AnschriftsFeld>(form, "ucAnschrift");
				anschrift.tbStraße.Text = "Hauptstr. 1";
				anschrift.tbPLZ.Text = "80331";
				anschrift.tbOrt.Text = "München";
				anschrift.cobBundesland.SelectedIndex = anschrift.cobBundesland.FindStringExact("Bayern");
				foreach (string[] konto in new[] { new[] { "DE89 3704 0044 0532 0130 00", "cobadeffxxx" }, new[] { "DE02120300000000202051", "BYLADEM1001" } })
				{
					Feld<TextBox>(form, "tbIBAN").Text = konto[0];
					Feld<TextBox>(form, "tbBIC").Text = konto[1];
					Aufrufen(form, "KontoÄndern", "Konto hinzufügen");
				}
				ListView konten = Feld<ListView>(form, "lvKonten");
				Assert.Equal("ja", konten.Items[0].SubItems[2].Text);
				Assert.NotEqual(IntPtr.Zero, konten.Handle);
				konten.Items[1].Selected = true;
				Aufrufen(form, "KontoÄndern", "Als Standard");
				Aufrufen(form, "buSpeichern_Click", null, EventArgs.Empty);
			}

			Mandant gelesen = new Mandant(db.Conn);
			Assert.Equal(2, gelesen.DefaultBundID);
			Assert.Equal("München", gelesen.Anschrift.Ort);
			Assert.Equal("Bayern", gelesen.Anschrift.Bundesland);
			Assert.Equal(2, gelesen.Bankverbindungen.Count);
			Assert.Equal("DE02120300000000202051", gelesen.Bankverbindungen.DefaultKonto.IBAN);
			Assert.Equal("COBADEFFXXX", gelesen.Bankverbindungen[1].SWIFT);
			using (Mandantenverwaltung wieder = new Mandantenverwaltung(user))
				Assert.Equal("80331", Feld<AnschriftsFeld>(wieder, "ucAnschrift").tbPLZ.Text);
		}
	}
}
