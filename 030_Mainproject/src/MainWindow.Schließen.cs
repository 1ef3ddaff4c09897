using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Diagnostics;
using System.Threading;

using DatabaseLibrary;

using Fenvito.Mailing;

using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Berichtsgenerator;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Mandanten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Interfaces;
using WährungsModul;
using WindowsControlLibrary.ZephirEinrichtung;

using CallaTia;


using WaWi.Artikel;
using WaWi.Artikel.Inventur;
using WaWi.Artikel.VerkaufStatistik;
using WaWi.Aktionen;
using WaWi.Berichtsgenerator;
using WaWi.Belege;
using WaWi.Belege.Base;
using WaWi.Geschäftspartner;
using WaWi.Belege.WaWiEinrichtung;
using WaWi.Belege.Verkauf;
using WaWi.Belege.Verträge;
using WaWi.Geschäftspartner.ProvisionsgruppenModul;
using WaWi.Geschäftspartner.VerkaufsgebieteModul;
using WaWi.Pakete;


using Datev;


using DublettenModul;

using EDIFACT;

using FiBuModul;
using FiBuModul.Base;
using FiBuModul.Zahlungsbedingungen;


using Logistik.Intrastat;


using PeriodenAbschluss;

using PIMModul;

using PPS;
using PPS.Ressourcen;
using PPS.Ressourcen.Werkzeug;


using PersonalModul;
using PersonalModul.Unternehmensstruktur;





using ReWeModul.Buchung.GUI;

using PrinoZa;

using XMLExport.Dialoge;

using Zahlungsverkehr.Bearbeiten;
using Zahlungsverkehr.Verbuchen;

namespace Fenvito
{
	/// <summary>
	/// Zusammenfassende Beschreibung für MainWindow.
	/// </summary>
	public partial class MainWindow : System.Windows.Forms.Form, ISerienSuche, IDetailLagerkonsistenz, IInventurStarter, IMandantenwechsel, IMainWindow
	{
#if false // alive, termine: declared with their timers in the other half of MainWindow
		private static System.Windows.Forms.Timer alive;
		private static System.Windows.Forms.Timer termine;
#endif

		#region Menu-Events

		/// <summary>
		/// Pattern used by most menu handlers: BeginAddChild returns false when the form should not
		/// be opened again, and the handler returns. Otherwise the new form goes to EndAddChild. If
		/// anything throws, EndAddChild(null) ends the pending add. A LicenseException is
		/// swallowed, and every other exception is rethrown.
		/// </summary>
#if false // miVerkauf_BerichteVerkaufsbelege_Click: the fuller copy stands in the other half of MainWindow
		private void miVerkauf_BerichteVerkaufsbelege_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(BerichtsgeneratorForm)))
				{
					return;
				}

				// The report generator is opened for the sales documents module with its licence
				// type and the key "2E".
				MdiHelper.EndAddChild(new BerichtsgeneratorForm(Modul.Verkaufsbelege, LizenzTyp.Verkaufsbelege, "2E", "Verkaufsbelege"));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

		private void miVerkauf_Popup(object sender, System.EventArgs e)
		{
		}

#if false // miVerkaufEinrichtung_Click: the fuller copy stands in the other half of MainWindow
		private void miVerkaufEinrichtung_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(WaWiEinrichtungFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new WaWiEinrichtungFormular(user, WaWi.Belege.Base.EinkaufVerkauf.Verkauf));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miVerkaufsAufträge_Click: the fuller copy stands in the other half of MainWindow
		private void miVerkaufsAufträge_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(VerkaufsBelegeFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new VerkaufsBelegeFormular());
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miVerkaufsgebiete_Click: the fuller copy stands in the other half of MainWindow
		private void miVerkaufsgebiete_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(VerkaufsgebieteFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new VerkaufsgebieteFormular(user, false));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

		private void miVerkaufsstat_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(VerkaufStatistikFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new VerkaufStatistikFormular());
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}

#if false // miVerladung_Click: the fuller copy stands in the other half of MainWindow
		private void miVerladung_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(VerladungFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new VerladungFormular("", false));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miVerschrottungsliste_Click: the fuller copy stands in the other half of MainWindow
		private void miVerschrottungsliste_Click(object sender, System.EventArgs e)
		{
			using (VerschrottungslisteDruckDialog dlg = new VerschrottungslisteDruckDialog())
			{
				dlg.ShowDialog(this);
			}
		}
