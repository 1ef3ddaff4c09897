/*
 * Keeps monthly and yearly working-time accounts for staff (Personal) and agency workers
 * (Leiharbeiter), one row per account in the Arbeitszeitkonto table. A Zeitkonto is created with a
 * new row, loaded by ID, or loaded in bulk by GetZeitkonten/ReadFromDB. It is then recalculated
 * with Arbeitszeitkontoberechnen or Jahresabschlussberechnen and written back with Save. All hour
 * values use an hours.minutes decimal format, where 7.30 means 7 h 30 min. Differenz and Summe do
 * the arithmetic in that format. AktualisiereAbschlüsse drives the bulk recalculation: it
 * recomputes each month in a range, then the year-end rows.
 */
using System;
using System.Collections;
using System.Data;

using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;
using DatabaseLibrary;
using static WindowsControlLibrary.Misc.ZephirEvents;
using User = WindowsControlLibrary.Benutzerverwaltung.User;
using WindowsControlLibrary.Globalization;

namespace PersonalModul.Arbeitszeiterfassung;

/// <summary>
/// One account row, owned either by a Personal or by a Leiharbeiter, holding the target, actual,
/// absence and difference hours of one month and the carried overtime balance.
/// </summary>
public class Zeitkonto
{
	/// <summary>
	/// Only one of personal and leiharbeiter is set, depending on which constructor or ReadFromDB
	/// branch built the instance.
	/// </summary>
	private Personal personal;

	private Leiharbeiter.Leiharbeiter leiharbeiter;

	private User user;

	private DB_Connection dbConn;

	/// <summary>
	/// Primary key of the row in Arbeitszeitkonto; Save, Delete and the load constructors all
	/// address the row by this value.
	/// </summary>
	private int ArbeitszeitkontoID;

	public int PersID;

	public int LeiharbID;

	private bool isnew;

	private bool modified;

	private bool deleted;

	/// <summary>
	/// Carried overtime balance up to and including this month, in hours.minutes format.
	/// </summary>
	public decimal überstundenvortrag;

	public decimal sollstundenmonat;

	public decimal iststundenmonat;

	public decimal fehlstundenmonat;

	public decimal stundendiffernzmonat;

	/// <summary>
	/// Monat and Jahr give the period of the row; Save writes them back, and
	/// Arbeitszeitkontoberechnen sets them.
	/// </summary>
	private int Monat;

	private int Jahr;

	/// <summary>
	/// Marks a year-end row; Save stores it as bJahresabschluss, and AktualisiereAbschlüsse selects
	/// rows where that column is 1.
	/// </summary>
	private bool Jahresabschluß;

	public int ArbeitsKontoID => ArbeitszeitkontoID;

	public bool IsNew => isnew;

	public bool Modified => modified;

	public bool Deleted => deleted;

	/// <summary>
	/// Creates a new account for a staff member by inserting a row with PersID set and LeihArbID
	/// null, inside one transaction.
	/// </summary>
	public Zeitkonto(Personal personal)
	{
		this.personal = personal;
		user = personal.user;
		PersID = personal.ID;
		dbConn = user.Datenbankverbindung;
		try
		{
			dbConn.BeginTransaction();
			// The ID is taken inside the transaction so that reserving the next ID and inserting
			// the row are committed together.
			ArbeitszeitkontoID = dbConn.NextAvailableID("Arbeitszeitkonto", "ArbeitszeitkontoID");
			dbConn.InsertValues("Arbeitszeitkonto", new Parameter("ArbeitszeitkontoID", ArbeitszeitkontoID), new Parameter("PersID", PersID), new Parameter("LeihArbID", null));
			modified = true;
			isnew = true;
			dbConn.Commit();
		}
		catch (Exception ex)
		{
			// On failure the error is reported and the transaction rolled back; the object still
			// exists, with ArbeitszeitkontoID holding whatever was assigned before the failure.
			Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
			dbConn.Rollback();
		}
	}

	/// <summary>
	/// Loads an existing account of a staff member; the hour values, Monat and Jahr come from the
	/// row with the given ID.
	/// </summary>
	public Zeitkonto(Personal personal, int ArbeitszeitkontoID)
	{
		this.personal = personal;
		PersID = personal.ID;
		this.ArbeitszeitkontoID = ArbeitszeitkontoID;
		user = personal.user;
		dbConn = user.Datenbankverbindung;
		try
		{
			using IDataReaderEx dataReaderEx = dbConn.getResultReaderEx("select * from Arbeitszeitkonto where ArbeitszeitkontoID=" + ArbeitszeitkontoID);
			// An empty result throws here, but the catch below replaces every error, including
			// this one, with the generic load error naming the account ID.
			if (!dataReaderEx.Read())
			{
				throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
			}
			sollstundenmonat = (decimal)dataReaderEx["fpsollstundenmonat"];
			iststundenmonat = (decimal)dataReaderEx["fpiststundenmonat"];
			fehlstundenmonat = (decimal)dataReaderEx["fpfehlstundenmonat"];
			stundendiffernzmonat = (decimal)dataReaderEx["fpstundendifferenz"];
			überstundenvortrag = (decimal)dataReaderEx["fpueberstundenvortrag"];
			Monat = (int)dataReaderEx["Monat"];
			Jahr = (int)dataReaderEx["Jahr"];
		}
		catch (Exception)
		{
			throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Arbeitszeitkonto #{0} aufgetreten.", ArbeitsKontoID));
		}
	}

	/// <summary>
	/// Same as the staff constructor, but inserts the row with LeihArbID set and PersID null.
	/// </summary>
	public Zeitkonto(Leiharbeiter.Leiharbeiter leiharbeiter)
	{
		this.leiharbeiter = leiharbeiter;
		user = leiharbeiter.user;
		LeiharbID = leiharbeiter.ID;
		dbConn = user.Datenbankverbindung;
		try
		{
			dbConn.BeginTransaction();
			ArbeitszeitkontoID = dbConn.NextAvailableID("Arbeitszeitkonto", "ArbeitszeitkontoID");
			dbConn.InsertValues("Arbeitszeitkonto", new Parameter("ArbeitszeitkontoID", ArbeitszeitkontoID), new Parameter("PersID", null), new Parameter("LeihArbID", LeiharbID));
			modified = true;
			isnew = true;
			dbConn.Commit();
		}
		catch (Exception ex)
		{
			Notification(ex, Sprachtools.Translate("Fehler beim Erstellen"));
			dbConn.Rollback();
		}
	}

