/*
 * Completes work steps of a production order position and books goods back into stock, either as a
 * finished product or as returned material. The two completion methods end running time
 * recordings, run the device-side (BDE) booking inside a transaction on the position's connection
 * and, when that booking succeeds or the user confirms, set the actual quantity and status and
 * save them. Einlagern sends the main position of the order to ProduktEinlagern and every other
 * position to Materialrückgabe. Materialrückgabe spreads the returned quantity over the stock
 * objects that the order's material slip shows as withdrawn, booking each share as a negative
 * withdrawal. ProduktEinlagern records the receipt, derives a cost price from the pre-calculation
 * tiers, books the stock, reduces the produced stock planning and may set the inventory value;
 * both booking methods do nothing when the Kardex setup matches the position's storage place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge.BDE;
using PPS.Fertigungsaufträge.Enum;
using PPS.Fertigungsaufträge.Kalkulation;
using PPS.Fertigungsaufträge.Lagerverwaltung;
using PPS.Planung.Technologien;
using PPS.Planung.Technologien.Kalkulation;
using PPS.Planung.Technologien.Logging;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WaWi;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Artikel.Serials;
using WaWi.Geschäftspartner;
using WaWi.ImportExport.Kardex;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.ZephirEinrichtung;
using WindowsControlLibrary.ZephirEinrichtung.ImportExport;

namespace PPS.Fertigungsaufträge
{
    /// <summary>
    /// Summary description for FertigungsauftragPosition.
    /// </summary>
    public partial class FertigungsauftragPosition : ILockableDatensatz, IDatabaseRow, IFertigungsauftragPosition, IFertigungsauftragPositionLight, IFertigungsauftragPositionWCL
    {
        #region Methoden
        /// <summary>
        /// Completes the step with a reported quantity. If überschrieben is true, menge replaces
        /// the actual quantity and scrap is reset; otherwise menge is added to it. Time recordings
        /// are ended and edit mode is entered first; the finally block always leaves edit mode.
        /// This holds even on the early return after a declined prompt, and there it also runs the
        /// last-step check.
        /// </summary>
        public void FertigstellenMitRestriktiv(bool überschrieben, WertEinheit menge)
        {
            try
            {
                // Runs before edit mode is entered, so open time bookings for this step are closed
                // even if completion is later refused.
                Zeiterfassung.ZeiterfassungenBeenden(this);
                this.QueryEditmode();
                // Set to true whenever the booking is refused or the user declines. In that case
                // none of the quantity or status changes below are applied.
                bool restriktivverhindert = false;
                // Dem geräteseitigen BDE-Abschluss wird nun auch dann Vorrang vor dem Manuellen eingräumt, wenn er ein Fehlschlag ist. Das passiert z.b. wenn es keinen
                // Lagerbestand gibt und somit nichts entnommen werden kann. Tritt diese Fall ein, wird der DB-Zugriff auf die tatsächlich gemeldete Menge reduziert. Die bleibt
                // gespeichert, der Rest des BDE Abschlussvorgangs entfällt aber.
                if (this.MengeEF.Wert != 0M)
                {
                    try
                    {
                        // abschließen and AutoAuslagernBeiBDE must run in one transaction, so that
                        // a refused withdrawal rolls back the completion booking together with it.
                        this.dbConn.BeginTransaction();
                        this.abschließen(überschrieben, menge);
                        // AutoAuslagernBeiBDE returning false means the withdrawal was refused. If
                        // it throws instead, restriktivverhindert keeps its earlier false, and
                        // after a Yes in the catch the step is completed without any material
                        // withdrawal.
                        restriktivverhindert = !this.AutoAuslagernBeiBDE(menge, false, true);
                        if (restriktivverhindert)
                        {
                            this.dbConn.Rollback();
                        }
                        else
                        {
                            this.dbConn.Commit();
                        }
                    }
                    catch
                    {
                        // Any exception from the transaction lands here, not only stock shortages.
                        // After the rollback the user decides whether to complete without
                        // withdrawing material.
                        this.dbConn.Rollback();
                        if (MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Soll der Arbeitsgang \"{0}\" ohne Materialentnahme abgeschlossen werden?", this.bezeichnung), Sprachtools.Translate("Materialbestand zu niedrig"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        {
                            // Leaving here still runs the finally block, so edit mode is left and
                            // the last-step prompt can appear.
                            return;
                        }
                    }
                }
                else if (MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Soll die Fremdleistung \"{0}\" wirklich ohne eine erfolgte Bestellung bzw. Wareneingang abgeschlossen werden?\r\nDanach ist die Zuweisung eines Fremdleisteranbieters nicht mehr möglich.", this.bezeichnung), Sprachtools.Translate("Fremdleistung abschließen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // This branch is reached only when MengeEF.Wert is zero: completion then needs
                    // explicit confirmation, and a No blocks it just like a refused booking.
                    restriktivverhindert = false;
                }
                else
                {
                    restriktivverhindert = true;
                }
                if (restriktivverhindert)
                {
                    // After a rollback, history entries added in memory may no longer match the
                    // stored records. Only entries whose ID appears in the list GetFahIDs returns
                    // for this position are kept.
                    SortedList<int, int> sIDList = FertigungsauftragHistory.GetFahIDs(this.ID);
                    // Walking backwards lets RemoveAt drop entries without shifting the indices
                    // still to be visited.
                    for (int index = this.history.Count - 1; index >= 0; --index)
                    {
                        if (!sIDList.ContainsKey(((FertigungsauftragHistory)this.history[index]).ID))
                        {
                            this.history.RemoveAt(index);
                        }
                    }
                }
                else
                {
                    // Example: actual quantity 40, menge 10. Overwritten gives 10 and scrap 0; not
                    // overwritten gives 50.
                    if (überschrieben)
                    {
                        this.Ausschuss.Wert = 0.0M;
                        this.IstMenge = menge;
                    }
                    else
                    {
                        this.IstMenge += menge;
                    }
                    this.Status = (int)ArbeitsgangStatus.Fertiggestellt;
                    this.SetModified();
                    this.SaveMengen();
                    // Once the step is complete, every stock planning entry of its material
                    // subpositions is deleted. Each one is deleted under its own planning type, so
                    // all types are cleared.
                    foreach (FertigungsauftragPosition position in this.UnterPositionen)
                    {
                        if (position.Typ == FAPositionsTyp.Material)
                        {
                            foreach (Lagerplanung lagerplanung in Lagerplanung.GetLagerPlanung(position.FEAuftrag.ID, position.WaWiArtikel, position.TechPosMatZuordnungID))
                            {
                                lagerplanung.Delete(lagerplanung.LagerplanungsTyp);
                            }
                        }
                    }
                }
            }
            catch (ApplicationException ex)
            {
                // Only ApplicationException is reported here; other exceptions leave the method
                // after the finally block has run.
                ZephirEvents.Notification(ex);
            }
            finally
            {
                this.LeaveEditmode();
                // Only the order's last step can trigger completion of the whole order. The user
                // is asked only if this step has really reached Fertiggestellt.
                if (this.ID == this.FEAuftrag.LetztePosition.ID)
                {
                    if (this.Status == (int)ArbeitsgangStatus.Fertiggestellt && MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Durch das Fertigstellen des letzten Arbeitsganges wird der Fertigungsauftrag automatisch abgeschlossen.\nMöchten Sie wirklich den Fertigungsauftrag abschließen."), Sprachtools.S_Frage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        FertigungsauftragAktionen.AutoAbschliessen(this.FEAuftrag, false, true, false);
                    }
                    // Runs whether the user agreed to close the order or not, so the main
                    // position's quantities are updated in both cases.
                    this.HauptposMengenSetzen(false);
                }
            }
        }

        /// <summary>
        /// Completes the step at its full target quantity instead of a reported one. There is no
        /// prompt for closing the order, and stock planning is not cleaned up. überschreiben is
        /// passed to the target/actual comparison and, on success, also resets scrap.
        /// </summary>
        public void Fertigstellen(bool überschreiben)
        {
            try
            {
                Zeiterfassung.ZeiterfassungenBeenden(this);
                this.QueryEditmode();
                bool restriktivverhindert = false;
                // Dem geräteseitigen BDE-Abschluss wird nun auch dann Vorrang vor dem Manuellen eingräumt, wenn er ein Fehlschlag ist. Das passiert z.b. wenn es keinen
                // Lagerbestand gibt und somit nichts entnommen werden kann. Tritt diese Fall ein, wird der DB-Zugriff auf die tatsächlich gemeldete Menge reduziert. Die bleibt
                // gespeichert, der Rest des BDE Abschlussvorgangs entfällt aber.
                if (this.MengeFF.Wert == 0M)
                {
                    try
                    {
                        // Same transaction pattern as above: the comparison and the automatic
                        // withdrawal commit or roll back together.
                        this.dbConn.BeginTransaction();
                        this.BDEIstSollAbgleich(überschreiben);
                        // The remaining quantity is read after BDEIstSollAbgleich has run, so it
                        // reflects whatever that call left in IstMenge. Example: target 100,
                        // actual 60 gives 40 to withdraw.
                        restriktivverhindert = !this.AutoAuslagernBeiBDE(this.SollMenge - this.IstMenge, true, true);
                        if (restriktivverhindert)
                        {
                            this.dbConn.Rollback();
                        }
                        else
                        {
                            this.dbConn.Commit();
                        }
                    }
                    catch
                    {
                        this.dbConn.Rollback();

                        // As in FertigstellenMitRestriktiv, any failure in the transaction is
                        // rolled back, and completion without withdrawal is left to the user.
                        if (MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Soll der Arbeitsgang \"{0}\" ohne Materialentnahme abgeschlossen werden?", this.bezeichnung), Sprachtools.Translate("Materialbestand zu niedrig"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                }
                else if (MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Soll die Fremdleistung \"{0}\" wirklich ohne eine erfolgte Bestellung bzw. Wareneingang abgeschlossen werden?\r\nDanach ist die Zuweisung eines Fremdleisteranbieters nicht mehr möglich.", this.bezeichnung), Sprachtools.Translate("Fremdleistung abschließen"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    restriktivverhindert = false;
                }
                else
                {
                    restriktivverhindert = true;
                }

                // This branch runs when the booking was refused or the prompt was declined. It
                // trims the in-memory history to the IDs that GetFahIDs returns.
                if (restriktivverhindert)
                {
                    SortedList<int, int> sIDList = FertigungsauftragHistory.GetFahIDs(this.ID);
                    for (int index = this.history.Count - 1; index >= 0; --index)
                    {
                        if (!sIDList.ContainsKey(((FertigungsauftragHistory)this.history[index]).ID))
                        {
                            this.history.RemoveAt(index);
                        }
                    }
                }
                else
                {
                    // The actual quantity is forced to the target quantity, whatever quantity the
                    // booking used.
                    this.IstMenge = this.SollMenge;
                    if (überschreiben)
                    {
                        this.Ausschuss.Wert = 0.0M;
                    }
                    this.Status = (int)ArbeitsgangStatus.Fertiggestellt;
                    this.SetModified();
                    this.SaveMengen();
                }
            }
            catch (ApplicationException ex)
            {
                ZephirEvents.Notification(ex);
            }
            finally
            {
                // Unlike FertigstellenMitRestriktiv, no last-step check or main-position update
                // follows here.
                this.LeaveEditmode();
            }
        }

        /// <summary>
        /// Übernimmt den Standardlagerplatz des Artikels bzw. der Lagereinrichtung, wenn noch kein Lagerplatz gesetzt ist
        /// </summary>
        public void DefaultLagerbereichÜbernehmen()
        {
            // Casting to object makes this a reference comparison with null, bypassing any ==
            // operator the article type defines. A storage place that is already set is never
            // replaced.
            if ((object)this.WaWiArtikel != null && this.lagerPlatz == null)
            {
                // The article's own default store wins. The global stock setup's standard store is
                // used only when the article has none.
                this.lagerPlatz = this.WaWiArtikel.DefaultLager != null ? this.WaWiArtikel.DefaultLager : LagerEinrichtung.GetEinrichtung().Standardlager;
            }
        }
        /// <summary>
        /// Retourniert den Bestand des ausgewählten Lagerplatzes
        /// </summary>
        public WertEinheit GetLagerbestandPlatz(LagerPlatz lagerPlatz)
        {
            // The missing-article case is checked first, so a null lagerPlatz with no article
            // returns zero instead of throwing.
            if ((object)this.WaWiArtikel == null)
            {
                return new WertEinheit(0.0M, EinheitenTabelle.GetStandardEinheit(EinheitKategorie.Menge));
            }
            if (lagerPlatz == null)
            {
                throw new ArgumentNullException("lagerbereich");
            }

            LagerVariante lagerArtikel = new LagerVariante(this.WaWiArtikel, lagerPlatz);
            // The stock of the article at that place is read in the sales unit and converted into
            // the PPS unit, which is the unit the result carries.
            return new WertEinheit(this.WaWiArtikel.BasisArtikel.VkEinheitZuPpsEinheit(lagerArtikel.Bestand), this.WaWiArtikel.BasisArtikel.PPSEinheit);
        }

        /// <summary>
        /// Einlagern der Menge als Produkt oder Material-Rückgabe
        /// </summary>
        /// <param name="menge">einzulagernde Menge</param>
        /// <param name="LagerPlatz">der Lagerbetrag wird der ausgewählten Landung hinzugefügt</param>
        /// <param name="terminal">Wenn true werden keine Dialoge angezeigt. Z.B. Lagerverwaltung in Terminal</param>
        public void Einlagern(WertEinheit menge, LagerPlatz LagerPlatz, bool terminal)
        {
            // Same booking without a container number.
            this.Einlagern(menge, "", LagerPlatz, terminal);
        }

        /// <summary>
        /// Einlagern der Menge als Produkt oder Material-Rückgabe
        /// </summary>
        /// <param name="menge">einzulagernde Menge</param>
        /// <param name="gebindenummer">Gebindenummer mit der die Entnahme wieder gutgeschrieben wird</param>
        /// <param name="LagerPlatz">der Lagerbetrag wird der ausgewählten Landung hinzugefügt</param>
        /// <param name="terminal">Wenn true werden keine Dialoge angezeigt. Z.B. Lagerverwaltung in Terminal</param>
        public void Einlagern(WertEinheit menge, string gebindenummer, LagerPlatz LagerPlatz, bool terminal)
        {
            // Only the order's main position stores finished product. That path uses the
            // position's own storage place, passes no container number and marks the receipt as
            // the first object.
            if (this.ID == this.FEAuftrag.HauptPosition.ID)
            {
                this.ProduktEinlagern(menge, "", "", "", "", true, terminal);
            }
            else
            {
                // Every other position returns material. terminal is not passed on this path.
                this.Materialrückgabe(menge, gebindenummer, LagerPlatz);
            }
        }

        /// <summary>
        /// Returns material to stock. The quantity is first given back to the individual stock
        /// objects this position withdrew from at LagerPlatz, and any remainder goes into a new
        /// stock object on the position's own storage place. Each share is recorded on the material
        /// slip as a performed withdrawal with a negative amount, which then reduces the position's
        /// actual and withdrawn quantities.
        /// </summary>
        private void Materialrückgabe(WertEinheit mengeMaterial, string gebindenummer, LagerPlatz LagerPlatz)
        {
            #region Kardexspezifischer Nachlauf
            bool hebeDieAngefragteMaterialrückgaberegelungAuf = false;
            // Nothing is booked here when the Kardex setup is complete, syncs automatically, uses
            // this position's storage place and does not book stock itself (LagerBuchen false).
            if (WaWi.ImportExport.Kardex.MsSQLEinrichtung.KardexMöglich)
            {
                WaWi.ImportExport.Kardex.MsSQLEinrichtung kardexEinrichtung = new WaWi.ImportExport.Kardex.MsSQLEinrichtung(User.Current);
                hebeDieAngefragteMaterialrückgaberegelungAuf = kardexEinrichtung.Vollständig;
                hebeDieAngefragteMaterialrückgaberegelungAuf = hebeDieAngefragteMaterialrückgaberegelungAuf && kardexEinrichtung.AutomatischerAbgleich;
                hebeDieAngefragteMaterialrückgaberegelungAuf = hebeDieAngefragteMaterialrückgaberegelungAuf && kardexEinrichtung.Lagerplatz == this.Lagerplatz;
                hebeDieAngefragteMaterialrückgaberegelungAuf = hebeDieAngefragteMaterialrückgaberegelungAuf && !WaWi.ImportExport.Kardex.MsSQLEinrichtung.LagerBuchen;
            }
            if (hebeDieAngefragteMaterialrückgaberegelungAuf)
            {
                return;
            }
            #endregion

            BasisArtikel basisArtikel = this.wawiArtikel.BasisArtikel;
            // The returned quantity is converted into the PPS unit and then into the sales unit.
            // All comparisons below work in sales units.
            decimal menge = basisArtikel.PpsEinheitZuVkEinheit(mengeMaterial.Convert(basisArtikel.PPSEinheit).Wert);
            ArtikelObjekt artikelObjekt = new ArtikelObjekt();
            artikelObjekt.Artikel = this.WaWiArtikel;

            // One movement record for the order and position is shared by every return booking of
            // this call.
            var fahistory = new Bewegungsobjekt(Bewegungsobjekt.FEAUFTRAG, this.FEAuftrag.AuftragNummer.ToString(),
                FEAuftrag.ID, this.ID, Bewegungsbereich.Produktion);

            List<int> einlagIDs = new List<int>();
            // Collects the distinct, positive stock object IDs that slip entries of this position
            // at the given LagerPlatz refer to. Entries without a stock object (ID 0 or less) are
            // ignored.
            foreach (EntnahmeEinlagerungZuo eez in this.FEAuftrag.MaterialEntnahmeSchein.Positionen)
            {
                if (eez.PositionID == this.ID && eez.Lagerplatz == LagerPlatz && !einlagIDs.Contains(eez.LagerEinzelobjektID)
                    && eez.LagerEinzelobjektID > 0)
                {
                    einlagIDs.Add(eez.LagerEinzelobjektID);
                }
            }
            // Holds the share for the stock object currently being handled. It has to be reset
            // after each booking, because the sum below adds to it.
            decimal einzulagernd = 0;
            // Count is never negative, so only menge ends the loop. A zero or negative quantity
            // books nothing at all.
            while (einlagIDs.Count >= 0 && menge > 0)
            {
                int cur_einl_ID = 0;
                if (einlagIDs.Count > 0)
                {
                    // Stock objects are served from the end of the list, so the last one collected
                    // is refilled first.
                    cur_einl_ID = einlagIDs[einlagIDs.Count - 1];

                    // Sums the slip entries for this stock object across all positions and places.
                    // Earlier returns are stored as negative withdrawals, so the sum is the amount
                    // still taken out of it.
                    foreach (EntnahmeEinlagerungZuo eezAlt in this.FEAuftrag.MaterialEntnahmeSchein.Positionen)
                    {
                        if (eezAlt.LagerEinzelobjektID == cur_einl_ID)
                        {
                            einzulagernd += basisArtikel.PpsEinheitZuVkEinheit(eezAlt.Menge.Convert(basisArtikel.PPSEinheit).Wert);
                        }
                    }
                    // A stock object with nothing left withdrawn is skipped. When it was the last
                    // one, cur_einl_ID becomes 0 and the rest goes into a new stock object.
                    if (einzulagernd <= 0)
                    {
                        einzulagernd = 0;
                        einlagIDs.Remove(cur_einl_ID);
                        if (einlagIDs.Count > 0)
                        {
                            continue;
                        }
                        cur_einl_ID = 0;
                    }
                }
                // Example: menge 10, last object has 4 withdrawn. 4 goes back there and menge
                // drops to 6; if the next object has 8 withdrawn, 6 goes there and menge becomes
                // 0.
                if (einzulagernd >= menge || cur_einl_ID == 0)
                {
                    einzulagernd = menge;
                    menge = 0;
                }
                else
                {
                    // The object gets back exactly what was withdrawn from it, and the remainder
                    // is carried to the next object.
                    menge -= einzulagernd;
                }

                #region Allgemeine Materialrückgabe mit/ohne definierten Einzelbestand

                LagerEinzelobjekt lagerEinzelobjekt;
                try
                {
                    // An object that no longer exists raises ZephirRecordNotFoundException, and
                    // the catch below then creates a new one instead.
                    if (cur_einl_ID != 0)
                    {
                        lagerEinzelobjekt = new LagerEinzelobjekt(cur_einl_ID);
                    }
                    else
                    {
                        // The new stock object is placed on the position's own storage place
                        // (lagerPlatzID), not on the LagerPlatz argument. It is saved with
                        // quantity 0 before the return is booked onto it.
                        lagerEinzelobjekt = new LagerEinzelobjekt(this.wawiArtikel.ID, this.lagerPlatzID);
                        lagerEinzelobjekt.SetIsNew = true;
                        lagerEinzelobjekt.Bezeichnung = this.wawiArtikel.Bezeichnung;
                        lagerEinzelobjekt.EKFaktorID = basisArtikel.EKFaktorID;
                        lagerEinzelobjekt.SetNullMengeSperrFlag(true);
                        lagerEinzelobjekt.Menge = 0M;
                        lagerEinzelobjekt.DB = this.dbConn;
                        // For customer-supplied material the new stock object is linked to the
                        // customer whose ID is held in lieferantenID.
                        if (this.IsKundenbeistellung)
                        {
                            lagerEinzelobjekt.BeistellKunde = new Kunden(this.lieferantenID);
                        }
                        lagerEinzelobjekt.Save();
                    }
                }
                catch (ZephirRecordNotFoundException)
                {
                    // Same creation as for a new stock object, used when the object ID from the
                    // slip cannot be loaded.
                    lagerEinzelobjekt = new LagerEinzelobjekt(this.wawiArtikel.ID, this.lagerPlatzID);
                    lagerEinzelobjekt.SetIsNew = true;
                    lagerEinzelobjekt.Bezeichnung = this.wawiArtikel.Bezeichnung;
                    lagerEinzelobjekt.EKFaktorID = basisArtikel.EKFaktorID;
                    lagerEinzelobjekt.SetNullMengeSperrFlag(true);
                    lagerEinzelobjekt.Menge = 0M;
                    lagerEinzelobjekt.DB = this.dbConn;
                    if (this.IsKundenbeistellung)
                    {
                        lagerEinzelobjekt.BeistellKunde = new Kunden(this.lieferantenID);
                    }
                    lagerEinzelobjekt.Save();
                }

                artikelObjekt.LagerObjekt = lagerEinzelobjekt;
                MatZuordnungBase matZuordnung = this.TechPosMatzuordnung;
                
                // The amount is converted back into the PPS unit and negated. A withdrawal with a
                // negative amount is how a return shows up in slip sums like the one above.
                EntnahmeEinlagerungZuo eez = new EntnahmeEinlagerungZuo(this, this.FEAuftrag.ID, lagerEinzelobjekt.LagerplatzID, new WertEinheit(-basisArtikel.VkEinheitZuPpsEinheit(einzulagernd), basisArtikel.PPSEinheit));
                eez.Eintrag = new FenvitoDate(this.dbConn.GetDateTime());
                // The entry is linked to the ID of a withdrawal proposal built for this article,
                // place, position and material assignment with a zero quantity.
                eez.EntnahmeVorschlagID = new PPS.Fertigungsaufträge.Disposition.Programmgesteuert.Entnahmevorschlag(this.WaWiArtikel.ID, eez.LagerplatzID, this.ID, new WertEinheit(0.0M, eez.Menge.AktEinheit), matZuordnung.MatZuOrdnungID).ID;
                eez.Materialschein = this.FEAuftrag.MaterialEntnahmeSchein;
                eez.Gebindenummer = gebindenummer;
                eez.LagerEinzelobjektID = lagerEinzelobjekt.ID;
                eez.WurdeDurchgeführt = true;
                // Marked as a performed withdrawal, not as a receipt, so it nets against the
                // earlier withdrawals of the same stock object.
                eez.IstEntnahme = true;

                eez.Save();
                artikelObjekt.LagerPlatz = eez.Lagerplatz;
                // eez.Menge is negative, so both the actual and the withdrawn quantity of the
                // position go down by the returned amount.
                this.IstMenge += eez.Menge;
                this.Entnahme += eez.Menge;
                this.SichereLagerstand();

                // The stock booking itself receives the share in sales units, together with the
                // shared movement record and the container number.
                WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.MaterialRückgabe(artikelObjekt, fahistory, einzulagernd, gebindenummer);
                // Reset so the next stock object's sum starts from zero.
                einzulagernd = 0;
                // Removing the handled ID moves the loop on to the next stock object. When
                // cur_einl_ID is 0 this has no effect, and menge is already 0 then.
                einlagIDs.Remove(cur_einl_ID);
                #endregion
            }
        }

        /// <summary>
        /// Einlagerung als Produkt.
        /// Es wurde die Tabellen-Zuordnung geändert, sodass die EinlagerungZuordnung in die Genaue Lagerung geht.
        /// </summary>
        /// <param name="menge">einzulagernde Menge</param>
        public void ProduktEinlagern(decimal menge, string seriennr, string chargennr, string zeichnnr,
            string version, bool erstesObjekt, bool terminal)
        {
            // A plain decimal is taken to be in the unit the target quantity currently uses.
            WertEinheit f = new WertEinheit(menge, this.SollMenge.AktEinheit);
            this.ProduktEinlagern(f, seriennr, chargennr, zeichnnr, version, erstesObjekt, terminal);
        }

        /// <summary>
        /// Books finished product into stock in one transaction on the position's connection. Any
        /// failure rolls it all back and is rethrown as ApplicationException carrying only the
        /// message. Dialogs can appear while the transaction is open unless the current user is the
        /// automatic warehouse login; in that case values are computed instead of asked for.
        /// </summary>
        public void ProduktEinlagern(WertEinheit menge, string seriennr, string chargennr, string zeichnnr,
            string version, bool erstesObjekt, bool terminal)
        {
            // Menge wurde vorher schon gesetzt
            if (this.Lagerplatz == null)
            {
                this.DefaultLagerbereichÜbernehmen();
            }

            #region Kardexspezifischer Nachlauf
            // Same Kardex rule as for material returns. Returning here happens before the
            // transaction starts, so nothing is recorded at all.
            bool hebeDieAngefragteLagerungsregelungAuf = false;
            if (WaWi.ImportExport.Kardex.MsSQLEinrichtung.KardexMöglich)
            {
                WaWi.ImportExport.Kardex.MsSQLEinrichtung kardexEinrichtung = new WaWi.ImportExport.Kardex.MsSQLEinrichtung(User.Current);
                hebeDieAngefragteLagerungsregelungAuf = kardexEinrichtung.Vollständig;
                hebeDieAngefragteLagerungsregelungAuf = hebeDieAngefragteLagerungsregelungAuf && kardexEinrichtung.AutomatischerAbgleich;
                hebeDieAngefragteLagerungsregelungAuf = hebeDieAngefragteLagerungsregelungAuf && kardexEinrichtung.Lagerplatz == this.Lagerplatz;
                hebeDieAngefragteLagerungsregelungAuf = hebeDieAngefragteLagerungsregelungAuf && !WaWi.ImportExport.Kardex.MsSQLEinrichtung.LagerBuchen;
            }
            if (hebeDieAngefragteLagerungsregelungAuf)
            {
                return;
            }
            #endregion

            // Automatische Anmeldung ohne Dialoge
            bool autologin = string.Equals(User.Current.Username, Lagernutzer.AutoConnect.ToString());

            // Slip entry, log, stock booking, quantities, planning and inventory value are
            // committed together. This requires the connection to have no other transaction open.
            this.dbConn.BeginTransaction();
            try
            {
                Fertigungsauftrag fEAuftrag = this.FEAuftrag;
                this.AuftragID = fEAuftrag.ID;
                // The receipt entry is created with menge before it is converted below, so it
                // keeps the caller's unit.
                EntnahmeEinlagerungZuo eez = new EntnahmeEinlagerungZuo(this, this.AuftragID, this.lagerPlatzID, menge);
                eez.Eintrag = new FenvitoDate(this.dbConn.GetDateTime());
                eez.Serial = seriennr;
                eez.Charge = chargennr;
                eez.Zeichnungsnummer = zeichnnr;
                eez.Version = version;
                // Marked as a performed receipt, not a withdrawal, with manufacture date taken
                // from the database clock.
                eez.IstEntnahme = false;
                eez.WurdeDurchgeführt = true;
                eez.HerstellungsDatum = new FenvitoDate(this.dbConn.GetDateTime());
                eez.Save();

                PPS.Planung.Technologien.Logging.History.SaveLogInfo(fEAuftrag.VolleNummer + ":" + Sprachtools.Translate(" Eingelagerte Menge: {0} im Lager '{1}'", eez.Menge.ToString(), eez.Lagerplatz.FullName), fEAuftrag, HistoryTables.Fertigungsauftrag);

                BasisArtikel basisArtikel = this.WaWiArtikel.BasisArtikel;

                // In PPS-Einheiten
                menge.ConvertTo(basisArtikel.PPSEinheit);
                // After ConvertTo, menge.Wert is treated as PPS units; the stock quantity is that
                // value converted into sales units.
                decimal mengeVkEinheit = basisArtikel.PpsEinheitZuVkEinheit(menge.Wert);
                decimal ekp = 0.0M;
                WertEinheit konversion = null;

                if (fEAuftrag.Vorkalkulation != null)
                {
                    foreach (KalkMengenStaffel ms in fEAuftrag.Vorkalkulation.KalkulationCollection)
                    {
                        // && binds tighter than ||. The first tier is taken unconditionally, and a
                        // later tier replaces it only if its threshold is higher and does not
                        // exceed target plus extra quantity plus the last step's extra work.
                        // Example: tiers 1, 10, 100 with a total of 50 pick tier 10.
                        if (konversion == null || konversion < ms.MengeAb && ms.MengeAb <= fEAuftrag.Sollmenge + fEAuftrag.Zusatzmenge + fEAuftrag.LetztePosition.Mehrarbeit)
                        {
                            konversion = ms.MengeAb;
                            ekp = ms.SelbstkostenMitZuschlag;
                        }
                    }

                    // The tier's cost covers its threshold quantity, so dividing by the threshold
                    // in PPS units gives a cost per unit. Example: 200 at threshold 10 gives 20.
                    if (konversion != null && ekp > 0)
                    {
                        WertEinheit mengeKonversion = konversion.Convert(basisArtikel.PPSEinheit);
                        if (mengeKonversion.Wert > 0)
                        {
                            ekp /= mengeKonversion.Wert;
                        }
                    }
                    // The unit cost is scaled by the article's stock, purchase and
                    // purchase-quantity factors and rounded to the configured number of unit-price
                    // decimals. Without a pre-calculation, ekp stays 0.
                    ekp = FMath.Round(ekp * basisArtikel.FaktorLagerZuPPS * basisArtikel.FaktorEkZuLagerZurBerechnung * basisArtikel.EKMenge, ZephirEinrichtung.GetEinrichtung().EinzelpreiseNKS);
                }

                ArtikelObjekt artikelObjekt = new ArtikelObjekt();
                artikelObjekt.Artikel = this.WaWiArtikel; // Infos auf Artikel speichern
                // The receipt entry itself serves as the stock object being booked, so price,
                // quantity and serial data are written onto it.
                artikelObjekt.LagerObjekt = eez;

                // Seriennummern sind optional

                if (artikelObjekt.LagerObjekt != null &&
                    artikelObjekt.Artikel != null &&
                    string.IsNullOrEmpty(artikelObjekt.LagerObjekt.Bezeichnung))
                {
                    // A stock object without a name takes the article's name.
                    artikelObjekt.LagerObjekt.Bezeichnung = artikelObjekt.Artikel.Bezeichnung;
                }

                artikelObjekt.EKP = ekp;
                // Price and quantity are set both on the article object and on its stock object,
                // in sales units.
                artikelObjekt.Menge = mengeVkEinheit;
                artikelObjekt.LagerObjekt.EKP = ekp;
                artikelObjekt.LagerObjekt.Menge = mengeVkEinheit;
                artikelObjekt.LagerPlatz = this.Lagerplatz;

                // Multi-Faktor-Rechnung
                artikelObjekt.EKFaktorID = EinkaufsFaktor.GetEinkaufsFaktor(
                    basisArtikel.EKMenge,
                    basisArtikel.FaktorEkZuLagerZurBerechnung,
                    basisArtikel.EkEinheitID,
                    basisArtikel.bFaktorLagerZuEk).ID;

                // Only for serial-tracked articles are charge and serial stored. Version and
                // drawing number fall back to the order's values when empty.
                if (artikelObjekt.SerialFührung)
                {
                    artikelObjekt.LagerObjekt.Charge = chargennr;
                    artikelObjekt.LagerObjekt.Serial = seriennr;
                    artikelObjekt.LagerObjekt.Version = string.IsNullOrEmpty(version) ? fEAuftrag.Version : version;
                    artikelObjekt.LagerObjekt.Zeichnungsnummer = string.IsNullOrEmpty(zeichnnr) ? fEAuftrag.ZeichnungsNummer : zeichnnr;
                }

                var tmpob = new Bewegungsobjekt(Bewegungsobjekt.FEAUFTRAG, fEAuftrag.AuftragNummer.ToString(), fEAuftrag.ID, this.ID, Bewegungsbereich.Produktion);
                // erstesObjekt is passed on as the movement's inventory warning flag.
                tmpob.Inventurwarnung = erstesObjekt;
                WaWi.Artikel.Lagerverwaltung.Lagerverwaltung.Ein_lagern_AO(artikelObjekt, null, tmpob, basisArtikel.Lieferant, Option.Normal);

                // Eingelagert grows by the PPS-unit quantity, while the stock booking used sales
                // units.
                this.Eingelagert += menge;
                this.SichereLagerstand();

                // Stock planning for this order and article is fetched here.
                Lagerplanung[] plnList = Lagerplanung.GetLagerPlanung(fEAuftrag.ID, this.WaWiArtikel, -1);
                for (int i = 0; i < plnList.Length; ++i)
                {
                    Lagerplanung pln = plnList[i];
                    // Only the first planning entry of type Produziert on the booked storage place
                    // is adjusted; the break leaves the rest untouched.
                    if (pln.LagerPlatz == artikelObjekt.LagerPlatz && pln.LagerplanungsTyp == LagerplanungsTyp.Produziert)
                    {
                        // Example: planned 30, booked 10 leaves 20; planned 8, booked 10 deletes
                        // the entry. The comparison uses the sales-unit quantity.
                        if (pln.Menge > artikelObjekt.Menge)
                        {
                            pln.Menge -= artikelObjekt.Menge;
                            pln.Save();
                        }
                        else
                        {
                            pln.Delete(LagerplanungsTyp.Produziert);
                        }
                        break;
                    }
                }

                PPSEinrichtung ppsEinr = PPSEinrichtung.GetEinrichtung();
                // The inventory-record lookup and the final value update go through the current
                // user's connection. The receipt itself went through dbConn.
                DB_Connection benutzerVerbindung = User.Current.Datenbankverbindung;
                // Inventurwert nur ermitteln, wenn für die Variante noch keine Inventur vorliegt
                if (benutzerVerbindung.getScalar("SELECT InventurVarianteID FROM inventurvariante WHERE VariantenID=" + this.WaWiArtikel.ID.ToString() + " LIMIT 1") == null)
                {
                    // && binds tighter than ||. The value is computed either for a terminal
                    // booking when the article has no inventory value yet, or always under the
                    // pre-calculation scheme.
                    if (terminal && this.WaWiArtikel.Inventurwert == 0.0M ||
                        ppsEinr.InventurSchema == PPSEinrichtung.INVENTURVORKALKULATION)
                    {
                        this.BerechenetInventurWert();
                    }
                    else if (ppsEinr.InventurSchema == PPSEinrichtung.INVENTURMANUELL)
                    {
                        // With the manual scheme a person enters the value in a dialog. The
                        // automatic login computes it instead, and only when none is set yet.
                        if (!autologin)
                        {
                            using (InventurWertDialog dlg = new InventurWertDialog(this))
                            {
                                dlg.ShowDialog(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow);
                                this.WaWiArtikel.Inventurwert = dlg.Inventurwert;
                            }
                        }
                        else if (autologin && this.WaWiArtikel.Inventurwert == 0.0M)
                        {
                            this.BerechenetInventurWert();
                        }
                    }
                    else if (ppsEinr.InventurSchema == PPSEinrichtung.INVENTURNACHKALKULATION)
                    {
                        if (this.FEAuftrag != null && this.FEAuftrag.Technologie != null)
                        {
                            // Extra quantities reported back are offered for a new pre-calculation
                            // over target plus extra plus additional quantity, unless the
                            // automatic login is booking.
                            if (this.FEAuftrag.Mehrmenge.Wert != 0.0M && !autologin)
                            {
                                WertEinheit neuMenge = this.FEAuftrag.Sollmenge + this.FEAuftrag.Mehrmenge + this.FEAuftrag.Zusatzmenge;
                                if (MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Es wurden Mehrmengen zurückgemeldet. Sollmenge in der Vorkalkulation anheben?"), Sprachtools.Translate("Erneute Vorkalkulation"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    FertigungsauftragAktionen.VorKalkulieren(this.FEAuftrag, neuMenge);
                                }
                            }
                            try
                            {
                                if (autologin)
                                {
                                    this.BerechenetInventurWert();
                                }
                                else
                                {
                                    using (NachKalkulationDialog nachkalkDialog = new NachKalkulationDialog(this.FEAuftrag, true))
                                    {
                                        if (nachkalkDialog.ShowDialog(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow) == DialogResult.OK)
                                        {
                                            // Only a confirmed post-calculation dialog sets the
                                            // inventory value, taken from its actual per-piece
                                            // field.
                                            this.WaWiArtikel.Inventurwert = nachkalkDialog.dtbStückIst.Value;
                                        }
                                    }
                                }
                            }
                            catch (ApplicationException ex)
                            {
                                // A calculation error is only shown as a warning. It is not
                                // rethrown, so the receipt is still committed.
                                MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, ex.Message, Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show(WindowsControlLibrary.Base.ZephirBaseForm4.MainWindow, Sprachtools.Translate("Der Fertigungsauftrag ist noch nicht bereit zur Nachkalkulation."), Sprachtools.S_Achtung, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }

                    // A zero value is never written to the variant record.
                    if (this.WaWiArtikel.Inventurwert != 0.0M)
                    {
                        User.Current.Datenbankverbindung.UpdateValues("varianten", "VariantenID=" + this.WaWiArtikel.VariantenID,
                            new Parameter("fpInventurWert", this.WaWiArtikel.Inventurwert));
                    }
                }
                // Reached only after every step above has succeeded, including any dialogs.
                this.dbConn.Commit();
            }
            catch (Exception ex)
            {
                this.dbConn.Rollback();
                // Callers receive an ApplicationException carrying the original message, with no
                // inner exception attached.
                throw new ApplicationException(ex.Message);
            }
        }
        #endregion

    }
}
