/*
 * Deletes positions from a production order and copies the technology's positions into the order's
 * position tree, with helpers for edit mode, rejecting and reloading. The interactive
 * PositionLöschen checks status and the main position, and can confirm with message boxes. The two
 * TreeListViewItem overloads skip those checks and questions and collect results in a
 * StringBuilder instead; the third also runs stock maintenance for work steps. All three delete
 * sub-orders of affected assemblies first, write a history entry, then call LöschenVorbereiten and
 * Delete and save with the order ID. PositionÜbernehmen marks every child for deletion first, lets
 * the takeover steps clear the marks, and deletes whatever is still marked.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.TreeListView;
using DatabaseLibrary.Base;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Technologien.PositionenUndCollections;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using PPS.Konstanten;

namespace PPS.Fertigungsaufträge
{
    public partial class Fertigungsauftrag : ILockableDatensatz, ICustomizedRecord, IFertigungsauftrag
    {
        #region public methods 

        /// <summary>
        /// Löscht die Auftragsposition
        /// </summary>
        /// <param name="fap">die zu löschende Auftragsposition</param>
        /// <param name="message">boolean, ob Löschvorgang durch Messagebox noch mal bestätigt werden soll</param>
        /// <returns>wahr wenn erfolgreich, sonst falsch</returns>
        public bool PositionLöschen(FertigungsauftragPosition fap, bool message)
        {
            // The sub-order is looked up before any guard; the result decides further down whether
            // an assembly's own sub-order is deleted.
            var frag = GetUnterAuftrag(fap);
            // A new order returns false before the status check, so it never raises the status
            // exception.
            if (IsNew){
                return false;}
            // Only the statuses Erstellt and Ausgesteuert allow deletion. Any other status throws
            // an ApplicationException for the caller to handle, while later failures only return
            // false.
            if (Status != FertigungsauftragStatus.Erstellt && Status != FertigungsauftragStatus.Ausgesteuert)
            {
                throw new ApplicationException(Sprachtools.Translate("Es können nur Positionen von einem Auftrag mit dem Status 'Erstellt' oder 'Ausgesteuert' gelöscht werden!"));
            }
            // The main position is refused with an exception whatever the message flag is.
            if (fap.IstHauptPosition)
            {
                throw new ApplicationException(Sprachtools.Translate("Die Hauptposition kann nicht gelöscht werden!"));
            }
            var tp = fap.TechPosition;
            // A position with an outside service whose actual quantity is already positive is
            // blocked with a warning. Example: IstMenge.Wert 0 passes, 0.5 blocks. This check runs
            // only when message is true.
            if (message && fap.IstMenge != null && fap.IstMenge.Wert > 0M && tp.CanFremdleistung && tp.FLTechPos != null)
            {
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Die Fremdleistung kann nicht gelöscht werden, da für sie bereits ein Wareneingang vorhanden ist."), Sprachtools.Translate("Auftragsposition löschen"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }//end if
            // Answering No returns false before anything is changed; with message false there is
            // no question and deletion goes ahead.
            if (message && MessageBox.Show(ZephirBaseForm4.MainWindow,
                                           Sprachtools.Translate("Position '{0}' wirklich löschen?", fap.Bezeichnung), Sprachtools.Translate("Auftragsposition löschen"),
                                           MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return false;
            // An assembly with its own sub-order gets a second confirmation, and that sub-order is
            // deleted before the position itself.
            if (frag != null)
            {
                if (message && MessageBox.Show(ZephirBaseForm4.MainWindow,
                                               Sprachtools.Translate("Es existiert ein Unterauftrag zu dieser Baugruppe." + Environment.NewLine + "Soll dies gelöscht werden?"), Sprachtools.Translate("Unterauftrag löschen"),
                                               MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;

                DeleteUnteraufträge(frag, fap);
            }
            // A work step whose technology position has assemblies may have one sub-order per
            // Technologie child. A single confirmation covers all of them.
            if (fap.Typ == FAPositionsTyp.Arbeitsgang && fap.TechPosition.BaugruppenCollection.Count > 0)
            {
                if (message && MessageBox.Show(ZephirBaseForm4.MainWindow,
                                               Sprachtools.Translate("Es existieren Unteraufträge zu dieser Fertigungsauftragposition." + Environment.NewLine + "Sollen diese gelöscht werden?"), Sprachtools.Translate("Unteraufträge löschen"),
                                               MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;
                // frag is reused here. Only children for which GetUnterAuftrag returns non-null
                // are passed to DeleteUnteraufträge.
                foreach (FertigungsauftragPosition tmpfap in fap.UnterPositionen)
                {
                    if (tmpfap.Typ == FAPositionsTyp.Technologie)
                    {
                        frag = GetUnterAuftrag(tmpfap);
                        if (frag != null)
                            DeleteUnteraufträge(frag, tmpfap);
                    }
                }
            }
            // Logging and deletion share one try block, so an exception in either ends in a
            // notification and a false return. Sub-orders deleted above are not touched by the
            // catch.
            try
            {
                // für Abbuchungen und ungebuchtes Material darf natürlich kein Log geschrieben werden!
                if (fap.Typ == FAPositionsTyp.Arbeitsgang)
                {
                    // The entry holds the order number, the work-step number, the position number
                    // and the quoted description.
                    History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_ARBEITSGANGGEÄNDERT + " gelöscht AG: "
                        + fap.TechPosition.Arbeitsgang.ArbeitsgangNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                        + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                }
                else if (fap.Typ == FAPositionsTyp.Material)
                {
                    // Material is logged only when KomponentenID is 1; other material positions
                    // are deleted without a history entry.
                    if (fap.KomponentenID == 1)
                    {
                        History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_MATERIAL + " wurde gelöscht. Mat.Nr.: " + fap.KomponentenNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                            + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                    }
                }
                else if (fap.Typ == FAPositionsTyp.Technologie)
                {
                    // An assembly is logged only when it still has a technology position.
                    if (fap.TechPosition != null)
                    {
                        History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_BAUGRUPPE + " wurde gelöscht. Baugruppe-Nr.: " + fap.KomponentenNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                            + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                    }
                }
                else if (fap.Typ != FAPositionsTyp.Fremdleistung && fap.Typ != FAPositionsTyp.Meilenstein && fap.Typ != FAPositionsTyp.Textzeile)
                {
                    // Reached for every type not handled above except Fremdleistung, Meilenstein
                    // and Textzeile; those three are deleted without a history entry.
                    History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_RESSOURCE + " wurde gelöscht. Res.Nr.: " + fap.KomponentenNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                        + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                }
                // LöschenVorbereiten runs before Delete, and Save with the order ID and true then
                // persists the deletion.
                fap.LöschenVorbereiten();
                fap.Delete();
                fap.Save(ID, true);

                // The flag is assigned, not only set, so a deletion also resets it to false when
                // there is no vorkalkulation.
                TechnologieGeändertWarnung = (vorkalkulation != null);
            }
            catch (Exception ex)
            {
                // The exception is passed to ZephirEvents.Notification rather than rethrown, so
                // the caller sees only false.
                ZephirEvents.Notification(ex);
                return false;
            }
            // Nach dem Speichern müssen noch Ausgeplante- und Benötigte Mengen der Beistellungen/Entnahmen verrechnet werden.
            if (message) MengenVerrechnen(HauptPosition, NUR_POSITIONEN_SPEICHERN);
            // Reached only after a successful save. The MengenVerrechnen step above runs only when
            // message is true, so silent calls leave the quantities unrecalculated here.
            return true;
        }
        #region public methods PositionLöschen
        /// <summary>
        /// Löschen mehrerer Positionen aufeinmal
        /// </summary>
        /// <param name="tlvi">TreeListViewItem der aktuell ausgewählten Position</param>
        /// <param name="meldungen">Stringbuilder</param>
        /// <returns>false bei Fremdleistung oder Fehler</returns>
        public bool PositionLöschen(TreeListViewItem tlvi, ref StringBuilder meldungen)
        {
            // A null item returns false without adding anything to meldungen.
            if (tlvi == null) return false;

            // A node carrying a FremdleistungTechPos instead of a position cannot be deleted.
            // Unlike the rest of this overload, it shows a message box and then opens the parent's
            // position for editing as Fremdleistung.
            if (tlvi.Tag is FremdleistungTechPos)
            {
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Ein Fremdleistungsarbeitsgang benötigt einen Artikel. Deshalb darf dieser Artikel nicht gelöscht werden."),
                                Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The parent node's Tag is cast directly; a Tag of another type throws
                // InvalidCastException here, outside the try block.
                FertigungsauftragPosition oberPosition = (FertigungsauftragPosition)tlvi.Parent.Tag;
                PositionBearbeiten(oberPosition, FAPositionsTyp.Fremdleistung);
                return false;
            }
            // This overload runs no IsNew, status or main-position check and asks for no
            // confirmation.
            var fap = (FertigungsauftragPosition)tlvi.Tag;
            var tp = fap.TechPosition;
            // The goods-receipt block applies here unconditionally and is reported by appending to
            // meldungen instead of a message box.
            if (fap.IstMenge != null && fap.IstMenge.Wert > 0M && tp.CanFremdleistung && tp.FLTechPos != null)
            {
                // The prefix is the description, or the component number when the description is
                // the empty string.
                meldungen.Append((fap.Bezeichnung != "" ? fap.Bezeichnung : fap.KomponentenNummer)
                + Sprachtools.Translate("Die Fremdleistung kann nicht gelöscht werden, da für sie bereits ein Wareneingang vorhanden ist."));
                return false;
            }
            // Sub-orders are handled by type: a non-main assembly deletes its own sub-order, and a
            // work step with assemblies deletes those of its Technologie children. Both cases add
            // a note to meldungen.
            if (fap.Typ == FAPositionsTyp.Technologie && !fap.IstHauptPosition)
            {
                var frag = GetUnterAuftrag(fap);
                if (frag != null)
                {
                    DeleteUnteraufträge(frag, fap);
                    meldungen.Append((fap.Bezeichnung != "" ? fap.Bezeichnung : fap.KomponentenNummer) + ": \n\r" +
                        Sprachtools.Translate("Der zugehörige Unterauftrag {0} wurde gelöscht.\n\r", frag.VolleNummer));
                }
            }
            else if (fap.Typ == FAPositionsTyp.Arbeitsgang && fap.TechPosition.BaugruppenCollection.Count > 0)
            {
                foreach (FertigungsauftragPosition tmpfap in fap.UnterPositionen)
                {
                    if (tmpfap.Typ == FAPositionsTyp.Technologie)
                    {
                        Fertigungsauftrag tmpFrag = GetUnterAuftrag(tmpfap);
                        if (tmpFrag != null)
                        {
                            DeleteUnteraufträge(tmpFrag, tmpfap);
                        }
                    }
                }
                // The note sits outside the loop, so it is appended even when no child had a
                // sub-order.
                meldungen.Append((fap.Bezeichnung != "" ? fap.Bezeichnung : fap.KomponentenNummer) + ": \n\r" +
                Sprachtools.Translate("Die zugehörigen Unteraufträge wurden gelöscht.\n\r"));
            }
            // Failures during logging or deletion are appended to meldungen together with the
            // exception message and return false.
            try
            {
                if (fap.Typ == FAPositionsTyp.Arbeitsgang)
                {
                    History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_ARBEITSGANGGEÄNDERT + " gelöscht AG: " + fap.TechPosition.Arbeitsgang.ArbeitsgangNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                        + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                }
                else if (fap.Typ == FAPositionsTyp.Material)
                {
                    // Unlike the interactive overload, every material position is logged here,
                    // without the KomponentenID condition.
                    History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_MATERIAL + " wurde gelöscht. Mat.Nr.: " + fap.KomponentenNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                        + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                }
                else if (fap.Typ == FAPositionsTyp.Technologie)
                {
                    if (fap.TechPosition != null)
                    {
                        History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_BAUGRUPPE + " wurde gelöscht. Baugruppe-Nr.: " + fap.KomponentenNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                            + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                    }
                }
                else
                {
                    // Every other type, including Fremdleistung, Meilenstein and Textzeile, is
                    // logged here as a resource.
                    History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_RESSOURCE + " wurde gelöscht. Res.Nr.: " + fap.KomponentenNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                        + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                }

                // Same sequence as the interactive overload, but quantities are not offset
                // afterwards.
                fap.LöschenVorbereiten();
                fap.Delete();
                fap.Save(ID, true);
                // Overwrites the flag, so it becomes false when no vorkalkulation exists.
                TechnologieGeändertWarnung = (vorkalkulation != null);
            }
            catch (Exception ex)
            {
                meldungen.Append((fap.Bezeichnung != "" ? fap.Bezeichnung : fap.KomponentenNummer)
                + Sprachtools.Translate(" konnte nicht gelöscht:\n\r") + ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Löscht mehrere Positionen aufeinmal und entfernt auch lagerpflegeinfos in spezieller Mengenreihenfolge.
        /// </summary>
        /// <param name="tlvi">TreeListViewItem der aktuell ausgewählten Position</param>
        /// <param name="meldungen">Stringbuilder</param>
        /// <param name="pflegeWahl">einzuhaltende Lagerpflegereihenfolge nach Mengenanzahl</param>
        /// <returns>Erfolgsmeldung</returns>
        public bool PositionLöschen(TreeListViewItem tlvi, ref StringBuilder meldungen, bool pflegeWahl)
        {
            // The guards and sub-order handling match the previous overload; only the saving of a
            // deleted work step differs.
            if (tlvi == null) return false;

            if (tlvi.Tag is FremdleistungTechPos)
            {
                MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Ein Fremdleistungsarbeitsgang benötigt einen Artikel. Deshalb darf dieser Artikel nicht gelöscht werden."),
                                Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                FertigungsauftragPosition oberPosition = (FertigungsauftragPosition)tlvi.Parent.Tag;
                PositionBearbeiten(oberPosition, FAPositionsTyp.Fremdleistung);
                return false;
            }
            var fap = (FertigungsauftragPosition)tlvi.Tag;
            var tp = fap.TechPosition;
            if (fap.IstMenge != null && fap.IstMenge.Wert > 0M && tp.CanFremdleistung && tp.FLTechPos != null)
            {
                meldungen.Append((fap.Bezeichnung != "" ? fap.Bezeichnung : fap.KomponentenNummer)
                + Sprachtools.Translate("Die Fremdleistung kann nicht gelöscht werden, da für sie bereits ein Wareneingang vorhanden ist."));
                return false;
            }
            if (fap.Typ == FAPositionsTyp.Technologie && !fap.IstHauptPosition)
            {
                var frag = GetUnterAuftrag(fap);
                if (frag != null)
                {
                    DeleteUnteraufträge(frag, fap);
                    meldungen.Append((fap.Bezeichnung != "" ? fap.Bezeichnung : fap.KomponentenNummer) + ": \n\r" +
                        Sprachtools.Translate("Der zugehörige Unterauftrag {0} wurde gelöscht.\n\r", frag.VolleNummer));
                }
            }
            else if (fap.Typ == FAPositionsTyp.Arbeitsgang && fap.TechPosition.BaugruppenCollection.Count > 0)
            {
                foreach (FertigungsauftragPosition tmpfap in fap.UnterPositionen)
                {
                    if (tmpfap.Typ == FAPositionsTyp.Technologie)
                    {
                        Fertigungsauftrag tmpFrag = GetUnterAuftrag(tmpfap);
                        if (tmpFrag != null)
                        {
                            DeleteUnteraufträge(tmpFrag, tmpfap);
                        }
                    }
                }
                meldungen.Append((fap.Bezeichnung != "" ? fap.Bezeichnung : fap.KomponentenNummer) + ": \n\r" +
                Sprachtools.Translate("Die zugehörigen Unteraufträge wurden gelöscht.\n\r"));
            }
            try
            {

                if (fap.Typ == FAPositionsTyp.Arbeitsgang)
                {
                    // The text differs slightly from the other overloads in the separator before
                    // AG.
                    History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_ARBEITSGANGGEÄNDERT + " gelöscht -  AG: " + fap.TechPosition.Arbeitsgang.ArbeitsgangNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                        + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                }
                else if (fap.Typ == FAPositionsTyp.Material)
                {
                    History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_MATERIAL + " wurde gelöscht. Mat.Nr.: " + fap.KomponentenNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                        + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                }
                else if (fap.Typ == FAPositionsTyp.Technologie)
                {
                    if (fap.TechPosition != null)
                    {
                        History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_BAUGRUPPE + " wurde gelöscht. Baugruppe-Nr.: " + fap.KomponentenNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                            + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                    }
                }
                else
                {
                    History.SaveLogInfo(VolleNummer + "   " + FertigungsauftragKonstanten.PROPERTYNAME_EIGENLEISTUNG + " " + FertigungsauftragKonstanten.PROPERTYNAME_RESSOURCE + " wurde gelöscht. Res.Nr.: " + fap.KomponentenNummer + " Pos.Nr.: " + fap.PositionsNummer + " \""
                        + fap.Bezeichnung + "\"", this, HistoryTables.Fertigungsauftrag);
                }

                // Both steps run before the branch, so stock maintenance works on a position
                // already marked as deleted.
                fap.LöschenVorbereiten();
                fap.Delete();
                // Stock maintenance applies only to work steps for which NecessaryLagerPflege
                // reports a need for this order ID; everything else is saved with pflegeWahl.
                if (fap.Typ == FAPositionsTyp.Arbeitsgang && fap.NecessaryLagerPflege(ID))
                {
                    // The array gets two slots more than NbrSB4LagerPflege reports. Example: 3
                    // gives an array of 5. The result of GetLagerPflegeMeldungen is reassigned
                    // because it may return a different array.
                    int arraygröße = fap.NbrSB4LagerPflege();
                    arraygröße = arraygröße + 2;
                    StringBuilder[] strB = new StringBuilder[arraygröße];
                    strB = fap.GetLagerPflegeMeldungen(VolleNummer, strB, arraygröße, pflegeWahl);
                    // The messages are built first, then PrepareLagerPflegeArbeitsgang runs with
                    // the parent position's ID and pflegeWahl; fap.Save is not called in this
                    // branch.
                    fap.PrepareLagerPflegeArbeitsgang(ID, true, false, fap.OberPositionID, pflegeWahl);
                    // Only non-null builders longer than one character are written to history, so
                    // unused or nearly empty slots are skipped.
                    for (int i = 0; i < arraygröße; i++)
                        if (strB[i] != null && strB[i].Length > 1)
                            History.SaveLogInfo(strB[i].ToString(), this, HistoryTables.Fertigungsauftrag);
                }
                else fap.Save(ID, true, pflegeWahl);

                // Overwrites the flag, so it becomes false when no vorkalkulation exists.
                TechnologieGeändertWarnung = (vorkalkulation != null);
            }
            catch (Exception ex)
            {
                meldungen.Append((fap.Bezeichnung != "" ? fap.Bezeichnung : fap.KomponentenNummer)
                + Sprachtools.Translate(" konnte nicht gelöscht:\n\r") + ex.Message);
                return false;
            }
            return true;
        }
        #endregion public methods PositionLöschen


        /// <summary>
        /// Sichert die Auftragspositionen
        /// </summary>
        void PositionenSichern()
        {
            // Saving goes through HauptPosition with the order ID and the same true flag used by
            // the deletion paths.
            HauptPosition.Save(ID, true);
        }

        /// <summary>
        /// übernimmt die Daten aus der Technologie für alle Strukturen rekursiv
        /// </summary>
        /// <param name="fapParent"></param>
        void PositionenÜbernehmen(FertigungsauftragPosition fapParent)
        {
            // A null parent is rejected before any technology position is read.
            if (fapParent == null)
                throw new ArgumentNullException("oberPosition");
            // Each technology position either reuses an existing child or creates a new one, and
            // is then filled by PositionÜbernehmen.
            foreach (TechnologiePosition tp in Technologie.Positioncollection)
            {
                FertigungsauftragPosition fap = null;

                // Existing children are reused only when the parent is the main position, compared
                // by ID with the hauptPosition field.
                if (fapParent.ID == hauptPosition.ID)
                {
                    // A work-step child matches when its SynchronisierenMitTechPos equals the
                    // technology position's number; the first match wins because of the break.
                    foreach(FertigungsauftragPosition auftragspos in fapParent.UnterPositionen)
                        if (auftragspos.Typ == FAPositionsTyp.Arbeitsgang && auftragspos.SynchronisierenMitTechPos == tp.PositionsNummer)
                        {
                            // The matched child is linked to the technology position, and its sync
                            // marker is then cleared to 0.
                            fap = auftragspos;
                            fap.TechnologiePositionZuweisen(tp);
                            fap.SynchronisierenMitTechPos = 0;
                            break;
                        }
                }

                if (fap == null)
                {
                    // Without a match, a new position is built from this order, the technology
                    // position and the parent.
                    fap = new FertigungsauftragPosition(this, tp, fapParent);
                }
                // A fresh, empty Hashtable is passed, so on this path the deleted-material
                // branches in PositionÜbernehmen never match and marked children are deleted
                // without cached costs.
                PositionÜbernehmen(fap, new Hashtable());
            }//foreach(TechnologiePosition ...
            // The order is marked modified once, after all technology positions are processed.
            SetModified();
        }

        /// <summary>
        /// übernimmt die Daten aus der Technologie für alle Strukturen rekursiv
        /// </summary>
        /// <param name="fapParent"></param>
        /// <param name="gelöschteMatZuo"></param>
        void PositionÜbernehmen(FertigungsauftragPosition fapParent, Hashtable gelöschteMatZuo)
        {
            //es soll unter allen Übergeordneten nur noch übernommen werden
            //anschließend alle Rest zum löschen vormerken
            for (int k = fapParent.UnterPositionen.Count - 1; k >= 0; k--)
                ((FertigungsauftragPosition)fapParent.UnterPositionen[k]).ZumLöschenVormerken = true;

            // Children are taken over only when a technology position exists and is not an outside
            // service. Otherwise every child keeps its deletion mark and is deleted below.
            if (fapParent.TechPosition != null && !fapParent.TechPosition.CanFremdleistung)
            {
                // darf der Vorgang Fremdgefertigt werden, darf nur sein⁄ Name
                // und seine Beschreibung überschrieben werden
                int pos = 0;
                // pos is threaded through resources, material and assembly in that order; each
                // step receives the running value and returns the one the next step starts from.
                pos = UebernahmeRessourcen(pos, fapParent);

                // Existiert am Vorgang noch Material?
                pos = UebernahmeMaterial(pos, fapParent);

                // Existiert am Vorgang noch eine Baugruppe?
                pos = UebernahmeBaugruppe(pos, fapParent);
            }//if(fap.TechPosition != null && !fap.TechPosition.CanFremdleistung)

			//alle unteren Positionen, die nicht übernommen wurden und nicht von der techn. Position betroffen
			//sind löschen.
			for (int k = fapParent.UnterPositionen.Count - 1; k >= 0; k--)
			{
				// Walking from the last index keeps the remaining indexes valid if deleting
				// removes an entry from UnterPositionen.
				FertigungsauftragPosition fap = (FertigungsauftragPosition)fapParent.UnterPositionen[k];
				if (fap.ZumLöschenVormerken)
				{
					// For a marked child whose material assignment appears in the table, its
					// purchase price and assignment are cached on it before Delete.
					if (gelöschteMatZuo.ContainsKey(fap.TechPosMatZuordnungID))
					{
						var matzuo = (MatZuordnungBaseDaten)gelöschteMatZuo[fap.TechPosMatZuordnungID];
						fap.KostenCacheEKP = matzuo.EKP;
						fap.TechPosMatZuoCache = matzuo;
					}
					fap.Delete();
					// Saved with false, unlike the deletion paths, which pass true.
					fap.Save(ID, false);
				}
				else if (gelöschteMatZuo.ContainsKey(fap.TechPosMatZuordnungID))
				{
					//wurde die Materialzuordnung übernommen, muß die Entnahme wiederhergestellt werden, da sie evt.
					//ungültig geworden ist.
					fap.LagerentnahmeWiederherstellen();

				}
			}//for(FertigungsauftragPosition fap in fapParent.UnterPositionen)
		}

        /// <summary>
        /// Test ob der Datensatz noch einmal gelesen werden muss. 
        /// Auch werden Geänderte Filter neu geladen.
        /// </summary>
        /// <returns>Gibt true zurück wenn der Datensatz neu gelesen wer-
        /// den muss, sonst false. Beim ersten aufruf wird false zurück 
        /// gegeben.</returns>
        public bool QueryEditmode()
        {
            try
            {
                // When rowVersionInfo reports a newer version, the order is reloaded with
                // Load(true), and the technology is then checked as well.
                if (rowVersionInfo.QueryEditmode())
                {
                    Load(true);
                }

                if (Technologie != null)
                {
                    Technologie.QueryEditmode();
                }
                // Every path that does not throw returns false, even after a reload.
                return false;
            }
            catch (EditmodeFailedException ex)
            {
                // An EditmodeFailedException is turned into an ApplicationException that names the
                // editing user's full name.
                throw new ApplicationException(Sprachtools.Translate("Der Fertigungsauftrag kann nicht bearbeitet werden da " +
                "er bereits von {0} bearbeitet wird!", ex.User.VollName));
            }
        }


        /// <summary>
        /// Buchung abbrechen
        /// </summary>
        public void Reject()
        {
            // Clears both change flags and the cached sub-orders, then reloads only existing
            // orders; a new order keeps its in-memory positions.
            geaendert = false;
            techKopie = false;
            ResetUnteraufträge();
            if (!neu)
            {
                Load(true);
            }
        }

        /// <summary>
        /// Fertigungsauftrag neu laden
        /// </summary>
        public void Reload()
        {
            // Unlike Reject, this reloads without clearing the flags or the sub-order cache.
            Load(true);
        }

        /// <summary>
        /// setzt die Änderungen auf nicht geändert
        /// </summary>
        public void ResetModified()
        {
            // Only geaendert is cleared; techKopie and the cached sub-orders stay as they are.
            geaendert = false;
        }

        /// <summary>
        /// Löscht die bereits abgefragten Unteraufträge, damit es zu keinen Inkonsistenzen kommt
        /// zb. wenn die Technologie an einem Fertigungsauftrag geändert wird.
        /// </summary>
        public void ResetUnteraufträge()
        {
            // A null cache is left alone; RemoveRange from 0 over Count empties the list but keeps
            // the same instance.
            if (unterAufträge != null)
            {
                unterAufträge.RemoveRange(0, unterAufträge.Count);
            }
        }
        #endregion public methods 
    }
}
