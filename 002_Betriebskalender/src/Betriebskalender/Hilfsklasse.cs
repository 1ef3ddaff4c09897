/*
 * Forwards calendar actions to a Betriebskalendar object kept in a field. KnotenKapazitaet creates
 * that object with the argument true. Abweichung first queries the current user's database
 * connection for a BetriebskalendarID, then builds the object from that id. SetModified_false goes
 * to whichever object the most recent successful call left.
 */
namespace Betriebskalender.Betriebskalender
{
    using System;
    using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
    using System.Windows.Forms;
    using System.Data.OleDb;

    public class Hilfsklasse
    {
        /// <summary>
        /// Null until one of the two methods creates it, hence the check in SetModified_false.
        /// </summary>
        private Betriebskalendar aktBetriebskalendar;
        private DatabaseLibrary.DB_Connection dbConn;
        private Benutzerverwaltung.User user;

        public Hilfsklasse()
        {
        }

        public void KnotenKapazitaet(string knotenid, int DayOfWeek, bool alles)
        {
            this.aktBetriebskalendar = new Betriebskalendar(true);
            this.aktBetriebskalendar.KnotenKapazitaet(knotenid, DayOfWeek, alles);
        }

        public void Abweichung(string knotenid, bool alles, string kalenderid, bool knoten, int parentKnotenID)
        {
            this.user = Benutzerverwaltung.User.Current;
            this.dbConn = user.Datenbankverbindung;

            int betriebskalendarid = 0;
            string sqlabfrage = "";

            if (alles == false)
            {
                long untertypid;
                // A non-numeric knotenid ends the call early, so only a parsed number is
                // concatenated into the SQL.
                if (!long.TryParse(knotenid, out untertypid))
                {
                    return;
                }
                sqlabfrage = "Select * from Betriebskalender where UnterTypID = " + untertypid;
            }
            else
            {
                sqlabfrage = "Select * from Betriebskalender ";
            }
            using (WindowsControlLibrary.IDataReaderEx dr = this.dbConn.getResultReaderEx(sqlabfrage))
            {
                // Only the first row counts; with alles true this is the first row of the whole
                // table.
                if (dr.Read())
                {
                    betriebskalendarid = dr.GetInt32("BetriebskalendarID");
                }
            }

            // No row or an id of 0 leaves the previously created calendar in place.
            if (betriebskalendarid == 0)
            {
                return;
            }            

            this.aktBetriebskalendar = new Betriebskalendar(betriebskalendarid);
            this.aktBetriebskalendar.Abweichung(knotenid, alles, kalenderid, knoten, parentKnotenID);
        }

        public void SetModified_false()
        {
            if (this.aktBetriebskalendar != null)
            {
                this.aktBetriebskalendar.SetModified_false();
            }
        }
    }
}
