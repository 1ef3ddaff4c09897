/*
 * Runs automatic disposition over an order tree, creates a production order from a technology with
 * its sub-orders, and deletes an order together with its sub-orders. Disposition works bottom-up:
 * every open sub-order is disposed recursively before the order itself. Creation builds a working
 * copy of the technology through a chooser dialog and can first strip the existing positions for
 * synchronization. It adopts the copy while six static data caches are switched on, then restores
 * them. It finally walks the assembly positions to create or relink sub-orders. Deletion checks
 * the sub-orders first and then removes the order's rows, texts and sub-orders inside one database
 * transaction.
 */
using WindowsControlLibrary;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Konstanten;
using PPS.Planung.Arbeitsgänge;
using PPS.Planung.Kapazitätsplanung.Einplanung.Datenklassen;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Kalkulation.Controls;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Einrichtung;
using PPS.Ressourcen;
using PPS.Ressourcen.Maschinen;
using PPS.Ressourcen.Mitarbeiter;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Artikel.Artikelstamm;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Dokumentenverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using CallaTia;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Fertigungsauftrag als Klasse mit zugehöriger Liste von Fertigungsauftragspositionen
    /// </summary>
    public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord, IFertigungsauftrag
    {
        #region AutoDispo Part

        /// <summary>
        /// Shorthand that also clears the existing disposition first when this order is
        /// Ausgesteuert.
        /// </summary>
        private bool AutoDispo(bool MitTerminierung)
        {
            return AutoDispo(MitTerminierung, true);
        }

        /// <summary>
        /// Only the order this call starts on can run AufträgeDispoLöschen, because the recursive
        /// calls pass false. Results are combined with &amp;=, so one failing sub-order makes the
        /// result false while the loop still continues through the remaining sub-orders.
        /// </summary>
        private bool AutoDispo(bool MitTerminierung, bool DispoLöschenBeiAusgesteuert)
        {
            if (DispoLöschenBeiAusgesteuert && Status == FertigungsauftragStatus.Ausgesteuert)
            {
                AufträgeDispoLöschen();
            }

            bool b = true;
            // Only sub-orders in Erstellt, Terminiert or Ausgesteuert are disposed. Sub-orders in
            // other states are skipped and do not affect the result.
            foreach (Fertigungsauftrag fa in UnterAufträge)
            {
                if (fa.Status == FertigungsauftragStatus.Erstellt ||
                    fa.Status == FertigungsauftragStatus.Terminiert ||
                    fa.Status == FertigungsauftragStatus.Ausgesteuert)
                {
                    // CacheEigenleistungen is switched on only for the duration of the sub-order's
                    // own disposition run.
                    fa.CacheEigenleistungen = true;
                    b &= fa.AutoDispo(MitTerminierung, false);
                    fa.CacheEigenleistungen = false;
                }
            }

            // This order is disposed after all of its sub-orders, so the tree is processed from
            // the leaves upward.
            b &= PPS.Fertigungsaufträge.Disposition.Programmgesteuert.AutoDispo.Disponieren(this);
            // ResetUnteraufträge runs after the loop has finished, so the collection is not reset
            // while it is being enumerated.
            ResetUnteraufträge();
            return b;
        }

        /// <summary>
        /// Same recursion as above, but GeneratePlannung is passed down as false to every
        /// sub-order, so the closed-order rule below applies at every level of the tree.
        /// </summary>
        private bool AutoDispo(bool MitTerminierung, bool DispoLöschenBeiAusgesteuert, bool GeneratePlannung)
        {
            if (DispoLöschenBeiAusgesteuert && Status == FertigungsauftragStatus.Ausgesteuert)
            {
                AufträgeDispoLöschen();
            }

            bool b = true;
            foreach (Fertigungsauftrag fa in UnterAufträge)
            {
                if (fa.Status == FertigungsauftragStatus.Erstellt ||
                    fa.Status == FertigungsauftragStatus.Terminiert ||
                    fa.Status == FertigungsauftragStatus.Ausgesteuert)
                {
                    fa.CacheEigenleistungen = true;
                    b &= fa.AutoDispo(MitTerminierung, false, false);
                    fa.CacheEigenleistungen = false;
                }
            }

            // A closed order with GeneratePlannung false is not disposed and reports false,
            // overriding the sub-order results. For example, if all sub-orders succeed but this
            // order is Abgeschlossen, the result is still false.
            if (Status == FertigungsauftragStatus.Abgeschlossen && !GeneratePlannung)
            {
                b = false;
            }
            else
            {
                b &= PPS.Fertigungsaufträge.Disposition.Programmgesteuert.AutoDispo.Disponieren(this);
            }

            ResetUnteraufträge();
            return b;
        }

        /// <summary>
        /// Used for closed or archived orders. Open sub-orders are still disposed, but an
        /// Abgeschlossen order itself is skipped; an archived order whose status is not
        /// Abgeschlossen is still passed to Disponieren.
        /// </summary>
        private bool AutoDispoCareful(bool MitTerminierung)
        {
            return AutoDispo(MitTerminierung, true, false);
        }

        /// <summary>
        /// Returns false without any work when the order is already Disponiert. An exception from
        /// either disposition path ends with false instead of propagating to the caller.
        /// </summary>
        public bool AutoDisponierenOhneMeldung()
        {
            bool mitTerminierung = true;
            ResetUnteraufträge();
            if (Disponiert)
            {
                return false;
            }

            // For a non-simulated order, mitTerminierung is cleared when the license count for
            // this license type is positive; the value is only handed on to AutoDispo.
            if (!Simuliert && Lizenzen.GetLicenseCount((LizenzTyp)50921682) > 0)
            {
                mitTerminierung = false;
            }

            bool result = false;
            // The flag stays set for the whole disposition run and is cleared after the try/catch,
            // so it is reset both on success and after a caught exception.
            MaterialEntnahmeKorrektrur = true;
            try
            {
                if (Status == FertigungsauftragStatus.Abgeschlossen || IstArchiviert)
                {
                    result = AutoDispoCareful(mitTerminierung);
                }
                else
                {
                    result = AutoDispo(mitTerminierung);
                }
            }
            catch
            {
            }

            MaterialEntnahmeKorrektrur = false;
            return result;
        }

        #endregion AutoDispo Part

        /// <summary>
        /// For a new order, every non-dummy assignment is inserted; for an existing order, only
        /// assignments that are themselves new are inserted. Each inserted entry is marked as not
        /// new, so a later save does not insert it twice.
        /// </summary>
        private void BelegZuordnungSichern()
        {
            try
            {
                if (BelegZuordnungCollection != null)
                {
                    foreach (BelegZuordnung bl in BelegZuordnungCollection)
                    {
                        if ((IsNew == true || bl.IsNew == true) && !bl.IsDummy)
                        {
                            // The same quantity object is written both as a value column and as a
                            // unit column; the additional quantity is written the same way.
                            dbConn.InsertValues_ID("FeAuftragBelegzuordnung", new Parameter("FeAuftragID", ID),
                                new Parameter("WawiBelegID", bl.BelegID),
                                new Parameter("VariantenID", bl.VarianteID),
                                new Parameter("KundenID", bl.KundenID),
                                new Parameter("BestellungArtikelPositionenID", bl.BestellungArtikelPositionenID),
                                new WertParameter("fpMenge", bl.Menge),
                                new EinheitParameter("fpMengeWE", bl.Menge),
                                new WertParameter("fpMengeZusatz", bl.ZusatzMenge),
                                new EinheitParameter("fpMengeZusatzWE", bl.ZusatzMenge));

                            bl.IsNew = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as an ApplicationException that carries only the
                // original message.
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// When Unteraufträge is true, the flag is applied recursively through the whole sub-order
        /// tree, not just the direct children.
        /// </summary>
        public void CachenEigenleistungen(bool Cache, bool Unteraufträge)
        {
            CacheEigenleistungen = Cache;
            if (Unteraufträge)
            {
                foreach (Fertigungsauftrag fa in UnterAufträge)
                {
                    fa.CachenEigenleistungen(Cache, Unteraufträge);
                }
            }
        }

        /// <summary>
        /// An order can be deleted unless it or any order below it in the sub-order tree is
        /// Eingesteuert. The depth-first search stops at the first such order it finds.
        /// </summary>
        public bool CanDelete()
        {
            if (Status == FertigungsauftragStatus.Eingesteuert)
            {
                return false;
            }

            foreach (Fertigungsauftrag fa in UnterAufträge)
            {
                if (!fa.CanDelete())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Copies the document records of FA's source technology into this order's document table
        /// and then copies the files from the technology folder to this order's production folder.
        /// </summary>
        public void CopyDoks(Fertigungsauftrag FA)
        {
            dbConn.BeginTransaction();
            IDataReaderEx idataReaderEx = dbConn.getResultReaderEx("select * from technologiedokumente where dokumentenid = " + FA.originalTechnologieID);

            while (idataReaderEx.Read())
            {
                // Each source row is re-inserted with DOKUMENTENID and aZielVerzeichnis set to
                // this order's ID and aUser set to the current user. Single quotes are doubled so
                // text can sit inside SQL literals, for example O'Brien becomes O''Brien.
                dbConn.nonquery("insert into fertigungsdokumente (DOKUMENTENID, apfad, adateiname, averzeichnis, atyp, dateerstellt, dategeaendert, fpgroesse, bmove, aQuelle, abeschreibung, daterunat, daterunto, aZielVerzeichnis, aPcName, aUser) values(" + ID + ", '" + idataReaderEx.GetString("apfad")?.Replace("'", "''") + "', '" + idataReaderEx.GetString("adateiname")?.Replace("'", "''") + "', '" + idataReaderEx.GetString("averzeichnis")?.Replace("'", "''") + "', '" + idataReaderEx.GetString("aTyp")?.Replace("'", "''") + "', '" + MakeDBDateString(idataReaderEx.GetDateTime("dateerstellt")) + "', '" + MakeDBDateString(idataReaderEx.GetDateTime("dategeaendert")) + "', '" + idataReaderEx.GetDecimal("fpgroesse") + "', '" + idataReaderEx.GetInt16("bmove") + "', '" + idataReaderEx.GetString("aQuelle")?.Replace("'", "''") + "', '" + idataReaderEx.GetString("abeschreibung")?.Replace("'", "''") + "', '" + MakeDBDateString(idataReaderEx.GetDateTime("daterunat")) + "', '" + MakeDBDateString(idataReaderEx.GetDateTime("daterunto")) + "', '" + ID + "', '" + idataReaderEx.GetString("aPcName")?.Replace("'", "''") + "', '" + User.Current.ID + "')");
            }

            // The rows are committed before any files are touched, so a failure during copying
            // leaves the inserted rows in place.
            dbConn.Commit();
            string str1 = new DocPfad(User.Current).Artikel;
            // Ensures a trailing backslash so folder names can be appended directly, for example
            // "D:\Docs" becomes "D:\Docs\"; the same is done for the production path.
            if (str1.Substring(str1.Length - 1, 1) != "\\")
            {
                str1 += "\\";
            }

            string str2 = new DocPfad(User.Current).PPS_Fertigung;
            if (str2.Substring(str2.Length - 1, 1) != "\\")
            {
                str2 += "\\";
            }

            // When this order's originalTechnologieID has no folder under the article path, only
            // the database rows are copied.
            if (!System.IO.Directory.Exists(str1 + originalTechnologieID))
            {
                return;
            }

            string[] files = System.IO.Directory.GetFiles(str1 + originalTechnologieID);
            // The target folder is named after this order's ID and is created on demand.
            if (!System.IO.Directory.Exists(str2 + ID))
            {
                System.IO.Directory.CreateDirectory(str2 + ID);
            }

            for (int index = 0; index < files.Length; ++index)
            {
                // The file name is taken as the last segment after a backslash, and the copy
                // overwrites an existing file of the same name.
                string[] strArray1 = files[index].Split('\\');
                System.IO.File.Copy(files[index], str2 + ID + "\\" + strArray1[strArray1.Length - 1], true);
            }
        }

        private DataRowLocker CreateDataRowLocker()
        {
            // Locks the Fertigungsauftrag row whose AuftragID equals this order's ID, on behalf of
            // the current user.
            return new DataRowLocker(User.Current, "Fertigungsauftrag", "AuftragID", ID);
        }

        /// <summary>
        /// Steps run in this order: validate the technology, obtain a working copy through the
        /// chooser dialog, optionally confirm synchronization and remove the old positions, adopt
        /// the copy, then build the sub-orders. The progress bar is disposed in every case.
        /// </summary>
        public void CreateFertigungsauftrag(Technologie OriginalTechnologie, bool ShowProgressBar, bool Synchronisieren, bool UaSynchronisieren)
        {
            try
            {
                // A technology without positions is rejected before any dialog opens or any data
                // changes.
                if (OriginalTechnologie.Positioncollection.Count == 0)
                {
                    throw new ApplicationException(Sprachtools.Translate("Die Technologie '{0} - {1}' hat keine Positionen.\r\nFertigungsauftrag kann nicht erstellt werden.", OriginalTechnologie.TechnologieNummer, OriginalTechnologie.Bezeichnung));
                }

                if (ShowProgressBar)
                {
                    if (Synchronisieren)
                    {
                        ProgressDialogAsync.StartProgressbar(null, Sprachtools.Translate("Fertigungsauftrag {0} wird synchronisiert...", VolleNummer));
                    }
                    else
                    {
                        ProgressDialogAsync.StartProgressbar(null, Sprachtools.Translate("Fertigungsauftrag {0} wird erstellt...", VolleNummer));
                    }
                }

                Technologie technologie = null;
                DialogResult dialogResult = DialogResult.OK;
                using (TechnologieChoozerDialog choozerDialog = new TechnologieChoozerDialog(OriginalTechnologie))
                {
                    // The progress bar is suspended so the messages and the dialog are not hidden
                    // behind it. The dialog opens only when MustShow is true, so when only
                    // messages are shown, dialogResult stays OK. Without either, the working copy
                    // is built directly from the calculation tree.
                    if (choozerDialog.MustShow || choozerDialog.MustShowMessages())
                    {
                        ProgressDialogAsync.SuspendProgressbar();
                        choozerDialog.ShowMessages();
                        if (choozerDialog.MustShow)
                        {
                            dialogResult = choozerDialog.ShowDialog(FenvitoBaseForm4.MainWindow);
                        }
                    }
                    else
                    {
                        choozerDialog.CreateTechnologieForFertigungsauftragFromKalkulationTreeView();
                    }

                    // On cancel, the working copy technology is deleted so no orphaned copy
                    // remains, and creation aborts with the user-abort message.
                    if (dialogResult != DialogResult.OK)
                    {
                        choozerDialog.Technologie.Delete();
                        ProgressDialogAsync.DisposeProgressbar();
                        throw new ApplicationException(Sprachtools.S_Abbruch_durch_Benutzer);
                    }

                    // When synchronizing, the user must also confirm in the synchronization
                    // dialog; a cancel there deletes the working copy in the same way.
                    if (Synchronisieren)
                    {
                        using (FertigungsauftragSynchronisierenDlg auftragSynchronisierenDlg = new FertigungsauftragSynchronisierenDlg(this, choozerDialog.Technologie))
                        {
                            ProgressDialogAsync.SuspendProgressbar();
                            if (auftragSynchronisierenDlg.ShowDialog(FenvitoBaseForm4.MainWindow) != DialogResult.OK)
                            {
                                choozerDialog.Technologie.Delete();
                                ProgressDialogAsync.DisposeProgressbar();
                                throw new ApplicationException(Sprachtools.S_Abbruch_durch_Benutzer);
                            }
                        }
                    }

                    technologie = choozerDialog.Technologie;
                }

                ProgressDialogAsync.ResumeProgressbar(null);
                // The six static cache flags are saved here and forced on for the creation work.
                // The finally block restores the caller's values even when an exception is thrown.
                bool cacheDataFromDbArbeitsgaenge = Arbeitsgang.CacheDataFromDB_Arbeitsgänge;
                bool cacheDataFromDb1 = Artikel.CacheDataFromDB;
                bool cacheDataFromDb2 = RessourcenFactory.CacheDataFromDB;
                bool cacheDataFromDb3 = Arbeitskraft.CacheDataFromDB;
                bool cacheDataFromDb4 = Maschine.CacheDataFromDB;
                bool dbLieferanten = Lieferant.CacheDataFromDB_Lieferanten;
                Arbeitsgang.CacheDataFromDB_Arbeitsgänge = true;
                Artikel.CacheDataFromDB = true;
                RessourcenFactory.CacheDataFromDB = true;
                Arbeitskraft.CacheDataFromDB = true;
                Maschine.CacheDataFromDB = true;
                Lieferant.CacheDataFromDB_Lieferanten = true;
                try
                {
                    if (Synchronisieren)
                    {
                        // Synchronization first clears the disposition and removes positions
                        // inside a transaction that is rolled back and rethrown on any error.
                        using (TransactionWrapper transactionWrapper = TransactionWrapper.Wrap(User.Current.Datenbankverbindung))
                        {
                            try
                            {
                                KillDispo();
                                // The loop runs backwards so that removing a position does not
                                // shift the indices of positions not yet visited. A child with
                                // SynchronisierenMitTechPos 0 is removed entirely; otherwise it is
                                // kept and only its own children are removed.
                                for (int index = HauptPosition.UnterPositionen.Count - 1; index >= 0; --index)
                                {
                                    FertigungsauftragPosition unterPosition = (FertigungsauftragPosition)HauptPosition.UnterPositionen[index];
                                    if (unterPosition.SynchronisierenMitTechPos == 0)
                                    {
                                        PositionLöschen(unterPosition, false);
                                    }
                                    else
                                    {
                                        for (int index1 = unterPosition.UnterPositionen.Count - 1; index1 >= 0; --index1)
                                        {
                                            PositionLöschen((FertigungsauftragPosition)unterPosition.UnterPositionen[index1], false);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                transactionWrapper.Rollback();
                                throw;
                            }
                        }
                    }

                    originalTechnologieID = OriginalTechnologie.ID;
                    // this.technologie still holds the previous technology here, so calculation
                    // references are moved from the old technology ID to the new copy before it is
                    // assigned.
                    if (Synchronisieren && this.technologie != null)
                    {
                        PPS.Planung.Technologien.Kalkulation.Kalkulation.ChangeTechID(this.technologie.ID, technologie.ID);
                    }

                    Technologie = technologie;
                    // If the order is in edit mode, the new technology is put into edit mode as
                    // well.
                    if (Editiermodus && !Technologie.Editiermodus)
                    {
                        Technologie.QueryEditmode();
                    }

                    if (Technologie != null)
                    {
                        // Both descriptions become new MehrsprachenText objects built from the
                        // source technology's texts.
                        Technologie.LangBeschreibung = new MehrsprachenText(OriginalTechnologie.LangBeschreibung);
                        Technologie.KurzBeschreibung = new MehrsprachenText(OriginalTechnologie.KurzBeschreibung);
                    }

                    // The scrap strategy is taken over before TechnologieÜbernehmen runs.
                    AusschussStrategie = Technologie.AusschussStrategie;
                    TechnologieÜbernehmen();
                    // A newly created order becomes a stock order with the default print options.
                    // A synchronized order keeps its type and is saved instead.
                    if (!Synchronisieren)
                    {
                        Art = FertigungsauftragArt.Lagerauftrag;
                        Druckoptionen = PPS.Einrichtung.PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;
                    }
                    else
                    {
                        Save();
                    }

                    // Sub-orders are built last, once the positions from the adopted technology
                    // exist.
                    CreateUnteraufträge(Synchronisieren, UaSynchronisieren);
                }
                finally
                {
                    Arbeitsgang.CacheDataFromDB_Arbeitsgänge = cacheDataFromDbArbeitsgaenge;
                    Artikel.CacheDataFromDB = cacheDataFromDb1;
                    RessourcenFactory.CacheDataFromDB = cacheDataFromDb2;
                    Arbeitskraft.CacheDataFromDB = cacheDataFromDb3;
                    Maschine.CacheDataFromDB = cacheDataFromDb4;
                    Lieferant.CacheDataFromDB_Lieferanten = dbLieferanten;
                }
            }
            finally
            {
                // Disposes the progress bar on every path, including the cancel paths that already
                // disposed it.
                ProgressDialogAsync.DisposeProgressbar();
            }
        }

        /// <summary>
        /// A new order is saved first so that it has an ID. Without a valid ID, no sub-orders are
        /// built, and only saved positions of type Technologie that have a technology position are
        /// considered.
        /// </summary>
        public void CreateUnteraufträge(bool Synchronisieren, bool UaSynchronisieren)
        {
            if (IsNew)
            {
                Save();
            }

            if (!DatensatzToolkit.IsValidID(ID))
            {
                return;
            }

            foreach (FertigungsauftragPosition fePosition in GetAllePositionen())
            {
                if (DatensatzToolkit.IsValidID(fePosition.ID))
                {
                    TechnologiePosition techPosition = fePosition.TechPosition;
                    if (fePosition.Typ == FAPositionsTyp.Technologie && techPosition != null)
                    {
                        bool flag = false;
                        List<int> intList = new List<int>();
                        foreach (BaugruppenPosition baugruppenPosition in techPosition.BaugruppenCollection)
                        {
                            // Only assembly positions whose variant matches the article variant of
                            // the order position are considered.
                            if (fePosition.WaWiArtikel != null && baugruppenPosition.VariantenID == fePosition.WaWiArtikel.VariantenID)
                            {
                                int prozessBaugruppenTechPositionID;
                                // UnterAuftragID returns 0 when no sub-order exists yet. Its out
                                // value is a technology ID that is compared below with the
                                // assembly position's TechnologieID.
                                int unterAuftragId = UnterAuftragID(ID, baugruppenPosition.MatZuOrdnungID, fePosition.ID, out prozessBaugruppenTechPositionID);
                                // A sub-order is created only when none exists and the quantity is
                                // positive; with MengeEF 0, nothing is created.
                                if (unterAuftragId == 0 && fePosition.MengeEF.Wert > Decimal.Zero)
                                {
                                    Fertigungsauftrag auftragUnterauftrag = CreateUnterauftrag(ID, fePosition, fePosition.MengeEF.Wert, baugruppenPosition, AusschussNachProduktionsmenge, (int)fertigungsauftragTyp);
                                    if (auftragUnterauftrag != null)
                                    {
                                        if (!UaSynchronisieren)
                                        {
                                            auftragUnterauftrag.Druckoptionen = PPSEinrichtung.GetEinrichtung().FAPrintOptions.ID;
                                        }

                                        // The new sub-order is saved, its quantities are settled,
                                        // and it builds its own sub-orders, so creation proceeds
                                        // depth-first down the tree.
                                        auftragUnterauftrag.Save();
                                        auftragUnterauftrag.MengenVerrechnen(auftragUnterauftrag.HauptPosition, NUR_POSITIONEN_SPEICHERN);
                                        auftragUnterauftrag.CreateUnteraufträge(Synchronisieren, UaSynchronisieren);
                                        if (unterAufträge != null)
                                        {
                                            // This order's cached sub-order list is emptied after
                                            // each new sub-order.
                                            unterAufträge.RemoveRange(0, unterAufträge.Count);
                                        }
                                    }
                                }

                                // An existing sub-order linked to a different technology is
                                // synchronized when both flags are set; the single & gives the
                                // same result as && here for two bools. If synchronization is
                                // skipped or returns false, the assembly position and the order
                                // position are repointed to the sub-order's technology, and the
                                // old ID is kept for removal.
                                if (unterAuftragId != 0 && prozessBaugruppenTechPositionID != baugruppenPosition.TechnologieID)
                                {
                                    flag = true;
                                    bool flag1 = false;
                                    if (Synchronisieren & UaSynchronisieren)
                                    {
                                        Fertigungsauftrag auftragUnterauftrag = new Fertigungsauftrag(unterAuftragId);
                                        flag1 = SynchronisiereUnterauftrag(auftragUnterauftrag, baugruppenPosition.Technologie);
                                    }

                                    if (!flag1)
                                    {
                                        intList.Add(baugruppenPosition.TechnologieID);
                                        baugruppenPosition.TechnologieID = prozessBaugruppenTechPositionID;
                                        baugruppenPosition.TechnologieIDSpeichern();
                                        fePosition.KomponentenID = prozessBaugruppenTechPositionID;
                                        fePosition.SetModified();
                                    }
                                }
                            }
                        }

                        // After any mismatch, the position and technology position are stored and
                        // the replaced technologies are removed from the tree. A successful
                        // synchronization sets flag too but adds no ID to intList.
                        if (flag)
                        {
                            fePosition.Save(fePosition.FEAuftrag.ID, false);
                            techPosition.Technologie.Positioncollection.UpdateSinglePosition(techPosition, true);
                            Technologie.DeleteFromTechnologiebaum(intList);
                        }
                    }
                }
            }
        }

        private void CutFromRoot()
        {
            // Detaches this order from its parent by setting the parent ID to 0 and saving.
            parentFAID = 0;
            Save();
        }

        public void Delete()
        {
            Delete(true);
        }

        /// <summary>
        /// With Unteraufträgelöschen true, every sub-order is checked before anything is changed. A
        /// blocking sub-order only produces a notification, and the method returns without
        /// deleting.
        /// </summary>
        public void Delete(bool Unteraufträgelöschen)
        {
            // The text and technology IDs are read up front because technologie and langText are
            // cleared and the owning rows are deleted later in the transaction; each ID is 0 when
            // its object is absent.
            int num1 = LangText != null ? LangText.ID : 0;
            int num2 = Technologie != null ? Technologie.ID : 0;
            int num3 = Technologie != null && Technologie.KurzBeschreibung != null ? Technologie.KurzBeschreibung.ID : 0;
            int num4 = Technologie != null && Technologie.LangBeschreibung != null ? Technologie.LangBeschreibung.ID : 0;
            if (Unteraufträgelöschen)
            {
                foreach (Fertigungsauftrag fa in UnterAufträge)
                {
                    if (!fa.CanDelete())
                    {
                        FenvitoEvents.Notification(Sprachtools.Translate("Es ist mindestens ein Unterauftrag eingesteuert. Der Hauptfertigungsauftrag kann daher nicht gelöscht werden!"));
                        return;
                    }
                }
            }

            try
            {
                dbConn.BeginTransaction();
                if (Unteraufträgelöschen)
                {
                    foreach (Fertigungsauftrag fa in UnterAufträge)
                    {
                        // Each sub-order is deleted through Delete(), which deletes its own
                        // sub-orders in turn.
                        fa.Delete();
                    }

                    ResetUnteraufträge();
                }

                // The history entry is written while the order's data is still available.
                PPS.Planung.Technologien.Logging.History.SaveLogInfo(FertigungsauftragKonstanten.PROPERTYNAME_FERTIGUNGELÖSCHT + Sprachtools.Translate(" Auftragnr.: ") + VolleNummer, this, HistoryTables.Fertigungsauftrag);
                Disposition.Programmgesteuert.DispoLöschen.Löschen(this, true, false);
                // An Eingesteuert order is first moved back to Ausgesteuert, and the article's
                // in-production state is reset when a main position exists, before the rows are
                // removed.
                if (Status == FertigungsauftragStatus.Eingesteuert)
                {
                    FAStatiChanger.Eingesteuert2Ausgesteuert(this, true);
                }

                if (HauptPosition != null)
                {
                    FAStatiChanger.artikelInProduktionRücksetzen(this);
                }

                TerminierterArbeitsgang.DeleteTerminierteAGbyAuftrag(auftragID);
                dbConn.DeleteRow("Fertigungsauftrag", "AuftragID = " + auftragID);
                if (HauptPosition != null)
                {
                    HauptPosition.DeleteFromDB();
                }

                dbConn.nonquery("DELETE FROM sprachtext WHERE texteID = " + num1);
                // The technology's description texts are deleted only when no technology row with
                // that ID exists any longer; if the row still exists, the texts are kept.
                if (int.Parse(dbConn.gettext("SELECT COUNT(TechnologieID) FROM technologie WHERE TechnologieID = " + num2)) == 0)
                {
                    dbConn.nonquery("DELETE FROM sprachtext WHERE texteID = " + num4 + " OR texteID = " + num3);
                }

                technologie = null;
                langText = null;
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                // Any failure rolls back the whole deletion and is rethrown with a translated
                // message containing the original error text.
                dbConn.Rollback();
                throw new ApplicationException(Sprachtools.Translate("Fehler beim Löschen des Auftrages: {0}", ex.Message));
            }
        }
    }
}
