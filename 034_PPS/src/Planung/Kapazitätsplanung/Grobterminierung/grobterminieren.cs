/*
 * Schedules a production order backwards from its end date. The class walks the order's direct
 * work step positions from last to first. Each step ends where the following step starts and
 * starts its duration earlier, and the result is exposed in TerminiertePositionen in forward
 * order. Each step is a grobterminierungPosition: a row in the grobterminierungposition table that
 * is inserted when a new position is constructed, reloaded by ID and written back by Save. If the
 * first step would have to start before the database's current time, the time left until the end
 * date is split evenly across all steps instead. A second constructor reschedules an existing list
 * in memory only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.SpecialControls.Einheiten;
using PPS.Fertigungsaufträge;
using PPS.Planung.Arbeitsgänge;
using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using PPS.Planung.Technologien;
using WindowsControlLibrary.SpecialControls;

namespace PPS.Planung.Kapazitätsplanung.Grobterminierung
{
    /// <summary>
    /// All scheduling runs inside the constructors, so an instance only holds the finished list;
    /// both constructors throw NullReferenceException when the end date is null.
    /// </summary>
    class grobterminieren
    {    

        private ZephirDate EndTermin;        
        private Fertigungsauftrag auftrag;
        private DB_Connection dbConn;
        private Technologie tech;
        /// <summary>
        /// Filled from the last step to the first and reversed once at the end, so after
        /// construction index 0 is the first work step.
        /// </summary>
        private List<grobterminierungPosition>
            terminiertePositionen = new List<grobterminierungPosition>();
        public List<grobterminierungPosition> TerminiertePositionen
        {
            get{ return terminiertePositionen; }
        }

        /// <summary>
        /// Needs a logged-in user for its database connection and shows a progress dialog on the
        /// main window while FATerminieren runs; failures there surface from this constructor as
        /// ApplicationException.
        /// </summary>
        public grobterminieren(Fertigungsauftrag fa, ZephirDate ende)
        {
            this.auftrag = fa;
            this.EndTermin = ende;
            if (EndTermin != null)
            {
                this.dbConn = User.Current.Datenbankverbindung;
                tech = fa.Technologie;

                
                ProgressDialog3 pd = new ProgressDialog3();
                pd.Text = Sprachtools.Translate("Der Fertigungsauftrag {0} wird grobterminiert.", auftrag.VolleNummer);
                pd.ShowCancelButton = false;
                pd.Show(ZephirBaseForm4.MainWindow);
                this.FATerminieren(pd);                
            }
            else
            {
                throw new NullReferenceException(Sprachtools.Translate("Der Endtermin des Fertigungsauftrages ist nicht vorhanden."));
            }
            
        }

        /// <summary>
        /// Recomputes dates only from each position's stored Dauer and does no database access; the
        /// positions are flagged modified so that a later Save writes them.
        /// </summary>
        public grobterminieren(List<grobterminierungPosition> liste, Fertigungsauftrag auftrag, ZephirDate ende)
        {
            this.auftrag = auftrag;
            this.EndTermin = ende;
            if (EndTermin != null)
            {
                DateTime lastDate = DateTime.MinValue;
                // Reverses the caller's list in place, so the caller's list stays in last-to-first
                // order after this constructor returns.
                liste.Reverse();
                bool first = true;
                terminiertePositionen.Clear();
                foreach (grobterminierungPosition pos in liste)
                {
                    // The duration converted to unit 12 is used as whole minutes by AddMinutes;
                    // the cast drops any fraction.
                    int min = (int)pos.Dauer.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert;
                    if (first)
                    {
                        pos.DateEnde = EndTermin.Date;
                        first = false;
                    }
                    else
                    {
                        pos.DateEnde = lastDate;

                    }
                    // Example: for a list A (30), B (60) and an end of 12:00, B becomes 11:00 to
                    // 12:00 and A 10:30 to 11:00; the final Reverse restores the order A, B.
                    pos.DateStart = pos.DateEnde.AddMinutes(-min);
                    lastDate = pos.DateStart;
                    pos.SetModified();
                    terminiertePositionen.Add(pos);
                }
                terminiertePositionen.Reverse();
            }
            else
            {
                throw new NullReferenceException(Sprachtools.Translate("Der Endtermin des Fertigungsauftrages ist nicht vorhanden."));
            }
        }

        private void FATerminieren(ProgressDialog3 pd)
        {
            if (pd != null)
            {
                pd.SetMaximum(tech.Positioncollection.Count);
            }
            try
            {
                // Start of the step scheduled in the previous iteration, which becomes the end of
                // the current, earlier step.
                DateTime lastDate = DateTime.MinValue;                
                bool ZuWenig = false;
                // New positions insert their rows on the same connection while this transaction is
                // open, and the catch block rolls it back on any error.
                dbConn.BeginTransaction();
                ArrayList Arbeitsgänge = this.auftrag.GetDirekteAGPositionen();

                for(int i = Arbeitsgänge.Count - 1; i >= 0;i--)
                {
                    FertigungsauftragPosition fap = (FertigungsauftragPosition)Arbeitsgänge[i];
                    Arbeitsgang arbeitsgang = fap.TechPosition.Arbeitsgang;                    
                    grobterminierungPosition pos = null;                    
                    int min = 0;
                    // A step that already has a stored position keeps that position and its stored
                    // Dauer; otherwise a new row is inserted with the work step's average
                    // duration.
                    if(gtPositionID(fap.ID)!= 0)
                    {
                        pos = new grobterminierungPosition(gtPositionID(fap.ID));
                        min = (int)pos.Dauer.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert;
                    }
                    else
                    {
                        min = (int)arbeitsgang.DurchschnittDauer.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert;
                        pos = new grobterminierungPosition(auftrag, fap);
                    }
                    
                    // The order's last position anchors on the end date; every other position ends
                    // where the later step starts.
                    if (fap == this.auftrag.LetztePosition)
                    {
                        pos.DateEnde = EndTermin.Date;
                    }
                    else
                    {
                        pos.DateEnde = lastDate;
                    }
                    pos.DateStart = pos.DateEnde.AddMinutes(-min);
                    // Only the first step is compared with the database time; the break leaves
                    // earlier-added positions in the list, and the fallback below clears them.
                    if (pos.DateStart < dbConn.GetDateTime() && fap == Arbeitsgänge[0])
                    {
                        ZuWenig = true;
                        break;
                    }
                    if (fap == Arbeitsgänge[0])
                    {
                        // Example: with an end of 14:00 and a database time of 10:00, the first
                        // step starts at 11:00 and lasts 180 minutes; with an end of 10:30, now
                        // plus one hour lies after the end, so the step starts at 10:00.
                        pos.DateStart = (dbConn.GetDateTime().AddHours(1.0) > pos.DateEnde) ? dbConn.GetDateTime() : dbConn.GetDateTime().AddHours(1.0);
                        // Dauer is stored in its own unit, converted from the minutes between
                        // start and end.
                        pos.Dauer.Wert = new WertEinheit((decimal)(pos.DateEnde - pos.DateStart).TotalMinutes, EinheitenTabelle.GetEinheitByID(12)).Convert(pos.Dauer.AktEinheit).Wert;
                    }
                    lastDate = pos.DateStart;
                    terminiertePositionen.Add(pos);
                    if (pd != null)
                    {
                        pd.Increment(1);
                    }
                }
                if (ZuWenig) // Zu wenig Zeit bis zum Ende des Fertigungsauftrags.
                {
                    int count = Arbeitsgänge.Count;
                    ZephirDate jetzt = new ZephirDate(User.Current.Datenbankverbindung.GetDateTime());
                    // Minutes from the database time to the end date; these are shared equally
                    // among all steps below.
                    int min = (int)(EndTermin.Date - jetzt.Date).TotalMinutes;
                    // Runs before the fresh positions below are inserted, and the list is cleared
                    // so that only the evenly split positions are returned.
                    FertigungsauftragAktionen.LöscheGrobterminierung(this.auftrag);
                    this.terminiertePositionen.Clear();
                    for(int i = count - 1; i>=0; i--)
                    {
                        FertigungsauftragPosition fap = (FertigungsauftragPosition)Arbeitsgänge[i];
                        grobterminierungPosition pos = new grobterminierungPosition(auftrag, fap);
                        if (pos.FAP == auftrag.LetztePosition) {
                            pos.DateEnde = EndTermin.Date;
                        }
                        else {
                            pos.DateEnde = lastDate;
                        }
                        // Integer division. For example, 120 minutes over 3 steps gives 40 each,
                        // so the steps run 10:00-10:40, 10:40-11:20 and 11:20-12:00. Any remainder
                        // is dropped, so the first step starts slightly after now.
                        pos.DateStart = pos.DateEnde.AddMinutes(-min / count);
                        lastDate = pos.DateStart;
                        pos.Dauer.Wert = new WertEinheit((decimal)(pos.DateEnde - pos.DateStart).TotalMinutes, EinheitenTabelle.GetEinheitByID(12)).Convert(pos.Dauer.AktEinheit).Wert;
                        this.terminiertePositionen.Add(pos);
                    }
                }
                terminiertePositionen.Reverse();
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                // Returns no partial list, and only the message of the original exception is kept
                // in the rethrown ApplicationException.
                this.dbConn.Rollback();
                this.terminiertePositionen.Clear();
                throw new ApplicationException(ex.Message);
            }
            finally
            {
                // Closes the dialog both after a commit and after a rollback.
                pd.CloseDialog(false);
            }
        }
        /// <summary>
        /// Returns the ID of the first row found for the given order position, or 0 when none
        /// exists; FATerminieren reads 0 as the signal to create a new position.
        /// </summary>
        public int gtPositionID(int fapID)
        {
            int id = 0;
            string sql = string.Format("SELECT gtPositionID FROM grobterminierungposition WHERE fapid = {0}"
                , fapID);
            using (IDataReaderEx dr = dbConn.getResultReaderEx(sql))
            {
                if (dr.Read())
                {
                    id = dr.GetInt32("gtPositionID");
                }
            }
            return id;
        }

    }
    /// <summary>
    /// One scheduled work step, tied to a single row whose ID is fixed at construction. IsNew and
    /// Modified tell callers whether the row still holds only the placeholder values written on
    /// insert.
    /// </summary>
    public class grobterminierungPosition : DatabaseLibrary.Base.IDatensatz
    {
        private User user;
        private DB_Connection dbConn;
        private FertigungsauftragPosition fap;
        private Fertigungsauftrag auftrag;
        private DateTime dateStart;
        public DateTime DateStart
        {
            get { return dateStart; }
            set { dateStart = value; }
        }
        private DateTime dateEnde;
        public DateTime DateEnde
        {
            get { return dateEnde; }
            set { dateEnde = value; }
        }
        private bool isneu;
        private bool ismodified;
        private int gtPositionID;
        private WertEinheit dauer;
        public WertEinheit Dauer
        {
            get { return dauer; }
            set { dauer = value; }
        }
        public FertigungsauftragPosition FAP {
            get{ return fap; } }

        private int arbeitsgangID;
        public int ArbeitsgnagiD {
            get{ return arbeitsgangID; }
        }
        
        /// <summary>
        /// Inserts the row immediately, with start and end set to DateTime.MinValue and the average
        /// duration of the work step. The position therefore has a valid ID at once, and the real
        /// dates reach the database only through Save.
        /// </summary>
        public grobterminierungPosition(Fertigungsauftrag auftrag, FertigungsauftragPosition fap)
        {
            this.user = User.Current;
            this.dbConn = User.Current.Datenbankverbindung;
            this.fap = fap;
            this.auftrag = auftrag;
            this.ismodified = true;
            this.isneu = true;
            this.dauer = fap.TechPosition.Arbeitsgang.DurchschnittDauer;
            this.arbeitsgangID = fap.TechPosition.KomponentID;
            this.gtPositionID = dbConn.InsertValues_ID("grobterminierungPosition", new Parameter("DateStart", DateTime.MinValue)
                , new Parameter("DateEnde", DateTime.MinValue), new Parameter("fapid", this.fap.ID)
                , new Parameter("ArbeitsgangID", FAP.TechPosition.KomponentID), new Parameter("auftragID", this.auftrag.ID)
                , new Parameter("fpDauer", this.Dauer.Wert), new Parameter("fpDauerWE", this.Dauer.AktEinheit.ID));
        }

        /// <summary>
        /// Loads an existing row; isneu and ismodified stay false, so a loaded position counts as
        /// unchanged until SetModified is called.
        /// </summary>
        public grobterminierungPosition(int id)
        {
            this.user = User.Current;
            this.dbConn = User.Current.Datenbankverbindung;
            gtPositionID = id;
            this.Load();
        }
        private void Load()
        {
            string sql = "SELECT * FROM grobterminierungposition WHERE gtPositionID = " + gtPositionID;
            using (DataReaderEx dr = this.dbConn.getResultReaderEx(sql))
            {
                if (!dr.Read())
                {
                    // Raised when no row has this ID, so the constructor never returns a
                    // half-filled position.
                    throw new DatabaseLibrary.Base.ZephirRecordNotFoundException(Sprachtools.Translate("Die Position konnte nicht gefunden werden."));
                }
                this.dateStart = dr.GetDateTime("DateStart");
                this.dateEnde = dr.GetDateTime("DateEnde");
                this.auftrag = new Fertigungsauftrag(dr.GetInt32("auftragID"));
                
                this.fap = this.auftrag.GetPosition(dr.GetInt32("fapid"));
                arbeitsgangID = dr.GetInt32("Arbeitsgangid");
                this.dauer = new WertEinheit(dr.GetDecimal("fpDauer"), EinheitenTabelle.GetEinheitByID(dr.GetInt32("fpDauerWE")));
            }
        }
        public bool IsNew { get { return this.isneu; } }
        public bool Modified { get { return this.ismodified; } }
        /// <summary>
        /// Writes all columns in its own transaction; the flags are cleared only after the commit
        /// succeeds.
        /// </summary>
        public void Save()
        {
            try
            {
                this.dbConn.BeginTransaction();
                dbConn.UpdateValues("grobterminierungPosition", "gtPositionID = " + this.ID
                    , new Parameter("DateStart", this.DateStart)
                , new Parameter("DateEnde", this.DateEnde), new Parameter("fapid", this.fap.ID)
                , new Parameter("ArbeitsgangID", FAP.TechPosition.KomponentID), new Parameter("auftragID", this.auftrag.ID)
                , new Parameter("fpDauer", this.Dauer.Wert), new Parameter("fpDauerWE", this.Dauer.AktEinheit.ID));
                this.dbConn.Commit();
                this.ismodified = false;
                this.isneu = false;
            }
            catch (Exception ex)
            {
                this.dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("{0}",ex.Message ));
            }
        }
        public void Delete()
        {
            try
            {
                dbConn.BeginTransaction();
                dbConn.DeleteRow("grobterminierungPosition", "gtPositionID = " + this.ID);
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des datensatzes: {0}", ex.Message));
            }
        }
        /// <summary>
        /// Removes the row only for positions that were inserted and never saved; a saved or loaded
        /// position keeps its row.
        /// </summary>
        public void Reject()
        {
            if (this.isneu)
            {
                this.Delete();
            }
        }
        public void SetModified()
        {
            this.ismodified = true;
        }
        public int ID { get { return this.gtPositionID; } }
    }
}
