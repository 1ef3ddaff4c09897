/*
 * Holds the single personnel settings row (leave expiry, automatic deletion flags, retention age)
 * as a shared instance that is created on first access, loaded from the database and written back
 * by the fixed ID 1. The same class drives the annual and monthly closing. It compares the
 * database's current date with the last recorded closing and queries active employees and
 * temporary workers whose stored closing ID is still below the target one. Depending on the result
 * it informs the user, asks whether to catch up, or opens the closing dialog. A static routine
 * deletes attendance, absence, leave and sick records older than the configured retention. Editing
 * requires QueryEditmode, which takes the row lock and reloads the values before any change.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

using Betriebskalender;
using WindowsControlLibrary.Globalization;

using WindowsControlLibrary;

namespace PersonalModul
{
	/// <summary>
	///   Das ist die aktuelle Personaleinrichtung
	/// </summary>
	public class PersonalEinrichtung : ILockableDatensatz
	{
		/// <summary>
		/// Created on the first successful Load and reused afterwards; Editiermodus, QueryEditmode
		/// and LeaveEditmode all go through it.
		/// </summary>
		private DataRowLocker rowLocker;

		/// <summary>
		/// Shared instance returned by GetPersonalEinrichtung and replaced by Save;
		/// MonatsabschlussDialog reads it without creating it, so GetPersonalEinrichtung must have
		/// run before that dialog is used.
		/// </summary>
		private static PersonalEinrichtung personaleinrichtung;

		// Referenz auf den Datenbankzugriff
		private DB_Connection dbConn;

		public User user;

		// Wurde die PErsonaleinrichtung geändert
		private bool modified;

		public bool Restansprüche;
		public ZephirDate dateVerfall;
		public ZephirDate dateFeiertag;
		public bool RestansprücheVerfallen;
		public string Feiertage;
		/// <summary>
		/// Year of the database server's date at construction, not of the client clock.
		/// </summary>
		public int Jahr;
		// Länderspezifische Feiertage
		public IList BenutzerdefFeiertagsListe = new ArrayList();
		// Feiertagsliste, die bundeslandabhängig ist, ist Voraussetzung für Jahresabschlussdialog
		public IList hauptfeiertagsliste = new ArrayList();

		// wird im automatischen Löschvorgang benutzt
		public bool automatischlöschen;
		public bool automatischentlassen;
		/// <summary>
		/// Number of years kept before Datenbanklöschen removes older records, stored in column
		/// alterdaten.
		/// </summary>
		public int alter;

		/// <summary>
		/// holt sich die Werte für die Personaleinrichtung aus der Datenbank
		/// </summary>
		private PersonalEinrichtung()
		{
			// User and connection are taken from whoever is logged in when the instance is first
			// built, and the instance stays bound to them.
			this.user = Benutzerverwaltung.User.Current;
			this.dbConn = user.Datenbankverbindung;
			this.Jahr = this.dbConn.GetDate().Year;
			
			this.Load();
		}

		/// <summary>
		/// Neuer Datensatz, es wird immer nur ein Datensatz geladen. Holt Werte aus der Datenbank
		/// </summary>
		/// 
		private void Load()
		{
			try
			{
				// Only the first row is read, because the table is expected to hold exactly one
				// settings row.
				using (IDataReaderEx rd = this.dbConn.getResultReaderEx("select * from PersonalEinrichtung p", new Parameter[]{}))
				{
					// An empty table is treated as a setup error; the catch below replaces its
					// message with the generic load error.
					if (!rd.Read())
					{
						throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!" + "\n" +
							"Bitte informieren Sie Ihren Systemadministrator."));
					}
					this.RestansprücheVerfallen = rd.GetBoolean("bVerfallRest");
					this.dateVerfall = rd.GetZephirDate("dateVerfall");
					this.Restansprüche = rd.GetBoolean("bRest");
					// Both flags share the column bautoloeschen: an odd value means automatic
					// deletion, and a value of 2 or more makes automatischentlassen false. For
					// example, 3 gives löschen true (3 % 2 = 1) and entlassen false (3 / 2 = 1),
					// and Save writes 1 + 2 = 3 back.
					automatischlöschen = rd.GetInt16("bautoloeschen")%2 == 1;
					automatischentlassen = rd.GetInt16("bautoloeschen")/2 == 0;
					alter = rd.GetInt16("alterdaten");
				}
				// Reloads triggered by QueryEditmode keep the existing locker and therefore the
				// lock they just obtained.
				if (this.rowLocker == null)
				{
					this.rowLocker = this.CreateDataRowLocker();
				}
			}
			catch (Exception)
			{
				// Any failure, including the empty-table case, surfaces as this one translated
				// message; the original exception is not passed on.
				throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden der Einrichtung aufgetreten."));
			}
		}

		
		/// <summary>
		/// Die ID ist immer 1
		/// </summary>
		public int ID
		{
			get
			{
				// Fixed key that matches the EinrichtungID=1 filter in Save and the key of the row
				// locker.
				return 1; 
			}
		}

		/// <summary>
		/// kann Editiermodus angefordert werden
		/// </summary>
		public bool Editiermodus
		{
			get
			{
				return(this.rowLocker.Editiermodus);
			}
		}

		public bool IsNew
		{
			get
			{
				return false; //brauch man bei der Personaleinrichtung nicht
			}
		}

		public bool Modified
		{
			get
			{
				return this.modified;
			}
		}

		/// <summary>
		///   Es wurden keine Datensätze geändert
		/// </summary>
		public void Reject()
		{
			// Only clears the flag; values already changed in memory stay until the next Load.
			this.modified = false;
		}

		/// <summary>
		/// exception. es können keine datensätze gelöscht werden.
		/// </summary>
		public void Delete()
		{
			// The single settings row can never be deleted.
			throw new InvalidOperationException();
		}

		/// <summary>
		///   speicher alle noch nicht gespeicherten änderungen in SQL-Datensätze.
		/// </summary>
		public void Save()
		{
			// Inverse of the decoding in Load: 1 for automatic deletion plus 2 when automatic
			// dismissal is off. This local shadows the field alter, which is written separately as
			// alterdaten.
			short alter = (short)((this.automatischlöschen?1:0) + (this.automatischentlassen?0:2));
				this.dbConn.UpdateValues("PersonalEinrichtung",
					"EinrichtungID=1", 
					new Parameter("dateVerfall", this.dateVerfall),
					new Parameter("bVerfallRest", this.RestansprücheVerfallen),
					new Parameter("bRest",this.Restansprüche),
					new Parameter("bautoloeschen", alter),
					new Parameter("alterdaten", this.alter));
			// Later GetPersonalEinrichtung calls now return this object with the saved values.
			personaleinrichtung = this; //neuen Wert defaulten
			this.modified = false;
		}
		
		/// <summary>
		///   globale Zugriffsfunktion für die Personaleinrichtung.
		/// </summary>
		/// <returns>
		///   Refernz auf die aktuelle Personaleinstellung (Singleton)
		/// </returns>
		public static PersonalEinrichtung GetPersonalEinrichtung()
		{
			// The first call builds the instance, which reads the database and may throw the load
			// error.
			if (personaleinrichtung == null)
			{
				personaleinrichtung = new PersonalEinrichtung();
			}
			return personaleinrichtung;
		}
		public IList HauptFeiertagsListe()
		{
			// Fetches the user-defined holidays for the database's current year and caches them in
			// hauptfeiertagsliste; AlleFeiertageDiesesBundeslandes filters only this cache, so
			// this must be called first.
			return this.hauptfeiertagsliste = BenutzerdefinierterFeiertag.GetBenutzerdefinierterFeiertage(User.Current.Datenbankverbindung.GetDate().Year);
		}
		public IList AlleFeiertageDiesesBundeslandes(int BundeslandID)
		{
			// The same result list is cleared and refilled on every call, so a list returned
			// earlier changes as well.
			this.BenutzerdefFeiertagsListe.Clear();
			foreach (BenutzerdefinierterFeiertag bdfeiertag in hauptfeiertagsliste)
			{
				if (BundeslandID == bdfeiertag.BLandID)
				{
					this.BenutzerdefFeiertagsListe.Add(bdfeiertag);
				}
			}
			return BenutzerdefFeiertagsListe;
		}
		/// <summary>
		/// gibt alle Mitarbeiter zurück, die noch keinen Jahresabschluss bekommen haben
		/// </summary>
		/// <param name="Jahr"></param>
		/// <returns>ein Liste von Mitarbeitern</returns>
		public IList AbschlussAlleMA(int Jahr)
		{
			// Looks up the annual closing for the given year; a person whose stored closing ID is
			// lower has not yet been closed for that year.
			string abschlussid = this.dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr="+Jahr);
			// Counts only active employees who are not applicants and whose PersID is above 1.
			IList list = this.dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0  and UJahresabschlussID<"+abschlussid);
			return list;
		}
		/// <summary>
		/// gibt alle Leihmitarbeiter zurück, die noch keinen Jahresabschluss bekommen haben
		/// </summary>
		/// <param name="Jahr"></param>
		/// <returns>ein Liste von Leihmitarbeiter</returns>
		public IList AbschlussAlleLA(int Jahr)
		{
			string abschlussid = this.dbConn.gettext("select UJahresabschlussID from UJahresabschluss where Jahr="+Jahr);
			// Same rule for temporary workers, using their own active flag.
			IList list = this.dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where LeihArbID>1 and bnochaktiv=1 and UJahresabschlussID<"+abschlussid);
			return list;
		}
		/// <summary>
		/// Dialog, der einen Jahresabschluss darstellt
		/// </summary>
		/// <param name="user"></param>
		public static void AbschlussDialog(User user)
		{
			// Makes sure the shared instance exists before its query methods are used below.
			PersonalEinrichtung.personaleinrichtung = PersonalEinrichtung.GetPersonalEinrichtung();
			DB_Connection dbConn = user.Datenbankverbindung;
			IList MitarbeiterListe = new ArrayList();
			IList LeihmitarbeiterListe = new ArrayList();
			int currentYear = dbConn.GetDate().Year;
			// Year of the last annual closing; 0 means no annual closing has been done yet.
			int letztesJahr = Jahresabschluss.LetzterJahresabschluss();
			// Three cases: the last closing lies after the current year, equals it, or lies before
			// it, including no closing at all.
			if(currentYear < letztesJahr)
			{
				if(letztesJahr != 0)
				{
					System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Der Jahresabschluss für {0} liegt bereits zurück.", currentYear), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
			}
			else if (currentYear == letztesJahr)
			{
				// A closing for this year already exists, so the dialog is offered only for people
				// still missing it.
				MitarbeiterListe = PersonalEinrichtung.personaleinrichtung.AbschlussAlleMA(currentYear);
				LeihmitarbeiterListe = PersonalEinrichtung.personaleinrichtung.AbschlussAlleLA(currentYear);
				if(MitarbeiterListe.Count == 0 && LeihmitarbeiterListe.Count == 0)
				{
					System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Für das Jahr {0} wurde bereits für alle Mitarbeiter und Fremdmitarbeiter ein Jahresabschluss durchgeführt.", currentYear), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				else
				{
					JahresabschlussDialog jad = new JahresabschlussDialog(user,currentYear, MitarbeiterListe, LeihmitarbeiterListe);
					jad.ShowDialog();
				}
			}
			else
			{
				// With no closing yet, the first one is made for the current year, but only when
				// all its months are closed.
				if(letztesJahr == 0)
				{
					if(Jahresabschluss.JahresabschlussMöglich(currentYear) == false)
					{
						System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Der Jahresabschluss kann noch nicht durchgeführt werden.\nBitte schließen Sie zuerst alle Monate des Buchungsjahres ab."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					JahresabschlussDialog jad = new JahresabschlussDialog(user,currentYear, null, null);
					jad.ShowDialog();
					if(jad.DialogResult == DialogResult.Cancel)
					{
						jad.jab.Delete();
						return;
					}
				}
				else
				{
					// The last closing belongs to an earlier year, so the code first checks
					// whether anyone is still open for that year.
					MitarbeiterListe = PersonalEinrichtung.personaleinrichtung.AbschlussAlleMA(letztesJahr);
					LeihmitarbeiterListe = PersonalEinrichtung.personaleinrichtung.AbschlussAlleLA(letztesJahr);
					if(MitarbeiterListe.Count == 0 && LeihmitarbeiterListe.Count == 0)
					{
						// If everyone is closed, the following year letztesJahr + 1 is next, again
						// only once all of its months are closed.
						if(Jahresabschluss.JahresabschlussMöglich(letztesJahr+1) == false)
						{
							System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Der Jahresabschluss kann noch nicht durchgeführt werden.\nBitte schließen Sie zuerst alle Monate des Buchungsjahres ab."), Sprachtools.Translate("Fehler"), MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						JahresabschlussDialog jad = new JahresabschlussDialog(user,letztesJahr+1, null, null);
						jad.ShowDialog();
						if(jad.DialogResult == DialogResult.Cancel)
						{
							jad.jab.Delete();
							return;
						}
					}
					else
					{
						DialogResult result = System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Für das aktuelle Buchungsjahr wurde noch nicht für alle Mitarbeiter ein Jahresabschluss durchgeführt.\nMöchten Sie das nun nachholen?"),
							Sprachtools.Translate("Achtung"),
							System.Windows.Forms.MessageBoxButtons.YesNo,
							System.Windows.Forms.MessageBoxIcon.Question);
						if(result == DialogResult.No)
						{
							return;
						}
						// Catching up reopens the dialog for the old year, listing only the people
						// still missing.
						JahresabschlussDialog jad = new JahresabschlussDialog(user,letztesJahr, MitarbeiterListe, LeihmitarbeiterListe);
						jad.ShowDialog();
					}
				}
			}
			return;
		}

		/// <summary>
		/// gibt alle Mitarbeiter des angegebenen Monats zurück, die keinen Monatsabschluss bekommen haben
		/// </summary>
		/// <param name="jahr"></param>
		/// <param name="monat"></param>
		/// <returns>ein Liste an Mitarbeitern</returns>
		public IList MonatsabschlussAlleMA(int jahr, int monat)
		{
			string monatsabschlussid = this.dbConn.gettext("select PMonatsabschlussID from PMonatsabschluss where Jahr="+jahr+" and monat="+monat);
			if(monatsabschlussid == null)
			{
				return null;
			}
			IList list = this.dbConn.getSingleColumn("select PersID from Personal where PersID>1 and bmitarbeiternochaktiv=1 and bBewerber = 0 and PMonatsabschlussID<"+monatsabschlussid);
			return list;
		}
		/// <summary>
		/// gibt alle Leihmitarbeiter des angegebenen Monats zurück, die keinen Monatsabschluss bekommen haben
		/// </summary>
		/// <param name="jahr"></param>
		/// <param name="monat"></param>
		/// <returns>eine Liste von leihmitarbeitern</returns>
		public IList MonatsabschlussAlleLA(int jahr, int monat)
		{
			string monatsabschlussid = this.dbConn.gettext("select PMonatsabschlussID from PMonatsabschluss where Jahr="+jahr+" and monat="+monat);
			if(monatsabschlussid == null)
			{
				return null;
			}
			IList list = this.dbConn.getSingleColumn("select LeihArbID from Leiharbeiter where LeihArbID>1 and bnochaktiv=1 and PMonatsabschlussID<"+monatsabschlussid);
			return list;
		}
		/// <summary>
		/// Dialog, der einen Monatsabschluss anzeigt
		/// </summary>
		/// <param name="user"></param>
		public static void MonatsabschlussDialog(User user)
		{
			DB_Connection dbConn = user.Datenbankverbindung;
			IList MitarbeiterListe = new ArrayList();
			IList LeihmitarbeiterListe = new ArrayList();
			int currentYear = dbConn.GetDate().Year;
			int currentMonth = dbConn.GetDate().Month;
			// Latest monthly closing; Jahr and Monat both 0 mean none exists.
			Monatsabschluss monatsabschluss = Monatsabschluss.LetzterMonatsabschluss();
			int letztesJahr = Jahresabschluss.LetzterJahresabschluss();
		
			// Checks run in this order: a closing later than today, a closing for exactly this
			// month, no closing at all, and otherwise an older closing.
			if((currentYear == monatsabschluss.Jahr && currentMonth < monatsabschluss.Monat) ||
				currentYear < monatsabschluss.Jahr )
			{
				System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Der Monatsabschluss für {0}/{1} liegt bereits zurück.", currentMonth, currentYear), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else if(monatsabschluss.Monat == currentMonth && monatsabschluss.Jahr == currentYear)
			{
				// Lists people still missing the closing of the current month; the shared instance
				// must already exist here.
				MitarbeiterListe = PersonalEinrichtung.personaleinrichtung.MonatsabschlussAlleMA(currentYear, currentMonth);
				LeihmitarbeiterListe = PersonalEinrichtung.personaleinrichtung.MonatsabschlussAlleLA(currentYear, currentMonth);
				if(MitarbeiterListe.Count == 0 && LeihmitarbeiterListe.Count == 0)
				{
					System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Für den Monat {0}/{1} wurde bereits für alle Mitarbeiter und Fremdmitarbeiter ein Monatsabschluss durchgeführt.",
						currentMonth, currentYear), Sprachtools.Translate("Hinweis"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				else
				{
					MonatsabschlussDialog mad = new MonatsabschlussDialog(user, currentYear, currentMonth, MitarbeiterListe, LeihmitarbeiterListe);
					mad.ShowDialog();
				}
			}
			else if(monatsabschluss.Monat == 0 && monatsabschluss.Jahr == 0)
			{
				// With no monthly closing yet, the first one is made for the current month.
				MonatsabschlussDialog mad = new MonatsabschlussDialog(user, currentYear, currentMonth, null, null);
				mad.ShowDialog();
				if(mad.DialogResult == DialogResult.Cancel)
				{
					mad.mon.Delete();
					return;
				}
			}
			else
			{
				// The last monthly closing lies in an earlier month, so the code first checks
				// whether anyone is still open for it.
				MitarbeiterListe = PersonalEinrichtung.personaleinrichtung.MonatsabschlussAlleMA(monatsabschluss.Jahr, monatsabschluss.Monat);
				LeihmitarbeiterListe = PersonalEinrichtung.personaleinrichtung.MonatsabschlussAlleLA(monatsabschluss.Jahr, monatsabschluss.Monat);
				if(MitarbeiterListe.Count == 0  && LeihmitarbeiterListe.Count == 0  )
				{
					// Refuses further monthly closings once the last monthly closing is month 11
					// or 12 of the year two after the last annual closing. For example, with the
					// last annual closing in year Y and the last monthly closing at 11 of Y+2, the
					// message asks for the annual closing first.
					if(monatsabschluss.Jahr == letztesJahr+2 && monatsabschluss.Monat > 10)
					{
						System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Sie können für den Monat {0}/{1} keinen Abschluss durchführen.\nBitte schließen sie zuerst das aktuelle Buchungsjahr ab.", monatsabschluss.Monat+1, monatsabschluss.Jahr), Sprachtools.Translate("Achtung"), MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
					int[] dat = new int[2];
					// The next month after the last closing: month 12 of year Y rolls over to
					// month 1 of Y+1, while month 5 becomes month 6 of the same year.
					if(monatsabschluss.Monat == 12)
					{
						dat[0] = monatsabschluss.Jahr+1;
						dat[1] = 1;
					}
					else
					{
						dat[0] = monatsabschluss.Jahr;
						dat[1] = monatsabschluss.Monat+1;
					}
					MonatsabschlussDialog mad = new MonatsabschlussDialog(user, dat[0], dat[1], null, null);
					mad.ShowDialog();
					if(mad.DialogResult == DialogResult.Cancel)
					{
						mad.mon.Delete();
						return;
					}
				}
				else
				{
					DialogResult result = System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Für den aktuellen Buchungsmonat wurde noch nicht für alle Mitarbeiter ein Monatsabschluss durchgeführt.\nMöchten Sie das nun nachholen?"),
						Sprachtools.Translate("Achtung"),
						System.Windows.Forms.MessageBoxButtons.YesNo,
						System.Windows.Forms.MessageBoxIcon.Question);
					if(result == DialogResult.No)
					{
						return;
					}
					// Catching up reopens the last closed month, listing only the people still
					// missing.
					MonatsabschlussDialog mad = new MonatsabschlussDialog(user, monatsabschluss.Jahr, monatsabschluss.Monat, MitarbeiterListe, LeihmitarbeiterListe);
					mad.ShowDialog();
				}
			}
			return;
		}
		/// <summary>
		/// gibt true, wenn Datensätze älter als Jahresabschluss gelöscht wurden
		/// </summary>
		/// <param name="datum"></param>
		/// <param name="user"></param>
		/// <returns></returns>
		public static bool Datenbanklöschen(DateTime datum, User user)
		{
			// A fresh instance rather than the shared one, so the flags and the retention age come
			// straight from the database.
			PersonalEinrichtung pe = new PersonalEinrichtung();
			int currentYear = datum.Year;  //momentanes Jahr
			// Erster und letzter Jahresabschluß
			string firstYearText = User.Current.Datenbankverbindung.gettext("select min(jahr) from UJahresabschluss");
			// Without any annual closing, nothing is deleted and false is returned.
			if(firstYearText == null || firstYearText == "")
			{
				return false;
			}
			int FirstYear = int.Parse(firstYearText);
			int LastYear = int.Parse(User.Current.Datenbankverbindung.gettext("select max(jahr) from UJahresabschluss"));

			// Only the year before datum is treated as the closed year.
			int AbschlussYear = currentYear-1;

			// Deletion runs only if that year lies from the first annual closing up to, but not
			// including, the last one.
			if((AbschlussYear >= FirstYear && AbschlussYear < LastYear) || (AbschlussYear >= FirstYear && AbschlussYear < LastYear && pe.automatischlöschen == true))
			{
				// Example: with datum in year Y, AbschlussYear is Y-1, and with alter 2 every
				// record dated on or before 31 December of Y-3 is removed.
				int abzuschneidendesjahr = AbschlussYear - pe.alter;
				DateTime datetocutout = new DateTime(abzuschneidendesjahr, 12, 31);
				// Each of the four tables is cut by its start date column, and the <= comparison
				// includes the cutoff day itself.
				User.Current.Datenbankverbindung.nonquery("delete from anwesenheit where datedatum<='"+DB_Connection.DateTimeToDBString(datetocutout)+"'");
				User.Current.Datenbankverbindung.nonquery("delete from fehlzeit where datevon<='"+DB_Connection.DateTimeToDBString(datetocutout)+"'");
				User.Current.Datenbankverbindung.nonquery("delete from urlaub where datevon<='"+DB_Connection.DateTimeToDBString(datetocutout)+"'");
				User.Current.Datenbankverbindung.nonquery("delete from krankmeldungen where datekrankvon<='"+DB_Connection.DateTimeToDBString(datetocutout)+"'");
				return true;
			}
			return false;
		}

		/// <summary>
		/// Callers must call this after changing a field, because nothing else marks the object as
		/// modified.
		/// </summary>
		public void SetModified()
		{
			this.modified = true;
		}

		private DataRowLocker CreateDataRowLocker()
		{
			// The lock is keyed by table personaleinrichtung, column EinrichtungID and the fixed
			// ID 1.
			return new DataRowLocker(this.user, "personaleinrichtung", "EinrichtungID", this.ID);
		}

		public bool QueryEditmode()
		{
			try
			{
				// After a successful lock the values are reloaded, so edits start from the current
				// database state.
				if(this.rowLocker.QueryEditmode())
				{
					this.Load();
					return true;
				}
				else
				{
					return false;
				}
			}
			catch (EditmodeFailedException eFE)
			{
				string msg = "Die Personal-Einrichtung kann nicht bearbeitet werden da sie bereits von {0}" +
					" bearbeitet wird.";
				throw new ApplicationException(Sprachtools.Translate(msg, eFE.User.VollName));
			}
		}

		public void LeaveEditmode()
		{
			this.rowLocker.LeaveEditmode();
		}
	}
}
