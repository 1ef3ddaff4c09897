using System;
using WindowsControlLibrary.Mandanten;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.PowerManagement;
using System.Timers;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Misc;
using System.Diagnostics;
using PIMModul.Nachrichten;
using FiBuModul.Base;
using WindowsControlLibrary.Base.Helper;
using WaWi.Belege.Verträge;
using WaWi.Belege.Base;
using System.Data;


namespace PIMModul.Erinnerung
{
	/// <summary>
	/// Owns the minute timer that refills the message window, and shows the birthday and recurring
	/// document dialogs once at construction.
	/// </summary>
	public class DialogManager 
	{
		private GeburtstageErinnerungsDialog geburtstage;
		static Erinnerung erinnerung;
		System.Windows.Forms.Timer Timer_Erinnerung;
		User user;

		public NachrichtenWindow NachrichtenWindow
        {
			get { return nachrichtenWin; }
        }

		static NachrichtenWindow nachrichtenWin;

		public DialogManager(User user,System.Windows.Forms.Timer termine)
		{
			Timer_Erinnerung = termine;
			this.user = user;
			nachrichtenWin = new NachrichtenWindow();
			nachrichtenWin.QueryReload += new EventHandler(nachrichtenWin_QueryReload);

			// The message window is owned by the main window, so it stays above it and is
			// minimised and closed with it.
			ZephirBaseForm4.MainWindow.AddOwnedForm(nachrichtenWin);

			// The reminder store is static and shared by all static members below; each new
			// DialogManager replaces it.
			erinnerung = new Erinnerung ( user );

			// Runs the modal start dialogs inside the constructor, so construction returns only
			// after the user closes them.
			TimerStarten();
        }
		private void TimerStarten()
		{
			// Event handeler für den Timer der Termin erinnerung definieren
			Timer_Erinnerung.Tick += new EventHandler(Timer_Erinnerung_Tick);
			// Interval is in milliseconds: 60000 is one minute.
			Timer_Erinnerung.Interval = 60000; // 1 Minute
			Timer_Erinnerung.Enabled = true; 



			// A failed birthday query is reported and does not stop the document checks and the
			// first message load that follow.
			try
			{
				// Geburtstage suchen und den Geburtstagserinnerungsdialog anzeigen , wenn welche da sind
				if(erinnerung.GeburtstagslisteLaden() > 0)
				{
					geburtstage = new GeburtstageErinnerungsDialog();
					using(geburtstage)
					    geburtstage.ShowDialog(ZephirBaseForm4.MainWindow);
				}
			}
			catch(Exception ex)
			{
				ZephirEvents.Notification(ex);
			}

			using(BelegController controller = BelegController.CreateBelegControllerStrong())
			{
				//Check wiederkehrende Belege Einkauf
				if(User.Current.RolePermission("0D", RoleAccess.All))
				{
					// This return leaves the method, so the sales check and the first message load
					// are skipped too; the timer was already enabled above.
					if(User.Current.Mandant.Einrichtungsstatus != Mandant.EMandantStatus.Online)
						return; //Keine Belegletzte Nachricht bei MANDANT OFFLINE und MANDANT HISTORISCH

					Token offColToken = new Token();
					Vertrag[] offenW = Vertrag.GetOffeneWiederkehrendeBelege(WaWiBereich.Einkauf, User.Current, false, controller, offColToken);
					if(offenW.Length > 0)
						using(WiederkehrendeBelegeDlg dlg = new WiederkehrendeBelegeDlg(offenW, offColToken)) 
							dlg.ShowDialog(ZephirBaseForm4.MainWindow);
				}
				// Clears the shared controller between the purchase and sales checks so the second
				// query starts empty.
				controller.Clear();

				//Check wiederkehrende Belege Verkauf
				if(User.Current.RolePermission("13", RoleAccess.All))
				{
					Token offColToken = new Token();
					Vertrag[] offenW = Vertrag.GetOffeneWiederkehrendeBelege(WaWiBereich.Verkauf, User.Current, false, controller, offColToken);
					if(offenW.Length > 0)
						using(WiederkehrendeBelegeDlg dlg = new WiederkehrendeBelegeDlg(offenW, offColToken)) 
							dlg.ShowDialog(ZephirBaseForm4.MainWindow);
				}
				controller.Clear();
			}

			// Nachrichtenliste beim Anwendungsstart füllen:
			OnTimedEvent_Erinnerung(this,null);
		}


		
		// Event für den Termin-Erinnerung-Timer
		void Timer_Erinnerung_Tick(object sender, EventArgs e)
		{
			// Ticks run on the UI thread, because this is a Windows Forms timer, so the window can
			// be updated directly.
			OnTimedEvent_Erinnerung(null,null);
		}


