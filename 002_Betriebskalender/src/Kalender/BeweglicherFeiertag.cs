/*
 * Computes the Easter-dependent holidays and the Wednesday before 23 November for each year of a
 * date range, and pairs each with its status row in the feiertage table. Ostersonntag gives Easter
 * as a day counted from 1 March. Berechne_Ostersonntag turns that into a date by walking the
 * shared Monatstage array. Bewegliche_Feiertage_berechnen derives every other Easter-based date by
 * fixed offsets from it. The two public getters wrap that method for one calendar year, and Save
 * writes a changed Status back per region.
 */
using DatabaseLibrary;
using System;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

#nullable disable
namespace Betriebskalender.Kalender;

/// <summary>
/// Instances only come from Bewegliche_Feiertage_berechnen, since the constructor is private;
/// Status is filled there and is the only field Save writes.
/// </summary>
public class BeweglicherFeiertag
{
    /// <summary>
    /// These numbers are the values of the BeweglFeiertagID column, but the calculation below
    /// repeats them as literals, so a change here must be made there too.
    /// </summary>
    public const int ROSENMONTAG = 1;
    public const int FASTNACHTSDIENSTAG = 2;
    public const int OSTERSONNTAG = 3;
    public const int OSTERMONTAG = 4;
    public const int KARFREITAG = 5;
    public const int CHRISTI_HIMMELFAHRT = 6;
    public const int PFINGSTSONNTAG = 7;
    public const int PFINGSTMONTAG = 8;
    public const int FRONLEICHNAM = 9;
    public const int BUß_BETTAG = 10;
    public const int GRÜNDONNERSTAG = 11;
    public DateTime Feiertagsdatum;
    public object val;
    public string Feiertagsname;
    /// <summary>
    /// Stays at its default Enabled (value 0) until the calculation reads the row; a holiday
    /// without a row gets Disabled.
    /// </summary>
    public FeiertagStatus Status;
    private int beweglicherFeiertagID;

    private BeweglicherFeiertag(string Name, DateTime Tag, object Val, int ID)
    {
        Feiertagsname = Name;
        Feiertagsdatum = Tag;
        val = Val;
        beweglicherFeiertagID = ID;
    }

    public int ID => beweglicherFeiertagID;

    public void Save(int BundeslandID)
    {
        // Only eStatus is written, on the rows with this holiday's ID in the given region.
        User.Current.Datenbankverbindung.UpdateValues("feiertage", string.Format("{0}={1} AND {2}={3}", "BeweglFeiertagID", ID, "BLandID", BundeslandID), new Parameter("eStatus", (int)Status));
    }

    public override string ToString() => Feiertagsname;

    private static DateTime Berechne_Buss_Bettag(int Jahr)
    {
        // Starts from 23 November, with the constant 11 serving as the month number, and steps
        // back to the Wednesday strictly before it.
        DateTime dateTime = new DateTime(Jahr, GRÜNDONNERSTAG, 23);
        // day is the distance to that week's Wednesday; if that Wednesday is not after the 23rd, a
        // further week back is taken. Example: in 2023 the 23rd is a Thursday, day = -1, giving 22
        // November; if the 23rd is a Wednesday, day = 0 and the result is the 16th.
        int day = 3 - (int)dateTime.DayOfWeek;
        return day >= 0 ? dateTime.AddDays(day - 7) : dateTime.AddDays(day);
    }

    private static DateTime Berechne_Ostersonntag(int Jahr)
    {
        // Only Gregorian years are accepted; the public getters do not catch this exception for
        // years before 1583.
        if (Jahr < 1583)
            throw new ArgumentException();
        int monatIndex = 0;
        int tageAbMaerz = Ostersonntag(Jahr);
        User.Current.Datenbankverbindung.GetDateTime();
        // The shared Monatstage array gets this year's February length before each walk, and the
        // walk below relies on it.
        Monatstage[1] = DateTime.IsLeapYear(Jahr) ? 29 : 28;
        // Turns the March day into a day of the year, then subtracts month lengths until nothing
        // positive is left; the index where it stops is the month, and the remainder (zero or
        // negative) counts back from that month's end. Example 2024: Easter is March day 31, 60 +
        // 31 = 91, minus 31, 29 and 31 leaves 0 at index 3, so 31 March.
        int resttage = new DateTime(Jahr, 3, 1).DayOfYear - 1 + tageAbMaerz;
        while (resttage > 0)
        {
            resttage -= Monatstage[monatIndex];
            ++monatIndex;
        }
        int monat = monatIndex;
        int tag = Monatstage[monatIndex - 1] + resttage;
        if (resttage > 0)
            ++tag;
        return new DateTime(Jahr, monat, tag);
    }

