/*
 * Moves one resource booking of a production order to a new start time inside a database
 * transaction and then checks whether it collides. StartCollisionDetection resolves the order,
 * checks its status and records the scheduled operations of the technology position as undo
 * entries. It then runs CheckForCollision and logs redo and undo entries before committing.
 * CheckForCollision lets CheckForCollisionOnEnd compute the end from the operation's times and the
 * shift capacity of the involved resources, and then saves the booking. Setup (Satzfertigung) and
 * run (Durchlauf) bookings of the same order and position are kept in order by moving the partner
 * booking through a nested detector that shares the order object.
 */
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using PPS.Ressourcen;
using System;
using System.Collections;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
    /// <summary>
    /// Zusammenfassung für CollisionDetector.
    /// </summary>
    public class CollisionDetector
    {
        /// <summary>
        /// Booking being moved; its DateVon and DateBis are overwritten in CheckForCollision.
        /// </summary>
        private Datenklassen.Ressourcenbelegung rb;
        private ArrayList collisionen = new ArrayList();
        /// <summary>
        /// Requested start. CheckForCollisionOnEnd can move it behind a rescheduled setup booking
        /// before CheckForCollision writes it into rb.DateVon.
        /// </summary>
        private DateTime globalStart;
        private DateTime globalEnde;
        private UmplanungDataSet dataSet;
        private System.Data.DataTable dt_umplanung;
        private Plantafel plantafel;
        private PPS.Fertigungsaufträge.Fertigungsauftrag aktAuftrag;
        /// <summary>
        /// Filled by StartCollisionDetection and by CheckForCollisionOnEnd when it moves a partner
        /// booking; never cleared, so repeated calls on one instance keep the entries of earlier
        /// calls.
        /// </summary>
        private ArrayList undoObjekte;
        private ArrayList redoObjekte;
        /// <summary>
        /// May be null; CheckForCollisionOnEnd then creates it from rb on first use.
        /// </summary>
        private TechPosRessourcenBelegungZuordnung zuordnung;
        /// <summary>
        /// Wait and transport times in the unit with ID 12. They are set by CheckForCollisionOnEnd
        /// and read by CheckForCollision, so the end computation must run before the scheduled
        /// operations are updated.
        /// </summary>
        private int warteZeit;
        private int transportZeit;

        /// <summary>
        /// Only stores the arguments and prepares the data set; no database access happens until
        /// StartCollisionDetection.
        /// </summary>
        public CollisionDetector(Datenklassen.Ressourcenbelegung rb, DateTime start, Plantafel plantafel, TechPosRessourcenBelegungZuordnung zuordnung)
        {
            this.undoObjekte = new ArrayList();
            this.redoObjekte = new ArrayList();
            this.rb = rb;
            this.globalStart = start;
            this.plantafel = plantafel;
            this.zuordnung = zuordnung;
            InitDataSet();
        }

        #region Kollisionsdetektierung

        /// <summary>
        /// Returns true after commit and false when any exception other than FileNotFoundException
        /// was rolled back and reported. FileNotFoundException is rethrown after a message box. The
        /// progress dialog is closed on every path.
        /// </summary>
        public bool StartCollisionDetection(ProgressDialog3 pd, bool queryEditMode)
        {
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                // A loaded order is reused only while the booking belongs to it. Otherwise the
                // planning board's order object is preferred when its ID matches, and a new order
                // is loaded only as a last resort.
                if (this.aktAuftrag == null || aktAuftrag.ID != rb.FeAuID)
                {
                    if (this.plantafel != null && this.plantafel.EinplanAuftrag != null && this.plantafel.EinplanAuftrag.ID == rb.FeAuID)
                    {
                        this.aktAuftrag = this.plantafel.EinplanAuftrag;
                    }
                    else
                        this.aktAuftrag = new PPS.Fertigungsaufträge.Fertigungsauftrag(rb.FeAuID);
                    // Edit mode is requested only when a different order object is taken; the
                    // finally block releases it again.
                    if (queryEditMode)
                        this.aktAuftrag.QueryEditmode();
                }
                // Wenn der Auftrag bereits eingesteuert ist, dann existiert auch ein IFA und wir landen im CheckQueryEdit => ApplicationException
                if (this.aktAuftrag.Status != FertigungsauftragStatus.Terminiert && this.aktAuftrag.Status != FertigungsauftragStatus.Disponiert && this.aktAuftrag.Status != FertigungsauftragStatus.Ausgesteuert)
                    throw new ApplicationException(Sprachtools.Translate("Der Fertigungsauftrag ist bereits eingesteuert und kann somit nicht mehr verschoben werden!"));
                // Snapshot of the scheduled operations before the move, used to restore them on
                // undo.
                this.undoObjekte.AddRange(Datenklassen.TerminierterArbeitsgangUndoRedo.GetUndoRedo(Datenklassen.TerminierterArbeitsgang.GetTerminierteAGbyTechPos(this.rb.TechPosID)));
                // Undo entry for the booking itself; old and new status are the same because the
                // order status is not changed here.
                this.undoObjekte.Add(new Datenklassen.RessourcenBelegungLöschenUndoRedo(this.rb, this.aktAuftrag.Status, this.aktAuftrag.Status, true));
                CheckForCollision(pd);
                // Redo entries are built after the move so they capture the new dates of the
                // booking and its scheduled operations.
                this.redoObjekte.Add(new Datenklassen.RessourcenBelegungLöschenUndoRedo(this.rb, this.aktAuftrag.Status, this.aktAuftrag.Status, false));
                this.redoObjekte.AddRange(Datenklassen.TerminierterArbeitsgangUndoRedo.GetUndoRedo(Datenklassen.TerminierterArbeitsgang.GetTerminierteAGbyTechPos(this.rb.TechPosID)));
                // The log holds the post-move entries followed by the pre-move entries in a single
                // list, keyed by the order ID.
                redoObjekte.AddRange(undoObjekte);
                XML_Klassen.UndoRedoLog.Log(redoObjekte, aktAuftrag.ID);
                // Commit happens only after logging. Any earlier exception rolls back every save
                // on this connection, including those made by nested detectors.
                User.Current.Datenbankverbindung.Commit();
            }
            catch (System.IO.FileNotFoundException exc)
            {
                // A missing file is shown as a planning path setup problem, then rolled back and
                // rethrown, unlike other exceptions, which are swallowed.
                System.Windows.Forms.MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow,
                    Sprachtools.Translate("Zur Einrichtung des Planungspfades kontaktieren sie bitte ihren Systemadministrator! {0}", exc.Message));
                User.Current.Datenbankverbindung.Rollback();
                throw exc;
            }
            catch (Exception exc)
            {
                User.Current.Datenbankverbindung.Rollback();
                ZephirEvents.Notification(exc);
                return false;
            }
            finally
            {
                if (pd != null)
                    pd.CloseDialog(false);
                // Edit mode is left whenever queryEditMode is set and the order is not open in an
                // edit form, even if the order object was reused from an earlier call.
                if (queryEditMode && this.aktAuftrag != null && !this.aktAuftrag.InEditFormGeladen)
                    this.aktAuftrag.LeaveEditmode();
            }

            return true;
        }

        /// <summary>
        /// Computes the end first, because that step may shift globalStart, then saves the dates,
        /// updates the scheduled operations and only then checks for a collision. A collision
        /// throws, and the caller's rollback undoes these saves.
        /// </summary>
        private void CheckForCollision(ProgressDialog3 pd)
        {
            if (pd != null)
                pd.SetValue(0);

            this.globalEnde = CheckForCollisionOnEnd();

            this.rb.DateVon = this.globalStart;
            this.rb.DateBis = this.globalEnde;
            this.rb.Save();

            // Relies on warteZeit and transportZeit set during the CheckForCollisionOnEnd call
            // above.
            TerminierterArbeitsgang.UpdateTerminierterArbeitsgangFromRB(this.rb.TechPosID, this.warteZeit, this.transportZeit);
            // Kollisionserkennung
            if (rb.Kollidiert())
            {
                throw new ApplicationException(Sprachtools.Translate("Verschieben des Arbeitsganges aufgrund von Kollision nicht möglich."));
            }
        }
        #endregion

        #region Kollision am Ende
        /// <summary>
        /// Returns the end of the booking. With no resources it returns globalStart unchanged, so
        /// the booking gets zero length.
        /// </summary>
        private DateTime CheckForCollisionOnEnd()
        {
            // komponentID of the technology position is used as the operation ID.
            string statement = "SELECT komponentID FROM techPosition WHERE positionID = " + rb.TechPosID.ToString();
            string agID = User.Current.Datenbankverbindung.gettext(statement);

            statement = "SELECT technologieID FROM techposition WHERE positionID = " + rb.TechPosID.ToString();
            string techID = User.Current.Datenbankverbindung.gettext(statement);

            PPS.Fertigungsaufträge.Fertigungsauftrag feauT = this.aktAuftrag;

            PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition tp = null;

            PPS.Planung.Arbeitsgänge.Arbeitsgang ag = new PPS.Planung.Arbeitsgänge.Arbeitsgang(Convert.ToInt32(agID));
            PPS.Planung.Technologien.Technologie t = new PPS.Planung.Technologien.Technologie(Convert.ToInt32(techID));

            // Takes the first position of the technology whose PosID matches the booking.
            foreach (PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition tmp in t.Positioncollection)
            {
                if (this.rb.TechPosID == tmp.PosID)
                {
                    tp = tmp;
                    break;
                }
            }

            if (tp == null)
                throw new ApplicationException(Sprachtools.Translate("Die zugehörige Technologieposition konnte nicht gefunden werden!"));

            // This status check also guards nested detectors, which do not pass through
            // StartCollisionDetection.
            if (feauT.Status == FertigungsauftragStatus.Eingesteuert || feauT.Status == FertigungsauftragStatus.Abgeschlossen)
                throw new ApplicationException(Sprachtools.Translate("Der Fertigungsauftrag ist bereits eingesteuert und kann somit nicht mehr verschoben werden!"));

            // Run bookings last TPMax per piece times the quantity; for example, TPMax 2 with
            // quantity 30 gives 60. Other types use TS alone. The cast truncates fractions, and a
            // missing time leaves 0.
            int dauer = 0;
            if (rb.BearbeitungsTyp == Bearbeitungstyp.Durchlauf)
            {
                if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax != null)
                    dauer = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert * Einplaner.MengeBestimmen(rb.TechPosID, feauT));
            }
            else
                if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
                dauer = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert);

            if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null)
                this.warteZeit = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert);
            else
                this.warteZeit = 0;
            if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null)
                this.transportZeit = (int)(tp.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert);
            else
                this.transportZeit = 0;

            if (zuordnung == null)
                this.zuordnung = new TechPosRessourcenBelegungZuordnung(this.rb);
            // Ressourcen mit Kapazitäten holen
            ArrayList ressourcen = Einplaner.GetRessourcen(zuordnung, tp, globalStart, dauer, Planungstyp.vorwärts, this.rb.BearbeitungsTyp);
            // Replaced on each call and saved before the end is computed.
            rb.InvolvedRessourcen = new ArrayList();
            foreach (IRessourcenInterface item in ressourcen)
            {
                rb.InvolvedRessourcen.Add(item.RessourcenHeaderID);
            }
            rb.Save(true);

            if (ressourcen.Count == 0)
                return globalStart;

            // Built only when at least one resource was found.
            SchichtKapazitätBuilder skb = new SchichtKapazitätBuilder(ressourcen);

            // Places the duration onto the shift capacities of the found resources, starting at
            // globalStart.
            DateTime ende = Einplaner.EndeBestimmen(dauer, globalStart, skb);
            DateTime start = globalStart;
            // Kollision beim Ende als Vorwärts
            if (rb.BearbeitungsTyp == Bearbeitungstyp.Satzfertigung)
            {
                // Setup branch: looks up the run booking of the same order and position. A null
                // result means there is no run booking and nothing is moved.
                statement = "SELECT dateBis, dateVon, ressourcenbelegungsID FROM ressourcenbelegung WHERE feauid = " + rb.FeAuID.ToString() // Fertigungsauftrag ID
                                                                                  + " AND posid = " + tp.PosID.ToString() // Technologieposition ID
                                                                                  + " AND eBearbeitungstyp = " + ((int)Bearbeitungstyp.Durchlauf).ToString() // Bearbeitungstyp Durchlauf
                                                                                  ;
                IList result;
                if ((result = User.Current.Datenbankverbindung.getSingleRow_Raw(statement)) != null)
                {
                    DateTime vonDate = Convert.ToDateTime(result[1]);
                    DateTime bisDate = Convert.ToDateTime(result[0]);
                    // Example: the setup now ends at 10:00 and the run is booked from 9:30. Since
                    // 9:30 < 10:00, the run is replanned to start at 10:00.
                    if (vonDate < ende)
                    {
                        Datenklassen.Ressourcenbelegung tmpRB = new Datenklassen.Ressourcenbelegung((int)result[2]);
                        // The nested detector shares the order object, so it sees the same status
                        // and edit state. Its CheckForCollision saves the run booking and throws
                        // on collision.
                        CollisionDetector cd = new CollisionDetector(tmpRB, ende, plantafel, null);
                        cd.aktAuftrag = this.aktAuftrag;
                        try
                        {
                            this.undoObjekte.Add(new Datenklassen.RessourcenBelegungLöschenUndoRedo(tmpRB, this.aktAuftrag.Status, this.aktAuftrag.Status, true));
                            cd.CheckForCollision(null);
                            this.redoObjekte.Add(new Datenklassen.RessourcenBelegungLöschenUndoRedo(tmpRB, this.aktAuftrag.Status, this.aktAuftrag.Status, false));
                        }
                        finally
                        {
                            // Edit mode is released only for an order object other than the shared
                            // one, which stays in edit mode for the outer caller.
                            if (cd.aktAuftrag != this.aktAuftrag && cd.aktAuftrag != null && !cd.aktAuftrag.InEditFormGeladen)
                                cd.aktAuftrag.LeaveEditmode();
                        }
                    }
                }
            }
            else // Kollision beim Ende als Durchlauf
            {
                // Run branch: looks up the setup booking of the same order and position.
                statement = "SELECT datebis, datevon, ressourcenbelegungsid FROM ressourcenbelegung WHERE feauid = " + rb.FeAuID.ToString() // Fertigungsauftrag ID
                                                                                              + " AND posid = " + tp.PosID.ToString() // Technologieposition ID
                                                                                              + " AND eBearbeitungstyp = " + ((int)Bearbeitungstyp.Satzfertigung).ToString() // Bearbeitungstyp Satzfertigung
                                                                                              ;
                IList result;
                if ((result = User.Current.Datenbankverbindung.getSingleRow_Raw(statement)) != null)
                {
                    DateTime bisDate = Convert.ToDateTime(result[0]);
                    start = Convert.ToDateTime(result[1]);

                    // Example: the run starts at 8:00 and the setup is booked 7:00–9:00. Since
                    // 9:00 > 8:00 and 7:00 < 8:00, the setup is replanned from 8:00. A setup
                    // ending at or before the run start needs no change.
                    if (bisDate > globalStart)
                    {
                        if (start < globalStart)
                        {
                            Datenklassen.Ressourcenbelegung tmpRB = new Datenklassen.Ressourcenbelegung(Convert.ToInt32(result[2]));
                            CollisionDetector cd = new CollisionDetector(tmpRB, globalStart, plantafel, null);
                            cd.aktAuftrag = this.aktAuftrag;
                            try
                            {
                                this.undoObjekte.Add(new RessourcenBelegungLöschenUndoRedo(tmpRB, this.aktAuftrag.Status, this.aktAuftrag.Status, true));
                                cd.CheckForCollision(null);
                                this.redoObjekte.Add(new RessourcenBelegungLöschenUndoRedo(tmpRB, this.aktAuftrag.Status, this.aktAuftrag.Status, false));
                                // Re-reads the setup after it was moved; its new dateBis becomes
                                // this run's start, and the end is recomputed with the same
                                // duration and capacities.
                                result = User.Current.Datenbankverbindung.getSingleRow_Raw(statement);
                                if (result != null)
                                {
                                    globalStart = Convert.ToDateTime(result[0]);
                                    ende = Einplaner.EndeBestimmen(dauer, globalStart, skb);
                                    start = globalStart;
                                }
                            }
                            finally
                            {
                                if (cd.aktAuftrag != this.aktAuftrag && cd.aktAuftrag != null && !cd.aktAuftrag.InEditFormGeladen)
                                    cd.aktAuftrag.LeaveEditmode();
                            }
                        }
                        else
                        {
                            // A setup that starts at or after the run start but ends after it
                            // cannot be moved in front of the run.
                            throw new ApplicationException(Sprachtools.Translate("Der Durchlauf kann nicht vor dem Rüsten gestartet werden"));
                        }
                    }
                }
            }
            if (tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null)
                dauer = (int)tp.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert;
            return ende;
        }
        #endregion

        #region DataSet
        /// <summary>
        /// Called from the constructor; caches the umplanung table of a fresh data set.
        /// </summary>
        private void InitDataSet()
        {
            dataSet = new UmplanungDataSet();
            dt_umplanung = dataSet.umplanung;
        }
        #endregion
    }
}
