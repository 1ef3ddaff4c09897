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
/// One monthly working-time account row, or a year-end summary row when Jahresabschluß is set. All
/// hour values are hours.minutes decimals, so 7.45 means 7 hours 45 minutes, not 7.45 hours. Add
/// and subtract them only with Summe and Differenz, because plain decimal arithmetic gives wrong
/// results once the minutes pass 60.
/// </summary>
public class Zeitkonto
{
	private Personal personal;

	private Leiharbeiter.Leiharbeiter leiharbeiter;

	private User user;

	private DB_Connection dbConn;

	private int ArbeitszeitkontoID;

	public int PersID;

	public int LeiharbID;

	private bool isnew;

	private bool modified;

	private bool deleted;

	public decimal überstundenvortrag;

	public decimal sollstundenmonat;

	public decimal iststundenmonat;

	public decimal fehlstundenmonat;

	public decimal stundendiffernzmonat;

	private int Monat;

	private int Jahr;

	private bool Jahresabschluß;

	public int ArbeitsKontoID => ArbeitszeitkontoID;

	public bool IsNew => isnew;

	public bool Modified => modified;

	public bool Deleted => deleted;

	/// <summary>
	/// Inserts an empty account row straight away in its own transaction. If this fails, a
	/// notification is shown and the insert is rolled back, but the object still keeps the ID it
	/// drew.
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
			ArbeitszeitkontoID = dbConn.NextAvailableID("Arbeitszeitkonto", "ArbeitszeitkontoID");
			dbConn.InsertValues("Arbeitszeitkonto", new Parameter("ArbeitszeitkontoID", ArbeitszeitkontoID), new Parameter("PersID", PersID), new Parameter("LeihArbID", null));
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
	/// Builds accounts through the private constructor, which takes the connection from
	/// User.Current rather than from the worker.
	/// </summary>
	private static void ReadFromDB(string query, ArrayList al, Mitarbeiter.IMitarbeiter mitarbeiter)
	{
		using IDataReaderEx dataReaderEx = User.Current.Datenbankverbindung.getResultReaderEx(query);
		while (dataReaderEx.Read())
		{
			Zeitkonto zeitkonto = new Zeitkonto();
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
			zeitkonto.ArbeitszeitkontoID = (int)dataReaderEx["arbeitszeitkontoid"];
			al.Add(zeitkonto);
		}
	}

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

	private Zeitkonto()
	{
		user = User.Current;
		dbConn = user.Datenbankverbindung;
	}

	/// <summary>
	/// Returns null for any worker type other than staff or temporary worker. A month outside 1 to
	/// 12 selects the whole year.
	/// </summary>
	internal static ArrayList GetZeitkonten(Mitarbeiter.IMitarbeiter mitarbeiter, int jahr, int monat)
	{
		ArrayList arrayList = new ArrayList();
		string text = "select * from Arbeitszeitkonto where ";
		if (mitarbeiter is Leiharbeiter.Leiharbeiter)
		{
			text = text + "leiharbid=" + mitarbeiter.ID + " and Jahr=" + jahr;
		}
		else if (mitarbeiter is Personal)
		{
			text = text + "persid=" + mitarbeiter.ID + " and Jahr=" + jahr;
		}
		else
		{
			return null;
		}
		if (monat > 0 && monat < 13)
		{
			text = text + " and Monat=" + monat;
		}
		ReadFromDB(text, arrayList, mitarbeiter);
		return arrayList;
	}

	/// <summary>
	/// The flags are only reset after a successful commit. On failure they stay as they were and
	/// the change is rolled back.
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
	/// Runs immediately and without a transaction. IsNew becomes true again after a delete.
	/// </summary>
	public void Delete()
	{
		dbConn.nonquery("delete from Arbeitszeitkonto where ArbeitszeitkontoID=" + ArbeitsKontoID);
		isnew = true;
		deleted = true;
	}