		/// <summary>
		/// NachrichtenListeLaden
		/// </summary>
		public static void NachrichtenLaden()
		{
			// The load fills the lists, the window takes them, then they are cleared; if this
			// order changes, entries are lost or shown twice.
			erinnerung.ErinnerungsTermineLaden();
			erinnerung.VerpassteErinnerungLaden();

			ArrayList nachrichten = new ArrayList();

			nachrichten.AddRange ( SendenAn.GetTerminzusendungen ( ) );

			nachrichten.AddRange ( erinnerung.Erinnerungsliste	       );
			nachrichten.AddRange ( erinnerung.VerpassteErinnerungsliste );

			// ACHTUNG:
			nachrichtenWin.TermineHinzufügen(nachrichten); // Hier wird die Liste dereferenziert , die Referenzen sollten also vor diesen Abruf sein

			// Emptied after hand-over so the next load does not add the same appointments again.
			erinnerung.Erinnerungsliste.Clear();
			erinnerung.VerpassteErinnerungsliste.Clear();

        }

		private void nachrichtenWin_QueryReload(object sender, EventArgs e)
        {
			NachrichtenLaden();
        }


		/// <summary>
		/// Zeit für Eventüberprüfung ist gekommen
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void OnTimedEvent_Erinnerung( Object source, System.Timers.ElapsedEventArgs e)
		{
			User user = User.Current;
			if(user == null) return;
			// A global switch can silence the reminder check without stopping the timer.
			if(!TimerThreadManager.TimerIsEnabled) {
				return;
			}

			//Im Fall einer Freischaltung bei vorhandenem Mandanten normaler Programmablauf
			if(!PowerMonitor.ResumedEx || 
				user.Datenbankverbindung.State != ConnectionState.Open || user.Mandant.MandantOffline )
			{
				Trace.WriteLine("+++ MANDANT OFFLINE +++","Zephir.PIM");
				return;
			}
			//Entsprechenden Zeitraum Mandant OFFLINE ermitteln
			user.Mandant.Refresh_Offline_Timespan();
			Trace.WriteLine("Angehalten");

			// wenn das Nachrichtenfenster angezeigt wird sollte es automatisch aktualisiert werden , darum: if(nachrichtenWin.Visible == false)
			if(nachrichtenWin.Visible == false)
				NachrichtenLaden();	// Nachrichten-Liste aktualisieren
			Trace.WriteLine("Fortgesetzt");
		}

		#region Methoden
		/// <summary>
		/// Zugriffspunkt auf die Terminerinnerung
		/// </summary>
		public static Erinnerung Erinnerungen
		{
			get
			{
				return erinnerung;
			}
		}

		/// <summary>
		/// Hier wird der Termin aus der Liste entfernt
		/// </summary>
		/// <param name="terminid">Termin</param>
		public static void TerminEntfernen(int terminid)
		{
			// Removing while counting up skips the entry that follows a removed one, so two
			// adjacent entries with the same ID are not both removed.
			for(int i=0;i<erinnerung.Erinnerungsliste.Count;i++)
			{
				if(((Termin)erinnerung.Erinnerungsliste[i]).ID == terminid)
				{
					erinnerung.Erinnerungsliste.RemoveAt(i);
				}
			}

		}

		/// <summary>
		/// Hier wird ein Termin aus der Bestätigungsliste entfernt
		/// </summary>
		/// <param name="terminid"></param>
		public static void TerminEntfernenAusBestätigungsListe(int terminid)
		{
			// Same index walk as TerminEntfernen: after a removal the next entry is skipped.
			for(int i=0;i<erinnerung.BestätigungsTerminliste.Count;i++)
			{
				if(((Termin)erinnerung.BestätigungsTerminliste[i]).ID == terminid)
				{
					erinnerung.BestätigungsTerminliste.RemoveAt(i);
				}
			}
		}

		public static void TerminEinfügen(Termin termin)
		{
			// erinnerung z. Zt. nicht benutzt
		}

		public static void ZugesendetGeöfnetLeeren()
		{
			erinnerung.iZugesendetGeöffnet.Clear();
		}

		public static void BestätigungGeöfnetLeeren()
		{
			erinnerung.iBestätigungGeöffnet.Clear();
		}

		#endregion
	}






