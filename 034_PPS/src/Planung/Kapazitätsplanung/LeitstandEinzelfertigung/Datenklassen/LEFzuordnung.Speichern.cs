/*
 * Stores one scheduled assignment of a single operation to a machine or a storage slot in the
 * lefzuordnung table, and keeps its UTC start, UTC end and net minutes consistent with each other.
 * Save builds the column values and inserts or updates inside a transaction. It then copies shared
 * fields to related rows of the same operation. If that fails, it zeroes references whose rows no
 * longer exist and retries once; a second failure rolls back and deletes the row. After a checked
 * save it loads the neighbours on the same machine or slot, shifts those that overlap and saves
 * them without further checks. The time setters derive the missing edge by walking local calendar
 * days, each weighted by a day-type ratio or a per-day entry, while SetStartUndEndeUTC instead
 * rescales those ratios to fit a fixed span.
 */
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using System;
using System.Collections.Generic;
using System.Linq;
using WindowsControlLibrary.Benutzerverwaltung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen
{
    /// <summary>
    /// eine Zuordnung behandelt immer nur einen Arbeitsgang auf einmal.
    /// 
    /// ACHTUNG: Startdatum und Endedatum sind immer durch UTC-Zeiten gespeichert
    /// </summary>
    public partial class LEFzuordnung : IFertigungsauftragGetter, IDatensatz, IDatabaseRow
    {
        /// <summary>
        /// Removes every row of this production order and, separately, every row of this offer
        /// position, not only this object's own row; a key of zero or below skips its statement.
        /// The object is only flagged as deleted; its fields stay as they are.
        /// </summary>
        public void AuftragKomplettLöschen()
        {
            if (faID > 0)
            {
                User.Current.Datenbankverbindung.nonquery("DELETE FROM lefzuordnung WHERE faid=" + faID.ToString());
            }

            if (WaWiAngebotPositionID > 0)
            {
                // The WaWiAngebotPositionID property supplies the value matched against the
                // BestellungArtikelPositionID column.
                User.Current.Datenbankverbindung.nonquery("DELETE FROM lefzuordnung WHERE BestellungArtikelPositionID=" + WaWiAngebotPositionID.ToString());
            }
            // The flag is set even when neither key was positive and no statement ran.
            deleted = true;
        }


        #region Datenbankaggregation


        #region Speicheroperation
        /// <summary>
        /// Hält das Speicheraquivalent zur Verfügung 
        /// </summary>
        /// <returns>
        /// Aquivalent zu den Datenbankaquivalenten im Speicher.
        /// </returns>
        private Parameter[] GetSaveParameter()
        {
            // Reference IDs of zero are written as DBNull, so those columns hold NULL rather than
            // 0; VariantenID and ArbeitsgangID are sent as they are. The four day-type ratios are
            // stored as integers in millionths, so 0.8333333 becomes 833333. Save calls this again
            // after its repair pass because that pass may have zeroed IDs.
            return new Parameter[]{
                    new Parameter("VariantenID",variantenID)  ,
                    (fapAgID == 0) ? new Parameter("FAPagID", DBNull.Value) : new Parameter("FAPagID", fapAgID) ,

                    (faID == 0) ? new Parameter("FAID", DBNull.Value) : new Parameter("FAID", faID),
                    (belegPosID == 0) ? new Parameter("BestellungArtikelPositionID", DBNull.Value)
                                              : new Parameter("BestellungArtikelPositionID", belegPosID),
                    (lefMaschineID == 0) ? new Parameter("LEFmaschineID", DBNull.Value)
                                        : new Parameter("LEFmaschineID", lefMaschineID),

                    (lefAblageID == 0) ? new Parameter("LEFablageID", DBNull.Value)
                                        : new Parameter("LEFablageID", lefAblageID),

                    new Parameter("ArbeitsgangID", agID)  ,

                    new Parameter("aBezeichnung", bezeichnung)  ,
                    new Parameter("akommentar", kommentar) ,
                    new Parameter("bBearbTyp", (int)bearbTyp)  ,
                    new Parameter("bEigenleistung", (IsEigenleistung ? 1 : 0) )  ,
                    new Parameter("eTyp", (int)zuordTyp)  ,
                    new Parameter("anzahlMitarbeiter", anzahlMitarbeiter)  ,
                    new Parameter("apositionAGinFA", PositionAGinFA)  ,
                    new Parameter("dateStartUTC", StartZeitUTC )  ,
                    new Parameter("dateEndeUTC",  EndeZeitUTC ) ,
                    new Parameter("dauerNettoVorab", nettoMinuten) ,



                    new Parameter("dauerNettoAGorig", nettoMinutenAGEL) ,

                    new Parameter("tsMaschNettoRatioWerktag", (int)Math.Round(tsMaschNettoRatioWerktag*1000000)) ,
                    new Parameter("tsMaschNettoRatioSamstag", (int)Math.Round(tsMaschNettoRatioSamstag*1000000)) ,
                    new Parameter("tsMaschNettoRatioSonntag", (int)Math.Round(tsMaschNettoRatioSonntag*1000000)) ,
                    new Parameter("tsMaschNettoRatioFeiertag", (int)Math.Round(tsMaschNettoRatioFeiertag*1000000)) ,
                    new Parameter("eZeiterfassungAbgesschossen", Abgeschlossen)
                };
        }



        /// <summary>
        /// mit Kollisionsprüfung und Eintragung der Nachbarobjekte, fallsvorhanden
        /// </summary>
        public void Save()
        {
            // Full save: related rows of the operation get the shared fields, and overlapping
            // neighbours on the same machine or slot are shifted and saved.
            Save(true, true);
        }

        /// <summary>
        /// gezieltes Speichern
        /// </summary>
        public void SaveWithoutChecking()
        {
            // Stores only this row, with no related-row updates and no neighbour adjustment; this
            // is the same mode Save uses for each neighbour it shifts, so the shifting does not
            // cascade further.
            Save(false, false);
        }
        /// <summary>
        /// Hauptmethode. Die Behandlung von starkaktualisierten Nachbarobjekten würden auch vererbbar sein
        /// auf deren Nachbarobjekte, ergo wird explizit nach Ende der Methode die Honorierung
        /// der Aktualisierung auf die Nachbarobjekte der Nachbarobjekte beendet.
        /// </summary>
        /// <param name="collisionCheck">
        /// Prüfung auf Kollision in Ablagen bzw. Maschinen
        /// </param>
        /// <param name="updateVerwandteZuordnungen">
        /// Sollen auftragsfremden Zuordnungen geändert werden bei Abweichungen?
        /// </param>
        private void Save(bool collisionCheck, bool updateVerwandteZuordnungen)
        {
            // Cleared first so that after the call the list holds only the neighbours this call
            // changed.
            NachbarObjekte.Clear();
            // An object still marked new is inserted; otherwise the database is asked whether its
            // ID still exists, and a row that has vanished is inserted again instead of updated.
            bool neu = true;

            // The transaction opens before the existence check and is committed in the first
            // attempt or the retry; only the final catch rolls it back.
            User.Current.Datenbankverbindung.BeginTransaction();
            if (!IsNew)
            {
                using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                        "SELECT lefzuordnungID FROM lefzuordnung WHERE lefzuordnungID=" + id.ToString()))
                    neu = !reader.Read();
            }

            Parameter[] Werte = GetSaveParameter();

            // Propagation to related rows happens only when requested and when the row has an
            // FAPagID or an order position to match those rows by.
            bool leaveUpdate = updateVerwandteZuordnungen;
            // Completion state, price and in-house flag are shared by every row of the operation;
            // the WHERE clause is appended below.
            string SetWertAngebot = "UPDATE LEFzuordnung SET eZeiterfassungAbgesschossen="
                                        + ((int)Abgeschlossen).ToString()
                                        + ",fpPreis='" + DB_Connection.DecimalToDBDecimal(preisFL)
                                        + "',bEigenleistung=" + (IsEigenleistung ? "1" : "0") + " WHERE ";
            // This statement is later also restricted by bBearbTyp, so only rows with the same
            // processing type share the original duration and the staff count.
            string SetWertFertigungsauftrag = "UPDATE LEFzuordnung SET dauerNettoAGorig=" + nettoMinutenAGEL.ToString()
                      + ",anzahlMitarbeiter=" + anzahlMitarbeiter.ToString() + " WHERE ";
            // An FAPagID takes precedence over the order position; a position match also needs the
            // same position text of the operation within the order.
            if (fapAgID != 0)
            {
                SetWertAngebot = SetWertAngebot + "FAPagID=" + fapAgID.ToString();
                SetWertFertigungsauftrag = SetWertFertigungsauftrag + "FAPagID=" + fapAgID.ToString()
                                            + " AND bBearbTyp=" + ((int)bearbTyp).ToString();
            }
            else if (belegPosID != 0)
            {
                SetWertAngebot = SetWertAngebot + "BestellungArtikelPositionID=" + belegPosID.ToString()
                    + " AND apositionAGinFA='" + DbTools.Escape(PositionAGinFA) + "'";
                SetWertFertigungsauftrag = SetWertFertigungsauftrag + "BestellungArtikelPositionID=" + belegPosID.ToString()
                    + " AND apositionAGinFA='" + DbTools.Escape(PositionAGinFA) + "' AND bBearbTyp=" + ((int)bearbTyp).ToString();
            }
            else
                leaveUpdate = false;

            #region first Try to save with ID check
            // The first attempt trusts every stored ID as it is.
            try
            {
                if (neu)
                {
                    id = User.Current.Datenbankverbindung.InsertValues_ID("lefzuordnung", Werte);
                }
                else
                {
                    User.Current.Datenbankverbindung.UpdateValues("lefzuordnung", "lefzuordnungID=" + id.ToString(), Werte);
                }

                if (leaveUpdate)
                {
                    User.Current.Datenbankverbindung.nonquery(SetWertAngebot);
                    User.Current.Datenbankverbindung.nonquery(SetWertFertigungsauftrag);
                }

                // Runs backwards so that RemoveAt does not shift entries not yet visited; a day
                // whose Save returns false is dropped from the list.
                for (int i = einzeltage.Count - 1; i >= 0; i--)
                    if (!einzeltage[i].Save()) einzeltage.RemoveAt(i); //Einzeltage-IDs bei Fertigungsauftragspositionen jedem Tag zuweisen

                deleted = false;
                User.Current.Datenbankverbindung.Commit();

            }
            #endregion
            #region if catched then do not trust ids and so on
            catch
            {
                // Retry path: each referenced ID is looked up and zeroed when its row is missing,
                // so the rebuilt parameters write NULL for it. A missing order also clears the
                // order position.
                try
                {
                    // dann gehe alle Möglichkeiten nach der ersten Ansatz durch!
                    // BelegposID
                    if (belegPosID != 0)
                        using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                            "SELECT BestellungArtikelPositionenID FROM bestellungartikelpositionen WHERE BestellungArtikelPositionenID=" + belegPosID.ToString()))
                            if (!reader.Read()) belegPosID = 0;

                    // FA
                    if (faID != 0)
                        using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                            "SELECT auftragid FROM fertigungsauftrag WHERE auftragid=" + faID.ToString()))
                            if (!reader.Read()) { fapAgID = 0; faID = 0; }

                    if (belegPosID != 0)
                        using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                             "SELECT ArbeitsgangID FROM arbeitsgang WHERE ArbeitsgangID=" + agID.ToString()))
                            if (!reader.Read()) agID = 0;

                    // A machine assignment keeps its order position only if that position has etyp
                    // 1 and matches both operation and order; otherwise position and operation are
                    // cleared. A machine assignment keeps no slot, and a slot assignment keeps
                    // neither machine nor order position.
                    if (zuordTyp == LEFzuordnungTyp.MASCHINE)
                    {
                        using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                            "SELECT positionid FROM fertigungsauftragsposition WHERE positionid=" + fapAgID.ToString() + " AND etyp=1"
                            + " AND komponentenid=" + agID.ToString() + " AND auftragid=" + faID.ToString()))
                            if (!reader.Read()) { fapAgID = 0; agID = 0; }
                        using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                            "SELECT LEFmaschineID FROM lefmaschine WHERE LEFmaschineID=" + lefMaschineID.ToString()))
                            if (!reader.Read()) lefMaschineID = 0;
                        lefAblageID = 0;
                    }
                    else
                    {
                        using (DataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx(
                            "SELECT LEFablageID FROM lefablage WHERE LEFablageID=" + lefAblageID.ToString()))
                            if (!reader.Read()) lefAblageID = 0;
                        lefMaschineID = 0;
                        fapAgID = 0;
                    }

                    // When Savable rejects the repaired object, the original exception is rethrown
                    // and handled by the inner catch below.
                    if (Savable)
                    {
                        // Rebuilt because the checks above may have zeroed IDs.
                        Werte = GetSaveParameter();
                        if (neu)
                        {
                            id = User.Current.Datenbankverbindung.InsertValues_ID("lefzuordnung", Werte);
                        }
                        else
                        {
                            User.Current.Datenbankverbindung.UpdateValues("lefzuordnung", "lefzuordnungID=" + id.ToString(), Werte);
                        }

                        // Both statements were built before the repair, so they still match on the
                        // earlier FAPagID or order position.
                        if (leaveUpdate)
                        {
                            User.Current.Datenbankverbindung.nonquery(SetWertAngebot);
                            User.Current.Datenbankverbindung.nonquery(SetWertFertigungsauftrag);
                        }

                        for (int i = einzeltage.Count - 1; i >= 0; i--)
                            if (!einzeltage[i].Save()) einzeltage.RemoveAt(i); //Einzeltage-IDs bei Fertigungsauftragspositionen jedem Tag zuweisen

                        deleted = false;
                    }
                    else
                        throw;

                    User.Current.Datenbankverbindung.Commit();
                }
                catch
                {
                    // Any failure in the retry undoes the transaction, deletes this row by its ID
                    // (Delete does nothing for a new object) and passes the exception on.
                    User.Current.Datenbankverbindung.Rollback();
                    Delete();
                    throw;
                }
            }
            #endregion


            // Stays null without collisionCheck or without a machine or slot, and the method then
            // ends after the save. Otherwise it holds the rows of the same operation on the same
            // machine or slot, loaded with this object's getter and settings; a machine takes
            // precedence over a slot.
            IList<LEFzuordnung> nachbarObjekte = null;
            if (LefMaschineID != 0 & collisionCheck)
            {
                if (fapAgID != 0)
                {
                    nachbarObjekte = Load(null, "lefz.lefmaschineid=" + lefMaschineID.ToString() + " AND lefz.fapagid=" + fapAgID.ToString(), "",
                                             0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                }
                else if (belegPosID != 0)
                {
                    nachbarObjekte = Load(null, "lefz.lefmaschineid=" + lefMaschineID.ToString() + " AND lefz.BestellungArtikelPositionID=" + belegPosID.ToString()
                     + " AND apositionAGinFA='" + DbTools.Escape(PositionAGinFA) + "'", "",
                                             0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                }
            }
            else if (LefAblageID != 0 & collisionCheck)
            {
                if (fapAgID != 0)
                {
                    nachbarObjekte = Load(null, "lefz.lefablageid=" + lefAblageID.ToString() + " AND lefz.fapagid=" + fapAgID.ToString(),
                                             "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                }
                else if (belegPosID != 0)
                {
                    nachbarObjekte = Load(null, "lefz.lefablageid=" + lefAblageID.ToString() + " AND lefz.BestellungArtikelPositionID=" + belegPosID.ToString()
                     + " AND apositionAGinFA='" + DbTools.Escape(PositionAGinFA) + "'", "",
                                             0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                }
            }

            if (nachbarObjekte != null && nachbarObjekte.Count > 0)
            {
                // Sorted by LEFsortierung.MITTE so that the walks below treat the list as a time
                // sequence around this object.
                nachbarObjekte = QuickSort(nachbarObjekte, LEFsortierung.MITTE);
                // Locates this object in the list; if its ID is not among the loaded rows, the
                // method returns without touching any neighbour. After the loop, ind points one
                // past this object.
                int ind = 0;
                do
                {
                    if (ind == nachbarObjekte.Count) return;

                }
                while (nachbarObjekte[ind++].id != id);

                // Walks backwards from this object's start. Each earlier neighbour that ends after
                // the running boundary gets that boundary as its end and is marked;
                // ÄNDERE_STARTZEIT keeps its net minutes by moving its start. The boundary then
                // becomes the neighbour's start. Example: this object starts 10:00 and a 90-minute
                // slot predecessor runs 09:00–10:30, so it becomes 08:30–10:00 and the next one
                // back must end by 08:30.
                DateTime ende = startZeitUTC;
                for (int i = ind - 2; i >= 0; i--)
                {
                    if (nachbarObjekte[i].endeZeitUTC > ende)
                    {
                        LEFzuordnung anders = nachbarObjekte[i];
                        anders.SetEndeZeitUTC(ende, LEFzeitberechnung.ÄNDERE_STARTZEIT);
                        anders.Markiert = true;
                    }
                    ende = nachbarObjekte[i].startZeitUTC;
                }

                // Mirror walk forwards from this object's end. Each later neighbour starting
                // before the boundary is moved to start there, keeping its net minutes by moving
                // its end, and the boundary becomes that neighbour's end.
                DateTime start = endeZeitUTC;
                for (int i = ind; i < nachbarObjekte.Count; i++)
                {
                    if (nachbarObjekte[i].startZeitUTC < start)
                    {
                        LEFzuordnung anders = nachbarObjekte[i];
                        anders.SetStartZeitUTC(start, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                        anders.Markiert = true;
                    }
                    start = nachbarObjekte[i].endeZeitUTC;
                }

                // Only marked neighbours other than this object are saved, without checks so the
                // shift does not spread further. They are collected in NachbarObjekte for the
                // caller.
                foreach (LEFzuordnung Nachbarobjekt in nachbarObjekte)
                {
                    if (Nachbarobjekt.Markiert && Nachbarobjekt.id != id) // an den Stellen würden aber keine Zuordnungen angepasst.
                    {
                        Nachbarobjekt.Save(false, false);
                        this.NachbarObjekte.Add(Nachbarobjekt);
                    }
                }
            }
        }

        /// <summary>
        /// RichtigeAusschluss
        /// </summary>
        public void Delete()
        {
            // Only a stored row can be removed; for a new object nothing happens and deleted is
            // not set.
            if (!IsNew)
            {
                User.Current.Datenbankverbindung.nonquery("DELETE FROM lefzuordnung WHERE lefzuordnungid=" + id.ToString());
                deleted = true;
            }
        }

        /// <summary>
        /// Lege den frühestmöglichen Start anhand des spätestmöglichen Endes fest.
        /// </summary>
        /// <param name="startZeitUTC">
        /// Vom Setter übernommen.
        /// </param>
        public void SetStartZeitUTCfallsMöglich(DateTime startZeitUTC)
        {
            // The start becomes the earlier of the given time and the start computed from the net
            // minutes. ÄNDERE_ZEITSPANNE then keeps the current end, so the span grows rather than
            // the end moving.
            DateTime frühestMöglicher = SpätesterStartUTCausNettoMinuten();// ist berechnungsintensiv
            if (frühestMöglicher > startZeitUTC) frühestMöglicher = startZeitUTC;
            SetStartZeitUTC(frühestMöglicher, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
        }

        /// <summary>
        /// setze die Startzeit in UTC mit Berechnungsmodi (unterschiedlich verzerrend)
        /// </summary>
        /// <param name="startZeitUTC">neue Startzeit</param>
        /// <param name="berechnung">mögliche Berechnungsmodi</param>
        public void SetStartZeitUTC(DateTime startZeitUTC, LEFzeitberechnung berechnung)
        {
            // ÄNDERE_ZEITSPANNE keeps the current end and refits duration or ratios to the span;
            // the other modes keep the net minutes and derive the end from the new start.
            if (berechnung == LEFzeitberechnung.ÄNDERE_ZEITSPANNE)
            {
                SetStartUndEndeUTC(startZeitUTC, endeZeitUTC);
            }
            else
            {
                // Without a determinable gross duration, neither time changes.
                if (!BruttoMinutenBestimmbar) return;

                if (!IstMaschinenZuordnung)
                {
                    // Slot assignments treat net minutes as wall-clock minutes, clamped to the
                    // range 1 to ZweiJahreInMinuten.
                    nettoMinuten = Math.Max(1, Math.Min(ZweiJahreInMinuten, nettoMinuten));

                    this.startZeitUTC = startZeitUTC;
                    // The start is pulled back so that start plus duration does not pass MAXDATE,
                    // then raised to MINDATE. Example: 120 minutes and a requested start 60
                    // minutes before MAXDATE give a start 120 minutes before it.
                    if (this.startZeitUTC > LeitstandEF.MAXDATE.AddMinutes(-nettoMinuten))
                        this.startZeitUTC = LeitstandEF.MAXDATE.AddMinutes(-nettoMinuten);
                    if (this.startZeitUTC < LeitstandEF.MINDATE)
                        this.startZeitUTC = LeitstandEF.MINDATE;

                    endeZeitUTC = this.startZeitUTC.AddMinutes(nettoMinuten);
                }
                else
                {
                    this.startZeitUTC = startZeitUTC;

                    // When all three regular ratios are below 0.01, working days get 0.01 so the
                    // walk can still accumulate net minutes; the holiday ratio is not part of this
                    // test.
                    if (tsMaschNettoRatioWerktag < 0.01 && tsMaschNettoRatioSamstag < 0.01 && tsMaschNettoRatioSonntag < 0.01) tsMaschNettoRatioWerktag = 0.01;

                    // The cursor search below depends on per-day entries being in date order.
                    SortiereEinzeltageFallsNötig();

                    List<DateTime> feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);

                    // Start is the local calendar date being counted; Anfang is the UTC moment
                    // that day counts from: the real start on the first day, local midnight
                    // afterwards.
                    DateTime Anfang, Nachende, Nachanfang, Start = startZeitUTC.ToLocalTime().Date;
                    int ifeiertage = 0, ieinzeltag = 0;
                    double dNetto = 0;

                    Anfang = startZeitUTC;
                    Start = Anfang.ToLocalTime().Date;
                    // The walk covers at most two years after the start.
                    while (Anfang < this.startZeitUTC.AddYears(2))
                    {
                        Nachanfang = Start.AddDays(1);
                        // Next local midnight converted to UTC, so days made shorter or longer by
                        // daylight saving count their real number of minutes.
                        Nachende = Nachanfang.ToUniversalTime();                        //konvertiert die gefundene Tag-Endzeit in UTC
                        double einzelmin = (Nachende - Anfang).TotalMinutes;

                        if (einzeltage.Count > 0)
                        {
                            // The cursor only moves forward and stops at the last entry; the
                            // equality test then decides whether this day has its own entry.
                            for (; ieinzeltag < einzeltage.Count - 1 && einzeltage[ieinzeltag].DatumLokal < Start; ieinzeltag++) ;
                            if (einzeltage[ieinzeltag].DatumLokal == Start)      //Einzeltage mit vorgehen besonderer Start und Endangabe beachten
                            {
                                // The entry turns the day's gross minutes into net minutes. If
                                // they cover the remainder, BruttoMinuten turns the remaining net
                                // back into gross minutes within this day to place the end.
                                double ieinzelMin = einzeltage[ieinzeltag].NettoMinuten(einzelmin);
                                if (dNetto + ieinzelMin > nettoMinuten)
                                {
                                    endeZeitUTC = Anfang.AddMinutes(Math.Round(einzeltage[ieinzeltag].BruttoMinuten(nettoMinuten - dNetto)));
                                    return;
                                }
                                dNetto += ieinzelMin;
                                Start = Nachanfang;
                                Anfang = Nachende;
                                continue;
                            }
                        }

                        // Once the walk passes the settings' holiday horizon, holidays are fetched
                        // again up to two months beyond the current day, and the cursor restarts
                        // at zero.
                        if (nutzerEinstellungen.FeiertageBisLokal < Start)
                        {
                            feiertage = GetFeiertage(startZeitUTC, Start.AddMonths(2));
                            ifeiertage = 0;
                        }

                        bool istFeiertag;
                        if (feiertage.Count > 0)
                        {
                            // Same forward cursor over the sorted holiday list; it stops at the
                            // last entry.
                            for (; ifeiertage < feiertage.Count - 1 && feiertage[ifeiertage] < Start; ifeiertage++) ;
                            istFeiertag = feiertage[ifeiertage] == Start;
                        }
                        else
                            istFeiertag = false;

                        // Precedence: holiday, then Saturday, then Sunday, then working day.
                        double tsRatio;
                        if (istFeiertag)
                            tsRatio = tsMaschNettoRatioFeiertag;
                        else if (Start.DayOfWeek == DayOfWeek.Saturday)
                            tsRatio = tsMaschNettoRatioSamstag;
                        else if (Start.DayOfWeek == DayOfWeek.Sunday)
                            tsRatio = tsMaschNettoRatioSonntag;
                        else
                            tsRatio = tsMaschNettoRatioWerktag;

                        // When this day's weighted minutes reach the required net, the end falls
                        // inside the day at the remainder divided by the ratio. Example: 300 net
                        // counted, 400 required, working-day ratio 0.5: 300 + 1440 × 0.5 ≥ 400, so
                        // the end is Anfang plus 100 / 0.5 = 200 minutes.
                        if (Math.Round(dNetto + einzelmin * tsRatio) >= nettoMinuten) //berechne die Endzeit
                        {
                            endeZeitUTC = Anfang.AddMinutes(Math.Round((nettoMinuten - dNetto) / tsRatio));
                            return;
                        }
                        dNetto += einzelmin * tsRatio;

                        Start = Nachanfang;
                        Anfang = Nachende;
                    }
                    // No end within two years: the end is fixed two years after the start and
                    // NettoMinuten is set to the whole net minutes accumulated.
                    endeZeitUTC = this.startZeitUTC.AddYears(2);
                    NettoMinuten = (int)dNetto;
                }
            }
        }
        /// <summary>
        /// Lege den spätesten mögliche Ende anhand des frühestmöglichen Starts fest.
        /// </summary>
        /// <param name="endeZeitUTC">
        /// Vom Setter übernommen.
        /// </param>
        public void SetEndeZeitUTCfallsMöglich(DateTime endeZeitUTC)
        {
            // The end becomes the later of the given time and the end computed from the net
            // minutes, and ÄNDERE_ZEITSPANNE keeps the current start.
            DateTime spätestMöglicher = FrühestesEndeUTCausNettoMinuten(); // ist berechnungsintensiv
            if (spätestMöglicher < endeZeitUTC) spätestMöglicher = endeZeitUTC;
            SetEndeZeitUTC(spätestMöglicher, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
        }

        /// <summary>
        /// setze die Endzeit in UTC mit Berechnungsmodi (unterschiedlich verzerrend)
        /// </summary>
        /// <param name="endeZeitUTC">
        /// neue Endzeit
        /// </param>
        /// <param name="berechnung">
        /// möglichen Berechnungsmodi
        /// </param>
        public void SetEndeZeitUTC(DateTime endeZeitUTC, LEFzeitberechnung berechnung)
        {
            // ÄNDERE_ZEITSPANNE keeps the start and refits duration or ratios; the other modes
            // keep the net minutes and derive the start from the new end.
            if (berechnung == LEFzeitberechnung.ÄNDERE_ZEITSPANNE)
            {
                SetStartUndEndeUTC(startZeitUTC, endeZeitUTC);
            }
            else
            {
                if (!BruttoMinutenBestimmbar) return;

                if (!IstMaschinenZuordnung)
                {
                    // Same clamp as for the start: 1 to ZweiJahreInMinuten wall-clock minutes.
                    nettoMinuten = Math.Max(1, Math.Min(ZweiJahreInMinuten, nettoMinuten));

                    this.endeZeitUTC = endeZeitUTC;
                    // The end is capped at MAXDATE and kept at least the duration after MINDATE,
                    // so the derived start never falls before MINDATE.
                    if (this.endeZeitUTC > LeitstandEF.MAXDATE)
                        this.endeZeitUTC = LeitstandEF.MAXDATE;
                    if (this.endeZeitUTC < LeitstandEF.MINDATE.AddMinutes(nettoMinuten))
                        this.endeZeitUTC = LeitstandEF.MINDATE.AddMinutes(nettoMinuten);

                    startZeitUTC = this.endeZeitUTC.AddMinutes(-nettoMinuten);
                }
                else
                {
                    this.endeZeitUTC = endeZeitUTC;

                    if (tsMaschNettoRatioWerktag < 0.01 && tsMaschNettoRatioSamstag < 0.01 && tsMaschNettoRatioSonntag < 0.01) tsMaschNettoRatioWerktag = 0.01;

                    SortiereEinzeltageFallsNötig();

                    List<DateTime> feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);

                    // Backward mirror of the start walk: Start is the local date of the end, and
                    // days are counted from the end towards earlier dates.
                    DateTime Anfang, Nachende, Start = endeZeitUTC.ToLocalTime().Date;

                    // Both cursors start at the last list entry and move only backwards.
                    int ifeiertage = feiertage.Count - 1, ieinzeltag = einzeltage.Count - 1;
                    double dNetto = 0;

                    // Nachende is the right edge of the current day, first the real end and later
                    // the following local midnight in UTC. Anfang is the day's local midnight in
                    // UTC, and the walk stops two years before the end.
                    Nachende = endeZeitUTC;
                    Anfang = Start.ToUniversalTime();
                    while (this.endeZeitUTC.AddYears(-2) < Anfang)
                    {
                        Anfang = Start.ToUniversalTime();
                        double einzelmin = (Nachende - Anfang).TotalMinutes;
                        if (einzeltage.Count > 0)
                        {
                            // The backward cursor stops at index 0, so the equality test decides
                            // whether this day has an entry.
                            for (; ieinzeltag > 0 && einzeltage[ieinzeltag].DatumLokal > Start; ieinzeltag--) ;
                            if (einzeltage[ieinzeltag].DatumLokal == Start)      // Einzeltage mit vorgehen besonderer Start und Endangabe beachten
                            {
                                double ieinzelMin = einzeltage[ieinzeltag].NettoMinuten(einzelmin);// generiert die NettoMinuten
                                if (dNetto + ieinzelMin > nettoMinuten)
                                {
                                    // The remaining net is converted to gross minutes within this
                                    // day and counted back from the day's right edge.
                                    startZeitUTC = Nachende.AddMinutes(-Math.Round(einzeltage[ieinzeltag].BruttoMinuten(nettoMinuten - dNetto)));
                                    return;
                                }
                                dNetto += ieinzelMin;
                                Start = Start.AddDays(-1);
                                Nachende = Anfang;
                                continue;
                            }
                        }

                        // Before the settings' holiday start, holidays are fetched again from two
                        // months before the current day, and the cursor resets to the last entry.
                        if (nutzerEinstellungen.FeiertageVonLokal > Start)
                        {
                            feiertage = GetFeiertage(Start.AddMonths(-2), endeZeitUTC);
                            ifeiertage = feiertage.Count - 1;
                        }

                        bool istFeiertag;
                        if (feiertage.Count > 0)
                        {
                            for (; ifeiertage > 0 && feiertage[ifeiertage] > Start; ifeiertage--) ;
                            istFeiertag = feiertage[ifeiertage] == Start;
                        }
                        else
                            istFeiertag = false;

                        double tsRatio;
                        if (istFeiertag)
                            tsRatio = tsMaschNettoRatioFeiertag;
                        else if (Start.DayOfWeek == DayOfWeek.Saturday)
                            tsRatio = tsMaschNettoRatioSamstag;
                        else if (Start.DayOfWeek == DayOfWeek.Sunday)
                            tsRatio = tsMaschNettoRatioSonntag;
                        else
                            tsRatio = tsMaschNettoRatioWerktag;

                        if (Math.Round(dNetto + einzelmin * tsRatio) >= nettoMinuten)
                        {
                            // The start falls inside this day at the remainder divided by the
                            // ratio, before Nachende; with 100 net minutes left and ratio 0.5,
                            // that is 200 minutes before it.
                            startZeitUTC = Nachende.AddMinutes(-Math.Round((nettoMinuten - dNetto) / tsRatio));
                            return;
                        }
                        dNetto += einzelmin * tsRatio;

                        Start = Start.AddDays(-1);
                        Nachende = Anfang;
                    }
                    // No start within two years: the start is fixed two years before the end and
                    // NettoMinuten is set to the net minutes accumulated.
                    startZeitUTC = this.endeZeitUTC.AddYears(-2);
                    NettoMinuten = (int)dNetto;
                }
            }
        }

        /// <summary>
        /// setze beide Zeiten auf einmal.
        /// </summary>
        /// <param name="startZeitUTC">
        /// Startzeit in UTC
        /// </param>
        /// <param name="endeZeitUTC">
        /// Endezeit in UTC
        /// </param>
        public void SetStartUndEndeUTC(DateTime startZeitUTC, DateTime endeZeitUTC)
        {
            // An empty or reversed span, or an undeterminable gross duration, leaves everything
            // unchanged.
            if (!BruttoMinutenBestimmbar || startZeitUTC >= endeZeitUTC) return;

            // Slot assignments clamp to MINDATE and MAXDATE, at least one minute and at most two
            // years, and take the span as the net duration; 08:00 to 09:30 gives 90.
            if (!IstMaschinenZuordnung)
            {
                this.startZeitUTC = (LeitstandEF.MINDATE > startZeitUTC) ? LeitstandEF.MINDATE : startZeitUTC;
                this.endeZeitUTC = (LeitstandEF.MAXDATE < endeZeitUTC) ? LeitstandEF.MAXDATE : endeZeitUTC;
                if (this.endeZeitUTC < this.startZeitUTC.AddMinutes(1))
                    this.endeZeitUTC = this.startZeitUTC.AddMinutes(1);
                if (this.startZeitUTC.AddYears(2) < this.endeZeitUTC)
                    this.endeZeitUTC = this.startZeitUTC.AddYears(2);
                nettoMinuten = (int)Math.Round((this.endeZeitUTC - this.startZeitUTC).TotalMinutes);
                return;
            }

            // If the start differs from the stored one, the final recomputation keeps the new
            // start and derives the end; otherwise it keeps the end and derives the start.
            bool startOderEnde = (this.startZeitUTC != startZeitUTC);
            this.startZeitUTC = startZeitUTC;
            this.endeZeitUTC = endeZeitUTC;

            double bEinzeltage = 0, bWerk = 0, bSamstag = 0, bSonntag = 0, bFeiertag = 0, nEinzeltage = 0;
            // Gross minutes of the new span per day type, plus the net minutes covered by per-day
            // entries; this call may delete entries that would overrun the net total.
            BerechneBruttozeitenNachTagesart(ref nEinzeltage, ref bEinzeltage, ref bWerk, ref bSamstag, ref bSonntag, ref bFeiertag);

            // Net minutes the regular day types must still supply once per-day entries are
            // subtracted.
            int nettoResMin = (int)Math.Round(nettoMinuten - nEinzeltage); // sind von der Nettoresourcenminute die Einzeltageminuten abzuziehen
            double ges = bFeiertag * tsMaschNettoRatioFeiertag + bSonntag * tsMaschNettoRatioSonntag + bSamstag * tsMaschNettoRatioSamstag + bWerk * tsMaschNettoRatioWerktag;

            // If the current ratios already yield that amount, nothing is rescaled and nothing is
            // recomputed.
            if (Math.Round(ges) == nettoResMin) return;
            // All ratios are scaled by one factor and clamped to 0–1, with working days kept at
            // 0.01 or above. Example: 600 needed, 1600 working-day minutes at 0.5 give 800, factor
            // 0.75, new ratio 0.375.
            if (Math.Round(ges) > 0.0)
            {
                double fak = nettoResMin / ges;
                tsMaschNettoRatioFeiertag = Math.Max(0.0, Math.Min(1.0, fak * tsMaschNettoRatioFeiertag));
                tsMaschNettoRatioSonntag = Math.Max(0.0, Math.Min(1.0, fak * tsMaschNettoRatioSonntag));
                tsMaschNettoRatioSamstag = Math.Max(0.0, Math.Min(1.0, fak * tsMaschNettoRatioSamstag));
                tsMaschNettoRatioWerktag = Math.Max(0.01, Math.Min(1.0, fak * tsMaschNettoRatioWerktag));
            }
            else
            {
                // With no weighted minutes at all, the need is filled day type by day type:
                // working day, Saturday, Sunday, holiday. A type whose gross minutes fit gets
                // ratio 1, otherwise the fraction. Example: 300 needed and 240 working-day minutes
                // give ratio 1 with 60 left; 480 Saturday minutes then give 0.125.
                if (nettoResMin > 0 && bWerk > 0)
                {
                    if (bWerk <= nettoResMin)
                    {
                        tsMaschNettoRatioWerktag = 1.0;
                        nettoResMin -= (int)Math.Round(bWerk);
                    }
                    else
                    {
                        tsMaschNettoRatioWerktag = nettoResMin / bWerk;
                        nettoResMin = 0;
                    }
                }
                if (nettoResMin > 0 && bSamstag > 0)
                {
                    if (bSamstag <= nettoResMin)
                    {
                        tsMaschNettoRatioSamstag = 1.0;
                        nettoResMin -= (int)Math.Round(bSamstag);
                    }
                    else
                    {
                        tsMaschNettoRatioSamstag = nettoResMin / bSamstag;
                        nettoResMin = 0;
                    }
                }
                if (nettoResMin > 0 && bSonntag > 0)
                {
                    if (bSonntag <= nettoResMin)
                    {
                        tsMaschNettoRatioSonntag = 1.0;
                        nettoResMin -= (int)Math.Round(bSonntag);
                    }
                    else
                    {
                        tsMaschNettoRatioSonntag = nettoResMin / bSonntag;
                        nettoResMin = 0;
                    }
                }
                if (nettoResMin > 0 && bFeiertag > 0)
                {
                    if (bFeiertag <= nettoResMin)
                    {
                        tsMaschNettoRatioFeiertag = 1.0;
                        nettoResMin -= (int)Math.Round(bFeiertag);
                    }
                    else
                    {
                        tsMaschNettoRatioFeiertag = nettoResMin / bFeiertag;
                        nettoResMin = 0;
                    }
                }
            }

            // Ratios pass through Round6 before the span is recomputed from them.
            Round6(ref tsMaschNettoRatioFeiertag);
            Round6(ref tsMaschNettoRatioSonntag);
            Round6(ref tsMaschNettoRatioSamstag);
            Round6(ref tsMaschNettoRatioWerktag);

            // Because ratios are clamped, the recomputed opposite edge can differ from the
            // requested time.
            if (startOderEnde)
                SetStartZeitUTC(startZeitUTC, LEFzeitberechnung.ÄNDERE_STARTZEIT);
            else
                SetEndeZeitUTC(endeZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
        }


        /// <summary>
        /// Die Tage zwischen Start und Ende werden ohne Berücksichtigung der Anz. MA 
        /// nach Tagesart (Werktag, Samstag, Sonntag, Feiertag, Einzeltag) kategorisiert.
        /// </summary>
        /// <param name="nettoEinzeltage">Ergebnisparameter</param>
        /// <param name="bruttoEinzeltage">Ergebnisparameter</param>
        /// <param name="bruttoWerktag">Ergebnisparameter</param>
        /// <param name="bruttoSamstag">Ergebnisparameter</param>
        /// <param name="bruttoSonntag">Ergebnisparameter</param>
        /// <param name="bruttoFeiertag">Ergebnisparameter</param>
        private void BerechneBruttozeitenNachTagesart(ref double nettoEinzeltage, ref double bruttoEinzeltage, ref double bruttoWerktag,
                                        ref double bruttoSamstag, ref double bruttoSonntag, ref double bruttoFeiertag)
        {
            // Per-day entries must be sorted for the cursor below; without a determinable gross
            // duration, the output parameters keep the values the caller passed.
            SortiereEinzeltageFallsNötig();
            if (!BruttoMinutenBestimmbar) return;
            List<DateTime> Feiertage = GetFeiertage(startZeitUTC, endeZeitUTC);

            // Iterates over local calendar days from the start's date to the end's date; the first
            // day counts from the real start and the last is cut at the real end.
            DateTime AnfangLokal = startZeitUTC.ToLocalTime().Date;
            double einzelmin;
            DateTime LetzterTagLokal = endeZeitUTC.ToLocalTime().Date;
            DateTime AnfangUTC = startZeitUTC, EndeLokal, EndeUTC;
            int ieinzeltag = 0, ifeiertage = 0;
            bool einzeltageBeachten = true;

            for (DateTime tag = AnfangLokal; tag <= LetzterTagLokal; tag = EndeLokal)
            {
                EndeLokal = tag.AddDays(1);
                EndeUTC = EndeLokal.ToUniversalTime();
                // Clips the last day to the real end; example: an end at 10:00 local time counts
                // only the minutes from that day's midnight until then.
                if (EndeUTC > endeZeitUTC) EndeUTC = endeZeitUTC;
                einzelmin = (EndeUTC - AnfangUTC).TotalMinutes;

                bool überschreitet = false;
                // Per-day entries are consulted only until one would overrun the net total.
                if (einzeltage.Count > 0 & einzeltageBeachten)
                {
                    for (; ieinzeltag < einzeltage.Count - 1 && einzeltage[ieinzeltag].DatumLokal < tag; ieinzeltag++) ;
                    überschreitet = (einzeltage[ieinzeltag].DatumLokal == tag);      //Einzeltage mit vorgehen besonderer Start und Endangabe beachten
                }

                if (überschreitet)
                {
                    double ieinzelMin = einzeltage[ieinzeltag].NettoMinuten(einzelmin);
                    // When per-day net minutes would exceed NettoMinuten, this entry and every
                    // later one are deleted and removed from the list. This day and all later ones
                    // are then counted by day type.
                    if (ieinzelMin + nettoEinzeltage > NettoMinuten)
                    {
                        for (int i = einzeltage.Count - 1; i >= ieinzeltag; i--)
                        {
                            einzeltage[i].Delete();
                            einzeltage.RemoveAt(i);
                        }
                        einzeltageBeachten = false;
                        überschreitet = false;
                    }
                    else
                    {
                        bruttoEinzeltage += einzelmin;
                        nettoEinzeltage += ieinzelMin;
                    }
                }

                if (!überschreitet)
                {
                    bool istFeiertag = false;

                    if (Feiertage.Count > 0)
                    {
                        for (; ifeiertage < Feiertage.Count - 1 && Feiertage[ifeiertage] < tag; ifeiertage++) ;
                        istFeiertag = Feiertage[ifeiertage] == tag;
                    }
                    //Feiertag
                    if (istFeiertag) 
                        bruttoFeiertag += einzelmin;
                    //Samstag
                    else if (tag.DayOfWeek == DayOfWeek.Saturday)
                        bruttoSamstag += einzelmin;
                    //Sonntag
                    else if (tag.DayOfWeek == DayOfWeek.Sunday)
                        bruttoSonntag += einzelmin;
                    //Werktag
                    else
                        bruttoWerktag += einzelmin;
                }
                // The next day starts where this one ended, in UTC.
                AnfangUTC = EndeUTC;
            }
        }
        #endregion
        #endregion
    }
}
