/*
 * Imports customer groups from a transfer file as rows of the kategorien table, each with root
 * value 2. The constructor opens the id mapping and a status dialog. ImportVorbereiten sets the
 * connection, the starting id and the insert header, then reads the file. Datenbanktransaktion
 * depends on all of these and sends every row as one insert in a single transaction. Each new id
 * is written to the Kundengruppen mapping against the record's key from column 1, and
 * AllesSchließen closes the mapping and the dialog.
 */
using System;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.KategorienControls;
using WindowsControlLibrary.Benutzerverwaltung;

namespace Import
{
    /// <summary>
    /// Importiert Kundengruppendatensätze
    /// </summary>
    /// <remarks>
    /// * Kundengruppen werden berücksichtigt
    /// * Zuordnungstabellen werden berücksichtigt
    /// * beim Erreichen des Dateiendes wird die Transaktion committed
    /// </remarks>
    public class Kundengruppen : BasisImport
    {
        /// <summary>
        /// Maps each source key to the kategorienid it was given here.
        /// </summary>
        private IdZuordnung kundengruppen;
        public int anzahl;
        private StringBuilder Kundengruppenquery;
        /// <summary>
        /// Length of the insert header alone, used to tell whether any rows were appended and to
        /// cut the builder back afterwards.
        /// </summary>
        private int DBKG;
        private int KategorienID;

        public Kundengruppen(User user, string Transferdatei, string Zuordnung, string Struk, string mdnr, string[] tableNames)
            : base(user, Transferdatei, Zuordnung, Struk, mdnr, tableNames)
        {
            anzahl = 0;
            KategorienID = 0;
            kundengruppen = new IdZuordnung(MDNr, "Kundengruppen", true);
            stat = new Statusdialog();
            stat.Show();
            stat.UpdateTextBox("Kundengruppen");
            stat.ProgressbarWerteSetzen(Transferdatei, "W");
        }

        protected override void ImportVorbereiten()
        {
            dbConn = user.Datenbankverbindung;
            // New ids start just above the current maximum, so with a maximum of 40 the first
            // imported group gets 41, the next 42.
            KategorienID = GetMaxID("kategorien", "kategorienid");

            Kundengruppenquery = new StringBuilder(10000);
            Kundengruppenquery.Append("insert into kategorien (kategorienid,root");
            Kundengruppenquery = FieldNamesBuild(Kundengruppenquery, 0);

            DBKG = Kundengruppenquery.Length;
            Transferdateilesen();
        }

        protected override void Datenbanktransaktion()
        {
            try
            {        
                bool first = true;
                for (int i = 0; i < anzdatensaetze; i++)
                {
                    // Records with an empty column 2 are skipped and get neither an id nor a
                    // mapping entry.
                    if (list[i, 2] != null)
                    {
                        KategorienID++;          
                        // The ",(" separator is added only before the second and later rows.
                        if (first == false)
                        {
                            Kundengruppenquery.Append(",");
                            Kundengruppenquery.Append("(");
                        }
                        first = false;
                        Kundengruppenquery.Append(KategorienID);
                        Kundengruppenquery.Append(",");
                        Kundengruppenquery.Append(2);
                        Kundengruppenquery = FieldContentsAppend(Kundengruppenquery,0,i);
                        kundengruppen.Schreiben_(list[i, 1], KategorienID.ToString(), "No use");
                        anzahl++;
                    }
                }
                stat.Schritt(anzdatensaetze,0);
                // Nothing is sent to the database when no record qualified.
                if (Kundengruppenquery.Length > DBKG)
                {
                    dbConn.BeginTransaction();
                    dbConn.nonquery(Kundengruppenquery.ToString());
                    dbConn.Commit();
                    // Cuts the builder back to the header so any later rows start fresh.
                    Kundengruppenquery.Length = DBKG;
                }
                ImportNachbearbeitung.KategorienUpdate(KategorienTyp.KundenKategorien);
            }
            catch (Exception exc)
            {
                // Undoes the insert before the exception is passed on.
                dbConn.Rollback();
                throw exc;
            }            
        }

        public override void AllesSchließen()
        {
            kundengruppen.SchreibenSchließen();
            stat.Close();                        
            ImportNachbearbeitung.KategorienUpdate(KategorienTyp.KundenKategorien);
        }                
    }
}
