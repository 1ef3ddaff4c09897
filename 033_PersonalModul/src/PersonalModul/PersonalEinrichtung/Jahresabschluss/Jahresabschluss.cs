using System;
using System.Collections;
using System.Windows.Forms;

using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using PersonalModul.Leiharbeiter;
using PersonalModul.Arbeitszeiterfassung;

namespace PersonalModul.PersonalEinrichtung.Jahresabschluss
{
	/// <summary>
	/// Zusammenfassende Beschreibung für Jahresabschluss.
	/// </summary>
	public class Jahresabschluss
	{
		/// <summary>
		/// Set only in the constructor; every closing step runs on behalf of this user's database
		/// connection.
		/// </summary>
		private User user;
		public readonly DB_Connection dbConn;
		public IList personalliste = new ArrayList();
		public IList leiharbeiterliste = new ArrayList();
		/// <summary>
		/// Set only once leftover leave has been expired; it is then stored as bVerfallen on the
		/// row for this year.
		/// </summary>
		bool verfallen;
		public int aktAbschlussJahr;
		private int uJahresabschlussID;

		public Jahresabschluss(User Usr, int Jahr)
		{
			user = Usr;
			dbConn = user.Datenbankverbindung;
			// Must be set before InsertNew, which looks up and inserts the row for this year.
			aktAbschlussJahr = Jahr;
			// Makes sure a UJahresabschluss row exists for the year before any person is
			// processed; creating the object twice does not add a second row.
			InsertNew();
            
			// "NochAktiveMitarbeiter"
			// das sind alle aktiven Mitarbeiter, inkl. denen, deren Vertrag innerhalb des Abschlussjahres auslaufen.
			IList EintrittsDatum = dbConn.getSingleColumn(("select PersID from Personal where bmitarbeiternochaktiv=1  and bBewerber = 0 and PersID>1"));
			if(EintrittsDatum.Count!=0)
			{
				foreach(string s in EintrittsDatum)
				{
					Personal p = new Personal(int.Parse(s));
					personalliste.Add(p);
				}
			}

			// Active temporary workers only, with LeihArbID above 1.
			EintrittsDatum = dbConn.getSingleColumn(("select LeihArbID from Leiharbeiter where bnochaktiv=1 and LeihArbID>1"));
			if(EintrittsDatum.Count!=0)
			{
				foreach(string s in EintrittsDatum)
				{
					Leiharbeiter.Leiharbeiter p = new Leiharbeiter.Leiharbeiter(int.Parse(s));
					leiharbeiterliste.Add(p);
				}
			}

		}

		#region Eigenschaften
		public static bool ErstabschlussFestlegen
		{
			get
			{
				//hier auslesen mit UJahresabschlussID=0
				return int.Parse(User.Current.Datenbankverbindung.gettext("select jahr from UJahresabschluss where UJahresabschlussID=0")) == 0;
			}
		}
		#endregion

		#region Methoden
		
