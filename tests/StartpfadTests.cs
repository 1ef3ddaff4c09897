using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The first client as the README makes it (schema.sql, then the rows of erster_mandant.sql, which also enter it in the
	/// list of clients), with the test account as a second user with all rights; the list of clients is read through the
	/// settings of the shipped zephir.reg, imported as the login imports it on the first start.
	/// </summary>
	public sealed class StartpfadFixture : IDisposable
	{
		private readonly Datenbank datenbank = new Datenbank("zephir_startpfad");

		public StartpfadFixture()
		{
			// the list of clients first, as the README makes it: a new server has no database "mandanten" yet
			foreach (string sql in Datenbank.Anweisungen(Datenbank.SchemaDatei("mandanten.sql")))
				datenbank.Conn.nonquery(sql);
			foreach (string sql in Datenbank.Anweisungen(Datenbank.SchemaDatei("erster_mandant.sql")))
				if (sql.TrimStart().StartsWith("INSERT") || sql.TrimStart().StartsWith("UPDATE"))
					datenbank.Conn.nonquery(sql);
			datenbank.Conn.InsertValues("user", new Parameter("UserID", 2), new Parameter("aUserName", Datenbank.Benutzer), new Parameter("aName", "Test"),
				new Parameter("eTyp", 0), new Parameter("dateAngelegt", DateTime.Now), new Parameter("Rechte_UsrGrpMnd", 7),
				new Parameter("blobRollenRechte", Enumerable.Repeat((byte)0x3F, 256).ToArray()));
			Type regUtils = typeof(Fenvito.MandantList).Assembly.GetType("Fenvito.StartSeite+RegUtils");
			if (regUtils != null)
				regUtils.GetMethod("ImportFile").Invoke(null, new object[] { Datenbank.SchemaDatei("zephir.reg") });
		}

		/// <summary>Name of the client in the list of clients (erster_mandant.sql enters the database's name).</summary>
		public string Name => datenbank.Name;

		public DB_Connection Conn => datenbank.Conn;

		/// <summary>The main window's type.</summary>
		public Type Hauptfenster => typeof(Fenvito.MandantList).Assembly.GetType("Fenvito.MainWindow");

		public void Dispose()
		{
			datenbank.Conn.nonquery("DELETE FROM mandanten.mandanten WHERE aDbName=@name", new Parameter("name", datenbank.Name));
			datenbank.Dispose();
		}
	}

	/// <summary>
	/// The program's start as Program.Main runs it: the main window's constructor shows the login (StartSeite), the user
	/// logs in there, the main window is set up with its menus, and menu entries open their screens as MDI children. The
	/// dialogs are answered by a timer, as a user would answer them.
	/// </summary>
	public class StartpfadTests : IClassFixture<StartpfadFixture>
	{
		private readonly StartpfadFixture mandant;

		public StartpfadTests(StartpfadFixture Mandant)
		{
			mandant = Mandant;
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

		/// <summary>
		/// Runs Aktion while a timer answers the dialogs it opens: each tick hands every open form to Bedienen.
		/// </summary>
		private static void MitBedienung(Action<Form> Bedienen, Action Aktion)
		{
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
						Bedienen(f);
				};
				timer.Start();
				try
				{
					Aktion();
				}
				finally
				{
					timer.Stop();
				}
			}
		}

		/// <summary>
		/// The start with the login: a wrong password is refused (the login says so, the user tries again), then the
		/// test account logs in to the first client. Returns the main window and the refusal's text.
		/// </summary>
		private Form Starten(string FalschesKennwort, List<string> Meldungen)
		{
			// the login keeps its user in a static field: a start in this process begins without one
			mandant.Hauptfenster.Assembly.GetType("Fenvito.StartSeite").GetField("user", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			bool falschGesendet = FalschesKennwort == null;
			Form fenster = null;
			MitBedienung(f =>
			{
				if (f.GetType().FullName == "Fenvito.StartSeite" && f.Visible)
				{
					ComboBox cobMandant = Feld<ComboBox>(f, "cobMandant");
					cobMandant.SelectedItem = mandant.Name;
					Feld<TextBox>(f, "tbUser").Text = Datenbank.Benutzer;
					Feld<TextBox>(f, "tbPw").Text = falschGesendet ? Datenbank.Passwort : FalschesKennwort;
					falschGesendet = true;
					// clicked after this tick, so that the timer goes on answering the login's messages
					Button ok = Feld<Button>(f, "buOK");
					f.BeginInvoke((Action)(() => ok.PerformClick()));
				}
				else if (f.GetType().Name == "MessageBoxForm")
				{
					// the login's refusal: "Wiederholen" goes back to the login
					Meldungen.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)) + f.Text);
					f.DialogResult = DialogResult.Retry;
				}
			}, () => fenster = (Form)Activator.CreateInstance(mandant.Hauptfenster, new object[] { null, false }));
			return fenster;
		}

		/// <summary>
		/// Closes the main window as Datei > Beenden does, answering its question with OK; then takes the handlers off
		/// that its constructor hooked into the process (the test classes after this one run in the same process).
		/// </summary>
		private static void Beenden(Form Fenster)
		{
			if (!Fenster.IsDisposed)
				MitBedienung(f =>
				{
					if (f.GetType().Name == "BeendenDlg")
						f.DialogResult = DialogResult.OK;
				}, () => Feld<MenuItem>(Fenster, "miBeenden").PerformClick());
			Application.Idle -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), Fenster, "Application_Idle");
			Application.ApplicationExit -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), Fenster.GetType(), "Application_ThreadExit");
			Application.ThreadException -= (System.Threading.ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(System.Threading.ThreadExceptionEventHandler), Fenster.GetType(), "Application_ThreadException");
			AppDomain.CurrentDomain.UnhandledException -= (UnhandledExceptionEventHandler)Delegate.CreateDelegate(typeof(UnhandledExceptionEventHandler), Fenster.GetType(), "CurrentDomain_UnhandledException");
		}

		// The start: the login (StartSeite) logs the test account in to the first client; the main window is set up for
		// it with its menus. One entry of each of several top menus opens its screen as an MDI child; Fenster > Alle
		// schließen closes them, Datei > Beenden the window.
		[Fact]
		public void LoginOpensMainWindowAndMenuEntriesOpenTheirScreens()
		{
			Form fenster = Starten(null, new List<string>());
			try
			{
				Assert.False(fenster.IsDisposed);
				Assert.NotNull(User.Current);
				Assert.Equal(mandant.Name, User.Current.Datenbankverbindung.Database);
				Assert.Equal(Datenbank.Benutzer, User.Current.Username);
				Assert.True(fenster.IsMdiContainer);
				Assert.Equal(new[] { "Datei", "Einkauf", "Marketing", "Verkauf", "Lager" },
					fenster.Menu.MenuItems.Cast<MenuItem>().Take(5).Select(m => m.Text.Replace("&", "")));
				Assert.Equal(16, fenster.Menu.MenuItems.Count);
				fenster.Show();
				Application.DoEvents();

				var einträge = new (string Menü, string Formular)[]
				{
					("miProfile", "Fenvito.Dienste.ProfileFormular"),                                  // Datei > Profile verwalten
					("miBestellübersicht", "WaWi.Belege.Berichte.BelegBerichtFormular"),               // Einkauf > Berichte
					("miÄnderungsübersicht", "ÄnderungsübersichtFormular"),                            // Management
					("miKontaktPers", "WaWi.Geschäftspartner.MarketingModul.PersonalKontaktForm"),    // Personal > Kontakte
					("miKonsignationsauskunft", "WaWi.Belege.Konsignation.Konsignationsauskunft"),     // Logistik
				};
				foreach (var eintrag in einträge)
				{
					Feld<MenuItem>(fenster, eintrag.Menü).PerformClick();
					Application.DoEvents();
					Assert.True(fenster.MdiChildren.Any(c => c.GetType().FullName.EndsWith(eintrag.Formular)),
						eintrag.Menü + " opened: " + string.Join(", ", fenster.MdiChildren.Select(c => c.GetType().FullName)));
				}

				Feld<MenuItem>(fenster, "miSchließen").PerformClick();
				Application.DoEvents();
				Assert.Empty(fenster.MdiChildren);
			}
			finally
			{
				Beenden(fenster);
			}
			Assert.True(fenster.IsDisposed);
		}

		// Escape while a mask's drop-down list is open (Datei > Profile verwalten, Mandantensprache) closes the list, not the
		// mask with what was typed; with the list closed, Escape closes the mask.
		[Fact]
		public void EscapeWithAnOpenListKeepsTheMask()
		{
			Form fenster = Starten(null, new List<string>());
			try
			{
				fenster.Show();
				Feld<MenuItem>(fenster, "miProfile").PerformClick();
				Application.DoEvents();
				Form profile = fenster.MdiChildren.Single(c => c.GetType().FullName == "Fenvito.Dienste.ProfileFormular");
				ComboBox sprache = Feld<ComboBox>(profile, "cobSprache");
				profile.ActiveControl = sprache;
				sprache.DroppedDown = true;
				MethodInfo taste = fenster.GetType().GetMethod("MainWindow_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic);
				taste.Invoke(fenster, new object[] { fenster, new KeyEventArgs(Keys.Escape) });
				Application.DoEvents();
				Assert.Contains(profile, fenster.MdiChildren);
				sprache.DroppedDown = false;
				taste.Invoke(fenster, new object[] { fenster, new KeyEventArgs(Keys.Escape) });
				Application.DoEvents();
				Assert.DoesNotContain(profile, fenster.MdiChildren);
			}
			finally
			{
				Beenden(fenster);
			}
		}

		// The login refuses a wrong password with its message and stays open; the right one then logs in.
		[Fact]
		public void WrongPasswordIsRefusedAtLogin()
		{
			List<string> meldungen = new List<string>();
			Form fenster = Starten("falsch", meldungen);
			try
			{
				// shown as the program shows it: a main window never shown is disposed by Beenden without its closing, which
				// stops the reminder timer (left running, it queried this client's dropped database in later tests)
				fenster.Show();
				Assert.Single(meldungen);
				Assert.Contains("Anmeldung", meldungen[0]);
				Assert.Equal(Datenbank.Benutzer, User.Current.Username);
			}
			finally
			{
				Beenden(fenster);
			}
		}

		// The start (Program.Main), the login, Produktion > Terminal > Handheld, Enter on "PPS Entnahme" without the
		// Handheld licence: the licence's box, and its error reaches the program's handler (Mono's loop runs a key's action outside
		// the window procedure's catch: the error left Application.Run and ended the program). The main window runs on: Enter
		// again gives the box again; Datei > Beenden ends the start.
		[Fact]
		public void KeyErrorReachesTheHandlerAndTheProgramRunsOn()
		{
			mandant.Hauptfenster.Assembly.GetType("Fenvito.StartSeite").GetField("user", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			MethodInfo senden = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage",
				BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(Control).Assembly.GetType("System.Windows.Forms.Msg"), typeof(IntPtr), typeof(IntPtr) }, null);
			List<Exception> fehler = new List<Exception>();
			List<string> boxen = new List<string>();
			System.Threading.ThreadExceptionEventHandler mitschreiben = (s, e) => fehler.Add(e.Exception);
			Application.ThreadException += mitschreiben;
			Form fenster = null;
			int gesendet = 0, ticks = 0;
			bool beendet = false;
			try
			{
				MitBedienung(f =>
				{
					if (f.GetType().FullName == "Fenvito.StartSeite" && f.Visible)
					{
						Feld<ComboBox>(f, "cobMandant").SelectedItem = mandant.Name;
						Feld<TextBox>(f, "tbUser").Text = Datenbank.Benutzer;
						Feld<TextBox>(f, "tbPw").Text = Datenbank.Passwort;
						Button ok = Feld<Button>(f, "buOK");
						f.BeginInvoke((Action)(() => ok.PerformClick()));
					}
					else if (f.GetType().Name == "MessageBoxForm")
					{
						boxen.Add(Meldungen.Text(f));
						f.DialogResult = DialogResult.OK;
					}
					else if (f.GetType().Name == "BeendenDlg")
						f.DialogResult = DialogResult.OK;
					else if (f.GetType() == mandant.Hauptfenster && f.Visible && !f.IsDisposed)
					{
						fenster = f;
						Form handheld = f.MdiChildren.FirstOrDefault(c => c.GetType().FullName == "Terminal.InventurScannerForm");
						if (handheld == null)
							Feld<MenuItem>(f, "miHandheldPPS").PerformClick();
						else if (gesendet < 2 && fehler.Count == gesendet)
						{
							Button entnahme = Feld<Button>(handheld, "buEntnahme");
							handheld.ActiveControl = entnahme;
							senden.Invoke(null, new object[] { entnahme.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero });
							gesendet++;
						}
						else if (!beendet && (fehler.Count == 2 || ++ticks == 100))
						{
							beendet = true;
							f.BeginInvoke((Action)(() => Feld<MenuItem>(f, "miBeenden").PerformClick()));
						}
					}
				}, () => mandant.Hauptfenster.Assembly.GetType("Mainproject.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
					.Invoke(null, new object[] { new string[0] }));
				Assert.Equal(2, fehler.Count);
				Assert.All(fehler, e => Assert.IsType<CallaTia.LicenseException>(e));
				Assert.Equal(2, boxen.Count(b => b.Contains("Lizenz") && b.Contains("Handheld")));
				Assert.True(fenster.IsDisposed);
			}
			finally
			{
				Application.ThreadException -= mitschreiben;
				if (fenster != null)
					Beenden(fenster);
			}
		}

		// The start as the README gives it, with the command-line login (-u -p -h -P -m): the program logs the test account
		// in without the dialog (the user row is marked logged in) and keeps running with its main window.
		[Fact]
		public void CommandLineLoginStartsTheProgram()
		{
			mandant.Conn.nonquery("UPDATE user SET bEingeloggt=0 WHERE UserID=2");
			var start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + mandant.Hauptfenster.Assembly.Location + "\" -u" + Datenbank.Benutzer
				+ " -p" + Datenbank.Passwort + " -h" + Datenbank.Server + " -P" + Datenbank.Port + " -m" + mandant.Name) { UseShellExecute = false };
			using (var programm = System.Diagnostics.Process.Start(start))
			{
				try
				{
					bool eingeloggt = false;
					for (int i = 0; i < 120 && !eingeloggt && !programm.HasExited; i++)
					{
						System.Threading.Thread.Sleep(500);
						eingeloggt = Convert.ToInt32(mandant.Conn.getScalar("SELECT bEingeloggt FROM user WHERE UserID=2")) == 1;
					}
					Assert.True(eingeloggt);
					System.Threading.Thread.Sleep(3000);
					Assert.False(programm.HasExited);
				}
				finally
				{
					if (!programm.HasExited)
						programm.Kill();
				}
			}
		}
	}
}