	/// <summary>
	/// Recalculates this account for one month. The carried overtime is the previous month's carry,
	/// minus hours taken off as Stundenabbau this month, plus this month's difference only when
	/// that difference is positive. A negative month does not reduce the carry.
	/// </summary>
	public bool Arbeitszeitkontoberechnen(Personal personal, int Monat, int Jahr)
	{
		try
		{
			DateTime dateTime = new DateTime(Jahr, Monat, 1);
			DateTime dateTime2 = new DateTime(Jahr, Monat, DateTime.DaysInMonth(Jahr, Monat));
			this.Monat = Monat;
			this.Jahr = Jahr;
			sollstundenmonat = Sollstunden(personal, dateTime, dateTime2);
			iststundenmonat = (decimal)Iststunden(personal, dateTime, dateTime2, year: false);
			fehlstundenmonat = (decimal)Fehlzeiten(personal, dateTime, dateTime2, überstunden: false);
			stundendiffernzmonat = Differenz(Summe(fehlstundenmonat, iststundenmonat), sollstundenmonat);
			// January takes its carry from December of the previous year.
			if (Monat == 1)
			{
				Monat = 12;
				Jahr--;
			}
			else
			{
				Monat--;
			}
			decimal d = ÜberstundenVortrag(personal, Monat, Jahr);
			decimal d2 = (decimal)Fehlzeiten(personal, dateTime, dateTime2, überstunden: true);
			if (stundendiffernzmonat > 0m)
			{
				überstundenvortrag = Summe(Differenz(d, d2), stundendiffernzmonat);
			}
			else
			{
				überstundenvortrag = Differenz(d, d2);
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
	/// Temporary workers have no absences, so the absence hours and the hours taken off are fixed
	/// at 0.
	/// </summary>
	public bool Arbeitszeitkontoberechnen(Leiharbeiter.Leiharbeiter leiharbeiter, int Monat, int Jahr)
	{
		try
		{
			DateTime dateTime = new DateTime(Jahr, Monat, 1);
			DateTime dateTime2 = new DateTime(Jahr, Monat, DateTime.DaysInMonth(Jahr, Monat));
			this.Monat = Monat;
			this.Jahr = Jahr;
			sollstundenmonat = Sollstunden(leiharbeiter, dateTime, dateTime2);
			iststundenmonat = (decimal)Iststunden(leiharbeiter, dateTime, dateTime2, year: false);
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
			decimal d = ÜberstundenVortrag(leiharbeiter, Monat, Jahr);
			decimal d2 = 0m;
			if (stundendiffernzmonat > 0m)
			{
				überstundenvortrag = Summe(Differenz(d, d2), stundendiffernzmonat);
			}
			else
			{
				überstundenvortrag = Differenz(d, d2);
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
	/// Recalculates and saves the stored months from von to bis, but not beyond the employee's
	/// closing month. It then rebuilds the year-end rows for years up to the closing year.
	/// </summary>
	public static void AktualisiereAbschlüsse(DateTime von, DateTime bis, Mitarbeiter.IMitarbeiter mitarbeiter)
	{
		string text = "1=0";
		DateTime dateTime = new DateTime();
		int num = 2000;
		if (mitarbeiter is Personal)
		{
			text = "persid=" + mitarbeiter.ID;
			dateTime = ((Personal)mitarbeiter).dtAbschlussmonat;
			num = ((Personal)mitarbeiter).AktAbschlussJahr;
		}
		else
		{
			if (!(mitarbeiter is Leiharbeiter.Leiharbeiter))
			{
				return;
			}
			text = "leiharbid=" + mitarbeiter.ID;
			dateTime = ((Leiharbeiter.Leiharbeiter)mitarbeiter).dtAbschlussmonat;
			num = ((Leiharbeiter.Leiharbeiter)mitarbeiter).JabJahr;
			// When no closing year is set for a temporary worker, this falls back to two years
			// before the database server's current year.
			if (num == 0)
			{
				DateTime currentDate = User.Current.Datenbankverbindung.GetDate();
				num = currentDate.Year - 2;
			}
		}
		for (DateTime dateTime2 = new DateTime(von.Year, von.Month, 1); dateTime2 <= dateTime && dateTime2 <= new DateTime(bis.Year, bis.Month, 1); dateTime2 = dateTime2.AddMonths(1))
		{
			ArrayList zeitkonten = GetZeitkonten(mitarbeiter, dateTime2.Year, dateTime2.Month);
			bool flag = false;
			foreach (Zeitkonto item in zeitkonten)
			{
				// Only the first account of a month is recalculated. Any further accounts for the
				// same month are deleted, so there is one per month afterwards.
				if (flag)
				{
					item.Delete();
					continue;
				}
				if (mitarbeiter is Personal)
				{
					item.Arbeitszeitkontoberechnen((Personal)mitarbeiter, dateTime2.Month, dateTime2.Year);
				}
				else
				{
					item.Arbeitszeitkontoberechnen((Leiharbeiter.Leiharbeiter)mitarbeiter, dateTime2.Month, dateTime2.Year);
				}
				item.Save();
				flag = true;
			}
		}
		for (int num2 = von.Year; num2 <= bis.Year && num2 <= num; num2++)
		{
			ArrayList arrayList = new ArrayList();
			// Only rows already marked as year-end summaries are rebuilt. Missing summaries are
			// not created here.
			ReadFromDB("SELECT * from Arbeitszeitkonto WHERE bJahresabschluss=1 AND Jahr=" + num2 + " AND " + text, arrayList, mitarbeiter);
			foreach (Zeitkonto item2 in arrayList)
			{
				if (mitarbeiter is Personal)
				{
					item2.Jahresabschlussberechnen((Personal)mitarbeiter, num2);
				}
				else
				{
					item2.Jahresabschlussberechnen((Leiharbeiter.Leiharbeiter)mitarbeiter, num2);
				}
				item2.Save();
			}
		}
	}

	/// <summary>
	/// Adds up the monthly rows of the year into this summary row. Rows that are already year-end
	/// summaries are skipped so they are not counted twice. Only negative monthly differences are
	/// totalled.
	/// </summary>
	public bool Jahresabschlussberechnen(Personal personal, int Jahr)
	{
		try
		{
			decimal num = 0m;
			decimal num2 = 0m;
			decimal num3 = 0m;
			decimal num4 = 0m;
			decimal num5 = 0m;
			foreach (Zeitkonto item in new ZeitkontoListe(personal, Jahr).ZeitKontoListe)
			{
				if (!item.Jahresabschluß)
				{
					num = Summe(item.sollstundenmonat, num);
					if (item.stundendiffernzmonat < 0)
					{
						num2 = Summe(item.stundendiffernzmonat, num2);
					}
					num3 = Summe(item.überstundenvortrag, num3);
					num4 = Summe(item.iststundenmonat, num4);
					num5 = Summe(item.fehlstundenmonat, num5);
				}
			}
			sollstundenmonat = num;
			stundendiffernzmonat = num2;
			überstundenvortrag = num3;
			iststundenmonat = num4;
			fehlstundenmonat = num5;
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
	/// This overload has no check on Jahresabschluß, so it adds up every row that ZeitkontoListe
	/// returns. Absence hours are left unchanged.
	/// </summary>
	public bool Jahresabschlussberechnen(Leiharbeiter.Leiharbeiter leiharbeiter, int Jahr)
	{
		try
		{
			decimal num = 0m;
			decimal num2 = 0m;
			decimal num3 = 0m;
			decimal num4 = 0m;
			foreach (Zeitkonto item in new ZeitkontoListe(leiharbeiter, Jahr).ZeitKontoListe)
			{
				num = Summe(item.sollstundenmonat, num);
				if (item.stundendiffernzmonat < 0)
				{
					num2 = Summe(item.stundendiffernzmonat, num2);
				}
				num3 = Summe(item.überstundenvortrag, num3);
				num4 = Summe(item.iststundenmonat, num4);
			}
			sollstundenmonat = num;
			stundendiffernzmonat = num2;
			überstundenvortrag = num3;
			iststundenmonat = num4;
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
	/// Turns the calendar capacity for the period, which is in minutes, into hours.minutes. For
	/// example, 9630 minutes gives 160.30.
	/// </summary>
	public static decimal Sollstunden(Personal pers, DateTime datumVon, DateTime datumBis)
	{
		int num = Betriebskalendar.KapazitaetZeitraum(datumVon, datumBis, pers.ID, true, false, false)[0];
		int num2 = num % 60;
		int num3 = Math.Abs(num / 60);
		return Convert.ToDecimal(num2) * 0.01m + num3;
	}

	public static decimal Sollstunden(Leiharbeiter.Leiharbeiter leih, DateTime datumVon, DateTime datumBis)
	{
		int num = Betriebskalendar.KapazitaetZeitraum(datumVon, datumBis, leih.ID, false, false, false)[0];
		int num2 = num % 60;
		int num3 = Math.Abs(num / 60);
		return Convert.ToDecimal(num2) * 0.01m + num3;
	}

	/// <summary>
	/// Worked hours from attendance records, minus the per-day capacity figure at index [1] of
	/// KapazitaetZeitraum. With year set, the range becomes the whole calendar year of datumVon.
	/// </summary>
	public static float Iststunden(Personal pers, DateTime datumVon, DateTime datumBis, bool year)
	{
		if (year)
		{
			int year2 = datumVon.Year;
			datumVon = new DateTime(year2, 1, 1);
			datumBis = new DateTime(year2, 12, 31);
		}
		float num = 0f;
		float num2 = 0f;
		int num3 = 0;
		ArrayList anwesenheiten = Anwesenheit.GetAnwesenheiten(pers, datumVon, datumBis);
		foreach (Anwesenheit item in anwesenheiten)
		{
			num3 += Betriebskalendar.KapazitaetZeitraum(item.Datum.Date, item.Datum.Date, pers.ID, true, false, false)[1];
			// A start time later than the end time means the shift runs past midnight. The time
			// after midnight and the time up to midnight are counted separately.
			if (item.UhrzeitVon > item.UhrzeitBis)
			{
				TimeSpan timeSpan = item.UhrzeitBis - Convert.ToDateTime("00:00");
				num += timeSpan.Hours;
				// Minutes are kept below 60 by carrying one hour into num before the minutes are
				// added.
				if (num2 + timeSpan.Minutes >= 60f)
				{
					num += 1f;
					num2 -= 60f;
				}
				num2 += timeSpan.Minutes;
				TimeSpan timeSpan2 = item.UhrzeitVon - Convert.ToDateTime("00:00");
				num += 24 - timeSpan2.Hours;
				if (num2 + timeSpan.Minutes >= 60f)
				{
					num += 1f;
					num2 -= 60f;
				}
				num2 += timeSpan2.Minutes;
				continue;
			}
			TimeSpan timeSpan3 = item.UhrzeitBis - item.UhrzeitVon;
			num += timeSpan3.Hours;
			if (num2 + timeSpan3.Minutes >= 60f)
			{
				num += 1f;
				num2 -= 60f;
			}
			num2 += timeSpan3.Minutes;
		}
		int num4 = num3 % 60;
		int num5 = Math.Abs(num3 / 60);
		decimal d = decimal.Round(Convert.ToDecimal(num4) * 0.01m + num5, 2);
		// The minute total is added as hundredths to match the hours.minutes form. It is converted
		// from float before Differenz is applied.
		return (float)Differenz((decimal)(num + num2 / 100f), d);
	}

	/// <summary>
	/// Unlike the staff overload, year here uses the database server's current year, not the year
	/// of datumVon.
	/// </summary>
	public static float Iststunden(Leiharbeiter.Leiharbeiter leih, DateTime datumVon, DateTime datumBis, bool year)
	{
		if (year)
		{
			int year2 = User.Current.Datenbankverbindung.GetDateTime().Year;
			datumVon = new DateTime(year2, 1, 1);
			datumBis = new DateTime(year2, 12, 31);
		}
		float num = 0f;
		float num2 = 0f;
		int num3 = 0;
		IList singleColumn = leih.dbConn.getSingleColumn("select AnwesenheitID from Anwesenheit where LeihArbID=" + leih.ID + " and datedatum >='" + DB_Connection.DateTimeToDBString(datumVon) + "' and datedatum <='" + DB_Connection.DateTimeToDBString(datumBis) + "'");
		// With no attendance in the range, the result is 0 and no capacity is deducted.
		if (singleColumn.Count == 0)
		{
			return 0f;
		}
		foreach (string item in singleColumn)
		{
			Anwesenheit anwesenheit = new Anwesenheit(leih, int.Parse(item));
			num3 += Betriebskalendar.KapazitaetZeitraum(anwesenheit.Datum.Date, anwesenheit.Datum.Date, leih.ID, false, false, false)[1];
			if (anwesenheit.UhrzeitVon > anwesenheit.UhrzeitBis)
			{
				TimeSpan timeSpan = anwesenheit.UhrzeitBis - Convert.ToDateTime("00:00");
				num += timeSpan.Hours;
				if (num2 + timeSpan.Minutes >= 60f)
				{
					num += 1f;
					num2 -= 60f;
				}
				num2 += timeSpan.Minutes;
				TimeSpan timeSpan2 = anwesenheit.UhrzeitVon - Convert.ToDateTime("00:00");
				num += 24 - timeSpan2.Hours;
				if (num2 + timeSpan.Minutes >= 60f)
				{
					num += 1f;
					num2 -= 60f;
				}
				num2 += timeSpan2.Minutes;
				continue;
			}
			TimeSpan timeSpan3 = anwesenheit.UhrzeitBis - anwesenheit.UhrzeitVon;
			num += timeSpan3.Hours;
			if (num2 + timeSpan3.Minutes >= 60f)
			{
				num += 1f;
				num2 -= 60f;
			}
			num2 += timeSpan3.Minutes;
		}
		int num4 = num3 % 60;
		int num5 = Math.Abs(num3 / 60);
		decimal d = decimal.Round(Convert.ToDecimal(num4) * 0.01m + num5, 2);
		return (float)Differenz((decimal)(num + num2 / 100f), d);
	}

	/// <summary>
	/// With überstunden set, this counts only "Stundenabbau" absences, meaning hours taken off
	/// against overtime. Otherwise it counts excused absences plus vacation and sick leave in the
	/// range. Absences without an end date are timed by clock hours. Absences with an end date use
	/// the calendar capacity.
	/// </summary>
	public static float Fehlzeiten(Personal pers, DateTime datumVon, DateTime datumBis, bool überstunden)
	{
		// An absence without an end date matches when its start date falls in the range. One with
		// an end date matches whenever it overlaps the range.
		IList singleColumn = pers.dbConn.getSingleColumn("select FehlzeitID from Fehlzeit where PersID=" + pers.ID + " and ((dateBis is null and dateVon >= '" + DB_Connection.DateTimeToDBString(datumVon) + "' and  dateVon <= '" + DB_Connection.DateTimeToDBString(datumBis) + "') OR (not(dateBis<'" + DB_Connection.DateTimeToDBString(datumVon) + "' or dateVon>'" + DB_Connection.DateTimeToDBString(datumBis) + "'))) order by dateVon,timeVon");
		IList list = null;
		IList list2 = null;
		if (!überstunden)
		{
			list = pers.dbConn.getSingleColumn("select UrlaubID from Urlaub where PersID=" + pers.ID + " and not (dateBis<'" + DB_Connection.DateTimeToDBString(datumVon) + "'  or dateVon>'" + DB_Connection.DateTimeToDBString(datumBis) + "') order by dateVon");
			list2 = pers.dbConn.getSingleColumn("select KrankmeldID from Krankmeldungen where PersID=" + pers.ID + " and not(dateKrankBis<'" + DB_Connection.DateTimeToDBString(datumVon) + "' or dateKrankVon>'" + DB_Connection.DateTimeToDBString(datumBis) + "') order by dateKrankVon");
		}
		float num = 0f;
		float num2 = 0f;
		int num3 = 0;
		ArrayList arrayList = new ArrayList(Fehlzeit.FehlzeitenLaden(pers, null, singleColumn, "order by dateVon,timeVon"));
		foreach (Fehlzeit item in arrayList)
		{
			if (überstunden)
			{
				if (item.DateBis == null && item.FArt.Name == "Stundenabbau")
				{
					if (item.UhrzeitVon > item.UhrzeitBis)
					{
						TimeSpan timeSpan = item.UhrzeitBis.Date - Convert.ToDateTime("00:00");
						num += timeSpan.Hours;
						if (num2 + timeSpan.Minutes >= 60f)
						{
							num += 1f;
							num2 -= 60f;
						}
						num2 += timeSpan.Minutes;
						TimeSpan timeSpan2 = item.UhrzeitVon.Date - Convert.ToDateTime("00:00");
						num += 24 - timeSpan2.Hours;
						if (num2 + timeSpan.Minutes >= 60f)
						{
							num += 1f;
							num2 -= 60f;
						}
						num2 += timeSpan2.Minutes;
					}
					else
					{
						TimeSpan timeSpan3 = item.UhrzeitBis.Date - item.UhrzeitVon.Date;
						num += timeSpan3.Hours;
						if (num2 + timeSpan3.Minutes >= 60f)
						{
							num += 1f;
							num2 -= 60f;
						}
						num2 += timeSpan3.Minutes;
					}
				}
				if (item.DateBis != null && item.FArt.Name == "Stundenabbau")
				{
					num3 += Betriebskalendar.KapazitaetZeitraum(item.DateVon.Date, item.DateBis.Date, pers.ID, true, false, false)[0];
				}
			}
			else
			{
				if (item.DateBis == null && item.FArt.Entschuldigt)
				{
					if (item.UhrzeitVon > item.UhrzeitBis)
					{
						TimeSpan timeSpan4 = item.UhrzeitBis.Date - Convert.ToDateTime("00:00");
						num += timeSpan4.Hours;
						if (num2 + timeSpan4.Minutes >= 60f)
						{
							num += 1f;
							num2 -= 60f;
						}
						num2 += timeSpan4.Minutes;
						TimeSpan timeSpan5 = item.UhrzeitVon.Date - Convert.ToDateTime("00:00");
						num += 24 - timeSpan5.Hours;
						if (num2 + timeSpan4.Minutes >= 60f)
						{
							num += 1f;
							num2 -= 60f;
						}
						num2 += timeSpan5.Minutes;
					}
					else
					{
						TimeSpan timeSpan6 = item.UhrzeitBis.Date - item.UhrzeitVon.Date;
						num += timeSpan6.Hours;
						if (num2 + timeSpan6.Minutes >= 60f)
						{
							num += 1f;
							num2 -= 60f;
						}
						num2 += timeSpan6.Minutes;
					}
				}
				if (item.DateBis != null && item.FArt.Entschuldigt)
				{
					num3 += Betriebskalendar.KapazitaetZeitraum(item.DateVon.Date, item.DateBis.Date, pers.ID, true, false, false)[0];
				}
			}
		}
		if (!überstunden)
		{
			foreach (string item2 in list)
			{
				if (überstunden)
				{
					continue;
				}
				Urlaub urlaub = new Urlaub(pers, int.Parse(item2));
				// The vacation is clipped to the requested range, so a vacation that overlaps the
				// month only counts its days inside the month.
				DateTime dateTime = ((!(datumVon >= urlaub.DateVon.Date)) ? urlaub.DateVon.Date : datumVon);
				DateTime dateTime2 = ((!(datumBis <= urlaub.DateBis.Date)) ? urlaub.DateBis.Date : datumBis);
				num3 += Betriebskalendar.KapazitaetZeitraum(dateTime, dateTime2, pers.ID, true, false, false)[0];
				// A half first or last day gives back half of that day's capacity, but only when
				// that day lies inside the range.
				if (urlaub.HalbVon && urlaub.DateVon.Date >= datumVon && urlaub.DateVon.Date <= datumBis)
				{
					num3 -= Betriebskalendar.KapazitaetZeitraum(urlaub.DateVon.Date, urlaub.DateVon.Date, pers.ID, true, false, false)[0] / 2;
				}
				if (urlaub.HalbBis && urlaub.DateBis.Date >= datumVon && urlaub.DateBis.Date <= datumBis)
				{
					num3 -= Betriebskalendar.KapazitaetZeitraum(urlaub.DateBis.Date, urlaub.DateBis.Date, pers.ID, true, false, false)[0] / 2;
				}
			}
			ArrayList arrayList2 = Krankmeldung.KrankmeldungenLaden(pers, null, list2, "order by dateKrankVon");
			foreach (Krankmeldung item3 in arrayList2)
			{
				DateTime dateTime3 = ((!(datumVon >= item3.KrankVon.Date)) ? item3.KrankVon.Date : datumVon);
				DateTime dateTime4 = ((!(datumBis <= item3.KrankBis.Date)) ? item3.KrankBis.Date : datumBis);
				num3 += Betriebskalendar.KapazitaetZeitraum(dateTime3, dateTime4, pers.ID, true, false, false)[0];
			}
		}
		// num3 is in minutes and is converted to hours.minutes before being added to the
		// clock-time total.
		float num4 = num3;
		int num5 = (int)num4 % 60;
		int num6 = Math.Abs((int)num4 / 60);
		float num7 = num5 * 0.01f + num6;
		return num + num2 / 100f + num7;
	}

	/// <summary>
	/// When there is no row for the month, the SQL sum is null and counts as 0. For staff, the
	/// stored opening balance from Vortragsdaten is added either way.
	/// </summary>
	public static decimal ÜberstundenVortrag(Personal pers, int Monat, int Jahr)
	{
		string value = pers.dbConn.gettext("Select sum(fpueberstundenvortrag) from Arbeitszeitkonto where persid=" + pers.PersID + " and Monat=" + Monat + " and Jahr=" + Jahr);
		if (value == null)
		{
			return 0m + Vortragsdaten.VortragStunden(pers);
		}
		return decimal.Parse(value) + Vortragsdaten.VortragStunden(pers);
	}

	public static decimal ÜberstundenVortrag(Leiharbeiter.Leiharbeiter leih, int Monat, int Jahr)
	{
		string value = leih.dbConn.gettext("Select sum(fpueberstundenvortrag) from Arbeitszeitkonto where leiharbid=" + leih.LeihArbID + " and Monat=" + Monat + " and Jahr=" + Jahr);
		if (value == null)
		{
			return 0m;
		}
		return decimal.Parse(value);
	}

	/// <summary>
	/// Subtracts two hours.minutes values by turning each into whole minutes and back. For example,
	/// 8.30 minus 1.45 is 510 minus 105, which is 405 minutes, returned as 6.45. The values are
	/// split on ',' from ToString(), so this only works while the current culture uses a comma as
	/// the decimal separator.
	/// </summary>
	public static decimal Differenz(decimal minuend, decimal sub)
	{
		decimal num = minuend - sub;
		string[] array = minuend.ToString().Split(new char[1] { ',' });
		string[] array2 = sub.ToString().Split(new char[1] { ',' });
		string[] array3 = num.ToString().Split(new char[1] { ',' });
		int num2 = int.Parse(array[0]);
		int num3 = 0;
		if (array.Length > 1)
		{
			// A single fraction digit is the tens place: "8,5" is 8 hours 50 minutes, not 5
			// minutes.
			num3 = ((array[1].Length != 1) ? int.Parse(array[1]) : (int.Parse(array[1]) * 10));
		}
		int num4 = int.Parse(array2[0]);
		int num5 = 0;
		if (array2.Length > 1)
		{
			num5 = ((array2[1].Length != 1) ? int.Parse(array2[1]) : (int.Parse(array2[1]) * 10));
		}
		if (array3.Length > 1)
		{
			int.Parse(array3[1]);
		}
		int num6 = num2 * 60;
		int num7 = 0;
		// When the hour part is 0, its sign is lost, so the sign is taken from the decimal itself.
		// That way -0.30 becomes -30 minutes.
		num7 = ((num2 < 0 || (num2 == 0 && minuend < 0)) ? (num6 - num3) : (num6 + num3));
		int num8 = num4 * 60;
		int num9 = 0;
		num9 = ((num4 < 0 || (num4 == 0 && sub < 0)) ? (num8 - num5) : (num8 + num5));
		int num10 = 0;
		num10 = num7 - num9;
		int num11 = num10 % 60;
		int num12 = 0;
		num12 = Math.Abs(num10 / 60);
		// The hour part comes from Math.Abs, so the sign is put back when the total is negative.
		// For example, -90 minutes gives a remainder of -30 and 1 hour, which becomes -1, and the
		// result is -1.30.
		if (num11 < 0 || num10 < 0)
		{
			num12 *= -1;
		}
		return Convert.ToDecimal(num11) * 0.01m + num12;
	}

	/// <summary>
	/// Adds two hours.minutes values through whole minutes, with the same comma-separator and sign
	/// rules as Differenz. For example, 7.45 plus 0.30 is 465 plus 30, which is 495 minutes,
	/// returned as 8.15.
	/// </summary>
	public static decimal Summe(decimal summand1, decimal summand2)
	{
		decimal num = summand1 + summand2;
		string[] array = summand1.ToString().Split(new char[1] { ',' });
		string[] array2 = summand2.ToString().Split(new char[1] { ',' });
		string[] array3 = num.ToString().Split(new char[1] { ',' });
		int num2 = int.Parse(array[0]);
		int num3 = 0;
		if (array.Length > 1)
		{
			num3 = ((array[1].Length != 1) ? int.Parse(array[1]) : (int.Parse(array[1]) * 10));
		}
		int num4 = int.Parse(array2[0]);
		int num5 = 0;
		if (array2.Length > 1)
		{
			num5 = ((array2[1].Length != 1) ? int.Parse(array2[1]) : (int.Parse(array2[1]) * 10));
		}
		if (array3.Length > 1)
		{
			int.Parse(array3[1]);
		}
		int num6 = num2 * 60;
		int num7 = 0;
		num7 = ((num2 < 0 || (num2 == 0 && summand1 < 0)) ? (num6 - num3) : (num6 + num3));
		int num8 = num4 * 60;
		int num9 = 0;
		num9 = ((num4 < 0 || (num4 == 0 && summand2 < 0)) ? (num8 - num5) : (num8 + num5));
		int num10 = num7 + num9;
		int num11 = num10 % 60;
		int num12 = 0;
		num12 = Math.Abs(num10 / 60);
		if (num11 < 0 || num10 < 0)
		{
			num12 *= -1;
		}
		return Convert.ToDecimal(num11) * 0.01m + num12;
	}

	/// <summary>
	/// Shows 7.45 as "7:45". This relies on the comma decimal separator of the current culture, the
	/// same as StringToStunden.
	/// </summary>
	public static string StundenToString(decimal stunden)
	{
		return stunden.ToString("n2").Replace(",", ":");
	}

	public static decimal StringToStunden(string stunden)
	{
		return decimal.Parse(stunden.Replace(":", ","));
	}
}
