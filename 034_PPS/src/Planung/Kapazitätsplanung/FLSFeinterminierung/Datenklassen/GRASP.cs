/*
 * Builds a forward schedule for a list of jobs with a randomized greedy search. The constructor
 * collects the distinct production orders and then runs maxIteration rounds inside one database
 * transaction. Each round copies the input list and repeatedly picks a random job from a
 * restricted candidate list, which holds the next unscheduled step of each order. It places that
 * job after its predecessor, with setup and run phases fitted into shift capacity and around jobs
 * already on the same machine. A round's copy becomes bestSolution when its latest end time is
 * earlier.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien.PositionenUndCollections;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;

namespace PPS.Planung.Kapazitätsplanung.FLSFeinterminierung.Datenklassen
{
    public class GRASP
    {
        /// <summary>
        /// Fraction of the duration-sorted candidate list that GetRCL keeps; see the example there.
        /// </summary>
        private float alpha;
        private int maxIteration;
        private DateTime dateVon;
        private DateTime dateBis;
        private List<Fertigungsauftrag> aufträge;
        /// <summary>
        /// Null until the first round; because makespan(null) is DateTime.MaxValue, the first
        /// round's result is taken unless its own makespan is MaxValue.
        /// </summary>
        public List<job> bestSolution;
        private List<job> solution;
        private List<job> iniSolution;
        /// <summary>
        /// One generator per instance, used only to choose from the candidate list.
        /// </summary>
        private Random zufall = new Random();

        public List<job> Solution
        {
            get { return solution; }
        }

        /// <summary>
        /// All optimisation happens in this constructor; when it returns, bestSolution holds the
        /// result. pd may be null.
        /// </summary>
        public GRASP(int iter, float alpha, DateTime von, DateTime bis, List<job> Solution, ProgressDialog3 pd)
        {
            this.alpha = alpha;
            maxIteration = iter;
            dateVon = von;
            dateBis = bis;
            solution = Solution;
            // Same list object as solution at first; each round later replaces it with a fresh
            // copy.
            iniSolution = Solution;
            aufträge = new List<Fertigungsauftrag>();
            foreach (job eintrag in iniSolution)
            {
                // Only the ID of this new object is used, in the duplicate test; the list stores
                // the job's own order object.
                Fertigungsauftrag auftrag = new Fertigungsauftrag(eintrag.auftrag.ID);
                // Each order appears once, in first-seen order, and GetRCL walks the orders in
                // this order.
                if (!FAVorhanden(auftrag))
                {
                    aufträge.Add(eintrag.auftrag);
                }
            }
            if (pd != null)
            {
                pd.SetMaximum(maxIteration);
            }
            Optimierung(pd);
        }

        private bool FAVorhanden(Fertigungsauftrag fa)
        {
            foreach (Fertigungsauftrag auftrag in aufträge)
            {
                if (fa.ID == auftrag.ID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Every round runs in one transaction. Any exception is passed to
        /// ZephirEvents.Notification and rolled back but not rethrown, so the constructor returns
        /// normally with bestSolution left as it was at that point. The dialog is closed in every
        /// case.
        /// </summary>
        private void Optimierung(ProgressDialog3 pd)
        {
            try
            {
                User.Current.Datenbankverbindung.BeginTransaction();
                OptimierungStarten(pd);
                User.Current.Datenbankverbindung.Commit();
            }
            catch (Exception ex)
            {
                ZephirEvents.Notification(ex);
                User.Current.Datenbankverbindung.Rollback();
            }
            finally
            {
                if (pd != null)
                {
                    pd.CloseDialog(false);
                }
            }
        }

        private void OptimierungStarten(ProgressDialog3 pd)
        {
            // Every round starts from the input list, not from the best result so far, so the
            // rounds are independent samples.
            for (int iteration = 0; iteration < maxIteration; iteration++)
            {
                iniSolution = greedyRandomized(alpha, Solution);
                // makespan sorts both lists in place by end time; the strict comparison keeps the
                // earlier of two equal results.
                if (makespan(iniSolution) < makespan(bestSolution))
                {
                    bestSolution = iniSolution;
                }
            }
            // Leaves bestSolution sorted by end time, with the latest-ending job last.
            makespan(bestSolution);
        }

        /// <summary>
        /// Returns the latest end time after an in-place sort. An empty list makes the index -1 and
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private DateTime makespan(List<job> solution)
        {
            if (solution == null)
            {
                return DateTime.MaxValue;
            }
            JobComparer comparer = new JobComparer(JobComparer.ENDTIME);
            solution.Sort(comparer);
            return solution[solution.Count - 1].ende;
        }

        /// <summary>
        /// Works on a copy so the input jobs keep their times. The loop ends when GetRCL finds no
        /// job with status GELADEN; each pass sets one chosen job to FEINTERMINIERT, which removes
        /// it from the next candidate list.
        /// </summary>
        private List<job> greedyRandomized(float alpha, List<job> solution)
        {
            List<job> kopie = kopiereSolution(solution);
            List<job> rcl = GetRCL(kopie, alpha);
            while (rcl.Count != 0)
            {
                int index = zufall.Next(0, rcl.Count);
                job gewählt = rcl[index];
                Einplanen(gewählt, kopie);
                // gewählt is itself an element of kopie, so this normally finds that same object
                // and writes its new times and status back onto it.
                foreach (job eintrag in kopie)
                {
                    if (eintrag.tpos == gewählt.tpos)
                    {
                        eintrag.start = gewählt.start;
                        eintrag.ende = gewählt.ende;
                        eintrag.status = ZuordnungStatus.FEINTERMINIERT;
                        break;
                    }
                }
                rcl.RemoveAt(index);
                // Rebuilt after every choice because scheduling one step can make the next step of
                // the same order a candidate.
                rcl = GetRCL(kopie, alpha);
            }
            return kopie;
        }

        /// <summary>
        /// New job objects share auftrag, tech, techposition and vorgänger with the source jobs.
        /// rüsten and durchlauf are structs, so their times are copied by value.
        /// </summary>
        private List<job> kopiereSolution(List<job> solution)
        {
            List<job> kopie = new List<job>();
            foreach (job quelle in solution)
            {
                job ziel = new job();
                ziel.auftrag = quelle.auftrag;
                ziel.dauer = quelle.dauer;
                ziel.durchlauf = quelle.durchlauf;
                ziel.ende = quelle.ende;
                ziel.maschineId = quelle.maschineId;
                ziel.rüsten = quelle.rüsten;
                ziel.start = quelle.start;
                ziel.status = quelle.status;
                ziel.tech = quelle.tech;
                ziel.techposition = quelle.techposition;
                ziel.tpos = quelle.tpos;
                ziel.vorgänger = quelle.vorgänger;
                kopie.Add(ziel);
            }
            return kopie;
        }

        /// <summary>
        /// Computes the earliest start from the predecessor, adds any waiting time, and then places
        /// setup and run phases one after another. When no run time or no run resources exist,
        /// job.ende keeps the value copied from the input.
        /// </summary>
        private void Einplanen(job job, List<job> eingeplant)
        {
            TechnologiePosition techPos = job.techposition;
            DateTime start = GetMöglicherStart(job, eingeplant);
            if (techPos.CanEigenleistung && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit != null && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Wert != decimal.Zero)
            {
                // The waiting time is converted to the unit with ID 12, truncated and added as
                // minutes before setup begins.
                start = start.AddMinutes((int)techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.Wartezeit.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert);
            }
            SchichtKapazitätBuilder builder;
            if (techPos.CanEigenleistung && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS != null && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Wert != decimal.Zero)
            {
                int rüstzeit = (int)techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TS.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert;
                // When no resources are found, setup is skipped and the job starts at the computed
                // start without a setup window.
                ArrayList ressourcen = Feineinplaner.GetRessourcen(null, techPos, start, rüstzeit, Planungstyp.vorwärts, Bearbeitungstyp.Rüst);
                if (ressourcen.Count > 0)
                {
                    builder = new SchichtKapazitätBuilder(ressourcen);
                    DateTime rüstStart;
                    // At the start of the planning window, setup begins exactly there; otherwise
                    // Feineinplaner.StartBestimmen chooses a start against the shift builder.
                    if (start == dateVon)
                    {
                        rüstStart = start;
                    }
                    else
                    {
                        rüstStart = Feineinplaner.StartBestimmen(rüstzeit, start, builder);
                    }
                    // EndeBestimmen can move rüstStart past collisions, so rüsten.start is read
                    // only after the call.
                    job.rüsten.ende = EndeBestimmen(job, job.auftrag, rüstzeit, ref rüstStart, builder, techPos, Bearbeitungstyp.Rüst, ressourcen, eingeplant);
                    job.rüsten.start = rüstStart;
                    job.start = job.rüsten.start;
                    // The run phase begins where setup ends.
                    start = job.rüsten.ende;
                }
                else
                {
                    job.start = start;
                }
            }
            else
            {
                job.start = start;
            }
            if (techPos.CanEigenleistung && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax != null && techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Wert != decimal.Zero)
            {
                // Production time is the per-unit time times the quantity truncated to int, the
                // product then truncated to whole minutes, e.g. 3 min × 40 units = 120 minutes.
                int durchlaufzeit = (int)(techPos.Arbeitsgang.Eigenleistung.Zeitobjekt.TPMax.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert * (int)Feineinplaner.MengeBestimmen(techPos.PosID, job.auftrag));
                ArrayList ressourcen = Feineinplaner.GetRessourcen(null, techPos, start, durchlaufzeit, Planungstyp.vorwärts, Bearbeitungstyp.Durchlauf);
                if (ressourcen.Count > 0)
                {
                    builder = new SchichtKapazitätBuilder(ressourcen);
                    // start may be pushed later by EndeBestimmen, and durchlauf.start takes the
                    // adjusted value; job.start remains the setup start.
                    job.durchlauf.ende = EndeBestimmen(job, job.auftrag, durchlaufzeit, ref start, builder, techPos, Bearbeitungstyp.Durchlauf, ressourcen, eingeplant);
                    job.durchlauf.start = start;
                    job.ende = job.durchlauf.ende;
                }
            }
        }

        /// <summary>
        /// Returns the end time of a block of dauer_inminuten working minutes that begins at or
        /// after start. Through ref, start ends up holding the block's actual beginning. Time is
        /// consumed only inside shifts and outside breaks, in chunks limited by the next job on the
        /// same machine. A collision restarts the whole duration after the colliding job.
        /// </summary>
        private DateTime EndeBestimmen(job job, Fertigungsauftrag auftrag, int dauer_inminuten, ref DateTime start, SchichtKapazitätBuilder skb, TechnologiePosition techPos, Bearbeitungstyp bearbeitungstyp, ArrayList involvedRessourcen, List<job> eingeplant)
        {
            // Fetched once: the jobs on the same machine that end after the initial start; later
            // collisions are checked only against this list.
            ArrayList jobsAufMaschine = GetEingeplanteJobsAufMaschine(job.maschineId, start, eingeplant);
            DateTime zeitpunkt = start;
            RessourcenVerfügbarkeit verfügbarkeit = null;
            bool ersterTag = true;
            // Build returns null for a day without availability; this loop has no day limit.
            while (verfügbarkeit == null)
            {
                verfügbarkeit = skb.Build(zeitpunkt, ersterTag);
                if (verfügbarkeit == null)
                {
                    ersterTag = false;
                    zeitpunkt = zeitpunkt.AddDays(1d);
                    // Reset to midnight so the next day is searched from its beginning; only the
                    // first day is built with ersterTag true.
                    zeitpunkt = new DateTime(zeitpunkt.Year, zeitpunkt.Month, zeitpunkt.Day, 0, 0, 0);
                }
            }
            int restdauer = dauer_inminuten;
            while (restdauer > 0)
            {
                DateTime kollisionsEnde = new DateTime(0L);
                int freiminuten = 0;
                if (CollidedWithOtherJobs(jobsAufMaschine, zeitpunkt, ref kollisionsEnde, ref freiminuten))
                {
                    zeitpunkt = kollisionsEnde;
                    start = kollisionsEnde;
                    // The block must not be split by another job, so the minutes already done are
                    // dropped. Example: 60 minutes needed, 20 done from 8:00 to 8:20, another job
                    // from 8:20 to 9:00: the new start is 9:00 and 60 minutes remain.
                    restdauer = dauer_inminuten;
                    verfügbarkeit = null;
                    while (verfügbarkeit == null)
                    {
                        verfügbarkeit = skb.Build(zeitpunkt, false);
                        if (verfügbarkeit == null)
                        {
                            zeitpunkt = zeitpunkt.AddDays(1d);
                            zeitpunkt = new DateTime(zeitpunkt.Year, zeitpunkt.Month, zeitpunkt.Day, 0, 0, 0, 0);
                        }
                    }
                }
                else
                {
                    // freiminuten arrives holding the minutes until the next job on the machine
                    // starts, or int.MaxValue if there is none.
                    int lage = verfügbarkeit.ZeitpunktInSchicht(zeitpunkt, RessourcenVerfügbarkeit.VORWÄRTS, ref freiminuten);
                    if (lage == RessourcenVerfügbarkeit.VOR_SCHICHT)
                    {
                        zeitpunkt = verfügbarkeit.von;
                    }
                    else if (lage == RessourcenVerfügbarkeit.NACH_SCHICHT)
                    {
                        // zeitpunkt is left as it is and is placed against the new day's
                        // availability on the next pass.
                        DateTime tag = verfügbarkeit.datum;
                        verfügbarkeit = null;
                        while (verfügbarkeit == null)
                        {
                            tag = tag.AddDays(1d);
                            verfügbarkeit = skb.Build(tag, false);
                        }
                    }
                    else
                    {
                        freiminuten = Math.Min(freiminuten, restdauer);
                        // A break advances zeitpunkt by the freiminuten value returned from the
                        // call without using up restdauer.
                        if (verfügbarkeit.IsUnterbrechung(zeitpunkt, RessourcenVerfügbarkeit.VORWÄRTS, ref freiminuten))
                        {
                            zeitpunkt = zeitpunkt.AddMinutes(freiminuten);
                        }
                        else
                        {
                            // Example: restdauer 90 and freiminuten 30 move zeitpunkt by 30
                            // minutes and leave restdauer at 60.
                            int minuten = Math.Min(freiminuten, restdauer);
                            zeitpunkt = zeitpunkt.AddMinutes(minuten);
                            restdauer -= minuten;
                        }
                    }
                }
            }
            return zeitpunkt;
        }

        /// <summary>
        /// The strict comparison leaves out a job that ends exactly at start.
        /// </summary>
        private ArrayList GetEingeplanteJobsAufMaschine(int id, DateTime start, List<job> eingeplant)
        {
            ArrayList jobs = new ArrayList();
            foreach (job eintrag in eingeplant)
            {
                if (eintrag.maschineId == id && eintrag.ende > start)
                {
                    jobs.Add(eintrag);
                }
            }
            return jobs;
        }

        /// <summary>
        /// Returns true for the first job in list order with start &lt;= datum &lt; ende, with end
        /// set to that job's end. Otherwise freiminuten becomes the rounded-up minutes until the
        /// earliest later job start, or int.MaxValue if there is none.
        /// </summary>
        private bool CollidedWithOtherJobs(ArrayList jobs, DateTime datum, ref DateTime end, ref int freiminuten)
        {
            freiminuten = int.MaxValue;
            foreach (job eintrag in jobs)
            {
                if (eintrag.ende > datum)
                {
                    if (eintrag.start <= datum)
                    {
                        end = eintrag.ende;
                        freiminuten = 0;
                        return true;
                    }
                    // Ceiling division on ticks, e.g. a job starting 90 seconds after datum gives
                    // 2 minutes.
                    long minutenBisStart = (eintrag.start.Ticks - datum.Ticks + TimeSpan.TicksPerMinute - 1) / TimeSpan.TicksPerMinute;
                    if (minutenBisStart < freiminuten)
                    {
                        freiminuten = (int)minutenBisStart;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Raises the field dateVon to the database's current time, which also affects every later
        /// call and the check in Einplanen. The start is dateVon unless the predecessor's job is
        /// already FEINTERMINIERT; then it is that job's end plus transport time, not compared with
        /// dateVon. If several entries match the predecessor, the last one wins.
        /// </summary>
        private DateTime GetMöglicherStart(job job, List<job> eingeplant)
        {
            DateTime jetzt = User.Current.Datenbankverbindung.GetDateTime();
            if (jetzt > dateVon)
            {
                dateVon = jetzt;
            }
            DateTime start = dateVon;
            job vorgängerJob = null;
            if (job.vorgänger != null)
            {
                foreach (job eintrag in eingeplant)
                {
                    if (eintrag.tpos == job.vorgänger.ID)
                    {
                        vorgängerJob = eintrag;
                    }
                }
            }
            if (vorgängerJob != null && vorgängerJob.status == ZuordnungStatus.FEINTERMINIERT)
            {
                start = vorgängerJob.ende;
                if (vorgängerJob.techposition.CanEigenleistung && vorgängerJob.techposition.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit != null && vorgängerJob.techposition.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Wert != decimal.Zero)
                {
                    start = start.AddMinutes((int)vorgängerJob.techposition.Arbeitsgang.Eigenleistung.Zeitobjekt.Transportzeit.Convert(EinheitenTabelle.GetEinheitByID(12)).Wert);
                }
            }
            return start;
        }

        /// <summary>
        /// For each order, walks its technology positions in order and takes the first job with
        /// status GELADEN at the first position that has one, so each order contributes at most one
        /// candidate. The candidates are sorted by ascending dauer and the first floor(count ×
        /// alpha) are kept. Example: 5 candidates with alpha 0.5 keep 2; with alpha 0.1 the count
        /// is 0 and all 5 stay.
        /// </summary>
        private List<job> GetRCL(List<job> sol, float alpha)
        {
            List<job> rcl = new List<job>();
            foreach (Fertigungsauftrag auftrag in aufträge)
            {
                for (int i = 0; i < auftrag.Technologie.Positioncollection.Count; i++)
                {
                    TechnologiePosition position = auftrag.Technologie.Positioncollection[i];
                    int anzahlVorher = rcl.Count;
                    foreach (job eintrag in sol)
                    {
                        if (position.ID == eintrag.tpos && eintrag.status == ZuordnungStatus.GELADEN)
                        {
                            rcl.Add(eintrag);
                            break;
                        }
                    }
                    if (rcl.Count != anzahlVorher)
                    {
                        break;
                    }
                }
            }
            JobComparer comparer = new JobComparer(JobComparer.KÜRZESTER);
            rcl.Sort(comparer);
            int anzahl = (int)Math.Floor(rcl.Count * alpha);
            if (anzahl > 0)
            {
                rcl = rcl.GetRange(0, anzahl);
            }
            return rcl;
        }
    }
}
