/*
 * Holds the history part of the BDE correction dialog: it loads an editable copy of the order's
 * work-step history, fills the filter combo boxes and the report list from it, and writes changed
 * positions back to the database. FaHistoryLaden must run first, because MaskenLaden,
 * ListViewFüllen and FaHistorySpeichern all read kopieDerHistorie, which it replaces. The filter
 * combo boxes store their items in step with an ArrayList of IDs in their Tag, where index 0 is
 * always "Alle" with ID 0. On saving, every changed position's history is merged, split into
 * target quantity and Mehrarbeit, and stored in its own database transaction.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
 
using DatabaseLibrary;
using DatabaseLibrary.JSON;
using PPS.Fertigungsaufträge;
using PPS.Fertigungsaufträge.Enum;
using PPS.Planung.Technologien.Logging;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Base;

namespace PPS.Fertigungsaufträge.BDE
{
    /// <summary>
    /// Der BDE-Korrektur-Dialog wird zur Korrektur der AG-Historie genutzt.
    /// Auch die Report-Einträge (AFerHistRecord) werden ggf. korrigiert.
    /// </summary>
    public partial class BDEKorrekturDialog : ZephirDialog
    {
        /// <summary>
        /// Diese Funktion speicher alle Änderungen in der Fertigungsauftragshistorie. 
        /// Zuerst wird geschaut ob cbAusschussgrund sichtbar ist und wenn er sichtbar ist, werden OldAgCode mit newAgCode
        /// verglichen um zu sehen ob der AGCode geändert worden ist oder nicht.
        /// </summary>
        private bool FaHistorySpeichern()
        {
            // The scrap-reason ID found for the text box's code is compared with the ID held by
            // ucAktAusschuss; a difference means the user picked a different reason, and that
            // alone is enough to force a save.
            bool agcodeSame = AGIDfromDataBase(User.Current, tbAusschussgrund.Text) == this.ucAktAusschuss.AusschussgrundID;
            // Nothing is saved, and the method returns false, only when the history copy is
            // unchanged and either no reason combo box is shown or the reason is unchanged.
            if (this.kopieDerHistorie == null || !this.kopieDerHistorie.IsModified)
            {
                if (!this.cbAusschussgrund.Visible || agcodeSame)
                {
                    return false;
                }
            }
            foreach (CachedFAP pos in kopieDerHistorie.Positionen)
            {
                // A changed scrap reason marks every position as needing a save, not only the ones
                // edited in the copy.
                if (pos.Modified || (this.cbAusschussgrund.Visible && !agcodeSame))
                {
                    FertigungsauftragPosition fap = pos.FertigungsauftragPosition;
                    fap.SetModified();

                    // Logging errors are swallowed so that a failed log entry never stops the
                    // quantities from being saved.
                    try
                    {
                        DatabaseLibrary.Base.IDatensatz datensatz = auftrag;
                        string luft = this.auftrag.VolleNummer + "   " + Sprachtools.Translate("BDE-Korrektur, Arbeitsgang {0}", new object[]
                        {
                                fap.ToString()
                        });
                        History.SaveLogInfo(luft, datensatz, HistoryTables.Fertigungsauftrag);
                    }
                    catch { }

                    // The edited totals from the cached position are copied onto the real
                    // position; the actual quantity is left unchanged for external production
                    // (Fremdfertigung).
                    fap.Mehrarbeit = pos.Mehrarbeit;
                    if (!pos.IstFremdfertigung)
                        fap.IstMenge = pos.IstMenge;
                    fap.Nacharbeit = pos.Nacharbeit;
                    fap.AusschussKorrigieren(pos.Ausschuss);
                    fap.IstZeit = pos.IstZeit;
                    fap.IstZeitMaschine = pos.IstZeitMaschine;
                    fap.RüstzeitIst = pos.RüstzeitIst;

                    // Arbeitsgangs-History konsistent prüfen und berichtigen
                    ArrayList hist = new ArrayList();
                    // hist collects the entries that stay in the position's history, and delList
                    // collects the ones that are deleted from the database; virtual entries go
                    // into neither list.
                    ArrayList delList = new ArrayList();
                    // aktIstMenge is the running actual quantity over the history in list order,
                    // so that each report can be checked against the target quantity.
                    WertEinheit aktIstMenge = new WertEinheit(0, fap.IstMenge.AktEinheit);
                    LaufendeSummen summenSpeicher = new LaufendeSummen(fap.IstMenge.AktEinheit);

                    for (int i = 0; i < pos.History.Count; i++)
                    {
                        FertigungsauftragHistory aktHistory = (FertigungsauftragHistory)pos.History[i];

                        // Entries with value zero are dropped, and this includes entries emptied
                        // by a merge earlier in this loop.
                        if (aktHistory.Wert.Wert == 0)
                            aktHistory.MarkedAsDeleted = true;

                        if (aktHistory.IstVirtuell)
                            continue;

                        if (aktHistory.MarkedAsDeleted)
                        {
                            delList.Add(aktHistory);
                            continue;
                        }


                        // ggf. Einträge gleichen Typs zusammenfassen

                        for (int j = i + 1; j < pos.History.Count; j++)
                        {
                            FertigungsauftragHistory nextHistory = (FertigungsauftragHistory)pos.History[j];
                            // Nur am gleichen Tag zusammenfassen

                            if (nextHistory.EingetragenAm == null || aktHistory.EingetragenAm == null || nextHistory.EingetragenAm.Date != aktHistory.EingetragenAm.Date)
                                break;
                            if (nextHistory.MarkedAsDeleted)
                                continue;

                            if (nextHistory.Status == aktHistory.Status
                                && nextHistory.ArbeitskraftID == aktHistory.ArbeitskraftID
                                && nextHistory.MaschinenID == aktHistory.MaschinenID
                                && nextHistory.Wert.AktEinheit.Kategorie == aktHistory.Wert.AktEinheit.Kategorie)
                            {
                                aktHistory.Wert = aktHistory.Wert + nextHistory.Wert;
                                nextHistory.Wert.Wert = 0;
                            }
                        }

                        // Reports are split at the target quantity; any amount above it is booked
                        // as Mehrarbeit.
                        if (aktHistory.Status == ArbeitsgangStatus.Zurückgemeldet)
                        {
                            if (pos.IstFremdfertigung)
                            {
                                // Bei Fremdfertigung ist alles Mehrarbeit
                                aktHistory.Status = ArbeitsgangStatus.Mehrarbeit;

                                summenSpeicher.UpdateFertigungsauftragHistory(aktHistory);
                                hist.Add(aktHistory);
                                continue;
                            }

                            // Alle unbearbeitet FTs gleichen Tages in dieser Einheit suchen
                            for (int j = i + 1; j < pos.History.Count; j++)
                            {
                                FertigungsauftragHistory ungearbFT = (FertigungsauftragHistory)pos.History[j];
                                if (aktHistory.EingetragenAm == null || ungearbFT.EingetragenAm == null || ungearbFT.EingetragenAm.Date != aktHistory.EingetragenAm.Date)
                                    break;
                                if (ungearbFT.Status != ArbeitsgangStatus.Ausschuss || ungearbFT.MarkedAsDeleted)
                                    continue;

                                if (ungearbFT.BeiBerechnungIgnorieren)
                                    break; // bereits bearbeitet

                                // Unbearbeiteten Ausschusseintrag ignorieren !!
                                ungearbFT.BeiBerechnungIgnorieren = true;
                                aktIstMenge -= ungearbFT.Wert;
                            }


                            FertigungsauftragHistory newFTMehr = null;
                            WertEinheit alterIstWert = aktIstMenge;
                            aktIstMenge += aktHistory.Wert;
                            // alterIstWert is the quantity before this report. Example with target
                            // 100: at 80 plus a report of 30 the total is 110, so the report keeps
                            // 20 and a new Mehrarbeit entry of 10 is created. At 100 or more the
                            // whole report becomes Mehrarbeit.
                            if (alterIstWert >= fap.SollMenge)
                            {
                                // alles Mehrarbeit
                                aktHistory.Status = ArbeitsgangStatus.Mehrarbeit;
                            }
                            else if (aktIstMenge > fap.SollMenge)
                            {
                                // Teile als Mehrarbeit buchen
                                WertEinheit mehr = aktIstMenge - fap.SollMenge;
                                aktHistory.Wert = aktHistory.Wert - mehr;
                                // The split-off entry copies worker, machine, pool size, BDE flag,
                                // names, date and target quantity, so it shows and groups like the
                                // report it came from.
                                newFTMehr = new FertigungsauftragHistory(aktHistory.FapID, aktHistory.ArbeitskraftID, aktHistory.MaschinenID,
                                    ArbeitsgangStatus.Mehrarbeit, mehr, aktHistory.PoolGröße, aktHistory.BDEEingabe);
                                newFTMehr.ArbeitskraftName = aktHistory.ArbeitskraftName;
                                newFTMehr.Maschinenbezeichung = aktHistory.Maschinenbezeichung;
                                newFTMehr.EingetragenAm = aktHistory.EingetragenAm;
                                newFTMehr.Sollmenge = aktHistory.Sollmenge;
                            }

                            summenSpeicher.UpdateFertigungsauftragHistory(aktHistory);
                            hist.Add(aktHistory);
                            if (newFTMehr != null)
                            {
                                summenSpeicher.UpdateFertigungsauftragHistory(newFTMehr);
                                hist.Add(newFTMehr);
                            }
                        }
                        else if (aktHistory.Status == ArbeitsgangStatus.Ausschuss)
                        {
                            // Scrap is taken off the running quantity only if no earlier report of
                            // the same day has already done so.
                            if (!aktHistory.BeiBerechnungIgnorieren) // wurde bei Zurückmeldung schon verrechnet
                            {
                                aktIstMenge -= aktHistory.Wert;
                                summenSpeicher.UpdateFertigungsauftragHistory(aktHistory);
                            }
                            // When the text box and the combo box show different reason codes,
                            // only the entry selected in the dialog (this.aktHistory, not the loop
                            // variable of the same name) has its reason replaced, and only if its
                            // current code and its worker match.
                            if (this.tbAusschussgrund.Text != this.cbAusschussgrund.Text)
                            {
                                if (this.tbAusschussgrund.Text == AGaCodefromDataBase(User.Current, aktHistory.AusschussgrundID) && this.aktHistory.ArbeitskraftID == aktHistory.ArbeitskraftID && aktHistory.ID == this.aktHistory.ID)
                                {
                                    aktHistory.AusschussgrundID = AGIDfromDataBase(User.Current, cbAusschussgrund.Text);
                                    summenSpeicher.UpdateFertigungsauftragHistory(aktHistory);
                                }
                            }
                            else
                            {
                                // The selected scrap entry updates the running totals only when
                                // its value differs from the scrap figure in the dialog; any other
                                // scrap entry has its Nacharbeit and Mehrarbeit parts set to zero.
                                if (this.aktHistory != null && aktHistory.Wert != this.aktHistory.Ausschuss && aktHistory.ID == this.aktHistory.ID)
                                {
                                    summenSpeicher.UpdateFertigungsauftragHistory(aktHistory);
                                }
                                else
                                {
                                    aktHistory.Nacharbeit.Wert = 0;
                                    aktHistory.Mehrarbeit.Wert = 0;
                                }
                            }
                            hist.Add(aktHistory);
                        }
                        else
                        {
                            summenSpeicher.UpdateFertigungsauftragHistory(aktHistory);
                            hist.Add(aktHistory);
                        }
                        // The flag only marks entries during this one pass, so it is cleared
                        // before the entry is stored and does not affect later loads.
                        aktHistory.BeiBerechnungIgnorieren = false;
                    }

                    // Datenbankinteraktion starten

                    User.Current.Datenbankverbindung.BeginTransaction();
                    try
                    {
                        // Summen berichtigen
                        fap.History = hist;

                        // Deletions are done before the remaining and new entries are updated, and
                        // the quantities of the position are stored after that.
                        FertigungsauftragPosition hp = auftrag.HauptPosition;

                        foreach (FertigungsauftragHistory f in delList)
                            f.Delete();

                        foreach (FertigungsauftragHistory f in hist)
                        {
                            f.Update();
                        }

                        fap.SaveMengen();

                        // ggf. auch HFAP berichtigen
                        if (fap == auftrag.LetztePosition)
                        {
                            hp.IstMenge = fap.IstMenge;
                            hp.IstMenge.ConvertTo(hp.SollMenge.AktEinheit);
                            hp.Mehrarbeit = fap.Mehrarbeit;
                            hp.Mehrarbeit.ConvertTo(hp.SollMenge.AktEinheit);
                            hp.Ausschuss = fap.Ausschuss;
                            hp.Ausschuss.ConvertTo(hp.SollMenge.AktEinheit);
                            hp.Nacharbeit = fap.Nacharbeit;
                            hp.Nacharbeit.ConvertTo(hp.SollMenge.AktEinheit);
                            hp.KorrigiereIstUndMehrMenge();
                            hp.SetModified();
                            hp.SaveMengen();
                        }

                        User.Current.Datenbankverbindung.Commit();
                    }
                    catch (ApplicationException ex)
                    {
                        User.Current.Datenbankverbindung.Rollback();
                        MessageBox.Show(this, Sprachtools.Translate("Beim Speichern ist ein Fehler aufgetreten.\r\n{0}", ex.Message), Sprachtools.Translate("BDE-Korrektur"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        this.bdeKorrekturIsDone = false;
                        return false;
                    }
                }
            }
            // Reached after every position that needed saving was stored; the caller can then
            // treat the correction as done.
            this.bdeKorrekturIsDone = true;
            return true;
        }



        /// <summary>
        /// Die Historie aller AGs des Auftrags wird in kopieDerHistorie geladen.
        /// Auch der originale AG-Index bleibt erhalten.
        /// </summary>
        void FaHistoryLaden()
        {
            // isLoading stays set while the copy is built and corrected, so event handlers can
            // tell loading apart from user edits.
            isLoading = true;

            ArrayList fapArray = new ArrayList();
            // The selected position and entry are reset as well, because they refer to the old
            // copy.
            kopieDerHistorie = null;
            aktCachedFap = null;
            aktHistory = null;
            if (auftrag != null)
            {
                kopieDerHistorie = new CachedFA(auftrag);
                foreach (CachedFAP cachedFAP in kopieDerHistorie.Positionen)
                {
                    // Only positions whose BDE history does not agree with their totals are
                    // offered for automatic correction.
                    if (!cachedFAP.BDEHistoryStimmt)
                    {
                        fapArray.Add(cachedFAP);
                    }
                }
            }

            if (fapArray.Count > 0)
            {
                // The dialog is shown modally to the owner of this form; only the positions it
                // returns in ZuKorrigierendeFAP are corrected, and if there are none the copy
                // stays as loaded.
                using (BDEKorrekturArbeitsgangAutoKorrekturDialog hftmpDialog = new BDEKorrekturArbeitsgangAutoKorrekturDialog(fapArray))
                {
                    hftmpDialog.ShowDialog(base.Owner);
                    foreach (CachedFAP cachedFAP in hftmpDialog.ZuKorrigierendeFAP)
                    {
                        cachedFAP.HistoryAutoKorrektur();
                    }
                }
            }
            isLoading = false;
        }

        /// <summary>
        /// Searches the work-step combo box for the position with this ID; the leading "Alle"
        /// string fails the type check, and an empty string is returned if no position matches or
        /// an error occurs.
        /// </summary>
        string GetArbeitsgangPosition(int fapID)
        {
            try
            {
                foreach (object o in cobArbeitsgang.Items)
                {
                    if (o is FertigungsauftragPosition && ((FertigungsauftragPosition)o).ID == fapID)
                    {
                        return ((FertigungsauftragPosition)o).PositionsNummerText;
                    }
                }
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Same lookup as GetArbeitsgangPosition, but returns the position's designation.
        /// </summary>
        string GetArbeitsgangName(int fapID)
        {
            try
            {
                foreach (object o in cobArbeitsgang.Items)
                {
                    if (o is FertigungsauftragPosition && ((FertigungsauftragPosition)o).ID == fapID)
                    {
                        return ((FertigungsauftragPosition)o).Bezeichnung;
                    }
                }
            }
            catch { }
            return "";
        }

        /// <summary>
        /// Die Masken werden an die Daten angepasst.
        /// </summary>
        private void MaskenLaden(bool listViewAktualisieren)
        {
            var aktivenISO = User.Current.ISO639_2B;
            // The order can be changed only when the dialog allows a free choice of order.
            ucAuftrag.Protected = !faAuswahlMöglich;

            if (listViewAktualisieren)
            {
                lvMeldungen.Items.Clear();
            }

            // Each filter starts with "Alle" at index 0, and its Tag list starts with ID 0 at the
            // same index; later inserts keep both lists at the same positions.
            cobArbeitsgang.Items.Clear();
            cobArbeitsgang.Items.Add(Sprachtools.Translate("Alle"));
            cobArbeitsgang.Tag = new ArrayList();
            ((ArrayList)cobArbeitsgang.Tag).Add(0);

            cobBearbeiter.Items.Clear();
            cobBearbeiter.Items.Add(Sprachtools.Translate("Alle"));
            cobBearbeiter.Tag = new ArrayList();
            ((ArrayList)cobBearbeiter.Tag).Add(0);

            cobMaschine.Items.Clear();
            cobMaschine.Items.Add(Sprachtools.Translate("Alle"));
            cobMaschine.Tag = new ArrayList();
            ((ArrayList)cobMaschine.Tag).Add(0);

            cobArt.Items.Clear();
            cobArt.Items.Add(Sprachtools.Translate("Alle"));


            if (auftrag != null)
            {
                bool existsFTimeEntry = false;
                bool existsMaEntry = false;
                bool existsFokEntry = false;
                bool existsNarbeitEntry = false;
                bool existsAusschussEntry = false;

                foreach (FertigungsauftragPosition fap in auftrag.GetAllePositionen())
                {
                    // Only work-step positions that have Eigenleistung appear in the filter.
                    if (fap.Typ == FAPositionsTyp.Arbeitsgang && fap.TechPosition.Arbeitsgang.Eigenleistung != null) // Anzeige für Mitarbeiter
                    {
                        // Vor der ersten Position einsortieren, die nicht kleiner ist als die FAP
                        GenericFertigungsauftragPositionComparer fav = new GenericFertigungsauftragPositionComparer();
                        // Insertion sort: the position is placed before the first entry that it
                        // compares lower than, or at the end if there is none.
                        int i = 1;
                        for (i = 1; i < cobArbeitsgang.Items.Count; ++i)
                        {
                            if (fav.Compare(fap, (FertigungsauftragPosition)cobArbeitsgang.Items[i]) < 0)
                                break;
                        }
                        cobArbeitsgang.Items.Insert(i, fap);
                        ((ArrayList)cobArbeitsgang.Tag).Insert(i, fap.ID);
                    }
                }

                foreach (FertigungsauftragHistory Tfah in kopieDerHistorie.History)
                {
                    if (Tfah.MarkedAsDeleted)
                    {
                        continue;
                    }

                    if (Tfah.IstPersonaleintrag)
                    {
                        // The flag is true while the worker's ID is not yet in the list; an ID of
                        // 0 matches the "Alle" slot and is never added.
                        bool existsArbeitkraftID = true;
                        foreach (int id in (ArrayList)cobBearbeiter.Tag)
                        {
                            if (id == Tfah.ArbeitskraftID)
                            {
                                existsArbeitkraftID = false;
                                break;
                            }
                        }

                        if (existsArbeitkraftID)
                        {
                            int i = 1;
                            // Workers are added in alphabetical order by name using
                            // String.Compare, starting after "Alle".
                            for (i = 1; i < ((ArrayList)cobBearbeiter.Tag).Count; ++i)
                            {
                                if (String.Compare((string)cobBearbeiter.Items[i], Tfah.ArbeitskraftName) > 0)
                                    break;
                            }
                            cobBearbeiter.Items.Insert(i, Tfah.ArbeitskraftName);
                            ((ArrayList)cobBearbeiter.Tag).Insert(i, Tfah.ArbeitskraftID);
                        }
                    }
                    // Machines are de-duplicated by ID like workers; the shown text is the ZJson
                    // rendering of the designation for the user's ISO639_2B language.
                    if (Tfah.IstMaschineneintrag)
                    {
                        bool exists = true;
                        foreach (int id in (ArrayList)cobMaschine.Tag)
                        {
                            if (id == Tfah.MaschinenID)
                            {
                                exists = false;
                                break;
                            }
                        }

                        if (exists)
                        {
                            int i = 1;
                            for (i = 1; i < ((ArrayList)cobMaschine.Tag).Count; ++i)
                            {
                                if (String.Compare((string)cobMaschine.Items[i], Tfah.Maschinenbezeichung) > 0)
                                    break;
                            }
                            cobMaschine.Items.Insert(i, new ZJson(aktivenISO, Tfah.Maschinenbezeichung).ToString());
                            ((ArrayList)cobMaschine.Tag).Insert(i, Tfah.MaschinenID);
                        }
                    }

                    // Records which entry kinds exist, so the kind filter lists only kinds that
                    // occur in the history.
                    if (Tfah.Status == ArbeitsgangStatus.Zurückgemeldet)
                    {
                        existsMaEntry = true;
                    }
                    else if (Tfah.Status == ArbeitsgangStatus.Nacharbeit)
                    {
                        existsNarbeitEntry = true;
                    }
                    else if (Tfah.Status == ArbeitsgangStatus.Ausschuss)
                    {
                        existsAusschussEntry = true;
                    }

                    else if (Tfah.Status == ArbeitsgangStatus.Zeiterfassung)
                    {
                        existsFTimeEntry = true;
                    }
                    else if (Tfah.Status == ArbeitsgangStatus.Rüstzeit)
                    {
                        existsFokEntry = true;
                    }

                }

                if (existsFokEntry)
                    cobArt.Items.Add(ArbeitsgangStatus.Rüstzeit);
                if (existsFTimeEntry)
                    cobArt.Items.Add(ArbeitsgangStatus.Zeiterfassung);

                if (existsMaEntry)
                    cobArt.Items.Add(ArbeitsgangStatus.Zurückgemeldet);
                if (existsAusschussEntry)
                    cobArt.Items.Add(ArbeitsgangStatus.Ausschuss);
                if (existsNarbeitEntry)
                    cobArt.Items.Add(ArbeitsgangStatus.Nacharbeit);

                // The group filters appear only when at least one kind in their group exists:
                // quantity reports for nurPositionen, setup and time entries for nurZeiten.
                if (existsMaEntry || existsAusschussEntry || existsNarbeitEntry)
                    cobArt.Items.Add(ArbeitsgangStatus.nurPositionen);

                if (existsFokEntry || existsFTimeEntry)
                    cobArt.Items.Add(ArbeitsgangStatus.nurZeiten);

                
                if (listViewAktualisieren)
                  ListViewFüllen();

            }
        }

        /// <summary>
        /// Die ListView wird mit Inhalt gefüllt. Filterfunktionen wirken.
        /// </summary>
        private void ListViewFüllen()
        {
            // Without a loaded copy there is nothing to show, and the list keeps its items.
            if (kopieDerHistorie == null)
                return;
            lvMeldungen.SuspendLayout();
            ArrayList fah;

            // Index 0 ("Alle") shows the history of all positions; otherwise only the history of
            // the selected position is shown.
            int lwFapId = cobArbeitsgang.SelectedIndex > 0 ? ((FertigungsauftragPosition)cobArbeitsgang.SelectedItem).ID : 0;
            if (lwFapId == 0)
            {
                fah = this.kopieDerHistorie.History;
            }
            else
            {
                fah = this.kopieDerHistorie.GetLwFap(lwFapId).History;
            }


            ArrayList filterFah;
            // Filtering builds a new list only when a filter other than "Alle" is chosen;
            // otherwise the history list is used as it is.
            if (cobArt.SelectedIndex > 0 || cobBearbeiter.SelectedIndex > 0 || cobMaschine.SelectedIndex > 0)
            {
                // Workers are matched by name, and machines by the same localized text the combo
                // box shows, not by ID.
                string filterVonMi = cobBearbeiter.SelectedIndex > 0 ? (string)cobBearbeiter.SelectedItem : "";
                string filterMaschine = cobMaschine.SelectedIndex > 0 ? (string)cobMaschine.SelectedItem : "";
                ArbeitsgangStatus filterStatus = cobArt.SelectedIndex > 0 ? (ArbeitsgangStatus)cobArt.SelectedItem : null;
                ArbeitsgangStatus statusAlt = filterStatus == ArbeitsgangStatus.BearbeitungBeendet ? ArbeitsgangStatus.Zeiterfassung : null;
                // statusAlt lets a selected Rüstende filter also match Rüstzeit entries.
                statusAlt = filterStatus == ArbeitsgangStatus.Rüstende ? ArbeitsgangStatus.Rüstzeit : null;

                filterFah = new ArrayList();
                foreach (FertigungsauftragHistory f in fah)
                {
                    if (filterVonMi != "" && filterVonMi != f.ArbeitskraftName)
                        continue;
                    if (filterMaschine != "" && filterMaschine != new ZJson(User.Current.ISO639_2B, f.Maschinenbezeichung).ToString())
                        continue;

                    // An entry is skipped only if its status differs from the filter, differs from
                    // statusAlt, and is not covered by a chosen group filter. Example: with
                    // nurZeiten selected, a Zeiterfassung entry fails the third clause and is
                    // kept.
                    if (filterStatus != null && filterStatus != f.Status && (statusAlt == null || statusAlt != f.Status)
                        && (filterStatus != ArbeitsgangStatus.nurZeiten || (f.Status != ArbeitsgangStatus.Rüstzeit && f.Status != ArbeitsgangStatus.Zeiterfassung))
                        && (filterStatus != ArbeitsgangStatus.nurPositionen || (f.Status != ArbeitsgangStatus.Zurückgemeldet && f.Status != ArbeitsgangStatus.Ausschuss && f.Status != ArbeitsgangStatus.Nacharbeit))
                        )
                    {
                        continue;
                    }
                    filterFah.Add(f);
                }
            }
            else
                filterFah = fah;

            lvMeldungen.Items.Clear();
            foreach (FertigungsauftragHistory f in filterFah)
                this.AddListViewItem(f);
            // Sorting runs after all items are added, with the list's layout still suspended.
            lvMeldungen.SortBy();
            lvMeldungen.ResumeLayout();
        }

        private void AddListViewItem(FertigungsauftragHistory fah)
        {
            // Deleted entries stay in the history until saving but are never shown.
            if (fah.MarkedAsDeleted)
                return;

            // The item is created with one empty cell per column, so every column index below can
            // be written directly.
            ListViewItem lvItem = new ListViewItem(new string[lvMeldungen.Columns.Count]);
            // The history entry is kept in Tag, so WertInListViewAktualisieren and the selection
            // code can get it back from the list row.
            lvItem.Tag = fah;
            lvItem.SubItems[chPosition.Index].Text = GetArbeitsgangPosition(fah.FapID);
            lvItem.SubItems[chArbeitsgang.Index].Text = GetArbeitsgangName(fah.FapID);
            lvItem.SubItems[chMitarbeiter.Index].Text = fah.ArbeitskraftName;
            lvItem.SubItems[chMaschine.Index].Text = new ZJson(User.Current.ISO639_2B, fah.Maschinenbezeichung).GetString();
            lvItem.SubItems[chArt.Index].Text = fah.Status.ToString();
            lvItem.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(fah.Wert.Wert);
            lvItem.SubItems[chBDE.Index].Text = fah.BDEEingabe ? Sprachtools.Translate("manuell") : Sprachtools.Translate("autom.");
            if (fah.AusschussgrundID != 0)
            {
                string[] arr = new string[2];
                // The returned array holds the scrap-reason code at index 0 and its
                // language-specific designation at index 1.
                arr = fah.AuschussgrundDatenLaden(fah.AusschussgrundID);
                lvItem.SubItems[chAGCode.Index].Text = arr[0];
                lvItem.SubItems[chAGSprachVarBez.Index].Text = arr[1];
            }
            else
            {
                lvItem.SubItems[chAGCode.Index].Text = "";
            }

            // Virtual entries have no date, and in the BDE column they show "Bestellung" instead
            // of manual or automatic.
            if (fah.IstVirtuell)
            {
                lvItem.SubItems[chDatum.Index].Text = "";
                lvItem.SubItems[chBDE.Index].Text = Sprachtools.Translate("Bestellung");
            }
            else if (fah.EingetragenAm != null)
                lvItem.SubItems[chDatum.Index].Text = fah.EingetragenAm.Date.ToString();

            lvMeldungen.Items.Add(lvItem);
            // Unsaved entries are shown in blue, or in gray if virtual; entries already stored use
            // the normal text color.
            if (fah.IsNew)
                lvItem.ForeColor = fah.IstVirtuell ? Color.Gray : Color.Blue;
            else
                lvItem.ForeColor = System.Drawing.SystemColors.ControlText;
        }

        /// <summary>
        /// Updates only the quantity column of the existing rows from their Tag entries, without
        /// filtering or sorting again, for example after a value was edited.
        /// </summary>
        private void WertInListViewAktualisieren()
        {
            foreach (ListViewItem lvItem in lvMeldungen.Items)
            {
                lvItem.SubItems[chMenge.Index].Text = Format.NKSMinAnzeige(((FertigungsauftragHistory)lvItem.Tag).Wert.Wert);
            }
        }
    }
}
