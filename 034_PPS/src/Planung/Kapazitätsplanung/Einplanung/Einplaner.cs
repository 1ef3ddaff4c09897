/*
 * Schedules a production order, and optionally the sub-orders of its own-production assemblies,
 * onto resources, either forward from a start time or backward from an end time, all inside one
 * database transaction. Einplanen loads the order's existing bookings and deletes them. It then
 * walks the technology positions in order (VorwärtsEinplanen) or in reverse (RückwärtsEinplanen).
 * For each setup and runtime step it gets resources from GetRessourcen and places the step with
 * StartBestimmen or EndeBestimmen against shift capacity and existing bookings, saving
 * Ressourcenbelegung and TerminierterArbeitsgang records. Material planning can push the start
 * later from stock, orders, customer-provided items and delivery times, and adds notes to a
 * messages string shown after commit. Sub-orders are planned by nested Einplaner instances that
 * share this instance's booking list and lookup dictionaries.
 */
using PPS.Ressourcen.Maschinen;
using WindowsControlLibrary.ZephirEinrichtung;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Strukturen;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using ZephirEinrichtung = WindowsControlLibrary.ZephirEinrichtung.ZephirEinrichtung;
using Betriebskalender.Kalender;
using Betriebskalender.Betriebskalendar;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.Hilfsklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung.XML_Klassen;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Controls;
using PPS.Planung.Technologien.Kalkulation.Datenklassen;
using PPS.Planung.Technologien.Zeitplanung;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Ressourcen;
using PPS.Ressourcen.Pool;
using PPS.Einrichtung;

namespace PPS.Planung.Kapazitätsplanung.Einplanung
{
	/// <summary>
	/// Plant Fertigungsaufträge vorwärts oder rückwärts auf Ressourcen ein.
	/// </summary>
	public class Einplaner
    {
        #region Variablen

        //Bei aktiviertem TestDurchlauf, sollen die Ressourcenbelegungen nicht wirklich gespeichert werden
        private const bool NUR_TEST = true;
        //Bei deaktiviertem Terminieren, sollen die Ressourcenbelegungen nicht wirklich gespeichert werden
        private const bool TERMINIEREN = false;

        /// <summary>
        /// ID der Einheit Minuten
        /// </summary>
        private const int _mineinheit = 12;


		/// <summary>
		/// der zu terminierende Auftrag
		/// </summary>
		private Fertigungsauftrag auftrag = null;
		
		/// <summary>
		/// die zugehörige Technologie
		/// </summary>
        private Technologien.Technologie tech = null;

    
		/// <summary>
		/// Ressourcenbelegungen des Fertigungsauftrags
		/// </summary>
		private ArrayList ressourcenBelegungen = new ArrayList();

		/// <summary>
		/// SchichtKapazitätsBuilder für eine Ressourcenliste zu verschiedenen Zeitpunkten
		/// </summary>
		private SchichtKapazitätBuilder skb;

		/// <summary>
		/// Vorwärts- oder Rückwärtsterminierung
		/// </summary>
        private Planungstyp planTyp = Planungstyp.vorwärts;

        
        /// <summary>
        /// Art der Materialplanung
        /// </summary>
        private Materialplanungstyp matTyp;

		/// <summary>
		/// abhängig von <code>planTyp</code> entweder Startzeitpunkt oder 
		/// Endzeitpunkt des Auftrags
		/// </summary>
		private DateTime startOrEnd;

        /// <summary>
        /// suppressUndoRedoReset
        /// </summary>
        private bool suppressUndoRedoReset = false;

        /// <summary>
        /// exaktdurchlaufen
        /// </summary>
        private bool exaktdurchlaufen = false;
        /// <summary>
        /// True only after a planning pass in Einplanen or UnterauftragEinplanen has run to its end
        /// without an exception; it stays false when the run is aborted or the user declines.
        /// </summary>
        public bool ExaktDurchlaufen
        {
            get { return exaktdurchlaufen; }
        }

        /// <summary>
        /// unteraufträgeTerminieren
        /// </summary>
        private bool unteraufträgeTerminieren;

        /// <summary>
        /// dispositionAktualisieren
        /// </summary>
        private bool dispositionAktualisieren;


        /// <summary>
        /// RessourcenBelegungen
        /// </summary>
        public System.Collections.ArrayList RessourcenBelegungen
        {
            // Returns the live list, not a copy. Nested planners for sub-orders are given this
            // same list object, so after a run it holds the bookings of the whole order tree.
            // Forward planning appends in position order, and backward planning inserts at the
            // front. The list is emptied when Einplanen fails.
            get { return this.ressourcenBelegungen; }
        }

        /// <summary>
        /// HashTable in der ArbeitgangID und FLPosID für schnellen Zugriff gecacht werden
        /// </summary>
        Dictionary<int, FertigungsauftragPosition> ht_Positionen = new Dictionary<int, FertigungsauftragPosition>();

        /// <summary>
        /// Key: TechposmatzuordnungID, Value: KalkAGGrundlagenID
        /// </summary>
        Dictionary<int, int> ht_AGGrundlagenIDs = new Dictionary<int, int>();

        /// <summary>
        /// Key: TechnologieID, Value: KalkBGGrundlagenID
        /// </summary>
        Dictionary<int, int> ht_BGGrundlagenIDs = new Dictionary<int, int>();

        /// <summary>
        /// Key: ArtikelID, Value: Hashtable mit Key = LagerorteID (0 für Gesamtlagerbestand) und Value = LagerInfo_global im jew Lagerort
        /// </summary>
        Dictionary<int, Dictionary<int, LagerInfo>> ht_Lagerinfo = new Dictionary<int, Dictionary<int, LagerInfo>>();

        /// <summary>
        /// Key: TechPosID, Value: Dauer der FL-Lieferung in Minuten
        /// </summary>
        Dictionary<int, int> ht_FLDauerInMin = new Dictionary<int, int>();

        /// <summary>
        /// Key: MatZuordnungBase, Value: Lieferzeit in Minuten
        /// </summary>
        Dictionary<int, int> ht_LieferInMin = new Dictionary<int, int>();

        /// <summary>
        /// ID der Artikelposition <--> kalkulierte Mindestlaufzeit des Artikels bei der Einplanung
        /// </summary>
        private ArrayList techPosStartzeiten = new ArrayList();

        /// <summary>
        /// ArrayList von ZeitBedingungen, die bei der Einplanung berücksichtigt werden sollen. 
        /// Bisher: VWT.
        /// </summary>
        private ArrayList zeitBedingungen = new ArrayList();

        /// <summary>
        /// Alte Ressourcenbelegungen sollen genutzt oder ignoriert werden
        /// </summary>
        private TechPosRessourcenBelegungZuordnung alteTechPosRBZ = null;
        /// <summary>
        /// When true, GetRessourcen takes the resource IDs from alteTechPosRBZ for a position that
        /// was booked before, instead of resolving resources anew. UnterauftragEinplanen overwrites
        /// this with the parent's value, so the false passed to a nested planner's constructor does
        /// not last.
        /// </summary>
        private bool alteRessourcenBelegungNutzen = true;

        /// <summary>
        /// Gibt an, ob beim letzten Terminierungsdurchlauf evtl. neue Belegungen entstanden sind.
        /// </summary>
        private bool bRBneu = false;

        /// <summary>
        /// Gibt an, ob beim letzten Terminierungsdurchlauf evtl. alte (neuverplante) Belegungen entstanden sind.
        /// </summary>
        private bool bRBalt = false;

        #endregion //Variablen

        #region Konstruktor

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="auftrag">einzuplanender Fertigungsauftrag</param>
        public Einplaner(ref Fertigungsauftrag auftrag, Planungstyp planTyp, Materialplanungstyp matTyp, DateTime startORend, bool suppressUndoRedoReset, bool unteraufträgeTerminieren, bool dispositionAktualisieren, bool alteRessourcenBelegungNutzen)
		{
			// A null order stops the constructor before any field is set, so every later method
			// can rely on auftrag being set.
			if (auftrag == null)
				throw new System.NullReferenceException(Sprachtools.Translate("Der einzuplanende Fertigungsauftrag muss initialisiert sein!"));
			this.auftrag = auftrag;
            // Only Arbeitsgang and Technologie positions are indexed. FindFapbyTechPosID reads
            // only this map and throws for any TechPosID not put in here.
            ArrayList types = new ArrayList();
            types.Add(FAPositionsTyp.Arbeitsgang);
            types.Add(FAPositionsTyp.Technologie);
            ArrayList atechpos = auftrag.GetAllePositionen(types);
            foreach (FertigungsauftragPosition fapos in atechpos)
            {
                // When two positions share a TechPosID, the first one returned by
                // GetAllePositionen is kept and later ones are ignored.
                if (!ht_Positionen.ContainsKey(fapos.TechPosID))
                    ht_Positionen.Add(fapos.TechPosID, fapos);
            }
            
            // planTyp decides how startORend is read: as the order start for vorwärts, and as the
            // order end for rückwärts.
            this.planTyp = planTyp;
            this.matTyp = matTyp;
			
			// For forward planning this value also sets the lower bound for setup starts, and it
			// is the reference used to detect a start in the past.
			this.startOrEnd = startORend;
            this.suppressUndoRedoReset = suppressUndoRedoReset;

            // When true, every own-production assembly of a position has its sub-order planned by
            // a nested Einplaner during this run.
            this.unteraufträgeTerminieren = unteraufträgeTerminieren;

            // When true, AutoDispo.UpdateDisposition is called for each position with the time the
            // position starts.
            this.dispositionAktualisieren = dispositionAktualisieren;

            this.alteRessourcenBelegungNutzen = alteRessourcenBelegungNutzen;
		}

        /// <summary>
        /// Einplanung starten, mit Progessanzeige
        /// </summary>
        public bool EinplanungStarten()
        {
            // The dialog cannot be cancelled. It is closed in Einplanen's finally block, whether
            // planning succeeds or fails.
            ProgressDialog3 pd = new ProgressDialog3();
            pd.SetText(Sprachtools.Translate("{0} wird eingeplant!", auftrag.ToString()));
            pd.ShowCancelButton = false;
            pd.Show(ZephirBaseForm4.MainWindow);

            // Runs synchronously on the calling thread and returns false when planning failed and
            // the transaction was rolled back.
            return Einplanen(pd);
        }

        #endregion //Konstruktor

        #region Methoden

        /// <summary>
        /// Einplanung Starten
        /// </summary>
        private bool Einplanen(ProgressDialog3 pd)
        {
            // Every exception is caught below, shown through ZephirEvents.Notification and turned
            // into false, so callers only learn the outcome from this flag.
            bool success = true;
            
            try
            {
                // The static caches are switched on before the transaction begins and switched off
                // in finally, so they are never left on after a run.
                DBCache(true);

                // in einer Transaktion arbeiten
                User.Current.Datenbankverbindung.BeginTransaction();

                //*** prüfen, ob sich der Auftrag in dem richtigen Status befindet am Anfang
                if (auftrag.Status != FertigungsauftragStatus.Erstellt &&
                    auftrag.Status != FertigungsauftragStatus.Ausgesteuert &&
                    auftrag.Status != FertigungsauftragStatus.Disponiert &&
                    auftrag.Status != FertigungsauftragStatus.Terminiert)
                    throw new System.ApplicationException(Sprachtools.Translate("Der Status des Fertigungsauftrages muss erstellt sein um ihn terminieren zu können!"));

                // fa_start and fa_ende become the order's overall window. One of them is the given
                // startOrEnd, and the other is the result of the planning direction.
                DateTime fa_start;
                DateTime fa_ende = DateTime.MinValue;
                // Collects notes from sub-order status checks and material planning. It is shown
                // in an event log window only if non-empty and only after a successful commit.
                string messages = "";

                // Sub-order IDs are gathered recursively first, and the order's own ID is added
                // last. All of them have their old bookings loaded and deleted as one set.
                List<int> termUnteraufträgeIDs = new List<int>();
                if (this.unteraufträgeTerminieren)
                    GetTerminierbareUnteraufträge(this.auftrag.ID, termUnteraufträgeIDs, 0);
                termUnteraufträgeIDs.Add(this.auftrag.ID);
                int[] idarr = termUnteraufträgeIDs.ToArray();

                /*
                 * Belegungen rausladen bzw. zuordnen, in alte (technologiePositionen->Belegung) und
                 * neue (dieser Terminierungsvorgang) aufsplitten
                 */
                ArrayList belegungen = new ArrayList();
                // The old bookings are loaded before they are deleted. This lets alteTechPosRBZ
                // still supply their resources, colour and dates to this run, and the deletes
                // below only take effect if the transaction commits.
                foreach(int id in idarr)
                    belegungen.AddRange(Ressourcenbelegung.LoadRessourcenbelegungen(id));
                // This assignment is handed down to every nested sub-order planner as well, so old
                // bookings of the whole tree are available at any depth.
                this.alteTechPosRBZ = new TechPosRessourcenBelegungZuordnung(belegungen);



                // evtl. alte Ressourcenbelegungen löschen
                Ressourcenbelegung.DeleteTerminierung(idarr);
                // und Zeitzuweisungen auch
                TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(idarr);


                // In forward planning the given time is the start, and the end is the latest
                // running point reached after the last position.
                if (this.planTyp == Planungstyp.vorwärts)
                {
                    fa_start = this.startOrEnd;

                    // VorwärtsEinplanen returns false only when the user declines to plan from a
                    // start in the past. Throwing here sends control to the catch, which rolls
                    // back the deletes above.
                    if (this.VorwärtsEinplanen(pd, ref messages, ref fa_ende) == false)
                    {
                        throw new System.Exception(Sprachtools.Translate("Abbruch durch Nutzer!!"));
                    }
                    // FruehestensFertigAm is always updated. The wish dates below are overwritten
                    // unless coarse scheduling is enabled in the setup and this order is already
                    // coarse-scheduled.
                    this.auftrag.FruehestensFertigAm = fa_ende;

                    if (!PPSEinrichtung.GetEinrichtung().GrobTerminierung || !this.auftrag.Grobterminiert)                        
                    {
                        auftrag.WunschFertig = fa_ende;
                        auftrag.WunschStart = fa_start;
                    }                    
                    
                }
                else // rückwärtsterminierung
                {
                    //Bei der Rückwärtstermienierung werden ist man nicht primär an der Fertigstellung interessiert, sondern der Start ist wichtigter
                    fa_ende = this.startOrEnd; 

                    // RückwärtsEinplanen returns the earliest running point reached over all
                    // positions, which becomes the latest possible start.
                    fa_start = this.RückwärtsEinplanen(pd, ref messages);
                    this.auftrag.SpaetestensBeginnAm = fa_start;
                    if (!PPSEinrichtung.GetEinrichtung().GrobTerminierung || !this.auftrag.Grobterminiert)
                    {
                        auftrag.WunschStart = fa_start;
                        auftrag.WunschFertig = fa_ende;
                    }
                    
                }


				// Set before the status change and the empty-result question, so it is true even
				// if the user then chooses to unschedule.
				this.exaktdurchlaufen = true;

				//*** Statuswechsel von erstellt -> terminiert oder Disponiert -> terminiert
				//	vorgelagert ausgesteuert -> terminiert oder terminiert -> terminiert nicht notwendig, das der Auftrag fortgeschriebn wird

                //***Einplanung erfolgreich, jetzt neuen Status setzen
                if (auftrag.Status == FertigungsauftragStatus.Ausgesteuert)
                    FAStatiChanger.Ausgesteuert2Terminiert(auftrag);
                else if (auftrag.Status == FertigungsauftragStatus.Erstellt)
                    FAStatiChanger.Erstellt2Terminiert(auftrag);

                // No booking at all means no position had setup or runtime with resources.
                // Answering No unschedules the order inside the same transaction, which is still
                // committed below.
                if (this.ressourcenBelegungen.Count == 0 &&
                    MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Der Terminierung stehen keine Werte bereit (Rüst-/Durchlaufzeiten)!\nSoll trotzdem terminiert werden?"),
                    Sprachtools.S_Achtung, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    Ausplaner.Ausplanen(false, this.auftrag);
                }
                // Belegungszeiten an Fertigungsauftrag anpassen
                foreach (Ressourcenbelegung rbelegung in this.ressourcenBelegungen)
                {
                    // Only the main order's bookings get its window here. Bookings of sub-orders
                    // in the shared list got their own window in UnterauftragEinplanen. Both dates
                    // are cut to the day.
                    if (rbelegung.FeAuID == this.auftrag.ID)
                    {
                        rbelegung.Fa_dateVon = fa_start.Date;
                        rbelegung.Fa_dateBis = fa_ende.Date;
                    }
                }

                // die Transaktion kann beendet werden
                User.Current.Datenbankverbindung.Commit();

                // Notes are shown after commit, so they never accompany a rolled-back run.
                if (messages != string.Empty)
                {
                    using (EventLogWindow elw = new EventLogWindow(messages, Sprachtools.Translate("Terminierung - Meldungen")))
                        elw.ShowDialog(ZephirBaseForm4.MainWindow);
                }
            }
			catch (Exception ex)
			{
                //Meldung anzeigen
                ZephirEvents.Notification(ex);
                
                // The booking list is emptied so RessourcenBelegungen does not expose bookings
                // whose database rows were rolled back.
                this.ressourcenBelegungen.Clear();
                User.Current.Datenbankverbindung.Rollback();
                success = false;
            }
            finally
            {
                // Caches are turned off even after an exception. The dialog is closed without
                // showing a result state.
                Einplaner.DBCache(false);
                if (pd != null)
                    pd.CloseDialog(false);
            }

            return success;
		}

        /// <summary>
        /// Collects sub-order IDs depth-first into ids. For the parent order's technology, it joins
        /// material assignments marked as own production (beigenfertigung = 1) to orders of the
        /// child technology that are in one of the four statuses Einplanen accepts. The match
        /// between parent and child orders goes through technology IDs only.
        /// </summary>
        private void GetTerminierbareUnteraufträge(int parentfaid,List<int> ids, int reccount)
        {
            List<int> UnteraufIds = new List<int>();
            // Both integer values are put into the SQL text directly. The status list is built
            // from the same four FertigungsauftragStatus values that the status check in Einplanen
            // allows.
            string sqlstr = "SELECT f.auftragid " +
                "FROM fertigungsauftrag faparent " +
                "   JOIN techposmatzuordnung tpmz ON tpmz.obertechnologieid = faparent.technologieid AND tpmz.beigenfertigung = 1 " +
                "   JOIN fertigungsauftrag f ON f.technologieid = tpmz.technologieid AND f.estatus in (" + ((int)FertigungsauftragStatus.Erstellt).ToString() + "," +
                                                                                                            ((int)FertigungsauftragStatus.Ausgesteuert).ToString() + "," +
                                                                                                            ((int)FertigungsauftragStatus.Disponiert).ToString() + "," +
                                                                                                            ((int)FertigungsauftragStatus.Terminiert).ToString() + ") " +
                "WHERE faparent.auftragid = " + parentfaid.ToString();

            using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstr))
            {
                while (reader.Read())
                {
                    UnteraufIds.Add(reader.GetInt32("auftragid"));
                }
            }
            // An order without matching children ends this branch of the recursion.
            if (UnteraufIds.Count == 0)
                return;

