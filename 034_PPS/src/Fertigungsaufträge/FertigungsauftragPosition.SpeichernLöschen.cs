/*
 * Saves a production order position and its whole subtree to the database, and carries out its
 * deletion in the database, in the stock withdrawals and in the linked technology. Save is the
 * central path. A position flagged by Delete is either archived (row kept and linked to saved
 * deletion data, stock corrected, withdrawal entries archived) or hard-deleted inside one
 * transaction, and is then taken out of its parent's UnterPositionen. Every position that is not
 * really deleted is inserted or updated and then saves its children recursively.
 * LöschenVorbereiten fills cost, text and discount caches beforehand. DeleteFromDB is a separate
 * path that removes a position at once instead of through Save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Planung.Technologien.Logging;
using WaWi.Artikel.Artikelstamm;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace PPS.Fertigungsaufträge
{
    public partial class FertigungsauftragPosition : ILockableDatensatz, IFertigungsauftragPosition, IFertigungsauftragPositionWCL
    {
        #region Methods 

        /// <summary>
        /// Speichert die Position in der Datenbank. Unterpositionen werden anschließend rekursiv gespeichert.
        /// </summary>
        /// <remarks>
        /// Löschwünsche werden so abgesetzt:
        /// - Bestand => UPDATE
        /// - isDeleted = true => DELETE
        /// </remarks>
        /// <param name="FEAID">Die ID des übergeordneten Fertigungsauftrages.</param>
        /// <param name="delTechMember">Gibt an, ob die zugehörigen Objekte in der Technologie ebenfalls gelöscht werden sollen.</param>
        /// <param name="RessourcenArchivieren">Gibt an, ob Ressouren und Zeitsätze im Arbeitsgang archiviert werden sollen oder nicht.</param>
        private void Save(int FEAID, bool delTechMember, bool RessourcenArchivieren, int oberPositionID, bool lagerPflege, bool saveHistory)
        {
            // A zero oberPositionID keeps the current parent link. Any other value that differs
            // from the stored one replaces it, so the OberPositionID written below matches the
            // caller's tree.
            if (oberPositionID != 0 && this.oberPositionID != oberPositionID)
            {
                this.oberPositionID = oberPositionID;
            }

            // Stays true only when the row is really gone (hard delete, or a new position that
            // never had a row). In that case the insert/update block at the end is skipped. The
            // archive branch resets it to false so that block still writes the row.
            bool isRealDelete = false;

            if (isDeleted && !IsHidden) // Löschwunsch von verdeckter Position kann von benutzerseite nicht geschehen und soll auch hier für Dispo nicht zu irgend einer Form von Löschung führen
            {
                // Set before the try block so that, for a new position, the method ends after
                // removing it from its parent without writing anything.
                isRealDelete = true;

                try
                {
                    // A new position has no row yet, so all database and technology cleanup is
                    // skipped and only the in-memory removal below runs.
                    if (!isNew)
                    {
                        try
                        {
                            // All deletion steps up to the Commit share this transaction. Any
                            // exception, including the unknown-type exception further down, leads
                            // to the Rollback in the inner catch.
                            dbConn.BeginTransaction();

                            // && binds tighter than ||, so the five resource types are archived
                            // only when RessourcenArchivieren is true, while Material, Technologie
                            // and Arbeitsgang are archived in every case. Example: a Maschine with
                            // RessourcenArchivieren false, or any Werkzeuge position, falls to the
                            // hard DeleteRow in the else branch.
                            if ((Typ == FAPositionsTyp.Arbeitskraftgruppe ||
                                Typ == FAPositionsTyp.LohnPool ||
                                Typ == FAPositionsTyp.Mitarbeiter ||
                                Typ == FAPositionsTyp.Maschine ||
                                Typ == FAPositionsTyp.MaschPool) && RessourcenArchivieren ||
                                Typ == FAPositionsTyp.Material ||
                                Typ == FAPositionsTyp.Technologie ||
                                Typ == FAPositionsTyp.Arbeitsgang)
                            {
                                // isModified makes the save block below write the row, and
                                // isRealDelete false lets it run. The row therefore survives and
                                // gets the fapGeloeschtID of the deletion data created next.
                                this.isModified = true;
                                isRealDelete = false;

                                // GelöschteFAPDaten erzeugen und FAP löschen
                                gelöschteFAPDaten = GelöschteFAPDaten.ErzeugeGFAPausFAP(this);

                                // Starts empty, so the history text gets no appendix when
                                // LagerentnahmePflege changes nothing.
                                StringBuilder artLagerMeldung = new StringBuilder();

                                // Arbeitsgänge skip the stock handling and instead pass the
                                // deletion down to each of their children.
                                if (Typ != FAPositionsTyp.Arbeitsgang)
                                {
                                    // Lager der FAP-Artikel so wie die Menge ausbuchen 
                                    if (typ == FAPositionsTyp.Material || typ == FAPositionsTyp.Technologie)
                                    {
                                        // With lagerPflege, stock is corrected for any positive
                                        // actual quantity. Without it, only from one unit up.
                                        // Example: IstMenge 0.5 is corrected with lagerPflege but
                                        // skipped without it, while 1 or more is corrected either
                                        // way.
                                        if (lagerPflege)
                                        {
                                            if (IstMenge.Wert > 0)
                                            {
                                                // The article's default store ID is passed as the
                                                // storage place. LagerentnahmePflege returns an
                                                // empty builder for Material positions with
                                                // komponentenID of 1 or less.
                                                artLagerMeldung = LagerentnahmePflege(ID, wawiArtikel.DefaultLager.ID, wawiArtikel.VariantenID);
                                                // The history line is the full order number, the
                                                // quoted designation and the stock message appended
                                                // directly.
                                                if (saveHistory)
                                                    Planung.Technologien.Logging.History.SaveLogInfo(FEAuftrag.VolleNummer + ": \"" + Bezeichnung + "\"" + artLagerMeldung, feAuftrag, HistoryTables.Fertigungsauftrag);
                                            }
                                        }
                                        else
                                        {
                                            if (IstMenge.Wert >= 1)
                                            {
                                                // Same call as in the lagerPflege branch; only the
                                                // quantity threshold differs.
                                                artLagerMeldung = LagerentnahmePflege(ID, wawiArtikel.DefaultLager.ID, wawiArtikel.VariantenID);
                                                if (saveHistory)
                                                    Planung.Technologien.Logging.History.SaveLogInfo(FEAuftrag.VolleNummer + ": \"" + Bezeichnung + "\"" + artLagerMeldung, feAuftrag, HistoryTables.Fertigungsauftrag);
                                            }
                                        }
                                    }

                                    // Removes the database rows of all positions whose
                                    // OberPositionID is this position, for every archived type
                                    // except Arbeitsgang.
                                    dbConn.DeleteMultipleRows("FertigungsauftragsPosition", "OberPositionID=" + ID);

                                    // Runs after the stock correction, so the withdrawal entries
                                    // are archived in their corrected state, and the cached
                                    // withdrawal lists are reloaded.
                                    if(typ == FAPositionsTyp.Material || typ == FAPositionsTyp.Technologie)
                                        LagerentnahmeArchivieren();
                                }
                                else
                                {
                                    // The parent is informed through UnterpositionVerdecken before
                                    // this position's number is changed for the deleted state.
                                    oberPosition.UnterpositionVerdecken(this);

                                    PositionsNummerFürGelöschtePosition();

                                    // Rekursion für Unterpositionen des gelöschten Arbeitsgangs 
                                    // Anmerkung: Um concurrent modification auf der Collection zu verhindern, muss rückwärts gezählt werden.
                                    for (int unterPosNr = unterPositionen.Count - 1; unterPosNr >= 0; unterPosNr--)
                                    {
                                        // Each child is flagged, given the 999999 number prefix
                                        // and saved with delTechMember false and
                                        // RessourcenArchivieren true. This archives resource
                                        // children instead of hard-deleting them, and leaves the
                                        // technology untouched per child. A child that is not
                                        // hidden removes itself from unterPositionen during that
                                        // Save.
                                        FertigungsauftragPosition fap = (FertigungsauftragPosition)unterPositionen[unterPosNr];
                                        // Zunächst als gelöscht markieren
                                        fap.isDeleted = true;
                                        // Löschungspräfix für DB komforttauglich vergeben
                                        fap.PositionsNummerSetPrefix(999999);
                                        fap.Save(FEAID, false, true, ID, lagerPflege, true);
                                    }
                                }
                            }
                            else
                            {
                                // Hard delete of this single row. isRealDelete stays true, so
                                // nothing is written back afterwards.
                                dbConn.DeleteRow("FertigungsauftragsPosition", "PositionID=" + ID);
                            }

                            // The work step's external services and its technology position are
                            // removed only when the caller asks for technology cleanup. Nested
                            // work-step children are saved with delTechMember false and so never
                            // reach this block.
                            if (Typ == FAPositionsTyp.Arbeitsgang && delTechMember )
                            {
                                if (fremdleistungen.Count != 0)
                                {
                                    // Always deletes the element at index 0 until the count
                                    // reaches zero, which relies on each Delete taking its entry
                                    // out of fremdleistungen.
                                    while (fremdleistungen.Count != 0)
                                    {
                                        fremdleistungen[0].Delete();
                                    }
                                }
                                feAuftrag.Technologie.Positioncollection.Remove(TechPosition);

                                // The row of the archived Arbeitsgang is updated further down, and
                                // it then carries this zeroed reference through NullsafeInt
                                // instead of the removed technology position.
                                TechPosID = 0;
                            }
                            // Technologieknoten bzw TechPosMatzuordnung löschen
                            else if (delTechMember)
                            {
                                // Material, technology and resource entries sit under the parent's
                                // technology position. If the parent has none, nothing in the
                                // technology is removed.
                                PPS.Planung.Technologien.PositionenUndCollections.TechnologiePosition techPos = OberPosition.TechPosition;

                                if (techPos != null)
                                {
                                    if (Typ == FAPositionsTyp.Technologie)
                                    {
                                        dbConn.DeleteMultipleRows("FertigungsauftragsPosition", "OberPositionID=" + ID);

                                        // Only the first assembly whose TechnologieID equals
                                        // komponentenID is removed. The break also ends the
                                        // foreach right after the collection was changed, so
                                        // enumeration does not continue over the modified
                                        // collection.
                                        foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.BaugruppenPosition baguPos in techPos.BaugruppenCollection)
                                        {
                                            if (baguPos.TechnologieID == komponentenID)
                                            {
                                                techPos.BaugruppenCollection.Remove(baguPos, true);
                                                break;
                                            }
                                        }

                                        // Material als DirektArtikel oder als Artikel
                                    }
                                    else if (Typ == FAPositionsTyp.Material)
                                    {
                                        // Direct articles are matched by their assignment ID
                                        // (techposmatID), other articles by variant ID
                                        // (komponentenID). In both loops only the first match is
                                        // removed, followed by an immediate break.
                                        if (TechPosMatzuordnung.IsDirektArtikel)
                                        {
                                            foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition matPos in techPos.MaterialCollection)
                                            {
                                                if (matPos.MatZuOrdnungID == techposmatID)
                                                {
                                                    techPos.MaterialCollection.Remove(matPos, true);
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            foreach (PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung.MaterialPosition matPos in techPos.MaterialCollection)
                                            {
                                                if (matPos.VariantenID == komponentenID)
                                                {
                                                    techPos.MaterialCollection.Remove(matPos, true);
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (Typ == FAPositionsTyp.Maschine ||
                                        Typ == FAPositionsTyp.MaschPool ||
                                        Typ == FAPositionsTyp.Werkzeuge ||
                                        Typ == FAPositionsTyp.Mitarbeiter ||
                                        Typ == FAPositionsTyp.LohnPool ||
                                        Typ == FAPositionsTyp.Arbeitskraftgruppe)
                                    {
                                        // The resource entry of the work step's own production
                                        // whose resource ID equals komponentenID is removed.
                                        // Werkzeuge positions are matched the same way as machines
                                        // and staff.
                                        foreach (PPS.Planung.Arbeitsgänge.EigenleistungRessourcen ressource in techPos.Arbeitsgang.Eigenleistung.Ressourcen)
                                        {
                                            if (ressource.Ressource.ID == komponentenID)
                                            {
                                                techPos.Arbeitsgang.Eigenleistung.RemoveEigenleistungRessource(ressource);
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Any other type aborts the whole deletion. The inner
                                        // catch rolls back and the outer catch wraps this message.
                                        throw new ApplicationException(Sprachtools.Translate("Unbekannter Typ in einer Unterfertigungsauftragposition."));
                                    }
                                }
                            }

                            // Reached only when every step above succeeded, so the archive or hard
                            // delete and the technology cleanup are committed together.
                            dbConn.Commit();
                        }
                        catch (Exception)
                        {
                            // Rethrow keeps the original exception, which the outer catch then
                            // wraps with the translated message.
                            dbConn.Rollback();
                            throw;
                        }
                    }

                    // Position aus dem übergeordneten Fertigungsauftragsposition-Objekt entfernen.
                    if (oberPosition != null)
                    {
                        // Runs for archived and hard-deleted positions alike, and also for new
                        // ones. The loops over unterPositionen in the parent therefore have to
                        // cope with this element vanishing while they run.
                        oberPosition.UnterPositionen.Remove(this);
                    }
                }
                catch (Exception ex)
                {
                    // Every failure in the deletion, database or in-memory, leaves the method as
                    // an ApplicationException with the original as inner exception.
                    throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der AuftragsPosition! {0}", ex.Message), ex);
                }
            }


            // save aller Modifikationen, wenn position nicht versteckt ist.
            if (!isRealDelete)
            {
                // Verdeckte Position mit gespeicherten Löschdaten: nur Mengen speichern
                if (IsHidden &&
                    gelöschteFAPDaten.ID > 0)
                {
                    // A hidden position that already has saved deletion data keeps its row and
                    // links unchanged. Only its quantities are stored, and only if a row exists.
                    if (!isNew)
                    {
                        SaveMengen();
                    }
                    // Returning here also skips saving the children of such a hidden position.
                    return;
                }

                try
                {
                    if (isModified)
                    {
                        // A root position without parent writes NULL as OberPositionID.
                        Parameter parOPID = oberPosition == null ? new Parameter("OberPositionID", null):new Parameter("OberPositionID", oberPosition.ID);
                        Parameter parGFAPID;
                        if (gelöschteFAPDaten == null)
                        {
                            parGFAPID = new Parameter("fapGeloeschtID", null);
                        }
                        else
                        {
                            // The deletion data is saved first so that its ID exists before it is
                            // written into fapGeloeschtID below.
                            gelöschteFAPDaten.Save();
                            parGFAPID = new Parameter("fapGeloeschtID", gelöschteFAPDaten.ID);
                        }
                        // The archive flag is stored as 0 or 1.
                        int bArchiv01 = bArchiv ? 1 : 0;
                        if (isNew)
                        {
                            // The insert returns the new key, which becomes this position's ID.
                            // That ID is then used for the children's OberPositionID and for later
                            // updates. The insert and the update list the same columns, so a
                            // column added to one needs adding to the other.
                            positionID = dbConn.InsertValues_ID(
                                        "Fertigungsauftragsposition"
                                        ,
                                          new Parameter("AuftragID", FEAID),
                                          new Parameter("eTyp", typ),
                                          new Parameter("eStatus", eStatus),
                                          new Parameter("bArchiv", bArchiv01),
                                          new Parameter("fixeKosten", fixeKosten),
                                          new Parameter("fpMengeAGSoll", mengeAGSoll),
                                          new Parameter("fpIstMenge", IstMenge.Wert),
                                          new Parameter("fpIstMengeWE", IstMenge.AktEinheit),
                                          new Parameter("fpSollMenge", SollMenge.Wert),
                                          new Parameter("fpSollMengeWE", SollMenge.AktEinheit),
                                          new Parameter("fpSollMengeOhneAusschuss", fpSollMengeOhneGeplantenAusschuss != null ? fpSollMengeOhneGeplantenAusschuss.Wert : 0),
                                          new Parameter("fpSollMengeOhneAusschussWE", fpSollMengeOhneGeplantenAusschuss != null ? fpSollMengeOhneGeplantenAusschuss.AktEinheit : null),
                                          new Parameter("fpNacharbeit", Nacharbeit.Wert),
                                          new Parameter("fpNacharbeitWE", Nacharbeit.AktEinheit),
                                          new Parameter("fpAusschuss", Ausschuss.Wert),
                                          new Parameter("fpAusschussWE", Ausschuss.AktEinheit),
                                          new Parameter("fpMehrarbeit", Mehrarbeit.Wert),
                                          new Parameter("fpMehrarbeitWE", Mehrarbeit.AktEinheit),
                                          new Parameter("fpSollZeit", SollZeit.Wert),
                                          new Parameter("fpSollzeitWE", SollZeit.AktEinheit),
                                          new Parameter("fpIstZeit", IstZeit.Wert),
                                          new Parameter("fpIstZeitWE", IstZeit.AktEinheit),
                                          new Parameter("fpSollzeitMaschine", SollZeitMaschine.Wert),
                                          new Parameter("fpSollzeitMaschineWE", SollZeitMaschine.AktEinheit),
                                          new Parameter("fpIstzeitMaschine", IstZeitMaschine.Wert),
                                          new Parameter("fpIstzeitMaschineWE", IstZeitMaschine.AktEinheit),
                                          new Parameter("fpRuestzeitIst", RüstzeitIst.Wert),
                                          new Parameter("fpRuestzeitIstWE", RüstzeitIst.AktEinheit),
                                          new Parameter("fpRuestzeitSoll", RüstzeitSoll.Wert),
                                          new Parameter("fpRuestzeitSollWE", RüstzeitSoll.AktEinheit),
                                          new Parameter("fpSollKosten", SollKosten),
                                          new Parameter("fpIstKosten", IstKosten),
                                          new Parameter("fpMengeEF", MengeEF.Wert),
                                          new Parameter("fpMengeEFWE", MengeEF.AktEinheit),
                                          new Parameter("fpMengeFF", MengeFF.Wert),
                                          new Parameter("fpMengeFFWE", MengeFF.AktEinheit),
                                          new Parameter("fpMengeLager", MengeLager.Wert),
                                          new Parameter("fpMengeLagerWE", MengeLager.AktEinheit),
                                          new Parameter("fpEingelagert", Eingelagert.Wert),
                                          new Parameter("fpEingelagertWE", Eingelagert.AktEinheit),
                                          new Parameter("fpEntnahme", Entnahme.Wert),
                                          new Parameter("fpEntnahmeWE", Entnahme.AktEinheit),
                                          new Parameter("fpSeriennrMenge", SeriennrMenge.Wert),
                                          new Parameter("fpSeriennrMengeWE", SeriennrMenge.AktEinheit),
                                          new Parameter("aPositionsNummer", aPositionsNummer),
                                          new Parameter("KomponentenID", komponentenID),
                                          new Parameter("dateBestellung", Bestelldatum),
                                          new Parameter("LagerplatzID", DB_Connection.NullsafeInt(lagerPlatzID)),
                                          new Parameter("TechPosID", DB_Connection.NullsafeInt(TechPosID)),
                                          new Parameter("LieferantenID", DB_Connection.NullsafeInt(LieferantenID)),
                                          new Parameter("TechPosMatID", techposmatID),
                                          new Parameter("bFremdleistungAbgeschlossen", fremdleistungAbgeschloßen),
                                          new Parameter("fpFortschritt", Fortschritt), parOPID, parGFAPID
                                    );
                        }
                        else
                        {
                            // The update targets the row by the positionID held in memory.
                            // Quantity and time columns are each stored as value plus unit (WE).
                            dbConn.UpdateValues("Fertigungsauftragsposition", "PositionID = " + positionID,
                                new Parameter("AuftragID", FEAID),
                                          new Parameter("eTyp", typ),
                                          new Parameter("eStatus", eStatus),
                                          new Parameter("bArchiv", bArchiv01),
                                          new Parameter("fixeKosten", fixeKosten),
                                          new Parameter("fpMengeAGSoll", mengeAGSoll),
                                          new Parameter("fpIstMenge", IstMenge.Wert),
                                          new Parameter("fpIstMengeWE", IstMenge.AktEinheit),
                                          new Parameter("fpSollMenge", SollMenge.Wert),
                                          new Parameter("fpSollMengeWE", SollMenge.AktEinheit),
                                          new Parameter("fpSollMengeOhneAusschuss", fpSollMengeOhneGeplantenAusschuss != null ? fpSollMengeOhneGeplantenAusschuss.Wert : 0),
                                          new Parameter("fpSollMengeOhneAusschussWE", fpSollMengeOhneGeplantenAusschuss != null ? fpSollMengeOhneGeplantenAusschuss.AktEinheit : null),
                                          new Parameter("fpNacharbeit", Nacharbeit.Wert),
                                          new Parameter("fpNacharbeitWE", Nacharbeit.AktEinheit),
                                          new Parameter("fpAusschuss", Ausschuss.Wert),
                                          new Parameter("fpAusschussWE", Ausschuss.AktEinheit),
                                          new Parameter("fpMehrarbeit", Mehrarbeit.Wert),
                                          new Parameter("fpMehrarbeitWE", Mehrarbeit.AktEinheit),
                                          new Parameter("fpSollZeit", SollZeit.Wert),
                                          new Parameter("fpSollzeitWE", SollZeit.AktEinheit),
                                          new Parameter("fpIstZeit", IstZeit.Wert),
                                          new Parameter("fpIstZeitWE", IstZeit.AktEinheit),
                                          new Parameter("fpSollzeitMaschine", SollZeitMaschine.Wert),
                                          new Parameter("fpSollzeitMaschineWE", SollZeitMaschine.AktEinheit),
                                          new Parameter("fpIstzeitMaschine", IstZeitMaschine.Wert),
                                          new Parameter("fpIstzeitMaschineWE", IstZeitMaschine.AktEinheit),
                                          new Parameter("fpRuestzeitIst", RüstzeitIst.Wert),
                                          new Parameter("fpRuestzeitIstWE", RüstzeitIst.AktEinheit),
                                          new Parameter("fpRuestzeitSoll", RüstzeitSoll.Wert),
                                          new Parameter("fpRuestzeitSollWE", RüstzeitSoll.AktEinheit),
                                          new Parameter("fpSollKosten", SollKosten),
                                          new Parameter("fpIstKosten", IstKosten),
                                          new Parameter("fpMengeEF", MengeEF.Wert),
                                          new Parameter("fpMengeEFWE", MengeEF.AktEinheit),
                                          new Parameter("fpMengeFF", MengeFF.Wert),
                                          new Parameter("fpMengeFFWE", MengeFF.AktEinheit),
                                          new Parameter("fpMengeLager", MengeLager.Wert),
                                          new Parameter("fpMengeLagerWE", MengeLager.AktEinheit),
                                          new Parameter("fpEingelagert", Eingelagert.Wert),
                                          new Parameter("fpEingelagertWE", Eingelagert.AktEinheit),
                                          new Parameter("fpEntnahme", Entnahme.Wert),
                                          new Parameter("fpEntnahmeWE", Entnahme.AktEinheit),
                                          new Parameter("fpSeriennrMenge", SeriennrMenge.Wert),
                                          new Parameter("fpSeriennrMengeWE", SeriennrMenge.AktEinheit),
                                          new Parameter("aPositionsNummer", aPositionsNummer),
                                          new Parameter("KomponentenID", komponentenID),
                                          new Parameter("dateBestellung", Bestelldatum),
                                          new Parameter("LagerplatzID", DB_Connection.NullsafeInt(lagerPlatzID)),
                                          new Parameter("TechPosID", DB_Connection.NullsafeInt(TechPosID)),
                                          new Parameter("LieferantenID", DB_Connection.NullsafeInt(LieferantenID)),
                                          new Parameter("TechPosMatID", techposmatID),
                                          new Parameter("bFremdleistungAbgeschlossen", fremdleistungAbgeschloßen),
                                          new Parameter("fpFortschritt", Fortschritt), parOPID, parGFAPID);
                        }


                        // rowVersionInfo is renewed through CreateDataRowLocker only after a
                        // successful write. Clearing isNew and isModified makes a second Save
                        // without changes skip the write and turns a later save into an update.
                        rowVersionInfo = this.CreateDataRowLocker();
                        isNew = false;
                        isModified = false;
                    }

                    // Children are saved even when this position itself was unchanged. Example:
                    // with children [A deleted, B], i = 0 steps back to -1 and A removes itself
                    // while saving, so the next pass, at i = 0, handles B.
                    for (int i = 0; i < unterPositionen.Count; i++)
                    {
                        FertigungsauftragPosition fap = (FertigungsauftragPosition)unterPositionen[i];
                        // Gelöschte Unterpositionen entfernen sich beim Speichern selbst aus der Liste
                        if (fap.isDeleted && !fap.IsHidden)
                        {
                            // A deleted child that is not hidden removes itself from the list during its Save.
                            // Stepping back makes the next loop pass land on the element that slid
                            // into this index.
                            i--;
                        }
                        // Children are saved with delTechMember true and RessourcenArchivieren
                        // false. Deleted resource children here are therefore hard-deleted and
                        // taken out of the technology as well, and this position's ID becomes
                        // their parent reference.
                        fap.Save(FEAID, true, false, this.ID);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while writing this position or any descendant surfaces as a
                    // ZephirException with the translated message.
                    throw new ZephirException(Sprachtools.Translate("Fehler beim Speichern der Auftragsposition: {0}", ex.Message));
                }
            }
        }

        /// <summary>
        /// Technologie positions are always corrected; Material positions only with komponentenID
        /// greater than 1 (&amp;&amp; binds tighter than ||). For every other case the returned
        /// builder is empty, so callers can always append it.
        /// </summary>
        internal StringBuilder LagerentnahmePflege(int FapID, int LagerplatzID, int VariantenID)
        {
            // The empty default is what callers receive when no correction applies.
            StringBuilder infoaggregat = new StringBuilder();

            // The parameters are passed on unchanged; Save hands in its own ID, the article's
            // default store and its variant.
            if (typ == FAPositionsTyp.Technologie || typ == FAPositionsTyp.Material && komponentenID > 1)
                    infoaggregat = Disposition.Programmgesteuert.Entnahmevorschlag.InKorrigiertLagerPflege(FapID, LagerplatzID, VariantenID);
            return infoaggregat;
        }

        /// <summary>
        /// The archiving call is limited by the same type and komponentenID rule as
        /// LagerentnahmePflege. The cached lists are swapped for every type.
        /// </summary>
        internal void LagerentnahmeArchivieren()
        {
            // Turns the withdrawal entries of this position's ID into archived entries.
            if(typ == FAPositionsTyp.Technologie || typ == FAPositionsTyp.Material && komponentenID > 1 )
                Disposition.Programmgesteuert.Entnahmevorschlag.InArchiviertenEintragUmwandeln(this.ID);

            // Invalidieren von nummern, um in folgefunktionen korrekte Werte zu erhalten.
            nummern.Clear();
            // The archived list is loaded after the conversion, so it already contains the entries
            // just archived.
            nummernArchiv = EntnahmeEinlagerungZuoArchiviert.Load(this);
        }

        /// <summary>
        /// The inverse of LagerentnahmeArchivieren, with the same type rule: entries come back from
        /// the archive and the caches swap back.
        /// </summary>
        internal void LagerentnahmeWiederherstellen()
        {
            // Passes the material assignment, whether this is a technology, and the unit of the
            // target quantity to the restore.
            if (typ == FAPositionsTyp.Technologie || typ == FAPositionsTyp.Material && komponentenID > 1)
                Disposition.Programmgesteuert.Entnahmevorschlag.EintragAusArchivWiederherstellen(this, this.techposmatID, typ == FAPositionsTyp.Technologie, this.SollMenge.AktEinheit); 

            // Nummern neu laden und Archiv invalidieren, um in folgefunktionen korrekte Werte zu erhalten.
            nummern = EntnahmeEinlagerungZuo.Load(this);
            // Cleared after the active list is reloaded, since the restored entries are no longer
            // in the archive.
            nummernArchiv.Clear();
        }

        /// <summary>
        /// Fills the caches the deletion needs from the database and the technology. Material and
        /// Technologie read their assignment row, and an Arbeitsgang also prepares its Material and
        /// Technologie children.
        /// </summary>
        internal void LöschenVorbereiten()
        {
            // Hilfswert laden, wenn Positionen für Menge und EKPreis löschbar sind.
            if (typ == FAPositionsTyp.Material || typ == FAPositionsTyp.Technologie)
            {
                // techposmatID is an int built into the SQL text. An assignment with no row leaves
                // both caches unchanged.
                string sqlstring = "SELECT fpEKP, aBemerkung FROM techposmatzuordnung WHERE techposmatzuordnungID = " + this.techposmatID;

                using (IDataReaderEx sqlreader = dbConn.getResultReaderEx(sqlstring))
                {
                    // Ergebnis des Query nutzen, wenn was da ist.
                    if (sqlreader.Read())
                    {
                        // Only a Material position with komponentenID exactly 1 takes its purchase
                        // price from the assignment row. The remark is cached for both types.
                        if (komponentenID == 1 && typ == FAPositionsTyp.Material)
                            kostenCacheEKP = sqlreader.GetDecimal("fpEKP");
                        kurzTextCache = sqlreader.GetNullsafeString("aBemerkung");
                    }
                }

                if (typ == FAPositionsTyp.Technologie)
                {
                    // For technologies the purchase price is recomputed from the base article.
                    // Example: EKP 2.50 per stock unit with FaktorLagerZuPPS 10 gives 25.00.
                    // Without a base article the price read above stays and stammtechnologieID is
                    // not loaded.
                    Planung.Technologien.Technologie tmpt = new PPS.Planung.Technologien.Technologie(komponentenID);
                    if (tmpt != null && tmpt.BasisArtikel != null)
                    {
                        kostenCacheEKP = tmpt.BasisArtikel.DefaultVariante.EKP * 
                            tmpt.BasisArtikel.FaktorLagerZuPPS;
                        // Stammtechnologie vorladen
                        stammtechnologieID = Planung.Technologien.Technologie.StammtechnologieID_DBCached(komponentenID);
                    }
                }
            }
            else if (typ == FAPositionsTyp.Arbeitsgang)
            {
                // Laufende Zeiterfassungen der Position beenden.
                BDE.Zeiterfassung.ZeiterfassungenBeenden(this);

                // The work step's RTF description and the discount data for its external services
                // are cached before the children are prepared.
                kurzTextCache = this.TechPosition.BeschreibungRTF;
                flRabattCache = FLRabattCache.GetRabattDaten(this.ID, this.TechPosition);
                
                // Only Material and Technologie children are prepared. Resource children need no
                // cached values here.
                foreach (FertigungsauftragPosition unterpos in unterPositionen)
                {
                    if (unterpos.typ == FAPositionsTyp.Material || unterpos.typ == FAPositionsTyp.Technologie)
                        unterpos.LöschenVorbereiten();

                }


            }
        }

        /// <summary>
        /// Löscht die Position.
        /// </summary>
        public void Delete()
        {
            // Only flags the position. The database, stock and technology work happens on the next
            // Save of this position or of its parent, which also removes it from the parent's
            // list.
            isDeleted = true;
        }

        /// <summary>
        /// Löscht die Position von der Datenbank, sowie aus der Positions-Collection.
        /// </summary>
        public void DeleteFromDB()
        {
            // The database delete, the technology position delete and the removal from the parent
            // run in one transaction. Any failure rolls back and is rethrown with a translated
            // message.
            try
            {
                dbConn.BeginTransaction();

                // Only Technologie positions delete their row here. For other types this step does
                // nothing.
                DeletePositionFromDB();    

                if (TechPosition != null)
                {
                    // Runs for every type that has a technology position, with true passed to its
                    // Delete.
                    TechPosition.Delete(true);
                }
                

                // The in-memory removal happens inside the try, so a failure here also rolls the
                // database changes back.
                if (OberPosition != null) 
                    OberPosition.UnterPositionen.Remove(this);
                    
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen der Auftragsposition:\n{0}", ex.Message));
            }
        }

        /// <summary>
        /// Löscht eine Technologie-Position aus der DB und entfernt sie aus dem Fertigungsauftrag.
        /// </summary>
        private void DeletePositionFromDB()
        {
            // Types other than Technologie pass through without any database change.
            if (Typ == FAPositionsTyp.Technologie)
            {
                // For the order's main position the order's own technology is detached. Edit mode
                // is left only when DeleteFromFertigungsauftrag returns a non-empty result.
                if (feAuftrag.HauptPosition == this)
                {
                    if (feAuftrag.Technologie.DeleteFromFertigungsauftrag().Length != 0)
                        feAuftrag.Technologie.LeaveEditmode();
                }
                else
                {
                    // A subordinate technology is loaded by its component ID just to detach it.
                    // Its return value is not used.
                    Planung.Technologien.Technologie newTech = new Planung.Technologien.Technologie(this.KomponentenID);
                    newTech.DeleteFromFertigungsauftrag();
                }

                // Position selbst löschen    
                dbConn.DeleteRow("Fertigungsauftragsposition", "PositionID=" + ID);
            }
        }

        /// <summary>
        /// Markiert die Position zum Update.
        /// </summary>
        public void SetModified()
        {
            // Forces the next Save to write the row even when no tracked property changed.
            isModified = true;
        }

        /// <summary>
        /// Adjusts the actual quantity of a work step that already has in-house production. With
        /// sollist, IstMenge is raised to SollMenge. Otherwise zuProduzierendeMenge is added to
        /// IstMenge, and SollMenge is never changed.
        /// </summary>
        private void AbgleichenArbeitsgangPosition(bool sollist, WertEinheit zuProduzierendeMenge)
        {
            if (Typ != FAPositionsTyp.Arbeitsgang)
            {
                // Any type other than Arbeitsgang is refused with the position number and
                // designation in the message.
                throw new ZephirIllegalOperationException(Sprachtools.Translate("Übergebene Auftragsposition {0} war kein Arbeitsgang. Arbeitsgangabgleich nicht möglich.", PositionsNummer + " - " + Bezeichnung));
            }

            // A null quantity counts as zero in the target quantity's unit, so the addition below
            // leaves the value unchanged.
            if (zuProduzierendeMenge == null)
                zuProduzierendeMenge = new WertEinheit(0, SollMenge.AktEinheit);

            // Wir behandeln nur Arbeitsgangvorgänge, die bereits eine EigenFertigung beinhalten
            if (MengeEF.Wert <= decimal.Zero)
                return;

            if (sollist) // in Planung, es wird gleichgesetzt
            {
                // Only raises, never lowers. Example: Ist 3 with Soll 5 becomes 5, while Ist 7
                // with Soll 5 stays 7.
                if (IstMenge < SollMenge)
                    IstMenge = new WertEinheit(SollMenge);
            }
            else
            {// in Realisierung wird der Ist erhöht, damit Zeiterfassungen reingehen, aber Soll nicht verändert wird.

                // Example: Ist 3 plus 2 to produce gives 5. The sum is written to the field
                // fpIstMenge, not through the IstMenge property.
                fpIstMenge = IstMenge + zuProduzierendeMenge;
            }
        }

        #endregion Methods
    }
}