#endif

#if false // miVerschrottungsprotokoll_Click: the fuller copy stands in the other half of MainWindow
		private void miVerschrottungsprotokoll_Click(object sender, System.EventArgs e)
		{
			using (VerschrottungsprotokollDruckDialog dlg = new VerschrottungsprotokollDruckDialog())
			{
				dlg.ShowDialog(this);
			}
		}
#endif

		private void miVertikalTeilen_Click(object sender, System.EventArgs e)
		{
			LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical);
		}

#if false // miVerträgeEK_Click: the fuller copy stands in the other half of MainWindow
		private void miVerträgeEK_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Both contract menus use the same form type. The extra title lets the purchase
				// and sales views be told apart in the MDI list.
				if (!MdiHelper.BeginAddChild(typeof(VerträgeFormular), false, Sprachtools.Translate("Verträge Einkauf")))
				{
					return;
				}

				MdiHelper.EndAddChild(new VerträgeFormular(WaWiBereich.Einkauf));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miVerträgeVK_Click: the fuller copy stands in the other half of MainWindow
		private void miVerträgeVK_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(VerträgeFormular), false, Sprachtools.Translate("Verträge Verkauf")))
				{
					return;
				}

				MdiHelper.EndAddChild(new VerträgeFormular(WaWiBereich.Verkauf));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miVertreter_Click: the fuller copy stands in the other half of MainWindow
		private void miVertreter_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(VertreterFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new VertreterFormular(user, false));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miVortragsbuchung_Click: the fuller copy stands in the other half of MainWindow
		private void miVortragsbuchung_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The second argument true is passed only by the booking and payment forms, which
				// also maximise the main window.
				if (!MdiHelper.BeginAddChild(typeof(VortragsbuchungFormular), true))
				{
					return;
				}

				VortragsbuchungFormular editForm = new VortragsbuchungFormular();
				// Maximises the main window before the form is added, then focus is set once the
				// form is a child.
				WindowState = FormWindowState.Maximized;

				MdiHelper.EndAddChild(editForm);
				editForm.FocusSetzen();
			}

			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miWährungen_Click: the fuller copy stands in the other half of MainWindow
		private void miWährungen_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(WährungsFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new WährungsFormular(user));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miWarennummern_Click: the fuller copy stands in the other half of MainWindow
		private void miWarennummern_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(IntraWarenNrFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new IntraWarenNrFormular(user));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

		/// <summary>
		/// Deletes all purchase and sales documents and clears the collected stock movements. Only
		/// the user names "boss" and "admin" may run it, and only after the dialog returns Yes.
		/// </summary>