	/// <summary>
	/// Builds one Zeitkonto per result row of query and appends it to al; the caller supplies the
	/// full SQL text.
	/// </summary>
	private static void ReadFromDB(string query, ArrayList al, Mitarbeiter.IMitarbeiter mitarbeiter)
	{
		using IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(query);
		while (dataReaderEx.Read())
		{
			Zeitkonto zeitkonto = new Zeitkonto();
			// Any owner that is not a Personal is cast to Leiharbeiter, so callers pass only these
			// two types.
			if (mitarbeiter is Personal)
			{
				zeitkonto.personal = (Personal)mitarbeiter;
				zeitkonto.PersID = mitarbeiter.ID;
			}
			else
			{
				zeitkonto.leiharbeiter = (Leiharbeiter.Leiharbeiter)mitarbeiter;
				zeitkonto.LeiharbID = mitarbeiter.ID;
			}
			zeitkonto.sollstundenmonat = (decimal)dataReaderEx["fpsollstundenmonat"];
			zeitkonto.iststundenmonat = (decimal)dataReaderEx["fpiststundenmonat"];
			zeitkonto.fehlstundenmonat = (decimal)dataReaderEx["fpfehlstundenmonat"];
			zeitkonto.stundendiffernzmonat = (decimal)dataReaderEx["fpstundendifferenz"];
			zeitkonto.überstundenvortrag = (decimal)dataReaderEx["fpueberstundenvortrag"];
			zeitkonto.Monat = (int)dataReaderEx["Monat"];
			zeitkonto.Jahr = (int)dataReaderEx["Jahr"];
			// Unlike the load constructors, the ID is read from the row here, because the query
			// can return several rows.
			zeitkonto.ArbeitszeitkontoID = (int)dataReaderEx["arbeitszeitkontoid"];
			al.Add(zeitkonto);
		}
	}

	/// <summary>
	/// Loads an existing account of an agency worker, in the same way as the staff load
	/// constructor.
	/// </summary>
	public Zeitkonto(Leiharbeiter.Leiharbeiter leiharbeiter, int ArbeitszeitkontoID)
	{
		this.leiharbeiter = leiharbeiter;
		LeiharbID = leiharbeiter.ID;
		this.ArbeitszeitkontoID = ArbeitszeitkontoID;
		user = leiharbeiter.user;
		dbConn = user.Datenbankverbindung;
		try
		{
			using IDataReaderEx dataReaderEx = dbConn.getResultReaderEx("select * from Arbeitszeitkonto where ArbeitszeitkontoID=" + ArbeitszeitkontoID);
			if (!dataReaderEx.Read())
			{
				throw new ApplicationException(Sprachtools.Translate("Keine Datensätze gefunden!\nBitte informieren Sie Ihren Systemadministrator."));
			}
			sollstundenmonat = (decimal)dataReaderEx["fpsollstundenmonat"];
			iststundenmonat = (decimal)dataReaderEx["fpiststundenmonat"];
			fehlstundenmonat = (decimal)dataReaderEx["fpfehlstundenmonat"];
			stundendiffernzmonat = (decimal)dataReaderEx["fpstundendifferenz"];
			überstundenvortrag = (decimal)dataReaderEx["fpueberstundenvortrag"];
			Monat = (int)dataReaderEx["Monat"];
			Jahr = (int)dataReaderEx["Jahr"];
		}
		catch (Exception)
		{
			throw new ApplicationException(Sprachtools.Translate("Fehler beim Laden des Arbeitszeitkonto #{0} aufgetreten.", ArbeitsKontoID));
		}
	}

	/// <summary>
	/// Used only by ReadFromDB; it takes the connection of the current user, and the caller fills
	/// in the owner and values afterwards.
	/// </summary>
	private Zeitkonto()
	{
		user = User.Current;
		dbConn = user.Datenbankverbindung;
	}

	/// <summary>
	/// Returns the accounts of one worker for a year, narrowed to one month when monat is 1–12; any
	/// other value, such as 0, returns the whole year.
	/// </summary>
	internal static ArrayList GetZeitkonten(Mitarbeiter.IMitarbeiter mitarbeiter, int jahr, int monat)
	{
		ArrayList zeitkonten = new ArrayList();
		string abfrage = "select * from Arbeitszeitkonto where ";
		if (mitarbeiter is Leiharbeiter.Leiharbeiter)
		{
			abfrage = abfrage + "leiharbid=" + mitarbeiter.ID + " and Jahr=" + jahr;
		}
		else if (mitarbeiter is Personal)
		{
			abfrage = abfrage + "persid=" + mitarbeiter.ID + " and Jahr=" + jahr;
		}
		else
		{
			// Owners that are neither type get null rather than an empty list.
			return null;
		}
		if (monat > 0 && monat < 13)
		{
			abfrage = abfrage + " and Monat=" + monat;
		}
		ReadFromDB(abfrage, zeitkonten, mitarbeiter);
		return zeitkonten;
	}

	/// <summary>
	/// Writes all values of the instance to its row in one transaction; isnew and modified are
	/// cleared only after the commit succeeds.
	/// </summary>
	public void Save()
	{
		try
		{
			dbConn.BeginTransaction();
			dbConn.UpdateValues("Arbeitszeitkonto", "ArbeitszeitkontoID=" + ArbeitsKontoID, new Parameter("fpueberstundenvortrag", überstundenvortrag), new Parameter("fpsollstundenmonat", sollstundenmonat), new Parameter("fpiststundenmonat", iststundenmonat), new Parameter("fpfehlstundenmonat", fehlstundenmonat), new Parameter("fpstundendifferenz", stundendiffernzmonat), new Parameter("Monat", Monat), new Parameter("Jahr", Jahr), new Parameter("bJahresabschluss", Jahresabschluß));
			dbConn.Commit();
			isnew = false;
			modified = false;
		}
		catch (Exception ex)
		{
			Notification(ex, Sprachtools.Translate("Fehler beim Speichern"));
			dbConn.Rollback();
		}
	}

