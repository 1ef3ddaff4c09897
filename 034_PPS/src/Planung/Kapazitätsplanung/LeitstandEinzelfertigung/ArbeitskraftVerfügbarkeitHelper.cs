/*
 * Builds and edits a step-function timeline of how many workers are available, held as a list of
 * back-to-back intervals that each carry a count. BerechneVerfügbarkeit derives the timeline from
 * shift models, holidays and absences: UnterbrechungenErmitteln yields each worker's off-shift
 * periods, a sweep sums them, ÜberschreibeBereich lets entries from LEFzeitmodell replace
 * stretches, and Komprimiere merges equal neighbours. GetIstWerte builds a comparable timeline
 * from planned assignments, and ÜberschreitungenTage compares two timelines to collect days where
 * the plan needs more workers than are available. GetBereich clips a timeline to a window. Bounds
 * are stored as local time, while sweeps and range edits compare in UTC.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen;


namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung
{
    /// <summary>
    /// The list itself is the timeline; the searches and ÜberschreibeBereich expect it sorted and
    /// gap-free, with each entry's bis equal to the next entry's von.
    /// </summary>
    public class ArbeitskraftVerfügbarkeitHelper : List<ArbeitskraftVerfügbarkeit>
    {
        /// <summary>
        /// Highest Anzahl of any entry; set at the end of BerechneVerfügbarkeit and tracked while
        /// building in GetIstWerte, and read by ÜberschreitungenTage, which returns no days for a
        /// plan whose maximum is 0.
        /// </summary>
        public int MaxArbeitskräfte;

        /// <summary>
        /// Die Liste muss lückenlos in Bereichen von in Sekunden exakten Zeitgrenzen aufgeteilt sein.Eine Zeit muss EXAKT einem Element zuzuordnen sein.
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public int FindIndexLokalzeit(DateTime time)
        {
            // Binary search over half-open intervals [von, bis) in local time; returns -1 for an
            // empty list, a time before the first von or after the last bis, or when the search
            // ends on an entry that does not contain the time.
            int links = 0;
            int rechts = Count - 1;
            int mitte = 0;
            if (Count == 0 || this[0].von > time || this[Count - 1].bis < time)
                return -1;
            // The last entry is checked up front because the halving below only moves links as far
            // as rechts-1 and would otherwise never reach the last index.
            if (this[rechts].von <= time && this[rechts].bis > time)
                return rechts;
            while (true)
            {
                // The loop stops once the midpoint stops changing, i.e. links and rechts are
                // adjacent and neither can move; since mitte starts at 0, a list of one or two
                // entries stops before the first probe and only index 0 is tested below.
                if (mitte == ((links + rechts) >> 1))//nur eine Überprüfung ob der index immer doppelt vorkommen kann
                    break;
                mitte = (links + rechts) >> 1;

                if (this[mitte].von > time)
                    rechts = mitte;
                else if (this[mitte].bis <= time)
                    links = mitte;
                else
                    break;
            }

            // A time equal to the last entry's bis passes the range test above but fails here.
            // Example: entries [08–09], [09–10], [10–11] and 09:30: the last entry misses, mitte 1
            // contains 09:30, result 1; for 11:00 links moves to 1, the midpoint repeats, entry 1
            // fails and the result is -1.
            if (mitte < 0 || mitte >= Count || this[mitte].von > time || this[mitte].bis <= time)
            {
                return -1;
            }
            return mitte;
        }
        /// <summary>
        /// Die Liste muss lückenlos in Bereichen von in Sekunden exakten Zeitgrenzen aufgeteilt sein.Eine Zeit muss EXAKT einem Element zuzuordnen sein.
        /// </summary>
        /// <param name="utc"></param>
        /// <returns></returns>
        public int FindIndexUTC(DateTime utc)
        {
            // Same search as FindIndexLokalzeit, but each von and bis is converted to UTC before
            // comparing, so the argument must be a UTC time; ÜberschreibeBereich passes bounds
            // taken from ToUniversalTime.
            int links = 0;
            int rechts = Count - 1;
            int mitte = 0;
            if (Count == 0 || this[0].von.ToUniversalTime() > utc || this[Count - 1].bis.ToUniversalTime() < utc)
                return -1;
            if (this[rechts].von.ToUniversalTime() <= utc && this[rechts].bis.ToUniversalTime() > utc)
                return rechts;

            while (true)
            {
                if (mitte == ((links + rechts) >> 1))
                    break;
                mitte = (links + rechts) >> 1;

                if (this[mitte].von.ToUniversalTime() > utc)
                    rechts = mitte;
                else if (this[mitte].bis.ToUniversalTime() <= utc)
                    links = mitte;
                else
                    break;
            }

            if (mitte < 0 || mitte >= Count || this[mitte].von.ToUniversalTime() > utc || this[mitte].bis.ToUniversalTime() <= utc)
            {
                return -1;
            }
            return mitte;
        }

        /// <summary>
        /// Rebuilds the list for the display window: contents and MaxArbeitskräfte are reset,
        /// filled from shift models when the global setting allows, otherwise with one zero entry,
        /// and then partly overwritten by LEFzeitmodell entries.
        /// </summary>
        public void BerechneVerfügbarkeit(DateTime AnzeigeStart, DateTime AnzeigeEnde, List<Datenklassen.LightweightArbeitskraft> alArbeiter)
        {
            this.Clear();
            this.MaxArbeitskräfte = 0;
            int arbeiterCount = alArbeiter.Count;

            // Both static flags are switched on for the whole build and switched off again just
            // before the final compression.
            Technologien.Zeitplanung.Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = true;
            Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetBetriebskalender = true;

            List<int> alPersonalIDs = new List<int>();
            Hashtable htSKBuilder = new Hashtable();
            Dictionary<int, Betriebskalender.Betriebskalendar.Betriebskalendar> htBetriebskalender = new Dictionary<int, Betriebskalender.Betriebskalendar.Betriebskalendar>();
            // Holidays are fetched one day beyond each end of the window, matching the one-day
            // margin of the shift evaluation below, and are passed to LEFzeitmodell.LadeEinträge
            // whether or not shift models are loaded.
            List<DateTime> alFeiertage = new List<DateTime>((DateTime[])Betriebskalender.Betriebskalendar.Betriebskalendar.FeiertageList(AnzeigeStart.AddDays(-1), AnzeigeEnde.AddDays(1), WindowsControlLibrary.Benutzerverwaltung.User.Current.Mandant.DefaultBundID).ToArray(typeof(DateTime)));
            if (LeitstandEFGlobaleEinstellungen.GetGlobaleEinstellungen().SchichtmodelleLaden)
            {
                //Das erstellen des SchichtkapazitätsBuilder dauert ziemlich lange,da für jeden Mitarbeiter ein Schichtmodell erstellt wird(mit Datenbankzugriffen).
                //Dies soll möglichst schnell durchgeführt werden.
                foreach (var arbeiter in alArbeiter)
                {
                    alPersonalIDs.Add(arbeiter.PersonalID);
                    // One SchichtKapazitätBuilder is kept per worker ID, so a worker listed twice
                    // gets one builder, while its PersonalID is still added to alPersonalIDs each
                    // time.
                    if (!htSKBuilder.ContainsKey(arbeiter.ID))
                    {
                        System.Collections.ArrayList alArbeiterAK = new System.Collections.ArrayList();
                        Ressourcen.Mitarbeiter.Arbeitskraft AK = new Ressourcen.Mitarbeiter.Arbeitskraft(arbeiter.ID);
                        alArbeiterAK.Add(AK);
                        Planung.Kapazitätsplanung.Einplanung.SchichtKapazitätBuilder skb = new Planung.Kapazitätsplanung.Einplanung.SchichtKapazitätBuilder(alArbeiterAK);
                        htSKBuilder.Add(arbeiter.ID, skb);
                    }
                }

                // Absences for all collected personnel IDs are read in one call, keyed by
                // PersonalID; a worker missing from this dictionary makes the indexer below throw,
                // which the catch treats like a worker without a shift.
                Dictionary<int, List<Betriebskalender.EinsatzPlanung.AbwesenheitObj>> htAbwesenheiten = Ressourcen.Mitarbeiter.Arbeitskraft.AbwesenheitOhneFehlzeitenSortiert_AusDB(alPersonalIDs, AnzeigeStart, AnzeigeEnde.AddDays(1));
                // UnterbrechungenErmitteln walks the holiday list with an index that only moves
                // forward, so the list is sorted before any worker is evaluated.
                alFeiertage.Sort(new Planung.Kapazitätsplanung.Einplanung.DateTimeComparer(false));

                ArrayList alZeiträume = new ArrayList();
                foreach (var arbeiter in alArbeiter)
                {
                    try
                    {
                        // Each result holds one worker's periods outside any shift, including
                        // holidays and absences, in UTC rounded to five minutes, for the window
                        // widened by a day on both sides.
                        alZeiträume.Add(UnterbrechungenErmitteln(AnzeigeStart.AddDays(-1), AnzeigeEnde.AddDays(1), alFeiertage, htAbwesenheiten[arbeiter.PersonalID], (Planung.Kapazitätsplanung.Einplanung.SchichtKapazitätBuilder)htSKBuilder[arbeiter.ID], htBetriebskalender));
                    }
                    catch
                    {
                        // A worker whose evaluation throws contributes no periods and is also
                        // taken out of the starting head count, so it is neither counted nor
                        // subtracted anywhere in the timeline.
                        --arbeiterCount;//es war keine Schicht mit dem Mitarbeiter verknüpft.Daher reduzieren wir die Mitarbeiterzahl
                        continue;
                    }
                }

                //Zu jedem Zeitpunkt wird die Änderung der verfügbaren Mitarbeiter gezählt; Koinzidenzelemente heben sich auf
                SortedList<DateTime, int> sortList = new SortedList<DateTime, int>(1000);
                // Each off-shift period subtracts one worker at its von and adds one back at its
                // bis; a key whose delta returns to zero is removed, so no boundary appears there.
                // Example: A off 12:00–13:00 and B off 13:00–14:00 give 12:00:-1, then 13:00:+1
                // which B's -1 cancels and removes, and 14:00:+1.
                foreach (ZeitraumCollection col in alZeiträume)
                {
                    int änderung = 0;
                    foreach (Zeitraum zeitraum in col)
                    {
                        // At a von the stored delta drops by one; a stored +1 would reach zero, so
                        // the key is dropped instead of holding 0.
                        if (sortList.ContainsKey(zeitraum.von))
                        {
                            änderung = sortList[zeitraum.von];
                            if (änderung == 1)
                                sortList.Remove(zeitraum.von);
                            else
                                sortList[zeitraum.von] = änderung - 1;
                        }
                        else
                            sortList.Add(zeitraum.von, -1);

                        // At a bis the delta rises by one, with the mirror rule: a stored -1 would
                        // reach zero and the key is dropped.
                        if (sortList.ContainsKey(zeitraum.bis))
                        {
                            änderung = sortList[zeitraum.bis];
                            if (änderung == -1)
                                sortList.Remove(zeitraum.bis);
                            else
                                sortList[zeitraum.bis] = änderung + 1;
                        }
                        else
                            sortList.Add(zeitraum.bis, 1);
                    }
                }


                // The first entry starts at the window start with every counted worker available;
                // each sortList key closes the open entry and opens a new one whose Anzahl is the
                // previous one plus the key's delta. Example: two workers, window 06:00–18:00,
                // both off 12:00–13:00 give [06–12] 2, [12–13] 0, [13–18] 2.
                ArbeitskraftVerfügbarkeit lightList = new ArbeitskraftVerfügbarkeit();
                lightList.von = AnzeigeStart.ToUniversalTime();
                lightList.Anzahl = arbeiterCount;

                this.Add(lightList);
                foreach (KeyValuePair<DateTime, int> zeit in sortList)
                {
                    // The open entry's von is still UTC here (the window start or a sortList key),
                    // so the duration is measured in UTC before von is switched to local time for
                    // storage.
                    var sec = zeit.Key - lightList.von;
                    lightList.von = lightList.von.ToLocalTime();
                    lightList.dauerInMin = (int)sec.TotalMinutes;
                    lightList.bis = zeit.Key.ToLocalTime();

                    int arbeiterVerfügbarkeit = lightList.Anzahl + zeit.Value;
                    lightList = new ArbeitskraftVerfügbarkeit();
                    lightList.von = zeit.Key;
                    lightList.Anzahl = arbeiterVerfügbarkeit;
                    this.Add(lightList);
                }
                //berechne die Zeit für den letzten der Liste
                var lastsec = AnzeigeEnde.ToUniversalTime() - lightList.von;
                // The last open entry is closed at the window end, with bis stored as AnzeigeEnde
                // itself.
                lightList.von = lightList.von.ToLocalTime();
                lightList.dauerInMin = (int)lastsec.TotalMinutes;
                lightList.bis = (AnzeigeEnde);


                // Because periods are computed from a day before the window, the first key can
                // precede AnzeigeStart, which leaves the first entry with a zero or negative
                // duration; only that first entry is dropped, later entries lying before the
                // window start are kept.
                if (Count > 0 && this[0].dauerInMin <= 0)
                    RemoveAt(0);
                // Entries opened at or after the window end come from keys in the extra day after
                // it and are removed; then a last entry of non-positive length is dropped as well.
                while (Count > 0 && this[Count - 1].von >= AnzeigeEnde)
                    RemoveAt(Count - 1);
                if (Count > 0 && this[this.Count - 1].dauerInMin <= 0)
                    RemoveAt(Count - 1);

            }
            // With shift models not loaded, or every entry trimmed away, the window is covered by
            // one entry with no workers, giving ÜberschreibeBereich a non-empty list to work on.
            if (Count == 0)
            {
                var arbeitskraftVerfügbarkeit = new ArbeitskraftVerfügbarkeit();
                arbeitskraftVerfügbarkeit.dauerInMin = (int)(AnzeigeEnde.ToUniversalTime() - AnzeigeStart.ToUniversalTime()).TotalMinutes;
                arbeitskraftVerfügbarkeit.von = AnzeigeStart;
                arbeitskraftVerfügbarkeit.bis = AnzeigeEnde;
                arbeitskraftVerfügbarkeit.Anzahl = 0;
                Add(arbeitskraftVerfügbarkeit);
            }
            // Each list from LEFzeitmodell.LadeEinträge replaces its stretch in turn, so where two
            // lists overlap the later one wins.
            foreach (List<ArbeitskraftVerfügbarkeit> einträge in LEFzeitmodell.LadeEinträge(AnzeigeStart, AnzeigeEnde, alFeiertage))
            {
                ÜberschreibeBereich(einträge);
            }


            // The maximum is taken after the overwrites, so counts from LEFzeitmodell entries are
            // included; compression below does not change any Anzahl.
            foreach (var item in this)
                if (item.Anzahl > this.MaxArbeitskräfte)
                    this.MaxArbeitskräfte = item.Anzahl;
            Technologien.Zeitplanung.Zeitmodell.CacheDataFromDB_EinsatzplanungCollection = false;
            Betriebskalender.Betriebskalendar.Betriebskalendar.CacheDataFromDB_GetBetriebskalender = false;

            Komprimiere(this);
        }

        /// <summary>
        /// Überschreibt einen Liste von Einträgen:Der Anfang und das Ende der übergebenen Liste liegt exakt im Bereich der bestehenden Liste.
        /// Die Liste der übergebenen Einträge muss lückenlos und sortiert sein!!
        /// Der ausgetauschte Bereich wird dabei auch komprimiert .
        /// Anfang und Ende der Zuweisung müssen immer innerhalb der Liste liegen.
        /// </summary>
        /// <param name="bereich"></param>
        private void ÜberschreibeBereich(List<ArbeitskraftVerfügbarkeit> bereich)
        {
            // An empty list leaves the timeline unchanged; the incoming list is compressed in
            // place first, so the caller's list is modified and its entry objects are then
            // inserted into this list.
            if (bereich.Count == 0)
                return;//nichts zu tun
            Komprimiere(bereich);

            // Bounds are compared in UTC so that local times on either side of a clock change
            // still order by their real instant.
            DateTime von = bereich[0].von.ToUniversalTime();
            DateTime bis = bereich[bereich.Count - 1].bis.ToUniversalTime();

            //Anfang und Ende müssen im Bereich der Liste liegen.
            if (von > this[this.Count - 1].bis.ToUniversalTime() || bis < this[0].von.ToUniversalTime()) return;



            // The two flags record whether the replacement reaches or passes the list's first
            // start and last end; when both hold, the whole list is replaced by the incoming
            // entries.
            bool resetListeStart = von <= this[0].von.ToUniversalTime();//Begrenzung verwenden
            bool resetListeEnde = bis >= this[this.Count - 1].bis.ToUniversalTime();//Begrenzung verwenden

            if (resetListeStart && resetListeEnde)
            {
                //kompletter reset
                this.Clear();
                foreach (var item in bereich)
                    this.Add(item);

                return;
            }

            // indexStart is the entry containing von and indexEnde the entry containing bis, with
            // the edge index used when a bound is at or beyond the list edge; if a lookup fails or
            // the indices are out of order, the list is left untouched.
            int indexStart = 0;
            if (von > this[0].von.ToUniversalTime())
                indexStart = FindIndexUTC(von);
            int indexEnde = this.Count - 1;

            if (bis < this[Count - 1].bis.ToUniversalTime())
                indexEnde = FindIndexUTC(bis);
            if (indexStart < 0 || indexStart >= this.Count || indexEnde < 0 || indexEnde >= this.Count || indexEnde < indexStart)
                return;
            // When von falls exactly on an entry's start, that entry is wholly replaced, so
            // indexStart moves back to the preceding entry, which is the one kept and trimmed.
            if (this[indexStart].von.ToUniversalTime() == von)
                indexStart--;


            // Both bounds lie inside the list: the entry at indexStart is cut to end at von, the
            // entry at indexEnde is cut to start at bis, everything strictly between is removed
            // and the incoming entries are inserted after indexStart.
            if (!resetListeEnde && !resetListeStart)
            {
                //Die zu überschreibenden Datensätze sind irgendwo in der List gelegen
                if (indexStart == indexEnde)
                {
                    //zu tauschender Bereich liegt in einem Element enthalten
                    if (this[indexStart].von != von)
                    {
                        // One entry contains the whole replacement, so it is split: a copy from
                        // bis to the old end goes after it and the original is cut at von. The
                        // removal count below is then -1, nothing is removed, and the new entries
                        // land between the halves. Example: [08–12] 3 replaced by [09–10] 5 gives
                        // [08–09] 3, [09–10] 5, [10–12] 3.
                        var ersatz = new ArbeitskraftVerfügbarkeit();
                        ersatz.von = bis.ToLocalTime();
                        ersatz.bis = this[indexStart].bis;
                        ersatz.Anzahl = this[indexStart].Anzahl;

                        ersatz.dauerInMin = (int)(ersatz.bis.ToUniversalTime() - bis).TotalMinutes;
                        this.Insert(indexStart + 1, ersatz);
                        //
                        this[indexStart].bis = von.ToLocalTime();
                        this[indexStart].dauerInMin = (int)(von - this[indexStart].von.ToUniversalTime()).TotalMinutes;
                    }
                    // sollte ich von teilbereichen reden kann es zu extracheck kommen.
                    else if (indexStart < indexEnde && this[indexEnde].von.ToUniversalTime() < bis)
                    {
                        this[indexEnde].von = bis.ToLocalTime();
                        this[indexEnde].dauerInMin = (int)(this[indexEnde].bis.ToUniversalTime() - bis).TotalMinutes;
                    }
                }
                else
                {
                    //Anfang
                    if (indexStart >= 0 && indexStart < indexEnde && this[indexStart].bis.ToUniversalTime() > von)
                    {
                        // The entry containing von keeps its start and now ends at von, with its
                        // duration recomputed in UTC.
                        this[indexStart].bis = von.ToLocalTime();
                        this[indexStart].dauerInMin = (int)(von - this[indexStart].von.ToUniversalTime()).TotalMinutes;
                    }
                    //Ende Bereich
                    if (indexStart < indexEnde && this[indexEnde].von.ToUniversalTime() < bis)
                    {
                        // The entry containing bis keeps its end and now starts at bis.
                        this[indexEnde].von = bis.ToLocalTime();
                        this[indexEnde].dauerInMin = (int)(this[indexEnde].bis.ToUniversalTime() - bis).TotalMinutes;
                    }
                }
                //transfer der daten in einseitigen Bereich

                int elemtRemove = indexEnde - (indexStart + 1);
                // Example: [08–10] 3, [10–12] 2, [12–14] 4 replaced by [09–13] 5: indexStart 0,
                // indexEnde 2, the outer entries become [08–09] and [13–14], one entry [10–12] is
                // removed, giving [08–09] 3, [09–13] 5, [13–14] 4.
                for (int i = 0; i < elemtRemove; i++)
                {
                    RemoveAt(indexStart + 1);
                }
                // Inserting at indexStart+1+i keeps the incoming order.
                for (int i = 0; i < bereich.Count; i++)
                {
                    this.Insert(i + indexStart + 1, bereich[i]);
                }
            }
            else if (resetListeStart)
            {
                //reset teil von Start
                //eine der Grenzen liegen innerhalb der Liste
                //die andere Grenze ist mindestens erreicht/überschritten und es wird ein zugehöriges element gelöscht
                if (this[indexEnde].von.ToUniversalTime() < bis)
                {
                    // The replacement reaches the list start: the entry holding bis is cut to
                    // begin at bis, the indexEnde entries before it are removed, and the new
                    // entries take their place at the front.
                    this[indexEnde].von = bis.ToLocalTime();
                    this[indexEnde].dauerInMin = (int)(this[indexEnde].bis.ToUniversalTime() - bis).TotalMinutes;
                }
                int elemtRemove = indexEnde;
                for (int i = 0; i < elemtRemove; i++)
                {
                    RemoveAt(0);
                }

                for (int i = 0; i < bereich.Count; i++)
                {
                    this.Insert(i, bereich[i]);
                }
            }
            else if (resetListeEnde)
            {
                //reset teil bis Ende
                 //eine der Grenzen liegen innerhalb der Liste
                //die andere Grenze ist mindestens erreicht/überschritten und es wird ein zugehöriges element gelöscht
                if (indexStart >= 0 && this[indexStart].bis.ToUniversalTime() > von)
                {
                    // The replacement reaches the list end: the entry containing von is cut to end
                    // at von.
                    this[indexStart].bis = von.ToLocalTime();
                    this[indexStart].dauerInMin = (int)(von - this[indexStart].von.ToUniversalTime()).TotalMinutes;
                }
                // Everything after indexStart is removed so the new entries can simply be
                // appended.
                while (indexStart + 1 < Count)
                    RemoveAt(Count - 1);

                foreach (var item in bereich)
                {
                    this.Add(item);
                }
            }

        }

        /// <summary>
        /// Die Liste der bestehenden Zeiten wird begrenzt auf vonLokal - bisLokal.
        /// Liegen die Grenzen nicht exakt auf den Grenzzeiten der bestehenden Listen werden Eintrage mit den explizit angegebenen Anzahlen eingefügt.
        /// e.g.:GetBereich
        ///      ([08:13-09:30] 3)
        ///      ([09:30-10:00] 3)
        ///      ([10:00-11:00] 2)
        /// mit start = 08:20 ende = 10:01
        /// =>[08:20-10:00]3
        ///   [10:00-10:01]2
        /// </summary>
        /// <param name="vonLokal"></param>
        /// <param name="bisLokal"></param>
        /// <returns></returns>
        public List<ArbeitskraftVerfügbarkeit> GetBereich(DateTime vonLokal, DateTime bisLokal)
        {
            // Result is a new list of new entries with Typ KEIN; when the window does not overlap
            // the timeline, or vonLokal lies before the first entry or in no entry, one entry with
            // count 0 covering the whole window is returned.
            List<ArbeitskraftVerfügbarkeit> bereich = new List<ArbeitskraftVerfügbarkeit>();

            if (this.Count == 0 || this[0].von >= bisLokal || this[this.Count - 1].bis <= vonLokal)
            {
                bereich.Add(ArbeitskraftVerfügbarkeit.Create(vonLokal, bisLokal, 0, LEFzeitmodellTyp.KEIN));
                return bereich;
            }
            int startIndex = this.FindIndexLokalzeit(vonLokal);
            if (startIndex == -1)
            {
                bereich.Add(ArbeitskraftVerfügbarkeit.Create(vonLokal, bisLokal, 0, LEFzeitmodellTyp.KEIN));
                return bereich;
            }

            // Each entry from the one containing vonLokal is clipped to the window; the loop ends
            // at the first entry reaching bisLokal, so a window running past the last entry ends
            // at that entry's bis with no filler. Compression then merges clipped neighbours of
            // equal count, as in [08:20–10:00] above.
            for (int i = startIndex; i < this.Count; i++)
            {
                DateTime start = this[i].von;
                if (start < vonLokal)//setze Grenze
                    start = vonLokal;
                DateTime ende = this[i].bis;
                if (ende > bisLokal)//setze Grenze
                    ende = bisLokal;

                if (this[i].bis > start)//Eintrag vorhanden
                    bereich.Add(ArbeitskraftVerfügbarkeit.Create(start, ende, this[i].Anzahl, LEFzeitmodellTyp.KEIN));
                if (ende >= bisLokal)
                    break;//es sind keine weiteren Einträge notwendig
            }

            Komprimiere(bereich);
            return bereich;
        }
        /// <summary>
        /// Walks from the back so removing list[i+1] never shifts an index still to be visited; the
        /// merged entry keeps the earlier von and Typ, takes the later bis and sums the durations.
        /// Neighbours merge on equal Anzahl alone, without checking that bis meets von. Example:
        /// [08–09] 3 (60), [09–10] 3 (60), [10–11] 2 give [08–10] 3 (120), [10–11] 2.
        /// </summary>
        private void Komprimiere(List<ArbeitskraftVerfügbarkeit> list)
        {
            for (int i = list.Count - 2; i >= 0; --i)
            {
                if (list[i].Anzahl == list[i + 1].Anzahl)//sind die Anzahlen identisch, so werden diese zusammen gelegt 
                {
                    list[i].bis = list[i + 1].bis;
                    list[i].dauerInMin += list[i + 1].dauerInMin;
                    list.RemoveAt(i + 1);
                }

            }
        }


        /// <summary>
        /// Returns one worker's off-shift periods: sonderschicht holds the start of the current off
        /// stretch, normally one minute after the last shift ended, and each day with a shift
        /// closes that stretch at the shift start. Holidays without holiday work and absences turn
        /// a day into off time, and days a time model does not cover become whole-day periods. Only
        /// the builder's first RessSchichtmodellZuordnung is read.
        /// </summary>
        private ZeitraumCollection UnterbrechungenErmitteln(DateTime AnzeigeStart, DateTime AnzeigeEnde, List<DateTime> feiertage, List<Betriebskalender.EinsatzPlanung.AbwesenheitObj> Abwesenheiten, Einplanung.SchichtKapazitätBuilder skb, Dictionary<int, Betriebskalender.Betriebskalendar.Betriebskalendar> htBetriebskalender)
        {

            ZeitraumCollection Zeiträume = new ZeitraumCollection();

            DateTime EndeAnzeigenAlsDate = AnzeigeEnde;
            int feiertageIndex = 0;
            int abwesenheitenIndex = 0;
            // Starting at the window start makes the time before the first shift count as off
            // time, unless the check below finds a shift running over midnight into that day.
            DateTime sonderschicht = AnzeigeStart;

            //ein Punkt in die Geschichte:
            //eine Nachtschicht am 12. wird vom 11. in die Schicht des 12. hineingezogen.

            //Ist der Vortag ein Feiertag? Wenn sich eine Schicht am Vortag abends hinein zieht, muss sichergestellt sein, dass
            //nicht abends eine nicht vorhandene Schicht als Feiertag gewertet wird!
            bool p_bVortagIstFeiertag = false;
            // Holidays are compared by value with the preceding day's date, so only holidays
            // stored without a time of day match.
            foreach (DateTime d in feiertage)
            {
                if (d == sonderschicht.Date.AddDays(-1))
                {
                    p_bVortagIstFeiertag = true;
                    break;
                }
            }

            // Year > 1 skips a default DateTime; when Converter.InSchicht reports the minute
            // before midnight as inside a shift, the stretch starts one minute after the time it
            // returns through TW_sonderschicht.
            if (sonderschicht.Year > 1)
            {
                DateTime TW_sonderschicht = sonderschicht;
                if (Einplanung.Converter.InSchicht(skb, sonderschicht.Date.AddMinutes(-1), ref TW_sonderschicht, false, p_bVortagIstFeiertag))
                    sonderschicht = TW_sonderschicht.AddMinutes(1);
                
            }


            

            // dt is advanced both here and inside the while loop below, once per day a time model
            // handles.
            for (DateTime dt = AnzeigeStart; dt < EndeAnzeigenAlsDate.AddDays(1); dt = dt.AddDays(1))
            {
                //Es wird die maximale Anzahl der Schichtwechsel am Tag per Schleife durchlaufen, da dann eine Schicht immernoch fkt.
                bool p_bSchichtenGefunden = false;

                // Each entry of sez has its own Zeitmodell; the inner while handles consecutive
                // days while that model is current.
                for (int i = 0; i < skb.RessSchichtmodellZuordnung[0].sez.Length; i++)
                {
                    Technologien.Zeitplanung.Zeitmodell zm = skb.RessSchichtmodellZuordnung[0].sez[i].zm;
                    while (zm.IsAktuell(dt) && dt <= EndeAnzeigenAlsDate.AddDays(1))//hier wird die Schichtbelegung überprüft
                    {
                        // DayOfWeek counts Sunday as 0; mapping it to 7 gives Monday..Sunday as
                        // 1..7, and wochentag-1 then indexes Von_k and Bis_k.
                        int wochentag = (int)dt.DayOfWeek;//So = 0
                        if (wochentag == 0)
                            wochentag = 7;

                        // woNr comes from the number of weeks between dt and the model's Beginn
                        // and selects the shift together with wochentag in GetEpo.
                        int woNr = zm.AktWoNummer(zm.AbstandWochen(dt, zm.Beginn));

                        p_bSchichtenGefunden = true;
                        //Hier muss herausgefunden werden, von wann bis wann ein Mitarbeiter belegt ist.

                        Technologien.Zeitplanung.EinsatzplanungObjekt epo = skb.RessSchichtmodellZuordnung[0].sez[i].GetEpo(wochentag, woNr);
                        if (epo != null)
                        {
                            Betriebskalender.Betriebskalendar.Betriebskalendar bk;
                            // Betriebskalender objects are looked up by SchichtID in
                            // htBetriebskalender, which BerechneVerfügbarkeit shares across all
                            // workers.
                            if (!htBetriebskalender.ContainsKey(epo.SchichtID))
                            {
                                bk = epo.AktSchicht;
                                htBetriebskalender.Add(bk.ID, bk);
                            }
                            else
                                bk = htBetriebskalender[epo.SchichtID];

                            bool abwesend = false;

                            //Die Abwesenheit wird als letztes berücksichtigt!

                            if (!epo.ArbeitAnFeiertage && feiertage.Count > 0)
                            {
                                //Wird die Liste richtig sortiert sein?
                                while (feiertageIndex < feiertage.Count - 1 && feiertage[feiertageIndex] < dt)
                                    feiertageIndex++;
                                // Both indices only move forward across days, which relies on
                                // holidays and absences being sorted and dt increasing; the
                                // holiday index stops at the last entry, and a day is a holiday
                                // only on exact equality with dt.
                                abwesend = feiertage[feiertageIndex] == dt;
                            }
                            if (!abwesend && Abwesenheiten.Count > 0)
                            {
                                //Wird die Liste richtig sortiert sein?
                                while (abwesenheitenIndex < Abwesenheiten.Count - 1 && Abwesenheiten[abwesenheitenIndex].AbwZeitBis < dt)
                                    abwesenheitenIndex++;

                                // The absence checked is the first one not ending before dt; dt is
                                // absent when AbwZeitVon <= dt <= AbwZeitBis.
                                Betriebskalender.EinsatzPlanung.AbwesenheitObj abw = Abwesenheiten[abwesenheitenIndex];
                                if (abw.AbwZeitVon <= dt && abw.AbwZeitBis >= dt)
                                {
                                    abwesend = true;
                                }
                            }


                            DateTime zeitVorSchichtbeginn;
                            if (abwesend)
                            {

                                // On a day off the stretch begun earlier is kept, unless
                                // sonderschicht lies after dt and no shift from the previous day
                                // runs past midnight, in which case the off time starts at dt
                                // itself.
                                p_bVortagIstFeiertag = false;


                                DateTime TW_sonderschicht = default(DateTime);
                                foreach (DateTime d in feiertage)
                                {
                                    if (d == dt.Date.AddDays(-1))
                                    {
                                        p_bVortagIstFeiertag = true;
                                        break;
                                    }
                                }
                                if (sonderschicht > dt)
                                {
                                    if (!Einplanung.Converter.InSchicht(skb, dt.Date.AddMinutes(-1), ref TW_sonderschicht, false, p_bVortagIstFeiertag))//Steckt dt noch in der vorhered. Schicht?
                                    {
                                        sonderschicht = dt;
                                    }
                                }

                                // Von_k and Bis_k are "HH?mm" texts compared as strings; a start
                                // not earlier than the end marks a shift over midnight, for which
                                // the day off reaches one minute past that shift's end on the next
                                // day. Otherwise it reaches one day after dt less one minute.
                                if (bk.Von_k[wochentag - 1].CompareTo(bk.Bis_k[wochentag - 1]) == 0
                                    || bk.Von_k[wochentag - 1].CompareTo(bk.Bis_k[wochentag - 1]) == 1)
                                {
                                    DateTime endeVShiftbeginn = new DateTime(dt.Year, dt.Month, dt.Day, Convert.ToInt32(
                                        bk.Bis_k[wochentag - 1].Substring(0, 2)), Convert.ToInt32(bk.Bis_k[wochentag - 1].Substring(3, 2)), 0);
                                    endeVShiftbeginn = endeVShiftbeginn.AddDays(1);
                                    zeitVorSchichtbeginn = endeVShiftbeginn.AddMinutes(1);
                                }
                                else
                                {
                                    zeitVorSchichtbeginn = dt.AddDays(1).AddMinutes(-1);
                                }
                            }
                            else
                            {
                                // On a working day the stretch ends at the shift start:
                                // zeitVorSchichtbeginn is one minute before Von_k, and Endszeit
                                // adds that minute back.
                                zeitVorSchichtbeginn = new DateTime(dt.Year, dt.Month, dt.Day, Convert.ToInt32(
                                    bk.Von_k[wochentag - 1].Substring(0, 2)), Convert.ToInt32(
                                    bk.Von_k[wochentag - 1].Substring(3, 2)), 0);
                                zeitVorSchichtbeginn = zeitVorSchichtbeginn.AddMinutes(-1);
                            }


                            // Endszeit is capped at the start of the date of EndeAnzeigenAlsDate,
                            // and the stretch is stored only if it does not end before it starts;
                            // ZeitraumCollection.Add also drops it when rounding leaves it empty.
                            // Example: shift 06:00–14:00 on two consecutive days gives the stretch
                            // 14:01 to 06:00, stored as 14:00–06:00 after rounding.
                            DateTime Endszeit = zeitVorSchichtbeginn.AddMinutes(1) < EndeAnzeigenAlsDate.Date ? zeitVorSchichtbeginn.AddMinutes(1) : EndeAnzeigenAlsDate.Date;

                            if (Endszeit >= sonderschicht)
                                Zeiträume.Add(sonderschicht, Endszeit);




                            // The next stretch begins one minute after this day's shift end; for a
                            // shift over midnight that end lies on the next day, hence 1440
                            // minutes plus one. Example: 22:00–06:00 on Monday sets sonderschicht
                            // to Tuesday 06:01.
                            if (bk.Von_k[wochentag - 1].CompareTo(bk.Bis_k[wochentag - 1]) == 0 || bk.Von_k[wochentag - 1].CompareTo(bk.Bis_k[wochentag - 1]) == 1)
                            {
                                sonderschicht = new DateTime(dt.Year, dt.Month, dt.Day, Convert.ToInt32(bk.Bis_k[wochentag - 1].Substring(0, 2)), Convert.ToInt32(bk.Bis_k[wochentag - 1].Substring(3, 2)), 0);
                                sonderschicht = sonderschicht.AddMinutes(1441); //Zuletzt intuitiv ergänzt, da gewünschte Ergebnisse sonst immer ums 1Tag verschoben waren.
                            }
                            else
                            {
                                sonderschicht = new DateTime(dt.Year, dt.Month, dt.Day, Convert.ToInt32(bk.Bis_k[wochentag - 1].Substring(0, 2)), Convert.ToInt32(bk.Bis_k[wochentag - 1].Substring(3, 2)), 0);
                                sonderschicht = sonderschicht.AddMinutes(1);
                            }
                        }
                        // The day is consumed here; when the model does not apply to the new day,
                        // the flag is cleared and the loop for this sez entry ends.
                        dt = dt.AddDays(1);
                        if (!zm.IsAktuell(dt))
                        {
                            p_bSchichtenGefunden = false;
                            break;
                        }
                    }
                    // Without a shift from this model for dt, the whole day from dt to dt plus one
                    // day is recorded as off time.
                    if (!p_bSchichtenGefunden)
                    {
                        Zeiträume.Add(dt, dt.AddDays(1));
                    }
                }
            }
          

            // Periods come back in UTC, rounded to five minutes and merged where one overlaps or
            // touches the previous one.
            return Zeiträume;
        }
        /// <summary>
        /// Sweeps assignment starts and ends in time order: ergebnisAktErsatzResourcen is the
        /// running worker count, ergebnisAktMaxResourcen the count of the open segment that began
        /// at ergebnisAktZeit. A segment is emitted only when time has moved and the running count
        /// differs, so consecutive events leaving the count unchanged extend one segment.
        /// </summary>
        public static ArbeitskraftVerfügbarkeitHelper GetIstWerte(IList<LEFzuordnung>unsortiert,  DateTime startZeitraumLokal, DateTime endeZeitraumLokal)
        {
            ArbeitskraftVerfügbarkeitHelper retour= new ArbeitskraftVerfügbarkeitHelper();
            var startZeitraumUTC=startZeitraumLokal.ToUniversalTime();
            var endeZeitraumUTC=endeZeitraumLokal.ToUniversalTime();
            //nur die notwendigen Elemente auswählen!
            List<LEFzuordnung> StartIst = new List<LEFzuordnung>();
            List<LEFzuordnung> EndeIst = new List<LEFzuordnung>();
            
            foreach (LEFzuordnung zu in unsortiert)
            {
                // Only assignments with positive length, at least one worker and a nonzero
                // LefMaschineID take part; they are not filtered by the window, so segments
                // outside it can appear in the result.
                if (zu.StartZeitUTC < zu.EndeZeitUTC && zu.AnzahlMitarbeiter > 0 && zu.LefMaschineID !=0)//nicht verwaltbare Zeiten
                {
                    StartIst.Add(zu);
                    EndeIst.Add(zu);
                }
            }
            // Two copies, sorted by start and by end, let the cursors trStart and trEnde take each
            // event in time order.
            StartIst = LEFzuordnung.QuickSort(StartIst, LEFsortierung.STARTZEIT);
            EndeIst = LEFzuordnung.QuickSort(EndeIst, LEFsortierung.ENDEZEIT);
            // Without usable assignments the result is one zero entry for the whole window.
            if (StartIst.Count == 0)
            {
                //Keine Eingabe
                ArbeitskraftVerfügbarkeit traumergebnis = ArbeitskraftVerfügbarkeit.Create(startZeitraumLokal, endeZeitraumLokal, 0, LEFzeitmodellTyp.KEIN);
                retour.Add(traumergebnis);
                return retour;
            }
            //Unterbrechung zwischen Start und erstem Start
            if (StartIst[0].StartZeitUTC > startZeitraumUTC)
            {
                //von diesem Zustand an ist eine Unterbrechung als KEin vorhanden gibt an, dass keine Verfügbarkeit bei der Ressource vorhanden ist.
                ArbeitskraftVerfügbarkeit traumergebnis = ArbeitskraftVerfügbarkeit.Create(startZeitraumLokal, StartIst[0].StartZeitUTC.ToLocalTime(), 0, LEFzeitmodellTyp.KEIN);
                // A gap before the first start is entered as zero availability from the window
                // start.
                retour.Add(traumergebnis);
            }


            int trStart = 0;
            int trEnde = 0;

            //Der Bereich bis zum ersten Eintrag ist ohne Anpassung.
            var ergebnisAktZeit = StartIst[0].StartZeitUTC;//Die Uhrzeit von der aktuell Verfügbarkeit besteht 

            // The first start is preloaded into both counters, so the start branch adds nothing
            // for trStart 0.
            int ergebnisAktMaxResourcen = StartIst[0].AnzahlMitarbeiter;//momentan max Anzahl vereinbarter Arbeiter/Maschinen
            int ergebnisAktErsatzResourcen = ergebnisAktMaxResourcen;

            retour.MaxArbeitskräfte = ergebnisAktMaxResourcen;


            // Example: A 08–12 with 2 workers and B 10–14 with 1: B's start raises the count to 3
            // and emits [08–10] 2, A's end drops it to 1 and emits [10–12] 3, B's end drops it to
            // 0 and emits [12–14] 1; a window ending 18:00 adds [14–18] 0, and MaxArbeitskräfte is
            // 3.
            while (trEnde < EndeIst.Count || trStart < StartIst.Count)
            {
                //laufende Eintragung sichern
                if (trStart < StartIst.Count &&
                    (trEnde == EndeIst.Count || StartIst[trStart].StartZeitUTC < EndeIst[trEnde].EndeZeitUTC))
                {
                    //Der Eintrag des Startzeitpunkts ist der direkte Gewinn

                    if (trStart != 0)
                        ergebnisAktErsatzResourcen += StartIst[trStart].AnzahlMitarbeiter;

                    //Änderung beachten
                    if (ergebnisAktZeit < StartIst[trStart].StartZeitUTC &&
                        ergebnisAktErsatzResourcen != ergebnisAktMaxResourcen)
                    {
                        // A start strictly before the next end is taken first; the segment up to
                        // it keeps the old count and the new count begins at the start time.
                        ArbeitskraftVerfügbarkeit traumergebnis = ArbeitskraftVerfügbarkeit.Create(ergebnisAktZeit.ToLocalTime(), StartIst[trStart].StartZeitUTC.ToLocalTime(), ergebnisAktMaxResourcen, LEFzeitmodellTyp.KEIN);
                        retour.Add(traumergebnis);
                        if (retour.MaxArbeitskräfte < ergebnisAktMaxResourcen)
                            retour.MaxArbeitskräfte = ergebnisAktMaxResourcen;

                        ergebnisAktMaxResourcen = ergebnisAktErsatzResourcen;
                        ergebnisAktZeit = StartIst[trStart].StartZeitUTC;
                    }
                    trStart++;
                }
                else if (trStart == StartIst.Count || EndeIst[trEnde].EndeZeitUTC < StartIst[trStart].StartZeitUTC)
                {
                    //unproblematische weiterfügung an das Feld
                    ergebnisAktErsatzResourcen -= EndeIst[trEnde].AnzahlMitarbeiter;


                    //änderung feststellen
                    if (ergebnisAktZeit < EndeIst[trEnde].EndeZeitUTC && ergebnisAktErsatzResourcen != ergebnisAktMaxResourcen)
                    {
                        // An end strictly before the next start closes the segment at the end time
                        // with the old count.
                        ArbeitskraftVerfügbarkeit traumergebnis = ArbeitskraftVerfügbarkeit.Create(ergebnisAktZeit.ToLocalTime(), EndeIst[trEnde].EndeZeitUTC.ToLocalTime(), ergebnisAktMaxResourcen, LEFzeitmodellTyp.KEIN);
                        retour.Add(traumergebnis);

                        if (retour.MaxArbeitskräfte < ergebnisAktMaxResourcen)
                            retour.MaxArbeitskräfte = ergebnisAktMaxResourcen;

                        ergebnisAktMaxResourcen = ergebnisAktErsatzResourcen;
                        ergebnisAktZeit = EndeIst[trEnde].EndeZeitUTC;
                    }

                    trEnde++;

                }
                else//Gleiche Zeit
                {
                    //unproblematische weiterfügung an das Feld
                    ergebnisAktErsatzResourcen += StartIst[trStart].AnzahlMitarbeiter - EndeIst[trEnde].AnzahlMitarbeiter;


                    //änderung feststellen
                    if (ergebnisAktZeit < EndeIst[trEnde].EndeZeitUTC && ergebnisAktErsatzResourcen != ergebnisAktMaxResourcen)
                    {
                        // A start and an end at the same instant are applied together in one step,
                        // so no zero-length segment appears between them.
                        ArbeitskraftVerfügbarkeit traumergebnis = ArbeitskraftVerfügbarkeit.Create(ergebnisAktZeit.ToLocalTime(), EndeIst[trEnde].EndeZeitUTC.ToLocalTime(), ergebnisAktMaxResourcen, LEFzeitmodellTyp.KEIN);
                        retour.Add(traumergebnis);

                        if (retour.MaxArbeitskräfte < ergebnisAktMaxResourcen)
                            retour.MaxArbeitskräfte = ergebnisAktMaxResourcen;

                        ergebnisAktMaxResourcen = ergebnisAktErsatzResourcen;
                        ergebnisAktZeit = EndeIst[trEnde].EndeZeitUTC;
                    }

                    trStart++;
                    trEnde++;
                }
                
            }
            //Die Zeit die am Ende fehlt muss noch eingefügt/
            if (ergebnisAktZeit < endeZeitraumUTC)
            {
                //die letzte momentane zeit bis zum ende einfügen.
                ArbeitskraftVerfügbarkeit traumergebnis = ArbeitskraftVerfügbarkeit.Create(ergebnisAktZeit.ToLocalTime(), endeZeitraumLokal, 0, LEFzeitmodellTyp.KEIN);
                // The tail after the last event is entered with count 0, while MaxArbeitskräfte is
                // compared with the last open count.
                retour.Add(traumergebnis);


                if (retour.MaxArbeitskräfte < ergebnisAktMaxResourcen)
                    retour.MaxArbeitskräfte = ergebnisAktMaxResourcen;

            }

            return retour;



        }
        /// <summary>
        /// Sucht die Tage für die ein Zeitmodell und ein Verplanung nicht übereinstimmt. Dadurch entstehen auff diesen Tagen Überschreitungen
        /// </summary>
        /// <param name="zeitmodell"></param>
        /// <param name="plan"></param>
        /// <returns></returns>
        public static IList<DateTime> ÜberschreitungenTage(ArbeitskraftVerfügbarkeitHelper zeitmodell, ArbeitskraftVerfügbarkeitHelper plan,  DateTime startZeitraumLokal, DateTime endeZeitraumLokal)
        {
            // Merges the two timelines by von in one pass, keeping the latest Anzahl of each;
            // after every step where the time-model count is below the plan count, each date from
            // the step time through the end of that stretch is collected. Sorted keys are
            // returned, so every day appears once, in order.
            SortedList<DateTime, int> überschreitungsTage = new SortedList<DateTime, int>();
            if (plan.Count == 0 || plan.MaxArbeitskräfte == 0)
                return überschreitungsTage.Keys;

            int mIplIndex = 0;
            int mIzmIndex = 0;

            int mIplIndexOld = 0;
            int mIzmIndexOld = 0;


            int mIplAnzahl = 0;
            int mIzmAnzahl = 0;

            DateTime lastTime;
            DateTime actTime;
            while (mIplIndex < plan.Count || mIzmIndex < zeitmodell.Count)
            {
                mIplIndexOld = mIplIndex;
                mIzmIndexOld = mIzmIndex;

                // On equal von the plan entry is taken first, so for that step the time model
                // still has its previous count.
                if (mIplIndex < plan.Count && (mIzmIndex == zeitmodell.Count || plan[mIplIndex].von <= zeitmodell[mIzmIndex].von))
                {
                    actTime = plan[mIplIndex].von;
                    mIplAnzahl = plan[mIplIndex].Anzahl;
                    mIplIndex++;
                }
                else
                {
                    actTime = zeitmodell[mIzmIndex].von;
                    mIzmAnzahl = zeitmodell[mIzmIndex].Anzahl;
                    mIzmIndex++;
                }

                ///Zeit bestimmen
                if (mIzmAnzahl < mIplAnzahl)
                {
                    //lastTime bestimmen
                    if (mIplIndexOld == plan.Count)
                        lastTime = zeitmodell[mIzmIndexOld].von;
                    else if (mIzmIndexOld == zeitmodell.Count)
                        lastTime = plan[mIplIndexOld].von;
                    else
                    {

                        // The stretch ends where either list changes next: after a plan step, at
                        // the earlier of that plan entry's bis and the next time-model von; after
                        // a time-model step, at the earlier of the next plan von and that entry's
                        // bis. Once one list is exhausted, lastTime equals the step time, so at
                        // most that date is marked.
                        if (mIplIndex != mIplIndexOld)
                            lastTime = plan[mIplIndexOld].bis < zeitmodell[mIzmIndexOld].von ? plan[mIplIndexOld].bis : zeitmodell[mIzmIndexOld].von;
                        else
                            lastTime = plan[mIplIndexOld].von < zeitmodell[mIzmIndexOld].bis ? plan[mIplIndexOld].von : zeitmodell[mIzmIndexOld].bis;
                    }


                    // One second is taken off before taking the date so a stretch ending exactly
                    // at midnight does not mark the following day. Example: actTime Monday 14:00
                    // and lastTime Tuesday 00:00 give Monday 23:59:59, so only Monday is added.
                    lastTime = lastTime.AddSeconds(-1).Date;

                    for (DateTime iDT = actTime.Date; iDT <= lastTime; iDT = iDT.AddDays(1))
                    {
                        if (!überschreitungsTage.Keys.Contains(iDT))
                            überschreitungsTage.Add(iDT, 0);
                    }
                }
            }
            return überschreitungsTage.Keys;
        }




    }

    /// <summary>
    /// One interval of the timeline: Anzahl workers from von to bis, with dauerInMin kept beside
    /// the bounds.
    /// </summary>
    public class ArbeitskraftVerfügbarkeit
    {
        public static ArbeitskraftVerfügbarkeit Create(DateTime vonLocal, DateTime bisLocal, int anzahl, LEFzeitmodellTyp typ)
        {
            // dauerInMin is truncated to whole minutes. Example: on a day the clock moves forward
            // one hour, local 00:00–04:00 gives 180, not 240.
            return new ArbeitskraftVerfügbarkeit() { von = vonLocal, bis = bisLocal, Anzahl = anzahl, Typ = typ, dauerInMin = (int)(bisLocal.ToUniversalTime() - vonLocal.ToUniversalTime()).TotalMinutes };// in UTC wegen Umstellungen der Sommer/Winterzeit
        }
        public int Anzahl;
        public DateTime von;
        public DateTime bis;
        public int dauerInMin;
        /// <summary>
        /// Typ defaults to KEIN, and each entry built through Create in this file is also given
        /// KEIN.
        /// </summary>
        public LEFzeitmodellTyp Typ = LEFzeitmodellTyp.KEIN;
    }
    /// <summary>
    /// wandelt eine Liste von Koinzidenzelementen in exakte Minuten um. intervall um 1 Sekunde reduzieren.
    /// </summary>
    public class ZeitraumCollection : List<Zeitraum>
    {
        public int Index;

        /// <summary>
        /// Rounds both bounds to the nearest five minutes (remainder 3 or 4 up, 1 or 2 down),
        /// converts them to UTC and drops periods that become empty. Only the last stored period is
        /// consulted, so calls must arrive in ascending von order for overlaps to merge.
        /// </summary>
        public void Add(DateTime von, DateTime bis)
        {
            //Minuten auf 5er Block setzen
            int rest = von.Minute % 5;
            von = von.AddMinutes(((rest > 2) ? 5 : 0) - rest).ToUniversalTime();
            rest = bis.Minute % 5;
            bis = bis.AddMinutes(((rest > 2) ? 5 : 0) - rest).ToUniversalTime();
            if (von >= bis)
                return;

            // A period starting after the last one ends is appended; one starting exactly at that
            // end falls through and is merged below.
            if (Count == 0 || this[Count - 1].bis < von)
            {
                Zeitraum t;
                t.von = von;
                t.bis = bis;
                Add(t);
                return;
            }
            // An overlapping or touching period that ends later extends the last one; one ending
            // no later is already covered and ignored. Example: stored 08:00–10:00, adding
            // 09:58–11:02 rounds to 10:00–11:00 and leaves one period 08:00–11:00.
            if (this[Count - 1].bis < bis)
            {
                Zeitraum t;
                t.von = this[Count - 1].von;
                t.bis = bis;
                this.RemoveAt(Count - 1);
                Add(t);
            }
        }
    }
}
