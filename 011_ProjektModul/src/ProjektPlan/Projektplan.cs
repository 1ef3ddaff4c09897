/*
 * Reads and extends the steps of a project plan stored in the projektplan table, keyed by
 * ProjektplanID. Load turns each row into a ProjektSchritt, LaufendeNummer finds the next
 * Schrittnummer, and NeuerSchritt uses it to insert a row and write the new ID and number back
 * into the given step.
 */
using DatabaseLibrary;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using System.Windows.Forms;
using ProjektModul.ProjektPlan;
using System.Data;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Logging;

namespace ProjektModul.ProjektPlan
{
    public static class Projektplan
    {
        /// <summary>
        /// Gibt die laufende Nummer für diesen Schritt zurück
        /// </summary>
        public static int LaufendeNummer(int PPID)
        {
            // All step numbers of the plan are read and the maximum is found in code; for 1, 3 and
            // 2 the result is 4, and a plan without steps gets 1.
            string sqlstring = "select Schrittnummer from projektplan where ProjektplanID=" + PPID.ToString();
            int temp = 0;
            int max = 0;
            using(IDataReaderEx dre = User.Current.Datenbankverbindung.getResultReaderEx(sqlstring))
                while (dre.Read())
                {
                    temp = dre.GetInt32(0);
                    if (temp > max)
                        max = temp;
                }
            return (max + 1);
        }

        /// <summary>
        /// Lädt einen ProjektPlan (Liste von Schritten)
        /// </summary>
        public static List<ProjektSchritt> Load(int PPID)
        {
            List<ProjektSchritt> ret = new List<ProjektSchritt>();
            // Each row gives one ProjektSchritt, in the order the database returns them; a plan
            // with no rows gives an empty list.
            string sqlstring = "SELECT * FROM projektplan WHERE ProjektplanID="+PPID.ToString();
            using (IDataReaderEx dre = User.Current.Datenbankverbindung.getResultReaderEx(sqlstring))
                while (dre.Read())
                {
                    ProjektSchritt pschritt = new ProjektSchritt();
                    pschritt.ProjektPlanID = dre.GetNullsafeInt("ProjektplanID");
                    pschritt.Nummer = dre.GetNullsafeString("Schrittnummer");
                    pschritt.Bezeichnung = dre.GetNullsafeString("aBezeichnung");
                    pschritt.BearbeiterTyp = dre.GetNullsafeInt("bBearbeiterTyp");
                    pschritt.BearbeiterID = dre.GetNullsafeInt("BearbeiterID");
                    pschritt.ZuarbeiterTyp = dre.GetNullsafeInt("bZuarbeiterTyp");
                    pschritt.ZuarbeiterID = dre.GetNullsafeInt("ZuarbeiterID");
                    pschritt.Start = dre.GetZephirDate("Start");
                    pschritt.Ende = dre.GetZephirDate("Ende");
                    pschritt.Notizen = dre.GetString("aBemerkung");
                    pschritt.SchrittID = dre.GetNullsafeInt("SchrittID");
                    // The numeric status goes to StatusInt and the text from aStatus goes to
                    // Status.
                    pschritt.StatusInt = dre.GetNullsafeInt("Status");
                    pschritt.Status = dre.GetNullsafeString("aStatus");
                    ret.Add(pschritt);
                }
            return ret;
        }

        /// <summary>
        /// Fügt einen neuen Schritt an den Projektplan an
        /// Änert die Nummer / ID auf den übergebenen Objekt
        /// </summary>
        public static void NeuerSchritt(User User, int PPID, ProjektSchritt Schritt)
        {
            int lfn = LaufendeNummer(PPID);
            // Only the plan ID and the number are inserted, so the other fields of Schritt are not
            // written here; the ID of the new row becomes SchrittID.
            Schritt.SchrittID = User.Datenbankverbindung.InsertValues_ID("ProjektPlan",
                new Parameter("ProjektplanID", PPID),
                new Parameter("Schrittnummer", lfn.ToString()));
            Schritt.Nummer = lfn.ToString(); ;
        }
    }
}