	/// <summary>
	/// Deletes the row straight away, without a transaction, and marks the instance as deleted and
	/// new.
	/// </summary>
	public void Delete()
	{
		dbConn.nonquery("delete from Arbeitszeitkonto where ArbeitszeitkontoID=" + ArbeitsKontoID);
		isnew = true;
		deleted = true;
	}

	/// <summary>
	/// Recalculates this account for the given month of a staff member and returns false if any
	/// step throws. The difference is (absence + actual) − target. The carry is the previous
	/// month's carry minus "Stundenabbau" hours, plus the difference only when it is positive.
	/// Example: carry 5.30, reduction 1.00, difference 2.45 gives 4.30 + 2.45 = 7.15.
	/// </summary>
	public bool Arbeitszeitkontoberechnen(Personal personal, int Monat, int Jahr)
	{
		try
		{
			// An invalid month or year makes the DateTime constructor throw, which ends in the
			// catch and returns false.
			DateTime monatsanfang = new DateTime(Jahr, Monat, 1);
			DateTime monatsende = new DateTime(Jahr, Monat, DateTime.DaysInMonth(Jahr, Monat));
			// The fields are set before the parameters Monat and Jahr are moved to the previous
			// month below.
			this.Monat = Monat;
			this.Jahr = Jahr;
			sollstundenmonat = Sollstunden(personal, monatsanfang, monatsende);
			iststundenmonat = (decimal)Iststunden(personal, monatsanfang, monatsende, year: false);
			fehlstundenmonat = (decimal)Fehlzeiten(personal, monatsanfang, monatsende, überstunden: false);
			// Example: absence 8.00 plus actual 150.45 gives 158.45; minus target 160.00 gives
			// −1.15.
			stundendiffernzmonat = Differenz(Summe(fehlstundenmonat, iststundenmonat), sollstundenmonat);
			// January steps back to December of the previous year, so the carry is read from the
			// right row.
			if (Monat == 1)
			{
				Monat = 12;
				Jahr--;
			}
			else
			{
				Monat--;
			}
			decimal vortragVormonat = ÜberstundenVortrag(personal, Monat, Jahr);
			// The reduction uses the current month's dates, not the previous month's.
			decimal stundenabbau = (decimal)Fehlzeiten(personal, monatsanfang, monatsende, überstunden: true);
			// A negative or zero difference leaves the carry at the previous value minus the
			// reduction.
			if (stundendiffernzmonat > 0m)
			{
				überstundenvortrag = Summe(Differenz(vortragVormonat, stundenabbau), stundendiffernzmonat);
			}
			else
			{
				überstundenvortrag = Differenz(vortragVormonat, stundenabbau);
			}
		}
		catch (Exception ex)
		{
			Notification(ex, Sprachtools.Translate("Fehler beim Berechnen aufgetreten"));
			return false;
		}
		return true;
	}

	/// <summary>
	/// Agency-worker variant of the monthly calculation; absence hours and reductions are fixed at
	/// 0, so the carry changes only by a positive difference.
	/// </summary>
	public bool Arbeitszeitkontoberechnen(Leiharbeiter.Leiharbeiter leiharbeiter, int Monat, int Jahr)
	{
		try
		{
			DateTime monatsanfang = new DateTime(Jahr, Monat, 1);
			DateTime monatsende = new DateTime(Jahr, Monat, DateTime.DaysInMonth(Jahr, Monat));
			this.Monat = Monat;
			this.Jahr = Jahr;
			sollstundenmonat = Sollstunden(leiharbeiter, monatsanfang, monatsende);
			iststundenmonat = (decimal)Iststunden(leiharbeiter, monatsanfang, monatsende, year: false);
			fehlstundenmonat = 0m;
			stundendiffernzmonat = Differenz(Summe(fehlstundenmonat, iststundenmonat), sollstundenmonat);
			if (Monat == 1)
			{
				Monat = 12;
				Jahr--;
			}
			else
			{
				Monat--;
			}
			decimal vortragVormonat = ÜberstundenVortrag(leiharbeiter, Monat, Jahr);
			decimal stundenabbau = 0m;
			if (stundendiffernzmonat > 0m)
			{
				überstundenvortrag = Summe(Differenz(vortragVormonat, stundenabbau), stundendiffernzmonat);
			}
			else
			{
				überstundenvortrag = Differenz(vortragVormonat, stundenabbau);
			}
		}
		catch (Exception ex)
		{
			Notification(ex, Sprachtools.Translate("Fehler beim Berechnen aufgetreten"));
			return false;
		}
		return true;
	}

