/*
 * Imports VDA 4905 delivery call-offs from the reader's groups into sales orders, one order per
 * group, and returns a text report of the run. LieferabrufImport walks the groups in key order,
 * loads or creates the order, resolves each row's delivery address, and passes every delivery date
 * to ErzeugeOderÄnderePosition, which matches, updates or creates an order position. Positions are
 * unmarked before each order is processed and marked once a date has claimed them. The order
 * matters: history is saved first, then the orders, then the transmission number, and the report
 * is built from the messages gathered along the way.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections.Generic;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

#pragma warning disable 219

namespace VDA
{
    internal class VDA4905import : IVDA4905import
    {
		/// <summary>
		/// Source of the grouped call-off rows, the contact list for new delivery addresses, the
		/// new transmission number and date, and the report that is written back to it.
		/// </summary>
		private IVDAreader vdaReader;
		internal VDA4905import(IVDAreader vdaReader)
		{
			this.vdaReader = vdaReader;
		}

        /// <summary>
        /// Works on all groups in one pass and returns the report, which is also stored in
        /// vdaReader.Importmeldungen. Errors in one group are collected as text and the run moves
        /// to the next group. A missing customer and an abort in the progress dialog stop the loop,
        /// but the orders collected up to then are still saved.
        /// </summary>
        public string LieferabrufImport(Form parent)
        {
            WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress tpWait = null;
			try
			{
            VerkaufsModul.VerkaufsBeleg curBeleg = null;
            List<VerkaufsModul.VerkaufsBeleg> belege = new List<VerkaufsModul.VerkaufsBeleg>();
            List<VerkaufsModul.VerkaufsBeleg> belegeToClose = new List<VerkaufsModul.VerkaufsBeleg>();
            List<VDA4905ImportHistorie> history = new List<VDA4905ImportHistorie>();

            KundenModul.Kunden kunde = null;
            string importiereMeldungenKommentar = "";
            string importiereMeldungenFehler = "";
            // The default sales tax key is read once and is set as the first tax key of each order
            // created during this run.
            FiBuModul.Steuerschlüssel sschl = FiBuModul.Steuerschlüssel.GetStandardSchlüsselVK(Benutzerverwaltung.User.Current);
            bool mengeGeändert = false;
            // nicht existente, alte Positionen
            SortedList<int, BelegeModul.IArtikelPosition> lzuLöschen = new SortedList<int, BelegeModul.IArtikelPosition>();

                tpWait = new WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress(true, true, false);
                tpWait.SetDescription(Sprachtools.Translate("Bitte warten..."));
                tpWait.SetDetailDescription(Sprachtools.Translate("Importiere Lieferabrufe"));
                // The range counts groups, not rows, so the bar advances once per order key.
                tpWait.SetRange(0, this.vdaReader.DatenSortiertNachWerkUndAuftrag.Count);
                tpWait.Show();
                foreach (KeyValuePair<string, ListIVDA4905Ordnungssatz> KVP in this.vdaReader.DatenSortiertNachWerkUndAuftrag)
                {
                    try
                    {
                        tpWait.Increment(1);
                    }
                    catch { };
                    // Breaking here skips the remaining groups only; history saving and order
                    // saving below still run for the orders collected so far.
                    if (tpWait.IsAborting)
                    {
                        tpWait.Close();
                        break;
                    }

                    // The Importieren flag of the first row decides for the whole group, and empty
                    // groups are skipped.
                    if (KVP.Value.Count == 0 || !KVP.Value[0].Importieren)
                        continue;


                    importiereMeldungenFehler = "";
                    //Satznummer eindeutig machen wegen unterschiedlicher DFÜ-Kunde (wird durch 3 Zeichen erledigt)
                    try
                    {
                        // If the key is shorter than three characters, Substring throws and is
                        // caught below, so the message is added and the group is skipped like any
                        // other load error.
                        curBeleg = VerkaufsModul.VerkaufsBeleg.LadeAuftrag(KVP.Key.Substring(3), KVP.Value.SendungKundenID);
                    }
                    catch (Exception e)
                    {
                        importiereMeldungenKommentar += e.Message + "\r\n";
                        continue;
                    }

                    if (curBeleg == null)
                    {
                        //Kunde laden
                        try
                        {
                            // The customer is loaded for every new order from its own group; it is
                            // replaced below by the business partner of each loaded order.
                            kunde = null;
                            if (kunde == null)
                                kunde = new KundenModul.Kunden(KVP.Value.SendungKundenID);
                        }

                        catch
                        {
                            importiereMeldungenKommentar += Sprachtools.Translate("Kunde mit ID {0} nicht gefunden. Import abgebrochen.", KVP.Value.SendungKundenID);
                            // This break ends the loop over all groups, not just this one.
                            break;
                        }
                        curBeleg = new VerkaufsModul.VerkaufsBeleg(BelegeModul.BelegTyp.Auftrag);
                        // New orders take the key without its three-character prefix as second
                        // document number, the same value used to look them up.
                        curBeleg.BelegNummer2 = KVP.Key.Substring(3);
                        curBeleg.Geschäftspartner = kunde;
                        curBeleg.Steuerschlüssel[0] = sschl;
                    }


                    try
                    {
                        // From here on kunde is the business partner of the current order. New
                        // delivery addresses and history entries use it, and the final report
                        // names the partner of the last order handled.
                        kunde = (KundenModul.Kunden)curBeleg.Geschäftspartner;
                        curBeleg.QueryEditmode();
                        // The order is added only after QueryEditmode succeeds, so an order that
                        // cannot enter edit mode is never saved at the end.
                        belege.Add(curBeleg);

                        if (curBeleg.Abgeschlossen)
                        {
                            importiereMeldungenKommentar += Sprachtools.Translate("Abgeschlossener Beleg {0} bearbeitet.",
                                BelegeModul.BelegeToolkit.BelegTypKurzzeichen(curBeleg.
                                BelegTyp) + curBeleg.BelegNummer);
                            // Closed orders are reopened for editing and remembered so they can be
                            // closed again just before saving.
                            curBeleg.Abgeschlossen = false;
                            belegeToClose.Add(curBeleg);
                        }
                    }
                    catch (ApplicationException e)
                    {
                        importiereMeldungenFehler = e.Message;
                    }

                    //Alle Positionen vor Import auf unmarkiert setzen
                    foreach (BelegeModul.IPosition pos in curBeleg.Positionen)
                        if (pos is BelegeModul.IArtikelPosition)
                            ((BelegeModul.IArtikelPosition)pos).Markiert = false;
                    // This check comes after the unmarking, so an order that failed to enter edit
                    // mode still has its positions unmarked. Every row of the group gets the error
                    // text.
                    if (importiereMeldungenFehler != "")
                    {
                        importiereMeldungenKommentar += importiereMeldungenFehler + "\r\n";
                        foreach (IVDA4905Ordnungssatz irow in KVP.Value)
                            irow.Meldung = importiereMeldungenFehler;
                        continue;
                    }

                    // For each row the delivery address is looked up among the order's addresses
                    // by plant code and unloading point. If none matches, one is built from the
                    // contact entry for the row's WerkAbSt and saved.
                    foreach (IVDA4905Ordnungssatz row in KVP.Value)
                    {
                        BelegeModul.Lieferanschrift la = null;
                        foreach (BelegeModul.Lieferanschrift lainner in curBeleg.Lieferanschriften)
                            if (lainner.VDAwk == row.WerkKunde && lainner.VDAas == row.Abladestelle)
                            {
                                la = lainner;
                                break;
                            }
                        if (la == null)
                        {
                            GeschäftspartnerModul.AnsprechpartnerContainer ac = null;
                            if (this.vdaReader.AnsprechpartnerListe.TryGetValue(row.WerkAbSt, out ac))
                            {
                                la = new BelegeModul.Lieferanschrift(curBeleg, ac.Anschrift);
                                la.Ansprechpartner = ac.Ansprechpartner;
                                la.SetGeschäftspartner(kunde, false);
                                la.VDAwk = row.WerkKunde;
                                la.VDAas = row.Abladestelle;
                                la.Save();
                            }
                            else
                            {
                                string fehler = Sprachtools.Translate("Lieferadresse nicht gefunden (Code Werk: {0}, Abladestelle {1})", row.WerkKunde, row.Abladestelle);
                                importiereMeldungenKommentar = importiereMeldungenKommentar + fehler + "\r\n";
                                row.Meldung = fehler;
                                // Without an address this row and all later rows of the same order
                                // are skipped, while earlier rows keep their changes.
                                break;
                            }
                        }

                        //Position erzeugen oder ändern
                        //aktualisierte Liefertermine
                        if (row.Artikel == null || row.Artikel.ID < 1)
                            continue;


                        // Each delivery date of the row is handled on its own. A null result means
                        // the quantity was zero, and an unmodified result means nothing differs
                        // from the order.
                        foreach (IVDAabrufdatum ad in row.Liefertermine)
                        { 
                            bool modified = false, modifiedExisting = false;
                            WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit alteMengeInBeleg;

                            BelegeModul.IArtikelPosition ipos = this.ErzeugeOderÄnderePosition(curBeleg, row.Artikel, ad, la, lzuLöschen, out alteMengeInBeleg, out modified, out modifiedExisting);
                            // This flag stays true once any existing position has changed in any
                            // order, and it adds a line to the report.
                            mengeGeändert |= modifiedExisting;
                            if (ipos == null)
                                continue;
                            if (!modified)
                                continue;

                            // The notes are rebuilt from scratch each time. An equal start and end
                            // date gives an empty note, otherwise a "from … to" text. Each further
                            // part is added only when it differs from its default value and is
                            // joined with "; ". Enum names are shown with underscores turned into
                            // spaces.
                            ipos.Notizen = ad.LieferVon == ad.LieferBis ? "" :
                                Sprachtools.Translate("Lieferung von {0} bis {1}", ad.LieferVon.ToShortDateString(), ad.LieferBis.ToShortDateString());
                            if (row.AnlieferungsIntervall != VDAanlieferungsIntervall.Arbeitstäglich)
                            {
                                if (ipos.Notizen != "")
                                    ipos.Notizen += "; ";
                                ipos.Notizen += Sprachtools.Translate("Lieferung") + " " +
                                    Sprachtools.Translate(row.AnlieferungsIntervall.ToString().Replace('_', ' '));
                            }
                            if (row.Verwendungsschlüssel != VDAverwendungsschlüssel.Serie)
                            {
                                if (ipos.Notizen != "")
                                    ipos.Notizen += "; ";
                                ipos.Notizen += Sprachtools.Translate("Verwendung") + ": " +
                                    Sprachtools.Translate(row.Verwendungsschlüssel.ToString().Replace('_', ' '));
                            }
                            if (ad.DatumSchlüssel != VDAdatumSchlüssel.Normal)
                            {
                                if (ipos.Notizen != "")
                                    ipos.Notizen += "; ";
                                ipos.Notizen += Sprachtools.Translate(ad.DatumSchlüssel.ToString().Replace('_', ' '));
                            }
                            // The position is saved and booked in stock planning, then all
                            // positions are renumbered by document order. All three steps run for
                            // each changed delivery date.
                            ipos.Save();
                            ipos.Lagerplanung_buchen(true);
                        
                            BelegeModul.Belege.PositionenNeuNummerieren(curBeleg, BelegeModul.PosNummerierungsOptionen.Sortiere_Beleg);
                            // Old and new quantities are both expressed in the item's sales unit
                            // so they can be subtracted. A new position has no old quantity, so
                            // zero in that unit is stored instead.
                            history.Add(new VDA4905ImportHistorie(
                                kunde.ID, ipos.ArtikelID, ipos.ID, ad.Satz.MatNr,
                                ad.Satz.AuftrNr.ToString(),
                                // NewValue Menge und AlteMenge als kaufm. Einheit wegen Vergleich von NewValue - AlteMenge
                                alteMengeInBeleg == null ? new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(0, WaWi.Artikel.Artikelstamm.Artikel.GetVKeinheit(ipos.ArtikelID, ipos.Einheit, 0)) : alteMengeInBeleg,
                                new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(ipos.Menge, WaWi.Artikel.Artikelstamm.Artikel.GetVKeinheit(ipos.ArtikelID, ipos.Einheit, 0)),
                                ipos.FälligkeitsDatum.Date,
                                Benutzerverwaltung.User.Current.Datenbankverbindung.GetDateTime(),
                                this.vdaReader.ÜbertragungsdatumNeu,
                                this.vdaReader.ÜbertragungsnummerNeu,
                                ad.Typ == VDAabrufdatumTyp.Geändert,
                                ad.Satz.WerkKunde, ad.Satz.Abladestelle
                                ));
                        }
                    }

                    //nicht existente, alte Positionen
                    for (int i = curBeleg.Positionen.Count - 1; i >= 0; i--)
                    {
                        if (curBeleg.Positionen[i] is BelegeModul.IArtikelPosition)
                        {
                            BelegeModul.IArtikelPosition goodPos = (BelegeModul.IArtikelPosition)curBeleg.Positionen[i];
                            // Only queued positions are affected. A position with a follow-up
                            // position is kept and reported, and the others are deleted and
                            // reported with number, item, quantity, unit and due date.
                            if (lzuLöschen.ContainsKey(goodPos.ID))
                                if (goodPos.HatFolgeposition)
                                    importiereMeldungenKommentar = importiereMeldungenKommentar + Sprachtools.Translate("Beleg {0}: Überführte Position {1} konnte nicht gelöscht werden.",
                                         (BelegeModul.BelegeToolkit.BelegTypKurzzeichen(curBeleg.BelegTyp) + curBeleg.BelegNummer), goodPos.BelegPosition) + "\r\n";
                                else
                                {
                                    goodPos.Delete(true, false, true);
                                    importiereMeldungenKommentar = importiereMeldungenKommentar + Sprachtools.Translate("Beleg {0}: Position {1} ({2}) gelöscht.",
                                        BelegeModul.BelegeToolkit.BelegTypKurzzeichen(curBeleg.BelegTyp) + curBeleg.BelegNummer,
                                        goodPos.BelegPosition + " '" + goodPos.ArtikelNummer + "'",
                                        goodPos.Menge.ToString("n2") + " " + goodPos.Einheit +
                                        (goodPos.FälligkeitsDatum == null ? "" : ", " + goodPos.FälligkeitsDatum.Date.ToShortDateString())
                                        ) + "\r\n";
                                }
                        }
                    }
                }

                // History is saved before any order is saved. If this fails, the error dialog is
                // shown and the import goes on to save the orders.
                try
                { VDA4905ImportHistorie.Save(history); }
                catch (Exception e)
                {
                    tpWait.Close();
                    new WindowsControlLibrary.BugReporterDialoge.ErrorDialog(e, Sprachtools.Translate("Fehler"),
                        Sprachtools.Translate("Beim Erstellen der Historie ist eine Fehler aufgetreten.")) { ExitOnButtonClick = false }.
                            ShowDialog();
                }
                tpWait.Close();
                tpWait = new WindowsControlLibrary.SpecialControls.ProgressDialoge.TimeProgress(false, true, false);
                tpWait.SetDescription(Sprachtools.Translate("Bitte warten..."));
                tpWait.SetDetailDescription(Sprachtools.Translate("Speichere Belege"));
                tpWait.SetRange(0, belege.Count);
                tpWait.Show();

                // Gemerkte Belege abschliessen
                foreach (VerkaufsModul.VerkaufsBeleg beleg in belegeToClose)
                    beleg.Abgeschlossen = true;
                // Each order is saved and leaves edit mode on its own. If one fails, the loop
                // still tries to leave edit mode for it, records the error and goes on with the
                // next order.
                foreach (VerkaufsModul.VerkaufsBeleg beleg in belege)
                {
                    try
                    {
                        tpWait.Increment(1);
                    }
                    catch { };
                    try
                    {
                        beleg.Save();
                        beleg.LeaveEditmode();
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            beleg.LeaveEditmode();
                        }
                        catch { };
                        importiereMeldungenKommentar = importiereMeldungenKommentar + Sprachtools.Translate("Fehler beim Speichern von {0}",
                            BelegeModul.BelegeToolkit.BelegTypKurzzeichen(beleg.BelegTyp) + beleg.BelegNummer)
                            + " : " + e.Message;
                    }
                }

                // The new transmission number is stored after the save loop, whether or not single
                // orders failed to save.
                this.vdaReader.SpeichereDFÜnummer();
                // The report starts with a header made of the customer line, the database date and
                // time, and the transmission number and date, followed by all messages gathered in
                // the run.
                string rs = "Import Lieferabrufe ";
                if (kunde != null)
                    rs += kunde.FirmBez1 + " (" + kunde.Nummer + ")\r\n";
                rs += "Durchgeführt am " + Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate().ToShortDateString() + " um " + Benutzerverwaltung
                    .User.Current.Datenbankverbindung.GetDateTime().ToShortTimeString() + " Uhr.\r\n";
                rs += "DFÜ-Nummer : " + this.vdaReader.ÜbertragungsnummerNeu + ", DFÜ-Datum : " + this.vdaReader.ÜbertragungsdatumNeu.ToShortDateString() + "\r\n\r\n";
                if (mengeGeändert) rs += "Es wurden bestehende Auftragspositionen verändert." + "\r\n\r\n";
                rs += importiereMeldungenKommentar;
                this.vdaReader.Importmeldungen = rs;

                return rs;
            }
            finally
            {
                // Runs on every exit path, including exceptions thrown outside the inner handlers,
                // so the progress dialog does not stay open.
                if (tpWait != null)
                {
                    tpWait.Close();
                }
            }
        }

        /// <param name="zuLöschen">Position wird bei 0 ans Liste übergeben (erstmal nicht löschen)</param>
        private BelegeModul.IArtikelPosition ErzeugeOderÄnderePosition(BelegeModul.IBeleg beleg, WaWi.Artikel.Artikelstamm.Artikel artikel, IVDAabrufdatum ad,
            BelegeModul.Lieferanschrift la, SortedList<int, BelegeModul.IArtikelPosition> zuLöschen,
            out WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit alteMengeInBeleg, out bool modified, out bool modifiedExisting)
        {
            BelegeModul.IArtikelPosition basis = null;
            bool lieferadresseGleich = false;
            bool mengeGleich = false;
            bool einheitGleich = false;
            bool zusatzfelderGleich = false;
            decimal menge = (decimal)ad.Menge;
            // The due date of a position is the end of the delivery window (LieferBis), and
            // matching uses that date.
            DateTime liefertermin = ad.LieferBis;
            int score = -1;
            modified = false;
            modifiedExisting = false;
            alteMengeInBeleg = null;
            IVDA4905Ordnungssatz vdaRow = ad.Satz;
            foreach (BelegeModul.IPosition p in beleg.Positionen)
            {
                if (!(p is BelegeModul.IArtikelPosition))
                    continue;
                BelegeModul.IArtikelPosition item = (BelegeModul.IArtikelPosition)p;
                // A marked position has already been claimed by another delivery date in this run,
                // so each position serves at most one date.
                if (item.Markiert) continue;//schon von einem anderen bedarf als ex getaggt
                if (item.ArtikelID == artikel.ID && item.FälligkeitsDatum == liefertermin)
                {
                    lieferadresseGleich =
                        item.Lieferanschrift != null && item.Lieferanschrift.VDAas == la.VDAas && item.Lieferanschrift.VDAwk == la.VDAwk;
                    mengeGleich = item.Menge == menge;
                    einheitGleich = item.Einheit == vdaRow.Einheit.ToString();
                    zusatzfelderGleich = item.ZeichenKunde == vdaRow.ZeichenKunde &&
                        item.LagerKunde == vdaRow.LagerKunde;

                    VDAverwendungsschlüssel ovdaverwSchl = item.VDAverwSchl;
                    VDAverwendungsschlüssel nvdaverwSchl = vdaRow.Verwendungsschlüssel;
                    // An exact match on address, quantity, unit and customer mark and store is
                    // marked and returned with modified left false, so the caller does nothing
                    // further with it.
                    if (lieferadresseGleich && mengeGleich && einheitGleich && zusatzfelderGleich)
                    {
                        item.Markiert = true;
                        ad.BelegPos = item;
                        ad.Meldung = Sprachtools.Translate("Keine Änderung vorgenommen");
                        return item;
                    }
                    else
                        if (!(item.HatFolgeposition && (!einheitGleich || menge < item.InRechnung ||
                        menge < item.AbgerufeneMenge)))
                    {
                        // Candidates are scored by equal quantity and equal unit. For example, an
                        // existing 100 pieces against a new 120 pieces scores 1 for the unit. A
                        // score of 2 means only the address or customer fields differ, and the
                        // search stops there.
                        int newScore = 0;
                        if (mengeGleich)
                            newScore++;
                        if (einheitGleich)
                            newScore++;
                        if (score < newScore)
                            basis = item;
                        score = newScore;
                        if (score == 2)
                            break;
                    }
                }
            }
            // No candidate matched, so a new position is created unless the quantity is zero. A
            // zero quantity returns null and creates nothing.
            if (basis == null)
            {
                if (ad.Menge == 0)
                {
                    ad.Meldung = Sprachtools.Translate("Menge ist 0");
                    return null;
                }
                modified = true;
                modifiedExisting = false;
                basis = new BelegeModul.BasisArtikelPosition(beleg, BelegeModul.PositionsTyp.Artikel);
                basis.Artikel = artikel;
                basis.ArtikelNummer = artikel.Artikelnummer;
                basis.ArtikelNummer2 = artikel.Artikelnummer2;
                basis.Bezeichnung1 = artikel.Bezeichnung;
                basis.Bezeichnung2 = artikel.Beschreibung;
                basis.Lieferanschrift = la;            
                if (artikel.BasisArtikel != null)
                {
                    basis.Version = artikel.BasisArtikel.Version;
                    basis.Zeichnungsnummer = artikel.BasisArtikel.Zeichnungsnummer;
                }
                if (basis.ArtikelID > 1)
                {
                    // The discount lookup uses the call-off quantity multiplied by the inverse of
                    // the item's purchase-to-sales factor, or zero if the display factor is not
                    // positive. It also uses the position's business partner and the window's end
                    // date.
                    ArtikelModul.Rabatte.RabattCollection rabattes = ArtikelModul.Rabatte.RabattCollection
                        .BelegPositionsrabatte(basis,
                        (basis.Artikel.BasisArtikel.FaktorEkZuVKZurAnzeige > 0 ?
                        1 / basis.Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung : 0) * (decimal)ad.Menge,
                        basis.ZugeordneterGeschäftspartner, ad.LieferBis);
                    if (rabattes.Rabatte.Length > 0)
                        basis.EinzelPreis = rabattes.Rabatte[0].Preisliste[basis.Beleg.PreisListe];
                    else
                    { // Wegen Überschreiben von negativem Rabatt durch EKP wenn Rückrechnung nicht klappt.
                        if (!basis.Artikel.BasisArtikel.CacheEKP)
                            basis.Artikel.BasisArtikel.CacheEKP = true;
                        basis.EinzelPreis = basis.Artikel.EKP;
                    }
                }
                ad.Meldung = Sprachtools.Translate("Position neu angelegt");
                ad.Typ = VDAabrufdatumTyp.Neu;
                // The new position is added to the order, but it is only saved by the caller once
                // the notes have been set.
                beleg.Positionen.Add(basis);
            }
            else
            {
                // The quantity before the change is recorded in the sales unit for the history
                // entry.
                alteMengeInBeleg = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(basis.Menge,
                    WaWi.Artikel.Artikelstamm.Artikel.GetVKeinheit(basis.ArtikelID, basis.Einheit, 0));
                // A zero quantity on an existing line does not delete it here: it is queued by ID
                // and left unmarked, and the caller deletes it after all rows of the order are
                // processed, unless it has a follow-up position. Queuing the same ID again keeps a
                // single entry.
                if (ad.Menge == 0)
                {
                    ad.Meldung = Sprachtools.Translate("Menge ist 0");
                    zuLöschen[basis.ID] = basis;
                    basis.Markiert = false;
                    return null;
                }

                // The message lists what changed in brackets, and the trailing ", " is cut off at
                // the end. For example, quantity 100 to 120 gives "Position verändert (Menge 100
                // => 120)".
                ad.Meldung = Sprachtools.Translate("Position verändert") + " (";
                if (basis.Menge != menge)
                {
                    IVDAabrufdatum rad1 = ad; string sad1 = rad1.Meldung; rad1.Meldung = sad1 + Sprachtools.Translate("Menge") + " " +
                     basis.Menge.ToString("n0") + " => " + menge.ToString("n0") + ", ";
                }
                if (basis.Einheit != vdaRow.Einheit.ToString())
                {
                    IVDAabrufdatum rad2 = ad; string sad2 = rad2.Meldung; rad2.Meldung = sad2 + Sprachtools.Translate("Einheit") + " " +
                    basis.Einheit + " => " + vdaRow.Einheit.ToString() + ", ";
                }
                if (basis.Lieferanschrift == null || basis.Lieferanschrift.VDAas != la.VDAas || basis.Lieferanschrift.VDAwk != la.VDAwk)
                {
                    ad.Meldung += Sprachtools.Translate("Lieferanschrift") + ", ";
                    // The delivery address is changed here, before the comparison below, so an
                    // address change on its own does not count toward modified.
                    basis.Lieferanschrift = la;
                }
                ad.Meldung = ad.Meldung.Substring(0, ad.Meldung.Length - 2) + ")";
                // The stored order number, due date, quantity, customer fields, usage key and unit
                // are compared before they are overwritten below.
                if (!modified) modified = basis.Bestellnummer != vdaRow.MatNr ||
                    basis.FälligkeitsDatum == null || basis.FälligkeitsDatum.Date != liefertermin ||
                    basis.Menge != menge || basis.LagerKunde != vdaRow.LagerKunde ||
                    basis.ZeichenKunde != vdaRow.ZeichenKunde ||
                    basis.VDAverwSchl != vdaRow.Verwendungsschlüssel ||
                    basis.Einheit != vdaRow.Einheit.ToString();
                if (!modified)
                    ad.Meldung = Sprachtools.Translate("Position nicht verändert");
                modifiedExisting = modified;
                // The type tells the history whether the entry records a change.
                ad.Typ = modifiedExisting ? VDAabrufdatumTyp.Geändert : VDAabrufdatumTyp.Unverändert;
            }
            // All fields are written from the row and the position is marked, whether it is new,
            // changed or equal in value.
            basis.Bestellnummer = vdaRow.MatNr;
            basis.FälligkeitsDatum = new ZephirDate(liefertermin);
            basis.Markiert = true;
            basis.Menge = menge;
            basis.Einheit = vdaRow.Einheit.ToString();
            basis.ZeichenKunde = vdaRow.ZeichenKunde;
            basis.LagerKunde = vdaRow.LagerKunde;
            basis.VDAverwSchl = vdaRow.Verwendungsschlüssel;
            FiBuModul.Steuerschlüssel schl = basis.Steuerschlüssel;
            ad.BelegPos = basis;
            return basis;
        }
    }
}