    /// <summary>
    /// Lists the movable holidays falling in [Von, Bis] by date only, year by year. With ID 0 every
    /// holiday is returned. With any other ID, only that holiday is kept, and only if its row exists
    /// in the loaded table. BuLandID &lt;= 0 loads the rows of all regions.
    /// </summary>
    public static List<BeweglicherFeiertag> Bewegliche_Feiertage_berechnen(
      DateTime Von,
      DateTime Bis,
      int BuLandID,
      int ID)
    {
        // Times are dropped so the inclusive comparisons below work on whole days.
        DateTime vonDatum = Von.Date;
        DateTime bisDatum = Bis.Date;
        int vonJahr = vonDatum.Year;
        int bisJahr = bisDatum.Year;
        List<BeweglicherFeiertag> beweglicherFeiertagList = new List<BeweglicherFeiertag>();
        // BeweglFeiertagID>0 leaves out the fixed-date rows, which carry 0 there.
        string commandText = "SELECT * FROM feiertage WHERE BeweglFeiertagID>0";
        if (BuLandID > 0)
            commandText = commandText + " AND BLandID=" + BuLandID.ToString();
        // Loaded once, then reused by every Locate in the loop and by the status lookup
        // afterwards.
        ZephirDataTable feiertagTabelle = new ZephirDataTable(User.Current.Datenbankverbindung, commandText);
        for (int jahr = vonJahr; jahr <= bisJahr; ++jahr)
        {
            // Offsets from Easter Sunday; for 2024 (Easter 31 March) they give Rosenmontag 12
            // February, Christi Himmelfahrt 9 May, Pfingstmontag 20 May and Fronleichnam 30 May.
            DateTime ostersonntag = Berechne_Ostersonntag(jahr).Date;
            DateTime rosenmontag = ostersonntag.AddDays(-48.0);
            DateTime fastnachtsdienstag = ostersonntag.AddDays(-47.0);
            DateTime gruendonnerstag = ostersonntag.AddDays(-3.0);
            DateTime karfreitag = ostersonntag.AddDays(-2.0);
            DateTime ostermontag = ostersonntag.AddDays(1.0);
            DateTime himmelfahrt = ostersonntag.AddDays(39.0);
            DateTime pfingstsonntag = ostersonntag.AddDays(49.0);
            DateTime pfingstmontag = ostersonntag.AddDays(50.0);
            DateTime fronleichnam = ostersonntag.AddDays(60.0);
            DateTime bussBettag = Berechne_Buss_Bettag(jahr);
            // Each holiday is added once per year when it lies in the inclusive range; the list
            // follows this block order, not date order, so Rosenmontag comes after Pfingstmontag.
            if (gruendonnerstag.Date.CompareTo(vonDatum) >= 0)
            {
                if (gruendonnerstag.Date.CompareTo(bisDatum) <= 0)
                {
                    // Every holiday id is tested individually, so a non-zero ID filters by row
                    // presence here; the ID itself is matched after the loop.
                    bool flag = ID == 0 || feiertagTabelle.Locate("BeweglFeiertagID", 11.ToString());
                    if (flag)
                        beweglicherFeiertagList.Add(new BeweglicherFeiertag(Sprachtools.Translate("Gründonnerstag"), gruendonnerstag, null, 11));
                }
            }
            if (karfreitag.Date.CompareTo(vonDatum) >= 0)
            {
                if (karfreitag.Date.CompareTo(bisDatum) <= 0)
                {
                    bool flag = ID == 0 || feiertagTabelle.Locate("BeweglFeiertagID", 5.ToString());
                    if (flag)
                        beweglicherFeiertagList.Add(new BeweglicherFeiertag(Sprachtools.Translate("Karfreitag"), karfreitag, null, 5));
                }
            }
            if (ostersonntag.Date.CompareTo(vonDatum) >= 0)
            {
                if (ostersonntag.Date.CompareTo(bisDatum) <= 0)
                {
                    bool flag = ID == 0 || feiertagTabelle.Locate("BeweglFeiertagID", 3.ToString());
                    if (flag)
                        beweglicherFeiertagList.Add(new BeweglicherFeiertag(Sprachtools.Translate("Ostersonntag"), ostersonntag, null, 3));
                }
            }
            if (ostermontag.Date.CompareTo(vonDatum) >= 0)
            {
                if (ostermontag.Date.CompareTo(bisDatum) <= 0)
                {
                    bool flag = ID == 0 || feiertagTabelle.Locate("BeweglFeiertagID", 4.ToString());
                    if (flag)
                        beweglicherFeiertagList.Add(new BeweglicherFeiertag(Sprachtools.Translate("Ostermontag"), ostermontag, null, 4));
                }
            }
            if (himmelfahrt.Date.CompareTo(vonDatum) >= 0)
            {
                if (himmelfahrt.Date.CompareTo(bisDatum) <= 0)
                {
                    bool flag = ID == 0 || feiertagTabelle.Locate("BeweglFeiertagID", 6.ToString());
                    if (flag)
                        beweglicherFeiertagList.Add(new BeweglicherFeiertag(Sprachtools.Translate("Christi Himmelfahrt"), himmelfahrt, null, 6));
                }
            }
            if (pfingstsonntag.Date.CompareTo(vonDatum) >= 0)
            {
                if (pfingstsonntag.Date.CompareTo(bisDatum) <= 0)
                {
                    bool flag = ID == 0 || feiertagTabelle.Locate("BeweglFeiertagID", 7.ToString());
                    if (flag)
                        beweglicherFeiertagList.Add(new BeweglicherFeiertag(Sprachtools.Translate("Pfingstsonntag"), pfingstsonntag, null, 7));
                }
            }
            if (pfingstmontag.Date.CompareTo(vonDatum) >= 0)
            {
                if (pfingstmontag.Date.CompareTo(bisDatum) <= 0)
                {
                    bool flag = ID == 0 || feiertagTabelle.Locate("BeweglFeiertagID", 8.ToString());
                    if (flag)
                        beweglicherFeiertagList.Add(new BeweglicherFeiertag(Sprachtools.Translate("Pfingstmontag"), pfingstmontag, null, 8));
                }
            }
            if (rosenmontag.Date.CompareTo(vonDatum) >= 0)
            {
                if (rosenmontag.Date.CompareTo(bisDatum) <= 0)
                {
                    bool flag = ID == 0 || feiertagTabelle.Locate("BeweglFeiertagID", 1.ToString());
                    if (flag)
                        beweglicherFeiertagList.Add(new BeweglicherFeiertag(Sprachtools.Translate("Rosenmontag"), rosenmontag, null, 1));
                }
            }
            if (fastnachtsdienstag.Date.CompareTo(vonDatum) >= 0)
            {
                if (fastnachtsdienstag.Date.CompareTo(bisDatum) <= 0)
                {
                    bool flag = ID == 0 || feiertagTabelle.Locate("BeweglFeiertagID", 2.ToString());
                    if (flag)
                        beweglicherFeiertagList.Add(new BeweglicherFeiertag(Sprachtools.Translate("Fastnachtsdienstag"), fastnachtsdienstag, null, 2));
                }
            }
            if (fronleichnam.Date.CompareTo(vonDatum) >= 0)
            {
                if (fronleichnam.Date.CompareTo(bisDatum) <= 0)
                {
                    bool flag = ID == 0 || feiertagTabelle.Locate("BeweglFeiertagID", 9.ToString());
                    if (flag)
                        beweglicherFeiertagList.Add(new BeweglicherFeiertag(Sprachtools.Translate("Fronleichnam"), fronleichnam, null, 9));
                }
            }
            if (bussBettag.Date.CompareTo(vonDatum) >= 0)
            {
                if (bussBettag.Date.CompareTo(bisDatum) <= 0)
                {
                    bool flag;
                    if (ID != 0)
                        flag = feiertagTabelle.Locate("BeweglFeiertagID", 10.ToString());
                    else
                        flag = true;
                    if (flag)
                        beweglicherFeiertagList.Add(new BeweglicherFeiertag(Sprachtools.Translate("Buß- und Bettag"), bussBettag, null, 10));
                }
            }
        }
        // A non-zero ID keeps only the matching entries, one per year of the range.
        if (ID != 0)
            beweglicherFeiertagList.RemoveAll(f => f.ID != ID);
        // Status is the eStatus of the row Locate finds, and Disabled when there is none; with ID
        // 0 such rowless holidays still stay in the list.
        foreach (BeweglicherFeiertag beweglicherFeiertag in beweglicherFeiertagList)
            beweglicherFeiertag.Status = feiertagTabelle.Locate("BeweglFeiertagID", beweglicherFeiertag.ID.ToString()) ? (FeiertagStatus)feiertagTabelle.GetInt32("eStatus") : FeiertagStatus.Disabled;
        return beweglicherFeiertagList;
    }