	/// <summary>
	/// Recalculates all stored monthly accounts of a worker from von to bis, but no later than the
	/// worker's closing month. It then recalculates the year-end rows for the years up to the
	/// worker's closing year.
	/// </summary>
	public static void AktualisiereAbschlüsse(DateTime von, DateTime bis, Mitarbeiter.IMitarbeiter mitarbeiter)
	{
		// The placeholder matches no row; both branches that go on to the loops replace it.
		string bedingung = "1=0";
		DateTime abschlussmonat = new DateTime();
		int abschlussjahr = 2000;
		if (mitarbeiter is Personal)
		{
			bedingung = "persid=" + mitarbeiter.ID;
			abschlussmonat = ((Personal)mitarbeiter).dtAbschlussmonat;
			abschlussjahr = ((Personal)mitarbeiter).AktAbschlussJahr;
		}
		else
		{
			if (!(mitarbeiter is Leiharbeiter.Leiharbeiter))
			{
				return;
			}
			bedingung = "leiharbid=" + mitarbeiter.ID;
			abschlussmonat = ((Leiharbeiter.Leiharbeiter)mitarbeiter).dtAbschlussmonat;
			abschlussjahr = ((Leiharbeiter.Leiharbeiter)mitarbeiter).JabJahr;
			// When no closing year is stored for an agency worker, the year two before the
			// database's current date is used as the limit.
			if (abschlussjahr == 0)
			{
				DateTime currentDate = User.Current.Datenbankverbindung.GetDate();
				abschlussjahr = currentDate.Year - 2;
			}
		}
		// Month steps start at the first of von's month; for example von = 15 Mar and bis = 10 May
		// with the closing month at 1 Apr visit March and April only.
		for (DateTime monat = new DateTime(von.Year, von.Month, 1); monat <= abschlussmonat && monat <= new DateTime(bis.Year, bis.Month, 1); monat = monat.AddMonths(1))
		{
			ArrayList zeitkonten = GetZeitkonten(mitarbeiter, monat.Year, monat.Month);
			// Only the first account found for a month is recalculated and saved; every further
			// account of that month is deleted.
			bool bereitsBerechnet = false;
			foreach (Zeitkonto zeitkonto in zeitkonten)
			{
				if (bereitsBerechnet)
				{
					zeitkonto.Delete();
					continue;
				}
				if (mitarbeiter is Personal)
				{
					zeitkonto.Arbeitszeitkontoberechnen((Personal)mitarbeiter, monat.Month, monat.Year);
				}
				else
				{
					zeitkonto.Arbeitszeitkontoberechnen((Leiharbeiter.Leiharbeiter)mitarbeiter, monat.Month, monat.Year);
				}
				zeitkonto.Save();
				bereitsBerechnet = true;
			}
		}
		// The year loop runs only after all months are saved, because the year-end figures are
		// built from the monthly rows.
		for (int jahr = von.Year; jahr <= bis.Year && jahr <= abschlussjahr; jahr++)
		{
			ArrayList abschlüsse = new ArrayList();
			// Only rows flagged bJahresabschluss=1 for that year are recalculated.
			ReadFromDB("SELECT * from Arbeitszeitkonto WHERE bJahresabschluss=1 AND Jahr=" + jahr + " AND " + bedingung, abschlüsse, mitarbeiter);
			foreach (Zeitkonto abschluss in abschlüsse)
			{
				if (mitarbeiter is Personal)
				{
					abschluss.Jahresabschlussberechnen((Personal)mitarbeiter, jahr);
				}
				else
				{
					abschluss.Jahresabschlussberechnen((Leiharbeiter.Leiharbeiter)mitarbeiter, jahr);
				}
				abschluss.Save();
			}
		}
	}

	/// <summary>
	/// Totals the monthly accounts of a staff member for one year into this instance and marks it
	/// as a year-end row. Rows flagged Jahresabschluß are skipped.
	/// </summary>
	public bool Jahresabschlussberechnen(Personal personal, int Jahr)
	{
		try
		{
			decimal sollstundenJahr = 0m;
			decimal minusstundenJahr = 0m;
			decimal überstundenJahr = 0m;
			decimal iststundenJahr = 0m;
			decimal fehlstundenJahr = 0m;
			foreach (Zeitkonto zeitkonto in new ZeitkontoListe(personal, Jahr).ZeitKontoListe)
			{
				if (!zeitkonto.Jahresabschluß)
				{
					sollstundenJahr = Summe(zeitkonto.sollstundenmonat, sollstundenJahr);
					// Only negative monthly differences are added, so stundendiffernzmonat of the
					// year row holds the summed shortfall; for example −1.15 and −0.50 give −2.05.
					if (zeitkonto.stundendiffernzmonat < 0)
					{
						minusstundenJahr = Summe(zeitkonto.stundendiffernzmonat, minusstundenJahr);
					}
					// The monthly carry values themselves are summed, not the difference values.
					überstundenJahr = Summe(zeitkonto.überstundenvortrag, überstundenJahr);
					iststundenJahr = Summe(zeitkonto.iststundenmonat, iststundenJahr);
					fehlstundenJahr = Summe(zeitkonto.fehlstundenmonat, fehlstundenJahr);
				}
			}
			sollstundenmonat = sollstundenJahr;
			stundendiffernzmonat = minusstundenJahr;
			überstundenvortrag = überstundenJahr;
			iststundenmonat = iststundenJahr;
			fehlstundenmonat = fehlstundenJahr;
			this.Jahr = Jahr;
			Jahresabschluß = true;
		}
		catch (Exception ex)
		{
			Notification(ex, Sprachtools.Translate("Fehler beim Berechnen aufgetreten"));
			return false;
		}
		return true;
	}

	/// <summary>
	/// Agency-worker variant of the year-end total; it adds every listed row without checking
	/// Jahresabschluß and leaves fehlstundenmonat unchanged.
	/// </summary>
	public bool Jahresabschlussberechnen(Leiharbeiter.Leiharbeiter leiharbeiter, int Jahr)
	{
		try
		{
			decimal sollstundenJahr = 0m;
			decimal minusstundenJahr = 0m;
			decimal überstundenJahr = 0m;
			decimal iststundenJahr = 0m;
			foreach (Zeitkonto zeitkonto in new ZeitkontoListe(leiharbeiter, Jahr).ZeitKontoListe)
			{
				sollstundenJahr = Summe(zeitkonto.sollstundenmonat, sollstundenJahr);
				if (zeitkonto.stundendiffernzmonat < 0)
				{
					minusstundenJahr = Summe(zeitkonto.stundendiffernzmonat, minusstundenJahr);
				}
				überstundenJahr = Summe(zeitkonto.überstundenvortrag, überstundenJahr);
				iststundenJahr = Summe(zeitkonto.iststundenmonat, iststundenJahr);
			}
			sollstundenmonat = sollstundenJahr;
			stundendiffernzmonat = minusstundenJahr;
			überstundenvortrag = überstundenJahr;
			iststundenmonat = iststundenJahr;
			this.Jahr = Jahr;
			Jahresabschluß = true;
		}
		catch (Exception ex)
		{
			Notification(ex, Sprachtools.Translate("Fehler beim Berechnen aufgetreten"));
			return false;
		}
		return true;
	}