#if false // miWaWiBelegeReset_Click: the fuller copy stands in the other half of MainWindow
		private void miWaWiBelegeReset_Click(object sender, System.EventArgs e)
		{
			if ((WindowsControlLibrary.Benutzerverwaltung.User.Current.Username == "boss") || (WindowsControlLibrary.Benutzerverwaltung.User.Current.Username == "admin"))
			{
				using (LagerResetDialog l = new LagerResetDialog())
				{
					l.label2.Text = Sprachtools.Translate("Dieser Dienst löscht alle Ein-/Verkaufsbelege\r\nund bereinigt die gesammelten Lagerbewegungen!");
					if (l.ShowDialog(this) == DialogResult.Yes)
					{
						if (FIXIt.ResetWaWiBelege(WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung))
						{
							MessageBox.Show(this, Sprachtools.Translate("Die Aktion wurde erfolgreich abgeschlossen."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
						else
						{
							MessageBox.Show(this, Sprachtools.Translate("Die Aktion konnte auf Grund eines Fehlers nicht abgeschlossen werden."), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
			else
			{
				MessageBox.Show(this, Sprachtools.Translate("Nur die Benutzer 'boss' und 'admin' dürfen diesen Dienst ausführen!"), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
#endif

#if false // miWerksbereich_Click: the fuller copy stands in the other half of MainWindow
		private void miWerksbereich_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(UnternehmensstrukturFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new UnternehmensstrukturFormular(false, false));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miWerkzeuge_Click: the fuller copy stands in the other half of MainWindow
		private void miWerkzeuge_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(WerkzeugeFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new WerkzeugeFormular());
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

		private void miXml_Click(Object sender, System.EventArgs e)
		{
			// This menu only shows a licence notice and never opens a form.
			ZephirEvents.Notification(Sprachtools.Translate("Sie benötigen eine Lizenz um das Modul XML-Export verwenden zu können. Bitte fragen Sie Ihren Händler zu Details."));
		}

#if false // miXMLImport_Click: the fuller copy stands in the other half of MainWindow
		private void miXMLImport_Click(Object sender, System.EventArgs e)
		{
			// XML import opens only after the internal password check succeeds.
			if (PasswortabfrageIntern())
			{
				try
				{
					if (!MdiHelper.BeginAddChild(typeof(XMLImportDialog)))
					{
						return;
					}

					MdiHelper.EndAddChild(new XMLImportDialog(user));
				}
				catch (Exception ex)
				{
					MdiHelper.EndAddChild(null);
					if (!(ex is LicenseException))
					{
						throw;
					}
				}
			}
		}
#endif

#if false // miZahlungsbedingungen_Click: the fuller copy stands in the other half of MainWindow
		private void miZahlungsbedingungen_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(ZahlungsbedingungFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new ZahlungsbedingungFormular(user));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miZephirEinrichtung_Click: the fuller copy stands in the other half of MainWindow
		private void miZephirEinrichtung_Click(Object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(ZephirEinrichtungFormular)))
				{
					return;
				}

				MdiHelper.EndAddChild(new ZephirEinrichtungFormular());
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miZMeldung_Click: the fuller copy stands in the other half of MainWindow
		private void miZMeldung_Click(Object sender, System.EventArgs e)
		{
			try
			{
				// Uses the inverted form of the pattern: the form is added only when BeginAddChild
				// allows it.
				if (MdiHelper.BeginAddChild(typeof(ZMeldungFormular), true))
				{
					MdiHelper.EndAddChild(new ZMeldungFormular(user));
				}
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miZVBearbeitung_Click: the copy in 006 fits the built form, whose constructor loads its set-up itself
		private void miZVBearbeitung_Click(Object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(ZahlungsverkehrFormular), true))
				{
					return;
				}

				// The window is maximised before the form is built. EinrichtenLaden runs after
				// EndAddChild, so the form is already an MDI child when it loads its setup.
				WindowState = FormWindowState.Maximized;

				ZahlungsverkehrFormular form = new ZahlungsverkehrFormular(user);
				MdiHelper.EndAddChild(form);
				form.EinrichtenLaden();
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

#if false // miZVVerbuchung_Click: the fuller copy stands in the other half of MainWindow
		private void miZVVerbuchung_Click(Object sender, System.EventArgs e)
		{
			try
			{
				if (!MdiHelper.BeginAddChild(typeof(ZahlungVerbuchenFormular), true))
				{
					return;
				}

				WindowState = FormWindowState.Maximized;
				MdiHelper.EndAddChild(new ZahlungVerbuchenFormular(user));
			}
			catch (Exception ex)
			{
				MdiHelper.EndAddChild(null);
				if (!(ex is LicenseException))
				{
					throw;
				}
			}
		}
#endif

		#endregion

		/// <summary>
		/// Runs after the window has closed. It frees the progress bar, the licence user list and
		/// the mail client in that order, then calls the base handler.
		/// </summary>
		protected override void OnClosed(System.EventArgs e)
		{
			ProgressDialogAsync.DisposeProgressbar();
			CallaTia.Lizenzen.ReleaseUserList();
			SimpleMAPI_NP_Client.Terminate();
			base.OnClosed(e);
		}

		/// <summary>
		/// Decides whether the program may end. mandantenwechsel 2 closes without asking. Any other
		/// value shows BeendenDlg, and only OK lets the close go on. On cancel, e.Cancel keeps the
		/// window open.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			bool abbruch = false;

			if (mandantenwechsel == 2)
			{
				abbruch = true;
			}
			else
			{
				using (BeendenDlg l = new BeendenDlg(mandantenwechsel))
				{
					if (l.ShowDialog(this) == DialogResult.OK)
					{
						abbruch = true;
					}
				}
			}

			if (abbruch)
			{
				// Stops the timers before the child windows close, so no tick runs against forms
				// that are being torn down.
				termine.Stop();

				// Each MDI child gets its own Close, so its own closing logic runs before the
				// locks below are released.
				foreach (Form currentMdiChild in MdiChildren)
				{
					currentMdiChild.Close();
				}

				ProgressDialogAsync.KillProgressbarThread();

				alive.Stop();

				try
				{
					// Tables whose aUser column marks a document as locked by a user. On exit
					// every lock held by the current user is set back to '0' so others can edit
					// again. A table added to the lock scheme must be listed here too.
					string[] reservierungstabellen = new string[]
					{
						"aktionsdokumente",
						"anlagengutdokumente",
						"artikeldokumente",
						"fahrzeugdokumente",
						"fertigungsdokumente",
						"kundendokumente",
						"leiharbeiterdokumente",
						"mandantendokumente",
						"personaldokumente",
						"postbuchdokumente",
						"arbeitsgangdokumente",
						"ppsressourcendokumente",
						"technologiedokumente",
						"projektdokumente",
						"pruefauftragdokumente",
						"pruefplandokumente",
						"vertraege_einkauf_dokumente",
						"vertraege_verkauf_dokumente"
					};

					foreach (string tabelle in reservierungstabellen)
					{
						// The table name comes only from the fixed list above. The user ID is put
						// into the SQL text as a quoted string.
						User.Current.Datenbankverbindung.nonquery("UPDATE " + tabelle + " SET aUser='0' WHERE aUser='" + User.Current.ID + "'");
					}

					// Stores the window layout for the next start. It shares the try with the lock
					// release, so a failing UPDATE also skips this step and shows a notification
					// instead.
					user.SetWindowValues(this.GetType(), this, false, false, false);
				}
				catch (Exception ex)
				{
					ZephirEvents.Notification(ex);
				}

				// A tenant change (any value above 0) starts the program again from its own folder
				// after this instance ends. A failed start is only reported and does not stop the
				// close.
				if (mandantenwechsel > 0)
				{
					try
					{
						Process.Start(Application.ExecutablePath);
					}
					catch (Exception f)
					{
						ZephirEvents.Notification(f);
					}
				}
			}
			else
			{
				e.Cancel = true;
			}

			// Reset after every attempt, including a cancelled one, so a later ordinary close asks
			// normally and does not restart.
			mandantenwechsel = 0;

			base.OnClosing(e);
		}

		/// <summary>
		/// With no current user it returns before base.OnLoad. So the Load event is never raised
		/// and the menu is not translated.
		/// </summary>
#if false // OnLoad: the fuller copy stands in the other half of MainWindow
		protected override void OnLoad(EventArgs e)
		{
			if (User.Current == null)
			{
				return;
			}

			SetForegroundWindow(this.Handle);

			base.OnLoad(e);

			// A form without a main menu skips translation.
			if (Menu == null)
			{
				return;
			}
			Sprachtools.MenuÜbersetzen(this.Menu);
		}
#endif

		/// <summary>
		/// Turns two kinds of exceptions from message handling into dialogs so they do not end the
		/// program. All other exceptions pass through.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			try
			{
				base.WndProc(ref m);
			}
			catch (System.Security.SecurityException ex)
			{
				string msg = ex.Message;
				try
				{
					// Finds the first non-empty stack line after the frame that holds
					// "PermissionSet.Demand", which is the code that asked for the right. That
					// line is added to the message in braces.
					string[] lines = ex.StackTrace.Split('\r', '\n');
					// Betroffenen Code ermitteln
					bool i = false;
					foreach (string l in lines)
					{
						if (l != null)
						{
							if (i && l != "")
							{
								string m1 = l.Trim();
								if (m1.Length > 2)
								{
									// Eliminiere ' at ' am Anfang der Zeile
									m1 = m1.Remove(0, 3);
								}
								msg = msg + "\r\n{ " + m1 + " } ";
								break;
							}
							else if (l.IndexOf("PermissionSet.Demand") != -1)
							{
								i = true;
							}
						}
					}
				}
				catch
				{ }
				Rechte.SecurityMsgBox(msg);
				// Resets the cursor, since the handler that failed may have left a wait cursor
				// set.
				this.Cursor = Cursors.Default;
			}
			catch (System.MissingMethodException ex)
			{
				MessageBox.Show(this, Sprachtools.Translate("Es ist ein Fehler beim Aufruf einer Funktion aufgetreten!\n\n{0}", ex.Message), Sprachtools.S_Fehler, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		#region Dispose
		/// <summary>
		/// Es werden alle verwendeten Ressourcen bereinigt.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
