/*
 * Loads all entries of one logbook into two in-memory lists and offers a static lookup of a
 * document type ID by its name. The constructor reads each entry row for the logbook's ID and
 * builds one Postbucheintrag per row. Entries not yet confirmed are also added to a second list,
 * so both lists hold the same objects.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Postbuch
{
    /// <summary>
    /// Verwaltet die Liste der Posteinträge und stellt somit das Postbuch dar.
    /// </summary>
    public class Postbucheinträge
    {
        Postbuch postbuch;

        /// <summary>
        /// Ruft die Liste der einzelnen Posteinträge ab
        /// </summary>
        public readonly List<Postbucheintrag> Eintragsliste = new List<Postbucheintrag>();
        /// <summary>
        /// Liste aller noch nicht bestätigten Einträge
        /// </summary>
        public readonly List<Postbucheintrag> WeitergeleitetListe = new List<Postbucheintrag>();

        /// <summary>
        /// Erstellt alle Posteinträge
        /// </summary>
        public Postbucheinträge(User User, Postbuch Postbuch)
        {
            this.postbuch = Postbuch;
            DB_Connection dbcon = User.Datenbankverbindung;
            // The join with postbuecher only ties each entry to the given logbook ID; only the
            // entry ID and its confirmation flag are read here.
            string sqlQuery = "SELECT e.PosteintragID, e.bBestaetigt FROM posteintraege e, postbuecher p WHERE e.postbuchID=p.postbuchID AND p.postbuchID = "
                              + postbuch.ID.ToString();
            using (IDataReaderEx reader = dbcon.getResultReaderEx(sqlQuery))
            {
                while (reader.Read())
                {
                    Postbucheintrag Posteintrag = new Postbucheintrag(User, reader.GetInt32("PosteintragID"));
                    Eintragsliste.Add(Posteintrag);
                    // An unconfirmed entry goes into both lists as the same instance, so changes
                    // made through either list show in the other.
                    if (!reader.GetBoolean("bBestaetigt"))
                    {
                        WeitergeleitetListe.Add(Posteintrag);
                    }
                }
            }


        }

        /// <summary>
        /// gibt die Dokumenttypid zurück
        /// </summary>
        /// <param name="Dokumenttyp"></param>
        /// <returns></returns>
        public static int GetDokumenttypID(string Dokumenttyp)
        {
            try
            {
                // Matches aBezeichnung with LIKE against the German-language search string built
                // from the given name.
                return Convert.ToInt32(User.Current.Datenbankverbindung.getScalar("SELECT PostdokumenttypID FROM postdokumenttyp WHERE aBezeichnung LIKE " + DbTools.ValueToDBValue(ZJson.SubSearchString(ISOcode.GER, Dokumenttyp))));
            }
            catch
            {
                // Any exception from the query or the conversion ends here, and -1 is returned, so
                // callers must check for -1 before using the ID.
                string dokumenttyp = Sprachtools.TranslateVar(Dokumenttyp);
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Der Dokumenttyp {0} konnte nicht gefunden werden.", dokumenttyp), Sprachtools.S_Fehler);
                return -1;
            }
        }
    }
}