	/// <summary>
	/// Target hours for a staff member over a date range, from the first value of the calendar's
	/// capacity in minutes. Example: 450 minutes gives 7 h and 30 min, which returns 7.30.
	/// </summary>
	public static decimal Sollstunden(Personal pers, DateTime datumVon, DateTime datumBis)
	{
		int minuten = Betriebskalendar.KapazitaetZeitraum(datumVon, datumBis, pers.ID, true, false, false)[0];
		int restminuten = minuten % 60;
		int stunden = Math.Abs(minuten / 60);
		return Convert.ToDecimal(restminuten) * 0.01m + stunden;
	}

	/// <summary>
	/// The same conversion for an agency worker; the fourth argument of KapazitaetZeitraum is false
	/// instead of true.
	/// </summary>
	public static decimal Sollstunden(Leiharbeiter.Leiharbeiter leih, DateTime datumVon, DateTime datumBis)
	{
		int minuten = Betriebskalendar.KapazitaetZeitraum(datumVon, datumBis, leih.ID, false, false, false)[0];
		int restminuten = minuten % 60;
		int stunden = Math.Abs(minuten / 60);
		return Convert.ToDecimal(restminuten) * 0.01m + stunden;
	}

	/// <summary>
	/// Sums the clock durations of all attendances in the range as hours plus minutes. It then
	/// subtracts the calendar capacity value at index 1 for each attendance day, and returns the
	/// result in hours.minutes format as a float. With year set, the range becomes the whole
	/// calendar year of datumVon.
	/// </summary>
	public static float Iststunden(Personal pers, DateTime datumVon, DateTime datumBis, bool year)
	{
		if (year)
		{
			int jahr = datumVon.Year;
			datumVon = new DateTime(jahr, 1, 1);
			datumBis = new DateTime(jahr, 12, 31);
		}
		float stunden = 0f;
		float minuten = 0f;
		int kapazitaetMinuten = 0;
		ArrayList anwesenheiten = Anwesenheit.GetAnwesenheiten(pers, datumVon, datumBis);
		foreach (Anwesenheit anwesenheit in anwesenheiten)
		{
			// The capacity is added once per attendance record, so two records on the same day add
			// that day's value twice.
			kapazitaetMinuten += Betriebskalendar.KapazitaetZeitraum(anwesenheit.Datum.Date, anwesenheit.Datum.Date, pers.ID, true, false, false)[1];
			// An end time earlier than the start time is read as a shift past midnight; for
			// example 22:00–06:00 counts 6 h up to the end plus 24 h − 22 h = 2 h, which makes 8
			// h.
			if (anwesenheit.UhrzeitVon > anwesenheit.UhrzeitBis)
			{
				TimeSpan ende = anwesenheit.UhrzeitBis.TimeOfDay;
				stunden += ende.Hours;
				// Minutes are kept below 60 by carrying one hour into stunden before the minutes are
				// added.
				if (minuten + ende.Minutes >= 60f)
				{
					stunden += 1f;
					minuten -= 60f;
				}
				minuten += ende.Minutes;
				TimeSpan beginn = TimeSpan.FromDays(1) - anwesenheit.UhrzeitVon.TimeOfDay;
				stunden += beginn.Hours;
				if (minuten + beginn.Minutes >= 60f)
				{
					stunden += 1f;
					minuten -= 60f;
				}
				minuten += beginn.Minutes;
				continue;
			}
			// Only the Hours and Minutes parts of the span are used, so a span of a day or more
			// loses its day part.
			TimeSpan dauer = anwesenheit.UhrzeitBis - anwesenheit.UhrzeitVon;
			stunden += dauer.Hours;
			if (minuten + dauer.Minutes >= 60f)
			{
				stunden += 1f;
				minuten -= 60f;
			}
			minuten += dauer.Minutes;
		}
		// The capacity minutes are converted to hours.minutes and rounded to two places before
		// Differenz subtracts them.
		int restminuten = kapazitaetMinuten % 60;
		int volleStunden = Math.Abs(kapazitaetMinuten / 60);
		decimal kapazitaetStunden = decimal.Round(Convert.ToDecimal(restminuten) * 0.01m + volleStunden, 2);
		return (float)Differenz((decimal)(stunden + minuten / 100f), kapazitaetStunden);
	}

