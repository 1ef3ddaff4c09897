using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Mainproject.Properties;
using Slusser.Components;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.BugReporterDialoge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.Interfaces;
using CallaTia;
using PIMModul.Erinnerung;

namespace Fenvito {
    public partial class MainWindow : Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter, IMandantenwechsel, IMainWindow {

        /// <summary>
        /// Restarts the program with the current server, port, user, database and language, then
        /// ends this process. Any failure while building or starting the new process is swallowed,
        /// and the process still exits with code 0.
        /// </summary>
        private void NeuStarten() {
            //Server /Port /DBuser /DBname extrahieren
            //alle selben Paramaer incl. cryptopass an den alten Startup anhängen + -x übergeben
            DB_Connection dbc = user.Datenbankverbindung;
            try {
                string[] cla = Environment.GetCommandLineArgs();
                var args = new ZDictionary<string, string>();
                string args2 = " ";
                // The key holds two switches, and its value is null, so only the key text is
                // added. Every later key is followed directly by its value with no space between
                // them. For example, "-h" with server "db1" gives " -hdb1".
                args.Add_Update("-O -X", null);
                args.Add_Update("-h", dbc.Server);
                args.Add_Update("-P", dbc.Port.ToString());
                args.Add_Update("-u", user.Username);
                // The stored password is decrypted and encrypted again with the current time and
                // the value 30. The new process therefore gets a freshly stamped "-C" argument. It
                // is skipped when no encrypted password is stored.
                if (user.CryptoPassX64 != "") {
                    string p = CallaTia.PublicCryptoClass.DecryptStringX64(user.CryptoPassX64, DateTime.MinValue, 0);
                    Trace.WriteLine("Deco-Pass [***]");
                    p = CallaTia.PublicCryptoClass.CryptStringX64(p, DateTime.Now, 30);
                    // This uses Add rather than Add_Update, unlike the other keys.
                    args.Add("-C", p);
                }
                args.Add_Update("-m", dbc.Database);
                // The language is passed as "id:term". For example, id 2 and term "eng" give
                // "-L2:eng".
                args.Add_Update("-L", Sprache.overrideMandSprachID.ToString() + ":" + Sprache.overrideMandSprachTerm);

                args2 += " ";

                // Switches from the current command line are copied ahead of the generated keys.
                // Arguments that do not start with "-" are dropped, and so is a value given as a
                // separate argument.
                if (cla.Length > 1) {
                    foreach (string s in cla) {
                        if (s.StartsWith("-")) args2 = args2 + s + " ";
                    }
                }

                foreach (string key in args.Keys) {
                    string val = args[key];
                    args2 = args2 + " " + key;
                    if (!string.IsNullOrEmpty(val)) args2 += args[key];
                }
                args2 = args2.TrimEnd(new char[0]);
                
                bool killme = false;
                string exeStr = "ZEPHIR-Avenue.exe";
                // If the default executable is not in the startup folder, the name in zephirExe is
                // used instead. In that case the message loop is told to exit before the new
                // process is started, not after.
                if (!System.IO.File.Exists(Application.StartupPath + "\\" + exeStr)) {
                    exeStr = zephirExe;
                    Application.ExitThread();
                    killme = true;
                }

                Process.Start(new ProcessStartInfo(@".\" + exeStr, args2) { WorkingDirectory = System.Windows.Forms.Application.StartupPath, WindowStyle = ProcessWindowStyle.Normal });
                if (!killme) Application.ExitThread();
            } catch { }

            // This runs in every case, so the old process never survives a restart, even when
            // Process.Start failed.
            System.Environment.Exit(0);
        }

        private void OnSendBugOrSuggestion() {
            // Only one bug or suggestion dialog is opened at a time. Errors are reported as a
            // notification and not rethrown.
            if (SendBugOrSuggestionDialog.InstanzExistiert) return;
            try {
                MdiHelper.AddChild(new SendBugOrSuggestionDialog());
            } catch (Exception ex) {
                ZephirEvents.Notification(ex);
            }
        }

        /// <summary>
        /// Only the two terminal user types get a form. Any other user type returns without
        /// changing the window.
        /// </summary>
        private void OpenTerminalOptionenForm() {
            try {
                Type terminalFormType;
                if (User.Current.Benutzertyp == Benutzertyp.Terminal_PPS) {
                    terminalFormType = typeof(Terminal.TerminalOptionenForm);
                } else if (User.Current.Benutzertyp == Benutzertyp.Terminal_WaWi) {
                    terminalFormType = typeof(Terminal.InventurScannerForm);
                } else {
                    return;
                }
                // BeginAddChild returning false means the form is not to be opened. Every path
                // after a true result must end in EndAddChild, including the null call in the
                // catch.
                if (!MdiHelper.BeginAddChild(terminalFormType)) return;
				// Menü löschen, Programm maximieren (bei Bedarf) und Titelleiste minimieren ausblenden (soll "Vollbildmodus" simulieren)
				bool showMainMenu = true;
				// A registry value of "1" under the user's base path keeps the main menu. Any
				// other value, including a missing one, which defaults to "0", clears the menu and
				// forces the window to stay maximized.
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(User.Current.RegistryBasePath)) {
					object objVon = key.GetValue("Terminalmodus", "0");
					showMainMenu = objVon.ToString() != "1";
				}

				if (showMainMenu) {
					this.mainMenu.MenuItems.Clear();
					this.MinimizeBox = false;
					this.WindowState = FormWindowState.Maximized;
					// This handler re-maximizes the window after every size change, so the user
					// cannot restore or shrink it.
					this.SizeChanged += new EventHandler(MainWindow_SizeChanged);
				} else {
					this.Location = new Point(0, 0);
					this.StartPosition = FormStartPosition.Manual;
                    this.ClientSize = new Size(1018, 704);
				}
				// Formular öffnen
				Form frm = null;
                if (User.Current.Benutzertyp == Benutzertyp.Terminal_PPS) {
					frm = new Terminal.TerminalOptionenForm();
				} else if (User.Current.Benutzertyp == Benutzertyp.Terminal_WaWi) {
					int maxBreite = User.Screen_PrimaryScreen_Bounds.Width;
					frm = new Terminal.InventurScannerForm(false, maxBreite);
					// On primary screens 480 pixels wide or less, the window list is hidden to
					// free up space.
					if (maxBreite <= 480) { //Fensterliste ist eher hinderlich, daher ausblenden
						this.fensterliste.Visible = false;
					}
				}
				// frm cannot be null here, because the early return above already filtered out the
				// other user types.
				frm.WindowState = FormWindowState.Maximized;
				frm.MinimizeBox = false;
				// Mdi-Hintergrundbild, Farbe löschen
				mdiClientController1.BackColor = SystemColors.Control;
				mdiClientController1.Image = null;
				// Formular hinzufügen
                MdiHelper.EndAddChild(frm);
			} catch (Exception ex) {
                MdiHelper.EndAddChild(null);
                if (ex is System.Security.SecurityException) {
                    // miBeenden is added back because the menu may have been cleared above. A
                    // security failure shows a permission message, a LicenseException is
                    // swallowed, and any other error is rethrown.
                    this.Menu.MenuItems.Add(this.miBeenden);//Hier wieder hinzufügen, wird bei Bedarf vom Timer entfernt!
                    MessageBox.Show(this, Sprachtools.Translate("Sie besitzen nicht die nötige Berechtigung, um diese Funktion ausführen zu können.\nBitte wenden Sie sich an Ihren Administrator.\n({0})", ex.Message), Sprachtools.S_ZEPHIR_Sicherheit, MessageBoxButtons.OK, MessageBoxIcon.Error);
                } else if (!(ex is CallaTia.LicenseException)) {
					throw;
				}
			}
		}

		
		/// <summary>
		/// Once the dialog has been confirmed, the result is cached in passwortEingegeben, so later
		/// calls do not prompt again. A cancel leaves the flag false, and the next call prompts
		/// again.
		/// </summary>
#if false // PasswortabfrageIntern: the fuller copy stands in the other half of MainWindow
		private bool PasswortabfrageIntern() {
			if (passwortEingegeben) return true;

            using (PasswortDialog frm = new PasswortDialog("<PASSWORD>")) {
				passwortEingegeben = frm.ShowDialog(this) == DialogResult.OK;
				return passwortEingegeben;
			}
		}
#endif

		/// <summary>
		/// This is the untyped interface entry point. It throws InvalidCastException if Leo is not
		/// a LagerEinzelobjekt.
		/// </summary>
		public void SerialSuche(object Leo, Guid CloseNotificationID, EventHandler<WindowsControlLibrary.CloseNotificationEventArgs> CloseNotificationHandler) {
			SerialSuche((LagerEinzelobjekt)Leo, CloseNotificationID, CloseNotificationHandler);
		}

		public void SerialSuche(LagerEinzelobjekt Leo, Guid CloseNotificationID, EventHandler<CloseNotificationEventArgs> CloseNotificationHandler) {
			try {
				if (!MdiHelper.BeginAddChild(typeof(WaWi.Artikel.Serials.SerialSuchFormular))) return;

                WaWi.Artikel.Serials.SerialSuchFormular frm = new WaWi.Artikel.Serials.SerialSuchFormular(User.Current, false, false);
				frm.CloseNotificationID = CloseNotificationID;
				// The caller's handler is attached before the form is added, so the caller is
				// notified when the search form closes, under the given ID.
				frm.CloseNotification += CloseNotificationHandler;
				frm.LagerSuche(Leo);

                MdiHelper.EndAddChild(frm);
            } catch (Exception ex) {
				// The pending add is closed with null so the MdiHelper bookkeeping does not stay
				// open. License errors are swallowed, and everything else is rethrown.
				MdiHelper.EndAddChild(null);
				if (!(ex is CallaTia.LicenseException)) {
					throw;
				}
			}
		}

        /// <summary>
        /// This needs extended feature 99998. Without it, the hotkeys do nothing.
        /// </summary>
        void Sprachwechsel(string ISO639_2B) {

            if (!Lizenzen.CheckExtendedFeature(99998)) return;
            WarteWin warteWin = new WarteWin(Sprachtools.Translate("Bitte warten..."));

            try {
                warteWin.StartPosition = FormStartPosition.CenterParent;
                warteWin.Show(this);
                // DoEvents lets the wait window paint before the blocking database query runs.
                Application.DoEvents();
                int msId = Convert.ToInt32(user.Datenbankverbindung.getScalar("SELECT MandantenspracheID FROM mandantensprache ms JOIN sprache sp ON ms.SprachID=sp.glSprachID WHERE sp.ISO639_2B=" + DbTools.ValueToDBValue(ISO639_2B)));
                // If no language row matches the ISO 639-2/B code, the query yields 0 and nothing
                // changes. A null result from the query also converts to 0.
                if (msId > 0) {
                    user.ReloadSprache(msId);
                    // The menu text dictionary is read by reflection from a private field named
                    // "dictMainMenu" on the base type of the main window. Renaming that field
                    // breaks this line at run time.
                    Dictionary<int, string> dictMainMenu = (Dictionary<int, string>)ZephirBaseForm4.MainWindow.GetType().BaseType.GetField("dictMainMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ZephirBaseForm4.MainWindow);
                    Sprachtools.MenuÜbersetzen(ZephirBaseForm4.MainWindow.Menu, dictMainMenu, true);
                    DbTools.Update_CurrentCulture(ISO639_2B);
                    FeatureNames.Reload();
                }
            } catch {
                if (warteWin != null) {
                    warteWin.Hide();
                    Application.DoEvents();
                }
                // The wait window is hidden both here and in finally. The throw keeps the original
                // exception.
                throw;
            } finally {
                warteWin.Hide();
                Application.DoEvents();
            }
        }

		/// <summary>
		/// When the client's setup status is not OK, users with write permission for role "43" must
		/// run the setup dialog. Everyone else is told why, and the application exits.
		/// </summary>
		void ThreadErinnerung() {
			if (einheitenMixer) einheitenMixer = false;

			if (user.Mandant.Einrichtungsstatus != WindowsControlLibrary.Mandanten.Mandant.EinrichtungsstatusEnum.OK) {
				if (user.RolePermission("43", RoleAccess.WRITE)) {
					using (var frm = new ZephirEinrichtungDialog()) {
						// The timer is paused while the modal setup dialog is open and resumed
						// afterward. If ShowDialog or Save throws, it is not re-enabled.
						TimerThreadManager.DisableTimer();
						if (frm.ShowDialog(this) == DialogResult.OK) {
							// Mandant speichern
							user.Mandant.Save();
						}
						TimerThreadManager.EnableTimer();
					}
				} else {
                    MessageBox.Show(this, Sprachtools.Translate("Der gewählte ZEPHIR Avenue-Mandant befindet sich noch im Wartungsmodus. Die Grundeinrichtung oder ein Update ist noch nicht vollständig abgeschlossen.\rBitte wenden Sie sich an Ihren Administrator oder\reinen administrativen Mitarbeiter (Benutzerkennung: boss oder admin).") + "\r\r" +
						Sprachtools.Translate("Das Programm wird nun beendet."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Information);
					Application.Exit();
				}
			}
		}

		private void UpdateWindowTitle(string WindowTitle) {
			Version ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
			// The window title shows the company, the given title and the version without the
			// revision. For example, "Firma - Titel 4.2.17".
			this.Text = string.Format("{0} - {1} {2}.{3}.{4}", user.Mandant.Firma, WindowTitle, ver.Major, ver.Minor, ver.Build);
		}

		/// <summary>
		/// This is the last-chance handler for non-UI exceptions. It writes to the Windows
		/// Application event log under the source "ThreadException".
		/// </summary>
		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			try {
				Exception ex = (Exception)e.ExceptionObject;
				string txt = "An application error occurred. Please contact the adminstrator with the following information:\n\n";

				// Create an EventLog instance and assign its source.
				if (!EventLog.SourceExists("ThreadException")) {
					// Creating an event source needs administrative rights. Without them, this
					// path ends in the message box below and the application exits.
					EventLog.CreateEventSource("ThreadException", "Application");
				}
				EventLog myLog = new EventLog();
				myLog.Source = "ThreadException";
				myLog.WriteEntry(txt + ex.Message + "\n\nStack Trace:\n" + ex.StackTrace);
			} catch (Exception AExceptionObj) {
				try {
					// The first argument of MessageBox.Show is the text and the second is the
					// caption. Here the text receives the long message.
					MessageBox.Show("Fatal Non-UI Error. Could not write the error to the event log. Reason: " + AExceptionObj.Message,
						"Fatal Non-UI Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				} finally {
					Application.Exit();
				}
			}
		}

		/// <summary>
		/// This is true only for NullReferenceExceptions thrown inside System.Windows.Forms. Those
		/// are not shown to the user. It throws if TargetSite is null, which can happen for an
		/// exception that was never thrown.
		/// </summary>
#if false // IsVerwerflicheDotNetNullreferenceException: the fuller copy stands in the other half of MainWindow
		private static bool IsVerwerflicheDotNetNullreferenceException(Exception E) {
			if (E.TargetSite.DeclaringType.Assembly.FullName.IndexOf("System.Windows.Forms") == -1) return false;
			if (!(E is NullReferenceException)) return false;
			return true;
		}
#endif

        /// <summary>
        /// This one-time data correction is guarded by a dbwartung row with version 2.2.12 and eTyp
        /// 2. The marker row is inserted first, so a failure in the updates that follow is not
        /// retried.
        /// </summary>
#if false // KorrigiereDB: the fuller copy stands in the other half of MainWindow
        public static void KorrigiereDB() {
            var dbc = User.Current.Datenbankverbindung;
            using (IDataReaderEx drEx = dbc.getResultReaderEx($"SELECT WartungID,aBemerkung FROM dbwartung WHERE aVersion='2.2.12' AND eTyp=2")) {
                if (!drEx.Read()) {
                    var dwwo = new Parameter[]{
                        new Parameter("eTyp", 2)
                        , new Parameter("Zeitpunkt", dbc.GetDateTime())
                        , new Parameter("aVersion", "2.2.12")
                        , new Parameter("aBemerkung", "Korrektur Belegtypen-Bezeichner")
                                };
                    dbc.InsertValues_ID("dbwartung", dwwo);
                    dbc.nonquery("UPDATE laufendenummern SET aBez='RüstscheinLB',aBeschreibung='Rüstschein LB' WHERE eKategorie=0 AND Nummernindex=14");
                    dbc.nonquery("UPDATE laufendenummern SET aBez='EinlagerungKB',aBeschreibung='Einlagerung KB' WHERE eKategorie=6 AND Nummernindex=14");
                    // INSERT IGNORE adds the number ranges only where the UPDATE found no row. A
                    // duplicate key leaves the existing row as it is.
                    dbc.nonquery("INSERT IGNORE INTO laufendenummern SET aBez='RüstscheinLB',aBeschreibung='Rüstschein LB',aWert='1',eKategorie=0,Nummernindex=14");
                    dbc.nonquery("INSERT IGNORE INTO laufendenummern SET aBez='EinlagerungKB',aBeschreibung='Einlagerung KB',aWert='1',eKategorie=6,Nummernindex=14");
                }
            }
        }
#endif

		void alive_Tick(object sender, EventArgs e) {
			alive_cnt++;
			// The first three ticks ping with true, and every tick after that pings with false.
			main_liz.Alive_Ping((alive_cnt < 4));
		}

        void Application_Idle(object sender, EventArgs e) {
			if (User.Current == null) return;

			//Möglich getriggerte StatusMeldungen holen und ausgeben
			int myskt = 0;
			// The counter is read and reset atomically, so each batch of dongle failures raised on
			// other threads gives exactly one message box.
			myskt = System.Threading.Interlocked.Exchange(ref ilockCounter, myskt);
			if (myskt > 0) {
				Trace.WriteLine("==> MsgBox NetDongle " + myskt);
				MessageBox.Show(this, Sprachtools.Translate("Der Netzwerk-Dongle ist zur Zeit nicht erreichbar.\n\nFalls dieses Problem vermehrt auftritt\nwenden Sie sich bitte an Ihren Administrator."), Sprachtools.Translate("Lizenzfehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				myskt = 0;
				// The counter is reset again after the modal box closes, which drops any failures
				// reported while the box was open.
				System.Threading.Interlocked.Exchange(ref ilockCounter, myskt);
			}

			//Speicher freigeben

			HC_Support.ForceGC();

			if (fensterliste != null) {
				try {
					// The window list shows the current maximum handle count. Errors are ignored
					// so the idle handler never throws.
					fensterliste.SetProgressValue(HC_Support.GetMaxHandleCount());
				} catch { }
			}
		}

        #region EventHandler

        /// <summary>
        /// Exceptions on the UI thread are logged first and then routed by type. If handling fails,
        /// an error file is written to the desktop and the process exits with code 1.
        /// </summary>
        static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) {
            string Handlecount = null;
            const string STR_BREAK = "\r\n\r\n";
            var RaisedEx = e.Exception;

            try {
                WindowsControlLibrary.Misc.Logger.Log("ThreadException: " + RaisedEx, true);

                // Native error 14 with HRESULT E_FAIL, out-of-memory and external exceptions
                // suggest that resources are exhausted. The handle count is captured for the error
                // dialog, and a collection is forced.
                if (RaisedEx is System.ComponentModel.Win32Exception && ((System.ComponentModel.Win32Exception)RaisedEx).NativeErrorCode == 14 && ((System.ComponentModel.Win32Exception)RaisedEx).ErrorCode == -2147467259 || (RaisedEx is OutOfMemoryException || RaisedEx is System.Runtime.InteropServices.ExternalException)) {
                    Handlecount = HC_Support.GetUserHandleCounter();
					GC_Support.ForceGC();
                }

                // SecurityException als MessageBox-Warnung melden
                if (RaisedEx is System.Security.SecurityException) {
                    MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Sie besitzen nicht die nötige Berechtigung, um diese Funktion ausführen zu können.\nBitte wenden Sie sich an Ihren Administrator.\n({0})", RaisedEx.Message), Sprachtools.S_ZEPHIR_Sicherheit, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (RaisedEx is BadImageFormatException || (RaisedEx.InnerException != null && RaisedEx.InnerException is BadImageFormatException)) {
                    // The dialog shows a fresh BadImageFormatException, not the raised one, so its
                    // text contains no details of the failing file.
                    var typeof1 = new BadImageFormatException();
                    MessageBox.Show(ZephirBaseForm4.MainWindow, typeof1.ToString(), "ZEPHIR-Avenue.exe", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (RaisedEx is CallaTia.LicenseException) return;

                //ApplicationException, ThreadException und WIN32-Fehler der Art File or Library or Body Not Found werden als Notification gemeldet
                if (RaisedEx is System.ApplicationException || RaisedEx is System.InvalidOperationException) {

                    string Msg = RaisedEx.Message;
                    if (RaisedEx.InnerException != null) Msg = Msg + STR_BREAK + Sprachtools.Translate("Auslösende Ausnahme:") + STR_BREAK + RaisedEx.InnerException.Message;
                    ZephirEvents.Notification(Msg);
                    // An open event cache is closed so the notification is not held back.
                    if (ZephirEvents.IsCacheEventsActive) ZephirEvents.EndCacheEvents(null);
                    return;
                }

                // Fehler nicht registrieren, da MoreInfoBtnInvisible!
                if (!IsVerwerflicheDotNetNullreferenceException(RaisedEx)) {
                    using (var errorDialog = new InternalErrorDialog(RaisedEx, Handlecount)) {
                        errorDialog.ShowDialog(ZephirBaseForm4.MainWindow);
                    }
                }



            } catch (Exception exc) {
                try {
                    // Removing ":" and "/" from the culture-dependent date keeps the file name
                    // valid for cultures that use those separators. Other separators, such as ".",
                    // stay in the name.
                    string dtstr = "Zephir Error " + DateTime.Now.ToString().Replace(":", "").Replace("/", "") + ".log";
                    string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), dtstr);
                    using (StreamWriter sw = File.CreateText(path)) {
                        string str_send = Sprachtools.Translate("Es wurde folgende Ausnahme ausgelöst:") +
                                          STR_BREAK + BugReporter.GetExceptionInfo(exc) +
                                          STR_BREAK + Sprachtools.Translate("Beim Verarbeiten folgender Ausnahme:") +
                                          STR_BREAK + BugReporter.GetExceptionInfo(RaisedEx) + STR_BREAK + Handlecount;
                        sw.WriteLine(str_send);
                    }
                    ZephirEvents.Notification(Sprachtools.Translate("Beim Behandeln einer Ausnahme ist eine weitere Ausnahme aufgetreten.\r\n\r\nAuf Ihrem Desktop wurde eine Fehlerdatei mit dem Namen '{0}' angelegt, bitte senden Sie diese an Ihren ZEPHIR Avenue Händler.", dtstr));
                } catch (Exception ex) { }
                Environment.Exit(1);
            }
        }
		
		/// <summary>
		/// On exit the timers are stopped, the license is freed and the user is logged out. Scanner
		/// close errors are only traced.
		/// </summary>
		static void Application_ThreadExit(object sender, EventArgs e) {
			Trace.WriteLine("Thread Exit");
			TimerThreadManager.DisableTimer();
			
			if(User.Current!=null) {
				CallaTia.Lizenzen.Free();
				User.Current.LogoutEx();
			}
			if(User.BCD_Scanner!=null) {
				try {
					User.BCD_Scanner.Close();
				} catch(Exception ex) {
					Trace.WriteLine(ex.Message,"IT3800");
				}
			}
		}

#if false // form_Closed: the fuller copy stands in the other half of MainWindow
		void form_Closed(object sender, EventArgs e) {
			if (sender is WindowsControlLibrary.Mandanten.Mandantenverwaltung || sender is PrinoZa.ImportFormular) {
				TimerThreadManager.EnableTimer();
			}
		}
#endif

		[System.Diagnostics.DebuggerStepThrough()]
		void MainWindow_KeyDown(object sender, KeyEventArgs e) {
			// Escape closes the main window when no child is open. Otherwise it closes the active
			// child, or the first child if none is active. Escape that closes an open drop-down list is the
			// list's (Mono passes it to the form while the list is open).
			if (e.KeyCode == Keys.Escape) {
				Control fokus = this.ActiveMdiChild;
				while (fokus is ContainerControl && ((ContainerControl)fokus).ActiveControl != null)
					fokus = ((ContainerControl)fokus).ActiveControl;
				if (fokus is ComboBox && ((ComboBox)fokus).DroppedDown)
					return;
				e.Handled = true;
				if (this.MdiChildren.Length == 0) {
					this.Close();
					return;
				}

				if (this.ActiveMdiChild != null) {
					this.ActivateMdiChild(this.ActiveMdiChild);
				}

				if (this.ActiveMdiChild == null) {
					this.ActivateMdiChild(this.MdiChildren[0]);
				}

				if (this.ActiveMdiChild != null) {
					this.ActiveMdiChild.Close();
				}
			} else if (e.KeyCode == Keys.F4 && this.MdiChildren.Length == 0) {
                e.Handled = true;
				this.miMandantenwechsel_Click(sender, EventArgs.Empty);
            } else if (e.KeyCode == Keys.D && e.Alt && e.Control && e.Shift) {// Strg+Alt+Shift+D
				Sprachwechsel("ger");
			} else if (e.KeyCode == Keys.E && e.Alt && e.Control && e.Shift) {// Strg+Alt+Shift+E
				Sprachwechsel("eng");
			} else if (e.KeyCode == Keys.S && e.Alt && e.Control && e.Shift) {// Strg+Alt+Shift+S
				Sprachwechsel("spa");
			} else if (e.KeyCode == Keys.R && e.Alt && e.Control && e.Shift) {// Strg+Alt+Shift+R
				Sprachwechsel("fre");
			}
		}

		/// <summary>
		/// The setup check runs first, because it may end the application before the conversions
		/// touch the database.
		/// </summary>
		void MainWindow_Load(object sender, EventArgs e) {
			ThreadErinnerung();
			if (user.Mandant.Einrichtungsstatus != WindowsControlLibrary.Mandanten.Mandant.EinrichtungsstatusEnum.OK && !user.RolePermission("43", RoleAccess.WRITE)) return;

			Sprachtools.KeyKonvertieren_V3("Auswertung im Modul 'Leitstand manuell'");
			
			// vorübergehende Datenkonvertierung
			ZephirEinrichtungDialog frm = new ZephirEinrichtungDialog();
			// Each call names a table, its ID column and the text columns to convert. The order of
			// the text columns follows the table layout.
			frm.Djaison("kategorien", "KategorienID", "aBez");
			frm.Djaison("strukturtyp", "StrukturTypID", "aBezeichnung");
			frm.Djaison("mandantensprache", "MandantenspracheID", "aBezeichnung");
			frm.Djaison("einheitenumrechnung", "EinheitenumrechnungID", "aBezeichnung");
			frm.Djaison("betriebskalender", "BetriebskalendarID", "aBezeichnung", "aMatchCode", "Bemerkung");
			frm.Djaison("arbeitsplaetze", "ArbeitsplatzID", "aBezeichnung", "aMatchCode", "aRaum", "aBemerkung");
			frm.Djaison("schichtmodell", "SchichtmodellID", "aBezeichnung", "aAlteBezeichnung", "aMatchCode");
		}

		void MainWindow_Shown(object sender, EventArgs e) {
            // Point-of-sale users are taken straight to the cash register form once the window is
            // shown.
            if (user.Benutzertyp == Benutzertyp.Kasse_POS) {
                this.miKasse.PerformClick();
            }
        }

		void MainWindow_SizeChanged(object sender, EventArgs e) {
			this.WindowState = FormWindowState.Maximized;
		}

		void MainWindow_MdiChildActivate(object sender, EventArgs e) {
			if (ActiveMdiChild != null) {
				try {
					if (ActiveMdiChild is IPerfLogger) {
						// Performance logging is best effort, and its errors never stop the window
						// list update.
						ZephirBaseForm2.PerfLogger(this.ActiveMdiChild, '#');
					}
				} catch { }
				this.fensterliste.MdiChildActivate(ActiveMdiChild, e);
			}
		}

		/// <summary>
		/// Synchrones Delegat-Aufrufen im UI-Thread.
		/// </summary>
		/// <param name="Delegate">Delegat.</param>
		public void DoOnUIThread(MethodInvoker Delegate) {
			// When called from another thread this blocks until the delegate has run. On the UI
			// thread the delegate runs inline.
			if (this.InvokeRequired) {
				this.Invoke(Delegate);
			} else {
				Delegate();
			}
		}

		/// <summary>
		/// Asynchrones Delegat-Aufrufen im UI-Thread.
		/// </summary>
		/// <param name="Delegate">Delegat.</param>
		/// <param name="args">Argumente, welche an den Delegat übergeben werden.</param>
		/// <returns>Asynchronisationsobjekt welches an DoOnUIThread_End zum auslesen der Delegatsrückgabe übergeben werden kann.</returns>
		public IAsyncResult DoOnUIThread_Begin(MethodInvoker Delegate, params object[] args) {
			if (this.InvokeRequired) {
				// The args are passed to BeginInvoke, but the direct call below ignores them. On
				// the UI thread the delegate runs at once and null is returned.
				return this.BeginInvoke(Delegate, args);
			} else {
				Delegate();
				return null;
			}
		}

		/// <summary>
		/// Auslesen der Rückgabe eines asynchronen Delegataufrufs.
		/// </summary>
		/// <param name="result">Asynchronisationsobjekt.</param>
		/// <returns></returns>
		public object DoOnUIThread_End(IAsyncResult result) {
			// A null result, as returned by DoOnUIThread_Begin on the UI thread, must not reach
			// EndInvoke. Off the UI thread EndInvoke blocks until the delegate finishes.
			if (this.InvokeRequired) {
				return this.EndInvoke(result);
			} else {
				return null;
			}
		}
		#endregion

		private void menuItem51_Click(object sender, EventArgs e) {
			try {
				if (!MdiHelper.BeginAddChild(typeof(global::FiBuModul.FinanzamtFormular))) return;
				MdiHelper.EndAddChild(new global::FiBuModul.FinanzamtFormular());
			} catch (Exception ex) {
				MdiHelper.EndAddChild(null);
				if (!(ex is CallaTia.LicenseException)) {
					throw;
				}
			}
		}

		private void menuItem54_Click(object sender, EventArgs e) {
			try {
				if (!MdiHelper.BeginAddChild(typeof(WaWi.Artikel.Artikelstamm.BarcodeForm))) return;
                MdiHelper.EndAddChild(new WaWi.Artikel.Artikelstamm.BarcodeForm(false, ""));
			} catch (Exception ex) {
				MdiHelper.EndAddChild(null);
				if (!(ex is CallaTia.LicenseException)) {
					throw;
				}
			}
		}

		private void menuItem121_Click(object sender, EventArgs e) {
			// Article copying needs extended feature 8 or 99998. Without either, a notification is
			// shown and nothing opens.
			if (!CallaTia.Lizenzen.CheckExtendedFeature(8) && !CallaTia.Lizenzen.CheckExtendedFeature(99998)) {
				ZephirEvents.Notification(Sprachtools.Translate("Dieser Dienst ist nicht lizensiert."));
				return;
			}
			try {
				if (!MdiHelper.BeginAddChild(typeof(WaWi.Artikel.Dienste.Artikel_Kopierdienst_Form))) return;
                MdiHelper.EndAddChild(new WaWi.Artikel.Dienste.Artikel_Kopierdienst_Form(User.Current.Datenbankverbindung));
			} catch (Exception ex) {
				MdiHelper.EndAddChild(null);
				if (!(ex is CallaTia.LicenseException)) {
					throw;
				}
			}
		}
	}
}
