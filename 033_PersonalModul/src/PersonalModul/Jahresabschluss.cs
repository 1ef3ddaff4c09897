namespace PersonalModul {
	using System;
	using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
	using System.Collections;
	using System.Windows.Forms;

	using WindowsControlLibrary.Globalization;

	using DatabaseLibrary;
	using Betriebskalender;
	using WindowsControlLibrary;
	using PersonalModul.Arbeitszeiterfassung;
	using WindowsControlLibrary.Benutzerverwaltung;

	/// <summary>
	/// Closes one year: the constructor records the year and loads every active employee and
	/// contract worker, and the caller then closes each one by one.
	/// </summary>
	public class Jahresabschluss {
		private int uJahresabschlussID;
		private bool verfallen;
		public readonly DB_Connection dbConn;

		public int aktAbschlussJahr; //entsprechend der letzte in der UJahresabschluss Tabelle

		private User user;

		public IList personalliste = new ArrayList();
		public IList leiharbeiterliste = new ArrayList();

		/// <summary>
		/// Erstellt einen neuen Jahresabschluss in der Datenbank und lädt alle anwesendend Personaldatensätze in die personalliste
		/// </summary>
		/// <param name="usr">der aktuell angemeldete User</param>
		public Jahresabschluss(Benutzerverwaltung.User usr, int Jahr) {
			user = usr;
			this.dbConn = user.Datenbankverbindung;
			this.aktAbschlussJahr = Jahr;
			//Neuen Abschluss in der Datenbank erstellen
			InsertNew();

			//Alle Mitarbeiter (Ausser dem Nullmitarbeiter (PersID = 1)) zusammenstellen.
			IList personalliste = dbConn.getSingleColumn("select PersID from Personal where bmitarbeiternochaktiv=1  and bBewerber = 0 and PersID>1");
			Personal pers;
			if(personalliste.Count != 0) {
				//es gibt mitarbeiter in der DB
				foreach(string personal in personalliste) {
					pers = new Personal(int.Parse(personal)); //erzeugt einen kompletten Personaldatensatz aus der DB
					this.personalliste.Add(pers);
				}
			}

			//Alle Leiharbeiter zusammenstellen
			personalliste = dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where bnochaktiv=1 and LeihArbID>1");
			Leiharbeiter leiharbeiter;
			if(personalliste.Count != 0) {
				//es gibt Leiharbeiter in der DB
				foreach(string idstr in personalliste) {
					leiharbeiter = new Leiharbeiter(int.Parse(idstr));
					this.leiharbeiterliste.Add(leiharbeiter);
				}
			}
		}

		#region Berechnungen durchführen

		public bool JahresabschlussDurchführen(Leiharbeiter leiharbeiter) {
			try {
				// A worker already closed for this year counts as a success, so running the
				// closing twice books nothing twice.
				if(leiharbeiter.JabJahr == this.aktAbschlussJahr) {
					MessageBox.Show(Sprachtools.Translate("Für Fremdmitarbeiter {0} wurde bereits ein Abschluss für das Jahr {1} durchgeführt.",
						leiharbeiter.VollName, this.aktAbschlussJahr),
						Sprachtools.Translate("Hinweis"),
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return true;
				}

				Arbeitszeiterfassung.Zeitkonto zeitkonto = new Zeitkonto(leiharbeiter);	//neuer Zeitkonto Datensatz für den zu behandelnden Arbeitnehmer
				bool ok = zeitkonto.Jahresabschlussberechnen(leiharbeiter, this.aktAbschlussJahr); //Abschlussrechnung für das aktuelle Jahr

				if(ok)
					zeitkonto.Save();
				else {
					// A failed calculation removes the time account record and leaves the closing
					// year unset, so the worker is picked up again on the next run.
					zeitkonto.Delete();
					return false;
				}

				//Wenn alles geklappt hat, wird der letzte Abschlussjahr im Arbeitnehmerdatensatz gespeichert.
				leiharbeiter.JabJahr = this.aktAbschlussJahr;
				leiharbeiter.Save();
				return true;
			} catch(Exception ex) {
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
		}

		/// <summary>
		/// Berechnungen für einen Arbeitnehmer Datensatz ausführen
		/// </summary>
		/// <param name="mitarbeiter">Personaldatensatz</param>
		/// <returns>true wenn ohne Fehler</returns>
		public bool JahresabschlussDurchführen(Personal mitarbeiter) {
			try {

				// Same guard as for contract workers: jabJahr equal to the year means the booking
				// below already ran.
				if(mitarbeiter.jabJahr == this.aktAbschlussJahr) {
					MessageBox.Show(Sprachtools.Translate("Für Mitarbeiter {0} wurde bereits ein Abschluss für das Jahr {1} durchgeführt.",
						mitarbeiter.VollName, this.aktAbschlussJahr),
						Sprachtools.Translate("Hinweis"),
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					return true;
				}

				Arbeitszeiterfassung.Zeitkonto zeitkonto = new Zeitkonto(mitarbeiter);	//neuer Zeitkonto Datensatz für den zu behandelnden Arbeitnehmer
				bool ok = zeitkonto.Jahresabschlussberechnen(mitarbeiter, this.aktAbschlussJahr); //Abschlussrechnung für das aktuelle Jahr

				if(ok)
					zeitkonto.Save();
				else {
					zeitkonto.Delete();
					return false;
				}

				//Urlauberechnung
				Urlaubsliste urlaub = new Urlaubsliste(mitarbeiter, false);
				urlaub.UrlaubeBuchen(this.aktAbschlussJahr);
				urlaub.Save();

				//Krankmeldungenberechnung
				KrankListe kr = new KrankListe(mitarbeiter, false);
				kr.KrankmeldungenBuchen(aktAbschlussJahr);
				kr.Save();

				//Fehlzeitenberechnung
				Fehlzeiten fehler = new Fehlzeiten(mitarbeiter, false);
				fehler.FehlzeitenBuchen(aktAbschlussJahr);
				fehler.Save();

				//Urlaubsschulden zurücksetzen und überwundene Zusatzurlaubstage löschen !
				PersonalEinrichtung pes = PersonalEinrichtung.GetPersonalEinrichtung();

				//Wenn die Resturlaubstage verfallen dann setze 0 ansonsten abschlussRestURL hinzufügen

				if (pes.RestansprücheVerfallen) {
						// When leftover days expire and the expiry date is already reached by the
						// database date, the carry-over becomes 0; before that date they are
						// carried over like when nothing expires.
						if (pes.dateVerfall <= dbConn.GetDate()) {
							mitarbeiter.RestVJ = 0;
						} else {
							// Someone who joins after the closing year keeps the RestVJ they
							// already have; e.g. joining in 2025 leaves RestVJ unchanged in a 2024
							// closing.
							if (mitarbeiter.EintrittsDatum.Date.Year <= aktAbschlussJahr) {
								mitarbeiter.RestVJ = urlaub.Resttage;
							}
						}
				} else {
					if (mitarbeiter.EintrittsDatum.Date.Year <= aktAbschlussJahr) {
						mitarbeiter.RestVJ = urlaub.Resttage;
					}
				}

				// jabJahr is written only after all bookings have run, so an exception before this
				// point leaves the employee open for another attempt.
				mitarbeiter.jabJahr = this.aktAbschlussJahr; //letztes Abschlussjahr im Personaldatensatz sichern

				//Urlaubsschulden zurücksetzen !

				mitarbeiter.Zusatzurlaub = 0;
				mitarbeiter.Save();

				return true;
			} catch(Exception ex) {
				FenvitoEvents.Notification(ex,Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}
		}
		#endregion

		#region Jahresabschluss anlegen, lschen und Verfallene Restansprüche
		/// <summary>
		/// Does nothing if a row for the year exists, so the constructor can be called again for
		/// the same year without a duplicate.
		/// </summary>
		public void InsertNew() {
			string uJahresabschluss_Checker = dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr=" + this.aktAbschlussJahr);
			if(uJahresabschluss_Checker != null) return; // already exists

			try {
				dbConn.BeginTransaction();
				// The ID is taken inside the transaction so it and the insert commit or roll back
				// together.
				uJahresabschlussID = dbConn.NextAvailableID("UJahresabschluss", "UJahresabschlussID");
				dbConn.nonquery("insert into UJahresabschluss (UjahresabschlussID,Jahr) values (" + uJahresabschlussID + ","+ this.aktAbschlussJahr + ");");
				dbConn.Commit();
			} catch(Exception ex) {
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
				dbConn.Rollback();
				// The exception goes to the caller after the rollback, so a constructor that fails
				// here yields no object.
				throw ex;
			}
		}

		public void Delete() {
			try {
				dbConn.BeginTransaction();
				dbConn.nonquery("delete from UJahresabschluss where Jahr=" + this.aktAbschlussJahr);
				dbConn.Commit();
			} catch(Exception ex) {
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Löschen"));
				dbConn.Rollback();
				throw ex;
			}
		}

		/// <summary>
		/// Expired leave equals the carry-over minus leave taken, e.g. RestVJ 5 with Genommen[1] 3
		/// gives 2 expired days.
		/// </summary>
		public void RestansprücheVerfallenLassen() {
			try {
				//Neuer Abschlussdatensatz in Personal 
				Urlaubsliste urlaub;
				foreach(Personal person in personalliste)	{
					urlaub = new Urlaubsliste(person,false);

					person.verfallenerUrl = person.RestVJ - urlaub.Genommen[1];
					//Abschlussdatensatz schreiben bzw. erstellen
					person.Save();
				}
				//Verfallen bereits erledigen
				verfallen = true;

				// Only the bVerfallen flag is inside the transaction; employee saves in the loop
				// above are not rolled back if it fails.
				dbConn.BeginTransaction(); 

				//in datenbank UJahresabschluss updaten
				dbConn.UpdateValues("UJahresabschluss","Jahr="+aktAbschlussJahr,
					new Parameter("bVerfallen",verfallen));
				dbConn.Commit();
			} catch(Exception ex) {
				FenvitoEvents.Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
				dbConn.Rollback();
			}
		}
	
		#region static helpers

		public static int LetzterJahresabschluss() {
			// Throws if the table has no rows, as max gives no value to parse.
			return int.Parse(User.Current.Datenbankverbindung.gettext("select max(jahr) from UJahresabschluss"));
		}

		public static bool ErstabschlussFestlegen {
			get {
				// The row with ID 0 holds a year; it equals 0 only while the first closing has not
				// been set.
				return int.Parse(User.Current.Datenbankverbindung.gettext("select jahr from UJahresabschluss where UJahresabschlussID=0")) == 0;
			}
		}

		public static int[] AlleAbschlüsse() {
			// The ID 0 row is left out, so only real closings are listed, ascending; null, not an
			// empty array, means none.
			IList abschlussliste = User.Current.Datenbankverbindung.getSingleColumn("select jahr from UJahresabschluss where UJahresabschlussID>0 order by jahr asc");
			if(abschlussliste.Count == 0)
				return null; //es gibt noch gar keine Abschlussdatensätze
			else {
				int i = 0;
				int[] jahrArray = new int[abschlussliste.Count];
				foreach(string jahr_str in abschlussliste) {
					jahrArray[i] = int.Parse(jahr_str);
					i++;
				}
				return jahrArray;
			}
		}

		/// <summary>
		/// Testet ob die MonthalyAbschlüsse für das Jahr durchgeführt wurden. Es wird nur getestet ob alle Monate angelegt wurden, nicht ob
		/// die Daten abgeschlossen wurden.
		/// </summary>
		/// <returns>true wenn alles ge-abgeschlossen wurde</returns>
		
		public static bool JahresabschlussMöglich(int jahr) {
			int abschlussYear = int.Parse(User.Current.Datenbankverbindung.gettext("select jahr from PMonatsabschluss where PMonatsabschlussID=0"));
			// In the start year months run from the start month to 12, e.g. start month 4 needs
			// exactly 9 rows, 4 to 12.
			if(abschlussYear == jahr) { //Zeiterfassung kann im 1. Jahr beginnen, Monat kann höher als 1 sein.
				int abschlussMonth = int.Parse(User.Current.Datenbankverbindung.gettext("select monat from PMonatsabschluss where PMonatsabschlussID=0"));
				IList month = User.Current.Datenbankverbindung.getSingleColumn("select monat from PMonatsabschluss where jahr=" + jahr + " order by monat asc");
				// Rows are sorted, so a count of 13 - start month plus each row matching start + i
				// proves no month is missing or doubled.
				if(month.Count != 13 - abschlussMonth)
					return false;
				for(int i = 0; i < 13 - abschlussMonth; i++) {
					if((int.Parse((string)month[i])) != i + abschlussMonth)
						return false;
				}
				return true;
			} else { //Normalfall: in Datenbank sind nur Monate vorhanden in denen ein Bucheintrag war.
				IList month = User.Current.Datenbankverbindung.getSingleColumn("select monat from PMonatsabschluss where jahr=" + jahr + " order by monat asc");
				if(month.Count != 12)
					return false;
				for(int i = 0; i < 12; i++) {
					if(int.Parse((string)month[i]) != i + 1)
						return false;
				}
				return true;
			}
		}

		public static bool Verfallen(int jahr) {
			string verfallen = User.Current.Datenbankverbindung.gettext("select bVerfallen from UJahresabschluss where Jahr=" + jahr);
			// No row for the year counts as not expired; otherwise any value other than 0 does.
			if(verfallen!=null) {
				int verfallen_int = int.Parse(verfallen);
				if(verfallen_int == 0) return false;
				else return true;
			} else return false;
		}

		#endregion
		#endregion
	}
}