	/// <summary>
	/// Agency-worker variant of Iststunden; it loads each attendance by ID from Anwesenheit.
	/// </summary>
	public static float Iststunden(Leiharbeiter.Leiharbeiter leih, DateTime datumVon, DateTime datumBis, bool year)
	{
		if (year)
		{
			// With year set, the year comes from the database's current date, not from datumVon as
			// in the staff overload.
			int jahr = User.Current.Datenbankverbindung.GetDateTime().Year;
			datumVon = new DateTime(jahr, 1, 1);
			datumBis = new DateTime(jahr, 12, 31);
		}
		float stunden = 0f;
		float minuten = 0f;
		int kapazitaetMinuten = 0;
		IList anwesenheitIDs = leih.dbConn.getSingleColumn("select AnwesenheitID from Anwesenheit where LeihArbID=" + leih.ID + " and datedatum >='" + DB_Connection.DateTimeToDBString(datumVon) + "' and datedatum <='" + DB_Connection.DateTimeToDBString(datumBis) + "'");
		// With no attendance rows it returns 0 at once, without subtracting any capacity.
		if (anwesenheitIDs.Count == 0)
		{
			return 0f;
		}
		// Each ID is enumerated as a string and parsed with int.Parse before the attendance is
		// loaded.
		foreach (string anwesenheitID in anwesenheitIDs)
		{
			Anwesenheit anwesenheit = new Anwesenheit(leih, int.Parse(anwesenheitID));
			kapazitaetMinuten += Betriebskalendar.KapazitaetZeitraum(anwesenheit.Datum.Date, anwesenheit.Datum.Date, leih.ID, false, false, false)[1];
			if (anwesenheit.UhrzeitVon > anwesenheit.UhrzeitBis)
			{
				TimeSpan ende = anwesenheit.UhrzeitBis.TimeOfDay;
				stunden += ende.Hours;
				if (minuten + ende.Minutes >= 60f)
				{
					stunden += 1f;
					minuten -= 60f;
				}
				minuten += ende.Minutes;
				TimeSpan beginn = TimeSpan.FromDays(1) - anwesenheit.UhrzeitVon.TimeOfDay;
				stunden += beginn.Hours;
				if (minuten + beginn.Minutes >= 60f)
				{
					stunden += 1f;
					minuten -= 60f;
				}
				minuten += beginn.Minutes;
				continue;
			}
			TimeSpan dauer = anwesenheit.UhrzeitBis - anwesenheit.UhrzeitVon;
			stunden += dauer.Hours;
			if (minuten + dauer.Minutes >= 60f)
			{
				stunden += 1f;
				minuten -= 60f;
			}
			minuten += dauer.Minutes;
		}
		int restminuten = kapazitaetMinuten % 60;
		int volleStunden = Math.Abs(kapazitaetMinuten / 60);
		decimal kapazitaetStunden = decimal.Round(Convert.ToDecimal(restminuten) * 0.01m + volleStunden, 2);
		return (float)Differenz((decimal)(stunden + minuten / 100f), kapazitaetStunden);
	}

	/// <summary>
	/// Absence hours of a staff member in a range. With überstunden set, only absences of the type
	/// "Stundenabbau" count. Otherwise absences whose type is excused count, together with
	/// vacations and sick notes. Single-day absences without DateBis are counted from their clock
	/// times. Absences with DateBis, vacations and sick notes are counted through the calendar
	/// capacity at index 0.
	/// </summary>
	public static float Fehlzeiten(Personal pers, DateTime datumVon, DateTime datumBis, bool überstunden)
	{
		// The selection takes absences without an end date that start in the range, plus absences
		// whose period overlaps the range.
		IList fehlzeitIDs = pers.dbConn.getSingleColumn("select FehlzeitID from Fehlzeit where PersID=" + pers.ID + " and ((dateBis is null and dateVon >= '" + DB_Connection.DateTimeToDBString(datumVon) + "' and  dateVon <= '" + DB_Connection.DateTimeToDBString(datumBis) + "') OR (not(dateBis<'" + DB_Connection.DateTimeToDBString(datumVon) + "' or dateVon>'" + DB_Connection.DateTimeToDBString(datumBis) + "'))) order by dateVon,timeVon");
		IList urlaubIDs = null;
		IList krankmeldungIDs = null;
		// Vacations and sick notes are loaded only for the normal absence total, never for the
		// reduction total.
		if (!überstunden)
		{
			urlaubIDs = pers.dbConn.getSingleColumn("select UrlaubID from Urlaub where PersID=" + pers.ID + " and not (dateBis<'" + DB_Connection.DateTimeToDBString(datumVon) + "'  or dateVon>'" + DB_Connection.DateTimeToDBString(datumBis) + "') order by dateVon");
			krankmeldungIDs = pers.dbConn.getSingleColumn("select KrankmeldID from Krankmeldungen where PersID=" + pers.ID + " and not(dateKrankBis<'" + DB_Connection.DateTimeToDBString(datumVon) + "' or dateKrankVon>'" + DB_Connection.DateTimeToDBString(datumBis) + "') order by dateKrankVon");
		}
		float stunden = 0f;
		float minuten = 0f;
		int kapazitaetMinuten = 0;
		ArrayList fehlzeitenListe = new ArrayList(Fehlzeit.FehlzeitenLaden(pers, null, fehlzeitIDs, "order by dateVon,timeVon"));
		foreach (Fehlzeit fehlzeit in fehlzeitenListe)
		{
			// In reduction mode only the absence type name "Stundenabbau" decides which rows
			// count.
			if (überstunden)
			{
				if (fehlzeit.DateBis == null && fehlzeit.FArt.Name == "Stundenabbau")
				{
					if (fehlzeit.UhrzeitVon > fehlzeit.UhrzeitBis)
					{
						TimeSpan abbauEnde = fehlzeit.UhrzeitBis.Date - Convert.ToDateTime("00:00");
						stunden += abbauEnde.Hours;
						if (minuten + abbauEnde.Minutes >= 60f)
						{
							stunden += 1f;
							minuten -= 60f;
						}
						minuten += abbauEnde.Minutes;
						TimeSpan abbauBeginn = fehlzeit.UhrzeitVon.Date - Convert.ToDateTime("00:00");
						stunden += 24 - abbauBeginn.Hours;
						if (minuten + abbauEnde.Minutes >= 60f)
						{
							stunden += 1f;
							minuten -= 60f;
						}
						minuten += abbauBeginn.Minutes;
					}
					else
					{
						TimeSpan abbauDauer = fehlzeit.UhrzeitBis.Date - fehlzeit.UhrzeitVon.Date;
						stunden += abbauDauer.Hours;
						if (minuten + abbauDauer.Minutes >= 60f)
						{
							stunden += 1f;
							minuten -= 60f;
						}
						minuten += abbauDauer.Minutes;
					}
				}
				if (fehlzeit.DateBis != null && fehlzeit.FArt.Name == "Stundenabbau")
				{
					// A multi-day reduction counts the whole capacity from DateVon to DateBis,
					// without clamping to datumVon and datumBis.
					kapazitaetMinuten += Betriebskalendar.KapazitaetZeitraum(fehlzeit.DateVon.Date, fehlzeit.DateBis.Date, pers.ID, true, false, false)[0];
				}
			}
			else
			{
				// In normal mode the Entschuldigt flag of the absence type decides which rows
				// count.
				if (fehlzeit.DateBis == null && fehlzeit.FArt.Entschuldigt)
				{
					if (fehlzeit.UhrzeitVon > fehlzeit.UhrzeitBis)
					{
						TimeSpan fehlEnde = fehlzeit.UhrzeitBis.Date - Convert.ToDateTime("00:00");
						stunden += fehlEnde.Hours;
						if (minuten + fehlEnde.Minutes >= 60f)
						{
							stunden += 1f;
							minuten -= 60f;
						}
						minuten += fehlEnde.Minutes;
						TimeSpan fehlBeginn = fehlzeit.UhrzeitVon.Date - Convert.ToDateTime("00:00");
						stunden += 24 - fehlBeginn.Hours;
						if (minuten + fehlEnde.Minutes >= 60f)
						{
							stunden += 1f;
							minuten -= 60f;
						}
						minuten += fehlBeginn.Minutes;
					}
					else
					{
						TimeSpan fehlDauer = fehlzeit.UhrzeitBis.Date - fehlzeit.UhrzeitVon.Date;
						stunden += fehlDauer.Hours;
						if (minuten + fehlDauer.Minutes >= 60f)
						{
							stunden += 1f;
							minuten -= 60f;
						}
						minuten += fehlDauer.Minutes;
					}
				}
				if (fehlzeit.DateBis != null && fehlzeit.FArt.Entschuldigt)
				{
					kapazitaetMinuten += Betriebskalendar.KapazitaetZeitraum(fehlzeit.DateVon.Date, fehlzeit.DateBis.Date, pers.ID, true, false, false)[0];
				}
			}
		}
		if (!überstunden)
		{
			foreach (string urlaubID in urlaubIDs)
			{
				if (überstunden)
				{
					continue;
				}
				Urlaub urlaub = new Urlaub(pers, int.Parse(urlaubID));
				// The vacation period is clamped to the requested range before its capacity is
				// taken; for example a vacation from 28 Jan to 5 Feb, counted for February, uses
				// 1–5 Feb.
				DateTime urlaubVon = ((!(datumVon >= urlaub.DateVon.Date)) ? urlaub.DateVon.Date : datumVon);
				DateTime urlaubBis = ((!(datumBis <= urlaub.DateBis.Date)) ? urlaub.DateBis.Date : datumBis);
				kapazitaetMinuten += Betriebskalendar.KapazitaetZeitraum(urlaubVon, urlaubBis, pers.ID, true, false, false)[0];
				// A half day at the start or end subtracts half of that day's capacity, using
				// integer division, but only when that day lies inside the range.
				if (urlaub.HalbVon && urlaub.DateVon.Date >= datumVon && urlaub.DateVon.Date <= datumBis)
				{
					kapazitaetMinuten -= Betriebskalendar.KapazitaetZeitraum(urlaub.DateVon.Date, urlaub.DateVon.Date, pers.ID, true, false, false)[0] / 2;
				}
				if (urlaub.HalbBis && urlaub.DateBis.Date >= datumVon && urlaub.DateBis.Date <= datumBis)
				{
					kapazitaetMinuten -= Betriebskalendar.KapazitaetZeitraum(urlaub.DateBis.Date, urlaub.DateBis.Date, pers.ID, true, false, false)[0] / 2;
				}
			}
			// Sick notes are clamped to the range the same way as vacations, but have no half-day
			// handling.
			ArrayList krankmeldungen = Krankmeldung.KrankmeldungenLaden(pers, null, krankmeldungIDs, "order by dateKrankVon");
			foreach (Krankmeldung krankmeldung in krankmeldungen)
			{
				DateTime krankVon = ((!(datumVon >= krankmeldung.KrankVon.Date)) ? krankmeldung.KrankVon.Date : datumVon);
				DateTime krankBis = ((!(datumBis <= krankmeldung.KrankBis.Date)) ? krankmeldung.KrankBis.Date : datumBis);
				kapazitaetMinuten += Betriebskalendar.KapazitaetZeitraum(krankVon, krankBis, pers.ID, true, false, false)[0];
			}
		}
		// kapazitaetMinuten is in minutes and is converted to hours.minutes before being added to the
		// clock-time total.
		float gesamtMinuten = kapazitaetMinuten;
		int restminuten = (int)gesamtMinuten % 60;
		int volleStunden = Math.Abs((int)gesamtMinuten / 60);
		float kapazitaetStunden = restminuten * 0.01f + volleStunden;
		return stunden + minuten / 100f + kapazitaetStunden;
	}

