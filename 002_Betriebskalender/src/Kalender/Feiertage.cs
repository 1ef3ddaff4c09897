/*
 * Decides whether a date is a holiday in a region. It is one if any movable holiday falls on that
 * date, whatever its status, or if a fixed-date row with eStatus 0 (Enabled) matches its month and
 * day.
 */
using DatabaseLibrary;
using System;
using System.Runtime.CompilerServices;
using WindowsControlLibrary.Benutzerverwaltung;

#nullable disable
namespace Betriebskalender.Kalender;

public class Feiertage
{
    public static bool IsFeiertag(DateTime Datum)
    {
        // Uses the region of the current client's address.
        int bundID = User.Current.Mandant.Anschrift.BundID;
        return IsFeiertag(Datum, bundID);
    }

    public static bool IsFeiertag(DateTime Datum, int BundeslandID)
    {
        DateTime Von = Datum.Date;
        return BeweglicherFeiertag.Bewegliche_Feiertage_berechnen(Von, Von, BundeslandID, 0).Count > 0 || Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT COUNT(*) FROM feiertage WHERE BLandID=" + BundeslandID.ToString() + " AND eStatus=" + 0.ToString() + " AND BeweglFeiertagID=0 AND MONTH(dateFeiertag)=" + Von.Month.ToString() + " AND DAY(dateFeiertag)=" + Von.Day.ToString(), new Parameter[0])) > 0;
    }
}
