/*
 * Saves a production order and reports on its resources. Save writes the order row inside one
 * database transaction; before that it may rebuild the order from its original technology, and
 * afterwards it stores positions, document links, sub-orders and technology flags before
 * committing and refreshing an open order form. The short Save overloads, SaveNoPos and
 * Synchronisieren all call the four-flag Save with fixed flag sets. RessourcenArchiviert builds a
 * user message that lists work steps still using archived staff, machines or tools.
 * RessourcenbelegungenLaden merges the order's resource bookings per technology position into one
 * span. SchreibeHistoryEintragBeiÄnderung compares the snapshots in oldAG, oldRes, oldMat and
 * oldBau with a position's current state and logs the differences, while SetNew sets the neu flag
 * that decides between insert and update in Save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.JSON;

using PPS.Konstanten;
using PPS.Planung;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Technologien.Logging;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using PPS.Ressourcen.Werkzeug;

using WaWi.Artikel.Lagerverwaltung;

using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.LaufendeNummern;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.Strukturen;

using History = PPS.Planung.Technologien.Logging.History;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Klasse Beschreibung des Fertigungsauftrages
    /// </summary>
    public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord, IFertigungsauftrag
    {
        #region Methoden

        /// <summary>
        /// Liefert die Arbeitsgänge die aktiv oder archiviert eingebucht wurden, mit fehlenden Resourcen
        /// </summary>
        public string RessourcenArchiviert(int Header)
        {
            // The result is built by appending one line per row and then, unless Header is
            // KEIN_HEADER, prepending text; it stays empty when the queries return no rows,
            // whatever Header is.
            string aretText = "";
            // bPers marks rows for staff; bMasch covers both machines and tools, so the headline
            // later counts tools as unavailable resources.
            bool bPers = false;
            bool bMasch = false;
            // The three per-type queries for this order's ID are joined with UNION ALL so that one
            // reader walks them all, and the trailing ORDER BY sorts the combined rows by position
            // number; UNION ALL needs all three to return the same columns, including typid,
            // positionsnummer, aarbeitsgangnummer, agbez and abezeichnung.
            string SQLArchiv = Arbeitskraft.GetSQLarchivierteRessourcen(ID) + " UNION ALL " +
                Maschine.GetSQLarchivierteRessourcen(ID) + " UNION ALL " +
                Werkzeug.GetSQLarchivierteRessourcen(ID);
            SQLArchiv += " ORDER BY positionsnummer";

            using (IDataReaderEx rd = dbConn.getResultReaderEx(SQLArchiv))
            {
                while (rd.Read())
                {
                    // The structure type read from typid selects the line text; a row whose type
                    // is none of the three is read but adds nothing.
                    StrukturTyp eStruktTyp = StrukturTyp.GetByID(rd.GetInt32("typid"));
                    if (eStruktTyp == StrukturTyp.Arbeitskraft)
                    {
                        // Each line shows the position number, the work step number and name
                        // joined by a hyphen, and the resource name, and it ends with CR LF.
                        aretText += Sprachtools.Translate("{0}: AG {1};  Arbeitskraft: {2}", rd.GetString("positionsnummer"), rd.GetString("aarbeitsgangnummer") + " - " + rd.GetString("agbez"),
                            rd.GetString("abezeichnung")) + "\r\n";
                        bPers = true;
                    }
                    else
                    {
                        if (eStruktTyp == StrukturTyp.Maschine)
                        {
                            // Only the machine name is wrapped in a ZJson with the user's ISO
                            // 639-2/B language code, so that value is handled as multilingual
                            // text, while staff and tool names are passed as plain strings.
                            aretText += Sprachtools.Translate("{0}: AG {1};  Maschine: {2}", rd.GetString("positionsnummer"), rd.GetString("aarbeitsgangnummer") + " - " + rd.GetString("agbez"),
                                new ZJson(user.ISO639_2B, rd.GetString("abezeichnung"))) + "\r\n";
                            bMasch = true;
                        }
                        else
                        {
                            if (eStruktTyp == StrukturTyp.Werkzeuge)
                            {
                                aretText += Sprachtools.Translate("{0}: AG {1};  Werkzeug: {2}", rd.GetString("positionsnummer"), rd.GetString("aarbeitsgangnummer") + " - " + rd.GetString("agbez"),
                                    rd.GetString("abezeichnung")) + "\r\n";
                                bMasch = true;
                            }
                        }
                    }
                }
            }

            // The texts are prepended in two steps, so the final message reads headline, question,
            // blank line, list. Example: Header TERMINIEREN with only staff rows gives "In
            // <number> sind ausgeschiedene Mitarbeiter enthalten.", then "Soll dennoch terminiert
            // werden?", then the rows.
            if (Header != KEIN_HEADER)
            {
                if (bPers | bMasch)
                {
                    // Every Header value other than KEIN_HEADER and TERMINIEREN gets the release
                    // question.
                    if (Header == TERMINIEREN)
                        aretText = Sprachtools.Translate("Soll dennoch terminiert werden?") + "\r\n\r\n" + aretText;
                    else
                        aretText = Sprachtools.Translate("Soll dennoch eingesteuert werden?") + "\r\n\r\n" + aretText;
                    
                    // Both flags set selects the combined headline; !bPers here means that only
                    // machines or tools were found, and the last branch is reached only when staff
                    // alone was found.
                    if (bPers & bMasch)
                        aretText = Sprachtools.Translate("In {0} sind ausgeschiedene Mitarbeiter und nicht mehr verfügbare Ressourcen enthalten.", VolleNummer) + "\r\n" + aretText;
                    else if (!bPers)
                        aretText = Sprachtools.Translate("In {0} sind nicht mehr verfügbare Ressourcen enthalten.", VolleNummer) + "\r\n" + aretText;
                    else
                        aretText = Sprachtools.Translate("In {0} sind ausgeschiedene Mitarbeiter enthalten.", VolleNummer) + "\r\n" + aretText;
                }
            }
            return aretText;
        }

        /// <summary>
        ///     Liefert eine Liste von Ressourcenbelegungen, in der die Zeiteinträge mit dem absolut frühesten und spätesten
        ///     Datum zusammengefasst sind.
        /// </summary>
        /// <returns>
        ///     List(Ressourcenbelegung)
        /// </returns>
        public List<PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung>
            RessourcenbelegungenLaden()
        {
            // listIn holds every booking of this order in ascending ID order, and entries are
            // removed from it as they are paired; listOut collects the merged results.
            List<PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung> listIn
                = new List<PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung>();
            var sql = "SELECT RessourcenbelegungsID " +
                      "FROM ressourcenbelegung " +
                      "WHERE feauID=" + ID + " " +
                      "ORDER BY RessourcenbelegungsID ASC";

            ZephirDataTable recRB = new ZephirDataTable(dbConn, sql);
            // An order without any booking row is treated as not scheduled and raises an
            // ApplicationException instead of returning an empty list.
            if (recRB.RowCount == 0)
            {
                throw new ApplicationException(Sprachtools.Translate("Dieser Fertigungsauftrag besitzt keine terminierte Positionen!"));
            }
            while (!recRB.EOF)
            {
                listIn.Add(new PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung(recRB.GetInt32("RessourcenbelegungsID")));
                recRB.Next();
            }
            List<PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung>
                listOut = new List<PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung>();

            PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung rbA = null;
            PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen.Ressourcenbelegung rbB = null;
            // Each pass takes the first remaining booking and looks for the first later one with
            // the same TechPosID. Only one partner is taken per pass, so a third booking for the
            // same position stays in listIn and is handled in a later pass, either alone or with a
            // further partner.
            while (listIn.Count != 0)
            {
                rbA = listIn[0];
                listIn.RemoveAt(0);
                for (int i = 0; i < listIn.Count; i++)
                {
                    if (listIn[i].TechPosID == rbA.TechPosID)
                    {
                        rbB = listIn[i];
                        listIn.RemoveAt(i);
                        break;
                    }
                }

                // A booking without a partner is passed through unchanged; this test relies on rbB
                // being reset to null at the end of each paired pass.
                if (rbB == null)
                {
                    listOut.Add(rbA);
                    continue;
                }
                // When A starts before B ends, A takes the earlier start and the later end of both
                // and is returned, and B is dropped. Example: A 08:00–10:00 and B 09:00–12:00 give
                // A 08:00–12:00.
                if (rbA.DateVon < rbB.DateBis)
                {
                    if (rbB.DateVon < rbA.DateVon)
                        rbA.DateVon = rbB.DateVon;
                    if (rbA.DateBis < rbB.DateBis)
                        rbA.DateBis = rbB.DateBis;
                    listOut.Add(rbA);
                }
                else if (rbB.DateVon < rbA.DateBis)
                {
                    if (rbA.DateVon < rbB.DateVon)
                        rbB.DateVon = rbA.DateVon;
                    if (rbB.DateBis < rbA.DateBis)
                        rbB.DateBis = rbA.DateBis;
                    listOut.Add(rbB);
                }
                else
                {
                    // Reached only when neither start lies before the other's end, for instance
                    // when both bookings are 10:00–10:00.
                    throw new ApplicationException(Sprachtools.Translate("Die Ressourcenbelegungen sind inkonsistent!"));
                }
                rbA = null;
                rbB = null;
            }

            return listOut;
        }

        /// <summary>
        /// Returns string.Empty for every Header value, so callers get no message from it.
        /// </summary>
        public string RessourcenMitOffnenMeldungen(int Header)
        {
            return string.Empty;
        }

        /// <summary>
        /// Speichern des Fertigungsauftrages
        /// </summary>
        public void Save()
        {
            // Shortcut for no reload, sub-orders and positions saved, and the order list not
            // rebuilt.
            Save(false, true, true, false);
        }

        /// <summary>
        /// Speichern des Fertigungsauftrages
        /// </summary>
        public void Save(bool Reload)
        {
            // Same as the parameterless Save, except that Reload is passed through.
            Save(Reload, true, true, false);
        }

        /// <summary>
        /// Speichern des Fertigungsauftrages,
        /// </summary>
        public void Save(bool Reload, bool Saveua, bool SavePos, bool FaListAktualisieren)
        {
            // Reload reloads the order after the commit. Saveua also saves each sub-order, and
            // SavePos stores the positions even for an existing order. FaListAktualisieren
            // rebuilds the list of an open order form instead of updating one entry.
            Form frmReopened;

            try
            {
                // CacheEigenleistungen stays true for the whole save and is reset in the finally
                // block, also when the save fails.
                CacheEigenleistungen = true;

                LagerPlatz Lagerplatz = null;
                // The order type is captured before the order may be rebuilt from its technology,
                // so that it can be restored afterwards when VorSynchronisation is set.
                FertigungsauftragArt actArt = Art;

                // Everything up to Commit runs after this BeginTransaction, including the
                // sub-order saves and the technology updates; both catch blocks roll it back.
                dbConn.BeginTransaction();

                // For an order built from a technology copy, a new order only remembers its main
                // position's storage place, while an existing order is rebuilt from the original
                // technology before its row is written.
                if (TechKopie)
                {
                    if (IsNew)
                    {
                        Lagerplatz = HauptPosition.Lagerplatz;
                    }
                    else
                    {
                        try
                        {
                            // The original counts as existing when a Technologie row with this
                            // technology number and KopieNummer 0 is found; the order is then
                            // rebuilt from originalTechnologieID with all three flags false.
                            if (int.Parse(dbConn.gettext("SELECT COUNT(*) FROM Technologie WHERE aTechnologieNummer = @TechnologieNummer AND KopieNummer = 0",
                                new Parameter("@TechnologieNummer", Technologie.TechnologieNummer))) > 0)
                            {
                                Planung.Technologien.Technologie OriginalTechnologie = new Planung.Technologien.Technologie(this.originalTechnologieID);
                                this.CreateFertigungsauftrag(OriginalTechnologie, false, false, false);
                            }
                            else
                            {
                                // This message reaches the caller wrapped by the general catch
                                // below, behind the save-error text.
                                throw new ApplicationException(Sprachtools.Translate("Synchronisieren ist nicht möglich. Die Originaltechnologie existiert nicht mehr."));
                            }
                        }
                        catch (ApplicationException)
                        {
                            // The inner catch only rethrows, so the ApplicationException passes
                            // unchanged to the outer handlers.
                            throw;
                        }
                    }
                }

                // Puts back the type captured in actArt before any rebuild.
                if (VorSynchronisation)
                    Art = actArt;
                VorSynchronisation = false;

                // A new order takes its creation date from dbConn.GetDateTime. Lagerplatz is
                // filled only for a new technology copy; for any other new order, null is assigned
                // here.
                if (IsNew)
                {
                    AngelegtAm = new ZephirDate(dbConn.GetDateTime());
                    HauptPosition.Lagerplatz = Lagerplatz;
                }

                // The four reference parameters are built up front. The original technology ID is
                // passed as null when it is zero; the parent order, parent material position and
                // parent position IDs are passed as DBNull.Value when they are zero or less.
                Parameter origTechnologieID;
                if (originalTechnologieID != 0)
                {
                    origTechnologieID = new Parameter("OriginalTechnologieID", originalTechnologieID);
                }
                else
                {
                    origTechnologieID = new Parameter("OriginalTechnologieID", null);
                }

                Parameter oID;
                if (parentFAID > 0)
                {
                    oID = new Parameter("root", parentFAID);
                }
                else
                {
                    oID = new Parameter("root", DBNull.Value);
                }

                Parameter erzeugerFAPosID;
                if (ParentMatPosID > 0)
                {
                    erzeugerFAPosID = new Parameter("ParentFAPID", ParentMatPosID);
                }
                else
                {
                    erzeugerFAPosID = new Parameter("ParentFAPID", DBNull.Value);
                }
                Parameter erzeugerFAID;
                if (ParentFapID > 0)
                {
                    erzeugerFAID = new Parameter("ParentFAP", ParentFapID);
                }
                else
                {
                    erzeugerFAID = new Parameter("ParentFAP", DBNull.Value);
                }

                // The long text is saved before the order row because the row stores its ID in
                // LangtextID. If the save does not mark it as saved, a fresh MehrsprachenText
                // takes its place and that ID is used.
                if (langText == null)
                {
                    langText = new MehrsprachenText();
                }
                langText.Save();
                langtextID = langText.ID;
                if (!langText.IsSaved)
                {
                    langText = new MehrsprachenText();
                    langtextID = langText.ID;
                }

                // Archiving runs inside the same transaction, before the row carrying the bArchiv
                // flag is written.
                if (bArchiv)
                {
                    Archivieren();
                }

                // A missing scrap quantity or unit falls back to the target quantity's unit,
                // because the row parameters read mAusschuss.AktEinheit.ID.
                if (mAusschuss == null)
                    mAusschuss = new WertEinheit(Sollmenge.AktEinheit);

                if (mAusschuss.AktEinheit == null)
                {
                    mAusschuss.AktEinheit = Sollmenge.AktEinheit;
                }

                // the order's dates are dates and times (the mask's date-and-time fields, the time stamps of its status changes):
                // given as DateTime they keep their time, which a ZephirDate written to a date column does not
                Parameter[] arUpdate = { new Parameter("TechnologieID", technologieID),
                                         new Parameter("WerkbereichID", DbTools.NullSafeID(werkbereichID)),
                                         new Parameter("fpSollmenge", Sollmenge.Wert),
                                         new Parameter("fpSollmengeWE", Sollmenge.AktEinheit.ID),
                                         new Parameter("fpZusatzmenge", Zusatzmenge.Wert),
                                         new Parameter("fpZusatzmengeWE", Zusatzmenge.AktEinheit.ID),
                                         new Parameter("eArt", eArt),
                                         new Parameter("eStatus", eStatus),
                                         new Parameter("aAuftragNummer", auftragNummer),
                                         new Parameter("dateAngelegt", dateAngelegt?.Date),
                                         new Parameter("dateEinzusteuernBis", dateEinzusteuernBis?.Date),
                                         new Parameter("dateEingesteuert", dateEingesteuert?.Date),
                                         new Parameter("dateFruehester", dateFruehester?.Date),
                                         new Parameter("dateSpaetester", dateSpaetester?.Date),
                                         new Parameter("dateWunschStart", dateWunschStart?.Date),
                                         new Parameter("dateWunschFertig", dateWunschFertig?.Date),
                                         new Parameter("dateFertiggestellt", dateFertiggestellt?.Date),
                                         new Parameter("bLohnschein", bLohnschein),
                                         new Parameter("bMaterialschein", bMaterialschein),
                                         new Parameter("bKooperation", bKooperation),
                                         new Parameter("bDurchlauf", bDurchlauf),
                                         new Parameter("bPackanweisung", bPackanweisung),
                                         new Parameter("Bearbeiter", bearbeiter.ID),
                                         new Parameter("ErstelltVon", erstelltVonID),
                                         new Parameter("bArchiv", bArchiv),
                                         new Parameter("bMuster", bMuster),
                                         new Parameter("bFix", bLieferTerminFix),
                                         new Parameter("bRestriktiveBDE", restriktiveBDE),
                                         new Parameter("bFertigungsauftragTyp", (int)fertigungsauftragTyp),
                                         new Parameter("dateVersionVon", dateVersionVon),
                                         new Parameter("aVersion", version),
                                         new Parameter("aBez2", bez2),
                                         new Parameter("vorkalkulationID", vorkalkulationID),
                                         new Parameter("LangtextID", langText.ID),
                                         new Parameter("eAusschussStrategie", ausschuss_strategie),
                                         new Parameter("xDruckoption", iDruckoption),
                                         new Parameter("Optionen", iOptionen),
                                         new WertParameter("fpMinSollmenge", MinSollmenge),
                                         new Parameter("FAZeit", FAZeit.Wert),
                                         new Parameter("MaschZeit", MaschZeit.Wert),
                                         new Parameter("LohnZeit", AKZeit.Wert),
                                         new Parameter(Fenvito.Dal.Schema.Tables.Fertigungsauftrag.fpAusschuss.ColumnName, mAusschuss.Wert),
                                         new Parameter(Fenvito.Dal.Schema.Tables.Fertigungsauftrag.fpAusschussWE.ColumnName, mAusschuss.AktEinheit.ID),
                                         erzeugerFAPosID,
                                         erzeugerFAID,
                                         oID,
                                         origTechnologieID,
                                         new Parameter("aZeichnungsNummer", zeichnungsNummer)
                                       };
                // A new order is inserted and gets its AuftragID from the insert; only then can
                // the row locker, the running number and the positions' AuftragID be set. An
                // existing order is updated by its AuftragID with the same parameter set.
                if (neu)
                {
                    auftragID = dbConn.InsertValues_ID("Fertigungsauftrag", arUpdate);
                    rowVersionInfo = CreateDataRowLocker();
                    laufendeNummer.Save();
                    foreach (FertigungsauftragPosition fap in GetAllePositionen())
                        fap.AuftragID = auftragID;
                }
                else
                {
                    dbConn.UpdateValues("Fertigungsauftrag", "AuftragID=" + auftragID, arUpdate);
                }

                // New orders always store their positions, whatever SavePos is, because their
                // positions have just received the new AuftragID.
                if (neu | SavePos)
                {
                    PositionenSichern();
                }

                // Document assignments are stored on every save.
                BelegZuordnungSichern();

                // Each sub-order is saved with Reload and list refresh off, its own sub-orders on
                // and the caller's SavePos, so the whole tree below this order is saved
                // recursively.
                if (Saveua)
                {
                    foreach (Fertigungsauftrag fa in UnterAufträge)
                    {
                        fa.Save(false, true, SavePos, false);
                    }
                }


                // The technology's archive flag follows the order's bArchiv, and its lot size,
                // name and both descriptions are stored in the same transaction.
                if (Technologie != null)
                {
                    Technologie.IstArchiviert = bArchiv;
                    Technologie.SaveArchiviertFlag();
                    Technologie.SaveLosgroesseUndBezeichnung();
                    Technologie.KurzBeschreibung.Save();
                    Technologie.LangBeschreibung.Save();
                }

                // The history entry and the flag reset below run only after a successful commit.
                dbConn.Commit();

                // Logged only after the commit, so a failed save leaves no creation entry.
                if (IsNew)
                {
                    History.SaveLogInfo(PPS.Konstanten.FertigungsauftragKonstanten.PROPERTYNAME_FERTIGUNGERSTELLT + " " + Sprachtools.Translate(" Auftragnr.: ") + VolleNummer, this, HistoryTables.Fertigungsauftrag);
                }
                neu = false;
                geaendert = false;
                techKopie = false;
            }
            catch (ZephirDuplicateEntryException)
            {
                // A duplicate key is reported as an existing record with the same number, and the
                // caught exception is not passed on.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Ein Datensatz mit der gleichen Nummer existiert bereits. Bitte prüfen Sie Ihre Eingabe."));
            }
            catch (Exception ex)
            {
                // Any other failure, including a missing original technology, is rolled back and
                // rethrown as an ApplicationException that carries only the caught message.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Sichern des Fertigungsauftrages: {0}", ex.Message));
            }
            finally
            {
                CacheEigenleistungen = false;
            }

            VorSynchronisation = false;

            // Reload and the form refresh run only after a successful save, because both catch
            // blocks rethrow.
            if (Reload)
            {
                Load(true);
            }

            // Looks for an already open order form; if none is open, the save ends here.
            frmReopened = MdiHelper.CheckFormularInstance_ReturnForm(typeof(FertigungsauftragFormular), Sprachtools.Translate("Fertigungsaufträge"), false);
            if (frmReopened != null)
            {
                FertigungsauftragFormular frmAuftrag = (FertigungsauftragFormular)frmReopened;
                // With FaListAktualisieren the search runs again and rebuilds the whole list;
                // otherwise the form reloads its masks and refreshes only this order's entry by
                // its AuftragID.
                if (FaListAktualisieren)
                {
                    frmAuftrag.ucSuchPanel.SucheBeginnen(); // Liste neu erstellen
                }
                else
                {
                    frmAuftrag.MaskenLadenÖffentlich(false);
                    frmAuftrag.ucSuchPanel.UpdateItem(this.auftragID);
                }
            }
        }

        /// <summary>
        ///     Methode um den FA zu Speichern ohne FA Listen zu laden.
        /// </summary>
        public void SaveNoPos()
        {
            // Positions of an existing order are not stored, but a new order still stores them
            // because Save checks neu as well as SavePos.
            Save(false, true, false, false);
        }

        /// <summary>
        /// Schreibt die Änderungen der Eigenleistung eines Arbeitsganges in die Historie.
        /// </summary>
        private void SchreibeHistoryEintragBeiÄnderung(FertigungsauftragPosition Fap)
        {
            // unsaved records whether any resource, material or assembly difference was logged; if
            // none was, one general entry for the changed work step is written instead.
            bool unsaved = false;

            // Nothing is logged and LeereÄnderungsHistory is not called unless the position and
            // all four snapshot fields are present.
            if (Fap != null && oldAG != null && oldBau != null && oldMat != null && oldRes != null)
            {
                bool empty = false;
                List<Unterpositionen> newMat = new List<Unterpositionen>(),
                           newBau = new List<Unterpositionen>(),
                           newRes = new List<Unterpositionen>();

                // For an in-house position, the current state is collected in the same shape as
                // the snapshots: one entry per work-step resource and one per material or
                // technology sub-position, with other sub-position types ignored. The unterpos
                // field is reused for each entry.
                if (Fap.IstEigenfertigung)
                {
                    Arbeitsgang AG = Fap.TechPosition.Arbeitsgang;

                    for (int jj = 0; jj < AG.Eigenleistung.Ressourcen.Count; jj++)
                    {
                        EigenleistungRessourcen res = AG.Eigenleistung.Ressourcen[jj];
                        unterpos = new Unterpositionen();
                        unterpos.Bezeichnung = res.Ressource.Bezeichnung;
                        unterpos.Nummer = res.Ressource.Nummer;
                        unterpos.PosNr = Fap.PositionsNummer;
                        unterpos.Typ = PosTyp.Ressourcen;
                        newRes.Add(unterpos);
                    }
                    for (int ii = 0; ii < Fap.UnterPositionen.Count; ii++)
                    {
                        FertigungsauftragPosition dsaFap = Fap.UnterPositionen[ii] as FertigungsauftragPosition;

                        if (dsaFap.Typ == FAPositionsTyp.Material)
                        {
                            unterpos = new Unterpositionen();
                            unterpos.Bezeichnung = dsaFap.Bezeichnung;
                            unterpos.Nummer = dsaFap.KomponentenNummer;
                            unterpos.PosNr = dsaFap.PositionsNummer;
                            unterpos.Typ = PosTyp.Material;
                            newMat.Add(unterpos);
                        }
                        else
                        {
                            if (dsaFap.Typ == FAPositionsTyp.Technologie)
                            {
                                unterpos = new Unterpositionen();
                                unterpos.Bezeichnung = dsaFap.Bezeichnung;
                                unterpos.Nummer = dsaFap.KomponentenNummer;
                                unterpos.PosNr = dsaFap.PositionsNummer;
                                unterpos.Typ = PosTyp.Technologie;
                                newBau.Add(unterpos);
                            }
                        }
                    }
                }

                if (Fap.IstEigenfertigung)
                {
                    #region Neue Einträge löschen um doppelte Ausgaben zu verhindern.
                    // Pairs with equal name and number are removed from both lists, so that only
                    // differences remain. After a removal, i and j are set to -1 and the inner
                    // loop breaks, so the outer loop restarts at index 0 on the shortened lists.
                    // Example: old {R1, R2} and new {R2, R3} leave old {R1} and new {R3}.
                    for (int i = 0; i < oldRes.Count; i++)
                    {
                        Unterpositionen oldderress = oldRes[i];
                        for (int j = 0; j < newRes.Count; j++)
                        {
                            Unterpositionen newderres = newRes[j];
                            if (oldderress.Bezeichnung == newderres.Bezeichnung && oldderress.Nummer == newderres.Nummer)
                            {
                                oldRes.RemoveAt(i);
                                newRes.RemoveAt(j);
                                j = -1;
                                i = -1;
                                break;
                            }
                        }
                    }
                    #endregion

                    #region Füge die Veränderungen der Eigenleistung Ressourcen in die Historie
                    // Entries left in oldRes were removed from the work step and entries left in
                    // newRes were added; each logged entry sets unsaved.
                    for (int i = 0; i < oldRes.Count; i++)
                    {
                        Unterpositionen derress = oldRes[i];
                        History.SaveLogInfo(this.VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_RESSOURCE +
                            " wurde gelöscht. Res.Nr.: " + derress.Nummer + " Bezeichnung: \"" + derress.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                        unsaved = true;
                    }
                    for (int i = 0; i < newRes.Count; i++)
                    {
                        Unterpositionen neuresUnterpos = newRes[i];
                        if (neuresUnterpos != null)
                        {
                            History.SaveLogInfo(this.VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_RESSOURCE +
                            " wurde hinzugefügt. Res.Nr.: " + neuresUnterpos.Nummer + " Bezeichnung: \"" + neuresUnterpos.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                            unsaved = true;
                        }
                    }

                    #endregion

                    #region Neue Einträge löschen um doppelte Ausgaben zu verhindern.
                    // Materials are matched the same way, by name and number only, so a changed
                    // position number alone counts as no change.
                    for (int i = 0; i < oldMat.Count; i++)
                    {
                        Unterpositionen oldderMat = oldMat[i];
                        for (int j = 0; j < newMat.Count; j++)
                        {
                            Unterpositionen newderMat = newMat[j];

                            if (oldderMat.Bezeichnung == newderMat.Bezeichnung && oldderMat.Nummer == newderMat.Nummer)
                            {
                                oldMat.RemoveAt(i);
                                newMat.RemoveAt(j);
                                j = -1;
                                i = -1;
                                break;
                            }
                        }
                    }
                    #endregion

                    #region Füge die Veränderungen der Eigenleistung Materialien in die Historie
                    for (int i = 0; i < oldMat.Count; i++)
                    {
                        Unterpositionen deloldMat = oldMat[i];
                        History.SaveLogInfo(this.VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_MATERIAL +
                            " wurde gelöscht. Mat.Nr.: " + deloldMat.Nummer + " Pos.Nr.: " + deloldMat.PosNr + " Bezeichnung: \"" + deloldMat.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                        unsaved = true;
                    }
                    for (int i = 0; i < newMat.Count; i++)
                    {
                        Unterpositionen newnewMat = newMat[i];
                        if (newnewMat != null)
                        {
                            History.SaveLogInfo(this.VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_MATERIAL +
                            " wurde hinzugefügt. Mat.Nr.: " + newnewMat.Nummer + " Pos.Nr.: " + newnewMat.PosNr + " Bezeichnung: \"" + newnewMat.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                            unsaved = true;
                        }
                    }

                    #endregion

                    #region Neue Einträge löschen um doppelte Ausgaben zu verhindern.
                    // Assemblies use the same restart matching; here oldBau entries are held in
                    // newderBau and newBau entries in olderBau.
                    for (int i = 0; i < oldBau.Count; i++)
                    {
                        Unterpositionen newderBau = oldBau[i];
                        for (int j = 0; j < newBau.Count; j++)
                        {
                            Unterpositionen olderBau = newBau[j];
                            if (olderBau != null)
                            {
                                if (newderBau.Nummer == olderBau.Nummer && newderBau.Bezeichnung == olderBau.Bezeichnung)
                                {
                                    oldBau.RemoveAt(i);
                                    newBau.RemoveAt(j);
                                    j = -1;
                                    i = -1;
                                    break;
                                }
                            }
                        }
                    }
                    #endregion

                    #region Füge die Veränderungen der Eigenleistung Baugruppen in die Historie
                    // Remaining old assemblies are logged as deleted and remaining new ones as
                    // added, each with number, position number and name.
                    for (int i = 0; i < oldBau.Count; i++)
                    {
                        Unterpositionen delnewBau = oldBau[i];
                        History.SaveLogInfo(this.VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_BAUGRUPPE +
                            " wurde gelöscht. Bau.Nr.: " + delnewBau.Nummer + " Pos.Nr.: " + delnewBau.PosNr + " Bezeichnung: \"" + delnewBau.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                        unsaved = true;
                    }

                    for (int i = 0; i < newBau.Count; i++)
                    {
                        Unterpositionen olderBau = newBau[i];
                        if (olderBau != null)
                        {
                            History.SaveLogInfo(this.VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_BAUGRUPPE +
                            " wurde hinzugefügt. Bau.Nr.: " + olderBau.Nummer + " Pos.Nr.: " + olderBau.PosNr + " Bezeichnung: \"" + olderBau.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                            unsaved = true;
                        }
                    }
                    #endregion
                }
                else
                {
                    // A position that is not in-house is not compared, so only the general entry
                    // below is written.
                    unsaved = false;
                }

                // The general entry uses the number, position number and name from the oldAG
                // snapshot.
                if (!unsaved)
                {
                    History.SaveLogInfo(this.VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_ARBEITSGANGGEÄNDERT + Sprachtools.Translate("wurde geändert. AG-Nr.: ") + oldAG.Nummer + Sprachtools.Translate(" Pos.Nr.: ")
                 + oldAG.PosNr + Sprachtools.Translate(" Bezeichnung: \"") + oldAG.Bezeichnung + @"""", this, HistoryTables.Fertigungsauftrag);
                }
                // Called at the end of every comparison that passed the null check above, whether
                // or not anything was logged.
                LeereÄnderungsHistory();
            }
        }

        /// <summary>
        /// Wenn der Artikel seriennummernpflichtig ist und die Seriennummer nur einmalig verwendet werden darf,
        /// muss überprüf werden, ob die Gesamtfertigungsmenge einuer Seriennummer ist.
        /// </summary>
        public bool SeriennrMengenÜberprüfen()
        {
            // Only technology positions are checked, and among them only the main position and
            // additional productions that require a serial number.
            ArrayList list = new ArrayList();
            bool check = true;
            list.Add(FAPositionsTyp.Technologie);
            foreach (FertigungsauftragPosition fap in GetAllePositionen(list))
            {
                if (fap.Zusatzproduktion || fap.IstHauptPosition)
                {
                    if (fap.IstSeriennummerpflichtig)
                    {
                        // The production quantity must be a whole multiple of the serial number
                        // quantity, and a quantity of zero fails at once without reaching the
                        // modulo. Example: MengeEF 12 with SeriennrMenge 4 passes; 10 with 3
                        // leaves 1 and fails.
                        if ((fap.SeriennrMenge.Wert == 0) || (fap.MengeEF.Wert % fap.SeriennrMenge.Wert) != 0)
                        {
                            check = false;
                            break;
                        }
                    }
                }
            }
            // The first failing position ends the loop; with no matching positions the result is
            // true.
            return check;
        }

        /// <summary>
        /// Methode zum Ermitteln, ob gespeichert werden soll (Modifizierungsstatus) oder nicht.
        /// </summary>
        public void SetModified()
        {
            // Only sets the flag; Save clears geaendert after a successful commit.
            geaendert = true;
        }

        /// <summary>
        /// Methode zum Ermitteln, ob Fertigungsauftrag neu erstellt ist.
        /// </summary>
        internal void SetNew()
        {
            // Makes the next Save insert a new row instead of updating by AuftragID.
            neu = true;
        }

        /// <summary>
        /// Methode zu synchronisieren des Fertigungsauftrages.
        /// </summary>
        public void Synchronisieren(bool ShowProgressBar, bool UaSynchronisieren)
        {
            // Rebuilds the order from the technology with ID originalTechnologieID, passing true
            // as the third flag. The Save call then stores the positions and rebuilds the open
            // order list, but does not save sub-orders, so UaSynchronisieren only reaches
            // CreateFertigungsauftrag.
            Planung.Technologien.Technologie t = new Planung.Technologien.Technologie(originalTechnologieID);

            CreateFertigungsauftrag(t, ShowProgressBar, true, UaSynchronisieren);
            Save(false, false, true, true);
        }
        #endregion
    }
}