	/// <summary>
	/// Carry of a staff member for one month, summed over all rows of that month, plus the extra
	/// hours from Vortragsdaten.VortragStunden.
	/// </summary>
	public static decimal ÜberstundenVortrag(Personal pers, int Monat, int Jahr)
	{
		string vortrag = pers.dbConn.gettext("Select sum(fpueberstundenvortrag) from Arbeitszeitkonto where persid=" + pers.PersID + " and Monat=" + Monat + " and Jahr=" + Jahr);
		// The SQL sum returns null when no row exists for that month, which is then treated as 0.
		if (vortrag == null)
		{
			return 0m + Vortragsdaten.VortragStunden(pers);
		}
		return decimal.Parse(vortrag) + Vortragsdaten.VortragStunden(pers);
	}

	/// <summary>
	/// Agency-worker variant; it reads only the stored carry, with no extra hours added.
	/// </summary>
	public static decimal ÜberstundenVortrag(Leiharbeiter.Leiharbeiter leih, int Monat, int Jahr)
	{
		string vortrag = leih.dbConn.gettext("Select sum(fpueberstundenvortrag) from Arbeitszeitkonto where leiharbid=" + leih.LeihArbID + " and Monat=" + Monat + " and Jahr=" + Jahr);
		if (vortrag == null)
		{
			return 0m;
		}
		return decimal.Parse(vortrag);
	}

