/*
 * Partial edit form for a production order, handling its planning and persistence actions. These
 * are scheduling through guard checks and dialogs into a Plantafel and optionally FLSFein,
 * synchronising, saving, discarding, printing, creating a follow-up production order (Übergabe),
 * and writing the order's routing back into a master or new technology. Every method works on the
 * shared aktAuftrag field, with dbConn for direct queries and transactions and aktPPSEinrichtung
 * for setup switches. Speichern must copy control values with DatenUebernehmen before saving and
 * must lock the record again afterwards. Planen asks Speicherabfrage before any Plantafel is
 * built, and Verwerfen relies on beiTechnologiewahlGespeichert, which Speichern clears.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DatabaseLibrary;
using PPS.Fertigungsaufträge.ProduktionbedarfListen;
using PPS.Planung.Kapazitätsplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung;
using PPS.Planung.Kapazitätsplanung.Einplanung.Controls;
using PPS.Planung.Kapazitätsplanung.FLSFeinterminierung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation.Controls;
using PPS.Planung.Technologien.Logging;
using WaWi.Artikel.Artikelstamm;
using WaWi.Belege.Base;
using WaWi.Geschäftspartner;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Belege;
using PPS.Einrichtung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using PPS.Ressourcen;
using PPS.Planung.Arbeitsgänge;

namespace PPS.Fertigungsaufträge
{
	public partial class FertigungsauftragEditForm : ZephirBaseForm2, IFertigungsauftragEditForm
	{
        #region Methoden

        #region Abschließend fertigstellen

        /// <summary>
        /// Clears InEditFormGeladen before Abschliessen runs, then replaces the caller's reference
        /// through ref with an instance reloaded by ID, so the caller's field and the reloaded mask
        /// both show the stored closed state rather than the stale object.
        /// </summary>
        private void Fertigstellen(ref Fertigungsauftrag auftrag)
        {
            auftrag.InEditFormGeladen = false;
            FertigungsauftragAktionen.Abschliessen(auftrag, this, false);
            auftrag = new Fertigungsauftrag(auftrag.ID);
            MaskenLaden();
        }

        #endregion

        #region Planen

        /// <summary>
        /// With nurPlantafelÖffnen false the order is scheduled through EinplanungDialog; with true
        /// an existing plan is only shown in the board. Both paths first pass the same guards:
        /// operations present, quantity confirmed, article lock, archived resources, rough
        /// scheduling and the save prompt.
        /// </summary>
        protected void Planen(bool nurPlantafelÖffnen)
        {
            FertigungsauftragPosition altHauptPosition = null;
            // Scheduling needs a main position that has at least one sub-position, because those
            // are the operations to place.
            if (aktAuftrag.HauptPosition == null ||
                aktAuftrag.HauptPosition.UnterPositionen.Count == 0)
            {
                MessageBox.Show(this, Sprachtools.Translate("Die Terminierung kann nicht durchgeführt werden, " +
                    "weil keine Arbeitsgänge definiert sind."),
                    Sprachtools.S_Warnung, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            // The prompt appears only when the sum is zero, because && short-circuits: 0 + 0 asks
            // the user, while 5 + 0 proceeds without a dialog.
            if (aktAuftrag.Sollmenge.Wert + aktAuftrag.Zusatzmenge.Wert == 0 &&
                MessageBox.Show(this, Sprachtools.Translate("Sollmenge ist 0.\nFortfahren?"),
                Sprachtools.S_Warnung, MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }

            try
            {
                // AbbruchBeiArtikelSperre signals a locked article by throwing
                // ApplicationException. The finally runs on both success and failure, and calls
                // PositionBearbeiten with the returned old main position's parent and type when
                // the abort flag is set. It then clears the flag so a later run starts clean.
                aktAuftrag.AbbruchBeiArtikelSperre(out altHauptPosition);
            }
            catch (ApplicationException ex)
            {
                MessageBox.Show(this, ex.Message + "\r\n" + Sprachtools.Translate("Die Terminierung wird abgebrochen."),
                    Sprachtools.S_Warnung, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            finally
            {
                if (aktAuftrag.AbbruchwegenArtikelsperre && altHauptPosition != null)
                {
                    aktAuftrag.PositionBearbeiten(altHauptPosition.OberPosition, altHauptPosition.Typ);
                    aktAuftrag.AbbruchwegenArtikelsperre = false;
                }
            }

            // An empty string means no archived resources were found. Any other text is shown, and
            // any answer other than OK cancels the scheduling.
            string weitermachen = aktAuftrag.RessourcenArchiviert(Fertigungsauftrag.TERMINIEREN);
            if (weitermachen != "")
            {
                using (TerminalEventLogWindow dlg = new TerminalEventLogWindow(weitermachen,
                    Sprachtools.Translate("Fertigungsauftrag terminieren"), Sprachtools.Translate("Terminieren abbrechen")))
                {
                    dlg.Text = Sprachtools.Translate("Ressourcen - Warnung");
                    if (dlg.ShowDialog(this) != DialogResult.OK) return;
                }
            }

            // Only applies when the order was rough-scheduled and rough scheduling is enabled in
            // the setup. A Yes deletes this order's grobterminierungposition rows directly in the
            // database before any new plan exists.
            if (aktAuftrag.Grobterminiert && aktPPSEinrichtung.GrobTerminierung)
            {
                if (MessageBox.Show(this, Sprachtools.Translate("Der Fertigungsauftrag wurde bereits grobterminiert. " +
                    "Soll er trotzdem terminiert werden.\nMit ja werden Grobterminierungstermine gelöscht."),
                Sprachtools.Translate("Grobterminierung löschen"), MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.No)
                    return;

                dbConn.nonquery("DELETE FROM grobterminierungposition WHERE auftragID = ?auftragID",
                    new Parameter("auftragID", aktAuftrag.ID));
                aktAuftrag.GrobterminierungAlsLetztes = false;
            }

            // Declared outside the try so the finally can dispose the board on every path,
            // including returns and exceptions inside the try.
            Plantafel plantafel = null;
            try
            {
                // Declining the save prompt leaves before any board is created; the finally still
                // runs with plantafel null.
                if(!Speicherabfrage())
                    return;
                if (nurPlantafelÖffnen == false)
                {
                    // Scheduling is offered only for these four statuses; every other status
                    // notifies the user and returns.
                    if (aktAuftrag.Status == FertigungsauftragStatus.Erstellt ||
                        aktAuftrag.Status == FertigungsauftragStatus.Ausgesteuert ||
                        aktAuftrag.Status == FertigungsauftragStatus.Disponiert ||
                        aktAuftrag.Status == FertigungsauftragStatus.Terminiert)
                    {
                        bool PlanungÜberlappung, NurBelastungKritRes, DispoBetrachten;
                        // The stored per-order scheduling settings prefill the dialog, so the user
                        // starts from the last choices for this order.
                        Fertigungsauftrag.GetTerminierungsEinstellungenAusDB(aktAuftrag.ID, out PlanungÜberlappung, out NurBelastungKritRes, out DispoBetrachten);
                        using (EinplanungDialog dlg = new EinplanungDialog(aktAuftrag.WunschStart, aktAuftrag.WunschFertig,
                            PlanungÜberlappung, NurBelastungKritRes, DispoBetrachten))
                        {
                            if(dlg.ShowDialog(this) != DialogResult.OK)
                                return;

                            // A date in year 1, the default of an unset DateTime, counts as
                            // missing just like null.
                            if(dlg.Datum == null || 
                                dlg.Datum.Date.Year < 2)
                            {
                                ZephirEvents.Notification(Sprachtools.Translate("Bitte geben Sie ein Datum für die Terminierung an."));
                                return;
                            }

                            // The true flag makes the board perform the scheduling with the
                            // dialog's options. aktAuftrag goes by ref, so the board can hand back
                            // a different instance, and the status box is refreshed from it
                            // afterwards.
                            plantafel = new Plantafel(true, ref aktAuftrag, dlg.Typ, dlg.MatTyp, dlg.Datum,
                            dlg.UnteraufträgeTerminieren, dlg.DispositionAktualisieren, dlg.AlteRBZverwenden);
                            tbStatus.Text = aktAuftrag.Status.Bezeichnung;
                        }
                    }
                    else
                    {
                        if (plantafel != null) 
                            plantafel.Dispose();
                        ZephirEvents.Notification(Sprachtools.Translate("Der Auftrag kann nicht terminiert werden."));
                        return;
                    }
                }
                else
                {
                    // For a simulated order the board opens without asking; otherwise the user
                    // confirms opening a plan that may be empty.
                    if(!aktAuftrag.Simuliert &&
                        MessageBox.Show(this, Sprachtools.Translate(
                        "Der Auftrag wurde nicht terminiert oder den Arbeitsgängen wurden keine Zeiten zugeordnet.\r\n" +
                        "Soll die Plantafel dennoch geöffnet werden?"),
                        Sprachtools.Translate("Terminieren"), MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }

                    // Display-only board: false flag, backward type, material planning off and no
                    // date, so nothing is rescheduled.
                    plantafel = new Plantafel(false, ref aktAuftrag, Planungstyp.rückwärts, Materialplanungstyp.aus, null,
                    false, false, true);
                }

                #region FLS

                // The FLSFein window opens when only the board was requested or when the setup
                // wants it after scheduling. Any result except Retry rereads the status from the
                // database with Status_DB and refreshes the buttons; after Retry the status is not
                // reread.
                if (nurPlantafelÖffnen || 
                    aktPPSEinrichtung.LeitstandAnzeigenNachTerminierung)
                {
                    using (FLSFein fls = new FLSFein(aktAuftrag))
                    {
                        if (fls.ShowDialog(this) != DialogResult.Retry)
                        {
                            aktAuftrag.Status = Fertigungsauftrag.Status_DB(aktAuftrag.ID);
                            tbStatus.Text = aktAuftrag.Status.Bezeichnung;
                            UpdateButtons();
                        }
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Any failure in board or FLSFein handling is reported here instead of
                // propagating; the finally still disposes the board.
                MessageBox.Show(this, Sprachtools.Translate("Es ist ein Fehler aufgetreten! {0}", ex.Message));
            }
            finally
            {
                if (plantafel != null) 
                    plantafel.Dispose();
            }

            // Reached only when the try block ran to its end or an exception was caught; the early
            // returns above skip this menu update. Example: Terminiert true shows "Erneut
            // terminieren" and enables deleting the schedule.
            if (aktAuftrag.Terminiert == true)
            {
                this.miTerminieren.Text = Sprachtools.Translate("Erneut terminieren");
                this.miTermLöschen.Enabled = true;
            }
            else
            {
                this.miTerminieren.Text = Sprachtools.Translate("Terminieren");
                this.miTermLöschen.Enabled = false;
            }
        }

        #endregion

        #region Synchronisieren

        /// <summary>
        /// Runs only when the menu item is enabled and DatensatzSperren succeeds in locking the
        /// record. mitUA is passed on to choose whether sub-orders are synchronised too.
        /// UpdatePositionen runs after success and after a caught failure alike.
        /// </summary>
        protected void Synchronisieren(bool mitUA)
        {
            if (!miSynchMain.Enabled || !DatensatzSperren()) return;
            try
            {
                aktAuftrag.Synchronisieren(true, mitUA);
            }
            catch (Exception e)
            {
                // An exception whose message equals S_Abbruch_durch_Benutzer is a user cancel, so
                // it gets the hint title and an information icon instead of the error ones.
                MessageBox.Show(this, e.Message, e.Message == Sprachtools.S_Abbruch_durch_Benutzer ? Sprachtools.S_Hinweis : Sprachtools.S_Fehler, MessageBoxButtons.OK, e.Message == Sprachtools.S_Abbruch_durch_Benutzer ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            }
            UpdatePositionen();
        }

        #endregion

        #region Speichern

        /// <summary>
        /// Returns true only when the order was stored and the record could be locked again. The
        /// checks run in order: toolbar enabled, technology chosen, a nonzero quantity, then
        /// control validation. Control validation is skipped for closed orders, so they can be
        /// saved even with controls that would fail it.
        /// </summary>
        protected override bool Speichern()
        {
            if (!tsSpeichern.Enabled)
                return false;
            if (ucTechnologie.Technologie == null)
            {
                MessageBox.Show(this, Sprachtools.Translate("Bitte wählen Sie eine Technologie aus."), Sprachtools.S_Hinweis,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            // Both Soll and Zusatz must be zero to block; 0 Soll with 3 Zusatz may be saved.
            if (ucSollmenge.Wert == 0.0m && ucZusatzmenge.Wert == 0.0m)
            {
                MessageBox.Show(this, Sprachtools.Translate("Bitte geben Sie eine Sollmenge für den Auftrag an."),
                    Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (aktAuftrag.Status != FertigungsauftragStatus.Abgeschlossen)
            {
                if (!this.ValidateAllControls(tcFormular))
                    return false;
            }
            StartEnddatumValidierung();
            try
            {
                // Read before DatenUebernehmen and Save so that the history entry below is written
                // only for orders that existed before this save.
                bool neu = aktAuftrag.IsNew;

                DatenUebernehmen();

                // Either hook can veto the save; returning here leaves the database untouched by
                // this call.
                if (!InitializeSynapse("Speichern") ||
                    !Customizing.SaveRecord())
                {
                    return false;
                }

                // For an order marked TechKopie the mask is reloaded straight after saving, so the
                // form shows the state as stored.
                if(aktAuftrag.TechKopie)
                {
                    try
                    {
                    aktAuftrag.Save();
                        MaskenLaden();
                    }
                    catch (ApplicationException)
                    {
                        throw;
                    }
                }
                else
                    aktAuftrag.Save();
                
                // Clearing beiTechnologiewahlGespeichert stops Verwerfen from treating this order
                // as one stored only at routing choice, which would make Verwerfen delete it.
                Customizing.UpdateRecord();
                beiTechnologiewahlGespeichert = null;

                // The order is already saved at this point, but a failed lock still reports false
                // to the caller.
                if(!DatensatzSperren())
                    return false;

                // After a save the technology can no longer be changed, while the position list
                // becomes editable.
                ucTechnologie.Protected = true;
                lvPositionen.Protected = false;

                if(!neu)
                    EintragHistory();

                AktuellenFASichernInDummy();
                return true;
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
                return false;
            }
        }

        #endregion

        #region Verwerfen

        /// <summary>
        /// The first branch drops new orders and orders stored only at routing choice. The second
        /// branch reverts an existing order with Reject, then rebuilds the main position's
        /// quantities from MengeGesamt and recalculates with POSITIONEN_UND_UA_SPEICHERN. After
        /// that every sub-order is rejected and the list and buttons are refreshed.
        /// </summary>
        protected override void Verwerfen()
        {
            if (!tsVerwerfen.Enabled)
                return;
            if (aktAuftrag.IsNew || aktAuftrag == beiTechnologiewahlGespeichert)
            {
                // A new order is replaced by a fresh empty one with the same editor and cleared
                // quantities and units; one stored when its routing was chosen is deleted first.
                if (!aktAuftrag.IsNew)
                    aktAuftrag.Delete();
                aktAuftrag = null;
                aktAuftrag = new Fertigungsauftrag();
                aktAuftrag.Bearbeiter = ucBearbeiter.Mitarbeiter;
                MaskenLaden(true);
                // These run after MaskenLaden so any values it put into the quantity controls are
                // overwritten with zero and no unit.
                ucZusatzmenge.Wert = 0.0m;
                ucSollmenge.Wert = 0.0m;
                ucMehrmenge.Wert = 0.0m;
                ucZusatzmenge.Einheit = null;
                ucSollmenge.Einheit = null;
                ucMehrmenge.Einheit = null;
            }
            else
            {
                aktAuftrag.Reject();
                MaskenLaden(true);
                UpdatePositionen();
                // Both the target quantity and MengeEF of the main position are set to the total
                // quantity before MengenVerrechnen distributes it to the positions.
                aktAuftrag.HauptPosition.SollMenge = aktAuftrag.MengeGesamt;
                aktAuftrag.HauptPosition.MengeEF = aktAuftrag.MengeGesamt;
                aktAuftrag.MengenVerrechnen(aktAuftrag.HauptPosition, Fertigungsauftrag.POSITIONEN_UND_UA_SPEICHERN);
                foreach (Fertigungsauftrag unterAuftrag in aktAuftrag.UnterAufträge)
                    unterAuftrag.Reject();
                UpdateUnteraufträgeListView();
                UpdateButtons();
            }
        }

        #endregion

        #region Drucken

        /// <summary>
        /// Picks the print action by priority: the last pressed item, else the standard print item,
        /// else miLetztesDruck.
        /// </summary>
        protected override void Drucken()
        {
            if (miGedrücktesItem != null)
            {
                miGedrücktesItem.PerformClick();
                return;
            }
            else if (miStandardDruck != null)
            {
                miStandardDruck.PerformClick();
                return;
            }
            miLetztesDruck.PerformClick();
        }

        #endregion

        #region Funktionen

        /// <summary>
        /// Repeats miLetztesFunktionen, but only while the functions toolbar button is enabled.
        /// </summary>
        protected void Funktionen()
        {
            if (tsFunktionen.Enabled)
                miLetztesFunktionen.PerformClick();
        }

        #endregion

        #region Übergabe

        /// <summary>
        /// Creates a new production order from the current order's technology and opens it in a new
        /// MDI child form. An empty technology raises ApplicationException, which is not caught
        /// here and reaches the caller. When the order has document assignments, an open order line
        /// for the same customer and variant can be offered for assignment.
        /// </summary>
        protected void Übergabe()
        {
            if (MessageBox.Show(this,
                Sprachtools.Translate("Möchten Sie wirklich einen neuen Fertigungsauftrag erstellen."),
                Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            #region Überprüfungen

            if (aktAuftrag.Technologie.Positioncollection.Count == 0)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Technologie {0}-{1} hat " +
                "keine Positionen.\nDer Fertigungsauftrag kann daher nicht übergeben werden.",
                    aktAuftrag.Technologie.Nummer, aktAuftrag.Technologie.Bezeichnung));
            }

            #endregion

            PPS.Planung.Technologien.Technologie neueTechnologie = null;
            BelegBase belegBase = null;
            BelegZuordnung belegZuordnung = null;
            int belegPosID = 0;
            WertEinheit belegMenge = null;
            ZephirDate lieferfrist = null;
            bool bFix = false;
            bool BelegVorhanden = false;

            // The first assignment's customer and variant drive the lookup. The query wants a line
            // with an open quantity (fpMenge above fpAbgerufeneMenge) and a due date in the
            // future. The due date is dateFaellig2, or datelieferfrist when that is null. The
            // document must be neither archived nor booked and must not be assigned yet, and the
            // earliest due date wins.
            if (aktAuftrag.BelegZuordnungCollection.Count != 0)
            {
                string sql = @"
SELECT b.BelegID, p.BestellungArtikelPositionenID, p.fpMenge, IF(p.dateFaellig2 IS NULL, p.datelieferfrist, p.dateFaellig2) AS Lieferfrist, p.bfix FROM einkaufbeleg b 
    JOIN bestellungartikelpositionen p ON p.bestellungid=b.belegid AND b.belegtyp=-2147483646 AND p.epositionstyp IN(10,50) 
        AND b.geschaeftspartnerid=?kundenID AND b.geschaeftspartnerid IS NOT NULL AND p.fpMenge>p.fpAbgerufeneMenge 
    JOIN varianten v ON v.variantenID=p.artikelid AND v.technologieid IS NOT NULL AND v.variantenID=?varianteID 
    WHERE IF(p.dateFaellig2 IS NULL, p.datelieferfrist, p.dateFaellig2)> NOW() AND b.bArchiv=0 AND b.bGebucht=0 AND (SELECT COUNT(*) FROM  feauftragbelegzuordnung WHERE wawibelegid=b.belegid)=0   
ORDER BY Lieferfrist Limit 1";

                using (DataReaderEx DRE = dbConn.getResultReaderEx(sql,
                    new Parameter("kundenID", this.aktAuftrag.BelegZuordnungCollection[0].KundenID),
                    new Parameter("varianteID", this.aktAuftrag.BelegZuordnungCollection[0].VarianteID)))
                {
                    if (DRE.Read())
                    {
                        belegBase = BelegController.BelegLaden(DRE.GetInt32("BelegID"));
                        belegPosID = DRE.GetInt32("BestellungArtikelPositionenID");
                        // The full line quantity fpMenge is taken, not the open remainder, in the
                        // current order's target unit.
                        belegMenge = new WertEinheit(DRE.GetDecimal("fpMenge"), aktAuftrag.Sollmenge.AktEinheit);
                        lieferfrist = (ZephirDate)DRE.GetDateTime("Lieferfrist");
                        bFix = DRE.GetBoolean("bFix");
                    }
                }
            }
            // Yes builds the assignment and marks BelegVorhanden, No goes on without a document,
            // and Cancel aborts before any order is created.
            if (belegBase != null)
            {
                DialogResult DR = MessageBox.Show(this, Sprachtools.Translate("Für diesen Artikel ist ein Auftrag (Nummer: '{0}' mit Liefertermin: '{1}' und Menge: '{2}') noch offen.\nMöchten Sie diesen Auftrag dem Fertigungsauftrag zuordnen.",
                    BelegeToolkit.BelegTypKurzzeichen(belegBase.BelegTyp) + " " + belegBase.BelegNummer, lieferfrist, belegMenge),
                Sprachtools.S_Frage, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if (DR == DialogResult.Yes)
                {
                    // The new assignment takes the line quantity plus a zero quantity in the
                    // current unit, and copies customer and variant data from the first existing
                    // assignment.
                    belegZuordnung = new BelegZuordnung(belegPosID, belegMenge, new WertEinheit(0, aktAuftrag.Sollmenge.AktEinheit),
                        belegBase.BelegNummer, belegBase.ID, aktAuftrag.BelegZuordnungCollection[0].VarianteID,
                        aktAuftrag.BelegZuordnungCollection[0].KundenID,
                        aktAuftrag.BelegZuordnungCollection[0].KundenNummer,
                        aktAuftrag.BelegZuordnungCollection[0].KundenBez, 0, null);
                    BelegVorhanden = true;
                }
                else if (DR == DialogResult.Cancel)
                {
                    return;
                }
            }

            // The progress bar is suspended while the technology dialog or its messages are shown.
            // Cancelling the dialog disposes the bar and returns. Without a dialog the technology
            // is built directly from the calculation tree.
            ProgressDialogAsync.StartProgressbar(this,
                Sprachtools.Translate("Der Fertigungsauftrag wird erstellt..."));
            using (TechnologieChoozerDialog dlgTech = new TechnologieChoozerDialog(aktAuftrag.Technologie))
            {
                if (dlgTech.MustShow || dlgTech.MustShowMessages())
                {
                    ProgressDialogAsync.SuspendProgressbar();
                    dlgTech.ShowMessages();
                    if (dlgTech.MustShow && dlgTech.ShowDialog(this) == DialogResult.Cancel)
                    {
                        ProgressDialogAsync.DisposeProgressbar();
                        return;
                    }
                }
                else
                    dlgTech.CreateTechnologieForFertigungsauftragFromKalkulationTreeView();
                neueTechnologie = dlgTech.Technologie;
            }

            // The four cache flags are saved, forced on while the order is built and restored in
            // the finally, so the previous settings return even when creation fails.
            bool cacheArtikel = Arbeitsgang.CacheDataFromDB_Arbeitsgänge;
            bool cacheArtikelArtikel = Artikel.CacheDataFromDB;
            bool cacheRessourcen = RessourcenFactory.CacheDataFromDB;
            bool cacheLiferanten = Lieferant.CacheDataFromDB_Lieferanten;
            Arbeitsgang.CacheDataFromDB_Arbeitsgänge = true;
            Artikel.CacheDataFromDB = true;
            RessourcenFactory.CacheDataFromDB = true;
            Lieferant.CacheDataFromDB_Lieferanten = true;

            try
            {
                // Defaults of the new order: start one hour from now, and finish at the document's
                // due date or ten years ahead. Example: with a document of 40 pieces the target is
                // 40, otherwise 0 in the current order's unit.
                Fertigungsauftrag auftrag = new Fertigungsauftrag();
                auftrag.OriginalTechnologieID = aktAuftrag.OriginalTechnologieID;
                auftrag.Technologie = neueTechnologie;
                auftrag.WunschStart = new ZephirDate(DateTime.Now.AddHours(1));
                auftrag.WunschFertig = BelegVorhanden ? lieferfrist : new ZephirDate(DateTime.Now.AddYears(10));
                auftrag.AusschussStrategie = aktAuftrag.AusschussStrategie;
                auftrag.Sollmenge = !BelegVorhanden ? 
                    new WertEinheit(0, aktAuftrag.Sollmenge.AktEinheit) : belegMenge;
                auftrag.MinSollmenge = new WertEinheit(0, aktAuftrag.Sollmenge.AktEinheit);
                auftrag.Zusatzmenge = new WertEinheit(0, aktAuftrag.Sollmenge.AktEinheit);
                auftrag.Bearbeiter = User.Current;
                auftrag.Druckoptionen = aktPPSEinrichtung.FAPrintOptions.ID;
                auftrag.Fertigungsauftragtyp = FertigungsauftragTyp.Produktionsauftrag;

                if (BelegVorhanden)
                {
                    auftrag.BelegZuordnungCollection.Add(belegZuordnung);
                    auftrag.IstLieferterminFix = bFix;
                    auftrag.Art = FertigungsauftragArt.Kundenauftrag;
                }
                else
                {
                    auftrag.Art = FertigungsauftragArt.Lagerauftrag;
                }

                // Runs after type, quantities and kind are set, and before the drawing data and
                // descriptions are copied onto the adopted technology.
                auftrag.TechnologieÜbernehmen();

                #region Zeichnungsnummer, Revision, technologiebeschreibung

                auftrag.ZeichnungsNummer = aktAuftrag.ZeichnungsNummer;
                auftrag.Version = aktAuftrag.Version;
                auftrag.VersionVon = aktAuftrag.VersionVon;
                auftrag.RestriktiveBDE = aktAuftrag.RestriktiveBDE;
                auftrag.WerkbereichID = aktAuftrag.WerkbereichID;

                // New MehrsprachenText instances are built from the current descriptions for the
                // adopted technology.
                auftrag.Technologie.KurzBeschreibung = new MehrsprachenText(aktAuftrag.Technologie.KurzBeschreibung);
                auftrag.Technologie.LangBeschreibung = new MehrsprachenText(aktAuftrag.Technologie.LangBeschreibung);

                #endregion

                // Save first, then distribute quantities to positions only, then create
                // sub-orders. The order is then reloaded by ID and put into edit mode before its
                // form opens.
                auftrag.Save();
                auftrag.MengenVerrechnen(auftrag.HauptPosition, Fertigungsauftrag.NUR_POSITIONEN_SPEICHERN);
                auftrag.CreateUnteraufträge(false, false);

                ProgressDialogAsync.SuspendProgressbar();
                auftrag = new Fertigungsauftrag(auftrag.ID, true);
                auftrag.QueryEditmode();
                FertigungsauftragEditForm faef = new FertigungsauftragEditForm(auftrag);
                MdiHelper.AddChild(faef, this);
                faef.Activate();
                faef.FokussiereEditForm();
            }
            catch (Exception ex)
            {
                // Any failure during creation only shows its message; the finally restores the
                // caches and removes the progress bar.
                MessageBox.Show(this, ex.Message);
            }
            finally
            {
                Arbeitsgang.CacheDataFromDB_Arbeitsgänge = cacheArtikel;
                Artikel.CacheDataFromDB = cacheArtikelArtikel;
                RessourcenFactory.CacheDataFromDB = cacheRessourcen;
                Lieferant.CacheDataFromDB_Lieferanten = cacheLiferanten;
                ProgressDialogAsync.DisposeProgressbar();
            }
        }

        #endregion

        #region Synchronisieren Menü

        /// <summary>
        /// Synchronises the order alone, without its sub-orders.
        /// </summary>
        private void miSynchOhneUA_Click(object sender, EventArgs e)
        {
            Synchronisieren(false);
        }

        /// <summary>
        /// Synchronises the order together with its sub-orders.
        /// </summary>
        private void miSynchMitUA_Click(object sender, EventArgs e)
        {
            Synchronisieren(true);
        }

        /// <summary>
        /// Overwrites the master technology referenced by OriginalTechnologieID with the order's
        /// routing after confirmation. It aborts when BaugruppenInEditMode reports any entry, and
        /// null or empty entries count toward the length but are not listed. Example: {"", "BG1"}
        /// aborts and lists only BG1.
        /// </summary>
        private void miSynchTech_Click(object sender, EventArgs e)
        {
            if (!miSynchTech.Enabled) return;
            PPS.Planung.Technologien.Technologie tech = new PPS.Planung.Technologien.Technologie(aktAuftrag.OriginalTechnologieID);

            if(MessageBox.Show(this, Sprachtools.Translate("Soll die Stammtechnologie '{0}'\r\n" +
            "wirklich mit den Daten aus dem Fertigungsauftrag {1} überschrieben werden?",
            tech.Nummer + " - " + tech.Bezeichnung, aktAuftrag.VolleNummer), Sprachtools.S_Warnung, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            string[] onBaugruppen = tech.BaugruppenInEditMode(true, new int[0]);
            if (onBaugruppen.Length > 0)
            {
                string s = Sprachtools.Translate("Die Technologie oder Baugruppen werden momentan bearbeitet. Synchronisation abgebrochen.\r\n\r\n");
                foreach (string baugruppe in onBaugruppen)
                    if (baugruppe != null && baugruppe != "")
                        s += baugruppe + "\r\n";
                using (EventLogWindow dlg = new EventLogWindow(s))
                    dlg.ShowDialog(this);
                return;
            }

            // Every write below shares one transaction: any exception rolls it back, and the
            // finally leaves edit mode on the technology and its base article whether the commit
            // happened or not.
            dbConn.BeginTransaction();
            try
            {
                tech.QueryEditmode();

                tech.BasisArtikel.QueryEditmode();
                ProgressDialogAsync.StartProgressbar(this, Sprachtools.Translate(
                    "aktualisiere Stammtechnologie {0}...", tech.Nummer));
                // Removing from the last index down keeps the remaining indices valid while the
                // collection shrinks, leaving an empty list for the copy.
                for (int i = tech.Positioncollection.Count - 1; i >= 0; i--)
                    tech.Positioncollection.Remove(tech.Positioncollection[i]);
                aktAuftrag.Technologie.TechnologieKopierenNach(tech);
                tech.SetModified();
                tech.KopieNummer = 0;
                tech.Save();
                // The descriptions are saved by their own calls after the technology itself, still
                // inside the transaction.
                tech.KurzBeschreibung.Save();
                tech.LangBeschreibung.Save();
                Planung.Technologien.Logging.History.SaveLogInfo("Synchronisation mit Stammtechnologie", tech, HistoryTables.Technologie);
                dbConn.Commit();
                ProgressDialogAsync.DisposeProgressbar();
                MessageBox.Show(this, Sprachtools.Translate("Stammtechnologie synchronisiert."), Sprachtools.Translate("Synchronisation"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                dbConn.Rollback();
                ProgressDialogAsync.DisposeProgressbar();
                MessageBox.Show(this, Sprachtools.Translate("Stammtechnologie konnte nicht synchronisiert werden.\r\n{0}",
                    ex.Message), Sprachtools.Translate("Synchronisation"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                tech.LeaveEditmode();
                tech.BasisArtikel.LeaveEditmode();
            }
        }

        /// <summary>
        /// Lets NummernVergabeDlg produce a new technology from the order's routing. A target with
        /// an ID above zero counts as created, so it leaves edit mode and is reported.
        /// ApplicationException messages are shown as they are, and any other exception gets a
        /// generic copy-error notice.
        /// </summary>
        private void miSynchNeueTech_Click(object sender, EventArgs e)
        {
            if (!miSynchNeueTech.Enabled) return;
            try
            {
                using(NummernVergabeDlg dlg = new NummernVergabeDlg(aktAuftrag.Technologie))
                {
                    if (dlg.ShowDialog(this) != DialogResult.OK)
                        return;
                    if (dlg.ZielTechnologie != null &&
                        dlg.ZielTechnologie.ID > 0)
                    {
                        dlg.ZielTechnologie.LeaveEditmode();
                        MessageBox.Show(this, Sprachtools.Translate("Technologie '{0}-{1}' wurde angelegt",
                            dlg.ZielTechnologie.Nummer, dlg.ZielTechnologie.Bezeichnung), Sprachtools.Translate("Synchronisieren"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex.Message);
            }
            catch
            {
                ZephirEvents.Notification(Sprachtools.Translate("Es ist ein Fehler beim Kopieren der Technologie aufgetreten."));
            }
        }

        #endregion

        #endregion
    }
}
