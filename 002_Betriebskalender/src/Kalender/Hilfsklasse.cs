/*
 * Builds a Betriebskalendar for each call and forwards the call to it; the object is kept, so
 * SetModified_false acts on whichever calendar the latest call built.
 */
using System;
using System.Runtime.CompilerServices;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;

#nullable disable
namespace Betriebskalender.Kalender;

public class Hilfsklasse
{
    private Betriebskalendar aktBetriebskalendar;
    private DB_Connection dbConn;
    private User user;

    public Hilfsklasse()
    {
    }

    public void KnotenKapazitaet(string Knotenid, int DayOfWeek, bool Alles)
    {
        aktBetriebskalendar = new Betriebskalendar(true);
        aktBetriebskalendar.KnotenKapazitaet(Knotenid, DayOfWeek, Alles);
    }

    public void Abweichung(
      string Knotenid,
      bool Alles,
      string Kalenderid,
      bool Knoten,
      int ParentKnotenID)
    {
        user = User.Current;
        dbConn = user.Datenbankverbindung;
        int kalenderID = 0;
        long knotenNummer = 0;
        // When Alles is false, a blank or non-numeric Knotenid ends the call without action.
        if (!Alles && !long.TryParse(Knotenid?.Trim(), out knotenNummer))
            return;
        string commandText = !Alles ? "Select * from Betriebskalender where UnterTypID = " + knotenNummer.ToString() : "Select * from Betriebskalender ";
        using (IDataReaderEx resultReaderEx = dbConn.getResultReaderEx(commandText))
        {
            // Only the first row is used; with Alles that is any calendar row.
            if (resultReaderEx.Read())
                kalenderID = ((IDataRecordEx)resultReaderEx).GetInt32("BetriebskalendarID");
        }
        // Zero means no row matched, and no calendar is created.
        if (kalenderID == 0)
            return;
        aktBetriebskalendar = new Betriebskalendar(kalenderID);
        aktBetriebskalendar.Abweichung(Knotenid, Alles, Kalenderid, Knoten, ParentKnotenID);
    }

    public void SetModified_false()
    {
        // Before any call has built a calendar this does nothing.
        if (aktBetriebskalendar == null)
            return;
        aktBetriebskalendar.SetModified_false();
    }
}