            // Children are added before their own children are searched, so the list runs
            // parent-level first within each branch.
            ids.AddRange(UnteraufIds);
            // Limits depth to guard against cycles. The root call passes 0, so children found at
            // depth 50 are still added but not searched further.
            if (reccount < 50) // Sicherheit gegen zyklische Zuordnungen
            {
                foreach (int fid in UnteraufIds)
                    GetTerminierbareUnteraufträge(fid, ids, reccount+1);
            }
        }

        /// <summary>
        /// Einplanung eines Unterauftrages starten
        /// </summary>
		private DateTime UnterauftragEinplanen(ProgressDialog3 pd, ref string messages, TechPosRessourcenBelegungZuordnung alteTechPosRBZ, bool alteRessourcenBelegungNutzen)
        {
            //***prüfen, ob sich der Auftrag in dem richtigen Status befindet am Anfang
            if (auftrag.Status != FertigungsauftragStatus.Erstellt &&
                auftrag.Status != FertigungsauftragStatus.Ausgesteuert &&
                auftrag.Status != FertigungsauftragStatus.Disponiert &&
                auftrag.Status != FertigungsauftragStatus.Terminiert)
            {
                // A sub-order in the wrong status is reported and not planned, and its existing
                // bookings are left unchanged.
                messages += Sprachtools.Translate("{0} konnte nicht terminiert werden (falscher Status).\r\n", auftrag.VolleNummer);
                // A sub-order in the wrong status is only reported in the messages. The parent
                // then uses startOrEnd as that sub-order's result.
                return this.startOrEnd;
            }

            try
            {
                // If the order cannot enter edit mode, the reason is added to messages and the
                // exception is rethrown. It reaches the parent's planning catch, which wraps it
                // and makes Einplanen roll back the whole run.
                this.auftrag.QueryEditmode();
            }
            catch (System.ApplicationException ex)
            {
                messages += ex.Message;
                throw;
            }

            // The try/finally starts only after edit mode was entered, so LeaveEditmode is never
            // called for an order whose QueryEditmode failed.
            try
            {

                DateTime fa_start;
                DateTime fa_ende = DateTime.MinValue;

                // Deletes this sub-order's own planning data again by its ID, so the pass starts
                // from an empty plan even for orders that were not in the top-level deletion set.
                TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(this.auftrag.ID);
                Ressourcenbelegung.DeleteTerminierung(this.auftrag.ID);

                // Taking over the top-level run's old-booking assignment lets this sub-order's
                // positions reuse their previous resources and colour, if the parent allows it.
                this.alteTechPosRBZ = alteTechPosRBZ;
                this.alteRessourcenBelegungNutzen = alteRessourcenBelegungNutzen;

                if (this.planTyp == Planungstyp.vorwärts)
                {
                    fa_start = this.startOrEnd;

                    // Forward planning of a sub-order fails only if the user declines a start in
                    // the past. The plain exception here aborts the parent's run.
                    if (this.VorwärtsEinplanen(pd, ref messages, ref fa_ende) == false)
                        throw new Exception();

                    this.auftrag.FruehestensFertigAm = fa_ende;
                    auftrag.WunschStart = fa_start;
                    // For a forward-planned sub-order, the latest start is set equal to the
                    // planned start.
                    this.auftrag.SpaetestensBeginnAm = fa_start;
                }
                else // rückwärtsterminierung
                {
                    // Backward: the parent's running point, the start of the parent position's
                    // runtime, becomes this sub-order's required end.
                    fa_ende = this.startOrEnd;

                    fa_start = this.RückwärtsEinplanen(pd, ref messages);
                    this.auftrag.SpaetestensBeginnAm = fa_start;
                    
                    auftrag.WunschFertig = fa_ende;
                    // Backward: the given end is stored as both the wish end and the earliest
                    // finish.
                    auftrag.FruehestensFertigAm = fa_ende;
                }


                this.exaktdurchlaufen = true;

                //*** Statuswechsel von erstellt -> terminiert oder Disponiert -> terminiert
                //	vorgelagert ausgesteuert -> terminiert oder terminiert -> terminiert nicht notwendig, das der Auftrag fortgeschriebn wird

                //***Einplanung erfolgreich, jetzt neuen Status setzen
                if (auftrag.Status == FertigungsauftragStatus.Ausgesteuert)
                    FAStatiChanger.Ausgesteuert2Terminiert(auftrag);
                else if (auftrag.Status == FertigungsauftragStatus.Erstellt)
                    FAStatiChanger.Erstellt2Terminiert(auftrag);



                // Belegungszeiten an Fertigungsauftrag anpassen
                foreach (Ressourcenbelegung rbelegung in this.ressourcenBelegungen)
                {
                    if (rbelegung.FeAuID == auftrag.ID)
                    {
                        rbelegung.Fa_dateVon = fa_start.Date;
                        rbelegung.Fa_dateBis = fa_ende.Date;
                    }
                }

                // Forward returns the end, which the parent uses to delay its position. Backward
                // returns the start, which UnteraufträgeTerminieren does not use.
                return this.planTyp == Planungstyp.vorwärts ? fa_ende : fa_start;
            }
            finally
            {
                this.auftrag.LeaveEditmode();
            }
        }


        #region DBCache

		/// <summary>
		/// Schaltet den erweiterten Datenbankcache ein bzw. aus
		/// </summary>
		public static void DBCache(bool useCache)
		{
			// Each assignment sets a static flag, so while it is on, caching applies to every user
			// of these classes in the process, not only to this planner.
			ZeitPlanungObjekt.CacheDataFromDB_ZeitmodellCollection = useCache;
			Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = useCache;
			Betriebskalendar.CacheDataFromDB_GetBetriebskalender = useCache;
			Abweichung.CacheDataFromDB_Abweichungen = useCache;
			PersonalModul.Personal.CacheDataFromDB = useCache;
			PersonalModul.Leiharbeiter.Leiharbeiter.CacheDataFromDB = useCache;
		}

        #endregion

        #region Abhängigkeiten
        /// <summary>
        /// Reuses the colour of the old bookings unless it is white. Otherwise it draws random
        /// light colours until one passes the filter.
        /// </summary>
        private Color GetFarbe()
        {
            if (this.alteTechPosRBZ != null && this.alteTechPosRBZ.Farbe != Color.White)
                return this.alteTechPosRBZ.Farbe;
            else
            {
                Color c = FarbFactory.CreateHelleFarbe();
                // Because && binds tighter than ||, a colour is rejected when all three channels
                // are below 144, 128 and 176, or when the sum is below 384. For example
                // (200,100,100) sums to 400 with R above 144 and is kept, while (150,120,100) sums
                // to 370 and is drawn again.
                while (c.R < 144 && c.G < 128 && c.B < 176 || c.R + c.G + c.B < 384)
                    c = FarbFactory.CreateHelleFarbe();
                return c;
            }
        }

        #endregion
		
		#region Auftragung

        /// <summary>
        /// Walks the positions from last to first, moving a running point backward from the order
        /// end. Each position gets its runtime booking placed to end at the point, and its setup
        /// placed to end where the runtime starts. Time conditions from later positions can pull a
        /// position earlier. Material planning runs afterwards, when every position's start is
        /// known.
        /// </summary>
        private DateTime RückwärtsEinplanen(ProgressDialog3 pd, ref string messages)
        {
			// Lowered to the earliest running point after each position, so it ends as the overall
			// start of the order.
			DateTime möglicherStart = this.startOrEnd;
            if (!this.suppressUndoRedoReset)
                UndoRedoLog.ResetAll();

            // tech is stored in a field because the conditions checks and the material pass after
            // the loop read it.
            this.tech = (Technologien.Technologie)this.auftrag.Technologie;

			// One colour is used for every booking of this order.
			Color farbe = this.GetFarbe();
            // Counts saved bookings, not positions. While it is zero, each position begins again
            // from the order end.
            int num_techPos = 0;

            if(pd != null)
                pd.SetMaximum(this.tech.Positioncollection.Count);

            // Keeps the first TerminierterArbeitsgang saved per position ID. The material pass
            // after the loop uses its start as the date by which the material is needed.
            Dictionary<int,TerminierterArbeitsgang> dict_tpID_TArbgng = new Dictionary<int,TerminierterArbeitsgang>();
            try
            {
                TechnologiePosition techPos = null;
                // The running point. After a position is planned it holds that position's start,
                // which becomes the end for the position planned next, its predecessor.
                DateTime dtLaufend = new System.DateTime();

                // Set when a setup could not end where planned. The same position is then repeated
                // with dateVerteilung as its end.
                bool bNachVeteilung = false;
                DateTime dateVerteilung = new System.DateTime();

                // In this direction it holds the position's Wartezeit, which is subtracted after
                // the position is booked, mirroring forward planning where Wartezeit is added
                // before.
                int transportzeit = 0;
                // Reverse order means every position with a higher index is already planned when a
                // position is processed.
                for (int i = this.tech.Positioncollection.Count - 1; i >= 0 ; i--)
                {
                    techPos = this.tech.Positioncollection[i];
                    Arbeitsgang arbeitsgang = techPos.Arbeitsgang;

                    bool hatvorgerdneteZeitbedingung = false;
                    
                    // A repeated position resumes at the moved end. Transport time and time
                    // conditions are not applied again, because the checks below skip them while
                    // the flag is set.
                    if (bNachVeteilung == true)
                    {
                        dtLaufend = dateVerteilung;
                    }
                    else if (num_techPos == 0)
                    {
                        dtLaufend = this.startOrEnd;
                    }
                    else
                    {
                        // Pairs each condition, on an already planned later position, that refers
                        // to this position with every ZeitBedingung recorded for that later
                        // position.
                        ArrayList zugeordneteBedingungen = new ArrayList();
                        for (int j = this.tech.Positioncollection.Count - 1; j > i; j--)
                        {
                            TechnologiePosition twp = this.tech.Positioncollection[j];
                            foreach (BedingungPosition bp in twp.BedingungCollection)
                            {
                                if (bp.PositionID == techPos.PosID)
                                {
                                    foreach (ZeitBedingung zeitbedingung in this.zeitBedingungen)
                                    {
                                        if (zeitbedingung.TechPosID == twp.PosID)
                                        {
                                            zugeordneteBedingungen.Add(new DictionaryEntry(zeitbedingung, bp));   
                                        }
                                    }
                                }
                            }

                        }

                        // With conditions, the position's end is the earliest of the candidate
                        // times built below, which can be earlier than the running point.
                        if (zugeordneteBedingungen.Count > 0)
                        {
                            hatvorgerdneteZeitbedingung = true;
                            // Prozesse, die mit zeitbedingungen zusammenhängen, dürfen nicht als unterbrechbar behandelt werden!
                            
                            int laufzeit = 0;
                            // Here the Transportzeit is taken off each candidate. For that reason
                            // the transport subtraction further down is skipped when conditions
                            // were found.
                            int wartezeitmin = 0;
                            if (techPos.CanEigenleistung)
                            {
                                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Wert != 0)
                                    wartezeitmin = (int)techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert;

                                // Runtime is the TPMax per-unit time in minutes times the position
                                // quantity. For example 2.5 minutes and a quantity of 40 give 100
                                // minutes.
                                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax != null && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Wert != 0)
                                    laufzeit = (int)(techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert * Planung.Kapazitätsplanung.Einplanung.Einplaner.MengeBestimmen(techPos.PosID,auftrag));

                            }
                            else if (techPos.CanFremdleistung && techPos.FLTechPos != null)
                            {
                                // Positions without own work but with an external service use the
                                // external lead time as their runtime.
                                laufzeit = GetFLDauerInMin(techPos, this.auftrag,false);

                            }
                            ArrayList _sorter = new ArrayList();
                            foreach (DictionaryEntry de in zugeordneteBedingungen)
                            {
                                DateTime dt = ((ZeitBedingung)de.Key).Zeit;
                                BedingungPosition bedPos = (BedingungPosition)de.Value;

                                int _bedDauer = 0;
                                // Gleichzeitig counts the full runtime, and ProzentFertig only the
                                // part after the given percentage. For example, 200 minutes at 25
                                // percent give 200 × 75 / 100 = 150 minutes. Other condition types
                                // count zero.
                                if (bedPos.BedTyp == BedingungsTyp.Gleichzeitig)
                                {
                                    _bedDauer = laufzeit;
                                }
                                else if (bedPos.BedTyp == BedingungsTyp.ProzentFertig)
                                {
                                    _bedDauer = (int)(laufzeit * (100M - bedPos.BedWertProzent) / 100M);
                                }

                                // Resources are looked up for the condition's duration around the
                                // recorded time, only to build shift capacity for the candidate.
                                ArrayList involvedRessourcen = GetRessourcen(techPos, dt, _bedDauer, Planungstyp.rückwärts, Datenklassen.Bearbeitungstyp.Durchlauf);


                                
                                // Without resources there is no shift calendar, so the candidate
                                // is the recorded time minus transport.
                                if (involvedRessourcen.Count == 0)
                                {
                                    _sorter.Add(dt.AddMinutes(0 - wartezeitmin));
                                }
                                else
                                {
                                    this.skb = new SchichtKapazitätBuilder(involvedRessourcen);

                                    // The candidate is the point reached by running the condition
                                    // duration forward from the recorded time on the resources'
                                    // shifts, minus transport.
                                    _sorter.Add(EndeBestimmen(_bedDauer, dt, skb).AddMinutes(0 - wartezeitmin));
                                }
                            }
                            // The current running point is always a candidate too, so conditions
                            // can only make the end earlier, never later.
                            _sorter.Add(dtLaufend.AddMinutes(0 - wartezeitmin));

                            // Sorted ascending, so the first entry is the earliest. For example,
                            // candidates 10:00 and 12:00 give an end of 10:00.
                            _sorter.Sort(new DateComparer());
                            dtLaufend = (DateTime)_sorter[0];
                        }

                    }


                    Ressourcenbelegung rbelegung_Rüstung = null;
                    Ressourcenbelegung rbelegung_Durchlauf = null;
                    // Nur wenn der AG auch Maschinen hat (bzw. Eigene Arbeitsleistung verursacht), muss er einen Terminierungspunkt haben
                    if (techPos.CanEigenleistung && (!bNachVeteilung) && (!hatvorgerdneteZeitbedingung) &&
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Wert != 0)
                    {
                        // The Transportzeit to the successor is subtracted only on a first pass
                        // without conditions. Condition candidates already include it, and a
                        // repeat already starts from the moved end.
                        dtLaufend = dtLaufend.AddMinutes(0-(int)techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert);
                    }
                    // The position's end after transport, used as the end of its
                    // TerminierterArbeitsgang.
                    DateTime endedatum = dtLaufend;

                    // A pure external-service position has no bookings. Its lead time moves the
                    // running point back, so its TerminierterArbeitsgang spans the external
                    // period.
                    if (!techPos.CanEigenleistung && techPos.CanFremdleistung && techPos.FLTechPos != null)
                    {
                        int fldauer = GetFLDauerInMin(techPos, this.auftrag,false);
                        dtLaufend = dtLaufend.AddMinutes(0-fldauer);
                    }

                    bNachVeteilung = false;

                    #region Belegungen für die Technologieposition erstellen falls erforderlich

                    // The runtime is booked first because, going backward, it is the later part of
                    // the position. The setup is then placed to end where the runtime starts.
                    if (
                        techPos.CanEigenleistung && 
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax != null && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Wert != 0)
                    {
                        // Minutes from TPMax times the position quantity from MengeBestimmen,
                        // which throws if the order has no matching position.
                        int dauer_in_minuten = (int)(techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert * Planung.Kapazitätsplanung.Einplanung.Einplaner.MengeBestimmen(techPos.PosID,auftrag));
                        
                        // erstmal alle benötigte Ressourcen für eine Technologieposition einholen

                        ArrayList involvedRessourcen = GetRessourcen(techPos, dtLaufend, dauer_in_minuten, Planungstyp.rückwärts, Datenklassen.Bearbeitungstyp.Durchlauf);
                        
                        // wenn alle Ressourcen gefunden wurden, erstmal Belegungsobjekt erstellen
                        if (involvedRessourcen.Count > 0)
                        {
                            rbelegung_Durchlauf = null;
                            {
                                // The booking object gets the order's type and status together
                                // with the planned minutes. Its dates are set only after
                                // StartBestimmen has placed it.
                                rbelegung_Durchlauf = new Ressourcenbelegung(this.auftrag.ID, techPos.PosID, farbe, Datenklassen.Bearbeitungstyp.Durchlauf, this.auftrag.Fertigungsauftragtyp, this.auftrag.Status, dauer_in_minuten);

                                rbelegung_Durchlauf.InvolvedRessourcen = new System.Collections.ArrayList();
                                foreach (IRessourcenInterface rs in involvedRessourcen)
                                {
                                    rbelegung_Durchlauf.InvolvedRessourcen.Add(rs.RessourcenHeaderID);
                                    rbelegung_Durchlauf.Balkenbezeichnung = BalkenBezeichnungBauen (techPos, false);
                                }
                                rbelegung_Durchlauf.Labelbezeichnung = LabelBezeichnungBauen(techPos, false);
                            }

                            this.skb = new SchichtKapazitätBuilder(involvedRessourcen);

                            // StartBestimmen steps back over the resources' shifts and existing
                            // bookings. On a collision it also moves dtLaufend back to the
                            // colliding booking's start, so DateBis receives the adjusted end.
                            rbelegung_Durchlauf.DateVon = StartBestimmen(this.auftrag, dauer_in_minuten, ref dtLaufend, this.skb, techPos, Datenklassen.Bearbeitungstyp.Durchlauf, rbelegung_Durchlauf.InvolvedRessourcen, false);
                            rbelegung_Durchlauf.DateBis = dtLaufend;
                            // Saved at once inside the transaction, so later positions and nested
                            // sub-orders see this booking as an occupation when they check for
                            // collisions.
                            rbelegung_Durchlauf.Save();
                            this.bRBneu = true;
                            num_techPos++;
                            // The setup, planned next, must end where this runtime begins.
                            dtLaufend = rbelegung_Durchlauf.DateVon;
                        }
                        else
                        {
                            // trotzdem die Maschinenlaufzeit dazuaddieren
                            dtLaufend = dtLaufend.AddMinutes(0 - dauer_in_minuten);
                        }
                    }


                    // Remembers the runtime start. The running point is reset to it after the
                    // setup has been handled.
                    DateTime rf = dtLaufend;
                    /*	Rüstung muss fertiggestellt sein */
                    // Technologieposition benötigt Eigenleistung --> Ressourcenbelegungen.

                    if (techPos.CanEigenleistung &&
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null &&
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Wert != 0)
                    {
                        // Setup minutes come from TS alone and are not multiplied by the quantity.
                        int dauer_in_minuten = (int)techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert;

                        // erstmal alle benötigte Ressourcen für eine Technologieposition einholen
                        ArrayList involvedRessourcen = GetRessourcen(techPos, dtLaufend, dauer_in_minuten, Planungstyp.rückwärts, Datenklassen.Bearbeitungstyp.Rüst);

                        if (involvedRessourcen.Count > 0)
                        {
                            rbelegung_Rüstung = null;
                            {
                                rbelegung_Rüstung = new Ressourcenbelegung(this.auftrag.ID, techPos.PosID, farbe, Datenklassen.Bearbeitungstyp.Rüst, this.auftrag.Fertigungsauftragtyp, this.auftrag.Status, dauer_in_minuten);

                                rbelegung_Rüstung.InvolvedRessourcen = new System.Collections.ArrayList();
                                foreach (IRessourcenInterface rs in involvedRessourcen)
                                {
                                    rbelegung_Rüstung.InvolvedRessourcen.Add(rs.RessourcenHeaderID);
                                }

                                rbelegung_Rüstung.Balkenbezeichnung = BalkenBezeichnungBauen(techPos, true);
                                rbelegung_Rüstung.Labelbezeichnung = LabelBezeichnungBauen(techPos, true);
                            }
                            this.skb = new SchichtKapazitätBuilder(involvedRessourcen);

                            DateTime dt = dtLaufend;
                            // A collision makes StartBestimmen move dtLaufend earlier. Comparing
                            // it with dt below detects that the setup could not end at the runtime
                            // start.
                            rbelegung_Rüstung.DateVon = StartBestimmen(this.auftrag, dauer_in_minuten, ref dtLaufend, this.skb, techPos, Datenklassen.Bearbeitungstyp.Rüst, rbelegung_Rüstung.InvolvedRessourcen, false);
						
                            // A moved setup end means the runtime must be moved as well. i++
                            // cancels the loop's i--, so the same position runs again with
                            // dateVerteilung as its end, after both bookings are deleted. For
                            // example, if the runtime starts at 10:00 and the setup had to end at
                            // 8:00, the position is redone with its end at 8:00.
                            if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax != null && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Wert != 0 )
                            {
                                if (dt != dtLaufend)
                                {
                                    // bei unterbrechbaren Prozessen darf der rtsp nicht verändert werden! deswegen muss der DURCHLAUFsprocess neu geplant werden
                                    i++; //-> gleicher Prozess an gleicher Stelle

                                    bNachVeteilung = true;
                                    dateVerteilung = dtLaufend;

                                    rbelegung_Rüstung.Delete();
                                    if (rbelegung_Durchlauf != null)
                                        rbelegung_Durchlauf.Delete();
                                    continue;
                                }
                            }

                            // The end may already have been moved earlier by StartBestimmen
                            // through the ref argument.
                            rbelegung_Rüstung.DateBis = dtLaufend;
                            rbelegung_Rüstung.Save();
                            this.bRBneu = true;
                            num_techPos++;
                        }
                        else
                        {
                            // trotzdem die Rüstzeit dazuaddieren
                            dtLaufend = dtLaufend.AddMinutes(0 - dauer_in_minuten);
                        }
                    }

                    #endregion

                    // Resets the running point to the runtime start. Sub-orders and the
                    // predecessor position are therefore planned against the runtime start, not
                    // the setup start.
                    dtLaufend = rf;

				    #region Fremdleistung

                    // wenn für die aktuelle Technologieposition Unteraufträge existieren, müssen diese ebenfalls terminiert werden
                    if (this.unteraufträgeTerminieren)
                        this.UnteraufträgeTerminieren(pd, techPos, ref dtLaufend, ref messages);

				    #endregion //Fremdleistung 

                    #region Bestimmung der evtl. vorhandenen Wartezeit

                    // Wartezeit belongs before the position in time, so here it is subtracted
                    // after the position has been booked.
                    if (techPos.CanEigenleistung &&
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null &&
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Wert != 0)
                    {
                        transportzeit = (int)techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert;
                    }
                    else
                    {
                        // falls keine Wartezeit, soll ein leerer Wert gewährleistet sein
                        transportzeit = 0;
                    }
                    #endregion

                    // The position's start before the wait is taken off. It becomes the start of
                    // its TerminierterArbeitsgang and the disposition date.
                    DateTime dtLaufendLieferung = dtLaufend;

                    dtLaufend = dtLaufend.AddMinutes(0 - transportzeit);



                    // gefundene Ressourcen in Datenbank sichern
                    if (rbelegung_Durchlauf != null)
                        this.ressourcenBelegungen.Insert(0, rbelegung_Durchlauf);
                    if (rbelegung_Rüstung != null)
                        this.ressourcenBelegungen.Insert(0, rbelegung_Rüstung);

                    // FindFapbyTechPosID throws when the position is not in the order's map, which
                    // aborts the whole run.
                    TerminierterArbeitsgang tarbgng = new TerminierterArbeitsgang(this.auftrag.ID,
                        this.FindFapbyTechPosID(techPos.ID).ID,
                        dtLaufendLieferung, endedatum);
                    tarbgng.Save();
                    // A repeated position jumps back to the loop head before reaching this point,
                    // so only its final pass records a TerminierterArbeitsgang.
                    if (!dict_tpID_TArbgng.ContainsKey(techPos.ID)) dict_tpID_TArbgng.Add(techPos.ID, tarbgng);

                    if (dispositionAktualisieren)
                        AutoDispo.UpdateDisposition(techPos, auftrag.ID, dtLaufendLieferung);



                    // wenn die Technologieposition Zeitbedingungen hat, organisieren
                    if (techPos.BedingungCollection.Count > 0)
                    {
                        ZeitBedingung zb = new ZeitBedingung();
                        zb.TechPosID = techPos.ID;
                        zb.Zeit = dtLaufend;
                        this.zeitBedingungen.Add(zb);

                        // weil die Terminierung nach hinten geht, muss der Zeitmarker, den man hinterglässt, am Ende des aktuellen Arbeitsgangs sein.
                        dtLaufend = this.startOrEnd;
                    }



                    // The static pool list of RessourcenAuflöser is emptied after every position,
                    // so the next position's pool resolution starts empty.
                    RessourcenAuflöser.maschinen_aus_pools.Clear();

                    // Keeps the earliest running point of all positions as the overall start.
                    if (möglicherStart > dtLaufend) möglicherStart = dtLaufend;

                    if (pd != null)
                        pd.Increment(1);

                }
            }
			catch (DatabaseLibrary.Base.ZephirDuplicateEntryException ex)
			{
				// A duplicate-key error while saving is reported as the order being already
				// planned. The original exception is kept as the inner one.
				throw new ZephirDuplicateEntryException(Sprachtools.Translate("Der einzuplanende Auftrag ist bereits eingeplant!"), ex);
			}
			catch (Exception ex)
			{
				// Any other error is thrown again with its message only. Einplanen's catch then
				// reports it and rolls back.
				throw new Exception(ex.Message);
			}

            // Runs only after the loop, because each position's start is needed as the date by
            // which its material must be available.
            if ((int)this.matTyp != (int)Materialplanungstyp.aus) //Planung von Material hat erst Sinn, wenn alle Zeiten der AGs bekannt sind
            {
                for (int i = 0; i < this.tech.Positioncollection.Count; i++)
                {
                    TechnologiePosition techPos = this.tech.Positioncollection[i];

                    //Rüsten + Durchlaufzeiten eines AGs sind zusammengefasst (!)
                    if (techPos.CanEigenleistung &&  dict_tpID_TArbgng.ContainsKey(techPos.ID))
                    {
                        TerminierterArbeitsgang termArbgang = dict_tpID_TArbgng[techPos.ID];
                        MaterialplanungRückwärts(techPos, termArbgang.Start, ref messages);
                    }
                }
            }
            

			// The earliest running point reached, which Einplanen stores as the latest start.
			return möglicherStart;
		}

		/// <summary>
		/// Walks the positions first to last, moving a running point forward from the order start.
		/// For each position it adds waits, delays from sub-orders and material, places the setup
		/// and then the runtime, and adds transport. It returns false only when the user declines a
		/// start in the past. The order end is returned through enddatm.
		/// </summary>
		private bool VorwärtsEinplanen(ProgressDialog3 pd, ref string messages, ref DateTime enddatm)
		{
            // Starts at the given start and only grows below, so a run with no positions returns
            // the start as the end.
            enddatm = startOrEnd; // evtl. solange Fehlern in der Liefer-/Durchlaufzeit berechnung Einplanung abgebrochen wird
			if (!this.suppressUndoRedoReset)			
                UndoRedoLog.ResetAll();
            // The database server's time is used as "now" for the past-start question and for
            // reusing old bookings.
            DateTime now = User.Current.Datenbankverbindung.GetDateTime();

            this.tech = (Technologien.Technologie)this.auftrag.Technologie;

            Color farbe = this.GetFarbe();
			int num_techPos = 0;


			if(pd != null)
				pd.SetMaximum(this.tech.Positioncollection.Count);

            string errorMessage = "";
            try  
			{
                // A start in the past triggers a question unless the order is already Terminiert
                // and its earliest old booking has begun. In that case the order is taken to be in
                // progress and is replanned without asking.
                if (startOrEnd < now)
                {
                    if (this.auftrag.Status != FertigungsauftragStatus.Terminiert ||
                        alteTechPosRBZ.GetStartFrühesteRessourcenBelegung() > now)
                    {
                        // Returning false here makes Einplanen throw and roll back. Nothing has
                        // been saved yet at this point.
                        if (MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Das Startdatum liegt in der Vergangenheit.\r\n\nMöchten Sie trotzdem fortfahren."), Sprachtools.S_Hinweis, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            return false;
                    }
                }



                TechnologiePosition techPos = null;

                /*
                 * dtLaufend merkt sich jeweils den Zeitpunkt, bis zu dem der Prozess dauert.
                 * 
                 */
                bool hatNachVerteilung = false;
                DateTime dateNachVerteilung= new System.DateTime();
                // The running point. After each position it holds the time at which the next
                // position may start.
                DateTime dtLaufend = this.startOrEnd;


                // Here it holds the Transportzeit, which is added after the position's content is
                // finished.
                int transportzeit = 0;
				for (int i = 0; i < this.tech.Positioncollection.Count; i++)
				{
					techPos = this.tech.Positioncollection[i];
                    BedingungenAnalysierenVWT(tech, techPos.PosID);

					Arbeitsgang arbeitsgang = techPos.Arbeitsgang;

                    // Rebuilt for each position, so the catch below prefixes the error with the
                    // position that was being planned.
                    errorMessage = Sprachtools.Translate(
                        "Terminierung abgebrochen, Fehler in {0}, Position {1} ({2} - {3}):\r\n",
                        this.auftrag.VolleNummer,
                        techPos.PositionsNummer,
                        arbeitsgang.Nummer,
                        arbeitsgang.Bezeichnung);

					// A repeated position starts at the moved runtime start. Waits, sub-order
					// delays and material are not added again.
					if (hatNachVerteilung)
					{
						dtLaufend = dateNachVerteilung;
					}
					// Startzeitpunkt aus den Zeitbedingungen vorheriger Arbeitsgänge übernehmen
                    else if (num_techPos != 0 && this.techPosStartzeiten.Count != 0)
					{
                        foreach (TechPosStartzeit tpsz in this.techPosStartzeiten)
						{
							if (tpsz.TechPosID == techPos.PosID)
							{
								tpsz.Zeiten.Sort(new ZeitBedingungComparer());
								dtLaufend = ((ZeitBedingung)tpsz.Zeiten[tpsz.Zeiten.Count - 1]).Zeit;
								break;
							}
						}
					}

                    Ressourcenbelegung rbelegung_Rüstung = null;
                    Ressourcenbelegung rbelegung_Durchlauf = null;

					// Nur wenn der AG auch Maschinen hat (bzw. Eigene Arbeitsleistung verursacht), muss er einen Terminierungspunkt haben
					if (techPos.CanEigenleistung && (!hatNachVerteilung) && 
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null &&
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Wert != 0)
					{
						dtLaufend = dtLaufend.AddMinutes((int)techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert);
						
					}

					// A pure external-service position moves the running point by its external
					// lead time and creates no bookings.
					if (!techPos.CanEigenleistung && techPos.CanFremdleistung && techPos.FLTechPos != null)
					{
						dtLaufend = dtLaufend.AddMinutes(this.GetFLDauerInMin(techPos, this.auftrag, false));
					}

                    // Tracks when the position's content is complete. It starts at the running
                    // point and is moved to each booking's end below.
                    DateTime gewünschterStart = dtLaufend;

                    #region Unteraufträge terminieren
                    // Each sub-order is planned forward from the order start. The running point
                    // moves to the latest sub-order end, so the position cannot start before its
                    // own-production parts exist.
                    if (this.unteraufträgeTerminieren)
                        this.UnteraufträgeTerminieren(pd, techPos, ref dtLaufend, ref messages);
                    #endregion

                    // Material planning may move the running point later to when stock, orders or
                    // delivery times can cover the need. It runs only for positions with own work
                    // and not on repeats.
                    if (matTyp != Materialplanungstyp.aus && techPos.CanEigenleistung && (!hatNachVerteilung))
						{
							MaterialplanungVorwärts(techPos, ref dtLaufend, ref messages);
						}


                    hatNachVerteilung = false;

                    // The position's intended start, recorded in its TerminierterArbeitsgang and
                    // in the disposition.
                    DateTime dtLaufendsoll = dtLaufend;

                    #region Rüstung eines Prozesses
                    //Prüfung ob: Zeitobjekt auf True? und ob Zeit > 0
                    if (techPos.CanEigenleistung && 
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null &&
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Wert != 0)
                    {
                        // Stays true for setups in the future. For setups at or before now, the
                        // code below decides whether an old booking is reused or the setup is
                        // planned again.
                        bool neurechnen = true;  // default: ob/wie oft rechnen soll

                        // A setup at or before now is kept as it was if its old booking has
                        // already begun. If the old booking starts in the future, the setup is
                        // replanned from one minute after now. With no old booking, it is planned
                        // normally.
                        if (dtLaufend <= now)
                        {
                            neurechnen = false;  // noch nicht terminierte Rüstzeiten
                            // prüft: RZ schon in den Plan eingetragen  
                            Ressourcenbelegung tpnbelegung_alt = this.alteTechPosRBZ.RessourcenbelegungRüsten(techPos.ID);
                            if (tpnbelegung_alt != null)
                            {
                                if (tpnbelegung_alt.DateVon <= now)
                                {
                                    // A copy of the old booking is saved again, because Einplanen
                                    // deleted the original.
                                    rbelegung_Rüstung = new Ressourcenbelegung(tpnbelegung_alt);
                                    // The running point moves to the old setup's end only if that
                                    // end is later.
                                    if (dtLaufend < rbelegung_Rüstung.DateBis)
                                    {
                                        dtLaufend = rbelegung_Rüstung.DateBis; //gewünschten Start gefunden
                                        dtLaufendsoll = dtLaufend;
                                    }
                                    num_techPos++;
                                    rbelegung_Rüstung.Save();
                                    bRBalt = true;
                                    gewünschterStart = rbelegung_Rüstung.DateBis;
                                }
                                else
                                { // TPos sollte in der Zukunft stattfinden, aber sein RB ragt in die Vergangenheit
                                    // Starting one minute after now keeps the new setup from being
                                    // placed in the past.
                                    dtLaufend = now.AddMinutes(1); // versuche, neu einzuplanen
                                    neurechnen = true;
                                }
                            }
                            else
                            { //kein RB vorhanden -->  TPos neu (ohne RB) in den Plan einrücken (terminieren)
                                neurechnen = true;
                            }
                        }

                        if (neurechnen == true)
                        {
                            // Setup minutes come from TS and are not multiplied by the quantity.
                            int dauer_in_minuten = (int)techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert;

                            // erstmal alle benötigte Ressourcen für eine Technologieposition einholen
                            ArrayList involvedRessourcen = GetRessourcen(techPos, dtLaufend, dauer_in_minuten, Planungstyp.vorwärts, Datenklassen.Bearbeitungstyp.Rüst);

                            // wenn alle Ressourcen gefunden wurden, erstmal Belegungsobjekt erstellen
                            if (involvedRessourcen.Count > 0)
                            {
                                rbelegung_Rüstung = null;
                                rbelegung_Rüstung = new Ressourcenbelegung(this.auftrag.ID, techPos.PosID, farbe, Datenklassen.Bearbeitungstyp.Rüst, this.auftrag.Fertigungsauftragtyp, this.auftrag.Status, dauer_in_minuten);
                                rbelegung_Rüstung.InvolvedRessourcen = new System.Collections.ArrayList();
                                foreach (IRessourcenInterface rs in involvedRessourcen)
                                    rbelegung_Rüstung.InvolvedRessourcen.Add(rs.RessourcenHeaderID);


                                rbelegung_Rüstung.Balkenbezeichnung = BalkenBezeichnungBauen(techPos, true);
                                rbelegung_Rüstung.Labelbezeichnung = LabelBezeichnungBauen(techPos, true);

                                this.skb = new SchichtKapazitätBuilder(involvedRessourcen);

                                DateTime rüstStart;
                                // At the very start the setup begins at the running point.
                                // Otherwise StartBestimmen goes back over the shifts from the
                                // running point, so the setup is meant to end where the previous
                                // position's output arrives. For example, a 30-minute setup with
                                // the running point at 10:00 inside a shift starts at 9:30.
                                if (dtLaufend == startOrEnd)
                                    rüstStart = dtLaufend;
                                else
                                    rüstStart = StartBestimmen(dauer_in_minuten, dtLaufend, this.skb);

                                // The setup start is never placed before the order start, even
                                // when stepping back over shifts reaches earlier.
                                if (rüstStart < startOrEnd) // bei veralteter Terminierung (zB Maschinengruppe)
                                    rüstStart = startOrEnd;

                                // EndeBestimmen moves rüstStart past colliding bookings through
                                // the ref argument, so DateVon is set only after it returns.
                                rbelegung_Rüstung.DateBis = EndeBestimmen(this.auftrag, dauer_in_minuten, ref rüstStart, this.skb, techPos, Datenklassen.Bearbeitungstyp.Rüst, rbelegung_Rüstung.InvolvedRessourcen, this.techPosStartzeiten, false);
                                rbelegung_Rüstung.DateVon = rüstStart;

                                // If the setup ends after the running point, the runtime has to
                                // wait for it. Otherwise the running point stays, because the
                                // setup was placed to finish by then.
                                if (dtLaufend < rbelegung_Rüstung.DateBis)
                                {                                              // Rüstbedingungen: rüsten erst nach Beschickung der Maschine
                                    dtLaufend = rbelegung_Rüstung.DateBis;     // --> muss Maschine/AG-Durchlaufbedingungen verzögern
                                    dtLaufendsoll = dtLaufend;
                                }

                                num_techPos++;
                                rbelegung_Rüstung.Save();
                                bRBneu = true;
                                gewünschterStart = rbelegung_Rüstung.DateBis;
                            }
                            else if (dtLaufend > gewünschterStart)
                                gewünschterStart = dtLaufend.AddMinutes(dauer_in_minuten);
                            else
                                gewünschterStart = gewünschterStart.AddMinutes(dauer_in_minuten);
                        }
                    }
                    #endregion

                    #region Durchlaufzeit eines Prozesses
                    if (techPos.CanEigenleistung && 
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax != null &&
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Wert != 0)
                    {
                        // The runtime's intended start, kept to decide below between a future
                        // runtime and reusing an old booking.
                        DateTime keinverteilt = dtLaufend;

                        // Runtime minutes are TPMax times the position quantity. For example, 1.5
                        // minutes for 80 units gives 120 minutes.
                        int dauer_in_minuten = (int)(techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert * MengeBestimmen(techPos.PosID, auftrag));
                        // erstmal alle benötigte Ressourcen für eine Technologieposition einholen
                        ArrayList involvedRessourcen = GetRessourcen(techPos, dtLaufend, dauer_in_minuten, Planungstyp.vorwärts, Datenklassen.Bearbeitungstyp.Durchlauf);

                        // wenn alle Ressourcen gefunden wurden, erstmal Belegungsobjekt erstellen
                        if (involvedRessourcen.Count > 0)
                        {
                            rbelegung_Durchlauf = null;
                            rbelegung_Durchlauf = new Ressourcenbelegung(this.auftrag.ID, techPos.PosID, farbe, Datenklassen.Bearbeitungstyp.Durchlauf, this.auftrag.Fertigungsauftragtyp, this.auftrag.Status, dauer_in_minuten);
                            rbelegung_Durchlauf.InvolvedRessourcen = new System.Collections.ArrayList();
                            foreach (IRessourcenInterface rs in involvedRessourcen)
                                rbelegung_Durchlauf.InvolvedRessourcen.Add(rs.RessourcenHeaderID);
                            
                            rbelegung_Durchlauf.Balkenbezeichnung = BalkenBezeichnungBauen(techPos, false);
                            rbelegung_Durchlauf.Labelbezeichnung = LabelBezeichnungBauen(techPos, false);

                            this.skb = new SchichtKapazitätBuilder(involvedRessourcen);

                            // The start before EndeBestimmen. A difference afterwards means a
                            // collision moved the runtime later.
                            DateTime dt = dtLaufend;

                            // EndeBestimmen also records start times for positions that depend on
                            // this runtime through time conditions, in techPosStartzeiten.
                            rbelegung_Durchlauf.DateBis = EndeBestimmen(this.auftrag, dauer_in_minuten, ref dtLaufend, this.skb, techPos, 
                                Datenklassen.Bearbeitungstyp.Durchlauf, rbelegung_Durchlauf.InvolvedRessourcen, this.techPosStartzeiten, false);

                            // For a future runtime with a setup, a moved start means the setup no
                            // longer ends right before it. i-- makes the loop repeat this position
                            // from the moved start after both bookings are deleted, and the repeat
                            // places the setup to end at that start.
                            if (keinverteilt > now)
                            {
                                if (techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Wert != 0)
                                {
                                    if (dt != dtLaufend)
                                    {
                                        // bei unterbrechbaren Prozessen darf der Startzeitpunkt nicht verändert werden! deswegen muss der DURCHLAUFsprocess neu geplant werden
                                        i--; //-> gleicher Prozess an gleicher Stelle, Rüsten
                                        hatNachVerteilung = true;
                                        dateNachVerteilung = dtLaufend;

                                        if (rbelegung_Rüstung != null)
                                            rbelegung_Rüstung.Delete();
                                        rbelegung_Durchlauf.Delete();
                                        continue;
                                    }
                                }
                                this.bRBneu = true;
                            }
                            else
                            {
                                // For a runtime at or before now, an existing old booking is kept
                                // in place of the new one, and the running point is set to the old
                                // start.
                                Ressourcenbelegung tpnbelegung_alt = alteTechPosRBZ.RessourcenbelegungDurchlauf(techPos.ID);
                                if (tpnbelegung_alt != null)
                                {
                                    // The new booking was never saved, so Reject discards it. A
                                    // copy of the old booking takes its place and keeps its start.
                                    rbelegung_Durchlauf.Reject();
                                    rbelegung_Durchlauf = new Ressourcenbelegung(tpnbelegung_alt);
                                    dtLaufend = rbelegung_Durchlauf.DateVon;
                                    this.bRBalt = true;
                                }
                                else
                                    this.bRBneu = true;
                            }
                            if (rbelegung_Durchlauf != null)
                            {
                                // The start is set from the running point, which is either the
                                // collision-adjusted start or the old booking's start.
                                rbelegung_Durchlauf.DateVon = dtLaufend;
                                rbelegung_Durchlauf.Save();
                                // The runtime end becomes the content end, from which transport is
                                // added.
                                gewünschterStart = rbelegung_Durchlauf.DateBis;
                                num_techPos++;
                            }
                            else
                                gewünschterStart = gewünschterStart.AddMinutes(dauer_in_minuten);
                        }
                        else if (dtLaufend > gewünschterStart)
                        {
                            // trotzdem die Maschinenlaufzeit dazuaddieren
                            gewünschterStart = dtLaufend.AddMinutes(dauer_in_minuten);
                        }
                        else
                        {
                            gewünschterStart = gewünschterStart.AddMinutes(dauer_in_minuten);
                        }
                    }
                    #endregion

                    #region Transportzeit


                    if (techPos.CanEigenleistung &&
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null &&
                        techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Wert != 0)
                    {
                        transportzeit = (int)techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert;
                    }
                    else
                    {
                        // falls keine Wartezeit, soll ein leerer Wert gewährleistet sein
                        transportzeit = 0;
                    }

                    // From here on the position is complete. Adding transport gives the earliest
                    // start of the next position.
                    DateTime dtLaufendBelieferung = gewünschterStart; //ab hier ist Posinhalt vollständig erfüllt
                    dtLaufend = gewünschterStart.AddMinutes(transportzeit); // minutenweises 

                    #endregion

                    // gefundene Ressourcenbelegungen in Datenbank sichern
                    if (rbelegung_Rüstung != null)
                        this.ressourcenBelegungen.Add(rbelegung_Rüstung);
                    if (rbelegung_Durchlauf != null)
                        this.ressourcenBelegungen.Add(rbelegung_Durchlauf);

                    // The TerminierterArbeitsgang spans from the intended start to the content
                    // end, without transport.
                    TerminierterArbeitsgang tarbgng = new TerminierterArbeitsgang(this.auftrag.ID,
                        this.FindFapbyTechPosID(techPos.ID).ID,
                        dtLaufendsoll, dtLaufendBelieferung);
                    tarbgng.Save();

                    if (dispositionAktualisieren)
                        AutoDispo.UpdateDisposition(techPos, auftrag.ID, dtLaufendsoll);



                    // The static pool list of RessourcenAuflöser is emptied after each position,
                    // so pool members picked here do not affect the next position.
                    RessourcenAuflöser.maschinen_aus_pools.Clear();

					// The end is the latest running point, including the last position's
					// transport.
					if (dtLaufend > enddatm) enddatm = dtLaufend;				// der Endtermin

					if(pd != null)
						pd.Increment(1);
				}
			}
			catch (DatabaseLibrary.Base.ZephirDuplicateEntryException ex)
			{
				// A duplicate-key error while saving is reported as the order being already
				// planned, with the original kept as the inner exception.
				throw new ZephirDuplicateEntryException(Sprachtools.Translate("Der einzuplanende Fertigungsauftrag ist bereits eingeplant!"), ex);
			}
			catch (Exception ex)
			{
                // Any other error is wrapped with the prefix of the failing position, so the
                // notification shows where planning stopped.
                throw new Exception(errorMessage + ex.Message);
			}
            return true;
		}

        /// <summary>
        /// Plans the sub-order of every own-production assembly of the position with a nested
        /// Einplaner that shares this planner's booking list and caches. Forward, the running point
        /// moves to the latest sub-order end. Backward, the running point is passed as each
        /// sub-order's end and is not changed.
        /// </summary>
        private void UnteraufträgeTerminieren(ProgressDialog3 pd, TechnologiePosition techPos, ref DateTime möglStartOrEnde, ref string messages)
        {
            // The dialog is read directly here, so this method needs a dialog. Its bar state is
            // saved so it can be restored after the sub-orders have reset it for their own
            // positions.
            int ussp_max = pd.ProgressBar.Maximum;
            int ussp = pd.ProgressBar.Value;
            foreach (BaugruppenPosition bgp in techPos.BaugruppenCollection)
            {
                if (bgp.CanEigenleistung == true)
                {
                    // Assemblies without a sub-order are skipped, and their positions are planned
                    // without waiting for them.
                    Fertigungsauftrag ufa = this.auftrag.GetUnterAuftrag(bgp.MatZuOrdnungID);
                    if (ufa != null)
                    {
                        // Nested planners always plan their own sub-orders, so the recursion
                        // covers the whole tree. In forward mode every sub-order starts at this
                        // order's start, not at the running point.
                        Einplaner uufaterm = new Einplaner(ref ufa, planTyp, matTyp, planTyp == Planungstyp.vorwärts ? startOrEnd : möglStartOrEnde, this.suppressUndoRedoReset, true,this.dispositionAktualisieren,false);
                        // Sharing the list makes the sub-order's bookings part of the result and
                        // gives them the main order's window check in Einplanen.
                        uufaterm.ressourcenBelegungen = this.ressourcenBelegungen;

                        // Fills the shared BG cache for the assembly's technology before the child
                        // uses that cache. The returned ID itself is not needed here.
                        int kalkAGID = GetKalkAGGrundlagenID(techPos, false);
                        GetBGGrundlagenID(kalkAGID, bgp.TechnologieID);

                        // HashTables übergeben
                        uufaterm.ht_BGGrundlagenIDs = this.ht_BGGrundlagenIDs;
                        uufaterm.ht_AGGrundlagenIDs = this.ht_AGGrundlagenIDs;
                        uufaterm.ht_Lagerinfo       = this.ht_Lagerinfo;
                        uufaterm.ht_FLDauerInMin    = this.ht_FLDauerInMin;
                        uufaterm.ht_LieferInMin     = this.ht_LieferInMin;

                        if(pd != null)
                            pd.ProgressBar.Value = 0;

                        pd.Text = Sprachtools.Translate("{0} wird eingeplant!", ufa.ToString());
                        // The child gets this run's old-booking assignment and reuse flag, which
                        // replace the values from its constructor.
                        DateTime uufa_ende = uufaterm.UnterauftragEinplanen(pd, ref messages, alteTechPosRBZ, alteRessourcenBelegungNutzen);
                        // Forward only: the position may not start before its latest sub-order is
                        // finished.
                        if (this.planTyp == Planungstyp.vorwärts && uufa_ende > möglStartOrEnde) 
                            möglStartOrEnde = uufa_ende;

                        // The flags collect across the tree, so the top-level planner knows
                        // whether any new or reused bookings were made.
                        bRBneu |= uufaterm.bRBneu;
                        bRBalt |= uufaterm.bRBalt;
                    }
                }
            }
            {
                // Restores the main order's text and the saved progress maximum and value.
                pd.Text = Sprachtools.Translate("{0} wird eingeplant!", this.auftrag.ToString());
                pd.ProgressBar.Value = 0;
                pd.ProgressBar.Maximum = ussp_max;
                pd.ProgressBar.Value = ussp;
            }

        }

        /// <summary>
        /// Looks up the assembly costing basis for a technology under the given AG costing basis.
        /// The result is cached per technology ID only, so the first lookup for a technology is
        /// what later calls get, whatever AG ID they pass.
        /// </summary>
        int GetBGGrundlagenID(int kalkAGGrundlagenID, int technologieID)
        {
            if (this.ht_BGGrundlagenIDs.ContainsKey(technologieID))
                return this.ht_BGGrundlagenIDs[technologieID];

            int kalkBGGrundlagenID = -1;
            // Non-positive IDs skip the query, and -1 is cached as the result.
            if (kalkAGGrundlagenID > 0 && technologieID > 0)
            {
                string sqlstr = "SELECT g.kalkbggrundlagenid " +
                    "FROM kalkbggrundlagen g JOIN techposmatzuordnung tpmz ON tpmz.techposmatzuordnungid = g.techposmatzuordnungid " +
                    "WHERE tpmz.technologieid = " + technologieID.ToString() + " AND " +
                    "kalkaggrundlagenid = " + kalkAGGrundlagenID.ToString();

                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstr))
                {
                    // Only the first row is used. No row leaves -1, which is cached so the query
                    // is not repeated.
                    if (reader.Read())
                        kalkBGGrundlagenID = reader.GetInt32("kalkbggrundlagenid");
                }
            }
            this.ht_BGGrundlagenIDs.Add(technologieID, kalkBGGrundlagenID);
            return kalkBGGrundlagenID;
        }

        int GetKalkAGGrundlagenID(TechnologiePosition techPos, bool hauptAuftragZuerst)
        {
            // Delegates to KalkAGGrundlagen and passes both caches, which it can read and fill.
            return KalkAGGrundlagen.GetKalkAGGrundlagenID(techPos, hauptAuftragZuerst, ht_AGGrundlagenIDs, ht_BGGrundlagenIDs);
        }

        /// <summary>
        /// Finds the delivery time in minutes for a material or assembly. The order of sources is:
        /// the costing purchase row, then the supplier's staffel prices (materials only), then
        /// general staffel prices, then the article's order lead time. The first positive value
        /// wins and is cached per material assignment.
        /// </summary>
        private int GetMatBGLieferzeitInMin(MatZuordnungBase mp, TechnologiePosition techPos, Fertigungsauftrag auftrag, bool hauptauftragZuerst, decimal benötigtVKE)
        {
            // Nothing needed means no delivery time. This result is not cached, so a later call
            // with a real need still looks it up.
            if (benötigtVKE <= 0) return 0;

            // The cache key does not include the quantity, so the first result for an assignment
            // is reused for any later quantity.
            if (this.ht_LieferInMin.ContainsKey(mp.MatZuOrdnungID))
                return this.ht_LieferInMin[mp.MatZuOrdnungID];

            int lieferzeitInMin = 0;
            int kalkAGGrundlagenID = this.GetKalkAGGrundlagenID(techPos, hauptauftragZuerst);
            if (kalkAGGrundlagenID > 0)
            {
                string sqlstr;
                // Both queries filter only by the AG costing basis, and the first row returned is
                // used.
                if (mp is MaterialPosition)
                    sqlstr = "SELECT e.lieferzeit, e.lieferzeitwe " +
                        "FROM kalkmatgrundlagen m JOIN kalkekp e ON e.kalkmatgrundlagenid = m.kalkmatgrundlagenid " +
                        "WHERE m.kalkaggrundlagenid = " + kalkAGGrundlagenID.ToString();
                else
                    sqlstr = "SELECT e.lieferzeit, e.lieferzeitwe " +
                        "FROM kalkbggrundlagen b JOIN kalkekp e ON e.kalkbggundlagenid = b.kalkbggrundlagenid " +
                        "WHERE b.kalkaggrundlagenid = " + kalkAGGrundlagenID.ToString();
                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(sqlstr))
                {
                    if (reader.Read())
                    {
                        WertEinheit lieferzeit = WE.GetWertEinheit(reader, "lieferzeit");
                        // Only a positive costing delivery time is accepted. Otherwise the article
                        // sources below are tried.
                        if (lieferzeit != null && lieferzeit.Wert > 0)
                        {
                            lieferzeitInMin = (int)lieferzeit.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert;
                            this.ht_LieferInMin.Add(mp.MatZuOrdnungID, lieferzeitInMin);
                            return lieferzeitInMin;
                        }
                    }
                }
            }

            Artikel a;
            if (mp is MaterialPosition)
            {
                MaterialPosition matp = (MaterialPosition)mp;
                a = matp.Artikel;

                // Hier müssen evtl. unterschiedliche Staffelpreise der Lieferanten berücksichtigt werden müssen
                WaWi.Artikel.Rabatte.RabattCollection rcolLieferant = WaWi.Artikel.Rabatte.RabattCollection.EinkaufArtikelStaffelpreise(a, benötigtVKE, false, matp.LieferantID, -1L);
                lieferzeitInMin = GetKürzesteLieferzeit(rcolLieferant);
                if (lieferzeitInMin > 0)
                {
                    this.ht_LieferInMin.Add(mp.MatZuOrdnungID, lieferzeitInMin);
                    return lieferzeitInMin;
                }
                // A direct article without a supplier delivery time counts as available at once
                // and gets 0.
                if (matp.IsDirektArtikel)
                {
                    this.ht_LieferInMin.Add(mp.MatZuOrdnungID, 0);
                    return 0;
                }
            }
            else
            {
                // An assembly bought from outside is looked up through the default variant of its
                // technology's base article.
                a = ((BaugruppenPosition)mp).Technologie.BasisArtikel.DefaultVariante;
            }

            WaWi.Artikel.Rabatte.RabattCollection rcol = WaWi.Artikel.Rabatte.RabattCollection.EinkaufArtikelStaffelpreise(a,benötigtVKE,false);
            lieferzeitInMin = GetKürzesteLieferzeit(rcol);
            if (lieferzeitInMin > 0)
            {
                this.ht_LieferInMin.Add(mp.MatZuOrdnungID, lieferzeitInMin);
                return lieferzeitInMin;
            }

            // Last fallback: the article's order lead time in minutes. A null value leaves 0.
            WertEinheit lieferzeit_wert = a.VorlaufBestellung;
            if (lieferzeit_wert != null)
            {
                lieferzeit_wert.ConvertTo(EinheitenTabelle.GetEinheitByID(_mineinheit));
                lieferzeitInMin = (int)lieferzeit_wert.Wert;
            }
            // Cached even when 0, so an article with no delivery time is not looked up again.
            this.ht_LieferInMin.Add(mp.MatZuOrdnungID, lieferzeitInMin);
            return lieferzeitInMin;
        }

        /// <summary>
        /// Returns the shortest positive delivery time in minutes among the staffel entries, with 0
        /// meaning none found. For example, entries of 4320 and 2880 minutes give 2880.
        /// </summary>
        int GetKürzesteLieferzeit(WaWi.Artikel.Rabatte.RabattCollection rcol)
        {
            int lieferzeitInMin = 0;
            foreach (WaWi.Artikel.Rabatte.Rabatt rabatt in rcol.Rabatte)
            {
                if (rabatt.Lieferzeit != null && rabatt.Lieferzeit.Wert > 0)
                {
                    rabatt.Lieferzeit.ConvertTo(EinheitenTabelle.GetEinheitByID(_mineinheit));
                    // 0 also marks that no value has been taken yet, so the first positive entry
                    // is always taken.
                    if (rabatt.Lieferzeit.Wert < lieferzeitInMin || lieferzeitInMin == 0)
                        lieferzeitInMin = (int)rabatt.Lieferzeit.Wert;
                }
            }
            return lieferzeitInMin;
        }

        /// <summary>
        /// Fremdlieferung wird ermittelt
        /// </summary>
        /// <param name="techPos"></param>
        /// <param name="auftrag"></param>
        /// <returns>Fremdleistungsdauer in Minute</returns>
        private int GetFLDauerInMin(TechnologiePosition techPos, Fertigungsauftrag auftrag, bool hauptauftragZuerst)
        {
            // Price, supplier name and the found flag are discarded here. Only the duration is
            // used for planning.
            decimal price;
            string l_name;
            bool found;
            return GetFLDauerInMinStatic(techPos, auftrag, hauptauftragZuerst, this.ht_AGGrundlagenIDs, this.ht_BGGrundlagenIDs, this.ht_FLDauerInMin, out price, out l_name, out found);
        }



        /// <summary>
        /// Fremdlieferungszeit wird ermittelt
        /// </summary>
        /// <param name="techPos"></param>
        /// <param name="auftrag"></param>
        /// <returns>Fremdleistungsdauer in Minute</returns>
        public static int GetFLDauerInMinStatic(TechnologiePosition techPos, Fertigungsauftrag auftrag, bool hauptauftragZuerst, 
            Dictionary<int, int> ht_AGGrundlagenIDs, 
            Dictionary<int, int> ht_BGGrundlagenIDs,
            Dictionary<int, int> ht_FLDauerInMin,
            out decimal preis, out string lieferantName, out bool found )
        {
            // Returns the external-service lead time of a position in minutes. It comes from the
            // costing purchase row if that is non-zero, otherwise from the external position's
            // Vorlaufzeit, and the result is cached per position ID.
            int fldauerInMin = 0;
            preis = 0;
            lieferantName = "";
            found = false;
            
            // On a cache hit the out values keep their defaults (0, empty name, false), even if an
            // earlier call had read them from the database.
            if (ht_FLDauerInMin.ContainsKey(techPos.ID))
                return ht_FLDauerInMin[techPos.ID];

            int kalkAGGrundlagenID = KalkAGGrundlagen.GetKalkAGGrundlagenID(techPos, hauptauftragZuerst, ht_AGGrundlagenIDs, ht_BGGrundlagenIDs);
            if (kalkAGGrundlagenID > 0)
            {
                using (IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT e.lieferzeit, e.lieferzeitwe, e.fpek, e.alieferant " +
                    "FROM kalkflgrundlagen f JOIN kalkekp e ON e.kalkflgrundlagenid = f.kalkflgrundlagenid " +
                    "WHERE f.kalkaggrundlagenid = " + kalkAGGrundlagenID.ToString()))
                {
                    if (reader.Read())
                    {
                        // found means a costing row exists, even when its delivery time turns out
                        // to be zero.
                        found = true;
                        WertEinheit flLieferzeit = WE.GetWertEinheit(reader, "lieferzeit");
                        fldauerInMin = flLieferzeit != null ? (int)flLieferzeit.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert : 0;

                        preis = reader.GetNullsafeDecimal("fpek");
                        lieferantName = reader.GetNullsafeString("alieferant");


                        // Only a non-zero costing time is used. A zero time falls back to the
                        // Vorlaufzeit below, while price and supplier from the row are still
                        // returned.
                        if (fldauerInMin != 0)
                        {
                            ht_FLDauerInMin.Add(techPos.ID, fldauerInMin);
                            return fldauerInMin;
                        }
                    }
                }
            }

            // The fallback needs FLTechPos and its Vorlaufzeit to be set. Callers only ask for
            // positions with an external service.
            fldauerInMin = (int)techPos.FLTechPos.Vorlaufzeit.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert;

            ht_FLDauerInMin.Add(techPos.ID, fldauerInMin);
            return fldauerInMin;
        }

        /// <summary>
        /// Two-level cache: article ID, then storage location ID, with 0 when no storage location
        /// is given. The same LagerInfo object is returned on every call, so stock that callers
        /// subtract from it stays used up for later positions and sub-orders.
        /// </summary>
        private WaWi.Artikel.Lagerverwaltung.LagerInfo GetLagerInfo(int artikelID, WaWi.Artikel.Lagerverwaltung.Lager lager)
        {
            Dictionary<int,LagerInfo> ht_Lagerinfo_im_PPSThread;
            int koid = lager == null ? 0 : lager.ID;

            if (ht_Lagerinfo.ContainsKey(artikelID))
                ht_Lagerinfo_im_PPSThread = ht_Lagerinfo[artikelID];
            else
            {
                ht_Lagerinfo_im_PPSThread = new Dictionary<int, LagerInfo>();
                ht_Lagerinfo.Add(artikelID, ht_Lagerinfo_im_PPSThread);
            }

            if (ht_Lagerinfo_im_PPSThread.ContainsKey(koid))
                return ht_Lagerinfo_im_PPSThread[koid];

            WaWi.Artikel.Lagerverwaltung.LagerInfo li = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.GetLagerInfo(artikelID, lager);
            ht_Lagerinfo_im_PPSThread.Add(koid, li);

            return li;
        }


        /// <summary>
        /// For each material of the position it computes the open quantity (planned minus good
        /// quantity). It then takes off available stock, covers the rest from orders or customer
        /// call-offs, and moves the start to when the remainder can arrive by delivery time, adding
        /// a note. Assemblies bought from outside are handled the same way afterwards.
        /// </summary>
        private void MaterialplanungVorwärts(TechnologiePosition techPos, ref DateTime möglicherStart, ref string messages)
        {
            // The position's FA entry must exist, otherwise FindFapbyTechPosID throws and the run
            // is aborted.
            FertigungsauftragPosition apos = this.FindFapbyTechPosID(techPos.ID); //AG-Position im Fertigungsauftrag
            foreach (MaterialPosition tmp in techPos.MaterialCollection)	//Materialposition einer Technologieposition
            {
                FertigungsauftragPosition curfapos = null;
                foreach (FertigungsauftragPosition fapos in apos.UnterPositionen)
                {
                    if (tmp.MatZuOrdnungID == fapos.TechPosMatZuordnungID)
                    {
                        curfapos = fapos;
                        break;
                    }
                }
                // Materials without a matching order sub-position are skipped without a note.
                if (curfapos != null)
                {
                    // The open quantity is converted to the article's PPS unit and then to its
                    // sales unit, the unit all availability functions use.
                    WertEinheit mengeUndDimension = curfapos.SollMenge - curfapos.Gutmenge;
                    mengeUndDimension.ConvertTo(tmp.Artikel.BasisArtikel.PPSEinheit);

                    WaWi.Artikel.Lagerverwaltung.LagerBereich lagerbereich = null;
                    WaWi.Artikel.Lagerverwaltung.LagerInfo li = null;

                    string errorText = Sprachtools.Translate("{0}, Pos. {1}, Material '{2}': ",
                        auftrag.VolleNummer, curfapos.PositionsNummer, tmp.Bezeichnung);
                    decimal nochBenötigtVKE = tmp.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(mengeUndDimension.Wert);
                    // Direct articles skip stock checks and go straight to orders or delivery
                    // time.
                    if (!tmp.IsDirektArtikel)
                    {
                        decimal früherVerbraucht = 0;
                        if (!tmp.IsKundenbeistellung)
                        {
                            lagerbereich = tmp.GetLagerBereich();
                            li = GetLagerInfo(tmp.Artikel.ID, lagerbereich.Lager);
                            // FIFO availability is computed against the cached stock. The stock
                            // used by earlier demands is then taken off the shared LagerInfo, so
                            // later positions see less stock.
                            nochBenötigtVKE -= MengenAuswertControl.BerechneMaterialverfügbarkeitFIFO(tmp.MatZuOrdnungID, auftrag, tmp.Artikel, nochBenötigtVKE , li.Bestand, PPSEinrichtung.GetEinrichtung().FifoStartDate, lagerbereich.Lager, out früherVerbraucht);
                            li.Bestand -= früherVerbraucht;
                        }
                        else
                        {
                            // Customer-provided material is checked only for customer orders,
                            // against the first document assignment's customer. This stock object
                            // is fetched fresh and is not put in the LagerInfo cache.
                            lagerbereich = tmp.GetLagerBereich();
                            if (auftrag != null && auftrag.Art == FertigungsauftragArt.Kundenauftrag)
                            {
                                li = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.GetLagerBestandKundenbeistellungen(tmp.Artikel.ID, auftrag.BelegZuordnungCollection[0].KundenID, 0);
                                nochBenötigtVKE -= MengenAuswertControl.BerechneMatVerfügbarkeitKBSFIFO(tmp.MatZuOrdnungID, tmp.Artikel, auftrag, lagerbereich.Lager, li.Bestand, auftrag.BelegZuordnungCollection[0].KundenID, nochBenötigtVKE, out früherVerbraucht);
                                li.Bestand -= früherVerbraucht;
                            }
                        }
                        // Rounding to the configured number of decimal places keeps tiny leftovers
                        // from counting as a need. For example, with 2 places 0.004 becomes 0.00.
                        nochBenötigtVKE = decimal.Round(nochBenötigtVKE, ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);
                    }

                    // Open orders are drawn on only in the two order-based planning modes, and
                    // only for material that is not customer-provided.
                    if (!tmp.IsKundenbeistellung && nochBenötigtVKE > 0)
                    {
                        if (matTyp == Materialplanungstyp.bestellungen || matTyp == Materialplanungstyp.bestellungenBestätigt)
                        {
                            if (lagerbereich == null)
                                lagerbereich = tmp.GetLagerBereich();

                            MatBGausBestellungen(ref nochBenötigtVKE, ref möglicherStart, tmp, lagerbereich, li, true, ref messages, errorText);
                        }
                    }
                    else if (auftrag.Art == FertigungsauftragArt.Kundenauftrag && tmp.IsKundenbeistellung && nochBenötigtVKE > 0)
                    {
                        KBSausAufträgen(ref nochBenötigtVKE, ref möglicherStart, tmp, auftrag, true, ref messages, errorText);
                    }

                    // Whatever is still needed is assumed to arrive after its delivery time,
                    // counted from now.
                    if (nochBenötigtVKE > 0)
                    {
                        string vkStr = nochBenötigtVKE.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + tmp.Artikel.BasisArtikel.VKEinheit;
                        int lieferzeitInMin = GetMatBGLieferzeitInMin(tmp, techPos, auftrag, true, nochBenötigtVKE);

                        DateTime dt;
                        // A delivery time in whole days is added to GetDate's value together with
                        // the order start's hour and minute. For example, 2880 minutes with a
                        // start at 7:30 gives two days later at 7:30, when GetDate returns
                        // midnight. Other values are added to the current server time.
                        if (lieferzeitInMin>0 && lieferzeitInMin%1440==0)
                        {
                            DateTime now = User.Current.Datenbankverbindung.GetDate();
                            now = now.AddMinutes(lieferzeitInMin);
                            now = now.AddMinutes(this.startOrEnd.Minute);
                            dt = now.AddHours(this.startOrEnd.Hour);
                        }
                        else
                        {
                            DateTime now = User.Current.Datenbankverbindung.GetDateTime();
                            dt = now.AddMinutes(lieferzeitInMin);
                        }

                        // The start only moves later. A delivery that arrives earlier does not
                        // change it.
                        if (dt > möglicherStart) möglicherStart = dt;

                        messages += string.Format(tmp.IsKundenbeistellung ? string_vlzKBSverwenden : string_vlzVerwenden,
                            errorText, vkStr, möglicherStart.ToString(), WertEinheit.MinimierteZeitEinheit(lieferzeitInMin * 60)) + "\r\n";
                    }
                }
            }
            // Only assemblies that are not made in-house are checked. Own-production assemblies
            // are covered by sub-orders.
            foreach (BaugruppenPosition tbp in techPos.BaugruppenCollection)
            {
                if (!tbp.CanEigenleistung)
                {
                    FertigungsauftragPosition curfapos = null;
                    foreach (FertigungsauftragPosition fapos in apos.UnterPositionen)
                    {
                        if (tbp.MatZuOrdnungID == fapos.TechPosMatZuordnungID)
                        {
                            curfapos = fapos;
                            break;
                        }
                    }
                    if (curfapos != null)
                    {
                        //Baugruppe und in diesem AG fremdgefertigt
                        string errorText = Sprachtools.Translate("{0}, Pos. {1}, Baugruppe '{2}': ",
                            auftrag.VolleNummer, curfapos.PositionsNummer, tbp.Bezeichnung);

                        WertEinheit mengeUndDimension = curfapos.SollMenge - curfapos.Gutmenge;
                        mengeUndDimension.ConvertTo(tbp.Technologie.BasisArtikel.PPSEinheit);
                        WaWi.Artikel.Lagerverwaltung.LagerBereich lagerbereich = null;
                        WaWi.Artikel.Lagerverwaltung.LagerInfo li = null;

                        Artikel a = tbp.Technologie.BasisArtikel.DefaultVariante;
                        decimal benötigtVKE = tbp.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(mengeUndDimension.Wert);
                        lagerbereich = tbp.GetLagerBereich();
                        li = GetLagerInfo(a.ID, lagerbereich.Lager);
                        decimal früherVerbraucht = 0;

                        // Stock is drawn through the same shared LagerInfo cache as materials,
                        // keyed by the default variant's article ID.
                        decimal nochBenötigtVKE = benötigtVKE -
                            MengenAuswertControl.BerechneMaterialverfügbarkeitFIFO(tbp.MatZuOrdnungID, auftrag, a, benötigtVKE, li.Bestand, PPSEinrichtung.GetEinrichtung().FifoStartDate, lagerbereich.Lager, out früherVerbraucht);
                        li.Bestand -= früherVerbraucht;
                        nochBenötigtVKE = decimal.Round(nochBenötigtVKE, ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);

                        if (nochBenötigtVKE > 0)
                        {
                            // Orders are drawn on only in the order-based planning modes, the same
                            // as for materials.
                            if (matTyp == Materialplanungstyp.bestellungen || matTyp == Materialplanungstyp.bestellungenBestätigt)
                                MatBGausBestellungen(ref nochBenötigtVKE, ref möglicherStart, tbp, lagerbereich, li, true, ref messages, errorText);
                        }

                        if (nochBenötigtVKE > 0)
                        {
                            //berücksichtige Wiederbeschaffungsdauer
                            string vkStr = nochBenötigtVKE.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + tbp.Technologie.BasisArtikel.VKEinheit;
                            int lieferzeitInMin = GetMatBGLieferzeitInMin(tbp, techPos, auftrag, true, nochBenötigtVKE);

                            DateTime dt;
                            if (lieferzeitInMin > 0 && lieferzeitInMin % 1440 == 0)
                            {
                                DateTime now = User.Current.Datenbankverbindung.GetDate();
                                now = now.AddMinutes(lieferzeitInMin);
                                now = now.AddMinutes(this.startOrEnd.Minute);
                                dt = now.AddHours(this.startOrEnd.Hour);
                            }
                            else
                            {
                                DateTime now = User.Current.Datenbankverbindung.GetDateTime();
                                dt = now.AddMinutes(lieferzeitInMin);
                            }
                            if (dt > möglicherStart) möglicherStart = dt;
                            messages += string.Format(string_vlzVerwenden,
                                errorText, vkStr, möglicherStart.ToString(), WertEinheit.MinimierteZeitEinheit(lieferzeitInMin * 60)) + "\r\n";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deckt den Bedarf an Kundenbeistellungen aus offenen Abrufpositionen des Kunden
        /// </summary>
        public void KBSausAufträgen(ref decimal nochBenötigtVKE, ref DateTime möglicherStart, MaterialPosition mp, Fertigungsauftrag auftrag, bool vorwärts, ref string messages, string errorMessage)
        {
            // Covers customer-provided material from the customer's open call-off positions, in
            // order of delivery deadline. Each row's full quantity is subtracted. When the need is
            // covered, the start moves to that row's deadline if later, and the need is set to 0.
            // For example, a need of 10 with rows of 4 and 8 is covered by the second row.
            string sqlstr = "SELECT bap.fpmenge, bap.datelieferfrist " +
                "FROM einkaufbeleg e JOIN bestellungartikelpositionen bap ON e.BelegID=bap.BestellungID " +
                "WHERE e.belegtyp = " + (-2147483646).ToString() +
                " AND bap.epositionstyp = " + 70.ToString() +
                " AND bap.Artikelid  = " + mp.Artikel.VariantenID.ToString() +
                " AND bap.fpmenge <> bap.fpabgerufenemenge" +
                " AND e.Geschaeftspartnerid = " + auftrag.BelegZuordnungCollection[0].Beleg.Geschäftspartner.ID.ToString() +
                " ORDER BY bap.datelieferfrist ASC ";

            // The purchase document type and position type are fixed numbers in the query, and the
            // business partner comes from the first document assignment of the order.
            ZephirDataTable dataTable = new ZephirDataTable(User.Current.Datenbankverbindung, sqlstr);
            while (!dataTable.EOF)
            {
                decimal menge = dataTable.GetDecimal("fpmenge");
                nochBenötigtVKE -= menge;
                if (nochBenötigtVKE <= 0)
                {
                    if (möglicherStart < dataTable.GetDateTime("datelieferfrist"))
                        möglicherStart = dataTable.GetDateTime("datelieferfrist");
                    nochBenötigtVKE = 0;
                    return;
                }
                // If the rows run out first, the need stays reduced by all rows and the start is
                // not changed. The caller then adds its delivery-time note.
                dataTable.Next();
            }
        }

        /// <summary>
        /// Backward mirror of MaterialplanungVorwärts. Stock, orders arriving by benötigtBis and
        /// customer call-offs reduce the need, but the planned start is never moved. Only a note
        /// with the assumed delivery time is added for any remainder.
        /// </summary>
        private void MaterialplanungRückwärts(TechnologiePosition techPos, DateTime benötigtBis, ref string messages)
        {
            FertigungsauftragPosition apos = this.FindFapbyTechPosID(techPos.ID); //AG-Position im Fertigungsauftrag
            foreach (MaterialPosition tmp in techPos.MaterialCollection)	//Materialposition einer Technologieposition
            {
                FertigungsauftragPosition curfapos = null;
                foreach (FertigungsauftragPosition fapos in apos.UnterPositionen)
                {
                    if (tmp.MatZuOrdnungID == fapos.TechPosMatZuordnungID)
                    {
                        curfapos = fapos;
                        break;
                    }
                }
                if (curfapos != null)
                {
                    WertEinheit mengeUndDimension = curfapos.SollMenge - curfapos.Gutmenge;
                    mengeUndDimension.ConvertTo(tmp.Artikel.BasisArtikel.PPSEinheit);

                    WaWi.Artikel.Lagerverwaltung.LagerBereich lagerbereich = null;
                    WaWi.Artikel.Lagerverwaltung.LagerInfo li = null;

                    string errorText = Sprachtools.Translate("{0}, Pos. {1}, Material '{2}': ",
                        auftrag.VolleNummer, curfapos.PositionsNummer, tmp.Bezeichnung);
                    decimal nochBenötigtVKE = tmp.Artikel.BasisArtikel.PpsEinheitZuVkEinheit(mengeUndDimension.Wert);
                    // Direct articles skip stock and use no LagerInfo. The shared stock is updated
                    // only on the non-direct path below.
                    if (!tmp.IsDirektArtikel)
                    {
                        lagerbereich = tmp.GetLagerBereich();
                        li = GetLagerInfo(tmp.Artikel.ID, lagerbereich.Lager);
                        decimal früherVerbraucht = 0;
                        if (!tmp.IsKundenbeistellung)
                        {
                            nochBenötigtVKE -= MengenAuswertControl.BerechneMaterialverfügbarkeitFIFO(tmp.MatZuOrdnungID, auftrag, tmp.Artikel, nochBenötigtVKE, li.Bestand, PPSEinrichtung.GetEinrichtung().FifoStartDate, lagerbereich.Lager, out früherVerbraucht);
                        }
                        else
                        {
                            lagerbereich = tmp.GetLagerBereich();
                            if (auftrag != null && auftrag.Art == FertigungsauftragArt.Kundenauftrag)
                            {
                                li = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.GetLagerBestandKundenbeistellungen(tmp.Artikel.ID, auftrag.BelegZuordnungCollection[0].KundenID, 0);
                                nochBenötigtVKE -= MengenAuswertControl.BerechneMatVerfügbarkeitKBSFIFO(tmp.MatZuOrdnungID, tmp.Artikel, auftrag, lagerbereich.Lager, li.Bestand, auftrag.BelegZuordnungCollection[0].KundenID, nochBenötigtVKE, out früherVerbraucht);
                            }
                        }
                        // Stock used by earlier demands is taken off the LagerInfo in use, which
                        // is the shared cached object except for customer orders'
                        // customer-provided stock.
                        li.Bestand -= früherVerbraucht;
                        nochBenötigtVKE = decimal.Round(nochBenötigtVKE, ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);
                    }

                    if (!tmp.IsKundenbeistellung && nochBenötigtVKE > 0)
                    {
                        if (matTyp == Materialplanungstyp.bestellungen || matTyp == Materialplanungstyp.bestellungenBestätigt)
                        {
                            if (lagerbereich == null)
                                lagerbereich = tmp.GetLagerBereich();

                            // benötigtBis is this method's own copy, so any change made by the
                            // order lookup affects only the notes below.
                            MatBGausBestellungen(ref nochBenötigtVKE, ref benötigtBis, tmp, lagerbereich, li, false, ref messages, errorText);
                        }
                    }
                    if (tmp.IsKundenbeistellung && nochBenötigtVKE > 0)
                    {
                        KBSausAufträgen(ref nochBenötigtVKE, ref benötigtBis, tmp, auftrag, false, ref messages, errorText);
                    }

                    if (nochBenötigtVKE > 0)
                    {
                        string vkStr = nochBenötigtVKE.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + tmp.Artikel.BasisArtikel.VKEinheit;
                        // The delivery time is computed only for the note text, which reports the
                        // date the material is needed by.
                        int lieferzeitInMin = GetMatBGLieferzeitInMin(tmp, techPos, auftrag, true, nochBenötigtVKE);

                        messages += string.Format(tmp.IsKundenbeistellung ? string_vlzKBSverwenden : string_vlzVerwenden,
                            errorText, vkStr, benötigtBis.ToString(), WertEinheit.MinimierteZeitEinheit(lieferzeitInMin * 60)) + "\r\n";
                    }
                }
            }
            foreach (BaugruppenPosition tbp in techPos.BaugruppenCollection)
            {
                if (!tbp.CanEigenleistung)
                {
                    FertigungsauftragPosition curfapos = null;
                    foreach (FertigungsauftragPosition fapos in apos.UnterPositionen)
                    {
                        if (tbp.MatZuOrdnungID == fapos.TechPosMatZuordnungID)
                        {
                            curfapos = fapos;
                            break;
                        }
                    }
                    if (curfapos != null)
                    {
                        //Baugruppe und in diesem AG fremdgefertigt
                        string errorText = Sprachtools.Translate("{0}, Pos. {1}, Baugruppe '{2}': ",
                            auftrag.VolleNummer, curfapos.PositionsNummer, tbp.Bezeichnung);

                        WertEinheit mengeUndDimension = curfapos.SollMenge - curfapos.Gutmenge;
                        mengeUndDimension.ConvertTo(tbp.Technologie.BasisArtikel.PPSEinheit);
                        WaWi.Artikel.Lagerverwaltung.LagerBereich lagerbereich = null;
                        WaWi.Artikel.Lagerverwaltung.LagerInfo li = null;

                        Artikel a = tbp.Technologie.BasisArtikel.DefaultVariante;
                        decimal nochBenötigtVKE = tbp.Technologie.BasisArtikel.PpsEinheitZuVkEinheit(mengeUndDimension.Wert);
                        lagerbereich = tbp.GetLagerBereich();
                        li = GetLagerInfo(a.ID, lagerbereich.Lager);
                        decimal früherVerbraucht = 0;

                        // The remaining need is reduced by FIFO stock, and the stock used by
                        // earlier demands is then taken off the shared LagerInfo.
                        nochBenötigtVKE -= MengenAuswertControl.BerechneMaterialverfügbarkeitFIFO(tbp.MatZuOrdnungID, auftrag, a, nochBenötigtVKE, li.Bestand, PPSEinrichtung.GetEinrichtung().FifoStartDate, lagerbereich.Lager, out früherVerbraucht);
                        li.Bestand -= früherVerbraucht;
                        nochBenötigtVKE = decimal.Round(nochBenötigtVKE, ZephirEinrichtung.GetEinrichtung().MengenangabenNKS);

                        if (nochBenötigtVKE > 0)
                        {
                            if (matTyp == Materialplanungstyp.bestellungen || matTyp == Materialplanungstyp.bestellungenBestätigt)
                                MatBGausBestellungen(ref nochBenötigtVKE, ref benötigtBis, tbp, lagerbereich, li, false, ref messages, errorText);
                        }

                        if (nochBenötigtVKE > 0)
                        {
                            string vkStr = nochBenötigtVKE.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenangabenNKS) + " " + tbp.Technologie.BasisArtikel.VKEinheit;
                            int lieferzeitInMin = GetMatBGLieferzeitInMin(tbp, techPos, auftrag, true, nochBenötigtVKE);

                            messages += string.Format(string_vlzVerwenden,
                                errorText, vkStr, benötigtBis.ToString(), WertEinheit.MinimierteZeitEinheit(lieferzeitInMin * 60)) + "\r\n";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The text mentions that no orders were found only in the order-based planning modes.
        /// </summary>
        private string string_vlzVerwenden
        {
            get
            {
                return (matTyp == Materialplanungstyp.bestellungen || matTyp == Materialplanungstyp.bestellungenBestätigt) ?
                    Sprachtools.Translate("{0}, {1} benötigt bis {2}. Keine Bestellungen gefunden, angenommene Lieferzeit: {3}")
:
                    Sprachtools.Translate("{0}, {1} benötigt bis {2}. Angenommene Lieferzeit: {3}");
            }
        }
        /// <summary>
        /// The text mentions that no customer-provided items were found whenever material planning
        /// is switched on.
        /// </summary>
        private string string_vlzKBSverwenden
        {
            get
            {
                return matTyp != Materialplanungstyp.aus ? 
                    Sprachtools.Translate("{0}, {1} benötigt bis {2}. Keine Kundenbeistellungen gefunden, angenommene Lieferzeit: {3}") :
                    Sprachtools.Translate("{0}, {1} benötigt bis {2}. Angenommene Lieferzeit: {3}");
            }
        }

        /// <summary>
        /// Covers a need from open purchase orders. Orders arriving by the given date are used
        /// first and do not move it. In forward mode later orders are used next, each moving the
        /// date to its arrival. Used amounts are taken off the orders, which are shared through the
        /// LagerInfo, so later positions do not count them again.
        /// </summary>
        private void MatBGausBestellungen(ref decimal nochBenötigtVKE, ref DateTime möglStartOrEnd, MatZuordnungBase mp,
            WaWi.Artikel.Lagerverwaltung.LagerBereich lagerbereich, WaWi.Artikel.Lagerverwaltung.LagerInfo info,
            bool vorwärts, ref string messages, string errorMessage)
        {
            BaugruppenPosition bgp = mp as BaugruppenPosition;
            MaterialPosition matp = mp as MaterialPosition;
            Artikel a;
            string errPrefix = "";
            if (matp != null)
            {
                a = matp.Artikel;
                errPrefix = "Material";
            }
            else
            {
                if (bgp == null)
                    throw new ZephirException(Sprachtools.Translate("{0}Position ist nicht vom Typ {1}", errorMessage, errPrefix));

                a = bgp.Technologie.BasisArtikel.DefaultVariante;
                errPrefix = "Position";
            }

            // The order list is cached on LagerInfo.Tag. All positions sharing that stock object
            // therefore draw from one list, and amounts used earlier stay used. Without a
            // LagerInfo the list is loaded each time and not cached.
            ArrayList liste;
            if (info != null && info.Tag != null)
                liste = (ArrayList)info.Tag;
            else
            {
                // Forward loads orders from the default DateTime on, and backward from the
                // planning end.
                liste = WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.GetBestellungenInfos(a.ID, mp.Bezeichnung,
                    lagerbereich.Lager.ID, vorwärts ? new System.DateTime(): this.startOrEnd);
                if (info!=null)
                    info.Tag = liste;
            }

            // In the confirmed mode, unconfirmed orders are removed from the cached list for the
            // rest of the run.
            if (matTyp == Materialplanungstyp.bestellungenBestätigt)
            {
                for (int i = liste.Count - 1; i >= 0; i--)
                {
                    //Uninteressant, wenn es einen Wareneingang gibt, aber die Bestellung nicht bestätigt ist.
                    if (((WaWi.Artikel.Lagerverwaltung.BestellungenInfo)liste[i]).DateBestätigt == new DateTime(0))
                        liste.RemoveAt(i);
                }
            } 
            
            // Orders are split by whether their delivery or confirmed date falls on or before the
            // date in question.
            ArrayList abZeitenListe = new ArrayList();
            ArrayList noAbZeitenListe = new ArrayList();
            foreach (WaWi.Artikel.Lagerverwaltung.BestellungenInfo bi in liste)
            {
                if (bi.DateLieferOderBestätigt <= möglStartOrEnd)
                    abZeitenListe.Add(bi);
                else
                    noAbZeitenListe.Add(bi);
            }
            
            // Orders arriving in time are used from the end of the list backward, and the date
            // does not change. For example, a need of 10 against one in-time order with 4 left
            // leaves 6.
            for (int i = abZeitenListe.Count - 1; i >= 0 && nochBenötigtVKE > 0; i--)
            {
                WaWi.Artikel.Lagerverwaltung.BestellungenInfo bi = (WaWi.Artikel.Lagerverwaltung.BestellungenInfo)abZeitenListe[i];
                decimal gedeckt = Math.Min(bi.WarenrestVKE, nochBenötigtVKE);
                nochBenötigtVKE -= gedeckt;
                bi.WarenrestVKE -= gedeckt;
                if (bi.DateBestätigt == new DateTime(0))
                    messages += Sprachtools.Translate("{0} Liefertermin für BE/{1} ist nicht bestätigt. Angenommener Liefertermin: {2}", 
                        errorMessage, bi.Belegnummer, bi.DateLieferdatum) + "\r\n";
            }
            // Forward only: later orders are used in list order, and the date moves to each used
            // order's arrival. Continuing the example, a later order with 10 left covers the 6,
            // keeps 4, and sets the date to its arrival.
            for (int i = 0; i < noAbZeitenListe.Count && nochBenötigtVKE > 0 && vorwärts; i++)
            {
                WaWi.Artikel.Lagerverwaltung.BestellungenInfo bi = (WaWi.Artikel.Lagerverwaltung.BestellungenInfo)noAbZeitenListe[i];
                decimal gedeckt = Math.Min(bi.WarenrestVKE, nochBenötigtVKE);
                nochBenötigtVKE -= gedeckt;
                bi.WarenrestVKE -= gedeckt;
                if (bi.DateBestätigt == new DateTime(0))
                    messages += Sprachtools.Translate("{0} Liefertermin für BE/{1} ist nicht bestätigt. Angenommener Liefertermin: {2}",
                        errorMessage, bi.Belegnummer, bi.DateLieferdatum) + "\r\n";
                if (bi.DateLieferOderBestätigt > möglStartOrEnd)
                    möglStartOrEnd = bi.DateLieferOderBestätigt;
            }
            // Removes orders that are used up from the shared list, so later positions do not
            // count them again.
            for (int i = liste.Count - 1; i >= 0; i--)
            {
                if (((WaWi.Artikel.Lagerverwaltung.BestellungenInfo)liste[i]).WarenrestVKE <= 0)
                    liste.RemoveAt(i);
            }
        }




        /// <summary>
        /// A missing position throws an ApplicationException, which the planning catches turn into
        /// an aborted, rolled-back run.
        /// </summary>
        private FertigungsauftragPosition FindFapbyTechPosID(int TechPosID)
        {
            if (ht_Positionen.ContainsKey(TechPosID))
                return ht_Positionen[TechPosID];

            throw new System.ApplicationException(Sprachtools.Translate("Fertigungsauftragsposition nicht gefunden"));
        }

		/// <summary>
		/// Analysiert Bedingungen für Vorwärtsterminierung 
		/// </summary>
		private ArrayList BedingungenAnalysierenVWT(Technologie tech, int techPosID)
		{
			// Collects every condition, in any position of the technology, that refers to the
			// given position ID, in position order.
			ArrayList _Res = new ArrayList();

			foreach (TechnologiePosition _x in tech.Positioncollection)
			{
				foreach (BedingungPosition _y in _x.BedingungCollection)
				{
					if (_y.PositionID == techPosID)
					{
                        _Res.Add(_y);
					}
				}
			}
			
			return _Res;
		}

        /// <summary>
        /// Analysiert Bedingungen für Rückwärtsterminierung
        /// </summary>
        private ArrayList BedingungenAnalysierenRWT(Technologie tech, TechnologiePosition techPos)
        {
            // Collects the position's own conditions whose target position exists in the planner's
            // technology.
            ArrayList _Res = new ArrayList();

            foreach (BedingungPosition _x in techPos.BedingungCollection)
            {
                foreach (TechnologiePosition _y in this.tech.Positioncollection)
                {
                    if (_x.PositionID == _y.PosID)
                    {
                        _Res.Add(_x);
                    }
                }
            }

            return _Res;
        }


        /// <summary>
        /// Baut Bezeichnung
        /// </summary>
        private string BalkenBezeichnungBauen(TechnologiePosition techPos, bool rüsten)
        {
            // Builds the bar text as the order text, an optional translated setup prefix, and the
            // AG name.
            string tmp = "";

            tmp += this.auftrag.ToString() + " ";
            if (rüsten)
                tmp += Sprachtools.Translate("Rüst") + ": ";
            tmp += techPos.Arbeitsgang.Bezeichnung;

            return tmp;
        }

        /// <summary>
        /// Baut Labelbezeichnung
        /// </summary>
        private string LabelBezeichnungBauen(TechnologiePosition techPos, bool rüsten)
        {
            // Builds a multi-line label with order, position, AG, quantities and article. For
            // customer orders it adds one line per document assignment. MengeBestimmen at the end
            // throws when the order is inconsistent.
            string tmp = "";

            tmp += Sprachtools.Translate("Auftrag") + ": " + this.auftrag.ToString() + "\n";

            tmp += Sprachtools.Translate("Auftragsposition") + ": " + this.FindFapbyTechPosID(techPos.PosID).PositionsNummerText + "\n";
            tmp += Sprachtools.Translate("Arbeitsgang") + ": ";
            if (rüsten)
                tmp += Sprachtools.Translate("Rüsten für") + " ";
            tmp += techPos.Arbeitsgang.Bezeichnung + "\n";
            tmp += Sprachtools.Translate("Auftragsmenge") + ": " + auftrag.MengeGesamt.ToString() + "\n";
            tmp += Sprachtools.Translate("Artikelbezeichnung") + ": " + auftrag.Technologie.Bezeichnung + "\n";
            tmp += Sprachtools.Translate("Artikelnummer") + ": " + auftrag.Technologie.Nummer + "\n";
            if (auftrag.Art == FertigungsauftragArt.Kundenauftrag)
            {
                tmp += "\n";
                if (auftrag.BelegZuordnungCollection != null)
                foreach (BelegZuordnung bez in auftrag.BelegZuordnungCollection)
                {
                    string hs = ", " + Sprachtools.Translate("Menge") + ": ";
                    // A missing quantity is shown as 0, and the extra quantity is shown only when
                    // it is non-zero.
                    if (bez.Menge != null)
                        hs += bez.Menge;
                    else
                        hs += "0";

                    if (bez.ZusatzMenge != null && bez.ZusatzMenge.Wert != 0)
                        hs += ", " + Sprachtools.Translate("Zusatzmenge") + ": " +
                            bez.ZusatzMenge;

                    tmp += Sprachtools.Translate("Kunde") + ": " + bez.KundenBez + ", " + Sprachtools.Translate("Beleg") + ": " +
                        bez.BelegNummer + hs + ", " + Sprachtools.Translate("Liefertermin") + ": " + bez.AngebotLieferFrist.Date.ToShortDateString() + "\n";
                }
            }
            tmp += "\n";
            tmp += Sprachtools.Translate("Menge AG") + ": " + Einplaner.MengeBestimmen(techPos.PosID, auftrag).ToString();
            return tmp;
        }

        /// <summary>
        /// Bestimmt die AG-Menge anhand der Positionen des Fertigungsauftrags.
        /// Wird die AG-Menge nicht gefunden, wird eine Ausnahme ausgelöst.
        /// </summary>
        /// <param name="fa"></param>
        /// <returns></returns>
        public static decimal MengeBestimmen(int techPosID, Fertigungsauftrag fa)
        {
            // Searches only the direct children of the main position. Any exception on the way,
            // such as a missing main position, is swallowed and replaced by the inconsistency
            // exception, the same as when nothing matches.
            try
            {
                foreach (FertigungsauftragPosition fapid in fa.HauptPosition.UnterPositionen)
                {
                    if (fapid.TechPosID == techPosID)
                        return fapid.MengeAGSoll;
                }
            }
            catch { }
            throw new System.ApplicationException(Sprachtools.Translate("Der Fertigungsauftrag ist inkonsistent! Es wird empfohlen den Fertigungsauftrag zu löschen und anschliessend neu anzulegen!"));
        }

        /// <summary>
        /// Bestimmt die Startzeit anhand eines Minutenwertes und eines Endpunkts (rückwärts)
        /// </summary>
        /// <param name="minuten">zu berechnender Zeitraum</param>
        /// <param name="ende">Endpunkt</param>
        /// <param name="skb">eine SchichtKapazitätBuilder</param>
        /// <returns>Startzeit nach oben beschriebener berechnug</returns>
        public static DateTime StartBestimmen(int minuten, DateTime ende, SchichtKapazitätBuilder skb)
        {
            // Steps back over shift capacity from the end until the minutes are used up, without
            // checking existing bookings. Interruptions inside a shift are skipped without
            // counting, and the start reached is returned.
            DateTime dt = ende;
            RessourcenVerfügbarkeit kapInf = null;
            while (kapInf == null)
            {
                // Capacity is looked up for the minute before the end, so an end exactly at a
                // shift's close still finds that shift.
                kapInf = skb.Build(dt.AddMinutes(-1), true);
                if (kapInf == null)
                {
                    // Without capacity, the search steps back first to midnight of the day and
                    // then a whole day at a time.
                    if (dt.Hour > 0 || dt.Minute > 0)
                        dt = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0);
                    else
                        dt = dt.AddDays(-1);
                }
            }

            while (minuten > 0)
            {
                // ZeitpunktInSchicht receives the remaining minutes and writes back how many it
                // grants from dt in this step.
                int dauer = minuten; // schreibt später zurück
                int schichtzeit = kapInf.ZeitpunktInSchicht(dt, RessourcenVerfügbarkeit.RÜCKWÄRTS, ref dauer);
                // Before the shift only the previous day's block is loaded. The next pass then
                // reports NACH_SCHICHT and moves dt to that block's end.
                if (schichtzeit == RessourcenVerfügbarkeit.VOR_SCHICHT)
                {
                    DateTime dtk = kapInf.datum;
                    kapInf = null;

                    while (kapInf == null)
                    {
                        if (dtk.Hour > 0 || dtk.Minute > 0)
                            dtk = new DateTime(dtk.Year, dtk.Month, dtk.Day, 0, 0, 0, 0);
                        else
                            dtk = dtk.AddDays(-1);

                        kapInf = skb.Build(dtk.AddMinutes(-1), true);
                    }
                }
                else if (schichtzeit == RessourcenVerfügbarkeit.NACH_SCHICHT)
                {
                    dt = kapInf.bis;
                }
                else // in der Schicht
                {
                    if (kapInf.IsUnterbrechung(dt, RessourcenVerfügbarkeit.RÜCKWÄRTS, ref dauer))
                    {
                        // An interruption moves dt back over its minutes without reducing the
                        // remaining duration.
                        dt = dt.AddMinutes(-dauer);
                    }
                    else
                    {
                        dt = dt.AddMinutes(-dauer);
                        // Only minutes inside the shift and outside interruptions count against
                        // the duration. For example, 90 minutes with 60 granted leave 30 for the
                        // previous block.
                        minuten -= dauer;
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Bestimmt die Endzeit anhand eines Minutenwertes und einem Startpunkt (vorwärts)
        /// </summary>
        /// <param name="minuten">zu berechnender Zeitraum</param>
        /// <param name="start">Startpunkt</param>
        /// <param name="skb">eine SchichtKapazitätBuilder</param>
        /// <returns>Endzeit nach oben beschriebener berechnug</returns>
        public static DateTime EndeBestimmen(int minuten, DateTime start, SchichtKapazitätBuilder skb)
        {
            // Forward mirror of the simple StartBestimmen. It walks ahead over shift capacity from
            // the start, skipping interruptions, until the minutes are used up, without checking
            // existing bookings.
            DateTime dt = start;

            RessourcenVerfügbarkeit kapInf = null;

            //Tageszeitzuweisung des Heutigen Termins wird in den Hintergrund geschraubt
            bool heute = true;
            // Only the first lookup uses heute. Every later day is checked from midnight with
            // heute false.
            while (kapInf == null)
            {
                kapInf = skb.Build(dt, heute);
                if (kapInf == null)
                {
                    heute = false;
                    dt = dt.AddDays(1);
                    dt = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0);
                }
            }

            while (minuten > 0)
            {
                int dauer = minuten;
                int schichtzeit = kapInf.ZeitpunktInSchicht(dt, RessourcenVerfügbarkeit.VORWÄRTS, ref dauer);
                // Before the shift, dt jumps to the shift start.
                if (schichtzeit == RessourcenVerfügbarkeit.VOR_SCHICHT)
                {
                    dt = kapInf.von;
                }
                else if (schichtzeit == RessourcenVerfügbarkeit.NACH_SCHICHT)
                {
                    // After the shift the next day's block is loaded. The next pass then reports
                    // VOR_SCHICHT and moves dt to its start.
                    DateTime dtk = kapInf.datum;
                    kapInf = null;

                    while (kapInf == null)
                    {
                        dtk = dtk.AddDays(1);
                        kapInf = skb.Build(dtk, false);
                    }
                }
                else // in der Schicht
                {
                    if (kapInf.IsUnterbrechung(dt, RessourcenVerfügbarkeit.VORWÄRTS, ref dauer))
                    {
                        dt = dt.AddMinutes(dauer);
                    }
                    else
                    {
                        dt = dt.AddMinutes(dauer);
                        minuten -= dauer;
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Ranks pool members and returns them best first. billigst ranks by cost and schnellste by
        /// the planned start or end of a test run on each member alone. GetRessourcen takes as many
        /// from the front as the pool needs.
        /// </summary>
        public static ArrayList PoolAuflösen(Fertigungsauftrag auftrag, PoolBase pool, int dauer_in_minuten, DateTime startOrEnd, TechnologiePosition techPos, Einplanung.Datenklassen.Bearbeitungstyp bearbeitungstyp, PPS.Planung.Kapazitätsplanung.Planungstyp richtung)
        {
            ArrayList list = new ArrayList();

            if (pool.PlanungMethode == Planungsmethode.billigst)
            {
                // bei billigsten nur einmal durchschauen
                foreach (IRessourcenInterface member in pool.MemberList)
                {
                    // Cost is the fixed cost plus the rate times the minutes: the setup rate for
                    // setup, otherwise the labour or machine rate depending on the kind of
                    // resource. For example, a fixed cost of 10 and a rate of 0.5 for 60 minutes
                    // give 40.
                    decimal kosten = member.Kostenobjekt.KostenFix;
                    if (bearbeitungstyp == Einplanung.Datenklassen.Bearbeitungstyp.Rüst)
                        kosten += member.Kostenobjekt.KostenTS * dauer_in_minuten;
                    else
                        kosten += (member.IsHumanRessource ? member.Kostenobjekt.KostenTPLohn : member.Kostenobjekt.KostenTPMasch) * dauer_in_minuten;

                    list.Add(new RessourcenWrapper(member, kosten));
                }
                // The cost list is always sorted with the forward comparer, whatever the planning
                // direction.
                list.Sort(new RessourcenWrapperComparer(Planungstyp.vorwärts));
            }
            else
            {
                // bei schnellste jede ausprobieren, weil Startdatum für Einplanung für jede Ressource relevant sein könnte.
                foreach (IRessourcenInterface member in pool.MemberList)
                {
                    ArrayList iris = new ArrayList();
                    ArrayList iriIDs = new ArrayList();
                    iris.Add(member);
                    iriIDs.Add(member.RessourcenHeaderID);
                    // Each member is tested alone with its own shift calendar and its own existing
                    // bookings.
                    SchichtKapazitätBuilder skb = new SchichtKapazitätBuilder(iris);
                    if (richtung == Planungstyp.rückwärts)
                    {
                        // A copy is passed by ref, so the adjustment by one member's test does not
                        // shift the time for the next member.
                        DateTime tstartOrEnd = new DateTime(startOrEnd.Ticks);
                        // nurTest is true and no start-time list is passed, so these test runs
                        // record no condition times.
                        DateTime stDate = StartBestimmen(auftrag, dauer_in_minuten, ref tstartOrEnd, skb, techPos, bearbeitungstyp, iriIDs, true);

                        list.Add(new RessourcenWrapper(member, stDate));
                    }
                    else
                    {
                        DateTime tstartOrEnd = new DateTime(startOrEnd.Ticks);
                        DateTime endDate = EndeBestimmen(auftrag, dauer_in_minuten, ref tstartOrEnd, skb, techPos, bearbeitungstyp, iriIDs, null, true);
                        
                        list.Add(new RessourcenWrapper(member, endDate));
                    }
                }
                // Sorted with the comparer for the planning direction, so the best backward start
                // or forward end comes first.
                list.Sort(new RessourcenWrapperComparer(richtung));
            }
            ArrayList pids = new ArrayList();
            foreach (RessourcenWrapper rw in list)
            {
                pids.Add(rw.Iri);
            }
            return pids;
        }

        /// <summary>
        /// Steps back from the end over shift capacity while avoiding existing bookings of the
        /// involved resources. The whole duration must fit between bookings. On a collision the end
        /// and the running time jump to the booking's start and the count begins again, and the
        /// adjusted end is returned through ende.
        /// </summary>
        private static DateTime StartBestimmen(Fertigungsauftrag auftrag, int dauer_in_minuten, ref DateTime ende, SchichtKapazitätBuilder skb,  TechnologiePosition techPos, PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp bearbeitungstyp, ArrayList involvedRessourcen, bool nurTest)
        {
            // Bookings of the involved resources around the end are loaded once at the start.
            // Bookings saved by this run before this call are included, since they are already in
            // the database.
            ArrayList belegungenInZeitraum = PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung.LoadRessourcenBelegungFürZeitraumRWT(involvedRessourcen, ende, false);

            DateTime dt = ende;
            RessourcenVerfügbarkeit kapInf = null;
            
            // Suchen einlesen
            while (kapInf == null)
            {
                kapInf = skb.Build(dt.AddMinutes(-1), true);
                if (kapInf == null)
                {
                    if (dt.Hour > 0 || dt.Minute > 0)
                        dt = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0);
                    else
                        dt = dt.AddDays(-1);
                }
            }
            int restdauer_in_min = dauer_in_minuten;
            while (restdauer_in_min > 0)
            {
                DateTime colliedEnde = new DateTime(0);
                int freieMinuten = 0;
                // A booking containing dt counts as a collision. Otherwise freieMinuten becomes
                // the gap back to the nearest earlier booking end.
                if (CollidedWithOtherRessourcenbelegungenRWT(belegungenInZeitraum, dt, ref colliedEnde, ref freieMinuten))
                {
                    dt = colliedEnde;
                    // The end moves to the booking's start, and the full duration is counted
                    // again. For example, with 60 minutes needed from 12:00 and a booking from
                    // 11:30 to 11:45, dt reaches 11:45, collides, and the runtime must now end at
                    // 11:30.
                    ende = colliedEnde;
                    ZugehörigeBedingungenExtrahierenRWT(techPos, auftrag);
                    restdauer_in_min = dauer_in_minuten;
                    kapInf = null;
                    while (kapInf == null)
                    {
                        kapInf = skb.Build(dt.AddMinutes(-1), true);
                        if (kapInf == null)
                        {
                            if (dt.Hour > 0 || dt.Minute > 0)
                                dt = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0);
                            else
                                dt = dt.AddDays(-1);
                        }
                    }
                }
                else
                {
                    // The gap to the nearest booking is passed in and can be shortened further by
                    // the shift bounds.
                    int schichtzeit = kapInf.ZeitpunktInSchicht(dt, RessourcenVerfügbarkeit.RÜCKWÄRTS, ref freieMinuten);
                    if (schichtzeit == RessourcenVerfügbarkeit.NACH_SCHICHT)
                    {
                        dt = kapInf.bis;
                    }
                    else if (schichtzeit == RessourcenVerfügbarkeit.VOR_SCHICHT)
                    {
                        DateTime dtk = new DateTime(kapInf.datum.Ticks);
                        kapInf = null;

                        while (kapInf == null)
                        {
                            if (dtk.Hour > 0 || dtk.Minute > 0)
                                dtk = new DateTime(dtk.Year, dtk.Month, dtk.Day, 0, 0, 0, 0);
                            else
                                dtk = dtk.AddDays(-1);

                            kapInf = skb.Build(dtk.AddMinutes(-1), false);
                        }
                    }
                    else // in der Schicht
                    {
                        if (kapInf.IsUnterbrechung(dt, RessourcenVerfügbarkeit.RÜCKWÄRTS, ref freieMinuten))
                        {
                            dt = dt.AddMinutes(-freieMinuten);
                        }
                        else
                        {
                            // Takes the smaller of the free gap and the remaining duration, so the
                            // step never runs into a booking or past the duration.
                            int min = Math.Min(freieMinuten, restdauer_in_min);
                            dt = dt.AddMinutes(-min);
                            restdauer_in_min -= min;
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Copies the list's references into a new list. A null source gives null.
        /// </summary>
        private static ArrayList copyArrayList(ArrayList source)
        {
            if (source == null)
                return null;
            ArrayList dict = new ArrayList();
            dict.AddRange(source);
            return dict;
        }

        /// <summary>
        /// Makes new Bedingungszuordnung objects, so the countdown of dauer_minuten in one attempt
        /// does not change the originals.
        /// </summary>
        private static ArrayList copyBedingungen(ArrayList source)
        {
            if (source == null)
                return null;
            ArrayList copy = new ArrayList();
            foreach (Bedingungszuordnung bz in source)
                copy.Add(new Bedingungszuordnung(bz.bp, bz.techPosID, bz.dauer_minuten));
            return copy;
        }

		/// <summary>
		/// Walks forward from the start over shift capacity while avoiding existing bookings. The
		/// whole duration must fit between bookings. On a collision it restarts after the booking
		/// and returns the adjusted start through start. For runtime it also records, in
		/// techPosStartzeiten, when positions that depend on this one through time conditions may
		/// start, unless nurTest is set.
		/// </summary>
		private static DateTime EndeBestimmen(Fertigungsauftrag auftrag, int dauer_in_minuten, ref DateTime start, SchichtKapazitätBuilder skb, TechnologiePosition techPos, PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp bearbeitungstyp, ArrayList involvedRessourcen, ArrayList techPosStartzeiten, bool nurTest)
		{
			/*
			 * horche den Datenbankserver nach geplanten belegungen ab, 
			 * der in dem gegebenen Zeitraum aktiv sind
			 */
			ArrayList belegungenInZeitraum = PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung.LoadRessourcenBelegungFürZeitraumVWT(involvedRessourcen, start);

            ArrayList zugehörigeBedingungen = null;
            ArrayList zugehörigeBedingungenCopy = null;
            // Time conditions matter only for runtime. For setup both lists stay null, and nothing
            // is recorded.
            if (bearbeitungstyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf)
            {
                zugehörigeBedingungen = ZugehörigeBedingungenExtrahierenVWT(techPos, techPos.Technologie, auftrag, dauer_in_minuten);
                zugehörigeBedingungenCopy = copyBedingungen(zugehörigeBedingungen);
            }

            DateTime dt = start;

            RessourcenVerfügbarkeit kapInf = null;

            //Tageszeitzuweisung des Heutigen Termins wird in den Hintergrund geschraubt
            bool heute = true;

            while (kapInf == null)
            {
                kapInf = skb.Build(dt, heute);
                if (kapInf == null)
                {
                    heute = false;
                    dt = dt.AddDays(1);
                    dt = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0);
                }
            }

            int restdauer_in_min = dauer_in_minuten;
            while (restdauer_in_min > 0)
            {
                DateTime colliedEnde = new DateTime(0);
                int freieMinuten = 0;

                // A booking containing dt counts as a collision. Otherwise freieMinuten becomes
                // the gap to the next booking start.
                if (CollidedWithOtherRessourcenbelegungenVWT(belegungenInZeitraum, dt, ref colliedEnde, ref freieMinuten))
                {
                    dt = colliedEnde;		// starte bei Enddatum der vorhergenden Buchung
                    // For example, with 60 minutes needed from 8:00 and a booking from 8:40 to
                    // 9:00, dt reaches 8:40 and collides. The runtime then restarts at 9:00 and
                    // ends at 10:00 if the shift allows.
                    start = colliedEnde;
                    // After a collision the countdown of the conditions starts again from the
                    // original values. The Bedingungszuordnung objects are copied as well, so
                    // reductions made to dauer_minuten in the discarded attempt do not carry over.
                    zugehörigeBedingungenCopy = copyBedingungen(zugehörigeBedingungen);
                    if (!nurTest && techPosStartzeiten != null)
                    {
                        // Start times this position recorded in the discarded attempt are removed,
                        // so dependent positions do not start from a place this runtime no longer
                        // uses.
                        RemoveTechPosStartzeiten(techPosStartzeiten, techPos);
                    }
                    restdauer_in_min = dauer_in_minuten;	// wieder zurücksetzen, um neu die Dauer zählen zu können
                    kapInf = null;

                    while (kapInf == null)
                    {
                        // After a collision, capacity is looked up with heute false.
                        kapInf = skb.Build(dt, false);
                        if (kapInf == null)
                        {
                            dt = dt.AddDays(1);
                            dt = new DateTime(dt.Year, dt.Month, dt.Day, 0, 0, 0, 0);
                        }
                    }
                }
                else
                {
                    int schichtzeit = kapInf.ZeitpunktInSchicht(dt, RessourcenVerfügbarkeit.VORWÄRTS, ref freieMinuten);
                    if (schichtzeit == RessourcenVerfügbarkeit.VOR_SCHICHT)
                    {
                        dt = kapInf.von;
                    }
                    else if (schichtzeit == RessourcenVerfügbarkeit.NACH_SCHICHT)
                    {
                        DateTime dtk = new DateTime(kapInf.datum.Ticks);
                        kapInf = null;
                        while (kapInf == null)
                        {
                            dtk = dtk.AddDays(1);
                            kapInf = skb.Build(dtk, false);
                        }
                    }
                    else // in der Schicht
                    {
                        // Limited to the remaining duration before the interruption check, so an
                        // interruption cannot be skipped beyond the work still to do.
                        freieMinuten = Math.Min(freieMinuten, restdauer_in_min);
                        if (kapInf.IsUnterbrechung(dt, RessourcenVerfügbarkeit.VORWÄRTS, ref freieMinuten))
                        {
                            dt = dt.AddMinutes(freieMinuten);
                        }
                        else
                        {
                            int min = Math.Min(freieMinuten, restdauer_in_min);
                            if (!nurTest && techPosStartzeiten != null &&
                                bearbeitungstyp == PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Bearbeitungstyp.Durchlauf &&
                                zugehörigeBedingungenCopy.Count > 0)
                            {
                                // Each counted step advances the condition countdowns. A condition
                                // fires in the step in which its offset is reached.
                                AddTechPosStartzeit(techPosStartzeiten, zugehörigeBedingungenCopy, dt, techPos, min);
                            }

                            dt = dt.AddMinutes(min);
                            restdauer_in_min -= min;
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Counts each condition's offset down by the minutes of each runtime step. When a step
        /// reaches the offset, it records the time as the step start plus the remaining offset plus
        /// this position's Transportzeit, for the dependent position, and drops the condition. For
        /// example, an offset of 60 with steps of 40 at 8:00 and 50 at 9:00 fires at 9:20, or at
        /// 9:30 with 10 minutes of transport.
        /// </summary>
        private static void AddTechPosStartzeit(ArrayList techPosStartzeiten, ArrayList zugehörigeBedingungen, DateTime laufdatum, TechnologiePosition techPos, int laufzeit)
        {
            for (int i = 0; i < zugehörigeBedingungen.Count; i++)
            {
                // A Gleichzeitig offset of 0 fires in the first step, at that step's start plus
                // transport.
                if (((Bedingungszuordnung)zugehörigeBedingungen[i]).dauer_minuten >= 0)
                {
                    if (laufzeit < ((Bedingungszuordnung)zugehörigeBedingungen[i]).dauer_minuten)
                    {
                        ((Bedingungszuordnung)zugehörigeBedingungen[i]).dauer_minuten -= laufzeit;
                    }
                    else
                    {
                        int transportZeitInMinuten = techPos.CanEigenleistung && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Wert != 0 ?
                            (int)techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert : 0;
                        ZeitBedingung zb = new ZeitBedingung();
                        zb.Zeit = laufdatum.AddMinutes(((Bedingungszuordnung)zugehörigeBedingungen[i]).dauer_minuten + transportZeitInMinuten);
                        // The time carries the producing position's ID, so
                        // RemoveTechPosStartzeiten can take it back after a collision.
                        zb.TechPosID = techPos.ID;

                        bool techPosExistiert = false;
                        foreach (TechPosStartzeit tpsz in techPosStartzeiten)
                        {
                            if (((Bedingungszuordnung)zugehörigeBedingungen[i]).techPosID == tpsz.TechPosID)
                            {
                                // Hinweis: bei Rückwärtsterminierung kann es so vorkommen, dass ein AG zur
                                // gleichen Zeit Zeitbedingungen für sich expremiert. In diesem Fall zählt immer der
                                // überhaupt letzte Zeitpunkt.
                                tpsz.Zeiten.Add(zb);
                                techPosExistiert = true;
                                break;
                            }
                        }
                        if (!techPosExistiert)
                        {
                            TechPosStartzeit tpsz = new TechPosStartzeit();
                            tpsz.TechPosID = ((Bedingungszuordnung)zugehörigeBedingungen[i]).techPosID;
                            tpsz.Zeiten.Add(zb);

                            techPosStartzeiten.Add(tpsz);
                        }
                        
                        // Removing a fired condition and stepping i back keeps the loop on the
                        // next entry.
                        zugehörigeBedingungen.RemoveAt(i);
                        i--;
                    }
                }
            }
        }

        /// <summary>
        /// Removes every time produced by the given position from all entries, and drops entries
        /// left with no times.
        /// </summary>
        private static void RemoveTechPosStartzeiten(ArrayList techPosStartzeiten, TechnologiePosition techPos)
        {
            for (int i = techPosStartzeiten.Count - 1; i >= 0 ; i--)
            {
                TechPosStartzeit tpsz = (TechPosStartzeit)techPosStartzeiten[i];
                for (int j = tpsz.Zeiten.Count - 1; j >=0 ; j--)
                {
                    if (((ZeitBedingung)tpsz.Zeiten[j]).TechPosID == techPos.ID)
                    {
                        tpsz.Zeiten.RemoveAt(j);
                    }
                }
                if (tpsz.Zeiten.Count == 0)
                    techPosStartzeiten.RemoveAt(i);
            }
        }

        /// <summary>
        /// A booking with DateVon at or before datum and DateBis after it is a collision, and its
        /// end is returned. Otherwise the gap to the nearest later booking start is returned in
        /// whole minutes (600000000 ticks each), with int.MaxValue when there is none.
        /// </summary>
        private static bool CollidedWithOtherRessourcenbelegungenVWT(ArrayList ressourcenbelegungen, DateTime datum, ref DateTime collidedEnde,ref int freieMinuten)
        {
            freieMinuten = int.MaxValue;
            foreach (Ressourcenbelegung r in ressourcenbelegungen)
            {
                if (r.DateBis > datum)
                {
                    if (r.DateVon <= datum)
                    {
						collidedEnde = r.DateBis;
                        freieMinuten = 0;
                        return true;
                    }
                    // Integer division drops partial minutes. For example, a gap of 90 seconds
                    // counts as 1 minute.
                    long min = ((r.DateVon.Ticks-datum.Ticks) / 600000000L);
                    if (min < freieMinuten)
                        freieMinuten = (int)min;
                }
            }
            return false;
        }
        /// <summary>
        /// Backward mirror. A booking with DateVon before datum and DateBis at or after it is a
        /// collision, so a booking that ends exactly at datum also blocks it. Its start is
        /// returned.
        /// </summary>
        private static bool CollidedWithOtherRessourcenbelegungenRWT(ArrayList ressourcenbelegungen, DateTime datum, ref DateTime collidedStart, ref int freieMinuten)
        {
            freieMinuten = int.MaxValue;
            foreach (Ressourcenbelegung r in ressourcenbelegungen)
            {
                if (r.DateVon < datum)
                {
                    if (r.DateBis >= datum)
                    {
                        collidedStart = r.DateVon;
                        freieMinuten=0;
                        return true;
                    }
                    long min = ((datum.Ticks - r.DateBis.Ticks) / 600000000L);
                    if (min < freieMinuten)
                        freieMinuten = (int)min;
                }
            }
            return false;
        }

        /// <summary>
        /// For every position holding a condition on this one, it returns that position's PosID
        /// with the offset into this runtime at which it may start. Gleichzeitig gives 0, and
        /// ProzentFertig the share of the duration, so 120 minutes at 25 percent give 30. Other
        /// types also give 0.
        /// </summary>
        private static ArrayList ZugehörigeBedingungenExtrahierenVWT(TechnologiePosition techPos, Technologie tech, Fertigungsauftrag auftrag, int dauerInMin)
        {
            ArrayList besondereZeitbedingungen = new ArrayList();
            if (auftrag == null)
                return besondereZeitbedingungen;

            foreach (TechnologiePosition x in tech.Positioncollection)
            {
                foreach (BedingungPosition bp in x.BedingungCollection)
                {
                    if (bp.PositionID == techPos.PosID)
                    {
                        int laufzeit = 0;
                        if (bp.BedTyp == BedingungsTyp.Gleichzeitig)
                        {
                            laufzeit = 0;
                        }
                        else if (bp.BedTyp == BedingungsTyp.ProzentFertig)
                        {
                            laufzeit =  (int)(dauerInMin * bp.BedWertProzent / 100M);
                        }
                        besondereZeitbedingungen.Add(
                            new Bedingungszuordnung (
                            bp,
                            x.PosID,
                            laufzeit));
                        // Es kann nur eine Bedingung pro AG geben.
                        break;
                    }
                }
            }
            return besondereZeitbedingungen;
        }

        /// <summary>
        /// For every condition of this position, it finds the target position and returns the
        /// target's runtime after the condition point. Gleichzeitig gives the full runtime, and
        /// ProzentFertig the runtime minus the share, so 200 minutes at 25 percent give 150.
        /// Targets without own work or TPMax are skipped.
        /// </summary>
        private static ArrayList ZugehörigeBedingungenExtrahierenRWT(TechnologiePosition techPos, Fertigungsauftrag auftrag)
        {
            ArrayList besondereZeitbedingungen = new ArrayList();
            if (auftrag == null)
                return besondereZeitbedingungen;

            foreach (BedingungPosition bp in techPos.BedingungCollection)
            {
                foreach (TechnologiePosition x in techPos.Technologie.Positioncollection)
                {
                    if (bp.PositionID == x.PosID)
                    {
                        if (!x.CanEigenleistung || x.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax == null)
                            break;
                        decimal menge = Einplaner.MengeBestimmen(x.PosID, auftrag);
                        int laufzeit = (int)(x.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert * menge);

                        int bedDauer = 0;
                        if (bp.BedTyp == BedingungsTyp.Gleichzeitig)
                        {
                            bedDauer = laufzeit;
                        }
                        else if (bp.BedTyp == BedingungsTyp.ProzentFertig)
                        {
                            bedDauer = laufzeit - (int)(x.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Convert(EinheitenTabelle.GetEinheitByID(_mineinheit)).Wert * menge * bp.BedWertProzent / 100M);
                        }
                        besondereZeitbedingungen.Add(new Bedingungszuordnung (
                            bp,
                            x.PosID,
                            bedDauer));
                        // Es kann nur eine Bedingung pro AG geben.
                        break;
                    }
                }
            }
            return besondereZeitbedingungen;
        }


        /// <summary>
        /// Pairs a condition with the dependent position's PosID and the minutes still to count.
        /// EndeBestimmen and AddTechPosStartzeit reduce dauer_minuten in place, which is why copies
        /// are made before each attempt.
        /// </summary>
        private class Bedingungszuordnung
        { 
            public BedingungPosition bp;
            public int techPosID;
            public int dauer_minuten;

            public Bedingungszuordnung(BedingungPosition bp, int techPosID, int dauer_minuten)
            {
                this.bp = bp;
                this.techPosID = techPosID;
                this.dauer_minuten=dauer_minuten;
            }
        }

        /// <summary>
        /// Collects, per target position ID, the times its conditions produced. Forward planning
        /// starts the position at the latest of them.
        /// </summary>
        private class TechPosStartzeit
        {
            public int TechPosID;

            public ArrayList Zeiten = new ArrayList();
        }
        /// <summary>
        /// A point in time together with a position ID: the producing position in forward planning,
        /// and the position itself in backward planning.
        /// </summary>
        public class ZeitBedingung
        {
            public DateTime Zeit;
            public int TechPosID;
        }
        /// <summary>
        /// Sorts DateTime values in ascending order. Any other element type fails the cast.
        /// </summary>
        public class DateComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                return DateTime.Compare((DateTime)x, (DateTime)y);
            }
        }

        /// <summary>
        /// Sorts ZeitBedingung entries by time, ascending, so the last entry is the latest.
        /// </summary>
        public class ZeitBedingungComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                return DateTime.Compare(((ZeitBedingung)x).Zeit, ((ZeitBedingung)y).Zeit);
}
        }

		/// <summary>
		/// Passes the old-booking assignment only when reuse is allowed. Otherwise resources are
		/// always resolved anew.
		/// </summary>
		private ArrayList GetRessourcen(TechnologiePosition techPos, DateTime zeitpunkt, int dauerInMinuten, Planungstyp richtung, Einplanung.Datenklassen.Bearbeitungstyp typ)
        {
            return GetRessourcen(auftrag, alteRessourcenBelegungNutzen ? alteTechPosRBZ : null, techPos, zeitpunkt, dauerInMinuten, richtung, typ);
        }

        /// <summary>
        /// Without an order, pool members are ranked without condition extraction, because the
        /// Extrahieren methods return an empty list for a null order.
        /// </summary>
        public static ArrayList GetRessourcen(TechPosRessourcenBelegungZuordnung techPosRBZ, TechnologiePosition techPos, DateTime zeitpunkt, int dauerInMinuten, Planungstyp richtung, Einplanung.Datenklassen.Bearbeitungstyp typ)
        {
            return GetRessourcen(null, techPosRBZ, techPos, zeitpunkt, dauerInMinuten, richtung, typ);
        }
           

        /// <summary>
        /// Gets the resources for a setup or runtime step. Previous resource IDs from the
        /// old-booking assignment are reused if present. Otherwise the resources are resolved from
        /// the AG's criteria, and a pool with more members than it needs is narrowed to its
        /// best-ranked members for this time and duration.
        /// </summary>
        private static ArrayList GetRessourcen(Fertigungsauftrag auftrag, TechPosRessourcenBelegungZuordnung techPosRBZ, TechnologiePosition techPos, DateTime zeitpunkt, int dauerInMinuten, Planungstyp richtung, Einplanung.Datenklassen.Bearbeitungstyp typ)
        {
            ArrayList ret = new ArrayList();
            List<int> ressourcenIds = null;
            if (techPosRBZ != null)
            {
                if (typ == Einplanung.Datenklassen.Bearbeitungstyp.Rüst)
                    ressourcenIds = techPosRBZ.RessourcenHeaderIDsRüsten(techPos.ID);
                else
                    ressourcenIds = techPosRBZ.RessourcenHeaderIDsDurchlauf(techPos.ID);
            }

            // A non-null but empty ID list yields no resources, so the callers create no booking
            // for that step.
            if (ressourcenIds != null)
            {
                foreach (int id in ressourcenIds)
                    ret.Add(RessourcenFactory.CreateRessource(id));
            }
            else
            {
                ArrayList involved = new ArrayList(RessourcenAuflöser.RessourcenAnhandKriterienExtrahieren(techPos.Arbeitsgang.Eigenleistung.Ressourcen, typ));

                ArrayList lastInvolved = new ArrayList();
                for (int i = 0; i < involved.Count; i++)
                {
                    EigenleistungRessourcen er = (EigenleistungRessourcen)involved[i];

                    if (er.Ressource.StrukturTyp == StrukturTyp.Maschinenpool ||
                        er.Ressource.StrukturTyp == StrukturTyp.Arbeitskraftpool)
                    {
                        // Only pools marked for planning are narrowed. Members colliding with
                        // resources already chosen, or dismissed by the given time, are removed
                        // first.
                        if (er.BeimTerminierenBerücksichtigen == true) 
                        {
                            int currPoolCount = er.AnzahlRessourcen;
                            ((PoolBase)er.Ressource).KickKollisionen(lastInvolved);
                            ((PoolBase)er.Ressource).KickKollisionen(involved);
                            ((PoolBase)er.Ressource).KickEntlassene(zeitpunkt);

                            ArrayList members = ((PoolBase)er.Ressource).MemberList;
                            // If the pool still has more members than it needs, PoolAuflösen ranks
                            // them and the first AnzahlRessourcen members are taken.
                            if (members.Count > currPoolCount)
                            {
                                members = new ArrayList();
                                ArrayList p = PoolAuflösen(auftrag, (PoolBase)er.Ressource, dauerInMinuten, zeitpunkt, techPos, typ, richtung);

                                for (int j = 0; j < currPoolCount; j++)
                                    members.Add(p[j]);
                            }
                            // Chosen pool members are collected, so the next pool removes them as
                            // collisions and the same resource is not picked twice.
                            lastInvolved.AddRange(members);
                        }
                    }
                }

                if (involved.Count > 0)
                {
                    // All criteria entries are resolved for the time and duration. The chosen pool
                    // members are then appended to the result.
                    ret = RessourcenAuflöser.RessourcenAuflösen(involved, zeitpunkt, dauerInMinuten, richtung, true);
                }
                ret.AddRange(lastInvolved);
            }
            return ret;
        }
        #endregion

        #endregion //Methoden
    }
}
