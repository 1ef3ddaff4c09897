/*
 * Stores an LEF assignment (a machine or storage-slot booking of a work step) and its per-day
 * entries in the database, and derives its start, end and net minutes. Save writes the row inside
 * a transaction. If the write fails, it zeroes references to rows that no longer exist and writes
 * once more. It then moves overlapping neighbours that share the same machine or slot and work
 * step, and saves them. The time setters either add and subtract plain minutes, for non-machine
 * assignments, or walk day by day applying per-day-type net ratios, holidays and single-day
 * overrides, for machine assignments.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;



using DatabaseLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary;
using PPS.Fertigungsaufträge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Kapazitätsplanung.Einplanung;

namespace PPS.Planung.Kapazitätsplanung.LeitstandEinzelfertigung.Datenklassen.LefZuordnung
{
    public partial class LEFzuordnung : DatabaseLibrary.Base.IDatensatz, IFertigungsauftragGetter, DatabaseLibrary.IDatabaseRow
    {
        /// <summary>
        /// Both insert and update use this parameter list. Zero ids become DBNull, so foreign-key
        /// columns stay empty instead of holding 0. Ratios are stored as integers scaled by 1e6,
        /// e.g. 0.8333333 becomes 833333. The list is rebuilt on the retry path because that path
        /// changes the ids.
        /// </summary>
        private DatabaseLibrary.Parameter[] GetSaveParameter()
        {
            return new DatabaseLibrary.Parameter[]{
                    new DatabaseLibrary.Parameter("VariantenID", variantenID),
                    fapAgID == 0 ? new DatabaseLibrary.Parameter("FAPagID", System.DBNull.Value) : new DatabaseLibrary.Parameter("FAPagID", fapAgID),
                    faID == 0 ? new DatabaseLibrary.Parameter("FAID", System.DBNull.Value) : new DatabaseLibrary.Parameter("FAID", faID),
                    belegPosID == 0 ? new DatabaseLibrary.Parameter("BestellungArtikelPositionID", System.DBNull.Value) : new DatabaseLibrary.Parameter("BestellungArtikelPositionID", belegPosID),
                    lefMaschineID == 0 ? new DatabaseLibrary.Parameter("LEFmaschineID", System.DBNull.Value) : new DatabaseLibrary.Parameter("LEFmaschineID", lefMaschineID),
                    lefAblageID == 0 ? new DatabaseLibrary.Parameter("LEFablageID", System.DBNull.Value) : new DatabaseLibrary.Parameter("LEFablageID", lefAblageID),
                    new DatabaseLibrary.Parameter("ArbeitsgangID", agID),
                    new DatabaseLibrary.Parameter("aBezeichnung", bezeichnung),
                    new DatabaseLibrary.Parameter("akommentar", kommentar),
                    new DatabaseLibrary.Parameter("bBearbTyp", (int)bearbTyp),
                    new DatabaseLibrary.Parameter("bEigenleistung", IsEigenleistung?1:0),
                    new DatabaseLibrary.Parameter("eTyp", (int)zuordTyp),
                    new DatabaseLibrary.Parameter("anzahlMitarbeiter", anzahlMitarbeiter),
                    new DatabaseLibrary.Parameter("apositionAGinFA", PositionAGinFA),
                    new DatabaseLibrary.Parameter("dateStartUTC", StartZeitUTC),
                    new DatabaseLibrary.Parameter("dateEndeUTC", EndeZeitUTC),
                    new DatabaseLibrary.Parameter("dauerNettoVorab", nettoMinuten),
                    new DatabaseLibrary.Parameter("dauerNettoAGorig",nettoMinutenAGEL),
                    new DatabaseLibrary.Parameter("tsMaschNettoRatioWerktag",(int)Math.Round(tsMaschNettoRatioWerktag*1e6)),
                    new DatabaseLibrary.Parameter("tsMaschNettoRatioSamstag",(int)Math.Round(tsMaschNettoRatioSamstag*1e6)),
                    new DatabaseLibrary.Parameter("tsMaschNettoRatioSonntag",(int)Math.Round(tsMaschNettoRatioSonntag*1e6)),
                    new DatabaseLibrary.Parameter("tsMaschNettoRatioFeiertag",(int)Math.Round(tsMaschNettoRatioFeiertag*1e6)),
                    new DatabaseLibrary.Parameter("eZeiterfassungAbgesschossen",this.Abgeschlossen)
                };
        }

        //! Speichert die LEF-Zuordnung in der DB
        /*! Liest, schreibt und löscht die Datensätze. */
        public void Save()
        {
            // Full save: runs the overlap adjustment of neighbours and the group updates on
            // related assignments.
            Save(true, true);
        }

        /// <summary>
        /// Skips both the neighbour adjustment and the group UPDATE statements; only this row and
        /// its day entries are written.
        /// </summary>
        public void SaveWithoutChecking()
        {
            Save(false, false);
        }

        //! Speichert die LEF-Zuordnung in der DB
        /*! Liest, schreibt und löscht die Datensätze. */
        private void Save(bool collisionCheck, bool updateVerwandteZuordnungen)
        {
            // NachbarObjekte afterwards holds only the neighbours that this call moved and saved.
            NachbarObjekte.Clear();

            // A record that is not IsNew is still inserted, with a new id, if its row has vanished
            // from the table in the meantime.
            bool isnew = true;
            // The transaction spans the existence check, the writes and the day entries. It is
            // committed on either successful path and rolled back only in the innermost catch.
            Benutzerverwaltung.User.Current.Datenbankverbindung.BeginTransaction();
            if (!IsNew)
            {
                using (DataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT lefzuordnungID FROM lefzuordnung WHERE lefzuordnungID=" + id.ToString() + ""))
                {
                    isnew = !r.Read();
                }
            }

            {
                DatabaseLibrary.Parameter[] saveParameters = GetSaveParameter();

                // Group updates need an identifying key. Without FAPagID or a position id they are
                // switched off below.
                bool doMbelZeitensummenUpdate = updateVerwandteZuordnungen;


                // Copies the closed state, price and Eigenleistung flag onto every assignment of
                // the same FA work step, or of the same order position plus AG position.
                string strUpdateVorgängerZuordnungenOnSave = "UPDATE LEFzuordnung SET eZeiterfassungAbgesschossen=" + ((int)Abgeschlossen).ToString() +
                                                                ",fpPreis='" + DatabaseLibrary.DB_Connection.DecimalToDBDecimal(preisFL) + "',bEigenleistung=" +
                                                                (IsEigenleistung ? "1" : "0") + " WHERE ";
                // Copies the original net duration and worker count, but only to assignments of
                // the same key that also have the same bBearbTyp.
                string strUpdateOrigZeitenOnSave = "UPDATE LEFzuordnung SET dauerNettoAGorig=" + nettoMinutenAGEL + ",anzahlMitarbeiter=" + anzahlMitarbeiter + " WHERE ";
                // FAPagID takes precedence over the order position. If both are zero, neither
                // statement is run.
                if (fapAgID != 0)
                {
                    strUpdateVorgängerZuordnungenOnSave += "FAPagID=" + fapAgID;
                    strUpdateOrigZeitenOnSave += "FAPagID=" + fapAgID + " AND bBearbTyp=" + ((int)bearbTyp).ToString();
                }
                else if (belegPosID != 0)
                {
                    strUpdateVorgängerZuordnungenOnSave += "BestellungArtikelPositionID=" + belegPosID + " AND apositionAGinFA='" + DatabaseLibrary.DbTools.Escape(PositionAGinFA) + "'";
                    strUpdateOrigZeitenOnSave += "BestellungArtikelPositionID=" + belegPosID + " AND apositionAGinFA='" + DatabaseLibrary.DbTools.Escape(PositionAGinFA) + "' AND bBearbTyp=" + ((int)bearbTyp).ToString();
                }
                else
                    doMbelZeitensummenUpdate = false;

                // First attempt: write the row, run the group updates, save the day entries,
                // commit.
                try
                {
                    if (isnew)
                    {
                        // The new key is stored in id so that the day entries and the later
                        // neighbour lookup refer to this row.
                        id = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("lefzuordnung", saveParameters);
                    }
                    else
                    {
                        Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("lefzuordnung", "lefzuordnungID=" + id.ToString(), saveParameters);
                    }

                    if (doMbelZeitensummenUpdate)
                    {
                        Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(strUpdateVorgängerZuordnungenOnSave);
                        Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(strUpdateOrigZeitenOnSave);
                    }


                    // The loop runs backwards so that RemoveAt does not skip entries. Days whose
                    // Save returns false are dropped from the list.
                    for (int i = einzeltage.Count - 1; i >= 0; i -= 1)
                    {
                        LEFzuordnungTag tag = einzeltage[i];
                        if (!tag.Save())
                        {
                            einzeltage.RemoveAt(i);
                        }
                    }
                    this.deleted = false;

                    Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();
                }
                catch
                {
                    // Retry path: each referenced row is looked up, and a missing one has its id
                    // zeroed, so the assignment can be stored without that reference. If Savable
                    // is false afterwards, the original exception is rethrown.
                    try
                    {
                        //Wenn z.B. ein Auftrag zwischenzeitlich entfernt wurde (aber die Zuordnung noch existiert) wird eine Zuordnung ohne Referenz auf Auftrag-, Arbeitsgang-, Position-Daten gespeichert.
                        if (belegPosID != 0)
                        {
                            using(DatabaseLibrary.DataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT BestellungArtikelPositionenID FROM bestellungartikelpositionen WHERE BestellungArtikelPositionenID=" + belegPosID))
                                if (!r.Read())
                                    belegPosID = 0;
                        }
                        // A missing order also clears the FA work-step id, since that id belongs
                        // to the order.
                        if (faID != 0)
                        {
                            using(DatabaseLibrary.DataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT auftragid FROM fertigungsauftrag WHERE auftragid=" + faID))
                                if (!r.Read())
                                {
                                    fapAgID = 0;
                                    faID = 0;
                                } 
                        }
                        // While a position id is still set, the work-step id is checked against
                        // the arbeitsgang table.
                        if (belegPosID != 0)
                        {
                            using(DatabaseLibrary.DataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT ArbeitsgangID FROM arbeitsgang WHERE ArbeitsgangID=" + agID))
                                if (!r.Read())
                                    agID = 0;
                        }
                        // A machine assignment keeps its FA position only if that position is a
                        // type-1 row with matching komponentenid and auftragid. The slot id is
                        // always cleared, while other assignments lose the machine and FA position
                        // ids.
                        if (zuordTyp == LEFzuordnungTyp.MASCHINE)
                        {
                            using(DatabaseLibrary.DataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT positionid FROM fertigungsauftragsposition WHERE positionid=" + fapAgID + " AND etyp=1 AND komponentenid=" + agID + " AND auftragid=" + faID ))
                                if (!r.Read())
                                {
                                    fapAgID = 0;
                                    agID = 0;
                                }
                            using(DatabaseLibrary.DataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT LEFmaschineID FROM lefmaschine WHERE LEFmaschineID=" + lefMaschineID))
                                if (!r.Read())
                                    lefMaschineID = 0;
                            lefAblageID = 0;
                        }
                        else
                        {
                            using (DatabaseLibrary.DataReaderEx r = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx("SELECT LEFablageID FROM lefablage WHERE LEFablageID=" + lefAblageID))
                                if (!r.Read())
                                    lefAblageID = 0;
                            lefMaschineID = 0;
                            fapAgID = 0;
                        }
                        // Savable is evaluated on the reduced record. It decides between a second
                        // write and rethrowing.
                        if (Savable)
                        {

                            // The parameters must be rebuilt because the checks above may have
                            // zeroed ids.
                            saveParameters = GetSaveParameter();
                            if (isnew)
                            {
                                id = Benutzerverwaltung.User.Current.Datenbankverbindung.InsertValues_ID("lefzuordnung", saveParameters);
                            }
                            else
                            {
                                Benutzerverwaltung.User.Current.Datenbankverbindung.UpdateValues("lefzuordnung", "lefzuordnungID=" + id.ToString(), saveParameters);
                            }

                            // The two group statements were composed before the reset, so they
                            // filter on the keys the record had at that time.
                            if (doMbelZeitensummenUpdate)
                            {
                                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(strUpdateVorgängerZuordnungenOnSave);
                                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery(strUpdateOrigZeitenOnSave);
                            }


                            for (int i = einzeltage.Count - 1; i >= 0; i -= 1)
                            {
                                LEFzuordnungTag tag = einzeltage[i];
                                if (!tag.Save())
                                {
                                    einzeltage.RemoveAt(i);
                                }
                            }
                            this.deleted = false;

                        }
                        else
                        {
                            // The rethrow is caught by the catch below, which rolls back and
                            // deletes.
                            throw;
                        }
                        Benutzerverwaltung.User.Current.Datenbankverbindung.Commit();

                    }
                    catch
                    {
                        // Rollback discards this transaction's writes. Delete then issues a DELETE
                        // for the current id if the object is not new, and the exception
                        // propagates to the caller.
                        Benutzerverwaltung.User.Current.Datenbankverbindung.Rollback();
                        Delete();
                        throw;
                    }
                }


                // Neighbours are assignments on the same machine or slot for the same FA work
                // step, or for the same position plus AG position. The loaded list also contains
                // this assignment itself. Machine neighbours are only searched when collisionCheck
                // is true.
                IList<LEFzuordnung> lstNachbarn = null;
                if (LefMaschineID != 0 && collisionCheck != false)
                {
                    if (fapAgID != 0)
                        lstNachbarn = Load(null, "lefz.lefmaschineid=" + lefMaschineID + " AND lefz.fapagid=" + fapAgID, "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                    else if (belegPosID != 0)
                        lstNachbarn = Load(null, "lefz.lefmaschineid=" + lefMaschineID + " AND lefz.BestellungArtikelPositionID=" + belegPosID + " AND apositionAGinFA='" + DatabaseLibrary.DbTools.Escape(PositionAGinFA) + "'", "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                }
                else if (LefAblageID != 0)
                {
                    if (collisionCheck)
                    {
                        if (fapAgID != 0)
                            lstNachbarn = Load(null, "lefz.lefablageid=" + lefAblageID + " AND lefz.fapagid=" + fapAgID, "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                        else if (belegPosID != 0)
                            lstNachbarn = Load(null, "lefz.lefablageid=" + lefAblageID + " AND lefz.BestellungArtikelPositionID=" + belegPosID + " AND apositionAGinFA='" + DatabaseLibrary.DbTools.Escape(PositionAGinFA) + "'", "", 0, faGetter, nutzerEinstellungen, null, LEFsuchtyp.ALLES);
                    }
                }

                if (lstNachbarn != null && lstNachbarn.Count > 0)
                {
                    // The list is sorted with LEFsortierung.MITTE so that index order defines
                    // which neighbours lie before and after this assignment.
                    lstNachbarn = QuickSort(lstNachbarn, LEFsortierung.MITTE);

                    // Finds this assignment's index. If it is missing from the list, no neighbour
                    // is touched.
                    int i_Eigen = 0;
                    for (i_Eigen = 0; ; i_Eigen++)
                    {
                        if (i_Eigen == lstNachbarn.Count)
                            return; //sollte nicht sein, die aktuelle Zuordnung sollte doch gelesen worden oder insert davor war doch nie erfolgreich.
                        else if (lstNachbarn[i_Eigen].id == id)
                            break;
                    }

                    // Walks backwards. An earlier neighbour ending after the following start gets
                    // its end set to that start, and it keeps its net minutes by moving its start
                    // earlier. daytmp then takes that neighbour's possibly moved start, so the
                    // push cascades. Example: own start 10:00, neighbour ending 11:00 gets end
                    // 10:00, and the next earlier one is compared with the neighbour's new start.
                    DateTime daytmp = startZeitUTC;
                    for (int i = i_Eigen - 1; i >= 0; i--)
                    {
                        if (lstNachbarn[i].endeZeitUTC > daytmp)
                        {
                            LEFzuordnung nb = lstNachbarn[i];
                            nb.SetEndeZeitUTC(daytmp, LEFzeitberechnung.ÄNDERE_STARTZEIT);
                            nb.Markiert = true;
                        }
                        daytmp = lstNachbarn[i].startZeitUTC;
                    }
                    // Mirror of the loop above. Later neighbours starting before the preceding end
                    // are pushed later, and the push cascades forward through daytmp2.
                    DateTime daytmp2 = endeZeitUTC;
                    for (int i = i_Eigen + 1; i < lstNachbarn.Count; i++)
                    {
                        if (lstNachbarn[i].startZeitUTC < daytmp2)
                        {
                            LEFzuordnung nb = lstNachbarn[i];
                            nb.SetStartZeitUTC(daytmp2, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                            nb.Markiert = true;
                        }
                        daytmp2 = lstNachbarn[i].endeZeitUTC;
                    }

                    // Only moved neighbours are saved, and with Save(false, false), so saving them
                    // does not start another round of neighbour adjustment. Markiert is left set
                    // on them.
                    foreach (LEFzuordnung nb in lstNachbarn)
                    {
                        if (nb.Markiert && nb.id != id)
                        {
                            nb.Save(false, false);
                            NachbarObjekte.Add(nb);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for a record that was never stored. The day entries in einzeltage are not
        /// touched here.
        /// </summary>
        public void Delete()
        {
            if (!IsNew)
            {
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM lefzuordnung WHERE lefzuordnungid=" + id.ToString() + "");
                deleted = true;

            }
        }

        /// <summary>
        /// Removes every assignment with this order id and every assignment with this WaWi position
        /// id, not just this one. deleted is set even when both ids are zero and nothing was
        /// deleted.
        /// </summary>
        public void AuftragKomplettLöschen()
        {
            // Hier werden ALLE Zuordnungen dieses Auftrags gelöscht
            if (faID > 0)
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM lefzuordnung WHERE faid=" + faID + "");
            if (WaWiAngebotPositionID > 0)
                Benutzerverwaltung.User.Current.Datenbankverbindung.nonquery("DELETE FROM lefzuordnung WHERE BestellungArtikelPositionID=" + WaWiAngebotPositionID + "");
            deleted = true;
        }


        /// <summary>
        /// Uses the earlier of the requested start and SpätesterStartUTCausNettoMinuten, so the
        /// start never goes past that latest value. The end is then derived via ÄNDERE_ZEITSPANNE.
        /// </summary>
        public void SetStartZeitUTCfallsMöglich(DateTime startZeitUTC)
        {
            DateTime späterstermöglich = SpätesterStartUTCausNettoMinuten();
            if (späterstermöglich > startZeitUTC)
                späterstermöglich = startZeitUTC;
            SetStartZeitUTC(späterstermöglich, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
        }

        /// <summary>
        /// KONSTANTE keeps the current end and delegates to SetStartUndEndeUTC. Every other mode
        /// keeps the net minutes and derives a new end from the given start.
        /// </summary>
        public void SetStartZeitUTC(DateTime startZeitUTC, LEFzeitberechnung berechnung)
        {
            if (berechnung == LEFzeitberechnung.KONSTANTE)
                SetStartUndEndeUTC(startZeitUTC, endeZeitUTC);
            else
            {
                // Without determinable gross minutes, nothing is changed.
                if (!BruttoMinutenBestimmbar)
                    return;

                if (IstMaschinenZuordnung)
                {
                    // The start is taken as given and only the end is derived. If the workday,
                    // Saturday and Sunday ratios are all below 0.01, the guard below raises the
                    // workday ratio to 0.01, so workdays always add net time and the walk can
                    // reach its target.
                    this.startZeitUTC = startZeitUTC;

                    //Check ob Sonderfall gegegen (das ist Zuordnung auf Maschine die keine Raster bietet)
                    if (tsMaschNettoRatioWerktag < 0.01 && tsMaschNettoRatioSamstag < 0.01 && tsMaschNettoRatioSonntag < 0.01)
                        tsMaschNettoRatioWerktag = 0.01;

                    // The day walk advances its single-day index only forward, so einzeltage must
                    // be in date order.
                    SortiereEinzeltageFallsNötig();

                    //Feiertage einlesen
                    ArrayList alFeiertage = GetFeiertage(startZeitUTC, endeZeitUTC);

                    DateTime beginUTC, endeUTC, day;
                    int i_feiertag = 0;
                    int i_einzeltag = 0;
                    double netto = 0;

                    // The first segment runs from the start to the next local midnight. day is the
                    // local calendar date of the segment being processed.
                    beginUTC = startZeitUTC;
                    day = beginUTC.ToLocalTime().Date;

                    // The search ends after two years of days past the start.
                    while (day < this.startZeitUTC.AddYears(2))
                    {
                        // A segment's gross minutes are the distance to the next local midnight in
                        // UTC. A full day is 1440 minutes, and on daylight-saving change days it
                        // is 1380 or 1500.
                        endeUTC = day.AddDays(1);
                        DateTime endePlusEins = endeUTC.ToUniversalTime();
                        double brutto = (endePlusEins - beginUTC).TotalMinutes;

                        bool istEinzeltag = false;
                        // A single-day override for this date replaces the day-type ratio and
                        // converts gross to net minutes itself.
                        if (einzeltage.Count > 0)
                        {
                            while (i_einzeltag < einzeltage.Count - 1 && einzeltage[i_einzeltag].DatumLokal < day)
                                i_einzeltag++;
                            istEinzeltag = (einzeltage[i_einzeltag].DatumLokal == day);
                        }
                        if (istEinzeltag)
                        {
                            double brutto_diesen_Tag = einzeltage[i_einzeltag].NettoMinuten(brutto);
                            // If this day would overshoot the target, the end lies inside it, at
                            // the gross minutes the day needs for the remaining net minutes.
                            if (netto + brutto_diesen_Tag > nettoMinuten)
                            {
                                endeZeitUTC = beginUTC.AddMinutes(Math.Round(einzeltage[i_einzeltag].BruttoMinuten(nettoMinuten - netto)));
                                return;
                            }
                            netto += brutto_diesen_Tag;
                        }
                        else
                        {
                            //Wenn außerhalb des Bereichs fehlender FT akt.
                            if (nutzerEinstellungen.FeiertageBisLokal < day)
                            {
                                // Once the walk passes the loaded holiday range, holidays are
                                // reloaded up to two months beyond the current day, and the
                                // pointer restarts at 0.
                                alFeiertage = GetFeiertage(startZeitUTC, day.AddMonths(2));
                                i_feiertag = 0;
                            }
                            // The holiday pointer only moves forward and stops at the last entry,
                            // so an empty list is handled by the Count check below.
                            while (i_feiertag < alFeiertage.Count - 1 && (DateTime)alFeiertage[i_feiertag] < day)
                                i_feiertag++;
                            bool istFeiertag = (alFeiertage.Count > 0) ? ((DateTime)alFeiertage[i_feiertag] == day) : false;

                            // A holiday overrides weekday rules. Saturday and Sunday ratios apply
                            // only on non-holidays.
                            double ratio;
                            if (istFeiertag)
                                ratio = tsMaschNettoRatioFeiertag;
                            else if (day.DayOfWeek == DayOfWeek.Saturday)
                                ratio = tsMaschNettoRatioSamstag;
                            else if (day.DayOfWeek == DayOfWeek.Sunday)
                                ratio = tsMaschNettoRatioSonntag;
                            else
                                ratio = tsMaschNettoRatioWerktag;


                            // Example: 300 net minutes wanted, nothing accumulated, workday ratio
                            // 0.5, a 600-minute segment. Rounding 300 gives at least 300, so the
                            // end is the segment begin plus 300 / 0.5 = 600 minutes. The rounding
                            // means a shortfall below half a minute counts as reached.
                            if (Math.Round(netto + brutto * ratio) >= nettoMinuten)
                            {
                                endeZeitUTC = beginUTC.AddMinutes(Math.Round((nettoMinuten - netto) / ratio));
                                return;
                            }

                            netto += brutto * ratio;
                        }


                        // The next segment starts at local midnight and covers a full day.
                        day = endeUTC;
                        beginUTC = endePlusEins;
                    }
                    // The target was not reached within two years, so the end is capped and the
                    // net minutes shrink to what those two years provided.
                    endeZeitUTC = this.startZeitUTC.AddYears(2); //kam aus Schleife -> "Ende" nicht gefunden -> Ende setzen.
                    NettoMinuten = (int)netto;
                }
                else
                {
                    // Non-machine assignments have gross equal to net. The net minutes are clamped
                    // to at least one minute and at most two years.
                    nettoMinuten = Math.Max(1, Math.Min(ZweiJahreInMinuten, nettoMinuten));

                    this.startZeitUTC = startZeitUTC;

                    //Begrenzung erforderlich wenn exakt bis zum Maximum-Raster
                    if (this.startZeitUTC > LeitstandEF.MAXDATE.AddMinutes(-nettoMinuten))
                        this.startZeitUTC = LeitstandEF.MAXDATE.AddMinutes(-nettoMinuten);

                    if (this.startZeitUTC < LeitstandEF.MINDATE)
                        this.startZeitUTC = LeitstandEF.MINDATE;

                    // Example: start clamped to 08:00 with 90 net minutes gives end 09:30. The
                    // clamps above keep the end at or before MAXDATE and the start at or after
                    // MINDATE.
                    endeZeitUTC = this.startZeitUTC.AddMinutes(nettoMinuten);
                }
            }
        }

        /// <summary>
        /// Uses the later of the requested end and FrühestesEndeUTCausNettoMinuten, so the end is
        /// never earlier than that value. The start is then derived.
        /// </summary>
        public void SetEndeZeitUTCfallsMöglich(DateTime endeZeitUTC)
        {
            DateTime frühesterende = FrühestesEndeUTCausNettoMinuten();
            if (frühesterende < endeZeitUTC)
                frühesterende = endeZeitUTC;
            SetEndeZeitUTC(frühesterende, LEFzeitberechnung.ÄNDERE_ZEITSPANNE);
        }

        /// <summary>
        /// Mirror of SetStartZeitUTC. KONSTANTE keeps the start, and all other modes keep the net
        /// minutes and derive the start by walking backwards from the end.
        /// </summary>
        public void SetEndeZeitUTC(DateTime endeZeitUTC, LEFzeitberechnung berechnung)
        {
            if (berechnung == LEFzeitberechnung.KONSTANTE)
                SetStartUndEndeUTC(startZeitUTC, endeZeitUTC);
            else
            {
                if (!BruttoMinutenBestimmbar)
                    return;

                if (IstMaschinenZuordnung)
                {
                    this.endeZeitUTC = endeZeitUTC;

                    //Check ob Sonderfall gegegen (das ist Zuordnung auf Maschine die keine Raster bietet)
                    if (tsMaschNettoRatioWerktag < 0.01 && tsMaschNettoRatioSamstag < 0.01 && tsMaschNettoRatioSonntag < 0.01)
                        tsMaschNettoRatioWerktag = 0.01;

                    SortiereEinzeltageFallsNötig();

                    ArrayList alFeiertage = GetFeiertage(startZeitUTC, endeZeitUTC);

                    DateTime beginUTC, endeUTC, day, dayPlusEins;
                    // Both pointers start at the last entry and only move backwards, matching the
                    // reverse day walk.
                    int i_feiertag = alFeiertage.Count - 1;
                    int i_einzeltag = einzeltage.Count - 1;
                    double netto = 0;

                    // The first segment runs from local midnight of the end's day up to the end.
                    // Each later segment covers a whole previous day.
                    endeUTC = endeZeitUTC;
                    day = endeUTC.ToLocalTime().Date;
                    beginUTC = day.ToUniversalTime();


                    // The walk stops once the segment begin is two years or more before the end.
                    while (this.endeZeitUTC.AddYears(-2) < beginUTC)
                    {
                        // dayPlusEins equals the local date of the current segment and is used for
                        // all day-type and override lookups.
                        beginUTC = day.ToUniversalTime();
                        dayPlusEins = day.Date;
                        double brutto = (endeUTC - beginUTC).TotalMinutes;

                        bool istEinzeltag = false;
                        if (einzeltage.Count > 0)
                        {
                            while (i_einzeltag > 0 && einzeltage[i_einzeltag].DatumLokal > dayPlusEins)
                                    i_einzeltag--;
                            istEinzeltag = (einzeltage[i_einzeltag].DatumLokal == dayPlusEins);
                        }
                        if (istEinzeltag)
                        {
                            double brutto_diesen_Tag = einzeltage[i_einzeltag].NettoMinuten(brutto);
                            if (netto + brutto_diesen_Tag > nettoMinuten)
                            {
                                // If the day would overshoot, the start lies inside it, at the
                                // gross minutes needed for the remaining net minutes, counted back
                                // from the segment end.
                                startZeitUTC = endeUTC.AddMinutes(-Math.Round(einzeltage[i_einzeltag].BruttoMinuten(nettoMinuten - netto)));
                                return;
                            }
                            netto += brutto_diesen_Tag;
                        }
                        else
                        {
                            //Wenn außerhalb des Bereichs fehlender FT akt.
                            if (nutzerEinstellungen.FeiertageVonLokal > dayPlusEins)
                            {
                                // Below the loaded holiday range, holidays are reloaded from two
                                // months before the current day, and the pointer restarts at the
                                // last entry.
                                alFeiertage = GetFeiertage(dayPlusEins.AddMonths(-2), endeZeitUTC);
                                i_feiertag = alFeiertage.Count - 1;
                            }
                            while (i_feiertag > 0 && (DateTime)alFeiertage[i_feiertag] > dayPlusEins)
                                i_feiertag--;
                            bool istFeiertag = (alFeiertage.Count > 0) ? ((DateTime)alFeiertage[i_feiertag] == dayPlusEins) : false;

                            double ratio;
                            if (istFeiertag)
                                ratio = tsMaschNettoRatioFeiertag;
                            else if (dayPlusEins.DayOfWeek == DayOfWeek.Saturday)
                                ratio = tsMaschNettoRatioSamstag;
                            else if (dayPlusEins.DayOfWeek == DayOfWeek.Sunday)
                                ratio = tsMaschNettoRatioSonntag;
                            else
                                ratio = tsMaschNettoRatioWerktag;


                            // Example: 300 net minutes wanted and a 600-minute workday segment at
                            // ratio 0.5. The start becomes the segment end minus 300 / 0.5 = 600
                            // minutes, i.e. the day's local midnight.
                            if (Math.Round((netto + brutto * ratio)) >= nettoMinuten)
                            {
                                startZeitUTC = endeUTC.AddMinutes(-Math.Round((nettoMinuten - netto) / ratio));
                                return;
                            }

                            netto += brutto * ratio;
                        }

                        // The previous day's segment ends where this one began.
                        endeUTC = beginUTC;
                        day = day.AddDays(-1);
                    }
                    // The target was not reached within two years, so the start is capped and the
                    // net minutes reduced to what was accumulated.
                    startZeitUTC = this.endeZeitUTC.AddYears(-2); // Kam aus Schleife -> "Start" nicht gefunden.
                    NettoMinuten = (int)netto;
                }
                else
                {
                    // Net minutes are clamped as in SetStartZeitUTC. The end is kept within
                    // MAXDATE and at least net minutes after MINDATE, and the start is derived.
                    nettoMinuten = Math.Max(1, Math.Min(ZweiJahreInMinuten, nettoMinuten));

                    this.endeZeitUTC = endeZeitUTC;

                    //Begrenzung erforderlich wenn exakt bis zum Maximum-Raster
                    if (this.endeZeitUTC > LeitstandEF.MAXDATE)
                        this.endeZeitUTC = LeitstandEF.MAXDATE;

                    if (this.endeZeitUTC < LeitstandEF.MINDATE.AddMinutes(nettoMinuten))
                        this.endeZeitUTC = LeitstandEF.MINDATE.AddMinutes(nettoMinuten);

                    startZeitUTC = this.endeZeitUTC.AddMinutes(-nettoMinuten);
                }
            }
        }


        /// <summary>
        /// Both bounds are set at once. The call is ignored if gross minutes are not determinable
        /// or the start is not before the end.
        /// </summary>
        public void SetStartUndEndeUTC(DateTime startZeitUTC, DateTime endeZeitUTC)
        {
            if (BruttoMinutenBestimmbar && startZeitUTC < endeZeitUTC)
            {
                // A non-machine assignment keeps the span and recomputes net minutes from it.
                // Example: 08:00 to 10:30 gives 150.
                if (!IstMaschinenZuordnung)
                {
                    if (LeitstandEF.MINDATE > startZeitUTC)
                        this.startZeitUTC = LeitstandEF.MINDATE;
                    else
                        this.startZeitUTC = startZeitUTC;
                    if (LeitstandEF.MAXDATE < endeZeitUTC)
                        this.endeZeitUTC = LeitstandEF.MAXDATE;
                    else
                        this.endeZeitUTC = endeZeitUTC;

                    // The span is forced to at least one minute and at most two years.
                    if (this.endeZeitUTC < this.startZeitUTC.AddMinutes(1))
                        this.endeZeitUTC = this.startZeitUTC.AddMinutes(1);

                    if (this.startZeitUTC.AddYears(2) < this.endeZeitUTC)
                        this.endeZeitUTC = this.startZeitUTC.AddYears(2);

                    nettoMinuten = (int)Math.Round((this.endeZeitUTC - this.startZeitUTC).TotalMinutes);
                }
                else
                {
                    // A machine assignment keeps its net minutes fixed and rescales the day-type
                    // ratios so the new span yields them. Whether the start differs from the
                    // stored one is captured before it is overwritten.
                    bool startGeändert = this.startZeitUTC != startZeitUTC;
                    this.startZeitUTC = startZeitUTC;
                    this.endeZeitUTC = endeZeitUTC;

                    double nettoEinzeltagesminuten = 0, bruttoEinzeltagesminuten = 0, werktagsminuten = 0, samstagsminuten = 0, sonntagsminuten = 0, Feiertagsminuten = 0;
                    // The six accumulators are passed by ref and read afterwards as the span's
                    // minutes per category: single-day net and gross, workday, Saturday, Sunday
                    // and holiday.
                    BerechneBruttozeitenNachTagesart(ref nettoEinzeltagesminuten, ref bruttoEinzeltagesminuten, ref werktagsminuten, ref samstagsminuten, ref sonntagsminuten, ref Feiertagsminuten);

                    // Net minutes that the ratio-driven days must supply: the target minus what
                    // single-day overrides already give.
                    int einzelTagMitNettoratio1 = (int)Math.Round(nettoMinuten - nettoEinzeltagesminuten);
                    // Net minutes the current ratios would produce over the new span.
                    double brutto = Feiertagsminuten * tsMaschNettoRatioFeiertag + sonntagsminuten * tsMaschNettoRatioSonntag + samstagsminuten * tsMaschNettoRatioSamstag + werktagsminuten * tsMaschNettoRatioWerktag;
                    // If the current ratios already hit the target, nothing changes and neither
                    // bound is recomputed.
                    if (Math.Round(brutto) == einzelTagMitNettoratio1)
                        return;

                    double preratio;

                    if (Math.Round(brutto) > 0)
                    {
                        // All ratios are scaled by one common factor and clamped to 0..1, with the
                        // workday ratio kept at least 0.01. Example: current yield 400 and target
                        // 300 give factor 0.75, so workday ratio 0.8 becomes 0.6.
                        preratio = einzelTagMitNettoratio1 / brutto;
                        tsMaschNettoRatioFeiertag = Math.Max(0, Math.Min(1, preratio * tsMaschNettoRatioFeiertag));
                        tsMaschNettoRatioSonntag = Math.Max(0, Math.Min(1, preratio * tsMaschNettoRatioSonntag));
                        tsMaschNettoRatioSamstag = Math.Max(0, Math.Min(1, preratio * tsMaschNettoRatioSamstag));
                        tsMaschNettoRatioWerktag = Math.Max(0.01, Math.Min(1, preratio * tsMaschNettoRatioWerktag));
                    }
                    else //erforderlich für "kleine" Zuordnungszeitspannen zu "wenigen" Tagen
                    {
                        // When the current ratios yield about nothing, categories are filled in
                        // the order workday, Saturday, Sunday, holiday. Each gets ratio 1 until
                        // the remainder is smaller than its minutes, then a fractional ratio.
                        // Example: target 500, 300 workday minutes and 400 Saturday minutes give
                        // workday 1, remainder 200, Saturday 0.5.
                        if (einzelTagMitNettoratio1 > 0 && werktagsminuten > 0)
                            if (werktagsminuten <= einzelTagMitNettoratio1)
                            {
                                tsMaschNettoRatioWerktag = 1;
                                einzelTagMitNettoratio1 -= (int)Math.Round(werktagsminuten);
                            }
                            else
                            {
                                tsMaschNettoRatioWerktag = einzelTagMitNettoratio1 / werktagsminuten;
                                einzelTagMitNettoratio1 = 0;
                            }
                        if (einzelTagMitNettoratio1 > 0 && samstagsminuten > 0)
                            if (samstagsminuten <= einzelTagMitNettoratio1)
                            {
                                tsMaschNettoRatioSamstag = 1;
                                einzelTagMitNettoratio1 -= (int)Math.Round(samstagsminuten);
                            }
                            else
                            {
                                tsMaschNettoRatioSamstag = einzelTagMitNettoratio1 / samstagsminuten;
                                einzelTagMitNettoratio1 = 0;
                            }
                        if (einzelTagMitNettoratio1 > 0 && sonntagsminuten > 0)
                            if (sonntagsminuten <= einzelTagMitNettoratio1)
                            {
                                tsMaschNettoRatioSonntag = 1;
                                einzelTagMitNettoratio1 -= (int)Math.Round(sonntagsminuten);
                            }
                            else
                            {
                                tsMaschNettoRatioSonntag = einzelTagMitNettoratio1 / sonntagsminuten;
                                einzelTagMitNettoratio1 = 0;
                            }
                        if (einzelTagMitNettoratio1 > 0 && Feiertagsminuten > 0)
                            if (Feiertagsminuten <= einzelTagMitNettoratio1)
                            {
                                tsMaschNettoRatioFeiertag = 1;
                                einzelTagMitNettoratio1 -= (int)Math.Round(Feiertagsminuten);
                            }
                            else
                            {
                                tsMaschNettoRatioFeiertag = einzelTagMitNettoratio1 / Feiertagsminuten;
                                einzelTagMitNettoratio1 = 0;
                            }
                    }

                    // Each ratio goes through Round6; these are the values that GetSaveParameter
                    // later scales by 1e6.
                    Round6(ref tsMaschNettoRatioFeiertag);
                    Round6(ref tsMaschNettoRatioSonntag);
                    Round6(ref tsMaschNettoRatioSamstag);
                    Round6(ref tsMaschNettoRatioWerktag);

                    // With the adjusted ratios, the bound that was not moved is recomputed by the
                    // day walk: the end from a changed start, otherwise the start from the end.
                    if (startGeändert)
                        SetStartZeitUTC(startZeitUTC, LEFzeitberechnung.ÄNDERE_STARTZEIT);
                    else
                        SetEndeZeitUTC(endeZeitUTC, LEFzeitberechnung.ÄNDERE_ENDEZEIT);
                }

            }
        }
    }
}
