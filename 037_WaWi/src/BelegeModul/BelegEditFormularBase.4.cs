/*
 * Loads a document (beleg) into the edit form's controls, keeps the computed totals and tax-key
 * slots in step with its positions, and handles deleting, adding, copying and reordering
 * positions. MaskenLaden writes every control and calls PositionWurdeGeändert (totals) and
 * SteuerschlüsselMaskenladen (tax-key locking) along the way. Löschen collects the selected
 * positions and their follow positions, asks a dialog how stock and predecessor documents are
 * handled, and passes the list to PositionenLöschen. PositionenLöschen deletes inside one dbConn
 * transaction, then renumbers, refreshes totals and saves. The methods share the form fields
 * beleg, dbConn, editiermodus, wnks, löschen and einfügeIndex.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul;
using GeschäftspartnerModul;
using LagerModul;
using ProvisionsgruppenModul;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;

namespace BelegeModul
{
    public partial class BelegEditFormularBase : ZephirBaseForm
    {
        protected override void MaskenLaden()
        {
            // The current edit mode is kept in temp and restored near the end. While it is false,
            // SteuerschlüsselMaskenladen, called below, protects all three tax-key controls
            // because it uses !editiermodus.
            bool temp = editiermodus;
            editiermodus = false;
            tbBelegNummer.Text = beleg.BelegNummer.ToString();
            dateBeleg.ZephirValue = beleg.BelegDatum;
            dateErstellt.ZephirValue = beleg.Erstellt;
            dateGeändert.ZephirValue = beleg.Geändert;

            // This runs after dateBeleg has already received the stored value, so only the
            // document object gets today's date here.
            if (beleg.BelegDatum == null)
                beleg.BelegDatum = new ZephirDate(DateTime.Now);

            // The ternary always yields beleg.Betreuer.ID. If the IDs differ it takes Betreuer.ID,
            // and if they are equal both sides are the same: partner 5 and beleg 7 gives 7, both 5
            // gives 5. If either object is null, ucBetreuer is left unchanged.
            if (beleg.Geschäftspartner != null && beleg.Betreuer != null)
                ucBetreuer.DatensatzID = beleg.Geschäftspartner.BetreuerID != beleg.Betreuer.ID
                                             ? beleg.Betreuer.ID
                                             : beleg.Geschäftspartner.BetreuerID;

            ucAnschrift.Anschrift = beleg.Anschrift;

            ucBearbeiter.Mitarbeiter = beleg.Bearbeiter;
            cobBruttoNetto.SelectedItem = beleg.BruttoNetto;
            ucGeschäftspartner.Geschäftspartner = beleg.Geschäftspartner;

            // The two supplier name parts are joined through the format string "{0} {1}".
            tbFirmenbez.Text = Sprachtools.Translate("{0} {1}", beleg.LieferantenBez, beleg.LieferantenBez2);

            cbBezahlt.Checked = beleg.Bezahlt;
            cbVerbucht.Checked = beleg.Verbucht;
            cbDATEVausgelagert.Checked = beleg.DatevAusgelagert;
            cbAbgeschlossen.Checked = beleg.Abgeschlossen; 
            cbArchiv.Checked = beleg.Archiv;
            cbRechnungErhalten.Checked = beleg.RechnungErhalten;
            cbWareErhalten.Checked = beleg.WareErhalten;
            cbBestätigt.Checked = beleg.Bestätigt;
            cbAusgedruckt.Checked = beleg.Ausgedruckt;

            tbBemerkungen.Text = beleg.Notizen;
            ucGewichtGesamt.WertEinheit = beleg.Gesamtgewicht;

            ucZahlungbedingungen.Zahlungsbedingung = beleg.Zahlungsbedingung;
            dateFällig.ZephirValue = beleg.FälligkeitsDatum;
            dateFällig2.ZephirValue = beleg.FälligkeitsDatum2;
            ucDefaultKostenstelle.Kostenstelle = beleg.DefaultKostenstelle;
            ucDefaultKostenträger.Kostenstelle = beleg.DefaultKostenträger;
            ucDefaultKostenstelle2.Kostenstelle = beleg.DefaultKostenstelle2;
            ucDefaultKostenträger2.Kostenstelle = beleg.DefaultKostenträger2;
            ucDefaultKostenstelle3.Kostenstelle = beleg.DefaultKostenstelle3;
            ucDefaultKostenträger3.Kostenstelle = beleg.DefaultKostenträger3;
            ucDefaultLager.Lagerplatz = beleg.DefaultLagerplatz;
            ucVertreter1.Vertreter = beleg.DefaultVertreter1;
            ucVertreter2.Vertreter = beleg.DefaultVertreter2;
            tbVertreterAnteil2.Value = beleg.DefaultVertreterAnteil2;

            GesamtGewichtberechnen(false);

            // Fills all total and tax boxes from the document's current positions. At this point
            // tbProformabetrag still holds whatever value it had before this load, and lines below
            // overwrite it.
            PositionWurdeGeändert();

            SteuerschlüsselMaskenladen();

            tbRabatt.Value = beleg.BelegRabatt;
            tbLieferantAnsp.Text = beleg.LieferantenAnsp;

            cobPreisliste.SelectedIndex = beleg.PreisListe;
            tbAuftragswahrscheinlichkeit.Value = beleg.Chance;
            tbMargePos.Value = 0;
            tbRohgewinnPos.Value = 0;
            tbPositionenAusgewählt.Value = 0;

            // The limit is set before the value so that the gross total shown is always allowed as
            // the proforma amount.
            tbProformabetrag.MaxValue = beleg.WertAnzeigen(beleg.BruttoGesamtWert);

            // An invoice or cash invoice with no stored proforma amount but a non-zero total
            // defaults to its gross total. For example, ProformarechnungBetrag 0 and Gesamtwert
            // 100 on a Rechnung shows WertAnzeigen(BruttoGesamtWert). Every other case shows the
            // stored amount.
            if (beleg.ProformarechnungBetrag == 0 && beleg.Gesamtwert != 0
                && (beleg.BelegTyp == BelegTyp.Rechnung
                    || beleg.BelegTyp == BelegTyp.Barrechnung))
            {
                tbProformabetrag.Value = beleg.WertAnzeigen(beleg.BruttoGesamtWert);
            }
            else
            {
                tbProformabetrag.Value = beleg.WertAnzeigen(beleg.ProformarechnungBetrag);
            }
            tbBelegnummer2.Text = beleg.BelegNummer2;

            cobZahlungsart.SelectedItem = beleg.Zahlungsart;
            tbFakturahinweis.Text = beleg.Fakturahinweis;
            // A document without a currency passes -1 as the key.
            cobWährung.SetSelectedValueDBKey(beleg.Währung == null ? -1 : beleg.Währung.ID);
            dateKurs.ZephirValue = beleg.KursDatum;
            tbKurs.Value = beleg.Kurs;
            tbWährung.Text = WährungAnzeige;


            tbVersion.Value = beleg.Version;
            ucProjekt.Projekt = beleg.DefaultProjekt;
            tbObjektBez.Text = beleg.ObjektBezeichnung;
            cbNurKomplettlieferung.Checked = beleg.KomplettLieferung;
            cbDirektlieferung.Checked = beleg.DirektLieferung;

            ucDruckEinstellungen.SetDruckeinstellungen(beleg.BelegTyp, beleg.DefaultArtikelDruckAnsicht,
                                                       beleg.DefaultArtikelDruckAnsichtVorbeleg);

            ucBelegDruckeinstellungen.Flags = (int) beleg.BelegDruckeinstellungen;
            dateAuftragsbestätigung.ZephirValue = beleg.AUbestätigtAm;
            cobAngebotsstatus.SetSelectedValueDBKey(beleg.AngebotsStatusID);
            LieferanschriftenLaden();

            // The list view is filled only after every header field is set.
            lvPositionen.FillListview(beleg);

            // Edit mode is restored before the second weight calculation, so that call runs under
            // the real mode, unlike the one above.
            editiermodus = temp;
            GesamtGewichtberechnen(false);
            // VersandDatum runs a database query on each read.
            dateVersendet.ZephirValue = VersandDatum;

            // For an order with a payment term, the confirmed due date is derived from Erstellt
            // plus the term's SkontoTage via AddDays_WorkWeek. Otherwise the stored
            // FälligkeitsDatumBestätigt is shown.
            if (beleg.BelegTyp == BelegTyp.Bestellung && beleg.Zahlungsbedingung != null)
            {
                datebestFällig.ZephirValue = beleg.Erstellt.AddDays_WorkWeek(beleg.Zahlungsbedingung.SkontoTage);
            }
            else datebestFällig.ZephirValue = beleg.FälligkeitsDatumBestätigt;

            // button1 is shown only for the type keys Barauftrag and Bareinkauf.
            button1.Visible = beleg.TypSchlüssel == TypSchlüssel.Barauftrag || beleg.TypSchlüssel == TypSchlüssel.Bareinkauf;
        }

        /// <summary>
        /// Returns dateUebergebenAm from the first row of this document's packages joined to their
        /// shipment. The query has no ORDER BY, so with several rows the chosen row is not fixed.
        /// It returns null when the reader is null, no row exists, or an exception occurs, in which
        /// case only the message is traced.
        /// </summary>
        private ZephirDate VersandDatum
        {
            get
            {
                try
                {
                    // Switches the connection to throwing on errors, so failures reach the catch
                    // below instead of yielding a null reader.
                    dbConn.EnableExceptions();
                    using (DataReaderEx reader =
                        dbConn.getResultReaderEx(
                            "SELECT dateUebergebenAm FROM pakete p JOIN sendung s ON p.SendungID=s.SendungID WHERE p.BelegID=" +
                            beleg.ID))
                    {
                        if (reader != null && reader.Read())
                        {
                            return reader.GetZephirDate(0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
                return null;
            }
        }

        /// <summary>
        /// The steuerschlüsselMaskenladen flag is true only for the duration of this load.
        /// </summary>
        private void SteuerschlüsselMaskenladen()
        {
            steuerschlüsselMaskenladen = true;

            // Sperren?
            bool[] locked = new bool[3];

            // Each article position is matched against the three slots in order, and the first
            // matching slot is marked locked. If slots 0 and 1 hold the same key, only slot 0 is
            // locked. Positions with keys A and C against slots [A,B,C] give locked
            // [true,false,true].
            foreach (IArtikelPosition position in beleg.ArtikelPositionen)
            {
                if(DatensatzToolkit.Vergleich(position.Steuerschlüssel, beleg.Steuerschlüssel[0]))
                    locked[0] = true;
                else if (DatensatzToolkit.Vergleich(position.Steuerschlüssel, beleg.Steuerschlüssel[1]))
                    locked[1] = true;
                else if (DatensatzToolkit.Vergleich(position.Steuerschlüssel, beleg.Steuerschlüssel[2]))
                    locked[2] = true;
            }

            // A slot used by any position, or any slot outside edit mode, is protected.
            ucSteuerSchlüssel1.Protected = locked[0] || !editiermodus;
            ucSteuerSchlüssel2.Protected = locked[1] || !editiermodus;
            ucSteuerSchlüssel3.Protected = locked[2] || !editiermodus;

            ucSteuerSchlüssel1.Steuerschlüssel = beleg.Steuerschlüssel[0];
            ucSteuerSchlüssel2.Steuerschlüssel = beleg.Steuerschlüssel[1];
            ucSteuerSchlüssel3.Steuerschlüssel = beleg.Steuerschlüssel[2];

            steuerschlüsselMaskenladen = false;
        }

        /// <summary>
        /// Applies the same key kind to all three tax-key slots.
        /// </summary>
        protected void SetSchlüsselart(SchlüsselArt art)
        {
            ucSteuerSchlüssel1.Schlüsselart = art;
            ucSteuerSchlüssel2.Schlüsselart = art;
            ucSteuerSchlüssel3.Schlüsselart = art;
        }

        private void PositionWurdeGeändert()
        {
            {
                // The document statistics are updated before any figure below is read. The stats
                // index is 0 when the document prints in its own currency and 1 otherwise.
                BelegBase b = beleg as BelegBase;
                b.UpdateStats(false);
                PreisBetragStatistik stat = b.stats[beleg.DruckInBelegwährung ? 0 : 1];
            }

            // Rohgewinn is converted with BW_zu_GUI and wnks, while Marge is shown unconverted.
            tbRohgewinn.Value = beleg.BW_zu_GUI(beleg.Rohgewinn, wnks);
            tbMarge.Value = beleg.Marge;

            PositionIstNegativ();

            tbBelegpreis.Value = beleg.WertAnzeigen(beleg.Gesamtwert, wnks);
            tbSkontiert1.Value = beleg.WertAnzeigen(beleg.Skontiert1, wnks);
            tbSkontiert2.Value = beleg.WertAnzeigen(beleg.Skontiert2, wnks);
            tbSkontobetrag1.Value = beleg.WertAnzeigen(beleg.Skontobetrag1, wnks);
            tbSkontobetrag2.Value = beleg.WertAnzeigen(beleg.Skontobetrag2, wnks);

            // Each slot's tax is converted once here, so the sum in tbSteuer matches the three
            // boxes shown. For example, 19.00 + 7.00 + 0 gives 26.00.
            decimal steuerbetrag_1 = beleg.WertAnzeigen(beleg.SteuerschlüsselSteuerBetrag[0], wnks);
            decimal steuerbetrag_2 = beleg.WertAnzeigen(beleg.SteuerschlüsselSteuerBetrag[1], wnks);
            decimal steuerbetrag_3 = beleg.WertAnzeigen(beleg.SteuerschlüsselSteuerBetrag[2], wnks);

            tbSteuerschlüsselbetrag1.Value = steuerbetrag_1;
            tbSteuerschlüsselbetrag2.Value = steuerbetrag_2;
            tbSteuerschlüsselbetrag3.Value = steuerbetrag_3;

            tbSteuer.Value = steuerbetrag_1 + steuerbetrag_2 + steuerbetrag_3;


            // Net per slot, converted the same way; tbNettoGesamtwert is the sum of the three
            // converted values.
            decimal my_sum = beleg.WertAnzeigen(beleg.SteuerschlüsselGesamtWertNetto[0], wnks);
            decimal my_sum2 = beleg.WertAnzeigen(beleg.SteuerschlüsselGesamtWertNetto[1], wnks);
            decimal my_sum3 = beleg.WertAnzeigen(beleg.SteuerschlüsselGesamtWertNetto[2], wnks);

            tbStSchlGesamtwertNetto1.Value = my_sum;
            tbStSchlGesamtwertNetto2.Value = my_sum2;
            tbStSchlGesamtwertNetto3.Value = my_sum3;

            tbNettoGesamtwert.Value = my_sum + my_sum2 + my_sum3;

            // The tax variables are reused to hold gross per slot, that is tax plus net: net 100
            // and tax 19 gives 119.
            steuerbetrag_1 += my_sum;
            steuerbetrag_2 += my_sum2;
            steuerbetrag_3 += my_sum3;

            tbStSchlGesamtwertBrutto1.Value = steuerbetrag_1;
            tbStSchlGesamtwertBrutto2.Value = steuerbetrag_2;
            tbStSchlGesamtwertBrutto3.Value = steuerbetrag_3;

            // The gross total is the sum of the three slot gross values, not a separately read
            // document value.
            decimal gesamtwertbrutto = steuerbetrag_1 + steuerbetrag_2 + steuerbetrag_3;
            tbBruttoGesamtwert.Value = gesamtwertbrutto;

            // A proforma box at zero stays zero. Any other value is reset, both limit and value,
            // to the new gross total passed through BW_zu_GUI.
            if (tbProformabetrag.Value != 0)
            {
                tbProformabetrag.MaxValue = beleg.BW_zu_GUI(gesamtwertbrutto, wnks);
                tbProformabetrag.Value = beleg.BW_zu_GUI(gesamtwertbrutto, wnks);
            }
            dateFällig.ZephirValue = beleg.FälligkeitsDatum;
            dateFällig2.ZephirValue = beleg.FälligkeitsDatum2;
            // The confirmed due date is refreshed here only for non-invoice document types.
            if(!BelegTypen.IsRechnungsbeleg(beleg.BelegTyp))
                datebestFällig.ZephirValue = beleg.FälligkeitsDatumBestätigt;
            tbWährung.Text = WährungAnzeige;
        }


        /// <summary>
        /// Negative values turn red and anything else, including zero, turns black.
        /// </summary>
        private void PositionIstNegativ()
        {
            if (beleg.Marge < 0)
                tbMarge.ForeColor = Color.Red;
            else tbMarge.ForeColor = Color.Black;

            if (beleg.Rohgewinn < 0)
                tbRohgewinn.ForeColor = Color.Red;
            else tbRohgewinn.ForeColor = Color.Black;
        }

        /// <summary>
        /// All deletions share one dbConn transaction. On any exception it rolls back, leaves edit
        /// mode with true, reloads positions, re-enters edit mode, reports the error and refills
        /// the list so the view matches the stored state.
        /// </summary>
        private void PositionenLöschen(IList poslist, bool bestandsführung, bool rückbuchung)
        {
            try
            {
                dbConn.BeginTransaction();
                int count = 0;
                foreach (IPosition position in poslist)
                {
					IArtikelPosition posi = position as IArtikelPosition;
					if(posi != null)
					{
                    	// Article positions are deleted with the caller's stock flag and false.
                    	posi.Delete(bestandsführung, false);

                    	// Without the rebooking option, the loop walks the predecessor chain and
                    	// deletes each predecessor position in its own document. It stops once a
                    	// predecessor is not a FolgeArtikelPosition or has no predecessor of its
                    	// own.
                    	if (!rückbuchung)
                    	{
                        	for (FolgeArtikelPosition fap = posi as FolgeArtikelPosition; fap != null && fap.VorgängerPosition != null; fap = fap.VorgängerPosition as FolgeArtikelPosition)
                        	{
                            	try
                            	{
                                	bool forkedLöschen = true;
                                	// forkedLöschen records whether the predecessor document was
                                	// found among HauptBelege.
                                	IBeleg vorbeleg = (IBeleg)position.Beleg.HauptBelege[fap.VorgängerPosition.BelegID]; // ausgeliehen
                                	if (vorbeleg == null)
                                    	forkedLöschen = false;

                                	// A document found in HauptBelege is put into edit mode only
                                	// if it is not already editing. A document not found there is
                                	// loaded with BelegLaden instead.
                                	if (vorbeleg != null && !vorbeleg.Editiermodus)
                                    	vorbeleg.QueryEditmode(false);
                                	else if (!forkedLöschen)
                                	{
                                    	vorbeleg = Belege.BelegLaden(fap.VorgängerPosition.BelegID);
                                    	vorbeleg.QueryEditmode(false);
                                	}

                                	IArtikelPosition vorposi = vorbeleg.GetArtikelPositionByID(fap.VorgängerPosition.ID);
                                	vorposi.Delete();
                                	vorbeleg.SetModified();
                                	vorbeleg.Save();

                                	// Only a document loaded here leaves edit mode again; one
                                	// taken from HauptBelege stays as it is.
                                	if (!forkedLöschen)
                                    	vorbeleg.LeaveEditmode(false);
                            	}
                            	catch (EditmodeFailedException ex)
                            	{
                                	ZephirEvents.Notification(ex);
                            	}
                        	}
                    	}
					}
					else
					{
						// BestellungTextPosition is deleted with Delete(true); every other
						// non-article position uses Delete().
						BestellungTextPosition btp = position as BestellungTextPosition;
            			if (btp == null)
            			    position.Delete();
            			else btp.Delete(true);
					}

                    count += 1;
                }

                dbConn.Commit();
                // Renumbering, the total refresh and Save run after Commit, outside the
                // transaction.
                Belege.PositionenNeuNummerieren(this.beleg, PosNummerierungsOptionen.Alle);

                PositionWurdeGeändert();
                SteuerschlüsselMaskenladen();
                PositionsanzahlGeändert();
                beleg.Save();
                // The send button is enabled only while the document still has positions.
                if (buSenden != null && beleg != null)
                    buSenden.Enabled = beleg.Positionen.Count != 0;
            }
            catch (Exception ex)
            {
                dbConn.Rollback();

                beleg.LeaveEditmode(true);
                beleg.LoadPositions();
                beleg.QueryEditmode();

                if (ex is ZephirIllegalOperationException)
                {
                    ZephirEvents.Notification(ex.Message, "Achtung", MessageBoxIcon.Warning);
                }
                else
                    ZephirEvents.Notification(ex);
                lvPositionen.FillListview(beleg);
            }
        }

        protected override void Löschen()
        {
            löschen = true;
            if (!buLöschen.Enabled)
                return;

            bool bestandsführung = false;
            bool rückbuchen = false;

            ArrayList loeschpositionen = new ArrayList();

            int count = 0;
            // A row without a Tag is removed from the list view at once, so later selected indices
            // shift down by the number removed. For example, with rows 1 and 3 selected and row 1
            // untagged, row 3 is then reached as 3 - 1 = 2.
            foreach (int i in lvPositionen.SelectedIndices)
            {
                int index = i - count;
                if (lvPositionen.Items[index].Tag == null)
                {
                    count += 1;
                    lvPositionen.DeleteItem(lvPositionen.Items[index]);
                }
                else
                {
                    IPosition posi = (IPosition) lvPositionen.Items[index].Tag;

                    IArtikelPosition artposi = posi as IArtikelPosition;
                    // Selecting an automatically created follow position aborts the whole deletion
                    // with a notice.
                    if (posi.PositionsTyp == PositionsTyp.FolgearPosAngelegt)
                    {
                        ZephirEvents.Notification(
                            Sprachtools.Translate(
                                "Automatisch erstellte Folgepositionen können nicht gelöscht werden, ohne die dazugehörige Hauptposition zu löschen."));
                        return;
                    }
                    // The follow-article positions of an article position are added ahead of the
                    // position itself.
                    if (artposi != null)
                        loeschpositionen.AddRange(Belege.GetFolgeartikelPositionen(artposi));
                    loeschpositionen.Add(posi);
                    // Stock handling is offered if any selected article position keeps stock.
                    if (artposi != null && artposi.Bestandsführung)
                    {
                        bestandsführung = true;
                    }

                    // Rebooking is offered when any FolgeArtikelPosition or BelegTextPosition is
                    // selected.
                    if (posi is FolgeArtikelPosition || posi is BelegTextPosition)
                        rückbuchen = true;
                }
            }

            // These defaults are replaced by the dialog's choices on OK; cancelling returns
            // without deleting.
            bool rückbuchung = true;
            bool lagerpflege = true;

            string message = "";
            // Non-empty PPS constraint texts are joined one per line into the dialog message.
            System.Collections.ArrayList constraintList = BelegBase.GetPPSconstraints(loeschpositionen);
            if (constraintList.Count > 0)
            {
                foreach (string str in constraintList)
                    if (str != null && str != "")
                        message += str + "\r\n";
            }
            // Stock booking and unbooking documents never offer stock handling in the dialog.
            if (Beleg.BelegTyp == BelegTyp.Einbuchung || Beleg.BelegTyp == BelegTyp.Ausbuchung)
                bestandsführung = false;

            ArtikelPositionLöschenDlg dlg = new ArtikelPositionLöschenDlg(
                bestandsführung, rückbuchen, lvPositionen.SelectedIndices.Count == 1, message);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                lagerpflege = dlg.Lagerpflege;
                rückbuchung = dlg.Rückbuchung;
            }
            else return;

            PositionenLöschen(loeschpositionen, lagerpflege, rückbuchung);

            GesamtGewichtberechnen(true);
            lvPositionen.UpdateControls();
            lvPositionen.FillListview(Beleg);
            löschen = false;
        }


        /// <summary>
        /// Überprüft, ob für die SRE die PPS überführt wurde, Meldet 'false' zurück wenn nicht
        /// </summary>
        internal static bool Überprüfe_SRE(IBeleg Beleg, bool Benachrichtigen)
        {
            // Only the type key Bareinkauf is checked; any other document returns true.
            if (Beleg.TypSchlüssel == TypSchlüssel.Bareinkauf)
            {
                bool Komplett = true;
                // Counts this document's purchase positions joined to their order positions, and
                // how many of those order and purchase positions have fpMenge different from
                // fpInRechnung.
                using (
                    DataReaderEx reader =
                        User.Current.Datenbankverbindung.getResultReaderEx(
                            "SELECT COUNT(*) AS Cnt, IFNULL(SUM(IF(b.fpMenge<>b.fpInRechnung,1,0)),0) AS nichtKomplettHB, IFNULL(SUM(IF(e.fpMenge<>e.fpInRechnung,1,0)),0) AS nichtKomplettFB FROM einkaufartikelpositionen e JOIN bestellungartikelpositionen b ON b.BestellungartikelpositionenID=e.BestellungartikelpositionenID WHERE e.BelegID=" +
                            Beleg.ID))
                {
                    if (reader.Read())
                    {
                        // Komplett needs at least one joined row and no order position with a
                        // mismatch. For example, 3 rows with 0 mismatches gives true, while 0 rows
                        // or 1 mismatch gives false. If no row is read, Komplett stays true.
                        Komplett = reader.GetInt32(0) > 0 && reader.GetInt32(1) == 0;
                        if (!Komplett)
                        {
                            // Auftrag wurde noch gar nicht überführt, daher warnen und Rechnung verweigern.
                            if (Benachrichtigen)
                                ZephirEvents.Notification(
                                    Sprachtools.Translate(
                                        "Der Auftrag für diese Schlußrechnung wurde noch nicht komplett überführt."),
                                    Sprachtools.Translate("Hinweis"));
                        }
                    }
                }
                return Komplett;
            }
            return true;
        }

        private void Sortiere_GAEB_Positionen()
        {
            if (beleg.ArtikelPositionen == null || beleg.ArtikelPositionen.Count == 0)
                return;

            // The order document is taken from the first article position's order position, and
            // article positions are grouped by that order's position numbers. Several positions on
            // one number keep their current relative order.
            if (beleg.TypSchlüssel > 0)
            {
                IBeleg ab = beleg.ArtikelPositionen[0].BestellungsPosition.Beleg;

                SortedList<int, List<IPosition>> sl = new SortedList<int, List<IPosition>>();

                foreach (IArtikelPosition apos in beleg.ArtikelPositionen)
                {
                    int abNummer = apos.BestellungsPosition.BelegPosition;
                    if (sl.ContainsKey(abNummer))
                        sl[abNummer].Add(apos);
                    else
                    {
                        List<IPosition> templist = new List<IPosition>();
                        templist.Add(apos);

                        sl.Add(abNummer, templist);
                    }
                }

                // Non-article positions of the order are keyed by their position number;
                // SortedList.Add throws ArgumentException on a duplicate number.
                SortedList<int, IPosition> tlist = new SortedList<int, IPosition>();

                foreach(IPosition apos in ab.Positionen ) 
                    if ( !(apos is IArtikelPosition) )
                        tlist.Add(apos.BelegPosition, apos);

                List<IPosition> aufzählung;
                List<IPosition> textlist = new List<IPosition>();
                // Each text position takes the slot of the first order text with the same text
                // whose number is still free. Unmatched text positions are collected in textlist
                // and appended at the end.
                foreach (IPosition posi in this.beleg.Positionen)
                {
                    if (posi is ITextPosition)
                    {
                        bool b = false;
                        foreach (KeyValuePair<int, IPosition> item in tlist)
                        {
                            ITextPosition itp = item.Value as ITextPosition;
                            if (itp != null && ((itp.Text == (posi as ITextPosition).Text) && !(sl.ContainsKey(item.Key))) )
                            {
                                aufzählung = new List<IPosition>();
                                aufzählung.Add(posi);

                                sl.Add(item.Key, aufzählung);
                                b = true;
                                break;
                            }
                        }

                        if ( !b )
                            textlist.Add(posi);
                    }
                }

                // The list is emptied from the end and then refilled below only from the groups
                // and textlist.
                for (int i = this.beleg.Positionen.Count - 1; i >= 0; i--)
                    this.beleg.Positionen.RemoveAt(i);

                // Numbering restarts at 1 in key order. For example, article positions on order
                // numbers 3 and 1, plus a text matching order text 2, come out numbered 1, 2, 3 in
                // that order.
                int nr = 0;
                foreach (KeyValuePair<int, List<IPosition>> item in sl)
                {
                    foreach (IPosition itp in item.Value)
                    {
                        itp.BelegPosition = ++nr;
                        itp.SetPosition();
                        beleg.Positionen.Add(itp);
                    }
                }

                foreach (IPosition posi in textlist)
                {
                    posi.BelegPosition = ++nr;
                    posi.SetPosition();
                    beleg.Positionen.Add(posi);
                }

                lvPositionen.FillListview(beleg);
            }
        }

        protected override void Neu()
        {
            // Nothing happens if the button is disabled or any control fails validation.
            if (!buNeu.Enabled) return;
            if (!ValidateAllControls(this))
                return;

            // A document that is not a Hauptbeleg always gets a text position.
            if (!BelegTypen.IsHauptbeleg(beleg.BelegTyp))
            {
                miText_Click(null, null);
            }
            else
            {
                NeuPositionsTyp typ;
                // The type comes from the configuration, or from the last used type when
                // ImmerletztenPositionsTyp is set. Any other value falls back to an article
                // position.
                if (!User.Current.Konfig.ImmerletztenPositionsTyp)
                    typ = User.Current.Konfig.NeuPositionsTyp;
                else typ = letzterPositionsTyp;
                if (typ == NeuPositionsTyp.Artikel)
                    miArtikel_Click(null, null);
                else if (typ == NeuPositionsTyp.Stückliste)
                    miStückliste_Click(null, null);
                else if (typ == NeuPositionsTyp.Lieferantenartikel)
                    miKatalogartikel_Click(null, null);
                else if (typ == NeuPositionsTyp.Text)
                    miText_Click(null, null);
                else if (typ == NeuPositionsTyp.Beistellung)
                    miBeistellung_Click(null, null);
                else miArtikel_Click(null, null);
            }

            PositionsanzahlGeändert();
            GesamtGewichtberechnen(true);
        }

        protected override void Kopieren()
        {
            IPosition posi = AusgewähltePosition;
            // Article positions are copied only in a Hauptbeleg. The cast assumes a
            // BasisArtikelPosition and throws InvalidCastException for any other implementation.
            if (posi is IArtikelPosition)
            {
                if (BelegTypen.IsHauptbeleg(beleg.BelegTyp))
                {
                    BasisArtikelPosition orig = (BasisArtikelPosition) posi;
                    // The copy keeps the original's Menge with PreisbasisEnum.Automatisch and is
                    // saved before it is inserted at GetEinfügeIndex.
                    IArtikelPosition copy = new BasisArtikelPosition(beleg, orig, orig.Menge,
                                                                    PreisbasisEnum.Automatisch);
                    copy.Save();
                    einfügeIndex = GetEinfügeIndex();
                    InsertBelegPosition(copy, false);
                }
            }
            else if (posi is BestellungTextPosition)
            {
                // Order text positions are copied the same way. Any other selection copies
                // nothing, but the list is still refilled.
                BestellungTextPosition orig = (BestellungTextPosition) posi;

                BestellungTextPosition texpos = new BestellungTextPosition(beleg, orig);
                texpos.Save();

                einfügeIndex = GetEinfügeIndex();
                InsertBelegPosition(texpos, false);
            }
            lvPositionen.FillListview(beleg);
        }
    }
}