	/// <summary>
	/// Subtracts two values in hours.minutes format by converting each to total minutes,
	/// subtracting, and converting back. Example: 8.10 − 7.50 is 490 − 470 = 20 minutes, which
	/// returns 0.20.
	/// </summary>
	public static decimal Differenz(decimal minuend, decimal sub)
	{
		decimal rohdifferenz = minuend - sub;
		// The values are split at ',' into hours and minutes, so this depends on ToString writing
		// ',' as the decimal separator.
		string[] minuendTeile = minuend.ToString().Split(new char[1] { ',' });
		string[] subTeile = sub.ToString().Split(new char[1] { ',' });
		string[] rohdifferenzTeile = rohdifferenz.ToString().Split(new char[1] { ',' });
		int minuendStunden = int.Parse(minuendTeile[0]);
		int minuendMinuten = 0;
		if (minuendTeile.Length > 1)
		{
			// A single fraction digit is read in tens of minutes, so 8,5 means 8 h 50 min; two or
			// more digits are parsed as they stand.
			minuendMinuten = ((minuendTeile[1].Length != 1) ? int.Parse(minuendTeile[1]) : (int.Parse(minuendTeile[1]) * 10));
		}
		int subStunden = int.Parse(subTeile[0]);
		int subMinuten = 0;
		if (subTeile.Length > 1)
		{
			subMinuten = ((subTeile[1].Length != 1) ? int.Parse(subTeile[1]) : (int.Parse(subTeile[1]) * 10));
		}
		if (rohdifferenzTeile.Length > 1)
		{
			int.Parse(rohdifferenzTeile[1]);
		}
		int minuendStundenInMinuten = minuendStunden * 60;
		int minuendGesamtminuten = 0;
		// For a value between −1 and 0 the hour part parses as 0, so the sign comes from the
		// decimal itself; −0.30 gives −30 minutes.
		minuendGesamtminuten = ((minuendStunden < 0 || (minuendStunden == 0 && minuend < 0)) ? (minuendStundenInMinuten - minuendMinuten) : (minuendStundenInMinuten + minuendMinuten));
		int subStundenInMinuten = subStunden * 60;
		int subGesamtminuten = 0;
		subGesamtminuten = ((subStunden < 0 || (subStunden == 0 && sub < 0)) ? (subStundenInMinuten - subMinuten) : (subStundenInMinuten + subMinuten));
		int differenzMinuten = 0;
		differenzMinuten = minuendGesamtminuten - subGesamtminuten;
		// C# remainder keeps the sign of the dividend; for example −90 minutes gives −30 here and
		// −1 hour below, which returns −1.30.
		int restminuten = differenzMinuten % 60;
		int stunden = 0;
		stunden = Math.Abs(differenzMinuten / 60);
		// The hours are made negative again because Math.Abs removed their sign above.
		if (restminuten < 0 || differenzMinuten < 0)
		{
			stunden *= -1;
		}
		return Convert.ToDecimal(restminuten) * 0.01m + stunden;
	}

	/// <summary>
	/// Adds two values in hours.minutes format by converting each to total minutes; for example
	/// 4.30 + 2.45 is 270 + 165 = 435 minutes, which returns 7.15. The parsing and sign rules are
	/// the same as in Differenz.
	/// </summary>
	public static decimal Summe(decimal summand1, decimal summand2)
	{
		decimal rohsumme = summand1 + summand2;
		string[] summand1Teile = summand1.ToString().Split(new char[1] { ',' });
		string[] summand2Teile = summand2.ToString().Split(new char[1] { ',' });
		string[] rohsummeTeile = rohsumme.ToString().Split(new char[1] { ',' });
		int summand1Stunden = int.Parse(summand1Teile[0]);
		int summand1Minuten = 0;
		if (summand1Teile.Length > 1)
		{
			summand1Minuten = ((summand1Teile[1].Length != 1) ? int.Parse(summand1Teile[1]) : (int.Parse(summand1Teile[1]) * 10));
		}
		int summand2Stunden = int.Parse(summand2Teile[0]);
		int summand2Minuten = 0;
		if (summand2Teile.Length > 1)
		{
			summand2Minuten = ((summand2Teile[1].Length != 1) ? int.Parse(summand2Teile[1]) : (int.Parse(summand2Teile[1]) * 10));
		}
		if (rohsummeTeile.Length > 1)
		{
			int.Parse(rohsummeTeile[1]);
		}
		int summand1StundenInMinuten = summand1Stunden * 60;
		int summand1Gesamtminuten = 0;
		summand1Gesamtminuten = ((summand1Stunden < 0 || (summand1Stunden == 0 && summand1 < 0)) ? (summand1StundenInMinuten - summand1Minuten) : (summand1StundenInMinuten + summand1Minuten));
		int summand2StundenInMinuten = summand2Stunden * 60;
		int summand2Gesamtminuten = 0;
		summand2Gesamtminuten = ((summand2Stunden < 0 || (summand2Stunden == 0 && summand2 < 0)) ? (summand2StundenInMinuten - summand2Minuten) : (summand2StundenInMinuten + summand2Minuten));
		// Mixed signs are handled by the signed minute totals; for example 1.00 + (−0.30) is 60 −
		// 30 = 30 minutes, which returns 0.30.
		int summeMinuten = summand1Gesamtminuten + summand2Gesamtminuten;
		int restminuten = summeMinuten % 60;
		int stunden = 0;
		stunden = Math.Abs(summeMinuten / 60);
		if (restminuten < 0 || summeMinuten < 0)
		{
			stunden *= -1;
		}
		return Convert.ToDecimal(restminuten) * 0.01m + stunden;
	}

	/// <summary>
	/// Formats an hours.minutes value for display by replacing the decimal comma with ':'; with ','
	/// as separator, 7.30 becomes "7:30".
	/// </summary>
	public static string StundenToString(decimal stunden)
	{
		return stunden.ToString("n2").Replace(",", ":");
	}

	/// <summary>
	/// Reverse of StundenToString: "7:30" becomes "7,30" and is parsed back as 7.30 under a culture
	/// that uses ',' as decimal separator.
	/// </summary>
	public static decimal StringToStunden(string stunden)
	{
		return decimal.Parse(stunden.Replace(":", ","));
	}
}
