/*
 * Records monthly closings in the PMonatsabschluss table and runs the closing for single employees
 * and agency workers. The public constructor loads the active employees and agency workers into
 * personalliste and leiharbeiterliste and makes sure a row exists for the given Jahr and Monat.
 * The two MonatsabschlussDurchführen overloads each take one Personal or Leiharbeiter and close
 * that person for the instance's Jahr and Monat. A run computes and saves the time account, books
 * and saves attendances, and only then stamps the person with the closed month. Static members
 * read the newest closing, the closed months of a year and the state of the row with ID 0.
 */
using System;
using System.Collections;
using DatabaseLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using PersonalModul.Arbeitszeiterfassung;
using PersonalModul.Leiharbeiter;

namespace PersonalModul.PersonalEinrichtung.Monatsabschluss
{
	public class Monatsabschluss
	{
		
		private DB_Connection dbConn;
		private User user;
		/// <summary>
		/// Jahr and Monat identify the closing: Delete and InsertNew use them in their queries, and
		/// both closing overloads compare them with each person's dtAbschlussmonat.
		/// </summary>
		public int Jahr;
		public int Monat;
		/// <summary>
		/// Holds Leiharbeiter objects for active agency workers and is filled only by the public
		/// constructor, so it stays empty for an instance from LetzterMonatsabschluss.
		/// </summary>
		public IList leiharbeiterliste=new ArrayList();
		/// <summary>
		/// Holds Personal objects for active employees and is filled only by the public
		/// constructor.
		/// </summary>
		public IList personalliste=new ArrayList();
		private int monatsabschlussID;

		/// <summary>
		/// Reads the newest closing, sorted by year and then month, both descending. Any exception
		/// inside, including the one raised for an empty table, reaches the caller as the general
		/// load error.
		/// </summary>
		private Monatsabschluss()
		{
			user=User.Current;
			this.dbConn=user.Datenbankverbindung;
            			try 
			{
                using (
                    IDataReaderEx reader =
                        User.Current.Datenbankverbindung.getResultReaderEx(
                            "SELECT * FROM PMonatsabschluss order by jahr desc, monat desc limit 1"))
                {
                    if (!reader.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
					}
					this.Monat=reader.GetInt32("monat");
					this.Jahr=reader.GetInt32("jahr");
                    this.monatsabschlussID = reader.GetInt32("PMonatsabschlussID");
                }
			}
			catch(Exception) 
			{
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einrichtung aufgetreten."));
			}
		}
		