	/// <summary>
	/// Holds the reminder lists for one user; lists are filled by the load methods and emptied by
	/// DialogManager after each hand-over.
	/// </summary>
	public class Erinnerung
	{
		User user;
		DatabaseLibrary.DB_Connection dbConn;
		public IList		Erinnerungsliste				= new ArrayList();
		public IList		VerpassteErinnerungsliste		= new ArrayList();
		public IList		ZugesendetTerminliste			= new ArrayList();
		public IList		BestätigungsTerminliste			= new ArrayList();

		public ArrayList	iZugesendetGeöffnet				= new ArrayList();
		public ArrayList	iBestätigungGeöffnet			= new ArrayList();

		/// <summary>
		/// Für alle
		/// </summary>
		public Erinnerung( User user )
		{
			this.user = user;
			dbConn = user.Datenbankverbindung;
		}
		
		#region verpassten Erinnerung laden

		/// <summary>
		/// Für alle anzeigen(wenn UserID<>-1 , nicht für alle)
		/// </summary>
		public void VerpassteErinnerungLaden()
		{
			// UNSERE REALISIERUNG VEPASSTE TERMINE IST NICHT MEHR VERPASST SONDERN ÜBERFÄLLIG !!!!
		}
		#endregion

		#region ErinnerungsTerminliste Laden
		/// <summary>
		/// Alle aktuellen Terminen welche eine Erinnerung haben werden in die Erinnerungsliste reingeschreiben
		/// </summary>
		public void ErinnerungsTermineLaden()
		{
            try
            {
			// Terminal users never get appointment reminders.
			if(user.Benutzertyp.ToString().Contains("Terminal")) return;

			string sActDate = dbConn.Functions.Date.ExpressionString;
			string sActTime = dbConn.Functions.Time.ExpressionString;
			string sActDateTime = dbConn.Functions.DateAndTime.ExpressionString;

			// Exceptions are switched on so that a locked table is caught below and skipped until
			// the next tick.
			dbConn.EnableExceptions();
			// Database time, not local time, is used to split due and overdue entries, matching
			// the date and time expressions in the query.
			DateTime now = dbConn.GetDateTime();

			// Fällige Termine: 
			// - Immer bei fälligem Erinnerungstermin
			// - Uhrzeit fällig, wenn Nicht ganztägig ist das Datum fällig
			//								if	    kein Tag:	die Uhrzeit ist fällig	oder	Tag fällig
			//								oder    ganzer Tag:	Tag ist fällig

			string sQuery = "SELECT * FROM termine "
				+ "WHERE bDeleted=0 AND UserID=" +  user.UserID.ToString() + " AND bErledigt=0 "
                + "AND ((bErinnerung=0 AND (dateUhrzeit< " 
				+ "" + sActTime + " AND bOhneUhrzeit=0 AND dateDatum= " + sActDate + " "
				+ "OR bOhneUhrzeit=1 AND dateDatum<= " + sActDate +    " "
				+ "OR dateDatum< " + sActDate + ")) "
                + "OR (bErinnerung=1 AND dateErinnerungDatum<= " + sActDate + " AND dateErinnerungUhrzeit< " + sActTime + ")) "
				+ "ORDER BY dateErinnerungDatum, dateErinnerungUhrzeit";

            using(DatabaseLibrary.IDataReaderEx Reader = dbConn.getResultReaderEx(sQuery))
            {
                while(Reader.Read())
                {
                    Termin unTermin = new Termin(Reader);
                    // An appointment whose end has passed goes to the missed list; otherwise it is
                    // still current.
                    if(unTermin.TerminEnde < now)
                        VerpassteErinnerungsliste.Add(unTermin);
                    else
                        Erinnerungsliste.Add(unTermin);
                }
            }
            }
            catch(DatabaseLibrary.Base.ZephirTableNotLockedException)
            {
                // Ignorieren. Ist log. Wenn die Tabelle gelockt ist, können wir gerade nicht auf den Termine zugreifen
            }
            catch(Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}
		#endregion




		#region Geburtsregion Geburtstagsliste Laden
		/// <summary>
		/// Geburtstagierinnerung von Konsten und Mitarbeitern auslösen
		/// </summary>
		public int GeburtstagslisteLaden()
		{
			// Returns a count only; 0 means no dialog. Terminal users and users who turned
			// birthday reminders off always get 0.
			if(user.Benutzertyp.ToString().Contains("Terminal")) return 0;
			if(user.GetIntValue(typeof(TermineSuchDialog),"GeburtstageCbErinnern",1) <= 0) return 0;
			int iWocheTage = user.GetIntValue(typeof(TermineSuchDialog),"GeburtstageCobErinnern",3);
				
			bool bKunden		= user.GetBoolValue(typeof(TermineSuchDialog),"KundenTermine",true);
			bool bKontakte		= user.GetBoolValue(typeof(TermineSuchDialog),"KontakteTermine",true);
			bool bLieferanten	= user.GetBoolValue(typeof(TermineSuchDialog),"LieferantenTermine",true);
			bool bMitarbeiter	= user.GetBoolValue(typeof(TermineSuchDialog),"MitarbeiterTermine",true);
			bool bAusgeschMita	= user.GetBoolValue(typeof(TermineSuchDialog),"AusgeschiedeneMitarbeiterTermine",true);

			DateTime today = dbConn.GetDate();

			// Nachberechnung bezüglich Abweichung vom Einstelldatum ausdrücken
			// bei aktueller Kalenderwoche, alle kommenden Geburtstage, sollen auch die vergangenen der Woche erfasst werden
			// dazu das Zeitfenster um DayOffset in die Vergangenheit schieben
			int DayOffset = (user.GetIntValue(typeof(TermineSuchDialog),"GeburtstageCbErinnernDanach",1)>0) ?
				-7 :									// 7 Tage in die Vergangenheit schieben
				today.DayOfWeek == DayOfWeek.Monday ?	// wenn Tag == Montag
				-2 :									// 2 Tage schieben
				0;	

			//Berechnung des oberen bzw. unteren DatumsWertes des Betrachtungsfenster (welches um den Offsetwert verschoben werden kann)
			DateTime von	= today.AddDays(DayOffset);	
			DateTime bis;

			// Setting values 1 to 6 map to 1, 2, 7, 14 days, 1 month, 3 months ahead; any other
			// value ends the window today.
			switch(iWocheTage)
			{
				case 1 : bis = today.AddDays(1); break;
				case 2 : bis = today.AddDays(2); break;
				case 3 : bis = today.AddDays(7); break;
				case 4 : bis = today.AddDays(14); break;
				case 5 : bis = today.AddMonths(1); break;
				case 6 : bis = today.AddMonths(3); break;
				default : bis = today; break;
			}

			// Sonderregelung Jahreübergreifend (z.Bsp: 20.12. + 5 Tage = 25.12.)
			int thisyear = today.Year;
			// If the window crosses a year end it is shifted into the current year. Example: today
			// 30.12 with bis 06.01 gives shift -6, window 24.12 to 31.12.
			if(von.Year < thisyear) 
				DayOffset = new DateTime(today.Year, 1,1).Subtract(von).Days;
			else if(bis.Year > thisyear)
				DayOffset = -bis.Subtract(new DateTime(today.Year, 12,31)).Days;
			else
				DayOffset = 0;
				
			string sZeitBedingung =  GeburtstageSuchPanel.GetZeitBedingung(DatabaseLibrary.DbTools.DateToDBValue(von.AddDays(DayOffset)),DatabaseLibrary.DbTools.DateToDBValue(bis.AddDays(DayOffset)),today.AddDays(DayOffset),DayOffset);
			
			//Query für Kunden + Kontakte ...
			string sQuery = "SELECT COUNT(AnspID) FROM ansprechpartner a "
				+ "JOIN kunden kk ON kk.KundenID=a.KundenID "
				+ "WHERE kk.KundenID>2" + sZeitBedingung;

			if(!bKunden)	sQuery += " AND kk.eTyp<>" + GeschäftspartnerTyp.Kunde.ID;
			if(!bLieferanten) sQuery +=" AND kk.eTyp<>" + GeschäftspartnerTyp.Lieferant.ID;
			int refCount = Convert.ToInt32(dbConn.getScalar(sQuery + " AND a.bArchiviert=0"));
			
			//Query für Mitarbeiter...
			if(bMitarbeiter)
			{
				// PersID 1 is excluded. Left staff count only when the setting allows it.
				sQuery = "SELECT COUNT(*) FROM personal WHERE PersID>1" + sZeitBedingung;
				if(!bAusgeschMita) 
					sQuery += " AND bMitarbeiterNochAktiv=1 ";
				refCount += Convert.ToInt32(dbConn.getScalar(sQuery));
			}

			//Query für Kontaktadressen...
			if(bKontakte)
			{
				sQuery = "SELECT COUNT(*) FROM kontaktadressen WHERE KontakteID>0" + sZeitBedingung;
				refCount += Convert.ToInt32(dbConn.getScalar(sQuery));
			}

			// Sum of all enabled groups, counted with the same time condition.
			return refCount;
		}
		#endregion
	}
}