		/// <summary>
		/// DB-Einträge eines Jahresabschlusses löschen.
		/// </summary>
		public void Delete()
		{
			try
			{
				dbConn.BeginTransaction();

				dbConn.nonquery("delete from UJahresabschluss where Jahr="+this.aktAbschlussJahr.ToString());
					
				dbConn.Commit();
			}
			catch(Exception Ex)
			{
				ZephirEvents.Notification(Ex, Sprachtools.Translate("Löschen"));
				dbConn.Rollback();
				throw Ex;
			}
		}
		/// <summary>
		/// neue Instanz der UJahresabschlussliste anlegen wenn noch nicht vorhanden. Sollte nur aufgerufen werden, wenn alle
		/// Insatnzen bereits angelegt werden sollen, also beim 1. Jahresabschlusslauf
		/// </summary>
		public void InsertNew()
		{
			// If a row for this year already exists, nothing is inserted, so the ID field keeps
			// its default.
			if(dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr="+this.aktAbschlussJahr.ToString())!=null)
				return;
			try
			{
				dbConn.BeginTransaction();
				
				this.uJahresabschlussID=dbConn.NextAvailableID("UJahresabschluss", "UJahresabschlussID");

				dbConn.nonquery("insert into UJahresabschluss (UjahresabschlussID,Jahr) values "
					+"("+this.uJahresabschlussID.ToString()
					+","+this.aktAbschlussJahr.ToString()
					+");"
					);
				
				dbConn.Commit();
			}
			catch(Exception Ex)
			{
				ZephirEvents.Notification(Ex, Sprachtools.Translate("Fehler beim Erstellen"));
				dbConn.Rollback();
				throw Ex;
			}


		}
		/// <summary>
		/// Berechnet den Jahresabschluss für einen Mitarbeiter der nicht im PErsonalstamm gelistet wird für.
		/// </summary>
		/// <param name="Leiharbeiter"></param>
		/// <returns></returns>
		public bool JahresabschlussDurchführen(Leiharbeiter.Leiharbeiter Leiharbeiter)
		{
			try
			{
				// A year that is already closed counts as success, so a dialog run over many
				// people does not stop at it.
				if(Leiharbeiter.JabJahr == this.aktAbschlussJahr)
				{
					MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Für Fremdmitarbeiter {0} wurde bereits ein Abschluss für das Jahr {1} durchgeführt.", Leiharbeiter.VollName, this.aktAbschlussJahr),Sprachtools.S_Hinweis,MessageBoxButtons.OK,MessageBoxIcon.Information);
					return true;
				}
				Zeitkonto	zkm = new Zeitkonto(Leiharbeiter);;
				if(zkm.Jahresabschlussberechnen(Leiharbeiter, this.aktAbschlussJahr))
				{
					zkm.Save();
				}
				else 
				{
					// If the calculation fails, the account is deleted and JabJahr is left
					// unchanged, so the person can be closed again later.
					zkm.Delete();
					return false;
				}
				// JabJahr is written last and marks the person as closed for this year; it is also
				// the guard checked above.
				Leiharbeiter.JabJahr = this.aktAbschlussJahr;
				Leiharbeiter.Save();
				return true;
			}
			catch(Exception ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
		}

		/// <summary>
		/// berechnet den Jahresabschluss 
		/// </summary>
		public bool JahresabschlussDurchführen(Personal Mitarbeiter)
		{			
			try
			{
				if(Mitarbeiter.JabJahr == this.aktAbschlussJahr)
				{
					MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Für Mitarbeiter {0} wurde bereits ein Abschluss für das Jahr {1} durchgeführt.", Mitarbeiter.VollName, this.aktAbschlussJahr),Sprachtools.S_Hinweis,MessageBoxButtons.OK,MessageBoxIcon.Information);
					return true;
				}
				// Jahresabschluss Arbeitszeitkonto
				Zeitkonto	zkm = new Zeitkonto(Mitarbeiter);;
				if(zkm.Jahresabschlussberechnen(Mitarbeiter, this.aktAbschlussJahr))
				{
					zkm.Save();
				}
				else 
				{
					zkm.Delete();
					return false;
				}
				// Jahresabschluss Urlaub
				Urlaubsliste ulm = new Urlaubsliste(Mitarbeiter, false);
				ulm.UrlaubeBuchen(this.aktAbschlussJahr);
				ulm.Save();
				// Jahresabschluss Krankheit
				KrankListe klm = new KrankListe(Mitarbeiter, false);
				klm.KrankmeldungenBuchen(this.aktAbschlussJahr);
				klm.Save();				
				// Jahresabschluss Sonderzeiten
				Fehlzeiten fzm = new Fehlzeiten(Mitarbeiter,false);
				fzm.FehlzeitenBuchen(aktAbschlussJahr);
				fzm.Save();

				/* Übertragen der Reststunden auf die der Personen-Liste */
				PersonalEinrichtung pe = PersonalEinrichtung.GetPersonalEinrichtung();
				// Leftover leave carries over unless expiry is switched on and the expiry date is
				// already past, in which case RestVJ becomes 0.
				if(pe.RestansprücheVerfallen)
				{
					if(pe.dateVerfall <= dbConn.GetDate())
					{
						Mitarbeiter.RestVJ = 0;
					}
					else
					{
						// People who join after the closing year keep their current RestVJ
						// unchanged.
						if(Mitarbeiter.EintrittsDatum.Date.Year<=this.aktAbschlussJahr)
						{
							Mitarbeiter.RestVJ = ulm.Resttage;
						}
					}
				}
				else
				{
					if(Mitarbeiter.EintrittsDatum.Date.Year<=this.aktAbschlussJahr)
					{
						Mitarbeiter.RestVJ = ulm.Resttage;
					}
				}
				Mitarbeiter.JabJahr = this.aktAbschlussJahr;
				// Extra leave is only valid for one year, so it is set back to 0 after each
				// closing.
				Mitarbeiter.Zusatzurlaub = 0;
				Mitarbeiter.Save();
				return true;
			}
			catch(System.Exception ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
		}
		/// <summary>
		/// Die Reststunden aller Mitarbeiter verfallen lassen.
		/// </summary>
		public void RestansprücheVerfallenLassen()
		{
			try
			{
				// Runs over the whole personalliste of this object, not only the people checked in
				// the dialog.
				foreach(Personal p in personalliste)
				{
					Urlaubsliste urlm = new Urlaubsliste(p, false);
					// Expired leave is last year's rest minus the leave already taken against it;
					// for example, RestVJ 5 and Genommen[1] 3 give 2 expired days.
					p.verfallenerUrl = p.RestVJ - urlm.Genommen[1];
					p.Save();
				}

				verfallen = true;

				dbConn.BeginTransaction();
		
				dbConn.UpdateValues("UJahresabschluss", "Jahr="+this.aktAbschlussJahr.ToString(), new Parameter("bVerfallen", verfallen));

				dbConn.Commit();
			}
			catch(Exception ex)
			{
				ZephirEvents.Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
				// Expired days already saved per person are not undone here; only the flag update
				// is rolled back.
				dbConn.Rollback();
			}

		}
		/// <summary>
		/// Gibt alle Jahresabschlüsse als Array von Ints sortiert nach den Jahren zurück
		/// Das sind alle in der Datenbank gespeicherten Jahre.
		/// </summary>
		/// <returns></returns>
		public static int[] AlleAbschlüsse()
		{
			// The row with ID 0 holds the first-closing year and is left out here.
			IList Jahre =  User.Current.Datenbankverbindung.getSingleColumn("select jahr from UJahresabschluss where UJahresabschlussID>0 order by jahr asc");
			// Returns null rather than an empty array when no year is stored.
			if(Jahre.Count == 0) return null;
			int i = 0;
			int[] ja = new int[Jahre.Count];
			foreach(string j in Jahre)
			{
				ja[i] = int.Parse(j);
				i++;
			}
			return ja;
		}
		/// <summary>
		/// Gibt True zurück, wenn dieses Jahr für den Jahresabschluss in Jahr ohne zu speichern möglich ist.
		/// Das bedeutet alle Monatsabschlüsse dieses Jahres sind bereits durchgeführt.
		/// </summary>
		/// <param name="Jahr"></param>
		/// <returns></returns>
		public static bool JahresabschlussMöglich(int Jahr)
		{
			// normal mit monat des ersten Monatsabschluss von Personal
			if(int.Parse(User.Current.Datenbankverbindung.gettext("select jahr from PMonatsabschluss where PMonatsabschlussID=0")) == Jahr)
			{
				// In the first closing year, counting starts at the month of the first monthly
				// closing, not at January.
				int MonatVon = int.Parse(User.Current.Datenbankverbindung.gettext("select monat from PMonatsabschluss where PMonatsabschlussID=0"));
				IList Monate = User.Current.Datenbankverbindung.getSingleColumn("select monat from PMonatsabschluss where jahr="+Jahr.ToString()+" order by monat asc");
				// The months must run from MonatVon to 12 without gaps; for example, MonatVon 4
				// needs exactly 9 rows, 4 to 12. A duplicate month changes the count and gives
				// false.
				if(Monate.Count != 13-MonatVon) return false;
				for(int i=0;i < 13-MonatVon;i++)
				{
					if(int.Parse((string)Monate[i]) != (i+MonatVon)) return false;
				}
				return true;
			}
			// Any other year needs every month from 1 to 12, each exactly once.
			IList Monatea = User.Current.Datenbankverbindung.getSingleColumn("select monat from PMonatsabschluss where jahr="+Jahr.ToString()+" order by monat asc");
			if(Monatea.Count != 12) return false;
			for(int i=0;i < 12;i++)
			{
				if(int.Parse((string)Monatea[i]) != (i+1)) return false;
			}
			return true;
		}
		/// <summary>
		/// Gibt das Jahr zurück, für das der letzte Jahresabschluss gelaufen ist.
		/// </summary>
		/// <returns></returns>
		public static int LetzterJahresabschluss()
		{
			// max(jahr) also takes in the row with ID 0.
			return int.Parse(User.Current.Datenbankverbindung.gettext("select max(jahr) from UJahresabschluss"));
		}
		public static bool Verfallen(int Jahr)
		{
			string ver = User.Current.Datenbankverbindung.gettext("select bVerfallen from UJahresabschluss where Jahr="+Jahr.ToString());
			// A missing row for the year counts as not expired; any value other than 0 counts as
			// expired.
			if(ver!= null)
			{
				if(int.Parse(ver) == 0)
					return false;
				else
					return true;
			}
			return false;
		}
		#endregion
	}
}