		public Monatsabschluss(User Usr,int Jahr,int Monat)
		{
			user=Usr;
			this.dbConn=user.Datenbankverbindung;
			this.Jahr=Jahr;
			this.Monat=Monat;
			// Selects active employees who are not applicants, leaving out IDs up to 1; the
			// agency-worker query likewise leaves out IDs up to 1.
			IList personalIDListe=dbConn.getSingleColumn("select PersID from personal where bmitarbeiternochaktiv=1 and bBewerber = 0  and PersID>1");

			if(personalIDListe.Count==0 && dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where bnochaktiv=1 and LeihArbID>1").Count==0)
			{
				// With neither active employees nor active agency workers, no closing row is
				// written.
				return;
			}
			foreach(string ID in personalIDListe)
			{
				Personal pers=new Personal(int.Parse(ID));
				personalliste.Add(pers);
			}
			// Runs after the employees are loaded, so the closing row exists only when there is at
			// least one employee or agency worker.
			InsertNew();			
			personalIDListe.Clear();
			// The agency-worker query runs again here because the earlier result only fed the
			// emptiness check.
			personalIDListe=dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where bnochaktiv=1 and LeihArbID>1");

			if(personalIDListe.Count==0)
			{
				return;
			}
			foreach(string ID in personalIDListe)
			{
				Leiharbeiter.Leiharbeiter pers=new Leiharbeiter.Leiharbeiter(int.Parse(ID));
				leiharbeiterliste.Add(pers);
			}

		}

		public static bool ErstabschlussFestlegen
		{
			get
			{
				int monat;
				// Adds jahr and monat of the row with ID 0, the row that AlleAbschlüsseDesJahres
				// leaves out. A stored year 0 and month 0 sums to 0 and yields true, while year 0
				// and month 1 gives 1 and false.
				monat=int.Parse(User.Current.Datenbankverbindung.gettext("select jahr+monat from PMonatsabschluss where PMonatsabschlussID=0"));

				return monat==0;
			}
		}

		public int ID
		{
			get {return monatsabschlussID;}
		}

		public void Delete()
		{
			try
			{
				// Removes every row for Jahr and Monat. Errors are shown to the user and rolled
				// back here, and they are not passed to the caller.
				dbConn.BeginTransaction();
				dbConn.nonquery("delete from PMonatsabschluss where Jahr="+Jahr.ToString()+" and Monat="+Monat.ToString());
				dbConn.Commit();
			}
			catch(Exception ex) 
			{
				ZephirEvents.Notification(ex,Sprachtools.Translate("Löschen"));
				dbConn.Rollback();				
			}
		}

		private void InsertNew()
		{
			// Skips the insert when the month already has a row; monatsabschlussID then takes that row's ID.
			string vorhandeneID=dbConn.gettext("select PMonatsabschlussID from PMonatsabschluss where Jahr="+Jahr.ToString()+" and Monat="+Monat.ToString());
			if(vorhandeneID!=null)
			{
				monatsabschlussID=int.Parse(vorhandeneID);
				return;
			}
			try
			{
				// Errors are only reported and not passed on, so the constructor still goes on to
				// load the agency workers when the insert fails.
				monatsabschlussID=dbConn.NextAvailableID("PMonatsabschluss","PMonatsabschlussID");
				dbConn.InsertValues("PMonatsabschluss",new Parameter("PMonatsabschlussID",monatsabschlussID),new Parameter("Jahr",Jahr),new Parameter("Monat",Monat));

			}
			catch(Exception ex) 
			{
				ZephirEvents.Notification(ex,Sprachtools.Translate("Fehler beim Erstellen"));
			}
		}

		public bool MonatsabschlussDurchführen(Personal Personal)
		{
			try
			{
				// A person already closed for this month counts as success without any
				// recalculation, so a second run for the same month changes nothing.
				if(Personal.dtAbschlussmonat.Year==Jahr && Personal.dtAbschlussmonat.Month==Monat)
				{
					System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Für Mitarbeiter {0} wurde bereits ein Abschluss für den Monat {1}/{2} durchgeführt.",Personal.VollName,Monat,Jahr),Sprachtools.S_Hinweis,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);					
					return true;
				}

				Zeitkonto zeitkonto=new Zeitkonto(Personal);
				// When the time account cannot be computed, zeitkonto.Delete is called and the
				// method stops before attendances are booked or the closing month is set.
				if(zeitkonto.Arbeitszeitkontoberechnen(Personal,Monat,Jahr))
				{
					zeitkonto.Save();
				}
				else
				{
					zeitkonto.Delete();
					return false;
				}
		
				AnwesenheitListe list=new AnwesenheitListe(Personal,Monat,Jahr);
				list.AnwesenheitenBuchen(Monat,Jahr);
				list.Save();

				// This is set only after the time account and attendances are saved, so a failure
				// in those steps leaves the person open for another attempt. The value is the
				// first of Monat in Jahr: for Monat 3, December 1 of Jahr-1 plus three months
				// gives March 1 of Jahr, and Monat 12 gives December 1 of Jahr.
				Personal.dtAbschlussmonat=new DateTime(Jahr-1,12,1).AddMonths(Monat);
				Personal.Save();
				return true;

			}
			catch(Exception ex) 
			{
				// Any exception from these steps is reported and turned into false; steps that
				// were saved before it stay saved.
				ZephirEvents.Notification(ex,Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}		
		}

		/// <summary>
		/// Runs the same sequence as the Personal overload, with the agency worker's own time
		/// account, attendance list and closing month.
		/// </summary>
		public bool MonatsabschlussDurchführen(Leiharbeiter.Leiharbeiter Leiharbeiter)
		{
			try
			{
				if(Leiharbeiter.dtAbschlussmonat.Year==Jahr && Leiharbeiter.dtAbschlussmonat.Month==Monat)
				{
					System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow,Sprachtools.Translate("Für Fremdmitarbeiter {0} wurde bereits ein Abschluss für den Monat {1}/{2} durchgeführt.",Leiharbeiter.VollName,Monat,Jahr),Sprachtools.S_Hinweis,System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);					
					return true;
				}

				Zeitkonto zeitkonto=new Zeitkonto(Leiharbeiter);
				if(zeitkonto.Arbeitszeitkontoberechnen(Leiharbeiter,Monat,Jahr))
				{
					zeitkonto.Save();
				}
				else
				{
					zeitkonto.Delete();
					return false;
				}
		
				AnwesenheitListe list=new AnwesenheitListe(Leiharbeiter,Monat,Jahr);
				list.AnwesenheitenBuchen(Monat,Jahr);
				list.Save();

				Leiharbeiter.dtAbschlussmonat=new DateTime(Jahr-1,12,1).AddMonths(Monat);
				Leiharbeiter.Save();
				return true;

			}
			catch(Exception ex) 
			{
				ZephirEvents.Notification(ex,Sprachtools.Translate("Fehler beim Speichern"));
				return false;
			}		
		}

		public static int[] AlleAbschlüsseDesJahres(int Jahr)
		{
			// Leaves out the row with ID 0 and returns the months in ascending order.
			IList liste=User.Current.Datenbankverbindung.getSingleColumn("SELECT monat FROM PMonatsabschluss WHERE jahr="+Jahr.ToString()+" and PMonatsabschlussID>0 order by monat asc");
			if(liste.Count==0)
			{
				// A year with no closings gives null and not an empty array, so callers must check
				// for null.
				return null;
			}
			int[] monate=new int[liste.Count];
			int i=0;
			foreach(string monat in liste)
			{
				monate[i]=int.Parse(monat);
				i++;
			}
			return monate;
		}

		public static Monatsabschluss LetzterMonatsabschluss()
		{
			// Returns the newest closing; its personnel and agency lists stay empty and nothing is
			// inserted.
			return new Monatsabschluss();
		}

	}
}