    /// <summary>
    /// Covers the whole calendar year for one region and returns every movable holiday, including
    /// those without a row.
    /// </summary>
    public static List<BeweglicherFeiertag> GetBeweglicheFeiertage(int Bundesland, int Jahr)
    {
        DateTime Von = new DateTime(Jahr, 1, 1);
        DateTime Bis = new DateTime(Jahr, 12, 31);
        return Bewegliche_Feiertage_berechnen(Von, Bis, Bundesland, 0);
    }

    public static BeweglicherFeiertag GetBeweglichenFeiertag(int ID, int Year)
    {
        // Region 0 loads the rows of all regions, so the holiday is found if any region has a row
        // for it; an ID outside 1 to 11, or one without any row, leaves the list empty and leads
        // to the exception.
        List<BeweglicherFeiertag> beweglicherFeiertagList = Bewegliche_Feiertage_berechnen(new DateTime(Year, 1, 1), new DateTime(Year, 12, 31), 0, ID);
        return beweglicherFeiertagList.Count > 0 ? beweglicherFeiertagList[0] : throw new ApplicationException(Sprachtools.Translate("Feiertag exisitert nicht."));
    }

    /// <summary>
    /// Gauss's Easter formula; the result is Easter Sunday as a day of March, where values above 31
    /// run into April (32 is 1 April).
    /// </summary>
    private static int Ostersonntag(int Jahr)
    {
        int mondSchaltung;
        int sonnenSchaltung;
        if (Jahr > 1582)
        {
            // Gregorian century corrections; for 2024 the century number is 20, giving
            // mondSchaltung 24 and sonnenSchaltung -13.
            int saekularZahl = Jahr / 100;
            mondSchaltung = 15 + (3 * saekularZahl + 3) / 4 - (8 * saekularZahl + 13) / 25;
            sonnenSchaltung = 2 - (3 * saekularZahl + 3) / 4;
        }
        else
        {
            mondSchaltung = 15;
            sonnenSchaltung = 0;
        }
        // Trace for 2024: mondParameter 10, vollmondKeim 4, korrektur 0, ostergrenze 25 (the
        // full-moon limit as a March day), ersterSonntag 3, osterEntfernung 6, result 31.
        int mondParameter = Jahr % 19;
        int vollmondKeim = (19 * mondParameter + mondSchaltung) % 30;
        int korrektur = (vollmondKeim + mondParameter / 11) / 29;
        int ostergrenze = 21 + vollmondKeim - korrektur;
        int ersterSonntag = 7 - (Jahr + Jahr / 4 + sonnenSchaltung) % 7;
        // osterEntfernung lies between 1 and 7, so Easter falls strictly after the full-moon limit
        // even when that day is a Sunday.
        int osterEntfernung = 7 - (ostergrenze - ersterSonntag) % 7;
        return ostergrenze + osterEntfernung;
    }

    /// <summary>
    /// Month lengths from index 0 for January; Berechne_Ostersonntag sets entry 1 on every call.
    /// </summary>
    private static int[] Monatstage = new int[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
}
