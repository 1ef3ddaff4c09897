/*
 * Builds a DataSet with one table, dtRessÜbersicht, holding one row per Arbeitskraft or Maschine,
 * and opens it in a PreviewForm for printing. Each row holds the ID, kind, number, barcode text,
 * an empty graphic path and the designation. Each Init method creates the table, queries the
 * resource table joined with ressourcenHeader using an optional number range, fills the rows and
 * calls Drucken. An empty result is turned into an exception inside the try block, so it and any
 * failure while reading or previewing end in the same warning box instead of leaving the method.
 */
using System;
using System.Data;

using DatabaseLibrary;
using DatabaseLibrary.JSON;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Strukturen;

using PPS.Ressourcen;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;

using FormularModul;

namespace PPS.Ressourcen.RessLaufkarten
{
    /// <summary>
    /// lädt ressourcenarten aus der db 
    /// zum Drucken von Ressourcenkarten
    /// </summary>
    public class RessourcenLoad
    {
        //
        //globale variablen
        //

        //dataset
        private DataSet ds;

        private readonly User user;
        private readonly DB_Connection dbconn;

        public RessourcenLoad()
        {
            // Without a current user, dbconn stays null, so both Init methods need a logged-in
            // user.
            if (User.Current != null)
            {
                user = User.Current;
                dbconn = user.Datenbankverbindung;
            }
        }
        /// <summary>
        /// initialisiert die ressourcenart arbeitskraft
        /// </summary>
        public void InitRessTypArbeitskraft(string von_akNr, string bis_akNr)
        {
            //dataset
            ds = new DataSet("RessLaufkarten");

            //datatable
            DataTable dtRess = new DataTable("dtRessÜbersicht");
            // Both Init methods build this same six-column schema, so the print form receives one
            // table layout for either kind.
            dtRess.Columns.Add("RessID", typeof(int));
            dtRess.Columns.Add("RessArt", typeof(string));
            dtRess.Columns.Add("RessNummer", typeof(string));
            dtRess.Columns.Add("RessBarcode", typeof(string));
            dtRess.Columns.Add("RessGrafikpfad", typeof(string));
            dtRess.Columns.Add("RessBezeichnung", typeof(string));
            ds.Tables.Add(dtRess);

            //SQl-Statement
            string dbstr = "SELECT DISTINCT a.ArbeitskraftID,h.aNummer,h.aBezeichnung FROM arbeitskraft a " +
                "LEFT JOIN ressourcenheader h ON h.RessourcenHeaderID=a.RessourcenHeaderID " +
                "WHERE h.TypID=" + ((int)StrukturTyp.Arbeitskraft).ToString();

            // The range filter applies only when both bounds are given and longer than one
            // character. The first character is treated as a letter prefix and the rest as a
            // number. Example: "A5" to "A12" selects numbers 5 through 12 with prefix A. A
            // one-character bound such as "A" leaves the query unfiltered, and all workers are
            // printed.
            if (von_akNr != null && bis_akNr != null && von_akNr.Length > 1 && bis_akNr.Length > 1)
            {
                string strKrzLetter = von_akNr.Substring(0, 1);
                //die hinten stehende zahlen werden auch verglichen, wenn die Buchstaben nicht gleich sind!
                // von BA und bis M sind die Zahlen in der ersten Query kleiner aber der Buchstabe groesser. Daher der Zusatz, dass die vorderen Buchstaben auch gleich
                // sein muessen
                dbstr +=
                    " AND CAST(SUBSTRING(h.aNummer,2) AS UNSIGNED) BETWEEN " + DbTools.ValueToDBValue(von_akNr.Substring(1)) + " AND " + DbTools.ValueToDBValue(bis_akNr.Substring(1));
                // When the prefixes differ, only the numeric part is limited; e.g. "B3" to "M7"
                // matches every number from 3 to 7, whatever its letter.
                if (bis_akNr.Substring(0, 1) == strKrzLetter)
                    dbstr += " AND h.aNummer LIKE " + DbTools.ValueToDBValue(strKrzLetter + "%");
            }
            //ds vorbereiten
            using (IDataReaderEx dbDr = dbconn.getResultReaderEx(dbstr + " ORDER BY SUBSTRING(h.aNummer,1,1),CAST(SUBSTRING(h.aNummer,2) AS UNSIGNED)"))
            {
                try
                {
                    // Throwing here sends an empty result to the catch below, which shows the
                    // no-worker message followed by the hint text.
                    if (dbDr.Rows == 0)
                        throw new System.ApplicationException(Sprachtools.Translate("\r\n\nBitte überprüfen Sie Ihre Eingaben."));

                    while (dbDr.Read())
                    {
                        //infos an die tabelle übergeben
                        DataRow rowRess = dtRess.NewRow();
                        // Sorting by the first character and then by the numeric rest puts A2
                        // before A10, which plain string order would reverse.
                        rowRess["RessID"] = dbDr.GetInt32("ArbeitskraftID");
                        rowRess["RessNummer"] = dbDr.GetString("aNummer");
                        // The barcode is a fixed prefix plus the ID; e.g. ArbeitskraftID 42 gives
                        // "07:42".
                        rowRess["RessBarcode"] = "07:" + dbDr.GetInt32("ArbeitskraftID").ToString();
                        // aBezeichnung is read through ZJson with the current user's ISO639_2B
                        // code, so the printed designation follows that user's language setting.
                        rowRess["RessBezeichnung"] = new ZJson(User.Current.ISO639_2B, dbDr.GetString("aBezeichnung")).GetString();
                        rowRess["RessArt"] = "Arbeitskraft";

                        rowRess["RessGrafikpfad"] = "";

                        //datensatz in die tabelle einfügen
                        dtRess.Rows.Add(rowRess);
                    }
                    // Printing runs inside the try block, so a failure in Drucken also ends in the
                    // warning box.
                    Drucken(ds);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow,
                        Sprachtools.Translate("Es ist keine Arbeitskraft vorhanden.") + "\r\n\r\n" + ex.Message,
                        Sprachtools.S_Hinweis,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
        }
        /// <summary>
        /// initialisiert die ressourcenart maschinen
        /// </summary>
        public void InitRessTypMaschinen(string von_akNr, string bis_akNr)
        {
            //dataset
            ds = new DataSet("RessLaufkarten");

            //datatable
            DataTable dtRess = new DataTable("dtRessÜbersicht");
            dtRess.Columns.Add("RessID", typeof(int));
            dtRess.Columns.Add("RessArt", typeof(string));
            dtRess.Columns.Add("RessNummer", typeof(string));
            dtRess.Columns.Add("RessBarcode", typeof(string));
            dtRess.Columns.Add("RessGrafikpfad", typeof(string));
            dtRess.Columns.Add("RessBezeichnung", typeof(string));
            ds.Tables.Add(dtRess);

            //SQl-Statement
            string dbstr = "SELECT DISTINCT m.MaschinenID,h.aNummer,h.aBezeichnung FROM maschine m " +
                "JOIN ressourcenHeader h ON h.RessourcenHeaderID=m.RessourcenHeaderID " +
                "WHERE h.TypID=" + ((int)StrukturTyp.Maschine).ToString();

            // Machine numbers are compared as whole strings, inclusive at both ends, with no
            // length check. For example, "M10" lies between "M1" and "M2" in character order. Null
            // bounds select all machines.
            if (von_akNr != null && bis_akNr != null)
                dbstr += " AND h.aNummer>="
                    + DbTools.ValueToDBValue(von_akNr)
                        + " AND h.aNummer<="
                        + DbTools.ValueToDBValue(bis_akNr);

            //ds vorbereiten
            using (IDataReaderEx dbDr = dbconn.getResultReaderEx(dbstr + " ORDER BY 2"))
            {
                try
                {
                    // Same empty-result handling as for workers, ending in the no-machine message.
                    if (dbDr.Rows == 0)
                        throw new System.ApplicationException(Sprachtools.Translate("\r\n\nBitte überprüfen Sie Ihre Eingaben."));

                    while (dbDr.Read())
                    {
                        //infos an die tabelle übergeben
                        DataRow rowRess = dtRess.NewRow();
                        // ORDER BY 2 sorts by the second selected column, aNummer, as a string.
                        rowRess["RessID"] = dbDr.GetInt32("MaschinenID");
                        // Same barcode scheme as for workers with a different prefix; e.g.
                        // MaschinenID 7 gives "10:7".
                        rowRess["RessBarcode"] = "10:" + dbDr.GetInt32("MaschinenID").ToString();
                        rowRess["RessBezeichnung"] = new ZJson(User.Current.ISO639_2B, dbDr.GetString("aBezeichnung")).GetString();
                        rowRess["RessNummer"] = dbDr.GetString("aNummer");
                        rowRess["RessArt"] = "Maschine";

                        rowRess["RessGrafikpfad"] = "";

                        //datensatz in die tabelle einfügen
                        dtRess.Rows.Add(rowRess);
                    }
                    Drucken(ds);
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(ZephirBaseForm4.MainWindow,
                        Sprachtools.Translate("Es ist keine Maschine vorhanden.") + "\r\n\r\n" + ex.Message,
                           Sprachtools.S_Hinweis,
                           System.Windows.Forms.MessageBoxButtons.OK,
                           System.Windows.Forms.MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// druckt den report
        /// </summary>
        private void Drucken(DataSet aktds)
        {
            // Hands the filled DataSet to a PreviewForm opened through MdiHelper.AddChild, which
            // takes over previewing and printing. A null DataSet opens nothing.
            if (aktds != null)
            {
                //Preview-Fenster mit Grafikunterstützung
                WindowsControlLibrary.Base.MdiHelper.AddChild((new PreviewForm(User.Current,
                    ModulNummer.PPSModul, Formular.Maske.ZEITLABEL, (Formular.SubMaske)1, 0, true, null, -1, aktds)));
            }
        }
    }
}
